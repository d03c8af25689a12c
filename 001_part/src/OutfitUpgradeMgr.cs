/*
 * Drives the outfit-unlock panel. refreshContents fills in the description, cost and unlock button
 * for one outfit. The UnlockOutfit event spends evercoins to unlock that outfit, or shows the coin
 * message if the player is short. The class registers as its container's listener but leaves those
 * callbacks empty, and updateAchievements reports unlocked-outfit percentages.
 */
using UnityEngine;

public class OutfitUpgradeMgr : SimpleEventHandler,ContainerListener {
	
	public CharacterCycle characterCycle;
	
	public SimpleText elemTextDesc;
	public SimpleGUIElement elemUnlockCost;
	public SimplePushButton btnUnlock;
	
	
	protected string characterId;
	
	protected SimpleGUIContainer myContainer;
	
	
	private void Start() {
		myContainer = (SimpleGUIContainer)GetComponent(typeof(SimpleGUIContainer));
		if (myContainer != null) myContainer.setContainerListener(this);
	}
	
	public void selectionChanged(SimpleGUIContainer container) {
	}
	protected virtual void onSelect() {
	}

	public void preShowContents(SimpleGUIContainer container) {
	}
	public void postShowContents(SimpleGUIContainer container) {
	}
	public void preHideContents(SimpleGUIContainer container) {
	}
	
	
	public void refreshContents(string characterId, int outfitIndex) {
		// Reloads character data first, then stores characterId, which onEvent later needs to look
		// up the same character.
		CharacterInfo.loadCharacterInfo();
		
		this.characterId = characterId;
		CharacterInfo ci = CharacterInfo.dictCharacterInfo[characterId];
		OutfitInfo oi = ci.listOutfits[outfitIndex];
		
		elemTextDesc.setText(oi.outfitDesc);
		btnUnlock.setLabelText("Unlock");
		btnUnlock.elemData2 = oi.outfitName;
		btnUnlock.elemInt = outfitIndex;
		elemUnlockCost.setLabelText(oi.getCost().ToString());
		
		if (oi.isUnlocked()) {
			characterCycle.updateData();
		}
	}
	
	public override void onEvent(SimpleGUIElement elem) {
		if (elem.elemData1 == "UnlockOutfit") {
			// The index comes from btnUnlock.elemInt, which refreshContents sets.
			int outfitIndex = elem.elemInt;
			
			CharacterInfo ci = CharacterInfo.dictCharacterInfo[characterId];
			OutfitInfo oi = ci.listOutfits[outfitIndex];
			
			if (!oi.isUnlocked()) {
				// Unlocks, deducts the cost, then saves. An outfit that is already unlocked skips
				// all of this and only refreshes the panel.
				if (GameConfig.instance.hasCoins(oi.getCost())) {
					oi.unlock();
					GameVarMgr.modifyInt(GameConfig.VAR_EVERCOINS,-oi.getCost());
					
					GameVarMgr.saveGameVars();
					
				} else {
					SimpleGUI.instance.showOnlyElementsWithTag("GuiMessageCoins");
					return;
				}
			}
			
			refreshContents(characterId,outfitIndex);
		}
	}
	
	public void updateAchievements(CharacterInfo charInfo) {
		int outfitCount = 0;
		for (int j = 0; j < charInfo.listOutfits.Count; j++) {
			if (charInfo.listOutfits[j].isUnlocked()) outfitCount++;
		}
		// Example: with 3 of 8 outfits unlocked, the result is 37.5, which is reported as 38.
		float percent = (float)outfitCount / (float)charInfo.listOutfits.Count * 100.0f;
		GameConfig.instance.reportAchievement(charInfo.outfitAchId,Mathf.RoundToInt(percent));
		
		
		// A second pass counts outfits across every character for the all-outfits achievement.
		int allOutfitCount = 0;
		outfitCount = 0;
		foreach (string s in CharacterInfo.dictCharacterInfo.Keys) {
			CharacterInfo ci = CharacterInfo.dictCharacterInfo[s];
			allOutfitCount += ci.listOutfits.Count;
			
			foreach (OutfitInfo oi in ci.listOutfits) {
				if (oi.isUnlocked()) outfitCount++;
			}
		}
		percent = (float)outfitCount / (float)allOutfitCount * 100.0f;
		GameConfig.instance.reportAchievement(GameConfig.AchievementId.AllOutfits,Mathf.RoundToInt(percent));
	}
}
