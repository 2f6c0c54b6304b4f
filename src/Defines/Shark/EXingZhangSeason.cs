/*
 * XINGZHANGSEASON_NORMAL is the only member, zero and the default.
 */
namespace Shark
{
    public enum EXingZhangSeason
    {
        XINGZHANGSEASON_NORMAL = 0,
    }
}
