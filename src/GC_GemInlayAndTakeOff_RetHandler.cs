/*
 * Inlay and take-off replies are handed whole to InlayData.Inlay and InlayData.TakeOff; each
 * handler only checks the message type.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;

class GC_DiamondInlay_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_DiamondInlay_Ret rec = msg as Shark.GC_DispatchEventList.GC_DiamondInlay_Ret;

        if (rec == null)
            return;

        GameManager.gameManager.PlayerDataPool.InlayData.Inlay(rec);
    }
}

/// <summary>
/// Mirrors the inlay handler for removal replies.
/// </summary>
class GC_DiamondTakeOff_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_DiamondTakeOff_Ret rec = msg as Shark.GC_DispatchEventList.GC_DiamondTakeOff_Ret;

        if (rec == null)
            return;

        GameManager.gameManager.PlayerDataPool.InlayData.TakeOff(rec);
    }
}
