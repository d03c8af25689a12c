/*
 * Drives a boss that never walks: its onFrame never calls doMovement. During the fight, each
 * attack snaps it sideways to the target's x plus a fixed offset and then strikes. onUpdate finds
 * a target only during the fight, and onGameInit seeds the attack timer; the taunt timer it also
 * sets is not read by any shown branch.
 */
using System;
using UnityEngine;

public class BossSeaSerpent : BasicEnemy
{
	public static int STATE_WAIT;

	public static int STATE_MOVE_TO_POSITION = 1;

	public static int STATE_FIGHT = 2;

	public string tauntAnim;

	public int state;

	public float xOffsetAttack;

	protected float timeNextAttack;

	protected float timeNextTaunt;

	public BossSeaSerpent()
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
		// Waiting frames return at once; STATE_MOVE_TO_POSITION has no branch here, so in that
		// state the boss stays still.
		if (this.state == BossSeaSerpent.STATE_WAIT)
		{
			return;
		}
		else if (this.state == BossSeaSerpent.STATE_FIGHT && this.targetActor != null)
		{
			this.doFight();
		}
	}

	public override void onGameInit(GameBehaviour.InitLevel level)
	{
		if (level != GameBehaviour.InitLevel.ZERO)
		{
			return;
		}
		this.initController();
		// The actor comes from the same GameObject, so moving its transform moves this boss.
		this.m_actorNpc = base.gameObject.GetComponent<GameActorNpc>();
		this.timeNextAttack = Time.time + 1.5f;
		this.timeNextTaunt = this.timeNextAttack + 1f;
		this.ignoreCollisionsWithPlayer();
		// This logs the object name once, when the boss initializes.
		print("initialized sea serpent: " + base.gameObject.name);
	}

	protected bool isTimeToAttack()
	{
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
		if (this.state != BossSeaSerpent.STATE_FIGHT)
		{
			return;
		}
		this.findTarget();
	}

	protected void doFight()
	{
		if (this.isTimeToAttack())
		{
			if (m_actorNpc.timerAttack.isReady())
			{
				// Only x changes; y and z stay where the boss is. Example: target at x=10 with
				// xOffsetAttack -4 puts the boss at x=6.
				Vector3 vector3 = this.myTransform.position;
				vector3.x = this.targetActor.myTransform.position.x + this.xOffsetAttack;
				m_actorNpc.myTransform.position = vector3;
				m_actorNpc.onAttack();
				// The next strike comes 3.5 to 5 seconds later and needs the actor's attack timer
				// as well.
				this.timeNextAttack = Time.time + UnityEngine.Random.Range(3.5f, 5f);
			}
		}
	}
}
