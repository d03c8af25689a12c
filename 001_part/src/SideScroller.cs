//==================
//== 3rd person side scroller camera
//==================
public class SideScroller : UnityEngine.MonoBehaviour
{
    public enum MoveAxis
    {
        X = 0,
        Y,
        Z
    }

    public UnityEngine.GameObject objTrack;
    public MoveAxis axis;
    public float minDistZ;
    public float maxAxisDist = 2;
    public float offsetTargetY = 2;
    public float offsetForward = 2;
    public float areaBufferDist = 3f;

    /// <summary>
    /// The tracked object's z at Start; the camera's z stays fixed relative to it, not to the
    /// object's current z.
    /// </summary>
    protected float baseZ;
    protected UnityEngine.Vector3 vDir;

    protected UnityEngine.Transform myTransform;
    protected UnityEngine.Vector3 vScratch;

    protected GameActor actorTarget;
    protected UnityEngine.Transform t;

    public UnityEngine.Quaternion targetRot;
    private UnityEngine.Vector3 targetPos;
    /// <summary>
    /// Extra offset added on top of the smoothed position; only shaking sets it.
    /// </summary>
    private UnityEngine.Vector3 targetOffset;

    /// <summary>
    /// Saved in Awake so restoreDefaultView can undo changes made through setCameraAngles or the
    /// public fields.
    /// </summary>
    protected float defaultTargetY;
    protected float defaultDistZ;
    protected UnityEngine.Quaternion defaultRotation;
      
    
	// Use this for initialization
	private void Awake ()
    {
        myTransform = transform;
        defaultTargetY = offsetTargetY;
        defaultDistZ = minDistZ;
        defaultRotation = myTransform.rotation;

	}

    // Use this for initialization
    private void Start()
    {
        if (objTrack == null)
        {
            objTrack = UnityEngine.GameObject.Find ("Player");
        }

        t = objTrack.transform;
        actorTarget = objTrack.GetComponent<GameActor>();

        // Starts from the camera's own position, then only x is moved to lead the object by
        // offsetForward along its facing.
        targetPos = myTransform.position;
        vScratch = myTransform.position;

        // account forward move in the target pos
        targetPos.x = t.position.x + (t.forward * offsetForward).x;
        
        // get the dir from target to me;
        vDir = myTransform.position - t.position;
        vDir.x = 0;
        vDir.Normalize();

        // get the base z
        baseZ = t.position.z;

        // set initial position
        myTransform.position = targetPos;
        // The current rotation is the first target, so LateUpdate does not turn the camera until a
        // new target is set.
        targetRot = myTransform.rotation;
    }

    public void restoreDefaultView()
    {
        minDistZ = defaultDistZ;
        offsetTargetY = defaultTargetY;
        targetRot = defaultRotation;
    }

    public void shakeCamera(float power, float duration)
    {
        targetOffset = UnityEngine.Vector3.zero;
        UnityEngine.MonoBehaviour.print("shakeCamera: " + power + ", " + duration);
        StartCoroutine(doShake(power, duration));
    }

    /// <summary>
    /// The offset shrinks linearly to zero. Example: with power 0.5 and duration 1, when 0.4 s are
    /// left the offset is a random point within radius 0.2.
    /// </summary>
    protected System.Collections.IEnumerator doShake(float power, float duration)
    {
        float timeRemaining = duration;
        
        while(timeRemaining > 0)
        {                        
            targetOffset  = UnityEngine.Random.insideUnitSphere * power * (timeRemaining / duration);
            timeRemaining -= UnityEngine.Time.deltaTime;
            yield return null;
        }        
        targetOffset = UnityEngine.Vector3.zero;
        
        yield return null;
    }	

    // Update is called once per frame
    private void LateUpdate()
    {
        // Only on the X axis does the camera follow the object sideways; y always follows, and z
        // stays at baseZ - minDistZ.
        if (axis == MoveAxis.X)
        {
            // calc target pos
            targetPos.x = t.position.x + (t.forward * offsetForward).x;
        }

        targetPos.y = t.position.y + offsetTargetY;
        targetPos.z = baseZ - minDistZ;

        // Each axis moves a share of the remaining gap per frame. Example: at 60 fps deltaTime*3
        // is 0.05, so x and z close 5% of the gap, while y with a factor of 10 closes about 17%.
        vScratch.x = UnityEngine.Mathf.Lerp(myTransform.position.x, targetPos.x, UnityEngine.Time.deltaTime * 3);
        vScratch.y = UnityEngine.Mathf.Lerp(myTransform.position.y, targetPos.y, UnityEngine.Time.deltaTime * 10);
        vScratch.z = UnityEngine.Mathf.Lerp(myTransform.position.z, targetPos.z, UnityEngine.Time.deltaTime * 3);

        // The shake offset is added after smoothing, so the Lerp does not damp it.
        myTransform.position = vScratch + targetOffset;
        
        myTransform.rotation = UnityEngine.Quaternion.Slerp(myTransform.rotation, targetRot, UnityEngine.Time.deltaTime * 3);
    }

    public void setCameraAngles(UnityEngine.Vector3 vAngles)
    {
        targetRot = UnityEngine.Quaternion.Euler(vAngles);
    }
}
