/*
 * Builds a static catalog of playable characters, keyed "Warrior", "Archer" and "Wizard", holding
 * movement stats, sound pools, weapon upgrade paths and outfits. Progress is not kept on these
 * objects. A weapon path's level is a GameVarMgr int named after the path, where -1 means locked
 * and 0 upward indexes its levels; an outfit's ownership is a GameVarMgr bool named after the
 * outfit. configure copies a character's stats into a player actor and fills the weapon wheel with
 * unlocked paths, plus the character wheel when that object exists. resetData relocks everything
 * except each character's first path and first outfit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// outfitName doubles as the GameVarMgr key, so outfit names must differ across all characters.
/// </summary>
public class OutfitInfo {
	public string outfitName;
	public string outfitDesc;
	public string materialName;
	
	public OutfitInfo(string name, string matName, string desc) {
		outfitName = name;
		materialName = matName;
		outfitDesc = desc;
	}
	
	public int getCost() {
		// The price is the same for every outfit.
		return 1200;
	}
	
	public bool isUnlocked() {
		return GameVarMgr.getBool(outfitName);
	}
	
	public void unlock() {
		GameVarMgr.setBool(outfitName, true);
	}
	
	public void reset() {
		GameVarMgr.setBool(outfitName, false);
	}
}

/// <summary>
/// One level of a weapon path. upgradeCost is the price of reaching this level.
/// </summary>
public class WeaponInfo {
	public string prefabName;
	public int upgradeCost;
	public string upgradeDesc;
	
	public WeaponInfo(int upgradeCost, string prefabName) {
		this.prefabName = prefabName;
		this.upgradeCost = upgradeCost;
	}
	
	public void setUpgradeDesc(string s) {
		upgradeDesc = s;
	}
}

public class WeaponUpgradePath {
	public string baseName;
	public string baseDesc;
	public List<WeaponInfo> listWeaponInfo = new List<WeaponInfo>();
	public int iconId;
	
	public WeaponUpgradePath (string name, int iconId, string baseDesc) {
		baseName = name;
		this.iconId = iconId;
		this.baseDesc = baseDesc;
	}
	
	public void addUpgrade(int cost, string prefabName) {
		WeaponInfo iWeapon = new WeaponInfo(cost, prefabName);
		listWeaponInfo.Add(iWeapon);
	}
	
	/// <summary>
	/// A stored value of -1 means locked; 0, 1 and 2 mean unlocked at that level.
	/// </summary>
	public bool isUnlocked() {
		if (getCurrentPathIndex() > -1) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The level is written only when the path is locked, so a path already at level 2 is never
	/// reset to 0.
	/// </summary>
	public void unlock() {
		if (!isUnlocked()) {
			GameVarMgr.setInt(baseName, 0);
		}
	}
	
	public void lockWeapon() {
		GameVarMgr.setInt(baseName, -1);
	}
	
	/* goal indicies in this path */
	public int getCurrentPathIndex() {
		return GameVarMgr.getInt(baseName);
	}
	
	public bool canUpgrade() {
		// With three levels, index 0 or 1 gives true and index 2 gives false.
		if (getCurrentPathIndex() < listWeaponInfo.Count-1) {
			return true;
		}
		return false;
	}
	
	public void upgrade() {
		GameVarMgr.setInt(baseName, getCurrentPathIndex()+1);
	}
	
	public string getCurrentPrefabName() {
		// Needs an unlocked path; at -1 the list index is out of range.
		return listWeaponInfo[getCurrentPathIndex()].prefabName;
	}
	
	public string getBasePrefabName() {
		return listWeaponInfo[0].prefabName;
	}
	
	/* only useful if it can be upgraded */
	public int getCurrentUpgradeCost() {
		// At level 0 of "Longsword" this returns 500. On a locked path (-1) it returns the first
		// level's cost, such as 300 for "Dagger". At the last level the index is out of range, so
		// call canUpgrade first.
		return listWeaponInfo[getCurrentPathIndex()+1].upgradeCost;
	}
}

public class CharacterInfo
{
	public bool canDoubleJump;
	/// <summary>
	/// These are defaults; loadCharacterInfo overrides some of them for each character.
	/// </summary>
	public float moveSpeed = 4.0f;
	public float jumpPower = 18.0f;
	public float gravity = -32.0f;
	public float gravityFactor = 0.5f;
	public float damageFactor = 1.0f;
	
	public List<WeaponUpgradePath> listUpgrades = new List<WeaponUpgradePath>();
	public List<OutfitInfo> listOutfits = new List<OutfitInfo>();
	
	public SoundPoolCombatSource.PoolId combatSourcePool;
	public SoundPoolCombatTarget.PoolId combatTargetPool;
	public GameConfig.AchievementId outfitAchId;
	
	public static Dictionary<string, CharacterInfo> dictCharacterInfo = new Dictionary<string, CharacterInfo>();
	
	public CharacterInfo ()
	{
	}
	
	/// <summary>
	/// Set before building, so a second call returns early instead of failing on duplicate
	/// dictionary keys.
	/// </summary>
	public static bool initialized = false;
	public static void loadCharacterInfo () {
		
		if (initialized) {
			return;
		}
		initialized = true;
		
		// Warrior
		CharacterInfo info = new CharacterInfo();
		
		info.canDoubleJump = false;
		info.moveSpeed = 4.0f;
		info.damageFactor = 0.5f;
			info.gravity = -50.0f;
			info.jumpPower = 21.0f;
			info.gravityFactor = 50.0f;
			
		info.combatSourcePool = SoundPoolCombatSource.PoolId.HUMAN;
		info.combatTargetPool = SoundPoolCombatTarget.PoolId.WARRIOR;
		
		info.outfitAchId = GameConfig.AchievementId.WarriorOutfits;
		
		// paths
		WeaponUpgradePath upgradePath = new WeaponUpgradePath("Longsword", 0, "A trusted weapon");
		// Registered with -1, meaning locked, before unlock reads the value.
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(0, "medium-sword1");
		upgradePath.addUpgrade(500, "medium-sword2");
		upgradePath.addUpgrade(1000, "medium-sword3");
		// Only each character's first path is unlocked at load, and the other paths keep their
		// stored levels.
		upgradePath.unlock();
		info.addWeaponUpgradePath(upgradePath);
			
		upgradePath = new WeaponUpgradePath("Dagger", 1, "Quick and deadly strikes.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(300, "dagger1");
		upgradePath.addUpgrade(700, "dagger2");
		upgradePath.addUpgrade(1000, "dagger3");
		info.addWeaponUpgradePath(upgradePath);
		
		upgradePath = new WeaponUpgradePath("Oil Flask", 2, "Toasted bad guys.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(400, "throwingOil1");
		upgradePath.addUpgrade(800, "throwingOil2");
		upgradePath.addUpgrade(1200, "throwingOil3");
		info.addWeaponUpgradePath(upgradePath);
		
		// outfits
		info.addOutfitInfo(new OutfitInfo("Rusty Plate", "warriorBasic", "The warrior's classic garb."));
		info.addOutfitInfo(new OutfitInfo("Spartan", "warriorSpartan", "Once more unto the breach, dear friends, once more!"));
		info.addOutfitInfo(new OutfitInfo("Gladiator", "warriorGladiator", "Glory! Wealth! Will do anything for applause."));
		info.addOutfitInfo(new OutfitInfo("Barbarian", "warriorBarbarian", "GGGRRAAAAHHH!!!"));
		info.addOutfitInfo(new OutfitInfo("Knight", "warriorKnight", "Chivalry lives, at least in fairy tales."));
		info.addOutfitInfo(new OutfitInfo("Drunkard", "warriorDrunkard", "Every old knight needs a frothy mug of ale."));
		
		dictCharacterInfo.Add("Warrior", info);
		
		/* ELF */
		info = new CharacterInfo();
		
		info.canDoubleJump = true;
		info.moveSpeed = 4.5f;
		info.damageFactor = 0.75f;
			info.gravityFactor = 50.0f;
			
		info.combatSourcePool = SoundPoolCombatSource.PoolId.ELF;
		info.combatTargetPool = SoundPoolCombatTarget.PoolId.ELF;
		
		info.outfitAchId = GameConfig.AchievementId.ElfOutfits;
		
		upgradePath = new WeaponUpgradePath("Longbow", 4, "Stick your enemies from afar.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(0, "longbow1");
		upgradePath.addUpgrade(500, "longbow2");
		upgradePath.addUpgrade(1000, "longbow3");
		upgradePath.unlock();
		info.addWeaponUpgradePath(upgradePath);
		
		upgradePath = new WeaponUpgradePath("Shortsword", 5, "For close quarters.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(200, "shortsword1");
		upgradePath.addUpgrade(600, "shortsword2");
		upgradePath.addUpgrade(900, "shortsword3");
		info.addWeaponUpgradePath(upgradePath);
		
		upgradePath = new WeaponUpgradePath("Throwing Knife", 6, "Sharp and pointy. Ouch.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(500, "throwingKnife1");
		upgradePath.addUpgrade(800, "throwingKnife2");
		upgradePath.addUpgrade(1200, "throwingKnife3");
		info.addWeaponUpgradePath(upgradePath);
		
		info.addOutfitInfo(new OutfitInfo("Merry Man", "elfBasic", "The elf's classic garb."));
		info.addOutfitInfo(new OutfitInfo("Ninja", "elfNinja", "Silent. Deadly. Socially awkward."));
		info.addOutfitInfo(new OutfitInfo("Prince", "elfPrince", "Kiss the royal boot of smackdown."));
		info.addOutfitInfo(new OutfitInfo("Convict", "elfBathrobe", "Jailbird flies free, wants to prove innocence. Tonight at 11."));
		info.addOutfitInfo(new OutfitInfo("Hippie", "elfHippie", "Peace and love, but not for the undead."));
		info.addOutfitInfo(new OutfitInfo("Christmas Elf", "elfChristmas", "Never home for the holidays."));
		
		dictCharacterInfo.Add("Archer", info);
		
		// Wizard
		info = new CharacterInfo();
		
		info.gravityFactor = 0.1f;
		info.canDoubleJump = false;
		info.moveSpeed = 4.25f;
		info.damageFactor = 1.0f;
			
		info.combatSourcePool = SoundPoolCombatSource.PoolId.WIZARD;
		info.combatTargetPool = SoundPoolCombatTarget.PoolId.WIZARD;
		
		info.outfitAchId = GameConfig.AchievementId.WizardOutfits;
		
		upgradePath = new WeaponUpgradePath("Fire Staff", 8, "Lot o' hot.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(0, "staffFire1");
		upgradePath.addUpgrade(500, "staffFire2");
		upgradePath.addUpgrade(1000, "staffFire3");
		upgradePath.unlock();
		info.addWeaponUpgradePath(upgradePath);
		
		upgradePath = new WeaponUpgradePath("Emerald Staff", 9, "Hail to the king!");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(200, "staffIce1");
		upgradePath.addUpgrade(800, "staffIce2");
		upgradePath.addUpgrade(1200, "staffIce3");
		info.addWeaponUpgradePath(upgradePath);
		
		upgradePath = new WeaponUpgradePath("Lightning Staff", 10, "Make bad guys crispy.");
		GameVarMgr.registerInt(upgradePath.baseName, -1, true, true);
		upgradePath.addUpgrade(400, "staffLightning1");
		upgradePath.addUpgrade(800, "staffLightning2");
		upgradePath.addUpgrade(1200, "staffLightning3");
		info.addWeaponUpgradePath(upgradePath);
		
		// outfits
		info.addOutfitInfo(new OutfitInfo("Befuddled", "wizardBasic", "The wizard's classic garb."));
		info.addOutfitInfo(new OutfitInfo("Priest", "wizardPriest", "Repent or feel the wrath."));
		info.addOutfitInfo(new OutfitInfo("Dreadmage", "wizardDreadmage", "Prepare for pwnage."));
		info.addOutfitInfo(new OutfitInfo("Hermit", "wizardHermit", "Wake me up when it's nap time."));
		info.addOutfitInfo(new OutfitInfo("Vagrant", "wizardHobo", "A penny for your life, foul beast!"));
		info.addOutfitInfo(new OutfitInfo("Druid", "wizardJedi", "Survival of the smartest."));
		
		dictCharacterInfo.Add("Wizard", info);
		
		// this has to happen on each load, not only when allocated through new data
		registerOutfitGameVars();
		
	}
	
	/// <summary>
	/// Each character's first outfit defaults to owned and the rest to not owned; for the Warrior,
	/// "Rusty Plate" is true and "Spartan" onward are false.
	/// </summary>
	protected static void registerOutfitGameVars () {
		foreach (string charName in dictCharacterInfo.Keys) {
			CharacterInfo charInfo = dictCharacterInfo[charName];
			int index = 0;
			foreach (OutfitInfo outfitInfo in charInfo.listOutfits) {
				bool val = false;
				if (index == 0) {
					val = true;
				}
				GameVarMgr.registerBool(outfitInfo.outfitName, val, true, true);
				index++;
			}
		}
	}
	
	/// <summary>
	/// Every path is locked and every outfit cleared, then index 0 of each list is unlocked; this
	/// relies on each character having at least one path and one outfit. Achievements are reset
	/// only when Game Center is available and the player is authenticated.
	/// </summary>
	public static void resetData () {
		loadCharacterInfo();
		
		foreach (string charName in dictCharacterInfo.Keys) {
			CharacterInfo charInfo = dictCharacterInfo[charName];
			
			foreach (WeaponUpgradePath iPath in charInfo.listUpgrades) {
				iPath.lockWeapon();
			}
			
			foreach (OutfitInfo iOutfit in charInfo.listOutfits) {
				iOutfit.reset();
			}
			
			charInfo.listUpgrades[0].unlock();
			charInfo.listOutfits[0].unlock();
		}
		
		if (GameCenterBinding.isGameCenterAvailable() && GameCenterBinding.isPlayerAuthenticated()) {
			GameCenterBinding.resetAchievements();
		}
	}
	
	public void addWeaponUpgradePath(WeaponUpgradePath path) {
		listUpgrades.Add(path);
	}
	
	public void addOutfitInfo(OutfitInfo outfit) {
		listOutfits.Add(outfit);
	}
	
	/// <summary>
	/// Keeps the order of listUpgrades, so the first unlocked path comes first.
	/// </summary>
	public List<WeaponUpgradePath> getEnabledWeaponPaths() {
		List<WeaponUpgradePath> listOfPaths = new List<WeaponUpgradePath>();
		
		foreach (WeaponUpgradePath iPath in listUpgrades) {
			if (iPath.isUnlocked()) {
				MonoBehaviour.print("Enabled weapon path: "+iPath.baseName);
				listOfPaths.Add(iPath);
			}
		}
		
		return listOfPaths;
	}
	
	public void configure (GameActorPlayer actor) {
		
		// set player activ parameters
		actor.baseSpeed = moveSpeed;
		actor.jumpPower = jumpPower;
		actor.gravity = gravity;
		actor.gravityFactor = gravityFactor;
		actor.canDoubleJump = canDoubleJump;
		actor.damageFactor = damageFactor;
		
		actor.combatSourcePoolId = combatSourcePool;
		actor.combatTargetPoolId = combatTargetPool;
		
		// add player weapon gui
		SelectWheel wheelWeapon = GameObject.Find("WeaponWheel").GetComponent<SelectWheel>();
		wheelWeapon.clearElements();
		List<WeaponUpgradePath> listPath = getEnabledWeaponPaths();
		foreach (WeaponUpgradePath iPath in listPath) {
			GameObject objIcon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("gui/iconWeaponWheel") as GameObject);
			SimpleQuad iquad = objIcon.GetComponent<SimpleQuad>();
			iquad.init();
			// The icon carries the prefab name of the path's current level.
			iquad.elemData2 = iPath.getCurrentPrefabName();
			EtGameMgr.getInstance().iconConfigMgr.configure(iquad, iPath.iconId);
			wheelWeapon.addElement(iquad);
		}
		wheelWeapon.setCurrentIndex(0);
		// The first unlocked path becomes the equipped weapon, so at least one path must be
		// unlocked.
		actor.setPlayerWeapon(listPath[0].getCurrentPrefabName());
		
		// if in game, not in menu
		GameObject objCharWheel = GameObject.Find("CharacterWheel");
		if (objCharWheel != null) {
		
			// add character element in main game
			wheelWeapon = objCharWheel.GetComponent<SelectWheel>();
			// The three character icons are added only once; character i gets icon id 12+i and its
			// id from CharacterCycle.charId.
			if (wheelWeapon.getNumElements() < 1) {
				for (int i = 0; i < 3; i++) {
					GameObject objIcon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("gui/iconCharacterWheel") as GameObject);
					SimpleQuad iquad = objIcon.GetComponent<SimpleQuad>();
					iquad.init();
					iquad.elemData2 = CharacterCycle.charId[i];
					EtGameMgr.getInstance().iconConfigMgr.configure(iquad, 12+i);
					wheelWeapon.addElement(iquad);
				}
			}
			
			// this needs to happen even when reloading level, since character selection might change.
			for (int i = 0; i < 3; i++) {
				// If no icon matches the configured character, the wheel keeps its current index.
				if (wheelWeapon.getElementAtIndex(i).elemData2 == GameConfig.instance.character) {
					wheelWeapon.setCurrentIndex(i);
				}
			}
		}
		
	}
}
