/*
 * Stores the selected mount index from the reply in PetData and fires OnSelMountIndexChange; if
 * PetData is null, an error is logged and neither step happens.
 */
using System;
using Lidgren.Network;
using Games.Pet;
using Games.GlobeDefine;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;


internal class GC_PetSetSelMountIdx_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_PetSetSelMountIdx_Ret vMsg = msg as GC_PetSetSelMountIdx_Ret;
        if (vMsg == null)
        {
            return;
        }

        PetData vPetData = GameManager.gameManager.PlayerDataPool.PetData;
        if (vPetData == null)
        {
            Debug.LogError("PetData is null !");
            return;
        }
        vPetData.SetSelMountIndex(vMsg.Index);
        CEventManager.Instance.FireEvent(EEventType.OnSelMountIndexChange);
    }

}
