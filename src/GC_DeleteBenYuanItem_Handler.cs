/*
 * Handles removal of a BenYuan item by GUID. The data pool drops the item first, so the red-point
 * check and the BenYuan view refresh from the updated data. The BenYuanFromBag and BenYuanShowView
 * panels are then closed.
 */
using Lidgren.Network;
using Games;
using Shark;

class GC_DeleteBenYuanItem_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteBenYuanItem vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteBenYuanItem;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BenYuanData.DeleteBenYuanItem(vMsg.ItemGuid);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView);
        UIManager.CloseUI(UIInfo.BenYuanFromBag, true);
        UIManager.CloseUI(UIInfo.BenYuanShowView, true);
    }
}
