/*
 * Implements a push button that forwards touch phases to every SimpleEventHandler on objHandler
 * and on its own object, tracking btnState. The flags decide which phases fire. A normal button
 * fires on release. isContinuous fires on press and on every continued frame, but not on release.
 * sendActivateEvent adds press and deactivate events.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimplePushButtonBook : SimpleButton {
	
	public bool		isContinuous;
	public bool		sendActivateEvent;
	public GameObject	objHandler;
	
	private List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();
	public ButtonState	btnState;
	
	public enum ButtonState {
		BTN_DEACTIVATED,
		BTN_ACTIVATED,
		BTN_RELEASED
	}
	
	public Transform tBook;
	public string bookTitle;
	
	private Vector3 bookPosActive;
	private Vector3 bookPosInactive;
	
	
	
	public override void init() {
		
		base.init();
		
		createQuad();
		
		if (objHandler != null) {
			SimpleEventHandler[] handlers = objHandler.GetComponents<SimpleEventHandler>();
			foreach (SimpleEventHandler handler in handlers) btnHandlers.Add(handler);
		}
		
		SimpleEventHandler[] handlers2 = gameObject.GetComponents<SimpleEventHandler>();
		foreach (SimpleEventHandler handler in handlers2) btnHandlers.Add(handler);
		// Handlers from both objects are combined. An empty list only prints a warning, and events
		// then reach no one.
		if (btnHandlers.Count == 0) print("Warning: Button handler is null for Button: " + gameObject.name);
		
		btnState = ButtonState.BTN_DEACTIVATED;
				
		SimpleGUI.instance.addElement(this,true);
		
		// Records the book's position at init and a point 1.5 units above it.
		bookPosActive 	= tBook.position + new Vector3(0.0f,1.5f,0.0f);
		bookPosInactive = tBook.position;
		
	}
	
	public override bool processActivated(Vector2 pos, int fingerId) {
		btnState = ButtonState.BTN_ACTIVATED;
		
		if (isContinuous || sendActivateEvent) {
			if (btnHandlers != null) {
				foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
			}
		}
		
		return true;
	}
	
	public override bool processActiveContinued(Vector2 pos, Vector2 posDelta,int fingerId) {
		if (isContinuous) {
			if (btnHandlers != null) {
				foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
			}
		}
		
		return true;
	}
	
	public override bool processDeactivated(Vector2 pos, int fingerId) {
		btnState = ButtonState.BTN_DEACTIVATED;
		
		if (sendActivateEvent) {
			if (btnHandlers != null) {
				foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
			}
		}
		
		return true;
	}
	
	public override bool processReleased(Vector2 pos, int fingerId) {
		
		// Handlers can tell phases apart by reading btnState, which is set before each dispatch.
		btnState = ButtonState.BTN_RELEASED;
		
		if (!isContinuous) {
			if (btnHandlers != null) {
				foreach (SimpleEventHandler handler in btnHandlers) handler.onEvent(this);
			}
		}
		
		return true;
	}
}
