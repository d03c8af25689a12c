/*
 * Handles the tutorial's control-choice buttons. The SwipeControls option clears the show-actions
 * flag and any other element sets it; both paths mark the controls as configured and reapply the
 * game options.
 */
using UnityEngine;

public class ConfigTutorial : SimpleEventHandler {
	
	public SimpleText txtJumping;
	public SimpleText txtAttacking;
	
	public GameObject objAttackButton;
	public GameObject objJumpButton;
	
	
	public override void onEvent(SimpleGUIElement elem) {
		if (elem.elemData1 == "SwipeControls") {
			CutSceneTutorial.controlsConfigured = true;
			GameVarMgr.setBool(GameConfig.VAR_SHOW_ACTIONS,false);
			
		} else {
			CutSceneTutorial.controlsConfigured = true;
			GameVarMgr.setBool(GameConfig.VAR_SHOW_ACTIONS,true);
		}
		EtGameMgr.getInstance().applyOptions();
	}
}
