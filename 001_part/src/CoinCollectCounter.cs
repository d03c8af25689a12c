/*
 * Shows GoalTracker's collected-coin count on a SimpleGUIElement label, moving the shown number
 * one step per frame toward the real count while the element is enabled. updateValue jumps
 * straight to the current count.
 */
using UnityEngine;

public class CoinCollectCounter : MonoBehaviour {
	
	private SimpleGUIElement elem;
	
	private int displayedValue;
	private int currentValue;
	
	private void Start() {
		elem = (SimpleGUIElement)GetComponent(typeof(SimpleGUIElement));
	}
	
	public void updateValue() {
		currentValue    = GoalTracker.instance.coinsCollected;
		displayedValue  = currentValue;
		
		elem.setLabelText(displayedValue.ToString());
	}
	private void Update() {
		if (!elem.isEnabled) return;
			
		currentValue = GoalTracker.instance.coinsCollected;
		if (currentValue != displayedValue) {
			if (currentValue > displayedValue) displayedValue += calcStep(Mathf.Abs(currentValue - displayedValue));
			else displayedValue -= calcStep(Mathf.Abs(currentValue - displayedValue));
			
			elem.setLabelText(displayedValue.ToString());
		}
	}
	
	/// <summary>
	/// Step size depends on the gap: 450 moves 100 per frame, 150 moves 10, and 100 or less moves
	/// 1, so the shown number never passes the target.
	/// </summary>
	private int calcStep(int diff) {
		if (diff > 300) return 100;
		else if (diff > 100) return 10;
		else return 1;
	}
}
