/*
 * Base for weapon triggers: a hit-effect prefab, an empty configure hook, and a prefixed pool
 * name.
 */
using UnityEngine;

public class GameTriggerWeapon : GameTrigger {
	public GameObject hitEffectPrefab;
	
	public virtual void configure(ActorWeapon weapon)
	{
	}
	
	protected string getHitEffectPoolName()
	{
		return "projectile_" + hitEffectPrefab.name;
	}
}
