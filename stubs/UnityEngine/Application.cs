// Stand-in for the Unity engine: Application (platform, paths, level loading, URLs).
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public static class Application
	{
		internal static bool s_isEditor;
		internal static RuntimePlatform s_platform = RuntimePlatform.IPhonePlayer;
		internal static string s_loadedLevelName = "";

		public static bool isEditor { get { return s_isEditor; } }
		public static RuntimePlatform platform { get { return s_platform; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }

		/// Like a device's bundle: <data folder>/Game.app/Data, so "/../../Documents" is <data folder>/Documents,
		/// which a device's app always has; the editor's Data/Documents is made too.
		public static string dataPath
		{
			get
			{
				string p = Path.Combine(EngineHost.DataFolder, "Game.app", "Data");
				Directory.CreateDirectory(Path.Combine(p, "Documents"));
				Directory.CreateDirectory(Path.Combine(EngineHost.DataFolder, "Documents"));
				return p;
			}
		}
		public static string persistentDataPath
		{
			get { string p = Path.Combine(EngineHost.DataFolder, "Documents"); Directory.CreateDirectory(p); return p; }
		}

		/// The level is built at the end of the frame; every object not kept by DontDestroyOnLoad is destroyed.
		public static void LoadLevel(string name) { EngineHost.s_pendingLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}
