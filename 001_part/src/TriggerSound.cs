/*
 * Plays the sound on objWithSound whenever the player enters this trigger.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour {
	
	public GameObject objWithSound;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		objWithSound.audio.Play();
	}
}
