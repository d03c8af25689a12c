using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// TriggerCutScene
/// 
/// Base class for a cut scene.
/// 
/// Add to a box collider, when the player collides with the box run a cut scene.
/// 
/// The Cut Scenes follow the same patter, 
/// - Player is moved away from controls
/// - Cut Scene runs
/// - Player is moved back in
/// 
/// </summary>
public class TriggerCutScene : GameBehaviour
	{
	/// <summary>
	/// Passed to the player on cut scene start and end.
	/// </summary>
	public static int		MODE_RIGHT 		= 1;
	public static int		MODE_BACK		= 0;
	
	public static string 	TAG_GUI_MESSAGE 		= "GuiGameMessage";
	public static string 	TAG_GUI_BOSS_HEALTH 	= "GuiBossHealth";
	public static string 	OBJ_NAME_GAME_MESSAGE 	= "TextGameMessage";
	
	public int				mode;				
	public AudioClip		musicClip;
	public float			animPlayerDelay = 1;
	
	protected GameActorNpc npcShowHealth = null;
	
	protected bool hasRun 				= false;
	protected GameActorPlayer player;

	protected SimpleText txtGameMessage;

	void Awake()
		{
		GameMgr.instance.registerGameBehaviour(this);		
		// Needs an object named TextGameMessage in the scene, or this Awake throws.
		GameObject objText = GameObject.Find(OBJ_NAME_GAME_MESSAGE);
		txtGameMessage = (SimpleText)objText.GetComponent<SimpleText>();
		}
		
	public override void onGameReset()
		{	
		// Lets the trigger fire again after a game reset.
		hasRun = false;
		npcShowHealth = null;
		SimpleGUI.instance.hideElementsWithTag(TAG_GUI_BOSS_HEALTH);
		}
		
	void OnTriggerEnter( Collider other  )
		{		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER)
			return;

		// Fires at most once until the next game reset.
		if (hasRun)
			return;
				
		GameActorPlayer player 				= other.gameObject.GetComponent<GameActorPlayer>();
		startCutScene(player);
		}
		
	virtual protected void runCutScene()
		{}

	public void startCutScene(GameActorPlayer player)
		{
		this.player 					= player;
		// The player stops moving before the scene takes control.
		player.moveDir 					= Vector3.zero;
		player.moveStateBase 			= Actor.MoveState.IDLE;
		player.onCutSceneStart(this.mode, animPlayerDelay);
		
		if (musicClip != null)
			MusicMgr.getInstance().setMusicClip(musicClip);

		SimpleGUI.instance.hideAllElements();
		// Game updates are paused until endCutScene turns them back on.
		GameMgr.instance.setRunUpdate(false);
		// Set before runCutScene so a second trigger during the scene is ignored.
		hasRun = true;
		
		runCutScene();		
		}		
		
	protected void showMessage(string s)
		{
		SimpleGUI.instance.showOnlyElementsWithTag(TAG_GUI_MESSAGE);
		txtGameMessage.setText(s);
		}
		
	protected void showNpcHealth(GameActorNpc npc)
		{
		this.npcShowHealth = npc;
		// Needs a BtnApplyOptionsGame in the scene; the flag tells it to bring boss health back.
		BtnApplyOptionsGame applyGameOptions = (BtnApplyOptionsGame)FindObjectOfType(typeof(BtnApplyOptionsGame));		
		applyGameOptions.restoreBossHealth = true;
		
		print("set restore boss health flag: object: " + applyGameOptions.gameObject.name);
		}
		
	public void endCutScene()
		{
		// Game GUI first, then boss health added on top, so showOnly does not hide the health bar.
		SimpleGUI.instance.showOnlyElementsWithTag(EtGameMgr.TAG_GUI_GAME);
		
		// enable boss health
		if (npcShowHealth != null)
			{
			StatusBarNpcHealth statusBarHealth = (StatusBarNpcHealth)FindObjectOfType(typeof(StatusBarNpcHealth));
			statusBarHealth.actorNpc = npcShowHealth;
			SimpleGUI.instance.showElementsWithTag(TAG_GUI_BOSS_HEALTH);
			}
		
		GameMgr.instance.setRunUpdate(true);
		// player is the one stored by startCutScene, so this must not run before it.
		player.onCutSceneEnd(this.mode);
		}
		
	/**
	 * Sets the Time.timeScale instantly
	 */
	protected void setTimeScale(float scale)
		{
		setTimeScale(scale, -1);
		}
		
	/**
	 * Sets the Time.timeScale instantly or over a time period.
	 * 
	 * if lerpTime <= 0 return isntantly 
	 *
	 */
	protected void setTimeScale(float scale, float lerpTime)
		{
		if (lerpTime > 0)
			StartCoroutine(doTimeScale(scale, lerpTime));
		else
			Time.timeScale = scale;
		}
		
	/**
	 * Lerps the Time.timeScale from the current scale until it reaches the given 'scale' value.
	 */
	protected IEnumerator doTimeScale(float scale, float lerpTime)
		{
		float	timeElapsed 		= 0;
		float	t 					= 0;
		float startScale 			= Time.timeScale;
		
		while (t <= 1)
			{
			// Uses real time, so the fade keeps its length even while time is slowed.
			timeElapsed 			+= SimpleGUI.instance.timeDeltaReal;
			t 						= timeElapsed/lerpTime;
			// Lerp clamps t, so the final frame at t > 1 sets the scale to exactly the target.
			Time.timeScale			= Mathf.Lerp(startScale, scale, t);
			yield return null;		
			}
		
		}
	
}
