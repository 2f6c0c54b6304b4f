/*
 * EPSQRZAT_DaKai is the single member, with value zero.
 */
namespace Shark
{
    public enum EPlayerShenQiRenZhuAskType
    {
        EPSQRZAT_DaKai = 0,
    }
}
