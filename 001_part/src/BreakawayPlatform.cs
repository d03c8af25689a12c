/*
 * Makes a set of platform pieces shake and then fall after a player first enters this trigger.
 * Awake records where each piece starts and gives it a rigidbody, and onGameReset puts the pieces
 * back and makes them kinematic again. The doBreakAway coroutine shakes the pieces for breakTime
 * seconds, then drops them, and if the triggering player stands on a fallen piece, it pushes that
 * player upward.
 */
using System.Collections;
using UnityEngine;

public class BreakawayPlatform : GameBehaviour
{
	public bool hasTriggered;

	public float breakTime = 1f;

	public Transform[] tBreakAway;

	protected Vector3[] basePositions;

	protected GameActorPlayer playerTriggered;

	protected Vector3 tmpPos;

	public BreakawayPlatform()
	{
	}

	private void Awake()
	{
		GameMgr.instance.registerGameBehaviour(this);
		this.basePositions = new Vector3[(int) this.tBreakAway.Length];
		for (int i = 0; i < (int) this.tBreakAway.Length; i++)
		{
			this.basePositions[i] = this.tBreakAway[i].position;
			if (this.tBreakAway[i].gameObject.rigidbody == null)
			{
				// A rigidbody is added only if missing, and rotation is frozen so that falling
				// pieces drop without tumbling.
				this.tBreakAway[i].gameObject.AddComponent(typeof(Rigidbody));
			}
			this.tBreakAway[i].gameObject.layer = EtGameMgr.LAYER_MOVING_PLATFORM;
			this.tBreakAway[i].rigidbody.freezeRotation = true;
			this.tBreakAway[i].rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}
		// Calling onGameReset here makes the pieces kinematic before the first trigger.
		this.onGameReset();
	}

	private IEnumerator doBreakAway()
	{
		float timeFall = Time.time + this.breakTime;
		while (Time.time < timeFall)
		{
			for (int i = 0; i < this.tBreakAway.Length; i++)
			{
				this.tmpPos = this.basePositions[i];
				// Each piece bobs 0.1 units about its start height, and one cycle takes about 0.63
				// seconds (2π/10).
				this.tmpPos.y += Mathf.Sin(Time.time * 10f) * 0.1f;
				this.tBreakAway[i].position = this.tmpPos;
			}
			yield return null;
		}
		for (int i = 0; i < this.tBreakAway.Length; i++)
		{
			this.tBreakAway[i].gameObject.rigidbody.isKinematic = false;
			this.tBreakAway[i].rigidbody.WakeUp();
			this.tBreakAway[i].rigidbody.AddForce(-10f * Vector3.up, ForceMode.Impulse);
			// This compares the triggering player's platform to each piece; a match gives an
			// upward moveY of 5.
			if (this.playerTriggered.objPlatform == this.tBreakAway[i].gameObject)
			{
				this.playerTriggered.moveY = 5f;
			}
		}
	}

	public override void onGameReset()
	{
		// Stopping coroutines cancels a shake in progress, so a reset during the shake keeps the
		// pieces from falling.
		base.StopAllCoroutines();
		this.hasTriggered = false;
		for (int i = 0; i < (int) this.tBreakAway.Length; i++)
		{
			this.tBreakAway[i].gameObject.rigidbody.isKinematic = true;
			this.tBreakAway[i].position = this.basePositions[i];
			this.tBreakAway[i].collider.enabled = true;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (this.hasTriggered)
		{
			return;
		}
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER)
		{
			return;
		}
		// Only the first player entry counts; later ones are ignored until onGameReset clears
		// hasTriggered.
		this.hasTriggered = true;
		this.playerTriggered = other.gameObject.GetComponent<GameActorPlayer>();
		base.StartCoroutine(this.doBreakAway());
	}
}
