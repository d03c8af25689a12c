/*
 * Provides an editor-only debug overlay: outside the editor the component destroys itself at
 * start. When showDebugGui is set, it draws a slider at the bottom of the screen that sets
 * Time.timeScale between 0 and 1.
 */
using UnityEngine;

public class EvertalesDebug : MonoBehaviour {
	
	
	public bool showDebugGui;
	
	
	private void Start() {
		if (!Application.isEditor) Object.Destroy(this);
	}
	private void Update() {
	
	}
	
	private void OnGUI() {
		if (!showDebugGui) return;
		
		GUILayout.BeginArea(new Rect(0,Screen.height - 30,200,60));
			GUILayout.BeginHorizontal();
			
			Time.timeScale = GUILayout.HorizontalSlider(Time.timeScale,0.0f,1.0f);
			GUILayout.Box("TimeScale: " + Time.timeScale.ToString("0.00"));
				
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
