// The first scene: ShowLogo plays the logo movie and loads the main menu.
namespace Example
{
	public static class LogoScene
	{
		public const string Name = "Logo";

		public static void Build()
		{
			SceneKit.MainCamera(null);
			SceneKit.Obj("ShowLogo").AddComponent<ShowLogo>().firstGameScene = MainMenuScene.Name;
		}
	}
}
