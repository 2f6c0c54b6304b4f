/*
 * EZQType_Xh_Sel is the sole member, with value zero.
 */
namespace Shark
{
    public enum EZhenQiType
    {
        EZQType_Xh_Sel = 0,
    }
}
