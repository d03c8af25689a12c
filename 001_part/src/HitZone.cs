/*
 * Links a collider to its owning GameActor; disabling clears the link until setActor runs again.
 */
using UnityEngine;

public class HitZone : MonoBehaviour {
	protected GameActor actor;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	void OnDisable () {
		actor = null;
	}
	
	public void setActor(GameActor actor)
	{
		this.actor = actor;
	}
	
	public GameActor getActor()
	{
		return actor;
	}
}
