using UnityEngine;

/// <summary>
/// this is one of the circle controls that lets me look around the map
/// </summary>
[AddComponentMenu("SimpleGUI/FpsLook")]
public class FpsLook : SimpleGUIElement
{
    //the camera that I want to turn
    public GameObject target;
    //how fast is spinning
    public float turnSpeed = 20;
    //the bounds
    public float minRelY = 0.2f;
    /// <summary>
    /// Fractions of screen height; only touches in this band turn the camera.
    /// </summary>
    public float maxRelY = 0.85f;
    /// <summary>
    /// When set, vertical drag tilts the other way.
    /// </summary>
    public bool invertY;

    //the actual bounds in screen coords (used for processing touch events)
    protected float screenYMin;
    /// <summary>
    /// Pixel bounds are taken from Screen.height once in init, so they do not follow later
    /// resolution changes.
    /// </summary>
    protected float screenYMax;

    //transform of target
    protected Transform t;

    //how much I have rotated in the up/down axis
    protected float angleUp;
    //how much I have rotated in the left/right axis
    protected float angleY;

    //the last turn speed
    protected float lastTurnSpeed;

    //for calculations
    protected Vector2 targetAngles;
    /// <summary>
    /// These, like targetAngles, are declared but not read by the shown code.
    /// </summary>
    protected Vector2 currentAngleUp;

    //the quaternion I am moving to
    protected Quaternion qTarget;

    //a temporary storage
    protected float tmp;

    // Use this for initialization
    public override void init()
    {
        //needed so that onProcessTouch functions are called
        guiLayer = -1; //we want this on top

        //calculate the bounds in screen coords
        screenYMin = minRelY * Screen.height;
        // Example: on a 640 px tall screen the band runs from 128 to 544 px.
        screenYMax = maxRelY * Screen.height;

        //add this to the gui
        SimpleGUI.instance.addElement(this, true);

        //setup some transform stuff
        t = target.transform;
        // Starting from the current rotation keeps Update from snapping before the first drag.
        qTarget = t.rotation;

        //the y angle
        angleY = t.eulerAngles.y;

    }

    /// <summary>
    /// Turns the drag delta into yaw and pitch targets; Update then eases the camera toward them.
    /// </summary>
    public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
    {
        //rotation about y axis
        if (Mathf.Abs(posDelta.x) > 0)
        {
            // The delta is scaled by frame time and turnSpeed, so the same swipe turns about the
            // same amount at any frame rate.
            tmp = posDelta.x * turnSpeed *Time.deltaTime;
            lastTurnSpeed = tmp;
            angleY += tmp;
        }

        //rotation about x axis 
        if (Mathf.Abs(posDelta.y) > 0)
        {
            if (invertY)
            {
                // The double minus adds posDelta.y, which is the opposite of the non-inverted
                // case.
                angleUp -= (-posDelta.y*Time.deltaTime*turnSpeed);
            }
            else
            {
                angleUp -= (posDelta.y * Time.deltaTime * turnSpeed);
            }
        }

        // Pitch is clamped to -30..50 degrees so the camera cannot flip over.
        if (angleUp > 50)
            angleUp = 50;

        if (angleUp < -30)
            angleUp = -30;

        //the target rotation, Update will smooth the transition

        qTarget = Quaternion.Euler(angleUp, angleY, 0);

        // True marks the touch as taken by this element.
        return true;
    }

    /// <summary>
    /// Moves toward the target by a fraction of 20 * smoothDeltaTime each frame, which gives an
    /// exponential ease; that fraction goes above 1 only when a frame lasts longer than 50 ms.
    /// </summary>
    void Update()
    {
       
        //just lerp between the quaternions
        t.rotation = Quaternion.Lerp(t.rotation, qTarget, 20.0f * Time.smoothDeltaTime);

    }
    //this is used to see if the event should be cought by this element
    public override bool isInBounds(Vector2 pos, int fingerId)
    {
        //only bounds check y values
        if (pos.y < screenYMin)
            return false;

        // Only Y is checked, so the look area spans the full screen width.
        if (pos.y > screenYMax)
            return false;

        return true;
    }
    
}
