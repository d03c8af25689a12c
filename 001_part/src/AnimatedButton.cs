/// <summary>
/// Works like an on-screen stick. While pressed, its graphic follows the touch but stays within
/// maxSpan of the rect's center, and the offset becomes a direction vDir and a power from 0 to 1.
/// Each touch event updates that state and is then passed to the AnimatedButtonHandler. With
/// enableGrab the owning finger keeps control outside the rect and the release resets the button;
/// without it, deactivation does.
/// </summary>
[UnityEngine.AddComponentMenu("SimpleGUI/AnimatedButton")]
public class AnimatedButton : SimplePushButton
{
    public float minRadius = 0.1f;
    public float maxRadius = 1f;
    public bool enableGrab = true;
    public bool animateMovement = true;

    public UnityEngine.Vector2 vDir;
    public float power;

    protected AnimatedButtonHandler btnHandler;

    protected UnityEngine.Vector2 centerPos;
    protected float span;
    protected float minSpan;
    protected float maxSpan;
    protected float totalSpan;
    protected bool isGrabbed;
    protected int fingerId;
    protected UnityEngine.Vector2 vDiff;
    protected float vDiffMag;
    protected ButtonState tmpState;

    // Use this for initialization
    private void Awake()
    {
    }

    public override void init()
    {
        if (initialized == true)
        {
            return;
        }

        base.init ();

        // No finger is recorded yet; isInBounds matches fingerId against this only while the
        // button is grabbed.
        fingerId = -1;
        calcScreenRect();

        centerPos = r.getCenter();
        // Half the rect width. Example: a width of 200 gives a span of 100, so minRadius 0.1 and
        // maxRadius 1 give minSpan 10 and maxSpan 100.
        span = r.getSize().x * 0.5f;
        minSpan = minRadius * span;
        maxSpan = maxRadius * span;

        //=== get the button handler
        if (objHandler != null)
        {
            btnHandler = (AnimatedButtonHandler) objHandler.GetComponent(typeof(AnimatedButtonHandler));            
        }
        else
        {
            btnHandler = (AnimatedButtonHandler) gameObject.GetComponent(typeof(AnimatedButtonHandler));
        }

        if (btnHandler == null)
        {
            UnityEngine.MonoBehaviour.print("Warning: Button handler is null for AnimatedButtonHandler: " + gameObject.name);
        }

        reset(false);
    }

    /// <summary>
    /// Resets to the new relPos first, so the recomputed rect and center come from the moved
    /// button.
    /// </summary>
    public void setNewGuiPos(UnityEngine.Vector2 p)
    {
        relPos = p;
        reset(false);

        calcScreenRect();
        centerPos = r.getCenter();
    }

    public override bool processActivated(UnityEngine.Vector2 pos, int fingerId)
    {
        // Stops a running return-to-center animation so it cannot pull the graphic away from the
        // finger.
        StopAllCoroutines();
        base.processActivated (pos, fingerId);

        if (enableGrab)
        {
            isGrabbed = true;
            this.fingerId = fingerId;
        }

        calcState(pos);

        btnHandler.processButtonActivated(this, pos, fingerId);
        return true;
    }

    public override bool processActiveContinued(UnityEngine.Vector2 pos, UnityEngine.Vector2 posDelta, int fingerId)
    {
        base.processActiveContinued (pos, posDelta, fingerId);

        calcState(pos);

        btnHandler.processButtonActiveContinued(this, pos, posDelta, fingerId);
        return true;
    }

    public override bool processDeactivated(UnityEngine.Vector2 pos, int fingerId)
    {
        if (!enableGrab)
        {
            reset(true);

            base.processDeactivated (pos, fingerId);
            btnHandler.processButtonDeactivated(this, pos, fingerId);
        }

        return true;
    }

    public override bool processReleased(UnityEngine.Vector2 pos, int fingerId)
    {
        if (enableGrab)
        {
            reset(true);
            
            base.processReleased (pos, fingerId);
        
            btnHandler.processButtonReleased(this, pos, fingerId);
        }

        return true;
    }

    private void reset(bool animateToCenter)
    {
        power = 0f;
        isGrabbed = false;
        vDir = UnityEngine.Vector2.zero;

        if (animateToCenter == true)
        {
            animateToPositionGuiRelative (relPos, 0f, 0.3f);
        }
        else
        {
            setPositionGuiRelative (relPos);
        }
    }

    /// <summary>
    /// Example with center (100,100) and maxSpan 100: a touch at (160,180) gives vDir (60,80),
    /// magnitude 100 and power 1, so the graphic sits at the touch. A touch at (220,260) gives
    /// power 2, which is clamped to 1, so the graphic stops at (160,180).
    /// </summary>
    private void calcState(UnityEngine.Vector2 pos)
    {
        vDir = pos - centerPos;
        power = vDir.magnitude / maxSpan;

        if (power > 1f)
        {
            power = 1f;
        }

        if (power < 0)
        {
            reset(true);
        }
        else
        {
            vDir = vDir.normalized;

            setPositionScreenAbsolute (centerPos + (vDir * power * maxSpan));
        }
    }

    /// <summary>
    /// A grabbed button claims its own finger anywhere on screen; other touches count only inside
    /// the rect.
    /// </summary>
    public override bool isInBounds(UnityEngine.Vector2 pos, int fingerId)
    {
        if (isGrabbed == true && fingerId == this.fingerId)
        {
            return true;
        }

        if (r.Contains(pos))
        {
            return true;
        }

        return false;
    }

    public void forceReset()
    {
        reset(false);
    }
}
