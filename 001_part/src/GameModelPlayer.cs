/*
 * Sets up the player's animation and chooses a clip every LateUpdate. init registers the movement,
 * attack, throw-knife, light, shoot and hit groups with their layers and wrap modes. It also sets
 * up single clips such as flip, pickup, cast and the two start poses. LateUpdate then reads the
 * actor's pushing, climbing, carried weapon, vertical motion, jump count and movement state, and
 * queues one clip. Unlike the NPC model, it binds no hit zones and starts no fade-in.
 */
using UnityEngine;

public class GameModelPlayer : GameModel 
{
	public static string ANIM_START_BACK = "startback";
	public static string ANIM_START_RIGHT = "startright";
	
	// Use this for initialization
	public override void init(GameActor actor)
	{
		base.init (actor);

		this.actor = actor;

		saveOriginalColor ();

		// -------------------- Movement -------------------
		AnimGroup group = createAnimGroup (ANIM_GROUP_MOVEMENT);
		group.addAnim (modelAnimation, ANIM_READY);
		group.addAnim (modelAnimation, ANIM_WALK);
		group.addAnim (modelAnimation, ANIM_IDLE_HOLD);
        group.addAnim (modelAnimation, ANIM_RUN_HOLD);
		group.addAnim (modelAnimation, ANIM_STRAFE_LEFT);
		group.addAnim (modelAnimation, ANIM_STRAFE_RIGHT);
		group.addAnim (modelAnimation, ANIM_JUMP);
		group.addAnim (modelAnimation, ANIM_FALL);
		group.addAnim (modelAnimation, ANIM_LAND);
		group.addAnim (modelAnimation, ANIM_CLIMB);
		group.addAnim (modelAnimation, ANIM_CLIMB_IDLE);
		group.addAnim (modelAnimation, ANIM_HANG);
		group.addAnim (modelAnimation, ANIM_PUSH);
		
		configureAnimGroup(ANIM_GROUP_MOVEMENT, 0, WrapMode.Loop);
		// Jump, fall, flip and pickup sit on layer 1 above the looping layer-0 movement, land sits
		// on 2, and throw sits on 3 with the attack groups.
		configureAnim (ANIM_JUMP, 1, WrapMode.Once);
		configureAnim (ANIM_FALL, 1, WrapMode.Loop);
		configureAnim (ANIM_FLIP, 1, WrapMode.Once);
		configureAnim (ANIM_LAND, 2, WrapMode.Once);
		configureAnim (ANIM_PICKUP, 1, WrapMode.Once);
		configureAnim (ANIM_THROW, 3, WrapMode.Once);		

		// ------------------ Attack ----------------------
		group = createAnimGroup (ANIM_GROUP_ATTACK);
		group.addAnim (modelAnimation, "swing");
		group.addAnim (modelAnimation, "backswing");
		group.addAnim (modelAnimation, "swingdown");
		// Each attack-style group gets configAnimChain. The light group uses 2.0 where the others
		// use 1.0.
		group.configAnimChain(1.0f);

		configureAnimGroup(ANIM_GROUP_ATTACK, 3, WrapMode.Once);

		group = createAnimGroup (ANIM_GROUP_ATTACK2);
		group.addAnim (modelAnimation, "sword1");
		group.addAnim (modelAnimation, "sword2");
		group.addAnim (modelAnimation, "sword3");
		group.configAnimChain(1.0f);

		configureAnimGroup(ANIM_GROUP_ATTACK2, 3, WrapMode.Once);
		
		group = createAnimGroup (ANIM_GROUP_THROW_KNIFE);
		group.addAnim (modelAnimation, "throwKnife");
		group.configAnimChain(1.0f);

		configureAnimGroup(ANIM_GROUP_THROW_KNIFE, 3, WrapMode.Once);
		
		group = createAnimGroup (ANIM_GROUP_LIGHT);
		group.addAnim (modelAnimation, ANIM_LIGHT1);
		group.addAnim (modelAnimation, ANIM_LIGHT2);
		group.configAnimChain(2.0f);

		configureAnimGroup(ANIM_GROUP_LIGHT, 3, WrapMode.Once);

		// -------- Shoot -------

		AnimGroup shootGroup = createAnimGroup(ANIM_GROUP_SHOOT);
		shootGroup.addAnim(modelAnimation, ANIM_SHOOT_BOW);
		shootGroup.addAnim(modelAnimation, ANIM_SHOOT);
		// The bow clip plays at twice its authored speed.
		setAnimSpeed(ANIM_SHOOT_BOW, 2.0f);
		configureAnimGroup(ANIM_GROUP_SHOOT, 3, WrapMode.Once);

		configureAnim (ANIM_CAST1, 2, WrapMode.Once);

		// -------- Hit -------
		
		AnimGroup hitGroup = createAnimGroup(ANIM_GROUP_HIT);
		hitGroup.addAnim(modelAnimation, ANIM_HIT);
		configureAnimGroup(ANIM_GROUP_HIT, 2, WrapMode.Once);

		// -------- Misc -------
		
		configureAnim (ANIM_KNOCKDOWN, 4, WrapMode.Once);
		// Death on layer 10 holds its last frame.
		configureAnim (ANIM_DIE, 10, WrapMode.ClampForever);

		configureAnim (ANIM_START_BACK, 4, WrapMode.Loop);
		configureAnim (ANIM_START_RIGHT, 4, WrapMode.Loop);
	}

	private void LateUpdate() {
		if (actor == null) {
			return;
		}
		
		// The order sets the priority: pushing, climbing, climb idle, carrying a throwable,
		// rising, falling, walking, strafing and finally ready. A player holding a throwable shows
		// the hold clips even while airborne.
		if (actor.isPushing) {
			queueAnimation(ANIM_PUSH);
		} else if (actor.moveStateBase == Actor.MoveState.CLIMB) {
			queueAnimation(ANIM_CLIMB);
		} else if (actor.moveStateBase == Actor.MoveState.CLIMB_IDLE) {
			queueAnimation(ANIM_CLIMB_IDLE);
		} else if (actor.hasThrowableWeapon()) {
			if (actor.moveStateBase == Actor.MoveState.WALK) {
				queueAnimation(ANIM_RUN_HOLD);
			} else {
				queueAnimation(ANIM_IDLE_HOLD);
			}
		} else if (actor.moveY > 0.1f) {
			// Example: moveY 0.15 with jumpCount 2 queues the flip. With any other count, the
			// plain jump clip is queued.
			if (actor.jumpCount == 2) {
				queueAnimation(ANIM_FLIP);
			} else {
				queueAnimation(ANIM_JUMP);
			}
		} else if (actor.moveY < -0.2f) {
			if (Time.time - actor.timeLastGrounded > 0.3f) {
				// The fall clip is queued only after 0.3 s off the ground, so moveY below -0.2
				// just after leaving the ground queues nothing.
				queueAnimation(ANIM_FALL, 0.3f);
			}
		} else if (actor.moveStateBase == Actor.MoveState.WALK) {
			queueAnimation(ANIM_WALK);
		} else if (actor.moveStateBase == Actor.MoveState.STRAFE_LEFT) {
			queueAnimation(ANIM_STRAFE_LEFT);
		} else if (actor.moveStateBase == Actor.MoveState.STRAFE_RIGHT) {
			queueAnimation(ANIM_STRAFE_RIGHT);
		} else {
			queueAnimation(ANIM_READY);
		}
	}
}
