/*
 * Builds a GUI quad that shows one element of a list at a time, like a wheel. init gathers event
 * handlers from objHandler and from its own object, registers with SimpleGUI, initialises and adds
 * wheelElements, then shows the element at elemInt. A drag past minDist, or a release in tapOnly
 * mode, moves elemInt forward or back with wrap-around and animates the old element out and the
 * new one in. Every handler then receives the wheel itself, so handlers read elemInt for the
 * choice.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SimpleGUI/SelectWheel")]
public class SelectWheel : SimpleQuad {
	
	public bool isVerticalWheel = true;
	public SimpleGUIElement[] wheelElements;
	public GameObject objHandler;
	public bool tapOnly;
	
	private List<SimpleGUIElement> wheelList= new List<SimpleGUIElement>();
	private List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();
	
	
	/// <summary>
	/// Distance, in the units of the touch positions, that a drag must pass before it counts as a
	/// scroll.
	/// </summary>
	private float minDist = 8.0f;
	
	
	public Vector2 offsetIconRelPos;
	
	
	private Vector2 posActivated;
	/// <summary>
	/// Set on touch down when there are at least two elements and cleared by each scroll, so one
	/// touch moves one step.
	/// </summary>
	private bool scrollReady;
	/// <summary>
	/// Offset the incoming element starts from; scrollUp and scrollDown set it before
	/// animateElements reads it.
	/// </summary>
	private Vector2 hideOffset;
	
	
	public override void init() {
		
		base.init();
		
		createQuad();
		
		if (objHandler != null) {
			SimpleEventHandler[] handlers = objHandler.GetComponents<SimpleEventHandler>();
			foreach (SimpleEventHandler handler in handlers) btnHandlers.Add(handler);
		}
		
		SimpleEventHandler[] handlers2 = gameObject.GetComponents<SimpleEventHandler>();
		foreach (SimpleEventHandler handler in handlers2) btnHandlers.Add(handler);
		if (btnHandlers == null) print("Warning: Button handler is null for Button: " + gameObject.name);
		
		SimpleGUI.instance.addElement(this,true);
		
		for (int i = 0; i < wheelElements.Length; i++) {
			wheelElements[i].init();
			addElement(wheelElements[i]);
		}
		
		setCurrentIndex(elemInt);
	}
	
	
	public void addElement(SimpleGUIElement elem) {
		wheelList.Add(elem);
	}
	public SimpleGUIElement getElementAtIndex(int index) {
		return wheelList[index];	
	}
	public void clearElements() {
		for (int i = 0; i < wheelList.Count; i++) {
			SimpleGUI.instance.removeElement(wheelList[i]);
		}
		wheelList.Clear();
	}
	public int getNumElements() { return wheelList.Count; }
	
	/// <summary>
	/// Only the selected element is full size and placed at relPos plus offsetIconRelPos; the
	/// others are scaled to zero.
	/// </summary>
	public void setCurrentIndex(int index) {
		elemInt = index;
		for (int i = 0; i < wheelList.Count; i++) {
			if (i == elemInt) {
				wheelList[i].transform.localScale = Vector3.one;
				wheelList[i].setPositionGuiRelative(relPos + offsetIconRelPos);
				
			} else {
				wheelList[i].transform.localScale = Vector3.zero;
			}
		}
	}
	
	/// <summary>
	/// Uses quad vertices 0 and 2 as the lower-left and upper-right corners of the screen
	/// rectangle.
	/// </summary>
	public override void calcScreenRect() {
		screenLL = myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[0]));
		screenUR = myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[2]));
		
		r.Set(screenLL.x,screenLL.y, screenUR.x-screenLL.x,screenUR.y-screenLL.y);
		
	}
	
	public void scrollUp() {
		int lastIndex = elemInt;
		
		if (isVerticalWheel) hideOffset = new Vector2(0.0f,-0.06f);
		else hideOffset = new Vector2(-0.06f,0.0f);
		
		// Example with 3 elements: scrollUp wraps index 2 to 0, and scrollDown wraps 0 to 2.
		elemInt++;
		if (elemInt >= wheelList.Count) elemInt = 0;
		
		scrollReady = false;
		
		animateElements(lastIndex,elemInt);
	}
	public void scrollDown() {
		int lastIndex = elemInt;
		
		if (isVerticalWheel) hideOffset = new Vector2(0.0f,0.06f);
		else hideOffset = new Vector2(0.06f,0.0f);
				
		elemInt--;
		if (elemInt < 0) elemInt = wheelList.Count-1;
		
		scrollReady = false;
		
		animateElements(lastIndex,elemInt);
	}
	
	public void animateElements(int indexHide, int indexShow) {
		SimpleGUIElementAnimator aHide = new SimpleGUIElementAnimator(0.0f, relPos + offsetIconRelPos, 0.2f);
		wheelList[indexHide].animateToPositionGuiRelative(aHide);
		wheelList[indexHide].animateScale(TransformAnimator.TransformOp.Set,Vector3.zero,Vector3.zero,0.1f,0.2f);
		
		// The incoming element is first placed hideOffset away from the slot, then animated back
		// to the slot and scaled to one, while the outgoing element is animated to the slot and
		// scaled to zero.
		wheelList[indexShow].setPositionGuiRelative(relPos + offsetIconRelPos - hideOffset);
		SimpleGUIElementAnimator aShow = new SimpleGUIElementAnimator(0.3f, relPos + offsetIconRelPos, 0.2f);
		wheelList[indexShow].animateToPositionGuiRelative(aShow);
		wheelList[indexShow].animateScale(TransformAnimator.TransformOp.Set,Vector3.one,Vector3.one,0.3f,0.2f);
	}
	
	public SimpleGUIElement getCurrentElement() {
		return wheelList[elemInt];	
	}
	
	public override bool processActivated(Vector2 pos, int fingerId) {
		posActivated = pos;
		if (wheelList.Count > 1) scrollReady = true;
		
		return true;
	}
	
	public override bool processActiveContinued(Vector2 pos, Vector2 posDelta,int fingerId) {
		if (!scrollReady) return false;
		// In tapOnly mode drags are ignored and processReleased does the scrolling.
		if (tapOnly) return false;
		
		if (isVerticalWheel) {
			// On a vertical wheel a positive y change calls scrollUp. On a horizontal wheel a
			// negative x change calls scrollUp.
			if (Mathf.Abs(pos.y - posActivated.y) > minDist) {
				if (pos.y - posActivated.y > 0.0f) scrollUp();
				else scrollDown();
				
				if (btnHandlers != null) {
					foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
				}
			}
		} else {
			if (Mathf.Abs(pos.x - posActivated.x) > minDist) {
				if (pos.x - posActivated.x < 0.0f) scrollUp();
				else scrollDown();
				
				if (btnHandlers != null) {
					foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
				}
			}
		}
		
		return true;
	}
	
	public override bool processDeactivated(Vector2 pos, int fingerId) {
		return true;
	}
	
	public override bool processReleased(Vector2 pos, int fingerId) {
		// Tap mode always steps forward, and only when scrollReady is still set from the touch
		// down.
		if (!scrollReady) return false;
		
		if (!tapOnly) return false;
		
		scrollUp();
		
		if (btnHandlers != null) {
			foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
		}
		
		return true;
	}
}
