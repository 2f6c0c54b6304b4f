/*
 * Runs the team window's three tabs (team platform, my team, applicant list) and a tip marker on
 * the applicant tab. Awake finds the child panels and buttons by path and wires up the close and
 * tab buttons. It then opens my team if TeamId is above zero, otherwise the platform, and
 * registers event handlers. OnTabBtnClick is the single switch every tab change goes through: it
 * greys all tabs, hides and disables all panels, then enables the chosen one. The tip is raised by
 * event through ShowTeamTips and cleared per frame by UpdateTeamTips, while the static callbacks
 * fire SHOW_TEAM_PLATFORM to bring the platform tab forward.
 */
using UnityEngine;

public class TeamRootUILogic : ComponentBase 
{
    public TeamPlatformUILogic TeamPlatform;
    public MyTeamUILogic       MyTeam;
    public TeamApplicantUILogic ApplyList;
    public GameObject MemberList;
    public GameObject TeamTips;
    public GameObject NoTeam;
    public Transform TeamPlatformBtn;
    public Transform MyTeamTabBtn;
    public Transform ApplyListTabBtn;

    /// <summary>
    /// True while the tip is raised, so ShowTeamTips does not raise it twice and UpdateTeamTips
    /// only checks for clearing while it is up.
    /// </summary>
    bool IsShowTeamTips;

    /// <summary>
    /// Read through GameManager on every access rather than cached.
    /// </summary>
    TeamManager TeamManager
    {
        get
        {
            return GameManager.gameManager.TeamManager;
        }
    }
    public override void Awake()
    {
        // Must run before the tab is chosen, because OnTabBtnClick uses every field it fills.
        InitAttr();
        if (TeamManager.TeamId> 0)
        {
            OnTabBtnClick(MyTeamTabBtn.gameObject);
        }
        else
        {
            OnTabBtnClick(TeamPlatformBtn.gameObject);
           
        }
        // Registers the event handlers and evaluates the tip once, after the first tab is already
        // shown.
        OnEnable();
    }
    public override void Dispose()
    {
        // Unregisters the handlers before the references are dropped, so events no longer reach
        // this instance.
        OnDisable();

        TeamPlatform = null;
        MyTeam = null;
        ApplyList = null;
        MemberList = null;
        TeamTips = null;
        NoTeam = null;
        TeamPlatformBtn = null;
        MyTeamTabBtn = null;
        ApplyListTabBtn = null;
    }
    void InitAttr()
    {
        TeamPlatform    = CheckAndAddComp<TeamPlatformUILogic>(rootTransform.Find("MainPanel/TeamPlatform").gameObject);
        MyTeam          = CheckAndAddComp<MyTeamUILogic>(rootTransform.Find("MainPanel/MyTeamUI").gameObject);
        ApplyList       = CheckAndAddComp<TeamApplicantUILogic>(rootTransform.Find("MainPanel/ApplyList").gameObject);
        MemberList      = rootTransform.Find("MainPanel/List").gameObject;
        TeamTips        = rootTransform.Find("RightTabBtns/ApplyListTabBtn/Tip").gameObject;
        NoTeam          = rootTransform.Find("MainPanel/NoTeam").gameObject;
        TeamPlatformBtn = rootTransform.Find("RightTabBtns/TeamPlatformTabBtn");
        MyTeamTabBtn    = rootTransform.Find("RightTabBtns/MyTeamTabBtn");
        ApplyListTabBtn = rootTransform.Find("RightTabBtns/ApplyListTabBtn");
        IsShowTeamTips = false;

        AttributeList AL = rootObj.GetComponent<AttributeList>();
        // Button 0 closes the window; buttons 1 to 3 are children of the three tab transforms.
        EventDelegate.Add(AL.m_lstUIButton[0].onClick, OnCloseBtnClick);
        for (int i = 1; i < 4; ++i)
        {
            // Clicks on these child buttons are passed up to their parent tab by
            // OnTabBtnChildClick.
            UIEventListener.Get(AL.m_lstUIButton[i].gameObject).onClick = OnTabBtnChildClick;
        }
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.TP_EVENT_JOIN_TEAM, OnJoinTeam);
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_RED_TEAM_TIPS, ShowTeamTips);
        CEventManager.Instance.RegisterEvent(EEventType.SHOW_TEAM_PLATFORM, ShowTeamPlatform);
        ShowTeamTips();
    }
    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.TP_EVENT_JOIN_TEAM, OnJoinTeam);
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_RED_TEAM_TIPS, ShowTeamTips);
        CEventManager.Instance.UnRegisterEvent(EEventType.SHOW_TEAM_PLATFORM, ShowTeamPlatform);
    }

    public override void Update()
    {
        UpdateTeamTips();
    }
    #region Button事件
    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        UIManager.CloseUI(125);
    }
    public void OnTabBtnChildClick(GameObject go)
    {
        // The tab transform is the parent of the clicked button, and that is what OnTabBtnClick
        // compares against.
        go = go.transform.parent.gameObject;
        OnTabBtnClick(go);
    }
    public void OnTabBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetAllTabBtnFalse();
        CloseAllPanel();
        // The member list stays visible for my team and the applicant list; only the platform
        // branch hides it again.
        MemberList.SetActive(true);

        NoTeam.SetActive(false);
        if (go == TeamPlatformBtn.gameObject)   //团队平台Tab页
        {
            TeamPlatform.rootObj.SetActive(true);
            TeamPlatform.OnEnable();
            MemberList.SetActive(false);
        }
        else if (go == MyTeamTabBtn.gameObject) //我的团队Tab页
        {
            MyTeam.rootObj.SetActive(true);
            MyTeam.OnEnable();
            
        }
        else if (go == ApplyListTabBtn.gameObject)  //申请列表Tab页
        {
            ApplyList.rootObj.SetActive(true);
            ApplyList.OnEnable();
        }
        // Runs after all tabs were greyed, so exactly the clicked tab ends up highlighted.
        SetTabBtn(go.transform, true);
    }
    #endregion
    void ShowTeamPlatform()
    {
        OnTabBtnClick(TeamPlatformBtn.gameObject);
    }
    void OnJoinTeam()
    {
        // Switches only when the platform tab is showing; joining while another tab is open leaves
        // the view unchanged.
        if (TeamPlatform.rootObj.activeSelf)
        {

            OnTabBtnClick(MyTeamTabBtn.gameObject);
        }
    }
    #region Tab页逻辑
    void CloseAllPanel()        //关闭所有Tab页
    {
        TeamPlatform.rootObj.SetActive(false);
        TeamPlatform.OnDisable();
        MyTeam.rootObj.SetActive(false);
        MyTeam.OnDisable();
        ApplyList.rootObj.SetActive(false);
        ApplyList.OnDisable();
    }

    void     SetAllTabBtnFalse()//所有Tab按钮变灰
    {
        SetTabBtn(TeamPlatformBtn, false);
        SetTabBtn(MyTeamTabBtn, false);
        SetTabBtn(ApplyListTabBtn, false);
    }
    void     SetTabBtn(Transform nTabBtn, bool nActive)//设置Tab按钮状态
    {
        if (nTabBtn == null) { return; }
        Transform _InactiveBtn = nTabBtn.Find("InactiveBtn");
        // The two children take opposite states, e.g. nActive true shows ActivityBtn and hides
        // InactiveBtn; a missing child is skipped.
        if (_InactiveBtn !=null){ _InactiveBtn.gameObject.SetActive(!nActive); }

        Transform _ActivityBtn= nTabBtn.Find("ActivityBtn");
        if (_ActivityBtn!=null){ _ActivityBtn.gameObject.SetActive( nActive); }
    }
    #endregion

    void UpdateTeamTips()
    {
        if (TeamManager == null)
        {
            return;
        }
        if (!IsShowTeamTips)
        {
            return;
        }
        // Once no new applicants remain, the flag is cleared so a later UPDATE_RED_TEAM_TIPS can
        // raise the tip again.
        if (TeamManager.LstNewApplicant.Count == 0)
        {
            IsShowTeamTips = false;
            TeamTips.SetActive(false);
        }

    }


    void ShowTeamTips()
    {
        if (TeamManager == null)
        {
            return;
        }
        if (IsShowTeamTips)
        {
            return;
        }
        // No tip is raised while the applicant list itself is open.
        if (ApplyList.rootObj.activeSelf)
        {
            return;
        }
        if (TeamManager.LstNewApplicant.Count > 0)
        {
            IsShowTeamTips = true;
            TeamTips.SetActive(true);
        }
    }

  

    //--------外部请求--------
    public static void ShowPlatformUI(bool bSuccess, params object[] param)
    {
        // A failed request fires no events.
        if (!bSuccess)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.SHOW_TEAM_PLATFORM);
    }


    public static void SetTargetId(bool bSuccess, params object[] param)
    {
        if (!bSuccess)
        {
            return;
        }
        // The platform is requested before the target id is sent, keeping that order of events.
        CEventManager.Instance.FireEvent(EEventType.SHOW_TEAM_PLATFORM);
        // param[0] must be a boxed int; an empty array or another type throws here.
        int TargetId = (int)param[0];
        CEventManager.Instance.FireEvent<int>(EEventType.SET_TEAM_PLATFORM_TARGET_ID,TargetId);

    }

    public static void AutoMatch(bool bSuccess, params object[] param)
    {
        if (!bSuccess)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.SHOW_TEAM_PLATFORM);
        int TargetId = (int)param[0];
        // Same order as SetTargetId: show the platform first, then pass the target id for auto
        // matching.
        CEventManager.Instance.FireEvent<int>(EEventType.NOTIFY_TEAM_AUTO_MATCH, TargetId);
    }
}
