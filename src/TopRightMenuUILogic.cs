/*
 * Builds and runs a top-right menu of icon buttons from the Tab_TopRightMenu table. It decides
 * which entries are visible, lays them out in two rows and sets each one's red dot. Awake clones
 * one item per table row under the menu root, registers event listeners and starts a 60-second
 * timer. The timer and the events only raise a dirty flag, and the next Update does the rebuild:
 * filter the visible rows into m_RunTimeDataList, map and position them through m_RunTimeObjList,
 * then recompute the red dots. The red-dot setters only reach items in m_RunTimeObjList, so the
 * layout has to run before the red-dot pass. Opening and closing move entries between
 * m_RunTimeDataList and m_TmpDataList, so only the entries that are not kept visible play their
 * tween.
 */
using UnityEngine;
using System.Collections;
using Shark;
using System.Collections.Generic;
using System;

public class TopRightMenuUILogic : ComponentBase
{
    /// <summary>
    /// Orders menu rows by ascending SortId by subtracting the two ids, so a negative result puts x
    /// first. Example: SortId 3 against 7 gives -4, so the row with 3 comes first.
    /// </summary>
    public class MenuItemCompare : IComparer<Tab_TopRightMenu>
    {
        public int Compare(Tab_TopRightMenu x, Tab_TopRightMenu y)
        {
            return x.SortId - y.SortId;
        }
    }
    /// <summary>
    /// Matched against Tab_TopRightMenu.Type in UpdateMenuList. Only rows of type -1, 0 and 4 are
    /// ever added to the visible list there.
    /// </summary>
    private enum EMenumType
    {
        Type_Invalid = -1,
        Type_ShowUI = 0,
        Type_Blood = 1,
        Type_Pvp = 2,
        Type_ZhuQue = 3,
        Type_ZhiYin = 4,
    }
    /// <summary>
    /// Matched against Tab_OperationActivityList.GiftType. SevenDaysRedPoint only looks at rows
    /// whose value equals Type_SevenDay (0).
    /// </summary>
    private enum ESignType
    {
        Type_DailySign = -1,
        Type_SevenDay = 0,
        Type_LevelUp = 1,
        Type_OnLine = 2,
        Type_Lottery = 3,
        Type_FirstPuch = 4,
        Type_Festival = 5,
        Type_PayGift = 6,
        Type_ConsumeGift = 7,
        Type_FindReward = 8,
    }
    //Unity script
    UnityEngine.GameObject m_MenuRoot;
    /// <summary>
    /// Template object that InitMenuItemList clones once for each table row. m_MenuRoot becomes the
    /// parent of every clone.
    /// </summary>
    UnityEngine.GameObject m_MenuGameItem;
    /// <summary>
    /// Horizontal spacing between neighbouring icons and vertical offset of the second row, both in
    /// local units, used by UpdateListBySort.
    /// </summary>
    int COMMON_WIDTH;
    int COMMON_HEIGHT;
    int ExpMdId;
    int MoneyMdId;
    /// <summary>
    /// Parking position for items that are not laid out. OnCloseMenu tells laid-out items apart
    /// from parked ones by testing localPosition.x &lt; 1000, which only holds for items that were
    /// not parked.
    /// </summary>
    Vector3 m_ClosePos;
    /// <summary>
    /// Holds every item created from the table, one per row, built once in InitMenuItemList. The
    /// lookups GetMenuData and GetGameMenuItem search this list by ID.
    /// </summary>
    List<GameMenuItem> m_GameMenuList;
    /// <summary>
    /// Table rows currently chosen for display. While the menu is closed it holds only the entries
    /// that stay visible.
    /// </summary>
    List<Tab_TopRightMenu> m_RunTimeDataList;
    /// <summary>
    /// Items laid out in the last UpdateListBySort, at the same index as their row in
    /// m_RunTimeDataList. SetRedPoint and SetNoFuncRedPoint only touch items in this list.
    /// </summary>
    List<GameMenuItem> m_RunTimeObjList;
    /// <summary>
    /// Rows that take part in the open/close tween: the entries hidden by the last close, which
    /// StartTweenEffect(true) reopens.
    /// </summary>
    List<Tab_TopRightMenu> m_TmpDataList;
    bool m_IsOpen;
    float m_FixedTime;
    /// <summary>
    /// Dirty flag set by the timer and by events. Update consumes it, so several triggers within
    /// one frame cause a single rebuild.
    /// </summary>
    bool m_IsUpdating;
    void InitAttr()
    {
        // Initialises every field before InitMenuItemList and the event handlers can use the
        // lists. m_IsOpen starts true, so the first rebuild lays the menu out as open.
        COMMON_WIDTH = 58;
        COMMON_HEIGHT = 62;
        ExpMdId = 984;
        MoneyMdId = 983;
        m_ClosePos = new Vector3(5000, 5000, 0);
        m_GameMenuList = new List<GameMenuItem>();
        m_RunTimeDataList = new List<Tab_TopRightMenu>();
        m_RunTimeObjList = new List<GameMenuItem>();
        m_TmpDataList = new List<Tab_TopRightMenu>();
        m_IsOpen = true;
    }
    void InitInspector()
    {
        // Reads the objects assigned in the inspector list: index 0 must be the menu root and
        // index 1 the item template, so the list needs at least two entries.
        List<UnityEngine.GameObject> GameObjectList = GetAttrList().m_lstGameObj;
        m_MenuRoot = GameObjectList[0];
        m_MenuGameItem = GameObjectList[1];
    }
    public override void Awake()
    {
        // The order matters. Lists and inspector references must exist before InitMenuItemList
        // clones items. The listeners are registered directly with this object's own name, and
        // Start raises the dirty flag so the first Update builds the menu.
        InitAttr();
        InitInspector();
        InitMenuItemList();
        HandleOnEnable(rootObj.name);
        Start();
        // HandleOnEnable compares the broadcast name with this object's name, so the Awake
        // broadcasts of other components do not register listeners here.
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_ForComponentBaseAwake, this.HandleOnEnable);
        // The OnEnable event is routed to HandleOnEnable, so on that event the menu's listeners
        // are registered.
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_ForComponentBaseOnEnable, this.HandleOnEnable);
    }
    void Start()
    {
        StartCheck();
    }
    public override void Update()
    {
        FixedUpdate();
    }
    void FixedUpdate()
    {
        // Accumulates frame time and wraps it to zero after 2 seconds. The actual rebuild is gated
        // only by m_IsUpdating, not by this timer.
        m_FixedTime += Time.deltaTime;
        if (m_FixedTime > 2f)
        {
            m_FixedTime = 0;
        }
        if (m_IsUpdating)
        {
            UpdateMinuteExecute();
        }
    }
    void HandleOnEnable(string str)
    {
        // Ignores broadcasts meant for other objects. Only the component whose rootObj name
        // matches registers the menu's listeners.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.Event_OpenTopRightMenu, this.OnOpenMenu);
        CEventManager.Instance.RegisterEvent(EEventType.Event_CloseTopRightMenu, this.OnCloseMenu);
        // Three different events map to OnEveryMinuteExecute, which only raises the dirty flag. A
        // burst of them still yields one rebuild in the next Update.
        CEventManager.Instance.RegisterEvent(EEventType.Event_EveryMinuteExecute_2, this.OnEveryMinuteExecute);
        CEventManager.Instance.RegisterEvent(EEventType.Event_FunctionOpenDataChange, this.CheckAllRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.Event_OpenActEveryMinuteExecute, this.OnEveryMinuteExecute);
        CEventManager.Instance.RegisterEvent(EEventType.Event_CollectActivityOpenStateChange, this.OnEveryMinuteExecute);
        CEventManager.Instance.RegisterEvent(EEventType.Event_TouZiJiHuo, this.CheckChongZhiRedPoint);
        
    }
    void HandleOnDisable(string str)
    {
        // Mirrors HandleOnEnable listener for listener, so every handler registered there is
        // removed here with the same event and delegate.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_OpenTopRightMenu, this.OnOpenMenu);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_CloseTopRightMenu, this.OnCloseMenu);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_EveryMinuteExecute_2, this.OnEveryMinuteExecute);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_FunctionOpenDataChange, this.CheckAllRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_OpenActEveryMinuteExecute, this.OnEveryMinuteExecute);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_CollectActivityOpenStateChange, this.OnEveryMinuteExecute);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_TouZiJiHuo, this.CheckChongZhiRedPoint);
    }
    public override void Dispose()
    {
        // Removes the menu listeners first, then the two broadcast subscriptions added in Awake,
        // so no handler on this component stays registered.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_ForComponentBaseAwake, this.HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_ForComponentBaseOnEnable, this.HandleOnEnable);
    }
    void OnOpenMenu()
    {
        // Rebuilds the visible list and the layout before starting the open tween.
        // CheckAllRedPoint comes last because it depends on m_RunTimeObjList, which
        // UpdateListBySort refills.
        m_IsOpen = true;
        UpdateMenuList();
        UpdateListBySort();
        StartTweenEffect(true);
        CheckAllRedPoint();
    }
    void OnCloseMenu()
    {
        // Only acts when the menu is open, so a repeated close event does nothing. The tween list
        // starts as a copy of the visible entries, and any entry kept on screen is then moved back
        // out of it.
        if (m_IsOpen)
        {
            m_IsOpen = false;
            m_TmpDataList.Clear();
            m_TmpDataList.AddRange(m_RunTimeDataList);
            m_RunTimeDataList.Clear();
            for (int i = 0; i < m_GameMenuList.Count; i++)
            {
                Tab_TopRightMenu menuItem = m_GameMenuList[i].MenuData;
                // An entry stays visible through the close only if its row has IsStillShow set and
                // it is currently laid out. Parked items sit at x = 5000 and fail the x < 1000
                // test.
                if (menuItem.IsStillShow && m_GameMenuList[i].rootObj.transform.localPosition.x < 1000)
                {
                    GameMenuItem gameMenuItem = GetGameMenuItem(menuItem.ID);
                    if (!m_RunTimeDataList.Contains(menuItem))
                    {
                        m_RunTimeDataList.Add(menuItem);
                        m_TmpDataList.Remove(menuItem);
                    }
                }
            }
            // Only entries still in m_TmpDataList get OnClose. The kept entries remain in
            // m_RunTimeDataList without being animated.
            StartTweenEffect(false);
            CheckAllRedPoint();
        }
    }
    void StartTweenEffect(bool bIsOpen)
    {
        // Opening animates the entries hidden by the last close. The early return skips nothing
        // else, because no further code follows in this branch.
        if (bIsOpen)
        {

            // An empty m_TmpDataList means no icons to animate, for example before the first
            // close.
            if (m_TmpDataList.Count > 0)
            {
                
                for (int i = 0; i < m_TmpDataList.Count; i++)
                {
                    GameMenuItem Item = GetGameMenuItem(m_TmpDataList[i].ID);
                    if(Item != null)
                    {
                        Item.OnOpen();
                    }
                }
               
                return;
            }
        }
        else
        {
            // Closing calls OnClose on each hidden entry. GetGameMenuItem returns null for an ID
            // it cannot find, and such entries are skipped.
            if (m_TmpDataList.Count > 0)
            {

                for (int i = 0; i < m_TmpDataList.Count; i++)
                {
                    GameMenuItem Item = GetGameMenuItem(m_TmpDataList[i].ID);
                    if (Item != null)
                    {
                        Item.OnClose();
                    }
                }
            }
        }
    }
    public void InitMenuItemList()
    {
        // Creates one child object per table row, in the dictionary's enumeration order. Each
        // clone starts at the local origin and is named after the row, and its GameMenuItem is
        // initialised with that row.
        var dictData = Shark.DataInstance<Tab_TopRightMenu>.Instance.GetData();
        var e = dictData.GetEnumerator();
        while (e.MoveNext())
        {
            Tab_TopRightMenu item = e.Current.Value;
            GameObject go = NGUITools.AddChild(m_MenuRoot, m_MenuGameItem);
            go.transform.localPosition = Vector3.zero;
            go.name = item.Name;
            GameMenuItem menuItem = this.CheckAndAddComp<GameMenuItem>(go);
            menuItem.InitItem(item);
            // Contains guards against adding the same component twice if CheckAndAddComp hands
            // back an existing one.
            if (!m_GameMenuList.Contains(menuItem))
            {
                m_GameMenuList.Add(menuItem);
            }
        }
    }
    Tab_TopRightMenu GetMenuData(int nId)
    {
        // Linear search by ID over all created items. Returns null when nothing matches, including
        // when the list is empty.
        if (m_GameMenuList.Count > 0)
        {
            for (int i = 0; i < m_GameMenuList.Count; i++)
            {
                Tab_TopRightMenu item = m_GameMenuList[i].MenuData;
                if (item.ID == nId)
                {
                    return item;
                }
            }
        }
        return null;
    }
    GameMenuItem GetGameMenuItem(int nId)
    {
        // Same linear search as GetMenuData but returns the item component. UpdateListBySort
        // relies on every visible row's ID being found here.
        if (m_GameMenuList.Count > 0)
        {
            for (int i = 0; i < m_GameMenuList.Count; i++)
            {
                if (m_GameMenuList[i].MenuData.ID == nId)
                {
                    return m_GameMenuList[i];
                }
            }
        }
        return null;
    }
    void UpdateMenuList()
    {
        // Rebuilds the visible list from scratch on each call. Every add is guarded by Contains,
        // so each row appears at most once.
        m_RunTimeDataList.Clear();
        List<Tab_TopRightMenu> tmpList = new List<Tab_TopRightMenu>();
        //Open function
        if (m_GameMenuList.Count > 0)
        {
            for (int i = 0; i < m_GameMenuList.Count; i++)
            {
                Tab_TopRightMenu item = m_GameMenuList[i].MenuData;
                // Type -1 rows are always visible. Types 0 and 4 depend on their function-open
                // bit, or on the per-ID checks below when FunctionBaseID is -1. Rows of any other
                // type are never added here.
                if (item.Type == (int)EMenumType.Type_Invalid)
                {
                    if (!m_RunTimeDataList.Contains(item))
                    {
                        m_RunTimeDataList.Add(item);
                    }
                }
                else if (item.Type == (int)EMenumType.Type_ShowUI || item.Type == (int)EMenumType.Type_ZhiYin)
                {
                    if (GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag(item.FunctionBaseID))
                    {
                        if (!m_RunTimeDataList.Contains(item))
                        {
                            m_RunTimeDataList.Add(item);
                        }
                    }
                    // A FunctionBaseID of -1 means visibility is decided by the row's ID. Listed
                    // IDs get a specific condition, and any other ID is shown unconditionally.
                    if (item.FunctionBaseID == -1)
                    {
                        if (item.ID == (int)MissionSystem.PlayerMissionList.EPlayerMissionListId.KaiFuPaiHang)
                        {
                            if (isOpenKaiFuPanel())
                            {
                                if (!m_RunTimeDataList.Contains(item))
                                {
                                    m_RunTimeDataList.Add(item);
                                }
                            }
                        }
                        else if (item.ID == (int)MissionSystem.PlayerMissionList.EPlayerMissionListId.YvFuXinYuan)//yvfu special
                        {
                            // Shown only while the YvFuXinYuan mission data differs from 127 and
                            // the YvFu function bit is set.
                            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMissionDataId_YvFuXinYuan) != 127 && GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)Shark.EFunctionOpenId.EFunctionOpenId_YvFu))
                            {
                                if (!m_RunTimeDataList.Contains(item))
                                {
                                    m_RunTimeDataList.Add(item);
                                }
                            }
                        }
                        else if (item.ID == (int)MissionSystem.PlayerMissionList.EPlayerMissionListId.YSDK)//yingyongbao
                        {
                            // Shown only on the channels isYSDK recognises.
                            if (isYSDK())
                            {
                                if (!m_RunTimeDataList.Contains(item))
                                {
                                    m_RunTimeDataList.Add(item);
                                } 
                            }
                        }
                        else if (item.ID == (int)MissionSystem.PlayerMissionList.EPlayerMissionListId.YiJieYuanJi)//yijieyuanji
                        {
                            if (ActivityUtils.IsOpenOtherWorldFunc())
                            {
                                if (!m_RunTimeDataList.Contains(item))
                                {
                                    m_RunTimeDataList.Add(item);
                                }
                            }
                        }
                        else if (item.ID == (int)MissionSystem.PlayerMissionList.EPlayerMissionListId.Oppo)
                        {
                            if (IsOppoChannel())
                            {
                                if (!m_RunTimeDataList.Contains(item))
                                {
                                    m_RunTimeDataList.Add(item);
                                }
                            }
                        }
                        else if (item.ID == (int)MissionSystem.PlayerMissionList.EPlayerMissionListId.Vivo)
                        {
                            if (IsVivoChannel())
                            {
                                if (!m_RunTimeDataList.Contains(item))
                                {
                                    m_RunTimeDataList.Add(item);
                                }
                            }
                        }    
                        else if (!m_RunTimeDataList.Contains(item))
                        {
                            m_RunTimeDataList.Add(item);
                        }
                    }
                }
            }
        }

    }
    bool isYSDK()
    {
        // True when the channel id string equals one of four fixed values. GetChannelId is called
        // once per comparison.
        return ChanConnector.GetChannelId() == "51" || ChanConnector.GetChannelId() == "204" || ChanConnector.GetChannelId() == "203" || ChanConnector.GetChannelId() == "205";
    }
    public bool isOpenKaiFuPanel()
    {

        // Same result as IsOpenRank.
        if (!IsOpenRank())
        {
            return false;
        }
        return true;
    }
    public bool IsOpenRank()
    {
        // Takes the server open date at midnight and adds 9 days. (int)ts.TotalDays truncates
        // toward zero, so any gap under one full day past that point still counts as 0. Example:
        // 9.5 days after opening, ts is -0.5 days, which becomes 0, so the result is true. At
        // exactly 10 days, ts is -1.0, so the result is false.
        DateTime tmpDT = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
        tmpDT = tmpDT.AddDays(9);
        // CurServerTime is multiplied by TicksPerMillisecond, so the code treats it as
        // milliseconds on the same epoch as DateTime ticks. The other server-time checks in this
        // class convert it the same way.
        DateTime curDT = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        TimeSpan ts = tmpDT - curDT;
        if ((int)ts.TotalDays >= 0)
        {
            return true;
        }
        return false;
    }
    public bool IsOpenCollect()
    {
        // CollectActivityEnd is read as a DateTime tick count. A value of 0 or below counts as no
        // active collect activity. Otherwise the result is true up to and including the end
        // instant.
        long time = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
        if (time > 0)
        {
            DateTime nextTime = new DateTime(time);
            DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            if (curTime <= nextTime)
            {
                return true;
            }
        }
        return false;
    }
    void CheckAllRedPoint()
    {
        // Each red-dot group is computed and written to the matching laid-out item. Items not in
        // m_RunTimeObjList are silently skipped, so the layout has to be current before this runs.
        bool bRedPoint_FuLi = false;
        bool bRedPoint_FuNv = false;
        bool bRedPoint_YeWan = false;
        bool bRedPoint_Wish = false;
        bool bRedPoint_KaiFu = false;
        // The welfare dot is only updated while its function is open. SetRedPoint matches items by
        // FunctionBaseID, not by ID.
        if (GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)Shark.EFunctionOpenId.EFunctionOpenId_Welfare))
        {
            bRedPoint_FuLi = CheckRedPoint_FuLi();
            SetRedPoint((int)Shark.EFunctionOpenId.EFunctionOpenId_Welfare, bRedPoint_FuLi);
        }        
        
        //RedPoint change job
        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.ChangeJob, IsChangeJobRedPoint());
        //RedPoint SevenDays
        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.SevenDayActivity, SevenDaysRedPoint());
        //RedPoint shop
        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.Shop, IsShopRedPoint());

        //RedPoint wish
        if (GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)Shark.EFunctionOpenId.EFunctionOpenId_Wish))
        {
            bool bOpenWishXH = GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)Shark.EFunctionOpenId.EFunctionOpenId_WishXinghun);
            // The wish dot is on if a free wish is due, or if the star-soul wish function is open
            // and its free wish is due. The && stops CheckRedPoint_WishXH from running when that
            // function is closed.
            bRedPoint_Wish = CheckRedPoint_Wish() || (bOpenWishXH && CheckRedPoint_WishXH());
            SetRedPoint((int)EFunctionOpenId.EFunctionOpenId_Wish, bRedPoint_Wish);
        }
      

        // The treasure dot is on if any of three independent conditions holds. A condition that
        // does not hold leaves an earlier true untouched.
        bool bRedPoint_Treasure = false;

        //RedPoint treasure
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMissionDataId_TreasureT1Time) >= 101)
        {
            if (GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime <= ServerTimeHelper.CurServerTime)
            {
                bRedPoint_Treasure = true;
            }
        }
        if (GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.m_WarehouseList.GetList().Count >= 1)
        {
            bRedPoint_Treasure = true;
        }

        // The last digit of ChangeJobId must be 4 or more. The dot shows when an active page-1
        // ChaoFanXunBao row exists and its Id differs from the stored mission value.
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 4 && GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)Shark.EFunctionOpenId.EFunctionOpenId_FanChaoXunBao))
        {
            if ((GetRealChaoFanXunBaoTab() != null) && (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_ChaoFanXunBao) != GetRealChaoFanXunBaoTab().Id))
            {
                bRedPoint_Treasure = true;
            }
        }


        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.Treasure, bRedPoint_Treasure);
        //RedPoint kaifu
        bRedPoint_KaiFu = CheckRedPoint_KaiFu();
        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.KaiFuPaiHang, bRedPoint_KaiFu);

        
        // CheckXianyuRedPoint writes its own item's red dot, so its return value is not needed
        // here.
        CheckXianyuRedPoint();
      

        
        //Check top zhuque
        if (bRedPoint_FuLi || bRedPoint_FuNv || bRedPoint_YeWan)
        {
            // The first child of the menu root gets a red dot only while the menu is closed and
            // one of the combined flags is set. While the menu is open it is always cleared.
            if (!m_IsOpen)
            {
                SetSpecialRedPoint(true);
            }
            else
            {
                SetSpecialRedPoint(false);
            }
        }
        else
        {
            SetSpecialRedPoint(false);
        }

        // Also called directly on the TouZiJiHuo event, so the recharge dot can refresh without a
        // full rebuild.
        CheckChongZhiRedPoint();

        //世界等级
        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.WorldLevel, GameManager.gameManager.UpAndRedPointManager.CheckWorldBoss());


    }

    bool IsShopRedPoint()
    {
        bool bRet = false;
        // The shop dot is on when CheckRefreshTime with a daily refresh returns a value different
        // from the stored one.
        int operationYongFu = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMissionDataId_OperationYongFu);
        int refush = TimeCheck.CheckRefreshTime(operationYongFu, Shark.ERefreshType.RefreshDaily);
        if (operationYongFu != refush)
        {
            bRet = true;
        }
        return bRet;
    }
    void SetSpecialRedPoint(bool bFlag)
    {
        // Looks at whatever object is currently the root's first child in the hierarchy and
        // attaches a GameMenuItem to it if needed.
        GameMenuItem item = this.CheckAndAddComp<GameMenuItem>(m_MenuRoot.transform.GetChild(0).gameObject);
        if (bFlag)
        {
            item.SetRedPointTrue();
        }
        else
        {
            item.SetRedPointFalse();
        }
    }
    void SetRedPoint(int nFunctionId, bool bFlag)
    {
        // Updates every laid-out item whose FunctionBaseID equals the id, so more than one icon
        // can change. No match means no change.
        for (int i = 0; i < m_RunTimeObjList.Count; i++)
        {
            GameMenuItem MenuItem = m_RunTimeObjList[i];
            if (MenuItem.MenuData.FunctionBaseID == nFunctionId)
            {
                if (bFlag)
                {
                    MenuItem.SetRedPointTrue();
                }
                else
                {
                    MenuItem.SetRedPointFalse();
                }
            }
        }
    }
    void SetNoFuncRedPoint(int nTopRightMenuId, bool bFlag)
    {
        // Same as SetRedPoint, but matches on the menu row ID instead of the function id.
        for (int i = 0; i < m_RunTimeObjList.Count; i++)
        {
            GameMenuItem MenuItem = m_RunTimeObjList[i];
            if (MenuItem.MenuData.ID == nTopRightMenuId)
            {
                if (bFlag)
                {
                    MenuItem.SetRedPointTrue();
                }
                else
                {
                    MenuItem.SetRedPointFalse();
                }
            }
        }
    }
    PlayerData PlayerData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool;
        }
    }
    /// <summary>
    /// 投资红点
    /// </summary>
    void CheckChongZhiRedPoint()
    {
        // The recharge dot is the OR of eight conditions. bDaily and bNoWarehouse exclude each
        // other: the daily god-box check only runs when the warehouse condition fails and first
        // recharge is done.
        bool bVip = GameManager.gameManager.UpAndRedPointManager.CheckVipInvcestRedPoint();
        bool bMonth = GameManager.gameManager.UpAndRedPointManager.CheckYueKaRedPoint();
        bool bRentou = GameManager.gameManager.UpAndRedPointManager.CheckYuanBaoInvestRedPoint() || (!GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZi && GameManager.gameManager.UpAndRedPointManager.IsYuanBaoInvestOpen());
        bool bPlusInvest = GameManager.gameManager.UpAndRedPointManager.CheckYuanBaoPlusInvestRedPoint() || (!GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZiPlus && GameManager.gameManager.UpAndRedPointManager.IsYuanBaoInvestPlusOpen());
        bool bChongZhi = GameManager.gameManager.UpAndRedPointManager.CheckRechargeGiftRedPoint();
        bool bDaily = false;
        bool bNoWarehouse = false;
        bool bWeek = GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint;
        // The warehouse condition holds when the warehouse time mission data is positive and its
        // reward flag is not yet set.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMissionDataId_WarehouseGetTime) > 0 && !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(Shark.EMissionFlagId.EMissionFlagId_ReWardJigsawPuzzleWarehouse))
        {
            bDaily = true;
        }
        else
        {
            if (RechargePanel.IsFirstRecharge() == false)
            {
                if (RechargePanel.IsShowDailyGodBoxRedPoint())
                {
                    bNoWarehouse = true;
                }
            }
        }

        if (bVip || bMonth || bRentou || bChongZhi || bDaily || bNoWarehouse || bPlusInvest || bWeek)
        {
            SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.Recharge, true);
        }
        else
        {
            SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.Recharge, false);
        }
    }
    #region 初始化需到期红点
    List<Tab_OperationActivityGift> GetCommonGiftList(int nGiftType)
    {
        List<Tab_OperationActivityGift> list = new List<Tab_OperationActivityGift>();
        var dictData = Shark.DataInstance<Tab_OperationActivityGift>.Instance.GetData();
        var e = dictData.GetEnumerator();
        while (e.MoveNext())
        {
            Tab_OperationActivityGift temp = e.Current.Value;
            if (nGiftType == temp.Type)
            {
                list.Add(temp);
            }
        }
        return list;
    }
    /// <summary>
    /// 福利－许愿红点
    /// </summary>
    /// <returns></returns>
    public static bool CheckRedPoint_Wish()
    {
        // NextFreeWishTick is a DateTime tick count. A value of 0 or below never shows a dot.
        // Otherwise the dot shows once server time reaches or passes that instant.
        long tick = GameManager.gameManager.PlayerDataPool.NextFreeWishTick;
        if (tick > 0)
        {
            DateTime nextTime = new DateTime(tick);
            DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            if (curTime >= nextTime)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 福利－星魂许愿红点
    /// </summary>
    /// <returns></returns>
    public static bool CheckRedPoint_WishXH()
    {
        // Same rule as CheckRedPoint_Wish, applied to the star-soul wish tick.
        long tick = GameManager.gameManager.PlayerDataPool.NextFreeXHWishTick;
        if (tick > 0)
        {
            DateTime nextTime = new DateTime(tick);
            DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            if (curTime >= nextTime)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsChangeJobRedPoint()
    {
        // Picks the check for the stage in progress. Stage 3 reads a stored flag, stages 4 and 5
        // are computed, and any other stage shows no dot.
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == 3)
        {
            return GameManager.gameManager.PlayerDataPool.IsChangeJobRedPoint;
        }
        else if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == 4)
        {
            return Is4ChangeJob();
        }
        else if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == 5)
        {
            return Is5ChangeJob();
        }
        return false;
    }

    //命格转职红点
    public bool Is5ChangeJob()
    {
        // Walks rows 1 to 12, using bit i-1 of the 5ChangeJob mission data as that row's collected
        // flag. The first uncollected row decides the result: true if the backpack holds enough of
        // its item, else false. Only when no existing row is uncollected does the result depend on
        // reaching level 500.
        for (int i = 1; i <= 12; i++)
        {
            Tab_MingGeBase mingge = Shark.DataInstance<Tab_MingGeBase>.Instance.GetDataById(i);
            if (mingge != null)
            {
                int key = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_5ChangeJob);
                if (!key.GetBitFlag(i - 1))
                {
                    // 判断物品数量 
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(mingge.NeedItemId) >= mingge.NeedItemCount)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        // Reached only when every existing row from 1 to 12 is collected, or none exists.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 500)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 魂格转职红点
    /// </summary>
    /// <returns></returns>
    public bool Is4ChangeJob()
    {
        // Counts the set bits 0 to 11 of the 4ChangeJob mission data. Example: all twelve bits
        // set, which is 4095, with level 370 or more returns true at once.
        bool bChangeJobHunGe = true;

        //先判断魂格是否收集成功
        int key = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_4ChangeJob);
        int chengeNum = 0;
        for (int i = 0; i < 12; i++)
        {
            if (key.GetBitFlag((int)i))
            {
                chengeNum++;
            }
        }
        if (chengeNum < 12)
        {
            bChangeJobHunGe = false;
        }
        //有没有到等级
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 370)
        {
            bChangeJobHunGe = false;
        }
        // Otherwise the first existing row from 1 to 12 whose bit is clear decides. Enough items
        // or enough current experience gives true, anything else false. If no clear bit is found,
        // the result is false.
        if (bChangeJobHunGe)
        {
            return bChangeJobHunGe;
        }
        //魂格收集未完成
        for (int i = 1; i <= 12; i++)
        {
            Tab_HunGeBase hunge = Shark.DataInstance<Tab_HunGeBase>.Instance.GetDataById(i);
            if (hunge != null)
            {
                if (!GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_4ChangeJob).GetBitFlag(i - 1))
                {
                    // 判断物品数量 或 战魂经验
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(hunge.NeedItemId) >= hunge.NeedItemCount
                        || GameManager.gameManager.PlayerDataPool.AttrData.CurExp >= hunge.NeedExp)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 七天活动红点
    /// </summary>
    /// <returns></returns>
    public bool SevenDaysRedPoint()
    {
        // For each activity row of the seven-day type, scans bits 0 to 6 of mission data 602 as
        // claimed flags. Any unclaimed day below GetSevenMaxDays gives true. Example: max days 3,
        // bits 0 and 1 set, bit 2 clear gives true at i = 2.
        bool bRet = false;

        var dictData = Shark.DataInstance<Tab_OperationActivityList>.Instance.GetData();
        var e = dictData.GetEnumerator();
        while (e.MoveNext())
        {
            int nType = e.Current.Value.GiftType;
            if (nType == (int)ESignType.Type_SevenDay)
            {
                int recordMonth = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_601) % 100;
                int key = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_602);
                int key2 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_602);
                for (int i = 0; i < 7; i++)
                {
                    //已领取
                    if (!key2.GetBitFlag((int)i))
                    {
                        //未领取当天
                        if (i < GetSevenMaxDays())
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return bRet;
    }

    public int GetSevenMaxDays()
    {
        // Mission data 601 packs a six-digit date and a day count as date*100 + days. Example: a
        // stored value of X*100 + 3 gives curDay 3 and openTime X.
        int curDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_601) % 100;  //历史记录上次更新的天数
        DateTime curDate = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        // Keeps the last six digits of the year, month and day number, giving a two-digit-year
        // YYMMDD value comparable with openTime.
        int CurdateInt = (curDate.Year * 10000 + curDate.Month * 100 + curDate.Day) % 1000000; //当前服务器日期数据
        int openTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_601) / 100;   //历史记录的月份数据
        // If today's YYMMDD is later than the stored one, one more day has unlocked. A stored date
        // of 0 never triggers this. The result is capped at 7, so it stays within the seven-day
        // range.
        if (CurdateInt > openTime && openTime > 0)//判断是否第二天
        {
            curDay++;//当前更改的日期
        }
        if (curDay > 7)   //设置断电日期
        {
            curDay = 7;
        }
        return curDay;
    }

    //fu li hong dian
    bool CheckRedPoint_FuLi()
    {
        // Checks the welfare sub-features in a fixed order and returns at the first one that is
        // open and has a pending reward. False only when none applies.
        if (IsOpenOnLine() && GameManager.gameManager.UpAndRedPointManager.CheckOnLineRedPoint())
        {
            return true;
        }
        if (IsOpenKaiFuJiZi() && GameManager.gameManager.UpAndRedPointManager.CheckKaiFuJiZiRedPoint())
        {
            return true;
        }
        if (IsOpenShenWangLiLian() && GameManager.gameManager.UpAndRedPointManager.CheckShenWangLiLian())
        {
            return true;
        }
        if (IsOpenSign() && GameManager.gameManager.UpAndRedPointManager.CheckSignRedPoint())
        {
            return true;
        }
        if (IsOpenShenQiRenZhu() && GameManager.gameManager.UpAndRedPointManager.CheckShenQiRenZhu())
        {
            return true;
        }
        if (IsOpenLevel() && GameManager.gameManager.UpAndRedPointManager.CheckLevelGift())
        {
            return true;
        }
        if (IsOppoChannel() && GameManager.gameManager.UpAndRedPointManager.CheckOppoRedPoint())
        {
            return true;
        }
        return false;
    }
    bool IsOppoChannel()
    {
        string str = ChanConnector.GetChannelId();
        // Only one fixed channel id string counts as a match.
        return str == "19";
    }
    bool IsVivoChannel()
    {
        string str = ChanConnector.GetChannelId();
        return str == "20";
    }
    bool IsOpenShenWangLiLian()
    {
        if (GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)EFunctionOpenId.EFunctionOpenID_ShenWangLiLian))
        {
            return true;
        }
        return false;
    }
    bool IsOpenKaiFuJiZi()
    {
        // Same time rule as IsOpenCollect: true while the stored end tick is positive and not yet
        // passed.
        long time = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
        if (time > 0)
        {
            DateTime nextTime = new DateTime(time);
            DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            if (curTime <= nextTime)
            {
                return true;
            }
        }
        return false;
    }
    bool IsOpenLevel()
    {
        // The level gift counts from level 30, sign-in from level 60, in IsOpenSign.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 30)
        {
            return true;
        }
        return false;
    }
    bool IsOpenOnLine()
    {
        // The online reward only counts as closed when its mission data equals exactly 1023. Any
        // other value counts as open.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_FreeGetGainMoney) == 1023)
        {
            return false;
        }
        return true;
    }
    bool IsOpenSign()
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 60)
        {
            return true;
        }
        return false;
    }
    bool IsOpenShenQiRenZhu()
    {
        if (GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)Shark.EFunctionOpenId.EFunctionOpenId_High))
        {
            return true;
        }
        return false;
    }
    //kaifu hong dian
    bool CheckRedPoint_KaiFu()
    {
        //开服排行
        if (GameManager.gameManager.UpAndRedPointManager.CheckKaiFuPaiHang())
        {
            // The opening-ranking dot mirrors UpAndRedPointManager.CheckKaiFuPaiHang directly.
            return true;
        }
        return false;
    }
    bool CheckXianyuRedPoint()
    {


        //判断全服兑换
        if (GameManager.gameManager.UpAndRedPointManager.CheckActivityAllPeople())
        {
            SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.XianyuActivity, true);
            return true;
        }
        //充值返利红点
        if (GameManager.gameManager.UpAndRedPointManager.CheckActivityReCharge())
        {
            SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.XianyuActivity, true);
            return true;
        }
        //判断金锭活动
        if (GameManager.gameManager.UpAndRedPointManager.CheckOneRechargeRedPoint() || GameManager.gameManager.UpAndRedPointManager.CheckOneConsumeRedPoint()
            || GameManager.gameManager.UpAndRedPointManager.CheckTotalRechargeRedPoint() || GameManager.gameManager.UpAndRedPointManager.CheckTotalConsumeRedPoint())
        {
            SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.XianyuActivity, true);
            return true;
        }
        SetNoFuncRedPoint((int)MissionSystem.PlayerMissionList.EPlayerMissionListId.XianyuActivity, false);
        return false;
    }
    //kaifu jijin
    public bool IsKaiFuJiZi()
    {
        // Outside the collect window the result is false. Inside it, a row qualifies when every
        // non -1 entry of ShowItemIDList is held in at least the matching ShowItemNumList count.
        // Both lists are read at the same index, so they must be the same length. One qualifying
        // row gives true, and a row with no entries qualifies at once.
        if (IsOpenCollect())
        {
            var dictData = Shark.DataInstance<Tab_CollectActivity>.Instance.GetData();
            var e = dictData.GetEnumerator();
            List<Tab_CollectActivity> list = new List<Tab_CollectActivity>();
            while (e.MoveNext())
            {
                list.Add(e.Current.Value);
            }
            bool bOK = true;
            if (list.Count > 0)
            {
                //根据消耗物品判断
                for (int i = 0; i < list.Count; i++)
                {
                    //判断消耗物品是否可领，有一个可领即为可领
                    bOK = true;
                    for (int j = 0; j < list[i].ShowItemIDList.Count; j++)
                    {
                        if (list[i].ShowItemIDList[j] != -1 && GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(list[i].ShowItemIDList[j]) < list[i].ShowItemNumList[j])
                        {
                            bOK = false;
                            break;
                        }
                    }
                    if (bOK)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    #endregion

    #region 检测排序
    void StartCheck()
    {
        // Registers a repeating 60-second timer under a fixed name, which StopCheck uses to remove
        // it. The flag is raised at once so the first Update rebuilds without waiting for the
        // timer.
        CreateAndAddTimer(0f, 60f, -1, false, "TopRightMenuUILogic_OnEveryMinuteExecute", OnEveryMinuteExecute_Timer);
        m_IsUpdating = true;
    }
    void StopCheck()
    {
        RemoveTimer("TopRightMenuUILogic_OnEveryMinuteExecute");
    }
    void OnEveryMinuteExecute_Timer(object o)
    {
        // Timer and event handlers only raise the flag. The work happens in UpdateMinuteExecute on
        // the next Update.
        m_IsUpdating = true;
    }
    void OnEveryMinuteExecute()
    {
        m_IsUpdating = true;
    }
    void UpdateMinuteExecute()
    {
        // Clears the flag first, so a rebuild runs once per trigger. While the menu is closed the
        // rebuild is skipped entirely, and the flag stays cleared.
        m_IsUpdating = false;
        if (!m_IsOpen)
        {
            return;
        }
        //设置Menu
        CEventManager.Instance.FireEvent<bool>(EEventType.Event_SetQuickMenuVisible, false);
        UpdateMenuList();

        UpdateListBySort();
        //更新主菜单红点
        CheckAllRedPoint();

    }
    void UpdateListBySort()
    {
        // Parks every active item at m_ClosePos, then refills m_RunTimeObjList at the same index
        // as m_RunTimeDataList. Only the rows chosen by UpdateMenuList end up laid out.
        m_RunTimeObjList.Clear();
        MenuItemCompare itemCompare = new MenuItemCompare();
        for (int i = 0; i < m_GameMenuList.Count; i++)
        {
            if (m_GameMenuList[i].rootObj.activeSelf)
            {
                m_GameMenuList[i].rootObj.transform.localPosition = m_ClosePos;
            }
        }
        for (int i = 0; i < m_RunTimeDataList.Count; i++)
        {
            // Every visible row comes from m_GameMenuList, so this lookup finds an item. A missing
            // ID would return null and fail at the InitItem call below.
            m_RunTimeObjList.Add(GetGameMenuItem(m_RunTimeDataList[i].ID));
        }
        List<GameMenuItem> listRow1 = new List<GameMenuItem>();
        List<GameMenuItem> listRow2 = new List<GameMenuItem>();
        int nCount = m_RunTimeObjList.Count;
        for (int i = 0; i < nCount; i++)
        {
            GameMenuItem tempObj = m_RunTimeObjList[i];
            tempObj.InitItem(m_RunTimeDataList[i], m_IsOpen);
            // A RowNum of 0 puts the item in the top row. Any other value, including negatives,
            // puts it in the second row.
            if (tempObj.MenuData.RowNum == 0)
            {
                listRow1.Add(tempObj);
            }
            else
            {
                listRow2.Add(tempObj);
            }
        }
        listRow1.Sort((GameMenuItem left, GameMenuItem right) =>
        {
            return left.MenuData.SortId - right.MenuData.SortId;
        });
        listRow2.Sort((GameMenuItem left, GameMenuItem right) =>
        {
            return left.MenuData.SortId - right.MenuData.SortId;
        });
        // Each row runs right to left from x = 0. Example: the third item in the top row (i = 2)
        // sits at (-116, 0), and the same slot in the second row sits at (-116, -62). Index is 10
        // + i for the top row and 20 + i for the second, and the tween starts from the laid-out
        // spot.
        nCount = listRow1.Count;
        for (int i = 0; i < nCount; i++)
        {
            listRow1[i].rootObj.transform.localPosition = new Vector3(-i * COMMON_WIDTH, 0, 0);
            listRow1[i].TweenPosition.from = new Vector3(-i * COMMON_WIDTH, 0, 0);
            listRow1[i].Index = 10 + i;
        }
        nCount = listRow2.Count;
        for (int i = 0; i < nCount; i++)
        {
            listRow2[i].rootObj.transform.localPosition = new Vector3(-i * COMMON_WIDTH, -COMMON_HEIGHT, 0);
            listRow2[i].TweenPosition.from = new Vector3(-i * COMMON_WIDTH, -COMMON_HEIGHT, 0);
            listRow2[i].Index = 20 + i;
        }
    }

    private Tab_ChaoFanXunBao GetRealChaoFanXunBaoTab()
    {
        // Among page-1 rows whose start time has been reached, returns the last one in enumeration
        // order, or null if none qualifies.
        var dictData = Shark.DataInstance<Tab_ChaoFanXunBao>.Instance.GetData();
        var e = dictData.GetEnumerator();
        Tab_ChaoFanXunBao _tabChaoFanXunBaoTemp = null;
        while (e.MoveNext())
        {
            Tab_ChaoFanXunBao tabChaoFanXunBao = e.Current.Value;
            if (tabChaoFanXunBao != null && tabChaoFanXunBao.PageId == 1)
            {
                if (IsChaoFanXunBaoTabByTime(tabChaoFanXunBao.StartTime, tabChaoFanXunBao.EndTime))
                {
                    _tabChaoFanXunBaoTemp = tabChaoFanXunBao;
                }
            }
        }
        return _tabChaoFanXunBaoTemp;
    }
    private bool IsChaoFanXunBaoTabByTime(int nStartTime, int nEndTime)
    {
        // Times are packed as YYYYMMDDHH: /1000000 takes the year, (/10000)%100 the month,
        // (/100)%100 the day and %100 the hour. A packed value that is not a valid date makes the
        // DateTime constructor throw. The result is false only while the current time is before
        // the start.
        bool bIsValid = true;
        System.DateTime curDateTime = new System.DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
        int startYear = nStartTime / 1000000;
        int startMonth = (nStartTime / 10000) % 100;
        int startDay = (nStartTime / 100) % 100;
        int startHour = nStartTime % 100;
        System.DateTime activityStartDateTime = new System.DateTime(startYear, startMonth, startDay, startHour, 0, 0);
        System.DateTime activityEndDateTime = new System.DateTime(nEndTime / 1000000, (nEndTime / 10000) % 100, (nEndTime / 100) % 100, nEndTime % 100, 0, 0);
        if (curDateTime < activityStartDateTime)
        {
            bIsValid = false;
        }
        return bIsValid;
    }
    #endregion
}
