/*
 * Handles a GC_OrderWedding_Ret. Type 1 closes UI 392, opens UI 393 and fires MSG_MarrayEnter with
 * the message's HunLiId; types 2 and 3 show message tips.
 */
using Shark;
using Lidgren.Network;
public class GC_OrderWedding_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OrderWedding_Ret;
        if (vMsg == null)
            return;
        switch (vMsg.Ret_Type)
        {
            case 1:
                UIManager.CloseUI(392);
                // The event is fired from the open callback, so it goes out only when UIManager
                // invokes that callback, and the lambda keeps vMsg alive until then.
                UIManager.ShowUI(393, delegate(bool bSync, object[] vParams)
                {
                    CEventManager.Instance.FireEvent(EEventType.MSG_MarrayEnter, vMsg.HunLiId);
                });
                break;
            case 2:
                MessageTipManager.ShowTips(34567);
                break;
            case 3:
                MessageTipManager.ShowTips(34504);
                break;
        }
    }
}
