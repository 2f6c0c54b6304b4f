/*
 * StarSoul_SkillInfoChange is 10300, while SkillInfoChange takes its number from EEventType.
 */
namespace Shark
{
    public enum EUIEvent
    {
        StarSoul_SkillInfoChange = 10300,
        SkillInfoChange = (int)EEventType.ET_StarSkySkillLevelUp,
    }
}
