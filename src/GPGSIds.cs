/// <summary>
/// Holds the leaderboard identifier as a compile-time string constant.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_top_players = "YOUR_LEADERBOARD_ID";
}
