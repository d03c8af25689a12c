/*
 * A trigger that damages the actors it touches and spawns pooled hit effects, but never returns
 * itself to the pool. Start creates the effect pools if they are missing. Each contact is filtered
 * by layer before damage, knockback and flash are applied. A hit on a hit zone instead of an actor
 * is resolved to the owning actor through HitZone.
 */
using UnityEngine;

public class GameTriggerFire : MonoBehaviour {
	public GameObject hitEffectPrefab;
	public float hitEffectReturnDelay = 0.5f;
	public GameObject hitWorldPrefab;
	public float knockback = 1f;
	
	public int damageMin = 10;
	public int damageMax = 10;
	public bool affectEnemiesOnly = true;
	
	protected Transform myTransform;
	protected float myDuration;
	protected GameObject myRoot;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		myRoot = ObjectPoolMgr.findRootObject(this.gameObject);
		
		//create pools, if needed
		if (hitEffectPrefab != null && !ObjectPoolMgr.instance.hasPool(hitEffectPrefab.name))
		{
			ObjectPool objectPool = ObjectPoolMgr.instance.createObjectPool(hitEffectPrefab, 3);
			objectPool.autoExpand = true;
			objectPool.reset();
		}
		
		if (hitWorldPrefab != null && !ObjectPoolMgr.instance.hasPool(hitWorldPrefab.name))
		{
			ObjectPool objectPool = ObjectPoolMgr.instance.createObjectPool(hitWorldPrefab, 3);
			objectPool.autoExpand = true;
			objectPool.reset();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		doTrigger(other);
	}
	
	
	private void doTrigger(Collider other)
	{
		print ("GameTriggerFire hit: " + other.name);
		
		//hit the level
		if (other.gameObject.layer == EtGameMgr.LAYER_WORLD || other.gameObject.layer == EtGameMgr.LAYER_MOVING_PLATFORM) 
		{
			if (hitWorldPrefab != null)
			{
				GameObject worldHitObj = ObjectPoolMgr.instance.retrieveObject(hitWorldPrefab.name);
				worldHitObj.transform.position = myTransform.position;
				ObjectPoolMgr.instance.returnObject(worldHitObj, hitEffectReturnDelay);
			}
			return;
		}
		else if (affectEnemiesOnly)
		{
			if (other.gameObject.layer != EtGameMgr.LAYER_ENEMY)
				return;
		}
		else
		{
			if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER && other.gameObject.layer != EtGameMgr.LAYER_ENEMY)
				return;
		}
		
		GameActor actor = other.gameObject.GetComponent<GameActor>();
		// Colliders without a GameActor are taken to be hit zones, whose actor was linked through
		// HitZone.setActor.
		if (actor == null)
		{
			HitZone hitZone = other.GetComponent<HitZone>();
			actor = hitZone.getActor(); 
		}
		
		// The integer overload excludes its upper bound, so one is added to reach damageMax; 10 and
		// 10 always yields 10.
		int dmg = UnityEngine.Random.Range(damageMin, damageMax + 1);
		actor.applyDamage(-dmg);
		// Knockback follows the actor's own backward direction, whatever the position of the fire.
		actor.applyForce(-actor.myTransform.forward, knockback);
		actor.doFlash();
		
		if (hitEffectPrefab != null)
		{
			GameObject worldHitObj = ObjectPoolMgr.instance.retrieveObject(hitEffectPrefab.name);
			worldHitObj.transform.position = myTransform.position;
			ObjectPoolMgr.instance.returnObject(worldHitObj, hitEffectReturnDelay);
		}
	}
	
}
