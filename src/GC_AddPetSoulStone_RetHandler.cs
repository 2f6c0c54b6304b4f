/*
 * Records a pet soul stone unit (Id, Level) in PetSoulStoneData, then fires the success,
 * view-property and soul stone change events, refreshes red points and shows tip 2550. The data is
 * updated before any event so listeners read the new unit.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;

public class GC_AddPetSoulStone_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_AddPetSoulStone_Ret vMsg = msg as GC_SearchFriend_Ret.GC_AddPetSoulStone_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PetSoulStoneData.AddPetSoulStoneUnit(vMsg.Id, vMsg.Level);
        CEventManager.Instance.FireEvent(EEventType.OnUseSoulStoneSuccess);
        CEventManager.Instance.FireEvent(EEventType.ViewPerpertyChanged);
        CEventManager.Instance.FireEvent(EEventType.OnPetSoulStoneChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        MessageTipManager.ShowTips(2550);
    }

}
