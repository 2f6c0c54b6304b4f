/*
 * Three kinds: one consume is 0, total recharge is 1 and total consume is 2.
 */
namespace Shark
{
    public enum ERechargeAndConsumeType
    {
        OneConSume = 0,
        TotalRecharge = 1,
        TotalConSume = 2,
    }
}
