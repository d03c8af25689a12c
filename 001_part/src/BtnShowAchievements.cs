/*
 * Shows the Game Center achievements when Game Center is available and the player is signed in.
 * Otherwise it writes the reason on the element's label and clears the label two seconds later.
 */
using UnityEngine;

public class BtnShowAchievements : SimpleEventHandler {
	protected SimpleGUIElement elem;

	// -----------------------------------------------------------------------
	private void Awake() {
		// Cached so that clearText can reach the label. Inside onEvent, the parameter of the same
		// name hides this field.
		elem = GetComponent<SimpleGUIElement>();
	}
	
	// -----------------------------------------------------------------------
	private void Start() {
	}
	
	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem) {
		if ( GameCenterBinding.isGameCenterAvailable() ) {
			if ( GameCenterBinding.isPlayerAuthenticated() ) {
				GameCenterBinding.showAchievements();
			}
			else {
				elem.setLabelText( "Sign in to Game Center to view achievements." );
			}
		}
		else {
			elem.setLabelText( "Game Center is unavailable." );
		}	
		Invoke( "clearText", 2f );
	}
	
	// -----------------------------------------------------------------------
	private void clearText() {
		elem.setLabelText( string.Empty );
	}
}
