/*
 * Draws a bar whose width follows an integer percent stored in GameVarMgr under gameVarKey. The
 * shown percent moves one point per frame toward the stored value, and the quad's mesh width
 * scales between offsetZero and offsetFull.
 */
using UnityEngine;
using System.Collections;

public class StatusBar : MonoBehaviour {
	
	public string gameVarKey;
	
	public float offsetZero = 0.2f;
	public float offsetFull = 0.6f;
	
	private SimpleQuad quad;
	private GameActor actorPlayer;
	
	private int displayedPercent;
	private float total;
	
	private Vector2 meshScale;
	
	public int varPercent;
	private bool increase;
	
	
	private void Start() {
		quad = (SimpleQuad)GetComponent(typeof(SimpleQuad));
		total = offsetFull - offsetZero;
		
	}
	private void Update() {
		varPercent = GameVarMgr.getInt(gameVarKey);
		if (varPercent != displayedPercent) {
			if (varPercent > displayedPercent) displayedPercent++;
			else displayedPercent--;
			
			meshScale.y = 1.0f;
			float per = (float)displayedPercent * 0.01f;
			// Example with the defaults: 50% gives 0.2 + 0.5 × 0.4 = 0.4.
			meshScale.x = offsetZero + (per * total);
			
			quad.meshScaleParametric(meshScale);
		}
	}
	
	/// <summary>
	/// Sweeps varPercent from 0 to 100 and back, one point every 0.05 seconds.
	/// </summary>
	public IEnumerator test() {
		while (true) {
			if (increase) {
				if (varPercent < 100) varPercent++;
				else increase = false;
			} else {
				if (varPercent > 0) varPercent--;
				else increase = true;
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
}
