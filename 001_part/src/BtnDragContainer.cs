/// <summary>
/// Turns a horizontal screen band into a drag area. A press notifies every SimpleEventHandler found
/// at init, and dragging moves targetContainer by the finger's screen delta and lays it out again.
/// </summary>
[UnityEngine.AddComponentMenu("SimpleGUI/BtnDragContainer")]
public class BtnDragContainer : SimpleGUIElement
{
    public SimpleGUIContainer targetContainer;
    public float minRelY = 0f;
    public float maxRelY = 1f;
    public UnityEngine.GameObject objHandler;

    /// <summary>
    /// Filled once in init from objHandler's components and then this object's own, so handlers on
    /// both objects are called.
    /// </summary>
    private System.Collections.Generic.List<SimpleEventHandler> btnHandlers = new System.Collections.Generic.List <SimpleEventHandler>() ;

    //== set during init
    protected float screenYMin;
    protected float screenYMax;
    
	// Use this for initialization
    public override void init()
    {
        if (initialized == true)
        {
            return;
        }
        
        // The relative limits become pixels. Example: a screen height of 800 with minRelY 0.25 and
        // maxRelY 0.75 gives a band from 200 to 600; isInBounds rejects touches outside it.
        screenYMin = minRelY * UnityEngine.Screen.height;
        screenYMax = maxRelY * UnityEngine.Screen.height;


        //=== get the button handlers
        if (objHandler != null)
        {
            foreach (SimpleEventHandler tmpHandler in objHandler.GetComponents<SimpleEventHandler>())
            {
                btnHandlers.Add(tmpHandler);                                
            }
        }
        foreach (SimpleEventHandler tmpHandler in gameObject.GetComponents<SimpleEventHandler>())
        {
            btnHandlers.Add(tmpHandler);                                
        }


        guiLayer = -10;
        SimpleGUI.instance.addElement(this, true);
    }
    

    public override bool processActivated (UnityEngine.Vector2 pos, int fingerId)
    {
        foreach (SimpleEventHandler tmpHandler in btnHandlers)
        {
            tmpHandler.onEvent(this);
        }
        
        return true;
    }
    
    /// <summary>
    /// Works in screen space and converts back. Example: a container at screen (50,300) with a
    /// delta of (0,-20) gets the new screen position (50,280). That position is converted to
    /// GUI-relative and applied, then layout repositions the contents.
    /// </summary>
    public override bool processActiveContinued (UnityEngine.Vector2 pos, UnityEngine.Vector2 posDelta, int fingerId)
    {
        UnityEngine.Vector2 sp = targetContainer.getCurrentScreenPos();
        
        sp += posDelta;
        
        UnityEngine.Vector2 newPos = targetContainer.screenToGui (sp);
        targetContainer.setPositionGuiRelative (newPos);
        targetContainer.layout ();
        
        return true;
    }
    
    public override bool processDeactivated (UnityEngine.Vector2 pos, int fingerId)
    {
        return true;
    }
    
    public override bool processReleased (UnityEngine.Vector2 pos, int fingerId)
    {
        return true;
    }
    
    public override bool isInBounds (UnityEngine.Vector2 pos, int fingerId)
    {
        if (pos.y < screenYMin)
        {
            return false;
        }
        
        if (pos.y > screenYMax)
        {
            return false;
        }
        
        return true;        
    }
}
