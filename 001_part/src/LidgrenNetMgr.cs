/*
 * Implements NetMgr over a ClientNetSession that carries Lidgren NetBuffer messages.
 * searchForPeers creates the handler and the session and connects, and Update pumps the session
 * each frame, which drives the handler callbacks. A successful connect sends authorization, a
 * successful authorization joins sessionName, and a successful join stores the name the server
 * returns. A new client joining triggers a client-list request, and each listed client other than
 * this one is reported to GameKitManager as a connected peer. Outgoing data goes straight into a
 * session-created buffer, and incoming custom messages reach the NetMgr stream handler.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using ClientCore;

/// <summary>
/// Writes straight into the wrapped buffer and does not override getBytes, so getBytes returns
/// null; sendOutStream sends msg itself instead.
/// </summary>
public class LidgrenByteStreamOut : ByteStreamOut {
	public NetBuffer msg;
	
	public LidgrenByteStreamOut (NetBuffer msg) {
		this.msg = msg;
	}
	
	public override void write (byte b) {
		msg.Write (b);
	}
	public override void write (string s) {
		msg.Write (s);
	}
	public override void write (int n) {
		msg.Write (n);
	}
	public override void write (float f) {
		msg.Write (f);
	}
	public override void write (bool b) {
		msg.Write (b);
	}
}


public class LidgrenByteStreamIn : ByteStreamIn {
	public NetBuffer msg;
	
	public LidgrenByteStreamIn (NetBuffer msg) {
		this.msg = msg;
	}
	
	public override byte readByte() {
		return msg.ReadByte();
	}
	
	public override string readString() {
		return msg.ReadString();
	}
	
	public override int readInt() {
		return msg.ReadInt32();
	}
	
	public override float readFloat() {
		return msg.ReadFloat();
	}
	
	public override bool readBool() {
		return msg.ReadBoolean();
	}
}



public class LidgrenClientMessageHandler : ClientMessageHandler {
	protected LidgrenNetMgr netMgr;
	
	public LidgrenClientMessageHandler (LidgrenNetMgr netMgr) {
		this.netMgr = netMgr;
	}
	
	public override void onServerConnect(int statusCode, string statusMsg) {
		if (statusCode == 0) {
			logMessage ("connected to server");
			netMgr.session.sendClientAuthorize(netMgr.netName, netMgr.userPassword, string.Empty, string.Empty, string.Empty);
		} else {
			logMessage ("Server connect error: " + statusMsg);
		}
	}
	public override void onClientAuthorize(int statusCode, string statusMsg) {
		if (statusCode == 0) {
			logMessage ("Client authorized");
			netMgr.session.sendJoinSession (netMgr.sessionName, string.Empty, string.Empty, string.Empty);
		} else {
			logMessage ("Authorize Error: " + statusMsg);
		}
	}
	public override void onJoinSession(int statusCode, string statusMsg) {
		if (statusCode == 0) {
			logMessage ("Joined session: " + statusMsg);
			// The status message from the server replaces sessionName, and later client-list
			// requests use that value.
			netMgr.sessionName = statusMsg;
		} else {
			logMessage ("Join Session Error: " + statusMsg);
		}
	}
	public override void onSessionList (List<ClientSessionInfo> sessionInfo) {
		logMessage ("Sessions: " + sessionInfo.Count);
		foreach (ClientSessionInfo session in sessionInfo) {
			logMessage (session.sessionId);
		}
	}
	public override void onClientList (List<ClientInfo> clientInfo) {
		logMessage ("onClientList, Client Count: " + clientInfo.Count);
		foreach (ClientInfo client in clientInfo) {
			logMessage ("Client userId: " + client.userId);
			// Skips clients already in GameKitManager.availablePeers and the local client, whose
			// userId equals netName.
			if (GameKitManager.availablePeers.Contains (client.userId)) {
				continue;
			}
			
			if (client.userId == netMgr.netName) {
				continue;
			}

			netMgr.gameKitMgr.didConnectToPeer(client.userId);
		}
	}
	
	public override void onSessionNewClientJoin (string clientId) {
		logMessage ("onSessionNewClientJoined: " + clientId);
		netMgr.session.sendGetClientList (netMgr.sessionName);
	}
	public override void onStatusMsg(int statusCode, string statusMsg) {
		logMessage ("StatusMsg: " + statusMsg);
	}
	/// <summary>
	/// The type byte comes in as its own argument, next to the buffer that the handler reads from.
	/// </summary>
	public override void processCustomMessage(byte msgType, NetBuffer buffer) {
		Debug.Log ("custom message type: " + msgType);
		netMgr.myStreamInHandler.Invoke(msgType, new LidgrenByteStreamIn (buffer));
	}
	
	public void logMessage (string s) {
		MonoBehaviour.print (s);
	}
}


public class LidgrenNetMgr : NetMgr {
	private LidgrenClientMessageHandler msgHandler;
	
	public GameKitManager gameKitMgr;
	public ClientNetSession session;
	
	public string serverIp = "127.0.0.1";
	public int serverPort = 14200;
	public string serverPassword = "pass";
	public string userPassword = "password";
	public string sessionName = "defaultSession";
	
	public LidgrenNetMgr () {
	
	}
	
	void Awake () {
        DontDestroyOnLoad(gameObject);
        NetMgr.instance = this;
		initGameKitManager ();
	}

	public override void searchForPeers () {
		msgHandler = new LidgrenClientMessageHandler( this );
		session = new ClientNetSession (msgHandler);
		session.connectToServer (serverIp, serverPort, serverPassword);
	}
	
	void Update () {
		if (session != null) {
			session.update();
		}
	}
	
	/// <summary>
	/// Needs a session, so searchForPeers must run first; before that, session is null and this
	/// call throws.
	/// </summary>
	public override ByteStreamOut createOutStream () {
		return new LidgrenByteStreamOut(session.createOutgoingMessage());
	}
	
	public override void sendOutStream (ByteStreamOut msgOut, bool reliable) {
		// The cast throws InvalidCastException if the stream was created by a different NetMgr.
		LidgrenByteStreamOut lbso = (LidgrenByteStreamOut) msgOut;
		session.SendMessage(lbso.msg, reliable);
	}
	
	public override void disconnect () {
		print ("disconnecting . . .");
		if (session != null) {
			session.disconnect ();
		}
	}
	
	void OnDestroy () {
		print ("network OnDestroy");
		disconnect ();
	}

	public void initGameKitManager () {
		GameObject gameObject = GameObject.Find("GameKitManager");
        if (gameObject == null) {
			gameObject = new GameObject("GameKitManager");
			gameKitMgr = gameObject.AddComponent<GameKitManager>();
		}
		else {
			gameKitMgr = gameObject.GetComponent<GameKitManager>();
		}
	}
}
