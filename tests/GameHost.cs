using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;

/// <summary>
/// Starts the game from the example's scenes in a fresh engine, as a player start would, and drives it
/// through the example's own commands. Log holds what Debug.Log/print wrote since the last Start.
/// </summary>
static class GameHost {
	public static StringWriter Log = new StringWriter();

	public static string NewDataFolder() {
		return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>Reset, data folder, every scene registered, the first scene loaded; no frame run yet.</summary>
	public static void Start(string dataFolder, bool editor = false) {
		EngineHost.Reset();
		// One test process is many player starts: the store plug-ins' static events would still hold the
		// listeners of earlier starts, whose objects were dropped without OnDestroy.
		foreach (Type t in new[] { typeof(StoreKitManager), typeof(GoogleIABManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		EtGameMgr.gameMode = EtGameMgr.EtGameMode.LOCAL_CLIENT;
		EngineHost.DataFolder = dataFolder;
		EngineHost.IsEditor = editor;
		InputHandler.useTouches = true; // static in game code: as a fresh player starts (the editor's GUI turns it off)
		Log = new StringWriter();
		Console.SetOut(Log);
		Scenes.RegisterAll();
		EngineHost.LoadLevel(Scenes.First);
	}

	/// <summary>A fresh start, then the menu path to a new game: Single Player, New, slot 1, on to the shop.</summary>
	public static void NewGame() {
		Start(NewDataFolder());
		Wait(0.5f);
		Tap("BtnSinglePlayer");
		Tap("BtnNew");
		Tap("BtnSlot1");
		Wait(1.2f);
	}

	public static void Wait(float seconds) { Program.Wait(seconds); }

	public static void Tap(string name) {
		if (Program.ScreenCentre(name) == null) throw new InvalidOperationException("no GUI element named " + name);
		Program.Tap(name);
	}

	/// <summary>True when a top-level GUI element with this tag is shown.</summary>
	public static bool Shown(string tag) {
		foreach (SimpleGUIElement e in (SimpleGUIElement[])UnityEngine.Object.FindObjectsOfType(typeof(SimpleGUIElement)))
			if (e.isEnabled && e.tag == tag && e.getParent() == null) return true;
		return false;
	}
}
