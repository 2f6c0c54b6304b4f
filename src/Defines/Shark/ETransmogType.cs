/*
 * Only the value 2, ETransmogType_Wing, is named, and zero has no member.
 */
namespace Shark
{
    public enum ETransmogType
    {
        ETransmogType_Wing = 2,
    }
}
