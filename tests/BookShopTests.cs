using System;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 3-8 from the example's start: the tale book in the main menu, beginning a chapter, the Shop's
/// characters, outfits, unlocks and upgrades, buying coins (answered unpaid), and playing the chapter.
/// </summary>
[Collection("Engine")]
public class BookShopTests {
	const string Tale = MainMenuBook.Tale;

	/// <summary>A first start with a new save, at the main menu once "GuiBookWaiting" shows.</summary>
	static void FreshMenu(bool editor = false, RuntimePlatform platform = RuntimePlatform.IPhonePlayer) {
		// A new data folder gives an empty save each time. The editor flag and the platform decide
		// how the store answers later: faked in the editor, and unpaid on a device.
		GameHost.Start(GameHost.NewDataFolder(), editor);
		EngineHost.Platform = platform;
		GameHost.Wait(0.5f);
		// The game's own reset (BtnReset): the unlock and tier registries are static and outlive a start.
		new GameObject("Reset").AddComponent<BtnReset>().onEvent(null);
		// The assert that follows checks that the menu has settled on GuiBookWaiting within these
		// three seconds.
		GameHost.Wait(3f);
		Assert.True(GameHost.Shown("GuiBookWaiting"));
	}

	/// <summary>Menu → single player → new → slot 1 → "shop".</summary>
	static void ToShop() {
		foreach (string b in new[] { "BtnSinglePlayer", "BtnNew", "BtnSlot1" }) GameHost.Tap(b);
		// The level name is checked instead of a GUI tag, because the taps end in a load of the
		// Shop level.
		GameHost.Wait(1.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	/// <summary>
	/// A horizontal drag at height 320, half the default 640-pixel screen, sent as three touch
	/// phases. As the tests assert, right to left (700 to 400) turns to the next page and left to
	/// right turns back.
	/// </summary>
	static void Swipe(float fromX, float toX) {
		Program.Touch(TouchPhase.Began, new Vector2(fromX, 320f));
		Program.Touch(TouchPhase.Moved, new Vector2(toX, 320f));
		Program.Touch(TouchPhase.Ended, new Vector2(toX, 320f));
	}

	/// <summary>
	/// Throws NullReferenceException when no object has that name, so a missing object fails the
	/// test at the lookup.
	/// </summary>
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static string Text(string name) { return Find<SimpleText>(name).text; }
	/// <summary>
	/// Reads through GameVarMgr. Some asserts read PlayerPrefs directly to check that a value was
	/// also saved.
	/// </summary>
	static int Coins() { return GameVarMgr.getInt(GameConfig.VAR_EVERCOINS); }

	[Fact]
	public void TaleBookOpensAtTheSavedChapterTurnsPagesAndCloses() {
		FreshMenu();
		GameHost.Tap("BtnOpenBook");
		GameHost.Wait(1.5f);
		BookMgrTale book = Find<BookMgrTale>("TaleBook");
		SimplePushButton begin = Find<SimplePushButton>("BtnBeginChapter");
		Assert.True(GameHost.Shown(BookMgrTale.TAG_TALE_CONTENTS));
		Assert.False(GameHost.Shown("GuiMainMenu"));
		Assert.True(Find<SwipePage>("PageSwipe").isEnabled);
		Assert.True(begin.isEnabled);
		Assert.Equal(Tale, begin.elemData1);
		Assert.Equal(0, begin.elemInt);

		// The page changes as soon as the swipe ends, but the begin button's chapter index follows
		// only after the page-turn wait.
		Swipe(700f, 400f);
		Assert.Equal(1, book.currentPage);
		GameHost.Wait(1.1f);
		Assert.Equal(1, begin.elemInt);
		Assert.False(begin.isEnabled);  // chapter 1 is locked in a new game
		Swipe(300f, 600f);
		GameHost.Wait(1.1f);
		Assert.Equal(0, book.currentPage);
		Assert.True(begin.isEnabled);

		GameHost.Tap("BtnCloseBook");
		GameHost.Wait(3.5f);
		Assert.True(GameHost.Shown("GuiBookWaiting"));
		Assert.False(GameHost.Shown(BookMgrTale.TAG_TALE_CONTENTS));
		Assert.False(Find<SwipePage>("PageSwipe").isEnabled);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BeginningTheFirstChapterLoadsIntroThenShop() {
		FreshMenu();
		GameHost.Tap("BtnOpenBook");
		GameHost.Wait(1.5f);
		GameHost.Tap("BtnBeginChapter");
		// The tap sets the config at once (tale, chapter 0, scene 0 and the PlayerStart entry
		// point) and starts a fade.
		GameConfig config = GameConfig.instance;
		Assert.Equal(Tale, config.tale);
		Assert.Equal(0, config.chapterIndex);
		Assert.Equal(0, config.sceneIndex);
		Assert.Equal("PlayerStart", config.startObjectName);
		Assert.NotNull(GameObject.Find("FadeToBlack(Clone)"));
		// MainMenu stays loaded through the 1.4 s fade, Intro follows within 0.13 s more, and Shop
		// within 0.3 s after that. The log shows the intro movie was played.
		GameHost.Wait(1.4f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		GameHost.Wait(0.13f);
		Assert.Equal("Intro", Application.loadedLevelName);
		GameHost.Wait(0.3f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Contains("PlayMovie: intro.mp4", GameHost.Log.ToString());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ShopSwitchesCharactersAndOutfits() {
		FreshMenu();
		ToShop();
		CharacterCycle cycle = Find<CharacterCycle>("CharacterCycle");
		// A new game starts as the Warrior in the Rusty Plate outfit.
		Assert.Equal("Warrior", GameConfig.instance.character);
		Assert.Equal("Sir Jorgin", Text("TxtCharDesc"));
		Assert.Equal("Rusty Plate", Text("TxtOutfitName"));

		GameHost.Tap("BtnWizard");
		Assert.Equal("Wizard", GameConfig.instance.character);
		Assert.Equal("Taragorn", Text("TxtCharDesc"));
		// Switching replaces the model under CharacterCycle: the wizard clone is active and the
		// warrior clone is gone.
		Assert.Equal("WizardModel(Clone)", cycle.myObject.name);
		Assert.True(cycle.myObject.active);
		Assert.Null(GameObject.Find("CharacterCycle/WarriorModel(Clone)"));
		Assert.Equal("wizardBasic", cycle.myObject.GetComponentInChildren<SkinnedMeshRenderer>().material.name);
		Assert.True(GameHost.Shown(CharacterCycle.GUI_WEAPONS));
		Assert.Equal("Fire Staff", Text("TxtWeaponName"));

		GameHost.Tap("BtnNextOutfit");  // Priest: locked
		Assert.Equal("Priest", Text("TxtOutfitName"));
		Assert.True(GameHost.Shown(CharacterCycle.GUI_OUTFITS));
		Assert.False(GameHost.Shown(CharacterCycle.GUI_WEAPONS));
		// A locked outfit swaps the weapons panel for the outfits panel, disables Play and shows
		// its unlock cost of 1200. The saved outfit index stays 0.
		Assert.False(Find<SimplePushButton>("BtnPlay").isEnabled);
		Assert.Equal("1200", Text("TxtUnlockCost"));
		Assert.Equal(0, GameVarMgr.getInt(GameConfig.VAR_OUTFIT_WIZARD));

		GameHost.Tap("BtnPrevOutfit");
		Assert.Equal("Befuddled", Text("TxtOutfitName"));
		Assert.True(Find<SimplePushButton>("BtnPlay").isEnabled);
		Assert.True(GameHost.Shown(CharacterCycle.GUI_WEAPONS));
		GameHost.Tap("BtnPrevOutfit");  // wraps to the last outfit
		Assert.Equal("Druid", Text("TxtOutfitName"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CoinsUnlockOutfitsAndWeaponsAndUpgrade() {
		FreshMenu();
		// Coins are set before entering the shop so that the 1200 unlock is affordable: 2000 -
		// 1200 = 800 remain.
		GameVarMgr.setInt(GameConfig.VAR_EVERCOINS, 2000);
		ToShop();
		GameHost.Tap("BtnNextOutfit");  // Spartan: locked
		GameHost.Tap("BtnUnlockOutfit");
		Assert.True(GameVarMgr.getBool("Spartan"));
		// Read straight from PlayerPrefs to check that the spend and the outfit index 1 were
		// saved, not only held in memory.
		Assert.Equal(800, PlayerPrefs.GetInt(GameConfig.VAR_EVERCOINS));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.VAR_OUTFIT_WARRIOR));
		Assert.True(Find<SimplePushButton>("BtnPlay").isEnabled);
		Assert.True(GameHost.Shown(CharacterCycle.GUI_WEAPONS));

		GameHost.Tap("BtnNextWeapon");  // Dagger: locked, unlocks for 300
		Assert.Equal("Dagger", Text("TxtWeaponName"));
		Assert.Equal("Unlock", Text("BtnUpgradeLabel"));
		Assert.Equal("300", Text("TxtUpgradeCost"));
		// Unlocking sets the weapon's tier to 0 and costs 300 (800 - 300 = 500). The button then
		// offers the next tier for 700.
		GameHost.Tap("BtnUpgrade");
		Assert.Equal(0, PlayerPrefs.GetInt("Dagger"));
		Assert.Equal(500, PlayerPrefs.GetInt(GameConfig.VAR_EVERCOINS));
		Assert.Equal("Upgrade", Text("BtnUpgradeLabel"));
		Assert.Equal("700", Text("TxtUpgradeCost"));

		GameHost.Tap("BtnUpgrade");  // 700 > 500: refused
		// The refused upgrade shows the coin message in place of the character screen and changes
		// neither the tier nor the coins. BtnCoinsOk brings the character screen back.
		Assert.True(GameHost.Shown("GuiMessageCoins"));
		Assert.False(GameHost.Shown(HandleIAP.TAG_GUI_CHOOSE_CHARACTER));
		Assert.Equal(0, GameVarMgr.getInt("Dagger"));
		Assert.Equal(500, Coins());
		GameHost.Tap("BtnCoinsOk");
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_CHOOSE_CHARACTER));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BuyingCoinsIsAnsweredUnpaid() {
		FreshMenu();
		ToShop();
		GameHost.Tap("BtnBuyCoins");
		// Opening the buy screen first asks the store for all six coin products, as the log
		// records.
		Assert.Contains("retrieve products: evercoins1,evercoins2,evercoins3,evercoins4,evercoins5,evercoins6", GameHost.Log.ToString());
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_BUY_COINS));
		GameHost.Tap("BtnEvercoins3");
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_IAP_STATUS));
		// With no store answer the purchase fails. About two seconds later the status screen
		// returns to character choice, and no coins are credited either in memory or in
		// PlayerPrefs.
		Assert.Equal("Purchase Failed", Text("TxtIapStatus"));
		GameHost.Wait(2.2f);
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_CHOOSE_CHARACTER));
		Assert.Equal(0, Coins());
		Assert.Equal(0, PlayerPrefs.GetInt(GameConfig.VAR_EVERCOINS));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PlayLoadsTheChaptersCurrentScene() {
		FreshMenu();
		ToShop();
		GameHost.Tap("BtnPlay");
		// Play sets the level to load and starts a fade-out. Shop is still loaded 0.8 s later, and
		// Tavern is loaded by 1.2 s.
		Assert.Equal("Tavern", GameConfig.instance.levelToLoad);
		Assert.NotNull(GameObject.Find("Fadeout(Clone)"));
		GameHost.Wait(0.8f);
		Assert.Equal("Shop", Application.loadedLevelName);
		GameHost.Wait(0.4f);
		Assert.Equal("Tavern", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- the rules the jobs rest on ----

	[Fact]
	public void BookRules_OpensOnReleaseOnlyAtAChosenTaleAndStaysInsideTheTale() {
		FreshMenu();
		// A press that leaves the button is no release: the book stays shut.
		Vector2 open = Program.ScreenCentre("BtnOpenBook").Value;
		Program.Touch(TouchPhase.Began, open);
		Program.Touch(TouchPhase.Moved, open + new Vector2(0f, 200f));
		Program.Touch(TouchPhase.Ended, open + new Vector2(0f, 200f));
		GameHost.Wait(1.5f);
		Assert.Null(SwipePage.getBook());
		Assert.True(GameHost.Shown("GuiBookWaiting"));

		// With the tale already chosen the menu opens the book by itself, at the chapter in play.
		GameConfig.instance.tale = Tale;
		GameConfig.instance.chapterIndex = 6;
		// Reloading the menu with a tale already chosen opens the book by itself at chapter 6.
		Application.LoadLevel("MainMenu");
		GameHost.Wait(2f);
		BookMgrTale book = Find<BookMgrTale>("TaleBook");
		Assert.Same(book, SwipePage.getBook());
		Assert.Equal(6, book.currentPage);
		Assert.True(GameHost.Shown(BookMgrTale.TAG_TALE_CONTENTS));
		// In a new save the begin button stays disabled on page 6.
		Assert.False(Find<SimplePushButton>("BtnBeginChapter").isEnabled);
		Swipe(700f, 400f);  // no page after the last
		Assert.Equal(6, book.currentPage);
		Swipe(300f, 600f);
		Assert.Equal(5, book.currentPage);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BeginRules_AnotherChapterStartsAtItsFirstSceneAndGoesStraightToShop() {
		FreshMenu();
		// Chapter 1 is unlocked straight in the tale registry so its begin button is enabled.
		// sceneIndex is set to 1 so the test can see it reset to 0.
		TaleInfoMgr.getTaleByName(Tale).getChapter(1).unlock();
		GameConfig.instance.sceneIndex = 1;
		GameHost.Tap("BtnOpenBook");
		GameHost.Wait(1.5f);
		Swipe(700f, 400f);
		GameHost.Wait(1.1f);
		GameHost.Tap("BtnBeginChapter");
		Assert.Equal(1, GameConfig.instance.chapterIndex);
		Assert.Equal(0, GameConfig.instance.sceneIndex);
		// The chosen chapter is also stored as a game variable, not only in the config.
		Assert.Equal(1, GameVarMgr.getInt(GameConfig.VAR_CURRENT_CHAPTER_INDEX));
		// Shop is the loaded level 1.6 s after the tap.
		GameHost.Wait(1.6f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StoreRules_OnlyAStoreConfirmationCreditsCoins() {
		// The editor fakes the product list and a confirmation, under the button's id: no product matches it.
		FreshMenu(editor: true);
		ToShop();
		GameHost.Tap("BtnBuyCoins");
		GameHost.Wait(1.1f);
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_BUY_COINS));
		GameHost.Tap("BtnEvercoins2");
		GameHost.Wait(1.1f);
		// Success is shown, yet the coin count stays 0.
		Assert.Equal("Purchase Successful", Text("TxtIapStatus"));
		Assert.Equal(0, Coins());

		// Android: the service answers unpaid; Cancel leaves the buy screen without a status.
		FreshMenu(platform: RuntimePlatform.Android);
		ToShop();
		GameHost.Tap("BtnBuyCoins");
		GameHost.Tap("BtnBuyCancel");
		// The short wait lets Cancel's return to character choice take effect before the check.
		GameHost.Wait(0.05f);
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_CHOOSE_CHARACTER));
		GameHost.Tap("BtnBuyCoins");
		Assert.True(GameHost.Shown(HandleIAP.TAG_GUI_BUY_COINS));
		GameHost.Tap("BtnEvercoins3");
		Assert.Equal("Purchase Failed", Text("TxtIapStatus"));
		Assert.Equal(0, Coins());
		// The test's own call of the service's success callback confirms that product: its coins are credited.
		new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>().purchaseSucceeded("iap_evercoins3");
		Assert.Equal("Purchase Successful", Text("TxtIapStatus"));
		// evercoins3 is index 2 of CoinPacks. The saved balance equals that pack because the
		// balance started at 0.
		Assert.Equal(ShopScene.CoinPacks[2], PlayerPrefs.GetInt(GameConfig.VAR_EVERCOINS));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PlayRules_ChapterIntroPlaysTheCurrentSceneOfTheChapter() {
		FreshMenu();
		// Registers a ChapterIntro scene that holds only a ChapterIntroMgr object, so that the
		// level can be loaded by name.
		EngineHost.RegisterScene("ChapterIntro", () => SceneKit.Obj("ChapterIntroMgr").AddComponent<ChapterIntroMgr>());
		GameConfig.instance.tale = Tale;
		GameConfig.instance.character = "Warrior";	// as the shop's CharacterCycle leaves it
		GameConfig.instance.chapterIndex = 1;
		GameConfig.instance.sceneIndex = 1;
		Application.LoadLevel("ChapterIntro");
		// ChapterIntro stays loaded for at least 3.5 s. By 4.2 s Forest2, the level for chapter 1
		// scene 1, has been loaded.
		GameHost.Wait(3.5f);
		Assert.Equal("ChapterIntro", Application.loadedLevelName);
		GameHost.Wait(0.7f);
		Assert.Equal("Forest2", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}
}
