/*
 * Reports locationId to GoalTracker's incrementGoalId every time the player enters this trigger.
 */
using UnityEngine;

public class TriggerLocation : MonoBehaviour {
	
	public string locationId;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		GoalTracker.instance.incrementGoalId(locationId);
	}
}
