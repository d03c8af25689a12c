/*
 * Defines the goals a scene must meet and the scene record that holds them. Each goal type checks
 * GoalTracker.htData: a base GameGoal is never complete, the named NPC and location goals are
 * complete once their key exists, and the multi-kill goal needs its counter to reach a count.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGoal
{
	public virtual string getGoalName()
	{
		return "Goal";
	}
	
	public virtual string getStatusDesc( GoalTracker tracker )
	{
		return "Incomplete";
	}
	
	public virtual bool isComplete( GoalTracker tracker )
	{
		return false;
	}
}

public class GameGoalNpcDead : GameGoal
{
	public string npcId;

	public GameGoalNpcDead( string npcId)
	{
		this.npcId = npcId;
	}
	
	public override string getGoalName()
	{
		return npcId;
	}
	
	public override bool isComplete( GoalTracker tracker )
	{
		// A key exists only after at least one incrementGoalId, so a single kill is enough.
		if ( tracker.htData.ContainsKey(npcId) )
		{
			return true;
		}
		
		
		return false;
	}
}

public class GameGoalNpcDeadMulti : GameGoal
{
	public string npcId;
	public int count;

	public GameGoalNpcDeadMulti( string npcId, int count )
	{
		this.npcId = npcId;
		this.count = count;
	}
	
	public override string getGoalName()
	{
		return npcId;
	}
	
	public override bool isComplete( GoalTracker tracker )
	{
		if ( !tracker.htData.ContainsKey(npcId) )
		{
			return false;
		}
		
		// Reaching count completes the goal, e.g. with count 3 a counter of 3 gives true and a
		// counter of 2 gives false.
		if ( tracker.htData[npcId] >= count )
		{
			return true;
		}
		
		return false;
	}
}

public class GameGoalLocation : GameGoal
{
	public string locationId;

	public GameGoalLocation( string locationId)
	{
		this.locationId = locationId;
	}
	
	public override string getGoalName()
	{
		return locationId;
	}
	
	public override bool isComplete( GoalTracker tracker )
	{
		if ( tracker.htData.ContainsKey(locationId) )
		{
			return true;
		}
		
		return false;
	}
}

// A scene is a completely loadable game component
public class SceneInfo
{
	public string sceneName;
	public List<GameGoal> listGoals = new List<GameGoal>();
	
	public SceneInfo( string sceneName )
	{
		this.sceneName = sceneName;
	}
	
	public void addGoal( GameGoal goal )
	{
		listGoals.Add(goal);
	}
	
	public bool isConclusion()
	{
		// The conclusion is marked by this exact scene name, compared case-sensitively.
		if ( sceneName == "Conclusion" )
		{
			return true;
		}
		return false;
	}
}
