/*
 * Records a newly obtained pet mount and announces it. For mounts with UnLockType 2 it also opens
 * UI 335 and shows tip 8833 with the mount name. Red points are then refreshed and the mount id is
 * added to the new avatar list.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;


internal class GC_PetGetMountHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_PetGetMount vMsg = msg as GC_PetGetMount;
        if (vMsg == null)
        {
            return;
        }

        Games.Pet.PetData vPetData = GameManager.gameManager.PlayerDataPool.PetData;
        if (vPetData == null)
        {
            Debug.LogError("PetData is null !");
            return;
        }
        vPetData.SetPetMount(vMsg.Id);
        CEventManager.Instance.FireEvent(EEventType.OnGetPetMount, vMsg.Id);
        

        Tab_PetMount vPetMountInfo = DataInstance<Tab_PetMount>.Instance.GetDataById(vMsg.Id);
        // Any other UnLockType, or an id missing from Tab_PetMount, skips the popup and the tip.
        if (null != vPetMountInfo&& vPetMountInfo.UnLockType==2)
        {
            UIManager.ShowUI(335, (bSucc, param) =>
             {
                 // Once UI 335 loads, the refresh event carries the mount id and an empty VoidDel
                 // callback.
                 CEventManager.Instance.FireEvent(EEventType.OnRefreshPetMountUI, vMsg.Id, new GetNewPetMountUILogic.VoidDel(() =>
                  {
                  }));
             });
            MessageTipManager.ShowTips(8833, vPetMountInfo.Name);
        }
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        GameManager.gameManager.PlayerDataPool.AvatarData.AddGetNewAvatar(vMsg.Id);
    }

}
