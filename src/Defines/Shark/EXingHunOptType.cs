/*
 * EXOP_ROLL is the only option, with value zero.
 */
namespace Shark
{
    public enum EXingHunOptType
    {
        EXOP_ROLL = 0,
    }
}
