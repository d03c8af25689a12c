/*
 * A player-only pickup that either expires after timeToLive seconds by shrinking to nothing or is
 * collected on contact. OnEnable arms a once-per-second expiry check each time the pooled object
 * is activated. checkTimeToLive starts scaleOut, which ends in cleanUp. onGameTriggerEnter hands
 * the player to onPickup, which the coin and health subclasses override. Once either path has
 * begun, hasExpired blocks the other.
 */
using UnityEngine;
using System.Collections;

public class GameTriggerPickup : GameTrigger {
	
	public float timeToLive = 10;
	public GameObject pickupEffect;
	public AudioClip soundPickup;
	public bool firePackage = true;
	
	protected float timeExpire;
	protected bool hasExpired;
	
	// Use this for initialization
	void Start () {
		//only configured to operate with the player
		addTriggerFilter(new TriggerFilterLayer(EtGameMgr.LAYER_PLAYER));
	}
	
	void OnEnable()
	{
		// This runs in OnEnable rather than Start, so each reuse from the pool clears the flag and
		// restarts the timer.
		hasExpired = false;
		
		if (timeToLive > 0)
		{
			timeExpire = Time.time + timeToLive;
			InvokeRepeating("checkTimeToLive", 1, 1);
		}
	}
	
	public void checkTimeToLive()
	{		
		// The check runs once a second, so expiry can land up to one second after timeExpire.
		if (Time.time > timeExpire && !hasExpired)
		{
			hasExpired = true;
			StartCoroutine("scaleOut");
		}
	}

	protected IEnumerator scaleOut()
	{
		float totalTime = 1f;
		float currentTime = 0f;
		float t = 0f;
		Vector3 startScale = myTransform.localScale;
		
		while (t < 1f) 
		{
			// Calculate how much of the lerp to apply
			t = currentTime / totalTime;
			currentTime += Time.deltaTime;
			myTransform.localScale = Vector3.Lerp(startScale, Vector3.zero, t);
			yield return null;
		}
		
		// Scale is restored before the return to the pool so the next reuse appears at full size.
		myTransform.localScale = startScale;
		cleanUp();
	}
	
	protected virtual void cleanUp()
	{
		// Stops the repeating expiry check and any running scale-out, so neither acts on the
		// object after it goes back to the pool.
		CancelInvoke();
		StopAllCoroutines();
		ObjectPoolMgr.instance.returnObject(gameObject);
	}
	
	public override void onGameTriggerEnter(Collider other)
	{
		if (hasExpired)
			return;

		GameActorPlayer player = other.GetComponent<GameActorPlayer>();
		if (player != null)
		{
			onPickup(player);
			
			GameObject overlay = ObjectPoolMgr.instance.retrieveAutoObject(pickupEffect);
			overlay.transform.position = myTransform.position;
			ObjectPoolMgr.instance.returnObject(overlay, 1f);
		}
	}
	
	public virtual void onPickup(GameActorPlayer player)
	{
		if (player.audio != null)
		{
			player.audio.clip = soundPickup;
			player.audio.Play();
		}

		hasExpired = true;
		cleanUp();
	}
	
	
	public void OnDrawGizmos() 
	{
		
	}
}
