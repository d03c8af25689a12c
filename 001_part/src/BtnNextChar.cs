/*
 * Holds a CharacterCycle reference, but its event callback takes no action.
 */
using UnityEngine;

public class BtnNextChar : SimpleEventHandler {
	public CharacterCycle charCycle;


	public override void onEvent (SimpleGUIElement elem)
	{
	}

	
}
