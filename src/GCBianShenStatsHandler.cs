/*
 * Stores IdBianShen as the player's BianShenId, then calls UpdateMenPaiSkills before firing
 * GotOnBianShen, so listeners see skills already rebuilt from the new id.
 */
using System;
using Lidgren.Network;
using Shark;

public class GCBianShenStatsHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_BianShenStatus vMsg = msg as GC_BianShenStatus;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.BianShenId = vMsg.IdBianShen;
        GameManager.gameManager.PlayerDataPool.UpdateMenPaiSkills();
        CEventManager.Instance.FireEvent(EEventType.GotOnBianShen);
    }

}
