/*
 * An icon button on the character selection screen. CharacterCycle.init calls configure on the
 * buttons it finds, so IconConfigMgr can set this mesh for iconId. Firing the button tells the
 * cycle to switch to characterId.
 */
using UnityEngine;

public class BtnSelectCharacter : SimpleEventHandler {
	public int iconId;
	public string characterId;
	public CharacterCycle cycle;

	// -----------------------------------------------------------------------
	public void configure( IconConfigMgr iconConfigMgr ) {
		SimpleGUIMesh s = gameObject.GetComponent<SimpleGUIMesh>();
		iconConfigMgr.configure( s, iconId );
	}
	
	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem) {
		cycle.setCharacter( characterId );
	}
}
