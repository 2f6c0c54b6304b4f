/*
 * Forwards an achievement award reply to HonorData.GetAchvReward only when Result is 1. Any other
 * Result is dropped without a tip or an event from this handler.
 */
using Shark;

public class GC_RetAchievementAward_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievementAward gC_RetAchievementAward;
        if ((gC_RetAchievementAward = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievementAward)) == null)
            return;

        if (gC_RetAchievementAward.Result == 1)
        {
            GameManager.gameManager.PlayerDataPool.HonorData.GetAchvReward(gC_RetAchievementAward);
        }
    }
}
