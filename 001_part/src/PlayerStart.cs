/*
 * Looks up the scene object named PlayerStart, returning null with a printed error if it is
 * absent, and draws an editor gizmo: a cube with a long line along +X.
 */
using UnityEngine;

public class PlayerStart : MonoBehaviour {
	
	public static GameObject getPlayerStart () {
		GameObject obj = GameObject.Find("PlayerStart");
		
		if (obj != null) {
			return obj;
		}
		
		print("Error: Could not find object: PlayerStart");
		
		return null;
	}
	
	public void OnDrawGizmos () {
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube(this.transform.position, Vector3.one);
		Gizmos.DrawLine(this.transform.position, this.transform.position + (Vector3.right*500.0f));
	}
}
