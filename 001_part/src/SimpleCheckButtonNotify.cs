using UnityEngine;

/// <summary>
/// This is a handy class that will update the checkbutton state for N-checkbuttons
/// </summary>
[AddComponentMenu("SimpleGUI/SimpleCheckButtonNotify")]
public class SimpleCheckButtonNotify : SimpleEventHandler {

    /// <summary>
    /// Tells each listed check button to redraw from its current state.
    /// </summary>
    public GameObject[] objCheckButtonNotify;

	
    public override void onEvent(SimpleGUIElement elem)
    {
        for (int i=0; i<objCheckButtonNotify.Length;i++)
        {
            // Every listed object must carry a SimpleCheckButton.
            SimpleCheckButton btn = objCheckButtonNotify[i].GetComponent<SimpleCheckButton>();
            btn.updateCheck();
        }
    }
}
