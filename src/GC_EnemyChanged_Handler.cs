/*
 * Reacts to an enemy-changed notice only when it targets the local main player, then looks up the
 * sending character in the scene by SenderId.
 */
using System;
using UnityEngine;
using Lidgren.Network;
using Shark;
using Games.LogicObj;
using Games.Scene;
using Games.GlobeDefine;
using Object = UnityEngine.Object;
using Games;
using Thread = System.Threading.Thread;

class GC_EnemyChanged_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EnemyChanged rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EnemyChanged;
        if (rec == null) return;

        Obj_MainPlayer MainPlayer = Singleton<ObjManager>.Instance.MainPlayer;

        // Stops when there is no main player or when rootObj converts to false.
        if (MainPlayer == null || !(bool)MainPlayer.rootObj)
            return;

        // Notices whose TargetId differs from the main player's ServerID are ignored.
        if (MainPlayer.ServerID != rec.TargetId)
            return;

        Obj_Character character = Singleton<ObjManager>.Instance.FindObjCharacterInScene(rec.SenderId);
    }
}
