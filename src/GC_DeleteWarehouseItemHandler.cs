/*
 * Moves an item from the warehouse back to the backpack. The warehouse entry is removed by guid
 * and the server's item and equip lists are added to the backpack. Listeners, tip 82004 and the
 * main player are then notified.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Games.GlobeDefine;
public class GC_DeleteWarehouseItemHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteWarehouseItem re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteWarehouseItem;
        if (re == null)
        {
            return;
        }
        //删除仓库里面的物品
        GameManager.gameManager.PlayerDataPool.WarehouseData.RemoveWarehouseItem( re.DeleteItemGuid );
        //添加背包物品
        CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
        backPack.AddItem( re.AddItemList );
		backPack.AddItem( re.AddEquipList );

        CEventManager.Instance.FireEvent<long>(EEventType.WhareItemDel , re.DeleteItemGuid);
        // The generic arguments put the equip list first and the item list second, the reverse of
        // the AddItem order above; subscribers receive them in that order.
        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>>( EEventType.UIEvent_BagItemAdd, re.AddEquipList, re.AddItemList );
        //提示
        MessageTipManager.ShowTips(82004);
        Games.LogicObj.Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
        if (player != null)
        {
            player.OnItemChange();
        }
		CEventManager.Instance.FireEvent( EEventType.ItemUse );
    }
}
