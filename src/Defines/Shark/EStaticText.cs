/*
 * Four static text ids numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EStaticText
    {
        EST_CantChangeMiMission = 0,
        EST_MissionLevelLimitUpNotify = 1,
        EST_MissionLevelLimitDailyNotify_5 = 2,
        EST_RoleLackOfMoney = 3,
    }
}
