/// <summary>
/// Holds string constants naming five level achievements, nivel 1 to 5, and one records
/// leaderboard; each value is an uppercase token ending in _ID.
/// </summary>
public static class GPGSIds
{
    public const string achievement_nivel_2 = "ACHIEVEMENT_NIVEL_2_ID";
    public const string achievement_nivel_3 = "ACHIEVEMENT_NIVEL_3_ID";
    public const string achievement_nivel_4 = "ACHIEVEMENT_NIVEL_4_ID";
    public const string achievement_nivel_5 = "ACHIEVEMENT_NIVEL_5_ID";
    public const string leaderboard_records = "LEADERBOARD_RECORDS_ID";
    public const string achievement_nivel_1 = "ACHIEVEMENT_NIVEL_1_ID";
}
