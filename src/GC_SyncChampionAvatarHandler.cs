/*
 * Stores the champion's leader info from the avatar sync in the guild battle data, then rechecks
 * the up and red-point markers.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_SyncChampionAvatarHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncChampionAvatar pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncChampionAvatar;
        if (null == pGCMsg)
        {
            return;
        }
        GameManager.gameManager.GuildManager.GuildBattle.SetLeaderInfo(pGCMsg.LeaderInfo);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
