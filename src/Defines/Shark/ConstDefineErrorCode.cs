/*
 * Nests box-opening result codes in a static class, so callers write
 * ConstDefineErrorCode.EBoxOpenResult, valued 0 to 4.
 */
namespace Shark
{
    public static class ConstDefineErrorCode
    {
        public enum EBoxOpenResult
        {
            EBOR_BeginOpen = 0,
            EBOR_ReadyOpen = 1,
            EBOR_BoxTypeErr = 2,
            EBOR_KeyNotEnough = 3,
            EBOR_BoxIsOccupied = 4,
        }
    }
}
