/*
 * Applies a server-confirmed artifact level-up to the local artifact data and fires an update
 * event with the artifact id. For artifacts whose table row has LevelUpType 2, it also posts a
 * system chat message with the new level when that level rose.
 */
using Lidgren.Network;
using Shark;


public class GC_ArtifactLevelUp_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactLevelUp_Ret rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactLevelUp_Ret;

        if (rec == null)
        {
            return;
        }

        // oldLevel is read before ArtifactLevelUp overwrites the unit; for an artifact not yet
        // known it stays 0, so any level above 0 counts as a rise.
        int oldLevel = 0;
        var unit = GameManager.gameManager.PlayerDataPool.ArtifactData.GetArtifactUnitById(rec.vUnit.Id);
        if (unit != null)
        {
            oldLevel = unit.Level;
        }

        GameManager.gameManager.PlayerDataPool.ArtifactData.ArtifactLevelUp(rec.vUnit);

        CEventManager.Instance.FireEvent<int>(EEventType.ET_UpdateArtifactInfo, rec.vUnit.Id);

        Tab_ArtifactBase artifactInfo = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(rec.vUnit.Id);
        if (artifactInfo != null && artifactInfo.LevelUpType == 2 &&
            rec.vUnit.Level > oldLevel)
        {
            GameManager.gameManager.ChatManager.AddPersonMessage(Shark.ESystemMessageType.Message30, rec.vUnit.Level, null, null);
        }
    }

}
