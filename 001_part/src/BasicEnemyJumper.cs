/*
 * Drives a ground enemy that closes on its target in timed hops. onUpdate picks the nearest living
 * player and may start a charge. onFrame resets the NPC to idle, then attacks in range, charges,
 * or jumps toward the target, and doMovement applies the result last. On the ground between jumps
 * it stands still, so all its travel happens while airborne.
 */
using UnityEngine;

public class BasicEnemyJumper : BasicEnemy 
{
	protected float timeNextJump;
	protected float timeNextAttack;

	
	void Awake()
	{
		GameMgr.instance.registerGameBehaviour(this, 0.25f);
		this.updateFrame = true;

		// increase delay so they aren't in sync
		this.chargeDelay += Random.Range(0f, 3f);

		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_ENEMY, EtGameMgr.LAYER_ENEMY);
	}
	
	public override void onGameInit(InitLevel level)
	{
		if (level == InitLevel.ZERO)
		{
			this.initController();

			this.m_actorNpc = this.GetComponent<GameActorNpc>();

			// The first jump comes 1 to 2 seconds after init, and the attack time is set 1.5
			// seconds past it. For example, with init at 10 and a roll of 1.5, the jump is at 11.5
			// and the attack at 13.
			this.timeNextJump = Time.time + Random.Range(1f, 2f);
			this.timeNextAttack = this.timeNextJump + 1.5f;
			
			this.ignoreCollisionsWithPlayer();
		}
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
		if (!this.m_actorNpc.getCharacterController().isGrounded)
		{
			return false;
		}

		if (Time.time >= this.timeNextAttack)
		{
			return true;
		}

		return false;
	}
	
	public override void onUpdate()
	{
		// look for a target
		this.findTarget();
		
		// check for charge
		if (shouldCharge())
		{
			startCharge();
		}
	}
	
	public override void onFrame()
	{
		// set state
		this.m_actorNpc.moveDir = Vector3.zero;
		this.m_actorNpc.moveStateBase = Actor.MoveState.IDLE;
		
		// do actions
		if (this.targetActor != null)
		{
			this.m_actorNpc.faceActor(this.targetActor);

			/** attack */
			if (this.isCharging())
			{
				// are we in range?
				if (this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, this.m_actorNpc.getCurrentWeapon().getWeaponRange()))
				{
					this.m_actorNpc.onAttack();
				}
				else
				{
					// close the distance
					this.m_actorNpc.chargeTowardsPosition(this.targetActor.myTransform.position);
				}
			}
			else
			{
				// are we in range?
				if (this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, this.m_actorNpc.getCurrentWeapon().getWeaponRange()))
				{
					// move towards our target
					this.seekPos = this.targetActor.myTransform.position; 

					if (this.m_actorNpc.timerAttack.isReady())
					{
						this.m_actorNpc.onAttack();
					}
				}
				else
				{
					if (this.isTimeToJump())
					{
						// Reschedules the next hop 1 to 2 seconds out. A grounded jumper that is
						// out of range stays idle until this branch runs again.
						this.timeNextJump = Time.time + Random.Range(1f, 2f);
						this.timeNextAttack = Time.time + Random.Range(1f, 2f);

						this.m_actorNpc.startJump();

						// Aims 4 units beyond the target along the NPC's current facing, so the
						// landing point lies past the player. The airborne branch below then
						// steers toward this seekPos.
						this.seekPos = this.targetActor.myTransform.position + 4 * this.m_actorNpc.myTransform.forward;
					}
					else if (!this.m_actorNpc.getCharacterController().isGrounded)
					{
						// move towards player
						this.m_actorNpc.moveTowardsPosition(this.seekPos);
					}
				}
			}
		}
		
		// do the actual physics/motions
		this.m_actorNpc.doMovement();
	}
}
