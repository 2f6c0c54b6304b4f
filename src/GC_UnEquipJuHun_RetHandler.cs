/*
 * Marks the JuHun unit with the returned Guid as unequipped, then fires OnUnEquipJuHunUnit without
 * the Guid, fires the hole change event and refreshes red points.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_UnEquipJuHun_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_UnEquipJuHun_Ret vMsg = msg as GC_SearchFriend_Ret.GC_UnEquipJuHun_Ret;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JuHunData.UnEquipJuHun(vMsg.Guid);
        CEventManager.Instance.FireEvent(EEventType.OnUnEquipJuHunUnit);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
