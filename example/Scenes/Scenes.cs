// Registers every scene and resource the example builds; the example and the tests start from here.
using UnityEngine;

namespace Example
{
	public static class Scenes
	{
		/// The scene the player loads first.
		public const string First = LogoScene.Name;

		public static void RegisterAll()
		{
			SceneKit.RegisterTextStyles();
			EngineHost.RegisterScene(LogoScene.Name, LogoScene.Build);
			EngineHost.RegisterScene(MainMenuScene.Name, MainMenuScene.Build);
			EngineHost.RegisterScene(ButtonsScene.Name, ButtonsScene.Build);
			EngineHost.RegisterScene(IntroScene.Name, IntroScene.Build);
			ShopScene.Register();
			LevelScene.Register();
			GameKitScenes.Register();
			MainMenuNet.Register();
			LevelWorld.Register();
			Bosses.Register();
			SurvivalScene.Register();
			ConclusionScene.Register();
		}
	}
}
