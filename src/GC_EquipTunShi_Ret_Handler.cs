/*
 * Applies the star-soul level and experience returned after equipping a TunShi. It then notifies
 * combat views and rechecks all up and red-point data.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 装备噬魂兽.
/// </summary>
class GC_EquipTunShi_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_EquipTunShi_Ret vResponse = msg as GC_SearchFriend_Ret.GC_EquipTunShi_Ret;
        if (vResponse == null)
            return;
        var vStarSoulData = GameManager.gameManager.PlayerDataPool.StarSoulData;
        if (vStarSoulData == null)
            return;
        var vOldLevel = vStarSoulData.Level;
        // The stored values are set before the event so listeners read the new level and
        // experience.
        vStarSoulData.SetLevelAnExp(vResponse.StarSoulLevel, vResponse.StarSoulCurExp);
        CEventManager.Instance.FireEvent(EEventType.ChangeStarSoulInCombat);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
