/*
 * When a player enters this trigger, it moves the player to the destination object and spawns a
 * fade camera prefab there.
 */
using System;
using UnityEngine;

public class Doorway : MonoBehaviour
{
	public GameObject destination;

	public Doorway()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER)
		{
			return;
		}
		GameActorPlayer component = other.gameObject.GetComponent<GameActorPlayer>();
		component.myTransform.position = this.destination.transform.position;
		// This loads Prefabs/FadeCam from Resources on every entry, so each use makes a new
		// instance.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/FadeCam") as GameObject);
		gameObject.transform.position = this.destination.transform.position;
	}

	private void Start()
	{
	}
}
