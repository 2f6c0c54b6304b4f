/*
 * ActivityCenter is the only subtype and equals zero.
 */
namespace Shark
{
    public enum EWelfareSubType
    {
        ActivityCenter = 0,
    }
}
