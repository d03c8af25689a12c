/*
 * Calls onSleep on an enemy actor when it leaves this trigger, skipping objects that have no
 * GameActorNpc.
 */
using UnityEngine;

public class TriggerPlayerFar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerExit (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_ENEMY) {
			return;
		}
		
		GameActorNpc npc = other.gameObject.GetComponent<GameActorNpc>();
		if (npc != null) {
			npc.onSleep();
		}
	}
}
