/// <summary>
/// Holds string constants for one top-score leaderboard and five achievements at levels 5, 10, 15,
/// 20 and 30; values are uppercase tokens.
/// </summary>
public static class xicamanga
{
    public const string leaderboard_top_score = "LEADERBOARD_TOP_SCORE_ID";
    public const string achievement_level_15 = "ACHIEVEMENT_LEVEL_15_ID";
    public const string achievement_level_30 = "ACHIEVEMENT_LEVEL_30_ID";
    public const string achievement_level_5 = "ACHIEVEMENT_LEVEL_5_ID";
    public const string achievement_level_20 = "ACHIEVEMENT_LEVEL_20_ID";
    public const string achievement_level_10 = "ACHIEVEMENT_LEVEL_10_ID";
}
