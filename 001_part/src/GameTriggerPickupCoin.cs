/*
 * A pickup that adds coinAmount to the goal tracker and animates a pooled label showing that
 * amount, starting from the pickup's position on screen.
 */
using UnityEngine;

public class GameTriggerPickupCoin : GameTriggerPickup {
	public int coinAmount = 5;
	public GameObject prefabCoinCount;
	
	
	public override void onPickup(GameActorPlayer player)
	{
		myTransform = transform;
		if (player.audio != null)
		{
			player.audio.PlayOneShot(soundPickup);
		}
		
		hasExpired = true;
		
		GoalTracker.instance.collectCoins(coinAmount);
		
		GameObject overlay = ObjectPoolMgr.instance.retrieveAutoObject(prefabCoinCount);
		
		SimpleObject simpleObj = overlay.GetComponent<SimpleObject>();
		simpleObj.init();
		simpleObj.setLabelText(coinAmount.ToString());
		// The world position is converted to screen and then to GUI-relative coordinates, then
		// lowered by 0.2 in y before the label is placed.
		simpleObj.setPositionGuiRelative(simpleObj.screenToGui(Camera.main.WorldToScreenPoint(myTransform.position)) - new Vector2(0,0.2f) );
		simpleObj.animateToPositionGuiRelative(new Vector2(simpleObj.relPos.x,-0.1f), 0, 3);
		
		ObjectPoolMgr.instance.returnObject(overlay, 1f);
		
		cleanUp();
	}
	
}
