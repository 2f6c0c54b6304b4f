/*
 * Applies a JieYuan compound result in order: it deletes the consumed units by guid, adds the
 * produced item, and only then fires OnCompoundSuccess, so listeners see the finished inventory.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;

internal class GC_JieYuanCompound_Ret_Handler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_JieYuanCompound_Ret vMsg = msg as GC_SearchFriend_Ret.GC_JieYuanCompound_Ret;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JieYuanData.DeleteJieYuanUnit(vMsg.GuidList);
        GameManager.gameManager.PlayerDataPool.JieYuanData.AddJieYuanItem(vMsg.Item);
        CEventManager.Instance.FireEvent(EEventType.OnCompoundSuccess);
    }

}
