/**
 * Animates a transform with a two keyframe animation.
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimateTransform : MonoBehaviour
	{	
	public float time;
	public Transform tAnimate;
	public Transform tDest;

	protected float currentTime;
	
	public static void startAnimation(GameObject obj)
		{
		AnimateTransform anim = obj.GetComponent<AnimateTransform>();
		anim.playAnimation();
		}

	void Start()
		{
		}

	/// <summary>
	/// Stopping running coroutines first means a repeat call restarts from the current pose, rather
	/// than two lerps writing the transform each frame.
	/// </summary>
	public void playAnimation()
		{
		StopAllCoroutines();
		StartCoroutine(doAnimate());
		}
	
	private IEnumerator doAnimate()
		{
		currentTime 					= 0;
		bool done 						= false;
		
		// The start pose is captured once, but tDest is read every frame, so a moving destination
		// is followed.
		Vector3 startPos 				= tAnimate.position;
		Quaternion startRot 			= tAnimate.rotation;
		
		while (!done)
			{
			// t is progress from 0 to 1; with time 2 and currentTime 1, t is 0.5, and the final
			// step clamps to 1 so the pose lands exactly on tDest.
			float t 					= currentTime/time;
			if (t >= 1)
				{
				t 						= 1;
				done 					= true;
				}
			tAnimate.position 			= Vector3.Lerp(startPos, tDest.position, t);
			tAnimate.rotation 			= Quaternion.Slerp(startRot, tDest.rotation, t);
			
			currentTime 				+= Time.deltaTime;
			yield return null;
			}
		}
	

	
	}
