/*
 * Lerps local scale from scale1 to scale2 over time seconds, restarting from scale1 each time the
 * object is enabled.
 */
using UnityEngine;

/**
 * Scales an object over time.
 */
public class Scaler : MonoBehaviour
	{	
	public Vector3 scale1;
	public Vector3 scale2;
	public float time;

	protected Transform	myTransform;
	
	protected bool isDone;
	protected float currentTime;
	
	void Awake()
		{
		myTransform					= transform;
		}
		
	void Start()
		{
		}
	
	void OnEnable()
		{	
		reset();
		}
		
	void Update()
		{
		if (isDone)
			return;
		
		// t uses the time before this frame's step, so the first frame shows scale1 exactly.
		float t 					= currentTime / time;
		currentTime					+= Time.deltaTime;			
		
		if (t >= 1)
			{
			t 						= 1;
			}
		// scale
		myTransform.localScale		= Vector3.Lerp(scale1, scale2, t);
		}

	void reset()
		{
		isDone						= false;
		myTransform.localScale		= scale1;
		currentTime					= 0;
		}
	
	}
