/*
 * Opens an external page listing other games, through the Etcetera web page binding.
 */
using UnityEngine;

public class BtnMoreGames : SimpleEventHandler {

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		EtceteraBinding.showWebPage( "http://studio.example/wordpress/other-games" );
	}
}
