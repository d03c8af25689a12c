/*
 * Screen region that turns swipes into player actions. init computes the bounds once from
 * fractions of the screen size and registers the element with SimpleGUI. During a touch, the
 * recent movement deltas are summed. An upward sum past a height threshold sends Jump once per
 * touch, and a horizontal sum past a width threshold sends Attack; each clears the history, so the
 * next action needs a new swipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeCommand : SimpleGUIElement
{
    public float minRelX = 0.5f;
    public float maxRelX = 1.0f;
    public float minRelY = 0.2f;
    public float maxRelY = 0.85f;

    protected float screenXMin;
    protected float screenXMax;
    protected float screenYMin;
    protected float screenYMax;
    protected Vector2 posActivated;
    protected bool jumpDone;
    protected GameActorPlayerLocal player;

    static public int TOUCH_COUNT_TRACK = 100;
    protected List<Vector2> listPoints = new List<Vector2>();
    protected Vector2 vTotal;
    protected float xFactor = 0.02f;
    protected float yFactor = 0.04f;

    public override void init()
    {
        // Needs a GameObject named Player that has a GameActorPlayerLocal.
        player = GameObject.Find("Player").GetComponent<GameActorPlayerLocal>();

        guiLayer = -1;

        screenXMin = minRelX * Screen.width;
        screenXMax = maxRelX * Screen.width;
        screenYMin = minRelY * Screen.height;
        screenYMax = maxRelY * Screen.height;

        // Outside the editor, on devices other than those listed, both thresholds double and a
        // longer swipe is needed; yFactor 0.08 on a 1024-high screen needs a rise of more than
        // 81.92 pixels.
        bool doubTouch = true;
        if(!Application.isEditor)
        {
            if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
                doubTouch = false;
            else if(iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
                doubTouch = false;
            else if(iPhoneSettings.generation == iPhoneGeneration.iPhone3G)
                doubTouch = false;
            else if(iPhoneSettings.generation == iPhoneGeneration.iPhone3GS)
                doubTouch = false;
            else if(iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen)
                doubTouch = false;
            else if(iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen)
                doubTouch = false;
            else if(iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen)
                doubTouch = false;
            if(doubTouch)
            {
                xFactor *= 2;
                yFactor *= 2;
            }
        }

        SimpleGUI.instance.addElement(this);
    }

    public override bool processActivated(Vector2 pos, int fingerId)
    {
        posActivated = pos;
        // Allows one jump per touch; the flag resets when a new touch begins.
        jumpDone = false;
        listPoints.Clear();
        return true;
    }

    public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
    {
        // Keeps at most TOUCH_COUNT_TRACK recent deltas, dropping the oldest when a new one would
        // exceed that count.
        listPoints.Add(posDelta);
        if(listPoints.Count > TOUCH_COUNT_TRACK)
            listPoints.RemoveAt(0);

        vTotal = Vector2.zero;
        foreach(Vector2 v in listPoints)
            vTotal += v;

        // Only upward movement (positive y) counts; with yFactor 0.04 on a 768-high screen, the
        // summed rise must exceed 30.72 pixels.
        if(vTotal.y > (yFactor * Screen.height))
        {
            if(!jumpDone)
            {
                player.onAction("Jump", "", 0, 0f);
                listPoints.Clear();
                jumpDone = true;
            }
        }

        // Movement in either direction counts, and with no done flag, one touch can attack several
        // times.
        if(Mathf.Abs(vTotal.x) > (xFactor * Screen.width))
        {
            player.onAction("Attack", "", 0, 0f);
            listPoints.Clear();
        }

        return true;
    }

    public override bool processDeactivated(Vector2 pos, int fingerId)
    {
        return true;
    }

    public override bool processReleased(Vector2 pos, int fingerId)
    {
        return true;
    }

    /// <summary>
    /// Bounds include both ends.
    /// </summary>
    override public bool isInBounds(Vector2 pos, int fingerId)
    {
        if(pos.x < screenXMin) return false;
        if(pos.x > screenXMax) return false;
        if(pos.y < screenYMin) return false;
        if(pos.y > screenYMax) return false;
        return true;
    }
}
