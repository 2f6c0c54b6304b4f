/*
 * Clears one cooldown entry by passing the message's CDTimeId to the player's
 * CoolDownData.RemoveCdTime; no event is fired afterwards.
 */
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using Games;

using Shark;
using Lidgren.Network;

public class GC_RemoveCDTimeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RemoveCDTime vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RemoveCDTime;
        if (vMsg == null)
            return;
        GameManager.gameManager.PlayerDataPool.CoolDownData.RemoveCdTime(vMsg.CDTimeId);
    }
}
