/*
 * Routes a YunGou reply by OptType. Type 0 caches the whole reply and opens the shop UI. Type 1
 * passes the reply to a refresh event and clears the YunGou top red point. Type 2 opens the prize
 * list, and type 3 passes the reply on for an info query. Other OptType values do nothing.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_YunGou_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_YunGou_Ret yunGouRetMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YunGou_Ret;
            if (yunGouRetMsg == null)
            {
                return;
            }
            
            switch (yunGouRetMsg.OptType)
            {
                case 0:
                    // The reply is cached before ShowUI, so the pool already holds this reply when
                    // the UI is asked to open.
                    GameManager.gameManager.PlayerDataPool.CacheYunGouData = yunGouRetMsg;
                    UIManager.ShowUI(UIInfo.ShopYunGouUI);
                    break;
                case 1:
                    CEventManager.Instance.FireEvent(EEventType.ET_RefreshYunGouFuwenui, yunGouRetMsg);
                    CEventManager.Instance.FireEvent<int, bool>(EEventType.ET_SetTopRedPointFunState, (int)FuncOpen.EFuncUI.YunGou, false);
                    break;
                case 2:
                    // With no big gift winners, only a tip shows and the prize list is not opened.
                    // Otherwise the reply reaches the list only through the callback given to
                    // ShowUI.
                    if (yunGouRetMsg.BigGiftWinners.Count == 0)
                    {
                        MessageTipManager.ShowTips(1669071);
                        return;
                    }
                    UIManager.ShowUI(UIInfo.ShopYunGouPrizeListUI, delegate(bool bSync, object[] vParams)
                        {
                            CEventManager.Instance.FireEvent(EEventType.ET_OnOpenPrizeListUI, yunGouRetMsg);
                        });
                    break;
                case 3:
                    CEventManager.Instance.FireEvent(EEventType.ET_OnQueryYunGouInfo, yunGouRetMsg);
                    break;
            }
        }
    }
}
