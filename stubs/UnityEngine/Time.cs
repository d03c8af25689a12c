// Stand-in for the Unity engine: Time, advanced by the host's frame step.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_fixedDeltaTime = 0.02f, s_timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Not smoothed here: it gives deltaTime as it is, where Unity returns a smoothed average.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get { return s_fixedDeltaTime; } set { s_fixedDeltaTime = value; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
