/*
 * Treats the message as a signal only: none of its fields are read, and its arrival makes JieYuan
 * data refresh its new state.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;

internal class GC_RefreshJieYuanNewStat_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshJieYuanNewStat_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshJieYuanNewStat_Ret;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JieYuanData.RefreshNewState();
    }
}
