/*
 * Sets up the shared base for player actors: the depth plane that actors keep to, weapons swapped
 * in through the object pool, cutscene start and end animations, and combat sounds pulled from the
 * actor's sound pool. Subclasses provide the network id, the death sequence and input handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class GameActorPlayer : GameActor {
    /// <summary>
    /// Static depth shared by every actor; onUpdate in players and NPCs snaps stray positions back
    /// to it.
    /// </summary>
    public static float PLAYER_Z = 0f;

    public GameObject grabbedForceObject = null;
    public bool canDoubleJump = false;
    public GameObject prefabDeathEffect;
    protected float timeNextAttackSound = 0;
    protected bool isSurvivalMode = false;
	
	public void setSurvivalMode(bool b) {
		isSurvivalMode = b;
	}
	
	
////// EVENTS ///////////////////////////////////////////////////////////
	
	public override bool isPlayer() {
		return true;
	}
	
	public override int getWeaponEffectLayer() {
		// Player weapon effects target the enemy layer.
		return EtGameMgr.LAYER_ENEMY;
	}
		
	public virtual string getNetId() {
		return string.Empty;
	}
	
	
////// WEAPON ///////////////////////////////////////////////////////////
	
	public void setPlayerWeapon(string weaponName) {
		print("setWeapon: " + weaponName);
		// The old weapon goes back to the pool before the new one is loaded from the weapons
		// resource path and mounted in the right hand.
		if (currentWeapon != null) {
			ObjectPoolMgr.instance.returnObject(currentWeapon.gameObject);
			currentWeapon = null;
		}
		
		GameObject weapon = ObjectPoolMgr.instance.retrieveAutoObject(GameActor.RESOURCE_BASE_WEAPONS + weaponName);
		gameModel.mountItem(weapon.transform, GameModel.MOUNT_RIGHT_HAND);
		currentWeapon = (ActorWeapon)weapon.GetComponentInChildren<ActorWeapon>();
		configureWeapon();
	}		
	
	
////// CUTSCENE /////////////////////////////////////////////////////////

    public virtual void runDeathSequence() {
    }

	public void onCutSceneStart(int mode, float delay) {
		// Both coroutines run together: the fall pulls the player down while the start animation
		// waits for its delay.
		StartCoroutine(fallToGround());
		StartCoroutine(doStartCutSceneAnim(mode, delay));
	}
	
	public void onCutSceneEnd(int mode) {
		if (mode == TriggerCutScene.MODE_BACK) {
			// Blends the start animation's weight to zero over 0.3 seconds, releasing the pose
			// that doStartCutSceneAnim queued for the same mode.
			getGameModel().animation.Blend(GameModelPlayer.ANIM_START_BACK, 0, 0.3f);
		} else if (mode == TriggerCutScene.MODE_RIGHT) {
			getGameModel().animation.Blend(GameModelPlayer.ANIM_START_RIGHT, 0, 0.3f);
		}
	}
	
	protected IEnumerator fallToGround() {
		float t = 0f;
		Vector3 vGravity = new Vector3(0, -32f, 0);
		// Moves the controller down at 32 units per second for 3 seconds, enough to settle the
		// player on the ground before the cutscene plays.
		while (t < 3f) {
			t += Time.deltaTime;
			controller.Move(vGravity * Time.deltaTime);
			yield return null;
		}
	}
		
	protected IEnumerator doStartCutSceneAnim(int mode, float delay) {
		yield return new WaitForSeconds(delay);
		
		if (mode == TriggerCutScene.MODE_BACK) {
			getGameModel().queueAnimation(GameModelPlayer.ANIM_START_BACK, 0.3f);
		} else if (mode == TriggerCutScene.MODE_RIGHT) {
			getGameModel().queueAnimation(GameModelPlayer.ANIM_START_RIGHT, 0.3f);
		}
	}


////// SOUND MANAGER ////////////////////////////////////////////////////

	protected void processAttackSound() {
		// Throttles the attack voice: after one plays, the next can come no sooner than 20 to 30
		// seconds later.
		if (Time.time > this.timeNextAttackSound) {
			print("play attack sound from pool: " + combatSourcePoolId);
			audio.clip = SoundPoolMgr.instance.getSoundPoolCombatSource(combatSourcePoolId).getClip(SoundPoolCombatSource.EventId.ATTACK);
			audio.Play();
			timeNextAttackSound = Time.time + Random.Range(20f, 30f);
		}
	}
	
	protected void processDeathSound() {
		audio.clip = SoundPoolMgr.instance.getSoundPoolCombatSource(combatSourcePoolId).getClip(SoundPoolCombatSource.EventId.DIE);
		audio.Play();
	}
	
	protected void processPainSound() {
		audio.clip = SoundPoolMgr.instance.getSoundPoolCombatSource(combatSourcePoolId).getClip(SoundPoolCombatSource.EventId.PAIN);
		audio.Play();
	}
}
