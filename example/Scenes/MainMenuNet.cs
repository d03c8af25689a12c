// The main menu's two-player part: the Host and Join buttons of the "GuiMultiplayer" group, and the prefabs that
// NetMgr.initNet and a two-player level load (the Lidgren and GameKit net managers, the other player's avatar).
using UnityEngine;

namespace Example
{
	public static class MainMenuNet
	{
		/// The relay port the LidgrenNet prefab's manager connects to (--relay PORT); its address stays this machine's.
		public static int RelayPort = 14200;

		public static void Register()
		{
			EngineHost.RegisterResource("Framework/Prefabs/LidgrenNet", () =>
			{
				GameObject go = new GameObject("LidgrenNet");
				go.AddComponent<LidgrenNetMgr>().serverPort = RelayPort;
				return go;
			});
			EngineHost.RegisterResource("Framework/Prefabs/GameKitNetMgr", () => new GameObject("GameKitNetMgr", typeof(GameKitNetMgr)));
			EngineHost.RegisterResource("Prefabs/PlayerRemote", () =>
			{
				GameObject go = new GameObject("PlayerRemote");
				go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
				go.AddComponent<GameActorPlayerRemote>();
				return go;
			});
			// The other player's model, by the character it sent: the level's blank models.
			string[] materials = { "warriorBasic", "elfBasic", "wizardBasic" };
			for (int i = 0; i < CharacterCycle.charId.Length; i++)
			{
				string id = CharacterCycle.charId[i], material = materials[i];
				EngineHost.RegisterResource("Models/" + id, () => LevelScene.Model<GameModelPlayer>(id, material));
			}
		}

		/// Adds Host and Join under the Back button of the multiplayer group (built just before by MainMenuScene).
		public static void Build()
		{
			SimpleGUIContainer group = GameObject.Find("GuiMultiplayer").GetComponent<SimpleGUIContainer>();
			SceneKit.Button(group, "BtnHostGame", "Host", null, 0f, 0.02f).gameObject.AddComponent<BtnHostGame>();
			SceneKit.Button(group, "BtnJoinGame", "Join", null, 0f, 0.14f).gameObject.AddComponent<BtnJoinGame>();
		}
	}
}
