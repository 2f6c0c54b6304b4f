/*
 * Starts or ends the ShouHu display on a character found in the scene by object id. When that id
 * is the main player, it also fires UIEVENT_SHOUHU_SHOW. Both handlers share this flow.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
public class GC_ShowShouHuHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowShouHu re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowShouHu;
        if (re == null)
        {
            return;
        }
        // The lookup result must cast to Obj_OtherPlayer; an id that is not found, or a character
        // of another type, ends the handler with no change.
        Obj_OtherPlayer character = ObjManager.Instance.FindObjCharacterInScene(re.ObjId) as Obj_OtherPlayer;
        if (character == null)
        {
            return;
        }
        character.ShowShouHu(re.ShouHuId);
        // The object is looked up a second time for the type test, and the UI event follows only
        // when it is an Obj_MainPlayer.
        if (ObjManager.Instance.FindObjCharacterInScene(re.ObjId) is Obj_MainPlayer == false)//不是自己的
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.UIEVENT_SHOUHU_SHOW);
    }
}

public class GC_EndShouHuHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EndShouHu re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EndShouHu;
        if (re == null)
        {
            return;
        }
        // Same cast rule as the show handler: anything that is not an Obj_OtherPlayer stops here.
        Obj_OtherPlayer character = ObjManager.Instance.FindObjCharacterInScene(re.ObjId) as Obj_OtherPlayer;
        if (character == null)
        {
            return;
        }
        character.EndShouHu();
        if (ObjManager.Instance.FindObjCharacterInScene(re.ObjId) is Obj_MainPlayer == false)//不是自己的
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.UIEVENT_SHOUHU_SHOW);
    }
}
