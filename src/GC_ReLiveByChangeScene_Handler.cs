/*
 * Relives the main player locally when the server reports a scene change with IsReLive set; when
 * the flag is false, the message is accepted but does nothing.
 */
using UnityEngine;
using Lidgren.Network;
using Games.LogicObj;
using Games;

using Shark;
using Games.GlobeDefine;

public class GC_ReLiveByChangeScene_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReLiveByChangeScene vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReLiveByChangeScene;
        if (vMsg == null)
            return;
        if (vMsg.IsReLive)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnRelife();
        }
    }
}
