/*
 * A pickup that heals the player by passing healthAmount, a positive value, to applyDamage.
 */
using UnityEngine;

public class GameTriggerPickupHealth : GameTriggerPickup {
	public int healthAmount = 30;
	
	public override void onPickup(GameActorPlayer player)
	{
		if (player.audio != null)
		{
			player.audio.PlayOneShot(soundPickup);
		}
		
		hasExpired = true;
		
		player.applyDamage(healthAmount);
		
		cleanUp();
	}
	
}
