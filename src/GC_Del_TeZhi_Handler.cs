/*
 * Removes the TeZhi equipment listed in the message from XingHunData. No event is fired
 * afterwards.
 */
using Lidgren.Network;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_Del_TeZhi_Handler  {
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_Del_TeZhi vMsg = msg as GC_SearchFriend_Ret.GC_Del_TeZhi;
        if (vMsg == null)
            return;
        GameManager.gameManager.PlayerDataPool.XingHunData.DelTeZhiEquip(vMsg.DelList);
    }
}
