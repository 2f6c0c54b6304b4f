/*
 * Applies a JuHun compose result. OnComposeJuHunUnit receives the new unit plus the consumed
 * units, both loose and equipped; then the compose and hole change events fire and red points are
 * rechecked.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_ComposeJuHun_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_ComposeJuHun_Ret vMsg = msg as GC_SearchFriend_Ret.GC_ComposeJuHun_Ret;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JuHunData.OnComposeJuHunUnit(vMsg.Unit, vMsg.DeleteList, vMsg.EquipedDeleteList);
        CEventManager.Instance.FireEvent(EEventType.ComposeJuHunUnit);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
