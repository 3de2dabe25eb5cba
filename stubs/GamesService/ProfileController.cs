// Stands in for the games service's sign-in, achievements and leaderboard controller.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sign-in ends as soon as the controller starts. No achievement is complete on the service;
/// reported scores are kept in a list, in order.
/// </summary>
public class ProfileController : MonoBehaviour
{
	public enum GameCenterIDs
	{
		achievement_60_seconds_android,
		achievement_120_seconds_android,
		achievement_240_seconds_android,
		achievement_10_hours_android,
		achievement_20_hours_android,
		achievement_50_hours_android,
		leaderboard_android
	}

	public static ProfileController Instance { get; private set; }
	public static bool IsEndOfLogin;

	/// <summary>The service's id of each achievement and leaderboard (its enum name).</summary>
	[NonSerialized] public Dictionary<GameCenterIDs, string> achievementsIds = new Dictionary<GameCenterIDs, string>();
	[NonSerialized] public List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();

	public ProfileController()
	{
		foreach (GameCenterIDs id in Enum.GetValues(typeof(GameCenterIDs)))
			achievementsIds[id] = id.ToString();
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		IsEndOfLogin = true;
	}

	public bool IsAchievementComplete(string achievementId)
	{
		return false;
	}

	public void ReportAchievementProgress(string achievementId, double progress)
	{
	}

	public void ReportScore(long score, string leaderboardId)
	{
		ReportedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
	}
}
