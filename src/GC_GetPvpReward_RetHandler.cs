/*
 * Shows the result of claiming PvP rewards. On success, it marks each claimed reward as taken
 * locally and tells the UI through a fetch-state event.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_GetPvpReward_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_GetPvpReward data = msg as GC_DispatchEventList.GC_GetPvpReward;
        if (data == null)
        {
            return;
        }

        // Results 2, 0 and 1 each map to a tip id; any other value shows nothing.
        if (data.Result == 2)
        {
            MessageTipManager.ShowTips((int)EGetPvPRewardResult.EGPR_NoReward);
        }
        else if (data.Result == 0)
        {
            MessageTipManager.ShowTips((int)EGetPvPRewardResult.EGPR_NoEnroll);
        }
        else if (data.Result == 1)
        {
            MessageTipManager.ShowTips((int)EGetPvPRewardResult.EGPR_RewardSend);
            if (data.FirstWinReward == 1)
            {
                GameManager.gameManager.PlayerDataPool.PvPContestData.FirstWinReward = (int)EPvpRewardState.Taked;
                // The first event argument selects the reward: 0 for the first-win reward here,
                // and 1 for the five-battle reward below.
                CEventManager.Instance.FireEvent<int, int>(EEventType.ET_PvpReward_SetFetchState, 0, (int)EPvpRewardState.Taked);
            }

            if (data.FiveBattleReward == 1)
            {
                GameManager.gameManager.PlayerDataPool.PvPContestData.FiveBattleReward = (int)EPvpRewardState.Taked;
                CEventManager.Instance.FireEvent<int, int>(EEventType.ET_PvpReward_SetFetchState, 1, (int)EPvpRewardState.Taked);
            }
        }
    }
}
