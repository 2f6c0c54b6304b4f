/*
 * Eight time kinds numbered 0 to 7 without gaps, with EEveryDay first.
 */
namespace Shark
{
    public enum ETimeType
    {
        EEveryDay = 0,
        EEveryWeek = 1,
        EFixedTime = 2,
        ETxtTips = 3,
        EDayOfWeek = 4,
        EWeeklyTime = 5,
        EFixedTimeRepeat = 6,
        ELongLongAgo = 7,
    }
}
