// "Survival": the level layout (LevelScene.Build with the builders added to it) and the wave manager: two waves of
// goblins spawned left and right of the start, the wave text, the kill count in the game GUI, and the summary with
// the score and Restart.
using UnityEngine;

namespace Example
{
	public static class SurvivalScene
	{
		public const string Name = "Survival";
		public const string TagSummary = "GuiSurvivalSummary";

		public static void Register() { EngineHost.RegisterScene(Name, Build); }

		static void Build()
		{
			LevelScene.Build();
			EnemyWaveMgr mgr = SceneKit.Obj("EnemyWaveMgr").AddComponent<EnemyWaveMgr>();
			mgr.txtWave = SceneKit.Text(null, "TxtWave", "", 0.5f, 0.3f, "GuiSurvivalWave", false);
			mgr.txtKills = SceneKit.Text(null, "TxtKills", "Enemies: 0", 0.15f, 0.2f, EtGameMgr.TAG_GUI_GAME, true);
			SimpleGUIContainer summary = SceneKit.Group(TagSummary, false);
			SceneKit.Text(summary.transform, "TxtScoreCaption", "Score", 0f, -0.2f, TagSummary, false);
			mgr.txtScore = SceneKit.Text(summary.transform, "TxtScore", "0", 0f, -0.1f, TagSummary, false);
			MenuOptions.On<BtnRestartSurvival>(SceneKit.Button(summary, "BtnRestartSurvival", "Restart", null, 0f, 0.1f));
			mgr.elemSummary = summary;

			Transform[] spawns = { Spot("SpawnLeft", -3.5f), Spot("SpawnRight", 16f) };
			GameObject goblin = EngineHost.Prefab(() => LevelWorld.Enemy<BasicEnemy>("SurvivalGoblin", Vector3.zero, SoundPoolCombatSource.PoolId.GOBLIN).gameObject);
			mgr.enemyWaves = new[] { Wave("Wave1", 2, 1, spawns, goblin), Wave("Wave2", 4, 2, spawns, goblin) };
		}

		static Transform Spot(string name, float x)
		{
			Transform t = SceneKit.Obj(name).transform;
			t.position = new Vector3(x, 0.05f, 0f);
			return t;
		}

		/// A wave of max enemies, perBurst at a time, 3-4 s between bursts.
		static EnemyWave Wave(string name, int max, int perBurst, Transform[] spawns, GameObject prefab)
		{
			EnemyWave w = SceneKit.Obj(name).AddComponent<EnemyWave>();
			w.maxSpawns = max;
			w.minSpawnsPerInterval = perBurst;
			w.maxSpawnsPerInterval = perBurst;
			w.minInterval = 3f;
			w.maxInterval = 4f;
			w.tSpawnPositions = spawns;
			w.spawnList = new[] { prefab };
			return w;
		}
	}
}
