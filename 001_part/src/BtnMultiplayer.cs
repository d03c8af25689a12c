/*
 * A button handler whose event callback takes no action when it fires.
 */
using UnityEngine;

public class BtnMultiplayer : SimpleEventHandler {
	public BtnMultiplayer() {

	}
	
	private void Start() {
	}
	
	public override void onEvent (SimpleGUIElement elem) {
	}
}
