/*
 * Defines the transport-neutral networking base. ByteStreamOut and ByteStreamIn are typed writers
 * and readers that do nothing here. NetMgr is the single static instance that game code uses to
 * create, send and receive streams. initNet picks the Lidgren prefab in the Editor and the GameKit
 * prefab on a device, then stores the name and the incoming-stream handler on it.
 */
using UnityEngine;

public class ByteStreamOut {
	public ByteStreamOut () {}
	
	public virtual void write (byte b) {}
	public virtual void write (string s) {}
	public virtual void write (int n) {}
	public virtual void write (float f) {}
	public virtual void write (bool b) {}
	public virtual byte[] getBytes () { return null; }
}


public class ByteStreamIn {
	public ByteStreamIn () {}
	
	public virtual byte readByte() {
		return 0;
	}
	
	public virtual string readString() {
		return string.Empty;
	}
	
	public virtual int readInt() {
		return 0;
	}
	
	public virtual float readFloat() {
		return 0f;
	}
	
	public virtual bool readBool() {
		return false;
	}
}


public class NetMgr : MonoBehaviour {
	
	public enum NetMode {
		Peer, Server, Client
	};

	public static NetMgr instance;
	
	public streamInHandler myStreamInHandler;
	public string netName;
	public NetMgr.NetMode netMode = NetMode.Peer;
		
	public NetMgr () {
		
	}
	
	/// <summary>
	/// Instantiate runs the prefab's Awake first, so a subclass Awake sees netName and
	/// myStreamInHandler still unset; a second call only logs and keeps the first instance.
	/// </summary>
	public static void initNet(string netName, streamInHandler msgHandler) {
		if (instance != null) {
			print ("initNet Failed, alreadly initialized");
			return;
		}
		if (Application.isEditor) {
			GameObject netObject = (GameObject)Instantiate(Resources.Load("Framework/Prefabs/LidgrenNet") as GameObject);
			instance = netObject.GetComponent<NetMgr>();
		}
		else {
			GameObject netObject = (GameObject)Instantiate(Resources.Load("Framework/Prefabs/GameKitNetMgr") as GameObject);
			instance = netObject.GetComponent<NetMgr>();
		}
		//note: searching for peers is not started here, it is triggered later once the local peer has been established
		instance.netName = netName;
		instance.myStreamInHandler = msgHandler;
	}
	
	public virtual void searchForPeers () {}
	public virtual ByteStreamOut createOutStream () {	return null; }
	public virtual void sendOutStream (ByteStreamOut msgOut, bool reliable) {}
	public virtual void disconnect () {}
	
	public virtual string getNetId () {
		return netName;
	}
	
	void OnDestroy () {
		disconnect ();
	}
}
