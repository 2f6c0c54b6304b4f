/*
 * Removes the decomposed JuHun units listed in the reply from JuHunData, then fires
 * OnDecomposeJuHunUnit and OnJuHunHoleChange and rechecks red points, in that order, so listeners
 * see the reduced collection.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_DecomposeJuHun_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_DecomposeJuHun_Ret vMsg = msg as GC_SearchFriend_Ret.GC_DecomposeJuHun_Ret;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JuHunData.RemoveJuHunUnit(vMsg.List);
        CEventManager.Instance.FireEvent(EEventType.OnDecomposeJuHunUnit);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
