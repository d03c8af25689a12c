/*
 * Each frame, bobs the object vertically around its starting height with a sine of global time,
 * leaving x and z as they are.
 */
using UnityEngine;

public class WaveAnimator : MonoBehaviour
{
	public float waveHeight = 0.1f;
	public float waveSpeed = 1.0f;
	public float waveOffset;
	
	protected Transform myTransform;
	protected Vector3 basePos;
	protected Vector3 tmpPos;
	protected float yOffset;
	
	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		
		basePos = myTransform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// For example, waveHeight 0.1 keeps y within 0.1 of the start height, and waveOffset
		// shifts the phase so several objects can bob out of step.
		yOffset = Mathf.Sin( ( waveSpeed ) * ( Time.time + waveOffset ) ) * waveHeight;
		
		tmpPos = myTransform.position;
		tmpPos.y = basePos.y;
		tmpPos.y += yOffset;
		
		myTransform.position = tmpPos;
	}
}
