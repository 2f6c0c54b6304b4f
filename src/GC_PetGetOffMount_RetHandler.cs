/*
 * Finds the scene character by ObjId and, if it is an Obj_OtherPlayer, calls RideOrUnMount with
 * -1, the value this handler uses for getting off; other object types and unknown ids are ignored.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using Games.LogicObj;


internal class GC_PetGetOffMount_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_PetGetOffMount_Ret vMsg = msg as GC_PetGetOffMount_Ret;
        if (vMsg == null)
        {
            return;
        }
        Obj_OtherPlayer vObj_Character = Singleton<ObjManager>.Instance.FindObjCharacterInScene(vMsg.ObjId) as Obj_OtherPlayer;
        if (null == vObj_Character)
        {
            return;
        }

        vObj_Character.RideOrUnMount(-1);
    }

}
