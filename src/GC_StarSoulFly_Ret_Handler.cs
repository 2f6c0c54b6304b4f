/*
 * Stores the fly level the server returns for a star soul id in StarSoulData, then fires
 * FireSoulUpgrade and rechecks the up and red-point indicators. The level is stored first, so both
 * the event and the recheck see it. Skipped when StarSoulData is null.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

public class GC_StarSoulFly_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSoulFly_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSoulFly_Ret;
        if (ret != null)
        {
            StarSoulData starSoulData = GameManager.gameManager.PlayerDataPool.StarSoulData;
            if (starSoulData != null)
            {
                starSoulData.SetStarSoulFlyLevel(ret.id, ret.level);
                CEventManager.Instance.FireEvent(EEventType.FireSoulUpgrade);
                GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
            }
        }
    }
}
