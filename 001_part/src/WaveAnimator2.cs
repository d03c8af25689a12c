/*
 * Bobs the object vertically around its starting height like WaveAnimator, except the sine's phase
 * comes from this object's own elapsed time since Start.
 */
using UnityEngine;

public class WaveAnimator2 : MonoBehaviour
{
	public float waveHeight = 0.1f;
	public float waveSpeed = 1.0f;
	public float waveOffset;
	
	protected Transform myTransform;
	protected Vector3 basePos;
	protected Vector3 tmpPos;
	protected float yOffset;
	protected float elapsedTime = 0f;
	
	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		
		basePos = myTransform.position;
		
		elapsedTime = 0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counting from Start means every instance begins at phase waveOffset, whenever it was
		// created, while paused or scaled time slows the wave through deltaTime.
		elapsedTime += Time.deltaTime;
		
		yOffset = Mathf.Sin( ( waveSpeed ) * ( elapsedTime + waveOffset ) ) * waveHeight;
		
		tmpPos = myTransform.position;
		tmpPos.y = basePos.y;
		tmpPos.y += yOffset;
		
		myTransform.position = tmpPos;
	}
}
