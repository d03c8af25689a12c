// The Shop: CharacterCycle with the three character models, the weapon and outfit panels, the coin message, and
// HandleIAP with its status and buy-coins groups; the outfit materials it and the player load from Resources are blank.
using UnityEngine;

namespace Example
{
	public static class ShopScene
	{
		public const string Name = "Shop";

		/// <summary>
		/// Six outfits for each character, grouped by the character prefix. Register turns each one
		/// into a resource "Outfits/&lt;name&gt;" that gives a blank material.
		/// </summary>
		static readonly string[] outfits =
		{
			"warriorBasic", "warriorSpartan", "warriorGladiator", "warriorBarbarian", "warriorKnight", "warriorDrunkard",
			"elfBasic", "elfNinja", "elfPrince", "elfBathrobe", "elfHippie", "elfChristmas",
			"wizardBasic", "wizardPriest", "wizardDreadmage", "wizardHermit", "wizardHobo", "wizardJedi",
		};

		/// Coins each buy button carries in elemInt (an inspector value; the store does not say).
		public static readonly int[] CoinPacks = { 500, 1200, 2500, 6000, 13000, 30000 };

		public static void Register()
		{
			EngineHost.RegisterScene(Name, Build);
			foreach (string m in outfits)
			{
				// Each registered lambda keeps its own outfit name, so every resource builds a
				// material named for its own outfit.
				string material = m;
				EngineHost.RegisterResource("Outfits/" + material, () => SceneKit.Blank(material));
			}
		}

		public static void Build()
		{
			SceneKit.MainCamera(null);
			SceneKit.Obj("SimpleGUI").AddComponent<SimpleGUI>();
			SceneKit.Obj("ObjectPoolMgr").AddComponent<ObjectPoolMgr>();
			// Adds music only when the scene has no MusicMgr yet.
			MenuOptions.Music();
			SceneKit.Text(null, "TxtAchievement", "", 0.5f, 0.1f, "GuiAchievement", false);
			IconConfigMgr icons = SceneKit.Obj("IconConfigMgr").AddComponent<IconConfigMgr>();
			// The icon material gets a 512x512 texture of its own, so the icons have a main
			// texture to use.
			icons.iconMaterial = SceneKit.Blank("icons");
			icons.iconMaterial.mainTexture = new Texture2D(512, 512);
			// HandleIAP is created early because several buttons below use its object as their
			// handler. Its txtStatus and cycle are filled in further down.
			HandleIAP iap = SceneKit.Obj("HandleIAP").AddComponent<HandleIAP>();

			// Choose character: Play first, so a shown group shows Play before CharacterCycle decides on it.
			SimpleGUIContainer choose = SceneKit.Group(HandleIAP.TAG_GUI_CHOOSE_CHARACTER, true);
			SimplePushButton play = SceneKit.Button(choose, "BtnPlay", "Play", null, 0f, 0.42f);
			play.gameObject.AddComponent<BtnPlay>().prefabFadeout = EngineHost.Prefab(() => new GameObject("Fadeout"));
			// The select buttons come before CharacterCycle: its init sets their icons, so they must be built first.
			BtnSelectCharacter[] selects = new BtnSelectCharacter[CharacterCycle.charId.Length];
			// Stacks the select buttons at x -0.35 with y = -0.42 + 0.12 * i. For three characters
			// that gives y of -0.42, -0.30 and -0.18, with iconId 12, 13 and 14.
			for (int i = 0; i < selects.Length; i++)
			{
				selects[i] = SceneKit.Button(choose, "Btn" + CharacterCycle.charId[i], CharacterCycle.charId[i], null, -0.35f, -0.42f + 0.12f * i).gameObject.AddComponent<BtnSelectCharacter>();
				selects[i].characterId = CharacterCycle.charId[i];
				selects[i].iconId = 12 + i;
			}
			// CharacterCycle is a child of the choose group and carries its tag, so showing or
			// hiding the group reaches it too.
			CharacterCycle cycle = SceneKit.Obj("CharacterCycle", choose.transform, choose.tag).AddComponent<CharacterCycle>();
			cycle.relPos = new Vector2(0f, -0.2f);
			cycle.iconConfigMgr = icons;
			cycle.btnPlay = play;
			cycle.txtDesc = SceneKit.Text(choose.transform, "TxtCharDesc", "", 0f, -0.42f, choose.tag, true);
			cycle.txtOutfitName = SceneKit.Text(choose.transform, "TxtOutfitName", "", 0f, 0.06f, choose.tag, true);
			cycle.characterModels = new GameObject[CharacterCycle.charId.Length];
			for (int i = 0; i < selects.Length; i++)
			{
				string id = CharacterCycle.charId[i];
				// id is declared inside the loop, so each factory builds its own character's
				// model. Each model is a root object named "<id>Model" with a child "<id>Body"
				// that holds a SkinnedMeshRenderer.
				cycle.characterModels[i] = EngineHost.Prefab(() =>
				{
					GameObject model = new GameObject(id + "Model");
					SceneKit.Obj(id + "Body", model.transform).AddComponent<SkinnedMeshRenderer>();
					return model;
				});
				// The select buttons can only be linked here, once the cycle exists, even though
				// they were built before it.
				selects[i].cycle = cycle;
			}
			SceneKit.Button(choose, "BtnPrevOutfit", "<", null, -0.35f, 0.18f).gameObject.AddComponent<BtnNextOutfit>().reverse = true;
			SceneKit.Button(choose, "BtnNextOutfit", ">", null, 0f, 0.18f).gameObject.AddComponent<BtnNextOutfit>();
			// Gives the cycle to both outfit buttons, previous and next, since the search covers
			// every BtnNextOutfit under the choose group.
			foreach (BtnNextOutfit b in choose.GetComponentsInChildren<BtnNextOutfit>()) b.charCycle = cycle;
			SceneKit.Text(choose.transform, "TxtCoins", "0", -0.35f, 0.3f, choose.tag, true).gameObject.AddComponent<CoinCounter>();
			// This button's handler is HandleIAP, with "BuyEvercoins" as its data.
			Button(choose, "BtnBuyCoins", "Buy coins", "BuyEvercoins", -0.35f, 0.42f, iap.gameObject);

			// Weapons of the chosen character (WeaponUpgradeMgr listens to its container).
			SimpleGUIContainer weapons = SceneKit.Group(CharacterCycle.GUI_WEAPONS, false);
			// WeaponUpgradeMgr sits on the group's own object. The Upgrade, Previous and Next
			// buttons all point their handler there.
			WeaponUpgradeMgr wm = weapons.gameObject.AddComponent<WeaponUpgradeMgr>();
			wm.txtName = SceneKit.Text(weapons.transform, "TxtWeaponName", "", 0.35f, -0.42f, weapons.tag, false);
			wm.elemWeapon = SceneKit.Obj("ObjWeapon", weapons.transform, weapons.tag).AddComponent<SimpleObject>();
			wm.elemWeapon.relPos = new Vector2(0.35f, -0.3f);
			wm.txtDesc = SceneKit.Text(weapons.transform, "TxtWeaponDesc", "", 0.35f, -0.18f, weapons.tag, false);
			wm.elemUpgradeCost = SceneKit.Text(weapons.transform, "TxtUpgradeCost", "", 0.35f, -0.06f, weapons.tag, false);
			wm.btnUpgrade = Button(weapons, "BtnUpgrade", "Upgrade", "Upgrade", 0.35f, 0.06f, weapons.gameObject);
			Button(weapons, "BtnPrevWeapon", "Previous weapon", "PrevWeapon", 0.35f, 0.18f, weapons.gameObject);
			Button(weapons, "BtnNextWeapon", "Next weapon", "NextWeapon", 0.35f, 0.3f, weapons.gameObject);
			cycle.weaponUpgradeMgr = wm;

			// Unlock panel of a locked outfit.
			SimpleGUIContainer outfitPanel = SceneKit.Group(CharacterCycle.GUI_OUTFITS, false);
			// OutfitUpgradeMgr and the cycle refer to each other: om.characterCycle is set here,
			// and cycle.outfitUpgradeMgr is set below.
			OutfitUpgradeMgr om = outfitPanel.gameObject.AddComponent<OutfitUpgradeMgr>();
			om.characterCycle = cycle;
			om.elemTextDesc = SceneKit.Text(outfitPanel.transform, "TxtOutfitDesc", "", 0.35f, -0.18f, outfitPanel.tag, false);
			om.elemUnlockCost = SceneKit.Text(outfitPanel.transform, "TxtUnlockCost", "", 0.35f, -0.06f, outfitPanel.tag, false);
			om.btnUnlock = Button(outfitPanel, "BtnUnlockOutfit", "Unlock", "UnlockOutfit", 0.35f, 0.06f, outfitPanel.gameObject);
			cycle.outfitUpgradeMgr = om;

			SimpleGUIContainer noCoins = SceneKit.Group("GuiMessageCoins", false);
			SceneKit.Text(noCoins.transform, "TxtNoCoins", "Not enough coins", 0f, 0f, noCoins.tag, false);
			// OK closes the not-enough-coins message through BtnShowCharacters, which is given the
			// cycle.
			SceneKit.Button(noCoins, "BtnCoinsOk", "OK", null, 0f, 0.3f).gameObject.AddComponent<BtnShowCharacters>().charCycle = cycle;

			// Buying coins: the status text, then the coin packs.
			SimpleGUIContainer status = SceneKit.Group(HandleIAP.TAG_GUI_IAP_STATUS, false);
			// HandleIAP gets its status text and the cycle here, after both were built.
			iap.txtStatus = SceneKit.Text(status.transform, "TxtIapStatus", "", 0f, 0f, status.tag, false);
			iap.cycle = cycle;
			Button(status, "BtnIapCancel", "Cancel", "Cancel", 0f, 0.3f, iap.gameObject);
			SimpleGUIContainer buy = SceneKit.Group(HandleIAP.TAG_GUI_BUY_COINS, false);
			// Lays the packs out in two columns: x is -0.2 for even i and 0.2 for odd i, and the
			// row is i / 2. For i = 3 this gives BtnEvercoins4, labelled "6000 coins", with data
			// "Evercoins4" and elemInt 6000, at x 0.2 and y -0.18.
			for (int i = 0; i < CoinPacks.Length; i++)
				Button(buy, "BtnEvercoins" + (i + 1), CoinPacks[i] + " coins", "Evercoins" + (i + 1), i % 2 == 0 ? -0.2f : 0.2f, -0.3f + 0.12f * (i / 2), iap.gameObject).elemInt = CoinPacks[i];
			Button(buy, "BtnBuyCancel", "Cancel", "Cancel", 0f, 0.3f, iap.gameObject);
		}

		/// A push button whose handler sits on another object.
		static SimplePushButton Button(SimpleGUIElement parent, string name, string label, string data1, float x, float y, GameObject handler)
		{
			// Builds the button as SceneKit.Button does, then sends its events to the handler
			// object.
			SimplePushButton b = SceneKit.Button(parent, name, label, data1, x, y);
			b.objHandler = handler;
			return b;
		}
	}
}
