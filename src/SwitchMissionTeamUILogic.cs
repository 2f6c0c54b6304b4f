/*
 * Drives a switchable side panel of the main UI: a column of tab buttons (mission, team, world
 * boss, damage, prison, copy scene, guild activity, marriage), most paired with a content panel,
 * where one tab at a time is selected and highlighted. Awake binds child objects, wires buttons by
 * list index and subscribes to event-manager events, and Dispose unsubscribes the same set. Every
 * layout change calls ClearAllPanel first, then an Init method that UpdatePanel picks from the
 * current scene: copy scene, marriage scene, or InitPanel, which chooses the damage or normal
 * layout from IsShowDamagePanel. A position tween slides the whole panel in and out, and its
 * finish callback flips IsShow.
 */
using Games.LogicObj;
using UnityEngine;
using Games.GlobeDefine;
using Games.Mission;

public class SwitchMissionTeamUILogic : ComponentBase
{
    /// <summary>
    /// True while the panel is slid in. Only OnTweenFinish changes it, so it flips when the tween
    /// completes, not when it starts. The show and hide clicks check it to ignore a request for the
    /// state already reached.
    /// </summary>
    bool IsShow = true;
    private Transform MissionBtn;
    private Transform TeamBtn;
    private Transform WorldBossBtn;
    private Transform DamageBtn;
    private Transform PrisonBtn;
    private Transform CopySceneBtn;
    private Transform GuildDuoMaoMaoBtn;
    private GameObject MissionPanel;
    private TeamShortCut TeamPanel;
    private GameObject TeamTips;
    private WorldBossShortCut WorldBossPanel;
    private PrisonSceneStageLogic PrisonPanel;
    private DamageShortCut DamagePanel;
    private GameObject ChangePanel;
    private UILabel ChangePanelLabel;
    private CopySceneStage CopySceneStagePanel;
    private GameObject MarrySceneStageUI;

    private GameObject ShowBtn;
    private GameObject HideBtn;
    private GameObject GuildDuoMaoMaoPanel;
    private TweenPosition Tween;

    /// <summary>
    /// Set only by the ShowDamagePanel event. InitPanel uses it to choose the damage layout over
    /// the normal one, and UpodateChangeBtn shows the toggle button only while it is true.
    /// </summary>
    private bool IsShowDamagePanel = false;
    private bool IsGuildDefence = false;
    /// <summary>
    /// Set to true by ShowTeamTips when applicants exist and cleared by UpdateTeamTips once the
    /// applicant list is empty, so neither method calls SetActive again every frame.
    /// </summary>
    private bool IsShowTeamTips = false;

    /// <summary>
    /// Looked up on every access, not cached, so the team-tip methods see a null manager at the
    /// moment of use and return early.
    /// </summary>
    private TeamManager TeamManager { get { return GameManager.gameManager.TeamManager; } }
    private Games.LogicObj.Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    /// <summary>
    /// Order matters here: SetAttributes must fill the fields before InitButton and ClearAllPanel
    /// dereference them. The mission tab is selected as a default, then OnEnable calls UpdatePanel,
    /// which lays the panel out for the current scene and may replace that default.
    /// </summary>
    public override void Awake()
    {
        SetAttributes();
        InitButton();
        ClearAllPanel();
        SetSelectHighLight(MissionBtn, true);
        MissionPanel.SetActive(true);
        // Each registration here has a matching UnRegisterEvent in Dispose with the same generic
        // type arguments, so adding an event here needs its matching removal there.
        CEventManager.Instance.RegisterEvent(EEventType.EnterTeamPanel, ShowTeamTips);
        CEventManager.Instance.RegisterEvent(EEventType.JoinTeam, OnJoinTeam);
        CEventManager.Instance.RegisterEvent<bool, int>(EEventType.ShowDamagePanel, ShowDamagePanel);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UpdateDamagePanel, OnUpdateDamagePanel);
        CEventManager.Instance.RegisterEvent<bool, int>(EEventType.SetWorldBossSelectPanel, SetWorldBossSelectEffect);
        CEventManager.Instance.RegisterEvent<long>(EEventType.UpdateMoXiangYaTime, SetMoXiangYaTimeLabel);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.UpdatePanel, UpdatePanel);

        CEventManager.Instance.RegisterEvent(EEventType.OpenGuildDefencePanel, OpenGuildDefencePanel);
        CEventManager.Instance.RegisterEvent(EEventType.OpenGuildBattlePanel, OpenGuildBattlePanel);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateDuoMaoMaoPanel, UpdateDuoMaoMaoPanel);

        // Called directly so the first layout matches the current scene right after setup.
        OnEnable();
    }

    /// <summary>
    /// Unregisters the same handlers as Awake, clears world-boss effects through OnDisable, then
    /// drops every reference.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.EnterTeamPanel, ShowTeamTips);
        CEventManager.Instance.UnRegisterEvent(EEventType.JoinTeam, OnJoinTeam);
        CEventManager.Instance.UnRegisterEvent<bool, int>(EEventType.ShowDamagePanel, ShowDamagePanel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UpdateDamagePanel, OnUpdateDamagePanel);
        CEventManager.Instance.UnRegisterEvent<bool, int>(EEventType.SetWorldBossSelectPanel, SetWorldBossSelectEffect);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.UpdateMoXiangYaTime, SetMoXiangYaTimeLabel);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.UpdatePanel, UpdatePanel);

        CEventManager.Instance.UnRegisterEvent(EEventType.OpenGuildDefencePanel, OpenGuildDefencePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenGuildBattlePanel, OpenGuildBattlePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateDuoMaoMaoPanel, UpdateDuoMaoMaoPanel);
        // Must run before the fields are nulled, because OnDisable calls into WorldBossPanel.
        OnDisable();
        MissionBtn = null;
        TeamBtn = null;
        WorldBossBtn = null;
        DamageBtn = null;
        PrisonBtn = null;
        CopySceneBtn = null;
        GuildDuoMaoMaoBtn = null;
        MissionPanel = null;
        TeamPanel = null;
        TeamTips = null;
        WorldBossPanel = null;
        PrisonPanel = null;
        DamagePanel = null;
        ChangePanel = null;
        ChangePanelLabel = null;
        CopySceneStagePanel = null;
        MarrySceneStageUI = null;
        ShowBtn = null;
        HideBtn = null;
        GuildDuoMaoMaoPanel = null;
        Tween = null;
    }

    /// <summary>
    /// Paths are relative to rootTransform. A missing child whose result is dereferenced here
    /// (.gameObject, GetComponent) throws. The seven button Transforms are stored without
    /// dereferencing, and SetSelectHighLight accepts a null button.
    /// </summary>
    void SetAttributes()
    {
        GetAttrList();
        MissionBtn = rootTransform.Find("Panel/MissionBtn");
        TeamBtn = rootTransform.Find("Panel/TeamBtn");
        WorldBossBtn = rootTransform.Find("Panel/WorldBossBtn");
        DamageBtn = rootTransform.Find("Panel/DamageBtn");
        PrisonBtn = rootTransform.Find("Panel/PrisonInfoBtn");
        CopySceneBtn = rootTransform.Find("Panel/CopySceneBtn");
        GuildDuoMaoMaoBtn = rootTransform.Find("Panel/GuildDuoMaoMaoBtn");
        MissionPanel = rootTransform.Find("Panel/MissionRoot").gameObject;
        // For the mission, marriage and guild panels only the GameObject is stored and the
        // CheckAndAddComp result is discarded. The other panels keep the returned component so
        // this class can call into it.
        CheckAndAddComp<MissionShortCut>(MissionPanel);
        TeamPanel = CheckAndAddComp<TeamShortCut>(rootTransform.Find("Panel/TeamRoot").gameObject);
        TeamTips = rootTransform.Find("Panel/TeamBtn/Tip").gameObject;
        WorldBossPanel = CheckAndAddComp<WorldBossShortCut>(rootTransform.Find("Panel/WorldBossStagePanel").gameObject);
        PrisonPanel = CheckAndAddComp<PrisonSceneStageLogic>(rootTransform.Find("Panel/PrisonStagePanel").gameObject);
        DamagePanel = CheckAndAddComp<DamageShortCut>(rootTransform.Find("Panel/DamageStagePanel").gameObject);
        ChangePanel = rootTransform.Find("Panel/ChangeBtn").gameObject;
        ChangePanelLabel = rootTransform.Find("Panel/ChangeBtn/Label").GetComponent<UILabel>();
        CopySceneStagePanel = CheckAndAddComp<CopySceneStage>(rootTransform.Find("Panel/CopyScenePanel").gameObject);
        MarrySceneStageUI = rootTransform.Find("Panel/MarryInfo").gameObject;
        CheckAndAddComp<MarryStageUI>(MarrySceneStageUI);
        ShowBtn = rootTransform.Find("ShowButton").gameObject;
        HideBtn = rootTransform.Find("HideButton").gameObject;
        GuildDuoMaoMaoPanel = rootTransform.Find("Panel/GuildDuoMaoMaoPanel").gameObject;
        CheckAndAddComp<GuildDuoMaoMao>(GuildDuoMaoMaoPanel);
        Tween = rootTransform.Find("Panel").GetComponent<TweenPosition>();
        // OnTweenFinish runs after both forward and reverse plays, which is why it toggles IsShow
        // instead of setting it to a fixed value.
        Tween.AddOnFinished(OnTweenFinish);
    }
    /// <summary>
    /// Clears every onClick list, then binds handlers by fixed index, so the order of the attribute
    /// list decides which button calls which handler. The list needs at least 13 entries, and
    /// indices 10 and 11 both open the marriage info. Clearing first stops handlers from stacking
    /// if this runs again.
    /// </summary>
    void InitButton()
    {
        AttributeList listAttr = GetAttrList();
        for (int index = 0; index < listAttr.m_lstUIButton.Count; ++index)
        {
            UIButton btn = listAttr.m_lstUIButton[index];
            if (btn != null)
            {
                btn.onClick.Clear();
            }
        }

        EventDelegate.Add(listAttr.m_lstUIButton[0].onClick, OnHideBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[1].onClick, OnShowBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[2].onClick, OnMissionBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[3].onClick, OnTeamBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[4].onClick, OnWorldBossBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[5].onClick, OnDamageBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[6].onClick, OnChangeBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[7].onClick, OnCopySceneBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[8].onClick, OnPrisonBtnOnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[9].onClick, OnGuildDuoMaoMaoOnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[10].onClick, OnMarryBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[11].onClick, OnMarryBtnClick);
        EventDelegate.Add(listAttr.m_lstUIButton[12].onClick, HelpPanelBtnonclick);

    }

    /// <summary>
    /// Lays out the copy-scene view if GameManager reports a copy map, otherwise the marriage or
    /// normal/damage view.
    /// </summary>
    public void OnEnable()
    {
        UpdatePanel(GameManager.gameManager.CheckIsSceneCopyMap());
    }

    public void OnDisable()
    {
        WorldBossPanel.ClearEffect();
    }

    /// <summary>
    /// Runs every frame only to hide the team tip once applicants are handled. ShowTeamTips shows
    /// the tip in response to an event.
    /// </summary>
    public override void Update()
    {
        UpdateTeamTips();
    }

    //任务
    public void OnMissionBtnClick()
    {
        // A second click on the tab that is already open also opens the full mission window. The
        // panel is re-shown either way.
        if (MissionPanel.activeSelf == true)
        {
            UIManager.ShowUI(EUIID.UIMissionHandle);
        }
        ClearAllPanel();
        SetSelectHighLight(MissionBtn, true);
        MissionPanel.SetActive(true);
        // Refresh the toggle button, which ClearAllPanel just hid.
        UpodateChangeBtn();
    }

    //婚姻副本
    public void OnMarryBtnClick()
    {
        ClearAllPanel();
		MarrySceneStageUI.transform.Find("MarryInfo").gameObject.SetActive(true);
    }

    //队伍
    public void OnTeamBtnClick()
    {
        // Same pattern as the mission tab: a repeat click opens the team member window.
        if (TeamPanel.rootObj.activeSelf == true)
        {
            UIManager.ShowUI(EUIID.UITeamMemberInfo);
        }
        ClearAllPanel();
        SetSelectHighLight(TeamBtn, true);
        TeamPanel.rootObj.SetActive(true);
        TeamPanel.OnEnable();
        // OnJoinTeam performs the same switch but fires no HideTeamInfoBtn event and opens no
        // window.
        CEventManager.Instance.FireEvent<bool>(EEventType.HideTeamInfoBtn, true);
    }

    /// <summary>
    /// Switches between the damage layout and the normal layout. The button is shown only while
    /// IsShowDamagePanel is true.
    /// </summary>
    public void OnChangeBtnClick()
    {
        if (DamagePanel.rootObj.activeSelf == true)
        {
            InitNormalPanel();
        }
        else
        {
            InitDamagePanel();
        }
    }

    /// <summary>
    /// Shows the toggle button only in damage mode and picks one of three dictionary labels:
    /// #{11176} when the damage panel is open in a world-boss scene, #{11177} when it is open
    /// elsewhere, and #{11178} when it is closed. Example: with IsShowDamagePanel true and
    /// DamagePanel hidden, the label gets #{11178}.
    /// </summary>
    void UpodateChangeBtn()
    {
        ChangePanel.SetActive(IsShowDamagePanel);
        if (!ChangePanel.activeSelf)
        {
            return;
        }
        if (DamagePanel.rootObj.activeSelf)
        {
            if (ixlavo.hotfix.Utils.IsInWorldBossScene(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
            {
                UIManager.SetLabel(ChangePanelLabel,
                    StrDictionary.GetClientDictionaryString("#{11176}"));
            }
            else
            {
                UIManager.SetLabel(ChangePanelLabel,
                    StrDictionary.GetClientDictionaryString("#{11177}"));
            }
        }
        else
        {
            UIManager.SetLabel(ChangePanelLabel,
                StrDictionary.GetClientDictionaryString("#{11178}"));
        }
    }

    //可能的进入队伍
    public void OnJoinTeam()
    {
        ClearAllPanel();
        SetSelectHighLight(TeamBtn, true);
        TeamPanel.rootObj.SetActive(true);
        TeamPanel.OnEnable();
    }

    //世界boss
    public void OnWorldBossBtnClick()
    {
        // Unlike the mission and team tabs, a repeat click on an open world-boss, prison, guild,
        // damage or copy-scene tab does nothing.
        if (WorldBossPanel.rootObj.activeSelf == true)
        {
            return;
        }
        ClearAllPanel();
        SetSelectHighLight(WorldBossBtn, true);
        WorldBossPanel.rootObj.SetActive(true);
        WorldBossPanel.OnEnable();
        UpodateChangeBtn();
    }

    public void OnPrisonBtnOnClick()
    {
        if (PrisonPanel.rootObj.activeSelf == true)
        {
            return;
        }
        ClearAllPanel();
        SetSelectHighLight(PrisonBtn, true);
        PrisonPanel.rootObj.SetActive(true);
    }

    public void OnGuildDuoMaoMaoOnClick()
    {
        if (GuildDuoMaoMaoPanel.gameObject.activeSelf == true)
        {
            return;
        }
        ClearAllPanel();
        SetSelectHighLight(GuildDuoMaoMaoBtn, true);
        GuildDuoMaoMaoPanel.gameObject.SetActive(true);
    }


    //伤害
    public void OnDamageBtnClick()
    {
        if (DamagePanel.rootObj.activeSelf == true)
        {
            return;
        }
        ClearAllPanel();
        SetSelectHighLight(DamageBtn, true);
        DamagePanel.rootObj.SetActive(true);
        DamagePanel.OnEnable();
        UpodateChangeBtn();
    }

    public void OnCopySceneBtnClick()
    {
        if (CopySceneStagePanel.rootObj.activeSelf == true)
        {
            return;
        }
        ClearAllPanel();
        SetSelectHighLight(CopySceneBtn, true);
        CopySceneStagePanel.SetRootObjActive(true);
        // Fires CopySceneComeBack with true only when the current copy scene's table row exists
        // and its EvaluationLogic is not -1. A missing row skips the event.
        Shark.Tab_CopySceneLimit copyScene =
            Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);
        if (copyScene != null)
        {
            if (copyScene.EvaluationLogic != -1)
            {
                CEventManager.Instance.FireEvent(EEventType.CopySceneComeBack, true);
            }
        }
    }

    //显示btn.
    public void OnShowBtnClick()
    {
        // PlayReverse slides the panel back in, and OnTweenFinish then sets IsShow to true.
        // HideAllBuffBtn fires when the tween starts: true when showing, false when hiding.
        if (IsShow == true)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.HideAllBuffBtn, true);
        Tween.PlayReverse();
    }

    //隐藏btn.
    public void OnHideBtnClick()
    {
        if (IsShow == false)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.HideAllBuffBtn, false);
        Tween.PlayForward();
    }

    //帮助按钮
    public void HelpPanelBtnonclick()
    {
        // Always plays the sound. If the panel is slid out, it also slides it back in exactly as
        // OnShowBtnClick does.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        if (!IsShow)
        {
            CEventManager.Instance.FireEvent(EEventType.HideAllBuffBtn, true);
            Tween.PlayReverse();
        }
    }

    /// <summary>
    /// Ignored while the damage panel is hidden. A positive boss id updates the panel, and zero or
    /// a negative id resets it.
    /// </summary>
    public void OnUpdateDamagePanel(int nWorldBossId)
    {
        if (DamagePanel.rootObj.activeSelf)
        {
            if (nWorldBossId > 0)
            {
                DamagePanel.UpdatePanel(nWorldBossId);
            }
            else
            {
                DamagePanel.ResetPanle();
            }
        }
    }

    /// <summary>
    /// Example: starting shown, a hide click plays forward. When it finishes, IsShow becomes false,
    /// ShowBtn turns on, HideBtn turns off, and HideTaskBtn fires with false.
    /// </summary>
    public void OnTweenFinish()
    {
        IsShow = !IsShow;
        ShowBtn.SetActive(!IsShow);
        HideBtn.SetActive(IsShow);
        CEventManager.Instance.FireEvent<bool>(EEventType.HideTaskBtn, IsShow);
    }

    /// <summary>
    /// Turns the HighLight child of a tab button on or off. A null button or a missing child is
    /// ignored.
    /// </summary>
    void SetSelectHighLight(Transform nTrans, bool nActive)
    {
        if (nTrans == null)
        {
            return;
        }
        var trans = nTrans.Find("HighLight");
        if (trans != null)
        {
            trans.gameObject.SetActive(nActive);
        }
    }

    /// <summary>
    /// Hides every content panel, the toggle button and every highlight, but not the tab buttons,
    /// so each Init method sets button visibility itself after calling this.
    /// </summary>
    void ClearAllPanel()
    {
        MissionPanel.SetActive(false);
        TeamPanel.rootObj.SetActive(false);
        WorldBossPanel.rootObj.SetActive(false);
        PrisonPanel.rootObj.SetActive(false);
        DamagePanel.rootObj.SetActive(false);
        ChangePanel.SetActive(false);
        GuildDuoMaoMaoPanel.SetActive(false);
        CopySceneStagePanel.SetRootObjActive(false);
        SetSelectHighLight(MissionBtn, false);
        SetSelectHighLight(PrisonBtn, false);
        SetSelectHighLight(TeamBtn, false);
        SetSelectHighLight(WorldBossBtn, false);
        SetSelectHighLight(DamageBtn, false);
        SetSelectHighLight(CopySceneBtn, false);
        SetSelectHighLight(GuildDuoMaoMaoBtn, false);
        MarrySceneStageUI.gameObject.SetActive(false);
        // Running scene 116 is the same value UpdatePanel checks to choose InitMarryScene. There
        // the marriage root stays active with its MarryInfo child off, whichever tab is chosen
        // next.
        if(GameManager.gameManager.RunningScene == 116)
        {
            MarrySceneStageUI.gameObject.SetActive(true);
            MarrySceneStageUI.transform.Find("MarryInfo").gameObject.SetActive(false);
        }
    }

    private void InitPanel()
    {
        if (IsShowDamagePanel)
        {
            InitDamagePanel();
        }
        else
        {
            InitNormalPanel();
        }
    }

    /// <summary>
    /// Derives three scene flags from the current scene class id and shows the matching tab
    /// buttons, with the mission tab shown only when no flag holds. The damage and copy-scene
    /// buttons are always hidden here. The flags are checked independently, so each matching tab is
    /// shown.
    /// </summary>
    private void InitNormalPanel()
    {
        ClearAllPanel();
        bool isInWorldBoss = ixlavo.hotfix.Utils.IsInWorldBossScene(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        // Inclusive range. Example: id 165 makes isPrisonScene true, so the mission button hides
        // and the prison button and panel show with the prison name initialised.
        bool isPrisonScene = GameManager.gameManager.PlayerDataPool.CurSceneClassId >= 160 && GameManager.gameManager.PlayerDataPool.CurSceneClassId <= 178;
        // Any scene id other than 100 gives false without querying the activity.
        bool isGuildDuoMaoMaoScene = GameManager.gameManager.PlayerDataPool.CurSceneClassId == 100 ? ActivityUtils.IsActivityTime(30) : false;
        MissionBtn.gameObject.SetActive(!isInWorldBoss && !isPrisonScene && !isGuildDuoMaoMaoScene);
        WorldBossBtn.gameObject.SetActive(isInWorldBoss);
        PrisonBtn.gameObject.SetActive(isPrisonScene);
        GuildDuoMaoMaoBtn.gameObject.SetActive(isGuildDuoMaoMaoScene);
        DamageBtn.gameObject.SetActive(false);
        CopySceneBtn.gameObject.SetActive(false);
        if (!TeamPanel.rootObj.activeSelf)
        {
            MissionPanel.SetActive(!isInWorldBoss && !isPrisonScene && !isGuildDuoMaoMaoScene);
            SetSelectHighLight(MissionBtn, MissionPanel.activeSelf);
            WorldBossPanel.rootObj.SetActive(isInWorldBoss);
            if (isInWorldBoss)
            {
                WorldBossPanel.OnEnable();               
            }
            SetSelectHighLight(WorldBossBtn, isInWorldBoss);
            PrisonPanel.rootObj.SetActive(isPrisonScene);
            if (isPrisonScene)
            {
                PrisonPanel.InitName();
            }
            PrisonBtn.gameObject.SetActive(isPrisonScene);
            SetSelectHighLight(PrisonBtn, isPrisonScene);
            GuildDuoMaoMaoBtn.gameObject.SetActive(isGuildDuoMaoMaoScene);
            GuildDuoMaoMaoPanel.gameObject.SetActive(isGuildDuoMaoMaoScene);
            SetSelectHighLight(GuildDuoMaoMaoBtn, isGuildDuoMaoMaoScene);
        }
        UpodateChangeBtn();
    }

    /// <summary>
    /// Selects the damage tab and hides the mission, world-boss, prison and copy-scene tabs, while
    /// the team button is only unhighlighted. It calls DamagePanel.OnEnable but not Init, so a
    /// caller that needs a specific boss calls Init afterwards, as ShowDamagePanel does.
    /// </summary>
    private void InitDamagePanel()
    {
        ClearAllPanel();
        PrisonBtn.gameObject.SetActive(false);
        WorldBossBtn.gameObject.SetActive(false);
        MissionBtn.gameObject.SetActive(false);
        SetSelectHighLight(TeamBtn, false);
        SetSelectHighLight(DamageBtn, true);
        DamagePanel.rootObj.SetActive(true);
        DamagePanel.OnEnable();
        DamageBtn.gameObject.SetActive(true);
        CopySceneBtn.gameObject.SetActive(false);
        CopySceneStagePanel.SetRootObjActive(false);
        UpodateChangeBtn();
    }
    /// <summary>
    /// Records the mode and then either lays out the normal view (mode off) or the damage view
    /// followed by DamagePanel.Init with the boss id (mode on).
    /// </summary>
    private void ShowDamagePanel(bool bActive, int nWorldBossId)
    {
        IsShowDamagePanel = bActive;
        ChangePanel.SetActive(IsShowDamagePanel);
        if (!IsShowDamagePanel)
        {
            InitNormalPanel();
            return;
        }
        UpodateChangeBtn();
        InitDamagePanel();
        DamagePanel.Init(nWorldBossId);
    }

    /// <summary>
    /// Hides the tip once the applicant list empties. It only acts while a tip is shown.
    /// </summary>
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

        if (TeamManager.LstNewApplicant.Count == 0)
        {
            IsShowTeamTips = false;
            TeamTips.SetActive(false);
        }
    }
    /// <summary>
    /// Handles EnterTeamPanel and shows the tip only if new applicants are waiting and no tip is
    /// already shown.
    /// </summary>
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
        if (TeamManager.LstNewApplicant.Count > 0)
        {
            IsShowTeamTips = true;
            TeamTips.SetActive(true);
        }
    }

    /// <summary>
    /// false clears any world-boss highlight effect, and true selects boss nId in the world-boss
    /// panel.
    /// </summary>
    void SetWorldBossSelectEffect(bool bSelect, int nId)
    {
        if (!bSelect)
        {
            WorldBossPanel.ClearEffect();
            return;
        }
        WorldBossPanel.SelectWorldBoss(nId);
    }

    void SetMoXiangYaTimeLabel(long lTime)
    {
        WorldBossPanel.SetMoXiangYaTimeLabel(lTime);
    }

    /// <summary>
    /// Before choosing the layout it fires DestroyHintPanel, ChangeMainPlayerFly with the inverse
    /// of the flag, and CopySceneComeBack with false. It then uses the copy-scene layout, the
    /// marriage layout in running scene 116, or InitPanel.
    /// </summary>
    public void UpdatePanel(bool bShowCopyScenePanel)
    {
        CEventManager.Instance.FireEvent(EEventType.DestroyHintPanel);
        CEventManager.Instance.FireEvent(EEventType.ChangeMainPlayerFly, !bShowCopyScenePanel);
        CEventManager.Instance.FireEvent(EEventType.CopySceneComeBack, false);

        if (bShowCopyScenePanel)
        {
            InitCopyScenePanel();
        }
        else
        {
            if (GameManager.gameManager.RunningScene == 116)
            {
                InitMarryScene();
            }
            else
            {
                InitPanel();
            }
        }
    }

    /// <summary>
    /// Shows the team button and the marriage info and hides the mission button. Other tab buttons
    /// keep whatever visibility they had before.
    /// </summary>
    public void InitMarryScene()
    {
        ClearAllPanel();
        TeamBtn.gameObject.SetActive(true);
        MissionBtn.gameObject.SetActive(false);
        MarrySceneStageUI.SetActive(true);
        MarrySceneStageUI.transform.Find("MarryInfo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Selects the copy-scene tab, then checks the tables. A missing scene-class row, or a map id
    /// from 160 to 170, falls back to InitPanel, which clears this layout again. A copy-scene row
    /// whose CopySceneType is 1 fires CreateTowerPanel with the next tower id. Example: map 165
    /// with a row present fires the fly event, then InitPanel, and with damage mode off the prison
    /// tab shows because 165 is within 160 to 178.
    /// </summary>
    public void InitCopyScenePanel()
    {
        ClearAllPanel();
        PrisonBtn.gameObject.SetActive(false);
        WorldBossBtn.gameObject.SetActive(false);
        MissionBtn.gameObject.SetActive(false);
        DamageBtn.gameObject.SetActive(false);
        SetSelectHighLight(TeamBtn, false);
        SetSelectHighLight(CopySceneBtn, true);
        CopySceneStagePanel.SetRootObjActive(true);
        CopySceneBtn.gameObject.SetActive(true);

        // Fired here as well as in UpdatePanel because the guild handlers call this method
        // directly, not through UpdatePanel.
        CEventManager.Instance.FireEvent(EEventType.DestroyHintPanel);
        int nMapId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        Shark.Tab_SceneClass SceneClass = Shark.DataInstance<Shark.Tab_SceneClass>.Instance.GetDataById(nMapId);

        if (SceneClass == null)
        {
            InitPanel();
            return;
        }

        // Fires after UpdatePanel's own ChangeMainPlayerFly event and follows the scene's IsCanFly
        // value.
        CEventManager.Instance.FireEvent<bool>(EEventType.ChangeMainPlayerFly, SceneClass.IsCanFly);

        if (nMapId >= 160 && nMapId <= 170)
        {
            InitPanel();
            return;
        }
        Shark.Tab_CopySceneLimit copyScene =
            Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);
        if (copyScene != null)
        {
            if (copyScene.CopySceneType == 1)
            {
                CEventManager.Instance.FireEvent(EEventType.CreateTowerPanel, TowerPanel.GetNextTowerId());
                return;
            }
        }  
    }

    /// <summary>
    /// Both guild handlers lay out the copy-scene view and fire CopySceneComeBack with false, only
    /// in opposite order. InitCopyScenePanel itself never fires that event.
    /// </summary>
    private void OpenGuildDefencePanel()
    {
        InitCopyScenePanel();
        CEventManager.Instance.FireEvent<bool>(EEventType.CopySceneComeBack, false); ;
    }

    private void OpenGuildBattlePanel()
    {
        CEventManager.Instance.FireEvent<bool>(EEventType.CopySceneComeBack, false); ;
        InitCopyScenePanel();
    }

    /// <summary>
    /// Recomputes the guild-activity flag the same way InitNormalPanel does. When the flag is off,
    /// the normal layout is rebuilt, which hides the guild button, so the last InitNormalPanel runs
    /// as well. When the flag is on, the layout is rebuilt only if the guild button is not already
    /// visible.
    /// </summary>
    private void UpdateDuoMaoMaoPanel()
    {
        bool activeDuoMaoMao = GameManager.gameManager.PlayerDataPool.CurSceneClassId == 100 ? ActivityUtils.IsActivityTime(30) : false;
        if (!activeDuoMaoMao)
        {
            InitNormalPanel();
        }
        if (GuildDuoMaoMaoBtn.gameObject.activeSelf)
        {
            return;
        }
        InitNormalPanel();
    }
}
