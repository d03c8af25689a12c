/*
 * Plays the logo clip with iPhoneUtils.PlayMovie at start, then loads firstGameScene on the fifth
 * Update.
 */
using UnityEngine;

public class ShowLogo : MonoBehaviour {
	
	public string firstGameScene;
	protected int frameCount;
	
	public string videoClipName = "cm-logo2.mp4";
	
	private void Awake() {
	}
	
	private void Start() {
		iPhoneUtils.PlayMovie(videoClipName,Color.black,iPhoneMovieControlMode.CancelOnInput);
	}
	private void Update() {
		frameCount++;
		if (frameCount == 5) {
			doLoad();
		}
	}
	
	private void doLoad() {
		Application.LoadLevel(firstGameScene);
	}
}
