/*
 * Switches the GUI to the character choice screen and refreshes the CharacterCycle display.
 */
using UnityEngine;

public class BtnShowCharacters : SimpleEventHandler {
	public CharacterCycle charCycle;

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem) {
		SimpleGUI.instance.showOnlyElementsWithTag( HandleIAP.TAG_GUI_CHOOSE_CHARACTER );
		charCycle.updateData();
	}
}
