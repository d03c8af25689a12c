/*
 * Saves the game variables, applies the options to the running game, unpauses it and switches the
 * GUI back to the in-game set.
 */
using UnityEngine;

public class BtnApplyOptionsGame : SimpleEventHandler {
	public bool restoreBossHealth = false;
	
	public override void onEvent (SimpleGUIElement elem)
	{
		GameVarMgr.saveGameVars();
		EtGameMgr.getInstance().applyOptions();
		GameMgr.instance.unpauseGame();
		SimpleGUI.instance.showOnlyElementsWithTag( EtGameMgr.TAG_GUI_GAME );
		// This runs after the show-only call, so the boss health elements come back alongside the
		// game GUI when the flag is set.
		if ( restoreBossHealth ) {
			SimpleGUI.instance.showElementsWithTag( "GuiBossHealth" );
		}
	}
}
