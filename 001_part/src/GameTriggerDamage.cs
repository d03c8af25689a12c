/*
 * A damaging trigger on a pooled object. Entering a world or moving-platform collider may spawn an
 * impact effect and return the object to the pool. Entering an eligible actor rolls damage, knocks
 * the actor back, flashes it, plays its hit clip and sound, delays its movement and spawns a hit
 * effect. With a positive duration, Update also returns the root once that time runs out.
 */
using UnityEngine;

public class GameTriggerDamage : MonoBehaviour 
{
	public bool returnAfterTrigger = true;
	public int damageMin = 10;
	public int damageMax = 10;
	public bool affectPlayerOnly = true;
	public float duration = 3.0f;
	public float knockback = 1.0f;
	public GameObject hitEffectPrefab;
	public GameObject hitWorldPrefab;
	public float hitEffectReturnDelay = 0.5f;
	public float setMoveDelay = 0f;

	protected Transform myTransform;
	protected float myDuration;
	protected GameObject myRoot;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		// The object handed back to the pool is myRoot, not necessarily this GameObject.
		myRoot = ObjectPoolMgr.findRootObject (gameObject);

		// Effect pools are created on first use, starting with 3 objects and allowed to grow, and
		// are shared by name with other triggers using the same prefab.
		if (hitEffectPrefab != null && !ObjectPoolMgr.instance.hasPool(hitEffectPrefab.name)) {
			ObjectPool newPool = ObjectPoolMgr.instance.createObjectPool (hitEffectPrefab, 3);
			newPool.autoExpand = true;
			newPool.reset();
		}
	
		if (hitWorldPrefab != null && !ObjectPoolMgr.instance.hasPool(hitWorldPrefab.name)) {
			ObjectPool newPool = ObjectPoolMgr.instance.createObjectPool (hitWorldPrefab, 3);
			newPool.autoExpand = true;
			newPool.reset();
		}

		reset ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (duration > 0f) {
			myDuration -= Time.deltaTime;
	
			// Example: with duration 3 at 60 frames per second, about 180 frames pass. reset runs
			// first so a reused instance counts down from the full duration.
			if (myDuration <= 0f) {
				reset ();
				ObjectPoolMgr.instance.returnObject(myRoot);
			}
		}
	}

	private void reset() {
		myDuration = duration;
	}

	private void OnTriggerEnter(Collider other) {
		doTrigger (other);
	}

	private void doTrigger (Collider other) {
		if (other.gameObject.layer == EtGameMgr.LAYER_WORLD || other.gameObject.layer == EtGameMgr.LAYER_MOVING_PLATFORM) {
			// A world hit never damages. It returns the root only when hitWorldPrefab is set and
			// returnAfterTrigger is true.
			if (hitWorldPrefab != null) {
				GameObject hitEffect = ObjectPoolMgr.instance.retrieveObject(hitWorldPrefab.name);
				hitEffect.transform.position = myTransform.position;
				ObjectPoolMgr.instance.returnObject(hitEffect, hitEffectReturnDelay);
				
				if (returnAfterTrigger) {
					reset ();
					ObjectPoolMgr.instance.returnObject(myRoot);
				}
			}
			return;
		}
		
		// affectPlayerOnly limits hits to the player layer; otherwise enemies are hit as well.
		// Every other layer is ignored.
		if (affectPlayerOnly) {
			if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
				return;
			}
		} else {
			if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER && other.gameObject.layer != EtGameMgr.LAYER_ENEMY) {
				return;
			}
		}
		
		GameActor actor = other.gameObject.GetComponent<GameActor>();
		// With the default range of 10 to 10, this always yields 10.
		int dmgAmount = Random.Range(damageMin, damageMax);
		// The amount is passed negated.
		actor.applyDamage(-dmgAmount);
		// Knocks the actor back along its backward direction, scaled by knockback.
		actor.applyForce(-actor.myTransform.forward, knockback);
		actor.doFlash();
		actor.gameModel.queueAnimation (GameModel.ANIM_HIT);
		actor.audio.clip = SoundPoolMgr.instance.getSoundPoolCombatTarget(actor.combatTargetPoolId).getClip(SoundPoolCombatTarget.EventId.HIT);
		actor.audio.Play();
		if (setMoveDelay >= 0f) {
			// Restarts the actor's move timer with setMoveDelay as its interval.
			actor.timerMove.resetWithInterval (setMoveDelay);
		}
		
		if (hitEffectPrefab != null) {
			GameObject hitEffect = ObjectPoolMgr.instance.retrieveObject(hitEffectPrefab.name);
			hitEffect.transform.position = myTransform.position;
			ObjectPoolMgr.instance.returnObject(hitEffect, hitEffectReturnDelay);
		}
		
		if (returnAfterTrigger) {
			reset ();
			ObjectPoolMgr.instance.returnObject(myRoot);
		}
	}
}
