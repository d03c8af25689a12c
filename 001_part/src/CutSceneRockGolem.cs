/*
 * Intro for a boss that already exists in the scene. The coroutine loops the boss's start
 * animation, snaps it to tGolemPosition, sets and shakes the camera, and turns the boss toward the
 * player. Three seconds later it shakes harder, explodes the rocks, and plays the taunt and the
 * rock sound. After three more seconds the boss gets its fight state and its health is shown.
 */
using UnityEngine;
using System.Collections;

public class CutSceneRockGolem : TriggerCutScene {
	
	#region Props
	public Exploder rockExploder;
	public Transform tGolemPosition;
	#endregion
	
	protected BossRockGolem boss;
	
	protected SideScroller sideScroller;
	public float cameraDistance = 9.0f;
	public float cameraHeight = 3.0f;
	
	#region TriggerCutScene
	protected override void runCutScene () {
		
		// The boss is not spawned here; FindObjectOfType returns one active BossRockGolem from the
		// scene, or null if there is none.
		boss = (BossRockGolem)FindObjectOfType(typeof(BossRockGolem));
		sideScroller = (SideScroller)Camera.main.GetComponent<SideScroller>();
		
		// start our cut scene
		StartCoroutine(cutRockGolemBoss());
	}
	
	#region Game Behaviour
	public override void onGameReset () {
		base.onGameReset();
		
		if (sideScroller != null) {
			sideScroller.restoreDefaultView();
		}
	}
	#endregion
	
	IEnumerator cutRockGolemBoss () {
		
		// The start animation is looped on layer 5 so it keeps playing through the waits until the
		// taunt crossfade replaces it.
		boss.getNpc().getGameModel().gameObject.animation["start"].wrapMode = WrapMode.Loop;
		boss.getNpc().getGameModel().gameObject.animation["start"].layer = 5;
		boss.getNpc().getGameModel().gameObject.animation.CrossFade("start", 0.0f);
		
		yield return new WaitForSeconds(0.2f);
		this.boss.transform.position = this.tGolemPosition.position;
		
		this.sideScroller.minDistZ = this.cameraDistance;
		this.sideScroller.offsetTargetY = this.cameraHeight;
		this.sideScroller.shakeCamera(0.5f, 1.0f);
		
		this.boss.getNpc().faceActor(this.player);
		
		yield return new WaitForSeconds(3.0f);
		
		sideScroller.shakeCamera(2.0f, 1.0f);
		
		this.rockExploder.explode();
		
		boss.getNpc().getGameModel().gameObject.animation["taunt"].wrapMode = WrapMode.Once;
		boss.getNpc().getGameModel().gameObject.animation["taunt"].layer = 5;
		boss.getNpc().getGameModel().gameObject.animation.CrossFade("taunt");
		
		// play rock break sound
		if (this.audio != null) {
			this.audio.Play();
		}
		
		yield return new WaitForSeconds(3.0f);
		
		boss.state = BossRockGolem.STATE_FIGHT;
		this.showNpcHealth(boss.getNpc());
		endCutScene();
	}
	#endregion
}
