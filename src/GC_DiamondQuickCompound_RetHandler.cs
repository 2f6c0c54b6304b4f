/*
 * Two handlers forward quick and normal compound replies unchanged to the matching InlayData
 * method, returning early on a message of another type.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;

class GC_DiamondQuickCompound_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_DiamondQuickCompound_Ret rec = msg as Shark.GC_DispatchEventList.GC_DiamondQuickCompound_Ret;

        if (rec == null)
            return;

        // The whole reply is forwarded; this handler reads none of its fields.
        GameManager.gameManager.PlayerDataPool.InlayData.QuickCompound(rec);
    }
}

class GC_DiamondNormalCompound_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_DiamondNormalCompound_Ret rec = msg as Shark.GC_DispatchEventList.GC_DiamondNormalCompound_Ret;

        if (rec == null)
            return;
        GameManager.gameManager.PlayerDataPool.InlayData.NormalCompound(rec);
    }
}
