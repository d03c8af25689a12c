// A small scene of the generic GUI buttons (opened from the main menu's "Buttons"): show, hide, toggle and pause a
// panel, a selection container, a linked animation button, a load button back to the menu, and a hero to drag onto
// an exit that loads the menu when the player's layer enters.
using UnityEngine;

namespace Example
{
	public static class ButtonsScene
	{
		public const string Name = "GuiButtons";

		public static void Build()
		{
			SceneKit.MainCamera(null);
			SceneKit.Obj("SimpleGUI").AddComponent<SimpleGUI>();
			SceneKit.Obj("GameMgr").AddComponent<GameMgr>();
			MenuOptions.Music();
			Animation knight = SceneKit.Obj("Knight").AddComponent<Animation>();
			knight.AddClip(new AnimationClip("wave", 1f), "wave");
			BtnPlayAnimation wave = SceneKit.Obj("WaveHandler").AddComponent<BtnPlayAnimation>();
			wave.obj = knight.gameObject;
			wave.animName = "wave";

			SimpleGUIContainer panel = SceneKit.Group("GuiPanel", false);
			SceneKit.Text(panel.transform, "TxtPanel", "Panel", 0f, -0.3f, panel.tag, false);
			Tags(SceneKit.Button(panel, "BtnPanelBack", "Back", null, 0f, 0f), "GuiButtons", false);

			SimpleGUIContainer g = SceneKit.Group("GuiButtons", true);
			Manage(SceneKit.Button(g, "BtnShowPanel", "Show + Pause", null, -0.33f, -0.35f), panel, null, true);
			Manage(SceneKit.Button(g, "BtnHidePanel", "Hide + Resume", null, 0f, -0.35f), null, panel, false);
			MenuOptions.On<BtnToggleElements>(SceneKit.Button(g, "BtnTogglePanel", "Toggle", null, 0.33f, -0.35f)).elements = new SimpleGUIElement[] { panel };
			Tags(SceneKit.Button(g, "BtnPanelOnly", "Panel Only", null, -0.33f, -0.23f), "GuiPanel", true);
			MenuOptions.On<BtnLink>(SceneKit.Button(g, "BtnWave", "Wave", null, 0f, -0.23f)).targetHandler = wave;
			SceneKit.Button(g, "BtnMenu", "Main Menu", MainMenuScene.Name, 0.33f, -0.23f).gameObject.AddComponent<BtnLoadScene>();

			SimpleGUIContainer choices = SceneKit.Obj("Choices", g.transform, g.tag).AddComponent<SimpleGUIContainer>();
			choices.relPos = new Vector2(0f, -0.05f);
			foreach (string c in new[] { "A", "B" })
				MenuOptions.On<BtnSetActiveChild>(SceneKit.Button(choices, "BtnChoice" + c, "Choice " + c, null, c == "A" ? -0.17f : 0.17f, 0f));

			SimpleQuad exit = MenuOptions.Element<SimpleQuad>(g, "Exit", "Exit", 0f, 0.3f);
			exit.transform.parent = null;
			exit.relPos = new Vector2(0.15f, 0.85f);
			BoxCollider door = exit.gameObject.AddComponent<BoxCollider>();
			door.isTrigger = true;
			door.size = new Vector3(1f, 1f, 100f);
			exit.gameObject.AddComponent<ActivateLevel>().levelToLoad = MainMenuScene.Name;
			MoveableButton hero = MenuOptions.Element<MoveableButton>(g, "Hero", "Hero", 0f, 0.3f);
			hero.transform.parent = null;
			hero.relPos = new Vector2(0.85f, 0.85f);
			hero.guiLayer = -1;
			hero.gameObject.layer = EtGameMgr.LAYER_PLAYER;
			hero.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 100f);
			hero.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		}

		static void Manage(SimplePushButton b, SimpleGUIElement show, SimpleGUIElement hide, bool pause)
		{
			BtnManageElements m = MenuOptions.On<BtnManageElements>(b);
			m.elementsToShow = show != null ? new[] { show } : new SimpleGUIElement[0];
			m.elementsToHide = hide != null ? new[] { hide } : new SimpleGUIElement[0];
			m.setPauseState = true;
			m.pauseState = pause;
		}

		static void Tags(SimplePushButton b, string tag, bool pause)
		{
			BtnManageTaggedElements m = MenuOptions.On<BtnManageTaggedElements>(b);
			m.tagsToShow = new[] { tag };
			m.setPauseState = true;
			m.pauseState = pause;
		}
	}
}
