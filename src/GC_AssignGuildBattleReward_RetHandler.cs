/*
 * Handles the server's confirmation that a guild battle reward was assigned. On result 0 it shows
 * a tip naming the item and the recipient, removes that item id from the champion's reward list
 * and fires the reward-update event.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;

public class GC_AssignGuildBattleReward_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_AssignGuildBattleReward_Ret pRetMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AssignGuildBattleReward_Ret;
        if (null == pRetMsg)
        {
            return;
        }

        if(pRetMsg.Result == 0)
        {
            var item = DataInstance<Tab_CommonItem>.Instance.GetDataById(pRetMsg.ItemId);
            // A missing item row only skips the tip; the list removal and event still run.
            if (null != item)
            {
                MessageTipManager.ShowTips(14037, item.Name, pRetMsg.Name);
            }

            GameManager.gameManager.GuildManager.GuildBattle.Champion.ItemIdList.Remove(pRetMsg.ItemId);
            CEventManager.Instance.FireEvent(EEventType.GuildBattle_UpdateReward);
        }
    }
}
