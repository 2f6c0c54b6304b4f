/*
 * Handles the response to buying XingHun level-up count. It changes no stored data and only fires
 * four refresh events, so the UI re-reads experience-limit, XingHun, material and extra-item
 * state.
 */
using Lidgren.Network;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_BuyXHLevelUpCount_ReqHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_BuyXHLevelUpCount_Req vMsg = msg as GC_SearchFriend_Ret.GC_BuyXHLevelUpCount_Req;
        if (vMsg == null)
            return;
        CEventManager.Instance.FireEvent(EEventType.ExpLimitInfo);
        CEventManager.Instance.FireEvent(EEventType.XingHunInfo);
        CEventManager.Instance.FireEvent(EEventType.XingHunMaterialInfo);
        CEventManager.Instance.FireEvent(EEventType.ExItemsNotify);
    }
}
