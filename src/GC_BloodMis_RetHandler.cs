/*
 * Handles the BloodMis reply by adding the returned Id, cast to int, to BloodData as a new blood
 * mix. It then fires onNewBloodMixArr and onAddNewBloodMix, the second carrying that same id; a
 * missing BloodData drops the message.
 */
using UnityEngine;
using Lidgren.Network;

using Games.Blood;
using Games;

using Shark;

public class GC_BloodMis_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BloodMis_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BloodMis_Ret;
        if (vMsg == null)
            return;
        BloodData pBloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        if (pBloodData == null)
            return;
        pBloodData.AddNewBloodMix((int)vMsg.Id);
        CEventManager.Instance.FireEvent(EEventType.onNewBloodMixArr);
        CEventManager.Instance.FireEvent(EEventType.onAddNewBloodMix, (int)vMsg.Id);
    }
}
