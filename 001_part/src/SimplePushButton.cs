using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A push button. Its handlers (those on objHandler, then those on its own object) get onEvent
/// when it is released inside its rectangle. With isContinuous they get it on press and on every
/// held frame instead; with sendActivateEvent also on press and on deactivation. Handlers read
/// btnState to tell these apart.
/// </summary>
[AddComponentMenu("SimpleGUI/SimplePushButton")]
public class SimplePushButton : SimpleButton
{
	public GameObject objHandler;
	public bool isContinuous;
	public bool sendActivateEvent;
	
	protected List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();
	
	public override void init()
	{
		if (initialized)
		{
			return;
		}
		
		base.init();
		
		if (objHandler != null)
		{
			btnHandlers.AddRange(objHandler.GetComponents<SimpleEventHandler>());
		}
		btnHandlers.AddRange(gameObject.GetComponents<SimpleEventHandler>());
		
		if (btnHandlers.Count < 1)
		{
			print("Warning no button handlers for button : " + gameObject.name);
		}
		
		btnState = ButtonState.BTN_DEACTIVATED;
		
		SimpleGUI.instance.addElement(this, true);
	}
	
	protected void sendEvent()
	{
		foreach (SimpleEventHandler btnHandler in btnHandlers)
		{
			btnHandler.onEvent(this);
		}
	}
	
	public override bool processActivated(Vector2 pos, int fingerId)
	{
		btnState = ButtonState.BTN_ACTIVATED;
		
		if (isContinuous || sendActivateEvent)
		{
			sendEvent();
		}
		return true;
	}
	
	public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
	{
		if (isContinuous)
		{
			sendEvent();
		}
		return true;
	}
	
	/// <summary>
	/// The finger left the button or lifted; a lift inside is followed by processReleased.
	/// </summary>
	public override bool processDeactivated(Vector2 pos, int fingerId)
	{
		btnState = ButtonState.BTN_DEACTIVATED;
		
		if (sendActivateEvent)
		{
			sendEvent();
		}
		return true;
	}
	
	public override bool processReleased(Vector2 pos, int fingerId)
	{
		btnState = ButtonState.BTN_RELEASED;
		
		// a continuous button already sent its events while held
		if (!isContinuous)
		{
			sendEvent();
		}
		return true;
	}
	
	/// <summary>
	/// Acts as a completed press and release.
	/// </summary>
	public override void simulatePress()
	{
		btnState = ButtonState.BTN_RELEASED;
		sendEvent();
	}
}
