using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LevelWorldTests {
	static GameActorPlayerLocal player;

	static GameActorPlayerLocal StartLevel(string level = null) {
		GameHost.Start(GameHost.NewDataFolder());
		GameHost.Wait(0.5f);
		GameHost.Tap("BtnSinglePlayer");
		GameHost.Tap("BtnNew");
		GameHost.Tap("BtnSlot1");
		GameHost.Wait(1.2f);
		GameConfig.instance.character = "Warrior";
		GameConfig.instance.playChapter();
		GameHost.Wait(1.2f);
		player = (GameActorPlayerLocal)UnityEngine.Object.FindObjectOfType(typeof(GameActorPlayerLocal));
		return player;
	}
	static void Put(Vector3 pos) { player.transform.position = pos; GameHost.Wait(0.2f); }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	static GameActorNpc Npc(string name) { return GameObject.Find(name).GetComponent<GameActorNpc>(); }
	static void Dump(object o) { System.IO.File.AppendAllText("/tmp/w11/dump.txt", o + "\n"); }

	[Fact]
	public void Explore() {
		StartLevel();
		Dump("errors " + string.Join("\n", EngineHost.Errors));
		Put(new Vector3(87f, 0.05f, 0f));
		GameHost.Wait(0.5f);
		Dump("player at " + player.transform.position);
		GameHost.Wait(2f);
		Dump("player at " + player.transform.position + " goblin " + At("Goblin") + " enabled " + Npc("Goblin").enabled);
		Put(new Vector3(134f, 0.05f, 0f));
		GameHost.Wait(3f);
		Dump("player at " + player.transform.position + " goblin " + At("Goblin") + " health " + player.currentHealth);
		Dump("errors " + string.Join("\n", EngineHost.Errors));
		Dump(GameHost.Log.ToString().Substring(Math.Max(0, GameHost.Log.ToString().Length - 3000)));
	}
}
