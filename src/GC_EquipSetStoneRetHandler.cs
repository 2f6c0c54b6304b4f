/*
 * Passes a set-stone result, given as component, index and stone, straight to
 * EquipSetStoneManager; nothing else is updated or notified here.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using System;
public class GC_EquipSetStoneRetHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipSetStoneRet re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipSetStoneRet;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.EquipSetStoneManager.UpdateEquipSetStone(re.Component, re.Index, re.Stone);
    }
}
