using Example;
using UnityEngine;
using Xunit;

/// <summary>JOBS.md 1: from the logo scene to the main menu, with the launch count kept in the data folder.</summary>
public class BootTests {
	[Fact]
	public void LogoLoadsMainMenuKeepsSingletonsAndCountsLaunches() {
		string data = GameHost.NewDataFolder();
		GameHost.Start(data);
		GameHost.Wait(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.VAR_LAUNCH_COUNT_LOCAL));
		Assert.True(GameHost.Shown("GuiMainMenu"));
		Assert.False(GameHost.Shown("GuiBookWaiting"));
		GameHost.Wait(3f);
		Assert.True(GameHost.Shown("GuiBookWaiting"));
		Assert.Contains("iCloud enabled: False", GameHost.Log.ToString());
		Assert.Contains("iCloud sync result: ", GameHost.Log.ToString());

		// A restart with the same data folder reads the saved progress and counts one more launch.
		PlayerPrefs.SetInt(GameConfig.VAR_CURRENT_CHAPTER_INDEX, 2);
		GameHost.Start(data);
		GameHost.Wait(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt(GameConfig.VAR_LAUNCH_COUNT_LOCAL));
		Assert.Equal(2, GameConfig.instance.chapterIndex);

		// Back through the logo: the kept objects survive and are not made twice.
		GameConfig config = GameConfig.instance;
		Object store = Object.FindObjectOfType(typeof(StoreKitManager)), center = Object.FindObjectOfType(typeof(GameCenterManager));
		Application.LoadLevel(Scenes.First);
		GameHost.Wait(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(config == GameConfig.instance && config);
		Assert.Equal(new[] { store }, Object.FindObjectsOfType(typeof(StoreKitManager)));
		Assert.Equal(new[] { center }, Object.FindObjectsOfType(typeof(GameCenterManager)));
		Assert.Empty(EngineHost.Errors);
	}
}
