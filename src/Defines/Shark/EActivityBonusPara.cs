/*
 * Declares one activity bonus parameter, EABP_WISH_EXP, valued 0.
 */
namespace Shark
{
    public enum EActivityBonusPara
    {
        EABP_WISH_EXP = 0,
    }
}
