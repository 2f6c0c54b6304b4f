/*
 * Replaces the levelled JuHun unit in JuHunData with the returned Unit. It then fires
 * OnJuHunLevelUp with the unit's Guid and the hole change event and refreshes red points, so
 * listeners read the updated level.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.GlobeDefine;

public class GC_LevelUpJuHun_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_LevelUpJuHun_Ret vMsg = msg as GC_SearchFriend_Ret.GC_LevelUpJuHun_Ret;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JuHunData.OnJuHunUnitLevelUp(vMsg.Unit);
        CEventManager.Instance.FireEvent<long>(EEventType.OnJuHunLevelUp, vMsg.Unit.Guid);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
