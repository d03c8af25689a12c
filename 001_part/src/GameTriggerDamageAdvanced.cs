/*
 * A pooled trigger that damages players or enemies on contact and is returned to the pool when its
 * lifetime runs out or, optionally, right after a hit. Start finds the pooled root object, creates
 * the hit-effect pools if they are missing, and arms the countdown. Update counts the countdown
 * down. doTrigger filters the collider by layer and optional speed, then applies damage,
 * knockback, flash, a hit animation, sound and effects to the GameActor. reset runs before every
 * return so that a reused instance starts again with the full duration.
 */
using UnityEngine;

public class GameTriggerDamageAdvanced : MonoBehaviour {
	public GameObject hitEffectPrefab;
	public float hitEffectReturnDelay = 0.5f;
	public GameObject hitWorldPrefab;

	public bool returnAfterTrigger = true;
	public int damageMin = 10;
	public int damageMax = 10;

	public bool affectPlayer = true;
	public bool affectEnemy = true;
	public float duration = 3;
	public float knockback = 1f;
	public float setMoveDelay;
	public float minVelocityMagnitude;
	public GameObject trackVelocity;

	protected Transform myTransform;
	protected float myDuration;

	/// <summary>
	/// The object handed back to the pool, found from this object by ObjectPoolMgr.findRootObject
	/// in Start.
	/// </summary>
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
		
		reset();
	}
	
	// Update is called once per frame
	void Update () {
		// A duration of zero or less turns the timeout off, so the object then leaves the scene
		// only through the hit path with returnAfterTrigger set.
		if (duration > 0)
		{
			myDuration -= Time.deltaTime;
			if (myDuration <= 0)
			{
				// Resetting before the return means the next retrieve from the pool starts again
				// with the full duration, for example 3 seconds.
				reset();
				ObjectPoolMgr.instance.returnObject(myRoot);
			}
		}
	}
	
	private void reset()
	{
		myDuration = duration;
	}
	
	void OnTriggerEnter(Collider other)
	{
		doTrigger(other);
	}
	
	
	private void doTrigger(Collider other)
	{
		//hit the level
		if (other.gameObject.layer == EtGameMgr.LAYER_WORLD || other.gameObject.layer == EtGameMgr.LAYER_MOVING_PLATFORM) 
		{
			if (hitWorldPrefab != null)
			{
				GameObject worldHitObj = ObjectPoolMgr.instance.retrieveObject(hitWorldPrefab.name);
				worldHitObj.transform.position = myTransform.position;
				ObjectPoolMgr.instance.returnObject(worldHitObj, hitEffectReturnDelay);
				
				// World hits recycle the object only when a world-effect prefab is set; with
				// hitWorldPrefab null, the object stays active after touching the level.
				if (returnAfterTrigger)
				{
					reset();
					ObjectPoolMgr.instance.returnObject(myRoot);
				}
			}
			return;
		}
		else if (other.gameObject.layer == EtGameMgr.LAYER_PLAYER)
		{
			if (!affectPlayer)
				return;
		}
		else if (other.gameObject.layer == EtGameMgr.LAYER_ENEMY)
		{
			if (!affectEnemy)
				return;
		}
		else
			return;
		
		// Zero disables the speed check; otherwise a trackVelocity rigidbody slower than the
		// threshold makes the hit do nothing, for example speed 2 against a minimum of 3.
		if (minVelocityMagnitude > 0)
		{
			if (trackVelocity.rigidbody.velocity.magnitude < minVelocityMagnitude)
				return;
		}
		
		GameActor actor = other.gameObject.GetComponent<GameActor>();
		// The integer overload of Random.Range excludes the upper bound, so one is added to reach
		// damageMax; with 10 and 10 the damage is always 10.
		int dmg = UnityEngine.Random.Range(damageMin, damageMax + 1);
		// Damage is passed as a negative amount, while the health pickup passes a positive amount
		// to the same method.
		actor.applyDamage(-dmg);
		// Knockback pushes the actor opposite to the way the actor faces, not away from this
		// trigger.
		actor.applyForce(-actor.myTransform.forward, knockback);
		actor.doFlash();
		actor.gameModel.queueAnimation(GameModel.ANIM_HIT);
		if (!actor.isDead())
		{
			actor.audio.clip = SoundPoolMgr.instance.getSoundPoolCombatTarget(actor.combatTargetPoolId).getClip(SoundPoolCombatTarget.EventId.HIT);
			actor.audio.Play();
		}
		// A negative setMoveDelay leaves the actor's move timer alone; zero or more restarts the
		// timer with that interval.
		if (setMoveDelay >= 0)
			actor.timerMove.resetWithInterval(setMoveDelay);
		
		if (hitEffectPrefab != null)
		{
			GameObject worldHitObj = ObjectPoolMgr.instance.retrieveObject(hitEffectPrefab.name);
			worldHitObj.transform.position = myTransform.position;
			ObjectPoolMgr.instance.returnObject(worldHitObj, hitEffectReturnDelay);
		}
			
		if (returnAfterTrigger)
		{
			reset();
			ObjectPoolMgr.instance.returnObject(myRoot);
		}
	}
	
}
