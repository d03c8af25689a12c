/*
 * Keeps named object pools in one scene-wide instance, set in Awake, and hands out and takes back
 * their objects. Callers retrieve an inactive object by pool name, which activates it and restarts
 * its particle emitters. They return it by deactivating it, either at once or after delays that
 * run as coroutines on this component. The first time a prefab or resource name is requested, the
 * auto-retrieve methods create a one-object, auto-expanding pool for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPoolMgr : MonoBehaviour
{
	public static ObjectPoolMgr instance;
	
	/// <summary>
	/// Maps pool names to pools, so two prefabs with the same name share a pool.
	/// </summary>
	private Dictionary<string, ObjectPool> htPool = new Dictionary<string, ObjectPool>();
	
	
	public ObjectPoolMgr()
	{
	}
	
	void Awake()
	{
		instance = this;
	}

	public ObjectPool createObjectPool(GameObject obj, int poolSize)
	{
		return createObjectPool(obj.name, obj, poolSize);
	}
	
	public ObjectPool createObjectPool(string poolName, GameObject obj, int poolSize)
	{
		return createObjectPool(poolName, obj, poolSize, null);
	}
	
	public ObjectPool createObjectPool (string poolName, GameObject obj, int poolSize, ObjectPoolEntryInitializer initializer)
	{
		// An existing pool with this name is returned as is, and the given size and initializer
		// are ignored.
		if (hasPool(poolName))
		{
			ObjectPool pool = htPool[poolName];
			print("pool already exists: " + poolName + ", size: " + pool.totalSize);
			return pool;
		}
		
		ObjectPool opool = new ObjectPool(poolName, obj);
		// Set before filling so that the initializer runs on each initial entry.
		opool.setInitializer(initializer);
		for (int i=0; i < poolSize; i++)
		{
			ObjectPoolEntry entry = opool.addObject();
		}
		htPool[poolName] = opool;
		return opool;
	}
	
	public bool hasPool(GameObject obj)
	{
		return hasPool(obj.name);
	}
	
	public bool hasPool(string poolName)
	{
		if (htPool.ContainsKey(poolName)) return true;
		return false;
	}
	
	
	public ObjectPool getObjectPool(string poolName)
	{
		if (!hasPool(poolName)) return null;
	    return htPool[poolName];
	}
	
	public GameObject retrieveObject(string poolName)
	{
		if (!hasPool(poolName)) return null;
		ObjectPool pool = htPool[poolName];
		
		// Takes the first inactive entry in list order.
		foreach (ObjectPoolEntry entry in pool.list)
		{
			if (!entry.obj.active)
			{
				GameUtil.setActiveRecursively(entry.obj, true);
				
				// now reset their emitter system
				ParticleEmitter[] emitters = entry.obj.GetComponentsInChildren<ParticleEmitter>();
				for (int i=0; i < emitters.Length; i++)
				{
					 emitters[i].ClearParticles();
				     emitters[i].emit = true;
				}				
				return entry.obj;
			}
		}
		
		// at this point we have not found an available object, so we can't generate a new one unless the pool
		// is set to autoexpand
		if (pool.autoExpand)
		{
			// A freshly added entry is handed out without the emitter reset above.
			ObjectPoolEntry entry = pool.addObject();	
			return entry.obj;
		}
		
		return null;
	}
	
	public GameObject retrieveAutoObject(GameObject prefab)
	{
		if (!hasPool(prefab.name))
		{
			// Reset makes the one new clone inactive so that retrieveObject below can hand it out.
			ObjectPool pool = createObjectPool(prefab.name, prefab, 1);
			pool.autoExpand = true;
			pool.reset();
		}
		return retrieveObject(prefab.name);
	}
	
	public GameObject retrieveAutoObject(string prefabName)
	{
		if (!hasPool(prefabName))
		{
			GameObject prefab = Resources.Load(prefabName) as GameObject;
			if (prefab == null)
			{
				print("failed to load auto object");
				return null;
			}
			ObjectPool pool = createObjectPool(prefabName, prefab, 1);
			pool.autoExpand = true;
			pool.reset();
		}
		return retrieveObject(prefabName);
	}
			
	public void resetPool(string poolName)
	{
		if (!hasPool(poolName)) return;
		ObjectPool pool = htPool[poolName];
		pool.reset();
	}
	
	/// <summary>
	/// Detaches now, stops emission after delayTurnOffEmitters seconds, then deactivates once delay
	/// seconds have passed in total. For example, delay 3 and delayTurnOffEmitters 1 stop emission
	/// at 1 s and deactivate at 3 s.
	/// </summary>
	public void returnObject(GameObject obj, float delay, float delayTurnOffEmitters)
	{
		StartCoroutine(returnPoolObject(obj, delay, delayTurnOffEmitters));
	}
	
	IEnumerator returnPoolObject(GameObject objToReturn, float delay, float delayTurnOffEmitters)
	{
		objToReturn.transform.parent = null; // puts the object back into the local pool for the scene
		if (delayTurnOffEmitters > 0) yield return new WaitForSeconds(delayTurnOffEmitters);
		ParticleEmitter[] emitters = objToReturn.GetComponentsInChildren<ParticleEmitter>();
		for (int i=0; i < emitters.Length; i++)
		{
			emitters[i].emit = false;
		}
			
		// When delayTurnOffEmitters is at least delay, this wait is skipped and the object is
		// deactivated right after emission stops.
		if (delay-delayTurnOffEmitters > 0) yield return new WaitForSeconds(delay-delayTurnOffEmitters);
		returnObject(objToReturn);
	}
	
	public void returnObject(GameObject obj)
	{
		obj.transform.parent = null; // puts the object back into the local pool for the scene
		GameUtil.setActiveRecursively(obj, false);
	}
	
	public void returnObjectSaveParent(GameObject obj, float delay)
	{
		StartCoroutine(returnPoolObjectSaveParent(obj, delay));
	}
	
	/// <summary>
	/// Unlike returnPoolObject, the object stays under its parent until the delay ends.
	/// </summary>
	IEnumerator returnPoolObjectSaveParent(GameObject objToReturn, float delay)
	{
		if (delay > 0) yield return new WaitForSeconds(delay);
		objToReturn.transform.parent = null; // puts the object back into the local pool for the scene
		
		returnObject(objToReturn);
	}
	
	public void returnObject(GameObject obj, float delay)
	{
		StartCoroutine(returnPoolObject(obj, delay));
	}
	
	
	IEnumerator returnPoolObject(GameObject objToReturn, float delay)
	{
		objToReturn.transform.parent = null; // puts the object back into the local pool for the scene
		if (delay > 0) yield return new WaitForSeconds(delay);
		returnObject(objToReturn);
	}
	
	/// <summary>
	/// Climbs parents until one has no parent and returns that top object; findRootTransform does
	/// the same for a Transform.
	/// </summary>
	public static GameObject findRootObject(GameObject obj)
	{
		Transform tBase = obj.transform;		
		bool found = false;
		while (!found)
		{
			if (tBase.parent == null)
			{
				found = true;
			}
			else
			{
				tBase = tBase.parent;
			}
		}		
		return tBase.gameObject;
	}

	public static Transform findRootTransform(Transform tBase)
	{
		Transform tLast = tBase;
		bool found = false;
		while (!found)
		{
			if (tLast.parent == null)
			{
				found = true;
			}
			else
			{
				tLast = tLast.parent;
			}
		}		
		return tLast;		
	}

 
}
