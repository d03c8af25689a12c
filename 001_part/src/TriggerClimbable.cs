/*
 * Lets the player climb while inside this trigger. On exit it clears the climb flag and sets the
 * player's gravity back to the value listed for the configured character.
 */
using UnityEngine;

public class TriggerClimbable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		GameActorPlayer player = other.gameObject.GetComponent<GameActorPlayer>();
		player.canClimb = true;
	}

	void OnTriggerExit (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		GameActorPlayer player = other.gameObject.GetComponent<GameActorPlayer>();
		player.gravity = CharacterInfo.dictCharacterInfo[GameConfig.instance.character].gravity;
		player.canClimb = false;
	}
}
