/*
 * EOAGT_LEVEL is the only member and equals zero.
 */
namespace Shark
{
    public enum EOperationActivityGiftType
    {
        EOAGT_LEVEL = 0,
    }
}
