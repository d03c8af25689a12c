using UnityEngine;
using System.IO;

/// <summary>
/// Writes values in BinaryWriter format. For example, an int is 4 little-endian bytes and a string
/// has a length prefix. The reader must read the fields in the same order.
/// </summary>
public class GameKitByteStreamOut : ByteStreamOut {

	MemoryStream ms;
	BinaryWriter bw;

	public GameKitByteStreamOut () {
		ms = new MemoryStream();
		bw = new BinaryWriter(ms);
	}
	
	public override void write (byte b) {
		bw.Write (b);
	}
	public override void write (string s) {
		bw.Write (s);
	}
	public override void write (int n) {
		bw.Write (n);
	}
	public override void write (float f) {
		bw.Write (f);
	}
	public override void write (bool b) {
		bw.Write (b);
	}
	public override byte[] getBytes () {
		return ms.ToArray();
	}
}


public class GameKitByteStreamIn : ByteStreamIn {

	MemoryStream ms;
	BinaryReader br;

	public GameKitByteStreamIn (byte[] bytes) {
		ms = new MemoryStream (bytes);
		br = new BinaryReader( ms );
	}
	public override byte readByte() {
		return br.ReadByte();
	}
	
	public override string readString() {
		return br.ReadString();
	}
	
	public override int readInt() {
		return br.ReadInt32();
	}
	
	public override float readFloat() {
		return br.ReadSingle();
	}
	
	public override bool readBool() {
		return br.ReadBoolean();
	}
}


public class GameKitNetMgr : NetMgr {

	public GameKitManager gameKitMgr;
	
	public GameKitNetMgr () {
	
	}
	
	/// <summary>
	/// The first byte of every message is its type. The stream is handed on from its start, as the
	/// GameMsgUtil unpack methods read the type byte first.
	/// </summary>
	public static void receivedRawBytes( byte[] bytes )
	{
		GameKitByteStreamIn msgIn = new GameKitByteStreamIn (bytes);
		NetMgr.instance.myStreamInHandler.Invoke(bytes[0], msgIn);
	}
	
	/// <summary>
	/// Sets itself as the global instance and survives scene loads. A second GameKitNetMgr would
	/// replace the instance.
	/// </summary>
	void Awake () {
		gameObject.name = GetType().ToString(); // Add unique name
        DontDestroyOnLoad(this);
        NetMgr.instance = this;
		initGameKitManager ();
	}

	public override void searchForPeers () {
		// Peer mode opens the GameKit picker, while Client and Server start an online-only session
		// in the matching mode.
		if (netMode == NetMode.Peer) {			//default, searching for hotseat
			GameKitBinding.showPeerPicker( false );
		} else if (netMode == NetMode.Client) {
			GameKitBinding.setSessionMode(GameKitSessionMode.Client);
			GameKitBinding.initializeSessionForOnlineOnly();
		} else if (netMode == NetMode.Server) {
			GameKitBinding.setSessionMode(GameKitSessionMode.Server);
			GameKitBinding.initializeSessionForOnlineOnly();
		}
	}

	public override string getNetId () {
		return "Peer_" + GameKitBinding.getPeerId ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public override ByteStreamOut createOutStream () {
		return new GameKitByteStreamOut ();
	}
	
	public override void sendOutStream (ByteStreamOut msgOut, bool reliable) {
		// The receiving object and method are named by string: this manager names its object after
		// its class. Renaming either stops incoming messages from being delivered.
		GameKitBinding.sendRawMessageToAllPeers("GameKitNetMgr", "receivedRawBytes", msgOut.getBytes(), reliable);
	}
	
	public override void disconnect () {
		//we have no special disconnect code for GameKit peer
	}
	
	void OnDestroy () {
		print ("network OnDestroy");
		disconnect ();
	}

	/// <summary>
	/// Reuses an existing GameKitManager object if one exists, so two net managers do not create
	/// duplicates.
	/// </summary>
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
