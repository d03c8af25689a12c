/*
 * When an object on the player-near layer enters, spawns one randomly picked prefab from spawnList
 * at this position, once per game until a reset clears hasSpawned.
 */
using UnityEngine;

public class SpawnPoint : GameBehaviour {
	
	public GameObject[] spawnList;
	public bool hasSpawned = false;
	
	void Awake () {
		GameMgr.instance.registerGameBehaviour(this);
		hasSpawned = false;
	}
	
	void OnTriggerEnter (Collider other) {		 
		if (hasSpawned == true) {
			return;
		}
		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER_NEAR) {
			return;
		}
		
		hasSpawned = true;
		
		// The int overload of Random.Range excludes its upper bound, so three entries give index
		// 0, 1 or 2.
		GameObject objSpawn = ((GameObject)(Instantiate(spawnList[Random.Range(0,spawnList.Length)])));
		objSpawn.transform.position = this.transform.position;
		
	}
	
	#region Game Behaviour
	public override void onGameReset () {
		hasSpawned = false;
	}
	#endregion
	
	public void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawCube(this.transform.position, Vector3.one);
	}
}
