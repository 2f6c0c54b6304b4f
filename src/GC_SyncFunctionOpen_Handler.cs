/*
 * Applies the server's function-open sync. The stored FunctionOpen data is replaced. Then each ID
 * in FunctionIdList is looked up in the Tab_FunctionBase table and may get a popup, either at once
 * or DelayTime seconds later through the DelayPlay coroutine, plus an event tied to that ID. Both
 * popup paths choose the panel by the same rules: the special invite case first, then IsShowUI,
 * then IsShowTips. The function view refresh and CheckUpAndRedPointData run last, even when no ID
 * was sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lidgren.Network;

using Games.GlobeDefine;
using Shark;
using Games.LogicObj;
using Games;


public class GC_SyncFunctionOpen_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFunctionOpen vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFunctionOpen;
        if (vMsg == null)
            return;
        // The received data replaces the stored FunctionOpen outright by assignment instead of
        // being merged into it.
        GameManager.gameManager.PlayerDataPool.FunctionOpen = vMsg.FunctionOpenData;
        //关闭玩家转职按钮
        if(vMsg.IsCloseChangeJobSpecified && vMsg.IsCloseChangeJob)
        {
            // Both the Specified flag and the value must be true; an absent field counts as not
            // closing.
            CEventManager.Instance.FireEvent(EEventType.UpdateChangeJobUI);
        }
        // Only IDs listed in this message get popups or per-ID events; an empty list skips
        // straight to the refreshes at the end.
        if (vMsg.FunctionIdList.Count > 0)
        {
            List<int> tmplist = vMsg.FunctionIdList;
            for (int i = 0; i < tmplist.Count; i++)
            {
                // An ID with no table row is skipped entirely: it gets no popup, no per-ID event
                // and no guide update.
                Tab_FunctionBase vData = DataInstance<Tab_FunctionBase>.Instance.GetDataById(tmplist[i]);
                if (vData != null)
                {
                    // A DelayTime of -1 shows the popup now. Any other value, 0 included, goes
                    // through DelayPlay, which waits that many seconds, so a row with DelayTime 3
                    // shows its popup about 3 seconds after this message.
                    if (vData.DelayTime == -1)
                    {
                        // The special case applies only when SpecialFuncId is present, equals 1
                        // and equals the current ID. Every other ID in the same message falls
                        // through to the normal IsShowUI and IsShowTips choice.
                        if (vMsg.SpecialFuncIdSpecified)
                        {
                            if (tmplist[i] == vMsg.SpecialFuncId && vMsg.SpecialFuncId == 1)//邀请好友
                            {
                                // In this case RewardFuctionOpenNtf also carries IntParam from the
                                // message. The event is raised inside the callback passed to
                                // ShowUI instead of directly here.
                                UIManager.ShowUI(UIInfo.RewardFuctionOpen, (bool bSync, object[] vParams) =>
                                {
                                    CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.RewardFuctionOpenNtf, vData, vMsg.IntParam);
                                });
                            }
                            else
                            {
                                // IsShowUI takes precedence over IsShowTips; a row with neither
                                // flag set gets no popup at all.
                                if (vData.IsShowUI)
                                {
                                    UIManager.ShowUI(UIInfo.RewardFuctionOpen, (bool bSync, object[] vParams) =>
                                    {
                                        CEventManager.Instance.FireEvent(EEventType.RewardFuctionOpenNtf, vData);
                                    });
                                }
                                else if (vData.IsShowTips)
                                {
                                    UIManager.ShowUI(UIInfo.FunctionUnlockTipPanel, (bool bSync, object[] vParams) =>
                                    {
                                        CEventManager.Instance.FireEvent(EEventType.FunctionUnlockTipNtf, vData);
                                    });
                                }
                            }
                        }
                        else
                        {
                            // Same panel choice as the non-special branch above, used when the
                            // message has no SpecialFuncId.
                            if (vData.IsShowUI)
                            {
                                // Each lambda captures vData, which is declared inside the loop
                                // body, so every callback keeps the row of its own iteration even
                                // if it runs after the loop has moved on.
                                UIManager.ShowUI(UIInfo.RewardFuctionOpen, (bool bSync, object[] vParams) =>
                                {
                                    CEventManager.Instance.FireEvent(EEventType.RewardFuctionOpenNtf, vData);
                                });
                            }
                            else if (vData.IsShowTips)
                            {
                                UIManager.ShowUI(UIInfo.FunctionUnlockTipPanel, (bool bSync, object[] vParams) =>
                                {
                                    CEventManager.Instance.FireEvent(EEventType.FunctionUnlockTipNtf, vData);
                                });
                            }
                        }
                    }
                    else
                    {
                        // tmplist[i] is passed by value, so the coroutine keeps this ID. The ID
                        // events below still fire now, before the delayed popup.
                        StartCoroutineManager.inst.StartCoroutine(DelayPlay(vData, vMsg, tmplist[i]));
                    }
                    // This else-if chain runs for every found row whatever its DelayTime, and each
                    // ID matches at most one branch.
                    if (vData.ID == 39)//竞技场
                    {
                        CEventManager.Instance.FireEvent(EEventType.OpenJingJiChangFunc);
                    }
                    else if (vData.ID == 38)//摆摊
                    {
                        CEventManager.Instance.FireEvent(EEventType.OpenBaiTanFunc);
                    }
                    else if (vData.ID == 40)//钥匙
                    {
                        CEventManager.Instance.FireEvent(EEventType.OpenKeyStoreFunc);
                    }
                    else if (vData.ID == 140)//卡牌面板
                    {
                        // The five card-panel IDs open the same CardPanel and differ only in the
                        // int sent with OpenCardPanelFunc: 140 sends 1, 42 sends 2, 43 sends 3, 64
                        // sends 4 and 44 sends 5.
                        UIManager.ShowUI(UIInfo.CardPanel, (bool bSync, object[] vParam) =>
                        {
                            CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.OpenCardPanelFunc, vData, 1);
                        });
                    }
                    else if (vData.ID == 42)//坐骑
                    {
                        UIManager.ShowUI(UIInfo.CardPanel, (bool bSync, object[] vParam) =>
                        {
                            CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.OpenCardPanelFunc, vData, 2);
                        });
                    }
                    else if (vData.ID == 43)//随从
                    {
                        UIManager.ShowUI(UIInfo.CardPanel, (bool bSync, object[] vParam) =>
                        {
                            CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.OpenCardPanelFunc, vData, 3);
                        });
                    }
                    else if (vData.ID == 44)//小精灵
                    {
                        UIManager.ShowUI(UIInfo.CardPanel, (bool bSync, object[] vParam) =>
                        {
                            CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.OpenCardPanelFunc, vData, 5);
                        });
                    }
                    else if (vData.ID == 64) // 主城坐骑
                    {
                        UIManager.ShowUI(UIInfo.CardPanel, (bool bSync, object[] vParam) =>
                        {
                            CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.OpenCardPanelFunc, vData, 4);
                        });
                    }
                    else if (vData.ID == 51)//自动战斗
                    {
                        // After the auto-combat function is announced, the main player is taken
                        // out of auto combat.
                        CEventManager.Instance.FireEvent(EEventType.OpenAutoCombatFunc);
                        Singleton<ObjManager>.Instance.MainPlayer.LeaveAutoCombat();
                    }
                    else if (vData.ID == 36 || vData.ID == 46 || vData.ID == 50 || vData.ID == 52 || vData.ID == 53 || vData.ID == 54 || vData.ID == 55)//创建角色
                    {
                        // Seven IDs share this one notification.
                        CEventManager.Instance.FireEvent(EEventType.NtfCreateRoleFunction);
                    }
                    else if (vData.ID == 57)//新手船
                    {
                        // ID 57 also fires the two events that IDs 58 and 59 fire on their own,
                        // then UpdateMapTree with false.
                        CEventManager.Instance.FireEvent(EEventType.OpenBeginnerBoatRewardView);
                        CEventManager.Instance.FireEvent(EEventType.NtfBeginnerBoatGetBoat);
                        CEventManager.Instance.FireEvent(EEventType.NtfAlwaysSmallBoatGetBoat);
                        CEventManager.Instance.FireEvent(EEventType.NtfAlwaysBigBoatGetBoat);
                        CEventManager.Instance.FireEvent(EEventType.UpdateMapTree, false);
                    }
                    else if (vData.ID == 58)//常驻小船
                    {
                        CEventManager.Instance.FireEvent(EEventType.NtfAlwaysSmallBoatGetBoat);
                    }
                    else if (vData.ID == 59)//常驻大船
                    {
                        CEventManager.Instance.FireEvent(EEventType.NtfAlwaysBigBoatGetBoat);
                    }
                    else if (vData.ID == 66) // 幻境
                    {
                        CEventManager.Instance.FireEvent(EEventType.OpenHuanJingView);
                    }
                    else if (vData.ID == 45 || vData.ID == 159 || vData.ID == 160) // 正邪，正派，邪道
                    {
                        CEventManager.Instance.FireEvent(EEventType.UpdateChangeJobUI);
                    }
                    else if (vData.ID == 168) // 本源觉醒
                    {
                        // IDs 168, 169 and 170 reuse UpdateBenYuanView, and listeners tell them
                        // apart by the int passed: 0, 1 and 2.
                        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView, 0);
                    }
                    else if (vData.ID == 169) // 升星
                    {
                        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView, 1);
                    }
                    else if (vData.ID == 170) // 分解
                    {
                        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView, 2);
                    }
                    else if (vData.ID == 83) // 变身卡功能
                    {
                        CEventManager.Instance.FireEvent(EEventType.UpdateChangeJobUI);
                    }
                    else if (vData.ID == 193) // 培适红点：添加培适装备背包
                    {
                        // The static flag is set before the event, so any listener that reads it
                        // during the event already sees true.
                        GameManager.PeiShiOpRedPoint = true;
                        CEventManager.Instance.FireEvent(EEventType.UpdatePeiShiEquipBagRedPoint);
                    }
                    else if (vData.ID == 197) // 血脉
                    {
                        CEventManager.Instance.FireEvent(EEventType.OpenBloodOpenFunction);
                    }
                    else if (vData.ID == 177 || vData.ID == 178)
                    {
                    }
                    // Every found row updates the guide's function limit once per ID, including
                    // rows whose popups are delayed.
                    GameManager.gameManager.GuideManager.OnGuideLimitChange(GameDefine_Globe.EGuideActiveType.Func_Limit, vData.ID);//功能开启做引导更新限制
                }
            }
        }
        // These two refreshes run once per message after all IDs, and also when the list is empty.
        CEventManager.Instance.FireEvent(EEventType.UpdateFunctionView);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
    /// <summary>
    /// This is the delayed counterpart of the popup choice in Execute. It waits vData.DelayTime
    /// seconds, then picks the panel by the same rules, comparing nSpecialFuncId, which is the
    /// row's ID from the list, with SpecialFuncId.
    /// </summary>
    static IEnumerator DelayPlay(Tab_FunctionBase vData, GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFunctionOpen vMsg, int nSpecialFuncId)
    {
        // DelayTime is read as seconds, so a row with DelayTime 2 resumes about two seconds after
        // StartCoroutine.
        yield return new WaitForSeconds(vData.DelayTime);
        if (vMsg.SpecialFuncIdSpecified)
        {
            if (nSpecialFuncId == vMsg.SpecialFuncId && vMsg.SpecialFuncId == 1)//邀请好友
            {
                UIManager.ShowUI(UIInfo.RewardFuctionOpen, (bool bSync, object[] vParams) =>
                {
                    CEventManager.Instance.FireEvent<Tab_FunctionBase, int>(EEventType.RewardFuctionOpenNtf, vData, vMsg.IntParam);
                });
            }
            else
            {
                if (vData.IsShowUI)
                {
                    UIManager.ShowUI(UIInfo.RewardFuctionOpen, (bool bSync, object[] vParams) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.RewardFuctionOpenNtf, vData);
                    });
                }
                else if (vData.IsShowTips)
                {
                    UIManager.ShowUI(UIInfo.FunctionUnlockTipPanel, (bool bSync, object[] vParams) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.FunctionUnlockTipNtf, vData);
                    });
                }
            }
        }
        else
        {
            if (vData.IsShowUI)
            {
                UIManager.ShowUI(UIInfo.RewardFuctionOpen, (bool bSync, object[] vParams) =>
                {
                    CEventManager.Instance.FireEvent(EEventType.RewardFuctionOpenNtf, vData);
                });
            }
            else if (vData.IsShowTips)
            {
                UIManager.ShowUI(UIInfo.FunctionUnlockTipPanel, (bool bSync, object[] vParams) =>
                {
                    CEventManager.Instance.FireEvent(EEventType.FunctionUnlockTipNtf, vData);
                });
            }
        }
    }
}
