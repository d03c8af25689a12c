/*
 * Drives the character selection screen. init creates one hidden model per prefab, and the
 * component tracks the chosen character and that character's outfit. setCharacter, onNextOutfit,
 * onPrevOutfit and onShow all finish in updateData. It writes the character to GameConfig and
 * applies the outfit material, then branches on the outfit. A locked outfit shows the outfit panel
 * and hides Play. An unlocked one stores and saves the outfit index and shows the weapon panel and
 * Play. characterModels, charId and charDesc must line up by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("CharacterCycle")]
public class CharacterCycle : SimpleObject {
	public GameObject[] characterModels;
	public SimpleText txtDesc;
	public SimpleText txtOutfitName;
	public SimpleGUIElement btnPlay;
	public WeaponUpgradeMgr weaponUpgradeMgr;
	public OutfitUpgradeMgr outfitUpgradeMgr;
	public IconConfigMgr iconConfigMgr;
		
	public static string GUI_WEAPONS = "GuiCharacterWeapons";
	public static string GUI_OUTFITS = "GuiCharacterOutfits";
	
	/// <summary>
	/// The same index addresses charDesc, characterModels and the three outfit variables, and
	/// CharacterInfo.dictCharacterInfo is keyed by these ids.
	/// </summary>
	public static string[] charId = {
		"Warrior",
		"Archer",
		"Wizard"
	};
	public static string[] charDesc = {
		"Sir Jorgin",
		"Arwick",
		"Taragorn"
	};
	
	/// <summary>
	/// currentIndex indexes charId, charDesc and objModels, while currentOutfitIndex indexes that
	/// character's listOutfits.
	/// </summary>
	protected int currentIndex = 0;
	protected int currentOutfitIndex = 0;
	protected int disableIndex = -1;
	/// <summary>
	/// Holds the instantiated models in characterModels order. init fills it once.
	/// </summary>
	protected List<GameObject> objModels = new List<GameObject>();
	

	// -----------------------------------------------------------------------
	private void Awake() {
		// updateData writes to GameConfig.instance, so when none exists a debug one is created
		// first.
		if ( GameConfig.instance == null ) {
			GameConfig.createDebugGame();
		}
		CharacterInfo.loadCharacterInfo();
		GameVarMgr.saveGameVars();
	}
	
	// -----------------------------------------------------------------------
	public override void init() {
		// The guard stops repeated init calls from instantiating a second set of models.
		if ( this.initialized ) {
			return;
		}
		base.init();
		for ( int i = 0; i < characterModels.Length; i++ ) {
			objModels.Add( GameObject.Instantiate( characterModels[i] ) as GameObject );
			// Every model starts inactive until it is selected.
			GameUtil.setActiveRecursively( objModels[i], false );
		}
		
		BtnSelectCharacter[] buttons = GameObject.FindObjectsOfType(typeof(BtnSelectCharacter)) as BtnSelectCharacter[];
		for ( int i = 0; i < buttons.Length; i++ ) {
			buttons[i].configure( iconConfigMgr );
		}
	}

	// -----------------------------------------------------------------------
	protected void retrieveCharacterOutfitIndex() {
		// Indices 0 to 2 map to the warrior, archer and wizard outfit variables. Any other index
		// leaves currentOutfitIndex unchanged.
		if ( currentIndex == 0 ) {
			currentOutfitIndex = GameVarMgr.getInt( GameConfig.VAR_OUTFIT_WARRIOR );
		}
		else if ( currentIndex == 1 ) {
			currentOutfitIndex = GameVarMgr.getInt( GameConfig.VAR_OUTFIT_ARCHER );
		}
		else if ( currentIndex == 2 ) {
			currentOutfitIndex = GameVarMgr.getInt( GameConfig.VAR_OUTFIT_WIZARD );
		}
	}
	
	// -----------------------------------------------------------------------
	protected void storeCharacterOutfitIndex() {
		// updateData calls this only for unlocked outfits, so an outfit that is still locked is
		// never saved as the character's choice.
		if ( currentIndex == 0 ) {
			GameVarMgr.setInt( GameConfig.VAR_OUTFIT_WARRIOR, currentOutfitIndex );
		}
		else if ( currentIndex == 1 ) {
			GameVarMgr.setInt( GameConfig.VAR_OUTFIT_ARCHER, currentOutfitIndex );
		}
		else if ( currentIndex == 2 ) {
			GameVarMgr.setInt( GameConfig.VAR_OUTFIT_WIZARD, currentOutfitIndex );
		}
	}
	
	// -----------------------------------------------------------------------
	public void setCharacter( string s ) {		
		// An unknown id keeps the previous currentIndex.
		for ( int i = 0; i < charId.Length; i++ ) {
			if ( charId[i] == s ) {
				currentIndex = i;
				break;
			}
		}
		
		// Deactivates the model currently held in myObject before the new one is set.
		GameUtil.setActiveRecursively( myObject, false );
		// The saved outfit must be loaded before updateData uses it to index the new character's
		// listOutfits.
		retrieveCharacterOutfitIndex();
		GameObject model = objModels[currentIndex];
		
		SimpleGUI.instance.hideElementsWithTag( GUI_WEAPONS );
		
		setObject( model );
		updateData();
	}
	
	// -----------------------------------------------------------------------
	public void onNextOutfit() {
		CharacterInfo cInfo = CharacterInfo.dictCharacterInfo[ charId[currentIndex] ];
		currentOutfitIndex++;
		// Wraps around. For example, with 3 outfits index 2 goes to 0, and onPrevOutfit wraps 0
		// back to 2.
		if ( currentOutfitIndex >= cInfo.listOutfits.Count ) {
			currentOutfitIndex = 0;
		}
		updateData();
	}

	// -----------------------------------------------------------------------
	public void onPrevOutfit() {
		CharacterInfo cInfo = CharacterInfo.dictCharacterInfo[ charId[currentIndex] ];
		currentOutfitIndex--;
		if ( currentOutfitIndex < 0 ) {
			currentOutfitIndex = cInfo.listOutfits.Count - 1;
		}
		updateData();
	}

	// -----------------------------------------------------------------------
	public override void onShow() {
		GameObject model = objModels[currentIndex];
		setObject( model );
		retrieveCharacterOutfitIndex();
		updateData();
		if ( this.myRenderer != null ) {
			myRenderer.enabled = true;
			calcScreenRect();
		}
		GameConfig.instance.reportPendingAchievements();
	}
	
	// -----------------------------------------------------------------------
	public void updateData() {
		// Runs before the locked check, so GameConfig names the displayed character even while
		// Play is hidden.
		GameConfig.instance.character = charId[currentIndex];
		txtDesc.setText( charDesc[currentIndex] );
		CharacterInfo cInfo = CharacterInfo.dictCharacterInfo[ charId[currentIndex] ];
		OutfitInfo outfitInfo = cInfo.listOutfits[ currentOutfitIndex ];
		// Replaces the material on the model's first skinned mesh with the one loaded from
		// Resources under Outfits by the outfit's materialName.
		SkinnedMeshRenderer smr = myObject.GetComponentInChildren<SkinnedMeshRenderer>();
		smr.material = Resources.Load( "Outfits/" + outfitInfo.materialName ) as Material;
		
		txtOutfitName.setText( outfitInfo.outfitName );
		
		outfitUpgradeMgr.updateAchievements( cInfo );
		
		// Locked outfit: both panels are hidden, then only the outfit panel is shown with this
		// outfit's unlock contents, and Play is hidden.
		if ( outfitInfo.isUnlocked() == false ) {
			SimpleGUI.instance.hideElementsWithTag( GUI_WEAPONS );
			SimpleGUI.instance.hideElementsWithTag( GUI_OUTFITS );
			
			SimpleGUI.instance.showElementsWithTag( GUI_OUTFITS );
			outfitUpgradeMgr.refreshContents( charId[currentIndex], currentOutfitIndex );
			btnPlay.hide( false );
		}		
		else {
			// Unlocked outfit: only this branch stores and saves the outfit index. It then shows
			// the weapon panel and Play and refreshes the weapons for the character.
			storeCharacterOutfitIndex();
			GameVarMgr.saveGameVars();
			SimpleGUI.instance.hideElementsWithTag( GUI_OUTFITS );
			SimpleGUI.instance.showElementsWithTag( GUI_WEAPONS );
			
			btnPlay.show( false );
			weaponUpgradeMgr.refreshContents( charId[currentIndex] );
		}
	}
	

}
