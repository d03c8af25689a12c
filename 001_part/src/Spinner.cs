/*
 * Rotates the object each frame by speed degrees per second, scaled per axis component.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
	{
	public float speed;
	public Vector3 axis;
	
	private Transform myTransform;

	void Start ()
		{
		myTransform = transform;
		}

	void Update ()
		{			
		myTransform.Rotate(Time.deltaTime * axis.x * speed, 
							Time.deltaTime * axis.y * speed, 
							Time.deltaTime * axis.z * speed);
		}

	}
