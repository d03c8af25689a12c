/*
 * Filters trigger-enter events before passing them on. GameTrigger runs each entering collider
 * through its list of TriggerFilter objects and calls onGameTriggerEnter only if every filter
 * accepts; an empty list accepts everything. Filters check the collider's layer, one ignored
 * object, a Time.time window, or whether an ActorModel clip or clip group is in the middle part of
 * its playback.
 */
using UnityEngine;
using System.Collections.Generic;

//base class
public class TriggerFilter {
	public virtual bool acceptTrigger(Collider other) {
		return true;
	}
}

public class TriggerFilterLayer : TriggerFilter {
	protected int layer;
	public TriggerFilterLayer(int layer) {
		this.layer = layer;
	}
	public override bool acceptTrigger(Collider other) {
			// Accepts only colliders on exactly the configured layer.
			if(other.gameObject.layer != layer) {
				return false;
			} 
		return true;
	}
}

public class TriggerFilterGameObject : TriggerFilter {
	protected GameObject objToIgnore;
	public TriggerFilterGameObject(GameObject objToIgnore) {
		this.objToIgnore = objToIgnore;
	}
	public override bool acceptTrigger(Collider other) {
			if(other.gameObject == objToIgnore) {
				return false;
			} 
		return true;
	}
}

public class TriggerFilterTimeWindow : TriggerFilter {
	protected float timeStart;
	protected float timeEnd;
	public TriggerFilterTimeWindow(float timeStart, float timeEnd) {
		this.timeStart = timeStart;
		this.timeEnd = timeEnd;
	}
	public void setTimeWindow(float timeStart, float timeEnd) {
		this.timeStart = timeStart;
		this.timeEnd = timeEnd;
	}
	public override bool acceptTrigger(Collider other) {
		// Both ends of the window are inclusive and compared against Time.time, which stops
		// advancing while the game is paused.
		if(Time.time >= timeStart && Time.time <= timeEnd) {
			return true;
		}
		return false;
	}
}

public class TriggerFilterAnimation : TriggerFilter {
	protected ActorModel model;
	protected string animName;
	
	public TriggerFilterAnimation(ActorModel model, string animName) {
		this.model = model;
		this.animName = animName;
	}
	
	public override bool acceptTrigger(Collider other) {
		// Accepts only between 15 and 95 percent of the clip's normalized time, skipping its start
		// and end.
		if(model.isPlayingAnim(animName, 0.15f, 0.95f)) {
			return true;
		}
		return false;
	}
}

public class TriggerFilterAnimationGroup : TriggerFilter {
	protected ActorModel model;
	protected string animGroupName;
	
	public TriggerFilterAnimationGroup(ActorModel model, string animGroupName) {
		this.model = model;
		this.animGroupName = animGroupName;
	}
	
	public override bool acceptTrigger(Collider other) {
		// This single-group filter closes its window at 90 percent, narrower than the other
		// animation filters.
		if(model.isPlayingGroupAnim(animGroupName, 0.15f, 0.9f)) {
			return true;
		}
		return false;
	}
}

public class TriggerFilterMultiAnimationGroup : TriggerFilter {
	protected ActorModel model;
	protected List<string> listAnimGroupName;
	
	public TriggerFilterMultiAnimationGroup(ActorModel model, List<string> listAnimGroupName) {
		this.model = model;
		this.listAnimGroupName = listAnimGroupName;
	}
	
	public override bool acceptTrigger(Collider other) {
		
		foreach(string animGroupName in listAnimGroupName) {
			// Any one group playing in its window is enough to accept.
			if(model.isPlayingGroupAnim(animGroupName, 0.15f, 0.95f)) {
				return true;
			}
		}
		return false;
	}
}

// Attach this class to game objects, so they can inherit our trigger enter/exit messages
public class GameTrigger : GameBehaviour {
	public Transform myTransform;
	public bool requireReset = false;
	protected bool isReady = false;
	protected List<TriggerFilter> listFilter = new List<TriggerFilter>();
	
	/// <summary>
	/// Registered with interval zero, so GameMgr delivers init, pause and reset callbacks but no
	/// onUpdate calls.
	/// </summary>
	private void Awake () {
		myTransform = transform;
		isReady = false;
		
		// dont need init, just want pause/unpause/reset events
        GameMgr.instance.registerGameBehaviour(this);
	}
	
	public void addTriggerFilter(TriggerFilter filter) {
		listFilter.Add(filter);
	}
	public void clearTriggerFilters() {
		listFilter.Clear();
	}
	
	public void setRequireReset(bool b) {
		requireReset = b;
	}
	
	public void reset() {
		myTransform = transform;
		// Once set, isReady stays true, so with requireReset the trigger stays live after the
		// first reset.
		isReady = true;
	}
	
	// called for trigger enters that pass all filters; override in subclasses
	public virtual void onGameTriggerEnter(Collider other) {
	}
	
	private void OnTriggerEnter(Collider other) {
		
		if(requireReset && !isReady) {
			return;
		}
		
		foreach(TriggerFilter filter in listFilter) {
			// Filters run in the order added, and the first rejection stops the check.
			if(!filter.acceptTrigger(other)) {
				return;
			}
		}
		
		onGameTriggerEnter(other);
	}
}
