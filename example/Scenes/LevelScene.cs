// The level layout used for every story level name: managers, camera, player prefab with its models and weapons,
// pools and sound pools, the in-game and pause GUI, ground and walls, and a course of the things the player meets.
// Other files add objects through AddBuilder (run after this layout, in the order added) and the public builders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class LevelScene
	{
		/// The scene names TaleInfoMgr gives the story levels.
		public static readonly string[] Names = { "Tavern", "Forest", "Forest2", "Shipsmain", "Ships2", "Cave2", "Cave",
			"Graveyardmain", "Graveyard2", "Dungeon01", "Dungeon" };

		/// The loot packages' own layer (Package.Awake turns off its collisions with players and enemies).
		public const int LayerPackage = 17;

		static readonly List<Action> extras = new List<Action>();

		/// Adds a builder run after the base layout in every level (once, however often it is added).
		public static void AddBuilder(Action build) { if (!extras.Contains(build)) extras.Add(build); }

		public static void Register()
		{
			RegisterPlayer();
			RegisterWeapons();
			RegisterMisc();
			foreach (string n in Names) EngineHost.RegisterScene(n, Build);
		}

		public static void Build()
		{
			MainCamera();
			Managers();
			Ground();
			GameGui();
			PauseMenu();
			Course();
			foreach (Action a in extras) a();
		}

		// ---- builders other files may use ----
		public static GameObject Box<T>(string name, Vector3 pos, Vector3 size, int layer, bool trigger) where T : Collider
		{
			GameObject go = SceneKit.Obj(name);
			go.layer = layer;
			go.transform.position = pos;
			go.transform.localScale = size;
			go.AddComponent<T>().isTrigger = trigger;
			return go;
		}
		public static GameObject Solid(string name, Vector3 pos, Vector3 size, int layer = 10)
		{
			GameObject go = Box<BoxCollider>(name, pos, size, layer, false);
			go.AddComponent<MeshRenderer>().material = SceneKit.Blank(name);
			return go;
		}
		public static GameObject Zone(string name, Vector3 pos, Vector3 size) { return Box<BoxCollider>(name, pos, size, 0, true); }

		/// A blank particle effect prefab.
		public static GameObject Effect(string name) { return EngineHost.Prefab(() => new GameObject(name, typeof(ParticleEmitter))); }

		/// A blank model prefab: the model component, an Animation, a SkinnedMeshRenderer body and the hand bone, then
		/// what more adds.
		public static GameObject Model<T>(string name, string material, System.Action<GameObject> more = null) where T : GameModel
		{
			return EngineHost.Prefab(() =>
			{
				GameObject go = new GameObject(name, typeof(T), typeof(Animation));
				SceneKit.Obj("Body", go.transform).AddComponent<SkinnedMeshRenderer>().sharedMaterial = SceneKit.Blank(material);
				SceneKit.Obj(GameModel.MOUNT_RIGHT_HAND, go.transform).transform.localPosition = new Vector3(0.4f, 1.1f, 0.3f);
				if (more != null) more(go);
				return go;
			});
		}

		/// A health pickup of the given size; it expires after timeToLive seconds (0: never).
		public static GameTriggerPickupHealth HealthPickup(string name, Vector3 pos, float size, float timeToLive)
		{
			GameTriggerPickupHealth health = Zone(name, pos, new Vector3(size, size, 1f)).AddComponent<GameTriggerPickupHealth>();
			health.timeToLive = timeToLive;
			health.pickupEffect = Effect("FxPickup");
			return health;
		}

		// ---- resources ----
		static void RegisterPlayer()
		{
			EngineHost.RegisterResource("Prefabs/Player", () =>
			{
				GameObject go = new GameObject("Player", typeof(AudioSource));
				go.layer = EtGameMgr.LAYER_PLAYER;
				CharacterController cc = go.AddComponent<CharacterController>();
				cc.center = new Vector3(0f, 1f, 0f);
				cc.radius = 0.4f;
				GameActorPlayerLocal p = go.AddComponent<GameActorPlayerLocal>();
				p.prefabModels = new[] { Model<GameModelPlayer>("Warrior", "warriorBasic"), Model<GameModelPlayer>("Archer", "elfBasic"),
					Model<GameModelPlayer>("Wizard", "wizardBasic") };
				p.particleChangeChararacter = Effect("FxChangeCharacter");
				p.prefabDeathEffect = Effect("FxDeath");
				return go;
			});
			Icon("gui/iconWeaponWheel", "WeaponSelect");
			Icon("gui/iconCharacterWheel", "CharacterSelect");
		}

		static void Icon(string path, string action)
		{
			EngineHost.RegisterResource(path, () =>
			{
				SimpleQuad q = new GameObject(path.Substring(4), typeof(SimpleQuad)).GetComponent<SimpleQuad>();
				q.tag = EtGameMgr.TAG_GUI_GAME;
				q.elemData1 = action;
				q.mat = SceneKit.Blank(path);
				q.size = new Vector2(1f, 1f);
				return q.gameObject;
			});
		}

		/// Each weapon path's prefabs: swords and daggers swing, the bow, oil flask and fire staff shoot, the knives
		/// fly three at a time, the ice staff strikes all around, the lightning staff slams the ground.
		static void RegisterWeapons()
		{
			foreach (string b in new[] { "medium-sword", "dagger", "throwingOil", "longbow", "shortsword", "throwingKnife", "staffFire", "staffIce", "staffLightning" })
				for (int tier = 1; tier <= 3; tier++)
				{
					string name = b + tier;
					int damage = 5 + 5 * tier;
					EngineHost.RegisterResource(GameActor.RESOURCE_BASE_WEAPONS + name, () => Weapon(name, damage));
				}
		}

		static GameObject Weapon(string name, int damage)
		{
			GameObject go = new GameObject(name, typeof(MeshRenderer), typeof(AudioSource));
			go.GetComponent<MeshRenderer>().material = SceneKit.Blank(name);
			go.GetComponent<AudioSource>().clip = new AudioClip(name, 0.3f);
			ActorWeapon w;
			if (name.StartsWith("longbow") || name.StartsWith("throwingOil") || name.StartsWith("staffFire"))
			{
				ActorWeaponRange r = go.AddComponent<ActorWeaponRange>();
				r.projectilePrefab = Projectile(name.StartsWith("longbow") ? "Arrow" : name.StartsWith("staffFire") ? "Fireball" : "OilFlask");
				w = r;
				w.animationGroupName = name.StartsWith("longbow") ? GameModel.ANIM_GROUP_SHOOT : GameModel.ANIM_GROUP_LIGHT;
			}
			else if (name.StartsWith("throwingKnife"))
			{
				ActorWeaponRangeMulti r = go.AddComponent<ActorWeaponRangeMulti>();
				r.projectilePrefab = Projectile("Knife");
				r.attackEffectDelays = new[] { 0.2f, 0.15f, 0.15f };
				r.rangeFactors = new[] { 1f, 1f, 1f };
				r.fireForceY = new[] { 1f, 1f, 1f };
				w = r;
				w.animationGroupName = GameModel.ANIM_GROUP_THROW_KNIFE;
			}
			else if (name.StartsWith("staffIce"))
			{
				w = go.AddComponent<ActorWeaponMeleeRadial>();
				w.animationGroupName = GameModel.ANIM_GROUP_LIGHT;
				w.weaponRange = 3f;
			}
			else if (name.StartsWith("staffLightning"))
			{
				w = go.AddComponent<ActorWeaponSlam>();
				w.animationGroupName = GameModel.ANIM_GROUP_LIGHT;
				w.weaponRange = 4f;
			}
			else
			{
				w = go.AddComponent<ActorWeaponMelee>();
				if (name.StartsWith("shortsword")) w.animationGroupName = GameModel.ANIM_GROUP_ATTACK2;
			}
			w.damage = damage;
			w.hitEffectPrefab = Effect("FxHit");
			if (!(w is ActorWeaponMelee) || w is ActorWeaponMeleeRadial || w is ActorWeaponSlam) w.cameraShake = new Vector2(0.3f, 0.5f);
			return go;
		}

		/// A pooled projectile moved by its script (kinematic), with a small trigger.
		public static GameObject Projectile(string name)
		{
			return EngineHost.Prefab(() =>
			{
				GameObject go = new GameObject(name, typeof(Rigidbody), typeof(GameTriggerProjectile));
				go.GetComponent<Rigidbody>().isKinematic = true;
				go.AddComponent<SphereCollider>().isTrigger = true;
				go.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				GameTriggerProjectile p = go.GetComponent<GameTriggerProjectile>();
				p.speed = 15f;
				p.projectileGravity = 0f;
				p.hitEffectPrefab = Effect("FxProjectileHit");
				p.requireReset = true;
				return go;
			});
		}

		static void RegisterMisc()
		{
			foreach (string path in new[] { GameActorNpc.PACKAGE_PICKUP_PREFAB, GameActorNpc.PACKAGE_NPC_PREFAB })
				EngineHost.RegisterResource(path, () =>
				{
					GameObject go = new GameObject(path.Substring(5), typeof(Rigidbody), typeof(BoxCollider), typeof(Package));
					go.layer = LayerPackage;
					go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					return go;
				});
			foreach (SoundPoolCombatSource.PoolId id in Enum.GetValues(typeof(SoundPoolCombatSource.PoolId)))
			{
				SoundPoolCombatSource.PoolId pid = id;
				EngineHost.RegisterResource(SoundPoolCombatSource.getPoolPrefabName(id), () =>
				{
					SoundPoolCombatSource s = new GameObject("CombatSource" + pid).AddComponent<SoundPoolCombatSource>();
					s.poolId = pid;
					s.clipWander = Clips(pid + "Wander"); s.clipAttack = Clips(pid + "Attack"); s.clipPain = Clips(pid + "Pain");
					s.clipDie = Clips(pid + "Die"); s.clipTaunt = Clips(pid + "Taunt");
					return s.gameObject;
				});
			}
			foreach (SoundPoolCombatTarget.PoolId id in Enum.GetValues(typeof(SoundPoolCombatTarget.PoolId)))
			{
				SoundPoolCombatTarget.PoolId pid = id;
				EngineHost.RegisterResource(SoundPoolCombatTarget.getPoolPrefabName(id), () =>
				{
					SoundPoolCombatTarget s = new GameObject("CombatTarget" + pid).AddComponent<SoundPoolCombatTarget>();
					s.poolId = pid;
					s.clipHit = Clips(pid + "Hit"); s.clipBlock = Clips(pid + "Block");
					return s.gameObject;
				});
			}
		}

		static AudioClip[] Clips(string name) { return new[] { new AudioClip(name, 0.5f) }; }

		// ---- the scene ----
		/// The main camera following the player, with the sound-volume object under it.
		static void MainCamera()
		{
			Camera cam = SceneKit.MainCamera(null);
			cam.transform.position = new Vector3(0f, 3f, -10f);
			SideScroller s = cam.gameObject.AddComponent<SideScroller>();
			s.minDistZ = 10f;
			SceneKit.Obj("SoundMgr", cam.transform).AddComponent<SoundMgr>();
		}

		/// The game manager: pools, goals, icons, then EtGameMgr (whose Awake makes the player); the sound pools on
		/// their own object (they keep their sources with DontDestroyOnLoad, which would keep a parent's whole
		/// object); the touch GUI and the player start.
		static void Managers()
		{
			SceneKit.Obj("SoundPoolMgr").AddComponent<SoundPoolMgr>();
			SceneKit.Obj("SimpleGUI").AddComponent<SimpleGUI>(); // awake first: its Awake sets timeScale 1, a host's EtGameMgr then 0
			GameObject go = SceneKit.Obj("GameMgr");
			go.AddComponent<ObjectPoolMgr>();
			go.AddComponent<GoalTracker>();
			IconConfigMgr icons = go.AddComponent<IconConfigMgr>();
			icons.iconMaterial = SceneKit.Blank("Icons");
			icons.iconMaterial.mainTexture = new Texture2D(512, 512);
			go.AddComponent<EtGameMgr>();
			SceneKit.Obj("PlayerStart").AddComponent<PlayerStart>().transform.position = new Vector3(0f, 0.05f, 0f);
		}

		/// Ground from x -10 to 110 (top at y 0) and a wall at each end.
		static void Ground()
		{
			Solid("Ground", new Vector3(50f, -0.5f, 0f), new Vector3(120f, 1f, 10f));
			Solid("WallLeft", new Vector3(-10.5f, 10f, 0f), new Vector3(1f, 20f, 10f));
			Solid("WallRight", new Vector3(110.5f, 10f, 0f), new Vector3(1f, 20f, 10f));
		}

		/// "GuiGame": the floating stick (lower left), Jump and Attack (lower right), swipes (right half), the weapon
		/// wheel (upper right), the character wheel (upper left), the health bar (top) and the cut scenes' message.
		static void GameGui()
		{
			Quad<SimpleQuad>("HealthBar", 0.5f, 0.06f, 1f).gameObject.AddComponent<StatusBar>().gameVarKey = GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT;
			VirtualStick stick = Quad<VirtualStick>("VirtualStick", 0.15f, 0.75f, 3f);
			stick.gameObject.AddComponent<BtnPlayerStick>();
			ActionButton("BtnJump", "Jump", 0.72f);
			ActionButton("BtnAttack", "Attack", 0.88f);
			SceneKit.Text(null, TriggerCutScene.OBJ_NAME_GAME_MESSAGE, "", 0.5f, 0.3f, TriggerCutScene.TAG_GUI_MESSAGE, false);
			SceneKit.Obj("SwipeCommand", null, EtGameMgr.TAG_GUI_GAME).AddComponent<SwipeCommand>();
			foreach (string wheel in new[] { "WeaponWheel", "CharacterWheel" })
			{
				SelectWheel w = Quad<SelectWheel>(wheel, wheel == "WeaponWheel" ? 0.9f : 0.1f, 0.12f, 1.5f);
				w.wheelElements = new SimpleGUIElement[0];
				w.gameObject.AddComponent<WheelListener>();
			}
		}

		static T Quad<T>(string name, float x, float y, float size) where T : SimpleQuad
		{
			T q = SceneKit.Obj(name, null, EtGameMgr.TAG_GUI_GAME).AddComponent<T>();
			q.relPos = new Vector2(x, y);
			q.size = new Vector2(size, size);
			q.mat = SceneKit.Blank(name);
			return q;
		}

		static void ActionButton(string name, string action, float x)
		{
			SimplePushButton b = Quad<SimplePushButton>(name, x, 0.88f, 1.5f);
			b.elemData1 = action;
			b.gameObject.AddComponent<BtnActorAction>();
		}

		/// "GuiGameMenu": shown on pause; Resume applies the options and goes on.
		static void PauseMenu()
		{
			SimpleGUIContainer menu = SceneKit.Group(EtGameMgr.TAG_GUI_GAME_MENU, false);
			SceneKit.Text(menu.transform, "TxtPaused", "Paused", 0f, -0.2f, menu.tag, false);
			SceneKit.Button(menu, "BtnApplyOptionsGame", "Resume", null, 0f, 0f).gameObject.AddComponent<BtnApplyOptionsGame>();
		}

		/// What the player meets going right from the start: a checkpoint, spikes, fire, a health pickup, a ladder,
		/// a crate to push, a spring pad, a moving platform, a grab handle carried by a mover to a cut-scene trigger
		/// that lets the player go, a breakable crate, throwables and an exploding wall.
		static void Course()
		{
			Zone("Checkpoint", new Vector3(4f, 1f, 0f), new Vector3(1f, 2f, 4f)).AddComponent<GameTriggerCheckpoint>();
			GameTriggerDamage spikes = Zone("Spikes", new Vector3(7f, 0.25f, 0f), new Vector3(1.5f, 0.5f, 2f)).AddComponent<GameTriggerDamage>();
			spikes.duration = 0f;
			spikes.returnAfterTrigger = false;
			spikes.damageMin = spikes.damageMax = 2;
			Zone("FirePit", new Vector3(10f, 0.25f, 0f), new Vector3(1.5f, 0.5f, 2f)).AddComponent<GameTriggerFire>().affectEnemiesOnly = false;
			HealthPickup("HealthPickup", new Vector3(13f, 0.5f, 0f), 0.8f, 0f);

			Zone("Ladder", new Vector3(18f, 4f, 0f), new Vector3(1.5f, 8f, 2f)).AddComponent<TriggerClimbable>();
			Solid("LadderTop", new Vector3(20.5f, 7.75f, 0f), new Vector3(3f, 0.5f, 4f));

			GameObject crate = Solid("PushCrate", new Vector3(25f, 0.55f, 0f), new Vector3(1f, 1f, 1f), EtGameMgr.LAYER_PUSHABLE);
			crate.AddComponent<Rigidbody>().freezeRotation = true;

			GameObject pad = Zone("SpringPad", new Vector3(30f, 0.5f, 0f), new Vector3(1.5f, 1f, 2f));
			pad.AddComponent<SpringPad>().objBounce = SceneKit.Obj("SpringPadTop", pad.transform);

			Mover(Solid("MovingPlatform", new Vector3(36f, 1f, 0f), new Vector3(3f, 0.5f, 4f), EtGameMgr.LAYER_MOVING_PLATFORM), 6f);
			GameObject mover = SceneKit.Obj("GrabMover");
			mover.transform.position = new Vector3(48f, 4f, 0f);
			Mover(mover, 6f);
			GameObject grab = Zone("GrabHandle", new Vector3(48f, 3f, 0f), new Vector3(1f, 1f, 2f));
			grab.transform.parent = mover.transform;
			grab.AddComponent<GameTriggerWorldGrab>();
			Zone("GrabRelease", new Vector3(54f, 3.9f, 0f), new Vector3(1.4f, 3.3f, 2f)).AddComponent<AudioSource>().gameObject.AddComponent<CutSceneBoulders>();

			GameObject box = Solid("BreakableCrate", new Vector3(60f, 0.5f, 0f), new Vector3(1f, 1f, 1f), EtGameMgr.LAYER_BREAKABLE);
			box.AddComponent<Breakable>().prefabDisperseEffect = Effect("FxDust");
			box.GetComponent<Breakable>().itemDrops = new GameObject[0];

			Throwable("ThrowRock", new Vector3(63f, 0.5f, 0f), false);
			Throwable("ThrowBarrel", new Vector3(69f, 0.5f, 0f), true);
			ExploderWall(new Vector3(74f, 0f, 0f));
		}

		/// A MovingPlatform going dx to the right and back, 5 s a way.
		static void Mover(GameObject go, float dx)
		{
			MovingPlatform m = go.AddComponent<MovingPlatform>();
			m.tPosTarget = SceneKit.Obj(go.name + "End").transform;
			m.tPosTarget.position = go.transform.position + new Vector3(dx, 0f, 0f);
		}

		/// A throwable on the ground: a kinematic body (throwable layer) holding the weapon and its pickup trigger.
		public static GameObject Throwable(string name, Vector3 pos, bool triggerOnly)
		{
			GameObject root = Box<BoxCollider>(name, pos, new Vector3(0.8f, 0.8f, 0.8f), EtGameMgr.LAYER_THROWABLE, false);
			root.AddComponent<Rigidbody>().isKinematic = true;
			root.AddComponent<MeshRenderer>().material = SceneKit.Blank(name);
			GameObject wo = Box<SphereCollider>(name + "Weapon", pos, Vector3.one, EtGameMgr.LAYER_THROWABLE, true);
			wo.transform.parent = root.transform;
			wo.GetComponent<SphereCollider>().radius = 1f;
			ActorWeaponThrown w = wo.AddComponent<ActorWeaponThrown>();
			w.tPickupRoot = root.transform;
			w.triggerOnly = triggerOnly;
			w.damage = 20;
			w.prefabDisperse = Effect("FxDisperse");
			return root;
		}

		/// A wall of four kinematic blocks that flies apart when something pushable or thrown hits its trigger.
		public static Exploder ExploderWall(Vector3 pos)
		{
			GameObject wall = Zone("ExploderWall", pos + new Vector3(0f, 2f, 0f), new Vector3(1.5f, 4f, 2f));
			Exploder e = wall.AddComponent<Exploder>();
			for (int i = 0; i < 4; i++)
			{
				GameObject block = Solid("WallBlock" + i, pos + new Vector3(0f, 0.5f + i, 0f), Vector3.one);
				block.transform.parent = wall.transform;
				block.AddComponent<Rigidbody>();
			}
			e.explosionCenter = SceneKit.Obj("ExplosionCenter", wall.transform).transform;
			e.explosionCenter.position = pos + new Vector3(-1f, 1.5f, 0f);
			e.explosionRadius = 6f;
			e.clearArea = Zone("ClearArea", pos + new Vector3(2f, 1f, 0f), new Vector3(2f, 2f, 2f));
			e.prefabExplosionParticle = Effect("FxExplosion");
			return e;
		}
	}
}
