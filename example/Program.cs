// The host's part: starts the game as the engine would (first scene, frames at a fixed 1/30 s) and turns typed lines
// on standard input into the device's touches, keys and GUI clicks.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public const float FrameTime = 1f / 30f;
		const string Usage = "usage: Example [--editor] [--data DIR] [--scene NAME] [--realtime] [--relay PORT]";
		static Vector2 lastTouch;

		public static int Main(string[] args)
		{
			bool editor = false;
			string first = Scenes.First;
			string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-example");
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--editor") editor = true;
				else if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
				else if (args[i] == "--scene" && i + 1 < args.Length) first = args[++i];
				else if (args[i] == "--realtime") RealTime.On = true;
				else if (args[i] == "--relay" && i + 1 < args.Length && int.TryParse(args[i + 1], out MainMenuNet.RelayPort)) i++;
				else { Console.Error.WriteLine(Usage); return 2; }
			}
			EngineHost.DataFolder = data;
			EngineHost.IsEditor = editor;
			EngineHost.Platform = editor ? RuntimePlatform.OSXEditor : RuntimePlatform.IPhonePlayer;
			Console.WriteLine("Data folder: " + data + (editor ? " (editor)" : " (device)"));

			Scenes.RegisterAll();
			EngineHost.LoadLevel(first);
			string line;
			while ((line = RealTime.ReadLine()) != null && Execute(line)) { }
			Quit();
			return 0;
		}

		/// Runs one typed command; false on quit.
		public static bool Execute(string line)
		{
			string[] w = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string arg = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0].ToLowerInvariant())
			{
				case "quit": return false;
				case "wait": Wait(Num(arg)); break;
				case "show": Show(Console.Out); break;
				case "tap": Tap(arg); break;
				case "click": EngineHost.ClickButton(arg); Step(); break;
				case "slide": EngineHost.SetSlider(Num(arg)); Step(); break;
				case "pause": case "resume": EngineHost.SendApplicationPause(w[0].ToLowerInvariant() == "pause"); Step(); break;
				case "pos": Pos(arg); break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(arg, true, out key)) { Console.WriteLine("unknown key: " + arg); break; }
					EngineHost.SetKey(key, true); Step();
					EngineHost.SetKey(key, false); Step();
					break;
				case "down": case "move": case "up":
					string[] xy = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (xy.Length != 2) { Console.WriteLine("usage: " + w[0] + " X Y"); break; }
					Touch(w[0] == "down" ? TouchPhase.Began : w[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended, new Vector2(Num(xy[0]), Num(xy[1])));
					break;
				default: Console.WriteLine("commands: tap NAME | down X Y | move X Y | up X Y | key KEYCODE | click LABEL | slide VALUE | pause | resume | pos NAME | wait SECONDS | show | quit"); break;
			}
			return true;
		}

		static float Num(string s)
		{
			float f;
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}

		public static void Step() { RealTime.Pace(); EngineHost.Step(FrameTime); }

		/// Runs frames for the given seconds of game time (at least one frame).
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		/// One frame with a touch (device) or the left mouse button (editor) at pos, screen pixels from the lower left.
		public static void Touch(TouchPhase phase, Vector2 pos)
		{
			if (Application.isEditor)
			{
				EngineHost.SetMousePosition(pos);
				if (phase != TouchPhase.Moved) EngineHost.SetMouseButton(0, phase == TouchPhase.Began);
			}
			else
			{
				Touch t = new Touch();
				t.fingerId = 0;
				t.tapCount = 1;
				t.phase = phase;
				t.position = pos;
				t.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : pos - lastTouch;
				EngineHost.AddTouch(t);
			}
			lastTouch = pos;
			Step();
		}

		/// Touch down and, next frame, up at the screen centre of the GUI element on the object name.
		public static void Tap(string name)
		{
			Vector2? pos = ScreenCentre(name);
			if (pos == null) { Console.WriteLine("no GUI element on an active object named " + name); return; }
			Touch(TouchPhase.Began, pos.Value);
			Touch(TouchPhase.Ended, pos.Value);
		}

		/// The centre of the element's bounds seen through the GUI camera of its layer.
		public static Vector2? ScreenCentre(string name)
		{
			GameObject go = GameObject.Find(name);
			SimpleGUIElement elem = go != null ? go.GetComponent<SimpleGUIElement>() : null;
			GameObject camObj = GameObject.Find(SimpleGUI.GAME_OBJECT_GUI_CAMERA + (go != null ? go.layer : 0));
			if (elem == null || camObj == null) return null;
			return (Vector2)camObj.GetComponent<Camera>().WorldToScreenPoint(elem.getWorldBounds().center);
		}

		/// The loaded scene and every shown GUI element (indented under its parent element) with its text.
		public static void Show(TextWriter o)
		{
			o.WriteLine("scene: " + Application.loadedLevelName);
			if (Time.timeScale != 1f) o.WriteLine("time scale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
			foreach (SimpleGUIElement e in (SimpleGUIElement[])UnityEngine.Object.FindObjectsOfType(typeof(SimpleGUIElement)))
			{
				if (!e.isEnabled) continue;
				int depth = 0;
				for (SimpleGUIElement p = e.getParent(); p != null; p = p.getParent()) depth++;
				SimpleText t = e as SimpleText;
				o.WriteLine(new string(' ', 2 + 2 * depth) + e.name + " (" + e.GetType().Name + (depth == 0 ? ", " + e.tag : "") + ")"
					+ (t != null ? " \"" + t.text + "\"" : ""));
			}
			foreach (string box in EngineHost.GuiBoxes) o.WriteLine("  GUI box \"" + box + "\"");
		}

		/// An object's world position; for a GUI mesh also its size (world units) and tint.
		static void Pos(string name)
		{
			GameObject g = GameObject.Find(name);
			MeshFilter m = g != null ? g.GetComponent<MeshFilter>() : null;
			Vector3[] v = m != null ? m.mesh.vertices : new Vector3[0];
			Console.WriteLine(name + (g != null ? " at " + g.transform.position : ": no active object")
				+ (v.Length > 2 && g.GetComponent<SimpleGUIMesh>() != null ? ", size " + (Vector2)(v[2] - v[0]) + ", " + m.mesh.colors[0] : ""));
		}

		/// As the player quits: OnApplicationQuit to every active object.
		public static void Quit()
		{
			foreach (GameObject g in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
				g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		}
	}
}
