/*
 * Shows the elements tagged GuiBookWaiting and opens the app store review page through a URL.
 */
using UnityEngine;

public class BtnRate : SimpleEventHandler {

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		SimpleGUI.instance.showElementsWithTag( "GuiBookWaiting" );
		Application.OpenURL( "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID" );
	}
}
