/*
 * Stores the guild battle end message in the guild battle data, then opens the settlement panel.
 * Storing comes first, so the data is set before the panel is requested.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

class GC_GuildBattleEndHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleEnd pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleEnd;
        if (null == pGCMsg)
        {
            return;
        }

        GameManager.gameManager.GuildManager.GuildBattle.SetGuildBattleEnd(pGCMsg);
        UIManager.ShowUI(UIInfo.GuildBattleEndSettlement);
    }
}
