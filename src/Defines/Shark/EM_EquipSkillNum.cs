/*
 * Declares one member, SkillMaxNum, whose value is 0.
 */
namespace Shark
{
    public enum EM_EquipSkillNum
    {
        SkillMaxNum = 0,
    }
}
