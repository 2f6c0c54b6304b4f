/*
 * Finds the scene character by ObjId and, if it is an Obj_OtherPlayer, passes CharMountId to
 * RideOrUnMount. The move speed is updated only when the reply specifies one. Other object types
 * are ignored.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using Games.LogicObj;


internal class GC_PetRideMount_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_PetRideMount_Ret vMsg = msg as GC_PetRideMount_Ret;
        if (vMsg == null)
        {
            return;
        }
        Obj_OtherPlayer vObj_Character = Singleton<ObjManager>.Instance.FindObjCharacterInScene(vMsg.ObjId) as Obj_OtherPlayer;
        if (null == vObj_Character)
        {
            return;
        }

        vObj_Character.RideOrUnMount(vMsg.CharMountId);
        if (vMsg.MoveSpeedSpecified)
        {
            vObj_Character.OnMoveSpeedChange(vMsg.MoveSpeed);
        }
    }

}
