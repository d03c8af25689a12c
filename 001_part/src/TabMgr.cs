using UnityEngine;

/// <summary>
///TabMgr is used to render 'radio button' style tabs
//  on the GUI. For example you can use this class if you need
//  screen controls for switching between 3 different camera views.
//  Set the tabButtons array with the tabs you are using, this event
//  handler will go in the objHandler gameObject of those buttons.
/// </summary>

public class TabMgr : SimpleEventHandler
{
	/// <summary>
	///  Array of buttons whose event handlers will inform this class
	/// </summary> 
	public SimplePushButton[] tabButtons;
	
	/// <summary>
	///  Color of the buttons in their active state
	/// </summary> 
	public Color activeTabColor = Color.white;
	
	/// <summary>
	///  Color of the buttons in their inactive state
	/// </summary> 
	public Color inactiveTabColor = Color.gray;

	void Awake()
	{
		// Each tab's handler object is set to this one, so the tabs report to this group.
		for (int a=0; a<tabButtons.Length; a++)
		{
			tabButtons[a].objHandler = gameObject;
		}
	}
	
	public override void onEvent(SimpleGUIElement elem)
	{		
		int a;
		for (a=0; a<tabButtons.Length; a++)
		{
			// Only the tab that sent the event gets the active colour; the rest are dimmed. Events
			// from other elements dim every tab.
			if (elem == tabButtons[a])
			{
				tabButtons[a].setColor(activeTabColor);
			}
			else
			{
				tabButtons[a].setColor(inactiveTabColor);
			}
		}
		
	}
	
}
