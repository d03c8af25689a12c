/*
 * Drives the main menu with taps and timed waits, then checks which GUI groups are shown, the game
 * config state, saved player prefs and the host log. Each test starts through Menu, which makes a
 * new data folder unless one is passed, so a second call with the same folder acts as a restart
 * that reads back what was saved. Buttons goes one step further into the generic-button scene, and
 * Drag feeds a touch sequence that moves a dragged object. Many assertions sit between fixed
 * waits, so the order of taps and the length of each wait set what state is expected. Most tests
 * end by asserting that no engine errors were logged.
 */
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 2, 9-14 and 34 from the example's main menu (and its generic-button scene), driven by taps.
/// </summary>
public class MenuTests {
	/// <summary>
	/// Tale the new-game path is expected to choose; the reset test also reads this name as a prefs
	/// key.
	/// </summary>
	const string Tale = "The Dark Lord of Darkness";

	/// <summary>
	/// Starts the host on the given data folder, or a new one when null, and waits half a second
	/// for the menu. It returns the folder so a caller can start again on the same saved data;
	/// editor selects the editor-mode start.
	/// </summary>
	static string Menu(string data = null, bool editor = false) {
		data = data ?? GameHost.NewDataFolder();
		GameHost.Start(data, editor);
		GameHost.Wait(0.5f);
		return data;
	}

	/// <summary>
	/// Reads the text of a button's text element; the lookup is by object name, so a name not in
	/// the scene makes Find return null.
	/// </summary>
	static string Label(string button) {
		return GameObject.Find(button).GetComponent<SimpleGUIElement>().getTextElement().text;
	}

	/// <summary>
	/// Built from the host log on each read, so it includes everything logged so far.
	/// </summary>
	static string Log { get { return GameHost.Log.ToString(); } }

	/// <summary>JOBS 2: SinglePlayer, New, a slot: the tale is chosen and "shop" loads a second later; Back steps back.</summary>
	[Fact]
	public void NewGameInASlotLoadsTheShopAndBackStepsBack() {
		Menu();
		// A minimal "Shop" scene with only a main camera, so the load that follows choosing a slot
		// has a scene to load.
		EngineHost.RegisterScene("Shop", () => SceneKit.MainCamera(null));
		GameHost.Tap("BtnSinglePlayer");
		Assert.True(GameHost.Shown("GuiChooseNewOrLoad"));
		GameHost.Tap("BtnNewOrLoadBack");
		Assert.True(GameHost.Shown("GuiMainMenu"));
		GameHost.Tap("BtnSinglePlayer");
		GameHost.Tap("BtnNew");
		Assert.True(GameHost.Shown("GuiChooseSlot"));
		GameHost.Tap("BtnSlotBack");
		Assert.True(GameHost.Shown("GuiChooseNewOrLoad"));
		GameHost.Tap("BtnNew");
		GameHost.Tap("BtnSlot2");
		GameConfig config = GameConfig.instance;
		Assert.Equal(GameConfig.ConfigState.PLAY, config.currentState);
		Assert.Equal(EtGameMgr.EtGameMode.LOCAL_CLIENT, EtGameMgr.gameMode);
		Assert.Equal(Tale, config.tale);
		Assert.Equal(2, config.gameSlot);
		Assert.True(GameHost.Shown("GuiStatus"));
		// At 0.8 s the menu is still loaded; by 1.1 s the shop is, which brackets the delayed
		// load. The name is compared ignoring case.
		GameHost.Wait(0.8f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		GameHost.Wait(0.3f);
		Assert.Equal("shop", Application.loadedLevelName, true);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LoadStopsInLoadingGameAndMultiplayerShowsItsGroup() {
		Menu();
		GameHost.Tap("BtnMultiplayer");
		Assert.True(GameHost.Shown("GuiMultiplayer"));
		Assert.False(GameHost.Shown("GuiMainMenu"));
		GameHost.Tap("BtnMultiplayerBack");
		Assert.Equal(GameConfig.ConfigState.MENU, GameConfig.instance.currentState);
		GameHost.Tap("BtnSinglePlayer");
		GameHost.Tap("BtnLoad");
		GameHost.Tap("BtnSlot3");
		// Loading a slot stops in LOADING_GAME without the new-game flag and leaves the menu
		// loaded even after 2 s.
		Assert.Equal(GameConfig.ConfigState.LOADING_GAME, GameConfig.instance.currentState);
		Assert.False(GameConfig.instance.createNewGame);
		GameHost.Wait(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>JOBS 9: difficulty cycles with its label, the music volume steps and is applied, Apply saves.</summary>
	[Fact]
	public void OptionsCycleDifficultyStepMusicAndApplySaves() {
		Menu();
		GameHost.Tap("BtnOptions");
		Assert.True(GameHost.Shown("GuiOptions"));
		Assert.Equal("NORMAL", Label("BtnDifficulty"));
		// Starting from NORMAL, four taps give HARD, EXTREME, a wrap back to NORMAL, then HARD,
		// which Apply later saves as 1.
		foreach (string expected in new[] { "HARD", "EXTREME", "NORMAL", "HARD" }) {
			GameHost.Tap("BtnDifficulty");
			Assert.Equal(expected, Label("BtnDifficulty"));
		}
		GameHost.Tap("BtnMusicUp");
		Assert.Equal(0.4f, GameVarMgr.getFloat(MusicMgr.VAR_MUSIC_VOLUME), 3);
		Assert.Equal(0.4f, MusicMgr.getInstance().audio.volume, 3);
		// Taps change game vars only; prefs still hold difficulty 0 until Apply writes them.
		Assert.Equal(0, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		GameHost.Tap("BtnApplyOptions");
		Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat(MusicMgr.VAR_MUSIC_VOLUME), 3);
		Assert.True(GameHost.Shown("GuiMainMenu"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void MusicVolumeIsClampedToItsRange() {
		Menu();
		GameHost.Tap("BtnOptions");
		// Four steps down reach zero volume, and it ends at exactly 0.
		for (int i = 0; i < 4; i++) GameHost.Tap("BtnMusicDown");
		Assert.Equal(0f, MusicMgr.getInstance().audio.volume);
		// Set near the top so the next step would pass 1; the result must be exactly 1.
		GameVarMgr.setFloat(MusicMgr.VAR_MUSIC_VOLUME, 0.95f);
		GameHost.Tap("BtnMusicUp");
		Assert.Equal(1f, GameVarMgr.getFloat(MusicMgr.VAR_MUSIC_VOLUME));
		Assert.Equal(1f, MusicMgr.getInstance().audio.volume);
	}

	/// <summary>JOBS 10: everything back to its default and saved; the first weapon path, outfit and chapter open.</summary>
	[Fact]
	public void ResetRelocksProgressAndSavesIt() {
		Menu();
		// Character info has to be loaded before its upgrades and outfits can be unlocked here.
		CharacterInfo.loadCharacterInfo();
		CharacterInfo warrior = CharacterInfo.dictCharacterInfo["Warrior"];
		TaleInfo tale = TaleInfoMgr.getTaleByName(Tale);
		warrior.listUpgrades[1].unlock();
		warrior.listOutfits[1].unlock();
		tale.getChapter(2).unlock();
		GameVarMgr.setInt(GameConfig.VAR_EVERCOINS, 900);
		GameVarMgr.setInt("Inconceivable", 100);
		// Difficulty is set to 2 and saved; reset leaves it at 2 while progress values go back to
		// 0.
		GameVarMgr.setInt(GameConfig.VAR_DIFFICULTY, 2);
		GameVarMgr.saveGameVars();
		GameConfig.instance.chapterIndex = 1;
		GameConfig.instance.sceneIndex = 1;

		GameHost.Tap("BtnOptions");
		GameHost.Tap("BtnReset");
		// Chapter and scene indices are checked through their sum.
		Assert.Equal(0, GameConfig.instance.chapterIndex + GameConfig.instance.sceneIndex);
		Assert.Equal(0, PlayerPrefs.GetInt(GameConfig.VAR_EVERCOINS));
		Assert.Equal(0, PlayerPrefs.GetInt("Inconceivable"));
		Assert.Equal(2, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		foreach (CharacterInfo c in CharacterInfo.dictCharacterInfo.Values)
			for (int i = 0; i < c.listUpgrades.Count; i++) {
				Assert.Equal(i == 0, c.listUpgrades[i].isUnlocked());
				// Upgrade prefs hold 0 for the first upgrade and -1 for locked ones; outfit prefs
				// hold 1 for the first and 0 for the rest.
				Assert.Equal(i == 0 ? 0 : -1, PlayerPrefs.GetInt(c.listUpgrades[i].baseName));
				// The outfit list is indexed by the upgrade count, so each character needs at
				// least as many outfits as upgrades.
				Assert.Equal(i == 0, c.listOutfits[i].isUnlocked());
				Assert.Equal(i == 0 ? 1 : 0, PlayerPrefs.GetInt(c.listOutfits[i].outfitName));
			}
		for (int i = 0; i < tale.getNumChapters(); i++) Assert.Equal(i == 0, tale.getChapter(i).isUnlocked());
		// The tale's prefs value is expected to be 1 after reset, with only its first chapter
		// unlocked.
		Assert.Equal(1, PlayerPrefs.GetInt(Tale));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>JOBS 11: on a device with no player signed in nothing is sent and the button asks to sign in.</summary>
	[Fact]
	public void DeviceKeepsTheReportAndAsksToSignIn() {
		Menu();
		// On the default device platform the report stores progress but leaves the finished value
		// at 0, logs no failure and shows no unlock.
		GameConfig.instance.reportAchievement(GameConfig.AchievementId.Inconceivable, 100);
		Assert.Equal(100, GameVarMgr.getInt("Inconceivable"));
		Assert.Equal(0, GameVarMgr.getInt("Inconceivable_Finished"));
		GameHost.Wait(1.5f);
		Assert.DoesNotContain("reportAchievementFailed", Log);
		Assert.False(GameHost.Shown("GuiAchievement"));

		GameHost.Tap("BtnShowAchievements");
		// Without a signed-in player the tap swaps the button label for a prompt; it is still set
		// at 1.9 s and cleared by 2.1 s.
		Assert.Equal("Sign in to Game Center to view achievements.", Label("BtnShowAchievements"));
		GameHost.Wait(1.9f);
		Assert.NotEqual("", Label("BtnShowAchievements"));
		GameHost.Wait(0.2f);
		Assert.Equal("", Label("BtnShowAchievements"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EditorReportsFinishAtOnceAndAFullOneShowsTheUnlockFor3Seconds() {
		Menu(null, true);
		GameConfig config = GameConfig.instance;
		// In the editor a report is finished at once. A lower later report, 20 after 50, leaves
		// both values at 50, and a zero report shows nothing.
		config.reportAchievement(GameConfig.AchievementId.ShowMeMoney, 0);
		config.reportAchievement(GameConfig.AchievementId.AllOutfits, 50);
		config.reportAchievement(GameConfig.AchievementId.AllOutfits, 20);
		Assert.Equal(50, GameVarMgr.getInt("AllOutfits"));
		Assert.Equal(50, GameVarMgr.getInt("AllOutfits_Finished"));
		Assert.Equal(0, GameVarMgr.getInt("ShowMeMoney"));
		GameHost.Wait(1.2f);
		Assert.False(GameHost.Shown("GuiAchievement"));

		// Reaching 100 sets the finished value; the unlock text appears within about a second and
		// is gone 3 s later.
		config.reportAchievement(GameConfig.AchievementId.ShowMeMoney, 100);
		Assert.Equal(100, GameVarMgr.getInt("ShowMeMoney_Finished"));
		GameHost.Wait(1.1f);
		Assert.True(GameHost.Shown("GuiAchievement"));
		Assert.Equal("Achievement Unlocked", GameObject.FindGameObjectWithTag("GuiAchievement").GetComponent<SimpleText>().text);
		GameHost.Wait(3f);
		Assert.False(GameHost.Shown("GuiAchievement"));

		// Android neither stores nor reports.
		EngineHost.Platform = RuntimePlatform.Android;
		// After switching to Android, a report stores nothing.
		config.reportAchievement(GameConfig.AchievementId.DarkLord, 100);
		Assert.Equal(0, GameVarMgr.getInt("DarkLord"));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>JOBS 12: applied settings are read back by the next start; pause and quit save too.</summary>
	[Fact]
	public void AppliedSettingsSurviveARestartAndPauseAndQuitSave() {
		string data = Menu();
		GameHost.Tap("BtnOptions");
		GameHost.Tap("BtnDifficulty");
		GameHost.Tap("BtnMusicUp");
		GameHost.Tap("BtnApplyOptions");

		// Restart on the same folder: the applied difficulty and volume come back from saved data.
		Menu(data);
		Assert.Equal("HARD", GameVarMgr.getOptionDesc(GameConfig.VAR_DIFFICULTY));
		Assert.Equal("HARD", Label("BtnDifficulty"));
		Assert.Equal(0.4f, MusicMgr.getInstance().audio.volume, 3);

		GameHost.Tap("BtnOptions");
		GameHost.Tap("BtnDifficulty");
		// A tap alone does not save, and pause(false) does not either. pause(true) writes EXTREME
		// as 2; one more tap wraps to NORMAL, and quitting writes 0.
		Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		EngineHost.SendApplicationPause(false);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		EngineHost.SendApplicationPause(true);
		Assert.Equal(2, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		GameHost.Tap("BtnDifficulty");
		Program.Quit();
		Assert.Equal(0, PlayerPrefs.GetInt(GameConfig.VAR_DIFFICULTY));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>JOBS 13: Rate shows the waiting group and opens the review page; More Games opens its page.</summary>
	[Fact]
	public void LinksOpenTheirPages() {
		Menu();
		// The page open is checked only through the logged OpenURL line.
		GameHost.Tap("BtnRate");
		Assert.True(GameHost.Shown("GuiBookWaiting"));
		Assert.Contains("OpenURL: itms-apps://ax.itunes.apple.com/", Log);
		GameHost.Tap("BtnMoreGames");
		Assert.Contains("showWebPage: http://studio.example/wordpress/other-games", Log);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Starts the menu and enters the generic-button scene, which must be loaded after 1.2 s.
	/// </summary>
	static void Buttons() {
		Menu();
		GameHost.Tap("BtnGuiButtons");
		GameHost.Wait(1.2f);
		Assert.Equal(ButtonsScene.Name, Application.loadedLevelName);
	}

	/// <summary>JOBS 14: the load button opens the demo; show, hide, toggle and tag buttons switch the panel and pause.</summary>
	[Fact]
	public void GenericButtonsShowHideAndPause() {
		Buttons();
		GameHost.Tap("BtnShowPanel");
		Assert.True(GameHost.Shown("GuiPanel"));
		// Show pauses and sets time scale 0; a second show keeps the pause, and hide restores 1.
		// Toggle shows the panel without pausing; PanelOnly hides the button group and pauses, and
		// Back undoes both.
		Assert.True(GameMgr.instance.isGamePaused());
		Assert.Equal(0f, Time.timeScale);
		GameHost.Tap("BtnShowPanel");
		Assert.True(GameMgr.instance.isGamePaused());
		GameHost.Tap("BtnHidePanel");
		Assert.False(GameHost.Shown("GuiPanel"));
		Assert.Equal(1f, Time.timeScale);
		GameHost.Tap("BtnTogglePanel");
		Assert.True(GameHost.Shown("GuiPanel"));
		Assert.False(GameMgr.instance.isGamePaused());
		GameHost.Tap("BtnTogglePanel");
		Assert.False(GameHost.Shown("GuiPanel"));
		GameHost.Tap("BtnPanelOnly");
		Assert.True(GameHost.Shown("GuiPanel"));
		Assert.False(GameHost.Shown("GuiButtons"));
		Assert.True(GameMgr.instance.isGamePaused());
		GameHost.Tap("BtnPanelBack");
		Assert.True(GameHost.Shown("GuiButtons"));
		Assert.False(GameHost.Shown("GuiPanel"));
		Assert.False(GameMgr.instance.isGamePaused());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LinkAnimationSelectionAndSceneLoads() {
		Buttons();
		GameHost.Tap("BtnWave");
		// The wave tap is checked through its animation state being enabled.
		Assert.True(GameObject.Find("Knight").animation["wave"].enabled);
		GameHost.Tap("BtnChoiceB");
		GameHost.Tap("BtnMenu");
		// The menu loads with a delay: still the buttons scene at 0.8 s, MainMenu by 1.2 s.
		GameHost.Wait(0.8f);
		Assert.Equal(ButtonsScene.Name, Application.loadedLevelName);
		GameHost.Wait(0.4f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// The exit loads when something on the player's layer enters it, here the hero dragged onto it.
		GameHost.Tap("BtnGuiButtons");
		GameHost.Wait(1.2f);
		GameObject hero = GameObject.Find("Hero");
		// On layer 0 the hero dragged onto the exit loads nothing. Back on the player layer, it is
		// dragged off and onto the exit again, which loads the menu.
		hero.layer = 0;
		Drag(816, 144);
		Assert.Equal(ButtonsScene.Name, Application.loadedLevelName);
		hero.layer = EtGameMgr.LAYER_PLAYER;
		Drag(144, 300);
		Drag(300, 144);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Touches at a fixed y of 96: Began at the start, Moved at the midpoint and the end, then
	/// Ended. For example 144 to 300 passes 222. The wait lets the drag take effect.
	/// </summary>
	static void Drag(float fromX, float toX) {
		Program.Touch(TouchPhase.Began, new Vector2(fromX, 96));
		Program.Touch(TouchPhase.Moved, new Vector2((fromX + toX) / 2, 96));
		Program.Touch(TouchPhase.Moved, new Vector2(toX, 96));
		Program.Touch(TouchPhase.Ended, new Vector2(toX, 96));
		GameHost.Wait(0.2f);
	}

	/// <summary>JOBS 34: as the editor the debug GUI's slider sets the time scale it shows; on a device the component removes itself.</summary>
	[Fact]
	public void EditorShowsTheTimeScaleDeviceDropsTheDebugGui() {
		Menu(null, true);
		// In the editor the debug GUI shows the time scale with two decimals; the slider at 0.5
		// sets it, and the box follows.
		Assert.Contains("TimeScale: 1.00", EngineHost.GuiBoxes);
		EngineHost.SetSlider(0.5f);
		GameHost.Wait(0.1f);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains("TimeScale: 0.50", EngineHost.GuiBoxes);
		// A device start removes the debug component, so no boxes are drawn.
		Menu();
		Assert.Null(Object.FindObjectOfType(typeof(EvertalesDebug)));
		Assert.Empty(EngineHost.GuiBoxes);
	}
}
