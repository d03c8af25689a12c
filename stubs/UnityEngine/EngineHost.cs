// Stand-in for the Unity engine: EngineHost does what only a host (the engine's player, a device, a test) does:
// it steps frames, registers scenes and resources, sets the screen, editor/platform, touches, keys, mouse and GUI
// clicks, and chooses the data folder. Game code never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at, repeat;
			internal bool dead;
			internal Invocation(MonoBehaviour o, string m, float delay, float rate) { owner = o; method = m; at = Time.time + delay; repeat = rate; }
		}

		internal static readonly List<GameObject> s_scene = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_invokes = new List<Invocation>();
		internal static readonly List<string> s_sceneOrder = new List<string>();
		internal static string s_pendingLevel;
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Func<Object>> s_resources = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static int s_assetMode;
		static bool s_building;
		static float s_fixedAccum;
		static List<Touch> s_nextTouches = new List<Touch>();
		static HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
		static bool[] s_nextMouse = new bool[3];
		static HashSet<string> s_nextClicks = new HashSet<string>();
		static float? s_nextSlider;
		static string s_dataFolder;

		/// Exceptions thrown by game code inside messages, coroutines and invokes (logged, then the frame goes on).
		public static readonly List<Exception> Errors = new List<Exception>();

		/// Folder for PlayerPrefs and Application.dataPath/persistentDataPath.
		public static string DataFolder
		{
			get { return s_dataFolder ?? Path.Combine(Path.GetTempPath(), "unity-stand-in"); }
			set { s_dataFolder = value; PlayerPrefs.Forget(); }
		}
		public static bool IsEditor { get { return Application.s_isEditor; } set { Application.s_isEditor = value; } }
		public static RuntimePlatform Platform { get { return Application.s_platform; } set { Application.s_platform = value; } }
		public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

		// ---- input for the next frame ----
		/// A touch reported during the next frame only.
		public static void AddTouch(Touch touch) { s_nextTouches.Add(touch); }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
		/// Held from the next frame until released; GetMouseButtonDown/Up are true in the frame it changes.
		public static void SetMouseButton(int button, bool down) { s_nextMouse[button] = down; }
		/// Held from the next frame until released; GetKeyDown is true in the frame it goes down.
		public static void SetKey(KeyCode key, bool down) { if (down) s_nextKeys.Add(key); else s_nextKeys.Remove(key); }
		/// GUI.Button(rect, label) answers true during the next frame.
		public static void ClickButton(string label) { s_nextClicks.Add(label); }
		/// A GUILayout.HorizontalSlider dragged to this value (kept within its ends) during the next frame.
		public static void SetSlider(float value) { s_nextSlider = value; }
		/// The texts of the boxes OnGUI drew in the last frame.
		public static string[] GuiBoxes { get { return GUI.s_boxes.ToArray(); } }
		/// The application going to the background (true) or coming back (false): OnApplicationPause to every
		/// active object, at once.
		public static void SendApplicationPause(bool paused)
		{
			foreach (GameObject g in s_scene.ToArray())
				if (g.m_active && !g.m_destroyed) g.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
		}

		// ---- scenes and resources ----
		public static void RegisterScene(string name, Action build)
		{
			if (!s_scenes.ContainsKey(name)) s_sceneOrder.Add(name);
			s_scenes[name] = build;
		}
		/// Builds GameObjects that are assets (prefabs): they are not in the scene and get no messages.
		public static GameObject Prefab(Func<GameObject> build)
		{
			s_assetMode++;
			try { return build(); } finally { s_assetMode--; }
		}
		/// Built as an asset on its first Resources.Load.
		public static void RegisterResource(string path, Func<Object> make) { s_resources[path] = make; s_loaded.Remove(path); }
		internal static Object LoadResource(string path)
		{
			Object o;
			if (s_loaded.TryGetValue(path, out o)) return o;
			Func<Object> make;
			if (!s_resources.TryGetValue(path, out make)) return null;
			s_assetMode++;
			try { o = make(); } finally { s_assetMode--; }
			MakeAsset(o as GameObject);
			return s_loaded[path] = o;
		}
		static void MakeAsset(GameObject g)
		{
			if (g == null) return;
			g.m_asset = true;
			s_scene.Remove(g);
			foreach (Transform t in g.transform) MakeAsset(t.gameObject);
		}

		/// Loads at once: every object not kept by DontDestroyOnLoad is destroyed, then the scene is built, woken
		/// (Awake/OnEnable) and told OnLevelWasLoaded.
		public static void LoadLevel(string name)
		{
			Action build;
			if (!s_scenes.TryGetValue(name, out build))
			{
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been registered by the host.");
				return;
			}
			foreach (GameObject g in s_scene.ToArray())
				if (!g.m_destroyed && g.transform.parent == null && !Kept(g)) DestroyNow(g);
			int index = s_sceneOrder.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
			Application.s_loadedLevelName = s_sceneOrder[index];
			Time.timeSinceLevelLoad = 0f;
			s_building = true;
			try { build(); } finally { s_building = false; }
			foreach (GameObject g in s_scene.ToArray()) WakeObject(g);
			foreach (GameObject g in s_scene.ToArray())
				if (g.m_active && !g.m_destroyed) g.SendMessage("OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}
		static bool Kept(GameObject g)
		{
			if (g.m_keep) return true;
			foreach (Transform t in g.transform) if (Kept(t.gameObject)) return true;
			return false;
		}

		/// Destroys everything without messages and clears scenes, resources, time, input and queues; reseeds Random.
		public static void Reset()
		{
			foreach (GameObject g in s_scene) { g.m_destroyed = true; foreach (Component c in g.m_comps) c.m_destroyed = true; }
			s_scene.Clear(); s_pendingDestroy.Clear(); s_coroutines.Clear(); s_invokes.Clear();
			s_scenes.Clear(); s_sceneOrder.Clear(); s_resources.Clear(); s_loaded.Clear(); Errors.Clear();
			s_pendingLevel = null; s_assetMode = 0; s_building = false; s_fixedAccum = 0f;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0f; Time.frameCount = 0;
			Time.s_timeScale = 1f; Time.s_fixedDeltaTime = 0.02f;
			s_nextTouches.Clear(); s_nextKeys.Clear(); s_nextMouse = new bool[3]; s_nextClicks.Clear();
			Input.s_touches.Clear(); Input.s_keys.Clear(); Input.s_keysBefore.Clear(); Input.s_mouse = new bool[3]; Input.s_mouseBefore = new bool[3];
			Input.mousePosition = Vector3.zero; GUI.s_clicks.Clear(); GUI.s_boxes.Clear(); GUI.s_slider = s_nextSlider = null;
			Application.s_isEditor = false; Application.s_platform = RuntimePlatform.IPhonePlayer; Application.s_loadedLevelName = "";
			SetScreenSize(960, 640);
			PlayerPrefs.Forget();
			Physics.Reset();
			Random.Seed(0); // a reset run repeats itself
		}

		// ---- the frame ----
		/// One frame: time; Start; FixedUpdate + physics; Update; invokes; coroutines; OnEngineFrame; LateUpdate;
		/// OnGUI; end of frame (pending Destroy, pending LoadLevel).
		public static void Step(float dt)
		{
			Input.s_touches = s_nextTouches; s_nextTouches = new List<Touch>();
			Input.s_keysBefore = Input.s_keys; Input.s_keys = new HashSet<KeyCode>(s_nextKeys);
			Input.s_mouseBefore = Input.s_mouse; Input.s_mouse = (bool[])s_nextMouse.Clone();
			GUI.s_clicks = s_nextClicks; s_nextClicks = new HashSet<string>();
			GUI.s_slider = s_nextSlider; s_nextSlider = null;

			Time.frameCount++;
			Time.realtimeSinceStartup += dt;
			float delta = dt * Time.timeScale;
			Time.deltaTime = delta;
			Time.time += delta;
			Time.timeSinceLevelLoad += delta;

			foreach (MonoBehaviour mb in Behaviours(false))
				if (!mb.m_started && mb.m_awoken && mb.enabled && Running(mb)) { mb.m_started = true; Call(mb, "Start", null, false); }

			s_fixedAccum += delta;
			while (Time.fixedDeltaTime > 0f && s_fixedAccum >= Time.fixedDeltaTime - 1e-5f)
			{
				s_fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				SendAll("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.deltaTime = delta;
			}
			SendAll("Update");
			RunInvokes();
			RunCoroutines();
			foreach (GameObject g in s_scene.ToArray())
				if (g.m_active && !g.m_destroyed)
					foreach (Component c in g.m_comps.ToArray())
						if (!c.m_destroyed) Guard(() => c.OnEngineFrame(delta));
			SendAll("LateUpdate");
			GUI.s_boxes.Clear();
			SendAll("OnGUI");

			foreach (KeyValuePair<Object, float> d in s_pendingDestroy.ToArray())
				if (d.Value <= Time.time) { s_pendingDestroy.Remove(d); DestroyNow(d.Key); }
			if (s_pendingLevel != null) { string level = s_pendingLevel; s_pendingLevel = null; LoadLevel(level); }
		}

		static bool Running(Component c) { return !c.m_destroyed && c.m_go.m_active && !c.m_go.m_destroyed; }

		static List<MonoBehaviour> Behaviours(bool startedOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in s_scene)
				if (g.m_active)
					foreach (Component c in g.m_comps)
						if (c is MonoBehaviour && (!startedOnly || c.m_started)) list.Add((MonoBehaviour)c);
			return list;
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours(true))
				if (mb.enabled && Running(mb)) Call(mb, message, null, false);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (i.dead || i.at > Time.time) continue;
				if (i.owner.m_destroyed) { i.dead = true; continue; }
				if (i.repeat > 0f) i.at += i.repeat; else i.dead = true;
				Call(i.owner, i.method, null, false);
			}
			s_invokes.RemoveAll(i => i.dead);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.m_go.m_active)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = owner };
			co.m_stack.Push(routine);
			s_coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more = false;
				if (!Guard(() => more = top.MoveNext())) co.m_done = true;
				if (co.m_done) return;
				if (!more)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0) co.m_done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
				co.m_wait = y;
				co.m_frame = Time.frameCount;
				if (y is WaitForSeconds) co.m_until = Time.time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (!Running(co.m_owner)) { co.m_done = true; continue; }
				if (Time.frameCount <= co.m_frame) continue;
				if (co.m_wait is WaitForSeconds && Time.time < co.m_until) continue;
				if (co.m_wait is Coroutine && !((Coroutine)co.m_wait).m_done) continue;
				Resume(co);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines) if (co.m_owner == (object)owner) co.m_done = true;
		}

		// ---- messages ----
		/// The declarations of `name` on the most-derived game class that declares it (private ones of base classes
		/// included); null when none does.
		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				MethodInfo[] ms = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
				if (ms.Length > 0) found = ms;
			}
			return byName[name] = found;
		}

		/// Calls the message on the component; a returned IEnumerator is started as a coroutine. False when the
		/// component has no such method.
		internal static bool Call(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms == null) return false;
			object r = Invoke(c, ms, arg, hasArg);
			if (r is IEnumerator && c is MonoBehaviour && !c.m_destroyed) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			return true;
		}
		internal static object CallForResult(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			return ms == null ? null : Invoke(c, ms, arg, hasArg);
		}
		static object Invoke(Component c, MethodInfo[] ms, object arg, bool hasArg)
		{
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			object result = null;
			Guard(() => result = m.Invoke(c, args));
			return result;
		}

		static bool Guard(Action a)
		{
			try { a(); return true; }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Console.Error.WriteLine(e);
				return false;
			}
		}

		// ---- object life ----
		internal static void Register(GameObject g)
		{
			if (s_assetMode > 0) g.m_asset = true;
			else s_scene.Add(g);
		}

		/// Awake once, then OnEnable, for a component of an active scene object (deferred while a scene is built).
		internal static void Wake(Component c)
		{
			GameObject g = c.m_go;
			if (s_building || g.m_asset || !g.m_active || g.m_destroyed || c.m_destroyed) return;
			if (!c.m_awoken) { c.m_awoken = true; Call(c, "Awake", null, false); }
			Behaviour b = c as Behaviour;
			if (b != null && b.m_enabled && !c.m_onEnabled && g.m_active && !c.m_destroyed)
			{
				c.m_onEnabled = true;
				Call(c, "OnEnable", null, false);
			}
		}
		static void WakeObject(GameObject g) { foreach (Component c in g.m_comps.ToArray()) Wake(c); }
		internal static void WakeTree(GameObject g)
		{
			WakeObject(g);
			foreach (Transform t in g.transform) WakeTree(t.gameObject);
		}
		static void Sleep(Component c)
		{
			if (!c.m_onEnabled) return;
			c.m_onEnabled = false;
			Call(c, "OnDisable", null, false);
		}

		internal static void ActiveChanged(GameObject g)
		{
			if (g.m_asset || g.m_destroyed) return;
			if (g.m_active) { WakeObject(g); return; }
			foreach (Component c in g.m_comps.ToArray())
			{
				Sleep(c);
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_go == null || !b.m_awoken || !Running(b) || b.m_go.m_asset) return;
			if (b.m_enabled) Wake(b);
			else Sleep(b);
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject) DestroyObject((GameObject)o);
			else if (o is Transform) return;
			else if (o is Component) DestroyComponent((Component)o);
			else o.m_destroyed = true;
		}
		static void DestroyObject(GameObject g)
		{
			foreach (Component c in g.m_comps.ToArray()) Sleep(c);
			foreach (Component c in g.m_comps.ToArray()) if (c.m_awoken && !c.m_destroyed) Call(c, "OnDestroy", null, false);
			foreach (Transform t in g.transform) DestroyNow(t.gameObject);
			foreach (Component c in g.m_comps) Forget(c);
			if (g.transform.m_parent != null) g.transform.m_parent.m_children.Remove(g.transform);
			s_scene.Remove(g);
			g.m_destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			Sleep(c);
			if (c.m_awoken) Call(c, "OnDestroy", null, false);
			c.m_go.m_comps.Remove(c);
			Forget(c);
		}
		static void Forget(Component c)
		{
			c.m_destroyed = true;
			if (!(c is MonoBehaviour)) return;
			StopCoroutines((MonoBehaviour)c);
			foreach (Invocation i in s_invokes) if (i.owner == (object)c) i.dead = true;
		}
	}
}
