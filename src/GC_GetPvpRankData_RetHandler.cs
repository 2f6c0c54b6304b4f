/*
 * Replaces the locally stored PvP contest rank data, top players and reward states with the
 * server's copy. It then opens the contest panel unless the player is in the contest waiting
 * scene.
 */
using System.Collections.Generic;
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_GetPvpRankData_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_GetPvpRankData_Ret data = msg as GC_DispatchEventList.GC_GetPvpRankData_Ret;
        if (data == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PvPContestData.RankData = data.PvpRankData;
        // Clearing before AddRange replaces the top player list instead of appending to earlier
        // entries.
        GameManager.gameManager.PlayerDataPool.PvPContestData.TopRankData.Clear();
        GameManager.gameManager.PlayerDataPool.PvPContestData.TopRankData.AddRange(data.PvpTopPlayers);
        GameManager.gameManager.PlayerDataPool.PvPContestData.FirstWinReward = data.FirstWinGift;
        GameManager.gameManager.PlayerDataPool.PvPContestData.FiveBattleReward = data.FiveBattleGift;

        if (GameManager.gameManager.RunningScene != (int)ESceneID.Esid_PvP_Contest_Wait)
        {
            UIManager.ShowUI(UIInfo.PvPContestPanel);
        }
    }
}
