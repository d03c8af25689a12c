// Stand-in for the Unity engine: Input (touches, mouse and keys, set by the host for the next frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	/// <summary>
	/// Only these key codes are defined in this stub; Unity's KeyCode has many more, and gives
	/// these ones the same values.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27, A = 97, D = 100, S = 115, W = 119 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		internal static List<Touch> s_touches = new List<Touch>();
		internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysBefore = new HashSet<KeyCode>();
		internal static bool[] s_mouse = new bool[3], s_mouseBefore = new bool[3];

		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return s_mouse[button] && !s_mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_mouse[button] && s_mouseBefore[button]; }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_keysBefore.Contains(key); }
	}
}
