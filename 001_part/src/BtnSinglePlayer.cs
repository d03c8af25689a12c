/*
 * Sets the game mode to local client when the element fires.
 */
using UnityEngine;

public class BtnSinglePlayer : SimpleEventHandler {
	public BtnSinglePlayer() {

	}
	
	private void Start() {
	}
	
	public override void onEvent (SimpleGUIElement elem) {
		EtGameMgr.gameMode = EtGameMgr.EtGameMode.LOCAL_CLIENT;
	}
}
