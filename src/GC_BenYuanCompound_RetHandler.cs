/*
 * Handles the BenYuan compound result: the returned item replaces the stored one, red points are
 * rechecked against it, and BenYuanComEquipClear fires after both so listeners see the refreshed
 * data.
 */
using Lidgren.Network;
using Shark;
using Games;

public class GC_BenYuanCompound_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanCompound_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanCompound_Ret;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BenYuanData.RefreshBenYuanItem(vMsg.Item);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        CEventManager.Instance.FireEvent(EEventType.BenYuanComEquipClear);
    }
}
