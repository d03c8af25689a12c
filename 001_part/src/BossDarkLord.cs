/*
 * Boss controller run as a small state machine held in the public state field. In STATE_WAIT it
 * idles. Only in STATE_FIGHT does it search for the nearest living player and fire attacks on a
 * slow timer. Its onFrame issues no movement calls.
 */
using UnityEngine;

public class BossDarkLord : BasicEnemy 
{
	public static int STATE_WAIT = 0;
	public static int STATE_MOVE_TO_POSITION = 1;
	public static int STATE_FIGHT = 2;

	public string tauntAnim;
	
	public int state;
	public float xOffsetAttack;

	protected float timeNextAttack;
	protected float timeNextTaunt;
	
	void Awake()
	{
		if (this.tauntAnim == null)
		{
			this.tauntAnim = string.Empty;
		}

		GameMgr.instance.registerGameBehaviour(this, 0.25f);
		this.updateFrame = true;
		
		// increase delay so they aren't in sync
		this.chargeDelay += Random.Range(0f, 3f);
		
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_ENEMY, EtGameMgr.LAYER_ENEMY);

		// Starts in STATE_WAIT, so neither targeting nor attacks run until state holds
		// STATE_FIGHT.
		this.state = 0;
	}
	
	public override void onGameInit(InitLevel level)
	{
		if (level == InitLevel.ZERO)
		{
			this.initController();

			this.m_actorNpc = this.gameObject.GetComponent<GameActorNpc>();
			
			// The first attack becomes possible 1.5 seconds after init.
			this.timeNextAttack = Time.time + 1.5f;
			this.timeNextTaunt = this.timeNextAttack + 1;
			
			this.ignoreCollisionsWithPlayer();
			
			print("initialized dark lord: " + this.gameObject.name);
		}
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
		if (this.state != STATE_FIGHT)
		{
			return;
		}

		// look for a target
		this.findTarget();
	}
	
	
	public override void onFrame()
	{
		// set state
		this.m_actorNpc.moveDir = Vector3.zero;
		this.m_actorNpc.moveStateBase = Actor.MoveState.IDLE;

		// do actions
		if (this.state == STATE_WAIT)
		{
			// don't do anything
		}
		else if (this.state == STATE_FIGHT && this.targetActor != null)
		{				
			doFight();
		}
	}

	protected void doFight()
	{
		if (this.isTimeToAttack())
		{
			if (this.m_actorNpc.timerAttack.isReady())
			{					
				this.m_actorNpc.onAttack();
				
				// An attack needs both this schedule and timerAttack to allow it. Afterwards the
				// next attack waits 5.5 to 6.6 seconds, so an attack at 30 allows the next one
				// between 35.5 and 36.6.
				this.timeNextAttack = Time.time + UnityEngine.Random.Range(5.5f, 6.6f);
			}
		}
	}
}
