/*
 * Base effect component whose empty virtual execute subclasses override per element.
 */
using UnityEngine;

[AddComponentMenu("SimpleGUI/GUIEffect")]
public class GUIEffect : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public virtual void execute(SimpleGUIElement elem)
    {
        
    }
}
