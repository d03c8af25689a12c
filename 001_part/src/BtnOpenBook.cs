/*
 * Opens the book at the current chapter index, but only when the pressed push button is in neither
 * its activated nor its deactivated state.
 */
using UnityEngine;

public class BtnOpenBook : SimpleEventHandler {
	public BookMgr bookMgr;
	
	protected Transform tBookModel;
	protected Vector3 posActive;
	protected Vector3 posInactive;
	
	public override void onEvent (SimpleGUIElement elem)
	{
		SimplePushButton pb = (SimplePushButton) elem;
		if ( pb.btnState == SimpleButton.ButtonState.BTN_ACTIVATED ) {
		}
		else if ( pb.btnState == SimpleButton.ButtonState.BTN_DEACTIVATED ) {
		}
		else {
			bookMgr.open( GameConfig.instance.chapterIndex, 0f );
		}
	}
	
}
