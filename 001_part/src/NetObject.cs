using UnityEngine;
using System.Collections.Generic;

public class MoveStateInfo {
	
	public float serverTime;
	public Vector3 pos;
	public float moveX, moveY;
}

public class NetObject : GameBehaviour {
	/// <summary>
	/// Positions are rendered REMOTE_TIME_OFFSET seconds (0.16) in the past, so there are usually
	/// two received states around the render time.
	/// </summary>
	public static int NUM_MOVES = 20;
	public static float REMOTE_TIME_OFFSET = 0.16f;

	//whether this net object is controlled by the local player
	public bool isOwner;
	//global network id
	public string netId;

	public Transform myTransform;
	
	//here are the recieved states for the players we dont own
	
	public float lastServerTime;
	public Vector3 pos;
	public float moveX;
	public float moveY;
	
	protected List<MoveStateInfo> moveStates;

	private bool shouldAdd;
	private Vector3 vScratch;

	void Awake() {
		GameMgr.instance.registerGameBehaviour (this, NetObjectMgr.defaultSendRate);
		updateFrame = true;
		myTransform = this.transform;
	}

	public override void onGameInit(InitLevel initLevel) {
		switch(initLevel) {
		case InitLevel.THREE:
			if (!this.isOwner) {
				moveStates = new List<MoveStateInfo>();
			}
			break;
		}
	}
	
	public override void onUpdate() {
		if (isOwner) {
			updateOwner ();
		}
	}

	//here is where we send out our move data to the other players only when we own this player object
	protected virtual void updateOwner () {
		// Sends only while players are ready and the game is not paused, and always unreliably, so
		// lost packets are never resent.
		if (GameConfig.instance.playersAreReady && Time.timeScale > 0f) {
			float ping = 0f;

			// Clients add their ping to the timestamp so it lines up with the master's clock.
			if (!EtGameMgr.isMaster()) {
				ping = GameConfig.instance.clientPing;
			}
			
			ByteStreamOut msgOut = NetMgr.instance.createOutStream ();
			GameMsgUtil.packMoveState (msgOut, netId, EtGameMgr.getInstance().getSimTime() + ping, myTransform.position, moveX,moveY);
			NetMgr.instance.sendOutStream (msgOut, false);
		}
	}

	/// <summary>
	/// Accepts only states newer than the last one stored. Late or duplicate packets are dropped,
	/// which keeps the list sorted by time. The list is never trimmed, so it grows for the whole
	/// session.
	/// </summary>
	public void processMoveState( float serverTime, Vector3 pos, float moveX, float moveY ) 
	{
		//we only care about move state when we dont "own" this NetObject (not controlled by local player)
		if (isOwner) {
			return;
		}
		
		shouldAdd = false;
		if (moveStates.Count == 0) {
			shouldAdd = true;
		} else if (moveStates[moveStates.Count-1].serverTime < serverTime) {
			shouldAdd = true;
		}
		
		if (shouldAdd) {
			MoveStateInfo info = new MoveStateInfo ();
			info.serverTime = serverTime;
			info.pos = pos;
			// Z is forced to the player plane, so a remote sender cannot move the ship off it.
			info.pos.z = GameActorPlayer.PLAYER_Z;
			info.moveX = moveX;
			info.moveY = moveY;
			
			moveStates.Add(info); 
		}
	}

	//here is where we update our poisiton in the game and perform a lerp using the move state server times
	public override void onFrame() {
		if (isOwner) {
		}
		else {
			// Finds the first state newer than renderTime and lerps from the state before it. For
			// example, with states at 1.0 and 1.2 and renderTime 1.05, lerp is 0.25.
			float renderTime = EtGameMgr.getInstance().getSimTime() - REMOTE_TIME_OFFSET;
			int count = 0;
			bool found = false;
			foreach (MoveStateInfo info in moveStates) {
				//the server time must be newer than our target "remote player time" and we cant interpolate if its the very first entry in the list
				if( info.serverTime > renderTime && count > 0 ) {
					//we found our two target move states we need to interpolate between
					float lerp = (renderTime - moveStates[count-1].serverTime)/(info.serverTime - moveStates[count-1].serverTime);
					myTransform.position = Vector3.Lerp( moveStates[count-1].pos, info.pos, lerp );

					found = true;
					break;
				}
				count++;
			}

			// If renderTime is past the newest state or before the second one, the position is
			// left unchanged for this frame.
			if (!found) {
				print("could not find move to interpolate to");
			}
		}
	}
}
