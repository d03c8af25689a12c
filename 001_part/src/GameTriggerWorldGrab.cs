/*
 * When a player touches the trigger, switches the player into the grab move state and optionally
 * pushes a physics object. Every frame it then pulls the player toward a fixed offset from this
 * trigger until the grab state ends. Afterwards it restores the character's gravity and clears the
 * grabbed object.
 */
using UnityEngine;
using System.Collections;

public class GameTriggerWorldGrab : MonoBehaviour {
	private Transform myTransform;
	public GameObject objAddForce;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	public void OnTriggerEnter (Collider other)
	{				
		//must be a player
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) 
			return;
		
		GameActorPlayer player = other.GetComponent<GameActorPlayer>();
		// Skipping players who are already grabbing keeps a second contact from starting a second
		// follow coroutine.
		if (player.moveStateBase != Actor.MoveState.GRAB)
		{
			print ("trigger enter");
			player.moveStateBase = Actor.MoveState.GRAB;
			if (objAddForce != null)
			{
				objAddForce.rigidbody.AddForce(player.myTransform.forward * 5, ForceMode.Impulse);
				player.grabbedForceObject = objAddForce;
			}
			// The offset is taken at contact, so the player stays where it touched, relative to
			// this trigger, even if the trigger moves.
			Vector3 grabOffset = player.myTransform.position - myTransform.position;
			
			StartCoroutine(updatePlayer(player, grabOffset));
		}
	}
	
	IEnumerator updatePlayer(GameActorPlayer player, Vector3 grabOffset)
	{
		bool done = false;
		
		while (!done)
		{
			if (player.moveStateBase == Actor.MoveState.GRAB)
			{
				// The lerp factor Time.deltaTime * 20 closes about a third of the gap each frame
				// at 60 fps.
				player.myTransform.position = Vector3.Lerp(player.myTransform.position, myTransform.position + grabOffset, Time.deltaTime * 20 );
			}
			else
			{
				done = true;
			}
			
			yield return null;
		}
		
		player.gravity = CharacterInfo.dictCharacterInfo[GameConfig.instance.character].gravity;
		player.grabbedForceObject = null;
	}
}
