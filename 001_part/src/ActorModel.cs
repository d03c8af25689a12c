/*
 * Wraps a model's legacy Animation component with named groups of clips, plus helpers to
 * configure, play and query them. init must run first to find the Animation component; then
 * createAnimGroup and AnimGroup.addAnim fill the groups, and the configure and speed methods apply
 * settings to every clip in a group. Playback goes through CrossFade, a queued cross-fade or a
 * delayed coroutine, and the query methods report whether a clip is active inside a
 * normalized-time window, which the trigger filters rely on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimGroup {
	public string groupName;
	public List<string> animNames;
	
	public bool isChain = false;
	private int chainIndex;
	private float chainResetTime;	// if this time elapses between chain accesses, the chain restarts
	private float lastChainTime;
	
	public AnimGroup(string groupName) {
		this.groupName = groupName;
		animNames = new List<string>();
	}
	
	/// <summary>
	/// Picks a clip name: a random one for plain groups, or the next in order for chains; an empty
	/// group has no valid index.
	/// </summary>
	public string getNextAnim(Animation modelAnimation) {
		
		if(!isChain) {
			string tmpName = animNames[(Random.Range(0,animNames.Count))];
			modelAnimation.Stop(tmpName);	// fixes issue where 2 animations on the same actor share the same animation and sometimes delete each other
			return tmpName;
		} else {
			
			// With a reset time of 1 in a three-clip chain, calls at 0 and 0.5 give the first two
			// clips, but a call at 2 starts over at the first; a reset time of zero never
			// restarts.
			if(chainResetTime > 0.0f && (Time.time - lastChainTime) > chainResetTime) {
				chainIndex = 0;
			}
			lastChainTime = Time.time;
			
			string tmpName = animNames[chainIndex];
			chainIndex++;
			// Wraps to the first clip after the last, so chains loop.
			if(chainIndex >= animNames.Count) {
				chainIndex = 0;
			}
			
			modelAnimation.Stop(tmpName);	// fixes issue where 2 animations on the same actor share the same animation and sometimes delete each other

			return tmpName;
		}
	}
	
	public void configAnimChain(float timeReset) {
		isChain = true;
		chainResetTime = timeReset;
		
	}
	
	public void addAnim(Animation modelAnimation, string animName) {
		// Only names the Animation component knows are kept, so groups never point at missing
		// clips.
		if(modelAnimation[animName] != null) {
			animNames.Add(animName);
		}
	}
}

public class ActorModel : MonoBehaviour {
	protected Animation modelAnimation;
	protected Transform myTransform;
	public float defaultBlendTime = 0.3f;
	
	protected Dictionary<string,AnimGroup> animGroups = new Dictionary<string, AnimGroup>();
	
	/// <summary>
	/// Must run before any other member, since every lookup goes through modelAnimation; the search
	/// covers this object and its children.
	/// </summary>
	public virtual void init() {
		myTransform = transform;
		
		modelAnimation = gameObject.GetComponentInChildren(typeof(Animation)) as Animation;
	}
	
	public AnimGroup createAnimGroup(string animGroupName) {
		AnimGroup existingAnimGroup = null;
		// Returns the existing group when the name is taken, keeping its clips and chain settings.
		if(!animGroups.TryGetValue(animGroupName, out existingAnimGroup)) {
			existingAnimGroup = new AnimGroup(animGroupName);
			animGroups[animGroupName] = existingAnimGroup;
		}
		return existingAnimGroup;
	}
	
	public void configureAnimGroup(string animGroupName, int animLayer, WrapMode wrap) {
		AnimGroup tmpAnimGroup = null;
		if(!animGroups.TryGetValue(animGroupName, out tmpAnimGroup)) {
			return;
		}
		
		foreach(string s in tmpAnimGroup.animNames) {
			configureAnim(s, animLayer, wrap );
		}
	}
	
	public void configureAnim(string animName, int animLayer, WrapMode wrap) {
		if(modelAnimation[animName]!=null) {
			modelAnimation[animName].wrapMode = wrap;
			modelAnimation[animName].layer = animLayer;
		}
	}
	
	public void setAnimSpeed(string animName, float f) {
		if(modelAnimation[animName]!=null) {
			modelAnimation[animName].speed = f;
		}
	}
	
	public void setGroupAnimSpeed(string animGroupName, float f) {
		AnimGroup tmpAnimGroup = null;
		if(!animGroups.TryGetValue(animGroupName, out tmpAnimGroup)) {
			return;
		}
		
		foreach(string s in tmpAnimGroup.animNames) {
			setAnimSpeed(s,f);
		}
	}
	
	public bool isPlayingAnim(string animName) {
		return isPlayingAnim(animName, 0.0f, 1.0f );
	}
	
	public bool isPlayingAnim(string animName, float minTime, float maxTime) {
		if(modelAnimation[animName] == null) {
			return false;
		}
		
		// if weight too small dont bother to count this
		if(modelAnimation[animName].weight < 0.1f) {
			return false;
		}
		
		// Both window bounds are exclusive, so the default window of 0 to 1 excludes a state whose
		// normalized time is exactly 0 or 1.
		float t = modelAnimation[animName].normalizedTime;
		if(t > minTime && t < maxTime) {
			return true;
		}
		
		return false;

	}
	
	public bool isPlayingGroupAnim(string animGroupName, float minTime, float maxTime) {
		AnimGroup tmpAnimGroup = null;
		if(!animGroups.TryGetValue(animGroupName, out tmpAnimGroup)) {
			return false;
		}
		
		
		foreach(string s in tmpAnimGroup.animNames) {
			if(	isPlayingAnim(s, minTime, maxTime)) {
				return true;
			}
		}
		return false;
	}
	
	public AnimationState queueAnimationFromGroup(string animGroupName) {
		return queueAnimationFromGroup(animGroupName, defaultBlendTime);
	}
	public AnimationState queueAnimationFromGroup(string animGroupName, float blendTime) {
		// Unlike the other group methods, an unknown group name throws KeyNotFoundException here
		// instead of returning quietly.
		return queueAnimation(animGroups[animGroupName].getNextAnim(modelAnimation),blendTime);
	}
	
	public AnimationState queueAnimation(string animName) {
		return queueAnimation(animName,defaultBlendTime);
	}
	
	public AnimationState queueAnimation(string animName, float blendTime) {
		if(modelAnimation[animName] == null) {
			return null;
		}
		
		modelAnimation.CrossFade(animName,blendTime);
		return modelAnimation[animName];
	}
	
	// usage of this function will first fade out any other anims playing before it plays this one
	public AnimationState queueAnimationSequenced(string animName, float blendTime) {
		if(modelAnimation[animName] == null) {
			print ("missing anim sequenced: " + animName);
			return null;
		}

		AnimationState tmpState =  modelAnimation.CrossFadeQueued(animName,blendTime);
		// Carries the clip's configured speed, such as one set through setAnimSpeed, onto the
		// queued state that is returned.
		tmpState.speed = modelAnimation[animName].speed;
		return tmpState;
	}
	
	
	public void queueAnimationDelayed(string animName, float blendTime, float delayTime) {
		
		if(modelAnimation[animName] == null) {
			print ("****** Missing animation: " + animName + " on object: " + gameObject.name + " *******");
			return;
		}
		// Missing clips are rejected before scheduling; WaitForSeconds uses scaled time, so a
		// paused game also holds the delay.
		StartCoroutine(CoQueueAnimation(animName,blendTime,delayTime));
		
	}
	
	public IEnumerator CoQueueAnimation(string animName, float blendTime, float delayTime) {
		yield return new WaitForSeconds(delayTime);
		modelAnimation.CrossFade (animName,blendTime);
		
		yield return null;
	}
}
