/*
 * Cut scene for the spider boss. It aims the camera at camAngles and spawns the boss 10 units
 * above its start point. A coroutine then sets camera distance and height and slides the boss down
 * to tStartPosition over about a second while it faces the player. It then plays a sound, waits
 * two seconds, delays the boss's first attack and hands control back with the boss health bar
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// CutSceneSpiderBoss
/// 
/// The cut scene that occurs when the player enters the Spider boss area.
/// 
/// </summary>
public class CutSceneSpiderBoss : TriggerCutScene
	{
	public float		cameraDistance = 9;
	public float		cameraHeight = 3;
	
	public GameObject	prefabNpc;
	public Transform	tStartPosition;
	
	public Vector3		camAngles;
	
	protected BossSpider boss;
	protected SideScroller sideScroller;

	protected override void runCutScene()
		{
		// cameara 
		sideScroller = Camera.main.GetComponent<SideScroller>();
		sideScroller.setCameraAngles(camAngles);
		
		// create the boss npc
		GameObject objBoss 		= (GameObject)Instantiate(prefabNpc);
		boss 					= objBoss.GetComponent<BossSpider>();
		boss.gameObject.transform.position 		= tStartPosition.position + (Vector3.up * 10);
		boss.gameObject.transform.rotation		= Quaternion.Euler(0, 180, 0);
		
		StartCoroutine(cutSpiderBoss());
		}
		
	public override void onGameReset()
		{
		base.onGameReset();
		if (sideScroller != null)
			sideScroller.restoreDefaultView();
		}
		
	private IEnumerator cutSpiderBoss()
		{
		yield return null;
		
		sideScroller.minDistZ 			= cameraDistance;
		sideScroller.offsetTargetY 		= cameraHeight;
		
		// move the boss into place
		Vector3 spawnPos 	= boss.m_actorNpc.myTransform.position;
		float timeTotal 	= 1f;
		float timeElapsed 	= 0;
		// The loop ends only when isAtPosition reports arrival; after one second t passes 1 and
		// Lerp clamps to the target.
		while (!boss.m_actorNpc.isAtPosition(tStartPosition.position))
			{
			timeElapsed 								+= Time.deltaTime;
			float t 									= timeElapsed/timeTotal;
			boss.getNpc().faceActor(player);
			boss.m_actorNpc.myTransform.position 		= Vector3.Lerp(spawnPos, tStartPosition.position, t);
			yield return null;
			}
		boss.m_actorNpc.doMovement();
		
		// play boss sound
		audio.Play();
		
		yield return new WaitForSeconds(2);
		
		// Set relative to Time.time, so the boss waits one second after control returns before
		// attacking.
		boss.timeNextAttack = Time.time + 1.0f;
		this.showNpcHealth(boss.getNpc());
		this.endCutScene();	
		}
	
	
	
}
