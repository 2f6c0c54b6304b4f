/*
 * Hands the list in a FuLiDaTing data message to the player's FuLiDaTing data through
 * FillFuLiDataList. No event is fired here, and messages of any other type are dropped.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_FuLiDaTingData_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_FuLiDaTingData dataMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_FuLiDaTingData;
            if (dataMsg == null) return;
            GameManager.gameManager.PlayerDataPool.FuLiDaTing.FillFuLiDataList(dataMsg.List);
        }
    }
}
