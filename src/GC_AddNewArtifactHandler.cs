/*
 * Adds the newly received artifact unit to the player's artifact data, then fires
 * ET_UpdateArtifactInfo with its id so views can refresh.
 */
using Lidgren.Network;

public class GC_AddNewArtifactHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewArtifact rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewArtifact;

        if (rec == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.ArtifactData.AddNewArtifact(rec.Unit);

        CEventManager.Instance.FireEvent<int>(EEventType.ET_UpdateArtifactInfo, rec.Unit.Id);

    }
}
