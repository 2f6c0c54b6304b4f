/*
 * Removes one JieYuan unit, found by guid, from the player's data and rechecks the JieYuan red
 * point; unlike the add, equip and unequip handlers, this one fires no JieYuanRefresh event.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

internal class GC_DeleteJieYuanItem_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteJieYuanItem re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteJieYuanItem;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JieYuanData.DeleteJieYuanUnit(re.ItemGuid);
        GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();
    }
}
