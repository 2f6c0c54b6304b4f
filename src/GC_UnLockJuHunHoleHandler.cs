/*
 * Unlocks JuHun holes on JuHunData, then fires the unlock and hole change events and refreshes red
 * points.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_UnLockJuHunHoleHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_UnLockJuHunHole vMsg = msg as GC_SearchFriend_Ret.GC_UnLockJuHunHole;
        if (vMsg == null)
        {
            return;
        }
        JuHunData vData = GameManager.gameManager.PlayerDataPool.JuHunData;
        if (vMsg.NormalSpecified)
        {
            // Normal is a count: a Normal of 3 calls UnlockJuHunHole three times, and zero or a
            // negative value calls it none.
            for (int i = 0; i < vMsg.Normal; i++)
            {
                vData.UnlockJuHunHole();
            }
        }
        // The core hole unlocks once whenever Core is present, whatever its value.
        if (vMsg.CoreSpecified)
        {
            vData.UnLockCoreHole();
        }
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleUnlock);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
