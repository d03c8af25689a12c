// The main menu's options, reset, achievements, links, music and editor debug parts, and the button that opens the
// generic-button scene; MainMenuScene.Build calls Build after it made its groups.
using UnityEngine;

namespace Example
{
	public static class MenuOptions
	{
		public static void Build()
		{
			SimpleGUIElement main = GameObject.Find("GuiMainMenu").GetComponent<SimpleGUIElement>();
			On<BtnManageTaggedElements>(SceneKit.Button(main, "BtnOptions", "Options", null, 0.33f, -0.1f)).tagsToShow = new[] { "GuiOptions" };
			On<BtnShowAchievements>(SceneKit.Button(main, "BtnShowAchievements", "Achievements", null, 0.33f, 0.02f));
			On<BtnRate>(SceneKit.Button(main, "BtnRate", "Rate", null, 0.33f, 0.14f));
			On<BtnMoreGames>(SceneKit.Button(main, "BtnMoreGames", "More Games", null, 0.33f, 0.26f));
			On<BtnLoadLevel>(SceneKit.Button(main, "BtnGuiButtons", "Buttons", null, -0.33f, -0.1f)).levelName = ButtonsScene.Name;

			SimpleGUIContainer options = SceneKit.Group("GuiOptions", false);
			SceneKit.Element<BtnGameOption>(options, "BtnDifficulty", "", 0f, -0.3f).gameVarKey = GameConfig.VAR_DIFFICULTY;
			MusicButton(options, "BtnMusicDown", "Music -", -0.1f, -0.33f);
			MusicButton(options, "BtnMusicUp", "Music +", 0.1f, 0.33f);
			SimplePushButton apply = SceneKit.Button(options, "BtnApplyOptions", "Apply", null, 0f, 0f);
			On<BtnApplyOptions>(apply);
			On<BtnManageTaggedElements>(apply).tagsToShow = new[] { "GuiMainMenu" };
			On<BtnReset>(SceneKit.Button(options, "BtnReset", "Reset Progress", null, 0f, 0.15f));

			SceneKit.Text(null, "TxtAchievement", "", 0.5f, 0.1f, "GuiAchievement", false);
			Music();
			SceneKit.Obj("EvertalesDebug").AddComponent<EvertalesDebug>().showDebugGui = true;
		}

		/// The scene's music: an AudioSource with a MusicMgr (it fades when a chapter begins or plays), unless the scene has one.
		public static void Music()
		{
			if (Object.FindObjectOfType(typeof(MusicMgr)) == null) SceneKit.Obj("Music").AddComponent<AudioSource>().gameObject.AddComponent<MusicMgr>();
		}

		/// Adds a handler to the button's object.
		public static T On<T>(SimpleGUIElement button) where T : SimpleEventHandler { return button.gameObject.AddComponent<T>(); }

		/// Changes the stored music volume by amount, then applies it.
		static void MusicButton(SimpleGUIElement parent, string name, string label, float amount, float x)
		{
			SimplePushButton b = SceneKit.Button(parent, name, label, null, x, -0.15f);
			On<BtnModifyFloatVar>(b).varName = MusicMgr.VAR_MUSIC_VOLUME;
			b.GetComponent<BtnModifyFloatVar>().modifyAmount = amount;
			On<BtnSetMusicVolume>(b);
		}
	}
}
