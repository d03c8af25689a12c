/*
 * Slides the platform once from its start position to tPosTarget over moveTime seconds, the first
 * time the player enters its trigger. onGameReset stops the slide and puts the platform back at
 * the start.
 */
using UnityEngine;
using System.Collections;

public class MovingPlatformOneWay : GameBehaviour {
	
	public float moveTime = 5.0f;
	
	protected bool hasMoved = false;
	
	protected Transform myTransform;
	public Transform tPosTarget;
	
	protected float currentTime;
	
	protected Vector3 startPos;
	protected Vector3 targetPos;
	
	void Awake () {
		GameMgr.instance.registerGameBehaviour(this);
	}
	
	// Use this for initialization
	void Start () {
		currentTime = 0.0f;
		myTransform = this.transform;
		startPos = myTransform.position;
		
		targetPos = tPosTarget.position;
	}
	
	public override void onGameReset () {
		this.StopAllCoroutines();
		hasMoved = false;
		myTransform.position = startPos;
	}
	
	public void OnTriggerEnter (Collider other) {
		if (hasMoved == true) {
			return;
		}
		
		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		hasMoved = true;
		
		StartCoroutine( movePlatform() );
	}
	
	protected IEnumerator movePlatform () {
		
		float t = 0.0f;
		float timeStart = 0.0f;
		bool done = false;
		
		// timeStart holds the elapsed time, and t is capped at 1 so the final frame places the
		// platform exactly on the target before the loop ends.
		while (done == false) {
			timeStart += Time.deltaTime;
			t = timeStart/moveTime;
			if (t >= 1.0f) {
				t = 1.0f;
				done = true;
			}
			myTransform.position = Vector3.Lerp(startPos, targetPos, t);
			yield return null;
		}
	}
}
