/*
 * Pushes the rigidbody harder along x once its x velocity reaches threshold, and drives an
 * optional Spinner from that velocity.
 */
using UnityEngine;

public class Accelerator : MonoBehaviour
	{	
	public float threshold 			= 3;
	public float forceFactor 		= 0.1f;
	public Spinner spin;
	

	void FixedUpdate()
		{
		if (rigidbody.velocity.x >= threshold)
			rigidbody.AddForce(new Vector3(rigidbody.velocity.x * forceFactor * Time.fixedDeltaTime, 0, 0));
		
		if (spin != null)
			spin.speed						= rigidbody.velocity.x * 60;
		}
	
	
	
	}
