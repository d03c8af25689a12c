/*
 * Controls a jumping enemy whose grounded behaviour follows a priority chain each frame: a charge
 * wins, then a timed attack, then an optional taunt, then a timed jump. While airborne it steers
 * toward seekPos. Timers are chained from init (jump at +3 s, attack at +4.5 s, taunt at +5.5 s),
 * and each action pushes its own timer forward, so the spider cycles through jump, land and
 * attack.
 */
using UnityEngine;

public class BasicSpider : BasicEnemy 
{	
	public string tauntAnim;

	protected float timeNextTaunt;
 
	public float timeNextJump;
	public float timeNextAttack;

	public BasicSpider()
	{
	}

	void Awake()
	{
		// Turns a null tauntAnim into an empty string, so isTimeToTaunt treats both cases as
		// taunting disabled.
		if (this.tauntAnim == null)
		{
			this.tauntAnim = string.Empty;
		}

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

			this.timeNextJump = Time.time + 3;
			this.timeNextAttack = this.timeNextJump + 1.5f;
			this.timeNextTaunt	= this.timeNextAttack + 1;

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
			// look at our target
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
				// isTimeToAttack also requires the character controller to be grounded, so an
				// attack scheduled mid-jump waits for landing.
				if (this.isTimeToAttack())
				{
					if (this.m_actorNpc.timerAttack.isReady())
					{
						// look at our target
						this.m_actorNpc.faceActor(this.targetActor);

						// move towards our target
						this.seekPos = this.targetActor.myTransform.position; 

						this.m_actorNpc.onAttack();

						// Parks the attack timer 100 seconds out. Only the next jump, which resets
						// it to 1 to 2 seconds, re-arms the attack.
						this.timeNextAttack = Time.time + 100;
					}
				}
				else if (this.isTimeToTaunt())
				{
					this.timeNextTaunt = Time.time + Random.Range(6f, 7f);
					// Plays the shared GameModel.ANIM_TAUNT. tauntAnim only decides whether
					// taunting is enabled.
					this.m_actorNpc.getGameModel().queueAnimation(GameModel.ANIM_TAUNT);

					// make sure we stay still
					this.seekPos = this.myTransform.position;
				}
				else if (this.isTimeToJump())
				{
					UnityEngine.MonoBehaviour.print("time to jump");
					// For example, a jump at Time.time 20 schedules the next jump for 23 to 24 and
					// the attack for 21 to 22, so the attack falls between hops once the spider
					// has landed.
					this.timeNextJump = Time.time + Random.Range(3f, 4f);
					this.timeNextAttack = Time.time + Random.Range(1f, 2f);

					this.m_actorNpc.startJump();
					
					this.seekPos = this.targetActor.myTransform.position + 4 * this.m_actorNpc.myTransform.forward;
				}
				else if (!this.m_actorNpc.getCharacterController().isGrounded)
				{
					// move towards player
					this.m_actorNpc.moveTowardsPosition(this.seekPos);
				}
			}
		}

		// do the actual physics/motions
		this.m_actorNpc.doMovement();
	}

}
