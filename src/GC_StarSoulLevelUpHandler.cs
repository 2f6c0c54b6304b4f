/*
 * Applies a star-soul level change for one Id and guarantees the overall level is at least 1. It
 * then fires the per-Id update, the level-up event and a full red-point check.
 */
using Shark;
using Lidgren.Network;
using GC_StarSoulLevelUp = Shark.GC_DispatchEventList.GC_StarSoulLevelUp;

class GC_StarSoulLevelUpHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_StarSoulLevelUp vResponse = msg as GC_StarSoulLevelUp;
        if (vResponse == null)
            return;
        var vStarSoulData = GameManager.gameManager.PlayerDataPool.StarSoulData;
        if (vStarSoulData == null)
            return;
        vStarSoulData.SetStarSoulLevel(vResponse.Id, vResponse.Level);
        // A level of zero or below after the update is raised to level 1 with 0 experience.
        if (vStarSoulData.Level <= 0)
        {
            vStarSoulData.SetLevelAnExp(1, 0);
        }
        // The Id is passed so listeners can refresh only the affected star soul.
        CEventManager.Instance.FireEvent<int>(EEventType.StarSoulData_Update, vResponse.Id);
        CEventManager.Instance.FireEvent(EEventType.StarSoulLvlUp);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
