/*
 * Drives one row of an activity list: Awake binds the row's widgets, and InitItem fills them from
 * a Tab_ActivityBase row plus an nType state. InitItem hands welfare-hall, copy-scene and ZhuZhan
 * activities to their own Init methods and handles the rest itself. Counters come from
 * mission-data integers that pack a refresh stamp above a two-digit count; a stamp that differs
 * from the current refresh period makes the count read as zero. The Init methods set m_Data and
 * m_CopySceneData, which the click handlers and event callbacks then read, so an Init call must
 * come before them. OnDestroy removes the event handlers that the Init methods register.
 */
using Shark;
using Games.Item;
using Games.LogicObj;
using UnityEngine;
using System.Collections.Generic;
using System;
using ixlavo.hotfix;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using static Shark.GC_DispatchEventList;



public partial class ActivityItem : ComponentBase
{
    /// <summary>
    /// Every widget field from here to m_ZhuZhanRedPointh is bound once by InitInspector from fixed
    /// list indexes, so all of them stay null until Awake has run; the Init, refresh and click
    /// methods use them without null checks.
    /// </summary>
    UIItemCtrl m_ItemCtrl;
    UILabel m_ActivityName;
    UILabel m_ActivityCount;
    UILabel m_ActivityNum;
    GameObject m_RecommondTitle;
    GameObject m_Select;//activity被选中状态
    GameObject m_CanJoinBtn;//参加
    GameObject m_NoOpenBtn;//未开启
    GameObject m_DoneBtn;//已参与
    GameObject m_PermanentBtn;//经验副本
    GameObject m_RedPoint;
    GameObject m_RedPoint_CopyScene;
    GameObject m_CopySceneBtn;//进入副本限时按钮
    GameObject m_BuyBtn;//购买按钮
    GameObject m_CDObj;
    UILabel m_CDLabel;
    GameObject m_ZhuZhanBtn;
    UILabel m_ZhuZhanLabel;
    GameObject m_ZhuZhanRedPointh;

    /// <summary>
    /// Row of the activity now shown. Each Init method sets it, and the click handlers and both
    /// event callbacks read it; the two callbacks do nothing while it is still null.
    /// </summary>
    Tab_ActivityBase m_Data;
    /// <summary>
    /// Copy-scene limit row found through m_Data.CopySceneID. GetSurplusJoinCount, GetAddJoninCount
    /// and ClearCopySceneCD read its fields without a null check, so they are only reached after a
    /// lookup that returned a row.
    /// </summary>
    Tab_CopySceneLimit m_CopySceneData;

    /// <summary>
    /// Seconds of cooldown left. ClearCopySceneCD sets it and CoolDown lowers it by one on each
    /// timer tick.
    /// </summary>
    int m_CDTime;
    int m_ActivityState;//活动状态，用作排序判断，0可进入，1关闭
    /// <summary>
    /// True while the "ActivityItem_CoolDown" timer is registered. ClearCopySceneCD checks it, so a
    /// refresh during a running cooldown only resets m_CDTime and does not add a second timer.
    /// </summary>
    bool m_IsCD = false;
    public int ActivityState
    {
        get { return m_ActivityState; }
    }

    /// <summary>
    /// Returns -1 until some Init method has stored a row in m_Data.
    /// </summary>
    public int Id
    {
        get 
        {
            if (m_Data != null)
                return m_Data.ID;
            else
                return -1;
        }
    }

    /// <summary>
    /// Written only by InitItem's nType 2 branch for time-gated activities, as hour*100+minute; for
    /// example, 19:30 gives 1930. In every other case it keeps whatever value it had before.
    /// </summary>
    public int SortTime
    {
        get;
        set;
    }
    string[] m_WeekDay;
    /// <summary>
    /// Builds the weekday names used for "next week" labels. The array has eight entries so that
    /// both index 0 and index 7 name Sunday, which matches InitItem mapping DayOfWeek.Sunday to 7.
    /// </summary>
    void InitAttr()
    {
        m_WeekDay = new string[]{
        StrDictionary.GetSimpleString(1662012), // "周日",
        StrDictionary.GetSimpleString(1662013), // "周一",
        StrDictionary.GetSimpleString(1662014), // "周二",
        StrDictionary.GetSimpleString(1662015), // "周三",
        StrDictionary.GetSimpleString(1662016), // "周四",
        StrDictionary.GetSimpleString(1662017), // "周五",
        StrDictionary.GetSimpleString(1662018), // "周六",
        StrDictionary.GetSimpleString(1662012), // "周日",
        };
    }

    public override void Awake()
    {
        // The weekday strings are loaded before the widgets are bound, so both are ready before
        // any InitItem call.
        InitAttr();
        InitInspector();
    }
    
    private void OnDestroy()
    {
        // Removes the purchase-refresh and welfare-hall progress handlers that the Init methods
        // register, so a destroyed row no longer reacts to those events.
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAfterBuyCopySceneCount, UpdateAfterBuyCopySceneCount);
        CEventManager.Instance.UnRegisterEvent(EEventType.ReceiveFuLiDaTingReward, ReceiveFuLiDaTingReward);
    }

    public override void Dispose()
    {
        // Routes disposal through the same unregistration that Unity destruction uses.
        OnDestroy();
    }

    /// <summary>
    /// Handler for the copy-scene purchase event. It redraws the counts, points, icon, level lock,
    /// buttons and cooldown from the stored m_Data, following the same rules as
    /// InitItem_CopyScene's nType 0 path but without the red-point handling.
    /// </summary>
    void UpdateAfterBuyCopySceneCount()
    {
        if (m_Data != null)
        {
            m_ActivityName.text = m_Data.Name;
            bool bIsRefreshed = false;
            // Dividing by 1000 leaves the stamp part of the join-count value; when the stamp
            // differs from what CheckRefreshTime returns for it, the day has rolled over and every
            // count on this row is shown as 0.
            int toasttime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) / 1000;
            m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(m_Data.CopySceneID);
            if (m_CopySceneData == null)
                return;
            // Packed purchase value: value/100 is the day stamp and value%100 is the number of
            // extra runs bought. For example, 12345602 gives stamp 123456 and 2 bought runs.
            int buyCopySceneTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
            int thistime = TimeCheckHelp.CheckRefreshTime(toasttime,ERefreshType.ERefreshType_Day);

            if (toasttime != thistime)
            {
                bIsRefreshed = true;
            }


            // Extra runs added by item use; this is 0 when the copy scene has no such counter or
            // its stamp is stale.
            int buyCount = GetAddJoninCount();
            if (m_Data.Rounds != 0)
            {
                if (bIsRefreshed)
                {
                    // Bought runs count only when the purchase stamp matches the current day. With
                    // Rounds 2, buyCount 1 and a current purchase value ending in 01, the total
                    // shown is 2+1+1=4.
                    if ((buyCopySceneTime / 100) != thistime)
                    {
                        m_ActivityCount.text = "0/" + (m_Data.Rounds + buyCount);
                    }
                    else
                    {
                        m_ActivityCount.text = "0/" + (m_Data.Rounds + buyCopySceneTime % 100 + buyCount);
                    }
                }
                else
                {
                    if ((buyCopySceneTime / 100) != thistime)
                    {
                        // For InitLogic 6, the join button is hidden once the used count equals
                        // the full allowance, so the row cannot be entered again today.
                        if (m_Data.InitLogic == 6 && GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) % 100 == m_Data.Rounds + buyCount)
                        {
                            m_CanJoinBtn.SetActive(false);
                        }
                        m_ActivityCount.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) % 100 + "/" + (m_Data.Rounds + buyCount);
                    }
                    else
                    {
                        if (m_Data.InitLogic == 6 && GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) % 100 == m_Data.Rounds + buyCopySceneTime % 100 + buyCount)
                        {
                            m_CanJoinBtn.SetActive(false);
                        }
                        m_ActivityCount.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) % 100 + "/" + (m_Data.Rounds + buyCopySceneTime % 100 + buyCount);
                    }
                }

            }
            else
            {
                m_ActivityCount.text = StrDictionary.GetSimpleString(1662019); // "无限制";
            }

            // The last two digits of the join-count value are the runs already done; the points
            // shown below are runs times ActivityPoint.
            int killcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) % 100;
            // Points show as runs*ActivityPoint/TotalPoint while that product stays within the
            // total. With ActivityPoint 20, TotalPoint 100 and 3 runs, the label reads 60/100.
            if (m_Data.ActivityPoint != 0 && killcount * m_Data.ActivityPoint <= m_Data.TotalPoint)
            {
                if (bIsRefreshed)
                {
                    m_ActivityNum.text = "0/" + m_Data.TotalPoint;
                }
                else
                {
                    m_ActivityNum.text = killcount * m_Data.ActivityPoint + "/" + m_Data.TotalPoint;
                }

            }
            else if (m_Data.TotalPoint != 0)
            {
                if (bIsRefreshed)
                {
                    m_ActivityNum.text = "0/" + m_Data.TotalPoint;
                }
                else
                {
                    // Reached when the product exceeds the total, so the label is capped. For
                    // example, 6 runs at 20 points each would give 120, and the label shows
                    // 100/100.
                    m_ActivityNum.text = m_Data.TotalPoint + "/" + m_Data.TotalPoint;
                }
            }
            else
            {
                m_ActivityNum.text = StrDictionary.GetSimpleString(1662020);//无积分
            }



            // The activity's icon is shown by building a throwaway CItem that carries only the
            // item ID.
            Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_Data.icon);
            CItem item = new CItem();
            item.ItemId = data.Id;
            m_ItemCtrl.ChangeItem(item);

            if (m_Data.IsRecommond)
            {
                m_RecommondTitle.SetActive(true);
            }
            else
            {
                m_RecommondTitle.SetActive(false);
            }

            // The level lock compares JoinLimit with the player level. The label text uses
            // ShowLevel when ShowType is 0, or the realm name from Tab_AdvancedBase when ShowType
            // is 1.
            if (m_Data.JoinLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
            {
                m_NoOpenBtn.SetActive(true);
                UILabel noOpenLabel = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
                if (m_Data.ShowType == 0)
                {
                    noOpenLabel.text = Utils.GetLvlString(m_Data.ShowLevel, true) + StrDictionary.GetSimpleString(1662021);//"级开启";
                }
                if (m_Data.ShowType == 1)
                {
                    Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(m_Data.ShowLevel);
                    noOpenLabel.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022);//"境界开启";
                }
            }
            else
            {
                // When no runs are left, InitLogic 7 offers the buy button and InitLogic 6 offers
                // the ZhuZhan button with the ExtraPassReward multiplier; every other logic hides
                // both entry buttons.
                if (GetSurplusJoinCount() == 0)
                {
                    if (m_Data.InitLogic == 7)
                    {
                        m_BuyBtn.SetActive(true);
                        m_CopySceneBtn.SetActive(false);
                    }
                    else if (m_Data.InitLogic == 6)
                    {
                        m_ZhuZhanBtn.SetActive(true);
                        m_CopySceneBtn.SetActive(false);
    
                        m_ZhuZhanLabel.gameObject.SetActive(true);
                        m_ZhuZhanLabel.text = "[00c200]" + m_CopySceneData.ExtraPassReward + StrDictionary.GetSimpleString(1662023);//"倍奖励";
                    }
                    else
                    {
                        m_BuyBtn.SetActive(false);
                        m_CopySceneBtn.SetActive(false);
                    }
                }
                else
                {
                    m_CopySceneBtn.SetActive(true);
                    m_BuyBtn.SetActive(false);
                }

                // The cooldown is checked only for unlocked rows, because the entry button is only
                // offered there.
                ClearCopySceneCD();
            }

            // Activities 44, 52 and 53 show the done marker with sprite "role04" and hide the
            // cooldown once points reach TotalPoint or runs reach Rounds; both tests require
            // Rounds to be nonzero.
            if (m_Data.ID == 44 || m_Data.ID == 52 || m_Data.ID == 53)
            {
                bool IsComplete = false;
                int count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.JoinCountId) % 100;
                
                if (m_Data.TotalPoint != 0 && m_Data.Rounds != 0 && killcount * m_Data.ActivityPoint >= m_Data.TotalPoint)
                    IsComplete = true;
                else if (m_Data.Rounds != 0 && count >= m_Data.Rounds)
                    IsComplete = true;
                     
                if (IsComplete)
                {
                    m_DoneBtn.SetActive(true);
                    m_DoneBtn.GetComponent<UISprite>().spriteName = "role04";
                    m_CDObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化副本(个人)活动
    /// </summary>
    /// <param name="vData"></param>
    /// <param name="nType"></param>
    public void InitItem_CopyScene(Tab_ActivityBase vData, int nType)
    {
        // Registers the purchase refresh so UpdateAfterBuyCopySceneCount can redraw this row after
        // a buy; OnDestroy removes the handler.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAfterBuyCopySceneCount, UpdateAfterBuyCopySceneCount);

        m_Data = vData;
        m_ActivityName.text = m_Data.Name;
        bool bIsRefreshed = false;

        // The stamp is read from JoinCountId here, while InitItem and InitItem_ZhuZhan read it
        // from AddActivityId.
        int toasttime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) / 1000;
        m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vData.CopySceneID);
        // Without a copy-scene limit row the method stops here, leaving the name set but the icon
        // and buttons as they were.
        if (m_CopySceneData == null)
            return;
        int buyCopySceneTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
        int thistime = TimeCheckHelp.CheckRefreshTime(toasttime, ERefreshType.ERefreshType_Day);

        if (toasttime != thistime)
        {
            bIsRefreshed = true;
        }

        // Item-granted extra runs are added to Rounds in every count total below.
        int buyCount = GetAddJoninCount();


        if (m_Data.Rounds != 0)
        {
            if (bIsRefreshed)
            {
                if ((buyCopySceneTime / 100) != thistime)
                {
                    m_ActivityCount.text = "0/" + (m_Data.Rounds + buyCount);
                }
                else
                {
                    m_ActivityCount.text = "0/" + (m_Data.Rounds + buyCopySceneTime % 100 + buyCount);
                }
            }
            else
            {
                if ((buyCopySceneTime / 100) != thistime)
                {
                    m_ActivityCount.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100 + "/" + (m_Data.Rounds + buyCount);
                }
                else
                {
                    m_ActivityCount.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100 + "/" + (m_Data.Rounds + buyCopySceneTime % 100 + buyCount);
                }
            }

        }
        else
        {
            m_ActivityCount.text = StrDictionary.GetSimpleString(1662019); // "无限制";
        }

        // Points are always based on the join count for copy scenes, even when the stamp is stale;
        // the refreshed flag then overrides the text with 0.
        int addcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100;
        if (m_Data.ActivityPoint != 0 && addcount * m_Data.ActivityPoint <= m_Data.TotalPoint)
        {
            if (bIsRefreshed)
            {
                m_ActivityNum.text = "0/" + m_Data.TotalPoint;
            }
            else
            {
                m_ActivityNum.text = addcount * vData.ActivityPoint + "/" + m_Data.TotalPoint;
            }
        }
        else if (m_Data.TotalPoint != 0)
        {
            if (bIsRefreshed)
            {
                m_ActivityNum.text = "0/" + m_Data.TotalPoint;
            }
            else
            {
                m_ActivityNum.text = m_Data.TotalPoint + "/" + m_Data.TotalPoint;
            }
        }
        else
        {
            m_ActivityNum.text = StrDictionary.GetSimpleString(1662020); // "无积分";
        }



        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(vData.icon);
        CItem item = new CItem();
        item.ItemId = data.Id;
        m_ItemCtrl.ChangeItem(item);

        if (m_Data.IsRecommond)
        {
            m_RecommondTitle.SetActive(true);
        }
        else
        {
            m_RecommondTitle.SetActive(false);
        }
        // nType picks the state: 0 is open and handles level lock, runs left, red point and
        // cooldown; 2 shows the not-open reason; 3 shows completion for a few activities. Any
        // other value leaves the buttons untouched.
        switch (nType)
        {
            case 0:
                if (m_Data.JoinLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
                {
                    m_NoOpenBtn.SetActive(true);
                    UILabel noOpenLabel = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
                    if (vData.ShowType == 0)
                    {
                        noOpenLabel.text = Utils.GetLvlString(vData.JoinLimit, true) + StrDictionary.GetSimpleString(1662021);//"级开启";
                    }
                    if (vData.ShowType == 1)
                    {
                        Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.ShowLevel);
                        noOpenLabel.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022);//"境界开启";
                    }
                }
                else
                {
                    // GetSurplusJoinCount compares the remaining runs with zero exactly, so a
                    // negative result falls into the else branch and still shows the entry button.
                    if (GetSurplusJoinCount() == 0)
                    {
                        if (m_Data.InitLogic == 7)
                        {
                            m_BuyBtn.SetActive(true);
                            m_CopySceneBtn.SetActive(false);
                        }
                        else if (m_Data.InitLogic == 6)
                        {
                            m_ZhuZhanBtn.SetActive(true);
                            m_CopySceneBtn.SetActive(false);

                            m_ZhuZhanLabel.gameObject.SetActive(true);
                            m_ZhuZhanLabel.text = "[00c200]" + m_CopySceneData.ExtraPassReward + StrDictionary.GetSimpleString(1662023);//"倍奖励";
                        }
                        else
                        {
                            m_BuyBtn.SetActive(false);
                            m_CopySceneBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        m_CopySceneBtn.SetActive(true);
                        m_BuyBtn.SetActive(false);
                        // The red point shows only for red-point activities whose ID has not been
                        // cached yet; clicking the entry button adds the ID to the cache.
                        if (vData.IsRedPoint)
                        {
                            if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(vData.ID))
                            {
                                m_RedPoint_CopyScene.SetActive(false);
                            }
                            else
                            {
                                m_RedPoint_CopyScene.SetActive(true);
                            }
                        }
                        else
                        {
                            m_RedPoint_CopyScene.SetActive(false);
                        }
                    }

                    ClearCopySceneCD();
                }
                break;

            case 2:
                {
                    m_NoOpenBtn.SetActive(true);
                    m_CanJoinBtn.SetActive(false);
                    m_CopySceneBtn.SetActive(false);
                    UILabel noOpenLabel = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
                    // JoinLimitType decides what JoinLimit measures: 0 is player level, 1 is realm
                    // ID and 2 is VIP level. The VIP text is written unconditionally.
                    switch (vData.JoinLimitType)
                    {
                        case 0://等级
                            if (!(GameManager.gameManager.PlayerDataPool.AttrData.Level >= vData.JoinLimit))
                            {
                                noOpenLabel.text = Utils.GetLvlString(vData.JoinLimit, true) + StrDictionary.GetSimpleString(1662021);//"级开启";
                            }
                            break;
                        case 1://境界
                            // The realm row is looked up before the check, so its name is ready
                            // for the label whenever the player's realm ID is below JoinLimit.
                            bool isOpenByLvl = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                            Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                            if (!isOpenByLvl)
                            {
                                noOpenLabel.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022);//"境界开启";
                            }

                            break;
                        case 2://VIP等级
                            noOpenLabel.text = vData.JoinLimit + StrDictionary.GetSimpleString(1662024);//"级VIP开启";
                            break;
                    }
                }

                break;
            case 3:
                if (m_Data.ID == 44 || m_Data.ID == 52 || m_Data.ID == 53)
                {

                    bool IsComplete = false;
                    // The done marker is hidden first and shown again only if the completion test
                    // passes, so a redraw clears any stale marker.
                    m_DoneBtn.SetActive(false);
                    int killcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100;

                    // The points test uses addcount, which equals killcount here because both come
                    // from JoinCountId%100.
                    if (vData.TotalPoint != 0 && vData.Rounds != 0 && addcount * vData.ActivityPoint >= vData.TotalPoint)
                        IsComplete = true;
                    else  if (vData.Rounds != 0 && killcount >= vData.Rounds)
                            IsComplete = true;

                   
                    if (IsComplete)
                    {
                        m_DoneBtn.SetActive(true);
                        m_DoneBtn.GetComponent<UISprite>().spriteName = "role04";
                        m_CDObj.SetActive(false);
                    }
                }
                break;
        }
        // Shows the first child of the item control's root after every path through the switch.
        m_ItemCtrl.rootTransform.GetChild(0).gameObject.SetActive(true);

    }

    /// <summary>
    /// Computes the remaining runs for today. With the completion stamp current, Rounds 3, buyCount
    /// 1, a current purchase value ending in 02 and a completion value ending in 04, the result is
    /// 3+1+2-4=2.
    /// </summary>
    int GetSurplusJoinCount()
    {
        //实际剩余可参与次数 = 活动额度 - 已完成次数 + 活动增加额度(推钟楼特殊针对) + 购买增加次数
        int completecopysceneCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        int buyCopySceneTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
        // Both stamp comparisons use the completion counter's stamp (value/100) as their reference
        // for the current day.
        int thistime = TimeCheckHelp.CheckRefreshTime(completecopysceneCount / 100, ERefreshType.ERefreshType_Day);
        int buyCount = GetAddJoninCount();
        int result = 0;
        // A stale completion stamp means nothing has been used today, so the full allowance is
        // returned without subtracting runs.
        if (completecopysceneCount / 100 != thistime)
        {
            if (buyCopySceneTime / 100 != thistime)
            {
                result = m_Data.Rounds + buyCount;
            }
            else
            {
                result = m_Data.Rounds + buyCount + buyCopySceneTime % 100;
            }
        }
        else
        {
            if (buyCopySceneTime / 100 != thistime)
            {
                result = m_Data.Rounds + buyCount - completecopysceneCount % 100;
            }
            else
            {
                result = m_Data.Rounds + buyCount + buyCopySceneTime % 100 - completecopysceneCount % 100;
            }
        }
        return result;
    }

    //副本购买活动增加的可参加次数(推钟楼特殊针对)
    int GetAddJoninCount()
    {
        // A UseItemAddCountID of -1 marks a copy scene without an item-added counter, so no extra
        // runs apply.
        if (m_CopySceneData.UseItemAddCountID == -1)
            return 0;
        int addCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.UseItemAddCountID);
        // The packed value holds a stamp in value/100 and a count in value%100. For example,
        // 12345603 with a current stamp 123456 adds 3 runs; a stale stamp adds 0.
        int thistime = TimeCheckHelp.CheckRefreshTime(addCount / 100, ERefreshType.ERefreshType_Day);

        int count = 0;
        if (addCount / 100 != thistime)
        {
            count = 0;
        }
        else
        {
            count = addCount % 100;
        }
        return count;

    }


    /// <summary>
    /// Timer callback that draws m_CDTime as mm:ss with zero padding. If MINUTE_SECOND is 60, a
    /// value of 125 shows "02:05".
    /// </summary>
    void CoolDown(object o)
    {
        int N = m_CDTime / PlayerConstants.MINUTE_SECOND;
        int M = m_CDTime % PlayerConstants.MINUTE_SECOND;

        m_CDLabel.text = (N < 10 ? "0" + N : "" + N) + ":" + (M < 10 ? "0" + M : "" + M);
        // The zero check runs after the label is drawn, so "00:00" is shown on the last tick
        // before the cooldown object hides and the named timer is removed.
        if (m_CDTime == 0)
        {
            m_CDObj.SetActive(false);
            RemoveTimer("ActivityItem_CoolDown");
            m_IsCD = false;
        }
        // The decrement also runs on the final tick, leaving -1, which ClearCopySceneCD overwrites
        // the next time it runs.
        m_CDTime--;
    }

    /// <summary>
    /// 初始化主战系列(个人)活动
    /// </summary>
    /// <param name="vData"></param>
    public void InitItem_ZhuZhan(Tab_ActivityBase vData)
    {
        // Registers the same purchase refresh as the copy-scene path, although the refresh handler
        // recomputes this row with copy-scene rules.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAfterBuyCopySceneCount, UpdateAfterBuyCopySceneCount);
        bool bIsRefreshed = false;

        // Daily rollover here is judged from AddActivityId's stamp, but the run count below is
        // read from JoinCountId.
        int toasttime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.AddActivityId) / 1000;
        int thistime = TimeCheckHelp.CheckRefreshTime(toasttime,ERefreshType.ERefreshType_Day);
        if (toasttime != thistime)
        {
            bIsRefreshed = true;
        }

        m_Data = vData;
        m_ActivityName.text = m_Data.Name;

        if (m_Data.Rounds != 0)
        {
            if (bIsRefreshed)
            {
                m_ActivityCount.text = "0/" + m_Data.Rounds;
            }
            else
            {
                // The shown run count is clamped to Rounds, so 7 runs against 5 rounds displays
                // 5/5.
                int count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100;
                if (count >= m_Data.Rounds)
                {
                    count = m_Data.Rounds;
                }
                m_ActivityCount.text = count + "/" + m_Data.Rounds;
            }
        }
        else
        {
            m_ActivityCount.text = StrDictionary.GetSimpleString(1662019); // "无限制";
        }

        // addcount drives both the points label and the switch to the ZhuZhan button; a stale
        // stamp forces it to 0.
        int addcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.AddActivityId) % 100;
        if (bIsRefreshed)
            addcount = 0;
        if (m_Data.ActivityPoint != 0 && addcount * m_Data.ActivityPoint <= m_Data.TotalPoint)
        {
            if (bIsRefreshed)
            {
                m_ActivityNum.text = "0/" + m_Data.TotalPoint;
            }
            else
            {
                m_ActivityNum.text = addcount * vData.ActivityPoint + "/" + m_Data.TotalPoint;
            }
        }
        else if (m_Data.TotalPoint != 0)
        {
            if (bIsRefreshed)
            {
                m_ActivityNum.text = "0/" + m_Data.TotalPoint;
            }
            else
            {
                m_ActivityNum.text = m_Data.TotalPoint + "/" + m_Data.TotalPoint;
            }
        }
        else
        {
            m_ActivityNum.text = StrDictionary.GetSimpleString(1662020); //"无积分";
        }

        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(vData.icon);
        // A missing icon row ends the method before the recommend title, lock label and buttons
        // are set.
        if (data == null)
            return;
        CItem item = new CItem();
        item.ItemId = data.Id;
        m_ItemCtrl.ChangeItem(item);

        if (m_Data.IsRecommond)
        {
            m_RecommondTitle.SetActive(true);
        }
        else
        {
            m_RecommondTitle.SetActive(false);
        }


        if (m_Data.JoinLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            m_NoOpenBtn.SetActive(true);
            UILabel noOpenLabel = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
            if (vData.ShowType == 0)
            {
                noOpenLabel.text = Utils.GetLvlString(vData.JoinLimit, true) + StrDictionary.GetSimpleString(1662021); // "级开启";
            }
            if (vData.ShowType == 1)
            {
                Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.ShowLevel);
                noOpenLabel.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022); // "境界开启";
            }
        }
        else
        {
            // Once addcount reaches Rounds, the ZhuZhan button replaces the join button. With
            // Rounds 0, addcount is never below it, so this branch is always taken.
            if (addcount >= m_Data.Rounds)
            {
                m_ZhuZhanBtn.SetActive(true);
                m_CanJoinBtn.SetActive(false);
                m_ZhuZhanLabel.gameObject.SetActive(true);
                m_ZhuZhanLabel.text = StrDictionary.GetSimpleString(1662029);//"必有奖励";
                // Activity 40 also lights a red point when the copy-scene shop check reports
                // something to show.
                if (vData.ID == 40 && GameManager.gameManager.UpAndRedPointManager.CheckCopySceneShop())
                {
                    m_ZhuZhanRedPointh.SetActive(true);
                }
                else
                {
                    m_ZhuZhanRedPointh.SetActive(false);
                }

            }
            else
            {
                m_CanJoinBtn.SetActive(true);
                m_BuyBtn.SetActive(false);
                if (vData.IsRedPoint)
                {
                    // An already-cached red-point activity can still show the dot, but only for
                    // activity 40 and only when the shop check passes; an uncached one always
                    // shows it.
                    if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(vData.ID))
                    {
                        if (vData.ID == 40 && GameManager.gameManager.UpAndRedPointManager.CheckCopySceneShop())
                        {
                            m_RedPoint.SetActive(true);
                        }
                        else
                        {
                            m_RedPoint.SetActive(false);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(true);
                    }
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
        }
    }

    //福利大厅子项进度改变
    void ReceiveFuLiDaTingReward()
    {
        // The progress event goes to every registered row, so only the welfare-hall row (ID 56)
        // redraws. It redraws with nType 0, whatever state was passed at first.
        if (m_Data != null && m_Data.ID == 56)
        {
            InitItem_FuLiDaTing(m_Data, 0);
        }
    }

    /// <summary>
    ///  福利大厅副本
    /// </summary>
    /// <param name="vData"></param>
    private void InitItem_FuLiDaTing(Tab_ActivityBase vData, int nType)
    {
        m_Data = vData;
        bool bIsRefreshed = false;
        // A single day value is used to compare every sub-activity's stamp, taken as each value
        // divided by 1000.
        int thistime = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);


        m_ActivityCount.text = StrDictionary.GetSimpleString(1662019); //"无限制";


        m_ActivityName.text = m_Data.Name;



        //信息更新
        List<Tab_FuLiDaTing> tempList = GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList;
        int nTotalTime = 0;
        int nCurrentTime = 0;

        // Sums TotalPoint over all sub-activities and adds points only for those with a current
        // stamp. For example, totals 100 and 50, one current at 3*10 and one stale, give "30/150".
        for (int i = 0; i < tempList.Count; ++i)
        {
            // Sub-activities whose ID has no Tab_ActivityBase row add nothing to either total.
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(tempList[i].ActivityId);
            if (data != null)
            {
                nTotalTime += data.TotalPoint;

                // bIsRefreshed is reset for each sub-activity, so only a stale one adds zero
                // points.
                bIsRefreshed = false;
                if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.AddActivityId) / 1000 != thistime)
                {
                    bIsRefreshed = true;
                }

                int addcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.AddActivityId) % 100;
                if (bIsRefreshed)
                    nCurrentTime += 0;
                else
                    nCurrentTime += addcount * data.ActivityPoint;
            }

        }
        m_ActivityNum.text = nCurrentTime + "/" + nTotalTime;


        Tab_CommonItem itemdatra = DataInstance<Tab_CommonItem>.Instance.GetDataById(vData.icon);
        if (itemdatra == null)
            return;

        // The red point stays on until the current points reach the combined total; with no
        // sub-activities both are 0 and the dot is off.
        if (nCurrentTime >= nTotalTime)
        {
            m_RedPoint.SetActive(false);
        }
        else
        {
            m_RedPoint.SetActive(true);
        }


        CItem item = new CItem();
        item.ItemId = itemdatra.Id;
        m_ItemCtrl.ChangeItem(item);

        if (m_Data.IsRecommond)
        {
            m_RecommondTitle.SetActive(true);
        }
        else
        {
            m_RecommondTitle.SetActive(false);
        }

        // nType 0 and 3 show the join button, 1 changes no buttons, and 2 and 4 show the not-open
        // label from ShowType.
        switch (nType)
        {
            case 0:
            case 3:
                m_CanJoinBtn.SetActive(true);
                break;
            case 1:
                break;
            case 2:
            case 4:
                m_NoOpenBtn.SetActive(true);
                UILabel noOpenLabel = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
                if (vData.ShowType == 0)
                {
                    noOpenLabel.text = Utils.GetLvlString(vData.JoinLimit, true) + StrDictionary.GetSimpleString(1662021);//"级开启";
                }
                if (vData.ShowType == 1)
                {
                    Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.ShowLevel);
                    noOpenLabel.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022);//"境界开启";
                }
                break;

        }
    }

    /// <summary>
    /// Binds the widgets by position: game-object indexes 0 to 18 and button indexes 0 to 5 must
    /// match the order of the lists set up on the prefab, or the fields point at the wrong objects.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> objList = attrList.m_lstGameObj;
        List<UIButton> uibtnList = attrList.m_lstUIButton;
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(objList[0]);
        m_ActivityName = objList[1].GetComponent<UILabel>();
        m_ActivityCount = objList[2].GetComponent<UILabel>();
        m_ActivityNum = objList[3].GetComponent<UILabel>();
        m_RecommondTitle = objList[4];
        m_Select = objList[5];
        m_CanJoinBtn = objList[6];
        m_NoOpenBtn = objList[7];
        m_DoneBtn = objList[8];
        m_PermanentBtn = objList[9];
        m_RedPoint = objList[10];
        m_RedPoint_CopyScene = objList[11];
        m_CopySceneBtn = objList[12];
        m_BuyBtn = objList[13];
        m_CDObj = objList[14];
        m_CDLabel = objList[15].GetComponent<UILabel>();

        m_ZhuZhanBtn = objList[16];
        m_ZhuZhanLabel = objList[17].GetComponent<UILabel>();
        m_ZhuZhanRedPointh = objList[18];


        // The first two buttons both open the detail view through ShowBtnOnClick; the others route
        // to buy, go, copy-scene entry and ZhuZhan.
        uibtnList[0].onClick.Add(new EventDelegate(ShowBtnOnClick));
        uibtnList[1].onClick.Add(new EventDelegate(ShowBtnOnClick));
        uibtnList[2].onClick.Add(new EventDelegate(BuyBtnOnClick));
        uibtnList[3].onClick.Add(new EventDelegate(GoBtnOnClick));
        uibtnList[4].onClick.Add(new EventDelegate(CopySceneBtnOnClick));
        uibtnList[5].onClick.Add(new EventDelegate(ZhuZhanBtnOnClick));

    }

    /// <summary>
    /// Entry point for filling a row. ID 56 goes to the welfare-hall path with its progress event
    /// registered, InitLogic 7 and above to the copy-scene path, and InitLogic 6 to ZhuZhan; the
    /// rest are handled below.
    /// </summary>
    public void InitItem(Tab_ActivityBase vData, int nType)
    {
        //福利大厅特殊处理
        if (vData.ID == 56)
        {
            //福利大厅添加事件,子项进度改变
            CEventManager.Instance.RegisterEvent(EEventType.ReceiveFuLiDaTingReward, ReceiveFuLiDaTingReward);

            InitItem_FuLiDaTing(vData, nType);
            return;
        }
        //副本活动单独处理
        if (vData.InitLogic >= 7)
        {
            InitItem_CopyScene(vData, nType);
            return;
        }

        if (vData.InitLogic == 6)
        {
            InitItem_ZhuZhan(vData);
            return;
        }


        bool bIsRefreshed = false;
        bool bIsWeekRefreshed = false;
        // Stamp of the progress counter; whether it is stale is judged per week when RefreshType
        // is 1, and per day otherwise.
        int toasttime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.AddActivityId) / 1000;//toastTime
        if (vData.RefreshType == 1)//周刷新
        {
            int thistime = TimeCheckHelp.CheckRefreshTime(toasttime,ERefreshType.ERefreshType_Week);
            if (toasttime != thistime)
            {
                bIsWeekRefreshed = true;
            }

        }
        else
        {
            int thistime = TimeCheckHelp.CheckRefreshTime(toasttime, ERefreshType.ERefreshType_Day);
            if (toasttime != thistime)
            {
                bIsRefreshed = true;
            }
        }


        m_Data = vData;
        m_ActivityName.text = m_Data.Name;
        // Only the flag matching RefreshType is consulted, because the other one always stays
        // false.
        if (m_Data.Rounds != 0)
        {
            if (vData.RefreshType == 1)//周刷新
            {
                if (bIsWeekRefreshed)
                {
                    m_ActivityCount.text = "0/" + m_Data.Rounds;
                }
                else
                {
                    m_ActivityCount.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100 + "/" + m_Data.Rounds;
                }
            }
            else
            {
                if (bIsRefreshed)
                {
                    m_ActivityCount.text = "0/" + m_Data.Rounds;
                }
                else
                {
                    m_ActivityCount.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100 + "/" + m_Data.Rounds;
                }
            }

        }
        else
        {
            m_ActivityCount.text = StrDictionary.GetSimpleString(1662019); // "无限制";
        }

        // Progress for the points label comes from AddActivityId, while the run count above comes
        // from JoinCountId.
        int killcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.AddActivityId) % 100;
        if (m_Data.ActivityPoint != 0 && killcount * m_Data.ActivityPoint <= m_Data.TotalPoint)
        {
            if (vData.RefreshType == 1)//周刷新
            {
                if (bIsWeekRefreshed)
                {
                    m_ActivityNum.text = "0/" + m_Data.TotalPoint;
                }
                else
                {
                    m_ActivityNum.text = killcount * vData.ActivityPoint + "/" + m_Data.TotalPoint;
                }
            }
            else
            {
                if (bIsRefreshed)
                {
                    m_ActivityNum.text = "0/" + m_Data.TotalPoint;
                }
                else
                {
                    m_ActivityNum.text = killcount * vData.ActivityPoint + "/" + m_Data.TotalPoint;
                }
            }

        }
        else if (m_Data.TotalPoint != 0)
        {
            // In the capped-points case either refresh flag resets the label, since only the one
            // matching RefreshType can be true.
            if (bIsRefreshed || bIsWeekRefreshed)
            {
                m_ActivityNum.text = "0/" + m_Data.TotalPoint;
            }
            else
            {
                m_ActivityNum.text = m_Data.TotalPoint + "/" + m_Data.TotalPoint;
            }
        }
        else
        {
            m_ActivityNum.text = StrDictionary.GetSimpleString(1662020); // "无积分";
        }

        // A missing icon row returns before the recommend title and the nType buttons are set.
        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(vData.icon);
        if (data == null)
            return;
        CItem item = new CItem();
        item.ItemId = data.Id;
        m_ItemCtrl.ChangeItem(item);

        if (m_Data.IsRecommond)
        {
            m_RecommondTitle.SetActive(true);
        }
        else
        {
            m_RecommondTitle.SetActive(false);
        }

        // nType 0 shows join, 1 shows the permanent button with TxtTips, 2 shows when the activity
        // opens, 3 shows completion and 4 shows the ShowType lock label.
        switch (nType)
        {
            case 0:
                m_CanJoinBtn.SetActive(true);

                //demo活动处理 如果是占星妙玲活动 & toggle按钮是占星
                if (m_Data.SearchType == 0)
                {
                    // For SearchType 0 with UIID 41 or 73, the join button gets another sprite and
                    // label, because these rows open a scene or settings view rather than an
                    // activity.
                    if (m_Data.UIID == 41 || m_Data.UIID == 73)
                    {
                        m_CanJoinBtn.gameObject.GetComponent<UISprite>().spriteName = "1_public_BtnA_2";
                        if (m_Data.UIID == 41)
                        {
                            m_CanJoinBtn.gameObject.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662025);//"当前场景";
                        }
                        else if (m_Data.UIID == 73)
                        {
                            m_CanJoinBtn.gameObject.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662026);//"功能设置";
                        }

                    }
                }

                if (vData.IsRedPoint)
                {
                    // Activity 49 never takes its red point from the ID cache; the ladder check
                    // below sets it.
                    if (m_Data.ID != 49)
                    {
                        if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(vData.ID))
                        {
                            m_RedPoint.SetActive(false);
                        }
                        else
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                            m_RedPoint.SetActive(false);
                    }
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }

                // ActivityType 2 rows are marked selected. Activities 49 and 62 are marked only
                // while their own activity time is running, and 49 also sets its red point from
                // the ladder check.
                if (m_Data.ActivityType == 2)
                {
                    if (m_Data.ID == 49)
                    {
                        if (ActivityUtils.IsLadderActivityTime())
                        {
                            SetSelectTrue();
                        }
                        bool bShow = GameManager.gameManager.UpAndRedPointManager.CheckLadderRedPoint();
                        m_RedPoint.SetActive(bShow);
                    }
                    else if (m_Data.ID == 62)
                    {
                        if (ActivityUtils.IsChiJiActivityTime())
                        {
                            SetSelectTrue();
                        }
                    }
                    else
                    {
                        SetSelectTrue();
                    }
                }

                break;
            case 1:
                m_PermanentBtn.SetActive(true);
                m_PermanentBtn.transform.GetChild(0).GetComponent<UILabel>().text = vData.TxtTips;
                break;
            case 2:
                {
                    m_NoOpenBtn.SetActive(true);
                    UILabel noOpenLabel = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
                    bool bIsOpen = false;
                    // bIsOpen stays false for the VIP limit type, so a VIP-gated row only shows
                    // the VIP text and never the open-time text below.
                    switch (vData.JoinLimitType)
                    {
                        case 0://等级
                            bIsOpen = GameManager.gameManager.PlayerDataPool.AttrData.Level >= vData.JoinLimit;
                            if (!bIsOpen)
                            {
                                noOpenLabel.text = Utils.GetLvlString(vData.JoinLimit, true) + StrDictionary.GetSimpleString(1662021);//"级开启";
                            }
                            break;
                        case 1://境界
                            bIsOpen = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                            Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                            if (!bIsOpen)
                            {
                                noOpenLabel.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022);//"境界开启";
                            }

                            break;
                        case 2://VIP等级
                            noOpenLabel.text = vData.JoinLimit + StrDictionary.GetSimpleString(1662024);//"级VIP开启";
                            break;
                    }

                    // Once the entry limit is met, the row is blocked only by time, so the label
                    // shows when it opens and SortTime records the clock time.
                    if (bIsOpen)
                    {
                        // DateTime ticks are 100 ns, so multiplying by 10000 turns the millisecond
                        // server time into ticks.
                        DateTime date = new DateTime(ServerTimeHelper.CurServerTime * 10000);
                        // Each open-time entry packs value/10000 as a day part and the last four
                        // digits as HHMM. For example, 51930 gives day 5, hour 19 and minute 30.
                        // Only the first entry supplies H and M.
                        int H = vData.OpenTimeList[0] % 10000 / 100;
                        int M = vData.OpenTimeList[0] % 10000 % 100;

                        if (vData.OpenTimeType == 0)//每天
                        {
                            noOpenLabel.text = H + ":" + (M < 10 ? "0" + M : "" + M) + StrDictionary.GetSimpleString(1662022);//"开启";
                            SortTime = H * 100 + M;
                        }
                        else if (vData.OpenTimeType == 1)//一周
                        {
                            // DayOfWeek counts Sunday as 0; remapping it to 7 gives Monday=1
                            // through Sunday=7, the same numbering as the day part of the entries.
                            int nCurReckWeekOpenTime = (int)date.DayOfWeek == 0 ? 7 : (int)date.DayOfWeek;//取到周日时间为0

                            bool bOpenToday = false;
                            // If any entry's day matches today, the label shows today's opening
                            // time and the search stops at the first match.
                            for (int i = 0; i < vData.OpenTimeList.Count; i++)
                            {
                                if (vData.OpenTimeList[i] / 10000 == nCurReckWeekOpenTime)
                                {
                                    bOpenToday = true;

                                    noOpenLabel.text = H + ":" + (M < 10 ? "0" + M : "" + M) + StrDictionary.GetSimpleString(1662022);//"开启";
                                    SortTime = H * 100 + M;
                                    break;
                                }
                            }

                            if (!bOpenToday)
                            {
                                // Entries of -1 are skipped, and the remaining day numbers keep
                                // the table's order.
                                List<int> weeks = new List<int>();
                                for (int i = 0; i < vData.OpenTimeList.Count; i++)
                                {
                                    if (vData.OpenTimeList[i] != -1)
                                    {
                                        weeks.Add(vData.OpenTimeList[i] / 10000);
                                    }
                                }

                                int iFildIndex = -1;
                                // Picks the first later weekday in list order. With today
                                // Wednesday (3) and days [1, 5], index 1 is chosen and the label
                                // names day 5.
                                for (int i = 0; i < weeks.Count; i++)
                                {
                                    if (weeks[i] > nCurReckWeekOpenTime)
                                    {
                                        iFildIndex = i;
                                        break;
                                    }
                                }

                                // No later day this week means the activity opens next week, on
                                // the first listed day.
                                if (iFildIndex == -1)
                                {
                                    noOpenLabel.text = StrDictionary.GetSimpleString(1662027) + m_WeekDay[weeks[0]] + StrDictionary.GetSimpleString(1662022);//"下周" + m_WeekDay[weeks[0]] + "开启";

                                }
                                else
                                {
                                    noOpenLabel.text = StrDictionary.GetSimpleString(1662027) + m_WeekDay[weeks[iFildIndex]] + StrDictionary.GetSimpleString(1662022);//"下周" + m_WeekDay[weeks[iFildIndex]] + "开启";
                                }
                            }


                        }
                        else if (vData.OpenTimeType == 2)
                        {
                            // For monthly entries, the day part is MMDD. For example, 1015 means
                            // the 15th of month 10. It is compared with the last four digits of
                            // the daily refresh value to decide whether the activity opens today.
                            int nMonth = vData.OpenTimeList[0] / 10000;
                            int nRefreshTime = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);

                            if (nMonth == nRefreshTime % 10000)
                            {
                                noOpenLabel.text = H + ":" + (M < 10 ? "0" + M : "" + M) + StrDictionary.GetSimpleString(1662022);//"开启";
                                SortTime = H * 100 + M;
                            }
                            else
                            {
                                noOpenLabel.text = nMonth / 100 + "月" + nMonth % 100 + StrDictionary.GetSimpleString(1662028);//"号开启";
                            }


                        }
                    }

                    break;
                }
            case 3:
                // Activities 8, 9 and 49 show the join button only during their activity time, and
                // set their red point from the ID cache.
                if (m_Data.ID == 8 || 
                    m_Data.ID == 9 ||
                    m_Data.ID == 49)
                {
                    if (ActivityUtils.IsActivityTime(m_Data.ID))
                    {
                        m_CanJoinBtn.SetActive(true);
                    }
                    if (vData.IsRedPoint)
                    {
                        if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(vData.ID))
                        {
                            m_RedPoint.SetActive(false);
                        }
                        else
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                }

                // Activity 47 also shows the ZhuZhan button while its activity time is running.
                if(m_Data.ID == 47 && ActivityUtils.IsActivityTime(m_Data.ID))
                {
                    m_ZhuZhanBtn.SetActive(true);
                    m_ZhuZhanLabel.gameObject.SetActive(true);
                    m_ZhuZhanLabel.text = StrDictionary.GetSimpleString(1662029);//"必有奖励";
                }

                // The done marker is shown for every nType 3 row, with sprite "role04" when
                // complete and "role05" otherwise; activity 11 hides it again.
                m_DoneBtn.SetActive(true);
                var curtime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.JoinCountId) % 100;

                bool bComplete = false;
                // Complete means points at or over TotalPoint, or runs at or over Rounds; a Rounds
                // of 0 makes both tests false.
                if (vData.TotalPoint != 0 && vData.Rounds != 0 && killcount * vData.ActivityPoint >= vData.TotalPoint)
                    bComplete = true;
                else if (vData.Rounds != 0 && curtime >= vData.Rounds)
                    bComplete = true;
                
                if (vData.ID == 11)
                {
                    m_DoneBtn.SetActive(false);
                }
                if (bComplete)
                {
                    m_DoneBtn.GetComponent<UISprite>().spriteName = "role04";
                }
                else
                {
                    m_DoneBtn.GetComponent<UISprite>().spriteName = "role05";
                }
                break;
            case 4:
                m_NoOpenBtn.SetActive(true);
                // ShowType chooses the lock text: 0 is a level from JoinLimit, 1 is a realm name
                // from ShowLevel, 2 is a VIP level from JoinLimit.
                UILabel noOpenLabe4 = m_NoOpenBtn.transform.GetChild(0).GetComponent<UILabel>();
                if (vData.ShowType == 0)
                {
                    noOpenLabe4.text = Utils.GetLvlString(vData.JoinLimit, true) + StrDictionary.GetSimpleString(1662021);//"级开启";
                }
                if (vData.ShowType == 1)
                {
                    Tab_AdvancedBase currentAdvancedTab = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.ShowLevel);
                    noOpenLabe4.text = currentAdvancedTab.Name + StrDictionary.GetSimpleString(1662022);//"境界开启";
                }
                if (vData.ShowType == 2)
                {
                    noOpenLabe4.text = vData.JoinLimit + StrDictionary.GetSimpleString(1662024);//"级VIP开启";
                }

                break;


        }
    }


    /// <summary>
    /// Selection only toggles the highlight object; nothing else on the row changes.
    /// </summary>
    public void SetSelectFalse()
    {
        m_Select.SetActive(false);
    }

    public void SetSelectTrue()
    {
        m_Select.SetActive(true);
    }

    /// <summary>
    /// Entry button for copy scenes. It caches the red-point ID, then opens UI 314 with an enter
    /// type chosen by InitLogic and activity ID, or UI 367 for activities 52 and 53.
    /// </summary>
    public void CopySceneBtnOnClick()
    {
        UIManager.CloseAllTipUI();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        // Rows that do not support the other world do nothing while the player is in it; the tip
        // windows are already closed and the sound already played by then.
        if (!m_Data.IsSupportOtherWorld)
            if (Utils.IsInOtherWorld())
                return;

        // Caching the ID is what hides this row's red point on the next redraw.
        if (m_Data.IsRedPoint)
        {
            if (!GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(m_Data.ID))
            {
                GameManager.gameManager.PlayerDataPool.CacheActivityIds.Add(m_Data.ID);
            }
        }

        // Without a copy-scene limit row the click has no effect beyond the caching above.
        if (DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(m_Data.CopySceneID) != null)
        {
            switch (m_Data.InitLogic)
            {
                case 6:
                case 7:
                    if (m_Data.ID == 37)
                    {
                        // The enter-result event is raised from the ShowUI callback, not directly,
                        // so it fires once UI 314 reports back, carrying the enter type and this
                        // row's data.
                        UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                        {
                            CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_InvestCommerceExp, m_Data);
                        });
                        return;
                    }
                    //洪荒塔
                    else if (m_Data.ID == 39)
                    {
                        UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                        {
                            CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_DrawBarExp, m_Data);
                        });
                        return;
                    }
                    else if (m_Data.ID == 48)
                    {
                        UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                        {
                            CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_TemporaryExp, m_Data);
                        });
                        return;
                    }

                    break;
                // InitLogic 8 sends activity 44 to UI 314. Activities 52 and 53 open UI 367 with
                // no callback.
                case 8:
                    if (m_Data.ID == 44)
                    {
                        UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                        {
                            CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_TianJiangMsg, m_Data);
                        });
                        return;
                    }
                    else if (m_Data.ID == 53)
                    {
                        UIManager.ShowUI(367, null);
                        return;
                    }
                    else if (m_Data.ID == 52)
                    {
                        UIManager.ShowUI(367, null);
                        return;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Buy button. For copy scenes 703, 702 and 958 it first opens UI 314 with the matching enter
    /// type. It then always opens UI 228 and fires the buy-click event with the limit row.
    /// </summary>
    public void BuyBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        if (!m_Data.IsSupportOtherWorld)
            if (Utils.IsInOtherWorld())
                return;

        var copysceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(m_Data.CopySceneID);
        if (copysceneData != null)
        {
            if (copysceneData.Id == 703)
            {
                UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                {
                    CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_DrawBarExp, m_Data);
                });
            }
            else if (copysceneData.Id == 702)
            {
                UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                {
                    CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_InvestCommerceExp, m_Data);
                });
            }else if (copysceneData.Id == 958)
            {
                UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                {
                    CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_TemporaryExp, m_Data);
                });
            }

            // This runs for every copy scene with a limit row, including the three handled above,
            // so those open both views.
            UIManager.ShowUI(228, delegate (bool bSync, object[] vParams)
            {
                CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.FireCopySceneBuyClick, copysceneData);
            });
        }
    }

    /// <summary>
    /// Go button. It caches the red-point ID, routes by SearchType to a UI, a path search, a
    /// mission or a server request, then fires CheckPromptSingleActivity. Paths that return early
    /// skip that event.
    /// </summary>
    public void GoBtnOnClick()
    {
        UIManager.CloseAllTipUI();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
		// The ID is cached before the other-world check, so it is recorded even when the click is
		// then ignored. Activities 49 and 56 are never cached, because their dots come from ladder
		// and progress checks.
		if (m_Data.IsRedPoint)
        {
            if (!GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(m_Data.ID))
            {
                if (m_Data.ID != 49 && m_Data.ID != 56)
                    GameManager.gameManager.PlayerDataPool.CacheActivityIds.Add(m_Data.ID);
            }
        }

        if (!m_Data.IsSupportOtherWorld)
            if (Utils.IsInOtherWorld())
                return;

        if (m_RedPoint.activeSelf)
        {
            if (m_Data.ID != 49 && m_Data.ID != 56)
                m_RedPoint.SetActive(false);
        }

        // SearchType 0 opens UIID, with special handling for some IDs; 1 walks to an NPC; 2, 5 and
        // 6 handle missions; 3 and 4 open ranking, guild views or requests; 9 requests ladder
        // data; 18 opens UI 439.
        switch (m_Data.SearchType)
        {
            case 0:
                switch (m_Data.UIID)
                {
                    case 73:
                        UIManager.ShowUI(73, OnShowSettingUI);
                        break;
                    // Before opening UI 41, the mini-map scene is set to the best GuaJi scene, or
                    // to the running scene when GetPerfectGuaJiSceneId returns -1.
                    case 41:
                        UIManager.CloseUI(142);
                        int sceneId = MiniMapData.GetPerfectGuaJiSceneId();
                        if (sceneId == -1)
                        {
                            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = GameManager.gameManager.RunningScene;
                        }
                        else
                        {
                            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = sceneId;
                        }
                        UIManager.ShowUI(41);
                        break;
                    // Under UIID 314, only activities 45, 57 and 58 open the view, each with its
                    // own enter type; any other ID opens nothing.
                    case 314:
                        if (m_Data.ID == 45)
                        {
                            UIManager.ShowUI(314, delegate (bool bSync, object[] vParam)
                            {
                                CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_JuLongGuidance, m_Data);
                            });
                        }

                        if (m_Data.ID == 57)
                        {
                            UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                            {
                                CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_ConsequentialActivity, m_Data);
                            });
                        }
                        if (m_Data.ID == 58)
                        {
                            UIManager.ShowUI(314, delegate (bool bSync, object[] vParams)
                            {
                                CEventManager.Instance.FireEvent(EEventType.FireCopySceneEnterResult, Games.GlobeDefine.ECopySceneEnterType.ECopySceneEnterType_TheWarActivity, m_Data);
                            });
                        }

                        break;
                    case 223:
                        {
                            // Looks up activity 36's own open windows, whatever row was clicked.
                            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(36);
                            if (data == null)
                                return;
                            int nIndex = -1;
                            for (int i = 0; i < data.OpenTimeList.Count; i++)
                            {
                                // Keeps the last index whose begin and end triggers both pass,
                                // skipping entries where either time is -1.
                                if (data.OpenTimeList[i] != -1 && data.EndTimeList[i] != -1 &&
                                    TimeCheck.IsTrigger_BeginTime((ETriggerType)data.OpenTimeType, data.OpenTimeList[i]) &&
                                    TimeCheck.IsTrigger_EndTime((ETriggerType)data.OpenTimeType, data.EndTimeList[i]))
                                {
                                    nIndex = i;
                                }
                            }

                            if (nIndex != -1)
                            {
                                // The question request is sent only if the trigger also passes
                                // with the start value plus 3; the view opens either way once a
                                // window is found, and tip 610000 shows when none is.
                                if (TimeCheck.IsTrigger_BeginTime((ETriggerType)data.OpenTimeType, data.OpenTimeList[nIndex] + 3) &&
                                    TimeCheck.IsTrigger_EndTime((ETriggerType)data.OpenTimeType, data.EndTimeList[nIndex]))
                                {
                                    CG_JugleQuestionAct questionMsg = new CG_JugleQuestionAct();

                                    NetworkSystem.Instance.SendMessage(questionMsg);
                                }
                                UIManager.ShowUI(223);
                            }
                            else
                            {
                                MessageTipManager.ShowTips(610000);
                            }

                        }
                        break;
                    case 347:
                        UIManager.ShowUI(347);
                        // The UI cache is cleared right after UI 347 opens.
                        UIManager.ClearAllCacheUI();
                        break;
                    case 231:
                        UIManager.ShowUI(231, WorldBossUILogic.OnItemBtnClick, m_Data.SubUIID);
                        break;
                    // When SubUIID is set, the view opens and then receives SubUIID+1 as its
                    // toggle state; for example, SubUIID 0 selects state 1.
                    case 385:
                        if (m_Data.SubUIID != -1)
                        {
                            UIManager.ShowUI(m_Data.UIID, (bool bSync, object[] vParam)=>             
                                CEventManager.Instance.FireEvent(EEventType.AggrandizementActDown_ChangeToggleState, m_Data.SubUIID + 1)
                            );    
                        }
                        else
                        {
                            UIManager.ShowUI(m_Data.UIID);
                        }
                        break;
                    default:
                        UIManager.ShowUI(m_Data.UIID);
                        break;
                }


                break;

            case 1:
                UIManager.CloseUI(142);
                // Builds a path to the target NPC position with change-scene type 2, or 3 when the
                // target scene is 100. On arrival, OnSelectNPC gets TargetNpcDataID as its first
                // parameter.
                AutoSearchPoint point = new AutoSearchPoint
                    (m_Data.TargetNpcSceneID, m_Data.TargetNpcPosX, m_Data.TargetNpcPosZ);
                point.ChangeSenceType = 2;
                if (m_Data.TargetNpcSceneID == 100) //远古应天幻境
                    point.ChangeSenceType = 3;
                GameManager.gameManager.AutoSearch.BuildPath(point, true, true, 2.0f, new AutoSearch.PathSearchDelegate(OnSelectNPC), m_Data.TargetNpcDataID);
                break;
            case 5:
                UIManager.CloseUI(142);
                // An existing round mission resumes its path search; otherwise the mission is
                // accepted.
                MissionUnit dqm= GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID);
                if (dqm == null)
                    {
                        GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
                    }
                else
                {
                    GameManager.gameManager.MissionManager.OnMissionPathSearch(dqm);
                }

                    break;

            case 6:
                // GuildId below 0 counts as having no guild for this path, while the SearchType 4
                // path below treats anything below 1 that way.
                if (GameManager.gameManager.PlayerDataPool.GuildId < 0)
                {
                    MessageTipManager.ShowTips(2201);//"[F3F781] 请先加入家族[-]";
                    return;
                }
                UIManager.CloseUI(142);
                MissionUnit tdqm = GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID);
                if (tdqm == null)
                {
                    GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
                }
                else
                {
                    GameManager.gameManager.MissionManager.OnMissionPathSearch(tdqm);
                }

                break;
            case 2:
                UIManager.CloseUI(142);

                // A MissionID of -1 does nothing. An existing round mission shows tip 8710 instead
                // of accepting it again.
                if (m_Data.MissionID != -1)
                {
                    if (GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID) != null)//任务有环数
                    {
                        MessageTipManager.ShowTips(8710);
                    }
                    else//领取任务
                    {
                        GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
                    }
                }

                break;
            case 3:
                // UIID 135 sends a PVP rank request instead of opening a view, and returns before
                // the prompt event.
                if (m_Data.UIID == 135)
                {
                    CG_GetPvpRankData msg = new CG_GetPvpRankData();
                    NetworkSystem.Instance.SendMessage(msg);
                    return;
                }
                else
                {
                    UIManager.ShowUI(m_Data.UIID);
                }
                break;
            case 4:
                if (GameManager.gameManager.PlayerDataPool.GuildId < 1)
                {
                    MessageTipManager.ShowTips(2201);//"[F3F781] 请先加入家族[-]";
                    return;
                }

                // UIID 270 sends a guild boss request and returns. UIID 100 opens that view and
                // then fires the profession page change and the return-to-main-page event from its
                // callback.
                if (m_Data.UIID == 270)
                {
                    CG_GetGuildBossData msgData = new CG_GetGuildBossData();
                    NetworkSystem.Instance.SendMessage(msgData);
                    return;
                }
                else if (m_Data.UIID == 100)
                {
                    UIManager.ShowUI(100, delegate (bool bSync, object[] vParam)
                    {
                        CEventManager.Instance.FireEvent(EEventType.ShowRefiningProfessionUI, 3);
                        CEventManager.Instance.FireEvent(EEventType.ReturnMainUIPage);
                    });
                }

                break;
            case 9:
                // Requests ladder data of type 1 from the server; no view is opened here.
                CG_LadderData hehe = new CG_LadderData();
                hehe.LadderType = 1;
                NetworkSystem.Instance.SendMessage(hehe);
                break;
            case 18:
                if (m_Data.UIID == 439)
                {
                    UIManager.ShowUI(439);
                }
                    break;
            default:
                break;
        }

        //发送已读取活动
        CEventManager.Instance.FireEvent(EEventType.CheckPromptSingleActivity);
    }

    /// <summary>
    /// Callback for UI 73; once it is shown, the camera settings window is asked to open.
    /// </summary>
    void OnShowSettingUI(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.OpenCameraSetWindow);
    }

    void OnSelectNPC(object[] vParams)
    {
        // vParams[0] holds the NPC data ID that was passed to BuildPath. The NPC is selected only
        // if it is found in the current scene.
        int nNPCDataID = (int)vParams[0];
        Obj_Character npc = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(nNPCDataID);
        if (npc != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(npc);
        }
    }

    /// <summary>
    /// ZhuZhan button. If the saved preference belongs to this player's GUID and has AutoCommit
    /// true, it goes straight to GoBtnOnClick; otherwise it shows a confirm box first.
    /// </summary>
    public void ZhuZhanBtnOnClick()
    {
        if (!m_Data.IsSupportOtherWorld)
            if (Utils.IsInOtherWorld())
                return;

        Obj_MainPlayer obj = Singleton<ObjManager>.Instance.MainPlayer;
        if (obj != null)
        {
            bool isAuto = false;
            string committeddata = PlayerPreferenceData.ShiLianBossCommit;
            // An empty preference string means nothing has been saved, so the confirm box is
            // shown.
            if (!string.Empty.Equals(committeddata))
            {
                var json = LitJson.JsonMapper.ToObject(committeddata);
                if (Convert.ToInt64(((LitJson.JsonData)json["guid"]).ToString()) == obj.GUID)
                {
                    isAuto = Convert.ToBoolean(((LitJson.JsonData)json["AutoCommit"]).ToString());
                }
            }

            if (isAuto == false)
            {
                string strContent = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11415}");
                MessageBoxLogic.OpenOptionOkCancelBox(ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{24013}"), null, OnOptionOkClick,
                    null, strContent, NGUIText.Alignment.Left);
            }
            else
            {
                GoBtnOnClick();
            }
        }
    }

    /// <summary>
    /// Confirm-box result. A true value saves the player's GUID with AutoCommit true, so later
    /// clicks skip the box; GoBtnOnClick runs whenever the main player exists.
    /// </summary>
    void OnOptionOkClick(System.Object obj)
    {
        Obj_MainPlayer obj_Play = Singleton<ObjManager>.Instance.MainPlayer;
        if (obj_Play != null)
        {
            if (Convert.ToBoolean(obj))
            {
                LitJson.JsonData boj = new LitJson.JsonData();
                boj["guid"] = obj_Play.GUID;
                boj["AutoCommit"] = true;
                PlayerPreferenceData.ShiLianBossCommit = boj.ToJson();//实例化
            }
            GoBtnOnClick();
        }
    }

    /// <summary>
    /// Stores this row's data as the selected activity before UI 144 opens, so that view can read
    /// the row.
    /// </summary>
    public void ShowBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        GameManager.gameManager.PlayerDataPool.SelectActivityItem = m_Data;
        UIManager.ShowUI(144);
    }

    public Tab_ActivityBase GetActivityBaseTab()
    {
        // Returns null until an Init method has set the row.
        return m_Data;
    }

    //*****************************************副本限时活动
    //检测副本进入冷却时间
    void ClearCopySceneCD()
    {
        // A CoolDownTimeMDID of -1 means the copy scene has no cooldown, and the cooldown object
        // is left as it is.
        if (m_CopySceneData.CoolDownTimeMDID != -1)
        {
            DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
            // The last entry time is packed as MMDDhhmmss. For example, 1215083045 is the 15th of
            // month 12 at 08:30:45. A value of 0 means no entry, and the cooldown object is
            // hidden.
            int mdata = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.CoolDownTimeMDID);

            if (mdata != 0)
            {
                // The year is taken from the current server date, because the packed value holds
                // no year.
                int nyear = curTime.Year;
                int nmonth = mdata / 100000000;
                int nday = (mdata % 100000000) / 1000000;
                int nhour = (mdata % 1000000) / 10000;
                int nminute = (mdata % 10000) / 100;
                int nsecond = (mdata % 100);
                DateTime dt = new DateTime(nyear, nmonth, nday, nhour, nminute, nsecond);
                // Duration makes the gap positive whichever side is later, so it is the distance
                // between the two times in either direction.
                TimeSpan ts = curTime.Subtract(dt).Duration();
                //相差时间大于1天或小时大于1
                if (ts.Days > 0 || ts.Hours > 0)
                {
                    m_CDTime = 0;
                }
                else
                {
                    // Remaining seconds are CoolDownTime minus the gap. For example, a 300-second
                    // cooldown with a gap of 2:10 leaves 300-130=170 seconds.
                    if (ts.Minutes * PlayerConstants.MINUTE_SECOND + ts.Seconds < m_CopySceneData.CoolDownTime)
                    {
                        m_CDObj.SetActive(true);
                        var seconds = m_CopySceneData.CoolDownTime - (ts.Minutes * PlayerConstants.MINUTE_SECOND + ts.Seconds);
                        m_CDTime = seconds;
                        // The timer is created only when none is running; CoolDown removes it by
                        // the same name when the count reaches zero.
                        if (!m_IsCD)
                        {
                            CreateAndAddTimer(0,
                             1,
                             -1,
                             false,
                             "ActivityItem_CoolDown",
                             CoolDown);
                            m_IsCD = true;
                        }


                    }
                    else
                    {
                        m_CDTime = 0;
                        m_IsCD = false;
                    }
                }

            }
            else
            {
                m_CDObj.SetActive(false);
            }

        }
    }
}
