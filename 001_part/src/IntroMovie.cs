/*
 * Makes sure GameConfig exists, creating a debug one if needed, plays the intro movie on iPhone,
 * and loads the Shop scene on the fifth Update.
 */
using UnityEngine;

public class IntroMovie : MonoBehaviour {
	
	protected int frameCount;
	public string firstGameScene;
	
	
	private void Awake() {
		if (GameConfig.instance == null) {
			GameConfig.createDebugGame();
		}
	}
	
	private void Start() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			iPhoneUtils.PlayMovie("intro.mp4",Color.black,iPhoneMovieControlMode.CancelOnInput);
		}
	}
	private void Update () {
		frameCount++;
		if (frameCount == 5) {
			Application.LoadLevel("Shop");
		}
	}
}
