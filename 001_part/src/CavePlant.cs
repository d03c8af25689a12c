/*
 * Loops a plant through a grow-and-burst cycle. Each frame it lerps scale from scale1 to scale2
 * over scaleTime, then plays the model's animation. After explodeDelay more seconds it spawns a
 * pooled explosion if the first player is within 35 units, then resets to scale1 and repeats.
 * Start creates the explosion pool only if none exists under that prefab name, so all plants share
 * one pool.
 */
using UnityEngine;
using System;

/// <summary>
/// Cave Plant
/// 
/// </summary>
public class CavePlant : MonoBehaviour
	{	
		
	public float scaleTime			= 3;

	public Vector3 scale1;
	public Vector3 scale2;
	
	public GameObject objToAnimate;	
	public GameObject objExplodePrefab;
	public float explodeDelay		= 2;
	
	protected Transform	myTransform;
	
	protected bool isScaleDone;
	protected float currentTime;
	
	void Awake()
		{
		myTransform					= transform;
		// Up to half a second of jitter either way keeps neighbouring plants out of step; 3
		// becomes anything from 2.5 to 3.5.
		scaleTime					+= UnityEngine.Random.Range(-0.5f, 0.5f);
		}
		
	void Start()
		{
		if (!ObjectPoolMgr.instance.hasPool(objExplodePrefab.name))
			{
			ObjectPool pool						= ObjectPoolMgr.instance.createObjectPool(objExplodePrefab, 5);	
			pool.autoExpand 					= true;
			pool.reset();
			}
		
		reset();
		}
		
	void Update()
		{
		updatePlant();
		}

	/**
	 * FLower object
	 */
	void updatePlant()
		{
		if (!isScaleDone)
			{
			// t is taken before the time advances, so the first frame draws scale1 exactly.
			float t 					= currentTime / scaleTime;
			currentTime					+= Time.deltaTime;			
			
			if (t >= 1)
				{
				t 						= 1;
				isScaleDone 			= true;
				// currentTime is reused from zero as the countdown to the explosion.
				currentTime				= 0;
				objToAnimate.animation.CrossFade("Take 001");
				}
			// scale
			myTransform.localScale		= Vector3.Lerp(scale1, scale2, t);
			}
		else
			{
			currentTime					+= Time.deltaTime;
			
			// explode
			if (currentTime >= explodeDelay)
				{
				explode();
				}
			}
		}
		
	void explode()
		{
		// if within 35 meters, spawn the explosion
		if (checkActive())
			{
			GameObject obj					= ObjectPoolMgr.instance.retrieveObject(objExplodePrefab.name);
			obj.transform.position 			= myTransform.position;			
			}		
		reset();	
		}
		
	/**
	 * Returns true if active
	 */
	protected bool checkActive()
		{
		// no object to be active with
		if (EtGameMgr.getInstance().listAllPlayers.Count < 1)
			return false;
			
		// check distance
		if (Vector3.Distance(EtGameMgr.getInstance().listAllPlayers[0].myTransform.position, myTransform.position) < 35)
			return true;
		return false;
		}
		
	void reset()
		{
		isScaleDone						= false;
		myTransform.localScale			= scale1;
		objToAnimate.animation.Stop();
		currentTime						= 0;
		}
	
	
	
	
	}
