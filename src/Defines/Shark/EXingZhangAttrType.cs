/*
 * Two attribute kinds: Base is 0 and Legend is 1.
 */
namespace Shark
{
    public enum EXingZhangAttrType
    {
        Base = 0,
        Legend = 1,
    }
}
