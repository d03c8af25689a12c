//======================
//== BtnManageElements
//== handles elements being hidden and shown by an event
//======================
[UnityEngine.AddComponentMenu("SimpleGUI/BtnManageElements")]
public class BtnManageElements : SimpleEventHandler
{
    public SimpleGUIElement[] elementsToShow;
    public SimpleGUIElement[] elementsToHide;
    public bool setPauseState;
    public bool pauseState;
	
    // Use this for initialization
    private void Start()
    {	
    }
    
    /// <summary>
    /// Shows the listed hidden elements, hides the listed visible ones and optionally forces the
    /// pause state; elements already in the wanted state are left alone.
    /// </summary>
    public override void onEvent(SimpleGUIElement elem)
    {
        for (int i = 0; i < elementsToShow.Length; i++)
        {
            if (elementsToShow[i].isEnabled == false)
            {
                elementsToShow[i].show(false);
            }
        }
        for (int i = 0; i < elementsToHide.Length; i++)
        {
            if (elementsToHide[i].isEnabled == true)
            {
                elementsToHide[i].hide(false);
            }
        }
        
        // Applies only when setPauseState is on. A pauseState of true pauses the game if it is
        // running, and false unpauses it if paused, so repeated events do not toggle it.
        if (setPauseState == true)
        {
            if (pauseState == true)
            {
                if (GameMgr.instance.isGamePaused() != true)
                {
                    GameMgr.instance.pauseGame();
                }
            }
            else 
            {
                if (GameMgr.instance.isGamePaused() == true)
                {
                    GameMgr.instance.unpauseGame();
                }
            }
        }
    }
}
