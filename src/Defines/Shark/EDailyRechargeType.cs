/*
 * Lists two daily recharge kinds: by level 0 and by battle power 1.
 */
namespace Shark
{
    public enum EDailyRechargeType
    {
        EDRT_Level = 0,
        EDRT_BattlePower = 1,
    }
}
