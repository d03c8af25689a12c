// Stand-in for the Unity engine: the Unity 3 iOS members (device generation, on-screen keyboard, full-screen movie).
namespace UnityEngine
{
	public enum iPhoneGeneration { Unknown = 0, iPhone3G = 2, iPhone3GS = 3, iPodTouch1Gen = 4, iPodTouch2Gen = 5, iPodTouch3Gen = 6, iPad1Gen = 7, iPad2Gen = 10 }
	public enum iPhoneKeyboardType { Default = 0 }
	public enum iPhoneMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	/// The keyboard opens with the given text and is never typed into or closed here.
	public sealed class iPhoneKeyboard
	{
		public string text { get; set; }
		public bool done { get; private set; }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return new iPhoneKeyboard { text = text ?? "" };
		}
	}

	public static class iPhoneUtils
	{
		/// No movie is shown; the call only logs the file name and returns at once.
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { Debug.Log("PlayMovie: " + path); }
	}
}
