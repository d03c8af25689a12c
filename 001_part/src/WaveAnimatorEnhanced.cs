/*
 * Each frame, sets the whole position to the starting position plus a clamped sine offset in y,
 * which overrides any other movement of the object.
 */
using UnityEngine;

public class WaveAnimatorEnhanced : MonoBehaviour
{
	public float waveSpeed = 1.0f;
	public float waveHeight = 3f;
	public float maxOffset = 5f;
	public float minOffset = -5f;
	public float waveOffset;
	
	protected Transform myTransform;
	protected Vector3 basePos;
	protected float offsetPos;
	protected Vector3 tmpPos;
	
	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		
		basePos = myTransform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		offsetPos = Mathf.Sin( ( waveSpeed ) * ( Time.time + waveOffset ) ) * waveHeight;
		// The clamp matters only when waveHeight goes beyond the limits. For example, waveHeight 8
		// with limits of plus and minus 5 flattens the wave's peaks at 5 and its troughs at -5.
		if ( offsetPos > maxOffset ) {
			offsetPos = maxOffset;
		}
		if ( offsetPos < minOffset ) {
			offsetPos = minOffset;
		}
	
		tmpPos = basePos;
		
		tmpPos.y += offsetPos;
		
		myTransform.position = tmpPos;
	}
}
