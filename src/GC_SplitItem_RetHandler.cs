/*
 * Applies a split of a backpack stack. The origin stack's count is set to the server's value and
 * the new stack is added. A success event then reports the origin guid, the origin's count and the
 * new guid.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

// 拆分物品返回协议
public class GC_SplitItem_RetHandler  
{


    public static void Execute(object msg, NetConnection conn)
    {
        GC_SplitItem_Ret re = msg as GC_SplitItem_Ret;
        if (re == null)
        {
            return;
        }

        CItemContainer backPackContainer = GameManager.gameManager.PlayerDataPool.BackPack;

        CItem originItem = backPackContainer.GetItemByGuid(re.OriginItemGuid);
        if (originItem != null)
        {
            // The count is assigned, not reduced: if the server sends 7, the stack holds 7
            // whatever it held before.
            originItem.ItemCount = re.OriginItemCount;
        }

      
        // The new stack is added even when the origin guid is unknown; in that case only the event
        // is skipped.
        backPackContainer.AddItem(re.NewItem);

        if (originItem == null)
        {
            return;
        }

        CEventManager.Instance.FireEvent<long, int, long>(EEventType.UIEVENT_BACKPACK_SPLIT_SUCCESS,
                                                            originItem.ItemGuid,
                                                                originItem.ItemCount,
                                                                    re.NewItem.ItemGuid );
    }
}
