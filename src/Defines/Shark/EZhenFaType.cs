/*
 * ZFT_NONE is the only member and equals zero.
 */
namespace Shark
{
    public enum EZhenFaType
    {
        ZFT_NONE = 0,
    }
}
