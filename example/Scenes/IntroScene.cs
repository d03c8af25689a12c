// The Intro: IntroMovie plays the intro movie (on the device) and loads the Shop.
namespace Example
{
	public static class IntroScene
	{
		public const string Name = "Intro";

		public static void Build()
		{
			SceneKit.MainCamera(null);
			SceneKit.Obj("IntroMovie").AddComponent<IntroMovie>();
		}
	}
}
