/*
 * Drives a jumping boss that starts in STATE_FIGHT, so onUpdate calls findTarget from its first
 * update. onGameInit seeds the timers, and each frame onFrame takes the first action that applies
 * and then moves: charge or strike, timed attack, taunt, jump, jump wind-up, or steering while in
 * the air. Each jump sets the next jump 3 to 4 seconds later and the next attack 1 to 2 seconds
 * later, and each attack pushes its own timer 100 seconds out, so every jump allows at most one
 * attack.
 */
using System;
using UnityEngine;

public class BossRatman : BasicEnemy
{
	public static int STATE_WAIT;

	public static int STATE_MOVE_TO_POSITION = 1;

	public static int STATE_FIGHT = 2;

	public string tauntAnim;

	public float timeNextJump;

	public float timeNextAttack;

	public int state;

	protected float timeNextTaunt;

	public BossRatman()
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
		// Unlike its waiting start, this boss fights from Awake; findTarget still has to supply
		// targetActor before onFrame does anything.
		this.state = BossRatman.STATE_FIGHT;
	}

	public override void onFrame()
	{
		m_actorNpc.moveDir = Vector3.zero;
		m_actorNpc.moveStateBase = Actor.MoveState.IDLE;
		if (this.state == BossRatman.STATE_WAIT)
		{
		}
		else if (this.targetActor != null)
		{
			m_actorNpc.faceActor(this.targetActor);
			if (this.isCharging())
			{
				// While charging, the boss strikes as soon as the target is within weapon range,
				// and otherwise keeps charging at it.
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
					// The attack timer stays disarmed until the next jump resets it.
					this.timeNextAttack = Time.time + 100f;
				}
			}
			else if (this.isTimeToTaunt())
			{
				// A taunt happens only if tauntAnim is non-empty; clearing seekPos to the boss's
				// own spot cancels any steering that is left over.
				this.timeNextTaunt = Time.time + UnityEngine.Random.Range(6f, 7f);
				m_actorNpc.getGameModel().queueAnimation(GameModel.ANIM_TAUNT);
				this.seekPos = myTransform.position;
			}
			else if (this.isTimeToJump())
			{
				this.timeNextJump = Time.time + UnityEngine.Random.Range(3f, 4f);
				this.timeNextAttack = Time.time + UnityEngine.Random.Range(1f, 2f);
				m_actorNpc.startJump();
				// The landing point is 4 units past the target, because the boss faces it.
				this.seekPos = this.targetActor.myTransform.position + 4f * m_actorNpc.myTransform.forward;
			}
			else if (this.timeNextJump - Time.time <= 0.34f)
			{
				m_actorNpc.getGameModel().queueAnimation(GameModel.ANIM_JUMP);
			}
			else if (!m_actorNpc.getCharacterController().isGrounded)
			{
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
		// Example: init at t=0 gives a jump at 3, an attack at 4.5 and a taunt at 5.5.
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
		// A grounded check keeps the attack from firing in mid-air; it waits for the landing.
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
		if (this.state == BossRatman.STATE_WAIT)
		{
			return;
		}
		this.findTarget();
	}
}
