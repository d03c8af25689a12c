/*
 * Each time an element is shown, applies the configured clip rectangle to it.
 */
using UnityEngine;

public class SetClipRect : SimpleEventHandler {

    public Vector4 clipRect = new Vector4(0, 0, 1, 1);
    
    public override void onShowElement(SimpleGUIElement elem)
    {
        elem.setClipRect(clipRect);
    }
}
