using UnityEngine;

/// <summary>
/// Put on any object that must return to its pose on a new game.
/// </summary>
public class Resettable : GameBehaviour {
	
	// Some objects may need to be reset to a position or orientation
	// when a new game is started.
	
	protected Vector3 posStart;
	protected Quaternion rotStart;
	
	void Awake () {
		// The pose is captured in Awake, before any movement, so reset restores the scene's
		// initial placement.
		posStart = this.transform.position;
		rotStart = this.transform.rotation;
		GameMgr.instance.registerGameBehaviour(this);
	}
	
	public override void onGameReset () {
		this.transform.position = posStart;
		this.transform.rotation = rotStart;
	}
}
