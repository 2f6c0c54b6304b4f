/*
 * Hosts the ladder window's four tabs, namely match, honor gift, season target and world rank, as
 * child panels whose logic components are attached in InitInspector. Each tab button's click goes
 * to BtnOnClick, which hides every panel, shows the chosen one and records the tab through
 * UIManager.AddCacheUIInfo. Start, called from Awake, reads the cached value back to reopen the
 * last tab and refreshes the two red points. The red points are refreshed again on each
 * UpdateAccessInformation event while the window is enabled.
 */
using UnityEngine;
using Games.GlobeDefine;
using ixlavo.hotfix;

//玩法界面
public class LadderUIControl : ComponentBase
{

    private GameObject m_MatchPanel;
    private GameObject m_HonorGiftPanel;
    private GameObject m_SeasonTargetPanel;
    private GameObject m_WorldRankPanel;

    private Transform m_MatchBtn;
    private Transform m_HonorGiftBtn;
    private Transform m_SeasonTargetBtn;
    private Transform m_WorldRankBtn;

    private GameObject m_MissionRedPoint;
    private GameObject m_HonorRedPoint;
    private void InitInspector()
    {
        // Panels, buttons and red points are taken by fixed index 0 to 9 from the AttributeList,
        // so its order on the prefab must match.
        AttributeList vTAttributeList = this.rootTransform.GetComponent<AttributeList>();
        System.Collections.Generic.List<GameObject> gameObjs = vTAttributeList.m_lstGameObj;
        m_MatchPanel = gameObjs[0];
        CheckAndAddComp<LadderMatchUILogic>(m_MatchPanel);

        m_HonorGiftPanel = gameObjs[1];
        CheckAndAddComp<HonorGiftUILogic>(m_HonorGiftPanel);

        m_SeasonTargetPanel = gameObjs[2];
        CheckAndAddComp<SeasonTargetUILogic>(m_SeasonTargetPanel);

        m_WorldRankPanel = gameObjs[3];
        CheckAndAddComp<WorldRankUILogic>(m_WorldRankPanel);

        m_MatchBtn = gameObjs[4].transform;
        // The click listener sits on the button root's first child, and BtnOnClick relies on that
        // by matching the clicked object's parent against the stored root transforms.
        UIEventListener.Get(m_MatchBtn.GetChild(0).GetComponent<ProUIButton>().gameObject).onClick = BtnOnClick;

        m_HonorGiftBtn = gameObjs[5].transform;
        UIEventListener.Get(m_HonorGiftBtn.GetChild(0).GetComponent<ProUIButton>().gameObject).onClick = BtnOnClick;

        m_SeasonTargetBtn = gameObjs[6].transform;
        UIEventListener.Get(m_SeasonTargetBtn.GetChild(0).GetComponent<ProUIButton>().gameObject).onClick = BtnOnClick;

        m_WorldRankBtn = gameObjs[7].transform;
        UIEventListener.Get(m_WorldRankBtn.GetChild(0).GetComponent<ProUIButton>().gameObject).onClick = BtnOnClick;

        m_MissionRedPoint = gameObjs[8];
        m_HonorRedPoint = gameObjs[9];

        // The first UIButton closes the window; Dispose clears this delegate list.
        vTAttributeList.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    public override void Awake()
    {
        InitInspector();
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableLogic, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableLogic, OnDisable);
        // Start runs here as part of Awake, after the widgets and listeners are bound.
        this.Start();
    }

    void Start()
    {
        // Only the last decimal digit of the cache value is used, so 23 gives 3. SwitchTab ignores
        // anything outside 0 to 3, including the negative result of a negative cache value, and
        // the panels then keep their prefab state.
        int vInfo = UIManager.GetCacheUIInfo() % 10;
        Debug.Log(" UI cache info = " + vInfo);
        this.SwitchTab(vInfo);
        this.UpdateLadderRedPoint();
    }

    void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAccessInformation, this.UpdateLadderRedPoint);
    }

    void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAccessInformation, this.UpdateLadderRedPoint);
    }

    public override void Dispose()
    {
        OnDisable( rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableLogic, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableLogic, OnDisable);
        // This removes the close delegate added in InitInspector.
        rootTransform.GetComponent<AttributeList>().m_lstUIButton[0].onClick.Clear();
        m_MatchPanel = null;
        m_HonorGiftPanel = null;
        m_SeasonTargetPanel = null;
        m_WorldRankPanel = null;
        m_MatchBtn = null;
        m_HonorGiftBtn = null;
        m_SeasonTargetBtn = null;
        m_WorldRankBtn = null;
        m_MissionRedPoint = null;
        m_HonorRedPoint = null;
    }

    //更新红点
    public void UpdateLadderRedPoint()
    {
        // Each red point is active exactly when UpAndRedPointManager reports it.
        bool bShowMissionRedPoint = GameManager.gameManager.UpAndRedPointManager.CheckLadderMissionRedPoint();
        m_MissionRedPoint.SetActive(bShowMissionRedPoint);

        bool bShowHonorRedPoint = GameManager.gameManager.UpAndRedPointManager.CheckLadderHonorRedPoint();
        m_HonorRedPoint.SetActive(bShowHonorRedPoint);
    }

    private void SetAllPanelFalse()
    {
        m_MatchPanel.SetActive(false);
        m_HonorGiftPanel.SetActive(false);
        m_SeasonTargetPanel.SetActive(false);
        m_WorldRankPanel.SetActive(false);
    }

    // 根据上次缓存进度定位面板
    private void SwitchTab(int nInfo)
    {
        // Out-of-range values leave the panels untouched.
        if (nInfo < 0 || nInfo >= 4)
            return;
        switch ((EUICacheInfo)nInfo)
        {
            case EUICacheInfo.LadderMatchTab:
                // Tabs are opened by passing BtnOnClick the same child object the listener is
                // bound to, so cache recording and panel switching share one path.
                BtnOnClick(m_MatchBtn.GetChild(0).gameObject);
                break;
            case EUICacheInfo.LadderHonorGiftTab:
                BtnOnClick(m_HonorGiftBtn.GetChild(0).gameObject);
                break;
            case EUICacheInfo.LadderSessionTargetTab:
                BtnOnClick(m_SeasonTargetBtn.GetChild(0).gameObject);
                break;
            case EUICacheInfo.LadderWorldRankTab:
                BtnOnClick(m_WorldRankBtn.GetChild(0).gameObject);
                break;
        }
    }
    public void BtnOnClick(GameObject vGo)
    {
        // All panels are hidden first, so a click whose parent matches none of the four buttons
        // leaves every panel hidden.
        SetAllPanelFalse();
        GameObject vGoParent = vGo.transform.parent.gameObject;

        if (vGoParent.transform == m_MatchBtn)
        {//进入拼段界面

            UIManager.AddCacheUIInfo((int)EUICacheInfo.LadderMatchTab);
            m_MatchPanel.SetActive(true);
            // Only the match tab also tells its component to activate its root.
            CheckAndAddComp<LadderMatchUILogic>(m_MatchPanel).SetRootObjActive(true);
        }
        else if (vGoParent.transform == m_HonorGiftBtn)
        {//进入荣耀礼包界面
            UIManager.AddCacheUIInfo((int)EUICacheInfo.LadderHonorGiftTab);
            m_HonorGiftPanel.SetActive(true);
        }
        else if (vGoParent.transform == m_SeasonTargetBtn)
        {//进入赛季目标界面
            UIManager.AddCacheUIInfo((int)EUICacheInfo.LadderSessionTargetTab);
            m_SeasonTargetPanel.SetActive(true);
        }
        else if (vGoParent.transform == m_WorldRankBtn)
        {//进入全服排名界面
            UIManager.AddCacheUIInfo((int)EUICacheInfo.LadderWorldRankTab);
            // Each time the world rank tab is opened, a new ReqTop10 request is sent before the
            // panel is shown.
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData vQueryTeamInfo = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData();
            vQueryTeamInfo.LadderType = (int)ELadderReqType.ReqTop10;
            vQueryTeamInfo.SeasonId = 0;    //赛季id取0代表当前赛季
            Shark.NetworkSystem.Instance.SendMessage(vQueryTeamInfo);
            m_WorldRankPanel.SetActive(true);
        }
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(EUIID.LadderUI);
    }
    
}
