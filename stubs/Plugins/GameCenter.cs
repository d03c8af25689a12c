// Stand-in for the iOS Game Center plug-in: available, but no player is signed in; achievement reports fail, other reports and resets do nothing.
using System;
using UnityEngine;

public static class GameCenterBinding
{
	public static bool isGameCenterAvailable()
	{
		return true;
	}

	public static bool isPlayerAuthenticated()
	{
		return false;
	}

	public static void authenticateLocalPlayer()
	{
	}

	public static void showAchievements()
	{
	}

	public static void reportAchievement(string identifier, float percentComplete)
	{
		GameCenterManager.raiseReportFailed("no player signed in: " + identifier);
	}

	public static void resetAchievements()
	{
	}

	public static void reportScore(long score, string leaderboardId)
	{
	}
}

// Receives Game Center's answers and raises them as events.
public class GameCenterManager : MonoBehaviour
{
	public static event Action<string> reportAchievementFinished;
	public static event Action<string> reportAchievementFailed;

	internal static void raiseReportFailed(string error)
	{
		if (reportAchievementFailed != null)
			reportAchievementFailed(error);
	}
}
