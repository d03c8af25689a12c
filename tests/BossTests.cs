using System;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 23 (bosses and their cut scenes), 28 (survival waves) and 29 (the tale's conclusion), in the example's
/// scenes reached from the menu (single player, new, slot 1), driven by time, touches and the player's position.
/// </summary>
[Collection("Engine")]
public class BossTests {
	static GameActorPlayerLocal player;

	/// <summary>The menu path to a game in PLAY, then the level (by GameConfig.playChapter when level is null).</summary>
	static void Play(string level, Action beforePlay = null) {
		GameHost.NewGame();
		if (beforePlay != null) beforePlay();
		if (level == null) GameConfig.instance.playChapter(); else Application.LoadLevel(level);
		GameHost.Wait(1.2f);
		player = (GameActorPlayerLocal)UnityEngine.Object.FindObjectOfType(typeof(GameActorPlayerLocal));
		if (player != null) player.maxHealth = player.currentHealth = 100; // the level's other enemies do not end a scene
	}

	static void Put(float x) { player.transform.position = new Vector3(x, 0.05f, 0f); GameHost.Wait(0.2f); }
	static float X(string name) { return GameObject.Find(name).transform.position.x; }
	static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	static string Message() { return GameObject.Find(TriggerCutScene.OBJ_NAME_GAME_MESSAGE).GetComponent<SimpleText>().text; }
	static bool Has(string text) { return GameHost.Log.ToString().Contains(text); }
	static StatusBarNpcHealth Bar() { return GameObject.Find("BossHealthBar").GetComponent<StatusBarNpcHealth>(); }

	/// <summary>Loads the level, walks the player into the named cut-scene trigger and runs the scene for seconds.</summary>
	static T Enter<T>(string level, string trigger, float seconds) where T : BasicEnemy {
		Play(level);
		Put(X(trigger));
		GameHost.Wait(seconds);
		return Find<T>();
	}

	// ---- 23 bosses ----
	[Fact]
	public void DwarfCutSceneFreezesTauntsThenFightsWithHealthBarAndItsDeathMeetsTheGoal() {
		Play(null);
		Assert.Equal("Tavern", Application.loadedLevelName);
		Assert.Null(Find<BossJumper>());
		Put(X("CutSceneDwarfBoss"));
		float px = player.transform.position.x;
		GameHost.Wait(5f);
		BossJumper boss = Find<BossJumper>();
		Assert.Equal(BossJumper.STATE_WAIT, boss.state);
		Assert.Equal(X("DwarfBossMark"), boss.transform.position.x, 0);
		Assert.True(GameHost.Shown("GuiGameMessage") && !GameHost.Shown("GuiGame"));
		Assert.StartsWith("You dare mock me", Message());
		Assert.Equal(px, player.transform.position.x, 1); // the player's updates are frozen
		GameHost.Wait(4f);
		Assert.Equal("I will crush you!", Message());
		GameHost.Wait(3.5f);
		Assert.Equal(BossJumper.STATE_FIGHT, boss.state);
		Assert.True(GameHost.Shown("GuiGame") && GameHost.Shown("GuiBossHealth") && !GameHost.Shown("GuiGameMessage"));
		Assert.Same(boss.getNpc(), Bar().actorNpc);
		Program.Execute("key Escape");
		Program.Execute("key Escape");
		Assert.True(GameHost.Shown("GuiBossHealth")); // resumed by Escape as by the resume button

		float jump = boss.timeNextJump;
		GameHost.Wait(3f);
		Assert.True(boss.timeNextJump > jump); // it jumped and planned the next one
		boss.getNpc().applyDamage(-24);
		GameHost.Wait(1.5f);
		Assert.Equal(60, Bar().varPercent);
		boss.getNpc().applyDamage(-1000);
		GameHost.Wait(7f);
		Assert.Equal(100, GameVarMgr.getInt("DwarfBoss"));
		Assert.True(GoalTracker.instance.isLevelComplete);
		Assert.True(GameHost.Shown("GuiLevelComplete"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ForestSpiderClingsAndDropsAndSeaSerpentStrikesBesideThePlayerAfterSlowMotion() {
		BossSpider spider = Enter<BossSpider>("Forest2", "CutSceneSpiderBoss", 3.5f);
		Assert.True(GameHost.Shown("GuiBossHealth"));
		Assert.InRange(spider.transform.position.x, X("ForestBossMark") - 2f, X("ForestBossMark") + 0.1f);
		GameHost.Wait(4f); // 6 s after it came: up on the ceiling, rolled over
		Assert.True(spider.clingCeiling);
		Transform model = spider.getNpc().getGameModel().transform;
		Assert.Equal(4f, model.localPosition.y, 1);
		Assert.Equal(180f, model.eulerAngles.z, 0);
		for (int i = 0; i < 50 && spider.clingCeiling; i++) GameHost.Wait(0.1f); // 3 s up there, then it drops
		Assert.False(spider.clingCeiling);
		GameHost.Wait(1f);
		Assert.Equal(0f, model.localPosition.y, 1);

		BossSeaSerpent serpent = Enter<BossSeaSerpent>("Ships2", "CutSceneSeaSerpent", 2.5f);
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(BossSeaSerpent.STATE_WAIT, serpent.state);
		GameHost.Wait(7f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(BossSeaSerpent.STATE_FIGHT, serpent.state);
		Assert.True(player.currentHealth < 100); // its strike beside the player reaches it
		Assert.True(Has("Play roar") && Has("initialized sea serpent: SeaSerpent(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BouldersRatmenGolemLichAndDarkLordEachAsTheirCutScenesLeaveThem() {
		Play("Cave2");
		Put(X("CutSceneBoulders") + 3f); // their spawn points make them as the player comes near
		BossRatman[] ratmen = (BossRatman[])UnityEngine.Object.FindObjectsOfType(typeof(BossRatman));
		Assert.Equal(3, ratmen.Length);
		Assert.All(ratmen, r => Assert.Equal(BossRatman.STATE_FIGHT, r.state));
		Put(X("CutSceneBoulders"));
		GameHost.Wait(0.5f);
		Assert.Equal(9f, Camera.main.GetComponent<SideScroller>().minDistZ);
		Assert.False(GameObject.Find("Boulder0").rigidbody.isKinematic);
		GameHost.Wait(2.5f);
		Assert.True(GameHost.Shown("GuiGame"));
		Assert.False(GameHost.Shown("GuiBossHealth"));

		Play("Cave");
		Transform rock = GameObject.Find("GolemRocks").transform.GetChild(3);
		Vector3 rockAt = rock.position;
		BossRockGolem golem = Golem();
		Assert.Equal(BossRockGolem.STATE_FIGHT, golem.state);
		Assert.True(Vector3.Distance(rockAt, rock.position) > 1f);
		Assert.True(golem.transform.position.x < X("RockGolemMark") - 1f); // walks in on the player
		player.applyDamage(-1000); // the reset after the player's death takes the golem; its spawn point makes another
		GameHost.Wait(5f);
		Assert.Equal(BossRockGolem.STATE_FIGHT, Golem().state);

		BossLichKing lich = Enter<BossLichKing>("Graveyard2", "CutSceneLichKing", 5.5f);
		Assert.Equal(BossLichKing.STATE_FIGHT, lich.state);
		Assert.Equal(X("LichBossMark"), lich.transform.position.x, 0);
		GameHost.Wait(2.5f);
		Assert.True(Mathf.Abs(lich.transform.position.x - X("LichBossMark")) > 0.5f); // teleported

		BossDarkLord lord = Enter<BossDarkLord>("Dungeon", "CutSceneDarkLord", 6.8f);
		Assert.True(Has("initialized dark lord: DarkLord(Clone)") && !Has("initialized sea serpent"));
		Assert.True(GameHost.Shown("GuiBossHealth"));
		Assert.Equal(BossDarkLord.STATE_WAIT, lord.state);
		Put(X("DarkLordMark") - 1.5f);
		int health = player.currentHealth;
		GameHost.Wait(2f);
		Assert.Equal(BossDarkLord.STATE_FIGHT, lord.state);
		Assert.Equal(X("DarkLordMark"), lord.transform.position.x, 1);
		Assert.True(player.currentHealth < health); // struck by his spell
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>Puts the player near the golem's spawn point (it waits), then into its trigger; runs the scene.</summary>
	static BossRockGolem Golem() {
		Put(X("CutSceneRockGolem") - 2f);
		BossRockGolem golem = Find<BossRockGolem>();
		Assert.Equal(BossRockGolem.STATE_WAIT, golem.state);
		Put(X("CutSceneRockGolem"));
		GameHost.Wait(6.8f);
		return golem;
	}

	// ---- 28 survival ----
	[Fact]
	public void SurvivalWavesCountKillsGoOnAfterTheLastScoreOnDeathAndRestart() {
		Play(null, () => GameConfig.instance.chapterIndex = 6);
		GameHost.Wait(1f);
		Assert.Equal("Survival", Application.loadedLevelName);
		EnemyWaveMgr mgr = Find<EnemyWaveMgr>();
		SimpleText wave = GameObject.Find("TxtWave").GetComponent<SimpleText>();
		Assert.True(wave.isEnabled);
		Assert.Equal("Survive!\nWave 1", wave.text);
		int[] kills = { 2, 6, 10 }; // waves of 2 and 4, then the last one again
		for (int w = 0; w < 3; w++) {
			for (int i = 0; i < 40 && Kills() != "Enemies: " + kills[w]; i++) Kill();
			Assert.False(wave.isEnabled);
			GameHost.Wait(1.5f);
			Assert.True(wave.isEnabled);
			Assert.Equal("Survive!\nWave " + Math.Min(w + 2, 2), wave.text);
		}
		Assert.Equal("Enemies: 10", Kills());
		player.applyDamage(-1000);
		GameHost.Wait(3f);
		Assert.True(GameHost.Shown(SurvivalScene.TagSummary) && !GameHost.Shown("GuiGame"));
		Assert.Equal("100", mgr.txtScore.text);
		Assert.Equal(0, mgr.totalNpcDeaths);
		GameHost.Tap("BtnRestartSurvival");
		GameHost.Wait(4f);
		Assert.False(player.isDead());
		Assert.True(GameHost.Shown("GuiGame") && !GameHost.Shown(SurvivalScene.TagSummary));
		Assert.Equal("Survive!\nWave 1", wave.text);
		Assert.Empty(EngineHost.Errors);
	}

	static string Kills() { return GameObject.Find("TxtKills").GetComponent<SimpleText>().text; }

	/// <summary>Kills the living spawned goblins, then runs half a second.</summary>
	static void Kill() {
		foreach (GameActorNpc npc in (GameActorNpc[])UnityEngine.Object.FindObjectsOfType(typeof(GameActorNpc)))
			if (npc.name == "SurvivalGoblin(Clone)" && npc.getGameModel() != null && !npc.isDead()) npc.applyDamage(-1000);
		GameHost.Wait(0.5f);
	}

	// ---- 29 conclusion ----
	[Fact]
	public void ConclusionBookClosesHeroesTurnNextChapterUnlockedAndMenuBookOpensThere() {
		Play("Conclusion", () => { GameConfig.instance.chapterIndex = 5; GameConfig.instance.sceneIndex = 2; });
		GameHost.Wait(3f);
		Assert.True(GameHost.Shown(BookMgrTaleConclusion.TAG_TALE_CONTENTS));
		GameHost.Tap("BtnEndTale");
		GameHost.Wait(4f);
		Assert.False(GameHost.Shown(BookMgrTaleConclusion.TAG_TALE_CONTENTS));
		Assert.Equal(270f, GameObject.Find("Archer").transform.eulerAngles.y, 0);
		GameHost.Wait(6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(6, GameVarMgr.getInt(GameConfig.VAR_CURRENT_CHAPTER_INDEX));
		Assert.True(TaleInfoMgr.getTaleByName(MainMenuBook.Tale).getChapter(6).isUnlocked());
		GameHost.Wait(2f);
		Assert.Equal(6, Find<BookMgrTale>().currentPage);
		Assert.Empty(EngineHost.Errors);
	}
}
