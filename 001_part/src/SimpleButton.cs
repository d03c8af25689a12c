using UnityEngine;

[AddComponentMenu("SimpleGUI/SimpleButton")]
public class SimpleButton : SimpleQuad
{
    //state constants
    public enum ButtonState
    {
        /// <summary>
        /// DEACTIVATED means idle or cancelled, ACTIVATED means pressed, RELEASED means a completed
        /// press.
        /// </summary>
        BTN_DEACTIVATED,
        BTN_ACTIVATED,
        BTN_RELEASED,
    };

    public ButtonState btnState;


    //used when an element needs to simulate a button press
    //like when in the circle pad control, the user touches outside the button which then
    //(it's expected) selects the element closest to the touch position, this can be enforced
    //via simulatePress
    public virtual void simulatePress()
    {
    }
}
