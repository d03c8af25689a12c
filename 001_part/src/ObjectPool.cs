/*
 * Holds pre-made copies of one source GameObject. An entry counts as free only while its object is
 * inactive, which is what ObjectPoolMgr checks when handing objects out.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectPool
{
	public string poolName;
	public GameObject objSource;
	public List<ObjectPoolEntry> list = new List<ObjectPoolEntry>();
	public int totalSize;
	public bool autoExpand;
	protected ObjectPoolEntryInitializer myInitializer=null;
	
	public ObjectPool(string poolName, GameObject src)
	{
		this.poolName = poolName;
		this.objSource = src;
		this.autoExpand = false;
	}
	
	/// <summary>
	/// Clones the source, caches its PoolObject component (null if it has none), and runs the
	/// initializer if one is set. The new clone keeps the source's active state.
	/// </summary>
	public ObjectPoolEntry addObject()
	{
		ObjectPoolEntry entry = new ObjectPoolEntry();
		entry.obj = (GameObject)GameObject.Instantiate(objSource);
		entry.poolable = entry.obj.GetComponent<PoolObject>();
		list.Add(entry);
		totalSize++;
		
		// used for initialization of entry such as call back component not being registered another way
		if (myInitializer != null)
		{
		  myInitializer.initPoolObject(entry.obj);
		}
		return entry;
	}
	
	/// <summary>
	/// Frees every in-use entry by detaching it and deactivating its hierarchy.
	/// </summary>
	public void reset()
	{
		foreach (ObjectPoolEntry entry in list)
		{
			if (entry.obj.active)
			{
				entry.obj.transform.parent = null;
				GameUtil.setActiveRecursively(entry.obj, false);
			}
		}
	}

	public void setInitializer(ObjectPoolEntryInitializer initializer)
	{
		this.myInitializer = initializer;
	}
}

public class ObjectPoolEntry
{
	public GameObject obj;
	public PoolObject poolable;
	public bool sendNotifyMsg=false;
}
