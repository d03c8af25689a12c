// A small scene of the generic GUI buttons (opened from the main menu's "Buttons"): show, hide, toggle and pause a
// panel, a selection container, a linked animation button, a load button back to the menu, and a hero to drag onto
// an exit that loads the menu when the player's layer enters; then one of each other touch element: a slider and a
// lever that step the music volume a status bar shows, a stick, tabs, a press effect, an instant button that toggles
// an info panel, and three invisible bands (tap, clear selection, drag the choices).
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

			MusicStep(SceneKit.Element<SimpleSlider>(g, "Slider", "Slider", -0.33f, 0.055f), 0.02f);
			SceneKit.Element<SimpleQuad>(g, "StatusBar", "Music", 0f, 0.055f).gameObject.AddComponent<StatusBarFloatVar>().gameVarKey = MusicMgr.VAR_MUSIC_VOLUME;
			SlideButton lever = SceneKit.Element<SlideButton>(g, "Lever", "Pull", 0.33f, 0.055f);
			lever.size = new Vector2(0.1f, 0.1f);
			MusicStep(lever, -0.25f);
			SceneKit.Element<AnimatedButton>(g, "Stick", "Stick", -0.33f, 0.155f).gameObject.AddComponent<AnimatedButtonHandler>();
			SimplePushButton[] tabs = { SceneKit.Button(g, "TabA", "Tab A", null, -0.08f, 0.155f), SceneKit.Button(g, "TabB", "Tab B", null, 0.08f, 0.155f) };
			foreach (SimplePushButton t in tabs) t.size = new Vector2(0.14f, 0.1f);
			SceneKit.Obj("Tabs").AddComponent<TabMgr>().tabButtons = tabs;
			SimplePushButton fx = SceneKit.Button(g, "BtnEffect", "Effect", null, -0.1f, 0.255f);
			fx.size = new Vector2(0.18f, 0.1f);
			GUIEffectBasic red = fx.gameObject.AddComponent<GUIEffectBasic>();
			red.doSetMeshColor = true;
			red.targetColor = Color.red;
			fx.effectReleased = red;

			TapCapture tap = Strip<TapCapture>(g, "TapStrip");
			tap.maxRelY = 0.04f;
			MenuOptions.On<BtnToggleElements>(tap).elements = new SimpleGUIElement[] { panel };
			TapClearSelection clear = Strip<TapClearSelection>(g, "ClearStrip");
			clear.minRelY = 0.05f;
			clear.maxRelY = 0.09f;
			clear.containerClearSelection = choices;
			BtnManageElements close = MenuOptions.On<BtnManageElements>(clear);
			close.elementsToShow = new SimpleGUIElement[0];
			close.elementsToHide = new[] { panel };
			BtnDragContainer drag = Strip<BtnDragContainer>(g, "DragStrip");
			drag.minRelY = 0.9f;
			drag.targetContainer = choices;

			SimplePushInstantButton showInfo = SceneKit.Element<SimplePushInstantButton>(g, "BtnInfo", "Info", 0.33f, 0.155f);
			SimpleGUIContainer info = SceneKit.Group("GuiInfo", false);
			SimplePushButton ok = SceneKit.Button(info, "BtnInfoOK", "OK", "OK", 0.1f, 0.255f);
			ok.size = new Vector2(0.18f, 0.1f);
			InfoPanel help = MenuOptions.On<InfoPanel>(ok);
			help.txt = SceneKit.Text(info.transform, "TxtInfo", "Help", 0f, -0.45f, info.tag, false);
			help.elemBtnOK = ok;
			MenuOptions.On<ToggleButton>(showInfo).targetGUIContainer = info;

			SimpleQuad exit = SceneKit.Element<SimpleQuad>(g, "Exit", "Exit", 0f, 0.3f);
			exit.transform.parent = null;
			exit.relPos = new Vector2(0.15f, 0.85f);
			BoxCollider door = exit.gameObject.AddComponent<BoxCollider>();
			door.isTrigger = true;
			door.size = new Vector3(1f, 1f, 100f);
			exit.gameObject.AddComponent<ActivateLevel>().levelToLoad = MainMenuScene.Name;
			MoveableButton hero = SceneKit.Element<MoveableButton>(g, "Hero", "Hero", 0f, 0.3f);
			hero.transform.parent = null;
			hero.relPos = new Vector2(0.85f, 0.85f);
			hero.guiLayer = -1;
			hero.gameObject.layer = EtGameMgr.LAYER_PLAYER;
			hero.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 100f);
			hero.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		}

		/// Each event adds amount to the music volume (clamped to 0..1), then applies it.
		static void MusicStep(SimpleGUIElement e, float amount)
		{
			MenuOptions.On<BtnModifyFloatVar>(e).varName = MusicMgr.VAR_MUSIC_VOLUME;
			e.GetComponent<BtnModifyFloatVar>().modifyAmount = amount;
			MenuOptions.On<BtnSetMusicVolume>(e);
		}

		/// An invisible full-width touch band under the group (its y range is set by the caller).
		static T Strip<T>(SimpleGUIElement g, string name) where T : SimpleGUIElement
		{
			T s = SceneKit.Obj(name, g.transform, g.tag).AddComponent<T>();
			s.isEnabled = true;
			return s;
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
