/*
 * Persists the current game variables whenever its GUI element fires.
 */
using UnityEngine;

public class BtnApplyOptions : SimpleEventHandler {

	public override void onEvent (SimpleGUIElement elem)
	{
		GameVarMgr.saveGameVars();
	}
}
