/*
 * Client-side router for incoming message types. It stores the server's configuration in
 * GameConfig, replies to one message type with sendPong, and loads the level the server names. It
 * also tracks server time and pause state, and forwards move states to the matching NetObject. The
 * component is kept across scene loads.
 */
using UnityEngine;
using System.Collections;

public class RemoteClientMsgHandler : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GameObject.DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void handleMsg(byte msgType, ByteStreamIn msgIn)
	{
		switch (msgType)
		{
		case 21:
			handleServerConfig(msgIn);
			break;
		case 23:
			handleLoadLevel(msgIn);
			break;
		case 24:
			GameConfig.instance.sendPong();
			break;
		case 26:
			handleServerTime(msgIn);
			break;
		case 28:
			handleMoveState(msgIn);
			break;
		}
	}
	
	private void handleServerConfig(ByteStreamIn msgIn)
	{
		string character;
		string tale;
		string level;
		string startObjectName;
		
		GameMsgUtil.unpackServerConfig(msgIn, out character, out tale, out level, out startObjectName);
		print ("ServerConfig: " + character + ", " + tale + ", " + startObjectName);
		
		GameConfig.instance.characterOther = character;
		GameConfig.instance.tale = tale;
		GameConfig.instance.levelToLoad = level;
		GameConfig.instance.startObjectName = startObjectName;
		// All four fields are written before the state change, so whatever setState triggers reads
		// the new values.
		GameConfig.instance.setState(GameConfig.ConfigState.START_GAME);
	}

	private void handlPing(ByteStreamIn msgIn)
	{
		string level;
		GameMsgUtil.unpackLoadLevel(msgIn, out level);
		print ("LoadLevel: " + level);
		
		StartCoroutine(loadLevel(level));
	}
	
	private void handleLoadLevel(ByteStreamIn msgIn)
	{
		string level;
		GameMsgUtil.unpackLoadLevel(msgIn, out level);
		print ("LoadLevel: " + level);
		
		StartCoroutine(loadLevel(level));
	}
	
	private IEnumerator loadLevel(string level)
	{
		// The state switches to PLAY at once, while the scene load waits 1.5 seconds.
		GameConfig.instance.setState(GameConfig.ConfigState.PLAY);
		
		// Wait for a moment to ensure the other machine gets the config msg and also loads the level
		yield return new WaitForSeconds(1.5f);

		Application.LoadLevel(level);
	}
	
	private void handleServerTime(ByteStreamIn msgIn)
	{
		float time;
		float ping;
		bool isPaused;
		
		GameMsgUtil.unpackServerTime(msgIn, out time, out ping, out isPaused);
		GameConfig.instance.clientPing = ping;
		
		if (isPaused)
		{
			// A paused server freezes local time with a time scale of 0; an unpaused one restores
			// 1 and also marks the players ready.
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
			GameConfig.instance.playersAreReady = true;
		}
		
		// The offset maps local time to server time and adds twice the reported ping: server 100,
		// local 40 and ping 0.05 give 60.1.
		GameConfig.instance.serverTimeOffset = time - Time.time + 2f*ping;
	}
	
	
	
	private void handleMoveState(ByteStreamIn msgIn)
	{
		string netId;
		float heading;
		float moveState;
		float jumpState;
		Vector3 position;
		
		GameMsgUtil.unpackMoveState(msgIn, out netId, out heading, out position, out moveState, out jumpState);
		 
		NetObject netObject = NetObjectMgr.instance.getNetObject(netId);
		// Ids unknown to NetObjectMgr are logged, and their move state is discarded.
		if (netObject != null)
		{
			netObject.processMoveState(heading, position, moveState, jumpState);
		}
		else
		{
			print ("recevied movestate for unknown netObject: " + netId);
		}
	}
}
