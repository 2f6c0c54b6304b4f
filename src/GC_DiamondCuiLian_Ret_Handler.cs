/*
 * Three small handlers route gem-related replies into player data. Two pass the whole reply to
 * InlayData (CuiLian and ChaiJie), and one passes only a diamond guid and a level to BackPack.
 * Each drops messages of the wrong type and keeps no state of its own.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;
using Games;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Item;

class GC_DiamondCuiLian_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret;
        if (rec == null) return;

        GameManager.gameManager.PlayerDataPool.InlayData.CuiLian(rec);
    }
}

/// <summary>
/// Unlike its neighbours, this handler updates the backpack entry found by DiamondGuid rather than
/// InlayData, forwarding just those two fields.
/// </summary>
class GC_DiamondCuiLianLevelSync_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLianLevelSync rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLianLevelSync;
        if (rec == null) return;
        GameManager.gameManager.PlayerDataPool.BackPack.SyncDiamondCuiLianLevel(rec.DiamondGuid, rec.CuiLianLevel);
    }
}

class GC_DiamondChaiJie_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondChaiJie_Ret rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondChaiJie_Ret;
        if (rec == null) return;

        GameManager.gameManager.PlayerDataPool.InlayData.ChaiJie(rec);
    }
}
