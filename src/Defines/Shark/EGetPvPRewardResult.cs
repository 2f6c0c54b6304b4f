/*
 * Lists three PvP reward results, from no reward at 0 to reward sent at 2.
 */
namespace Shark
{
    public enum EGetPvPRewardResult
    {
        EGPR_NoReward = 0,
        EGPR_NoEnroll = 1,
        EGPR_RewardSend = 2,
    }
}
