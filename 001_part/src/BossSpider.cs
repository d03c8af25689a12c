/*
 * Drives a spider boss that chases and attacks its target on the ground and now and then climbs
 * onto the ceiling. It then crawls to a point behind the target and drops back down. onUpdate
 * finds the target and fetches the model transform once it exists, and onFrame chooses one action
 * per frame. Coroutines turn the model upside down and back, and cling mode keeps its own timers.
 * One full cycle is about 6 seconds on the ground, 0.7 seconds going up, 3 seconds clinging and
 * 0.7 seconds coming down.
 */
using System;
using System.Collections;
using UnityEngine;

public class BossSpider : BasicEnemy
{
	public string tauntAnim;

	public float timeNextAttack;

	public Vector3 offsetCeilingCrawl;

	protected Quaternion qCeiling;

	protected float timeNextCeilingCling;

	public bool clingCeiling;

	protected float timeCeilingDrop;

	protected Transform modelTransform;

	public BossSpider()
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
		this.timeNextCeilingCling = Time.time + 6f;
		// A 180 degree turn about z gives the upside-down pose used while clinging.
		this.qCeiling = Quaternion.Euler(0f, 0f, 180f);
	}

	public override void onFrame()
	{
		m_actorNpc.moveDir = Vector3.zero;
		m_actorNpc.moveStateBase = Actor.MoveState.IDLE;
		if (this.targetActor != null)
		{
			m_actorNpc.faceActor(this.targetActor);
			this.seekPos = this.targetActor.myTransform.position;
			// Clinging takes priority over everything else, so the spider does not attack while it
			// is on the ceiling.
			if (this.clingCeiling)
			{
				if (this.isTimeCeilingDrop())
				{
					// endCling clears clingCeiling at once, so this coroutine starts only once per
					// drop.
					base.StartCoroutine(this.endCling());
				}
				else
				{
					// While clinging, the spider heads for a point 10 units behind the target,
					// measured from the target's facing.
					m_actorNpc.moveTowardsPosition(this.seekPos + this.targetActor.myTransform.forward * -10f);
				}
			}
			else if (this.isTimeToAttack())
			{
				if (m_actorNpc.timerAttack.isReady())
				{
					m_actorNpc.faceActor(this.targetActor);
					this.seekPos = this.targetActor.myTransform.position;
					m_actorNpc.onAttack();
					this.timeNextAttack = Time.time + UnityEngine.Random.Range(1.5f, 2.5f);
				}
			}
			else if (this.isTimeCeilingCling())
			{
				// startCling sets clingCeiling at once and pushes the next cling 9999 seconds
				// away, so this also starts only once.
				base.StartCoroutine(this.startCling());
			}
			else if (!m_actorNpc.isInRangePosition(this.seekPos, m_actorNpc.getCurrentWeapon().getWeaponRange()))
			{
				// The spider walks only while it is out of weapon range and its speed is above
				// 0.01, so a near-zero speed keeps it in place.
				if (m_actorNpc.speed > 0.01f)
				{
					m_actorNpc.moveTowardsPosition(this.seekPos);
				}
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
		this.timeNextAttack = Time.time + 1.5f;
		this.ignoreCollisionsWithPlayer();
	}

	protected bool isTimeToAttack()
	{
		if (Time.time >= this.timeNextAttack)
		{
			return true;
		}
		return false;
	}

	protected bool isTimeCeilingCling()
	{
		// Until onUpdate has found the model transform, cling and drop checks both return false,
		// so the coroutines never touch a null transform.
		if (this.modelTransform == null)
		{
			return false;
		}
		if (Time.time > this.timeNextCeilingCling)
		{
			return true;
		}
		return false;
	}

	protected bool isTimeCeilingDrop()
	{
		if (this.modelTransform == null)
		{
			return false;
		}
		if (Time.time > this.timeCeilingDrop)
		{
			return true;
		}
		return false;
	}

	private IEnumerator endCling()
	{
		this.clingCeiling = false;
		bool finished = false;
		float elapsed = 0f;
		float duration = 0.7f;
		while (!finished)
		{
			elapsed += Time.deltaTime;
			float fraction = elapsed / duration;
			if (fraction >= 1f)
			{
				finished = true;
				fraction = 1f;
			}
			// The Slerp starts from the current pose on every frame, so the model closes in faster
			// than linearly; when the fraction reaches 1, it lands exactly on rest.
			this.modelTransform.localPosition = Vector3.Slerp(this.modelTransform.localPosition, Vector3.zero, fraction);
			this.modelTransform.localRotation = Quaternion.Slerp(this.modelTransform.localRotation, Quaternion.identity, fraction);
			yield return null;
		}
		// The next climb is counted from the end of the descent, not from its start.
		this.timeNextCeilingCling = Time.time + 6f;
	}

	private IEnumerator startCling()
	{
		this.clingCeiling = true;
		bool finished = false;
		this.timeNextCeilingCling = Time.time + 9999f;
		// This first drop time is a guard; it gets overwritten below once the climb ends.
		this.timeCeilingDrop = Time.time + 3f;
		float elapsed = 0f;
		float duration = 0.7f;
		while (!finished)
		{
			elapsed += Time.deltaTime;
			float fraction = elapsed / duration;
			if (fraction >= 1f)
			{
				finished = true;
				fraction = 1f;
			}
			this.modelTransform.localPosition = Vector3.Slerp(this.modelTransform.localPosition, this.offsetCeilingCrawl, fraction);
			this.modelTransform.localRotation = Quaternion.Slerp(this.modelTransform.localRotation, this.qCeiling, fraction);
			yield return null;
		}
		// Re-arming after the 0.7 second climb gives a full 3 seconds on the ceiling.
		this.timeCeilingDrop = Time.time + 3f;
	}

	public override void onUpdate()
	{
		// The model is fetched lazily, because the game model may not exist yet at init.
		if (this.modelTransform == null && m_actorNpc.getGameModel() != null)
		{
			this.modelTransform = m_actorNpc.getGameModel().transform;
		}
		this.findTarget();
	}
}
