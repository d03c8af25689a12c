using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// CutSceneSeaSerpent
/// 
/// The cut scene that occurs when the player enters the Sea Serpent boss area.
/// 
/// </summary>
public class CutSceneSeaSerpent : TriggerCutScene
	{
	public float		cameraDistance = 9;
	public float		cameraHeight = 3;
	
	public GameObject	prefabSerpentNpc;
	public GameObject	prefabSplash;
	public Transform	tStartPosition;
	
	public BossSeaSerpent boss;
	
	protected SideScroller sideScroller;

	protected override void runCutScene()
		{
		// create the new boss
		print("run cut scene: sea serpent");
		sideScroller = Camera.main.GetComponent<SideScroller>();

		// create the boss npc
		GameObject objBoss 		= (GameObject)Instantiate(prefabSerpentNpc);
		boss 					= objBoss.GetComponent<BossSeaSerpent>();
		// The boss starts 20 units below the start point, out of sight, and is lifted into place
		// after the camera has panned.
		boss.gameObject.transform.position 		= tStartPosition.position - (Vector3.up * 20);
		// Turned 180 degrees about Y so the boss faces back toward the arriving player.
		boss.gameObject.transform.rotation		= Quaternion.Euler(0, 180, 0);
		
		StartCoroutine(cutSeaSerpentBoss());
		}
		
	public override void onGameReset()
		{
		base.onGameReset();
		if (sideScroller != null)
			sideScroller.restoreDefaultView();
		}
		
	private IEnumerator cutSeaSerpentBoss()
		{
		
		// The camera is pulled to this distance and height for the scene; onGameReset restores the
		// default view.
		sideScroller.minDistZ 			= cameraDistance;
		sideScroller.offsetTargetY 		= cameraHeight;
		
		// wait so the camera can pan 
		yield return new WaitForSeconds(1.5f);
		
		boss.gameObject.transform.position = tStartPosition.position;
		
		// play the taunt animation
		boss.getNpc().getGameModel().animation["taunt"].wrapMode = WrapMode.Once;
		// A high layer lets the one-shot taunt override the boss's other animations.
		boss.getNpc().getGameModel().animation["taunt"].layer = 5;
		boss.getNpc().getGameModel().animation.CrossFade("taunt");
		yield return new WaitForSeconds(0.5f);
		
		// slow time
		setTimeScale(0.25f);	
		yield return new WaitForSeconds(0.75f);
		// Eases back to normal speed over 0.5 seconds of real time, not scaled time.
		setTimeScale(1, 0.5f);	
		
		yield return new WaitForSeconds(1.2f);
		
		// shake the camera and play the roar sound
		print("Shake Camera");
		sideScroller.shakeCamera(0.5f, 2f);
		
		print("Play roar");
		boss.audio.Play();
		
		yield return new WaitForSeconds(2);
		
		// The boss starts fighting only once the scene is over.
		boss.state = BossSeaSerpent.STATE_FIGHT;
		print("endCutScene");
		
		this.showNpcHealth(boss.getNpc());
		this.endCutScene();	
		}
	
	
	
}
