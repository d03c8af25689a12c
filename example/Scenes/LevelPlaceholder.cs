// A placeholder for the story levels (the main camera only), so playing a chapter has a scene to load. It steps
// aside when the example has its level layout (Example.LevelScene); the lead may drop this file then.
using UnityEngine;

namespace Example
{
	public static class LevelPlaceholder
	{
		public static readonly string[] StoryLevels =
			{ "Tavern", "Forest", "Forest2", "Shipsmain", "Ships2", "Cave2", "Cave", "Graveyardmain", "Graveyard2", "Dungeon01", "Dungeon" };

		public static void Register()
		{
			if (typeof(LevelPlaceholder).Assembly.GetType("Example.LevelScene") != null) return;
			foreach (string name in StoryLevels)
				EngineHost.RegisterScene(name, () => SceneKit.MainCamera(null));
		}
	}
}
