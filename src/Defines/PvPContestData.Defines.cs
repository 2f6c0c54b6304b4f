public partial class PvPContestData
{
    /// <summary>
    /// The activities (Tab_ActivityBase) of the day, week and season rankings; the day ranking is
    /// the one PVP_ACTIVITY_BASE_ID starts with.
    /// </summary>
    public const int ACTIVE_RANK_DAY_BASE_ID = 8;
    public const int ACTIVE_RANK_WEEK_BASE_ID = 9;
    public const int ACTIVE_RANK_SEASON_BASE_ID = 10;
}
