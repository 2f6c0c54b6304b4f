/*
 * Eight PvP kinds numbered 0 to 7, and EPT_0 is 7, not zero.
 */
namespace Shark
{
    public enum EPvpType
    {
        EPT_PvpDayRank = 0,
        EPT_PvpWeekRank = 1,
        EPT_PvpSeasonRank = 2,
        ePvp_Type_Normal = 3,
        EPT_1X1 = 4,
        EPT_2X2 = 5,
        EPT_5X5 = 6,
        EPT_0 = 7,
    }
}
