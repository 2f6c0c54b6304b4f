/*
 * Plays an effect on the monster named by MonObjId when the message carries an effect id. A
 * missing monster or an absent EffId does nothing.
 */
using Lidgren.Network;
using ManagerDef;
using Shark;
using static Shark.GC_DispatchEventList;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GC_PlayDropEffHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
		Shark.GC_PlayDropEff Msg = msg as Shark.GC_PlayDropEff;
	
		if(Msg == null)
        {
           return;
        }

        Games.LogicObj.Obj_Character Monster = ObjManager.GetInstance().FindObjCharacterInScene(Msg.MonObjId);
        if (Monster == null)
        {
            return;
        }
        if (Msg.EffIdSpecified == true)
        {
            Monster.PlayEffect(Msg.EffId);
        }

    }
}
