/*
 * Removes an item from the temporary backpack. Once that container holds nothing, it closes UI 81
 * and asks for the main bag panel to open with the empty-backpack reason.
 */
using Lidgren.Network;
using Shark;
using System;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

// 删除临时背包物品
public class GC_DeleteTmpItemHandler  
{


    public static void Execute(object msg, NetConnection conn)
    {
        GC_DeleteTmpItem re = msg as GC_DeleteTmpItem;
        if (re == null)
        {
            return;
        }

        CItemContainer tempBackPackContainer = GameManager.gameManager.PlayerDataPool.TmpBackPack;
        if (tempBackPackContainer == null)
        {
            return;
        }

        CItem item = tempBackPackContainer.GetItemByGuid(re.ItemGuid);
        // Both guid and ItemId must match; a guid that now holds a different item is left alone.
        if (item != null && item.ItemId == re.ItemId)
        {
            tempBackPackContainer.DeleteItem(item);
        }

        // The emptiness check runs even when nothing was deleted, so an already empty container
        // repeats the close-and-open step.
        if (tempBackPackContainer.GetList().Count <= 0)
        {
            UIManager.CloseUI(81);  //关闭面板

            // 临时背包无物品自动展开背包
            CEventManager.Instance.FireEvent<int>(EEventType.RelayOpenMainBagPanel,
                                                  (int)eOpenTempBackPackBagReason.TEMP_BACKPACK_IS_EMPTY );
        }

        // Fires for every message that gets past both null checks.
        CEventManager.Instance.FireEvent(EEventType.LooterPack_ItemCountChange);
    }
}
