/*
 * Boss intro in which the boss is spawned ten units to the right of the start point, in its wait
 * state, and walks itself into place. Each frame it faces the player and takes one movement step
 * until it reaches the start point on X and Z. It then idles and plays its ready and taunt
 * animations along with two messages and a sound. Finally its health is shown and it gets its
 * fight state before the scene ends.
 */
using UnityEngine;
using System.Collections;

public class CutSceneDwarfBoss : TriggerCutScene {
	
	#region Props
	public GameObject prefabNpc;
	public Transform tStartPosition;
	#endregion
	
	protected BossJumper boss;
	
	#region TriggerCutScene
	protected override void runCutScene () {
		GameObject objNpc = ((GameObject)(Instantiate(this.prefabNpc)));
		boss = objNpc.GetComponent<BossJumper>();
		boss.gameObject.transform.position = this.tStartPosition.position + (Vector3.right*10.0f);
		boss.state = BossJumper.STATE_WAIT;
		
		StartCoroutine(cutDwarfBoss());
	}
	IEnumerator cutDwarfBoss () {
		
		yield return null;
		
		Vector3 spawnPos = this.boss.m_actorNpc.myTransform.position;
		
		float timeTotal = 3.0f;
		float timeElapsed = 0.0f;
		while (boss.m_actorNpc.isAtPositionIgnoreY(this.tStartPosition.position) == false) {
			timeElapsed += Time.deltaTime;
			float t = timeElapsed/timeTotal;
			
			boss.getNpc().faceActor(player);
			boss.m_actorNpc.moveTowardsPosition(this.tStartPosition.position);
			boss.m_actorNpc.doMovement();
			
			yield return null;
		}
		// Zeroing the move direction and forcing idle stops the walk from carrying on after
		// arrival.
		boss.m_actorNpc.moveDir = Vector3.zero;
		boss.m_actorNpc.moveStateBase = Actor.MoveState.IDLE;
		boss.getNpc().getGameModel().gameObject.animation.CrossFade("ready");
		
		
		yield return new WaitForSeconds(1.0f);
		
		showMessage("You dare mock me, tiny one! I may be a dwarf, but my size is unnatural!");
		
		boss.getNpc().getGameModel().gameObject.animation.CrossFade("taunt");
		boss.gameObject.audio.Play();
		
		yield return new WaitForSeconds(4.0f);
		
		showMessage("I will crush you!");
		boss.getNpc().moveStateBase = Actor.MoveState.IDLE;
		
		yield return new WaitForSeconds(3.0f);
		
		boss.timeNextJump = Time.time + 1.0f;
		boss.timeNextJump = Time.time + 2.5f;
		
		this.showNpcHealth(boss.getNpc());
		boss.state = BossJumper.STATE_FIGHT;
		endCutScene();
	}
	#endregion
}
