// The main menu: camera, SimpleGUI, MenuInit with its three prefabs, and the GUI groups the menu states show.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class MainMenuScene
	{
		public const string Name = "MainMenu";

		// Group tag, then (object name, label, elemData1) for each button GameConfig.onEvent handles.
		static readonly string[][] menuGroups =
		{
			new[] { "GuiMainMenu", "BtnSinglePlayer", "Single Player", "SinglePlayer", "BtnMultiplayer", "Multiplayer", "Multiplayer" },
			new[] { "GuiChooseNewOrLoad", "BtnNew", "New Game", "New", "BtnLoad", "Load Game", "Load", "BtnNewOrLoadBack", "Back", "Back" },
			new[] { "GuiChooseSlot", "BtnSlot1", "Slot 1", "1", "BtnSlot2", "Slot 2", "2", "BtnSlot3", "Slot 3", "3", "BtnSlotBack", "Back", "Back" },
			new[] { "GuiMultiplayer", "BtnMultiplayerBack", "Back", "Back" },
		};

		/// <summary>
		/// Order matters here. MainMenuNet.Build looks up "GuiMultiplayer" by name,
		/// MenuOptions.Build looks up "GuiMainMenu", and MainMenuBook.Build looks up
		/// "GuiBookWaiting". So each of these calls has to come after the group it finds.
		/// </summary>
		public static void Build()
		{
			SceneKit.MainCamera("MenuCamera");
			SceneKit.Obj("SimpleGUI").AddComponent<SimpleGUI>();

			// MenuInit only gets the prefabs here. Each prefab comes from a factory passed to
			// EngineHost.Prefab.
			MenuInit init = SceneKit.Obj("MenuInit").AddComponent<MenuInit>();
			init.prefabGameConfig = EngineHost.Prefab(ConfigPrefab);
			init.prefabStoreKit = EngineHost.Prefab(() => new GameObject("StoreKitManager", typeof(StoreKitManager)));
			init.prefabGameCenter = EngineHost.Prefab(() => new GameObject("GameCenterManager", typeof(GameCenterManager)));

			List<SimplePushButton> configButtons = new List<SimplePushButton>();
			foreach (string[] g in menuGroups)
			{
				SimpleGUIContainer group = SceneKit.Group(g[0], false);
				// Reads each row as triples starting at index 1, and places them at y = -0.1 +
				// 0.12 * (i / 3). For the slot row (13 entries), i is 1, 4, 7 and 10, giving y of
				// -0.1, 0.02, 0.14 and 0.26. Any leftover entries that do not make a full triple
				// are skipped.
				for (int i = 1; i + 2 < g.Length; i += 3)
					configButtons.Add(SceneKit.Button(group, g[i], g[i + 1], g[i + 2], 0f, -0.1f + 0.12f * (i / 3)));
			}
			// ConfigHandlerLink gets the buttons of all four groups as one array, in the order of
			// the menuGroups rows.
			SceneKit.Obj("ConfigHandlerLink").AddComponent<ConfigHandlerLink>().buttons = configButtons.ToArray();
			// Host and Join go at y 0.02 and 0.14 in GuiMultiplayer, just below its Back button,
			// which the loop placed at -0.1.
			MainMenuNet.Build();

			// The book waiting group and its text are built before MainMenuBook.Build, which finds
			// the group by name and adds the open button to it.
			SimpleGUIContainer waiting = SceneKit.Group("GuiBookWaiting", false);
			SceneKit.Text(waiting.transform, "TxtBookWaiting", "Tap the book", 0f, 0.35f, waiting.tag, false);
			MenuOptions.Build();
			MainMenuBook.Build();
		}

		/// GameConfig with the components createDebugGame also adds, and the status text (tag GuiStatus) it writes.
		static GameObject ConfigPrefab()
		{
			GameObject go = new GameObject("GameConfig", typeof(GameConfig), typeof(TaleInfoMgr), typeof(StoreKitCustomEventListener),
				typeof(GameCenterCustomEventListener), typeof(InitGooglePurchaseApi), typeof(GoogleIABCustomEventListener));
			// The status text is parented to the GameConfig object, so it is built together with
			// the rest of the prefab.
			go.GetComponent<GameConfig>().txtStatus = SceneKit.Text(go.transform, "TxtStatus", "", 0.5f, 0.5f, "GuiStatus", false);
			return go;
		}
	}
}
