namespace Shark
{
    public enum EFunctionOpenFlagBit
    {
        EFOFB_SHENTONG_FIRST = 0,
        EFOFB_SHENTONG_SECOND = 1,
        EFOFB_SHENTONG_THIRD = 2,
        EFOFB_SKILL_FIFTH = 3,
    }
}
