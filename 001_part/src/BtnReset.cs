/*
 * Clears the game variables, reloads progress and character data, unlocks one tale named by a
 * fixed string, then saves the variables.
 */
using UnityEngine;

public class BtnReset : SimpleEventHandler {

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		GameVarMgr.resetVars();
		GameConfig.instance.loadProgress();
		CharacterInfo.resetData();
		
		TaleInfo tale = TaleInfoMgr.getTaleByName( "The Dark Lord of Darkness" );

		tale.unlock();
		
		GameVarMgr.saveGameVars();
	}
}
