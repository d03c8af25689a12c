/*
 * Sets every animation state's speed to animSpeed at start, unless it is 1.
 */
using UnityEngine;

public class AnimationConfig : MonoBehaviour
	{	
	public float animSpeed = 1;
	
	void Start()
		{
		if (animSpeed != 1)
			{
			foreach (AnimationState state in animation)
				{
				state.speed = animSpeed;
				}
			}
		}
	

	
	}
