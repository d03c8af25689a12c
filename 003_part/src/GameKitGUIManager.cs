/*
 * Draws a debug panel of GameKit buttons with immediate-mode GUI, and each click calls
 * GameKitBinding directly and logs any result. The left column stacks downward by adding yPadding
 * to buttonY inside each Rect. The right column resets buttonY and anchors to the screen's right
 * edge. Actions aimed at one peer read the peer list that GameKitManager keeps in connectedPeers.
 * The last button ends the session before switching scenes.
 */
using UnityEngine;

public class GameKitGUIManager : MonoBehaviour
{
	void OnGUI()
	{
		float buttonY = 5;
		float xPadding = 10;
		float buttonHeight = 30;
		float yPadding = 35;
		float buttonWidth = 160;
		
		if( GUI.Button( new Rect( xPadding, buttonY, buttonWidth, buttonHeight ), "Show Peer Picker" ) )
			GameKitBinding.showPeerPicker( true );
		
		// buttonY += yPadding runs while the Rect is built, so each button sits 35 pixels below
		// the one before: 5, 40, 75 and so on.
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Set Session Mode Server" ) )
			GameKitBinding.setSessionMode( GameKitSessionMode.Server );

		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Set Session Mode Client" ) )
			GameKitBinding.setSessionMode( GameKitSessionMode.Client );
		
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Get Connected Peers" ) )
		{
			var peers = GameKitBinding.getConnectedPeers();
			Debug.Log( "Total connected peers: " + peers.Length );
		}
		
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Send Time to Peers" ) )
		{
			var error = GameKitBinding.sendData( "GameKitTestObject", "gameKitTestMethod", Time.timeSinceLevelLoad.ToString() );
			// Only a non-empty returned string is treated as an error and logged.
			if( error.Length > 0 )
				Debug.Log( "failed to send: " + error );
		}
		
		
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Send Time to 1st Peer" ) )
		{
			var sessionMode = GameKitBinding.currentSessionMode();
			Debug.Log( "current sessionMode: " + sessionMode );
			
			// Only a server with at least one known peer sends, and the count check keeps
			// connectedPeers[0] from indexing an empty list.
			if( sessionMode == GameKitSessionMode.Server && GameKitManager.connectedPeers.Count > 0 )
			{
				Debug.Log( "We are server.  Sending to first peer: " + GameKitManager.connectedPeers[0] );
				var peers = new string[] { GameKitManager.connectedPeers[0] };
				var error = GameKitBinding.sendMessageToPeers( peers, "GameKitTestObject", "gameKitTestMethod", Time.timeSinceLevelLoad.ToString() );
				if( error.Length > 0 )
					Debug.Log( "failed to send: " + error );
			}
		}
		
		
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Invalidate Session" ) )
		{
			GameKitBinding.invalidateSession();
		}
		
		
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Get Peer Display Name" ) )
		{
			// Returning here ends this OnGUI pass, so the buttons below are not drawn for that
			// event when no peers are connected.
			if( GameKitManager.connectedPeers.Count == 0 )
				return;
			
			var firstPeerId = GameKitManager.connectedPeers[0];
			var displayName = GameKitBinding.displayNameForPeer( firstPeerId );
			Debug.Log( "Display name for first peer is: " + displayName );
		}


		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Enable Voice Chat" ) )
		{
			GameKitBinding.setVoiceChatEnabled( true );
		}
		
		// right side buttons
		xPadding = Screen.width - buttonWidth - 5;
		buttonY = 5;
		
		if( GUI.Button( new Rect( xPadding, buttonY, buttonWidth, buttonHeight ), "Enable Output Metering" ) )
		{
			GameKitBinding.enableOutputMetering( true );
		}

		if( GUI.Button( new Rect( xPadding, buttonY += yPadding, buttonWidth, buttonHeight ), "Get Meter Level" ) )
		{
			var level = GameKitBinding.getInputMeterLevel();
			Debug.Log( "input meter level: " + level );
		}

		
		// Doubling yPadding leaves one empty slot, which places this button at 5 + 35 + 70 = 110.
		if( GUI.Button( new Rect( xPadding, buttonY += yPadding * 2, buttonWidth, buttonHeight ), "Raw Message Send Scene" ) )
		{
			// The session is ended before the scene change, and the raw-send scene has its own
			// Show Peer Picker button to start a new one.
			GameKitBinding.invalidateSession();
			Application.LoadLevel( "GameKitRawSendTestScene" );
		}

	}
}
