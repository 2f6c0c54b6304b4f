/*
 * ETD_Daily aliases Type_Day, so both names mean zero.
 */
namespace Shark
{
    public enum ETriggerType
    {
        Type_Day = 0,
        ETD_Daily = Type_Day,
        ETD_Weekly = 1,
        ETD_FixedTime = 2,
    }
}
