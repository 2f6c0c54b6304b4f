/*
 * Drives an NGUI activity window with four parts: a column of activity-type tabs, a grid of
 * activity rows grouped into status sections, a daily point bar with reward chests, and buttons
 * that open other UIs. Awake binds widgets from the AttributeList by fixed index, builds the tabs,
 * fills the point bar and chests, and then shows type 1 through InitActivityItemList. Each tab
 * change clears six shared lists and gathers candidate Tab_ActivityBase rows for the chosen type.
 * It then runs ActivityUtils.GetCanJoinList, GetPermanentList, GetNoOpenList and GetDoneList in
 * that order, because the later steps read and prune the lists the earlier ones filled;
 * UpdateActivityItemList then renders the lists. Several counters come from mission data values
 * that pack a refresh stamp and a count into one integer, and the stamp is compared with
 * TimeCheckHelp.CheckRefreshTime to tell whether the count belongs to the current period.
 */
using Games.Item;
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;
namespace alleren
{
    /// <summary>
    /// Component logic for the activity window. Its state is the widget references bound in
    /// InitInspector, the six classification lists declared near the end of the class, the cached
    /// tab id, and today's point value.
    /// </summary>
    public class ActivityUILogic:ComponentBase
    {
        /// <summary>
        /// The widget references below are filled once by InitInspector from the AttributeList, and
        /// every update method uses them. They stay null until Awake has run, which is why
        /// UpdateActivityItemList checks the grid before drawing.
        /// </summary>
        UIScrollView m_ActivityScrollView;
	    UIGrid m_ActivityTypeGrid;
	    GameObject m_ActivityTypeObj;
	    UIScrollView m_ItemScrollView;
	    UIGrid m_ActivityItemGrid;
	    GameObject m_ActivityItemObj;
        GameObject m_RightList;
        GameObject m_RightDown;
        GameObject m_FineReward;
        UISprite m_ActivityPercent;
        GameObject m_GiftParent;
        UIAtlas m_ItemIcon;
        UILabel m_ActivityLabel;
        UILabel m_lblOCTime;
        UISprite m_AddTimeBtn;
        GameObject m_WeekInfo_1;
        GameObject m_WeekInfo_2;
        GameObject m_Sprite_1;
        GameObject m_GoldItem;
        GameObject m_ParentForGoldItem;
        GameObject m_AvatarRedPoint;

        /// <summary>
        /// Today's completed activity points, taken as the low three digits of the
        /// CompleteActivityCount mission value, or 0 when that value belongs to an earlier day.
        /// InitActivityGift and GiftItemBtnOnClick compare it with each tier's RewardPoint.
        /// </summary>
        int m_ActivityValue;
        /// <summary>
        /// Id of the tab whose rows are shown. It starts at -1 so no tab matches until a list is
        /// built, and UpdateActivityItemList renders the today-not-open section only when it equals
        /// Type_TimeLimit.
        /// </summary>
        int m_CacheActivityType;
        /// <summary>
        /// Fill fraction last applied to the point bar by UpdateActivityNum.
        /// </summary>
        float m_Percent;
        int nStage;

	    /// <summary>
	    /// Must run before anything reads m_CacheActivityType, so Awake calls it first.
	    /// </summary>
	    void InitAttr()
	    {
	        m_CacheActivityType = -1;
	    }

	    /// <summary>
	    /// Binds widgets by their position in the root's AttributeList, so the order of
	    /// m_lstGameObj and m_lstUIButton in the prefab must match these indexes. A shorter list
	    /// throws here, before any event is registered.
	    /// </summary>
	    void InitInspector()
	    {
            AttributeList attrList = rootTransform.GetComponent<AttributeList>();
            List<GameObject> aryGo = attrList.m_lstGameObj;
            List<UIButton> aryBtn = attrList.m_lstUIButton;
	        m_ActivityScrollView = aryGo[0].GetComponent<UIScrollView>();
            m_ActivityTypeGrid = aryGo[1].GetComponent<UIGrid>();
            m_ActivityTypeObj = aryGo[2];
            m_ItemScrollView = aryGo[3].GetComponent<UIScrollView>();
            m_ActivityItemGrid = aryGo[4].GetComponent<UIGrid>();
            m_ActivityItemObj = aryGo[5];
            m_RightList = aryGo[6];
            m_RightDown = aryGo[7];
            m_FineReward = aryGo[8];
            m_ActivityPercent = aryGo[9].GetComponent<UISprite>();
            m_GiftParent = aryGo[10];
            m_ActivityLabel = aryGo[12].GetComponent<UILabel>();
            m_lblOCTime = aryGo[13].GetComponent<UILabel>();
            m_AddTimeBtn = aryGo[14].GetComponent<UISprite>();
            m_WeekInfo_1 = aryGo[15];
            m_WeekInfo_2 = aryGo[16];
            m_Sprite_1 = aryGo[17];
            m_GoldItem = aryGo[18];
            m_ParentForGoldItem = aryGo[19];
            m_AvatarRedPoint = aryGo[20];



            // Buttons are bound in list order: close, week plan, step reward, activity avatar,
            // then the time top-up button.
            aryBtn[0].onClick.Add(new EventDelegate(CloseBtnOnClick));
            aryBtn[1].onClick.Add(new EventDelegate(ShowWeekPlanUI));
            aryBtn[2].onClick.Add(new EventDelegate(StepRewardBtnOnClick));
            aryBtn[3].onClick.Add(new EventDelegate(ShowActivityAvatarUI));
            aryBtn[4].onClick.Add(new EventDelegate(AddOCBtnOnClick));
	    }

	    /// <summary>
	    /// Sets up the whole view in one pass. InitInspector comes first because every later call
	    /// touches the widgets it binds. UpdateActivityNum runs before Start, so m_ActivityValue is
	    /// set before rows and chests are drawn. HandleOnEnable is called directly with this view's
	    /// own name, so the per-view events are registered without waiting for an OnEnableUI
	    /// broadcast.
	    /// </summary>
	    public override void Awake()
	    {
            InitAttr();
	        InitInspector();
            UpdateActivityTypeList();
            UpdateActivityNum();
            HandleOnEnable(rootObj.name);
            // These two handlers stay registered for the component's whole lifetime and turn the
            // per-view subscriptions on or off whenever a UI with this name is shown or hidden.
            CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableUI, HandleOnEnable);
            CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableUI, HandleOnDisable);
	        Start();
        }

	    /// <summary>
	    /// Mirrors Awake in reverse. The per-view subscriptions are dropped first, then the global
	    /// enable and disable handlers, so no event reaches this component afterwards.
	    /// </summary>
	    public override void Dispose()
        {
            HandleOnDisable(rootObj.name);
            CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableUI, HandleOnEnable);
            CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableUI, HandleOnDisable);
        }

	    /// <summary>
	    /// Shows the daily tab (type 1) by default, adds the currency widget and prints the
	    /// remaining time. InitGold adds a new child on each call, so Start must run only once per
	    /// instance.
	    /// </summary>
	    void Start()
	    {
            InitActivityItemList(1);
            InitGold();
            UpdateOCTime();
        }

        /// <summary>
        /// Enable events fire for every UI, so the handler returns early unless IsEqualObjName
        /// accepts the name. Otherwise it refreshes the avatar red point and subscribes six events
        /// that matter only while this window is visible. InitCopyScenceLogic passes a type id
        /// straight into InitActivityItemList.
        /// </summary>
        void HandleOnEnable(string str)
        {
            if (!IsEqualObjName(str))
            {
                return;
            }
            // Rechecked on every show, so avatar changes made while the window was hidden appear
            // at once.
            CheckAvatarRedPoint();
            CEventManager.Instance.RegisterEvent<int>(EEventType.OpenUIAndTargetActivity, JumpTargetActivity);
            CEventManager.Instance.RegisterEvent(EEventType.UpdateActivityNum, UpdateActivityNum);
            CEventManager.Instance.RegisterEvent(EEventType.UpdateIDIPStateActivity, UpdateActivityNum);
            CEventManager.Instance.RegisterEvent<int>(EEventType.InitCopyScenceLogic, InitActivityItemList);
            CEventManager.Instance.RegisterEvent(EEventType.StopOfflineTime, UpdateOCTime);
            CEventManager.Instance.RegisterEvent(EEventType.AfterAvatarLevelUp, AfterAvatarLevelUp);
        }

        /// <summary>
        /// Undoes exactly the subscriptions made in HandleOnEnable. The two lists must be edited
        /// together, or a handler stays attached after the window hides.
        /// </summary>
        void HandleOnDisable(string str)
        {
            if (!IsEqualObjName(str))
            {
                return;
            }
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.OpenUIAndTargetActivity, JumpTargetActivity);
            CEventManager.Instance.UnRegisterEvent(EEventType.UpdateActivityNum, UpdateActivityNum);
            CEventManager.Instance.UnRegisterEvent(EEventType.UpdateIDIPStateActivity, UpdateActivityNum);
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.InitCopyScenceLogic, InitActivityItemList);
            CEventManager.Instance.UnRegisterEvent(EEventType.StopOfflineTime, UpdateOCTime);
            CEventManager.Instance.UnRegisterEvent(EEventType.AfterAvatarLevelUp, AfterAvatarLevelUp);
        }

        /// <summary>
        /// Defers the jump to a coroutine started on StartCoroutineManager.inst rather than on this
        /// component.
        /// </summary>
        void JumpTargetActivity(int nActivityID)
        {
            StartCoroutineManager.inst.StartCoroutine(JumpTarget(nActivityID));
        }

        /// <summary>
        /// Waits 0.1 seconds, then switches tabs and selects and scrolls to the row for
        /// nActivityID. Daily activities rebuild type 1 and highlight the first tab; time-limited
        /// ones rebuild type 2 and highlight the second tab. The tab grid order must therefore
        /// place those two types first. Other activity types keep the current list, and an id
        /// missing from the table does nothing.
        /// </summary>
        IEnumerator JumpTarget(int nActivityID)
        {
            yield return new WaitForSeconds(0.1f);
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityID);
            if (data != null)
            {
                switch (data.ActivityType)
                {
                    case (int)EActivityType.Type_Daily:
                        InitActivityItemList(1);
                        // Every tab loses its highlight first, so only the target tab ends up
                        // selected.
                        for (int m = 0; m < m_ActivityTypeGrid.transform.childCount; m++)
                            {
                                GameObject go1 = m_ActivityTypeGrid.transform.GetChild(m).gameObject;
                                ActivityTypeItem item1 = CheckAndAddComp<ActivityTypeItem>(go1, true, null);
                                item1.SetSelectFalse();
                            }
                            ActivityTypeItem item = CheckAndAddComp<ActivityTypeItem>(m_ActivityTypeGrid.transform.GetChild(0).gameObject, true, null);
                            item.SetSelectTrue();
                        break;
                    case (int)EActivityType.Type_TimeLimit:
                        InitActivityItemList(2);
                        for (int n = 0; n < m_ActivityTypeGrid.transform.childCount; n++)
                        {
                            GameObject go2 = m_ActivityTypeGrid.transform.GetChild(n).gameObject;
                            ActivityTypeItem oitem2 = CheckAndAddComp<ActivityTypeItem>(go2, true, null);
                            oitem2.SetSelectFalse();
                        }
                        ActivityTypeItem item2 = CheckAndAddComp<ActivityTypeItem>(m_ActivityTypeGrid.transform.GetChild(1).gameObject, true, null);
                        item2.SetSelectTrue();
                        break;
                }
                // If no row matches, nSelectIndex stays 0 and the view scrolls as it would for the
                // first row. MoveScrollView takes a 1-based position, hence the +1.
                int nSelectIndex = 0;
                for (int i = 0; i < m_ActivityItemGrid.transform.childCount; i++)
                {
                    GameObject go = m_ActivityItemGrid.transform.GetChild(i).gameObject;
                    ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);

                    //设置选中状态设置
                    if (item.Id == nActivityID)
                    {
                        item.SetSelectTrue();
                        nSelectIndex = i;
                        break;
                    }

                }
                MoveScrollView(nSelectIndex + 1);
            }
        }

        /// <summary>
        /// Scrolls the item grid so the nIndex-th row (1-based) is visible, assuming two cells per
        /// grid row: nX is nIndex/2 rounded up, so 5 gives 3 rows. When those rows fit inside the
        /// panel height, the grid is only repositioned and reset to the top. Otherwise the offset
        /// is rows times cellHeight, minus the panel height, plus the soft clip margin; for example
        /// 3*100-250+s gives 50+s. SpringPanel animates the move with strength 1000.
        /// </summary>
        void MoveScrollView(int nIndex)
        {
            int nX = 0;
            if (nIndex % 2 == 0)
            {
                nX = nIndex / 2;
            }
            else
            {
                nX = nIndex / 2 + 1;
            }

            float scrol = 0;
            UIPanel panel = m_ItemScrollView.GetComponent<UIPanel>();
            if (nX * m_ActivityItemGrid.cellHeight < panel.height)
            {
                m_ActivityItemGrid.Reposition();
                m_ItemScrollView.ResetPosition();
                return;
            }

            scrol = (nX * m_ActivityItemGrid.cellHeight) - panel.height + panel.clipSoftness.y - 0;

            SpringPanel.Begin(m_ItemScrollView.gameObject, new Vector3(0, scrol, 0), 1000);
            
        }

        /// <summary>
        /// Returns the Tab_ActivityType rows in dictionary order. Id 5 (Type_Future) is dropped
        /// when GetFutureActivityList is empty, and id 3 (Type_Festival) is dropped when none of
        /// its listed activities pass GetFestivalActivityItemList. Every other type is kept, even
        /// one that would show no rows.
        /// </summary>
        List<Tab_ActivityType> GetActivityTypeList()
        {
            Dictionary<int, Tab_ActivityType> data = DataInstance<Tab_ActivityType>.Instance.GetData();
            List<Tab_ActivityType> vList = new List<Tab_ActivityType>();
            Dictionary<int, Tab_ActivityType>.Enumerator enumerator = data.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Tab_ActivityType itemData = enumerator.Current.Value;
                if (itemData.Id == 5)
                {
                    if (CheckFutureActivity() == 0)
                    {
                        continue;
                    }
                }
                if (itemData.Id == 3)//节日活动
                {
                    if (CheckFestivalActivity(itemData) == 0)
                    {
                        continue;
                    }
                }
                vList.Add(itemData);
            }
            return vList;
        }

        //是否存在未来列表
        int CheckFutureActivity()
        {
            int nNum = GetFutureActivityList().Count;
            return nNum;
        }
        //未来活动
        List<Tab_ActivityBase> GetFutureActivityList()
        {
            List<Tab_ActivityBase> vList = new List<Tab_ActivityBase>();
            Dictionary<int, Tab_ActivityBase> data = DataInstance<Tab_ActivityBase>.Instance.GetData();
            int nLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            int nRealm = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID;
            Dictionary<int, Tab_ActivityBase>.Enumerator enumerator = data.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Tab_ActivityBase itemData = enumerator.Current.Value;
                if (itemData.ID == 50 || itemData.ID == 63)
                    continue;
                if (itemData.ActivityType == -1) continue;

                switch (itemData.ShowType)
                {
                    case (int)EActivityShowType.Type_Level:
                        if (itemData.JoinLimit > nLevel)
                        {
                            vList.Add(itemData);
                        }
                        break;
                    case (int)EActivityShowType.Type_Realm:
                        if (itemData.JoinLimit > nRealm)
                        {
                            vList.Add(itemData);
                        }
                        break;
                    case (int)EActivityShowType.Type_ChangeJob:
                        // Only the last decimal digit of ChangeJobId is compared; for example,
                        // 1023 is treated as 3.
                        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < itemData.JoinLimit)
                        {
                            vList.Add(itemData);
                        }
                        break;
                }
            }
            enumerator.Dispose();

            ActivityItemCompare itemCompare = new ActivityItemCompare();
            vList.Sort(itemCompare);
            return vList;
        }

        /// <summary>
        /// Like CheckFutureActivity, this returns a count used as a flag: 0 hides the festival tab.
        /// </summary>
        int CheckFestivalActivity(Tab_ActivityType vTypeDate)
        {
            int nNum = GetFestivalActivityItemList(vTypeDate.ActiveIDList).Count;
            return nNum;
        }

        /// <summary>
        /// Rebuilds the tab column from scratch. Existing ActivityTypeItem children are destroyed
        /// and one child is created per type. Clicks on id 6 (Type_CopyScene) go to
        /// CopySceneItemBtnOnClick and all others go to ActivityTypeBtnOnClick. onClick is assigned
        /// rather than added, so each tab has exactly one handler.
        /// </summary>
        void UpdateActivityTypeList()
        {
            ComponetFactory.Inst.DestroyChildren<ActivityTypeItem>(m_ActivityTypeGrid.gameObject, null);
            List<Tab_ActivityType> dailyList = GetActivityTypeList();
            if (dailyList != null && dailyList.Count > 0)
            {
                GameObject go = null;
                ActivityTypeItem item = null;
                for (int i = 0; i < dailyList.Count; i++)
                {
                    go = NGUITools.AddChild(m_ActivityTypeGrid.gameObject, m_ActivityTypeObj);
                    item = CheckAndAddComp<ActivityTypeItem>(go, true, null);
                    item.InitItem(dailyList[i]);

                    if (dailyList[i].Id != 6)
                    {
                        UIEventListener.Get(go).onClick=ActivityTypeBtnOnClick;

                    }
                    else
                    {
                        UIEventListener.Get(go).onClick=CopySceneItemBtnOnClick;
                    }
                }
            }

            // Reposition lays out the newly added children, and ResetPosition scrolls the tab list
            // back to its start.
            m_ActivityTypeGrid.Reposition();
            m_ActivityScrollView.ResetPosition();
        }

        /// <summary>
        /// Tab handler for Type_CopyScene. It shows the right-hand panels, hides m_FineReward and
        /// moves the highlight to the clicked tab. It then lists that type's activities without the
        /// status classification used by the other tabs.
        /// </summary>
        void CopySceneItemBtnOnClick(GameObject vGo)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            m_RightList.SetActive(true);
            m_RightDown.SetActive(true);
            m_WeekInfo_1.SetActive(true);
            m_WeekInfo_2.SetActive(true);
            m_Sprite_1.SetActive(true);
            m_FineReward.SetActive(false);
            for (int i = 0; i < m_ActivityTypeGrid.transform.childCount; i++)
            {
                GameObject go = m_ActivityTypeGrid.transform.GetChild(i).gameObject;
                ActivityTypeItem item = CheckAndAddComp<ActivityTypeItem>(go, true, null);
                item.SetSelectFalse();
            }

            ActivityTypeItem enventItem = CheckAndAddComp<ActivityTypeItem>(vGo, true, null);
            enventItem.SetSelectTrue();

            Tab_ActivityType vData = enventItem.ActivityTypeData;
            UpdateCopySceneList(vData);
        }

        /// <summary>
        /// Lists every ActiveIDList entry that exists in Tab_ActivityBase, with no level, time or
        /// status filtering, sorted by SortWeight. Rows get category -1. The six classification
        /// lists are not touched, so they still hold the previous tab's data.
        /// </summary>
        void UpdateCopySceneList(Tab_ActivityType vData)
        {
            List<int> activeIdList = vData.ActiveIDList;
            List<Tab_ActivityBase> vList = new List<Tab_ActivityBase>();
            for (int i = 0; i < activeIdList.Count; i++)
            {
                Tab_ActivityBase tabData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(activeIdList[i]);
                if (tabData != null)
                {
                    vList.Add(tabData);
                }
            }
            ActivityItemCompare ActivityCompare = new ActivityItemCompare();
            vList.Sort(ActivityCompare);

            ComponetFactory.Inst.DestroyChildren<ActivityItem>(m_ActivityItemGrid.gameObject, null);
            for (int i = 0; i < vList.Count; i++)
            {
                GameObject go = NGUITools.AddChild(m_ActivityItemGrid.gameObject, m_ActivityItemObj);
                ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                item.InitItem(vList[i],-1);
            }
            m_ActivityItemGrid.Reposition();
            m_ItemScrollView.ResetPosition();
        }

        /// <summary>
        /// Gathers every activity whose ShowLevel the player has not reached, using the ShowType
        /// criterion (level, realm advanced ID or ChangeJobId%10). Only ActivityTypeBtnOnClick uses
        /// it, for tab id 4, where the result replaces vShowNoOpendList outright.
        /// </summary>
        List<Tab_ActivityBase> GetShowNoOpenList()
        {
            List<Tab_ActivityBase> vNoOpenList = new List<Tab_ActivityBase>();

            Dictionary<int, Tab_ActivityBase>.Enumerator enumerator = DataInstance<Tab_ActivityBase>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                Tab_ActivityBase data = enumerator.Current.Value;
                switch (data.ShowType)
                {
                    case (int)EActivityShowType.Type_Level:
                        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < data.ShowLevel)
                        {
                            vNoOpenList.Add(data);
                        }
                        break;
                    case (int)EActivityShowType.Type_Realm:
                        if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID < data.ShowLevel)
                        {
                            vNoOpenList.Add(data);
                        }
                        break;
                    case (int)EActivityShowType.Type_ChangeJob:
                        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < data.ShowLevel)
                        {
                            vNoOpenList.Add(data);
                        }
                        break;
                }
            }

            return vNoOpenList;
        }

        /// <summary>
        /// Rebuilds the row list for a tab id; the only tab visual it changes is the first tab's
        /// highlight. The six lists are cleared before fetching because GetDailtActivityItemList
        /// adds to vShowNoOpendList as a side effect. Only ids 1, 2 and 3 have a fetch branch.
        /// </summary>
        void InitActivityItemList(int nTypeID)
        {
            Tab_ActivityType data = DataInstance<Tab_ActivityType>.Instance.GetDataById(nTypeID);
            vCanJionList.Clear();
            vPermanentList.Clear();
            vNoOpenList.Clear();
            vDoneList.Clear();
            vShowNoOpendList.Clear();
            vTodayNoOpenList.Clear();

	        List<Tab_ActivityBase> vList = null;
	        switch (data.Id)
	        {
	            case (int) EActivityType.Type_Daily:
	                vList = GetDailtActivityItemList(data.ActiveIDList);
	                break;
	            case (int) EActivityType.Type_TimeLimit:
	                vList = GetTimeLimitActivityItemList(data.ActiveIDList);
	                break;
	            case (int) EActivityType.Type_Festival:
	                vList = GetFestivalActivityItemList(data.ActiveIDList);
	                break;
	        }
            
            // The classifiers run in a fixed order. GetNoOpenList skips rows already in
            // vCanJionList, and GetDoneList prunes vDoneList based on what the earlier steps put
            // in the other lists. Reordering them changes which section a row lands in.
            m_CacheActivityType = data.Id;
            ActivityUtils.GetCanJoinList(vList, ref vCanJionList);
            GetPermanentList(vList, ref vPermanentList, ref vDoneList);
            GetNoOpenList(vList, ref vNoOpenList, ref vTodayNoOpenList);
            GetDoneList(vList, ref vDoneList);

	        // For the daily tab the done list is sorted by DailtActivityCompare here;
	        // UpdateActivityItemList sorts it again by SortWeight.
	        if (data.Id == 1)
            {
                DailtActivityCompare dailtActivityCompare = new DailtActivityCompare();
                vDoneList.Sort(dailtActivityCompare);
            }

            UpdateActivityItemList();

            // Only the first tab's highlight is set here; callers such as JumpTarget clear the
            // other tabs' highlights themselves.
            if (m_ActivityTypeGrid == null || m_ActivityTypeGrid.transform.GetChild(0) == null)
            {
                return;
            }
            ActivityTypeItem item = CheckAndAddComp<ActivityTypeItem>(m_ActivityTypeGrid.transform.GetChild(0).gameObject, true, null);
            item.SetSelectTrue();

	    }

        /// <summary>
        /// Tab handler for every type except 6. It restores the right-hand panels, moves the
        /// highlight, and reruns the fetch-and-classify steps of InitActivityItemList, but it skips
        /// the classifiers when the candidate list is null or empty. Ids 4 and 5 have no fetch
        /// branch, so for them vList stays null and only their special handling below fills the
        /// lists.
        /// </summary>
        void ActivityTypeBtnOnClick(GameObject vGo)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            m_RightList.SetActive(true);
            m_RightDown.SetActive(true);
            m_WeekInfo_1.SetActive(true);
            m_WeekInfo_2.SetActive(true);
            m_Sprite_1.SetActive(true);
            m_FineReward.SetActive(false);
            for (int i = 0; i < m_ActivityTypeGrid.transform.childCount; i++)
            {
                GameObject go = m_ActivityTypeGrid.transform.GetChild(i).gameObject;
                ActivityTypeItem item = CheckAndAddComp<ActivityTypeItem>(go, true, null);
                item.SetSelectFalse();
            }

            ActivityTypeItem enventItem = CheckAndAddComp<ActivityTypeItem>(vGo, true, null);
            enventItem.SetSelectTrue();

            Tab_ActivityType vData = enventItem.ActivityTypeData;
            vCanJionList.Clear();
            vPermanentList.Clear();
            vNoOpenList.Clear();
            vDoneList.Clear();
            vShowNoOpendList.Clear();
            vTodayNoOpenList.Clear();
            List<Tab_ActivityBase> vList = null;
            switch (vData.Id)
            {
                case (int)EActivityType.Type_Daily:
                    vList = GetDailtActivityItemList(vData.ActiveIDList);
                    break;
                case (int)EActivityType.Type_TimeLimit:
                    vList = GetTimeLimitActivityItemList(vData.ActiveIDList);
                    break;
                case (int)EActivityType.Type_Festival:
                    vList = GetFestivalActivityItemList(vData.ActiveIDList);
                    break;
            }
            m_CacheActivityType = vData.Id;
            // With no candidates the classifiers are skipped, and the lists stay as they were just
            // cleared.
            if (vList != null && vList.Count > 0)
            {
                ActivityUtils.GetCanJoinList(vList, ref vCanJionList);
                GetPermanentList(vList, ref vPermanentList, ref vDoneList);
                GetNoOpenList(vList, ref vNoOpenList,ref vTodayNoOpenList);
                GetDoneList(vList, ref vDoneList);

                if (vData.Id == 1)
                {
                    DailtActivityCompare dailtActivityCompare = new DailtActivityCompare();
                    vDoneList.Sort(dailtActivityCompare);
                }
            }
            // Tab 4 shows only vShowNoOpendList, filled from GetShowNoOpenList.
            if (vData.Id == 4)
            {
                vShowNoOpendList = GetShowNoOpenList();
            }
            // Tab 5 keeps only the rows from GetFutureActivityList in the not-open section; the
            // clears ensure no other section shows rows on this tab.
            if (vData.Id == 5)//未来活动
            {
                vCanJionList.Clear();
                vPermanentList.Clear();
                vDoneList.Clear();
                vNoOpenList.AddRange(GetFutureActivityList());
            }

            UpdateActivityItemList();

        }

        /// <summary>
        /// Instantiates the currency bar under m_ParentForGoldItem and configures the first
        /// UIMoneyOpt found there. A second call adds another bar, while the configuration still
        /// goes to the first UIMoneyOpt found.
        /// </summary>
        public void InitGold()
        {
            GameObject item = NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
            m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEYTYPE_CPT, MONEYTYPE.MONEYTYPE_PARTIAL_BIND_GOLD, MONEYTYPE.MONEYTYPE_BIND_GOLD, MONEYTYPE.MONEYTYPE_UNKNOWN);
        }

        /// <summary>
        /// Redraws the item grid from the six lists in a fixed section order: can join, permanent,
        /// today-not-open (time-limited tab only), done, not open, then show-not-open. Each section
        /// is sorted by SortWeight before its rows are created, and the category passed to InitItem
        /// decides how ActivityItem draws the row. The method returns without drawing if the grid
        /// has not been bound yet.
        /// </summary>
        void UpdateActivityItemList()
        {
            if (m_ActivityItemGrid == null)
            {
                return;
            }
            ComponetFactory.Inst.DestroyChildren<ActivityItem>(m_ActivityItemGrid.gameObject, null);
            var compare = new ActivityItemCompare();

            if (vCanJionList.Count > 0)
            {
                vCanJionList.Sort(compare);
                for (int i = 0; i < vCanJionList.Count; i++)
                {
                    GameObject go = NGUITools.AddChild(m_ActivityItemGrid.gameObject, m_ActivityItemObj);
                    ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                    item.InitItem(vCanJionList[i], (int)ActivityItem.EType.eType_CanJion);
                }
            }
            if (vPermanentList.Count > 0)
            {
                vPermanentList.Sort(compare);
                for (int i = 0; i < vPermanentList.Count; i++)
                {
                    GameObject go = NGUITools.AddChild(m_ActivityItemGrid.gameObject, m_ActivityItemObj);
                    ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                    item.InitItem(vPermanentList[i], (int)ActivityItem.EType.eType_Permanent);
                }
            }
            // Today-not-open rows are sorted by ActivityItem.SortTime, which exists only after
            // InitItem. So they are instantiated without a parent first, sorted, and then attached
            // to the grid. The attach step resets the transform and layer by hand, as
            // NGUITools.AddChild does for the other sections.
            if (m_CacheActivityType == (int)EActivityType.Type_TimeLimit)
            {
                if (vTodayNoOpenList.Count > 0)
                {
                    List<ActivityItem> todayNoOPenList = new List<ActivityItem>();
                    for (int i = 0; i < vTodayNoOpenList.Count; i++)
                    {
                        GameObject go = GameObject.Instantiate<GameObject>(m_ActivityItemObj);
                        ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                        item.InitItem(vTodayNoOpenList[i], (int)ActivityItem.EType.eType_NoOpen);
                        todayNoOPenList.Add(item);
                    }
                    ToadyNoOpenCompare toadyNoOpenCompare = new ToadyNoOpenCompare();
                    todayNoOPenList.Sort(toadyNoOpenCompare);
                    for (int i = 0; i < todayNoOPenList.Count; i++)
                    {
                        ActivityItem item = todayNoOPenList[i];
                        GameObject go = item.rootObj;
                        Transform goTram = go.transform;
                        goTram.parent = m_ActivityItemGrid.transform;
                        goTram.localPosition = Vector3.zero;
                        goTram.localRotation = Quaternion.identity;
                        goTram.localScale = Vector3.one;

                        go.layer = m_ActivityItemGrid.gameObject.layer;
                    }
                }
            }
            if (vDoneList.Count > 0)
            {
                vDoneList.Sort(compare);
                for (int i = 0; i < vDoneList.Count; i++)
                {
                    GameObject go = NGUITools.AddChild(m_ActivityItemGrid.gameObject, m_ActivityItemObj);
                    ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                    item.InitItem(vDoneList[i], (int)ActivityItem.EType.eType_Done);
                }
            }
            if (vNoOpenList.Count > 0)
            {
                vNoOpenList.Sort(compare);
                for (int i = 0; i < vNoOpenList.Count; i++)
                {
                    GameObject go = NGUITools.AddChild(m_ActivityItemGrid.gameObject, m_ActivityItemObj);
                    ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                    item.InitItem(vNoOpenList[i], (int)ActivityItem.EType.eType_NoOpen);
                }
            }
            if (vShowNoOpendList.Count > 0)
            {
                vShowNoOpendList.Sort(compare);
                for (int i = 0; i < vShowNoOpendList.Count; i++)
                {
                    // Show-not-open rows are drawn only when InitLogic is below 7; the others stay
                    // hidden even though they were collected.
                    if (vShowNoOpendList[i].InitLogic < 7)
                    {
                        GameObject go = NGUITools.AddChild(m_ActivityItemGrid.gameObject, m_ActivityItemObj);
                        ActivityItem item = CheckAndAddComp<ActivityItem>(go, true, null);
                        item.InitItem(vShowNoOpendList[i], (int)ActivityItem.EType.eType_ShowNoOpen);
                    }
                }
            }
            m_ActivityItemGrid.Reposition();
            m_ItemScrollView.ResetPosition();
        }

	    /// <summary>
	    /// Builds the time-limited candidates from a type's ActiveIDList, skipping ids of -1. A row
	    /// is kept when ActivityUtils allows it (CanJoinAfterSomeDayOpen and CanInsertActivity),
	    /// its ActivityType is Type_TimeLimit, and the player has reached ShowLevel under its
	    /// ShowType. A row with an unrecognised ShowType leaves canShow false and is dropped.
	    /// </summary>
	    List<Tab_ActivityBase> GetTimeLimitActivityItemList(List<int> vIdList)
	    {
	        List<Tab_ActivityBase> vList = new List<Tab_ActivityBase>();
	        for (int i = 0; i < vIdList.Count; i++)
	        {
	            if (vIdList[i] != -1)
	            {
	                Tab_ActivityBase activityData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);

                    if (ActivityUtils.CanJoinAfterSomeDayOpen(vIdList[i]) && ActivityUtils.CanInsertActivity(activityData))
                    {
                        if (activityData.ActivityType != -1)
                        {
                            if (activityData != null)
                            {
                                if (activityData.ActivityType == (int) EActivityType.Type_TimeLimit)
                                {
                                    bool canShow = false;
                                    switch (activityData.ShowType)
                                    {
                                        case (int) EActivityShowType.Type_Level:
                                            canShow = GameManager.gameManager.PlayerDataPool.AttrData.Level >=
                                                      activityData.ShowLevel;
                                            break;
                                        case (int) EActivityShowType.Type_Realm:
                                            canShow = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >=
                                                      activityData.ShowLevel;
                                            break;
                                        case (int) EActivityShowType.Type_ChangeJob:
                                            canShow = GameManager.gameManager.PlayerDataPool.ChangeJobId%10 >=
                                                      activityData.ShowLevel;
                                            break;
                                    }

                                    if (canShow)
                                    {
                                        vList.Add(activityData);
                                    }
                                }
                            }
                        }
                    }
	            }
	        }
	        return vList;
	    }

	    /// <summary>
	    /// Builds the daily candidates. Rows held back because the player is below ShowLevel are
	    /// not discarded but pushed into vShowNoOpendList. The method therefore returns a list and
	    /// also changes shared state, so the caller must clear that list first. Rows with
	    /// OpenTimeType 1 are kept only while CheckActivityIsPast is false; rows with any other
	    /// open time type are kept regardless of time.
	    /// </summary>
	    List<Tab_ActivityBase> GetDailtActivityItemList(List<int> vIdList)
	    {
	        List<Tab_ActivityBase> vList = new List<Tab_ActivityBase>();
	        for (int i = 0; i < vIdList.Count; i++)
	        {
	            if (vIdList[i] != -1)
	            {
	                Tab_ActivityBase activityData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
                    if (activityData != null)
                    {
                        if (ActivityUtils.CanInsertActivity(activityData))
                        {
                            // When the friend-invite function bit is set, the player has welfare
                            // hall data, and the level meets JoinLimit, activities that the
                            // welfare hall claims as its own are skipped. Otherwise ID 56 never
                            // becomes a normal row; it reaches the show-not-open section only once
                            // the level exceeds its ShowLevel.
                            if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)(EFunctionOpen.FriendInvite))
                                && GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList.Count > 0
                                && GameManager.gameManager.PlayerDataPool.AttrData.Level >= activityData.JoinLimit)
                            {
                                if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(vIdList[i]))
                                {
                                    continue;//隐藏邀请福利活动
                                }
                            }
                            else if (activityData.ID == 56)
                            {
                                if (GameManager.gameManager.PlayerDataPool.AttrData.Level > activityData.ShowLevel)
                                {
                                    vShowNoOpendList.Add(activityData);
                                }
                                continue;
                            }
                            // Rows with ActivityType -1 are skipped, and only Type_Daily rows are
                            // kept, even when the tab lists others.
                            if (activityData.ActivityType != -1)
                            {

                                if (activityData.ActivityType == (int) EActivityType.Type_Daily)
                                {
                                    bool canShow = false;
                                    switch (activityData.ShowType)
                                    {
                                        case (int) EActivityShowType.Type_Level:
                                            canShow = GameManager.gameManager.PlayerDataPool.AttrData.Level >=
                                                      activityData.ShowLevel;
                                            break;
                                        case (int) EActivityShowType.Type_Realm:
                                            canShow = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData
                                                .ID >= activityData.ShowLevel;
                                            break;
                                        case (int) EActivityShowType.Type_ChangeJob:
                                            canShow = GameManager.gameManager.PlayerDataPool.ChangeJobId%10 >=
                                                      activityData.ShowLevel;
                                            break;
                                    }
                                    if (canShow)
                                    {
                                        if (activityData.OpenTimeType == 1)
                                        {
                                            if (!CheckActivityIsPast(activityData))
                                            {
                                                vList.Add(activityData);
                                            }
                                        }
                                        else
                                        {
                                            vList.Add(activityData);
                                        }
                                    }
                                    else
                                    {
                                        vShowNoOpendList.Add(activityData);
                                    }
                                }
                            }
                        }
                    }
	            }
	        }
	        return vList;
	    }

	    /// <summary>
	    /// Returns true when the activity counts as finished for now. If PrepareTime is set, only
	    /// the first EndTimeList entry is checked, as a fixed time. Otherwise, each pair whose open
	    /// and end times are both set records whether IsTrigger_BeginTime reports its end. The
	    /// result is true only if every recorded pair reports it; ends [reported, not reported]
	    /// give false. With no valid pairs nothing is recorded, so the result is true.
	    /// </summary>
	    bool CheckActivityIsPast(Tab_ActivityBase vData)
	    {
	        if (vData.PrepareTime != -1)
	        {
                return TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EFixedTime, vData.EndTimeList[0]);
	        }
            List<bool> vResultList = new List<bool>();
	        for (int i = 0; i < vData.OpenTimeList.Count; i++)
	        {
	            if (vData.OpenTimeList[i] != -1 && vData.EndTimeList[i] != -1)
	            {
                    if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)vData.OpenTimeType, vData.EndTimeList[i]))
                    {
                        vResultList.Add(true);
                    }
                    else
                    {
                        vResultList.Add(false);
                    }
	            }
	        }
	        int nTargetIndex = -1;
	        for (int i = 0; i < vResultList.Count; i++)
	        {
	            if (vResultList[i]==false)
	            {
	                nTargetIndex = i;
	                break;
	            }
	        }
	        if (nTargetIndex == -1)
	        {
	            return true;
	        }
	        return false;
	    }
	    /// <summary>
	    /// Builds the festival candidates from ActiveIDList. The same filter also decides, through
	    /// CheckFestivalActivity, whether the festival tab exists at all.
	    /// </summary>
	    List<Tab_ActivityBase> GetFestivalActivityItemList(List<int> vIdList )
	    {
	        List<Tab_ActivityBase> vList = new List<Tab_ActivityBase>();
	        for (int i = 0; i < vIdList.Count; i++)
	        {
	            if (vIdList[i] != -1)
	            {
	                Tab_ActivityBase activityData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
	                if (activityData != null)
	                {
                        if (ActivityUtils.CanInsertActivity(activityData))
                        {
                            // Festival entries are listed only when CheckActivityIsPast returns
                            // false and their prepare time has triggered.
                            if (!CheckActivityIsPast(activityData))
                            {
                                if (activityData.ActivityType != -1)
                                {

                                    // canShow uses the same ShowType thresholds as the other
                                    // fetchers; an unrecognised ShowType keeps it false.
                                    bool canShow = false;
                                    switch (activityData.ShowType)
                                    {
                                        case (int) EActivityShowType.Type_Level:
                                            canShow = GameManager.gameManager.PlayerDataPool.AttrData.Level >=
                                                      activityData.ShowLevel;
                                            break;
                                        case (int) EActivityShowType.Type_Realm:
                                            canShow = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >=
                                                      activityData.ShowLevel;
                                            break;
                                        case (int) EActivityShowType.Type_ChangeJob:
                                            canShow = GameManager.gameManager.PlayerDataPool.ChangeJobId%10 >=
                                                      activityData.ShowLevel;
                                            break;
                                    }
                                    if (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EFixedTime,
                                        activityData.PrepareTime)
                                        && canShow)
                                    {
                                        vList.Add(activityData);
                                    }
                                }
                            }
                        }
	                }
	            }
	        }
	        return vList;
	    }

	    /// <summary>
	    /// Decides whether the activity runs on the current weekday. Server time is multiplied by
	    /// 10000 to get DateTime ticks, so it is read as milliseconds. It is shifted back five
	    /// hours, so the weekday changes at 05:00; Sunday maps to 7 and the other days to 1..6.
	    /// OpenTimeType 0 always counts as today. Otherwise, an OpenTimeList entry's day is its
	    /// value divided by 10000, so an entry of 30000 gives day 3. Any match returns true, and a
	    /// list with no set entries returns false.
	    /// </summary>
	    bool IsTodayActivity(Tab_ActivityBase vData)
	    {
            DateTime nTime = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
            DateTime tempTime = nTime.AddHours(-5);
            int nWeek = (tempTime.DayOfWeek == System.DayOfWeek.Sunday) ? 7 : (int)tempTime.DayOfWeek;
            if (vData.OpenTimeType == 0)
            {
                return true;
            }
	        List<bool> vResultList = new List<bool>();
	        for (int i = 0; i < vData.OpenTimeList.Count; i++)
	        {
	            if (vData.OpenTimeList[i] != -1)
	            {
	                if (nWeek == vData.OpenTimeList[i] / 10000)
	                {
	                    vResultList.Add(true);
	                }
	                else
	                {
	                    vResultList.Add(false);
	                }
	            }
	        }
	        bool isToday = false;
	        for (int i = 0; i < vResultList.Count; i++)
	        {
	            if (vResultList[i]==true)
	            {
	                isToday = true;
	                break;
	            }
	            isToday = false;
	        }
	        return isToday;
	    }

	    /// <summary>
	    /// Fills the two not-open lists. Rows rejected by CanInsertActivity are ignored, and so is
	    /// ID 50. If the player is still below JoinLimit, the row goes to vTodayNoOpenList when it
	    /// is time-limited and on today's weekday, and to vNoOpenList otherwise. The limit is
	    /// level, realm advanced ID or ChangeJobId%10, depending on JoinLimitType. Rows whose limit
	    /// the player meets are checked against their open times instead.
	    /// </summary>
	    public void GetNoOpenList(List<Tab_ActivityBase> vDataList, ref List<Tab_ActivityBase> vNoOpenList, ref List<Tab_ActivityBase> vTodayNoOpenList)
	    {
	        for (int i = 0; i < vDataList.Count; i++)
	        {
	            Tab_ActivityBase data = vDataList[i];
                if (ActivityUtils.CanInsertActivity(data))
                {
                    if (data.ID != 50)
                    {
                        /* 判断逻辑
                        1. 先判断 joinLimit,是否满足开启条件，不满足放入未开启
                        2. 再以开启类型判断，是否满足活动开启条件
                        */
                        bool achieveJoinCondition = false;
                        // In this method achieveJoinCondition is true when the limit is not yet
                        // met; GetDoneList sets a variable of the same name by the opposite
                        // comparison.
                        switch (data.JoinLimitType)
                        {
                            case (int) EActivityJoinType.Type_Level:
                                achieveJoinCondition = GameManager.gameManager.PlayerDataPool.AttrData.Level <
                                                       data.JoinLimit;
                                break;
                            case (int) EActivityJoinType.Type_Realm:
                                achieveJoinCondition = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData
                                    .ID < data.JoinLimit;
                                break;
                            case (int) EActivityJoinType.Type_ChangeJob:
                                achieveJoinCondition = GameManager.gameManager.PlayerDataPool.ChangeJobId%10 <
                                                       data.JoinLimit;
                                break;
                        }
                        if (achieveJoinCondition)
                        {
                            if (IsTodayActivity(data))
                            {
                                if (data.ActivityType == (int) EActivityType.Type_TimeLimit)
                                {
                                    vTodayNoOpenList.Add(data);
                                }
                                else
                                {
                                    vNoOpenList.Add(data);
                                }
                            }
                            else
                            {
                                vNoOpenList.Add(data);
                            }
                        }
                        else
                        {
                            // Records one flag per set open time, computed by OpenTimeType. Weekly
                            // and fixed times use IsTrigger_EndTime on the open time. Repeating
                            // fixed times run that test only when both the open and the end entry
                            // fall on today's weekday (value/10000); otherwise they count as true.
                            // Other OpenTimeType values add no flag.
                            List<bool> vResultList = new List<bool>();
                            for (int j = 0; j < data.OpenTimeList.Count; j++)
                            {
                                if (data.OpenTimeList[j] != -1)
                                {
                                    switch (data.OpenTimeType)
                                    {
                                        case (int) ETimeType.EWeeklyTime:
                                            if (TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType) data.OpenTimeType,
                                                data.OpenTimeList[j]))
                                            {
                                                vResultList.Add(true);
                                            }
                                            else
                                            {
                                                vResultList.Add(false);
                                            }
                                            break;
                                        case (int) ETimeType.EFixedTimeRepeat:
                                            DateTime nTime =
                                                new System.DateTime(ServerTimeHelper.CurServerTime*10000);
                                            int nWeek =
                                                (nTime.DayOfWeek == System.DayOfWeek.Sunday)
                                                    ? 7
                                                    : (int) nTime.DayOfWeek;
                                            if (nWeek == (data.OpenTimeList[j]/10000) &&
                                                nWeek == (data.EndTimeList[j]/10000))
                                            {
                                                if (
                                                    TimeCheckHelp.Instance.IsTrigger_EndTime(
                                                        (ETimeType) data.OpenTimeType,
                                                        data.OpenTimeList[j]))
                                                {
                                                    vResultList.Add(true);
                                                }
                                                else
                                                {
                                                    vResultList.Add(false);
                                                }
                                            }
                                            else
                                            {
                                                vResultList.Add(true);
                                            }
                                            break;
                                        case (int) ETimeType.EFixedTime:
                                            if (TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType) data.OpenTimeType,
                                                data.OpenTimeList[j]))
                                            {
                                                vResultList.Add(true);
                                            }
                                            else
                                            {
                                                vResultList.Add(false);
                                            }
                                            break;

                                    }

                                }
                            }
                            bool islistEffective = false;
                            for (int j = 0; j < vResultList.Count; j++)
                            {
                                if (vResultList[j] == true)
                                {
                                    islistEffective = true;
                                    break;
                                }
                            }
                            // If at least one flag is set and the row runs on today's weekday but
                            // is outside its activity time, it goes to the today-not-open or
                            // not-open list by type. A row for another day goes to not-open. Rows
                            // already in vCanJionList are never copied into these lists. If no
                            // flag is set, the row stays out of both lists.
                            if (islistEffective)
                            {

                                if (IsTodayActivity(data))
                                {
                                    if (!ActivityUtils.IsActivityTime(data.ID))
                                    {
                                        if (data.ActivityType == (int) EActivityType.Type_TimeLimit)
                                        {
                                            if (!vCanJionList.Contains(data))
                                            {
                                                vTodayNoOpenList.Add(data);
                                            }
                                        }
                                        else
                                        {
                                            if (!vCanJionList.Contains(data))
                                            {
                                                vNoOpenList.Add(data);
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (!vCanJionList.Contains(data))
                                    {
                                        vNoOpenList.Add(data);
                                    }
                                }

                            }

                        }
                    }
                }
	        }
	    }

        /// <summary>
        /// Handles only rows whose OpenTimeType is ELongLongAgo. The mission value at AddActivityId
        /// packs a refresh stamp (value/1000) and a count (value%1000). If the stamp is non-zero
        /// and differs from CheckRefreshTime's result for the week or day period, the count is
        /// stale and the row is simply permanent. Otherwise the row stays permanent while
        /// count*ActivityPoint is below TotalPoint (3*10 &lt; 50) and moves to done once it reaches
        /// TotalPoint (5*10 &gt;= 50). When TotalPoint or Rounds is 0, the row stays permanent.
        /// </summary>
        public void GetPermanentList(List<Tab_ActivityBase> vDataList, ref List<Tab_ActivityBase> vPermanentList, ref List<Tab_ActivityBase> vDoneList)
	    {
	        for (int i = 0; i < vDataList.Count; i++)
	        {
	            Tab_ActivityBase data = vDataList[i];
	            // The count is read for every row but used only for ELongLongAgo rows.
	            int nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.AddActivityId) % 1000;
	            if (data.OpenTimeType == (int)ETimeType.ELongLongAgo)
	            {
                    bool isOverDay=false;
	                int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.AddActivityId)/1000;
	                if (data.RefreshType==(int)ERefreshType.Week)
	                {
	                    int nCurTime=TimeCheckHelp.CheckRefreshTime(nTime,ERefreshType.WeeKly);
	                    if (nTime!=0&&nTime!=nCurTime)
	                    {
	                        isOverDay = true;
	                    }
	                }
	                else
	                {
	                    int nCurTime = TimeCheckHelp.CheckRefreshTime(nTime, ERefreshType.Day);
	                    if (nTime != 0 && nTime != nCurTime)
	                    {
	                        isOverDay = true;
	                    }
	                }
	                if(!isOverDay)
	                {
	                    if (data.TotalPoint != 0 && nCount * data.ActivityPoint < data.TotalPoint)
	                    {
	                        vPermanentList.Add(data);
	                    }
	                    else
	                    {
                            if (data.TotalPoint == 0 || data.Rounds == 0)
                            {
                                vPermanentList.Add(data);
                            }
                            else if (data.TotalPoint != 0 && nCount * data.ActivityPoint >= data.TotalPoint)
                            {
                                vDoneList.Add(data);
                            }
	                    }
	                }
	                else
	                {
	                    // Contains prevents the same row from being added twice when the candidate
	                    // list repeats an entry.
	                    if (!vPermanentList.Contains(data))
	                    {
	                        vPermanentList.Add(data);
	                    }
	                }

	            }
	        }
        }

	    /// <summary>
	    /// Final pass that adds rows to vDoneList or removes them, after the other classifiers have
	    /// run. ID 56 counts as done purely when the welfare hall reports it finished. Every other
	    /// row must meet its JoinLimit (at or above it), and its mission stamp must be from the
	    /// current period. Otherwise the row is removed from done, which can undo an entry made by
	    /// GetPermanentList.
	    /// </summary>
	    void GetDoneList(List<Tab_ActivityBase> vDataList, ref List<Tab_ActivityBase> vDoneList)
	    {
            for (int i = 0; i < vDataList.Count; i++)
            {
                Tab_ActivityBase data = vDataList[i];
                if (data.ID == 56)
                {
                    if (ActivityUtils.IsFuLiDaTingActivityDone() && !vDoneList.Contains(data))
                    {
                        vDoneList.Add(data);
                    }
                }
                else
                {
                    bool achieveJoinCondition = false;
                    switch (data.JoinLimitType)
                    {
                        case (int)EActivityJoinType.Type_Level:
                            achieveJoinCondition = GameManager.gameManager.PlayerDataPool.AttrData.Level >=
                                                   data.JoinLimit;
                            break;
                        case (int)EActivityJoinType.Type_Realm:
                            achieveJoinCondition = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >=
                                                   data.JoinLimit;
                            break;
                        case (int)EActivityJoinType.Type_ChangeJob:
                            achieveJoinCondition = GameManager.gameManager.PlayerDataPool.ChangeJobId%10 >=
                                                   data.JoinLimit;
                            break;
                    }

                    bool isOverDay = false;
                    int nTime =
                        GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
                            (EMissionDataId) data.AddActivityId)/1000;
                    if (data.RefreshType == (int) ERefreshType.Week)
                    {
                        int nCurTime = TimeCheckHelp.CheckRefreshTime(nTime, ERefreshType.WeeKly);
                        if (nTime != 0 && nTime != nCurTime)
                        {
                            isOverDay = true;
                        }
                    }
                    else
                    {
                        int nCurTime = TimeCheckHelp.CheckRefreshTime(nTime, ERefreshType.Day);
                        if (nTime != 0 && nTime != nCurTime)
                        {
                            isOverDay = true;
                        }
                    }
                    if (achieveJoinCondition && !isOverDay)
                    {
                        int nCount =
                            GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
                                (EMissionDataId) data.AddActivityId)%100;
                        // Three cases are checked in order. First, points have reached TotalPoint:
                        // the row moves to done and leaves today-not-open, but it is kept out of
                        // done if it is also joinable. Second, the count has reached Rounds: the
                        // row is done. Third, neither: the row is done only when some end time has
                        // passed. For example, Rounds 3 with a count of 3 and TotalPoint 0 falls
                        // to the second case.
                        if (data.TotalPoint != 0 && data.Rounds != 0 && nCount*data.ActivityPoint >= data.TotalPoint)
                        {

                            if (vTodayNoOpenList.Contains(data))
                            {
                                vTodayNoOpenList.Remove(data);
                            }
                            if (!vDoneList.Contains(data))
                            {
                                vDoneList.Add(data);
                            }
                            if (vCanJionList.Contains(data))
                            {
                                vDoneList.Remove(data);
                            }
                        }
                        else if (data.Rounds != 0 && nCount >= data.Rounds)
                        {
                            if (!vDoneList.Contains(data))
                            {
                                vDoneList.Add(data);
                            }
                        }
                        else
                        {
                            List<bool> vResultList = new List<bool>();
                            // Only set end times add a flag, so one true flag means at least one
                            // session end has been reported.
                            for (int j = 0; j < data.EndTimeList.Count; j++)
                            {
                                if (data.EndTimeList[j] != -1)
                                {
                                    if (
                                        TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType) data.OpenTimeType,
                                            data.EndTimeList[j]))
                                    {
                                        vResultList.Add(true);
                                    }
                                    else
                                    {
                                        vResultList.Add(false);
                                    }
                                }
                            }
                            bool islistEffective = false;
                            for (int j = 0; j < vResultList.Count; j++)
                            {
                                if (vResultList[j] == true)
                                {
                                    islistEffective = true;
                                    break;
                                }
                                islistEffective = false;
                            }
                            // Rows that reached an end time but already sit in a not-open list, or
                            // that are still joinable, are kept out of done, so each row shows in
                            // one section only.
                            if (islistEffective)
                            {
                                if (vNoOpenList.Contains(data) || vTodayNoOpenList.Contains(data))
                                {
                                    vDoneList.Remove(data);
                                }
                                else
                                {
                                    if (!vDoneList.Contains(data))
                                    {
                                        vDoneList.Add(data);
                                    }
                                }
                                if (vCanJionList.Contains(data))
                                {
                                    vDoneList.Remove(data);
                                }
                            }

                        }
                    }
                    else
                    {
                        if (vDoneList.Contains(data))
                        {
                            vDoneList.Remove(data);
                        }
                    }
                }
            }
	    }

	    /// <summary>
	    /// Returns true when the SwitchTipTime stamp is non-zero and no longer matches the current
	    /// day period from CheckRefreshTime.
	    /// </summary>
	    bool  IsAcrissDay()
	    {
	        int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.SwitchTipTime);
	        int nCurTime = TimeCheckHelp.CheckRefreshTime(nTime, ERefreshType.Day);
            if (nCurTime!=nTime&&nTime!=0)
            {
                return true;
            }
            return false;
	    }

	    /// <summary>
	    /// Refreshes the daily point label and bar, then redraws the chests. CompleteActivityCount
	    /// packs a stamp (value/1000) and today's points (value%1000), and a non-zero stamp from
	    /// another day shows 0 points. The bar fills in two linear parts. Up to the first tier it
	    /// covers 20%: 10 of 20 points gives 0.1. The remaining 80% runs up to the fifth tier: 60
	    /// points with tiers from 20 to 100 gives 0.2+0.8*40/80 = 0.6.
	    /// </summary>
	    void UpdateActivityNum()
	    {
	        int nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityCount);
          DateTime nDataTime = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
            int nTime = nCount/1000;
	        int nCurTime = TimeCheckHelp.CheckRefreshTime(nTime, ERefreshType.Day);
          List<Tab_ActivityPoint> vList = GetActivityGiftData();

          if (vList==null)
          {
              UnityEngine.Debug.Log(" Activity point data is null !!!!!");
              return;
          }
            if (nCurTime != nTime && nTime != 0)
            {

	            m_ActivityLabel.text = "0";

	            m_ActivityPercent.fillAmount = 0.0f;
	            m_ActivityValue = 0;
	        }
	        else
	        {
	            float nAllCount = nCount%1000;
	            float nPercent;
	            // Reads the fifth entry as the top tier, so the player's level must match at least
	            // five Tab_ActivityPoint rows.
	            int nMax = vList[4].RewardPoint;
	            int nMin = vList[0].RewardPoint;
	            if (nAllCount <= vList[0].RewardPoint)
	            {
	                nPercent = nAllCount/nMin*0.2f;
	            }
	            else
	            {
	                nPercent = 0.2f + 0.8f*((nAllCount - nMin)/(nMax - nMin));
	            }


	            m_ActivityLabel.text = "" + nAllCount;
	            m_ActivityValue = nCount % 1000;
	            if (nPercent <= 0)
	            {
	                nPercent = 0;
	            }
                m_Percent = nPercent;
	            m_ActivityPercent.fillAmount = m_Percent;
                m_ActivityPercent.SetDirty();
	        }
	        // InitActivityGift reads m_ActivityValue, so it must run after the value above is set.
	        InitActivityGift();
	    }

	    /// <summary>
	    /// Binds each level-matching reward tier to the gift slots under m_GiftParent in order. A
	    /// tier whose RewardID has no Tab_CommonItem is skipped without using a slot. Each slot's
	    /// name suffix after '_' picks which CompleteActivityPointType mission value to read; that
	    /// value packs a stamp (value/100) and a claimed flag (value%100). A stale stamp hides the
	    /// claimed mark and lights the effect if the points are enough. In the current period a
	    /// flag of 1 shows the mark, and any other flag behaves like the stale case.
	    /// </summary>
	    void InitActivityGift()
	    {
	        List<Tab_ActivityPoint> vList = GetActivityGiftData();
	        if (vList.Count > 0)
	        {
	            int nIndex = 0;
                for (int i = 0; i < vList.Count; i++)
	            {
	                Tab_ActivityPoint data = vList[i];
                    Transform item = m_GiftParent.transform.GetChild(nIndex);
                    Tab_CommonItem item1= DataInstance<Tab_CommonItem>.Instance.GetDataById(data.RewardID);
                    if (item1 != null)
	                {
	                    CItem cItem = new CItem();
	                    cItem.ItemId = item1.Id;
                        CheckAndAddComp<UIItemCtrl>(item.gameObject, true, null).ChangeItem(cItem);
                        UIEventListener.Get(item.gameObject).onClick=GiftItemBtnOnClick;

	                    // int.Parse throws when the text after the first underscore is not a
	                    // number; a name such as Item_3 yields 3.
	                    int nType = int.Parse(item.transform.name.Split(new char[] {'_'})[1]);
	                    int nCount = 0;
	                    switch (nType)
	                    {
	                        case 1:
	                            nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType1);
	                            break;
	                        case 2:
	                            nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType2);
	                            break;
	                        case 3:
	                            nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType3);
	                            break;
	                        case 4:
	                            nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType4);
	                            break;
	                        case 5:
	                            nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType5);
	                            break;
	                    }
	                    // The label shows the tier's RewardPoint, wrapped in an NGUI colour tag
	                    // and followed by the localized string 1669132.
	                    item.transform.Find("Label").GetComponent<UILabel>().text = "[1851a6]" + data.RewardPoint  + StrDictionary.GetSimpleString(1669132);

	                    GameObject effect = item.transform.Find("CommonEffect").gameObject;
	                    int nDataTime = TimeCheckHelp.CheckRefreshTime(nCount / 100, ERefreshType.Day);
                        if (nCount != 0 && nCount / 100 != nDataTime)
	                    {
                            item.transform.Find("Mark").gameObject.SetActive(false);
                            if (m_ActivityValue >= data.RewardPoint)
	                        {
	                            effect.SetActive(true);
	                        }
	                    }
	                    else
	                    {
	                        if (nCount%100 != 1)
	                        {
	                            item.transform.Find("Mark").gameObject.SetActive(false);
	                            if (m_ActivityValue >= data.RewardPoint)
	                            {
	                                effect.SetActive(true);
	                            }
	                        }
	                        else
	                        {
	                            item.transform.Find("Mark").gameObject.SetActive(true);
	                        }
	                    }

	                    nIndex++;
	                }
	            }
	        }
	    }

	    /// <summary>
	    /// Returns the reward tiers whose MinLevel..MaxLevel range, inclusive at both ends,
	    /// contains the player's level. They are sorted by ascending RewardPoint, so index 0 is the
	    /// smallest tier; UpdateActivityNum and the chest code index into the list by tier
	    /// position.
	    /// </summary>
	    private List<Tab_ActivityPoint> GetActivityGiftData()
	    {
	        List<Tab_ActivityPoint> vActivityGiftList = new List<Tab_ActivityPoint>();
	        int nLv = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
	        Dictionary<int, Tab_ActivityPoint>.Enumerator enumerator = DataInstance<Tab_ActivityPoint>.Instance.GetData().GetEnumerator();
	        while (enumerator.MoveNext())
	        {
	            Tab_ActivityPoint data = enumerator.Current.Value;
	            if (nLv >= data.MinLevel && nLv <= data.MaxLevel)
	            {
	                vActivityGiftList.Add(data);
	            }
	        }
	        vActivityGiftList.Sort((left, right) => {
	            return left.RewardPoint - right.RewardPoint;
	        });
	        enumerator.Dispose();
	        return vActivityGiftList;

	    }

        /// <summary>
        /// Clicking a chest either claims it or shows its item tip. The slot name suffix is the
        /// 1-based tier and is used to index GetActivityGiftData. A claim request is sent when the
        /// points reach the tier's RewardPoint and the stored value is stale or its claimed flag is
        /// 0 or less. The mark is shown and the effect hidden at once, without waiting for a reply.
        /// In every other case the reward item's tip pops up at the slot's upper-left corner.
        /// </summary>
        void GiftItemBtnOnClick(GameObject vGo)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            int nType = int.Parse(vGo.transform.name.Split(new char[] { '_' })[1]);
            Tab_ActivityPoint activityPoint = GetActivityGiftData()[nType - 1];

            if (activityPoint != null)
            {
                int nCount = 0;
                switch (nType)
                {
                    case 1:
                        nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType1);
                        break;
                    case 2:
                        nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType2);
                        break;
                    case 3:
                        nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType3);
                        break;
                    case 4:
                        nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType4);
                        break;
                    case 5:
                        nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CompleteActivityPointType5);
                        break;
                }
                int nDataTime = TimeCheckHelp.CheckRefreshTime(nCount / 100, ERefreshType.Day);
                if (nCount!=0&&nCount/100!=nDataTime)
                {
                    if (m_ActivityValue >= activityPoint.RewardPoint)
                    {
                        vGo.transform.Find("Mark").gameObject.SetActive(true);
                        vGo.transform.Find("CommonEffect").gameObject.SetActive(false);
                        GC_DispatchEventList.GC_SearchFriend_Ret.CG_CheckActivityNum req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_CheckActivityNum();
                        req.Type = nType;
                        NetworkSystem.Instance.SendMessage(req);
                    }
                }
                else
                {
                    // A flag of 0 or less means the tier is not yet claimed in this period; any
                    // positive flag falls through to showing the tip.
                    if (nCount%100 <= 0)
                    {
                        if(m_ActivityValue >= activityPoint.RewardPoint)
                        {
                            vGo.transform.Find("Mark").gameObject.SetActive(true);
                            vGo.transform.Find("CommonEffect").gameObject.SetActive(false);
                            GC_DispatchEventList.GC_SearchFriend_Ret.CG_CheckActivityNum req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_CheckActivityNum();
                            req.Type = nType;
                            NetworkSystem.Instance.SendMessage(req);
                        }
                        else
                        {
                            CItem item = new Games.Item.CItem();
                            item.ItemId = activityPoint.RewardID;
                            item.ItemGuid = -1;
                            // Converts the slot position into the first UIRoot's space, then
                            // shifts it left and up by half the widget size, so the tip anchors at
                            // the slot's top-left corner.
                            Vector3 nPos = UIRoot.list[0].transform.InverseTransformPoint(vGo.transform.position);
                            nPos.x -= vGo.GetComponent<UIWidget>().width / 2.0f;
                            nPos.y += vGo.GetComponent<UIWidget>().height / 2.0f;
                            PopTip.Instance.ToPopItemTips(item, CheckAndAddComp<UIItemCtrl>(vGo, true, null), nPos, false, false, true);
                        }
                    }
                    else
                    {
                        CItem item = new Games.Item.CItem();
                        item.ItemId = activityPoint.RewardID;
                        item.ItemGuid = -1;
                        Vector3 nPos = UIRoot.list[0].transform.InverseTransformPoint(vGo.transform.position);
                        nPos.x -= vGo.GetComponent<UIWidget>().width / 2.0f;
                        nPos.y += vGo.GetComponent<UIWidget>().height / 2.0f;
                        PopTip.Instance.ToPopItemTips(item, CheckAndAddComp<UIItemCtrl>(vGo, true, null), nPos, false, false, true);
                    }
                }
                
            }
        }

        /// <summary>
        /// Closes UI 142, plays the close sound, and fires CleanActivityUIData for any listeners.
        /// If UI 270 is open, it is moved back to the origin.
        /// </summary>
        public void CloseBtnOnClick()
        {
            UIManager.CloseUI(142);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1.0f);
            CEventManager.Instance.FireEvent(EEventType.CleanActivityUIData);
            if (UIManager.GetUIByUIInfo(270) != null)
            {
                UIManager.GetUIByUIInfo(270).transform.localPosition = new Vector3(0f, 0f,0f);
            }
        }

        public void ShowWeekPlanUI()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            UIManager.ShowUI(209);
        }

	    /// <summary>
	    /// Shows tip 1802 instead of opening UI 378 once the GotStepRewardCount mission value
	    /// reaches 3.
	    /// </summary>
	    public void StepRewardBtnOnClick()
	    {
	        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
	        int nValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.GotStepRewardCount);
	        if (nValue >= 3)
	        {
                MessageTipManager.ShowTips(1802);
	            return;
	        }
	        UIManager.ShowUI(378);
	    }

	    /// <summary>
	    /// The avatar red point shows when any of the three avatar flags is set.
	    /// </summary>
	    void CheckAvatarRedPoint()
	    {
            bool isShow = GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OpenSystenRedPoint || GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CanLevelUp() || GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CanUnLock();
            m_AvatarRedPoint.SetActive(isShow);
        }

        /// <summary>
        /// After a level-up only CanLevelUp is consulted; the next HandleOnEnable rechecks all
        /// three flags.
        /// </summary>
        void AfterAvatarLevelUp()
        {
            m_AvatarRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CanLevelUp());
        }

        /// <summary>
        /// Opening the avatar UI clears OpenSystenRedPoint, and the red point is then recomputed
        /// from the two remaining flags.
        /// </summary>
        public void ShowActivityAvatarUI()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            UIManager.ShowUI(346);
            GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OpenSystenRedPoint = false;
            CheckAvatarRedPoint();
        }

     public void AddOCBtnOnClick()
        {
            UIManager.ShowUI(331);
        }

     /// <summary>
     /// Formats OCMinutes as hours and minutes with zero padding: 125 minutes gives 02:05, and 600
     /// gives 10:00. Hours are not capped, so 100 or more hours prints three hour digits.
     /// </summary>
     public void UpdateOCTime()
        {
            int time = GameManager.Instance.PlayerDataPool.OCMinutes;
            int hour = time / 60;
            int min = time % 60;
            if (hour > 9)
            {
                if (min > 9)
                {
                    m_lblOCTime.text = hour.ToString() + ":" + min.ToString();
                }
                else
                {
                    m_lblOCTime.text = hour.ToString() + ":0" + min.ToString();
                }
            }
            else
            {
                if(min>9)
                {
                    m_lblOCTime.text = "0" + hour.ToString() + ":" + min;
                }
                else
                {
                    m_lblOCTime.text = "0" + hour.ToString() + ":0" + min;
                }
            }
        }

	    /// <summary>
	    /// Classification lists that the fetch and classify methods share and
	    /// UpdateActivityItemList reads. InitActivityItemList and ActivityTypeBtnOnClick clear all
	    /// six before refilling them; the copy-scene tab leaves them as they were.
	    /// </summary>
	    private List<Tab_ActivityBase> vCanJionList = new List<Tab_ActivityBase>();
	    private List<Tab_ActivityBase> vPermanentList = new List<Tab_ActivityBase>();
	    private List<Tab_ActivityBase> vNoOpenList = new List<Tab_ActivityBase>();
	    private List<Tab_ActivityBase> vDoneList = new List<Tab_ActivityBase>();
        /// <summary>
        /// Rows held back from the normal sections by show thresholds, filled by
        /// GetDailtActivityItemList or replaced by GetShowNoOpenList.
        /// </summary>
        private List<Tab_ActivityBase> vShowNoOpendList = new List<Tab_ActivityBase>();
        /// <summary>
        /// Time-limited rows that run today but are not open yet; they are drawn only on the
        /// time-limited tab.
        /// </summary>
        private List<Tab_ActivityBase> vTodayNoOpenList = new List<Tab_ActivityBase>();


        /// <summary>
        /// Ascending SortWeight order, used for every section of the grid and for the future and
        /// copy-scene lists.
        /// </summary>
        public class ActivityItemCompare : IComparer<Tab_ActivityBase>
        {
            public int Compare(Tab_ActivityBase x, Tab_ActivityBase y)
            {
                return x.SortWeight - y.SortWeight;
            }
        }

        /// <summary>
        /// Ascending SortTime order, read from ActivityItem after InitItem, so the today-not-open
        /// rows can be ordered by time.
        /// </summary>
        public class ToadyNoOpenCompare : IComparer<ActivityItem>
        {
            public int Compare(ActivityItem x, ActivityItem y)
            {
                return x.SortTime - y.SortTime;
            }
        }

        /// <summary>
        /// Same ascending SortWeight order as ActivityItemCompare; used for the daily tab's done
        /// list.
        /// </summary>
        public class DailtActivityCompare : IComparer<Tab_ActivityBase>
        {
            public int Compare(Tab_ActivityBase x, Tab_ActivityBase y)
            {
                return x.SortWeight - y.SortWeight;
            }
        }

        //活动开启限制类型      0等级，1阶级
        private enum EActivityJoinType
        {
            /// <summary>
            /// Values match Tab_ActivityBase.JoinLimitType. Type_ChangeJob is compared with
            /// ChangeJobId%10.
            /// </summary>
            Type_Level = 0,
            Type_Realm = 1,
            Type_ChangeJob = 2
        }

        //下一显示界面类型      0等级，1阶级
        private enum EActivityShowType
        {
            /// <summary>
            /// Values match Tab_ActivityBase.ShowType and drive both the show thresholds and the
            /// future-activity filter.
            /// </summary>
            Type_Level = 0,
            Type_Realm = 1,
            Type_ChangeJob = 2
        }

        private enum EActivityType
        {
            /// <summary>
            /// Compared with both tab ids (Tab_ActivityType.Id) and Tab_ActivityBase.ActivityType.
            /// Only Type_Daily, Type_TimeLimit and Type_Festival have fetch methods, and
            /// Type_CopyScene tabs get their own click handler.
            /// </summary>
            Type_Daily = 1,
            Type_TimeLimit = 2,
            Type_Festival = 3,
            Type_NoOpen = 4,
            Type_Future = 5,
            Type_CopyScene = 6, //副本
            Type_FindReward = 7
        }
    }
}
