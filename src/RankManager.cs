/*
 * Requests leaderboard data from the server, routes the reply to UI events, and builds a display
 * string from a pet table row. GetRankList fires a close event for the adjust layer, then sends an
 * ask message with the rank ID and group. OnGetRankList takes the answer and signals whether there
 * is data. It then looks up the rank's table row and uses its ShowType to pick which UI event
 * carries the list. CacheRankeBaseId is the only state, and here it is only reset. GetZuoJiName is
 * static and does not touch the rest.
 */
using System;
using System.Collections.Generic;
using Shark;


public class RankManager
{
    /// <summary>
    /// 记录缓存的排行榜基础ID
    /// </summary>
    public int CacheRankeBaseId
    {
        get;
        set;
    }

    /// <summary>
    /// Sets the cached ID back to -1; no other member of this class reads it.
    /// </summary>
    public void Cleaer()
    {
        CacheRankeBaseId = -1;
    }

    /// <summary>
    /// 排行榜数据请求包
    /// </summary>
    /// <param name="nRankType">排行榜ID</param>
    /// <param name="nGroup">子分组（如果没有可不传，职业，段位等）</param>
    public void GetRankList(int nRankType, int nGroup = 0)
    {
        // The adjust layer is closed before the request is sent, so it closes whether or not a
        // reply arrives.
        CEventManager.Instance.FireEvent(EEventType.UI_CLOSE_RANK_ADJUST_LAYER);

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RankListAsk sendMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RankListAsk();

        sendMsg.Group = nGroup;
        sendMsg.Id = nRankType;

        NetworkSystem.Instance.SendMessage(sendMsg);
    }

    /// <summary>
    /// 接收到排行榜数据
    /// </summary>
    /// <param name="nRankType">排行榜类型</param>
    /// <param name="nGroupId">子类（通常选填，职业，段位等）</param>
    /// <param name="vList">数据列表</param>
    public void OnGetRankList(System.Int32 nRankType, System.Int32 nGroupId, System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> vList)
    {
        // Only a list with two or more entries counts as data; an empty or single-entry list fires
        // the no-data event instead. vList must not be null, since Count is read directly.
        if (vList.Count > 1)
        {
            CEventManager.Instance.FireEvent(EEventType.UI_CLOSE_RANK_ADJUST_LAYER);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.UI_NOT_REANK_DATA);
        }

        Tab_RankBase Rankdata = DataInstance<Tab_RankBase>.Instance.GetDataById(nRankType);

        // An ID with no table row stops here, after the data or no-data event has already fired,
        // so no list event is sent.
        if (null == Rankdata)
        {
            return;
        }
        //  排行榜显示类型（0.玩家等级扩展类型 1.论剑基础类型(个人背景页) 2.橙武（每个职业对应的橙武信息） 3.限宠(全服展示）

        switch (Rankdata.ShowType)
        {
            // Types 0 and 1 share one event that carries only the rank ID and the list; the group
            // ID is dropped.
            case 0:
            case 1:

                CEventManager.Instance.FireEvent<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.UI_RANK_INFO_BASE, nRankType, vList);
                break;
            // Type 2 is the only case that passes the group ID on to the UI.
            case 2:

                CEventManager.Instance.FireEvent<int, int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.UI_RANK_INFO_BASE_LIST, nRankType, nGroupId, vList);
                break;
            // Type 3 sends just the list, with neither rank ID nor group.
            case 3:

                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.UI_RANK_SERVICE_INFO_BASE_LIST, vList);
                break;
            // Any other ShowType sends no list event at all.
            default:
                break;

        }
    }

    public static string GetZuoJiName(Tab_PetBase vPetData)
    {
        string strText = string.Empty;
        // Steps 1 to 15 each add one dictionary string; any other step leaves the prefix empty.
        // vPetData must not be null, since Step is read directly.
        switch (vPetData.Step)
        {
            case 1:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662091}");
                    break;
                }
            case 2:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662092}");
                    break;
                }
            case 3:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662093}");
                    break;
                }
            case 4:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662094}");
                    break;
                }
            case 5:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662095}");
                    break;
                }
            case 6:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662096}");
                    break;
                }
            case 7:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662097}");
                    break;
                }
            case 8:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662098}");
                    break;
                }
            case 9:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662099}");
                    break;
                }
            case 10:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662100}");
                    break;
                }
            case 11:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662101}");
                    break;
                }
            case 12:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662102}");
                    break;
                }
            case 13:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662103}");
                    break;
                }
            case 14:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662104}");
                    break;
                }
            case 15:
                {
                    strText += StrDictionary.GetClientDictionaryString("#{1662105}");
                    break;
                }
            default:
                break;
        }
        // The level follows the prefix with no separator. For example, Step 3 and Level 20 give
        // the step-3 text followed by "Lv.20", while Step 0 and Level 5 give just "Lv.5".
        strText += "Lv." + vPetData.Level;
        return strText;
    }
}
