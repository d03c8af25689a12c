/*
 * Detects level completion and plays the end-of-level summary. Starting five seconds after Start,
 * it polls GoalTracker once a second. When the goals are met or debugComplete is set, a coroutine
 * credits the level's coins, works out and saves the next scene, and fades the music. After
 * timeDelayLevelComplete it reveals the stat texts one by one, then the OK button, whose elemData1
 * carries the scene to load.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteGui : MonoBehaviour {
	
	public SimpleGUIElement background;
	
	public SimpleText txtCoinCollected;
	public SimpleText txtCoinCount;
	public SimpleText txtEnemies;
	public SimpleText txtChests;
	
	public SimpleObject objChestsParticle;
	public SimplePushButton btnOK;
	
	protected float timeDelayLevelComplete = 3.0f;
	
	
	private void Start() {
		InvokeRepeating("checkLevelComplete",5.0f,1.0f);
	}
	
	public void setLevelCompleteDelay(float delay) {
		timeDelayLevelComplete = delay;
	}
	
	protected void checkLevelComplete() {
		// This early return makes the summary start only once, even though the repeating invoke
		// keeps firing.
		if (GoalTracker.instance.isLevelComplete) return;
		
		if (GoalTracker.instance.debugComplete) GoalTracker.instance.isLevelComplete = true;
		if (GoalTracker.instance.checkGoals()) GoalTracker.instance.isLevelComplete = true;
		
		if (!GoalTracker.instance.isLevelComplete) return;
		
		StartCoroutine(showLevelSummary());
	}
	
	private IEnumerator showLevelSummary() {
		if (GoalTracker.instance.playerDeaths == 0) GameConfig.instance.reportAchievement(GameConfig.AchievementId.Inconceivable,100);
		
		// Snapping the counter to the old total first lets CoinCounter roll up by the coins added
		// next.
		CoinCounter cc = txtCoinCount.gameObject.GetComponent<CoinCounter>();
		cc.updateValue();
		
		GameVarMgr.modifyInt(GameConfig.VAR_EVERCOINS,GoalTracker.instance.coinsCollected);
		
		btnOK.elemData1 = updateTaleState();
		
		MusicMgr.getInstance().setVolume(0.0f,1.0f);
		
		yield return new WaitForSeconds(timeDelayLevelComplete);
		
		audio.volume = GameVarMgr.getFloat(MusicMgr.VAR_MUSIC_VOLUME);
		audio.Play();
		
		SimpleGUI.instance.hideAllElements();
		background.show();
				
		yield return new WaitForSeconds(1.0f);
		txtCoinCollected.setText(GoalTracker.instance.coinsCollected.ToString());
		txtCoinCollected.show();
		
		yield return new WaitForSeconds(1.0f);
		txtCoinCount.show();
		
		yield return new WaitForSeconds(1.0f);
		txtEnemies.setText(GoalTracker.instance.npcDeaths.ToString());
		txtEnemies.show();

		yield return new WaitForSeconds(1.0f);
		txtChests.setText(GoalTracker.instance.chestsOpened.ToString());
		txtChests.show();
		
		yield return new WaitForSeconds(2.0f);
		objChestsParticle.show();
		
		btnOK.show();
	}
	
	protected string updateTaleState() {
		string newLevelName = string.Empty;
		
		TaleInfo ti = TaleInfoMgr.getTaleByName(GameConfig.instance.tale);
		ChapterInfo ci = ti.getChapter(GameConfig.instance.chapterIndex);
		
		// Example with scenes 0 to 3 and sceneIndex 1: it moves to 2 and returns Shop, or scene
		// 2's own name if that scene is a conclusion. Past the last scene it goes to the next
		// chapter and unlocks it, or stays in the same chapter at scene 0 if there is none; both
		// cases return MainMenu.
		if (ci.hasSceneIndex(GameConfig.instance.sceneIndex+1)) {
			GameConfig.instance.sceneIndex++;
			SceneInfo si = ci.getSceneInfo(GameConfig.instance.sceneIndex);
			
			if (si.isConclusion()) newLevelName = si.sceneName;
			else newLevelName = "Shop";
				
		} else { // end of chapter
			if (ti.hasChapterIndex(GameConfig.instance.chapterIndex+1)) {
				GameConfig.instance.sceneIndex = 0;
				GameConfig.instance.chapterIndex++;
				
				ChapterInfo newCi = ti.getChapter(GameConfig.instance.chapterIndex);
				newCi.unlock();
				
				newLevelName = "MainMenu";
			} else {
				GameConfig.instance.sceneIndex = 0;
				newLevelName = "MainMenu";
			}
		}
		GameConfig.instance.saveProgress();
		GameVarMgr.saveGameVars();
		
		return newLevelName;
	}
}
