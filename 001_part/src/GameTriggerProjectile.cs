/*
 * A pooled projectile fired by a ranged weapon. configure binds it to the weapon's owner and the
 * layer it may hurt. onFire detaches and launches it, Update moves it or times it out, and trigger
 * contacts decide whether it hits the world, a breakable or an actor. Kinematic bodies are moved
 * by hand along dir with optional gravity; non-kinematic ones get one impulse and torque and are
 * then left to physics. configure must run before onFire, which reads the weapon that configure
 * stores. resetProjectile clears the firing state and returns the object to the pool.
 */
using UnityEngine;

public class GameTriggerProjectile : GameTriggerWeapon  {

	public float projectileDuration = 3;
	public float projectileGravity = -9.8f;
	public float hitEffectReturnDelay = 0.5f;

	public int maxTargetsHit = 1;
	public bool hitWorld = true;
	
	protected GameActor actorOwner;
	protected ActorWeaponRange rangeWeapon;
	
	public Vector3 dir;
	public float speed;
	public bool isFired = false;
	public AudioClip mySoundClip;
	
	public float projectileHitReturnDelay;
	public bool positionEffectByActor;
	
	protected bool initialized = false;
	protected float timeFire;
	protected int effectLayer;
	protected int numTargetsHit;

	private Vector3 move;
	private float moveY;
	private Vector3 hitPos;

	// Use this for initialization
	void Awake () 
	{
		myTransform = transform;
	}

	/// <summary>
	/// The pool name carries the projectile_ prefix, which keeps weapon hit effects apart from any
	/// pool under the bare prefab name; the pool starts with eight entries and expands
	/// automatically.
	/// </summary>
	private void init()
	{
		initialized = true;
		
		if (hitEffectPrefab != null && !ObjectPoolMgr.instance.hasPool(getHitEffectPoolName()))
		{
			ObjectPool objectPool = ObjectPoolMgr.instance.createObjectPool(getHitEffectPoolName(), hitEffectPrefab, 8);
			objectPool.autoExpand = true;
			objectPool.reset();
		}
	}
	
	public override void configure(ActorWeapon weapon)
	{
		// initialized stays set across pool reuse, so the pool is created only on the first
		// configure.
		if (!initialized)
			init();
		
		actorOwner = weapon.actor;
		rangeWeapon = (ActorWeaponRange) weapon;
		effectLayer = actorOwner.getWeaponEffectLayer();
		
		isFired = false;
	}
	
	public virtual void onFire(Vector3 fireDir)
	{
		// Unparenting puts the projectile in world space so it stops following the weapon.
		myTransform.parent = null;
		
		dir = fireDir;
		moveY = rangeWeapon.getFireForceY();
		
		timeFire = Time.time;
		isFired = true;
		rangeWeapon.audio.clip = mySoundClip;
		rangeWeapon.audio.Play();
		
		if (!rigidbody.isKinematic)
		{
			// For physics projectiles, the weapon's vertical force is folded into the direction
			// before normalising. For example, dir (1,0,0) with y 1 becomes about (0.71,0.71,0),
			// which is then scaled by the weapon range to give the impulse.
			dir.y = moveY;
			dir.Normalize();
			
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			rigidbody.AddForce(dir * rangeWeapon.getWeaponRange(), ForceMode.Impulse);
			rigidbody.AddTorque(new Vector3(rangeWeapon.fireTorque, 0, 0), ForceMode.Impulse);
		}
	}
	
	void Update() 
	{
		if (isFired)
		{
			if (rigidbody.isKinematic)
			{
				// In kinematic flight, moveY starts at the weapon's fire force and changes by
				// projectileGravity per second: 5 becomes 4.02 after 0.1 s at -9.8. With zero
				// gravity, the vertical speed is simply dir.y times speed.
				move = dir * speed;
				
				if (projectileGravity != 0)
				{
					moveY += Time.deltaTime * projectileGravity;
					move.y = moveY;
				}
				
				myTransform.position += move * Time.deltaTime;
			}
			
			// The timeout counts from timeFire, so the projectile is reset even if it never hits
			// anything.
			if (Time.time - timeFire > projectileDuration)
				resetProjectile();
		}
	}
	

	
	public override void onGameTriggerEnter(Collider other)
	{
		if (!isFired)
			return;

		// World contacts are handled here only when hitWorld is set; otherwise they fall through
		// to the layer check below.
		if (hitWorld && other.gameObject.layer == EtGameMgr.LAYER_WORLD) 
		{
			createHitEffect(myTransform.position);
			resetProjectile();
			rangeWeapon.doCameraShake();
			return;
		}
		else if (other.gameObject.layer == EtGameMgr.LAYER_BREAKABLE && actorOwner.isPlayer())
		{
			Breakable objBreakable = other.gameObject.GetComponent<Breakable>();
			objBreakable.onBreak();
			resetProjectile();
		}

		// Only colliders on the layer taken from the owner's getWeaponEffectLayer in configure go
		// on to be hit.
		if (other.gameObject.layer != effectLayer)
			return;

		GameActor hitActor = other.GetComponent<GameActor>();
		// A hit zone places the effect at the zone, while a direct actor hit places it one unit
		// above the actor's origin.
		if (hitActor == null)
		{
			HitZone hitZone = other.GetComponent<HitZone>();
			hitPos = other.transform.position;
			hitActor = hitZone.getActor(); 
		} 
		else
		{
			hitPos = hitActor.myTransform.position + Vector3.up;
		}
		
		// A rejected hit ends the projectile at once, with no effect and no camera shake.
		if (!hitActor.verifyHit(rangeWeapon))
		{
			resetProjectile();
			return;
		}
		
		hitActor.onHit(rangeWeapon);
		
		// Unless positionEffectByActor is set, the effect appears where the projectile is,
		// replacing the position chosen above.
		if (!positionEffectByActor)
			hitPos = myTransform.position;

		rangeWeapon.doCameraShake();
		createHitEffect(hitPos);
		numTargetsHit ++;
		// With maxTargetsHit 1, the first accepted hit resets the projectile; with 3, it passes
		// through two actors and stops at the third.
		if (numTargetsHit >= maxTargetsHit)
			resetProjectile();
	}
	
	protected void createHitEffect(Vector3 pos)
	{
		if (hitEffectPrefab != null)
		{
			GameObject overlay = ObjectPoolMgr.instance.retrieveObject(getHitEffectPoolName());
			overlay.transform.position = pos;
			ObjectPoolMgr.instance.returnObject(overlay, hitEffectReturnDelay, hitEffectReturnDelay * 0.5f);
		}
	}
	
	public void resetProjectile()
	{
		// Clearing isFired halts Update movement and makes further contacts return early until the
		// projectile is fired again.
		isFired = false;
		numTargetsHit = 0;
		
		if (!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.Sleep();
		}
		
		ObjectPoolMgr.instance.returnObject(gameObject, projectileHitReturnDelay, projectileHitReturnDelay * 0.5f);
	}
	
}
