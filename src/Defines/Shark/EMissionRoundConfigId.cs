/*
 * Numbers in the member names do not follow value order, for example Role9LvUpMissionIndex is 3.
 */
namespace Shark
{
    public enum EMissionRoundConfigId
    {
        Role3LvUpMissionIndex = 0,
        Role10LvUpMissionIndex = 1,
        Role11LvUpMissionIndex = 2,
        Role9LvUpMissionIndex = 3,
    }
}
