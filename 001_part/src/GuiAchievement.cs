/*
 * Puts a message on the SimpleText of the object tagged GuiAchievement, then asks SimpleGUI to
 * hide that tag after 3 seconds. If either the object or the text is missing, it does nothing.
 */
using UnityEngine;

public class GuiAchievement {
	
	
	public static void ShowMessage(string s) {
		GameObject go = GameObject.FindGameObjectWithTag("GuiAchievement");
		if (go == null) return;
		
		SimpleText text = go.GetComponent<SimpleText>();
		if (text == null) return;
		
		text.setText(s);
		text.show(false);
		
		SimpleGUI.instance.hideElementsWithTag("GuiAchievement",3.0f);
	}
}
