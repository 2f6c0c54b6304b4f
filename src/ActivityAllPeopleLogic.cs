/*
 * Drives an activity panel with two scrolling columns: a target list of mission rows and a reward
 * list of reward rows, both rebuilt from data tables and the player's mission counters. Awake
 * binds the widgets, listens for global UI enable and disable events and builds the panel once.
 * While the panel is enabled, the ActivityAllPeople event re-runs InitPanel. InitPanel always sets
 * the description label but fills both lists and the money label only inside the server-configured
 * time window. Each list walks its table twice so unfinished or unclaimed rows come before
 * finished or claimed ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.LogicObj;
using Shark;

public class ActivityAllPeopleLogic : ComponentBase
{
    private UIScrollView m_TargetList;
    private UIGrid m_TargetGrid;
    private GameObject m_TargetObj;
    private UIScrollView m_RewardList;
    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private UILabel m_Dic;
    private UILabel m_MoneyNum;

    /// <summary>
    /// Widget slots are positional in the AttributeList: game objects 0 to 5 are target scroll
    /// view, grid and row template, then reward scroll view, grid and row template; labels 0 and 1
    /// are description and money.
    /// </summary>
    void InitInspector()
    {
        var inspector = rootTransform.GetComponent<AttributeList>();
        List<GameObject> liGo = inspector.m_lstGameObj;
        List<UISprite> liSprite = inspector.m_lstSprite;
        List<UILabel> liLabel = inspector.m_lstLabel;
        List<UIButton> liButton = inspector.m_lstUIButton;
        m_TargetList = liGo[0].GetComponent<UIScrollView>();
        m_TargetGrid = liGo[1].GetComponent<UIGrid>();
        m_TargetObj = liGo[2];

        m_RewardList = liGo[3].GetComponent<UIScrollView>();
        m_RewardGrid = liGo[4].GetComponent<UIGrid>();
        m_RewardObj = liGo[5];
        m_Dic = liLabel[0];
        m_MoneyNum = liLabel[1];
    }

    public override void Awake()
    {
        InitInspector();
        // Calling the handler directly with the root's own name turns the ActivityAllPeople
        // subscription on from the start, without waiting for a UI_OnEnable event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnDisable, HandleOnDisable);
        InitPanel();
    }

    public override void Dispose()
    {
        // Mirrors Awake: drops the ActivityAllPeople subscription first, then the global enable
        // and disable listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        // Enable and disable events carry a panel name; only names that pass IsEqualObjName toggle
        // the subscription, so events for other panels are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.ActivityAllPeople, InitPanel);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ActivityAllPeople, InitPanel);
    }

    public bool IsOpenActivityAllPeople()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        // CurServerTime is treated as milliseconds and scaled by TicksPerMillisecond (10,000)
        // because DateTime(long) takes 100-nanosecond ticks; e.g. 2 ms becomes 20,000 ticks. The
        // window is half-open: the start instant counts as open, the end instant does not.
        DateTime srvTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (srvTime >= cfg.ActivityAllPeopleStart && srvTime < cfg.ActivityAllPeopleEnd)
        {
            return true;
        }
        return false;
    }

    public void InitPanel()
    {
        // A null description label means InitInspector has not assigned the widgets, so nothing is
        // drawn.
        if (m_Dic == null)
        {
            return;
        }

        m_Dic.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{136026}");
        if (!IsOpenActivityAllPeople())
        {
            return;
        }
        RefreshTargetList();
        InitRightPanel();

        m_MoneyNum.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_WelfareMyrisHouHouAccumulateIndex).ToString();
    }
    public void InitRightPanel()
    {
        if (m_RewardGrid == null)
        {
            return;
        }

        // The grid is emptied before refilling, so repeated refreshes do not stack rows.
        NGUITools.DestroyChildren(m_RewardGrid.transform);
        List<Tab_XianYuQmlh> liInfo = GetRewardList();
        // The first pass adds rewards whose claim bit is clear and the second adds the rest, so
        // unclaimed rewards sit on top while each table row appears once.
        for (int i = 0; i < liInfo.Count; i++)
        {
            if (GetTreasureRecord1(liInfo[i].ID))//未领取
            {
                GameObject go = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                ActivityAllPeopleRewardItem item = this.CheckAndAddComp<ActivityAllPeopleRewardItem>(go);
                item.InitReward(liInfo[i]);
            }
        }
        for (int i = 0; i < liInfo.Count; i++)
        {
            if (!GetTreasureRecord1(liInfo[i].ID))//已领取
            {
                GameObject go = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                ActivityAllPeopleRewardItem item = this.CheckAndAddComp<ActivityAllPeopleRewardItem>(go);
                item.InitReward(liInfo[i]);
            }
        }
        m_RewardGrid.Reposition();
        m_RewardList.ResetPosition();
    }

    /// <summary>
    /// Reads bit Index of the claim bitmask; a clear bit means unclaimed and returns true. Example:
    /// mask 5 (binary 101) gives true for Index 1 and false for Index 0 and 2. C# masks an int
    /// shift count to its low five bits, so Index 32 tests the same bit as 0.
    /// </summary>
    public bool GetTreasureRecord1(int Index)
    {
        //0未领取
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_WelfareMHHSignInIndex2) & (1 << Index)) == 0)
            return true;
        return false;
    }

    public void UpdateShopInfo()
    {
        InitRightPanel();
    }

    /// <summary>
    /// Static form of the same bit test, callable without a panel instance.
    /// </summary>
    public static bool GetTreasureRecord(int Index)
    {
        //0未领取
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_WelfareMHHSignInIndex2) & (1 << Index)) == 0)
            return true;
        return false;
    }

    public void RefreshTargetList()
    {
        NGUITools.DestroyChildren(m_TargetGrid.transform);
        List<Tab_XianYuMission> liInfo = GetTargetList();
        for (int i = 0; i < liInfo.Count; i++)
        {
            // A mission row counts as unfinished while its counter is below CountLimit; these rows
            // go first and finished ones follow from the second loop.
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)liInfo[i].MDId) < liInfo[i].CountLimit)
            {
                GameObject go = NGUITools.AddChild(m_TargetGrid.gameObject, m_TargetObj);
                ActivityAllPeopleMisItem item = this.CheckAndAddComp<ActivityAllPeopleMisItem>(go);
                item.InitItem(liInfo[i]);
            }
        }
        for (int i = 0; i < liInfo.Count; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)liInfo[i].MDId) >= liInfo[i].CountLimit)
            {
                GameObject go = NGUITools.AddChild(m_TargetGrid.gameObject, m_TargetObj);
                ActivityAllPeopleMisItem item = this.CheckAndAddComp<ActivityAllPeopleMisItem>(go);
                item.InitItem(liInfo[i]);
            }
        }

        m_TargetGrid.Reposition();
        m_TargetList.ResetPosition();

        // The scroll view's transform and its UIPanel clip offset are zeroed as well, so the list
        // shows from its top.
        m_TargetList.transform.localPosition = new Vector3(0, 0, 0);
        m_TargetList.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    List<Tab_XianYuMission> GetTargetList()
    {
        List<Tab_XianYuMission> liInfo = new List<Tab_XianYuMission>();
        // Rows are copied in the dictionary's enumeration order with no sorting, so that order is
        // kept within each pass.
        var dictionary = DataInstance<Tab_XianYuMission>.Instance.GetData().GetEnumerator();
        while (dictionary.MoveNext())
        {
            Tab_XianYuMission item = dictionary.Current.Value;
            liInfo.Add(item);
        }
        return liInfo;
    }

    public static List<Tab_XianYuQmlh> GetRewardList()
    {
        List<Tab_XianYuQmlh> liInfo = new List<Tab_XianYuQmlh>();
        var dictionary = DataInstance<Tab_XianYuQmlh>.Instance.GetData().GetEnumerator();
        while (dictionary.MoveNext())
        {
            Tab_XianYuQmlh item = dictionary.Current.Value;
            liInfo.Add(item);
        }
        return liInfo;
    }


}
