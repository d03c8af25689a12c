/*
 * Boss intro that spawns the boss from a prefab 4 units above and 6 units to the right of its
 * start point, facing 180 degrees, and glides it down into place while it taunts. After the glide
 * the coroutine waits two seconds and sets the teleport animation to play once on layer 5. It then
 * puts the boss in its fight state, shows its health and ends the scene. onGameReset puts the
 * camera back to its default view.
 */
using UnityEngine;
using System.Collections;

public class CutSceneLichKing : TriggerCutScene {
	
	#region Props
	public GameObject prefabNpc;
	public Transform tStartPosition;
	#endregion
	
	protected BossLichKing boss;
	
	protected SideScroller sideScroller;
	public float cameraDistance = 9.0f;
	public float cameraHeight = 3.0f;
	
	#region TriggerCutScene
	protected override void runCutScene () {
		
		sideScroller = (SideScroller)Camera.main.GetComponent<SideScroller>();
		
		// create a npc from the prefab (aka instantiate)
		GameObject objNpc = ((GameObject)(Instantiate(this.prefabNpc)));
		this.boss = objNpc.GetComponent<BossLichKing>();
		this.boss.gameObject.transform.position = this.tStartPosition.position + (Vector3.up*4.0f) + (Vector3.right*6.0f);
		this.boss.gameObject.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		
		// start our cut scene
		StartCoroutine(cutLichBoss());
	}
	
	#region Game Behaviour
	public override void onGameReset () {
		base.onGameReset();
		
		if (sideScroller != null) {
			sideScroller.restoreDefaultView();
		}
	}
	#endregion
	
	IEnumerator cutLichBoss () {
		
		yield return null;
		
		this.sideScroller.minDistZ = this.cameraDistance;
		this.sideScroller.offsetTargetY = this.cameraHeight;
		
		boss.getNpc().getGameModel().configureAnim("taunt", 6, WrapMode.Once);
		boss.getNpc().getGameModel().queueAnimation("taunt");
		
		Vector3 spawnPos = this.boss.m_actorNpc.myTransform.position;
		
		float timeTotal = 3.0f;
		float timeElapsed = 0.0f;
		// The glide takes 3 seconds, with t = elapsed/3, so at 1.5 seconds the boss is halfway
		// from spawnPos. Vector3.Lerp clamps t at 1, so from 3 seconds on the boss sits on the
		// start point and the arrival check ends the loop.
		while (boss.m_actorNpc.isAtPositionIgnoreY(this.tStartPosition.position) == false) {
			timeElapsed += Time.deltaTime;
			float t = timeElapsed/timeTotal;
			
			boss.getNpc().faceActor(player);
			this.boss.m_actorNpc.myTransform.position = Vector3.Lerp(spawnPos, this.tStartPosition.position, t);
			yield return null;
		}
		
		yield return new WaitForSeconds(2.0f);
		
		boss.getNpc().getGameModel().gameObject.animation["teleport"].wrapMode = WrapMode.Once;
		boss.getNpc().getGameModel().gameObject.animation["teleport"].layer = 5;
		
		boss.state = BossLichKing.STATE_FIGHT;
		this.showNpcHealth(boss.getNpc());
		endCutScene ();
	}
	#endregion
}
