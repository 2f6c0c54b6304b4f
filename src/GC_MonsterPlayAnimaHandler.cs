/*
 * Applies an animation id chosen by the server to an NPC. If the NPC is not in the scene, the id
 * goes instead to the init data that ObjManager holds for it, when there is any.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;

public class GC_MonsterPlayAnimaHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_MonsterPlayAnima rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_MonsterPlayAnima;

        if (rec == null) return;

        Obj_NPC npc = Singleton<ObjManager>.Instance.FindObjCharacterInScene(rec.ObjId) as Obj_NPC;

        // Casting to object makes this a plain reference test, skipping any == overload on the
        // type.
        if ((object)npc == null)
        {
            Obj_Init_Data initData = Singleton<ObjManager>.Instance.GetInitDataFromShowingNpc(rec.ObjId);
            if (null != initData)
                initData.StartAnimaId = rec.AnimaId;
            return;
        }

        npc.StartAnimaId = rec.AnimaId;
        // A positive id such as 5 runs animation 5; an id of 0 or below returns the NPC to idle
        // with -1.
        if (npc.StartAnimaId > 0)
        {
            npc.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_RUN, rec.AnimaId);
        }
        else
        {
            npc.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_IDLE, -1);
        }
    }
}
