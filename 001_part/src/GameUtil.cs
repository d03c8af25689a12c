/*
 * Static helpers that search a GameObject hierarchy by name, switch layers, activation and
 * particle emission across it, create track nodes, and play an animation clip forwards or
 * backwards. Name searches include the base object and inactive descendants, and return the first
 * match in the order GetComponentsInChildren yields.
 */
using UnityEngine;

public class GameUtil
{
	public GameUtil()
	{
		
	}
	
	public static GameObject FindFromBase(GameObject baseObj, string objName)
	{
		if (baseObj == null) return null;
		Component[] aryComps = baseObj.GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform krit in aryComps)
		{
			GameObject obj = krit.gameObject;
			if (obj.name == objName) return obj;
		}
		return null;
	}

	public static Transform FindTFromBase(GameObject baseObj, string objName)
	{
		if (baseObj == null) return null;
		Component[] aryComps = baseObj.GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform krit in aryComps)
		{
			GameObject obj = krit.gameObject;
			if (obj.name == objName) return obj.transform;
		}
		return null;
	}

		
	/// <summary>
	/// Matches when the name contains objName as a case-sensitive substring, e.g. "Wheel" finds
	/// "FrontWheel_L".
	/// </summary>
	public static GameObject FindFromBaseWildcard(GameObject baseObj, string objName)
	{
		Component[] aryComps = baseObj.GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform krit in aryComps)
		{
			GameObject obj = krit.gameObject;
			if (obj.name.Contains(objName)) return obj;
		}
		return null;
	}
	
	
	/// <summary>
	/// Without includeInactive this only reaches active objects, so inactive children keep their
	/// layer.
	/// </summary>
	public static void setLayerRecursively(GameObject objBase, int layer)
	{
		Component[] aryComps = objBase.GetComponentsInChildren(typeof(Transform));
		for (int i=0; i < aryComps.Length; i++)
		{
			aryComps[i].gameObject.layer = layer;
		}
	}


	public static GameObject createTrackNode(Vector3 pos)
	{
		return createTrackNode("TrackNodeGame", pos);
	}

	public static GameObject createTrackNode(string name, Vector3 pos)
	{
		GameObject node = new GameObject(name);
		node.transform.position = pos;
		node.AddComponent(typeof(TrackNode));
		return node;
	}

	public static void disableAllParticleEffects(GameObject objRoot)
	{
		if (objRoot == null) return;
		// Only active emitters are found. Turning emit off stops new particles but lets live ones
		// finish.
		Component[] aryEmitters = objRoot.GetComponentsInChildren(typeof(ParticleEmitter));
		for (int i=0; i < aryEmitters.Length; i++)
		{
		 	((ParticleEmitter)aryEmitters[i]).emit = false;
		}
	}

	public static void disableByName(GameObject objRoot, string name)
	{
		if (objRoot == null) return;
		GameObject obj = FindFromBase(objRoot, name);
		if (obj != null)
		{
			setActiveRecursively(obj, false);
		}
	}

	public static void playAnimForward(GameObject obj)
	{
		// Uses the object's default clip.
		playAnimForward(obj.animation, obj.animation.clip.name);
	}

	public static void playAnimBackward(GameObject obj)
	{
		playAnimBackward(obj.animation, obj.animation.clip.name);
	}

	/// <summary>
	/// Resets the clip to its start at normal speed before cross-fading to it.
	/// </summary>
	public static void playAnimForward(Animation modelAnimation, string animName)
	{
		modelAnimation[animName].speed = 1.0f;
		modelAnimation[animName].normalizedTime = 0.0f;
		modelAnimation.CrossFade(animName);
	}

	/// <summary>
	/// A negative speed starting from normalized time 1 plays the clip from its end to its start.
	/// </summary>
	public static void playAnimBackward(Animation modelAnimation, string animName)
	{
		modelAnimation[animName].speed = -1.0f;
		modelAnimation[animName].normalizedTime = 1.0f;
		modelAnimation.CrossFade(animName);
	}

	public static void setActiveRecursively(GameObject obj, bool ac)
	{
		setActiveRecursively(obj.transform, ac);
	}
	/// <summary>
	/// Sets the object, then every descendant depth first.
	/// </summary>
	public static void setActiveRecursively(Transform t, bool ac)
	{
		t.gameObject.SetActive(ac);
		int count = t.GetChildCount();
		for (int i=0; i < count; i++)
		{
			t.GetChild(i).gameObject.SetActive(ac);
			setActiveRecursively(t.GetChild(i), ac);
		}
	}
}
