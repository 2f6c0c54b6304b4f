/*
 * Handles a BenYuan step-up result like the other BenYuan replies: refresh the stored item,
 * recheck red points, fire UpdateBenYuanView, then fire LogicEventBenYuanStepUpRefresh with the
 * item. Unlike the level-up reply, no panel is closed.
 */
using Lidgren.Network;
using Games;
using Shark;

class GC_BenYuanItemStepUp_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanItemStepUp_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanItemStepUp_Ret;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BenYuanData.RefreshBenYuanItem(vMsg.Item);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView);

        CEventManager.Instance.FireEvent(EEventType.LogicEventBenYuanStepUpRefresh, vMsg.Item);
    }
}
