/*
 * Runs survival mode as a chain of enemy waves. setCurrentWave arms the manager and starts a
 * coroutine that shows the wave banner and later starts that wave. onUpdate, polled four times a
 * second, updates the kill count and advances when the current wave reports it is done. When the
 * first player dies the waves stop, and endWave scores the kills, reports the score to Game Center
 * when possible and shows the summary.
 */
using UnityEngine;
using System.Collections;

public class EnemyWaveMgr : GameBehaviour {
	
	public SimpleText txtWave;
	public SimpleText txtKills;
	public SimpleText txtScore;
	public SimpleGUIElement elemSummary;
	
	public int totalNpcDeaths = 0;
	
	public bool wavesActive = false;
	public EnemyWave[] enemyWaves;
	protected int currentIndex = 0;
	
	#region Game Behaviour
	void Awake () {
		GameMgr.instance.registerGameBehaviour(this, 0.25f); // 1/4 of a second updates
	}
	
	void Start () {
		this.setCurrentWave(0);
	}
	
	override public void onUpdate () {
		if (wavesActive == false) {
			return;
		}
		
		// Only the first player in the list decides when the run ends.
		if (EtGameMgr.getInstance().listAllPlayers[0].isDead() == true) {
			this.stopWaves();
			return;
		}
		
		this.txtKills.setText("Enemies: " + (totalNpcDeaths + GoalTracker.instance.npcDeaths));
		
		// The tracker's kills are banked and zeroed before advancing, so a kill is never counted
		// twice. After the last wave, the last wave runs again.
		if(enemyWaves[currentIndex].isDone() == true) {
			totalNpcDeaths += GoalTracker.instance.npcDeaths;
			GoalTracker.instance.npcDeaths = 0;
			this.setCurrentWave(Mathf.Min(currentIndex+1, enemyWaves.Length-1));
		}
	}
	
	override public void onGameReset () {
		this.setCurrentWave(0);
	}
	#endregion
	
	protected void setCurrentWave () {
		this.setCurrentWave(0);
	}
	
	/// <summary>
	/// wavesActive turns true at once, while the wave itself starts about four seconds later in
	/// startWave.
	/// </summary>
	public void setCurrentWave (int index) {
		currentIndex = index;
		wavesActive = true;
		
		StartCoroutine(startWave());
	}
	
	protected IEnumerator startWave () {
		yield return new WaitForSeconds(1.0f);
		EtGameMgr.getInstance().listAllPlayers[0].setSurvivalMode(true);
		txtWave.setText("Survive!\nWave " + (currentIndex+1));
		txtWave.show(false);
		yield return new WaitForSeconds(3.0f);
		enemyWaves[currentIndex].startWave();
		txtWave.hide(false);
	}
	
	protected void stopWaves () {
		wavesActive = false;
		SimpleGUI.instance.hideAllElements();
		StartCoroutine(endWave());
	}
	
	protected IEnumerator endWave () {
		// The score is ten points per kill, banked plus current: 12 banked and 3 current give 150.
		int finalScore = 10 * (totalNpcDeaths + GoalTracker.instance.npcDeaths);
		
		if (GameCenterBinding.isGameCenterAvailable() == true && GameCenterBinding.isPlayerAuthenticated() == true) {
			GameCenterBinding.reportScore(finalScore, "Survival");
		}
		
		yield return new WaitForSeconds(2.0f);
		this.txtScore.setText(finalScore.ToString());
		
		// Both counters are zeroed once the score is taken, so the next run starts counting from
		// zero.
		totalNpcDeaths = 0;
		GoalTracker.instance.npcDeaths = 0;
		
		
		this.elemSummary.show(false);
	}
}
