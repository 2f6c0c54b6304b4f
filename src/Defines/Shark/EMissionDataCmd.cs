/*
 * MD_Max is the only member and is zero, the enum default.
 */
namespace Shark
{
    public enum EMissionDataCmd
    {
        MD_Max = 0,
    }
}
