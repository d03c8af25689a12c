/*
 * Uses the same rolling counter as for collected coins, but reads the saved evercoin total from
 * GameVarMgr and writes to a SimpleText. LevelCompleteGui calls updateValue to snap the counter
 * before it adds the level's coins, so the display then counts up.
 */
using UnityEngine;

public class CoinCounter : MonoBehaviour {
	
	private SimpleText displayText;
	
	private int displayedValue;
	private int currentValue;
	
	
	private void Start() {
		displayText = (SimpleText)GetComponent(typeof(SimpleText));
	}
	
	public void updateValue() {
		currentValue    = GameVarMgr.getInt(GameConfig.VAR_EVERCOINS);
		displayedValue  = currentValue;
		
		displayText.setText(displayedValue.ToString());
	}
	private void Update() {
		if (!displayText.isEnabled) return;
			
		currentValue = GameVarMgr.getInt(GameConfig.VAR_EVERCOINS);
		if (currentValue != displayedValue) {
			if (currentValue > displayedValue) displayedValue += calcStep(Mathf.Abs(currentValue - displayedValue));
			else displayedValue -= calcStep(Mathf.Abs(currentValue - displayedValue));
			
			displayText.setText(displayedValue.ToString());
		}
	}
	
	/// <summary>
	/// Returns 100, 10 or 1 depending on how far the shown value is from the real one.
	/// </summary>
	private int calcStep(int diff) {
		if (diff > 300) return 100;
		else if (diff > 100) return 10;
		else return 1;
	}
}
