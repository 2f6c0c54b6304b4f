/*
 * Initialises guild battle data from the server's guild list, guild name, round list and state. It
 * then fires the group-info event so views showing the grouping can refresh.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GuildBattleInfoHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleInfo pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleInfo;
        if (null == pGCMsg)
        {
            return;
        }

        GameManager.gameManager.GuildManager.GuildBattle.InitGuildBattleInfo(pGCMsg.GuildList, pGCMsg.GuildName, pGCMsg.RoundList, pGCMsg.State);
        CEventManager.Instance.FireEvent(EEventType.GuildBattle_GroupInfo);
    }
}
