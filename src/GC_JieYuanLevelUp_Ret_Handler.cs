/*
 * Applies a JieYuan level-up result to player data, forwards the whole result on
 * JieYuanLevelUpResult, then rechecks the red point; because the event fires after RefreshLevelUp,
 * listeners see the updated data.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;

internal class GC_JieYuanLevelUp_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JieYuanData.RefreshLevelUp(re);
        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret>(EEventType.JieYuanLevelUpResult, re);
        GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();
    }
}
