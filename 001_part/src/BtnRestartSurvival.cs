/*
 * Runs the death sequence of the first player in the game manager's list and hides every GUI
 * element.
 */
using UnityEngine;

public class BtnRestartSurvival : SimpleEventHandler {

	public override void onEvent (SimpleGUIElement elem)
	{
		EtGameMgr.getInstance().listAllPlayers[0].runDeathSequence();
		SimpleGUI.instance.hideAllElements();
	}
}
