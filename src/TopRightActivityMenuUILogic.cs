/*
 * Drives the top-right strip of activity buttons by reusing a fixed pool of ActivityMenuItem
 * children under one root to show whichever activities are currently available, in SortWeight
 * order. A check pass (EvenyMinuteCheck) runs when the server-time minute changes, on UI enable
 * and on the ACTIVITY_ButtonCheck event. Each pass first lets the Add* methods push fixed or
 * time-windowed activities into m_RunTimeDataList, then appends joinable time-limited table rows,
 * sorts, and binds each entry to an item by its list index. Items parked at (5000,5000) count as
 * free, and RecycleItem parks one and drops its activity from the list. The operations activities
 * 1003–1008 compete for a single slot through m_YunYingActivityList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class TopRightActivityMenuUILogic : ComponentBase
{
    //活动节点
    GameObject m_MenuRoot;

    //ActivityMenuItem实例
    List<ActivityMenuItem> m_ActivityMenuList;

    //运行时数据
    List<Tab_ActivityBase> m_RunTimeDataList;

    //运营活动 独占一个
    List<Tab_ActivityBase> m_YunYingActivityList;

    //记录Update执行的时间
    float m_TotalTime;
    /// <summary>
    /// Minute of server time seen at the last Update; it starts at 0, so the first Update runs a
    /// check unless the server minute is 0.
    /// </summary>
    int nLastMinute;
    private static TopRightActivityMenuUILogic m_Instance;
    /// <summary>
    /// Assigned by Awake, Start and HandleOnEnable; the getter returns m_Instance unchanged, null
    /// included.
    /// </summary>
    public static TopRightActivityMenuUILogic Instance
    {
        get
        {
            return m_Instance != null ? m_Instance : null;
        }
        set
        {
            m_Instance = value;
        }
    }

    /// <summary>
    /// Awake calls this first because the child loop appends to m_ActivityMenuList.
    /// </summary>
    void InitAttr()
    {
        m_ActivityMenuList = new List<ActivityMenuItem>();
        m_RunTimeDataList = new List<Tab_ActivityBase>();
        m_YunYingActivityList = new List<Tab_ActivityBase>();
    }

    void InitInspector()
    {
        // m_MenuRoot comes from slot 0 of the attribute GameObject list, so that list needs at
        // least one entry or the indexing throws.
        List<GameObject> lstObj = GetAttrList().m_lstGameObj;
        m_MenuRoot      = lstObj[0];
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        m_Instance = this;
        m_RunTimeDataList.Clear();

        //根节点挂ActivityMenuItem
        for (int i = 0; i < m_MenuRoot.transform.childCount; i++)
        {
            // Every child of the root gets an ActivityMenuItem and is parked at (5000,5000);
            // GetMenuItem treats y == 5000 as free, so this starting position is what makes the
            // items available for binding.
            ActivityMenuItem script = CheckAndAddComp<ActivityMenuItem>(m_MenuRoot.transform.GetChild(i).gameObject);
            m_ActivityMenuList.Add(script);
            m_ActivityMenuList[i].rootObj.transform.localPosition = new Vector3(5000, 5000, 0);
        }
        // Runs the enable path by hand because the UI_ENABLE listener is registered only
        // afterwards; it registers the four activity listeners and does a first check pass. Start
        // is then called directly, and it only reassigns m_Instance.
        HandleOnEnable(rootObj.name);
        Start();

        // These two listeners live until Dispose and switch the activity listeners on and off as
        // the UI named by rootObj is enabled or disabled.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_DISABLE, HandleOnDisable);
    }

    void Start()
    {
        m_Instance = this;
    }

    public override void Update()
    {
        // Compares only the minute field, so a check fires once per minute change; the stored
        // minute comes from a second read of server time.
        if (nLastMinute != TimeCheckHelp.GetCurServerDateTime().Minute)
        {
            nLastMinute = TimeCheckHelp.GetCurServerDateTime().Minute;
            EvenyMinuteCheck();
        }
    }

    void HandleOnEnable(string str)
    {
        // Events carry a UI name; names that IsEqualObjName rejects are ignored.
        if (IsEqualObjName(str) == false) return;

        m_Instance = this;
        EvenyMinuteCheck();
        CEventManager.Instance.RegisterEvent(EEventType.ACTIVITY_ButtonCheck, EvenyMinuteCheck);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ACTIVITY_PreviewCheck, PreviewCheck);
        CEventManager.Instance.RegisterEvent(EEventType.ACTIVITY_LuckyRoleCheck, AddHunLiMenu);
        CEventManager.Instance.RegisterEvent(EEventType.ACTIVITY_SealCheck, AddSealMenu);
    }
    void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false) return;

        // Removes exactly the four handlers HandleOnEnable registers.
        CEventManager.Instance.UnRegisterEvent(EEventType.ACTIVITY_ButtonCheck, EvenyMinuteCheck);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ACTIVITY_PreviewCheck, PreviewCheck);
        CEventManager.Instance.UnRegisterEvent(EEventType.ACTIVITY_LuckyRoleCheck, AddHunLiMenu);
        CEventManager.Instance.UnRegisterEvent(EEventType.ACTIVITY_SealCheck, AddSealMenu);
    }
    public override void Dispose()
    {
        // Runs the disable path first, so the activity listeners go before the
        // UI_ENABLE/UI_DISABLE listeners that drive them.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_DISABLE, HandleOnDisable);
    }

    /// <summary>
    /// Collects the table rows that pass ActivityUtils.CanInsertActivity, have ActivityType 2 and
    /// are not IDs 49 or 62. Order follows the table's enumeration, and the callers sort
    /// afterwards.
    /// </summary>
    List<Tab_ActivityBase> GetTimeLimitActivity()
    {
        List<Tab_ActivityBase> retList = new List<Tab_ActivityBase>();
        foreach (KeyValuePair<int, Tab_ActivityBase> kvPair in DataInstance<Tab_ActivityBase>.Instance.GetData())
        {
            Tab_ActivityBase data = kvPair.Value;
            if (ActivityUtils.CanInsertActivity(data) && (data.ActivityType == 2 && data.ID != 49 && data.ID != 62))
            {
                retList.Add(data);
            }
        }
        return retList;
    }
    bool YunYingIsContains(int nActivityId)
    {
        // Linear search by ID over the single-slot candidate list; the six candidate adders use it
        // to avoid duplicates while AddYunYingActivity rebuilds the list.
        for (int i = 0; i < m_YunYingActivityList.Count; i++)
        {
            if (m_YunYingActivityList[i].ID == nActivityId)
            {
                return true;
            }
        }
        return false;
    }
    bool IsContains(int nActivityID)
    {
        // Linear search by ID over the displayed list; every add path checks it before appending,
        // so each activity ID appears at most once.
        for (int i = 0; i < m_RunTimeDataList.Count; i++)
        {
            if (m_RunTimeDataList[i].ID == nActivityID)
            {
                return true;
            }
        }
        return false;
    }

    void EvenyMinuteCheck()
    {
        // CheckYunYingActivity goes first so fixed and windowed buttons are in place before
        // time-limited activities are appended. This method never removes anything; entries leave
        // only through RecycleItem or the 1003–1008 strip in AddYunYingActivity. AddHunLiMenu and
        // AddSealMenu call back into this method after adding, and the nested pass stops because
        // the IsContains guard blocks a second add.
        CheckYunYingActivity();
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_ActivityButton))
        {
            List<Tab_ActivityBase> lstActivity = GetTimeLimitActivity();
            for (int i = 0; i < lstActivity.Count; i++)
            {
                if (ActivityUtils.IsCanJoinActivity(lstActivity[i].ID) && IsContains(lstActivity[i].ID) == false)
                {
                    m_RunTimeDataList.Add(lstActivity[i]);
                }
            }
        }

        // Ascending SortWeight: an entry with weight 3 lands before one with weight 7, and its
        // index becomes its position in UpdateActivityList.
        m_RunTimeDataList.Sort(delegate(Tab_ActivityBase left, Tab_ActivityBase right) { return left.SortWeight - right.SortWeight; });
        UpdateActivityList();
    }

    //开始预告的活动
    public void PreviewCheck(int nId)
    {
        // Repeats the first half of EvenyMinuteCheck, then also adds the activity behind broadcast
        // row nId even if it is not joinable yet, so it can be shown as a preview.
        CheckYunYingActivity();
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_ActivityButton))
        {
            List<Tab_ActivityBase> lstActivity = GetTimeLimitActivity();
            for (int i = 0; i < lstActivity.Count; i++)
            {
                if (ActivityUtils.IsCanJoinActivity(lstActivity[i].ID) && IsContains(lstActivity[i].ID) == false)
                {
                    m_RunTimeDataList.Add(lstActivity[i]);
                }
            }
        }

        Tab_LimitActivityBroadcast Temp = DataInstance<Tab_LimitActivityBroadcast>.Instance.GetDataById(nId);
        // nId is a Tab_LimitActivityBroadcast ID mapped to its Tab_ActivityBase through
        // ActivityID; an unknown nId leaves data null, nPreviewItem stays -1, and no item gets the
        // preview flag.
        Tab_ActivityBase data = Temp != null ? DataInstance<Tab_ActivityBase>.Instance.GetDataById(Temp.ActivityID) : null;
        if (Temp != null && data != null && IsContains(data.ID) == false)
        {
            // This path uses the same IsContains guard as elsewhere.
            m_RunTimeDataList.Add(data);
        }

        m_RunTimeDataList.Sort(delegate(Tab_ActivityBase left, Tab_ActivityBase right) { return left.SortWeight - right.SortWeight; });
     

        //寻找需要預告的 item
        int nPreviewItem = -1;
        // Finds the previewed activity's position after sorting; if it sorts to index 2, only the
        // item bound at index 2 gets true.
        for (int i = 0; i < m_RunTimeDataList.Count; i++)
        {
            if (data != null && m_RunTimeDataList[i].ID == data.ID)
            {
                nPreviewItem = i;
                break;
            } 
        }

        // Binds items the way UpdateActivityList does, but passes true for the preview entry;
        // entries with no available item are skipped.
        for (int i = 0; i < m_RunTimeDataList.Count; i++)
        {
            Tab_ActivityBase record = m_RunTimeDataList[i];
            ActivityMenuItem item = GetMenuItem(record.ID);
            if (item == null)
            {
                continue;
            }
            if (nPreviewItem == i)
            {
                item.InitItem(record, i, true);
            }
            else
            {
                item.InitItem(record, i, false);
            }
        }
    }

    void UpdateActivityList()
    {
        // Binds each sorted entry to an item and passes its index i as its position; entries for
        // which GetMenuItem finds no item are skipped.
        for (int i = 0; i < m_RunTimeDataList.Count; i++)
        {
            Tab_ActivityBase record = m_RunTimeDataList[i];
            ActivityMenuItem item = GetMenuItem(record.ID);
            if (item != null)
            {
                item.InitItem(record, i, false);
            }
        }
    }

    ActivityMenuItem GetMenuItem(int nActivityID)
    {
        // First pass: an item already showing this activity (y not 5000 and the same ActivityData
        // ID), so a refresh rebinds it in place rather than taking a new item.
        for (int i = 0; i < m_ActivityMenuList.Count; i++)//查找还有没已经打开的
        {
            ActivityMenuItem vScript = m_ActivityMenuList[i];
            if (vScript.rootObj.transform.localPosition.y != 5000 && vScript.ActivityData != null && vScript.ActivityData.ID == nActivityID)
            {
                return vScript;
            }
        }

        // Second pass: the first parked item whose IsActiveTime is false; null is returned when
        // neither pass finds one.
        for (int i = 0; i < m_ActivityMenuList.Count; i++)//寻找没有打开的,顺序查线可以保证上下位置关系
        {
            ActivityMenuItem vScript = m_ActivityMenuList[i];
            if (vScript.rootObj.transform.localPosition.y == 5000 && vScript.IsActiveTime == false)
            {
                return vScript;
            }
        }
        return null;
    }


    //返回对应回收
    public void RecycleItem(ActivityMenuItem vScript)
    {
        // An item with no bound activity has nothing to release.
        if (vScript.ActivityData == null)
        {
            return;
        }

        int nID = vScript.ActivityData.ID;
        // Because ID 1000 is refused here, no code in this class removes it from m_RunTimeDataList
        // once it is added.
        if (nID == 1000)//活动按钮
        {
            return;
        }

        // Parking at (5000,5000) is what GetMenuItem reads as free; the item is reused once its
        // IsActiveTime is also false.
        vScript.rootObj.transform.localPosition = new Vector3(5000, 5000, 0);
        // Walks backwards so RemoveAt does not skip the element after a removal; every entry with
        // this ID is dropped.
        for (int i = m_RunTimeDataList.Count - 1; i >= 0; i--)
        {
            if (m_RunTimeDataList[i].ID == nID)
            {
                m_RunTimeDataList.RemoveAt(i);
            }
        }
        // With the data cleared, RecycleItem's own null check and AddZhuanZhiBtn's ActivityData
        // check both skip this item until it is bound again.
        vScript.ActivityData = null;

        // Re-sorting and rebinding gives the remaining entries consecutive indexes again.
        m_RunTimeDataList.Sort(delegate(Tab_ActivityBase left, Tab_ActivityBase right) { return left.SortWeight - right.SortWeight; });
        UpdateActivityList();
    }

    public void CheckYunYingActivity()
    {
        // Every add made from here is guarded by IsContains or YunYingIsContains, so repeated
        // passes do not duplicate entries. AddHunLiMenu and AddSealMenu come last and may start a
        // nested EvenyMinuteCheck.
        AddActivityBtn();
        AddZhuanZhiBtn();
        AddZuoJiBaoJiActivity();
        AddFesInvestActivity();
        AddSpringFestivalActivity();
        AddYunGouActivity();
        AddFIFAWordCup();
        AddYunYingActivity();
        AddMergeActivity();
        AddDailyRecharge();

        AddHunLiMenu();
        AddSealMenu();
    }

    public void AddHunLiMenu()
    {
        Dictionary<int, Tab_MarrySceneInfo>.Enumerator ie = DataInstance<Tab_MarrySceneInfo>.Instance.GetData().GetEnumerator();

        // saveTime and now come from the same server time, so startTime and endTime are equal,
        // each the time of day packed as hhmmss (14:05:30 gives 140530). CurServerTime is
        // multiplied by 10,000 because a DateTime tick is 100 ns, which reads the value as
        // milliseconds.
        DateTime saveTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        int startTime = saveTime.Hour * 10000 + saveTime.Minute * 100 + saveTime.Second;
        int endTime = now.Hour * 10000 + now.Minute * 100 + now.Second;

        while (ie.MoveNext())
        {
            Tab_MarrySceneInfo tableData = ie.Current.Value;
            if (tableData != null)
            {
                // Both bounds are strict: with StartTime 120000 and EndTime 130000, 12:30:00
                // (123000) passes but 12:00:00 (120000) does not. Any row whose window matches is
                // enough.
                if (startTime > tableData.StartTime && endTime < tableData.EndTime)
                {
                    Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1011);
                    // After the add, EvenyMinuteCheck re-sorts and rebinds; its nested
                    // CheckYunYingActivity reaches this method again, finds 1011 present and adds
                    // nothing.
                    if (data != null && IsContains(1011) == false)
                    {
                        m_RunTimeDataList.Add(data);
                        //更新下
                        EvenyMinuteCheck();
                    }
                }
            }
        }
    }

    public void AddSealMenu()
    {
        // 1014 has no time or function check; it is added whenever the table holds it, and the
        // follow-up EvenyMinuteCheck lays it out.
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1014);
        if (data != null && IsContains(1014) == false)
        {
            //更新下
            m_RunTimeDataList.Add(data);
            EvenyMinuteCheck();
        }
    }


    public void AddFIFAWordCup()
    {
        //世界杯
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // When ServerOpenDate is later than WorldCupNotActiveTime, 1010 is never added on this
        // path, whatever the current time.
        if (cfg.ServerOpenDate > cfg.WorldCupNotActiveTime)
        {
            return;
        }
        // Half-open window: the begin instant counts and the end instant does not; the DateTime
        // window checks throughout this class use the same [start, end) form.
        if (dateTime >= cfg.WorldCupBeginTime && dateTime < cfg.WorldCupEndTime)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1010);
            if (data != null && IsContains(1010) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }

    public void AddYunYingActivity()
    {
        // Drops all six operations IDs first, so the single slot can move to a different activity
        // when windows open or close.
        for (int i = m_RunTimeDataList.Count - 1; i >= 0; --i)
        {
            if (m_RunTimeDataList[i].ID == 1003 ||
                m_RunTimeDataList[i].ID == 1004 ||
                m_RunTimeDataList[i].ID == 1005 ||
                m_RunTimeDataList[i].ID == 1006 ||
				m_RunTimeDataList[i].ID == 1007||
				m_RunTimeDataList[i].ID == 1008)
            {
                m_RunTimeDataList.RemoveAt(i);
            }
        }
        // The candidate list is rebuilt from scratch on each pass by the six adders below.
        m_YunYingActivityList.Clear();
        AddActivityReCharge();
        AddActivityXianYuShengHui();
        AddActivityTreasurePlace();
        AddJingCaiHuoDong();
        AddTianXingBaoGe();
        AddXianShiQiangGou();
        // Only the lowest-SortWeight candidate is shown: if 1003 has weight 5 and 1006 has weight
        // 2 and both are active, 1006 takes the slot.
        m_YunYingActivityList.Sort(delegate(Tab_ActivityBase left, Tab_ActivityBase right) { return left.SortWeight - right.SortWeight; });
        // An empty candidate list leaves the operations slot out of the strip entirely.
        if (m_YunYingActivityList.Count > 0 && IsContains(m_YunYingActivityList[0].ID) == false)
        {
            m_RunTimeDataList.Add(m_YunYingActivityList[0]);
        }
    }

    public void AddZhuanZhiBtn()
    {
        //转职按钮
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_ZhuanZhiAniamtion))
        {
            // With FO_ZhuanZhiAniamtion open, 1009 is added; otherwise an item bound to 1009 is
            // released.
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1009);
            if (data != null && IsContains(1009) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
        else
        {
            //回收
            ActivityMenuItem vScript = GetMenuItem(1009);
            // GetMenuItem can fall back to a parked item, and the ActivityData check skips one
            // whose data RecycleItem already cleared.
            if (vScript != null && vScript.ActivityData != null)
            {
                RecycleItem(vScript);
            }
        }
    }

    public void AddActivityBtn()
    {
        //活动按钮
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_ActivityButton) == false)
        {
            return;
        }
        // Added only while FO_ActivityButton is open; the same flag gates the time-limited
        // activities in EvenyMinuteCheck and PreviewCheck.
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1000);
        if (data != null && IsContains(1000) == false)
        {
            m_RunTimeDataList.Add(data);
        }
    }

    //显示每日充值
    public bool JugleHasDailyRecharge()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        bool bResult = false;
        if (dateTime >= cfg.DailyRechargeStart && dateTime < cfg.DailyRechargeEnd)
        {
            // Any nonzero value, -1 included, keeps the daily recharge entry inside the window;
            // only 0 hides it.
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)470) != 0)//0未完成 -1可以领取
            {
                bResult = true;
            }
        }
        return bResult;
    }

    public bool JugleMergeRecharge()
    {
        // Each of the three merge checks reports whether server time lies in its [start, end)
        // window; AddMergeActivity shows 1013 if any one of them is true.
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        bool bResult = false;
        if (dateTime >= cfg.MergeReChargeStartTime && dateTime < cfg.MergeReChargeEndTime)
        {
            bResult = true;
        }
        return bResult;
    }

    public bool JugleMergeSignIn()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        bool bResult = false;
        if (dateTime >= cfg.MergeSignInStartTime && dateTime < cfg.MergeSignInEndTime)
        {
            bResult = true;
        }
        return bResult;
    }

    public bool JugleMergeExpOpen()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        bool bResult = false;
        if (dateTime >= cfg.MergeExpAddStartTime && dateTime < cfg.MergeExpAddEndTime)
        {
            bResult = true;
        }
        return bResult;
    }

    public bool JugleHasYunYingAct(int ActivityBaseId)
    {
        // ORs a series of independent windows. A window counts only if the current time lies in it
        // and its configured base ID equals ActivityBaseId, so 1006 is active only while some
        // window configured with 1006 is open.
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime*10000L);
        bool bResult = false;
        if (dateTime >= cfg.ActivityRechargeStart && dateTime < cfg.ActivityRechargeEnd && cfg.RechargeActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.ActivityFireWorksStart && dateTime < cfg.ActivityFireWorksEnd && cfg.FireWorkActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.ActivityAllPeopleStart && dateTime < cfg.ActivityAllPeopleEnd && cfg.AllPeopleActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.ActivityRankStart && dateTime < cfg.ActivityRankEnd && cfg.RankActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.TreasurePlaceStartTime && dateTime < cfg.TreasurePlaceEndTime && cfg.JiuTianActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.OneRechargeStartTime && dateTime < cfg.OneRechargeEndTime && cfg.OneRechargeActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.OneConsumeStartTime && dateTime < cfg.OneConsumeEndTime && cfg.OneConsumeActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.TotalRechargeStartTime && dateTime < cfg.TotalRechargeEndTime && cfg.TotalRechargeActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.TotalConsumeStartTime && dateTime < cfg.TotalConsumeEndTime && cfg.TotalConsumeActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.TianXingBaoGeStartTime && dateTime < cfg.TianXingBaoGeEndTime && cfg.TianXingActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.XianShiQiangGouOpenTime && dateTime < cfg.XianShiQiangGouEndTime && cfg.XianShiActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FestivalSignInStart && dateTime < cfg.FestivalSignInEnd && cfg.SignInActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FestivalMonsterStart && dateTime < cfg.FestivalMonsterEnd && cfg.FesMonsterActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FestivalDropStart && dateTime < cfg.FestivalDropEnd && cfg.FesDropActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FestivalShopStart && dateTime < cfg.FestivalShopEnd && cfg.FesShopActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.SpringFestivalShopStartTime && dateTime < cfg.SpringFestivalShopEndTime && cfg.SpringFestivalShopABId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.LuckyRollStartTime && dateTime < cfg.LuckyRollEndTime && cfg.LuckyRollABId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FesCarnivalStartTime && dateTime < cfg.FesCarnivalEndTime && cfg.FesCarnicalActBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FesRandomShopStartTime && dateTime < cfg.FesRandomShopEndTime && cfg.FesRandomShopActivityBaseId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.FesGroupPointStartTime && dateTime < cfg.FesGroupPointEndTime && cfg.FesGroupPointABId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.ExpAddStartTime && dateTime < cfg.ExpAddEndTime && cfg.ExpAddActivityId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.MergeExpAddStartTime && dateTime < cfg.MergeExpAddEndTime && cfg.MergeExpAddActivityId == ActivityBaseId)
        {
            bResult = true;
        }
        if (dateTime >= cfg.SnowCarvinalStartTime && dateTime < cfg.SnowCarvinalEndTime && cfg.SnowCarvinalABId == ActivityBaseId)
        {
            bResult = true;
        }
        return bResult;
    }

    public void AddActivityReCharge()
    {
        //算一下什么时候开启
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1003);
        // The row is fetched before the window check but used only when the check passes.
        if (JugleHasYunYingAct(1003) == false) return;

        if (data != null && YunYingIsContains(1003) == false)
        {
            //更新下
            m_YunYingActivityList.Add(data);
        }
    }

    public void AddDailyRecharge()
    {
        //算一下什么时候开启
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1012);
        if (JugleHasDailyRecharge() == false) return;

        // Goes straight into m_RunTimeDataList rather than competing for the operations slot.
        if (data != null && IsContains(1012) == false)
        {
            //更新下
            m_RunTimeDataList.Add(data);
        }
    }

    public void AddMergeActivity()
    {
        //算一下什么时候开启
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1013);
        // Skips only when all three merge windows are closed.
        if ((JugleMergeRecharge() == false) && (JugleMergeSignIn() == false) && (JugleMergeExpOpen() == false)) return;

        if (data != null && IsContains(1013) == false)
        {
            //更新下
            m_RunTimeDataList.Add(data);
        }
    }

    public void AddActivityXianYuShengHui()
    {
        //算一下什么时候开启
        if (JugleHasYunYingAct(1004))
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1004);
            // Like the other operations adders, this fills the candidate list and never touches
            // m_RunTimeDataList directly.
            if (data != null && YunYingIsContains(1004) == false)
            {
                //更新下
                m_YunYingActivityList.Add(data);
            }
        }
    }

    public void AddXianShiQiangGou()
    {
        bool bResult = false;
        // JugleHasYunYingAct decides, and the row joins the candidates only if the table has it
        // and it is not already listed.
        bResult = JugleHasYunYingAct(1007);
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1007);
        if(data != null && bResult == true && YunYingIsContains(1007) == false)
        {
            m_YunYingActivityList.Add(data);
        }
    }

    public void AddJingCaiHuoDong()
    {
        bool bResult = false;
        bResult = JugleHasYunYingAct(1008);
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1008);
        if (data != null && bResult == true && YunYingIsContains(1008) == false)
        {
            m_YunYingActivityList.Add(data);
        }
    }

    public void AddTianXingBaoGe()
    {
        bool bResult = false;
        bResult = JugleHasYunYingAct(1006);
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1006);
        if (data != null && bResult == true && YunYingIsContains(1006) == false)
        {
            m_YunYingActivityList.Add(data);
        }
    }

    public void AddActivityTreasurePlace()
    {
        //九天玄女未开启
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_RunTournament))
        {
            return;
        }

        //算一下什么时候开启
        if (JugleHasYunYingAct(1005) == false) return;
        // 1005 needs both FO_RunTournament and an open window before it competes for the slot.
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1005);
        if (data != null&& YunYingIsContains(1005) == false)
        {
            m_YunYingActivityList.Add(data);
        }
    }

    public void AddActivityFireWorks()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // Adds 1004 to m_RunTimeDataList on the fireworks window alone; because AddYunYingActivity
        // strips 1004 on every pass, an entry added here lasts only until the next
        // CheckYunYingActivity.
        if (dateTime >= cfg.ActivityFireWorksStart && dateTime < cfg.ActivityFireWorksEnd)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1004);
            if (data != null && IsContains(1004) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }

    public void AddActivityAllPeople()
    {
        //全民运动会活动
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // Same direct-add pattern for 1005, so the next AddYunYingActivity pass strips it as well.
        if (dateTime >= cfg.ActivityAllPeopleStart && dateTime < cfg.ActivityAllPeopleEnd)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1005);
            if (data != null && IsContains(1005) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }

    public void AddActivityRank()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // Same direct-add pattern for 1006, with the same stripping by AddYunYingActivity.
        if (dateTime >= cfg.ActivityRankStart && dateTime < cfg.ActivityRankEnd)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1006);
            if (data != null && IsContains(1006) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }

    public void AddZuoJiBaoJiActivity()
    {
        //宠物功能未开启
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_Pet))
        {
            return;
        }
        //坐骑暴击活动
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        if (dateTime >= cfg.PetExpCriticalStartTime && dateTime < cfg.PetExpCriticalEndTime)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1001);
            if (data != null && IsContains(1001) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }

    public void AddFesInvestActivity()
    {
        //节庆投资
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // 1015 depends only on the FesInvest window, with no function flag.
        if (dateTime >= cfg.FesInvestStartTime && dateTime < cfg.FesInvestEndTime)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1015);
            if (data != null && IsContains(1015) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }

    public void AddSpringFestivalActivity()//春节活动红包活动
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // 1016 depends only on the red-packet window, with no function flag.
        if (dateTime >= cfg.SpringFestivalRedPacketST && dateTime < cfg.SpringFestivalRedPacketET)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1016);
            if (data != null && IsContains(1016) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }
    public void AddYunGouActivity()
    {
        // 1002 requires FO_YunOpen and the YunGou window.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FO_YunOpen))
        {
            return;
        }
        //夺宝活动
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        if (dateTime >= cfg.YunGouStartTime && dateTime < cfg.YunGouEndTime)
        {
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1002);
            if (data != null && IsContains(1002) == false)
            {
                m_RunTimeDataList.Add(data);
            }
        }
    }
}
