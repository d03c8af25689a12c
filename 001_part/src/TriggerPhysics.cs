/*
 * Holds every child rigidbody still until the player first enters, then lets the bodies fall under
 * physics, with their sounds and an optional camera shake. Awake records the start poses and makes
 * the bodies kinematic. onGameReset puts them back, so the collapse can run once in each game.
 */
using UnityEngine;
using System.Collections;

public class TriggerPhysics : GameBehaviour {
	
	public float delayTrigger;
	public float delayShake;
	public Vector2 cameraShake;
	
	protected bool hasRun = false;
	
	protected Transform[] children;
	protected Vector3[] startPos;
	protected Quaternion[] startRot;
	
	// Use this for initialization
	void Awake () {
		// GetComponentsInChildren includes this object's own Transform. Start poses are stored
		// only at indexes that have a rigidbody, matching the checks in execute and onGameReset.
		children = this.gameObject.GetComponentsInChildren<Transform>();
		startPos = new Vector3[children.Length];
		startRot = new Quaternion[children.Length];
		for (int i = 0; i < children.Length; i += 1) {
			if (children[i].gameObject.rigidbody != null) {
				children[i].gameObject.rigidbody.isKinematic = true;
				startPos[i] = children[i].position;
				startRot[i] = children[i].rotation;
			}
		}
		GameMgr.instance.registerGameBehaviour(this);
	}

	IEnumerator execute (Collider other) {
		yield return null; // need a frame in there to allow everything kinematic
		
		int i = 0;
		while (i < children.Length) {
			if (children[i].gameObject.rigidbody != null) {
				children[i].gameObject.rigidbody.isKinematic = false;
				children[i].gameObject.rigidbody.WakeUp();
				if (children[i].gameObject.audio != null) {
					children[i].gameObject.audio.Play();
				}
			}
			i += 1;
		}
		
		if (this.audio != null) {
			this.audio.Play();
		}
		
		// shake camera
		if (this.cameraShake != Vector2.zero) {
			SideScroller sideScroller = (SideScroller)Camera.main.GetComponent<SideScroller>();
			sideScroller.shakeCamera(cameraShake.x, cameraShake.y);
		}
	}
	
	#region Game Behaviour
	public override void onGameReset () {
		for (int i = 0; i < children.Length; i += 1) {
			if (children[i].gameObject.rigidbody != null) {
				children[i].gameObject.rigidbody.isKinematic = true;
				children[i].position = startPos[i];
				children[i].rotation = startRot[i];
			}
		}
		hasRun = false;
	}
	#endregion
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		if (hasRun == true) {
			return;
		}
		
		hasRun = true;
		
		StartCoroutine( execute(other) );
	}
}
