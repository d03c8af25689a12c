/*
 * Limits each enemy that enters this trigger and is not free-roaming to the trigger's x extent.
 */
using UnityEngine;

public class EnemyArea : MonoBehaviour
{
	public EnemyArea()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != EtGameMgr.LAYER_ENEMY)
		{
			return;
		}
		GameActorNpc component = other.gameObject.GetComponent<GameActorNpc>();
		if (component != null && !component.freeRoam)
		{
			// The limits are the collider's world bounds on x only.
			component.setMoveBounds(base.collider.bounds.min.x, base.collider.bounds.max.x);
		}
	}

	private void Start()
	{
	}
}
