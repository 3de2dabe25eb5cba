/// <summary>
/// Holds one leaderboard identifier as a compile-time constant.
/// </summary>
public static class GPSClass {
	public const string leaderboard_max_wins_line_in_the_challenge_mode = "YOUR_LEADERBOARD_ID";
}
