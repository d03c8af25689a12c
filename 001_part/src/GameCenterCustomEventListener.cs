using UnityEngine;

/// <summary>
/// Passes Game Center's achievement-report results on to GameConfig, so a report that arrived is
/// not sent again. It sits on the GameConfig object.
/// </summary>
public class GameCenterCustomEventListener : MonoBehaviour
{
	public GameCenterCustomEventListener()
	{}
	
	void Start()
	{
		// All event listeners MUST be removed before this object is disposed!
		GameCenterManager.reportAchievementFinished += reportAchievementFinished;
		GameCenterManager.reportAchievementFailed += reportAchievementFailed;
	}
	
	
	void OnDestroy()
	{
		GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
		GameCenterManager.reportAchievementFailed -= reportAchievementFailed;
	}
	
	void reportAchievementFinished(string identifier)
	{
		Debug.Log( "reportAchievementFinished: " + identifier );
		GameConfig.instance.onAchievementReportFinished(identifier);
	}
	
	// A failed report is left pending, so the next reportPendingAchievements sends it again.
	void reportAchievementFailed(string error)
	{
		Debug.Log( "reportAchievementFailed: " + error );
	}
}
