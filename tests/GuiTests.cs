using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The touch GUI (JOBS.md 15) on the engine stand-in: a scene with a main camera, a SimpleGUI and
/// elements, driven by touches. The screen is the stand-in's 960x640; the GUI cameras show 10
/// world units over the height, so one unit is 64 pixels.
/// </summary>
[Collection("Engine")]
public class GuiTests {
	class CountingHandler : SimpleEventHandler {
		public List<SimpleGUIElement> elements = new List<SimpleGUIElement>();
		public List<SimpleButton.ButtonState> states = new List<SimpleButton.ButtonState>();

		public override void onEvent(SimpleGUIElement elem) {
			elements.Add(elem);
			states.Add(((SimpleButton)elem).btnState);
		}
	}

	/// <summary>Loads a scene with a main camera, a SimpleGUI and what addElements builds, then runs the
	/// frames SimpleGUI needs before it takes input (Start, the first show/hide pass, two idle frames).</summary>
	static void LoadGui(Action addElements) {
		EngineHost.Reset();
		InputHandler.useTouches = true; // static in game code: an earlier editor start turns it off
		EngineHost.RegisterScene("Gui", () => {
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			new GameObject("GUI").AddComponent<SimpleGUI>();
			addElements();
		});
		EngineHost.LoadLevel("Gui");
		for (int i = 0; i < 4; i++) EngineHost.Step(0.02f);
	}

	static T Add<T>(string name, float relX, float relY, float size) where T : SimpleGUIMesh {
		T elem = new GameObject(name).AddComponent<T>();
		elem.relPos = new Vector2(relX, relY);
		elem.size = new Vector2(size, size);
		return elem;
	}

	static void Touch(float x, float y, TouchPhase phase) {
		Touch t = new Touch();
		t.position = new Vector2(x, y);
		t.phase = phase;
		EngineHost.AddTouch(t);
		EngineHost.Step(0.02f);
	}

	[Fact]
	public void TouchesReachButtonsCheckBoxesAndScreenGroups() {
		SimplePushButton button = null;
		CountingHandler handler = null;
		SimpleCheckButton check = null, check2 = null;
		SimpleQuad menu = null, hud = null;
		SlicedQuad panel = null;
		GameVarMgr.registerBool("GuiTestsSound", false);
		LoadGui(() => {
			button = Add<SimplePushButton>("Play", 0.5f, 0.5f, 2f);
			handler = button.gameObject.AddComponent<CountingHandler>();
			check = Add<SimpleCheckButton>("Sound", 0.1f, 0.1f, 1f);
			check.gameVarKey = "GuiTestsSound";
			check2 = Add<SimpleCheckButton>("Sound2", 0.3f, 0.1f, 1f);
			check2.gameVarKey = "GuiTestsSound";
			check.gameObject.AddComponent<SimpleCheckButtonNotify>().objCheckButtonNotify = new[] { check2.gameObject };
			panel = Add<SlicedQuad>("Panel", 0.3f, 0.5f, 1f);
			menu = Add<SimpleQuad>("Menu", 0.9f, 0.1f, 1f);
			menu.gameObject.tag = "GuiMainMenu";
			hud = Add<SimpleQuad>("Hud", 0.9f, 0.9f, 1f);
			hud.gameObject.tag = "GuiGame";
		});

		// down and up at the button's centre: one event, from the button, as a release
		Touch(480f, 320f, TouchPhase.Began);
		Touch(480f, 320f, TouchPhase.Ended);
		Assert.Single(handler.elements);
		Assert.Same(button, handler.elements[0]);
		Assert.Equal(SimpleButton.ButtonState.BTN_RELEASED, handler.states[0]);

		// down on the button, up outside it: no event
		Touch(480f, 320f, TouchPhase.Began);
		Touch(900f, 600f, TouchPhase.Ended);
		Assert.Single(handler.elements);
		Assert.Equal(SimpleButton.ButtonState.BTN_DEACTIVATED, button.btnState);

		// the check box (centre 96,576) toggles its game var on each tap; the one it notifies shows the var too
		Touch(96f, 576f, TouchPhase.Began);
		Touch(96f, 576f, TouchPhase.Ended);
		Assert.True(GameVarMgr.getBool("GuiTestsSound"));
		Assert.True(check2.isChecked);
		Touch(96f, 576f, TouchPhase.Began);
		Touch(96f, 576f, TouchPhase.Ended);
		Assert.False(GameVarMgr.getBool("GuiTestsSound"));

		// a sliced panel (one unit, 64 px, at 288,320) is hit beyond its corner; merged rectangles keep both
		Assert.True(panel.isInBounds(new Vector2(300f, 330f), 0));
		RectLL rect = new RectLL(10f, 10f, 20f, 20f);
		rect.merge(new RectLL(0f, 0f, 25f, 25f));
		Assert.Equal(new Vector2(30f, 30f), rect.getUpperRight());

		SimpleGUI.instance.showOnlyElementsWithTag("GuiMainMenu");
		Assert.True(menu.isEnabled && menu.getMeshRenderer().enabled);
		Assert.False(hud.isEnabled || hud.getMeshRenderer().enabled || button.isEnabled || check.isEnabled);

		// hidden elements get no touches
		Touch(480f, 320f, TouchPhase.Began);
		Touch(480f, 320f, TouchPhase.Ended);
		Assert.Single(handler.elements);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ShowAndHideCascadeToChildElements() {
		SimpleQuad panel = null, icon = null;
		LoadGui(() => {
			panel = Add<SimpleQuad>("Panel", 0.5f, 0.5f, 4f);
			panel.gameObject.tag = "GuiGame";
			icon = Add<SimpleQuad>("Icon", 0f, 0f, 1f);
			icon.transform.parent = panel.transform;
		});

		// a child's relPos is an offset from its parent
		Assert.Same(panel, icon.getParent());
		Assert.Equal(panel.r.getCenter(), icon.r.getCenter());

		SimpleGUI.instance.hideElementsWithTag("GuiGame");
		Assert.False(icon.isEnabled || icon.getMeshRenderer().enabled);
		SimpleGUI.instance.showElementsWithTag("GuiGame");
		Assert.True(icon.isEnabled && icon.getMeshRenderer().enabled);
	}

	[Theory]
	[InlineData(true, false, "BTN_ACTIVATED BTN_ACTIVATED BTN_ACTIVATED")]
	[InlineData(false, true, "BTN_ACTIVATED BTN_DEACTIVATED BTN_RELEASED")]
	public void PushButtonEventRules(bool isContinuous, bool sendActivateEvent, string events) {
		SimplePushButton button = null;
		CountingHandler handler = null;
		LoadGui(() => {
			button = Add<SimplePushButton>("Button", 0.5f, 0.5f, 2f);
			button.isContinuous = isContinuous;
			button.sendActivateEvent = sendActivateEvent;
			handler = button.gameObject.AddComponent<CountingHandler>();
		});

		// a press held for two frames, then lifted inside: SimpleGUI deactivates, then releases
		Vector2 centre = new Vector2(480f, 320f);
		button.processActivated(centre, 0);
		button.processActiveContinued(centre, Vector2.zero, 0);
		button.processActiveContinued(centre, Vector2.zero, 0);
		button.processDeactivated(centre, 0);
		button.processReleased(centre, 0);
		Assert.Equal(events, string.Join(" ", handler.states));
	}
}
