/*
 * Calls onWake on an enemy actor when it enters this trigger, skipping objects that have no
 * GameActorNpc.
 */
using UnityEngine;

public class TriggerPlayerNear : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_ENEMY) {
			return;
		}
		
		GameActorNpc npc = other.gameObject.GetComponent<GameActorNpc>();
		if (npc != null) {
			npc.onWake();
		}
	}
}
