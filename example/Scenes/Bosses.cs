// The bosses the levels' goals name (TaleInfoMgr), each where LevelWorld puts the goal's NPC, with the cut-scene
// trigger 8 units before it: the dwarf (Tavern), the forest spider (Forest2), the sea serpent (Ships2), three ratmen
// behind the boulder cut scene (Cave2), the rock golem behind its rocks (Cave), the lich (Graveyard2) and the Dark
// Lord (Dungeon); and the boss health bar ("GuiBossHealth") the cut scenes bind.
using UnityEngine;

namespace Example
{
	public static class Bosses
	{
		public const float TriggerBefore = 8f;

		public static void Register()
		{
			LevelWorld.GoalNpcs["DwarfBoss"] = Dwarf;
			LevelWorld.GoalNpcs["ForestBoss"] = Spider;
			LevelWorld.GoalNpcs["SeaSerpent"] = Serpent;
			LevelWorld.GoalNpcs["RatmanBoss"] = Ratman;
			LevelWorld.GoalNpcs["RockGolem"] = Golem;
			LevelWorld.GoalNpcs["LichBoss"] = Lich;
			LevelWorld.GoalNpcs["DarkLord"] = DarkLord;
		}

		static void Dwarf(Vector3 pos)
		{
			CutSceneDwarfBoss cut = Trigger<CutSceneDwarfBoss>("CutSceneDwarfBoss", pos);
			cut.tStartPosition = Mark("DwarfBossMark", pos);
			cut.prefabNpc = EngineHost.Prefab(() => Boss<BossJumper>("DwarfBoss", SoundPoolCombatSource.PoolId.DWARFBOSS, pos).gameObject);
			cut.prefabNpc.GetComponent<BossJumper>().tauntAnim = GameModel.ANIM_TAUNT;
		}

		static void Spider(Vector3 pos)
		{
			CutSceneSpiderBoss cut = Trigger<CutSceneSpiderBoss>("CutSceneSpiderBoss", pos);
			cut.tStartPosition = Mark("ForestBossMark", pos);
			cut.camAngles = new Vector3(10f, 0f, 0f);
			cut.prefabNpc = EngineHost.Prefab(() => Boss<BossSpider>("ForestBoss", SoundPoolCombatSource.PoolId.SPIDER, pos).gameObject);
			cut.prefabNpc.GetComponent<BossSpider>().offsetCeilingCrawl = new Vector3(0f, 4f, 0f);
		}

		static void Serpent(Vector3 pos)
		{
			CutSceneSeaSerpent cut = Trigger<CutSceneSeaSerpent>("CutSceneSeaSerpent", pos);
			cut.tStartPosition = Mark("SeaSerpentMark", pos);
			cut.prefabSerpentNpc = EngineHost.Prefab(() => Boss<BossSeaSerpent>("SeaSerpent", SoundPoolCombatSource.PoolId.SERPENT, pos).gameObject);
			cut.prefabSerpentNpc.GetComponent<BossSeaSerpent>().xOffsetAttack = 1f;
		}

		/// A ratman, made by a spawn point as the player comes near, fights at once (no cut scene of its own); the first
		/// one brings the boulder cut scene: the camera moves in and shakes while rocks fall from the cave roof.
		static void Ratman(Vector3 pos)
		{
			LevelWorld.Spawn("RatmanBossSpawn", pos, () =>
			{
				BossRatman ratman = Boss<BossRatman>("RatmanBoss", SoundPoolCombatSource.PoolId.RATMAN, pos);
				ratman.tauntAnim = GameModel.ANIM_TAUNT;
				return ratman.gameObject;
			});
			if (GameObject.Find("CutSceneBoulders") != null) return;
			CutSceneBoulders cut = Trigger<CutSceneBoulders>("CutSceneBoulders", pos);
			cut.gameObject.AddComponent<TriggerPhysics>();
			for (int i = 0; i < 3; i++)
			{
				GameObject rock = LevelScene.Solid("Boulder" + i, cut.transform.position + new Vector3(2f + i, 6f, 0f), new Vector3(0.8f, 0.8f, 0.8f), 0);
				rock.transform.parent = cut.transform;
				rock.AddComponent<Rigidbody>();
			}
		}

		/// The golem (from a spawn point, made again after a reset) waits in front of a wall of rocks that the cut scene
		/// blows apart behind it.
		static void Golem(Vector3 pos)
		{
			CutSceneRockGolem cut = Trigger<CutSceneRockGolem>("CutSceneRockGolem", pos);
			cut.tGolemPosition = Mark("RockGolemMark", pos);
			cut.rockExploder = LevelScene.ExploderWall(pos + new Vector3(3f, 0f, 0f));
			cut.rockExploder.name = "GolemRocks";
			LevelWorld.Spawn("RockGolemSpawn", pos, () =>
			{
				BossRockGolem golem = Boss<BossRockGolem>("RockGolem", SoundPoolCombatSource.PoolId.GOLEM, pos);
				golem.useCharge = true;
				return golem.gameObject;
			});
		}

		static void Lich(Vector3 pos)
		{
			CutSceneLichKing cut = Trigger<CutSceneLichKing>("CutSceneLichKing", pos);
			cut.tStartPosition = Mark("LichBossMark", pos);
			Mark("LichFightCenter", pos);
			cut.prefabNpc = EngineHost.Prefab(() => Boss<BossLichKing>("LichBoss", SoundPoolCombatSource.PoolId.UNDEAD, pos).gameObject);
			cut.prefabNpc.GetComponent<BossLichKing>().prefabTeleportEffect = LevelScene.Effect("FxTeleport");
		}

		static void DarkLord(Vector3 pos)
		{
			CutSceneDarkLord cut = Trigger<CutSceneDarkLord>("CutSceneDarkLord", pos);
			cut.tStartPosition = Mark("DarkLordMark", pos);
			cut.camAngles = new Vector3(10f, 0f, 0f);
			cut.prefabNpc = EngineHost.Prefab(() => Spell(Boss<BossDarkLord>("DarkLord", SoundPoolCombatSource.PoolId.WIZARD, pos).gameObject));
		}

		/// The Dark Lord stands facing the camera and never turns: a spell that strikes all around him, not a claw.
		static GameObject Spell(GameObject lord)
		{
			lord.GetComponentInChildren<ActorWeapon>().transform.parent = null;
			ActorWeaponMeleeRadial spell = SceneKit.Obj("DarkLordSpell", lord.transform).AddComponent<ActorWeaponMeleeRadial>();
			spell.weaponRange = 3f;
			spell.damage = 2;
			spell.hitEffectPrefab = LevelScene.Effect("FxSpell");
			return lord;
		}

		/// A boss: an enemy carrying its goal id, with more health, a longer reach, no sleep; the health bar once.
		static T Boss<T>(string id, SoundPoolCombatSource.PoolId sounds, Vector3 pos) where T : BasicEnemy
		{
			T boss = LevelWorld.Enemy<T>(id, pos, sounds, id);
			GameActorNpc npc = boss.GetComponent<GameActorNpc>();
			npc.maxHealth = 60;
			npc.neverSleep = true;
			ActorWeapon claw = npc.GetComponentInChildren<ActorWeapon>();
			claw.weaponRange = 2.5f;
			claw.damage = 2;
			return boss;
		}

		/// The cut-scene trigger 8 units before pos, with its sound and the boss music; the boss health bar.
		static T Trigger<T>(string name, Vector3 pos) where T : TriggerCutScene
		{
			GameObject go = LevelScene.Zone(name, pos + new Vector3(-TriggerBefore, 2f, 0f), new Vector3(1f, 4f, 4f));
			go.AddComponent<AudioSource>().clip = new AudioClip(name, 1f);
			T cut = go.AddComponent<T>();
			cut.mode = TriggerCutScene.MODE_RIGHT;
			cut.musicClip = new AudioClip("BossMusic", 60f);
			if (GameObject.Find("BossHealthBar") == null) HealthBar();
			return cut;
		}

		static Transform Mark(string name, Vector3 pos)
		{
			Transform t = SceneKit.Obj(name).transform;
			t.position = pos;
			return t;
		}

		/// "GuiBossHealth": the boss's health bar at the top right, hidden until a cut scene binds and shows it.
		static void HealthBar()
		{
			SimpleQuad q = SceneKit.Obj("BossHealthBar", null, TriggerCutScene.TAG_GUI_BOSS_HEALTH).AddComponent<SimpleQuad>();
			q.relPos = new Vector2(0.8f, 0.06f);
			q.size = new Vector2(3f, 0.5f);
			q.mat = SceneKit.Blank("BossHealthBar");
			q.isEnabled = false;
			q.gameObject.AddComponent<StatusBarNpcHealth>();
		}
	}
}
