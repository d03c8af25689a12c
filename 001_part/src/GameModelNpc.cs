/*
 * Sets up an NPC's animation. init binds the hit zones to the actor, registers clip groups with
 * their layers and wrap modes, and fades the model in. Each LateUpdate then picks one clip from
 * the actor's vertical motion and movement state. runAnim, readyAnim and hitAnimLayer are public,
 * so each NPC can change its run and idle clips and its hit layer.
 */
using UnityEngine;

public class GameModelNpc : GameModel 
{
	public string runAnim = ANIM_WALK;
	public string readyAnim = ANIM_READY;
	public int hitAnimLayer = 2;

	// Use this for initialization
	public override void init(GameActor actor)
	{
		base.init (actor);

		// This must come before doFadeIn starts below, because the fade restores this saved color
		// when it ends.
		saveOriginalColor ();
	
		this.actor = actor;
		
		// Attach script to body parts for hit detection
		HitZone[] hitZones = GetComponentsInChildren<HitZone> ();
		for (int j = 0; j < hitZones.Length; j++) {
			hitZones [j].setActor (actor);
		}

		// If the Animation component has no clip under runAnim's name, it falls back to "run".
		if (modelAnimation[runAnim] == null) {
			runAnim = "run";
		}

		// -------------------- Movement -------------------
		AnimGroup group = createAnimGroup (ANIM_GROUP_MOVEMENT);
		group.addAnim (modelAnimation, readyAnim);
		group.addAnim (modelAnimation, runAnim);
		group.addAnim (modelAnimation, ANIM_CHARGE);
		group.addAnim (modelAnimation, ANIM_JUMP);
		group.addAnim (modelAnimation, ANIM_FALL);
		group.addAnim (modelAnimation, ANIM_LAND);
		
		// Movement clips loop on layer 0. Jump then holds its last frame, and land plays once on
		// layer 2.
		configureAnimGroup(ANIM_GROUP_MOVEMENT, 0, WrapMode.Loop);
		configureAnim (ANIM_JUMP, 0, WrapMode.ClampForever);
		configureAnim (ANIM_LAND, 2, WrapMode.Once);

		// ------------------ Attack ----------------------
		group = createAnimGroup (ANIM_GROUP_ATTACK);
		group.addAnim (modelAnimation, ANIM_SWING);
		group.addAnim (modelAnimation, ANIM_BACKSWING);
		group.addAnim (modelAnimation, "attack1");
		group.addAnim (modelAnimation, "attack2");

		configureAnimGroup(ANIM_GROUP_ATTACK, 3, WrapMode.Once);

		group = createAnimGroup (ANIM_GROUP_ATTACK2);
		group.addAnim (modelAnimation, "attack1");
		group.addAnim (modelAnimation, "attack2");

		configureAnimGroup(ANIM_GROUP_ATTACK2, 3, WrapMode.Once);
		
		group = createAnimGroup (ANIM_GROUP_SPECIAL);
		group.addAnim (modelAnimation, "special");

		configureAnimGroup(ANIM_GROUP_SPECIAL, 3, WrapMode.Once);

		group = createAnimGroup (ANIM_GROUP_SPECIAL2);
		group.addAnim (modelAnimation, "special2");

		configureAnimGroup(ANIM_GROUP_SPECIAL2, 3, WrapMode.Once);

		// -------- Shoot -------
		AnimGroup shootGroup = createAnimGroup(ANIM_GROUP_SHOOT);
		shootGroup.addAnim(modelAnimation, ANIM_SWING);
		shootGroup.addAnim(modelAnimation, ANIM_THROW);
		configureAnimGroup(ANIM_GROUP_SHOOT, 3, WrapMode.Once);

		// -------- Hit -------
		AnimGroup hitGroup = createAnimGroup(ANIM_GROUP_HIT);
		hitGroup.addAnim(modelAnimation, ANIM_HIT);
		configureAnimGroup(ANIM_GROUP_HIT, hitAnimLayer, WrapMode.Once);

		// -------- Misc -------
		configureAnim (ANIM_KNOCKDOWN, 4, WrapMode.Once);
		configureAnim (ANIM_TAUNT, 1, WrapMode.Once);
		// Death uses layer 10, the highest here, and clamps so the model stays in its final pose.
		configureAnim (ANIM_DIE, 10, WrapMode.ClampForever);
		
		StartCoroutine(doFadeIn());
	}

	private void LateUpdate() {
		if (actor == null) {
			return;
		}
		// The first match wins: rising beats falling, which beats walk, charge and idle in that
		// order.
		if (actor.moveY > 0.1f) {
			queueAnimation(ANIM_JUMP);
		} else if (actor.moveY < -0.2f) {
			// Example: moveY is -0.25 but the actor was grounded 0.1 s ago, so nothing is queued
			// this frame. Brief drops do not start the fall clip.
			if (Time.time - actor.timeLastGrounded > 0.3f) {
				queueAnimation(ANIM_FALL, 0.5f);
			}
		} else if (actor.moveStateBase == Actor.MoveState.WALK) {
			queueAnimation(runAnim);
		} else if (actor.moveStateBase == Actor.MoveState.CHARGE) {
			queueAnimation(ANIM_CHARGE);
		} else {
			queueAnimation(readyAnim);
		}
	}
}
