/*
 * Updates an equip in the equip pack from the server copy, then looks it up again by guid so the
 * EquipZhuHun event carries the pack's own CItem rather than the packet data.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;

public class GC_EquipZhuHun_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipZhuHun_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipZhuHun_Ret;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.EquipPack.UpdateItem( re.EquipItem );
        CItem item = GameManager.gameManager.PlayerDataPool.EquipPack.GetItemByGuid(re.EquipItem.ItemGuid);
        CEventManager.Instance.FireEvent<CItem>(EEventType.EquipZhuHun, item);
              
    }
}
