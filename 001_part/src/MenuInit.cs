/*
 * Boots the menu scene: on first load it creates the persistent config and service objects, and
 * when no tale has been chosen yet it loads saved progress, counts the launch and schedules the
 * camera animation and book GUI. Every time it runs, it syncs prefs, warms shaders and puts
 * GameConfig into MENU.
 */
using UnityEngine;

public class MenuInit : MonoBehaviour
{
	public GameObject prefabGameConfig;
	public GameObject prefabStoreKit;
	public GameObject prefabGameCenter;
	public float delayCameraAnim = 3.0f;
	public float delayShowMenu = 3.0f;
	
	void Awake()
	{
		// GameConfig survives level loads, so returning to the menu finds an instance and skips
		// creating the singletons again.
		if ( GameConfig.instance == null )
		{
			// Create the game config
			GameObject.Instantiate(prefabGameConfig);
		
			// create our storekit singleton
			GameObject storeKitGo = (GameObject) GameObject.Instantiate(prefabStoreKit);
			GameObject.DontDestroyOnLoad(storeKitGo);
			
			// create game center singleton
			GameObject gameCenterGo = (GameObject) GameObject.Instantiate(prefabGameCenter);
			GameObject.DontDestroyOnLoad(gameCenterGo);
			
			if ( GameCenterBinding.isGameCenterAvailable() == true )
			{
				// Authenticate game center 
				GameCenterBinding.authenticateLocalPlayer();
			}
		}
	}
	
	void Start()
	{		
		// An empty tale means no game has been started in this run, so the intro sequence plays
		// only in that case.
		if ( GameConfig.instance.tale == null || GameConfig.instance.tale == string.Empty )
		{
			// Load our previous progress
			GameConfig.instance.loadProgress();
			
			// play animation
			Invoke("playCamAnim", delayCameraAnim);
			
			// update local launch count
			int launchCountLocal = PlayerPrefs.GetInt(GameConfig.VAR_LAUNCH_COUNT_LOCAL, 0);
			// The launch count is kept in PlayerPrefs directly, outside GameVarMgr; e.g. a stored
			// 4 becomes 5.
			launchCountLocal++;
			PlayerPrefs.SetInt(GameConfig.VAR_LAUNCH_COUNT_LOCAL, launchCountLocal);
			
			// show menu items
			Invoke("showBookWaitingGui", delayShowMenu);
		}
		
		bool result = P31Prefs.synchronize();
		Debug.Log("iCloud enabled: "+P31Prefs.iCloudAvailable);
		Debug.Log("iCloud sync result: "+result);
		
		Shader.WarmupAllShaders();
		
		GameConfig.instance.setState(GameConfig.ConfigState.MENU);
	}
	
	protected void playCamAnim()
	{
		Camera.main.animation.Play();
	}
	
	protected void showBookWaitingGui()
	{
		SimpleGUI.instance.showElementsWithTag("GuiBookWaiting");
	}
	
	protected void showMessageRateGui()
	{
		SimpleGUI.instance.showElementsWithTag("GuiMessageRate");
	}
	
}
