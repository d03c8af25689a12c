using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Exploder
/// 
/// Breaks apart an object if it gets hit.
/// </summary>
public class Exploder : GameBehaviour
	{	
	public Transform explosionCenter;
	public float explosionRadius;
	public float explosionForce 			= 5;
	public float upwardsModifier 			= 2;
	
	public GameObject clearArea;
	public GameObject prefabExplosionParticle;
	public float particleReturnDelay 		= 3;
	
	
	protected bool hasExploded				= false;
	
	protected Transform[] children;
	protected Vector3[] startPos;
	protected Quaternion[] startRot;
	
	void Awake()
		{
		// Also includes this object's own transform.
		children				= gameObject.GetComponentsInChildren<Transform>();
		startPos 				= new Vector3[children.Length];
		startRot				= new Quaternion[children.Length];
		
		for (int i = 0; i < children.Length; i++)
			{
			// Only rigidbody children are frozen and recorded; other entries stay zero and are
			// never read.
			if (children[i].gameObject.rigidbody != null)
				{
				children[i].gameObject.rigidbody.isKinematic 	= true;
				startPos[i] 			= children[i].position;
				startRot[i] 			= children[i].rotation;
				}
			}
		hasExploded					= false;
		
		// register behaviour
		GameMgr.instance.registerGameBehaviour(this);
		}
		
	public void explode()
		{
		// Only the first call after a reset pushes the pieces.
		if (hasExploded)
			return;
		hasExploded					= true;
		for (int i = 0; i < children.Length; i++)
			{		
			
			if (children[i].gameObject.rigidbody != null)
				{
				children[i].gameObject.rigidbody.isKinematic 	= false;
				// Force falls off out to explosionRadius; a radius of 0 means no falloff.
				children[i].gameObject.rigidbody.AddExplosionForce(explosionForce, explosionCenter.position, explosionRadius, upwardsModifier);
				}
			}
		
		// audio
		if (audio != null)
			audio.Play();
		
		// spawn explode clouds
		if (prefabExplosionParticle != null)
			{
			GameObject particle 				= ObjectPoolMgr.instance.retrieveAutoObject(prefabExplosionParticle);
			particle.transform.position 		= explosionCenter.position;
			// Return delays: the full particleReturnDelay and half of it, e.g. 3 and 1.5.
			ObjectPoolMgr.instance.returnObject(particle, particleReturnDelay, particleReturnDelay*0.5f);
			}
		
		// After 2 seconds, pieces in the clear area get pushed for 2 seconds.
		StartCoroutine(checkClearArea(2, 2));
		}
		
	/**
	 * Called after the exposion is done.
	 * 
	 * For all the objects that bounced ovet in a clear area box push them over.
	 * 
	 * We do this because if they bounce into some thin places they won't have enough force to get through.
	 */
	protected IEnumerator checkClearArea(float delay, float duration)
		{
		// wait
		yield return new WaitForSeconds(delay);
		
		float timeStart 				= Time.time;
		bool done 						= false;
		
		while (!done)
			{
			// The loop runs once more after duration passes, then ends.
			if (Time.time - timeStart > duration)
				done 					= true;
		
			for (int i = 0; i < children.Length; i++)
				{			
				// if the object has bounced over in the clear area - push it over
				if (children[i].gameObject.rigidbody != null)
					{
					// clearArea needs a collider; its bounds decide which pieces get pushed.
					if (clearArea.collider.bounds.Contains(children[i].position))
						{
						// Velocity change ignores mass, so every piece gets the same upward and
						// forward boost each tick.
						children[i].gameObject.rigidbody.AddForce(new Vector3(0, 2, 2), ForceMode.VelocityChange);
						}
					}
				}
			
			// Checked every 0.1 seconds, about 20 times over 2 seconds.
			yield return new WaitForSeconds(0.1f);			
			}
		
		}
		
	/**
	 * Resets the exploded objects so they are ready to be exploded again.
	 */
	public override void onGameReset()
		{
		hasExploded				= false;
		for (int i = 0; i < children.Length; i++)
			{
			if (children[i].gameObject.rigidbody != null)
				{
				// Kinematic goes back on before restoring the pose so physics does not move the
				// pieces again.
				children[i].gameObject.rigidbody.isKinematic 	= true;
				children[i].position 	= startPos[i];
				children[i].rotation	= startRot[i];
				}
			}
		}
	
	/**
	 * If the player collides with this
	 */
	public void OnTriggerEnter( Collider other  )
		{
		if (other.gameObject.layer == EtGameMgr.LAYER_PUSHABLE)
			{
			explode();
			}
		}
		
	}
