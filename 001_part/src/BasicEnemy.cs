using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ground enemy that chases the nearest living player, may jump when its seek position is more than
/// one unit above it, and can charge when the player is out of weapon range.
/// </summary>
public class BasicEnemy : ActorController 
{
	public bool throwObjects = false;

	public bool useCharge = false;

	public GameActor targetActor;

	public GameActorNpc m_actorNpc;

	protected float timeChargeStart = 0;
	protected float timeChargeEnd = 0;
	protected float chargeDuration = 1.5f;
	protected float chargeDelay = 7;
	
	void Awake()
	{
		GameMgr.instance.registerGameBehaviour(this, 0.25f);
		this.updateFrame = true;

		// increase delay so they aren't in sync
		this.chargeDelay += Random.Range(0f, 3f);

		// This is global for the layer pair, so no enemy collides with any other enemy, not only
		// this one.
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_ENEMY, EtGameMgr.LAYER_ENEMY);
	}

	public GameActorNpc getNpc()
	{
		return this.m_actorNpc;
	}
	
	public override void onGameInit(InitLevel level)
	{
		if (level == InitLevel.ZERO)
		{
			this.initController();

			this.m_actorNpc = this.GetComponent<GameActorNpc>();
		}
	}

	/**
	 * This method invokes the doIgnoreCollide method in 1 second. 
	*/
	public void ignoreCollisionsWithPlayer()
	{
		// doIgnoreCollide is looked up by name, so renaming it silently stops this from working.
		this.Invoke("doIgnoreCollide", 1);
	}

	protected void doIgnoreCollide()
	{
		// get all the players and make sure the enemy doesn't collliide with them
        List<GameActorPlayer> players = (List<GameActorPlayer>)EtGameMgr.getInstance().listAllPlayers;
        foreach (GameActorPlayer player in players)
        {
            Physics.IgnoreCollision(player.collider, this.collider, true);
        }
	}

	protected bool isCharging()
	{
		if (!useCharge)
		{
			return false;
		}

		// Charging lasts chargeDuration seconds from startCharge; a start at t=10 charges until
		// t=11.5.
		if (Time.time < this.timeChargeEnd)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	protected bool shouldCharge()
	{
		if (!useCharge)
		{
			return false;
		}
		
		// time to charge?
		if ((Time.time - this.timeChargeStart) < chargeDelay)
		{
			return false;
		}

		if (this.targetActor == null)
		{
			return false;
		}

		// only charge if we have a weapon and it's out of range
		if (this.m_actorNpc.getCurrentWeapon() != null)
		{			
			// Charging is only for closing distance; a target already in weapon range never
			// triggers it.
			if (this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, this.m_actorNpc.getCurrentWeapon().getWeaponRange()))
			{
				return false;
			}
		}
		else
		{
			print("actorNpc: " + this.gameObject.name + "  does not have weapon");
		}

		return true;
	}

	protected void startCharge()
	{
		// add random time to delay so they're not in sync
		this.chargeDelay += Random.Range(0f, 2f);
		this.timeChargeStart = Time.time;
		this.timeChargeEnd = this.timeChargeStart + this.chargeDuration;
	}

	public void stopCharge()
	{
		// Setting the end just in the past makes isCharging return false at once.
		this.timeChargeEnd = Time.time - 0.1f;
	}

	public override void onUpdate()
	{
		// look for a target
		this.findTarget();

		// do jump
		float diff = this.seekPos.y - this.m_actorNpc.myTransform.position.y;
		if (diff > 1)
		{
			// Random.Range on ints excludes the upper bound, so this is 2 of 0..9, a 20% chance
			// per update while grounded.
			if (this.m_actorNpc.getCharacterController().isGrounded && Random.Range(0, 10) < 2)
			{
				// start a jump
				this.m_actorNpc.startJump();
			}
		}

		// check for charge
		if (shouldCharge())
		{
			startCharge();
		}
	}

	/// <summary>
	/// Movement state is reset every frame before an action is chosen, and doMovement runs even
	/// with no target.
	/// </summary>
	public override void onFrame()
	{
		// set state
		this.m_actorNpc.moveDir = Vector3.zero;
		this.m_actorNpc.moveStateBase = Actor.MoveState.IDLE;

		// do actions
		if (this.targetActor != null)
		{
			this.m_actorNpc.faceActor(this.targetActor);

			// move towards our target
			this.seekPos = this.targetActor.myTransform.position; 


			/** attack */
			if (this.isCharging())
			{
				// are we in range?
				if (this.m_actorNpc.getCurrentWeapon() != null && this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, this.m_actorNpc.getCurrentWeapon().getWeaponRange()))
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
				if (this.m_actorNpc.getCurrentWeapon() != null && this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, this.m_actorNpc.getCurrentWeapon().weaponRange))
				{
					if (this.m_actorNpc.timerAttack.isReady())
					{
						this.m_actorNpc.onAttack();
					}
				}
				else
				{
					// stay put if we are already at our position
					if (this.m_actorNpc.isAtPositionIgnoreY(this.seekPos))
					{
					}
					else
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


	/**
	 * This method will find a target player if the method verifyTarget 
	 * returns false.
	 */
	protected void findTarget()
	{
		// first verify our current target
		if (!this.verifyTarget())
		{
			// clear target
			this.clearTarget();

			// find new target
			this.targetActor = this.findTargetPlayer();

			// clear
			if (this.targetActor == null)
			{
				// With no living player, seeking its own position keeps the enemy in place.
				this.seekPos = this.myTransform.position;
				return;
			}
			
			// set new target
			this.seekPos = this.targetActor.myTransform.position; 
		}
	}

	/**
	 * This method will find the closest living player to the ActorController and 
	 * return the GameActorPlayer.
	 */
	protected GameActorPlayer findTargetPlayer()
	{
		// Players 99999 or more units away are never picked.
		float minDir = 99999;
		GameActorPlayer playerSelected = null;

        List<GameActorPlayer> players = EtGameMgr.getInstance().listAllPlayers;
        foreach (GameActorPlayer player in players)
		{
			if (player.isDead())
			{
				continue;
			}
			
			// do distance
			float dist = Vector3.Distance(this.myTransform.position, player.myTransform.position);
			
			// Strict comparison keeps the earlier player in list order on a tie.
			if (dist < minDir)
			{
				playerSelected = player;
				minDir = dist;
			}
		}

		// return actor
		if (playerSelected == null)
		{
			return null;
		}
		else
		{
			return playerSelected;
		}
	}

	/**
	 * Sets the current target to null, no longer targeting anything.
	 */
	public void clearTarget()
	{
		this.targetActor = null;
	}

	/**
	 * This method will verify that the target is not null, has a game object attached
	 * and is not dead. 
	 */
	protected bool verifyTarget()
	{
		if (this.targetActor == null)
		{
			return false;
		}

		// Unity's overloaded equality treats a destroyed object as null, which this check relies
		// on.
		if (this.targetActor.gameObject == null)
		{
			return false;
		}
		
		if (this.targetActor.isDead())
		{
			return false;
		}

		return true;
	}
}
