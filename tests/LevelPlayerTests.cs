/*
 * Tests the local player in the example's level: each test starts a fresh game through the menu,
 * picks a character, enters the level with playChapter and then finds the one
 * GameActorPlayerLocal. It drives the player through Program's touches, direct onAction calls,
 * placing it with Put and letting game time run with GameHost.Wait, then reads positions, health,
 * move states, GameVarMgr values and the log. The static player is shared by the helpers, so
 * StartLevel has to come first in every test. Dummy builds a bare enemy to hit or be hit by, and
 * each test ends by asserting the engine reported no errors.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 16-20 and 26: the player in the example's level layout, reached from the menu (single player, new,
/// slot 1, as the game puts GameConfig in PLAY) and BtnPlay's call GameConfig.playChapter, driven by touches,
/// keys and time. The layout's course (LevelScene.Course) holds what the player meets.
/// </summary>
[Collection("Engine")]
public class LevelPlayerTests {
	/// <summary>
	/// Set by StartLevel; Put, Weapon and the tests read it.
	/// </summary>
	static GameActorPlayerLocal player;

	/// <summary>
	/// The character is set before beforePlay, so a hook can still change it, and both come before
	/// playChapter, so settings such as difficulty and shown actions are in place when the level
	/// starts. The 1.2 s wait lets the level load and make the player before it is looked up.
	/// </summary>
	static GameActorPlayerLocal StartLevel(string character = "Warrior", Action beforePlay = null) {
		GameHost.NewGame();
		GameConfig.instance.character = character;
		if (beforePlay != null) beforePlay();
		GameConfig.instance.playChapter();
		GameHost.Wait(1.2f);
		player = (GameActorPlayerLocal)UnityEngine.Object.FindObjectOfType(typeof(GameActorPlayerLocal));
		return player;
	}

	/// <summary>
	/// Reorders the arguments for Program.Touch, which takes the phase first.
	/// </summary>
	static void Touch(TouchPhase phase, float x, float y) { Program.Touch(phase, new Vector2(x, y)); }

	/// <summary>Drags from (x, y) by (dx, dy) in five moves; the finger stays down unless release.</summary>
	static void Drag(float x, float y, float dx, float dy, bool release = true) {
		Touch(TouchPhase.Began, x, y);
		// Each move goes a fifth further; from x 150 with dx -80 the moves are 134, 118, 102, 86
		// and 70, which is why a later release is sent at 70.
		for (int i = 1; i <= 5; i++) Touch(TouchPhase.Moved, x + dx * i / 5, y + dy * i / 5);
		if (release) Touch(TouchPhase.Ended, x + dx, y + dy);
	}

	/// <summary>
	/// The 0.2 s wait lets the triggers and ground checks at the new spot run before the test reads
	/// state.
	/// </summary>
	static void Put(Vector3 pos) { player.transform.position = pos; GameHost.Wait(0.2f); }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	static bool Has(string text) { return GameHost.Log.ToString().Contains(text); }
	static string Weapon() { return player.getCurrentWeapon().name; }

	/// <summary>A standing NPC with a claw, made as a level would hold it.</summary>
	static GameActorNpc Dummy(Vector3 pos, int health = 100) {
		GameObject go = new GameObject("Dummy");
		// Put on the enemy layer, as the level's enemies are.
		go.layer = EtGameMgr.LAYER_ENEMY;
		go.transform.position = pos;
		go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
		// The child with ActorWeaponMelee is the weapon onAttack swings in the damage test.
		new GameObject("Claw", typeof(ActorWeaponMelee)).transform.parent = go.transform;
		GameActorNpc npc = go.AddComponent<GameActorNpc>();
		npc.prefabModel = LevelScene.Model<GameModelNpc>("Goblin", "goblin");
		npc.maxHealth = health;
		npc.combatSourcePoolId = SoundPoolCombatSource.PoolId.GOBLIN;
		npc.combatTargetPoolId = SoundPoolCombatTarget.PoolId.FLESH;
		// An empty array, so a killed dummy leaves no drops.
		npc.itemDrops = new GameObject[0];
		GameHost.Wait(0.1f);
		npc.doMovement();
		return npc;
	}

	// ---- 16 level start ----
	[Fact]
	public void LevelStartMakesTheWarriorAtTheStartWithGameGui() {
		StartLevel();
		Assert.Equal("Tavern", Application.loadedLevelName);
		Assert.Equal("Player", player.name);
		// The player is made at PlayerStart, matched to two decimals in x.
		Assert.Equal(At("PlayerStart").x, player.transform.position.x, 2);
		Assert.True(player.getCharacterController().isGrounded);
		Assert.StartsWith("Warrior", player.gameModel.transform.parent == player.transform ? player.gameModel.name : "");
		Assert.Equal("mount3", player.getCurrentWeapon().transform.parent.name);
		Assert.Equal("medium-sword1(Clone)", Weapon());
		Assert.Equal(100, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		Assert.Same(player, EtGameMgr.getInstance().listAllPlayers[0]);
		// The Warrior's speed, jump power and gravity; the spring pad test works its peak from the
		// last two.
		Assert.Equal(new[] { 4f, 21f, -50f }, new[] { player.speed, player.jumpPower, player.gravity });
		Assert.True(GameHost.Shown("GuiGame") && !GameHost.Shown("GuiGameMenu"));
		Assert.Equal(1, GameConfig.instance.npcDamageMultiplier);
		Assert.True(Has("Goal: DwarfBoss") && Has("setWeapon: medium-sword1"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StartRulesCharacterDifficultyAndShownActions() {
		// Difficulty 2 yields an npcDamageMultiplier of 3 here, against 1 at the default in the
		// test above.
		StartLevel("Archer", () => {
			GameVarMgr.setInt(GameConfig.VAR_DIFFICULTY, 2);
			GameVarMgr.setBool(GameConfig.VAR_SHOW_ACTIONS, false);
		});
		Assert.StartsWith("Archer", player.gameModel.name);
		Assert.Equal("longbow1(Clone)", Weapon());
		Assert.True(player.canDoubleJump);
		Assert.Equal(4.5f, player.speed);
		Assert.Equal(3, GameConfig.instance.npcDamageMultiplier);
		// With shown actions off, attack and jump leave the game GUI, while the stick for moving
		// stays.
		Assert.Equal("GuiUnused", GameObject.Find("BtnAttack").tag);
		Assert.False(GameObject.Find("BtnJump").GetComponent<SimpleGUIElement>().isEnabled);
		Assert.True(GameObject.Find("VirtualStick").GetComponent<SimpleGUIElement>().isEnabled);
		// the camera follows the player along x
		Put(new Vector3(20f, 0.1f, 0f));
		GameHost.Wait(3f);
		// The range allows for the camera not sitting exactly on the player after 3 s.
		Assert.InRange(Camera.main.transform.position.x, 19f, 23f);

		// the same layout under the next level's name, with one game manager again
		Application.LoadLevel("Forest");
		GameHost.Wait(0.5f);
		// After the load the kept game manager and player are each found once, not made again.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(EtGameMgr)));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GameActorPlayerLocal)));
		Assert.True(GameHost.Shown("GuiGame"));
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 17 move ----
	[Fact]
	public void StickWalksAndTurnsJumpButtonAndSwipeJump() {
		StartLevel();
		float x0 = player.transform.position.x;
		// The finger stays down, so the player keeps walking left through the wait; a second at
		// speed 4 falls in the range 2.5 to 5 back.
		Drag(150f, 200f, -80f, 0f, false);
		GameHost.Wait(1f);
		Assert.Equal(Actor.MoveState.WALK, player.moveStateBase);
		Assert.InRange(player.transform.position.x, x0 - 5f, x0 - 2.5f);
		Assert.True(player.transform.forward.x < -0.9f);
		// Lifted where the drag ended, 150 - 80 = 70.
		Touch(TouchPhase.Ended, 70f, 200f);
		GameHost.Wait(0.2f);
		Assert.Equal(Actor.MoveState.IDLE, player.moveStateBase);

		GameHost.Tap("BtnJump");
		GameHost.Wait(0.1f);
		// Read 0.1 s after the tap, while still in the air.
		Assert.Equal(1, player.jumpCount);
		Assert.True(player.transform.position.y > 0.5f);
		GameHost.Wait(1.5f);
		Assert.True(player.getCharacterController().isGrounded);
		Assert.Equal(0f, player.transform.position.y, 1);

		// An upward swipe of 120 on the screen's right side starts a jump with no button.
		Drag(700f, 250f, 0f, 120f);
		Assert.True(player.moveY > 0f && player.jumpCount == 1);
		// two short swipes, each under a jump's travel, do not add up to one
		GameHost.Wait(1.5f);
		// Started 1.5 s after the last jump, once landed, so jumpCount is back to 0 before these
		// swipes.
		Drag(700f, 250f, 0f, 30f);
		Drag(700f, 250f, 0f, 30f);
		Assert.Equal(0, player.jumpCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void MoveRulesDoubleJumpClimbPushPlatform() {
		StartLevel("Archer");
		// onAction is called directly, past the GUI; the second jump comes 0.3 s later, mid-air,
		// and a third does not raise the count above 2.
		player.onAction("Jump", "", 0, 0f);
		GameHost.Wait(0.3f);
		player.onAction("Jump", "", 0, 0f);
		Assert.Equal(2, player.jumpCount);
		GameHost.Wait(0.05f);
		Assert.True(player.gameModel.isPlayingAnim(GameModel.ANIM_FLIP));
		player.onAction("Jump", "", 0, 0f);
		Assert.Equal(2, player.jumpCount);
		GameHost.Wait(2f);

		// climbing: the stick up inside the ladder lifts the player at half speed without gravity
		Put(At("Ladder") - new Vector3(0f, 4f, 0f));
		Drag(150f, 200f, 0f, 80f, false);
		GameHost.Wait(1f);
		// Gravity is 0 while climbing and comes back as -32, the Archer's own, once off the
		// ladder.
		Assert.Equal(0f, player.gravity);
		Assert.Equal(Actor.MoveState.CLIMB, player.moveStateBase);
		Assert.InRange(player.transform.position.y, 1.5f, 2.5f);
		Touch(TouchPhase.Ended, 150f, 280f);
		Put(At("Ladder") - new Vector3(3f, 3.9f, 0f));
		Assert.Equal(-32f, player.gravity);

		// pushing: walking into the crate on the pushable layer moves it
		Put(At("PushCrate") - new Vector3(1.5f, 0.45f, 0f));
		float crateX = At("PushCrate").x;
		Drag(150f, 200f, 80f, 0f, false);
		GameHost.Wait(1f);
		Touch(TouchPhase.Ended, 230f, 200f);
		Assert.True(At("PushCrate").x > crateX + 0.5f);

		// riding: landing on the moving platform carries the player with it
		Put(At("MovingPlatform") + new Vector3(0f, 0.5f, 0f));
		Assert.Same(GameObject.Find("MovingPlatform"), player.objPlatform);
		// The offset from the platform is kept within a tenth after it has moved for a second.
		float dx = player.transform.position.x - At("MovingPlatform").x;
		GameHost.Wait(1f);
		Assert.Equal(dx, player.transform.position.x - At("MovingPlatform").x, 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpringPadLaunchesWithItsBonusAndGrabRestoresTheCharactersGravity() {
		StartLevel();
		Put(At("SpringPad") + new Vector3(0f, -0.45f, 0f));
		// 45 frames at 1/30 s cover 1.5 s of flight, keeping the highest y seen.
		float top = 0f;
		for (int i = 0; i < 45; i++) { GameHost.Wait(1f / 30f); top = Mathf.Max(top, player.transform.position.y); }
		// a plain Warrior jump (21 up against -50) peaks near 4.4; the pad's 10 more reach about 9.6
		Assert.True(top > 8f, "peak " + top);

		Put(At("GrabHandle"));
		Assert.Equal(Actor.MoveState.GRAB, player.moveStateBase);
		Assert.True(Has("trigger enter"));
		float dx = player.transform.position.x - At("GrabHandle").x;
		GameHost.Wait(1f);
		Assert.Equal(dx, player.transform.position.x - At("GrabHandle").x, 1);
		// Gravity is zeroed while hanging; after the release it reads -50 again, the Warrior's own
		// value, not the 0 set here.
		player.gravity = 0f;
		GameHost.Wait(1.5f); // the handle's path ends in a cut-scene trigger, whose start lets go
		Assert.Equal(Actor.MoveState.IDLE, player.moveStateBase);
		Assert.Equal(-50f, player.gravity);
		GameHost.Wait(2.5f);
		Assert.True(GameHost.Shown("GuiGame") && player.getCharacterController().isGrounded);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 18 attack ----
	[Fact]
	public void AttackButtonAndSwipeSwingTheSwordAtAnEnemy() {
		StartLevel();
		// 1.5 ahead in x, within the sword's reach.
		GameActorNpc npc = Dummy(player.transform.position + new Vector3(1.5f, 0f, 0f));
		GameHost.Tap("BtnAttack");
		GameHost.Wait(0.5f);
		Assert.Equal(90, npc.currentHealth);
		// The attack animation group is playing within 0.5 s of the tap.
		Assert.True(player.gameModel.isPlayingGroupAnim(GameModel.ANIM_GROUP_ATTACK, 0f, 1f));
		Assert.True(Has("play attack sound from pool: HUMAN"));
		GameHost.Wait(0.6f);
		// A 100-pixel swipe right is the second way to attack, 0.6 s after the first swing ends.
		Drag(600f, 300f, 100f, 0f);
		GameHost.Wait(0.5f);
		Assert.Equal(80, npc.currentHealth);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EachWeaponKindHitsAndShakesTheCamera() {
		StartLevel();
		// 2 units back in x, where a forward swing would miss.
		GameActorNpc npc = Dummy(player.transform.position + new Vector3(-2f, 0f, 0f));
		int health = npc.currentHealth;
		// radial (ice staff) and slam (lightning staff) reach behind the player; both shake the camera
		foreach (string w in new[] { "staffIce1", "staffLightning1" }) {
			player.setPlayerWeapon(w);
			player.onAction("Attack", "", 0, 0f);
			GameHost.Wait(1.2f);
			// Lowers the expected health and compares in one step: 100, 90, 80, then 70 after the
			// fireball and 40 after three knives.
			Assert.Equal(health -= 10, npc.currentHealth);
		}
		Assert.True(Has("shakeCamera: 0.3, 0.5"));
		// a shot (fire staff) and a volley of three (knives) from the pool fly to an enemy ahead
		npc.transform.position = player.transform.position + new Vector3(6f, 0f, 0f);
		player.setPlayerWeapon("staffFire1");
		player.onAction("Attack", "", 0, 0f);
		GameHost.Wait(0.4f);
		// Still in flight 0.4 s after the attack, before it reaches the dummy 6 ahead.
		Assert.True(GameObject.Find("Fireball(Clone)").active);
		GameHost.Wait(0.8f);
		Assert.Equal(health -= 10, npc.currentHealth);
		player.setPlayerWeapon("throwingKnife1");
		player.onAction("Attack", "", 0, 0f);
		GameHost.Wait(1.5f);
		Assert.Equal(health -= 30, npc.currentHealth);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BreakablesBreakThrowablesHitAndTheExploderPushes() {
		StartLevel();
		Put(At("BreakableCrate") - new Vector3(1.3f, 0.45f, 0f));
		player.onAction("Attack", "", 0, 0f);
		GameHost.Wait(1.2f);
		// Find returns null once the crate has broken.
		Assert.Null(GameObject.Find("BreakableCrate"));

		// picking up the rock, then throwing it at an enemy
		Put(At("ThrowRock") - new Vector3(0.5f, 0.45f, 0f));
		GameHost.Wait(0.5f);
		Assert.True(player.hasThrowableWeapon() && Has("picking up throwable"));
		// The picked-up rock hangs from the same mount as the weapon.
		Assert.Equal("mount3", GameObject.Find("ThrowRock").transform.parent.name);
		GameActorNpc npc = Dummy(player.transform.position + new Vector3(4f, 0f, 0f));
		GameHost.Wait(1f);
		player.onAction("Attack", "", 0, 0f);
		GameHost.Wait(1f);
		Assert.False(player.hasThrowableWeapon());
		// The thrown rock took 20, twice a sword hit.
		Assert.Equal(80, npc.currentHealth);
		Assert.Null(GameObject.Find("ThrowRock"));

		// after a throw that hit, the next throwable can still be picked up; the barrel breaks through the wall
		Put(At("ThrowBarrel") - new Vector3(0.5f, 0.45f, 0f));
		GameHost.Wait(1.5f);
		Assert.True(player.hasThrowableWeapon());
		player.onAction("Attack", "", 0, 0f);
		GameHost.Wait(1f);
		// The wall block freed from kinematic and pushed past the wall shows the barrel's burst
		// moved it.
		Rigidbody block = GameObject.Find("WallBlock2").rigidbody;
		Assert.False(block.isKinematic);
		Assert.True(block.transform.position.x > At("ExploderWall").x + 0.5f);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 19 switch in play ----
	[Fact]
	public void WheelsSwitchWeaponAndCharacterInPlay() {
		// Loading character info and setting Dagger to 0 puts a second weapon on the wheel;
		// finally sets it back to -1 whether or not an assertion fails.
		StartLevel("Warrior", () => { CharacterInfo.loadCharacterInfo(); GameVarMgr.setInt("Dagger", 0); });
		try {
			Assert.Equal(2, GameObject.Find("WeaponWheel").GetComponent<SelectWheel>().getNumElements());
			Vector2 c = Program.ScreenCentre("WeaponWheel").Value;
			// A 30-pixel upward drag from the wheel's centre picks its next element.
			Drag(c.x, c.y, 0f, 30f);
			Assert.True(Has("action: weaponselect: dagger1"));
			Assert.Equal("dagger1(Clone)", Weapon());
			Assert.Equal("mount3", player.getCurrentWeapon().transform.parent.name);
			// The sword is gone from the scene after the swap.
			Assert.False(GameObject.Find("medium-sword1(Clone)"));

			GameModel warrior = player.gameModel;
			c = Program.ScreenCentre("CharacterWheel").Value;
			Drag(c.x, c.y, 0f, 30f);
			Assert.True(Has("action: character select: Archer"));
			Assert.Equal("Archer", GameConfig.instance.character);
			Assert.StartsWith("Archer", player.gameModel.name);
			Assert.Same(player.transform, player.gameModel.transform.parent);
			// The Warrior model is deactivated rather than reused, and the Archer's own weapon and
			// movement values take over.
			Assert.False(warrior.gameObject.active);
			Assert.Equal("longbow1(Clone)", Weapon());
			Assert.Equal(new[] { 4.5f, 18f, -32f, 0.75f }, new[] { player.speed, player.jumpPower, player.gravity, player.damageFactor });
			Assert.True(player.canDoubleJump);
			Assert.Empty(EngineHost.Errors);
		} finally {
			GameVarMgr.setInt("Dagger", -1);
		}
	}

	// ---- 20 damage, heal, die, respawn ----
	[Fact]
	public void SpikesHurtPickupHealsDeathRespawnsAtTheCheckpoint() {
		StartLevel();
		Put(At("Checkpoint") - new Vector3(0f, 0.95f, 0f));
		// Standing in the checkpoint moves the respawn point to it.
		Assert.Equal(At("Checkpoint"), EtGameMgr.getInstance().respawnPos);
		Put(At("Spikes") - new Vector3(0f, 0.2f, 0f));
		// The spikes took 1 of the Warrior's 10 health, which reads as 90 percent.
		Assert.Equal(9, player.currentHealth);
		Assert.Equal(90, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		Put(At("FirePit") - new Vector3(0f, 0.2f, 0f));
		// The fire pit takes 5 more: 9 to 4, shown as 40.
		Assert.Equal(40, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		Assert.True(Has("GameTriggerFire hit: Player"));
		GameObject pickup = GameObject.Find("HealthPickup");
		Put(pickup.transform.position - new Vector3(0f, 0.45f, 0f));
		Assert.Equal(100, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		// The pickup deactivates itself once used.
		Assert.False(pickup.active);
		// a blade's hit that does not kill plays the hit sound
		Vector3 at = player.transform.position + new Vector3(0f, 30f, 0f);
		GameTriggerDamageAdvanced blade = LevelScene.Zone("Blade", at, new Vector3(1f, 2f, 2f)).AddComponent<GameTriggerDamageAdvanced>();
		blade.damageMin = blade.damageMax = 2;
		Put(at - new Vector3(0f, 0.2f, 0f));
		Assert.Equal(90, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		Assert.True(player.audio.isPlaying && player.audio.clip.name.EndsWith("Hit"));

		// back and forth through the fire until dead
		while (!player.isDead()) {
			Put(At("FirePit") - new Vector3(1.5f, 0.2f, 0f));
			Put(At("FirePit") - new Vector3(0f, 0.2f, 0f));
		}
		// Walking in and out of the pit repeats the fire's damage until death, counted once by the
		// goal tracker.
		Assert.Equal(1, GoalTracker.instance.playerDeaths);
		Assert.False(GameHost.Shown("GuiGame"));
		Assert.True(player.gameModel.isPlayingAnim(GameModel.ANIM_DIE));
		GameHost.Wait(2.5f);
		// Respawned at the checkpoint within 2.5 s, at full health.
		Assert.Equal(At("Checkpoint").x, player.transform.position.x, 1);
		Assert.Equal(100, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		Assert.False(player.isDead());
		Assert.True(GameHost.Shown("GuiGame"));
		GameHost.Wait(1.5f);
		// Once faded back in the model's colour has full alpha again.
		Assert.Equal(1f, player.gameModel.getSkinnedMeshRenderer().material.color.a);
		// with no weapon in hand a death still ends in the respawn
		player.setCurrentWeapon(null);
		player.applyDamage(-1000);
		GameHost.Wait(2.5f);
		Assert.False(player.isDead());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EnemyHitsScaleWithDifficultyAndDamageFactorAndResetRemovesEnemies() {
		StartLevel("Archer", () => GameVarMgr.setInt(GameConfig.VAR_DIFFICULTY, 1));
		// 1.5 ahead, in reach of the dummy's claw.
		GameActorNpc npc = Dummy(player.transform.position + new Vector3(1.5f, 0f, 0f));
		float x = player.transform.position.x;
		GameHost.Wait(0.3f);
		npc.onAttack();
		GameHost.Wait(0.4f);
		// 10 damage x 2 (hard) x 0.75 (archer) = 15 of 10: dead
		Assert.True(player.isDead());
		Assert.Equal(0, GameVarMgr.getInt(GameActorPlayerLocal.VAR_PLAYER_HEALTH_PERCENT));
		GameHost.Wait(2.5f);
		// The destroyed dummy compares as false: the reset after the death removed it.
		Assert.False(npc);
		Assert.False(player.isDead());

		// once faded back in, on normal, a hit takes 7 and knocks the player away, stunned, flashing red
		GameHost.Wait(1.5f);
		GameVarMgr.setInt(GameConfig.VAR_DIFFICULTY, 0);
		GameConfig.instance.npcDamageMultiplier = GameVarMgr.getInt(GameConfig.VAR_DIFFICULTY);
		npc = Dummy(player.transform.position + new Vector3(1.5f, 0f, 0f));
		x = player.transform.position.x;
		GameHost.Wait(0.3f);
		npc.onAttack();
		GameHost.Wait(0.35f);
		// 7 of the Archer's 10 health gone, leaving 3.
		Assert.Equal(3, player.currentHealth);
		Assert.True(player.isStunned());
		Assert.Equal(Color.red, player.gameModel.getSkinnedMeshRenderer().material.color);
		GameHost.Wait(0.3f);
		// Pushed back more than half a unit from where it stood when struck.
		Assert.True(player.transform.position.x < x - 0.5f);
		Assert.Empty(EngineHost.Errors);
	}

	// ---- 26 pause ----
	[Fact]
	public void EscapeAndApplicationPauseStopTimeAndShowTheGameMenu() {
		StartLevel();
		// Program's key command sends Escape, as a key press in play would.
		Program.Execute("key Escape");
		Assert.True(GameHost.Shown("GuiGameMenu") && !GameHost.Shown("GuiGame"));
		Assert.True(GameMgr.instance.isGamePaused());
		float t = Time.time;
		GameHost.Wait(1f);
		// Time.time does not move while paused, however long the wait.
		Assert.Equal(t, Time.time);
		Program.Execute("key Escape");
		// A second Escape resumes with the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameHost.Shown("GuiGame") && !GameHost.Shown("GuiGameMenu"));

		// the application sent to the background pauses too; Resume applies the options (actions hidden)
		EngineHost.SendApplicationPause(true);
		Assert.True(GameMgr.instance.isGamePaused() && GameHost.Shown("GuiGameMenu"));
		// Changed while the game menu is up; the Apply button reads it as it resumes.
		GameVarMgr.setBool(GameConfig.VAR_SHOW_ACTIONS, false);
		GameHost.Tap("BtnApplyOptionsGame");
		Assert.False(GameMgr.instance.isGamePaused());
		Assert.Equal("GuiUnused", GameObject.Find("BtnAttack").tag);
		Assert.False(GameObject.Find("BtnJump").GetComponent<SimpleGUIElement>().isEnabled);
		Assert.True(GameHost.Shown("GuiGame") && !GameHost.Shown("GuiGameMenu"));
		Assert.Empty(EngineHost.Errors);
	}
}
