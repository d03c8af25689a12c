using UnityEngine;

/// <summary>
/// Shows GUI elements tagged guiTag while a player stands inside the trigger and hides them on
/// exit.
/// </summary>
public class GameTriggerGui : MonoBehaviour {
	
	public string guiTag;
	
	// Use this for initialization
	void Start () {
	}
		

	public void OnTriggerEnter (Collider other)
	{				
		//must be a player
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) 
			return;
		
		// Every player entering shows the tag again, and the first to leave hides it even if
		// another is still inside.
		SimpleGUI.instance.showElementsWithTag(guiTag);
	}
	

	public void OnTriggerExit (Collider other)
	{				
		//must be a player
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) 
			return;
				
		SimpleGUI.instance.hideElementsWithTag(guiTag);
	}
}
