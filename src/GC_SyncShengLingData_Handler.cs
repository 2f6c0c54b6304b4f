/*
 * Fills the pet data's ShengLing records from the list in the sync message through
 * FillShengLingData; other message types return before player data is touched.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

public class GC_SyncShengLingData_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncShengLingData data = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncShengLingData;
        if (data == null) 
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PetData.FillShengLingData(data.ShengLingDataList);
    }
}
