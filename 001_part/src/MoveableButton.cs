using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// a simple button that moves around the screen when you drag it
/// </summary>
[AddComponentMenu("SimpleGUI/MoveableButton")]
public class MoveableButton : SimpleButton
{
    //does it notify for activation/deactivation (as well as release)
    public bool sendActivateEvent = false;
    //the game object to get the button handler event from
    public GameObject objHandler;

    /// <summary>
    /// While grabbed, the touch with the same finger stays with this button even outside its rect.
    /// </summary>
    protected bool isGrabbed = false;
    protected int fingerId = -1;

    protected List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();

    //init
    public override void init()
    {
        // Guards against init running twice, which would add the handlers and register the element
        // again.
        if (initialized)
            return;

        base.init();

        //store fingerId
        fingerId = -1;

        isGrabbed = false;

        // The quad is built after base.init.
        createQuad();

        if (objHandler != null)
        {
            //grab the event handlers
            SimpleEventHandler[] handlers = objHandler.GetComponents<SimpleEventHandler>();
            foreach (SimpleEventHandler handler in handlers)
            {
                // Handlers from objHandler run first, then the ones on this object.
                btnHandlers.Add(handler);
            }
        }

        //grab the handlers of this object if it has any, if multiple components exist, it shoould return all
        SimpleEventHandler[] handlers2 = gameObject.GetComponents<SimpleEventHandler>();

        foreach (SimpleEventHandler handler in handlers2)
        {
            btnHandlers.Add(handler);
        }

        // The list is created in its field initializer, so this check never fires.
        if (btnHandlers == null)
            print("Warning: Button handler is null for Button: " + gameObject.name);

        if (btnHandlers.Count < 1)
            print("Warning no button handlers for button : " + gameObject.name);

        //start in deactivated state
        btnState = ButtonState.BTN_DEACTIVATED;

        //add this to the gui
        SimpleGUI.instance.addElement(this, true);
    }

    //call when shown
    public override void onShow()
    {
        //show the object
        meshRenderer.enabled = true;

        // The screen rect is recalculated on show, since the button may have been dragged.
        calcScreenRect();

        //store fingerId
        fingerId = -1;

        // Resets the grab so a stale fingerId cannot keep control after the button is hidden and
        // shown again.
        isGrabbed = false;

        //update button handlers
        if (btnHandlers != null)
        {
            foreach (SimpleEventHandler handler in btnHandlers)
            {
                handler.onShowElement(this);
            }
        }
    }

    //button activated
    public override bool processActivated(Vector2 pos, int fingerId)
    {

        //update btn state
        btnState = ButtonState.BTN_ACTIVATED;
        // The parameter hides the field of the same name, so this. is needed.
        this.fingerId = fingerId;
        isGrabbed = true;

        //notify handlers
        if (sendActivateEvent)
        {
            if (btnHandlers != null)
            {
                foreach (SimpleEventHandler handler in btnHandlers)
                {
                    handler.onEvent(this);
                }
            }
        }

        return true;
    }

    //button dragged
    public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
    {
        //get the rel pos of where we are + where we're moving
        Vector2 v = screenToRel(posDelta);
        //invert Y
        v.y *= -1;
        // screenToRel converts the pixel delta into relative units, and Y is flipped to match the
        // GUI's relative axis.
        Vector2 v2 = relPos + v;

        setPositionGuiRelative(v2);

        return true;
    }

    //button deactivated
    public override bool processDeactivated(Vector2 pos, int fingerId)
    {
        //update btn state
        btnState = ButtonState.BTN_DEACTIVATED;

        // Deactivation sends the same onEvent as activation, so handlers must read btnState to
        // tell them apart.
        if (sendActivateEvent)
        {
            if (btnHandlers != null)
            {
                foreach (SimpleEventHandler handler in btnHandlers)
                {
                    handler.onEvent(this);
                }
            }
        }


        // This writes to the parameter, not to the field, so this.fingerId keeps its value.
        fingerId = -1;
        isGrabbed = false;

        return true;
    }

    //button released
    public override bool processReleased(Vector2 pos, int fingerId)
    {

        //update btn state
        btnState = ButtonState.BTN_RELEASED;

        //notify handlers
        if (btnHandlers != null)
        {
            foreach (SimpleEventHandler handler in btnHandlers)
            {
                handler.onEvent(this);
            }
        }

        // As in processDeactivated, only the parameter is cleared; isGrabbed being false is what
        // releases the drag.
        fingerId = -1;
        isGrabbed = false;

        return true;
    }

    //this is used to see if the event should be cought by this element
    public override bool isInBounds(Vector2 pos, int fingerId)
    {
        // A grabbed button keeps its finger while dragging, even when the finger moves faster than
        // the button follows.
        if (isGrabbed && fingerId == this.fingerId)
            return true;

        if (r.Contains(pos))
            return true;

        return false;
    }
}
