/*
 * Drives one entry in the activity-type list: its name label, its selected highlight and its red
 * dot. InitItem stores the Tab_ActivityType row and chooses a red-dot rule from its Id. Daily,
 * time-limit and festival types build a candidate list from ActiveIDList, and
 * ActivityUtils.CheckCanJoinList narrows that list into vCanJionList. The no-open type checks the
 * whole Tab_ActivityBase table, and the find-reward type scans mission counters. SetSelectTrue and
 * SetSelectFalse only toggle the highlight and the label colour.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using ixlavo.hotfix;
public class ActivityTypeItem : ComponentBase
{
    private UILabel m_NameLabel;
    private GameObject m_RedPoint;
    private GameObject m_Select;
    /// <summary>
    /// These values are compared against Tab_ActivityType.Id in InitItem; Id 5 is matched as a bare
    /// number rather than through this enum.
    /// </summary>
    private enum EActivityType
    {
        Type_Daily = 1,         //日常活动
        Type_TimeLimit = 2,     //限时活动
        Type_Festival = 3,      //大型活动
        Type_NoOpen   = 4,      //未开启活动
        Type_FindReward =7      //找回奖励
    }
    private enum EActivityJoinType
    {
        Type_Level = 0,         //等级
        Type_Realm = 1,         //境界
    }
    /// <summary>
    /// Compared against Tab_ActivityBase.ShowType. A row with any other ShowType matches no case,
    /// so it is treated as not shown.
    /// </summary>
    private enum EActivityShowType
    {
        Type_Level = 0,         //等级
        Type_Realm = 1,         //境界
    }

    private Tab_ActivityType m_Data;
    public Tab_ActivityType ActivityTypeData { get{ return m_Data; } }

    public int Id
    {
        get
        {
            // Returns -1 until InitItem has assigned a row.
            if (m_Data != null)
            {
                return m_Data.Id;
            }
            return -1;
        }
    }

    public override void Awake()
    {

        InitInspector();
    }

    /// <summary>
    /// Objects come by index from the AttributeList on the root: 0 is the name label, 1 the red dot
    /// and 2 the selected highlight.
    /// </summary>
    private void InitInspector()
    {
        List<GameObject> uiObjList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_NameLabel = uiObjList[0].GetComponent<UILabel>();
        m_RedPoint = uiObjList[1];
        m_Select = uiObjList[2];
    }

    public void InitItem(Tab_ActivityType vData)
    {
        m_Data = vData;
        m_NameLabel.text = m_Data.Name;
        // vCanJionList is a field that CheckCanJoinList fills by ref, so it is cleared here to
        // keep repeated InitItem calls from adding to the previous contents.
        vCanJionList.Clear();
        List<Tab_ActivityBase> idList = null;
        switch (m_Data.Id)
        {
            case (int)EActivityType.Type_Daily:        //日常
                idList = GetDailtActivityItemList(vData.ActiveIDList);
                break;
            case (int)EActivityType.Type_TimeLimit:    //限时
                idList = GetTimeLimitActivityItemList(vData.ActiveIDList);
                break;
            case (int)EActivityType.Type_Festival:     //大型
                idList = GetFestivalActivityItemList(vData.ActiveIDList);
                break;
        }

        // Type 7 builds no idList and matches neither later branch, so the value set here is the
        // final one. Ids other than 1, 2, 3, 4, 5 and 7 leave the red dot in whatever state it
        // already had.
        if(m_Data.Id == (int)EActivityType.Type_FindReward) 
        {
            if (FindRedPoint())
            {
                m_RedPoint.SetActive(true);
            }
            else 
            {
                m_RedPoint.SetActive(false);
            }
        }
     
        if (idList != null)
        {
            // The red dot is shown only when the candidates still contain at least one entry after
            // the join check.
            ActivityUtils.CheckCanJoinList(idList, ref vCanJionList);
            if (vCanJionList.Count > 0)
            {
                m_RedPoint.SetActive(true);
            }
            else
            {
                m_RedPoint.SetActive(false);
            }
            return;
        }

        if (vData.Id == (int)EActivityType.Type_NoOpen)     //尚未开启
        {
            // The red dot shows whenever any activity in the whole table is still above the
            // player's show threshold, not just those in this type's ActiveIDList.
            idList = GetShowNoOpenList();
            if (idList.Count > 0)
            {
                m_RedPoint.SetActive(true);
            }
            else
            {
                m_RedPoint.SetActive(false);
            }
            return;
        }

        if (vData.Id == 5)
        {
            m_RedPoint.SetActive(false);
        }
    }
    private bool FindRedPoint() 
    {
        bool isRed = false;
        // The range runs from 751 through 780 inclusive. Any counter with a nonzero remainder mod
        // 100 lights the dot: 1203 gives 3 and counts, 1200 gives 0 and does not. A negative
        // counter such as -5 also counts, because its remainder is -5.
        for (int i = 751; i <= 780; i++) 
        {
            var findRewardCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i);
            if (findRewardCount % 100 != 0)
            {
                isRed = true;
                break;
            }
        }
        return isRed;
    }

    private List<Tab_ActivityBase> GetShowNoOpenList()
    {
        List<Tab_ActivityBase> idList = new List<Tab_ActivityBase>();
        foreach (var value in DataInstance<Tab_ActivityBase>.Instance.GetData())
        {
            var tabInfo = value.Value;
            switch (tabInfo.ShowType)
            {
                // A level row is listed while the player's level is below ShowLevel. A realm row
                // is compared the same way against the realm AdvancedData.ID.
                case (int)EActivityShowType.Type_Level:         //等级显示
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < tabInfo.ShowLevel)
                    {
                        idList.Add(tabInfo);
                    }
                    break;
                case (int)EActivityShowType.Type_Realm:         //境界显示
                    if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID < tabInfo.ShowLevel)
                    {
                        idList.Add(tabInfo);
                    }
                    break;
            }
        }
        return idList;
    }

    /// <summary>
    /// Entries of -1 are skipped. Each remaining id is dropped when its row is missing, has
    /// IsRedPoint off, is refused by CanInsertActivity, belongs to the welfare hall, or is already
    /// in CacheActivityIds. What is left must reach its show threshold.
    /// </summary>
    private List<Tab_ActivityBase> GetDailtActivityItemList(List<int> vIdList)
    {
        List<Tab_ActivityBase> idList = new List<Tab_ActivityBase>();
        for (int i = 0; i < vIdList.Count; i++)
        {
            if (vIdList[i] != -1)
            {
                var tabInfo = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
                if(tabInfo == null) 
                {
                    continue;
                }
                if(!tabInfo.IsRedPoint) 
                {
                    continue;
                }
                if (!ActivityUtils.CanInsertActivity(tabInfo))
                {
                    continue;
                }
                //是否在福利大厅开启
                if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EShutDownFunc.SDFunc_FuLiDaTing)
                    && GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList.Count > 0
                    && GameManager.gameManager.PlayerDataPool.AttrData.Level >= tabInfo.JoinLimit
                    && GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(vIdList[i]))
                {
                    continue;
                }
                if (tabInfo.IsRedPoint)
                {
                    if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(tabInfo.ID))
                    {
                        continue;
                    }
                }

                bool isShow = false;
                switch (tabInfo.ShowType)
                {
                    case (int)EActivityShowType.Type_Level:         //等级显示
                        isShow = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tabInfo.ShowLevel);
                        break;
                    case (int)EActivityShowType.Type_Realm:         //境界显示
                        isShow = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tabInfo.ShowLevel);
                        break;
                }
                if (isShow)
                {
                    idList.Add(tabInfo);
                }              
            }
        }
        return idList;
    }

    /// <summary>
    /// The filters here are the daily ones minus the welfare-hall check, plus
    /// CanJoinAfterSomeDayOpen, followed by a time-slot check.
    /// </summary>
    private List<Tab_ActivityBase> GetTimeLimitActivityItemList(List<int> vIdList)
    {
        List<Tab_ActivityBase> idList = new List<Tab_ActivityBase>();
        for (int i = 0; i < vIdList.Count; i++)
        {
            if (vIdList[i] != -1)
            {
                var tabInfo = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
                if (tabInfo == null 
                    || !tabInfo.IsRedPoint 
                    || GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(tabInfo.ID) 
                    || !ActivityUtils.CanJoinAfterSomeDayOpen(vIdList[i]) 
                    || !ActivityUtils.CanInsertActivity(tabInfo))
                {
                    continue;
                }
                List<bool> list = new List<bool>();
                // Each index j reads EndTimeList[j] as well, so EndTimeList must be at least as
                // long as OpenTimeList. A slot counts only when both of its values differ from -1.
                for (int j = 0; j < tabInfo.OpenTimeList.Count; j++)
                {
                    if (tabInfo.OpenTimeList[j] != -1
                        && tabInfo.EndTimeList[j] != -1)
                    {
                        bool isShow = false;
                        // The show result does not depend on j, so the list is either all true or
                        // all false. isOk therefore means that at least one valid slot exists and
                        // the player meets the threshold.
                        switch (tabInfo.ShowType)
                        {
                            case (int)EActivityShowType.Type_Level:         //等级显示
                                isShow = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tabInfo.ShowLevel);
                                break;
                            case (int)EActivityShowType.Type_Realm:         //境界显示
                                isShow = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tabInfo.ShowLevel);
                                break;
                        }
                        if (isShow)
                        {
                            list.Add(true);
                        }
                        else
                        {
                            list.Add(false);
                        }
                    }
                }
                bool isOk = false;
                for (int k = 0; k < list.Count; k++)
                {
                    if (list[k])
                    {
                        isOk = true;
                        break;
                    }
                    else
                    {
                        isOk = false;
                    }
                }
                // OpenTimeType -1 passes even with no valid slot. OpenTimeType 1 must also open on
                // today's weekday; every other type is added as it stands.
                if (isOk || tabInfo.OpenTimeType == -1)
                {
                    if (tabInfo.OpenTimeType == 1)
                    {
                        if (IsTodayActivity(tabInfo))
                        {
                            idList.Add(tabInfo);
                        }
                    }
                    else
                    {
                        idList.Add(tabInfo);
                    }
                }               
            }
        }
        return idList;
    }

    /// <summary>
    /// Uses the same row, red-dot, cache and insert filters as the daily list, without the
    /// welfare-hall check. A row is added only when the show threshold passes and TimeCheckHelp
    /// reports the PrepareTime fixed time as triggered.
    /// </summary>
    private List<Tab_ActivityBase> GetFestivalActivityItemList(List<int> vIdList)
    {
        List<Tab_ActivityBase> idList = new List<Tab_ActivityBase>();
        for (int i = 0; i < vIdList.Count; i++)
        {
            if (vIdList[i] != -1)
            {
                var tabInfo = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
                if (tabInfo == null)
                {
                    continue;
                }
                if(!tabInfo.IsRedPoint) 
                {
                    continue;
                }
                if (tabInfo.IsRedPoint)
                {
                    if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(tabInfo.ID))
                    {
                        continue;
                    }
                }
                if (!ActivityUtils.CanInsertActivity(tabInfo))
                {
                    continue;
                }
                bool isShow = false;
                switch (tabInfo.ShowType)
                {
                    case (int)EActivityShowType.Type_Level:         //等级显示
                        isShow = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tabInfo.ShowLevel);
                        break;
                    case (int)EActivityShowType.Type_Realm:         //境界显示
                        isShow = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tabInfo.ShowLevel);
                        break;
                }
                if (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EFixedTime, tabInfo.PrepareTime) && isShow)
                {
                    idList.Add(tabInfo);
                }      
            }
        }
        return idList;
    }

    /// <summary>
    /// Filled by ActivityUtils.CheckCanJoinList during InitItem; only its Count is read here.
    /// </summary>
    List<Tab_ActivityBase> vCanJionList = new List<Tab_ActivityBase>();

    private bool IsTodayActivity(Tab_ActivityBase vData)
    {
        // A DateTime tick is 100 ns, so multiplying by 10000 treats CurServerTime as milliseconds.
        DateTime dt = new DateTime(ServerTimeHelper.CurServerTime *(long)10000);
        int nDay;
        // Sunday is 0 in DayOfWeek, so it is remapped to 7, giving days 1 to 7 from Monday to
        // Sunday.
        if (dt.DayOfWeek == 0)
        {
            nDay = 7;
        }
        else
        {
            nDay = (int)dt.DayOfWeek;
        }

        if (vData.OpenTimeType == 0)
        {
            return true;
        }
        else
        {
            List<bool> list = new List<bool>();
            for (int i = 0; i < vData.OpenTimeList.Count; i++)
            {
                if (vData.OpenTimeList[i] != -1)
                {
                    // The weekday is taken as the part of the entry above 10000, so 30930 gives 3,
                    // which means Wednesday. The method returns true when any entry other than -1
                    // matches the day.
                    if (nDay == (vData.OpenTimeList[i]/10000))
                    {
                        list.Add(true);
                    }
                    else
                    {
                        list.Add(false);
                    }
                }
            }

            bool isOk = false;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == true)
                {
                    isOk = true;
                    break;
                }
                else
                {
                    isOk = false;
                }
            }

            return isOk;
        }
    }
    public void SetSelectFalse()
    {
        m_Select.SetActive(false);
        // The unselected and selected states differ only in the highlight object and the hex
        // colour given to the name.
        m_NameLabel.color = Utils.GetColorByString("43596b");
    }
    public void SetSelectTrue()
    {
        m_Select.SetActive(true);
        m_NameLabel.color = Utils.GetColorByString("1c2832");
    }
}
