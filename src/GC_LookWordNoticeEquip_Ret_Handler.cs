/*
 * Follows the same flow as the notice equip lookup, for the word notice reply: the returned equip
 * becomes a ShowItem and its tip opens at the stored chat link position.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;

public class GC_LookWordNoticeEquip_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LookWordNoticeEquip_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LookWordNoticeEquip_Ret;
        if (re == null)
        {
            return;
        }
        ShowItem showItem = new ShowItem(re.Equip);
        PopTip.Instance.ToPopOtherItemTips(showItem, GameManager.gameManager.PlayerDataPool.ChatUrlPosition);
    }
}
