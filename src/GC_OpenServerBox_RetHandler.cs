/*
 * Handles replies to opening a server box. Execute switches on the result code: a start notice
 * fires OnOpenServerBox with the seat, and error codes show tips chosen by box type. A ready
 * notice either sends a follow-up open request for special boxes or, for faction boxes, checks the
 * realm advancement id before showing the rewards pool window. That window gets
 * UpdateTreausreBoxUI as its callback with the reply in the parameter array, and the callback
 * fires a faction-specific UI update carrying TragetId.
 */
using Shark;
using Lidgren.Network;

using UnityEngine;
using Games.LogicObj;

public class GC_OpenServerBox_RetHandler
{
    /// <summary>
    /// Callback for UIManager.ShowUI. vParm[0] must be the GC_OpenServerBox_Ret that Execute
    /// packed, and success is not read. Box types other than the two factions fire nothing.
    /// </summary>
    static public void UpdateTreausreBoxUI(bool success, object[] vParm)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenServerBox_Ret rec = vParm[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenServerBox_Ret;

        if (rec.nType == (int)EBoxType.EBT_HUMAN_FACTION)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.UpdateTreausreBoxUI, rec.TragetId);
            return;
        }

        if (rec.nType == (int)EBoxType.EBT_NON_HUMAN_FACTION)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.UpdateNonHumanTreausreBoxUI, rec.TragetId);
            return;
        }
    }

    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenServerBox_Ret rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenServerBox_Ret;

        if (rec == null)
            return;

        // Result values not listed below, including any unknown code, are ignored.
        switch ((ConstDefineErrorCode.EBoxOpenResult)rec.Result)
        {
            case ConstDefineErrorCode.EBoxOpenResult.EBOR_BeginOpen:		// 开始开箱子
                {
                    // 通知更新UI
                    CEventManager.Instance.FireEvent<bool, int>(EEventType.OnOpenServerBox, true, rec.nSeat);
                }
                break;

            case ConstDefineErrorCode.EBoxOpenResult.EBOR_ReadyOpen:				// 程序端自动发送的开箱请求
                {
                    // Special boxes skip the realm gate entirely and answer with a new open
                    // request for the same TragetId.
                    if ((int)EBoxType.EBT_SpecialBox == rec.nType)
                    {
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenServerBox Reqrec = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenServerBox();
                        Reqrec.OpenServerBox = 3;
                        Reqrec.TragetId = rec.TragetId;
                        NetworkSystem.Instance.SendMessage(Reqrec);
                    }
                    else
                    {
                        // Stays false for box types other than the two factions, so those show
                        // neither a tip nor the window.
                        bool bMayOpen = false;
                        switch ((EBoxType)rec.nType)
                        {
                            case EBoxType.EBT_HUMAN_FACTION:
                                {
                                    // Example: an advancement id of 15 is below 19, so a human
                                    // faction box shows a tip, while the same id passes the
                                    // non-human threshold of 10.
                                    if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= 19)
                                    {
                                        bMayOpen = true;
                                    }
                                    else
                                    {
                                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                                            StrDictionary.GetClientDictionaryString("#{1669064}"));
                                    }
                                }
                                break;
                            case EBoxType.EBT_NON_HUMAN_FACTION:
                                {
                                    if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= 10)
                                    {
                                        bMayOpen = true;
                                    }
                                    else
                                    {
                                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                                            StrDictionary.GetClientDictionaryString("#{1669065}"));
                                    }
                                }
                                break;
                        }
                        if (bMayOpen == true)
                        {
                            // The reply object travels to the callback inside the parameter array,
                            // so the window can later fire the update for this box's TragetId.
                            UIManager.ShowUI(UIInfo.TreausreDigBoxRewardsPool, UpdateTreausreBoxUI, new object[] { rec });
                        }
                    }
                }
                break;

            case ConstDefineErrorCode.EBoxOpenResult.EBOR_BoxTypeErr:	// 错误的宝箱类型
                {
                    // Only nType 1 gets its own type-error tip; every other type shares the second
                    // one.
                    if (rec.nType == 1)
                    {
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                            StrDictionary.GetClientDictionaryString("#{3603}"));
                    }
                    else
                    {
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                            StrDictionary.GetClientDictionaryString("#{3604}"));
                    }
                }
                break;

            case ConstDefineErrorCode.EBoxOpenResult.EBOR_KeyNotEnough:	// 钥匙数量不够
                {
                    // A key shortage has three tips: one each for types 1 and 2, and a shared one
                    // for all other types.
                    if (rec.nType == 1)
                    {
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                            StrDictionary.GetClientDictionaryString("#{3605}"));
                    }
                    else if (rec.nType == 2)
                    {
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                            StrDictionary.GetClientDictionaryString("#{3606}"));
                    }
                    else
                    {
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                            StrDictionary.GetClientDictionaryString("#{3607}"));
                    }
                } break;

            case ConstDefineErrorCode.EBoxOpenResult.EBOR_BoxIsOccupied:     // 有人正在开箱子
                {
                    // This tip is shown regardless of box type.
                    CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                            StrDictionary.GetClientDictionaryString("#{11624}"));
                } break;
        }
    }
}
