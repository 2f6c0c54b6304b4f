/*
 * Four open-time kinds numbered 0 to 3: day, week, designated date and normal.
 */
namespace Shark
{
    public enum EOpenTimeType
    {
        EOTT_Day = 0,
        EOTT_Week = 1,
        EOTT_Designated_Date = 2,
        EOTT_Normal = 3,
    }
}
