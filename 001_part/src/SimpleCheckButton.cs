using UnityEngine;

/// <summary>
/// A toggle button that shows uvCheck when checked and can keep its state in a game variable.
/// </summary>
[AddComponentMenu("SimpleGUI/SimpleCheckButton")]
public class SimpleCheckButton : SimpleButton
{
    //the game object to get the button handler event from
    public GameObject objHandler;
    
    //checked state uv
    public Vector2 uvCheck;
    //is it checked
    public bool isChecked = false;
    //optional gamevar
    public string gameVarKey;
    //invert the GUI display logic
    public bool invert = false;

    /// <summary>
    /// False when gameVarKey names no known variable, and then the state is kept only in memory.
    /// </summary>
    bool isValidGameVar = false;

    /// <summary>
    /// Only the first SimpleEventHandler found is used, unlike MoveableButton, which calls all of
    /// them.
    /// </summary>
    SimpleEventHandler btnHandler = null;

    //init
    public override void init()
    {
        if (initialized)
            return;

        base.init();

      
        if (objHandler != null)
        {
            //grab the event handler
            btnHandler = (SimpleEventHandler)objHandler.GetComponent(typeof(SimpleEventHandler));
        }
        else
        {
            //grab the handler of this object if it has one
            btnHandler = (SimpleEventHandler)gameObject.GetComponent(typeof(SimpleEventHandler));
        }
      
        if (btnHandler == null)
            print("Warning: Button handler is null for Button: " + gameObject.name);

        //add this to the gui
        SimpleGUI.instance.addElement(this, true);


        //check for valid gameVar
        isValidGameVar = GameVarMgr.isValidGameVar(gameVarKey);

        // The stored variable takes priority over the inspector's isChecked.
        if (isValidGameVar)
        {
            isChecked = GameVarMgr.getBool(gameVarKey);
        }

        updateCheck();

    }

    /// <summary>
    /// Unlike a release, setting the state from code does not notify the handler.
    /// </summary>
    public void setChecked(bool b)
    {
        isChecked = b;

        if (isValidGameVar)
        {
            GameVarMgr.setBool(gameVarKey, isChecked);
        }

        updateCheck();
    }

    public void updateCheck()
    {
        // The stored variable is read again, so buttons sharing it show its current value.
        if (isValidGameVar)
        {
            isChecked = GameVarMgr.getBool(gameVarKey);
        }

        // invert flips only the image, not the stored value.
        bool behavior = isChecked;

        //override behavior, if invert is true
        if (invert)
            behavior = !behavior;

        //update image
        if (!behavior)
        {
            updateUVs(uvLL, uvLL + uvSize);
        }
        else
        {
            updateUVs(uvCheck, uvCheck + uvSize);
        }
        updateMesh();
    }

    //button activated
    public override bool processActivated(Vector2 pos, int fingerId)
    {
        // Press, drag and cancel are all swallowed; only a release toggles the box.
        return true;
    }

    //button dragged
    public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
    {

        return true;
    }

    //button deactivated
    public override bool processDeactivated(Vector2 pos, int fingerId)
    {
        return true;
    }

    //button released
    public override bool processReleased(Vector2 pos, int fingerId)
    {

        // The value is saved to the game variable before the handler runs, so the handler sees the
        // new state.
        isChecked = !isChecked;

        if (isValidGameVar)
        {
            GameVarMgr.setBool(gameVarKey, isChecked);
        }

        updateCheck();

        //notify handler
        if (btnHandler != null)
        {
            btnHandler.onEvent(this);
        }
        return true;
    }

}
