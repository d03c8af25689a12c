/// <summary>
/// Shows and cycles one option stored in GameVarMgr. init labels the button with the option's
/// description, and each release advances the option and relabels the button.
/// </summary>
[UnityEngine.AddComponentMenu("SimpleGUI/BtnGameOption")]
public class BtnGameOption : SimpleButton
{
    public string gameVarKey;
    public UnityEngine.GameObject objHandler;

    private SimpleEventHandler btnHandler;

    public override void init()
    {
        if (initialized == true)
        {
            return;
        }

        base.init ();
        createQuad ();
        
        //=== get the button handler
        if (objHandler != null)
        {
            btnHandler = (SimpleEventHandler) objHandler.GetComponent(typeof(SimpleEventHandler));            
        }
        else
        {
            btnHandler = (SimpleEventHandler) gameObject.GetComponent(typeof(SimpleEventHandler));
        }
        
        // An unknown key leaves the label unset and only prints a warning.
        if (GameVarMgr.isValidGameVar(gameVarKey) == false)
        {
            UnityEngine.MonoBehaviour.print("Warning: Button Game Option is mapped to invalid var");
        }
        else
        {
            string name = GameVarMgr.getOptionDesc(gameVarKey);
            setLabelText (name);
        }

        SimpleGUI.instance.addElement(this, true);
    }
    
    /// <summary>
    /// Press and drag do nothing; only release acts.
    /// </summary>
    public override bool processActivated (UnityEngine.Vector2 pos, int fingerId)
    {
        return true;
    }
    
    public override bool processActiveContinued (UnityEngine.Vector2 pos, UnityEngine.Vector2 posDelta, int fingerId)
    {
        return true;
    }
    
    public override bool processDeactivated (UnityEngine.Vector2 pos, int fingerId)
    {
        return true;
    }
    
    public override bool processReleased (UnityEngine.Vector2 pos, int fingerId)
    {
        // The handler is called before the cycle, so it sees the option's old value.
        if (btnHandler != null)
        {
            btnHandler.onEvent(this);
        }
		GameVarMgr.cycleOptionVar(gameVarKey);
		// The label is reread after cycling so it shows the new value.
		setLabelText(GameVarMgr.getOptionDesc(gameVarKey));

        return true;
    }
}
