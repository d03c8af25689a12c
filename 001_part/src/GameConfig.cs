/*
 * Persistent singleton that runs the front end and game start as a state machine. GUI button
 * events arrive in onEvent, setState shows the GUI for each state and starts level loading, and
 * updateConfigState polls the network connection each frame while waiting for peers. Single player
 * loads directly, while a local server or remote client first exchanges config messages over
 * NetMgr, and the server sends a ping and a load-level message before both load. It also keeps
 * chapter and scene progress, saves and pauses on app events, and tracks achievement progress in
 * GameVarMgr, reporting pending values to Game Center.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameConfig : SimpleEventHandler
{
	/// <summary>
	/// Names are used as GameVarMgr keys, and every loop over this enum runs from WarriorOutfits to
	/// Inconceivable, so a new id must sit between them or the loop bounds must change.
	/// </summary>
	public enum AchievementId
	{
		WarriorOutfits,
		ElfOutfits,
		WizardOutfits,
		AllOutfits,
		ShowMeMoney,
		DwarfBoss,
		ForestBoss,
		RockGolem,
		SeaSerpent,
		LichBoss,
		DarkLord,
		Inconceivable,
	};
	
	public enum ConfigState
	{
		MENU,
		MULTIPLAYER,
		WAITING_FOR_PEERS,
		WAIT_FOR_REMOTE_CLIENT,
		WAIT_FOR_SERVER,
		CHOOSE_NEW_OR_LOAD,
		CHOOSE_SLOT,
		LOADING_GAME,
		GAME_LOADED,
		CHOOSE_TALE,
		START_GAME,
		SHOP,
		SHOW_CHAPTER_INTRO,
		PLAY,
	};
	
	public int npcDamageMultiplier = 1;
	public int npcHealthMultiplier = 1;
	public static string VAR_SHOW_ACTIONS = "VAR_SHOW_ACTIONS";
	public static string VAR_EVERCOINS = "Evercoins";
	public static string VAR_DIFFICULTY = "Difficulty";
	public static string VAR_OUTFIT_WARRIOR = "OutfitWarrior";
	public static string VAR_OUTFIT_ARCHER = "OutfitArcher";
	public static string VAR_OUTFIT_WIZARD = "OutfitWizard";
	public static string VAR_CURRENT_CHAPTER_INDEX = "CurrentChapterIndex";
	public static string VAR_CURRENT_SCENE_INDEX = "CurrentSceneIndex";
	public static string VAR_LAUNCH_COUNT_LOCAL = "LaunchCountLocal";
	public static GameConfig instance;
	public SimpleText txtStatus;
	public ConfigState currentState;
	public float timeState;
	public float serverTimeOffset;
	/// <summary>
	/// Half the last ping round trip in seconds; it is -1 while loadLevel is waiting for a pong.
	/// </summary>
	public float clientPing;
	public bool createNewGame;
	public int gameSlot;
	public string character;
	public string characterOther;
	public string tale = string.Empty;
	public int chapterIndex;
	public int sceneIndex;
	public string levelToLoad;
	public string startObjectName = "PlayerStart";
	/// <summary>
	/// Cleared before a network config message is sent; in WAIT_FOR_REMOTE_CLIENT,
	/// updateConfigState loads the level once this is true.
	/// </summary>
	public bool readyToLoad;
	public bool playersAreReady;
	private float timeSentPing;

	private Dictionary<string,float> lastAchReportTime = new Dictionary<string, float>();

	/// <summary>
	/// Create a debug game with modifications to the Game Manager
	/// * useful when testing a 'Game' scene independently
	/// * call this function on Awake() in the Game Manager
	/// </summary>
	public static void createDebugGame()
	{
		// AddComponent runs GameConfig.Awake at once, which sets instance and registers the game
		// vars before the fields below are written.
		GameObject goDebug = new GameObject("GameConfig");
		goDebug.AddComponent(typeof(GameConfig));
		goDebug.AddComponent(typeof(TaleInfoMgr));
		goDebug.AddComponent(typeof(StoreKitCustomEventListener));
		goDebug.AddComponent(typeof(GameCenterCustomEventListener));
		goDebug.AddComponent(typeof(InitGooglePurchaseApi));
		goDebug.AddComponent(typeof(GoogleIABCustomEventListener));
		
		instance.currentState = GameConfig.ConfigState.PLAY;
		instance.character = "Warrior";
		instance.tale = "The Dark Lord of Darkness";
		
		TaleInfo tale = TaleInfoMgr.getTaleByName(instance.tale);
		int chapterIdx = 0;
		// Scans every chapter of the tale for the scene now loaded; the loop does not stop at a
		// match, so if several chapters hold that scene, the last one's indices win.
		foreach (ChapterInfo chapter in tale.listChapters)
		{
			if ( chapter.hasSceneInfo(Application.loadedLevelName) )
			{
				instance.chapterIndex = chapterIdx;
				instance.sceneIndex = chapter.getSceneIndex(Application.loadedLevelName);
			}

			chapterIdx++;
		}
	}
	
	void Awake()
	{
		instance = this;
		startObjectName = "PlayerStart"; // if not found then use default start position
		// Vars must be registered before progress is loaded or achievement values are read, which
		// MenuInit.Start and later calls do after this Awake.
		registerGameVars();
		
		GameObject.DontDestroyOnLoad(this.gameObject);
	}
	
	void Start()
	{
		currentState = ConfigState.MENU;
	}
	
	void OnApplicationPause(bool pauseState)
	{
		// Going to background saves all vars, and if a level is playing and not yet paused, it
		// also opens the game menu and pauses.
		if ( pauseState == true )
		{
			// App is paused
			GameVarMgr.saveGameVars();
			
			// pause
			if ( currentState == ConfigState.PLAY )
			{
				if ( !GameMgr.instance.isGamePaused() )
				{
					SimpleGUI.instance.showOnlyElementsWithTag("GuiGameMenu");
					GameMgr.instance.pauseGame();
				}
			}
		}
	}
	
	void OnApplicationQuit()
	{
		GameVarMgr.saveGameVars();
	}
	
	void OnApplicationFocus()
	{
		// we might have synced iCloud stuff, so sync our local prefs after we get focus just to be safe
		P31Prefs.synchronize();
	}
	
	public void saveProgress()
	{
		// Writes progress to GameVarMgr only; it reaches storage with the other vars when
		// saveGameVars runs on pause, quit or unpause.
		GameVarMgr.setInt(VAR_CURRENT_CHAPTER_INDEX, chapterIndex);
		GameVarMgr.setInt(VAR_CURRENT_SCENE_INDEX, sceneIndex);
	}
	
	public void loadProgress()
	{
		chapterIndex = GameVarMgr.getInt(VAR_CURRENT_CHAPTER_INDEX);
		sceneIndex = GameVarMgr.getInt(VAR_CURRENT_SCENE_INDEX);
	}
	
	public void registerGameVars()
	{
		GameVarMgr.registerInt( VAR_EVERCOINS, 0 );
		GameVarMgr.registerOptionInt( VAR_DIFFICULTY, new string[] {"NORMAL","HARD","EXTREME"}, new int[] {1,2,3}, 0 );
		GameVarMgr.registerBool( VAR_SHOW_ACTIONS, true );
		GameVarMgr.registerFloat( MusicMgr.VAR_MUSIC_VOLUME, 0.3f );
		GameVarMgr.registerFloat( SoundMgr.VAR_SOUND_VOLUME, 0.8f );
		GameVarMgr.registerInt( VAR_OUTFIT_WARRIOR, 0 );
		GameVarMgr.registerInt( VAR_OUTFIT_ARCHER, 0 );
		GameVarMgr.registerInt( VAR_OUTFIT_WIZARD, 0 );
		GameVarMgr.registerInt( VAR_CURRENT_CHAPTER_INDEX, 0 );
		GameVarMgr.registerInt( VAR_CURRENT_SCENE_INDEX, 0 );
		
		// Registers two ints per achievement, both starting at 0: the progress percent and, under
		// the _Finished key, the last percent confirmed as reported.
		for ( AchievementId achId = AchievementId.WarriorOutfits; achId <= AchievementId.Inconceivable; achId++ )
		{
			string id = achId.ToString();
			GameVarMgr.registerInt(id, 0);
			GameVarMgr.registerInt(id+"_Finished", 0);
		}
	}
	
	void Update()
	{
		updateConfigState();
		if ( currentState == ConfigState.PLAY && Input.GetKeyDown(KeyCode.Escape) == true )
		{
			// pause
			if ( !GameMgr.instance.isGamePaused() )
			{
				SimpleGUI.instance.showOnlyElementsWithTag("GuiGameMenu");
				GameMgr.instance.pauseGame();
			}
			else
			{
				// unpause
				GameVarMgr.saveGameVars();
				// After the vars are saved, options are applied before resuming and the in-game
				// GUI is restored; the boss health bar is shown again only when the options button
				// component has restoreBossHealth set.
				EtGameMgr.getInstance().applyOptions();
				GameMgr.instance.unpauseGame();
				SimpleGUI.instance.showOnlyElementsWithTag(EtGameMgr.TAG_GUI_GAME);
				if ( ((BtnApplyOptionsGame)FindObjectOfType(typeof(BtnApplyOptionsGame))).restoreBossHealth )
					SimpleGUI.instance.showElementsWithTag(TriggerCutScene.TAG_GUI_BOSS_HEALTH);
			}
		}
	}
	
	void OnDisable()
	{
	}
	
	public bool hasCoins(int amount)
	{
		if ( GameVarMgr.getInt(VAR_EVERCOINS) >= amount )
			return true;
		
		return false;
	}
	
	public void playChapterIntro()
	{
		// Both playChapterIntro and playChapter read the tale and indices already held in this
		// config, so chapterIndex and sceneIndex must be valid for that tale, because getChapter
		// and getSceneInfo index their lists directly.
		TaleInfo taleInfo = TaleInfoMgr.getTaleByName(this.tale);
		ChapterInfo chapterInfo = taleInfo.getChapter(this.chapterIndex);
		
		this.levelToLoad = chapterInfo.introLevel;
		setState(ConfigState.SHOW_CHAPTER_INTRO);
	}
	
	public void playChapter()
	{
		TaleInfo taleInfo = TaleInfoMgr.getTaleByName(this.tale);
		ChapterInfo chapterInfo = taleInfo.getChapter(this.chapterIndex);
		
		this.levelToLoad = chapterInfo.getSceneInfo(this.sceneIndex).sceneName;
		setState(ConfigState.START_GAME);
	}

	
	void updateConfigState()
	{
		// Polled every frame from Update; only the three waiting states do work here, and each
		// writes to txtStatus, which must be assigned.
		if ( currentState == ConfigState.WAITING_FOR_PEERS )
		{
			txtStatus.setText("Searching for other players . . .");
			
			if ( GameKitManager.isConnected() == true )
			{
				print( "GameKitManager is connected, changing config state" );
				
				txtStatus.setText("Connected to : " + GameKitManager.connectedPeers[0]);
				
				// select game state if we're the first to connect
				if ( EtGameMgr.gameMode == EtGameMgr.EtGameMode.LOCAL_SERVER )
				{
					// A connected local server goes on to choose a game, while a remote client
					// waits for the host's config; in any other mode the state stays as it is.
					setState( ConfigState.CHOOSE_NEW_OR_LOAD );
				}
				else if ( EtGameMgr.gameMode == EtGameMgr.EtGameMode.REMOTE_CLIENT )
				{
					setState( ConfigState.WAIT_FOR_SERVER );
				}
			}
		}
		else if ( currentState == ConfigState.WAIT_FOR_SERVER )
		{
			txtStatus.setText("Connected, waiting for host . . .");
			
			if ( GameKitManager.isConnected() == false )
			{
				txtStatus.setText("Disconnected");
				setState( ConfigState.MENU );
			}
		}
		else if ( currentState == ConfigState.WAIT_FOR_REMOTE_CLIENT )
		{
			txtStatus.setText("Connected, waiting for remote client . . .");
			
			if ( GameKitManager.isConnected() == false )
			{
				txtStatus.setText("Disconnected");
				setState( ConfigState.MENU );
			}
			else if ( readyToLoad == true )
			{
				// loadNextLevel switches the state to PLAY, so this branch runs only once.
				txtStatus.setText("Starting Game");
				loadNextLevel();
			}
		}
	}
	
	public void setState(ConfigState state)
	{
		currentState = state;
		// setState can recurse: CHOOSE_TALE calls it with START_GAME, which then moves to
		// WAIT_FOR_REMOTE_CLIENT, WAIT_FOR_SERVER or PLAY, so one call can pass through several
		// states.
		timeState = Time.time;
		
		if ( currentState == ConfigState.WAITING_FOR_PEERS )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiStatus");
			txtStatus.setText("Connecting . . .");
		}
		else if ( currentState == ConfigState.CHOOSE_NEW_OR_LOAD )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiChooseNewOrLoad");
		}
		else if ( currentState == ConfigState.MULTIPLAYER )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiMultiplayer");
		}
		else if ( currentState == ConfigState.MENU )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiMainMenu");
		}
		else if ( currentState == ConfigState.CHOOSE_SLOT )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiChooseSlot");
		}
		else if ( currentState == ConfigState.WAIT_FOR_SERVER )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiStatus");
			txtStatus.setText(string.Empty);
		}
		else if ( currentState == ConfigState.WAIT_FOR_REMOTE_CLIENT )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiStatus");
			txtStatus.setText(string.Empty);
		}
		else if ( currentState == ConfigState.CHOOSE_TALE )
		{
			SimpleGUI.instance.showOnlyElementsWithTag("GuiStatus");
			txtStatus.setText(string.Empty);
			
			// The tale choice is fixed here: a new game uses this tale and starts in the shop
			// level at PlayerStart.
			this.tale = "The Dark Lord of Darkness";
			levelToLoad = "shop";
			startObjectName = "PlayerStart";
			setState(ConfigState.START_GAME);
		}
		else if ( currentState == ConfigState.START_GAME )
		{
			// level to load is up to us if we're in single player
			if ( EtGameMgr.gameMode == EtGameMgr.EtGameMode.LOCAL_CLIENT )
			{
				// Single player loads straight away, with no network exchange.
				loadNextLevel();
			}
			else if ( EtGameMgr.gameMode == EtGameMgr.EtGameMode.LOCAL_SERVER )
			{
				// otherwise we let the server system set the level
				readyToLoad = false;
				// readyToLoad was just cleared, so only a later change to true lets
				// updateConfigState start the load.
				ByteStreamOut msgOut = NetMgr.instance.createOutStream();
				GameMsgUtil.packServerConfig( msgOut, character, tale, levelToLoad, startObjectName );
				NetMgr.instance.sendOutStream( msgOut, true );
				setState(ConfigState.WAIT_FOR_REMOTE_CLIENT);
			}
			else if ( EtGameMgr.gameMode == EtGameMgr.EtGameMode.REMOTE_CLIENT )
			{
				// otherwise we let the server system set the level
				readyToLoad = false;
				ByteStreamOut msgOut = NetMgr.instance.createOutStream();
				// A remote client sends only its character and then waits in WAIT_FOR_SERVER,
				// which returns to MENU if the connection drops.
				GameMsgUtil.packRemoteConfig( msgOut, character );
				NetMgr.instance.sendOutStream( msgOut, true );
				setState(ConfigState.WAIT_FOR_SERVER);

			}
		}
	}
	
	public override void onEvent( SimpleGUIElement elem )
	{
		// Button events are handled by current state and by the element's elemData1 string; events
		// arriving in other states are ignored.
		if ( currentState == ConfigState.MENU )
		{
			if ( elem.elemData1 == "SinglePlayer" )
			{				
				// Just in case, invalidate any existing game session when going to single player mode
				GameKitBinding.invalidateSession();
				EtGameMgr.gameMode = EtGameMgr.EtGameMode.LOCAL_CLIENT;
				setState(ConfigState.CHOOSE_NEW_OR_LOAD);
			}
			else if ( elem.elemData1 == "Multiplayer" )
			{				
				setState(ConfigState.MULTIPLAYER);
			}
		}
		else if ( currentState == ConfigState.CHOOSE_NEW_OR_LOAD )
		{
			if ( elem.elemData1 == "Back" )
			{
				setState(ConfigState.MENU);
				return;
			}
			else if ( elem.elemData1 == "New" )
			{
				createNewGame = true;
			}
			else if ( elem.elemData1 == "Load" )
			{
				createNewGame = false;
			}
			
			// Any button other than Back leads to CHOOSE_SLOT; a button that is neither New nor
			// Load keeps the previous createNewGame.
			setState(ConfigState.CHOOSE_SLOT);
		}
		else if ( currentState == ConfigState.CHOOSE_SLOT )
		{
			if ( elem.elemData1 == "Back" )
			{
				setState(ConfigState.CHOOSE_NEW_OR_LOAD);
				return;
			}
			
			// Every non-Back button in this state must carry a slot number in elemData1, since
			// int.Parse throws on other text.
			gameSlot = int.Parse(elem.elemData1);
			
			if ( createNewGame == true )
			{
				setState(ConfigState.CHOOSE_TALE);
			}
			else
			{
				setState(ConfigState.LOADING_GAME);
			}
		}
		else if ( currentState == ConfigState.MULTIPLAYER )
		{
			if ( elem.elemData1 == "Back" )
			{
				setState(ConfigState.MENU);
				return;
			}
		}
	}
	
	void loadNextLevel()
	{
		// CancelInvoke stops every pending Invoke on this component, including a queued
		// showAchievementUnlock.
		CancelInvoke();
		setState(ConfigState.PLAY);
		StartCoroutine(loadLevel());
	}

	IEnumerator loadLevel()
	{
		playersAreReady = false;
		
		// server loads server config
		if ( EtGameMgr.gameMode == EtGameMgr.EtGameMode.LOCAL_SERVER )
		{
			// figure out how long the message will take to send based on ping
			clientPing = -1;
			// The host measures ping first, waiting at most 3 seconds for receivedPong to set
			// clientPing; the result is only logged.
			sendPing();
			float timeout = Time.time + 3.0f;
			while ( clientPing < 0 && Time.time < timeout )
			{
				yield return null;
			}
			
			if ( clientPing < 0 )
			{
				print( "timeout while waiting for pong");
			}
			else
			{
				print( "client ping: " + clientPing );
			}
			
			// load the level
			ByteStreamOut msgOut = NetMgr.instance.createOutStream();
			GameMsgUtil.packLoadLevel( msgOut, levelToLoad );
			NetMgr.instance.sendOutStream( msgOut, true );
		}
		
		// Wait until it's time to load
		float timeLoad = Time.time + 1.0f;
		// Every mode waits 1 second after this point before loading, e.g. a host that sends at 5.2
		// s loads at 6.2 s.
		while ( Time.time < timeLoad )
		{
			yield return null;
		}
		
		// load the level
		Application.LoadLevel( levelToLoad );
	}
	
	public void sendPing()
	{
		timeSentPing = Time.time;
		ByteStreamOut msgOut = NetMgr.instance.createOutStream();
		GameMsgUtil.packPing( msgOut );
		NetMgr.instance.sendOutStream( msgOut, true );
	}
	
	public void sendPong()
	{
		ByteStreamOut msgOut = NetMgr.instance.createOutStream();
		GameMsgUtil.packPong( msgOut );
		NetMgr.instance.sendOutStream( msgOut, true );
	}
	
	public void receivedPong()
	{
		// Half the round trip: a ping sent at 10.0 s with its pong received at 10.4 s gives 0.2 s.
		clientPing = (Time.time - timeSentPing)/2.0f;
	}
	
	public void sendStatus(byte status)
	{
		ByteStreamOut msgOut = NetMgr.instance.createOutStream();
		GameMsgUtil.packStatus( msgOut, status );
		NetMgr.instance.sendOutStream( msgOut, true );
	}

	// Game Center Support

	protected string getAchFinishedId( string achId )
	{
		return achId+"_Finished";
	}
	
	protected bool achievementReportNeeded( AchievementId achId )
	{
		string fid = getAchFinishedId( achId.ToString() );
		// Nothing needs reporting once the reported percent has caught up, e.g. progress 50 and
		// finished 50 give false.
		if ( GameVarMgr.getInt(fid) >= GameVarMgr.getInt( achId.ToString() ) )
		{
			// no need to report
			return false;
		}
		
		// The editor skips the availability and login checks whenever progress is ahead of the
		// reported percent.
		if ( Application.isEditor == true )
		{
			return true;
		}
		
		if ( GameCenterBinding.isGameCenterAvailable() == false )
		{
			return false;
		}
		
		if ( GameCenterBinding.isPlayerAuthenticated() == false )
		{
			// perhaps the other core will report this achievement
			return false;
		}
		
		print("achievement report needed: "+achId.ToString()+" = "+GameVarMgr.getInt(achId.ToString()));
		
		return true;
	}
		
	public void reportPendingAchievements()
	{
		for ( AchievementId achId = AchievementId.WarriorOutfits; achId <= AchievementId.Inconceivable; achId++ )
		{
			// Retries every achievement with its stored percent; any at 0 are skipped by
			// reportAchievement.
			reportAchievement( achId, GameVarMgr.getInt(achId.ToString()) );
		}
	}
	
	public void reportAchievement( AchievementId achId, int percent )
	{
		// Android returns before anything is stored, so progress is not recorded there.
		if ( Application.platform == RuntimePlatform.Android )
		{
			return;
		}
		
		if ( percent <= 0 )
			return;
		
		// set the local variable if the percent is greater
		int currentPercent = GameVarMgr.getInt( achId.ToString() );
		if ( percent > currentPercent )
		{
			GameVarMgr.setInt( achId.ToString(), percent );
		}
		
		// check to see if we should report
		if ( achievementReportNeeded(achId) == true )
		{
			GameCenterBinding.reportAchievement(achId.ToString(), percent);
		}
		
		// for testing only
		if ( Application.isEditor == true )
		{
			// In the editor the report is treated as confirmed at once, which copies progress into
			// the _Finished var.
			onAchievementReportFinished( achId.ToString() );
		}
	}

	public void onAchievementReportFinished(string achId)
	{
		// Marks the current progress as reported, so achievementReportNeeded returns false until
		// progress rises again.
		GameVarMgr.setInt( getAchFinishedId(achId), GameVarMgr.getInt(achId) );
		
		// 100% 
		if ( GameVarMgr.getInt(achId) == 100 )
		{
			// Show an Achievement Unlock notification if we sent a certain achievement
			Invoke ("showAchievementUnlock", 1.0f);
		}
	}
	
	protected void showAchievementUnlock()
	{
		GuiAchievement.ShowMessage("Achievement Unlocked");
	}
	
	public bool isAchievement( string id )
	{
		for ( AchievementId achId = AchievementId.WarriorOutfits; achId <= AchievementId.Inconceivable; achId++ )
		{
			if ( id == achId.ToString() )
			{
				return true;
			}
		}
		
		return false;
	}
	
	public AchievementId toAchievementId( string id )
	{
		for ( AchievementId achId = AchievementId.WarriorOutfits; achId <= AchievementId.Inconceivable; achId++ )
		{
			if ( id == achId.ToString() )
			{
				return achId;
			}
		}
		
		// An id that matches no name falls back to WarriorOutfits; call isAchievement first to
		// tell the two cases apart.
		return AchievementId.WarriorOutfits;
	}
	
	public void applyOptions()
	{

	}
}
