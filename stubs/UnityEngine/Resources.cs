// Stand-in for the Unity engine: Resources, answering with the objects the host registered under a path.
namespace UnityEngine
{
	public static class Resources
	{
		/// The registered object (assets the host built), or null when nothing is registered at that path.
		public static Object Load(string path) { return EngineHost.LoadResource(path); }
	}
}
