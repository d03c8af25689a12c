/*
 * Drives a boss that waits facing the first player, can walk to a set point, and in the fight
 * closes in and attacks on a timer. onUpdate runs only during the fight: it finds a target and
 * starts a charge whenever shouldCharge agrees. onFrame sends fight frames to doFight, which
 * chooses in order: finish or continue a charge, walk toward the target until it is well inside
 * weapon reach, then strike when the grounded attack timer and the actor's attack timer both
 * allow. Objects that the boss's controller bumps get thrown.
 */
using System;
using UnityEngine;

public class BossRockGolem : BasicEnemy
{
	public static int STATE_WAIT;

	public static int STATE_MOVE_TO_POSITION = 1;

	public static int STATE_FIGHT = 2;

	public string tauntAnim;

	public int state;

	protected float timeNextJump;

	protected float timeNextAttack;

	protected float timeNextTaunt;

	public BossRockGolem()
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

		if (this.state == BossRockGolem.STATE_WAIT)
		{
			// In the waiting state the boss faces the first player in the list, so the list must
			// be non-empty.
			m_actorNpc.faceActor(EtGameMgr.getInstance().listAllPlayers[0]);
		}
		else if (this.state == BossRockGolem.STATE_MOVE_TO_POSITION)
		{
			m_actorNpc.moveTowardsPosition(this.seekPos);
		}
		else if (this.state == BossRockGolem.STATE_FIGHT && this.targetActor != null)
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
		this.timeNextJump = Time.time + 3f;
		// Example: init at t=0 gives the first attack at 4.5 seconds, because it is chained off
		// the jump time.
		this.timeNextAttack = this.timeNextJump + 1.5f;
		this.timeNextTaunt = this.timeNextAttack + 1f;
		this.ignoreCollisionsWithPlayer();
	}

	protected bool isTimeToJump()
	{
		if (Time.time >= this.timeNextJump)
		{
			return true;
		}
		return false;
	}

	protected bool isTimeToAttack()
	{
		if (!m_actorNpc.getCharacterController().isGrounded)
		{
			return false;
		}
		if (Time.time >= this.timeNextAttack)
		{
			return true;
		}
		return false;
	}

	protected bool isTimeToTaunt()
	{
		if (this.tauntAnim == string.Empty)
		{
			return false;
		}
		if (Time.time >= this.timeNextTaunt)
		{
			return true;
		}
		return false;
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Only non-kinematic rigidbodies on the Default layer are thrown, at ten times the push
		// direction with a fixed lift of 0.4 and a random extra 0.3 to 0.8 on z.
		if (hit.gameObject.layer == 0)
		{
			Rigidbody attachedRigidbody = hit.collider.attachedRigidbody;
			if (attachedRigidbody == null || attachedRigidbody.isKinematic)
			{
				return;
			}
			Vector3 vector3 = new Vector3(hit.moveDirection.x, 0.4f, hit.moveDirection.z + UnityEngine.Random.Range(0.3f, 0.8f));
			attachedRigidbody.velocity = vector3 * 10f;
		}
	}

	public override void onUpdate()
	{
		if (this.state != BossRockGolem.STATE_FIGHT)
		{
			return;
		}
		this.findTarget();
		// A charge can start only from onUpdate and only during the fight; doFight then handles it
		// through isCharging.
		if (this.shouldCharge())
		{
			this.startCharge();
		}
	}

	protected void doFight()
	{
		m_actorNpc.faceActor(this.targetActor);
		this.seekPos = this.targetActor.myTransform.position;
		if (this.isCharging())
		{
			if (m_actorNpc.isInRangePosition(targetActor.myTransform.position, m_actorNpc.getCurrentWeapon().getWeaponRange()))
			{
				m_actorNpc.onAttack();
			}
			else
			{
				m_actorNpc.chargeTowardsPosition(this.targetActor.myTransform.position);
			}
		}
		else if (!m_actorNpc.isInRangePosition(targetActor.myTransform.position, m_actorNpc.getCurrentWeapon().getWeaponRange() - 1f))
		{
			m_actorNpc.moveTowardsPosition(this.seekPos);
		}
		else if (this.isTimeToAttack())
		{
			// The attack timer only matters once the boss is close; while it walks in, a due
			// attack just waits.
			if (m_actorNpc.timerAttack.isReady())
			{
				m_actorNpc.faceActor(this.targetActor);
				this.seekPos = this.targetActor.myTransform.position;
				m_actorNpc.onAttack();
				// The gap between attacks is random, between 1.5 and 3 seconds.
				this.timeNextAttack = Time.time + UnityEngine.Random.Range(1.5f, 3f);
			}
		}
	}
}
