using UnityEngine;

/// <summary>
/// SimplePushInstantButton is used for buttons that perform an action
/// as soon as the user presses it. Give its object handler or event
/// handler component an onEvent function that will be called when the
/// user presses the button.
/// </summary>

[AddComponentMenu("SimpleGUI/SimplePushInstantButton")]
public class SimplePushInstantButton : SimplePushButton
{
	/// <summary>
	/// Called when the button first becomes active.
	/// </summary>
	public override bool processActivated(Vector2 pos, int fingerId)
	{
		// Handlers fire on press, not on release, which is what makes this button instant.
		btnState = ButtonState.BTN_ACTIVATED;

		//send event when button is pressed
		if (btnHandlers != null)
		{
			foreach (SimpleEventHandler btnHandler in btnHandlers)
			{				
				btnHandler.onEvent(this);				
			}
		}
		
		return true;
	}
		
	/// <summary>
	/// Called when the input is pressed/holding,
	/// and the pointer is in the button's bounds.
	/// </summary>
	public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
	{
		// With isContinuous set, handlers fire again on every held frame while the pointer stays
		// in bounds.
		if (isContinuous)
		{
			if (btnHandlers != null)
			{
				foreach (SimpleEventHandler btnHandler in btnHandlers)
				{
					btnHandler.onEvent(this);
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Called when the input is released
	/// </summary>
	public override bool processDeactivated(Vector2 pos, int fingerId)
	{
		btnState = ButtonState.BTN_DEACTIVATED;

		return true;
	}
	
	/// <summary>
	/// Called when the button is clicked and the input
	/// is in the button's bounds.
	/// </summary>
	public override bool processReleased(Vector2 pos, int fingerId)
	{
		// No event here, since the press already sent one; sending it again would fire handlers
		// twice per click.
		btnState = ButtonState.BTN_RELEASED;
		return true;
	}

	public override void simulatePress()
	{
		// Goes straight to the released state and fires handlers, as a press and release would.
		btnState = ButtonState.BTN_RELEASED;

		//send event when button is pressed
		if (btnHandlers != null)
		{
			foreach (SimpleEventHandler btnHandler in btnHandlers)
			{				
				btnHandler.onEvent(this);				
			}
		}
	}
}
