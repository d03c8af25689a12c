/*
 * A gate whose barrier object is active while the gate is closed and inactive while it is open. It
 * is triggered when the player enters it or, if requireGoalId is set, when GoalTracker reports the
 * goal quantity met, checked once a second starting one second after Start. defaultIsOpen sets
 * both the state that reset returns to and the state that triggering switches to. hasAnimated lets
 * the animation play only once per reset.
 */
using UnityEngine;

public class Gate : GameBehaviour {

	public GameObject objBarrier;
	public GameObject[] objectsAnimate;
	
	public bool reverseAnimationToClose = false;
	public bool defaultIsOpen = false;
	
	public string requireGoalId;
	public int requireGoalQuantity = 1;
	
	protected bool hasAnimated = false;
	
	void Awake () {
		// A null id becomes empty so that the goal check in Start can compare against
		// string.Empty.
		if (requireGoalId == null) {
			requireGoalId = string.Empty;
		}
		GameMgr.instance.registerGameBehaviour(this);
	}
	
	// Use this for initialization
	void Start () {
		this.reset();
		
		if (requireGoalId != string.Empty) {
			this.InvokeRepeating("checkGoal", 1.0f, 1.0f);
		}
	}
	
	protected void checkGoal () {
		if (hasAnimated == true) {
			return;
		}

		if (GoalTracker.instance.checkGoalId(requireGoalId, requireGoalQuantity) == true) {
			this.onGate();
		}
	}
	
	#region Game Behaviour
	public override void onGameReset () {
		this.reset();
	}
	#endregion
	
	public void reset () {
		hasAnimated = false;
		
		if (defaultIsOpen == true) {
			openGate();
		} else {
			closeGate();
		}
		// The flag is cleared again because opening or closing just set it, so the first trigger
		// after a reset still animates.
		hasAnimated = false;
	}
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		this.onGate();
	}
	
	protected void onGate () {
		if (defaultIsOpen == true) {
			closeGate();
		} else {
			openGate();
		}
	}
	
	/// <summary>
	/// With reverseAnimationToClose false, closing plays each object forward and opening plays it
	/// backward; setting it to true swaps the two.
	/// </summary>
	protected void playAnimationForState(bool isOpen) {
		if (objectsAnimate.Length > 0) {
			for (int i = 0; i < objectsAnimate.Length; i += 1) {
				if (isOpen == false) { // Incoming: gate is currently open
					if (reverseAnimationToClose == true) {
						GameUtil.playAnimBackward(objectsAnimate[i]);
					} else {
						GameUtil.playAnimForward(objectsAnimate[i]);
					}
				} else { // Incoming: gate is currently closed
					if (reverseAnimationToClose == true) {
						GameUtil.playAnimForward(objectsAnimate[i]);
					} else {
						GameUtil.playAnimBackward(objectsAnimate[i]);
					}
				}
			}
		}
	}
	
	public void closeGate () {
		GameUtil.setActiveRecursively(objBarrier, true);
		if (hasAnimated == false) {
			hasAnimated = true;
			this.playAnimationForState(false);
		}
	}
	
	public void openGate () {
		GameUtil.setActiveRecursively(objBarrier, false);
		if (hasAnimated == false) {
			hasAnimated = true;
			this.playAnimationForState(true);
		}
	}
}
