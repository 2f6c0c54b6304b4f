/*
 * Moves an item from the backpack into the warehouse on the client. The server's added items and
 * equips go into warehouse data, and the source backpack item is removed by guid. UI listeners,
 * tip 82003 and the main player are then notified.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using System.Collections.Generic;
using Games.Item;

public class GC_AddWarehouseItemHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddWarehouseItem re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddWarehouseItem;
        if (re == null)
        {
            return;
        }
        WarehouseData warehouseData = GameManager.gameManager.PlayerDataPool.WarehouseData;
        
        //所以装备物品先添加到数据里面
        warehouseData.AddWarehouseItem(re.AddItemList);
        warehouseData.AddWarehouseEquip(re.AddEquipList);

        //然后删除背包里面的物品
        CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
        // A guid not found in the backpack leaves the backpack untouched and also suppresses the
        // bag-delete event further down.
        CItem item = backPack.GetItemByGuid(re.DeleteItemGuid);
        if( item != null )
        {
            backPack.DeleteItem(item);
        }
        //通知窗口添加
        List<long> vitemguidList = new List<long>();
        // Guids are collected items first, then equips; if both lists are empty, the warehouse
        // event still fires with an empty list.
        for (int i = 0; i < re.AddItemList.Count; i++ )
        {
            vitemguidList.Add( re.AddItemList[i].ItemGuid );
        }
        for (int i = 0; i < re.AddEquipList.Count; i++)
        {
            vitemguidList.Add(re.AddEquipList[i].ItemGuid);
        }
        CEventManager.Instance.FireEvent<List<long>>(EEventType.WhareItemAdd , vitemguidList);
        if( item != null )
        {
            // Guid and count come from the local reference captured before DeleteItem was called.
            CEventManager.Instance.FireEvent<long,int>(EEventType.UIEvent_BagItemDel, item.ItemGuid, item.ItemCount);
        }
        //提示
        MessageTipManager.ShowTips(82003);
        Games.LogicObj.Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
        if (player != null)
        {
            player.OnItemChange();
        } 
		CEventManager.Instance.FireEvent( EEventType.ItemUse );
    }
}
