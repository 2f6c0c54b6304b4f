/*
 * Adds the TeZhi equipment sent by the server to XingHunData and shows a pickup tip, with quantity
 * 1, for each added entry.
 */
using Lidgren.Network;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_Add_TeZhi_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_Add_TeZhi vMsg = msg as GC_SearchFriend_Ret.GC_Add_TeZhi;
        if (vMsg == null)
            return;
        GameManager.gameManager.PlayerDataPool.XingHunData.AddTeZhiEquip(vMsg.TeZhiList);
        // Tips are shown only after all entries are added. An empty list shows none.
        for( int i=0;i<vMsg.TeZhiList.Count;++i)
            MessageTipManager.ShowItemTips(vMsg.TeZhiList[i].Id, 1);
    }
}
