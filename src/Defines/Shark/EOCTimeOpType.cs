/*
 * Two result codes: 0 for the succeed case and 1 for the not-out case.
 */
namespace Shark
{
    public enum EOCTimeOpType
    {
        ROT_GetFreeOCTimeSucceed = 0,
        ROT_GetFreeOCTimeTimeNotOut = 1,
    }
}
