/*
 * Stores the champion info from the guild bless reply in the guild battle data. It then rechecks
 * the up and red-point markers so they reflect the new data.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_RequestGuildBlessInfoHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestGuildBlessInfo pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestGuildBlessInfo;
        if (null == pGCMsg)
        {
            return;
        }
        GameManager.gameManager.GuildManager.GuildBattle.SetChampion(pGCMsg.ChampionInfo);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
