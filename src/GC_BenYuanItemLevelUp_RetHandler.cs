/*
 * Handles a BenYuan level-up result. The returned item is refreshed in the data pool before the
 * red-point check and the view events, so listeners read the new state. The BenYuanLevelUp event
 * also carries the item itself, and the bag and show panels are closed last.
 */
using Lidgren.Network;
using Games;
using Shark;

class GC_BenYuanItemLevelUp_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanItemLevelUp_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanItemLevelUp_Ret;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BenYuanData.RefreshBenYuanItem(vMsg.Item);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView);
        CEventManager.Instance.FireEvent(EEventType.BenYuanLevelUp, vMsg.Item);//本源强化成功返回
        UIManager.CloseUI(UIInfo.BenYuanFromBag, true);
        UIManager.CloseUI(UIInfo.BenYuanShowView, true);
    }
}
