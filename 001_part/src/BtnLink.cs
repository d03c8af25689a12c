/// <summary>
/// Relays every GUI event it receives to targetHandler, letting a handler on another object answer
/// this element.
/// </summary>
public class BtnLink : SimpleEventHandler
{
    public SimpleEventHandler targetHandler;

    // Use this for initialization
    private void Awake()
    {
	    
    }

    public override void onEvent(SimpleGUIElement elem)
    {
        targetHandler.onEvent (elem);
    }
}
