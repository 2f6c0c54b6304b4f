/*
 * Replaces a group point's owner list and rechecks ZhanLing icons.
 */
using System.Collections.Generic;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using Lidgren.Network;

public class GC_GroupPointOwnerChangeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GroupPointOwnerChange info))
        {
            return;
        }
        // An id that is not found or is not a group point is ignored; Clear then AddRange keeps
        // the same list instance.
        if (Singleton<ObjManager>.Instance.FindObjInScene(info.ObjId) is Games.LogicObj.Obj_GroupPoint obj)
        {
            obj.Owner.Clear();
            obj.Owner.AddRange(info.OwnerList);
            Singleton<ObjManager>.Instance.CheckPlayerZhanLingIcon();
        }
    }
}
