using UnityEngine;

/// <summary>
/// Rises to diveHeight above the target, then dives through it and past it by divePrepareDistance,
/// then repeats.
/// </summary>
public class BasicEnemyFlyer : BasicEnemy 
{
	public float diveHeight = 3;
	public float divePrepareDistance = 5;

	protected float timeNextPrepareDive;
	protected float timeNextDive;
	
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

			this.timeNextPrepareDive = Time.time;
			// Preparing is due at once; the first dive follows 2 to 3 seconds later.
			this.timeNextDive		 = Time.time + Random.Range(2f, 3f);
		}
		else if (level == InitLevel.THREE)
		{
			this.ignoreCollisionsWithPlayer();
		}
	}

	protected bool isTimeToPrepareDive()
	{
		if (Time.time >= this.timeNextPrepareDive)
		{
			return true;
		}

		return false;
	}

	protected bool isTimeToDive()
	{
		if (Time.time >= this.timeNextDive)
		{
			return true;
		}

		return false;
	}
	
	public override void onUpdate()
	{
		// look for a target
		this.findTarget();

		if (this.targetActor != null)
		{
			// if we are time to dive we will go after some starting seek pos
			// then eventually go straight for the player
			if (this.isTimeToDive())
			{
				// Pushes the dive far off so it fires once; the prepare branch sets the next one.
				this.timeNextDive = Time.time + 1000;

				Vector3 targetPos = this.targetActor.myTransform.position + Vector3.up;
				Vector3 diveDir = targetPos - this.myTransform.position;
				float dist = Vector3.Distance(targetPos, this.myTransform.position);
				// Aims one unit above the target; 6 units away with divePrepareDistance 5 gives a
				// point 11 units along that line, 5 past the player.
				this.seekPos = this.myTransform.position + diveDir.normalized * (dist + this.divePrepareDistance);
			}
			// time to prepare the dive we will go to the Y of the player
			else if (this.isTimeToPrepareDive())
			{				
				// time to dive again
				this.timeNextDive = Time.time + Random.Range(3f, 5f);

				// prepare for next dive, but delay it
				this.timeNextPrepareDive = this.timeNextDive + 3;

				// get ready for dive by moving above player
				Vector3 nextPos = this.myTransform.position;
				// Only the height changes; the flyer keeps its current horizontal position.
				nextPos.y = this.targetActor.myTransform.position.y + this.diveHeight;
				this.seekPos = nextPos; 
			}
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
			// attack
			if (this.m_actorNpc.timerAttack.isReady() && this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, 1.5f))
			{
				this.m_actorNpc.onAttack();

				// go the other direction after attack
				this.seekPos = this.myTransform.position + this.myTransform.forward * divePrepareDistance;
				// After a hit it flies on past the target and starts preparing again one second
				// later.
				this.timeNextPrepareDive = Time.time + 1;
			}

			// look at our target
			this.m_actorNpc.faceActor(this.targetActor);

			// move towards our target
			this.m_actorNpc.flyTowardsPosition(this.seekPos);
		}

		// do the actual physics/motions
		this.m_actorNpc.doMovement();
	}
}
