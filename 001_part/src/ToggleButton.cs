/*
 * Flips a target container between shown and hidden on each event, using its isEnabled flag; with
 * no target it does nothing.
 */
using UnityEngine;

public class ToggleButton : SimpleEventHandler {
	public SimpleGUIContainer targetGUIContainer;

	// Use this for initialization
	void Start () {
	
	}
	
	public override void onEvent(SimpleGUIElement elem){

		if(targetGUIContainer==null) {
			return;
		}
		
		if(targetGUIContainer.isEnabled) {
			targetGUIContainer.hide(false);
		} else {
			targetGUIContainer.show(false);
		}
	}
}
