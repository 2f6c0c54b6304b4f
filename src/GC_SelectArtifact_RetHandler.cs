/*
 * Adds or removes an artifact id in the player's selection list according to the message, then
 * fires a general selection event and a per-artifact update event.
 */
using System.Collections.Generic;
using Lidgren.Network;


public class GC_SelectArtifact_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectArtifact_Ret rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectArtifact_Ret;

        if (rec == null)
        {
            return;
        }

        // The choice rests on IsSelectSpecified, meaning whether the field was sent, not on its
        // value; Add is called here without a duplicate check.
        if (rec.IsSelectSpecified)
        {
            GameManager.gameManager.PlayerDataPool.ArtifactData.SelectList.Add(rec.Id);
        }
        else
        {
            GameManager.gameManager.PlayerDataPool.ArtifactData.SelectList.Remove(rec.Id);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_ArtifactSelect);
        CEventManager.Instance.FireEvent<int>(EEventType.ET_UpdateArtifactInfo, rec.Id);

    }

}
