/*
 * Starts the configured chapter: fades the music out over one second and spawns the fade-out
 * prefab.
 */
using UnityEngine;

public class BtnPlay : SimpleEventHandler {
	public GameObject prefabFadeout; 
	
	public override void onEvent (SimpleGUIElement elem)
	{
		MusicMgr.getInstance().setVolume( 0f, 1f );
		GameConfig.instance.playChapter();
		GameObject.Instantiate( prefabFadeout );
	}
}
