/*
 * Sets the main player's auto-combat state from the server: IsAuto true calls EnterAutoCombat and
 * false calls LeaveAutoCombat, so the client follows the flag in the latest message.
 */
using UnityEngine;
using Lidgren.Network;
using Games.LogicObj;
using Games;

using Shark;
using Games.GlobeDefine;

public class GC_TellAutoCombat_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TellAutoCombat vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TellAutoCombat;
        if (vMsg == null)
            return;
        if (vMsg.IsAuto)
        {
            Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
        }
        else
        {
            Singleton<ObjManager>.Instance.MainPlayer.LeaveAutoCombat();
        }
    }
}
