/*
 * Moves on from the current scene once per button. The first event fades the music over delayTime
 * and waits that long, counted in SimpleGUI real-time deltas. It then loads the chapter's next
 * scene, or the main menu when the chapter has no more scenes.
 */
using UnityEngine;
using System.Collections;

public class BtnNextLevel : SimpleEventHandler {
	protected bool hasFired = false;
	public float delayTime = 1f;
	
	private void Awake() {
		hasFired = false;
	}
	
	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem) {
		print( "on envent btnNextLevel" );
		// hasFired makes later presses return early, so the fade and the load start only once.
		if ( this.hasFired ) {
			return;
		}
		this.hasFired = true;
		MusicMgr.getInstance().setVolume( 0f, this.delayTime );
		StartCoroutine( this.waitForGuiTime( this.delayTime ) );
	}
	
	// -----------------------------------------------------------------------
	public IEnumerator waitForGuiTime( float t ) {
		float timeElapsed = 0f;
		while ( timeElapsed < t ) {
			timeElapsed += SimpleGUI.instance.timeDeltaReal;
			yield return null;
		}
		onFire();
	}
	
	// -----------------------------------------------------------------------
	public void onFire() {		
		TaleInfo tale = TaleInfoMgr.getTaleByName( GameConfig.instance.tale );
		ChapterInfo chapter = tale.getChapter( GameConfig.instance.chapterIndex );
		string newLevel = string.Empty;
		// For example, at scene 2 with a scene 3 present, sceneIndex becomes 3 and that scene
		// loads. Without a scene 3, sceneIndex resets to 0 and the main menu loads.
		if ( chapter.hasSceneIndex( GameConfig.instance.sceneIndex + 1 ) ) {
			GameConfig.instance.sceneIndex++;
			SceneInfo si = chapter.getSceneInfo( GameConfig.instance.sceneIndex );
			newLevel = si.sceneName;
		} else {
			SceneInfo si = chapter.getSceneInfo( GameConfig.instance.sceneIndex );
			GameConfig.instance.sceneIndex = 0;
			newLevel = "MainMenu";
		}
		Application.LoadLevel( newLevel );
	}

}
