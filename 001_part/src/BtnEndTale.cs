/*
 * Ends the current chapter. It closes the book and starts the room animation, then a coroutine
 * loops each character's stand clip and turns the characters to face along negative X. It then
 * fades to black, advances to the next chapter and unlocks it, saves everything and loads the main
 * menu.
 */
using UnityEngine;
using System.Collections;

public class BtnEndTale : SimpleEventHandler {
	public BookMgr bookMgr;
	public GameObject prefabFadeToBlack = null;
	public GameObject[] objCharacters;
	
	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		bookMgr.close();
		AnimateTransform.startAnimation( GameObject.Find( "ViewRoomAnimate" ) );
		StartCoroutine( doEndTale() );
	}
	
	// -----------------------------------------------------------------------
	protected IEnumerator doEndTale() {
		// The book close and the room animation get two seconds before the characters move.
		yield return new WaitForSeconds( 2f );
		
		for ( int i = 0; i < objCharacters.Length; i++ ) {
			objCharacters[i].animation[ "stand" ].wrapMode = WrapMode.Loop;
			// On layer 5 the stand clip takes precedence over clips playing on lower layers while
			// it cross-fades in.
			objCharacters[i].animation[ "stand" ].layer = 5;
			objCharacters[i].animation.CrossFade( "stand" );
		}
		
		float t = 0f;
		float totalTime = 1f;
		float timeStart = 0f;
		
        Quaternion targetRot = Quaternion.Euler(0, 270f, 0);
		targetRot = Quaternion.LookRotation( -Vector3.right );
        // t rises from 0 to 1 over totalTime seconds. Each frame slerps from the current rotation
        // rather than a fixed start, so the turn eases in, and at t = 1 the characters land
        // exactly on the target.
        while ( t < 1f ) {
            timeStart += Time.deltaTime;
            t = timeStart / totalTime;
			
            if ( t > 1f ) {
                t = 1f;
			}
			
			for ( int i = 0; i < objCharacters.Length; i++ ) {
				objCharacters[i].transform.rotation = Quaternion.Slerp( 
					objCharacters[i].transform.rotation, 
					targetRot, t );
			}
            yield return null;
        }
		
		yield return new WaitForSeconds( 3f );
		GameObject.Instantiate( prefabFadeToBlack );
		yield return new WaitForSeconds( 2.5f );
		
		// Progress moves to scene 0 of the following chapter. That chapter is unlocked, then
		// progress and variables are saved before the menu loads.
		GameConfig.instance.sceneIndex = 0;
		GameConfig.instance.chapterIndex++;
		TaleInfo tale = TaleInfoMgr.getTaleByName( GameConfig.instance.tale );
		ChapterInfo nextChapter = tale.getChapter( GameConfig.instance.chapterIndex );
		nextChapter.unlock();
		GameConfig.instance.saveProgress();
		GameVarMgr.saveGameVars();
		Application.LoadLevel( "MainMenu" );
	}
}
