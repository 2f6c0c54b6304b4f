/*
 * Declares one large recharge type, SuperReward, with value 0.
 */
namespace Shark
{
    public enum ELargeRechargeType
    {
        SuperReward = 0,
    }
}
