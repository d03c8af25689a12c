using UnityEngine;

public class GameKitReceiver : MonoBehaviour {

	private static GameKitReceiver _instance;

	public GameKitReceiver () {
	
	}

	void Awake()
	{
		gameObject.name = GetType().ToString(); // Add unique name
		_instance = this;
	}
	
	/// <summary>
	/// Like GameKitNetMgr.receivedRawBytes, this passes bytes[0] as the type without advancing the
	/// stream, so the handler's first read returns the type byte again. An empty array throws.
	/// </summary>
	public static void receivedRawBytes( byte[] bytes )
	{
		Debug.Log ("receivedRawBytes: ");
		GameKitByteStreamIn msgIn = new GameKitByteStreamIn (bytes);
		NetMgr.instance.myStreamInHandler.Invoke(bytes[0], msgIn);
	}
}
