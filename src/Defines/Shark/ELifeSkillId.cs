/*
 * Numbers nine life skill ids 0 to 8; only the first uses the ELSI_ prefix.
 */
namespace Shark
{
    public enum ELifeSkillId
    {
        ELSI_UseItem = 0,
        ELS_GetItem = 1,
        ELS_Collect = 2,
        ELS_CollectMission = 3,
        ELS_CollectGuildBattle = 4,
        ELS_Drill = 5,
        ELS_SearchWood = 6,
        ELS_CollectSuperEquip = 7,
        ELS_CollectItem = 8,
    }
}
