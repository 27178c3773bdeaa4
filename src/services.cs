/// <summary>
/// Achievement and leaderboard identifiers are kept as compile-time constants, so each is written
/// once and referenced by name.
/// </summary>
public static class services 
{
	public const string achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
	public const string leaderboard_score = "YOUR_LEADERBOARD_SCORE_ID";
	public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
	public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID";
	public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
	public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
}
