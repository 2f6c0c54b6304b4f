namespace Shark
{
    // Function ids (EFunctionOpenID.cs) of the skill slots 2 to 5, as AutoSkillPanel reads them.
    public enum EFunctionOpenFlagBit
    {
        EFOFB_SHENTONG_FIRST = 42,
        EFOFB_SHENTONG_SECOND = 43,
        EFOFB_SHENTONG_THIRD = 64,
        EFOFB_SKILL_FIFTH = 44,
    }
}
