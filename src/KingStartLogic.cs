/*
 * Fills the info panel for activity KingActivityId. Awake binds widgets by list position, wires
 * the close and go-to buttons, stores the activity row as the pool's SelectActivityItem and calls
 * InitItem. InitItem renders the name, the join requirement with a met/unmet color, the time text,
 * the introduction and the reward icons. It reads the shared pool value rather than the looked-up
 * row, so a failed lookup shows whatever activity was selected before, or nothing. GetActivityTime
 * turns packed integer time slots into text according to OpenTimeType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games;
using ixlavo;
using ixlavo.hotfix;
using Games.LogicObj;

public class KingStartLogic : ComponentBase
{
    /// <summary>
    /// Matched against Tab_ActivityBase.JoinLimitType; any other value leaves the join label
    /// unchanged.
    /// </summary>
    enum EActivityJoinType
    {
        Type_Level = 0,
        Type_Realm = 1,
    }

    /// <summary>
    /// Indexed by the week digit of a packed time in GetActivityTime. Eight entries make indices 0
    /// through 7 valid, and the first and last use the same string ID.
    /// </summary>
    string[] m_WeekDay = new string[]
    {
        StrDictionary.GetSimpleString(1662012),
        StrDictionary.GetSimpleString(1662013),
        StrDictionary.GetSimpleString(1662014),
        StrDictionary.GetSimpleString(1662015),
        StrDictionary.GetSimpleString(1662016),
        StrDictionary.GetSimpleString(1662017),
        StrDictionary.GetSimpleString(1662018),
        StrDictionary.GetSimpleString(1662012),
    };

    private UILabel m_ActivityName;
    private UILabel m_JoinLimit;
    private UILabel m_TimeLimit;
    private UILabel m_Introduce;
    private GameObject m_GiftItemObj;
    private UIScrollView m_GiftScrollView;
    private UIGrid m_GiftGrid;

    /// <summary>
    /// Also read by MoBaiPanelLogic to check whether this activity is open.
    /// </summary>
    public const int KingActivityId = 46;

    public override void Awake()
    {
        var objlist = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        this.m_ActivityName = objlist[0].GetComponent<UILabel>();
        this.m_JoinLimit = objlist[1].GetComponent<UILabel>();
        this.m_TimeLimit = objlist[2].GetComponent<UILabel>();
        this.m_Introduce = objlist[3].GetComponent<UILabel>();
        this.m_GiftItemObj = objlist[4];
        this.m_GiftScrollView = objlist[5].GetComponent<UIScrollView>();
        this.m_GiftGrid = objlist[6].GetComponent<UIGrid>();


        // Entries 7 and 8 are the close and go-to buttons. Dispose clears these same entries, so
        // both methods depend on this list order.
        objlist[7].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnCloseClick));
        objlist[8].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnGoToClick));

        var Data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(KingStartLogic.KingActivityId);
        if (null != Data)
        {
            GameManager.gameManager.PlayerDataPool.SelectActivityItem = Data;
        }
        InitItem();
    }

    public override void Dispose()
    {
        this.m_ActivityName = null;
        this.m_JoinLimit = null;
        this.m_TimeLimit = null;
        this.m_Introduce = null;
        this.m_GiftItemObj = null;
        this.m_GiftScrollView = null;
        this.m_GiftGrid = null;

        // The buttons were never kept in fields, so the list is fetched again from rootObj to
        // clear them.
        var objlist = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        objlist[7].GetComponent<UIButton>().onClick.Clear();
        objlist[8].GetComponent<UIButton>().onClick.Clear();
    }

    public void OnCloseClick()
    {
        UIManager.CloseUI(UIInfo.KingStartUI);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
    }

    public void OnGoToClick()
    {
        UIManager.CloseUI(UIInfo.KingStartUI);
        // The panel closes before the auto-search path to the fixed point in scene 33 is built.
        AutoSearchPoint searchInfo = new AutoSearchPoint(33, 99.68673f, 69.27522f);
        searchInfo.ChangeSenceType = 2;
        GameManager.gameManager.AutoSearch.BuildPath(searchInfo, true);
        GameManager.AutoFindWayFailedTip();
    }

    public void InitItem()
    {
        Tab_ActivityBase Data = GameManager.gameManager.PlayerDataPool.SelectActivityItem;
        // Nothing is drawn when no activity is selected.
        if (null == Data)
            return;

        this.m_ActivityName.text = Data.Name;

        switch (Data.JoinLimitType)
        {
            case (int)EActivityJoinType.Type_Level:
                // For level limits, the label is the limit followed by a dictionary suffix. Its
                // color depends on whether the player's level is at least the limit, so a limit of
                // 60 at level 60 counts as met.
                this.m_JoinLimit.text = Data.JoinLimit + StrDictionary.GetSimpleString(1662039);
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= Data.JoinLimit)
                {
                    this.m_JoinLimit.color = Utils.GetColorByString("399ff6");
                }
                else
                {
                    this.m_JoinLimit.color = Utils.GetColorByString("ff0a0a");
                }
                break;
            case (int)EActivityJoinType.Type_Realm:
                // For realm limits, JoinLimit is a Tab_AdvancedBase ID. Its name is shown, and the
                // comparison treats any current AdvancedData.ID at or above it as meeting the
                // limit.
                var JoinData = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(Data.JoinLimit);
                this.m_JoinLimit.text = JoinData.Name ;
                if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= Data.JoinLimit)
                {
                    this.m_JoinLimit.color = Utils.GetColorByString("e3d589");
                }
                else
                {
                    this.m_JoinLimit.color = Utils.GetColorByString("c51c3c");
                }
                break;
        }


        this.m_TimeLimit.text = Data.TimeDesc;
        // IntroduceId is wrapped as "#{id}" before being passed to GetClientDictionaryString.
        this.m_Introduce.text = StrDictionary.GetClientDictionaryString("#{" + Data.IntroduceId + "}");

        List<int> AwardList = Data.RewardIDList;
        string item_showtext = "";
        for (int i = 0; i < AwardList.Count; ++i)
        {
            if (AwardList[i] != -1)
            {
                var mData = DataInstance<Tab_CommonItem>.Instance.GetDataById(AwardList[i]);
                if (null != mData)
                {
                    if (i == 0)
                    {
                        item_showtext += "[ffbd00]" + mData.Name;
                    }
                    else
                    {
                        item_showtext += "," + mData.Name;
                    }
                }
            }
           
        }

        // The full list, -1 entries included, goes to UpdateGiftList, which skips them itself.
        UpdateGiftList(AwardList);
    }

    private string GetActivityTime(Tab_ActivityBase vData)
    {
        string str_time = "";
        List<int> OpenTimeList = vData.OpenTimeList;
        List<int> EndTimeList = vData.EndTimeList;
        for (int i = 0; i < OpenTimeList.Count; ++i)
        {
            // Slots are read in pairs from OpenTimeList and EndTimeList by index. A slot with -1
            // on either side is skipped, and each printed slot ends with a newline.
            if (OpenTimeList[i] != -1 && EndTimeList[i] != -1)
            {
                int OpenTime = OpenTimeList[i];
                int EndTime = EndTimeList[i];
                // && binds tighter than ||. This returns the single dictionary string when the
                // type is not 6 and the slot spans 0 to 2359, or when the slot spans 10000 to
                // 72359 under any type. Text from earlier slots is dropped.
                if (vData.OpenTimeType != 6 && OpenTime == 0 && EndTime == 2359 || OpenTime == 10000 && EndTime == 72359)
                {
                    return StrDictionary.GetSimpleString(1662040);
                }
                switch (vData.OpenTimeType)
                {
                    // Type 0 packs a daily time as HHMM: 930 gives hour 9 and minute 30, printed
                    // 09:30. Any part below 10 gets a leading zero.
                    case 0:
                        int OpenHour = OpenTime / 100;
                        int OpenMin = OpenTime % 100;

                        int EndHour = EndTime / 100;
                        int EndMin = EndTime % 100;

                        str_time += OpenHour > 9 ? "" + OpenHour : "0" + OpenHour;
                        str_time += ":";
                        str_time += OpenMin > 9 ? "" + OpenMin : "0" + OpenMin;

                        str_time += "-";

                        str_time += EndHour > 9 ? "" + EndHour : "0" + EndHour;
                        str_time += ":";
                        str_time += EndMin > 9 ? "" + EndMin : "0" + EndMin;
                        str_time += "\n";
                        break;
                    case 1:
                        // Type 1 packs WHHMM: 21830 gives week digit 2, hour 18 and minute 30. The
                        // week digit indexes m_WeekDay, so it must be 0 to 7.
                        int OpenWeek = OpenTime / 10000;
                        int OpenTimeHour = OpenTime % 10000 / 100;
                        int OpenTimeMin = OpenTime % 10000 % 100;

                        int EndWeek = EndTime / 10000;
                        int EndTimeHour = EndTime % 10000 / 100;
                        int EndTimeMin = EndTime % 10000 % 100;
                        // When both ends share a week digit, the day is printed once before the
                        // start time; otherwise each time gets its own day prefix.
                        if (OpenWeek == EndWeek)
                        {
                            str_time += StrDictionary.GetSimpleString(1662027) + this.m_WeekDay[OpenWeek];
                            str_time += OpenTimeHour > 9 ? "" + OpenTimeHour : "0" + OpenTimeHour;
                            str_time += ":";
                            str_time += OpenTimeMin > 9 ? "" + OpenTimeMin : "0" + OpenTimeMin;

                            str_time += "-";

                            str_time += EndTimeHour > 9 ? "" + EndTimeHour : "0" + EndTimeHour;
                            str_time += ":";
                            str_time += EndTimeMin > 9 ? "" + EndTimeMin : "0" + EndTimeMin;
                            str_time += "\n";
                        }
                        else
                        {
                            str_time += StrDictionary.GetSimpleString(1662027) + this.m_WeekDay[OpenWeek];
                            str_time += OpenTimeHour > 9 ? "" + OpenTimeHour : "0" + OpenTimeHour;
                            str_time += ":";
                            str_time += OpenTimeMin > 9 ? "" + OpenTimeMin : "0" + OpenTimeMin;

                            str_time += "-";


                            str_time += StrDictionary.GetSimpleString(1662027) + this.m_WeekDay[EndWeek];
                            str_time += EndTimeHour > 9 ? "" + EndTimeHour : "0" + EndTimeHour;
                            str_time += ":";
                            str_time += EndTimeMin > 9 ? "" + EndTimeMin : "0" + EndTimeMin;
                            str_time += "\n";
                        }
                        break;
                    case 2:
                        // Type 2 splits by digit pairs from the right. The last two digits go
                        // after the colon, the next two to the day, the next two to the month, and
                        // any higher digits to the year. For example, 120345 gives year 0, month
                        // 12, day 3 and 45.
                        int beginYear = OpenTime / 10000 / 100;
                        int beginMonth = OpenTime / 10000 % 100;
                        int beginDay = OpenTime % 10000 / 100;
                        int beginDayTime = OpenTime % 10000 % 100;
                        int endYear = EndTime / 10000 / 100;
                        int endMonth = EndTime / 10000 % 100;
                        int endDay = EndTime % 10000 / 100;
                        int endDayTime = EndTime % 10000 % 100;
                        str_time += beginYear + StrDictionary.GetSimpleString(1662041) + (beginMonth > 9 ? "" + beginMonth : "0" + beginMonth) + StrDictionary.GetSimpleString(1662012);
                        str_time += (beginDay > 9 ? "" + beginDay : "0" + beginDay);
                        str_time += ":";
                        str_time += (beginDayTime > 9 ? "" + beginDayTime : "0" + beginDayTime);

                        str_time += "-";

                        str_time += endYear + StrDictionary.GetSimpleString(1662041) + (endMonth > 9 ? "" + endMonth : "0" + endMonth) + StrDictionary.GetSimpleString(1662012);
                        str_time += (endDay > 9 ? "" + endDay : "0" + endDay);
                        str_time += ":";
                        str_time += (endDayTime > 9 ? "" + endDayTime : "0" + endDayTime);
                        str_time += "\n";
                        break;
                    case 6:
                        // Type 6 overwrites the text with TimeDesc, so the result is TimeDesc once
                        // any slot passes the -1 check.
                        str_time = vData.TimeDesc;
                        break;
                }
            }
        }
        // Empty when no slot passed the check or the type matched no case.
        return str_time;
    }

    private void UpdateGiftList(List<int> vList)
    {
        // A null or empty list returns before clearing, so the icons already in the grid stay.
        if (null == vList || vList.Count <= 0)
            return;

        // Old icons are destroyed before cloning, so repeated calls never stack entries.
        NGUITools.DestroyChildren(this.m_GiftGrid.transform);
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i] == -1)
                continue;

            // Each icon is a clone of the template object parented under the grid. Skipped -1 IDs
            // leave no gap.
            GameObject eve_obj = NGUITools.AddChild(this.m_GiftGrid.gameObject, this.m_GiftItemObj);//通过克隆创建物体	
            UIItemCtrl itemData = CheckAndAddComp<UIItemCtrl>(eve_obj);

            Games.Item.CItem item = new Games.Item.CItem();
            item.ItemId = vList[i];
            // The count is 0, and the get path is turned off on both the item and the control.
            item.ItemCount = 0;
            item.ItemShowGetPath = false;
            itemData.ChangeItem(item);
            itemData.SetShowGetWay(false);
        }
        // Repositioning first lets ResetPosition measure the scroll view against the new grid
        // layout.
        this.m_GiftGrid.Reposition();
        this.m_GiftScrollView.ResetPosition();
    }
}
