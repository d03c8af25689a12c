/*
 * Once the GameActor on this object reports death, starts a coroutine that moves the actor down by
 * sinkSpeed units per second, every frame, with no end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// DeathSink
/// 
/// Sinks the actor when it dies.
/// 
/// </summary>
public class DeathSink : MonoBehaviour
	{	
	public float sinkSpeed 			= 3;
	
	protected GameActor actor;
	protected Transform tActor;
	
	protected bool hasRun			= false;

	void Start()
		{
		actor 					= GetComponent<GameActor>();
		
		if (actor != null)
			tActor				= actor.transform;
		
		hasRun					= false;
		}
		
	void Update()
		{
		if (actor == null)
			return;
		
		if (!actor.isDead())
			return;
			
		// isDead stays true on later frames, so hasRun ensures the coroutine starts only once.
		if (!hasRun)
			{
			hasRun				= true;
			StartCoroutine(doSink());
			}
		}
	
	private IEnumerator doSink()
		{
		while (true)
			{
			tActor.position 	+= (-Vector3.up) * Time.deltaTime * sinkSpeed;
			yield return null;
			}
		}
	
	
	
	
	
}
