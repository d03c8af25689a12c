using UnityEngine;

/// <summary>
/// SlideButton is a button that can be slid around
/// anywhere in bounds by the use, looks like a 
/// button that has been placed inside in an invisible
/// bounding circle that is adjusted on the screen.
///</summary>

[AddComponentMenu("SimpleGUI/SlideButton")]
public class SlideButton : SimplePushButton
{

	/// <summary>
	/// Normalized direction the button was slid in.
	/// </summary>
	public Vector2 vDir;
	public float power;
	
	/// <summary>
	/// Min radius from center where button is not active
	/// </summary>
	public float minRadius = 0.1f;
	
	/// <summary>
	/// Max radius from center, relative to half the button width,
	/// within which the button can be grabbed and slid.
	/// </summary>
	public float maxRadius = 1f;
	
	protected Vector2 centerPos;
	protected float span;
	protected float minSpan;
	protected float maxSpan;
	protected float totalSpan;
	protected bool isGrabbed;
	protected int fingerId;
	protected Vector2 vDiff;
	protected float vDiffMag;


	public override void init()
	{
		if (initialized)
		{
			return;
		}
		
		base.init();
		// -1 means no finger holds the button.
		fingerId = -1;
		
		calcScreenRect();
		// The centre and spans are fixed at init from the screen rectangle; a later move or resize
		// does not update them.
		centerPos = r.getCenter();
		span = r.getSize().x*0.5f;		
		minSpan = minRadius*span;
		maxSpan = maxRadius*span;
		
		reset(true);
	}

	/// <summary>
	/// Called when the button first becomes active.
	/// </summary>
	public override bool processActivated(Vector2 pos, int fingerId)
	{
		btnState = ButtonState.BTN_ACTIVATED;
	
		//send event when button is pressed
		if (isContinuous || sendActivateEvent)
		{
			if (btnHandlers != null)
			{
				foreach (SimpleEventHandler btnHandler in btnHandlers)
				{				
					btnHandler.onEvent(this);				
				}
			}
		}
	
		isGrabbed = true;
		this.fingerId = fingerId;
		// The finger is stored before calcState, because calcState may call reset and clear it
		// again.
		calcState(pos);
		
		return true;
	}
		
	/// <summary>
	/// Called when the input is pressed/holding,
	/// and the pointer is in the button's bounds.
	/// </summary>
	public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
	
	{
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
		
		calcState(pos);
		
		return true;
	}
	
	/// <summary>
	/// Called when the input is released
	/// </summary>
	public override bool processDeactivated(Vector2 pos, int fingerId)
	{
		btnState = ButtonState.BTN_DEACTIVATED;
		
		if (sendActivateEvent)
		{
			if (btnHandlers != null)
			{
				foreach (SimpleEventHandler btnHandler in btnHandlers)
				{				
					btnHandler.onEvent(this);				
				}
			}
		}
		
		reset(true);
		
		return true;
	}
	
	/// <summary>
	/// Called when the button is clicked and the input
	/// is in the button's bounds.
	/// </summary>
	public override bool processReleased(Vector2 pos, int fingerId)
	{
		// In continuous mode handlers already ran each frame, so they are not called again here.
		btnState = ButtonState.BTN_RELEASED;
		
		// in the case where its continuous we will have sent the event already
		if (!isContinuous)
		{
			//send event when button is pressed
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
	
	private void reset(bool animateToCenter)
	{
		power = 0f;
		isGrabbed = false;
		this.fingerId = -1;
		vDir = Vector2.zero;
		if (animateToCenter)
		{
			animateToPositionGuiRelative(relPos, 0f, 0.3f);
		}
		else
		{
			setPositionGuiRelative(relPos);
		}
	}
	
	private void calcState(Vector2 pos)
	{
		vDir = pos-centerPos;
		// Movement is limited to straight down: x is dropped and upward motion counts as zero.
		vDir.x = 0f;
		if (vDir.y > 0f)
		{
			vDir.y = 0f;
		}
		
		// Power is the pull distance as a fraction of maxSpan, capped at 1.
		power = vDir.magnitude/maxSpan;
		if (power > 1f)
		{
			power = 1f;
		}
		
		// No downward pull sends the button back to rest, which also clears grab and finger.
		if (power == 0f)
		{
			reset(true);
		}
		else
		{
			vDir = vDir.normalized;
			
			setPositionScreenAbsolute(centerPos + vDir*(power*maxSpan));
		}
	}
	
	public override bool isInBounds(Vector2 pos, int fingerId)
	{
		// While grabbed, the holding finger stays in bounds anywhere, so a drag can leave the
		// ring.
		if (isGrabbed && fingerId == this.fingerId)
		{
			return true;
		}
		vDiff = pos - centerPos;
		vDiffMag = vDiff.magnitude;
		
		// slidy button has to be clicked in the proper area
		if (vDiffMag > maxSpan)
		{
			return false;
		}
		else if (vDiffMag < minSpan)
		{
			return false;
		}

		return true;
	}
}
