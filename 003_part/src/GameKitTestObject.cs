/*
 * Scene endpoint for GameKit traffic. Awake renames the object to its type name, the same object
 * name the send calls pass, and sendRawBytes UTF-8 encodes a fixed string and broadcasts it.
 */
using UnityEngine;

public class GameKitTestObject : MonoBehaviour
{
	public GUIText guiTextField;
	public GUIText guiTextFieldTime;
	public Transform someTransform;
	
	private static GameKitTestObject _instance;


	void Awake()
	{
		name = GetType().ToString();
		_instance = this;
	}
	
	
	public void sendRawBytes()
	{
		var str = "im a string that will be encoded to a byte array and sent across the wire using GameKit";
		var bytes = System.Text.Encoding.UTF8.GetBytes( str );
		
		GameKitBinding.sendRawMessageToAllPeers( "GameKitTestObject", "receivedRawBytes", bytes, true );
	}
    
    
	// methods called from objective-c
	public static void receivedRawBytes( byte[] bytes )
	{
        // The first byte is read as the opcode, and the whole array, opcode included, goes to
        // NetMgr's stream handler; an empty array throws IndexOutOfRangeException here.
        byte opcode = bytes[0];
        ByteStreamIn streamIn = new GameKitByteStreamIn(bytes);
        NetMgr.instance.myStreamInHandler(opcode, streamIn);
	}
}
