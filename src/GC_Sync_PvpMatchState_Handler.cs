/*
 * Syncs the PvP matching state from the server. OR_OK sets IsOnMatching to true and
 * OR_PVP_NO_MATCH_BEGIN sets it to false, and each then fires ET_RefreshPvpMatchState with the
 * stored flag. Any other result leaves the flag alone and fires nothing.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_Sync_PvpMatchState_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_Sync_PvpMatchState data = msg as GC_DispatchEventList.GC_Sync_PvpMatchState;
        if (data == null)
        {
            return;
        }

        OperateResult result = (OperateResult)data.Result;
        switch (result)
        {
            case OperateResult.OR_OK:
                {
                    // A null player data pool skips both the flag write and the event, so the UI
                    // gets no refresh in that case.
                    if (GameManager.gameManager.PlayerDataPool != null)
                    {
                        GameManager.gameManager.PlayerDataPool.PvPContestData.IsOnMatching = true;
                        CEventManager.Instance.FireEvent<bool>(EEventType.ET_RefreshPvpMatchState, GameManager.gameManager.PlayerDataPool.PvPContestData.IsOnMatching);
                    }
                }
                break;
            case OperateResult.OR_PVP_NO_MATCH_BEGIN:
                {
                    if (GameManager.gameManager.PlayerDataPool != null)
                    {
                        GameManager.gameManager.PlayerDataPool.PvPContestData.IsOnMatching = false;
                        CEventManager.Instance.FireEvent<bool>(EEventType.ET_RefreshPvpMatchState, GameManager.gameManager.PlayerDataPool.PvPContestData.IsOnMatching);
                    }
                }
                break;
        }
    }
}
