/*
 * Recharge tab types; only ShouChong_Common, value 0, is defined.
 */
namespace Shark
{
    public enum RechargeTabType
    {
        ShouChong_Common = 0,
    }
}
