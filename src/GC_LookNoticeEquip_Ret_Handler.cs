/*
 * Shows the tip of an equip from a notice: the server's equip is wrapped in ShowItem and popped at
 * the chat link position stored in the player data pool.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;

public class GC_LookNoticeEquip_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LookNoticeEquip_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LookNoticeEquip_Ret;
        if (re == null)
        {
            return;
        }
        ShowItem showItem = new ShowItem( re.Equip );
        PopTip.Instance.ToPopOtherItemTips(showItem, GameManager.gameManager.PlayerDataPool.ChatUrlPosition);
    }
}
