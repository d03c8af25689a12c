using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 21, 22, 24, 25 and 27: what the player meets in the example's level layout (LevelWorld: the second
/// stretch behind the doorway, the goal NPCs and "Exit", the summary and the tutorial), reached from the menu as the
/// level-player tests do, driven by touches and time; the player is put at places as a walk would bring it there.
/// </summary>
[Collection("Engine")]
public class LevelWorldTests {
	static GameActorPlayerLocal player;

	static void StartLevel(int chapter = 0, int scene = 0, Action beforePlay = null) {
		GameHost.NewGame();
		GameConfig.instance.character = "Warrior";
		GameConfig.instance.chapterIndex = chapter;
		GameConfig.instance.sceneIndex = scene;
		if (beforePlay != null) beforePlay();
		GameConfig.instance.playChapter();
		GameHost.Wait(1.2f);
		player = (GameActorPlayerLocal)UnityEngine.Object.FindObjectOfType(typeof(GameActorPlayerLocal));
	}

	static void Put(float x, float y = 0.05f) { player.transform.position = new Vector3(x, y, 0f); GameHost.Wait(0.2f); }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	static GameActorNpc Npc(string name) { return GameObject.Find(name + "(Clone)").GetComponent<GameActorNpc>(); }
	static bool Has(string text) { return GameHost.Log.ToString().Contains(text); }
	static bool Active(string name) { GameObject g = GameObject.Find(name); return g != null && g.active; }

	/// <summary>Attacks until the NPC is dead (at most six swings).</summary>
	static void Kill(GameActorNpc npc) {
		for (int i = 0; i < 6 && !npc.isDead(); i++) {
			player.onAction("Attack", "", 0, 0f);
			GameHost.Wait(0.8f);
		}
	}

	/// <summary>Runs frames until the condition holds (false after the given seconds).</summary>
	static bool Until(Func<bool> cond, float seconds) {
		for (float t = 0f; t < seconds; t += Program.FrameTime) {
			if (cond()) return true;
			GameHost.Wait(Program.FrameTime);
		}
		return cond();
	}

	// ---- 21 enemies ----
	[Fact]
	public void GoblinWakesBitesAndDiesWithDropsAndScore() {
		StartLevel();
		Put(-6f);
		Assert.Equal(LevelWorld.Arrival.x, player.transform.position.x, 1);
		Put(133f);
		GameActorNpc goblin = Npc("Goblin");
		Assert.True(goblin.enabled && goblin.actorController.enabled);
		Assert.True(Until(() => player.currentHealth < 10, 3f));
		goblin.dropPercent = 100;
		Kill(goblin);
		Assert.True(goblin.isDead());
		Assert.True(goblin.getGameModel().isPlayingAnim(GameModel.ANIM_DIE));
		Assert.True(Active("PackageNpc(Clone)"));
		Assert.True(ObjectPoolMgr.instance.hasPool("CoinDrop") || ObjectPoolMgr.instance.hasPool("HealthDrop"));
		Assert.Equal(1, GoalTracker.instance.npcDeaths);
		Assert.Equal(1, GoalTracker.instance.htData["Enemy"]);
		GameHost.Wait(3f);
		Assert.Null(GameObject.Find("Goblin(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EnemyRules_SleepFarEachKindsWayAndFullJumps() {
		StartLevel();
		// the warg is woken near the player, sleeps when the player goes far and wakes again
		Put(137f);
		GameActorNpc warg = Npc("Warg");
		Assert.True(warg.enabled);
		Put(100f);
		GameHost.Wait(0.2f);
		Assert.False(warg.enabled || warg.actorController.enabled);
		Put(137f);
		Assert.True(warg.enabled);
		// hops kept 5 or more away by its area: every hop leaves the ground at full power (jumpCount reset on landing)
		List<float> takeoffs = new List<float>();
		int count = warg.jumpCount;
		for (int i = 0; i < 150; i++) {
			GameHost.Wait(Program.FrameTime);
			if (warg.jumpCount > count) takeoffs.Add(warg.moveY);
			count = warg.jumpCount;
		}
		Assert.True(takeoffs.Count >= 2, "hops " + takeoffs.Count);
		Assert.All(takeoffs, v => Assert.True(v > 12.5f, "takeoff " + v));
		Assert.True(warg.transform.position.x >= 141.9f);

		// the plant stands, turns its bone and bites in reach
		Put(168.5f);
		int health = player.currentHealth;
		Assert.True(Until(() => player.currentHealth < health, 4f));
		Assert.Equal(170f, At("Plant(Clone)").x, 1);
		Assert.Equal(Quaternion.Euler(0f, -90f, 0f), GameObject.Find("plant_bone").transform.localRotation);

		// the spider jumps toward the player and taunts
		Put(177f);
		Assert.True(Until(() => Npc("Spider").getGameModel().isPlayingAnim(GameModel.ANIM_TAUNT), 8f));
		Assert.True(Has("time to jump"));

		// the bat rises above the player, then dives at it; its shadow lies on the ground below it
		Put(158f);
		GameActorNpc bat = Npc("Bat");
		Assert.True(Until(() => bat.transform.position.y > player.transform.position.y + 1.5f, 6f));
		float min = 99f;
		for (int i = 0; i < 240; i++) { GameHost.Wait(Program.FrameTime); min = Mathf.Min(min, Vector3.Distance(bat.transform.position, player.transform.position)); }
		Assert.True(min < 2f, "min " + min);
		Transform shadow = GameObject.Find(bat.name + "/SpriteShadow").transform;
		Assert.Equal(0.05f, shadow.position.y, 2);
		Assert.Equal(bat.transform.position.x, shadow.position.x, 2);

		// an enemy with no weapon wakes, charges and closes in; a model runs frames before its NPC sets it up
		BasicEnemy clawless = LevelWorld.Enemy<BasicEnemy>("Clawless", player.transform.position + new Vector3(4f, 0f, 0f), SoundPoolCombatSource.PoolId.GOBLIN);
		GameObject.Find("ClawlessClaw").transform.parent = null;
		clawless.useCharge = true;
		UnityEngine.Object.Instantiate(clawless.GetComponent<GameActorNpc>().prefabModel);
		Assert.True(Until(() => Has("actorNpc: Clawless  does not have weapon"), 12f));
		GameHost.Wait(0.5f);
		Assert.True(clawless.transform.position.x < player.transform.position.x + 3f);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 22 pickups and chests ----
	[Fact]
	public void CoinsAndChestCountOnceWithTheirEffects() {
		StartLevel();
		Put(121f);
		Assert.Equal(5, GoalTracker.instance.coinsCollected);
		Assert.False(Active("Coin0"));
		Assert.True(Active("FxCoin(Clone)") && Active("CoinCount(Clone)"));
		Assert.Equal("5", GameObject.Find("CoinCountText").GetComponent<SimpleText>().text);
		Assert.True(GameObject.Find("CoinSparkle").GetComponent<ParticleEmitter>().emit);
		Assert.Equal("5", GameObject.Find("TxtCoinsCollected").GetComponent<SimpleText>().text);
		Put(126f);
		Put(124f);
		Put(126f);
		Assert.Equal(15, GoalTracker.instance.coinsCollected);
		Assert.Equal(1, GoalTracker.instance.chestsOpened);
		Assert.True(GameObject.Find("Chest").animation.isPlaying);
		GameHost.Wait(3.5f);
		Assert.Null(GameObject.Find("Chest"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PickupRules_DropsExpireAndComeBackFullSizeAndHeal() {
		StartLevel();
		Put(138f); // the goblin's and the warg's spawn points make them
		Put(120f);
		GameActorNpc goblin = Npc("Goblin");
		goblin.itemDrops = new[] { goblin.itemDrops[1] };
		goblin.dropPercent = 100;
		goblin.applyDamage(-100);
		GameHost.Wait(0.1f);
		GameObject drop = GameObject.Find("HealthDrop(Clone)");
		Vector3 size = drop.transform.localScale;
		GameHost.Wait(7.5f);
		Assert.False(drop.active);
		// the next drop reuses the pooled pickup at its full size, and it heals
		GameActorNpc warg = Npc("Warg");
		warg.itemDrops = goblin.itemDrops;
		warg.dropPercent = 100;
		warg.applyDamage(-100);
		GameHost.Wait(0.1f);
		Assert.True(drop.active);
		Assert.Equal(size, drop.transform.localScale);
		player.currentHealth = 2;
		GameHost.Wait(2f);
		Put(drop.transform.position.x, drop.transform.position.y);
		Assert.Equal(10, player.currentHealth);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 24 level props ----
	[Fact]
	public void LiftCarriesBreakawayDropsGateOpens() {
		StartLevel();
		Put(186f, 0.25f);
		GameHost.Wait(3.5f);
		Assert.Equal(4.1f, At("LiftOneWayTop").y, 1);
		Assert.InRange(player.transform.position.y, 4.1f, 4.4f);

		Put(190.25f, 2.55f);
		Assert.Same(GameObject.Find("BreakawayPiece0"), player.objPlatform);
		GameHost.Wait(2f);
		Assert.True(At("BreakawayPiece0").y < 1f);

		GameObject barrier = GameObject.Find("GateBarrier");
		Assert.True(barrier.active);
		Put(196f);
		Assert.False(barrier.active);
		Assert.True(GameObject.Find("GateDoor").animation.isPlaying);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PropRules_AnimatorsTriggersLauncherSpawnCameraAndBillboard() {
		StartLevel();
		Put(200f);
		Vector3[] before = { At("Spinner"), At("FloatingLog"), At("Raft"), At("Buoy") };
		Quaternion spin = GameObject.Find("Spinner").transform.rotation;
		GameHost.Wait(0.5f);
		Assert.NotEqual(spin, GameObject.Find("Spinner").transform.rotation);
		Assert.NotEqual(before[1].y, At("FloatingLog").y);
		Assert.Equal(before[2].y, At("Raft").y);
		Assert.NotEqual(before[3].y, At("Buoy").y);
		Put(205f);
		GameHost.Wait(0.5f);
		Assert.NotEqual(before[2].y, At("Raft").y);

		Put(211f);
		Assert.True(GameObject.Find("Bell").audio.isPlaying);
		Put(215f);
		Assert.Equal(215f, At("FxSplash(Clone)").x, 1);
		Put(219f);
		GameHost.Wait(1f);
		Assert.False(GameObject.Find("Rock0").rigidbody.isKinematic);
		Assert.True(At("Rock0").y < 5.5f);
		Assert.True(Has("shakeCamera: 0.5, 1"));

		// near the launcher boulders fly toward the player; the spawn point makes its goblin once
		Put(224f);
		Assert.True(Until(() => Active("Boulder(Clone)") && GameObject.Find("Boulder(Clone)").rigidbody.velocity.x < 0f, 6f));
		Assert.NotNull(GameObject.Find("SpawnedGoblin(Clone)"));

		Put(236f);
		Camera cam = Camera.main;
		GameHost.Wait(0.5f);
		Assert.Equal(cam.transform.rotation, GameObject.Find("TorchSprite").transform.rotation);
		Put(240f);
		GameHost.Wait(2f);
		SideScroller view = cam.GetComponent<SideScroller>();
		Assert.Equal(new[] { 14f, 4f }, new[] { view.minDistZ, view.offsetTargetY });
		Assert.InRange(cam.transform.eulerAngles.x, 15f, 21f);
		Assert.Equal(cam.transform.rotation, GameObject.Find("TorchSprite").transform.rotation);
		Put(246f);
		GameHost.Wait(0.2f);
		Assert.Equal(10f, view.minDistZ);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 25 level complete ----
	[Fact]
	public void GoalNpcKilledShowsSummaryAddsCoinsAndOkLoadsTheMenu() {
		StartLevel(0, 0, () => LevelWorld.GoalNpcs.Remove("DwarfBoss")); // the plain goal NPC, not the boss with its cut scene
		GameVarMgr.setInt(GameConfig.VAR_EVERCOINS, 100);
		Put(121f);
		Put(248f);
		GameActorNpc boss = Npc("DwarfBoss");
		Assert.Equal("DwarfBoss", boss.goalId);
		Kill(boss);
		Assert.True(Until(() => GameHost.Shown("GuiLevelComplete"), 10f));
		Assert.False(GameHost.Shown("GuiGame"));
		GameHost.Wait(6f);
		Assert.Equal("5", GameObject.Find("TxtCoinCollected").GetComponent<SimpleText>().text);
		Assert.Equal("1", GameObject.Find("TxtEnemies").GetComponent<SimpleText>().text);
		Assert.Equal("0", GameObject.Find("TxtChests").GetComponent<SimpleText>().text);
		Assert.Equal("105", GameObject.Find("TxtCoinCount").GetComponent<SimpleText>().text);
		Assert.Equal(105, PlayerPrefs.GetInt(GameConfig.VAR_EVERCOINS));
		Assert.Equal(1, GameConfig.instance.chapterIndex);
		Assert.True(TaleInfoMgr.getTaleByName(GameConfig.instance.tale).getChapter(1).isUnlocked());
		GameHost.Tap("BtnOK");
		GameHost.Wait(1.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CompleteRules_ExitLeadsToShopConclusionAndDebugButtons() {
		// Forest: its goal is the "Exit"; the next scene of the chapter follows in the shop
		StartLevel(1, 0);
		Assert.Equal("Forest", Application.loadedLevelName);
		Put(265f);
		Assert.True(GameHost.Shown("GuiLevelComplete") && !GameHost.Shown("GuiGame")); // LevelFinish stands at the Exit
		GameHost.Wait(5f);
		Assert.Equal(1, GameConfig.instance.sceneIndex);
		Assert.Equal("Shop", GameObject.Find("BtnOK").GetComponent<SimplePushButton>().elemData1);

		// Dungeon: the scene after it is the Conclusion; Finish Level (pause menu) completes it
		StartLevel(5, 1);
		key(KeyCode.Escape);
		GameHost.Tap("BtnFinishLevel");
		GameHost.Tap("BtnApplyOptionsGame");
		GameHost.Wait(5f);
		Assert.Equal("Conclusion", GameObject.Find("BtnOK").GetComponent<SimplePushButton>().elemData1);

		// Next Level goes straight to the chapter's next scene, without saving
		StartLevel(1, 0);
		key(KeyCode.Escape);
		GameHost.Tap("BtnNextLevel");
		GameHost.Wait(1.5f);
		Assert.Equal("Forest2", Application.loadedLevelName);

		Assert.Empty(EngineHost.Errors);
	}

	static void key(KeyCode k) { Program.Execute("key " + k); }

	// ---- 27 tutorial ----
	[Fact]
	public void TutorialAsksForControlsAndSwipeHidesTheButtons() {
		StartLevel();
		Put(5f);
		Assert.True(GameHost.Shown("GuiChooseControls") && !GameHost.Shown("GuiGame"));
		GameHost.Tap("BtnSwipeButtons");
		GameHost.Wait(0.5f);
		Assert.False(GameVarMgr.getBool(GameConfig.VAR_SHOW_ACTIONS));
		Assert.Equal(EtGameMgr.TAG_GUI_UNUSED, GameObject.Find("BtnAttack").tag);
		Assert.True(GameHost.Shown("GuiGame") && !GameHost.Shown("GuiChooseControls"));
		Assert.False(GameObject.Find("BtnJump").GetComponent<SimpleGUIElement>().isEnabled);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TutorialRules_ButtonsShowHintsAndItRunsOnce() {
		StartLevel();
		GameVarMgr.setBool(GameConfig.VAR_SHOW_ACTIONS, false);
		Put(5f);
		Assert.Equal(0f, player.moveDir.x);
		GameHost.Tap("BtnControlButtons");
		GameHost.Wait(0.5f);
		Assert.True(GameVarMgr.getBool(GameConfig.VAR_SHOW_ACTIONS));
		Assert.Equal(EtGameMgr.TAG_GUI_GAME, GameObject.Find("BtnAttack").tag);
		Assert.True(GameObject.Find("BtnJump").GetComponent<SimpleGUIElement>().isEnabled);
		Assert.StartsWith("Press the attack button", GameObject.Find("TxtAttackHint").GetComponent<SimpleText>().text);
		Put(0f);
		Put(5f);
		Assert.False(GameHost.Shown("GuiChooseControls"));
		Assert.Empty(EngineHost.Errors);
	}
}
