/*
 * A debug button that sets the goal tracker's debugComplete flag.
 */
using UnityEngine;

public class BtnFinishLevel : SimpleEventHandler {
	public override void onEvent (SimpleGUIElement elem) {
		GoalTracker.instance.debugComplete = true;
	}
}
