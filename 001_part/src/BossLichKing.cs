/*
 * Drives a boss that waits facing the first player, can walk to a set point, and in the fight
 * attacks on a timer and teleports around a fixed arena center. onGameInit seeds the timers and
 * reads the center from a scene object, onUpdate searches for a target only during the fight, and
 * onFrame sends fight frames to doFight. doFight runs one of three timed actions per frame, in
 * priority order: attack, teleport, and the teleport warm-up, which runs before the jump.
 * doTeleport picks the new spot and restarts the teleport cycle.
 */
using System;
using UnityEngine;

public class BossLichKing : BasicEnemy
{
	public static int STATE_WAIT;

	public static int STATE_MOVE_TO_POSITION = 1;

	public static int STATE_FIGHT = 2;

	public string tauntAnim;

	public int state;

	public GameObject prefabTeleportEffect;

	protected float timeNextTeleport;

	protected float timeNextAttack;

	protected float timeNextTeleportAnim;

	protected Vector3 basePos;

	public BossLichKing()
	{
	}

	private void Awake()
	{
		if (this.tauntAnim == null)
		{
			this.tauntAnim = string.Empty;
		}
		GameMgr.instance.registerGameBehaviour(this, 0.25f);
		base.updateFrame = true;
		base.chargeDelay += UnityEngine.Random.Range(0f, 3f);
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_ENEMY, EtGameMgr.LAYER_ENEMY);
		this.state = 0;
	}

	public override void onFrame()
	{
		m_actorNpc.moveDir = Vector3.zero;
		m_actorNpc.moveStateBase = Actor.MoveState.IDLE;

		if (this.state == BossLichKing.STATE_WAIT)
		{
			// In the waiting state the boss turns toward the first entry of the player list, so
			// that list must hold at least one player.
			m_actorNpc.faceActor(EtGameMgr.getInstance().listAllPlayers[0]);
		}
		else if (this.state == BossLichKing.STATE_MOVE_TO_POSITION)
		{
			m_actorNpc.moveTowardsPosition(this.seekPos);
		}
		else if (this.state == BossLichKing.STATE_FIGHT && this.targetActor != null)
		{
			this.doFight();
		}
		m_actorNpc.doMovement();
	}

	public override void onGameInit(GameBehaviour.InitLevel level)
	{
		if (level != GameBehaviour.InitLevel.ZERO)
		{
			return;
		}
		this.initController();
		this.m_actorNpc = base.GetComponent<GameActorNpc>();
		this.timeNextAttack = Time.time + 1.5f;
		this.timeNextTeleport = Time.time + 7f;
		// Example: init at t=0 gives the first attack at 1.5, the warm-up at 6 and the first
		// teleport at 7.
		this.timeNextTeleportAnim = this.timeNextTeleport - 1f;
		this.ignoreCollisionsWithPlayer();
		// This needs a scene object named LichFightCenter; its position becomes the center that
		// doTeleport scatters around.
		this.basePos = GameObject.Find("LichFightCenter").transform.position;
	}

	protected bool isTimeToTeleport()
	{
		if (Time.time >= this.timeNextTeleport)
		{
			return true;
		}
		return false;
	}

	protected bool isTimeToAttack()
	{
		if (Time.time >= this.timeNextAttack)
		{
			return true;
		}
		return false;
	}

	protected bool isTimeForTeleportAnim()
	{
		if (Time.time >= this.timeNextTeleportAnim)
		{
			return true;
		}
		return false;
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Layer 0 is Unity's Default layer; only non-kinematic rigidbodies there are shoved.
		if (hit.gameObject.layer == 0)
		{
			Rigidbody attachedRigidbody = hit.collider.attachedRigidbody;
			if (attachedRigidbody == null || attachedRigidbody.isKinematic)
			{
				return;
			}
			// Example: moving along +x, moveDirection (1,0,0) gives a velocity of (10, 4, 3 to 8)
			// after the factor of 10.
			Vector3 vector3 = new Vector3(hit.moveDirection.x, 0.4f, hit.moveDirection.z + UnityEngine.Random.Range(0.3f, 0.8f));
			attachedRigidbody.velocity = vector3 * 10f;
		}
	}

	public override void onUpdate()
	{
		if (this.state != BossLichKing.STATE_FIGHT)
		{
			return;
		}
		this.findTarget();
	}

	protected void doFight()
	{
		// Vertical movement is zeroed on every fight frame, so the boss holds its height and gains
		// none from movement.
		m_actorNpc.moveY = 0f;
		m_actorNpc.faceActor(this.targetActor);
		this.seekPos = this.targetActor.myTransform.position;
		if (this.isTimeToAttack())
		{
			if (m_actorNpc.timerAttack.isReady())
			{
				m_actorNpc.faceActor(this.targetActor);
				this.seekPos = this.targetActor.myTransform.position;
				m_actorNpc.onAttack();
				this.timeNextAttack = Time.time + UnityEngine.Random.Range(1f, 2f);
			}
		}
		else if (this.isTimeToTeleport())
		{
			this.doTeleport();
			// This runs after doTeleport, so the effect appears at the arrival point.
			GameObject gameObject = ObjectPoolMgr.instance.retrieveAutoObject(this.prefabTeleportEffect);
			gameObject.transform.position = m_actorNpc.myTransform.position;
			ObjectPoolMgr.instance.returnObject(gameObject, 2f, 1f);
		}
		else if (this.isTimeForTeleportAnim())
		{
			m_actorNpc.getGameModel().queueAnimation("teleport");
			// Pushing the warm-up 9999 seconds away makes it fire once per cycle; doTeleport sets
			// it again.
			this.timeNextTeleportAnim = Time.time + 9999f;
			// This delays the attack by 1.5 seconds so the warm-up clip is not cut short.
			this.timeNextAttack += 1.5f;
			GameObject gameObject1 = ObjectPoolMgr.instance.retrieveAutoObject(this.prefabTeleportEffect);
			// Set before the move, so this effect marks the departure point.
			gameObject1.transform.position = m_actorNpc.myTransform.position;
			ObjectPoolMgr.instance.returnObject(gameObject1, 2f, 1f);
		}
	}

	protected void doTeleport()
	{
		// This write stays in basePos, so the center follows the target's x from teleport to
		// teleport while keeping its own y.
		this.basePos.x = this.targetActor.myTransform.position.x;
		Vector3 vector3 = this.basePos + 5f * UnityEngine.Random.insideUnitSphere;
		vector3.z = GameActorPlayer.PLAYER_Z;
		// Each loop steps x by +1 until the spot is 2 units from the target, then 3 units from the
		// boss. Example: target x=1, boss x=5, random x=2.3 gives 3.3 after the first loop and 8.3
		// after the second.
		while (Mathf.Abs(vector3.x - this.targetActor.myTransform.position.x) < 2f)
		{
			vector3.x = vector3.x + 1f;
		}
		while (Mathf.Abs(vector3.x - m_actorNpc.myTransform.position.x) < 3f)
		{
			vector3.x = vector3.x + 1f;
		}
		// y is clamped to the band from basePos.y to basePos.y+2, so the boss never lands below
		// the center height.
		if (vector3.y < this.basePos.y)
		{
			vector3.y = this.basePos.y;
		}
		else if (vector3.y > this.basePos.y + 2f)
		{
			vector3.y = this.basePos.y + 2f;
		}
		m_actorNpc.myTransform.position = vector3;
		// Each cycle lasts 4 to 6 seconds, and the warm-up starts 1.5 seconds before the next
		// teleport.
		this.timeNextTeleport = Time.time + UnityEngine.Random.Range(4f, 6f);
		this.timeNextTeleportAnim = this.timeNextTeleport - 1.5f;
	}
}
