/*
 * Declares one gateway flag, EGFT_NOHUSBANDOPENFLAG, valued 0.
 */
namespace Shark
{
    public enum EGatewayFunctionFlags
    {
        EGFT_NOHUSBANDOPENFLAG = 0,
    }
}
