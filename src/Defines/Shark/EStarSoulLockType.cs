/*
 * Three lock kinds: ESLT_LEVEL is 0, ESLT_ACH is 1 and ESLT_ITEM is 2.
 */
namespace Shark
{
    public enum EStarSoulLockType
    {
        ESLT_LEVEL = 0,
        ESLT_ACH = 1,
        ESLT_ITEM = 2,
    }
}
