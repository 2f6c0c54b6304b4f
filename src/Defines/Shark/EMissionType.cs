/*
 * Four consecutive members numbered 0 through 3 in declared order.
 */
namespace Shark
{
    public enum EMissionType
    {
        MT_LootItem = 0,
        MT_TARGETIDFLAG = 1,
        EMT_MainMission = 2,
        DailyMissionPosition = 3,
    }
}
