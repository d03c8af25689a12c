/*
 * Shows and hides a help panel built from elements tagged "GuiInfo", and drives a highlight quad
 * that can flash. The static instance is set in Start, so other code can reach it through
 * InfoPanel.instance only after that. Whether the panel is up is judged by the text element's
 * isEnabled flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// this is a help popup panel that shows help information
/// </summary>
public class InfoPanel : SimpleEventHandler {

    public static InfoPanel instance;

    //the text field
    public SimpleText txt;
    //the title field
    public SimpleGUIElement elemTitle;
    public SimpleQuad hilightQuad;
    public SimpleGUIElement elemBtnOK;

	// Use this for initialization
	void Start () {
        instance = this;
	}

    public override void onEvent(SimpleGUIElement elem)
    {
        // Only an element whose elemData1 is "OK" closes the panel; other events are ignored.
        if (elem.elemData1 == "OK")
        {
            hideInfoMessage();
        }
    }

    public void showInfoMessage(string title, string s)
    {
        showInfoMessage(title, s, true);
    }

    public void showInfoMessage(string title, string s, bool showOK)
    {
        
        elemTitle.setLabelText(title);
        txt.setText(s);

        SimpleGUI.instance.showElementsWithTag("GuiInfo");

        if (showOK)
        {
            elemBtnOK.show(false);
        }
    }

    public void hideInfoMessage()
    {
       
        // Tagged elements are hidden only while the text is enabled, but the OK button is hidden
        // either way.
        if (txt.isEnabled)
        {
            SimpleGUI.instance.hideElementsWithTag("GuiInfo");
           
        }

        elemBtnOK.hide(false);
    }

    public bool isShown()
    {
        if (txt.isEnabled)
        {
            return true;
        }

        return false;
    }

    public void showHilight(Vector2 relPos, bool flash)
    {
        hilightQuad.setPositionGuiRelative(relPos);

        if (flash)
        {
            print("*********running coroutine do Flash");
            StartCoroutine("doFlash");
        }
    }

    public void hideHilight()
    {
        // Moves the quad to (-1,-1) in GUI-relative coordinates rather than disabling it.
        hilightQuad.setPositionGuiRelative(new Vector2(-1,-1));
    }

    protected IEnumerator doFlash()
    {
        yield return new WaitForSeconds(1.0f);

        print("***********running doFlash");
        
        bool done = false;

        while (!done)
        {
            // Each frame the color ping-pongs between white and red over one second, and the loop
            // ends once the quad is disabled.
            if (!hilightQuad.isEnabled)
            {
                print("flash is done, hilight is not enabled");
                done = true;
                yield return null;
            }
            else
            {
                
                //process animations, that don't involve text
                hilightQuad.setColor(Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.realtimeSinceStartup, 1)));
                hilightQuad.updateMesh();
                yield return null;
            }
        }
    }
    
}
