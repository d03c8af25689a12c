/*
 * Shows the control-choice GUI and polls each frame until other code sets the static
 * controlsConfigured flag. It then refreshes the two check buttons and sets hint texts if the
 * actions option is on. After a short wait it saves game variables and returns to the game GUI.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// CutSceneTutorial
/// 
/// Stops the game for the tutorial to run.
/// 
/// </summary>
public class CutSceneTutorial : TriggerCutScene
	{
	public SimpleText txtJump;
	public SimpleText txtAttack;
	
	public static bool controlsConfigured = false;		

	protected override void runCutScene()
		{
		// Cleared here so a flag left true by an earlier run cannot skip the choice.
		controlsConfigured = false;
		
		StartCoroutine(cutTutorial());
		}


	private IEnumerator cutTutorial()
		{
		SimpleGUI.instance.showOnlyElementsWithTag("GuiChooseControls");
		while (!controlsConfigured)
			{
			yield return null;	
			}
		GameObject.Find("BtnControlButtonsFill").GetComponent<SimpleCheckButton>().updateCheck();
		GameObject.Find("BtnSwipeButtonsFill").GetComponent<SimpleCheckButton>().updateCheck();
		
		// set the action button hints
		if (GameVarMgr.getBool(GameConfig.VAR_SHOW_ACTIONS))
			{
			txtAttack.setText("Press the attack button to use your weapon.");
			txtJump.setText("Press the jump button to leap over obstacles.");				
			}
		yield return new WaitForSeconds(0.3f);
		GameVarMgr.saveGameVars();

		// show game buttons
		SimpleGUI.instance.showOnlyElementsWithTag("GuiGame");

		endCutScene();	
						
		}
	
	
}
