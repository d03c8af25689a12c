/*
 * Closes the book that SwipePage returns, when the element fires.
 */
using UnityEngine;

public class BtnCloseBook : SimpleEventHandler {

	// -----------------------------------------------------------------------
	public override void onEvent (SimpleGUIElement elem)
	{
		BookMgr bMgr = SwipePage.getBook();
		bMgr.close();
	}
}
