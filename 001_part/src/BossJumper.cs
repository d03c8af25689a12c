/*
 * Drives a boss that, once out of its waiting state, keeps jumping past its target, lands, attacks
 * once and sometimes taunts. onGameInit fetches the actor and seeds the timers, onUpdate looks for
 * a target, and onFrame takes one action per frame from an ordered chain of checks and then calls
 * doMovement. The timers are chained: each jump schedules the next jump 3 to 4 seconds later and
 * the next attack 1 to 2 seconds later, and each attack pushes its own timer 100 seconds away, so
 * only the next jump re-arms it.
 */
using System;
using UnityEngine;

public class BossJumper : BasicEnemy
{
	public static int STATE_WAIT;

	public static int STATE_MOVE_TO_POSITION = 1;

	public static int STATE_FIGHT = 2;

	public string tauntAnim;

	public float timeNextJump;

	public float timeNextAttack;

	public int state;

	protected float timeNextTaunt;

	public BossJumper()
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
		// This is a global physics setting: every pair of bodies on the enemy layer stops
		// colliding, not only this boss.
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_ENEMY, EtGameMgr.LAYER_ENEMY);
		this.state = BossJumper.STATE_WAIT;
	}

	public override void onFrame()
	{
		m_actorNpc.moveDir = Vector3.zero;
		m_actorNpc.moveStateBase = Actor.MoveState.IDLE;

		// While waiting, the boss only runs doMovement with a zero direction, and onUpdate skips
		// findTarget, so it stays idle until state holds another value.
		if (this.state == BossJumper.STATE_WAIT)
		{
		}
		else if (this.targetActor != null)
		{
			m_actorNpc.faceActor(this.targetActor);

			// The checks are ordered, so at most one branch runs per frame; a charge in progress
			// beats all timed actions.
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
			else if (this.isTimeToAttack())
			{
				if (m_actorNpc.timerAttack.isReady())
				{
					m_actorNpc.faceActor(this.targetActor);
					this.seekPos = this.targetActor.myTransform.position;
					m_actorNpc.onAttack();
					// 100 seconds is far past the 3 to 4 second jump cycle, so the next jump's
					// reset is what allows the next attack.
					this.timeNextAttack = Time.time + 100f;
				}
			}
			else if (this.isTimeToTaunt())
			{
				this.timeNextTaunt = Time.time + UnityEngine.Random.Range(6f, 7f);
				// tauntAnim only gates this branch; the clip that gets queued is always
				// GameModel.ANIM_TAUNT.
				m_actorNpc.getGameModel().queueAnimation(GameModel.ANIM_TAUNT);
				this.seekPos = myTransform.position;
			}
			else if (this.isTimeToJump())
			{
				this.timeNextJump = Time.time + UnityEngine.Random.Range(3f, 4f);
				this.timeNextAttack = Time.time + UnityEngine.Random.Range(1f, 2f);
				m_actorNpc.startJump();
				// The boss faces the target, so adding 4 units along its forward puts the landing
				// point past the target.
				this.seekPos = this.targetActor.myTransform.position + 4f * m_actorNpc.myTransform.forward;
			}
			else if (this.timeNextJump - Time.time <= 0.34f)
			{
				m_actorNpc.getGameModel().queueAnimation(GameModel.ANIM_JUMP);
			}
			else if (!m_actorNpc.getCharacterController().isGrounded)
			{
				// Steering toward seekPos happens only in the air, so the boss stays put between
				// landing and the next jump.
				m_actorNpc.moveTowardsPosition(this.seekPos);
			}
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
		// Example: init at t=10 gives the first jump at 13, the first attack at 14.5 and the first
		// taunt at 15.5.
		this.timeNextJump = Time.time + 3f;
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
		// Attacks wait for landing, so an attack that comes due mid-jump fires on touchdown.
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

	public override void onUpdate()
	{
		if (this.state == BossJumper.STATE_WAIT)
		{
			return;
		}
		this.findTarget();
	}
}
