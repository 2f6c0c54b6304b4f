namespace Shark
{
    public enum EUIEvent
    {
        StarSoul_SkillInfoChange = 0,
        SkillInfoChange = 1,
    }
}
