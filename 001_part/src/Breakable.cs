using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Breakable : MonoBehaviour
	{	
	
	protected bool isBroken;

	// the prefab to spawn when broken
	public GameObject prefabDisperseEffect;
	
	public GameObject[] itemDrops;
	
	// % chance to drop anything (0-100)
	public int dropPercent = 50;
	
	public Transform tDispersePosition;
	
	void Start()
		{
		}
		
	void OnTriggerEnter( Collider other  )
		{
		// Only objects on the pushable layer break this.
		if (other.gameObject.layer == EtGameMgr.LAYER_PUSHABLE)
			{
			onBreak();
			}
		}
		
	public void onBreak()
		{
		// The break runs only once per object.
		if (isBroken)
			return;
		
		isBroken = true;
		StartCoroutine(doBreak());
		}
		
	private IEnumerator doBreak()
		{
		// disable the renderers
		Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
		// Hides renderers and colliders at once so the crate looks broken and blocks nothing while
		// the coroutine runs.
		for (int i = 0; i < rends.Length; i++)
			{
			rends[i].enabled = false;
			if (rends[i].gameObject.collider != null)
				rends[i].gameObject.collider.enabled = false;
			}
		
		// spawn the disperse effect
		GameObject obj = ObjectPoolMgr.instance.retrieveAutoObject(prefabDisperseEffect);
		if (tDispersePosition != null)
			obj.transform.position = tDispersePosition.position;
		else
			obj.transform.position = transform.position;
			
		// The effect goes back to the pool after the returnObject delays given here.
		ObjectPoolMgr.instance.returnObject(obj, 2, 1);
		
		yield return new WaitForSeconds(0.5f);
		
		// Drop comes 0.5 seconds after the effect.
		spawnItemDrop();
				
		// destroy
		yield return null;
		Destroy(this.gameObject);
		}
		
	protected void spawnItemDrop()
		{
		// No drops set means nothing drops.
		if (itemDrops.Length < 1)
			return;
		
		// Range(0,100) gives 0 to 99; with dropPercent 50 a drop happens for 0 to 49, 50 chances
		// in 100.
		if (UnityEngine.Random.Range(0, 100) >= dropPercent)
			return;
			
		// spawn an object
		GameObject obj 						= ObjectPoolMgr.instance.retrieveAutoObject(itemDrops[UnityEngine.Random.Range(0, itemDrops.Length)]) as GameObject;
		// Every drop prefab needs a GameTriggerPickup, or the next line throws.
		GameTriggerPickup pickupItem 		= obj.GetComponent<GameTriggerPickup>();
		
		// if a package then we need to fire it into the scene
		if (pickupItem.firePackage)
			{
			obj.transform.position				= transform.position;
			GameObject prefab 					= ObjectPoolMgr.instance.retrieveAutoObject(GameActorNpc.PACKAGE_PICKUP_PREFAB);
			Package package 					= prefab.GetComponent<Package>();
			package.firePackage(obj.transform);	
			}
		else
			{
			obj.transform.position				= transform.position;
			}
		}
	
	}
