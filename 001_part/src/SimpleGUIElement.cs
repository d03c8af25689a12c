using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every SimpleGUI element. An element sits on a GUI layer (drawn by that layer's GUI
/// camera), is placed by relPos, keeps its screen rectangle r for hit tests, is shown and hidden
/// with its child elements, and gets the touch callbacks from SimpleGUI.ProcessTouch once it is
/// registered with addElement(elem, true).
/// 
/// GUI-relative positions are fractions of the screen: (0,0) is the upper left corner and (1,1)
/// the lower right, so y grows downward. A child element's relPos is an offset from its parent
/// element's position instead.
/// </summary>
public class SimpleGUIElement : MonoBehaviour
{
	/// <summary>
	/// The element's centre sits at relPos.
	/// </summary>
	public enum AnchorPoint
	{
		CENTER
	}
	
	/// <summary>
	/// Where a label sits on its element.
	/// </summary>
	public enum LabelPos
	{
		CENTER,
		RIGHT,
		LEFT,
		UPPER_CENTER,
		UPPER_RIGHT,
		UPPER_LEFT,
		LOWER_CENTER,
		LOWER_RIGHT,
		LOWER_LEFT
	}
	
	/// <summary>
	/// Shown or hidden; SimpleGUI gives only enabled elements touches. The inspector value is the
	/// state the element gets on the first frame.
	/// </summary>
	public bool isEnabled = true;
	
	/// <summary>
	/// Index of the GUI layer (0 is SimpleGUI.guiBaseLayer). -1 or less keeps the object's layer.
	/// </summary>
	public int guiLayer;
	
	public Vector2 relPos;
	public AnchorPoint anchorPoint;
	
	/// <summary>
	/// When false, building the element leaves the transform where it is (e.g. a slider's button,
	/// which its slider places).
	/// </summary>
	public bool useAutoLayout = true;
	
	// data handed to the event handlers
	public string elemData1;
	public string elemData2;
	public int elemInt;
	public float elemFloat;
	
	// effects SimpleGUI runs on touch, before the matching process call
	public GUIEffect effectActivated;
	public GUIEffect effectDeactivated;
	public GUIEffect effectReleased;
	
	/// <summary>
	/// Screen rectangle in pixels, lower left origin, as calcScreenRect last found it.
	/// </summary>
	public RectLL r = new RectLL(0, 0, 0, 0);
	
	protected bool initialized;
	protected Transform myTransform;
	protected Camera myCam;
	protected Vector2 screenLL;
	protected Vector2 screenUR;
	
	
	/// <summary>
	/// Sets up the transform and the GUI camera of the element's layer. Subclasses build their
	/// geometry and register with SimpleGUI after calling this.
	/// </summary>
	public virtual void init()
	{
		myTransform = transform;
		myCam = SimpleGUI.instance.getCamera(guiLayer > 0 ? guiLayer : 0);
		initialized = true;
	}
	
	/// <summary>
	/// A kept element (the config's status text) takes the GUI camera of each newly loaded scene.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if (initialized)
			myCam = SimpleGUI.instance.getCamera(guiLayer > 0 ? guiLayer : 0);
	}
	
	//****************************************
	// Show and hide
	//****************************************
	public void show()
	{
		show(false);
	}
	
	/// <summary>
	/// Shows the element and all its child elements. Elements have no show transition of their
	/// own, so immediate only gets passed on.
	/// </summary>
	public virtual void show(bool immediate)
	{
		isEnabled = true;
		onShow();
		
		foreach (SimpleGUIElement child in getChildren())
		{
			child.show(immediate);
		}
	}
	
	public void hide()
	{
		hide(false);
	}
	
	/// <summary>
	/// Hides the element and all its child elements.
	/// </summary>
	public virtual void hide(bool immediate)
	{
		isEnabled = false;
		onHide();
		
		foreach (SimpleGUIElement child in getChildren())
		{
			child.hide(immediate);
		}
	}
	
	public virtual void onShow()
	{
	}
	
	public virtual void onHide()
	{
	}
	
	public virtual bool isContainer()
	{
		return false;
	}
	
	/// <summary>
	/// The nearest element above this one in the transform hierarchy, or null for a top-level
	/// element.
	/// </summary>
	public SimpleGUIElement getParent()
	{
		Transform t = transform.parent;
		while (t != null)
		{
			SimpleGUIElement p = t.GetComponent<SimpleGUIElement>();
			if (p != null)
			{
				return p;
			}
			t = t.parent;
		}
		return null;
	}
	
	/// <summary>
	/// The elements whose parent is this element.
	/// </summary>
	protected List<SimpleGUIElement> getChildren()
	{
		List<SimpleGUIElement> children = new List<SimpleGUIElement>();
		addChildren(transform, children);
		return children;
	}
	
	private static void addChildren(Transform t, List<SimpleGUIElement> children)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			SimpleGUIElement[] elems = c.GetComponents<SimpleGUIElement>();
			if (elems.Length > 0)
			{
				children.AddRange(elems);
			}
			else
			{
				addChildren(c, children);
			}
		}
	}
	
	//****************************************
	// Touch events, called by SimpleGUI
	//****************************************
	public virtual bool isInBounds(Vector2 pos, int fingerId)
	{
		return r.Contains(pos);
	}
	
	public virtual bool processActivated(Vector2 pos, int fingerId)
	{
		return false;
	}
	
	public virtual bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
	{
		return false;
	}
	
	public virtual bool processDeactivated(Vector2 pos, int fingerId)
	{
		return false;
	}
	
	public virtual bool processReleased(Vector2 pos, int fingerId)
	{
		return false;
	}
	
	//****************************************
	// Geometry
	//****************************************
	
	/// <summary>
	/// Recomputes screenLL, screenUR and r from the element's world bounds.
	/// </summary>
	public virtual void calcScreenRect()
	{
		Bounds b = getWorldBounds();
		screenLL = myCam.WorldToScreenPoint(b.min);
		screenUR = myCam.WorldToScreenPoint(b.max);
		r.Set(screenLL.x, screenLL.y, screenUR.x-screenLL.x, screenUR.y-screenLL.y);
	}
	
	public virtual Bounds getWorldBounds()
	{
		return new Bounds(transform.position, Vector3.zero);
	}
	
	public virtual Vector2 getWorldSize()
	{
		Bounds b = getWorldBounds();
		return new Vector2(b.size.x, b.size.y);
	}
	
	public virtual Vector3 getWorldOffsetCenter()
	{
		return getWorldBounds().center - transform.position;
	}
	
	/// <summary>
	/// Lays out the child elements, then recomputes this element's screen rectangle, e.g. after
	/// the element was moved.
	/// </summary>
	public virtual void layout()
	{
		foreach (SimpleGUIElement child in getChildren())
		{
			child.layout();
		}
		calcScreenRect();
	}
	
	public virtual void setClipRect(Vector4 clipRect)
	{
	}
	
	//****************************************
	// Label
	//****************************************
	public virtual bool hasText()
	{
		return getTextElement() != null;
	}
	
	/// <summary>
	/// The element's label: the first SimpleText below it.
	/// </summary>
	public virtual SimpleText getTextElement()
	{
		return (SimpleText)GetComponentInChildren(typeof(SimpleText));
	}
	
	/// <summary>
	/// Writes the label; an element without a label ignores it.
	/// </summary>
	public void setLabelText(string s)
	{
		SimpleText label = getTextElement();
		if (label != null)
		{
			label.setText(s);
		}
	}
	
	//****************************************
	// Positions
	//****************************************
	public Transform getTransform()
	{
		return transform;
	}
	
	/// <summary>
	/// Places the transform from relPos (unless useAutoLayout is off) and recomputes the screen
	/// rectangle.
	/// </summary>
	public void updatePosition()
	{
		if (useAutoLayout)
		{
			setPositionScreenAbsolute(guiToScreen(relPos));
		}
		calcScreenRect();
	}
	
	/// <summary>
	/// Moves the element to a GUI-relative position and keeps it as relPos.
	/// </summary>
	public void setPositionGuiRelative(Vector2 relPos)
	{
		this.relPos = relPos;
		setPositionScreenAbsolute(guiToScreen(relPos));
		calcScreenRect();
	}
	
	/// <summary>
	/// Moves the element's centre to a screen point. relPos and r stay as they were, so the element
	/// can return to relPos.
	/// </summary>
	public void setPositionScreenAbsolute(Vector2 screenPos)
	{
		// keep the depth in front of the camera
		Vector3 p = myCam.WorldToScreenPoint(myTransform.position);
		myTransform.position = myCam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, p.z));
	}
	
	public Vector2 getCurrentScreenPos()
	{
		return myCam.WorldToScreenPoint(myTransform.position);
	}
	
	/// <summary>
	/// Screen pixels to a GUI-relative position for this element.
	/// </summary>
	public Vector2 screenToGui(Vector2 screenPos)
	{
		Vector2 origin = getGuiOrigin();
		return new Vector2((screenPos.x-origin.x)/Screen.width, (origin.y-screenPos.y)/Screen.height);
	}
	
	/// <summary>
	/// A pixel distance in fractions of the screen size (no offset, no flip).
	/// </summary>
	public Vector2 screenToRel(Vector2 screenDelta)
	{
		return new Vector2(screenDelta.x/Screen.width, screenDelta.y/Screen.height);
	}
	
	protected Vector2 guiToScreen(Vector2 guiPos)
	{
		Vector2 origin = getGuiOrigin();
		return new Vector2(origin.x+guiPos.x*Screen.width, origin.y-guiPos.y*Screen.height);
	}
	
	/// <summary>
	/// Screen point of GUI-relative (0,0): the upper left corner, or the parent element's position.
	/// </summary>
	private Vector2 getGuiOrigin()
	{
		SimpleGUIElement parent = getParent();
		if (parent != null)
		{
			return myCam.WorldToScreenPoint(parent.transform.position);
		}
		return new Vector2(0f, Screen.height);
	}
	
	//****************************************
	// Animations, as coroutines in real time
	//****************************************
	public void animateToPositionGuiRelative(Vector2 target, float delay, float time)
	{
		animateToPositionGuiRelative(new SimpleGUIElementAnimator(delay, target, time));
	}
	
	public void animateToPositionGuiRelative(SimpleGUIElementAnimator anim)
	{
		StartCoroutine(doAnimatePosition(anim));
	}
	
	private IEnumerator doAnimatePosition(SimpleGUIElementAnimator anim)
	{
		float delay = anim.startDelay;
		while (delay > 0f)
		{
			yield return null;
			delay -= SimpleGUI.instance.timeDeltaReal;
		}
		
		// each step starts where the element is now, which may be off relPos (a knob moved with
		// setPositionScreenAbsolute springs back this way)
		for (int i = 0; i < anim.positions.Length; i++)
		{
			Vector2 start = screenToGui(getCurrentScreenPos());
			Vector2 end = anim.positions[i];
			float elapsed = 0f;
			while (elapsed < anim.animTimes[i])
			{
				setPositionScreenAbsolute(guiToScreen(start+(end-start)*(elapsed/anim.animTimes[i])));
				yield return null;
				elapsed += SimpleGUI.instance.timeDeltaReal;
			}
			setPositionScreenAbsolute(guiToScreen(end));
		}
		
		if (anim.positions.Length > 0)
		{
			setPositionGuiRelative(anim.positions[anim.positions.Length-1]);
		}
	}
	
	public void animateScale(TransformAnimator.TransformOp op, Vector3 v1, Vector3 v2, float delay, float time)
	{
		StartCoroutine(TransformAnimator.animate(transform, true, op, v1, v2, delay, time));
	}
	
	public void animateLocalPos(TransformAnimator.TransformOp op, Vector3 v1, Vector3 v2, float delay, float time)
	{
		StartCoroutine(TransformAnimator.animate(transform, false, op, v1, v2, delay, time));
	}
	
	public virtual void animateColors(SimpleGUIElementAnimator anim)
	{
	}
	
	/// <summary>
	/// Stops every running animation of this element where it is.
	/// </summary>
	public void stopAnimation()
	{
		StopAllCoroutines();
	}
}
