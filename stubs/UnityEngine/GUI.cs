// Stand-in for the Unity engine: immediate-mode GUI (GUI.Button answers the host's clicks by label, a slider the value the host set; boxes are kept for the host; layout does nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static HashSet<string> s_clicks = new HashSet<string>();
		internal static List<string> s_boxes = new List<string>();
		internal static float? s_slider;
		/// True when the host clicked the button with this label for this frame.
		public static bool Button(Rect position, string text) { return text != null && s_clicks.Contains(text); }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.s_boxes.Add(text); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return GUI.s_slider.HasValue ? Mathf.Clamp(GUI.s_slider.Value, leftValue, rightValue) : value;
		}
	}
}
