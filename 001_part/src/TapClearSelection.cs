/*
 * Catches taps in a horizontal screen band, clears the selection of a chosen container and
 * forwards the tap to event handlers. init gathers handlers from objHandler and from its own
 * object, converts the relative band to pixels and registers with SimpleGUI.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SimpleGUI/TapClearSelection")]
public class TapClearSelection : SimpleGUIElement {
	public float minRelY = 0.0f;	// btns start below this point
	public float maxRelY = 1.0f;
	
	public SimpleGUIContainer containerClearSelection;	// deselects all elements in this container
	public GameObject objHandler;

	protected float screenYMin;
	protected float screenYMax;

	private List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();
	
	public override void init() {
		if(initialized)	return;
		initialized = true;

		if(objHandler!=null) {
    		SimpleEventHandler[] components = objHandler.GetComponents<SimpleEventHandler>();
    		foreach (SimpleEventHandler thisComponent in components) {
				btnHandlers.Add(thisComponent);
			}
		}
		
		SimpleEventHandler[] components2 = gameObject.GetComponents<SimpleEventHandler>();
		foreach (SimpleEventHandler thisComponent in components2) {
			btnHandlers.Add(thisComponent);
		}


		if(btnHandlers.Count==0)	{
			print ("Warning: Button handler is null for TapCapture: " + gameObject.name); }

		// The band is converted to pixels once; for example maxRelY 0.5 on a 1080-pixel screen
		// gives 540, and later resolution changes are not picked up.
		screenYMin = minRelY * Screen.height;
		screenYMax = maxRelY * Screen.height;

		SimpleGUI.instance.addElement(this, true);
	}
	
	// Called when a finger touches inside the clickable area
	public override bool processActivated(Vector2 pos, int fingerId) {
		if(containerClearSelection!=null) {
			containerClearSelection.setSelection(-1);
		}
		
		if(btnHandlers!=null) {
			foreach (SimpleEventHandler btnHandler in btnHandlers) {
				print ("handler: " + btnHandler.gameObject.name);
				// Handlers are notified in the order collected, with objHandler's first.
				btnHandler.onEvent(this);
			}
		}
		
		
		return true;
	}
	
	// Called to determine if touch position hits our element
	public override bool isInBounds(Vector2 pos, int fingerId) {
		// Only the vertical position is checked, so the band spans the full screen width, edges
		// included.
		if(pos.y < screenYMin)		return false;
		if(pos.y > screenYMax)		return false;
		return true;
	}
}
