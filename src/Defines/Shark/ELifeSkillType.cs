/*
 * Numbers ten life skill types 0 to 9; the values don't line up with ELifeSkillId, for example
 * ELST_Collect is 6 here while ELS_Collect is 2 there.
 */
namespace Shark
{
    public enum ELifeSkillType
    {
        ELifeSkillType_InBox = 0,
        ELifsSkillType_TuTengMonster = 1,
        ELST_GetItem = 2,
        ELST_Drill = 3,
        ELST_SearchWood = 4,
        ELST_CollectItem = 5,
        ELST_Collect = 6,
        ELST_MissionItem = 7,
        ELST_GuildBattleFlag = 8,
        ELST_TuTengPoint = 9,
    }
}
