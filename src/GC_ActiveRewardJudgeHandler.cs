/*
 * Dispatches the server's verdict on an activity reward claim. The message's Type selects the
 * reward kind, and nParam1 carries the result, where 0 means success. Successes mostly fire
 * refresh events or close the related window, while selected failure codes show tips. nParam2
 * carries extra data for some kinds, such as a reward index or a day index. Whatever the Type, an
 * UpdateRedForActivity event is fired at the end.
 */
using System;
using Shark;
using Lidgren.Network;

using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games;
using Games.Item;

public class GC_ActiveRewardJudgeHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveRewardJudge rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveRewardJudge;

        if (rec == null)
            return;

        // Result codes that a case does not handle are ignored silently, apart from the final
        // red-point refresh.
        switch (rec.Type)
        {
            case (int)EActiveRewardType.EIR_LOGIN:
                {
                    if (rec.nParam1 == 0)                   //领奖成功
                    {
                        CEventManager.Instance.FireEvent(EEventType.ServeTime_LoginSuccess);
                    }
                    else if (rec.nParam1 == 2)
                    {
                        // Only the last two decimal digits of the EMD_BagCount mission value are
                        // compared. For example, 205 gives 5, which is at least 3, so the first
                        // tip shows; 301 gives 1 and falls through to the diamond check.
                        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_BagCount)) % 100 >= 3)
                        {
                            CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message, StrDictionary.GetClientDictionaryString("#{8704}"));
                        }
                        else if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)Money.ECoinType.ECT_UnbindDiamond) < 10)
                        {
                            // Reached when the two-digit remainder is under 3 and unbound diamonds
                            // are below 10; when both checks pass, nParam1 of 2 shows nothing.
                            CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message, StrDictionary.GetClientDictionaryString("#{93118}"));
                        }
                    }
                    else if (rec.nParam1 == (int)EActiveRewardResult.EARR_NO_UPLEVELORREALM)
                    {
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message, StrDictionary.GetClientDictionaryString("#{1512}"));
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_ONLINE:
                {
                    if (rec.nParam1 == 0)
                    {
                        CEventManager.Instance.FireEvent(EEventType.ServeTime_OnlineStart);
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_LEVEL:
                {
                    if (rec.nParam1 == 0)
                    {
                        CEventManager.Instance.FireEvent(EEventType.ServeTime_LevelSuccess);
                        // A level success fires both the generic level event and a refresh of the
                        // level reward list.
                        CEventManager.Instance.FireEvent(EEventType.RefreshLevelReward);
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_ONLINENEW:
                {
                    if (rec.nParam1 == 0)
                    {
                        CEventManager.Instance.FireEvent(EEventType.ServeTime_OnlineSuccess);
                        // nParam2 identifies which online reward was granted and is forwarded as
                        // the event argument.
                        CEventManager.Instance.FireEvent<int>(EEventType.ServeTime_OnlineRewardIndex, rec.nParam2);
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_REALMLEVEL:
                {
                    if (rec.nParam1 == 0)
                    {
                        CEventManager.Instance.FireEvent(EEventType.ServeTime_RealmSuccess);
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_CARD:
                {
                    if (rec.nParam1 == 0)
                    {
                        CEventManager.Instance.FireEvent(EEventType.ActiveRewardSuccess);
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_GUILDBLESS:
                {
                    if (rec.nParam1 == 0)                   //领奖成功
                    {
                        // A successful blessing claim closes the Blessing window instead of firing
                        // an event.
                        UIManager.CloseUI(UIInfo.Blessing, true, false, null);
                    }
                    else if (rec.nParam1 == 15)     // 未通过验证
                    {
                        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1512}"));
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_SUMMONPET:
                {
                    if (rec.nParam1 == 0)                   //领奖成功
                    {
                        // A summon-pet success refreshes both pet views before closing the
                        // Summonpet window.
                        CEventManager.Instance.FireEvent(EEventType.UpdateSummonpetView);
                        CEventManager.Instance.FireEvent(EEventType.RefreshSmallPetView);
                        UIManager.CloseUI(UIInfo.Summonpet, true, false, null);
                    }
                    else if (rec.nParam1 == (int)EActiveRewardResult.EARR_BODYPACKFULL)     // 背包已满
                    {
                        // 提示
                        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{36000}"));

                        // Builds a throwaway item with a fixed id only so that PopTip can show its
                        // tooltip alongside the full-bag tip.
                        CItem tItem = new CItem();
                        tItem.ItemId = 150000010;
                        PopTip.Instance.ToPopItemTips(
                                tItem, null,
                                new Vector3(), true, true, true, -1, -1, false, -1);
                    }
                    else if (rec.nParam1 == (int)EActiveRewardResult.EARR_NOT_ENOUGH)       // 礼券未达要求
                    {
                        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{93118}"));
                    }
                    else if (rec.nParam1 == (int)EActiveRewardResult.EARR_NO_UPLEVELORREALM)    //还未提升等级或境界
                    {
                        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1512}"));
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_BLESSRESET:
                {
                    if (rec.nParam1 == 0)
                    {
                        CEventManager.Instance.FireEvent(EEventType.BlessResetSuccess);
                    }
                }
                break;
            case (int)EActiveRewardType.EIR_NEXTDAY_REWARD:
                if (rec.nParam1 == 0)                   //领奖成功
                {
                    // The stored mission value is passed through BitOperator.SetBitFlag with
                    // nParam2 and true, and the returned value replaces it before listeners hear
                    // about that day.
                    GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.EMD_WelfareReceiveFlag,
                        BitOperator.SetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_WelfareReceiveFlag),
                        rec.nParam2, true));
                    CEventManager.Instance.FireEvent<int>(EEventType.ReceiveOneDayFinished, rec.nParam2);
                }
                break;
            default:
                break;
        }
        // Runs after every Type, including unknown ones and failures, because the switch contains
        // no early return.
        CEventManager.Instance.FireEvent(EEventType.UpdateRedForActivity);
    }
}
