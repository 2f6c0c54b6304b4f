/*
 * Marks the JuHun unit with the returned Guid as equipped, then fires OnEquipJuHunUnit carrying
 * that Guid, fires the hole change event and refreshes red points; the Guid lets listeners update
 * only the affected unit.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_EquipJuHun_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_EquipJuHun_Ret vMsg = msg as GC_SearchFriend_Ret.GC_EquipJuHun_Ret;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JuHunData.EquipJuHun(vMsg.Guid);
        CEventManager.Instance.FireEvent<long>(EEventType.OnEquipJuHunUnit, vMsg.Guid);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
