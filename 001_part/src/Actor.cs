/*
 * Provides timing and position helpers for game characters: ActionTimer compares Unity's Time.time
 * against a stored deadline to gate repeated actions, and Actor measures distance from its
 * transform to target points against a shared threshold.
 */
using UnityEngine;

public class ActionTimer {
	private GameActor actor;
	public float timeNextAction;
	public float timeLastReset;
	public float interval;
	
	public ActionTimer(GameActor actor, float interval) {
		this.actor = actor;
		// The deadline starts at zero, so isReady returns true at once, until the first reset.
		timeNextAction= 0.0f;
		this.interval = interval;
	}
	
	public Actor getActor() {
		return actor;
	}
	
	
	public void reset() {
		// Sets the deadline interval seconds ahead; at Time.time 10 with interval 2 the timer is
		// ready from 12.
		timeNextAction = Time.time + interval;
		timeLastReset = Time.time;
	}
	
	public void resetWithInterval(float interval) {
		this.interval = interval;
		reset ();
	}
	
	// doesnt change interval, but waits extra before next timer trigger
	public void addDelay(float delay) {
		timeNextAction += delay;
	}
	
	// doesnt change interval, but waits extra before next timer trigger
	public void setMinDelayFromNow(float delay) {
		// Replaces the deadline outright, so it can move it earlier as well as later.
		timeNextAction = Time.time + delay;
	}
	
	public bool isReady() {
		if(Time.time >= timeNextAction) {
			return true;
		} else {
			return false;
		}
	}
	
	public bool hasTimeElapsedSinceReset(float f) {
		if(Time.time > timeLastReset + f) {
			return true;
		}
		return false;
	}
}


public class Actor : GameBehaviour {
	public Transform myTransform;
	
	protected CharacterController controller;
	
	public Actor.MoveState moveStateBase;
	public enum MoveState {
		IDLE,
		WALK,
		WALK_BACK,
		RUN,
		STRAFE_LEFT,
		STRAFE_RIGHT,
		CHARGE,
		FALL,
		CLIMB_IDLE,
		CLIMB,
		GRAB,
		SWIM_IDLE,
		SWIM,
		SNEAK,
		DEAD,
		PUSH
	};
	
	public static float THRESHHOLD_AT_POSITION = 0.25f;
	

	
	void Awake() {
	}
	
	public virtual void onAction(string sData1, string sData2, int nData, float fData) {
	}

	
	public CharacterController getCharacterController() {
		return controller;
	}
	
	public bool isAtPosition(Vector3 pos) {
		if(Vector3.Distance(myTransform.position, pos) < THRESHHOLD_AT_POSITION) {
			return true;
		}
		return false;
	}
	
	protected Vector3 tmpPos;
	public bool isAtPositionIgnoreY(Vector3 pos) {
		tmpPos = pos;
		// Copies the actor's own height into the target so only horizontal distance is compared;
		// tmpPos is a reused field.
		tmpPos.y = myTransform.position.y;
		
		if(Vector3.Distance(myTransform.position, tmpPos) < THRESHHOLD_AT_POSITION) {
			return true;
		}
		return false;
	}
	
	public bool isInRangePosition(Vector3 pos, float range) {
		if(Vector3.Distance(myTransform.position, pos) < range) {
			return true;
		}
		return false;
	}
}
