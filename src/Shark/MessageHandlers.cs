/*
 * Client-side handlers for one group of server replies and syncs. Each Execute casts the incoming
 * object to one nested message type under GC_DispatchEventList.GC_SearchFriend_Ret and returns
 * quietly if the cast fails. It then stores fields on GameManager.gameManager.PlayerDataPool,
 * fires CEventManager events, or opens windows and tips. Where a handler both stores data and
 * fires an event, it stores first, so listeners read the new values. The two treasure handlers
 * keep static item and star lists that are filled before the award window opens and read back by a
 * callback once it is shown. The copy-scene end handlers hand their message to CopySceneEndData
 * instead of acting on it directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Shark;
using Games.Item;
using Lidgren.Network;

namespace Shark
{
    /// <summary>
    /// Handles the result of a treasure draw. RetType 0 is a success carrying one or more items,
    /// and 1 and 2 each show a client dictionary tip.
    /// </summary>
    public class GC_TreasureItemHandler
    {
        /// <summary>
        /// Static list of items from the latest multi-item success. It is cleared and refilled on
        /// each such reply and read later by UpdateShowPanel. A newer reply that arrives before the
        /// callback runs replaces what the callback sends.
        /// </summary>
        public static List<CItem> vItemList = new List<CItem>();
        /// <summary>
        /// Runs in parallel with vItemList, index for index. It holds the equipment StarCount, or
        /// -1 for a non-equipment item. Both lists are appended in the same branch, so their counts
        /// stay equal.
        /// </summary>
        public static List<int> vStarNum = new List<int>();

        public static void Execute(object msg, NetConnection conn)
        {
            // The `as` cast yields null when the object is another message type, and the guard
            // below then ignores the message.
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasureItem_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasureItem_Ret;
            if (vMsg == null)
            {
                return;
            }
            // RetType values other than 0, 1 and 2 match no case and leave everything unchanged.
            switch (vMsg.RetType)
            {
                case 0:
                    // A single item skips the static lists and award window entirely. The event
                    // carries entry 0 of ItemId, EquipItem and ItemCount, plus both money amounts.
                    if (vMsg.ItemId.Count == 1)
                    {
                        CEventManager.Instance.FireEvent(EEventType.TreasureItemSucess,vMsg.ItemId[0],vMsg.EquipItem[0],vMsg.AddTreasureMoney,vMsg.AddRuneMoney,vMsg.ItemCount[0]);
                    }
                    else
                    {
                        // Both lists are cleared first so they describe only this reply, never an
                        // earlier one.
                        vStarNum.Clear();
                        vItemList.Clear();
                        // Example: ItemId [A, B, C], where A is equipment with StarCount 3, B is
                        // an ordinary item, and C has no Tab_CommonItem row. vItemList then gets
                        // two items, and vStarNum becomes [3, -1].
                        for (int vIndex = 0; vIndex < vMsg.ItemId.Count; vIndex++)
                        {
                            // An empty item is the default. It is replaced for equipment and
                            // filled in by id and count otherwise.
                            CItem vItem = new CItem();
                            Tab_CommonItem vItemDefine = DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.ItemId[vIndex]);
                            if (vItemDefine != null)
                            {
                                // Equipment is rebuilt from the full EquipItem entry at the same
                                // index, so its details and star count come from the server data.
                                if (vItemDefine.ClassID == (int)enumClass_ID.CLASS_EQUIP)
                                {
                                    vItem = new CItem(vMsg.EquipItem[vIndex]);
                                    vStarNum.Add(vMsg.EquipItem[vIndex].StarCount);
                                }
                                else
                                {
                                    // Non-equipment items carry only id and count from the
                                    // parallel ItemId and ItemCount lists.
                                    vItem.ItemId = vMsg.ItemId[vIndex];
                                    vItem.ItemCount = vMsg.ItemCount[vIndex];
                                    vStarNum.Add(-1);
                                }
                                // This add sits inside the definition check, so ids with no table
                                // row are dropped from both lists. The result can be shorter than
                                // ItemId.
                                vItemList.Add(vItem);
                            }
                        }
                        // If the award window already exists, its listeners get the event at once.
                        // Otherwise the window is opened, and UpdateShowPanel fires the same event
                        // once it is shown.
                        if (UIManager.GetUIByUIInfo(enumUIConstant.UI_CONSTANT_ITEM_TREASURE_AWARD) != null)
                        {
                            CEventManager.Instance.FireEvent(EEventType.TreasureItemAwardSucess, vItemList, vStarNum, vMsg.AddTreasureMoney, vMsg.AddRuneMoney);
                        }
                        else
                        {
                            // UpdateShowPanel reads the two money values from param[0] and
                            // param[1], in the order they are passed here.
                            UIManager.ShowUI(enumUIConstant.UI_CONSTANT_ITEM_TREASURE_AWARD, UpdateShowPanel, vMsg.AddTreasureMoney, vMsg.AddRuneMoney);
                        }
                        // The shop reset and treasure money events follow the award handling, and
                        // only on the multi-item path.
                        CEventManager.Instance.FireEvent(EEventType.UIBaoKu_ResetShopInfo);
                        CEventManager.Instance.FireEvent(EEventType.TreasureMoneyChange);
                    }
                    break;
                case 1:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{7902}"));
                    break;
                case 2:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{11624}"));
                    break;
            }
        }

        /// <summary>
        /// Fires the award event from the static lists filled by Execute. The params are unboxed
        /// with (int) casts, so they must arrive as boxed ints.
        /// </summary>
        private static void UpdateShowPanel(bool bSuccess, object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.TreasureItemAwardSucess, vItemList, vStarNum, (int)param[0], (int)param[1]);
        }
    }

    /// <summary>
    /// Passes the treasure money from the reply to whoever opens the treasure shop panel.
    /// </summary>
    public class GC_OpenTreasureShopPanelHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureShopPanel_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureShopPanel_Ret;
            if (vMsg == null)
            {
                return;
            }
            // Listeners receive TreasureMoney as the event argument. Nothing is stored in the data
            // pool.
            CEventManager.Instance.FireEvent(EEventType.OpenTreasureShopPanel, vMsg.TreasureMoney);
        }
    }

    /// <summary>
    /// Passes the reply's TreasureValue on to listeners of OpenTreasureItemPanel.
    /// </summary>
    public class GC_OpenTreasureItemPanelHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureItemPanel_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureItemPanel_Ret;
            if (vMsg == null)
            {
                return;
            }
            CEventManager.Instance.FireEvent(EEventType.OpenTreasureItemPanel, vMsg.TreasureValue);
        }
    }

    /// <summary>
    /// Relays the State field from the reply to listeners of the SyncMNFXLeftCount event.
    /// </summary>
    public class GC_MoNengFeiXuStateHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuState vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuState;
            if (vMsg == null)
            {
                return;
            }
            CEventManager.Instance.FireEvent(EEventType.SyncMNFXLeftCount,vMsg.State);
        }
    }

    /// <summary>
    /// Relays the State field to listeners of SyncHTSDStageInfo, without storing it.
    /// </summary>
    public class GC_HuanTianShengDianStageHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShengDianStage vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShengDianStage;
            if (vMsg == null)
            {
                return;
            }
            CEventManager.Instance.FireEvent(EEventType.SyncHTSDStageInfo, vMsg.State);
        }
    }

    /// <summary>
    /// Relays the Stage field to listeners of SyncXLFBStageInfo, without storing it.
    /// </summary>
    public class GC_XiLianFuBenStageHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenStage vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenStage;
            if (vMsg == null)
            {
                return;
            }
            CEventManager.Instance.FireEvent(EEventType.SyncXLFBStageInfo, vMsg.Stage);
        }
    }

    /// <summary>
    /// Hands the end-of-copy message to CopySceneEndData, which takes each end message type through
    /// PushCopySceneEndMsg.
    /// </summary>
    public class GC_XiLianFuBenEndHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(vMsg);
        }
    }

    /// <summary>
    /// Same hand-off as the other end handlers: the whole message goes to CopySceneEndData.
    /// </summary>
    public class GC_TianDaoShengYuanEndHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(vMsg);
        }
    }

    /// <summary>
    /// Hands the end message to CopySceneEndData unchanged.
    /// </summary>
    public class GC_HuanTianShenDianEndHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(vMsg);
        }
    }

    /// <summary>
    /// Like the other end handlers, but it may also update FunctionOpen.
    /// </summary>
    public class GC_MoNengFeiXuEndHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuEnd vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuEnd;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(vMsg);
            // PassIndexSpecified marks whether the optional field was sent. Without it,
            // FunctionOpen keeps its current value instead of taking a default.
            if (vMsg.PassIndexSpecified)
            {
                GameManager.gameManager.PlayerDataPool.FunctionOpen = vMsg.PassIndex;
            }
        }
    }

    public class GC_ShowBloodTipsHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
        }
    }

    /// <summary>
    /// Handles the reply to a renewal request. RetType 0 shows a tip, 1 closes the auto-buy window
    /// and opens another, and 2 applies the renewal.
    /// </summary>
    public class GC_RenewShouHu_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_RenewShouHu_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RenewShouHu_Ret;
            if (vMsg == null)
            {
                return;
            }
            switch (vMsg.RetType)
            {
                case 0:
                    MessageTipManager.ShowTips(93201);
                    break;
                case 1:
                    UIManager.CloseUI(enumUIConstant.UI_CONSTANT_ITEM_AUTO_BUY, true, false, null);
                    UIManager.ShowUI(enumUIConstant.UI_CONSTANT_SYS_SHOUHUTIMEGET);
                    break;
                case 2:
					  {
					    MessageTipManager.ShowTips(93200);
					    UIManager.CloseUI(enumUIConstant.UI_CONSTANT_ITEM_AUTO_BUY, true, false, null);
					    // Looks up the renewed backpack item by the guid in the reply and copies
					    // the server's ActiveTime onto it.
					    Games.Item.CItem vItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(vMsg.EquipItem.ItemGuid);
					    vItem.ActiveTime = vMsg.EquipItem.ActiveTime;
					    // The item is equipped only when component slot 10 of the equip pack is
					    // empty, so an item already in that slot stays.
					    if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(((10))) == null)
					    {
					        Singleton<ObjManager>.Instance.MainPlayer.EquipItemInBackPack(GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(vMsg.EquipItem.ItemGuid));
					    }
					    // Listeners get the guid widened to long and the value 1.
					    CEventManager.Instance.FireEvent(EEventType.ChangeItemBandType, (long)vMsg.EquipItem.ItemGuid, 1);
					}
                    break;
            }
        }
    }

    /// <summary>
    /// Replaces one of the data pool's shop lists according to ShopType. Clear followed by AddRange
    /// leaves each list holding exactly the latest server snapshot. ShopType 3 also replaces the
    /// high and low roll lists. Other ShopType values change nothing.
    /// </summary>
    public class GC_GetFestivalShopItemInfoHandler 
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFestivalShopItemInfo vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFestivalShopItemInfo;
            if (vMsg == null)
            {
                return;
            }
            if (vMsg.ShopType == 1)
            {
                GameManager.gameManager.PlayerDataPool.FestivalShopInfo.Clear();
                GameManager.gameManager.PlayerDataPool.FestivalShopInfo.AddRange(vMsg.ItemList);
            } else if (vMsg.ShopType == 2)
            {
                GameManager.gameManager.PlayerDataPool.SpringFestivalShopInfo.Clear();
                GameManager.gameManager.PlayerDataPool.SpringFestivalShopInfo.AddRange(vMsg.ItemList);
            }
            else if (vMsg.ShopType == 3)
            {
                GameManager.gameManager.PlayerDataPool.XingWenShopInfo.Clear();
                GameManager.gameManager.PlayerDataPool.XingWenShopInfo.AddRange(vMsg.ItemList);
                GameManager.gameManager.PlayerDataPool.HighLuckyRollInfo.Clear();
                GameManager.gameManager.PlayerDataPool.HighLuckyRollInfo.AddRange(vMsg.HighRollList);
                GameManager.gameManager.PlayerDataPool.LowLuckyRollInfo.Clear();
                GameManager.gameManager.PlayerDataPool.LowLuckyRollInfo.AddRange(vMsg.LowRollList);
            }
        }
    }

    /// <summary>
    /// Reacts only when RemainTime is positive. It clears the evaluation, then stores AllTime
    /// before firing ShowBKBossResultUI with the remaining time, so listeners can read both.
    /// </summary>
    public class GC_SLBossBoxTimeHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SLBossBoxTime vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SLBossBoxTime;
            if (vMsg == null)
            {
                return;
            }
            if (vMsg.RemainTime > 0)
            {
                CEventManager.Instance.FireEvent(EEventType.ClearCopyEvaluation);
                GameManager.gameManager.PlayerDataPool.SLBossAllTime = vMsg.AllTime;
                CEventManager.Instance.FireEvent(EEventType.ShowBKBossResultUI, vMsg.RemainTime);
            }
        }
    }

    /// <summary>
    /// Shows a tip and stops when the reply says the activity cannot open. Otherwise it opens the
    /// window.
    /// </summary>
    public class GC_JugleQuestionActHandler 
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_JugleQuestionAct vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_JugleQuestionAct;
            if (vMsg == null)
            {
                return;
            }
            if (!vMsg.bIsCanOpen)
            {
                MessageTipManager.ShowTips(610000);
                return;
            }
            UIManager.ShowUI(enumUIConstant.UI_CONSTANT_WINDOW_KNOW_PAPER);
        }
    }

    /// <summary>
    /// Syncs the copy-scene evaluation in one of two modes, chosen by whether IsEndCopy was sent.
    /// </summary>
    public class GC_Sync_CSEvaluationHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_CSEvaluation vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_CSEvaluation;
            if (vMsg == null)
            {
                return;
            }
            // With IsEndCopy present, the handler only clears the result UI and evaluation, adding
            // the continue-winner UI when IsEndCopy is false. It then returns without reading
            // Evaluation or LeftMillSecs.
            if (vMsg.IsEndCopySpecified)
            {
                if (vMsg.IsEndCopy)
                {
                    CEventManager.Instance.FireEvent(EEventType.ClearCopyResultUI);

                    CEventManager.Instance.FireEvent(EEventType.ClearCopyEvaluation);
                }
                else
                {
                    CEventManager.Instance.FireEvent(EEventType.ClearCopyResultUI);
                    CEventManager.Instance.FireEvent(EEventType.ClearCopyEvaluation);
                    CEventManager.Instance.FireEvent(EEventType.ShowCopySceneContinueWinnerUI);
                }
                return;
            }
            // Both values are stored before any event fires, so EvaluationRecord and the later
            // listeners see this update.
            GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion = vMsg.Evaluation;
            GameManager.gameManager.PlayerDataPool.CopySceneLeftMillSecs = vMsg.LeftMillSecs;

            CEventManager.Instance.FireEvent(EEventType.EvaluationRecord, true);
            // Each optional flag fires its event only when it is both present and true. An absent
            // flag is treated like false.
            if (vMsg.IsUpdateCopySceneStageSpecified)
            {
                if(vMsg.IsUpdateCopySceneStage)
                    CEventManager.Instance.FireEvent(EEventType.UpdateCopySceneStageInfo);
            }

            if (vMsg.IsChangeStageSpecified)
            {
                if(vMsg.IsChangeStage)
                    CEventManager.Instance.FireEvent(EEventType.ChangeCopySceneStageEvent);
            }

            // Fires last, with the remaining milliseconds, after any stage events above.
            CEventManager.Instance.FireEvent(EEventType.ShowCopyEvaluation, vMsg.LeftMillSecs);
        }
    }

    /// <summary>
    /// Stores the level limit in the data pool before telling the level gift UI about it.
    /// </summary>
    public class GC_OpenLevelGiftPanelHandler 
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenLevelGiftPanel_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenLevelGiftPanel_Ret;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.SetLvlGiftLimit(vMsg.LevelLimit);
            CEventManager.Instance.FireEvent(EEventType.UILvlGift_BtnGetLevelLimit, vMsg.LevelLimit);
        }
    }

    /// <summary>
    /// Handles the result of a rune treasure draw with the same award window flow as
    /// GC_TreasureItemHandler. It keeps its own static lists, skips the item table lookup, and
    /// fires no shop or money events.
    /// </summary>
    public class GC_RunesTreasureHandler
    {
        /// <summary>
        /// Static item list for the latest multi-item result. It is rebuilt on each success and
        /// read by this class's UpdateShowPanel.
        /// </summary>
        public static List<CItem> vItemList = new List<CItem>();
        /// <summary>
        /// One -1 per entry in vItemList, since rune results carry no star counts.
        /// </summary>
        public static List<int> vStarNum = new List<int>();

        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_RuensTreasure_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RuensTreasure_Ret;
            if (vMsg == null)
            {
                return;
            }
            switch (vMsg.RetType)
            {
                case 0:
                    if (vMsg.ItemList.Count == 1)
                    {
                        // The single-item event also carries Seat, which the multi-item path does
                        // not pass on.
                        CEventManager.Instance.FireEvent(EEventType.OnGetRunesTreasureSuccess, vMsg.Seat, vMsg.ItemList[0], vMsg.AddTreasureMoney, vMsg.AddRuneMoney);
                    }
                    else
                    {
                        vStarNum.Clear();
                        vItemList.Clear();
                        // Each entry becomes an item with only ItemId set. Every id is kept, as no
                        // table check filters them.
                        for (int vIndex = 0; vIndex < vMsg.ItemList.Count; vIndex++)
                        {
                            CItem vItem = new CItem();
                            vItem.ItemId = vMsg.ItemList[vIndex];
                            vStarNum.Add(-1);
                            vItemList.Add(vItem);
                        }
                        if (UIManager.GetUIByUIInfo(enumUIConstant.UI_CONSTANT_ITEM_TREASURE_AWARD) != null)
                        {
                            CEventManager.Instance.FireEvent(EEventType.TreasureItemAwardSucess, vItemList, vStarNum, vMsg.AddTreasureMoney, vMsg.AddRuneMoney);
                        }
                        else
                        {
                            // The money values come back to UpdateShowPanel as param[0] and
                            // param[1], in this order.
                            UIManager.ShowUI(enumUIConstant.UI_CONSTANT_ITEM_TREASURE_AWARD, UpdateShowPanel, vMsg.AddTreasureMoney, vMsg.AddRuneMoney);
                        }
                    }
                    break;
                case 1:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{7902}"));
                    break;
            }
        }

        /// <summary>
        /// Fires the award event from this class's static lists once the window is shown. The
        /// params must be boxed ints for the casts.
        /// </summary>
        private static void UpdateShowPanel(bool bSuccess, object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.TreasureItemAwardSucess, vItemList, vStarNum, (int)param[0], (int)param[1]);
        }
    }

    /// <summary>
    /// Makes sure the box info window exists before sending it the message.
    /// </summary>
    public class GC_OpenBoxInfoHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo;
            if (vMsg == null)
            {
                return;
            }
            if (UIManager.GetUIByUIInfo(enumUIConstant.UI_CONSTANT_OPEN_BOX_INFO) == null)
            {
                // The lambda captures vMsg, so the event fires with this reply once the window is
                // shown.
                UIManager.ShowUI(enumUIConstant.UI_CONSTANT_OPEN_BOX_INFO, (bool bSuccess, object[] param) =>
                {
                    CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo>(EEventType.OpenBoxInfo, vMsg);
                });
                // This return keeps the event from firing twice, once here and once through the
                // callback.
                return;
            }
            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo>(EEventType.OpenBoxInfo, vMsg);
        }
    }

    public class GC_Recharge_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
        }
    }

    /// <summary>
    /// Handles the reply to an action whose Type picks the reward event (Type 1) or the back event
    /// (any other value). Only RetType 0 has an effect in either branch.
    /// </summary>
    public class GC_ShenQiRenZhu_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShenQiRenZhu_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShenQiRenZhu_Ret;
            if (vMsg == null)
            {
                return;
            }
            if (vMsg.Type == 1)
            {
                switch (vMsg.RetType)
                {
                    case 0:
                        // The reward event carries Index, and then the rate and red point
                        // refreshes follow, as in the other branch.
                        CEventManager.Instance.FireEvent(EEventType.ShenQiRenReward, vMsg.Index);
                        CEventManager.Instance.FireEvent(EEventType.ShenQiRenRate);
                        CEventManager.Instance.FireEvent(EEventType.UIRedPointUpdate_ShenQiRen);
                        break;
                }
            }
            else
            {
                switch (vMsg.RetType)
                {
                    case 0:
                        CEventManager.Instance.FireEvent(EEventType.ShenQiRenBack);
                        CEventManager.Instance.FireEvent(EEventType.ShenQiRenRate);
                        CEventManager.Instance.FireEvent(EEventType.UIRedPointUpdate_ShenQiRen);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Applies a VIP update from the server to the data pool.
    /// </summary>
    public class GC_VipLevelHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_VipLevel vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_VipLevel;
            if (vMsg == null)
            {
                return;
            }
            // The old level is kept because CleanUpChatTimer needs both the previous and the new
            // level.
            int oldVipLvl = GameManager.gameManager.PlayerDataPool.VipLvl;
            GameManager.gameManager.PlayerDataPool.VipExp = vMsg.VipInfo.VIPExp;
            GameManager.gameManager.PlayerDataPool.VipLvl = vMsg.VipInfo.VIPLvl;
            // The stored VipTime is in seconds and CurServerTime in milliseconds, hence the
            // division. The check runs before VipTime is overwritten, so it tests the previous
            // expiry. Example: server time 5,000,000 ms gives 5,000 s, and a stored VipTime of
            // 4,000 opens the window.
            if (GameManager.gameManager.PlayerDataPool.VipTime < ServerTimeHelper.CurServerTime / 1000L)
            {
                UIManager.ShowUI(enumUIConstant.UI_CONSTANT_WINDOW_TRY_YUE_KA);
            }
            GameManager.gameManager.PlayerDataPool.VipTime = vMsg.VipInfo.VIPTime;

            // Time.time is Unity's seconds since startup, handed over together with both VIP
            // levels.
            GameManager.gameManager.ChatManager.CleanUpChatTimer(Time.time, oldVipLvl, vMsg.VipInfo.VIPLvl);
            CEventManager.Instance.FireEvent(EEventType.UpdateAutofightPanelData);
            CEventManager.Instance.FireEvent(EEventType.UIHallVip_VipInfoChanged);
        }
    }

    /// <summary>
    /// Handles the reply to a VIP probation request.
    /// </summary>
    public class GC_VipProbationHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_VipProbation vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_VipProbation;
            if (vMsg == null)
            {
                return;
            }
            // RetType 0 shows a tip and leaves the VIP fields untouched.
            if (vMsg.RetType == 0)
            {
                MessageTipManager.ShowTips(590008);
                return;
            }
            GameManager.gameManager.PlayerDataPool.VipExp = 0;
            GameManager.gameManager.PlayerDataPool.VipLvl = 1;
            GameManager.gameManager.PlayerDataPool.OldVipLvl = 1;
            // The expiry is set locally in seconds. Example: server time 3,000,000 ms gives 3,000
            // + 1,800 = 4,800.
            GameManager.gameManager.PlayerDataPool.VipTime = (ServerTimeHelper.CurServerTime / 1000L) + 1800;
            CEventManager.Instance.FireEvent(EEventType.UIHallVip_VipProbation);
        }
    }

    /// <summary>
    /// Passes the whole reply to the settings manager, which reads the push settings from it.
    /// </summary>
    public class GC_PushSet_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_PushSet_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_PushSet_Ret;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.GameSettingManager.InitPushSetData(vMsg);
        }
    }

    /// <summary>
    /// Sets the active time of one backpack item, found by a fixed item id, to current server time
    /// plus 7,200,000. That offset is in milliseconds, since CurServerTime is divided by 1000
    /// elsewhere to get seconds.
    /// </summary>
    public class GC_ChangeShouHuHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeShouHu vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeShouHu;
            if (vMsg == null)
            {
                return;
            }
            Games.Item.CItem vItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(110010043);
            vItem.ActiveTime = ServerTimeHelper.CurServerTime + 7200000;
        }
    }

    /// <summary>
    /// Maps the result enum of a bag request. Success opens a window, and each error shows its own
    /// dictionary tip. Other values do nothing.
    /// </summary>
    public class GC_BagTreasure_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasure_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasure_Ret;
            if (vMsg == null)
            {
                return;
            }
            switch (vMsg.RetType)
            {
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasuretype.Success:
                    UIManager.ShowUI(enumUIConstant.UI_CONSTANT_SYS_SHOUHUTIMEGET);
                    break;
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasuretype.Err:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{58001}"));
                    break;
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasuretype.Err2:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{58000}"));
                    break;
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasuretype.Err3:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{11666}"));
                    break;
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasuretype.Err4:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{58002}"));
                    break;
            }
        }
    }

    /// <summary>
    /// Stores the day's consumption total from the server as given.
    /// </summary>
    public class GC_TodayConsumptionHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_TodayConsumption vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TodayConsumption;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.TodayConsumption = vMsg.TodayConsumption;
        }
    }

    /// <summary>
    /// Pushes king data to one NPC in the scene. It returns if no character has the ObjId, and
    /// non-NPC characters are left alone.
    /// </summary>
    public class GC_UpdateKingNpcHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateKingNpc vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateKingNpc;
            if (vMsg == null)
            {
                return;
            }

            Games.LogicObj.Obj_Character vCharacter = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(vMsg.ObjId);
            if (vCharacter == null)
            {
                return;
            }

            if (vCharacter is Games.LogicObj.Obj_NPC)
            {
                (vCharacter as Games.LogicObj.Obj_NPC).UpdateKingData(vMsg.KingData);
            }
        }
    }

    /// <summary>
    /// Handles the reply to a YueKa request. Two outcomes store the new stage and refresh UI, and a
    /// full bag opens a window.
    /// </summary>
    public class GC_YueKa_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_YueKa_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YueKa_Ret;
            if (vMsg == null)
            {
                return;
            }

            switch (vMsg.RetType)
            {
                // This case also stores the stage and fires the sync, and additionally shows a tip
                // before the red point refresh.
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_YueKa_RetType.YueKa_RetTypePeopleMore:
                    GameManager.gameManager.PlayerDataPool.YueKaStage = vMsg.YueKaStage;
                    CEventManager.Instance.FireEvent(EEventType.SynicYueKaInfo);
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{38100}"));
                    CEventManager.Instance.FireEvent(EEventType.UIRedPointUpdate_Main);
                    break;
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_YueKa_RetType.YueKa_RetTypeSucceed:
                    GameManager.gameManager.PlayerDataPool.YueKaStage = vMsg.YueKaStage;
                    CEventManager.Instance.FireEvent(EEventType.SynicYueKaInfo);
                    CEventManager.Instance.FireEvent(EEventType.UIRedPointUpdate_Main);
                    break;
                case (int)GC_DispatchEventList.GC_SearchFriend_Ret.GC_YueKa_RetType.YueKa_RetTypeBagFull:
                    UIManager.ShowUI(enumUIConstant.UI_CONSTANT_SYS_SHOUHUTIMEGET);
                    break;
            }
        }
    }

    /// <summary>
    /// Updates two entries of the rank data: the previous rank goes to the slot before RankId, and
    /// the new rank goes to RankId's own slot.
    /// </summary>
    public class GC_UpdateKaiFuPaiHangRankHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateKaiFuPaiHangRank vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateKaiFuPaiHangRank;
            if (vMsg == null)
            {
                return;
            }

            // Slots are RankId - 30, and the previous slot wraps from 30 to 35. Example: RankId 32
            // gives old slot 1 and new slot 2. RankId 30 gives old slot 5 and new slot 0.
            int vOld = vMsg.RankId - 1;
            if (vMsg.RankId == 30)
            {
                vOld = 35;
            }
            GameManager.gameManager.PlayerDataPool.UpdateKaiFuPaiHangRank(vMsg.OldRank, vOld - 30);
            GameManager.gameManager.PlayerDataPool.UpdateKaiFuPaiHangRank(vMsg.Rank, vMsg.RankId - 30);
            CEventManager.Instance.FireEvent(EEventType.QS_KaifuActivityReceiveTime, vMsg.Rank);
        }
    }

    /// <summary>
    /// Hands the full rank list from the reply to the data pool in one call.
    /// </summary>
    public class GC_InitKaiFuPaiHangRankInfoHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitKaiFuPaiHangRankInfo vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitKaiFuPaiHangRankInfo;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.SetKaiFuPaiHangRank(vMsg.RankList);
        }
    }

    /// <summary>
    /// Stores the festival boss data from the reply on the player data pool.
    /// </summary>
    public class GC_SyncFestivalBossDataHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFestivalBossData vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFestivalBossData;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.SetBossInfo(vMsg.BossData);
        }
    }

    /// <summary>
    /// Stores the festival group point data from the reply on the player data pool.
    /// </summary>
    public class GC_SyncFestivalGroupPointHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFestivalGroupPointData vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFestivalGroupPointData;
            if (vMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.SetFesGroupPoint(vMsg.FesGroupPointData);
        }
    }

    /// <summary>
    /// Stores the recharge gift time exactly as the server sent it.
    /// </summary>
    public class GC_UpdateRechargeGiftTimeHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateRechargeGiftTime vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateRechargeGiftTime;
            if (vMsg == null)
            {
                return;
            }

            GameManager.gameManager.PlayerDataPool.RechargeGiftTime = vMsg.Time;
        }
    }

    /// <summary>
    /// Reads no fields from the reply. The successful cast alone triggers the time sync and the
    /// main red point refresh.
    /// </summary>
    public class GC_RechargeGift_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeGift_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeGift_Ret;
            
            if (vMsg == null)
            {
                return;
            }

            CEventManager.Instance.FireEvent(EEventType.UI_YK_SYNIC_TIME);

            CEventManager.Instance.FireEvent(EEventType.UIRedPointUpdate_Main);
        }
    }

    public class GC_SyncReducePkValueTime_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncReducePkValueTime vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncReducePkValueTime;
            if (vMsg == null)
            {
                return;
            }
            // 10,000,000 and 10,000 are the .NET tick counts per second and per millisecond, so
            // the sum is in ticks when the message value is seconds. Example: 3 and 2,000 give
            // 30,000,000 + 20,000,000 = 50,000,000.
            GameManager.gameManager.PlayerDataPool.LastReducePkValueTime = vMsg.LastReducePkValueTime * 10000000 + ServerTimeHelper.CurServerTime * 10000;
        }
    }
}
