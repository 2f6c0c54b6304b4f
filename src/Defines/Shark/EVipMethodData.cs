/*
 * Two members: EVMD_WISH_A is 0 and EVMD_WISH_B is 1.
 */
namespace Shark
{
    public enum EVipMethodData
    {
        EVMD_WISH_A = 0,
        EVMD_WISH_B = 1,
    }
}
