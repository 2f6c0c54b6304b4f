/*
 * Three reward kinds, LoginDaily, WeekFromVip and LaunchDaily, numbered 0 to 2.
 */
namespace Shark
{
    public enum EOppoRewardType
    {
        LoginDaily = 0,
        WeekFromVip = 1,
        LaunchDaily = 2,
    }
}
