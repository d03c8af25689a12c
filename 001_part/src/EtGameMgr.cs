/*
 * Sets up a level scene and keeps the session's network role. On Awake it loads the scene's goals
 * and creates the local player, with a NetObjectMgr and a remote player added in multiplayer. It
 * also builds the NPC and pickup pools and reads the difficulty, then gates play by mode. A local
 * client starts at once; a local server freezes time until players are ready or 15 seconds pass,
 * then loops ping and server-time messages; a remote client freezes time and reports ready after
 * half a second. Static helpers answer role questions from the shared gameMode.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic; 
 
public class EtGameMgr : GameMgr  
{ 
	public enum EtGameMode
	{
		LOCAL_CLIENT,
		LOCAL_SERVER,
		REMOTE_CLIENT
	}

	/// <summary>
	/// Static and read by every role helper and by getSimTime; Awake branches on it, so it has to
	/// be set before this component wakes.
	/// </summary>
	public static EtGameMode gameMode = EtGameMode.LOCAL_CLIENT; 
 
	public static string TAG_GUI_GAME = "GuiGame"; 
	public static string TAG_GUI_GAME_MENU = "GuiGameMenu"; 
	public static string TAG_GUI_UNUSED = "GuiUnused"; 
	 
	public static int LAYER_PLAYER = 8; 
	public static int LAYER_ENEMY = 9; 
	public static int LAYER_WORLD = 10; 
	public static int LAYER_MOVING_PLATFORM = 12; 
	public static int LAYER_WORLD_GRAB = 13; 
	public static int LAYER_BREAKABLE = 14; 
	public static int LAYER_WAKE_OBJECT = 15; 
	public static int LAYER_THROWABLE = 16; 
	public static int LAYER_PLAYER_NEAR = 18; 
	public static int LAYER_EFFECT_TRIGGER = 19; 
	public static int LAYER_PUSHABLE = 20; 
	
	private static EtGameMgr myInstance; 
	
	public List<GameActorPlayer> listAllPlayers = new List<GameActorPlayer>(); 
	public Vector3 respawnPos; 
	public IconConfigMgr iconConfigMgr; 
	 
	/// <summary>
	/// Finds the scene instance on the first call and caches it; the result is null while no
	/// EtGameMgr exists in the scene.
	/// </summary>
	public static EtGameMgr getInstance() 
	{ 
		if (myInstance == null) 
		{ 
			myInstance = (EtGameMgr)FindObjectOfType(typeof (EtGameMgr)); 
		} 
		 
		return myInstance; 
	} 
	 
	/// <summary>
	/// A remote client adds the server offset so its clock lines up with the host's; for example,
	/// Time.time 10 with offset 2.5 gives 12.5.
	/// </summary>
	public float getSimTime() 
	{ 
		if (gameMode == EtGameMode.REMOTE_CLIENT) 
		{ 
			return Time.time + GameConfig.instance.serverTimeOffset; 
		} 
		 
		return Time.time; 
	} 
	 
	// Use this for initialization 
	private void Awake()  
	{ 
		iconConfigMgr = GetComponent<IconConfigMgr>(); 
		 
		initAwake(); 
		// Must run before the GameConfig reads below, since it creates a debug GameConfig when
		// none exists.
		createPlayers(); 
		 
		//grab the difficulty 
		GameConfig.instance.npcDamageMultiplier = GameVarMgr.getInt(GameConfig.VAR_DIFFICULTY); 
		 
		//as a client wait for the server to start counting? 
		if (gameMode == EtGameMode.LOCAL_CLIENT) 
		{ 
			GameConfig.instance.playersAreReady = true; 
		} 
		else if (gameMode == EtGameMode.LOCAL_SERVER) 
		{ 
			GameConfig.instance.playersAreReady = false; 
			 
			//stop the game until the players are ready 
			Time.timeScale = 0; 
			StartCoroutine(waitForPlayers()); 
		} 
		//handle remote mode 
		else 
		{ 
			GameConfig.instance.playersAreReady = false; 
			// Delayed by half a second through Invoke; sendStatusReady then stops time and tells
			// the server this client is ready.
			Invoke("sendStatusReady", 0.5f); 
		} 
		 
		applyOptions(); 
	} 
	 
	/** 
	 * Apply options like hiding buttons 
	 */ 
	public void applyOptions() 
	{ 
		GameObject objAttack = GameObject.Find("BtnAttack"); 
		GameObject objJump = GameObject.Find("BtnJump"); 
		 
		// Hidden buttons are retagged rather than deactivated; both must exist in the scene, as
		// Find returns null otherwise.
		if (!GameVarMgr.getBool(GameConfig.VAR_SHOW_ACTIONS)) 
		{ 
			objAttack.tag = TAG_GUI_UNUSED; 
			objJump.tag = TAG_GUI_UNUSED; 
		} 
		else 
		{ 
			objAttack.tag = TAG_GUI_GAME; 
			objJump.tag = TAG_GUI_GAME; 
		} 
		 
		SoundMgr.instance.onApplyOptions(); 
	} 
	 
	public override void onUpdate() 
	{ 
	} 
	 
	/// <summary>
	/// True for both local modes; only a remote client is not master.
	/// </summary>
	public static bool isMaster() 
	{ 
		if (gameMode == EtGameMode.LOCAL_CLIENT || gameMode == EtGameMode.LOCAL_SERVER) 
		{ 
			return true; 
		} 
		 
		return false; 
	} 
	 
	/** 
	 * If we're running on a local server  
	 */ 
	public static bool isHost() 
	{ 
		if (gameMode == EtGameMode.LOCAL_SERVER) 
		{ 
			return true; 
		} 
		 
		return false; 
	} 
	 
	/// <summary>
	/// True in either networked mode; a local client plays alone.
	/// </summary>
	public static bool isMultiplayer() 
	{ 
		if (gameMode == EtGameMode.REMOTE_CLIENT || gameMode == EtGameMode.LOCAL_SERVER) 
		{ 
			return true; 
		} 
		 
		return false; 
	}	 
	 
	public void sendStatusReady() 
	{ 
		Time.timeScale = 0; 
		GameConfig.instance.sendStatus(GameMsgUtil.STATUS_READY); 
	} 
	 
	private void updateNetwork() 
	{} 
	 
	private void createPlayers() 
	{ 
		if (GameConfig.instance == null) 
		{ 
			GameConfig.createDebugGame(); 
		} 
		 
		// The tale, chapter and scene indices held in GameConfig pick this scene's goal list.
		ChapterInfo chapter = TaleInfoMgr.getTaleByName(GameConfig.instance.tale).getChapter(GameConfig.instance.chapterIndex);  
		SceneInfo sceneInfo = chapter.getSceneInfo(GameConfig.instance.sceneIndex);	 
		GoalTracker.instance.setGoalList(sceneInfo.listGoals); 
		 
		if (isMultiplayer()) 
		{ 
			gameObject.AddComponent(typeof (NetObjectMgr)); 
		} 
		 
		// The player-start depth becomes the shared z for players, and the respawn point is
		// flattened to it.
		GameActorPlayer.PLAYER_Z = PlayerStart.getPlayerStart().transform.position.z; 
		 
		GameObject objRespawn = GameObject.Find(GameConfig.instance.startObjectName); 
		Vector3 vRespawnPos = Vector3.zero; 
		// If the named start object is missing, the respawn point stays at the world origin with z
		// 0, not PLAYER_Z.
		if (objRespawn != null) 
		{ 
			vRespawnPos = objRespawn.transform.position; 
			vRespawnPos.z = GameActorPlayer.PLAYER_Z; 
		} 
		 
		respawnPos = vRespawnPos; 
		 
		GameObject objPlayer = (GameObject)Instantiate(Resources.Load("Prefabs/Player") as GameObject); 
		objPlayer.name = "Player"; 
		objPlayer.transform.position = vRespawnPos + getPlayerStartOffset(); 
		GameActorPlayerLocal player = objPlayer.GetComponent<GameActorPlayerLocal>(); 
		 
		GameObject objNpcPrefab = Resources.Load(GameActorNpc.PACKAGE_NPC_PREFAB) as GameObject; 
		// Each pool starts with five entries and has autoExpand set; the npcPool variable is
		// reused for the pickup pool.
		ObjectPool npcPool = ObjectPoolMgr.instance.createObjectPool(GameActorNpc.PACKAGE_NPC_PREFAB, objNpcPrefab, 5); 
		npcPool.autoExpand = true; 
		npcPool.reset(); 
		 
		GameObject objPickupPrefab = Resources.Load(GameActorNpc.PACKAGE_PICKUP_PREFAB) as GameObject; 
		npcPool = ObjectPoolMgr.instance.createObjectPool(GameActorNpc.PACKAGE_PICKUP_PREFAB, objPickupPrefab, 5); 
		npcPool.autoExpand = true; 
		npcPool.reset(); 
		 
		if (isMultiplayer()) 
		{ 
			GameObject objPlayerRemote = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerRemote") as GameObject); 
			objPlayerRemote.name = "PlayerRemote"; 
			objPlayerRemote.transform.position = vRespawnPos + getPlayerStartOffset(); 
		} 
	} 
	 
	/** 
	 * Get an offset to the players position based on multiplayer mode 
	 */ 
	private Vector3 getPlayerStartOffset() 
	{ 
		//in master client and master server, the players start at the same place 
		if (isMaster()) 
		{ 
			return Vector3.zero; 
		} 
		 
		// On a remote client the players spawn two units along negative x from the respawn point.
		return Vector3.right * -2; 
	} 
	 
	/** 
	 * Wait until the network is ready 
	 */ 
	IEnumerator waitForPlayers() 
	{ 
		float timeWait = 15f; 
		// Ends when players report ready or after 15 seconds, whichever comes first; play resumes
		// either way.
		while (!GameConfig.instance.playersAreReady && timeWait > 0) 
		{ 
			// Counts with SimpleGUI's real delta, because scaled time is stopped while timeScale
			// is 0.
			timeWait -= SimpleGUI.instance.timeDeltaReal; 
			yield return null; 
		} 
		 
		Time.timeScale = 1; 
		 
		//start up the game messages  
		ByteStreamOut msgOutStart = NetMgr.instance.createOutStream(); 
		// Sends the host clock once, then starts the repeating sync.
		GameMsgUtil.packServerTime(msgOutStart, Time.time, GameConfig.instance.clientPing, false); 
		NetMgr.instance.sendOutStream(msgOutStart, true); 
		StartCoroutine(updateNetTime()); 
		
		yield return null; 
	} 
	
	IEnumerator updateNetTime() 
	{
		while (true) 
		{
			// While paused it checks every frame; otherwise it sends a ping and a server-time
			// message half a second apart, one of each per second of scaled time.
			if (Time.timeScale < 1) 
			{
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(0.5f); 
				GameConfig.instance.sendPing(); 
				
				yield return new WaitForSeconds(0.5f); 
				sendServerTime(); 
			}
		}
	}

	public void sendServerTime() 
	{ 
		ByteStreamOut msgOutStart = NetMgr.instance.createOutStream(); 
		GameMsgUtil.packServerTime(msgOutStart, Time.time, GameConfig.instance.clientPing, false); 
		NetMgr.instance.sendOutStream(msgOutStart, true); 
	} 
} 
