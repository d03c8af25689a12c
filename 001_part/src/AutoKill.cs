using UnityEngine;

/**
 * Auto-Kills the object that contains this.
 * 
 * This is async, so the NPCs game object will not be loaded at first.
 */
public class AutoKill : MonoBehaviour
	{	
	
	protected GameActor actor;
	protected bool hasFired		= false;
	
	void Start()
		{
		actor = GetComponent<GameActor>();
		}
		
	void Update()
		{
		if (hasFired)
			return;
		
		// The model loads asynchronously, so kill only once the actor and its model exist.
		if (actor == null)
			return;
			
		if (actor.getGameModel() == null)
			return;

		hasFired = true;
		
		// kill the enemy
		actor.applyDamage(-10000);
		// Takes back the death count so this forced kill is not tallied.
		GoalTracker.instance.npcDeaths--;			
		}
	
	}
