/*
 * Boss intro cut scene in which runCutScene spawns the boss from a prefab turned 180 degrees, and
 * the coroutine then sets the camera angles, distance and height. It starts the boss taunt, lifts
 * the boss into place a frame later, shakes the camera twice, shows the boss health and ends the
 * scene. The boss switches to its fight state only 1.5 seconds after endCutScene, so the fight
 * begins after the scene has ended.
 */
using UnityEngine;
using System.Collections;

public class CutSceneDarkLord : TriggerCutScene {
	
	#region Props
	public GameObject prefabNpc;
	public Transform tStartPosition;
	public Vector3 camAngles;
	#endregion
	
	public BossDarkLord boss;
	
	protected SideScroller sideScroller;
	public float cameraDistance = 9.0f;
	public float cameraHeight = 3.0f;
	
	#region TriggerCutScene
	protected override void runCutScene () {
		
		sideScroller = (SideScroller)Camera.main.GetComponent<SideScroller>();
		
		// create a npc from the prefab (aka instantiate)
		GameObject objNpc = ((GameObject)(Instantiate(this.prefabNpc)));
		this.boss = objNpc.GetComponent<BossDarkLord>();
		// The boss is spawned 60 units under tStartPosition; the coroutine moves it onto
		// tStartPosition one frame after the taunt starts.
		this.boss.gameObject.transform.position = this.tStartPosition.position - (Vector3.up*60.0f);
		this.boss.gameObject.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		
		// start our cut scene
		StartCoroutine(cutDarkLordBoss());
	}
	
	#region Game Behaviour
	/// <summary>
	/// sideScroller is only fetched in runCutScene, so it is null, and the view restore is skipped,
	/// when a reset comes before this scene has run.
	/// </summary>
	public override void onGameReset () {
		base.onGameReset();
		
		if (sideScroller != null) {
			sideScroller.restoreDefaultView();
		}
	}
	#endregion
	
	IEnumerator cutDarkLordBoss () {
		
		sideScroller.setCameraAngles(camAngles);
		this.sideScroller.minDistZ = this.cameraDistance;
		this.sideScroller.offsetTargetY = this.cameraHeight;
		
		yield return new WaitForSeconds(0.4f);
		
		yield return new WaitForSeconds(1.5f);
		
		boss.getNpc().getGameModel().gameObject.animation["taunt"].wrapMode = WrapMode.Once;
		boss.getNpc().getGameModel().gameObject.animation["taunt"].layer = 5;
		boss.getNpc().getGameModel().gameObject.animation.CrossFade("taunt", 0.0f);
		
		yield return null;
		this.boss.gameObject.transform.position = this.tStartPosition.position;
		
		yield return new WaitForSeconds(1.0f);
		
		sideScroller.shakeCamera(0.5f, 1.0f);
		
		yield return new WaitForSeconds(0.6f);
		
		sideScroller.shakeCamera(0.5f, 1.0f);
		
		yield return new WaitForSeconds(3.0f);
		
		print ("endCutScene");
		this.showNpcHealth(boss.getNpc());
		endCutScene();
		yield return new WaitForSeconds(1.5f);
		boss.state = BossDarkLord.STATE_FIGHT;
	}
	#endregion
}
