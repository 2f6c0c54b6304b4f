namespace Shark
{
    // Function ids (EFunctionOpenID.cs) of the skill slots 2 to 5, as AutoSkillPanel reads them.
    public enum EFunctionOpenFlagBit
    {
        EFOFB_SHENTONG_FIRST = EFunctionOpen.ShenTongSkill2,
        EFOFB_SHENTONG_SECOND = EFunctionOpen.ShenTongSkill3,
        EFOFB_SHENTONG_THIRD = EFunctionOpen.ShenTongSkill4,
        EFOFB_SKILL_FIFTH = EFunctionOpen.ShenTongSkill5,
    }
}
