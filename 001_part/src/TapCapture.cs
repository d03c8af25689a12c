using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TapCapture is a really invisible element and is used to capture 
/// simple taps.
/// </summary>

[AddComponentMenu("SimpleGUI/TapCapture")]
public class TapCapture : SimpleGUIElement
{
	
	/// <summary>
	/// Gets or sets the minimum
	/// screen percentage mapped to
	/// bottom of screen taps capture 
	/// area.
	/// </summary>
	public float minRelY;
	
	protected float screenYMin;
	protected float screenYMax;

	/// <summary>
	/// Game object reference to pass to
	/// event callback.
	/// </summary>
    public GameObject objHandler;
    
    /// <summary>
    /// Gets or sets the maximum
    /// screen percentage mapped to
    /// top of used screen taps capture 
    /// area. Set this to something
    /// substantially less than 1 if 
    /// you don't want to capture
    /// taps on the top.
    /// </summary>
    public float maxRelY = 1;
    
    private List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();
    
	public override void init()
	{						
		if (initialized)
		{
			return;
		}
		
		// Set first because base init is never called here.
		initialized = true;
		
		if (objHandler != null)
		{
			SimpleEventHandler[] btnHandlers = objHandler.GetComponents<SimpleEventHandler>();
			foreach (SimpleEventHandler btnHandler in btnHandlers)
			{				
				this.btnHandlers.Add(btnHandler);
			}
		}
		
		SimpleEventHandler[] btnHandlers1 = gameObject.GetComponents<SimpleEventHandler>();
		foreach (SimpleEventHandler btnHandler1 in btnHandlers1)
		{				
			this.btnHandlers.Add(btnHandler1);				
		}
		
		if (this.btnHandlers.Count < 1)
		{
			print("Warning: Button handler is null for TapCapture: " + gameObject.name);
		}		
		
		// The limits are fixed at init; if the screen size changes later, the capture band stays
		// in its old place. For example a 1000 px screen with minRelY 0.2 and maxRelY 0.8 captures
		// y 200 to 800.
		screenYMin = minRelY*Screen.height;
		screenYMax = maxRelY*Screen.height;		
		
		SimpleGUI.instance.addElement(this, true);
		
	}
	
	/// <summary>
	/// Passes the tap on to the event handlers. No animation here,
	/// just an event handover.
	/// </summary>
	/// <returns>Always true.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="fingerId">Finger identifier.</param>
	public override bool processActivated(Vector2 pos, int fingerId)
	{		
		print("activate tapCaputre");
		if (btnHandlers != null)
		{
			foreach (SimpleEventHandler btnHandler in btnHandlers)
			{
				print("handler: " + btnHandler.gameObject.name);
				btnHandler.onEvent(this);
			}
		}
		
		return true;
	}

    /// <summary>
    /// Hit test (if point is in the bounds of the object.)
    /// </summary>
    /// <returns><c>true</c>, if the position is inside the capture area, <c>false</c> otherwise.</returns>
    /// <param name="pos">Pos.</param>
    /// <param name="fingerId">Finger identifier.</param>
    public override bool isInBounds(Vector2 pos, int fingerId)
    {
		// Only y is tested, so the band spans the full screen width.
		if (pos.y < screenYMin)
		{
			return false;
		}
		
		if (pos.y > screenYMax)
		{
			return false;
		}
		
		return true;
	}
}
