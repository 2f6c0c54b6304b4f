/*
 * Applies a pet experience result. It fires OnShowPetfostering, sets the new exp and level on
 * PetData, then fires OnPetExpAdd and the view-property event and refreshes red points. If PetData
 * is missing, it logs an error and stops.
 */
using System;
using Lidgren.Network;
using Games.Pet;
using Games.GlobeDefine;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;


internal class GC_PetAddExp_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_PetAddExp_Ret vMsg = msg as GC_PetAddExp_Ret;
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

        CEventManager.Instance.FireEvent(EEventType.OnShowPetfostering);
        vPetData.SetCurExp(vMsg.CurExp);
        vPetData.SetLevel(vMsg.Level);
        // The quick flag counts only when it is both specified and true, and an unspecified
        // MoneyCost is sent as 0.
        CEventManager.Instance.FireEvent(EEventType.OnPetExpAdd, vMsg.CriticalCount,
            vMsg.IsQuickSpecified && vMsg.IsQuick,
            vMsg.MoneyCostSpecified ? vMsg.MoneyCost : 0);
        CEventManager.Instance.FireEvent(EEventType.ViewPerpertyChanged);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }

}
