/*
 * Routes each incoming message type to a handler that unpacks the stream with GameMsgUtil and
 * updates GameConfig or the NetObject named in the message. The component survives scene loads.
 */
using UnityEngine;

public class LocalServerMsgHandler : MonoBehaviour {
	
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
		// Types not listed here are ignored, and their stream is left unread.
		switch (msgType)
		{
		case 22:
			handleRemoteConfig(msgIn);
			break;
		case 25:
			GameConfig.instance.receivedPong();
			break;
		case 27:
			handleStatus(msgIn);
			break;
		case 28:
			handleMoveState(msgIn);
			break;
		}
	}
	
	private void handleRemoteConfig(ByteStreamIn msgIn)
	{
		string character;
		GameMsgUtil.unpackRemoteConfig(msgIn, out character);
		print ("RemoteConfig: " + character);
		

		GameConfig.instance.characterOther = character;
		GameConfig.instance.readyToLoad = true;
	}
	
	private void handleStatus(ByteStreamIn msgIn)
	{
		byte status;
		GameMsgUtil.unpackStatus(msgIn, out status);
		
		// Only a status of 1 sets the ready flag; any other value leaves it unchanged.
		if (status == 1)
			GameConfig.instance.playersAreReady = true;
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
		// Move states for ids not registered with NetObjectMgr are logged and dropped.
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
