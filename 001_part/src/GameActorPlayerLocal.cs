/*
 * Controls the player on this device. Awake caches the camera scroller and registers the health
 * variables; at level ZERO onGameInit loads character data, warms the outfit materials, builds the
 * model for the configured character and joins the player list and, in multiplayer, the network.
 * Each frame onFrame turns virtual stick input into moveDir, publishes it to the net object and
 * runs doMovement, while onAction maps named commands to attack, jump, weapon and character
 * changes. On death the model fades out, GameMgr is reset, and onGameReset restores health and the
 * respawn position before the model fades back in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameActorPlayerLocal : GameActorPlayer {
    public GameObject[] prefabModels;
    public GameObject particleChangeChararacter;
    public static string VAR_PLAYER_HEALTH			= "PLAYER_HEALTH";
    public static string VAR_PLAYER_HEALTH_PERCENT	= "PLAYER_HEALTH_PERCENT";
    protected VirtualStick stick;
    protected SideScroller camSideScroller;
    protected static string MY_ATTACK_POOL = "PlayerLocalAttack";

    private float timeFade = 1.0f;
	
////// EVENTS ///////////////////////////////////////////////////////////
	
	void Awake () {
		myTransform = transform;
		controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
		tCam = Camera.main.transform;
		camSideScroller = tCam.gameObject.GetComponent<SideScroller>();
		
		updateLookDir(1);
		
		// register me with the GameMgr!!
		GameMgr.instance.registerGameBehaviour(this, 0.25f);
		updateFrame = true;

		GameVarMgr.registerInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH, maxHealth);
		GameVarMgr.registerInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT, 100);
	}
	
	public override void onGameInit(GameBehaviour.InitLevel initLevel) {
		if (initLevel == InitLevel.ZERO) {	// DATA LOAD
			CharacterInfo.loadCharacterInfo();
			
			timerMove = new ActionTimer(this, 0.3f);
			timerAttack = new ActionTimer(this, 1f);
			
			preloadOutfits();
			createModel(GameConfig.instance.character);
			
			EtGameMgr.getInstance().listAllPlayers.Add(this);
			
			// Starting after 3 seconds, fixColor runs every 3 seconds.
			InvokeRepeating("fixColor", 3, 3f);
			
			// Indexing by the configured character throws if no character info exists for that id.
			CharacterInfo cinfo = CharacterInfo.dictCharacterInfo[GameConfig.instance.character];
			cinfo.configure(this);
			
			GameVarMgr.setInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH, maxHealth);
			GameVarMgr.setInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT, maxHealth);
			
			// setup net object
			if (EtGameMgr.isMultiplayer()) {
				// The net id depends on whether this side is master, so the server and client
				// players get different ids.
				netObject = NetObjectMgr.setNetObjectInfo(gameObject, true, getNetId());
			}
			moveY = 0f;
			updateHealthPercent();
		} else if (initLevel == InitLevel.THREE) {
			SimpleGUI.instance.showOnlyElementsWithTag(EtGameMgr.TAG_GUI_GAME, true);
		}
	}

////// PORTALS //////////////////////////////////////////////////////////

    public void setCharacter(string charId) {
        GameConfig.instance.character = charId;
        createModel(GameConfig.instance.character);
        CharacterInfo cinfo = CharacterInfo.dictCharacterInfo[GameConfig.instance.character];
        cinfo.configure(this);
    }

    protected void createModel(string modelName) {
        int index = 0;
        // The last prefab whose name matches wins; if none matches, the first prefab is used.
        for (int i = 0; i < prefabModels.Length; i++) {
            if (prefabModels[i].name == modelName) {
                index = i;
            }
        }

        GameObject objModel = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(prefabModels[index]);
        objModel.transform.parent = myTransform;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localRotation = Quaternion.identity;

        if (gameModel != null) {
            // a little messy, but do this here so the game model doesn't unmount the weapon
            if (hasThrowableWeapon() == true) {
                // The thrown weapon is unmounted before the old model goes back to the pool and is
                // remounted on the new model below.
                ActorWeaponThrown thrownWeapon = (ActorWeaponThrown)weaponThrowable;
                thrownWeapon.unmountThrownWeapon();
            }
            ObjectPoolMgr.instance.returnObject(gameModel.gameObject);
        }
        gameModel = (GameModel)objModel.GetComponent(typeof(GameModel));
        gameModel.init(this);
        if (hasThrowableWeapon() == true) {
            ActorWeaponThrown thrownWeapon = (ActorWeaponThrown)weaponThrowable;
            thrownWeapon.mountThrownWeapon(this);
        }

        GameObject portalObject = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(particleChangeChararacter);
        portalObject.transform.parent = myTransform;
        portalObject.transform.localPosition = Vector3.zero;
        portalObject.transform.localRotation = Quaternion.identity;
        ObjectPoolMgr.instance.returnObject(portalObject, 2f, 1f);
    }


    public void preloadOutfits() {
		int i = 0;
		int index = 0;
		CharacterInfo cinfo = null;
		// Pairs prefabModels 0, 1 and 2 with the Warrior, Archer and Wizard outfits in that order,
		// so the array needs at least three models in that order.
		for (i = 0; i < 3; i++) {
			if (i == 0) {
				index = GameVarMgr.getInt(GameConfig.VAR_OUTFIT_WARRIOR);
				cinfo = CharacterInfo.dictCharacterInfo["Warrior"];
			} else if (i == 1) {
				index = GameVarMgr.getInt(GameConfig.VAR_OUTFIT_ARCHER);
				cinfo = CharacterInfo.dictCharacterInfo["Archer"];
			} else if (i == 2) {
				index = GameVarMgr.getInt(GameConfig.VAR_OUTFIT_WIZARD);
				cinfo = CharacterInfo.dictCharacterInfo["Wizard"];
			}
			
			OutfitInfo info = (OutfitInfo)cinfo.listOutfits[index];
			GameObject objModel = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(prefabModels[i]);
			GameModel gm = (GameModel)objModel.GetComponent(typeof(GameModel));
			// Sets the saved outfit material on each pooled model before returning it, so a later
			// createModel gets a model already wearing that outfit.
			gm.getSkinnedMeshRenderer().material = Resources.Load("Outfits/" + info.materialName) as Material;
			
			ObjectPoolMgr.instance.returnObject(objModel);
		}
		
		Shader.WarmupAllShaders();
	}
	
////// NETOBJECT ////////////////////////////////////////////////////////
	
	public override string getNetId() {
		if (EtGameMgr.isMaster() == true) {
			return "PlayerServer";
		} else {
			return "PlayerClient";
		}
	}
	
////// MOVEMENT /////////////////////////////////////////////////////////
	
	public override void onUpdate() {
        // Cleared every tick and set again by OnControllerColliderHit while the player keeps
        // pushing against a body.
        isPushing = false;

        // While grabbing, the player may leave the depth plane; otherwise depth drift above 0.1 is
        // snapped back.
        if (moveStateBase != Actor.MoveState.GRAB) {
            if (Mathf.Abs(myTransform.position.z - GameActorPlayer.PLAYER_Z) > .1f) {
                myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, GameActorPlayer.PLAYER_Z);
                print("fixed player z");
			}
		}
	}
	
	public override void onFrame() {
		if (isDead() == true) {
			moveDir = Vector3.zero;
		} else if (moveStateBase != Actor.MoveState.GRAB) {
			updateVirtualStick();
		}
		
		// The net object receives this frame's horizontal input and vertical speed before movement
		// scales them.
		if (netObject != null) {
			netObject.moveX = moveDir.x;
			netObject.moveY = moveY;
		}
		
		if (moveStateBase != Actor.MoveState.GRAB) {
			doMovement();
		}
	}
	
	private void FixedUpdate() {
	}
	
	public override void onLanded(GameObject objLanded) {
		if (objLanded.layer == EtGameMgr.LAYER_ENEMY) {
		}
	}
	
	private void OnControllerColliderHit(ControllerColliderHit hit) {
		// Latches onto a moving platform only when touching it from above, and only if not already
		// on one; spinning platforms also parent the player so rotation carries over.
		if ((hit.gameObject.layer == EtGameMgr.LAYER_MOVING_PLATFORM) && ((controller.collisionFlags & CollisionFlags.Below) != 0)) {
            if (objPlatform == null) {	// only latch if not already on a platform!!
                objPlatform = hit.gameObject;
                Spinner spinner = objPlatform.GetComponent<Spinner>();
                if (spinner != null) {
                    isRotatingPlatform = true;
                    myTransform.parent = hit.gameObject.transform;
                } else {
                    isRotatingPlatform = false;
                }
                lastPlatformPos = objPlatform.transform.position;
            }
		}

		// can't push if we're on the ground!
		if (hit.gameObject.layer == EtGameMgr.LAYER_PUSHABLE) {
			// While carrying a throwable the player never pushes.
			if (hasThrowableWeapon() == true) {
				return;
			}
			
			Rigidbody body = hit.collider.attachedRigidbody;
			if ((body == null) || (body.isKinematic)) {
				return;
			}
			 
			// disallow push if we hit the ground
			if (hit.moveDirection.y < -.3f) {
				return;
			}

            isPushing = true;
			// The push pulls slightly downward so the body stays on the ground while it moves at
			// pushPower.
			Vector3 hitDirection = new Vector3(hit.moveDirection.x, -.3f, hit.moveDirection.z);
			body.velocity = (hitDirection) * pushPower;
		}
	}
	
	private void OnTriggerEnter(Collider other) {
	}
	
	public override void onAction(string sData1, string sData2, int nData, float fData) {
		if (isDead() == true) {
			return;
		}

		if (sData1 == "Attack") {
            if (timerAttack.isReady() == true) {	// can't attack while attacking!
				onAttack();
            }
		} else if (sData1 == "Jump") {
            // Jump rules, checked in order: break off a push; leave a climb, where gravity was
            // zeroed, by restoring the character's gravity; a double jump allows up to two jumps;
            // otherwise a jump is allowed within 0.2 seconds of last touching the ground if none
            // has been used yet, such as 0.15 s after walking off a ledge.
            if (isPushing == true) {    // are we pushing something?
                isPushing = false;
                moveStateBase = Actor.MoveState.WALK;
                startJump();
            } else if (gravity > -1f) {
				gravity = CharacterInfo.dictCharacterInfo[GameConfig.instance.character].gravity;
				startJump();
			} else if (canDoubleJump == true) {
				if (jumpCount < 2) {
					startJump();
				}
			} else if (Time.time - timeLastGrounded < 0.2f && jumpCount < 1) {
				startJump();
				timerMove.resetWithInterval(0.1f);
			}
		} else if (sData1 == "WeaponSelect") {
			print("action: weaponselect: " + sData2);
			setPlayerWeapon(sData2);
		} else if (sData1 == "CharacterSelect") {
			print("action: character select: " + sData2);
			setCharacter(sData2);
		} else if (sData1 == "Power") {
			camSideScroller.shakeCamera(.2f, 1);
			gameModel.queueAnimationSequenced(GameModel.ANIM_CAST1, 0.3f);
		}
	}

	public override void onAttack() {
		// A held throwable takes priority: it is thrown once, its timers are applied, and then it
		// is cleared so later attacks use the regular weapon.
		if (weaponThrowable != null) {
			if (isThrowableReady() == false) {
				return;
			}
			weaponThrowable.onAttack();
            timerAttack.resetWithInterval(weaponThrowable.attackInterval);
			timerMove.resetWithInterval(weaponThrowable.moveDelay);
			setWeaponThrowable(null);
		} else {
			if (currentWeapon == null) {
				print("no default weapon, can't attack");
				return;
			}

			timerAttack.resetWithInterval(currentWeapon.attackInterval);
			// Movement is frozen after an attack only on the ground, so attacking in the air does
			// not stop the player's drift.
			if (controller.isGrounded == true) {
				timerMove.resetWithInterval(currentWeapon.moveDelay);
			}
			currentWeapon.onAttack();
            processAttackSound();
        }
	}
    
    public override void onDeath() {
		// Restores the character's gravity in case the player died while climbing, where gravity
		// is zero.
		gravity = CharacterInfo.dictCharacterInfo[GameConfig.instance.character].gravity;
		canClimb = false;
		GoalTracker.instance.playerDeaths++;
        // A throwable still held at death is thrown away through onAttack.
        if (hasThrowableWeapon() == true) {
            onAttack();
        }

        gameModel.queueAnimation(GameModel.ANIM_DIE);

        processDeathSound();

        // deathEffects
        GameObject objDeathEffect = (GameObject)ObjectPoolMgr.instance.retrieveAutoObject(prefabDeathEffect);
		objDeathEffect.transform.position = myTransform.position;
		objDeathEffect.transform.parent = myTransform;
		ObjectPoolMgr.instance.returnObjectSaveParent(objDeathEffect, 3f);
		
		// respawn
		if (isSurvivalMode == true) {
			print("survivalMode, no auto processDeath");
		} else {
			runDeathSequence();
		}
	}
	
	public override void runDeathSequence() {
		StartCoroutine(processDeath());
	}	

	private IEnumerator processDeath() {
		SimpleGUI.instance.hideElementsWithTag(EtGameMgr.TAG_GUI_GAME);
		
		float timeLast = 0f;
		Shader originalShader = gameModel.getSkinnedMeshRenderer().material.shader;
		gameModel.getSkinnedMeshRenderer().material.shader = gameModel.getTransparentShader();
		
		// A current weapon is expected to have a renderer, which is faded together with the body;
		// with no weapon only the body fades.
		Renderer rendWeapon = currentWeapon != null ? currentWeapon.GetComponentInChildren<Renderer>() : null;
		Shader originalWeaponShader = rendWeapon != null ? rendWeapon.material.shader : null;
		Color originalWeaponColor = Color.white;
		if (rendWeapon != null && rendWeapon.material.HasProperty("_Color")) {
			originalWeaponColor = rendWeapon.material.color;
		}
		if (rendWeapon != null) rendWeapon.material.shader = gameModel.getTransparentShader();
		
		// Fades out over timeFade, which is 1 second by default: alpha 0.5 at half time, 0 at the
		// end.
		while (timeLast < timeFade) {
			timeLast += Time.deltaTime; 
			gameModel.getSkinnedMeshRenderer().material.color = new Color(1, 1, 1, 1f - (timeLast / timeFade));
			if (rendWeapon != null) rendWeapon.material.color = new Color(1, 1, 1, 1f - (timeLast / timeFade));
			yield return null;
		}
		
		yield return new WaitForSeconds(1);
		// The reset happens while the player is invisible, with pauses of 1 second before and 0.5
		// seconds after.
		GameMgr.instance.reset();
		yield return new WaitForSeconds(.5f);
		
		timeLast = 0f;
		while (timeLast < timeFade) {
			timeLast += Time.deltaTime; 
			gameModel.getSkinnedMeshRenderer().material.color = new Color(1, 1, 1, timeLast / timeFade);
			if (rendWeapon != null) rendWeapon.material.color = new Color(1, 1, 1, timeLast / timeFade);
			yield return null;
		}
		
		// The shaders and colors are restored after the fade-in, so the model looks normal again
		// after respawn.
		gameModel.getSkinnedMeshRenderer().material.shader = originalShader;				
		gameModel.getSkinnedMeshRenderer().material.color = gameModel.getOriginalColor();
		if (rendWeapon != null) {
			rendWeapon.material.shader = originalWeaponShader;
			rendWeapon.material.color = originalWeaponColor;
		}
    }
    
    protected void fixColor() {
		if (isDead() == false) {
			return;
		}
		
		// Acts only once 3 seconds have passed since the last hit, resetting the tint to white
		// while keeping the current alpha so a running fade is not disturbed.
		if (getTimeLastHit() < Time.time - 3f) {
			gameModel.getSkinnedMeshRenderer().material.color = new Color(1, 1, 1, gameModel.getSkinnedMeshRenderer().material.color.a);
		}
	}

    public override void onGameReset() {
        SimpleGUI.instance.showElementsWithTag(EtGameMgr.TAG_GUI_GAME);
        currentHealth = maxHealth;
        jumpCount = 0;
        GameVarMgr.setInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT, getPercent(currentHealth, maxHealth));
        updateFrame = true;
        gameModel.stopAnimation(GameModel.ANIM_DIE);
        // In survival mode the player stays where they are instead of moving to the respawn point.
        if (!isSurvivalMode) {
            myTransform.position = EtGameMgr.getInstance().respawnPos;
        }
    }
	
	
////// VIRTUAL STICK ////////////////////////////////////////////////////
	
	public void updateVirtualStick() {
		// Cleared first, so with no stick or a finished level the player stands still.
		moveDir = Vector3.zero;
		if (stick == null) {
			return;
		}
		
		if (GoalTracker.instance.isLevelComplete == true) {
			moveStateBase = Actor.MoveState.IDLE;
			return;
		}

        // A stick power below 0.1 counts as no input; when climbing is possible and gravity is
        // off, the player holds a climbing pose instead of idling.
        if (stick.power < .1f) {
            if (canClimb == true) {
                if (gravity > -1f) {
                    moveStateBase = Actor.MoveState.CLIMB_IDLE;
                } else {
                    moveStateBase = Actor.MoveState.IDLE;
                }
            } else {
                moveStateBase = Actor.MoveState.IDLE;
            }
            return;
        }
        
		// The stick direction is made camera-relative; the vertical part survives only while
		// climbing is possible and no throwable is held.
		moveDir = tCam.TransformDirection(stick.vDir.x, stick.vDir.y, 0);
		if ((canClimb == false) || (weaponThrowable != null)) {
			moveDir.y = 0;
		}
		// After dropping z the vector is normalized again, so speed does not depend on depth:
		// power 0.5 at speed 8 gives a length of 4.
		moveDir.Normalize();
		moveDir.z = 0;
		moveDir.Normalize();
		moveDir *= stick.power * speed;
		
		// Mostly horizontal input walks; mostly vertical input on a climbable spot turns off
		// gravity and climbs straight up or down at half speed.
		if (Mathf.Abs(moveDir.x) >= Mathf.Abs(moveDir.y)) {
			moveStateBase = Actor.MoveState.WALK;
		} else {
			if (moveDir.y != 0) {
				if (gravity != 0f) {
					gameModel.stopAnimation(GameModel.ANIM_FALL);
				}
				gravity = 0f;
				moveDir.x = 0;
				moveDir *= .5f;
				moveStateBase = Actor.MoveState.CLIMB;
			} else {
				moveStateBase = Actor.MoveState.IDLE;
			}
		}
	}
	
	public void setStick(VirtualStick stick) {
		this.stick = stick;
	}

    public void OnDrawGizmos() {
        Gizmos.color = Color.white;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
