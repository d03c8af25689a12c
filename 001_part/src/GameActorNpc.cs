/*
 * Drives an enemy or non-player actor from wake to death. Awake caches components, registers with
 * GameMgr and bounds movement to a huge default range; onGameInit at level ZERO builds the move
 * and attack timers, scales health, jitters speed and wakes the actor, which pulls a pooled model
 * and picks a random child weapon. Each tick, doMovement applies gravity, stun and move bounds
 * through the CharacterController, while onAttack fires the current weapon and rerolls it. onDeath
 * tears down the controllers, spawns drops and goal counts, then processDeath fades the model,
 * returns it to the pool and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameActorNpc : GameActor {
    public bool			alignZ			= true;
    public GameObject	prefabModel;
    public bool			freeRoam		= false;
    public bool			neverSleep		= false;
    public float		deathDelay		= 0.0f;
    public float		deathTimeScale	= 1f;
    public GameObject[]	itemDrops;

    public string		deathCutSceneObjectName = string.Empty;
    public float		deathCutSceneDelay		= 2f;
    public static string PACKAGE_PICKUP_PREFAB	= "Misc/Package";
    public static string PACKAGE_NPC_PREFAB		= "Misc/PackageNpc";
    public	string		goalId = "Enemy";
    /// <summary>
    /// Shared by every NPC: at init each speed is scaled by a random factor within plus or minus
    /// this percent, so 30 turns a speed of 10 into anything from 7 to 13.
    /// </summary>
    public static float	speedVariationPercent  = 30f;
    public int			dropPercent = 50;

    protected float		moveMinX = 0.0f;
    protected float		moveMaxX = 0.0f;
    protected ActorWeapon[] weapons;
    protected bool		isAwake = false;
	
	
////// EVENTS ///////////////////////////////////////////////////////////
	
	void Awake () {
		myTransform = transform;
		controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
		tCam = Camera.main.transform;
		
		updateLookDir( -1f);
		
		// Effectively unbounded until setMoveBounds narrows the range that doMovement checks
		// against.
		moveMinX = -100000;
		moveMaxX = 100000;
		
		// register me with the GameMgr!!
		GameMgr.instance.registerGameBehaviour(this, 0.25f);
		
		// add audio source 
		if (audio == null) {
			gameObject.AddComponent<AudioSource>();
			// The `audio` shortcut resolves to the AudioSource just added, so the rolloff can be
			// set right away.
			audio.rolloffMode = AudioRolloffMode.Linear;
		}
	}
	
	public override void onGameInit(GameBehaviour.InitLevel initLevel) {
		if (initLevel == InitLevel.ZERO) {
			timerMove = new ActionTimer(this, 0.3f);
			timerAttack = new ActionTimer(this, 0.3f);
			timerAttack.reset();
			actorController = (ActorController)GetComponent<ActorController>();
			// Scaling happens once, at level ZERO, so the multiplier is not applied again on later
			// init levels.
			maxHealth = maxHealth * GameConfig.instance.npcHealthMultiplier;
			currentHealth = maxHealth;
			
			float speedSeed = Random.Range(-GameActorNpc.speedVariationPercent, GameActorNpc.speedVariationPercent) * .01f;
			speed += speedSeed * speed;
			
			onWake();
		}
	}
	
	/// <summary>
	/// Pulls a model from the pool only once; later calls, such as repeated wakes, keep the
	/// existing model and weapons.
	/// </summary>
	public void configureModel() {
		if (gameModel != null) {
			return;
		}
		
		GameObject objModel = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(prefabModel);
		objModel.transform.parent = myTransform;
		objModel.transform.localPosition = Vector3.zero;
		objModel.transform.localRotation = Quaternion.identity;
		
		gameModel = (GameModel)objModel.GetComponent(typeof(GameModel));
		gameModel.init(this);
		
		findWeapons();
	}
	
	public int getHealthPercent() {
		// Integer percent, truncated: 30 of 120 health gives 25, and 119 of 120 gives 99 rather
		// than 100.
		return (int)(((float)currentHealth / (float)maxHealth) * 100f);
	}
	
	public void setMoveBounds(float minX, float maxX) {
		moveMinX = minX;
		moveMaxX = maxX;
	}

    public void onWake() {
        // A neverSleep actor that is already awake ignores further wakes, and onSleep never sends
        // it to sleep.
        if ((neverSleep == true) && (isAwake == true)) {
            return;
        }

        configureModel();

        if (actorController != null) {
            actorController.clearPathRequest();
            actorController.enabled = true;

            // The controller has to be a BasicEnemy here, or this cast throws.
            BasicEnemy ba = (BasicEnemy)actorController;
            ba.ignoreCollisionsWithPlayer();
            Physics.IgnoreLayerCollision(EtGameMgr.LAYER_PLAYER, EtGameMgr.LAYER_ENEMY);
        }

        enabled = true;
        isAwake = true;
    }

    public void onSleep() {
        if (neverSleep == true) {
            return;
        }

        if (actorController != null) {
            actorController.clearPathRequest();
            actorController.enabled = false;
        }

        enabled = false;
        isAwake = false;
    }
	
	public override void onDeath() {
		enabled = false;
		actorController.enabled = false;
		gameModel.queueAnimation(GameModel.ANIM_DIE);
		
		// Slow motion stays in force until processDeath resets the scale after deathDelay;
		// WaitForSeconds runs on scaled time, so that delay passes slowly too.
		if (deathTimeScale != 1f) {
			Time.timeScale = deathTimeScale;
		}
		
		// Actors with a DeathSink get no corpse package; the others launch one 3 units per second
		// against their facing on x and 12 upward.
		if (gameObject.GetComponent<DeathSink>() == null) {
			GameObject objPackage = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(PACKAGE_NPC_PREFAB);
			Package package = objPackage.GetComponent<Package>();
			package.firePackage(myTransform, new Vector3(-3f * myTransform.forward.x, 12f, 0f));
		}
		
		// Both the controller and this actor are removed from GameMgr updates before the
		// components are destroyed, so no further ticks reach them.
		ActorController ac = gameObject.GetComponent<ActorController>();
		GameMgr.instance.unregisterGameBehaviour(ac);
		GameMgr.instance.unregisterGameBehaviour(this);
		Destroy(ac);
		Destroy(controller);

		spawnItemDrop();
		
		// log
		GoalTracker.instance.npcDeaths++;
		GoalTracker.instance.incrementGoalId(goalId);
		
		if (GameConfig.instance.isAchievement(goalId)) {
			GameConfig.instance.reportAchievement(GameConfig.instance.toAchievementId(goalId), 100);
		}
		
		StartCoroutine(processDeath());
	}
	
	public override void onGameReset() {
		ObjectPoolMgr.instance.returnObject(gameModel.gameObject);
		DestroyObject(gameObject);
	}
	
	protected void spawnItemDrop() {
		if (itemDrops.Length < 1) {
			return;
		}

		// Range(0,100) gives 0 to 99, so a value of 50 drops on 0 to 49, 50 percent; 0 never
		// drops, and 100 always drops.
		if (Random.Range(0, 100) >= dropPercent) {
			return;
		}
		
		GameObject objIndex = itemDrops[Random.Range(0, itemDrops.Length)];
		GameObject objItem = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(objIndex);
		GameTriggerPickup pickup = objItem.GetComponent<GameTriggerPickup>();
		if (pickup.firePackage == true) {
			objItem.transform.position = myTransform.position + Vector3.up;
			GameObject objPackage = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(PACKAGE_PICKUP_PREFAB);
			Package package = objPackage.GetComponent<Package>();
			package.firePackage(objItem.transform);
		} else {	
			objItem.transform.position = myTransform.position + Vector3.up;
		}
	}
	
	public IEnumerator processDeath() {
		// Waits one frame before the sound and fade begin.
		yield return null;
		
		// play death sound
		audio.clip = SoundPoolMgr.instance.getSoundPoolCombatSource(combatSourcePoolId).getClip(SoundPoolCombatSource.EventId.DIE);
		audio.Play();
		
		if (deathDelay > 0) {
			yield return new WaitForSeconds(deathDelay);
		}
		
		if (deathTimeScale != 1f) {
			Time.timeScale = 1f;
		}
		
		float timeLast = 0f;
		Shader originalShader = gameModel.getSkinnedMeshRenderer().material.shader;
		gameModel.getSkinnedMeshRenderer().material.shader = gameModel.getTransparentShader();
		Color originalColor = gameModel.getOriginalColor();
		
		// Alpha falls linearly over 2 seconds: at 0.5 s it is 0.75 and at 1 s it is 0.5.
		while (timeLast < 2f) {
			timeLast += Time.deltaTime;
			gameModel.getSkinnedMeshRenderer().material.color = new Color(1f, 1f, 1f, 1f - (timeLast / 2f));
			yield return null;
		}
		
		// The shader and color are restored before the model goes back to the pool, so it does not
		// come back out see-through.
		gameModel.getSkinnedMeshRenderer().material.shader = originalShader;
		gameModel.getSkinnedMeshRenderer().material.color = originalColor;
		ObjectPoolMgr.instance.returnObject(gameModel.gameObject);
		gameModel = null;
		
		if ((deathCutSceneObjectName != null) && (deathCutSceneObjectName != string.Empty)) {
			yield return new WaitForSeconds(deathCutSceneDelay);
			// The cutscene object is found by name after deathCutSceneDelay and is started for the
			// first entry in the player list.
			TriggerCutScene cs = GameObject.Find(deathCutSceneObjectName).GetComponent<TriggerCutScene>();
			cs.startCutScene(EtGameMgr.getInstance().listAllPlayers[0]);
		}
		
		DestroyObject(gameObject, 0.5f);
		
		yield return null;
	}
	
	
////// WEAPONS //////////////////////////////////////////////////////////
	
	public void findWeapons() {
		// With no child weapons the array is empty and selectWeapon gives no weapon.
		weapons = GetComponentsInChildren<ActorWeapon>();
		print("found: " + weapons.Length + " weapons");
		currentWeapon = selectWeapon();
		configureWeapon();
	}
	
	protected ActorWeapon selectWeapon() {
		if (weapons.Length < 1) {
			return null;
		}
		return weapons[Random.Range(0, weapons.Length)];
	}
	
	public void setWeaponByIndex(int index) {
		// The index has to lie within the weapons found by findWeapons.
		currentWeapon = weapons[index];
		timerAttack.resetWithInterval(currentWeapon.attackInterval);
	}
	
	
////// MOVEMENT /////////////////////////////////////////////////////////
	
	public override void onUpdate() {
		if (isDead() == true) {
			return;
		}
		
		if (alignZ == true) {
			// Keeps the NPC on the player's depth plane; drift above 0.1 is snapped back.
			if (Mathf.Abs(myTransform.position.z - GameActorPlayer.PLAYER_Z) > .1f) {
				myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, GameActorPlayer.PLAYER_Z);
			}
		}
	}
	
	public override void onFrame() {
	}
	
	public override void doMovement() {
		if (enabled == false) {
			return;
		}				

		// Stunned, knocked down or still recovering from an attack: horizontal motion is dropped
		// but gravity still applies below.
		if ((isStunned() == true) || (isKnockedDown() == true)) {
			moveDir.x = 0;
			moveDir.z = 0;
			moveStateBase = Actor.MoveState.IDLE;
		}
		if (timerMove.isReady() == false) {
			moveDir.x = 0;
			moveDir.z = 0;
			moveStateBase = Actor.MoveState.IDLE;
		}
		
		updateAppliedForce();
		
		// Vertical speed builds with gravity and is capped at half of it; with a gravity of -20
		// the fall speed levels off at -10.
		moveY += gravity * Time.deltaTime;
		if (moveY < gravity * .5f) {
			moveY = gravity * .5f;
		}
		moveDir.y = moveY;
		// From here moveDir holds this frame's displacement rather than a velocity.
		moveDir *= Time.deltaTime;
		Vector3 vPosDelta = myTransform.position + moveDir;
		// A step that would leave the x bounds loses only its horizontal part, so the actor still
		// falls.
		if ((vPosDelta.x < moveMinX) || (vPosDelta.x > moveMaxX)) {
			moveDir.x = 0;
			moveDir.z = 0;
			moveStateBase = Actor.MoveState.IDLE;
		}	
		controller.Move(moveDir);
		myTransform.position = myTransform.position;
		
		if (controller.isGrounded == true) {
			timeLastGrounded = Time.time;
			jumpCount = 0;
			// Only a landing faster than 3 units per second down plays the land animation.
			if (moveY < -3f) {
				gameModel.queueAnimation(GameModel.ANIM_LAND, .3f);
			}
			moveY = 0;
		}
	}

	public override void onAttack() {
		if (GoalTracker.instance.isLevelComplete == true) {
			return;
		}
		
		if (timerAttack.isReady() == false) {
			return;
		}

		if (isDead() == true) {
			return;
		}
		
		if (currentWeapon == null) {
			print("no weapon, can't attack");
			return;
		}
		
		currentWeapon.onAttack();

		// play attack sound
		audio.clip = SoundPoolMgr.instance.getSoundPoolCombatSource(combatSourcePoolId).getClip(SoundPoolCombatSource.EventId.ATTACK);
		audio.Play();
		
		// The next weapon is rerolled right after firing, and both timers take their intervals
		// from that new weapon rather than the one just used.
		currentWeapon = selectWeapon();
		configureWeapon();
		
		timerAttack.resetWithInterval(currentWeapon.attackInterval);
		timerMove.resetWithInterval(currentWeapon.moveDelay);
	}
	
	private void OnTriggerEnter(Collider other) {
	}
	
	private void OnDrawGizmos() {
	}
}
