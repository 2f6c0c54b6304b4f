/*
 * Six kinds numbered 0 to 5 in pairs, where each even value has its _PER partner one higher.
 */
namespace Shark
{
    public enum ESkillDelGainsType
    {
        ESKILL_DELGAINS_SKILL_HP = 0,
        ESKILL_DELGAINS_SKILL_HP_PER = 1,
        ESKILL_DELGAINS_SKILL_AP = 2,
        ESKILL_DELGAINS_SKILL_AP_PER = 3,
        ESKILL_DELGAINS_SKILL_WARPATH = 4,
        ESKILL_DELGAINS_SKILL_WARPATH_PER = 5,
    }
}
