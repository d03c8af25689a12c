/*
 * Stores this trigger's position as the manager's respawn point whenever a player-layer collider
 * enters it.
 */
using UnityEngine;

public class GameTriggerCheckpoint : GameTrigger
{
	void Start()
	{
		addTriggerFilter (new TriggerFilterLayer(EtGameMgr.LAYER_PLAYER));
	}

	public override void onGameTriggerEnter(Collider other)
	{
		EtGameMgr.getInstance().respawnPos = transform.position;
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube (transform.position, Vector3.one);
	}
}
