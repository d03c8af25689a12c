/*
 * Debug GUI for the raw-bytes scene. Start finds a GameKitTestObject, and the Send button passes
 * the work to that object's sendRawBytes. The other buttons call GameKitBinding, or invalidate the
 * session and return to the first scene.
 */
using UnityEngine;


public class GameKitRawSendGUIManager : MonoBehaviour
{
	private GameKitTestObject _testGameObject;
	
	
	void Start()
	{
		var objects = FindSceneObjectsOfType( typeof( GameKitTestObject ) ) as GameKitTestObject[];
		// If no object is found, Start only logs, and _testGameObject stays unassigned.
		if( objects.Length == 0 )
		{
			Debug.Log( "could not find any GCTestObjects in the scene!" );
			return;
		}
		
		_testGameObject = objects[0];
	}
	
	
	void OnGUI()
	{
		float buttonY = 5;
		float xPadding = 10;
		float buttonHeight = 30;
		float yPadding = 35;
		float buttonWidth = 160;

		if( GUI.Button( new Rect( xPadding, buttonY, buttonWidth, buttonHeight ), "Show Peer Picker" ) )
			GameKitBinding.showPeerPicker( true );

		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Send Raw Data to Peers" ) )
			_testGameObject.sendRawBytes();

		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Invalidate Session" ) )
			GameKitBinding.invalidateSession();
		
		
		// yPadding * 2 skips one slot, so this button lands at 5 + 35 + 35 + 70 = 145.
		if( GUI.Button(	new Rect( xPadding, buttonY += yPadding * 2, buttonWidth, buttonHeight ), "Back to First Scene" ) )
		{
			GameKitBinding.invalidateSession();
			Application.LoadLevel( "GameKitTestScene" );
		}

	}
}
