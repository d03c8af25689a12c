/*
 * Per-level singleton that counts level events and decides when the level's goals are met. Other
 * code bumps named counters in htData through incrementGoalId, and checkGoals asks each GameGoal
 * in the list set by setGoalList to read those counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoalTracker : GameBehaviour
{
	public static GoalTracker instance;
	public bool isLevelComplete;
	public bool debugComplete;
	public int coinsCollected;
	public float timeStart;
	public int playerDeaths;
	public int npcDeaths;
	public int chestsOpened;
	public Dictionary<string, int> htData = new Dictionary<string, int>();
	protected List<GameGoal> listGoals;
	protected CoinCollectEffect coinCollectEffect;
	
	void Awake()
	{
		// Registers with GameMgr and resets the counters and start time each time a level's
		// tracker wakes.
		GameMgr.instance.registerGameBehaviour(this);
		instance = this;
		timeStart = Time.time;
		isLevelComplete = false;
		debugComplete = false;
		npcDeaths = 0;
		playerDeaths = 0;
	}
	
	public int getLevelTime( )
	{		
		// Whole seconds since Awake, truncated: a start of 12.3 s and a current time of 75.9 s
		// give 63.
		return (int)(Time.time - timeStart);
	}
	
	public void collectCoins( int amount )
	{
		coinsCollected += amount;
		
		// The effect is looked up on the first collection and cached after that.
		if ( coinCollectEffect == null )
		{
			coinCollectEffect = (CoinCollectEffect)FindObjectOfType(typeof(CoinCollectEffect)); 
		}
		
		coinCollectEffect.onCoinsCollected();
	}
	
	public void setGoalList( List<GameGoal> listGoals )
	{
		this.listGoals = listGoals;
		
		foreach ( GameGoal goal in listGoals )
		{
			print( "Goal: " + goal.getGoalName() );
		}
	}
	
	public void incrementGoalId( string goalId )
	{
		if ( !htData.ContainsKey(goalId) )
		{
			htData.Add( goalId, 1 );
		}
		else
		{
			htData[ goalId ] += 1;
		}
	}
	
	public bool checkGoalId( string goalId, int quantity )
	{
		// check to see if we've created this entry
		if ( !htData.ContainsKey(goalId) )
		{
			return false;
		}
		
		// check if quantity is high enough
		if ( htData[goalId] >= quantity )
		{
			return true;
		}
				
		return false;
	}
	
	public bool checkGoals()
	{
		// A list that was never set counts as not complete, while an empty list counts as
		// complete.
		if ( listGoals == null )
		{
			print( "No goals defined" );
			
			return false;
		}
		
		foreach ( GameGoal goal in listGoals )
		{
			if ( !goal.isComplete(this) )
			{
				return false;
			}
		}
		
		return true;
	}
	
	public bool hasFailed()
	{
		return false;
	}
}
