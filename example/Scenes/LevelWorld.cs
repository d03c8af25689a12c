// What the player meets in every level beyond the base course: the near/far triggers that follow the player, a
// doorway to a second stretch (x 115-275) with coins, a chest, the five enemy kinds, the level props, health
// pickups, the NPCs the level's goals name and the "Exit"; the coin counter, the level-complete summary, the tutorial
// (Tavern) and two debug buttons in the pause menu.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class LevelWorld
	{
		/// What makes the NPC a level's goal names, by goal id, built at the given place (inside the goal area, before
		/// the "Exit"). A boss's own file sets its entry here (GoalNpcs["DwarfBoss"] = pos => its cut-scene trigger and
		/// prefab) when it registers; a goal id without an entry gets a spawn point of a plain chaser that carries the
		/// id, so every level can be completed.
		public static readonly Dictionary<string, Action<Vector3>> GoalNpcs = new Dictionary<string, Action<Vector3>>();

		/// Where the goal NPCs stand (one every 3 units to the right) and where the second stretch begins.
		public static readonly Vector3 GoalPlace = new Vector3(250f, 0.05f, 0f);
		public static readonly Vector3 Arrival = new Vector3(118f, 0.05f, 0f);

		public static void Register()
		{
			LevelScene.AddBuilder(Build);
			EngineHost.RegisterResource("Prefabs/FadeCam", () => new GameObject("FadeCam", typeof(Camera)));
		}

		static void Build()
		{
			MenuOptions.Music();
			SceneKit.Text(null, "TxtAchievement", "", 0.5f, 0.1f, "GuiAchievement", false);
			PlayerRange();
			Stretch();
			Pickups();
			Enemies();
			Props();
			Goals();
			GameGuiExtras();
			LevelComplete();
			if (Application.loadedLevelName == "Tavern") Tutorial();
		}

		/// Zones that follow the player: enemies entering the near one wake (and spawn points fire), enemies leaving
		/// the far one sleep.
		static void PlayerRange()
		{
			GameObject near = LevelScene.Zone("PlayerNear", Vector3.zero, new Vector3(24f, 12f, 10f));
			near.layer = EtGameMgr.LAYER_PLAYER_NEAR;
			near.AddComponent<TriggerPlayerNear>();
			near.AddComponent<FollowTransformPos>();
			GameObject far = LevelScene.Zone("PlayerFar", Vector3.zero, new Vector3(60f, 30f, 10f));
			far.AddComponent<TriggerPlayerFar>();
			far.AddComponent<FollowTransformPos>();
		}

		/// A doorway left of the start leads to the second stretch with its own ground and walls.
		static void Stretch()
		{
			GameObject door = LevelScene.Zone("Doorway", new Vector3(-6f, 1.5f, 0f), new Vector3(1f, 3f, 2f));
			door.AddComponent<Doorway>().destination = SceneKit.Obj("DoorwayExit");
			door.GetComponent<Doorway>().destination.transform.position = Arrival;
			LevelScene.Solid("Ground2", new Vector3(195f, -0.5f, 0f), new Vector3(162f, 1f, 10f));
			LevelScene.Solid("WallLeft2", new Vector3(113.5f, 10f, 0f), new Vector3(1f, 20f, 10f));
			LevelScene.Solid("WallRight2", new Vector3(276.5f, 10f, 0f), new Vector3(1f, 20f, 10f));
		}

		// ---- 22 pickups and chests ----
		static void Pickups()
		{
			GameObject effect = new GameObject("CoinCollectEffect", typeof(Animation), typeof(CoinCollectEffect));
			effect.transform.parent = Camera.main.transform;
			effect.animation.clip = new AnimationClip("coinSpin", 1f);
			SceneKit.Obj("CoinSparkle", effect.transform).AddComponent<ParticleEmitter>().emit = false;
			for (int i = 0; i < 3; i++)
				Coin(LevelScene.Zone("Coin" + i, new Vector3(121f + i, 0.5f, 0f), new Vector3(0.6f, 0.6f, 1f)), 0f);

			GameObject chest = LevelScene.Solid("Chest", new Vector3(126f, 0.5f, 0f), new Vector3(1f, 1f, 1f), 0);
			chest.GetComponent<BoxCollider>().isTrigger = true;
			chest.AddComponent<Animation>().clip = new AnimationClip("open", 1f);
			chest.AddComponent<AudioSource>();
			GameTriggerChest c = chest.AddComponent<GameTriggerChest>();
			c.coinAmount = 10;
			c.prefabCoinCount = CoinLabel;
			c.audioOpen = new AudioClip("chestOpen", 0.5f);
			c.audioLoot = new AudioClip("chestLoot", 0.5f);
			SceneKit.Obj("ChestLid", chest.transform).AddComponent<MeshRenderer>().material = SceneKit.Blank("ChestLid");
			SceneKit.Obj("ChestSparkle", chest.transform).AddComponent<ParticleEmitter>().emit = false;

			foreach (float x in new[] { 212f, 234f }) LevelScene.HealthPickup("HealthPickup" + x, new Vector3(x, 0.5f, 0f), 0.8f, 0f);
		}

		static GameTriggerPickupCoin Coin(GameObject go, float timeToLive)
		{
			GameTriggerPickupCoin coin = go.AddComponent<GameTriggerPickupCoin>();
			coin.timeToLive = timeToLive;
			coin.pickupEffect = LevelScene.Effect("FxCoin");
			coin.prefabCoinCount = CoinLabel;
			coin.soundPickup = new AudioClip("coin", 0.3f);
			return coin;
		}

		/// The floating "+N" label: a GUI object with a text.
		static GameObject CoinLabel
		{
			get
			{
				return EngineHost.Prefab(() =>
				{
					GameObject go = new GameObject("CoinCount", typeof(SimpleObject));
					SceneKit.Text(go.transform, "CoinCountText", "", 0f, 0f, null, true);
					return go;
				});
			}
		}

		/// What enemies drop: a coin or a health pickup that expires after 5 s.
		static GameObject[] Drops()
		{
			GameObject coin = EngineHost.Prefab(() => Coin(LevelScene.Zone("CoinDrop", Vector3.zero, new Vector3(0.6f, 0.6f, 1f)), 5f).gameObject);
			GameObject health = EngineHost.Prefab(() =>
			{
				GameTriggerPickupHealth h = LevelScene.HealthPickup("HealthDrop", Vector3.zero, 0.6f, 5f);
				h.healthAmount = 20;
				return h.gameObject;
			});
			return new[] { coin, health };
		}

		// ---- 21 enemies ----
		/// Each kind in its own area, made by a spawn point when the player comes near: a charging goblin, a hopping warg,
		/// a diving bat (with a blob shadow), a biting plant and a taunting spider; one more spawn point makes a goblin.
		static void Enemies()
		{
			Area("GoblinArea", 130f, 140f);
			Spawn("GoblinSpawn", new Vector3(137f, 0.05f, 0f), () =>
			{
				BasicEnemy goblin = Enemy<BasicEnemy>("Goblin", Vector3.zero, SoundPoolCombatSource.PoolId.GOBLIN);
				goblin.useCharge = true;
				return goblin.gameObject;
			});
			Area("WargArea", 142f, 152f);
			Spawn("WargSpawn", new Vector3(149f, 0.05f, 0f), () => Enemy<BasicEnemyJumper>("Warg", Vector3.zero, SoundPoolCombatSource.PoolId.WARG).gameObject);
			Area("BatArea", 154f, 164f);
			Spawn("BatSpawn", new Vector3(161f, 2f, 0f), () =>
			{
				BasicEnemyFlyer bat = Enemy<BasicEnemyFlyer>("Bat", Vector3.zero, SoundPoolCombatSource.PoolId.BAT);
				bat.gameObject.AddComponent<SpriteShadow>().shadowMaterial = SceneKit.Blank("shadow");
				return bat.gameObject;
			});
			Area("PlantArea", 166f, 172f);
			Spawn("PlantSpawn", new Vector3(170f, 0.05f, 0f), () => Enemy<BasicEnemyPlantMonster>("Plant", Vector3.zero, SoundPoolCombatSource.PoolId.SHROOM).gameObject);
			Area("SpiderArea", 174f, 182f);
			Spawn("SpiderSpawn", new Vector3(180f, 0.05f, 0f), () =>
			{
				BasicSpider spider = Enemy<BasicSpider>("Spider", Vector3.zero, SoundPoolCombatSource.PoolId.SPIDER);
				spider.tauntAnim = GameModel.ANIM_TAUNT;
				return spider.gameObject;
			});

			Spawn("SpawnPoint", new Vector3(232f, 0.05f, 0f), "SpawnedGoblin", "Enemy");
		}

		/// A spawn point (a body, so the player's near zone triggers it) that makes a chaser with the goal id when the
		/// player comes near, and again after a game reset.
		static void Spawn(string name, Vector3 pos, string npcName, string goalId)
		{
			Spawn(name, pos, () => Enemy<BasicEnemy>(npcName, Vector3.zero, SoundPoolCombatSource.PoolId.UNDEAD, goalId).gameObject);
		}

		/// A spawn point that makes the NPC npc builds (1 above pos) when the player comes near, and again after a reset.
		public static void Spawn(string name, Vector3 pos, Func<GameObject> npc)
		{
			GameObject spawn = LevelScene.Zone(name, pos + new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 2f));
			spawn.AddComponent<Rigidbody>().isKinematic = true;
			spawn.AddComponent<SpawnPoint>().spawnList = new[] { EngineHost.Prefab(npc) };
		}

		static void Area(string name, float minX, float maxX)
		{
			LevelScene.Zone(name, new Vector3((minX + maxX) * 0.5f, 3f, 0f), new Vector3(maxX - minX, 8f, 4f)).AddComponent<EnemyArea>();
		}

		/// An enemy as a level holds it: enemy layer, character controller, a claw weapon, the NPC with its pooled model
		/// (body, hand and head hit zone; the plant's bone), drops, and the controller of its kind.
		public static T Enemy<T>(string name, Vector3 pos, SoundPoolCombatSource.PoolId sounds, string goalId = "Enemy") where T : BasicEnemy
		{
			GameObject go = SceneKit.Obj(name);
			go.layer = EtGameMgr.LAYER_ENEMY;
			go.transform.position = pos;
			CharacterController cc = go.AddComponent<CharacterController>();
			cc.center = new Vector3(0f, 1f, 0f);
			cc.radius = 0.4f;
			ActorWeaponMelee claw = SceneKit.Obj(name + "Claw", go.transform).AddComponent<ActorWeaponMelee>();
			claw.attackInterval = 1.5f;
			claw.weaponRange = typeof(T) == typeof(BasicEnemyPlantMonster) ? 2.5f : 2f;
			claw.damage = 2;
			claw.hitEffectPrefab = LevelScene.Effect("FxClaw");
			GameActorNpc npc = go.AddComponent<GameActorNpc>();
			npc.prefabModel = NpcModel(name, typeof(T) == typeof(BasicEnemyPlantMonster));
			npc.maxHealth = 20;
			npc.baseSpeed = 3f;
			npc.jumpPower = 14f;
			npc.goalId = goalId;
			npc.combatSourcePoolId = sounds;
			npc.combatTargetPoolId = SoundPoolCombatTarget.PoolId.FLESH;
			npc.itemDrops = Drops();
			return go.AddComponent<T>();
		}

		static GameObject NpcModel(string name, bool plantBone)
		{
			return LevelScene.Model<GameModelNpc>(name + "Model", name, go =>
			{
				GameObject head = LevelScene.Box<BoxCollider>("HitZoneHead", Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), EtGameMgr.LAYER_ENEMY, true);
				head.transform.parent = go.transform;
				head.transform.localPosition = new Vector3(0f, 2.2f, 0f);
				head.AddComponent<HitZone>();
				if (plantBone) SceneKit.Obj("plant_bone", go.transform);
			});
		}

		// ---- 24 level props ----
		static void Props()
		{
			GameObject lift = LevelScene.Zone("LiftOneWay", new Vector3(186f, 0.7f, 0f), new Vector3(3f, 1f, 3f));
			lift.AddComponent<MovingPlatformOneWay>().moveTime = 3f;
			LevelScene.Solid("LiftOneWayTop", new Vector3(186f, 0.1f, 0f), new Vector3(3f, 0.2f, 3f), EtGameMgr.LAYER_MOVING_PLATFORM).transform.parent = lift.transform;
			lift.GetComponent<MovingPlatformOneWay>().tPosTarget = SceneKit.Obj("LiftOneWayEnd").transform;
			lift.GetComponent<MovingPlatformOneWay>().tPosTarget.position = new Vector3(186f, 4.7f, 0f);

			GameObject breakaway = LevelScene.Zone("BreakawayPlatform", new Vector3(191f, 3f, 0f), new Vector3(3f, 1f, 2f));
			BreakawayPlatform bp = breakaway.AddComponent<BreakawayPlatform>();
			bp.tBreakAway = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				bp.tBreakAway[i] = LevelScene.Solid("BreakawayPiece" + i, new Vector3(190.25f + 1.5f * i, 2.25f, 0f), new Vector3(1.5f, 0.5f, 2f)).transform;
				bp.tBreakAway[i].parent = breakaway.transform;
			}

			GameObject door = LevelScene.Solid("GateDoor", new Vector3(198f, 2f, 1.5f), new Vector3(1f, 4f, 0.2f), 0);
			door.AddComponent<Animation>().clip = new AnimationClip("gateOpen", 1f);
			Gate gate = LevelScene.Zone("Gate", new Vector3(196f, 1.5f, 0f), new Vector3(1f, 3f, 2f)).AddComponent<Gate>();
			gate.objBarrier = LevelScene.Solid("GateBarrier", new Vector3(198f, 2f, 0f), new Vector3(1f, 4f, 2f));
			gate.objectsAnimate = new[] { door };

			Spinner spinner = Decor("Spinner", 202f).AddComponent<Spinner>();
			spinner.axis = new Vector3(0f, 0f, 1f);
			spinner.speed = 90f;
			Decor("FloatingLog", 204f).AddComponent<WaveAnimator>().waveHeight = 0.5f;
			WaveAnimator2 raft = Decor("Raft", 206f).AddComponent<WaveAnimator2>();
			raft.waveHeight = 0.5f;
			raft.enabled = false;
			LevelScene.Zone("RaftTrigger", new Vector3(205f, 1f, 0f), new Vector3(1f, 2f, 2f)).AddComponent<ActivateWave>().wave2 = raft;
			Decor("Buoy", 208f).AddComponent<WaveAnimatorEnhanced>().maxOffset = 1f;

			GameObject bell = Decor("Bell", 212f);
			bell.AddComponent<AudioSource>().clip = new AudioClip("bell", 1f);
			LevelScene.Zone("BellTrigger", new Vector3(211f, 1f, 0f), new Vector3(1f, 2f, 2f)).AddComponent<TriggerSound>().objWithSound = bell;
			TriggerParticleEffect splash = LevelScene.Zone("Stream", new Vector3(215f, 0.25f, 0f), new Vector3(2f, 0.5f, 2f)).AddComponent<TriggerParticleEffect>();
			splash.prefabEffect = LevelScene.Effect("FxSplash");
			splash.triggerLayer = EtGameMgr.LAYER_PLAYER;

			GameObject rockfall = LevelScene.Zone("Rockfall", new Vector3(219f, 2f, 0f), new Vector3(2f, 4f, 2f));
			TriggerPhysics tp = rockfall.AddComponent<TriggerPhysics>();
			tp.cameraShake = new Vector2(0.5f, 1f);
			for (int i = 0; i < 3; i++)
			{
				GameObject rock = LevelScene.Solid("Rock" + i, new Vector3(221f + i, 6f + i, 2f), new Vector3(0.8f, 0.8f, 0.8f), 0);
				rock.transform.parent = rockfall.transform;
				rock.AddComponent<Rigidbody>();
				rock.AddComponent<AudioSource>().clip = new AudioClip("rock", 0.5f);
			}

			GameObject launcher = SceneKit.Obj("ObjectLauncher");
			launcher.transform.position = new Vector3(229f, 1.5f, 0f);
			launcher.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
			ObjectLauncher ol = launcher.AddComponent<ObjectLauncher>();
			ol.prefabLaunch = Boulder();
			ol.prefabLaunchEffect = LevelScene.Effect("FxLaunch");
			ol.launchIntervalMin = 2f;
			ol.launchIntervalMax = 3f;
			ol.launchActiveDistance = 15f;

			GameObject torch = Decor("TorchSprite", 238f);
			torch.AddComponent<Billboard>();
			TriggerCameraView view = LevelScene.Zone("CameraView", new Vector3(240f, 2f, 0f), new Vector3(6f, 4f, 2f)).AddComponent<TriggerCameraView>();
			view.camAngles = new Vector3(20f, 0f, 0f);
			view.camDistance = 14f;
			view.camHeight = 4f;
		}

		/// A shape without a collider, 1.5 above the ground.
		static GameObject Decor(string name, float x)
		{
			GameObject go = SceneKit.Obj(name);
			go.transform.position = new Vector3(x, 1.5f, 1f);
			go.AddComponent<MeshRenderer>().material = SceneKit.Blank(name);
			return go;
		}

		/// A rolling boulder: a body with a solid sphere (on the loot layer, which does not block players and enemies)
		/// and a child trigger that hurts the player; back in the pool after 4 s.
		static GameObject Boulder()
		{
			return EngineHost.Prefab(() =>
			{
				GameObject go = new GameObject("Boulder", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer));
				go.GetComponent<MeshRenderer>().material = SceneKit.Blank("Boulder");
				go.layer = LevelScene.LayerPackage;
				GameObject hit = new GameObject("BoulderHit");
				hit.transform.parent = go.transform;
				hit.AddComponent<SphereCollider>().isTrigger = true;
				hit.GetComponent<SphereCollider>().radius = 0.7f;
				GameTriggerDamage d = hit.AddComponent<GameTriggerDamage>();
				d.duration = 4f;
				d.damageMin = d.damageMax = 5;
				return go;
			});
		}

		// ---- goals ----
		/// The NPCs the level's goals name and the "Exit" at the end of the stretch, where LevelFinish stands.
		static void Goals()
		{
			TaleInfoMgr.loadTaleInfo();
			float x = GoalPlace.x;
			foreach (TaleInfo tale in TaleInfoMgr.getSinglePlayerTales())
				foreach (ChapterInfo chapter in tale.listChapters)
				{
					if (!chapter.hasSceneInfo(Application.loadedLevelName)) continue;
					SceneInfo si = chapter.getSceneInfo(chapter.getSceneIndex(Application.loadedLevelName));
					foreach (GameGoal g in si.listGoals)
					{
						GameGoalNpcDeadMulti multi = g as GameGoalNpcDeadMulti;
						int count = multi != null ? multi.count : g is GameGoalNpcDead ? 1 : 0;
						for (int i = 0; i < count; i++, x += 3f)
						{
							string id = g.getGoalName();
							Vector3 pos = new Vector3(x, GoalPlace.y, GoalPlace.z);
							if (GoalNpcs.ContainsKey(id)) GoalNpcs[id](pos);
							else Spawn("GoalSpawn" + i, pos, id, id);
						}
					}
				}
			Area("GoalArea", GoalPlace.x - 3f, GoalPlace.x + 12f);
			LevelScene.Zone("Exit", new Vector3(265f, 2f, 0f), new Vector3(1f, 4f, 2f)).AddComponent<TriggerLocation>().locationId = "Exit";
			LevelScene.Zone("LevelFinish", new Vector3(265f, 2f, 0f), new Vector3(1f, 4f, 2f)).AddComponent<LevelFinish>();
		}

		// ---- 25 level complete ----
		/// The coins collected in the game GUI, and the debug buttons Finish Level and Next Level in the pause menu.
		static void GameGuiExtras()
		{
			SceneKit.Text(null, "TxtCoinsCollected", "0", 0.5f, 0.05f, EtGameMgr.TAG_GUI_GAME, true).gameObject.AddComponent<CoinCollectCounter>();
			SimpleGUIContainer menu = GameObject.Find(EtGameMgr.TAG_GUI_GAME_MENU).GetComponent<SimpleGUIContainer>();
			MenuOptions.On<BtnFinishLevel>(SceneKit.Button(menu, "BtnFinishLevel", "Finish Level", null, 0f, 0.15f));
			MenuOptions.On<BtnNextLevel>(SceneKit.Button(menu, "BtnNextLevel", "Next Level", null, 0f, 0.3f));
		}

		/// "GuiLevelComplete": a background with captions, the counts, the coin total (CoinCounter), a sparkle and OK.
		static void LevelComplete()
		{
			const string tag = "GuiLevelComplete";
			SimpleGUIContainer bg = SceneKit.Group(tag, false);
			string[] captions = { "Coins collected", "Coin total", "Enemies defeated", "Chests opened" };
			string[] names = { "TxtCoinCollected", "TxtCoinCount", "TxtEnemies", "TxtChests" };
			SimpleText[] values = new SimpleText[4];
			for (int i = 0; i < 4; i++)
			{
				SceneKit.Text(bg.transform, "Caption" + i, captions[i], -0.15f, -0.2f + 0.1f * i, tag, false);
				values[i] = SceneKit.Text(null, names[i], "0", 0.65f, 0.3f + 0.1f * i, tag, false);
			}
			values[1].gameObject.AddComponent<CoinCounter>();
			SimpleObject sparkle = SceneKit.Obj("ObjChestsParticle", null, tag).AddComponent<SimpleObject>();
			sparkle.isEnabled = false;
			sparkle.myObject = SceneKit.Obj("ChestsParticle");
			sparkle.myObject.AddComponent<ParticleEmitter>();
			SimplePushButton ok = SceneKit.Element<SimplePushButton>(null, "BtnOK", "OK", 0.5f, 0.8f, tag);
			ok.gameObject.AddComponent<BtnLoadScene>();

			LevelCompleteGui gui = new GameObject("LevelCompleteGui", typeof(AudioSource)).AddComponent<LevelCompleteGui>();
			gui.audio.clip = new AudioClip("levelComplete", 3f);
			gui.background = bg;
			gui.txtCoinCollected = values[0];
			gui.txtCoinCount = values[1];
			gui.txtEnemies = values[2];
			gui.txtChests = values[3];
			gui.objChestsParticle = sparkle;
			gui.btnOK = ok;
		}

		// ---- 27 tutorial ----
		/// A trigger just right of the start that asks for buttons or swipes ("GuiChooseControls"), and the hints.
		static void Tutorial()
		{
			const string tag = "GuiChooseControls";
			SimpleGUIContainer group = SceneKit.Group(tag, false);
			SceneKit.Text(group.transform, "TxtChooseControls", "Choose your controls", 0f, -0.3f, tag, false);
			string[] names = { "BtnControlButtons", "BtnSwipeButtons" };
			string[] labels = { "Buttons", "Swipe" };
			string[] data = { "ButtonControls", "SwipeControls" };
			for (int i = 0; i < 2; i++)
			{
				MenuOptions.On<ConfigTutorial>(SceneKit.Button(group, names[i], labels[i], data[i], -0.2f + 0.4f * i, 0f));
				SimpleCheckButton fill = SceneKit.Obj(names[i] + "Fill", group.transform, tag).AddComponent<SimpleCheckButton>();
				fill.relPos = new Vector2(-0.2f + 0.4f * i, 0.12f);
				fill.isEnabled = false;
				fill.mat = SceneKit.Blank(fill.name);
				fill.size = new Vector2(0.05f, 0.05f);
				fill.sizeIsScreenRel = true;
				fill.gameVarKey = GameConfig.VAR_SHOW_ACTIONS;
				fill.invert = i == 1;
			}
			CutSceneTutorial cut = LevelScene.Zone("TutorialTrigger", new Vector3(5f, 2f, 0f), new Vector3(1f, 4f, 4f)).AddComponent<CutSceneTutorial>();
			cut.mode = TriggerCutScene.MODE_RIGHT;
			cut.txtAttack = SceneKit.Text(null, "TxtAttackHint", "", 0.75f, 0.7f, EtGameMgr.TAG_GUI_GAME, true);
			cut.txtJump = SceneKit.Text(null, "TxtJumpHint", "", 0.6f, 0.7f, EtGameMgr.TAG_GUI_GAME, true);
		}
	}
}
