using UnityEngine;

/// <summary>
/// this sets an element's parent to be active, and makes it the child of the active element. 
/// Assumes the elem is a container, and has children
/// </summary>
[AddComponentMenu("SimpleGUI/BtnSetActiveChild")]
public class BtnSetActiveChild : SimpleEventHandler {

    //reference to an element who'sparent you want to set as active
    public SimpleGUIElement elemChildOptional;
    //do you want to trigger target element on select
    public bool triggerSelect;

	// Use this for initialization
	void Awake () {
	
	
	}

    /// <summary>
    /// Makes the target element the active child of its parent container; without a parent, or when
    /// the parent is not a container, nothing happens.
    /// </summary>
    public override void onEvent(SimpleGUIElement elem)
    {
        // By default the element that fired the event is the target; elemChildOptional overrides
        // it.
        SimpleGUIElement targetElem = elem;
        if (elemChildOptional != null)
        {
            targetElem = elemChildOptional;
        }

        if (targetElem.getParent() != null)
        {
            if (targetElem.getParent().isContainer())
            {
                // The cast is only reached after isContainer() returned true.
                SimpleGUIContainer parent = (SimpleGUIContainer)targetElem.getParent();
                parent.setActiveChild(targetElem, triggerSelect);
            }
        }
    }
}
