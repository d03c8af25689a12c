using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 
 
/// <summary>
/// Base for players and NPCs: movement with gravity, jumps, knockback forces, health and hit
/// reactions.
/// </summary>
public class GameActor : Actor 
{ 
	/// <summary>
	/// Newest hit is kept at index 0; stun and last-hit time read only that entry.
	/// </summary>
	protected List<float> listTimeHit = new List<float>(); //times that you've been hit 
	protected Dictionary<ActorWeapon, float> dictWeaponHit = new Dictionary<ActorWeapon, float>(); //time that a weapon hits you 
	public Vector3 moveDir; 
	public float jumpBonus = 0f; 
	public float moveY = 0;//move y is overriden by multidimensional components 
	public float timeLastGrounded = 0; 
	public bool canClimb = false; 
	public bool isPushing = false; 
	public float baseSpeed = 6; //non-weapon adjusted speed 
	public float speed = 4; 
	public float gravity = -32f; 
	public float gravityFactor = 0.5f; 
	public float jumpPower = 4f; 
	public int maxHealth = 10; 
	public int currentHealth = 10; 
	public float damageFactor = 1.0f;  //how much damage you take from attacks 
	public float knockbackFactor = 1.0f; //how far you get knocked back 
	public float pushPower = 2.0f;  //how well you can push other objects 
	public int hitsToKnockdown = 2; //how many hits are needed inside timeKnockdownReset to trip you over 
	public float timeKnockdownReset = 2.0f; //the amount of time the player has to get hit before they are knocked down 
	public ActionTimer timerAttack; 
	public ActionTimer timerMove; //do nothing until this is finished 
	
	protected float timeKnockdown = -9999.0f; 
	
	protected float timeForceStart = 0.0f; 
	protected float forcePower = 0.0f; //the amount of force that has been applied 
	protected float friction = 30.0f; 
	protected Vector3 vForceDir; //combined direction of applied force 
	protected Quaternion qLook; 

	public static string RESOURCE_BASE_WEAPONS = "Weapons/"; 
	 
	public virtual bool isPlayer() 
	{ 
		return false; 
	} 
	 
	protected ActorWeapon currentWeapon = null; 
	protected ActorWeapon weaponThrowable; 
	public ActorController actorController; 
	public GameModel gameModel = null; 
	public SoundPoolCombatSource.PoolId combatSourcePoolId = SoundPoolCombatSource.PoolId.NONE; 
	public SoundPoolCombatTarget.PoolId combatTargetPoolId = SoundPoolCombatTarget.PoolId.NONE; 
	 
	/// <summary>
	/// jumpCount 0 means grounded. A later jump raises vertical speed to 80% of jumpPower only when
	/// rising slower; e.g. jumpPower 4 sets at least 3.2.
	/// </summary>
	public void startJump() 
	{ 
		//launch if we're on the ground 
		if (jumpCount == 0) 
		{ 
			moveY = jumpPower + jumpBonus; 
		} 
				//boost a double jump if we're not already rising fast enough 
		else if (moveY < jumpPower*0.8f) 
		{ 
			moveY = jumpPower*0.8f; 
		} 
		 
		jumpBonus = 0; 
		jumpCount++; 
	} 
	 
	public GameModel getGameModel() 
	{ 
		return gameModel; 
	} 
	 
	public ActorWeapon getCurrentWeapon() 
	{ 
		return currentWeapon; 
	} 
	 
	public void setCurrentWeapon(ActorWeapon weapon) 
	{ 
		currentWeapon = weapon; 
		configureWeapon(); 
	} 
	 
	protected Transform tCam; 
	 
	public bool isDead() 
	{ 
		if (currentHealth <= 0) 
		{ 
			return true; 
		} 
		 
		return false; 
	} 
	 
	protected bool groundedLastFrame = false; 
	protected NetObject netObject = null; 
	public GameObject objPlatform = null; 
	public int jumpCount = 0; 
	 
	protected float timeThrowableReady = 0; //allow actors to do something else while the throwable is exploding 
	 
	public void setWeaponThrowable(ActorWeapon weap) 
	{ 
		weaponThrowable = weap; 
		if (weap != null) 
		{ 
			// Stays not ready for 1 second after pickup; dead actors always count as ready so a
			// thrown weapon still works on death.
			timeThrowableReady = Time.time + 1.0f; 
		} 
	} 
 
	public bool isThrowableReady() 
	{ 
		if (isDead()) 
		{ 
			return true; 
		} 
 
		if (Time.time > timeThrowableReady) 
		{ 
			return true; 
		} 
		 
		return false; 
	} 
 
	public bool hasThrowableWeapon() 
	{ 
		if (weaponThrowable == null) 
		{ 
			return false; 
		} 
		 
		return true; 
	} 
	 
	/** 
	 * Apply an external force to the actor that slowly wears down 
	 */ 
	public void applyForce(Vector3 forceDir, float forcePower) 
	{ 
		// Only the sign of x is kept, so every push has unit horizontal direction and forcePower
		// sets its strength. An x of exactly 0 counts as left.
		Vector3 vScratch = forceDir; 
		vScratch.z = 0; 
		 
		//normalize the scratch movement 
		if (vScratch.x > 0) 
		{ 
			vScratch.x = 1; 
		} 
		else 
		{ 
			vScratch.x = -1; 
		} 
		 
		//the force begins at full now 
		timeForceStart = Time.time; 
		// Repeated hits stack force up to 16; e.g. 10 then 10 gives 16, not 20.
		this.forcePower += forcePower; 
		 
		if (this.forcePower >= 16f) //limit the forcePower to some sane amount 
		{ 
			this.forcePower = 16f; 
		} 
		 
		//accumulate the horizontal force direction 
		vForceDir += vScratch; 
		vForceDir.y = 0; 
		vForceDir.z = 0; 
		 
		// Vertical force goes straight into moveY, which gravity then wears down.
		moveY += forceDir.y; 
	} 
	 
	/** 
	 * Update the status of any applied forces 
	 */ 
	protected void updateAppliedForce() 
	{ 
		//only apply if we're recovering 
		if (forcePower <= 0) 
		{ 
			return; 
		} 
		 
		// Force decays by friction each second; at 30 friction a full 16 lasts about half a
		// second.
		moveDir += forcePower * vForceDir; 
		
		//decay this guy 
		forcePower -= friction * Time.deltaTime; 
		if (forcePower <= 0) 
		{ 
			forcePower = 0; 
			vForceDir = Vector3.zero;			 
		} 
	} 

	/** 
	 * Update the looking direction 
	 */ 
	public void updateLookDir(float dirX) 
	{ 
		//don't turn around while climbing 
		if (moveStateBase == MoveState.CLIMB) 
		{ 
			qLook = Quaternion.LookRotation(Vector3.forward, Vector3.up); 
		} 
		else if (dirX > 0) 
		{ 
			qLook = Quaternion.LookRotation(Vector3.right, Vector3.up); 
		} 
		else if (dirX < 0) 
		{ 
			qLook = Quaternion.LookRotation(-Vector3.right, Vector3.up); 
		} 
		 
		// Turning is eased; a factor of 30 per second turns the actor almost fully within a few
		// frames.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, qLook, Time.deltaTime * 30f); 
	} 
	 
	public void faceActor(GameActor targetActor) 
	{ 
		if (targetActor != null) 
		{ 
			facePos(targetActor.myTransform.position); 
		} 
	} 
	 
	public void facePos(Vector3 pos) 
	{ 
		if (pos.x < myTransform.position.x) 
		{ 
			updateLookDir(-1); 
		} 
		else 
		{ 
			updateLookDir(1); 
		} 
	} 
 
	public void moveTowardsPosition(Vector3 pos) 
	{ 
		moveDir = pos - myTransform.position; 
		moveDir.y = 0; 
		moveDir.Normalize(); 
		moveDir *= speed; 
		moveStateBase = MoveState.WALK; 
	} 
	 
		public void chargeTowardsPosition(Vector3 pos) 
	{ 
		moveDir = pos - myTransform.position; 
		moveDir.y = 0; 
		moveDir.Normalize(); 
		moveDir *= speed*2; 
		moveStateBase = MoveState.CHARGE; 
	} 
 
	public void flyTowardsPosition(Vector3 pos) 
	{ 
		moveDir = pos - myTransform.position; 
		moveY = moveDir.y; 
		moveDir.Normalize(); 
		moveDir *= speed; 
		moveStateBase = MoveState.WALK; 
	} 
 
	private Vector3 vScratch; 
	protected Vector3 lastPlatformPos; 
	public virtual void onLanded(GameObject objLanded) 
	{} 
	 
	protected bool isRotatingPlatform = false; 
	 
	/** 
	 * Main method for moving the beastie 
	 */ 
	public virtual void doMovement() 
	{ 
		//if stunned, cannot move 
		if (isStunned() || isKnockedDown()) 
		{ 
			moveDir.x = 0; 
			moveDir.z = 0; 
			moveStateBase = MoveState.IDLE;	 
		} 
		
		//rotate in the direction we're going 
		if (isPlayer()) 
		{ 
			updateLookDir(moveDir.x); 
		} 
		
		//if in an action, can't do anything else 
		if (!timerMove.isReady()) 
		{ 
			moveDir.x = 0; 
			moveDir.z = 0; 
			moveStateBase = MoveState.IDLE;	 
		} 
		
		//this needs to be applied first 
		updateAppliedForce(); 
		
		// Positive or zero gravity marks climbing; gravity is restored from the character data
		// when the actor stops facing forward.
		if (gravity < 0) 
		{ 
			moveY += gravity * Time.deltaTime; 
			// Fall speed is capped at gravity times gravityFactor; e.g. -32 * 0.5 gives -16.
			if (moveY < gravity * gravityFactor) 
			{ 
				moveY = gravity * gravityFactor; 
			} 
			
			//assign the y value? 
			moveDir.y = moveY; 
		} 
		else if (moveStateBase == MoveState.CLIMB_IDLE || moveStateBase == MoveState.CLIMB) 
		{ 
			//did we stop facing forward? 
			if (Vector3.Dot(Vector3.forward, myTransform.forward) < 0.8f) 
			{ 
				gravity = CharacterInfo.dictCharacterInfo[GameConfig.instance.character].gravity; 
				moveStateBase = MoveState.IDLE; 
			} 
		} 
			
		// Up to here moveDir is speed per second; from here it is the distance moved this frame.
		moveDir *= Time.deltaTime; 
		
		if (objPlatform != null) 
		{ 
			// Carries the actor by the platform's movement since the last frame before the actor's
			// own move.
			myTransform.position = myTransform.position + (objPlatform.transform.position - lastPlatformPos); 
			lastPlatformPos = objPlatform.transform.position; 
		} 
		else 
		{ 
			myTransform.position = myTransform.position; 
		} 
		
		controller.Move(moveDir); 
		
		//check for landing 
		if (controller.isGrounded) 
		{ 
			timeLastGrounded = Time.time; 
			jumpCount = 0; 
			
			if (!groundedLastFrame || canClimb) 
			{ 
				gameModel.animation.Blend(GameModel.ANIM_FALL, 0f, 0.1f); 
			} 
			 
			groundedLastFrame = true; 

			// The landing animation plays only after a hard fall (faster than 10 downward) and not
			// while carrying a throwable.
			if (moveY < -10 && !hasThrowableWeapon()) 
			{ 
				gameModel.queueAnimation(GameModel.ANIM_LAND, 0.3f); 
			} 
			
			moveY = 0; 
		} 
		else if (canClimb) 
		{ 
			timeLastGrounded = Time.time; 
			groundedLastFrame = true; 
		} 
		else 
		{ 
			groundedLastFrame = false; 
		} 
		
		//if it's a moving platform, check to see if we did a side collide and stand on the platform 
		if (objPlatform != null) 
		{ 
			// Touching a platform from the side or from above keeps the actor on it; any other
			// contact detaches it.
			if ((controller.collisionFlags & CollisionFlags.CollidedSides) != 0 || (controller.collisionFlags & CollisionFlags.Below) != 0) 
			{ 
				timeLastGrounded = Time.time; 
				groundedLastFrame = true; 
			} 
			else 
			{ 
				myTransform.parent = null; 
				objPlatform = null; 
				isRotatingPlatform = false; 
			} 
		} 
	} 
	 
	public virtual void onDeath() 
	{} 
	 
	public virtual void onAttack() 
	{} 
	 
	/// <summary>
	/// Clamped to 0..100 and rounded down; e.g. 7 of 10 gives 70.
	/// </summary>
	public int getPercent(int current, int max) 
	{ 
		if (current <= 0) 
		{ 
			return 0; 
		} 
		else if (current >= max) 
		{ 
			return 100; 
		} 
		else 
		{ 
			return (int)(((float)current/(float)max) * 100f); 
		} 
	} 
	 
	/// <summary>
	/// A negative amount is damage and a positive one heals; the result stays between 0 and
	/// maxHealth and is truncated toward zero after damageFactor.
	/// </summary>
	public void applyDamage(int amount) 
	{ 
		//dead people can't take damage 
		if (isDead()) 
		{ 
			return; 
		} 
		 
		//apply the damage factor 
		int applyAmount = (int)(amount * damageFactor); 
		 
		currentHealth += applyAmount; 
		if (currentHealth > maxHealth) 
		{ 
			currentHealth = maxHealth; 
		} 
		if (currentHealth < 0) 
		{ 
			currentHealth = 0; 
		} 
		
		//save in the global singleton 
		if (isPlayer()) 
		{ 
			updateHealthPercent(); 
		} 
			
		if (isDead()) 
		{ 
			onDeath(); 
		} 
	} 
	 
	protected void updateHealthPercent() 
	{ 
		GameVarMgr.setInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT, getPercent(currentHealth, maxHealth)); 
	} 
	 
	protected int flashCycles = 0; 
	
	public void doKnockdown(float forceUp, float knockbackPower) 
	{ 
		timeKnockdown = Time.time; 
		gameModel.queueAnimation(GameModel.ANIM_KNOCKDOWN); 
		moveY = forceUp; 
		applyForce(-myTransform.forward, knockbackPower); 
	} 
	
	protected virtual bool checkKnockdown(ActorWeapon weapon) 
	{ 
		// Always false here; a subclass that knocks down overrides it.
		return false; //handled in subclass 
	} 
		
	/** 
	 * Configure the current weapon for the character pack 
	 **/ 
	public void configureWeapon() 
	{ 
		//have to wait for weapon 
		if (currentWeapon == null) 
		{ 
			print("************tried to configure null weapon***************"); 
			return; 
		} 
		
		// Speed is rebuilt from baseSpeed on every weapon change so multipliers never stack.
		speed = baseSpeed * currentWeapon.moveSpeedMultiplier; 
		currentWeapon.configure(this); 
	} 
	 
	public virtual int getWeaponEffectLayer() 
	{ 
		return EtGameMgr.LAYER_PLAYER; 
	} 
	 
	public bool isStunned() 
	{ 
		//are there any hit events that still matter 
		if (listTimeHit.Count < 1) 
		{ 
			return false; 
		} 
		
		//if you were hit within the last half second 
		if (Time.time - listTimeHit[0] < 0.5f) 
		{ 
			return true; 
		} 
		
		return false; 
	} 
	 
	public bool verifyHit(ActorWeapon weapon) 
	{ 
		//if dead cannot be hit 
		if (isDead()) 
		{ 
			return false; 
		} 
		 
		//can't be hit if already knocked down 
		if (isKnockedDown()) 
		{ 
			return false; 
		} 
		
		return true; 
	} 
	
	public float getTimeLastHit() 
	{ 
		if (listTimeHit.Count < 1) 
		{ 
			return 0; 
		} 
		
		return listTimeHit[0]; 
	} 
	 
	public void onHit(ActorWeapon weapon) 
	{ 
		//cannot take more damage if you are dead; 
		if (isDead()) 
		{ 
			return; 
		} 
		
		//ignore hits without a weapon 
		if (weapon == null) 
		{ 
			return; 
		} 
		
		//ignore weapons without an owner 
		if (weapon.actor == null) 
		{ 
			return; 
		} 
		
		//record the time you were hit 
		listTimeHit.Insert(0, Time.time); 
		dictWeaponHit[weapon] = Time.time; 
		
		//handle variable hits 
		if (weapon.actor.isPlayer()) 
		{ 
			// NPC weapons scale by the difficulty value read at scene start; player weapons deal
			// flat damage.
			applyDamage(-weapon.damage); 
		} 
		else 
		{ 
			applyDamage(GameConfig.instance.npcDamageMultiplier * -weapon.damage); 
		} 
		 
		//maybe we kill him 
		if (isDead()) 
		{ 
			SoundPoolMgr.instance.playClip(gameObject, SoundPoolMgr.instance.getSoundPoolCombatTarget(combatTargetPoolId).getClip(SoundPoolCombatTarget.EventId.HIT)); 
			return; 
		} 
		
		//if knockdown then apply a knockdown 
		if (checkKnockdown(weapon)) 
		{ 
			doKnockdown(2.0f, weapon.knockbackPower); 
		} 
		else 
		{ 
			//set the hit animation 
			gameModel.queueAnimation(GameModel.ANIM_HIT); 
			 
			//bounce back from the hit 
			Vector3 vForce = myTransform.position - weapon.actor.myTransform.position; 
			vForce.z = 0; 
			vForce.Normalize(); 
			// Knockback points away from the attacker horizontally with a fixed upward push of 3.
			vForce.y = 3; 
			 
			//if you're falling unconstrained, no knockback so you can attack 
			if (gravityFactor > 0) 
			{ 
				applyForce(vForce, weapon.knockbackPower * knockbackFactor); 
			} 

			//play a hit sound 
			SoundPoolMgr.instance.playClip(gameObject, SoundPoolMgr.instance.getSoundPoolCombatTarget(combatTargetPoolId).getClip(SoundPoolCombatTarget.EventId.HIT)); 
			
			//stop moving for a moment 
			timerMove.resetWithInterval(0.5f); 
			
			doFlash(); 
		} 
	} 
	
	/** 
	 * Begin a flash if not already in progress 
	 */ 
	public void doFlash() 
	{ 
		if (flashCycles == 0) 
		{ 
			// Eight half-steps at 0.1 seconds make four red flashes over 0.8 seconds. The count
			// ends odd, so the last step brings back the original color. Hits during a flash do
			// not restart it.
			flashCycles = 8; 
			StartCoroutine(flashOnHit()); 
		} 
	} 
	
	/** 
	 * Flash the material to another color to indicate a hit 
	 */ 
	public IEnumerator flashOnHit() 
	{ 
		while (flashCycles > 0) 
		{ 
			if (flashCycles % 2 == 0) 
			{ 
				gameModel.getSkinnedMeshRenderer().material.color = Color.red; 
			} 
			else 
			{ 
				gameModel.getSkinnedMeshRenderer().material.color = gameModel.getOriginalColor(); 
			} 
			
			flashCycles--; 
			yield return new WaitForSeconds(0.1f); 
		} 
	} 
	
	public bool isKnockedDown() 
	{ 
		if (gameModel != null && gameModel.isPlayingAnim(GameModel.ANIM_KNOCKDOWN)) 
		{ 
			return true; 
		} 
		
		return false; 
	} 
} 
