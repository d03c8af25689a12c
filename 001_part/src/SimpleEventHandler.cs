using UnityEngine;

/// <summary>
/// Receives the events of SimpleGUI elements. Put it on the element's object or on the object the
/// element names as objHandler; tell elements apart by elemData1/elemData2/elemInt/elemFloat.
/// Both callbacks do nothing unless a subclass overrides them.
/// </summary>
public class SimpleEventHandler : MonoBehaviour
{
	/// <summary>
	/// Called by an element when it fires, e.g. a push button on release.
	/// </summary>
	public virtual void onEvent(SimpleGUIElement elem)
	{
	}
	
	/// <summary>
	/// Called by an element each time it is shown.
	/// </summary>
	public virtual void onShowElement(SimpleGUIElement elem)
	{
	}
}
