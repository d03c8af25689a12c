/*
 * Moves the object back and forth between its starting position and tPosTarget, taking moveTime
 * seconds for each leg.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
	
	public float moveTime = 5.0f;
	
	protected Transform myTransform;
	public Transform tPosTarget;
	
	protected float currentTime;
	protected Vector3 basePos;
	protected Vector3 baseEndPos;
	
	protected Vector3 startPos;
	protected Vector3 targetPos;
	protected float len;
	
	public float t;
	
	protected bool cycleStart;
	
	protected bool next = false;
	
	// Use this for initialization
	void Start () {
		currentTime = 0.0f;
		myTransform = this.transform;
		basePos = myTransform.position;
		
		startPos = basePos;
		
		baseEndPos = tPosTarget.position;
		targetPos = baseEndPos;
		
		next = false;
		cycleStart = true;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		t = currentTime/moveTime;
		// When a leg completes, t is pinned to 1 so the platform lands exactly on its target, the
		// timer restarts and the direction flips. With moveTime 5, the platform reaches the target
		// at 5 seconds and is back at 10 seconds.
		if (t >= 1.0f) {
			t = 1.0f;
			next = true;
			cycleStart = !cycleStart;
			
			currentTime = 0.0f;
		}
		myTransform.position = Vector3.Lerp(startPos, targetPos, t);
		
		if (next == true) {
			
			if (cycleStart == true) {
				startPos = myTransform.position;
				targetPos = baseEndPos;
			} else {
				startPos = myTransform.position;
				targetPos = basePos;
			}
			
			
			next = false;
		}
	}
}
