using UnityEngine;

/// <summary>
/// this toggles the state of visibility for one or more elements
/// </summary>
[AddComponentMenu("SimpleGUI/BtnToggleElements")]
public class BtnToggleElements : SimpleEventHandler {

    //elements to toggle
    public SimpleGUIElement[] elements;
    //pause game
    public bool setPauseState = false;
    public bool pauseState;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Flips the visibility of each listed element, then can force the game into a set pause state.
    /// </summary>
    public override void onEvent(SimpleGUIElement elem)
    {
        
        //set it
        for (int i = 0; i < elements.Length; i++)
        {
            // Each element is flipped from its own current state, so a mixed set stays mixed and
            // is not all shown or all hidden.
            if (!elements[i].isEnabled)
            {
                elements[i].show(false);
            }
            else
            {
                elements[i].hide(false);
            }
        }
        

        //do I want to change the pause state
        if (setPauseState)
        {
            // As with the tag button, the pause calls run only when the state actually differs.
            if (pauseState == true)
            {
                if (!GameMgr.instance.isGamePaused())
                {
                    GameMgr.instance.pauseGame();
                }
            }
            else
            {
                if (GameMgr.instance.isGamePaused())
                {
                    GameMgr.instance.unpauseGame();
                }
            }
        }
    }
}
