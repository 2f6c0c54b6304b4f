/*
 * Sets the use count of one backpack item, found by guid, to the server's value; no event is fired
 * here.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;

public class GC_UpdateItemUseCount_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateItemUseCount_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateItemUseCount_Ret;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BackPack.UpdateItemUseCount(re.ItemGuid, re.ItemUseCount);
    }
}
