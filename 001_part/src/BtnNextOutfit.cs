/*
 * Cycles the CharacterCycle's outfit forward, or backward when reverse is set.
 */
using UnityEngine;

public class BtnNextOutfit : SimpleEventHandler {
	public CharacterCycle charCycle;
	public bool reverse = false;
	
	public override void onEvent (SimpleGUIElement elem)
	{
		if ( reverse ) {
			charCycle.onPrevOutfit();	
		}
		else {
			charCycle.onNextOutfit();
		}
	}
}
