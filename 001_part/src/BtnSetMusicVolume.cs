/*
 * Pushes the music volume stored in the game variables to the music manager right away.
 */
using UnityEngine;

public class BtnSetMusicVolume : SimpleEventHandler {

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		MusicMgr.getInstance().setVolume( GameVarMgr.getFloat( MusicMgr.VAR_MUSIC_VOLUME ) );
	}
}
