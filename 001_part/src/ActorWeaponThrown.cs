using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 
 
/// <summary>
/// A weapon that can sit free in the world to be picked up, then be carried and thrown by an actor;
/// it damages only during a set time window after release.
/// </summary>
public class ActorWeaponThrown : ActorWeapon, ObjectPoolEntryInitializer 
{ 
	public Transform tPickupRoot; 
	public GameObject prefabDisperse; 
	public bool triggerOnly; 
	protected float timeStart = 0.0f; 
	protected float timeEnd = 0.0f; 

	protected int effectLayer = EtGameMgr.LAYER_ENEMY; 
	protected int pickupLayer = EtGameMgr.LAYER_PLAYER; 

	void ObjectPoolEntryInitializer.initPoolObject(GameObject obj)
	{
	
	}
 
	private void Awake() 
	{ 
		myTransform = transform; 
		if (triggerOnly) 
		{ 
			// A trigger-only weapon gets layer -1, which no object can have, so it never takes the
			// actor-hit branch and only breaks or explodes scenery.
			effectLayer = -1; 
		} 
	}
	
	public override WeaponType getWeaponType() 
	{ 
		return WeaponType.THROWN; 
	} 
		 
	public void setLayers(int effectLayer, int pickupLayer) 
	{ 
		this.effectLayer = effectLayer; 
		this.pickupLayer = pickupLayer; 
	} 
	 
	public override void configure(GameActor actorOwner) 
	{ 
		actor = actorOwner; 
		 
		// Pools are keyed by name and shared, so only the first weapon of a kind creates its
		// pools; the rest reuse them.
		if (hitEffectPrefab != null && !ObjectPoolMgr.instance.hasPool(getHitEffectPoolName())) 
		{ 
			ObjectPool hitPool = ObjectPoolMgr.instance.createObjectPool(getHitEffectPoolName(), hitEffectPrefab, 3); 
			hitPool.autoExpand = true; 
			hitPool.reset(); 
		} 
		 
		if (prefabDisperse != null && !ObjectPoolMgr.instance.hasPool(prefabDisperse)) 
		{ 
			ObjectPool poolDone = ObjectPoolMgr.instance.createObjectPool(prefabDisperse, 3); 
			poolDone.autoExpand = true; 
			poolDone.reset(); 
		} 
	} 
	 
	public override void onAttack() 
	{ 
		if (actor.getGameModel() == null) 
		{ 
			print("***************throw onAttack: " + gameObject.name + " has no model!***************"); 
			Debug.Break(); 
			return; 
		} 
		 
		actor.getGameModel().queueAnimation(GameModel.ANIM_THROW); 
		 
		//go ahead and proceed with the throwing 
		StartCoroutine(handleThrow()); 
	} 
 
 	/** 
	 * Handle picking the weapon up from the ground 
	 */ 
	IEnumerator onPickup(GameActor actorPickup) 
	{ 
		// Waits up to 0.5 seconds for the picker's move timer to free up; if it never does, the
		// pickup is dropped and the weapon stays free.
		bool ready = false; 
		bool done = false; 
		float timeStart = Time.time; 
		while (!done) 
		{ 
			if (actorPickup.timerMove.isReady()) 
			{ 
				done = true; 
				ready = true; 
			} 
			else if (Time.time - timeStart > 0.5f) 
			{ 
				done = true; 
			} 
			 
			yield return null; 
		} 
		 
		if (ready) 
		{ 
			configure(actorPickup); 
			 
			//parent the weapon to the actor and remove collision with him 
			actor.getGameModel().queueAnimation(GameModel.ANIM_PICKUP); 
			mountThrownWeapon(actor); 
			actor.setWeaponThrowable(this); 
		} 
	} 
	 
	/** 
	 * Attach the thrown weapon to the actor 
	 */ 
	public void mountThrownWeapon(GameActor actor) 
	{ 
		// Collision between the throwable layer and the carrier's layer is switched off so the
		// carried object cannot push its owner.
		tPickupRoot.parent = GameUtil.FindTFromBase(actor.gameObject, "mount3"); 
		tPickupRoot.gameObject.rigidbody.isKinematic = true; 
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_THROWABLE, actor.gameObject.layer); 
		tPickupRoot.localPosition = new Vector3(-0.6210645f, -0.2426f, 1.0444f); 
		tPickupRoot.localRotation = Quaternion.Euler(new Vector3(0, 180.0f, 0)); 
	} 
	 
	/** 
	 * Unattach from an actor 
	 **/ 
	public void unmountThrownWeapon() 
	{ 
		tPickupRoot.parent = null; 
	} 
 
	/** 
	 * Send the weapon forward 
	 */ 
	public IEnumerator handleThrow() 
	{ 
		//evil hard-coded but we need to wait for the animation to finish before we release the stuff 
		float delayTime = 0.3f; 
		while (delayTime > 0.0f) 
		{ 
			delayTime -= Time.deltaTime; 
			yield return null; 
		} 
		 
		// Unparent before turning physics on, or the impulse would act on an object still carried
		// by the hand.
		tPickupRoot.parent = null; 
		tPickupRoot.gameObject.rigidbody.isKinematic = false; 
		 
		//only throw weakly if we are dead 
		if (actor.isDead()) 
		{ 
			tPickupRoot.gameObject.rigidbody.AddForce(actor.myTransform.forward*2, ForceMode.Impulse); 
		} 
		else 
		{ 
			tPickupRoot.gameObject.rigidbody.AddForce(actor.myTransform.forward*20, ForceMode.Impulse); 
		} 

		// Damage is allowed only for the first second after release; after that the object still
		// flies but hurts nobody.
		setTimeWindow(Time.time, Time.time + 1); 
		 
		//wait until the timer is done 
		float timeStop = Time.time + 3; 
		while (Time.time < timeStop) 
		{ 
			yield return new WaitForSeconds(0.3f); 
		} 
		 
		//turn the collision back on 
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_THROWABLE, actor.gameObject.layer, false); 
		 
		//deactivate the rigidbody 
		tPickupRoot.gameObject.rigidbody.isKinematic = true; 
		 
		//release the weapon from its owner 
		configure(null); 
		
		yield return null; 
	} 
	 
	/** 
	 * Set the time window that the hit effect is active for damaging enemies 
	 */ 
	public void setTimeWindow(float timeStart, float timeEnd) 
	{ 
		this.timeStart = timeStart; 
		this.timeEnd = timeEnd; 
	} 
	 
	private void OnTriggerEnter(Collider other) 
	{ 
		//if this is a free thrown weapon, let it be picked up 
		if (actor == null) 
		{ 
			if (other.gameObject.layer == pickupLayer) 
			{ 
				print("throwable trigger enter: " + other.gameObject.name); 
				GameActor actorPickingUp = other.GetComponent<GameActor>(); 
				if (actorPickingUp != null && !actorPickingUp.hasThrowableWeapon()) 
				{ 
					print("picking up throwable"); 
					StartCoroutine(onPickup(actorPickingUp)); 
				} 
			} 
		} 
		else if (triggerOnly) 
		{ 
			// Right after a pickup the owner's throwable is not ready for 1 second, so the weapon
			// does not hit while still being mounted.
			if (!actor.isThrowableReady()) 
			{ 
				return; 
			} 
			 
			if (Time.time > timeStart && Time.time < timeEnd) 
			{ 
				//handle explodables 
				if (tPickupRoot.gameObject.rigidbody.isKinematic) //only interact if the weapon is moving 
				{ 
					return; 
				} 
 
				Exploder explodable = other.GetComponent<Exploder>(); 
				if (explodable != null) 
				{ 
					explodable.explode(); 
				} 
				 
				Breakable breakable = other.GetComponent<Breakable>(); 
				if (breakable != null) 
				{ 
					breakable.onBreak(); 
				} 
			} 
		} 
		//if this is an owned weapon, attack stuff 
		else if (other.gameObject.layer == effectLayer) 
		{ 
			if (!actor.isThrowableReady()) 
			{ 
				return; 
			} 
			 
			GameActor gameActor = other.GetComponent<GameActor>(); 
			if (gameActor == null) 
			{ 
				// Hits on a body part carry a HitZone rather than a GameActor; the zone leads back
				// to the owning actor.
				zoneScratch = other.gameObject.GetComponent<HitZone>(); 
				gameActor = zoneScratch.getActor(); 
			} 
			 
			//don't hit myself 
			if (gameActor == actor) 
			{ 
				return; 
			} 
			 
			if (!gameActor.verifyHit(this)) 
			{ 
				return; 
			} 
						 
			// The window test comes after verifyHit, so dead or knocked-down targets are skipped
			// before time is checked.
			if (Time.time > timeStart && Time.time < timeEnd) 
			{ 
				gameActor.onHit(this); 
				 
				//spawn a little explosion effect 
				if (hitEffectPrefab != null) 
				{ 
					GameObject obj = ObjectPoolMgr.instance.retrieveObject(getHitEffectPoolName()); 
					obj.transform.position = myTransform.position; 
					ObjectPoolMgr.instance.returnObject(obj, 0.5f); 
				} 
				 
				if (prefabDisperse != null) 
				{ 
					GameObject objDone = ObjectPoolMgr.instance.retrieveObject(prefabDisperse.name); 
					objDone.transform.position = myTransform.position; 
					ObjectPoolMgr.instance.returnObject(objDone, 1.0f); 
				} 
				 
				// The whole carried object is removed on a hit, so each throw damages at most one
				// target.
				Physics.IgnoreLayerCollision(EtGameMgr.LAYER_THROWABLE, actor.gameObject.layer, false); 
				Destroy(tPickupRoot.gameObject); 
			} 
		} 
	}	 
} 
