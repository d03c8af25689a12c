/*
 * Launches pooled objects with a random impulse along its forward axis, either on a repeating
 * timer or on demand through sendLaunch. Start creates the pools and, unless launchOnMessageOnly
 * is set, schedules onLaunch and starts a distance check. onLaunch plays the launch animation,
 * schedules release after launchDelay, and then reschedules itself. release takes an object from
 * the pool and pushes it. While the first player is farther than launchActiveDistance, the
 * distance check clears shouldLaunch; this skips launches but keeps the schedule running.
 */
using UnityEngine;
using System.Collections;

public class ObjectLauncher : MonoBehaviour, ObjectPoolEntryInitializer {
	public GameObject prefabLaunch;
	public GameObject prefabLaunchEffect;
	
	public GameObject animateObject;
	public string animLaunch;
	
	public float launchDelay;
	
	public float launchActiveDistance = 35;
	public bool shouldLaunch = true;
	
	public float launchIntervalMin = 2;
	public float launchIntervalMax = 5;
	
	public float forceMinMultiplier = 5;
	public float forceMaxMultiplier = 5;
	public float fireTorque = 2;
	public bool autoAim;
	public bool launchOnMessageOnly;
	
	protected Transform myTransform;

	
	void ObjectPoolEntryInitializer.initPoolObject(GameObject obj)
	{
	}
	
	void Awake()
	{
		myTransform = transform;
	}
	
	// Use this for initialization
	void Start () 
	{
		// prefabLaunch must be set, while the launch effect is optional.
		if (!ObjectPoolMgr.instance.hasPool(prefabLaunch.name))
		{
			ObjectPool objectPool = ObjectPoolMgr.instance.createObjectPool(prefabLaunch, 5);
			objectPool.autoExpand = true;
			objectPool.reset();
		}
		
		if (prefabLaunchEffect != null && !ObjectPoolMgr.instance.hasPool(prefabLaunchEffect.name))
		{
			ObjectPool objectPool = ObjectPoolMgr.instance.createObjectPool(prefabLaunchEffect, 5);
			objectPool.autoExpand = true;
			objectPool.reset();
		}
		
		// Treating a null animation name as empty lets a single comparison decide whether to
		// animate.
		if (animLaunch == null)
			animLaunch = string.Empty;
		
		if (animateObject != null && animLaunch != string.Empty)
			animateObject.animation[animLaunch].wrapMode = WrapMode.Once;
		
		if (!launchOnMessageOnly)
		{
	        Invoke("onLaunch", Random.Range(launchIntervalMin, launchIntervalMax));
			
			if (launchActiveDistance > 0)
			{
				StartCoroutine(checkActive());
			}
		}
    }
	
	private IEnumerator checkActive()
	{
		// Waits for at least one player, because the loop reads the first entry of the player
		// list.
		while (EtGameMgr.getInstance().listAllPlayers.Count < 1)
			yield return null;

		while (true)
		{
			if (Vector3.Distance(EtGameMgr.getInstance().listAllPlayers[0].myTransform.position, myTransform.position) > launchActiveDistance) 
			{
				shouldLaunch = false;
			}
			else 
			{
				shouldLaunch = true;
			}
			// The distance is rechecked every 1.5 to 2 seconds, so shouldLaunch can lag the
			// player's movement by that much.
			yield return new WaitForSeconds(Random.Range(1.5f, 2f));
		}
	}
	
	public static void sendLaunch(GameObject objLauncher)
	{
		objLauncher.SendMessage("onLaunch");
	}
	
	
	public void onLaunch()
	{
		if (shouldLaunch)
		{
			Invoke("release", launchDelay);
			
			if (animateObject != null && animLaunch != string.Empty)
			{
				animateObject.animation.Stop();
				animateObject.animation.CrossFade(animLaunch, 0.1f);
			}
		}
		
		if (!launchOnMessageOnly)
        	Invoke("onLaunch", launchDelay + Random.Range(launchIntervalMin, launchIntervalMax));
	}
	
	public void release()
	{		
        GameObject obj = ObjectPoolMgr.instance.retrieveObject(prefabLaunch.name);
		obj.transform.position = myTransform.position;
		if (obj.rigidbody != null)
		{
			obj.rigidbody.velocity = Vector3.zero;
			obj.rigidbody.angularVelocity = Vector3.zero;
			// Velocities are zeroed first so a reused object does not keep motion from its last
			// flight; the force is a random multiple between forceMinMultiplier and
			// forceMaxMultiplier, which are both 5 by default.
			obj.rigidbody.AddForce(myTransform.forward * Random.Range(forceMinMultiplier, forceMaxMultiplier), 
									  ForceMode.Impulse);
		}
		
		if (prefabLaunchEffect != null)
		{
			GameObject effect = ObjectPoolMgr.instance.retrieveObject(prefabLaunchEffect.name);
			effect.transform.position = myTransform.position;
			
			ObjectPoolMgr.instance.returnObject(effect, 2f, 1f);

		}
    }
	
	public void OnDrawGizmos() 
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, 1);
		Gizmos.DrawRay(transform.position, transform.forward);
	}
}
