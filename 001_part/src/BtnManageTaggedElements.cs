using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows only the elements carrying one of the listed tags, then can force the game into a set
/// pause state.
/// </summary>
[AddComponentMenu("SimpleGUI/BtnManageTaggedElements")]
public class BtnManageTaggedElements : SimpleEventHandler {

    //the tags for the elements that I want shown
    public string[] tagsToShow;
    //do I want to pause the game
    public bool setPauseState = false;
    //the pause state (ignored if setPauseState = false)
    public bool pauseState;

    //converted into a list
    protected List<string> tags = new List<string>();
	// Use this for initialization
	void Awake () {
        //converting to list
        for (int i=0; i<tagsToShow.Length; i++)
        {
            // Copies the inspector array once, so later edits to tagsToShow at runtime are not
            // seen by onEvent.
            tags.Add(tagsToShow[i]);
        }
	}
    
    //override the event handler for event occurrence
    public override void onEvent(SimpleGUIElement elem)
    {
        //show these elements
        SimpleGUI.instance.showOnlyElementsWithTags(tags);

        //do I want to change the pause state
        if (setPauseState)
        {
            // Pausing and unpausing are guarded by the current state, so the GameMgr calls run
            // only when the state actually changes.
            if (pauseState == true)
            {
                if(!GameMgr.instance.isGamePaused())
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
