/*
 * Starts the chapter chosen by the pressed element. It stores the tale and chapter in GameConfig,
 * saves progress, hides the GUI, fades the music out and spawns a fade to black. After 1.5 seconds
 * it loads the intro scene or the shop scene.
 */
using UnityEngine;

public class BtnBeginChapter : SimpleEventHandler {
	public GameObject prefabFadeToBlack = null;
	public bool showIntro = false;

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		GameConfig.instance.startObjectName = "PlayerStart";
		GameConfig.instance.tale = elem.elemData1;
		// Picking a different chapter restarts it at scene 0, while picking the same chapter keeps
		// the saved scene index.
		if ( elem.elemInt != GameConfig.instance.chapterIndex ) {
			GameConfig.instance.sceneIndex = 0;
		}
		GameConfig.instance.chapterIndex = elem.elemInt;
		GameConfig.instance.saveProgress();
		SimpleGUI.instance.hideAllElements();
		GameObject.Instantiate( prefabFadeToBlack );
		MusicMgr.getInstance().setVolume( 0f, 1f );
				
		this.showIntro = false;
		// The intro plays only at chapter 0, scene 0. For example, resuming chapter 0 at scene 2
		// goes straight to the shop.
		if ( GameConfig.instance.chapterIndex == 0 && GameConfig.instance.sceneIndex == 0 ) {
			this.showIntro = true;			
		}
		Invoke( "loadShop", 1.5f );
	}
	
	// -----------------------------------------------------------------------
	protected void loadShop() {
		if ( this.showIntro ) {
			Application.LoadLevel( "Intro" );
		}
		else {
			Application.LoadLevel( "Shop" );
		}
	}
}
