/*
 * Lists four MenPai change condition kinds, numbered 0 to 3.
 */
namespace Shark
{
    public enum EChangeMenPaiConditionType
    {
        ECMPCT_LEVEL = 0,
        ECMPCT_MAP = 1,
        ECMPCT_BACKPACK = 2,
        ECMPCT_HAS_PARTNER = 3,
    }
}
