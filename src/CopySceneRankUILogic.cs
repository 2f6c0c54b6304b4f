/*
 * Drives the in-scene top-right panel: a row of action buttons, three info panels (the damage one
 * is index 2), an exit button with an optional auto-exit countdown, guild battle base HP, guild
 * defence flags and countdown, and a guild dinner countdown. Awake first pulls every widget out of
 * an AttributeList by fixed index, then resets state with CleanUp and registers event handlers
 * through OnEnable. After that, outside code calls one of the Init methods to pick a layout for
 * the current scene. Update polls several Time.time deadlines every frame, where -1 means "not
 * armed". Event handlers feed it rank lists, HP changes and scene-finish signals. CurClickType and
 * m_RankList are shared between the button handlers and the rank panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using ProtoBuf;
using UnityEngine;
using ixlavo.hotfix;
using Object = UnityEngine.Object;

/// <summary>
/// A ComponentBase whose widgets are bound by index in InitAttr, so its public widget fields are
/// overwritten at Awake whatever the inspector holds.
/// </summary>
public class CopySceneRankUILogic:ComponentBase
{
    #region personal
    /// <summary>
    /// Absolute Time.time at which the JuHun start countdown reaches zero, or -1 when no countdown
    /// is shown. InitJuHunCopyScene arms it 121 seconds ahead. UpdateStartCombat renders it each
    /// frame and drops it back to -1 once passed.
    /// </summary>
    public float CountDownTime = -1f;  

    /// <summary>
    /// The values 6 (JuHunStart), 9 (JuHunTower) and 13 (DelScenePoint) match the ButtonList slots
    /// the scene Init methods toggle. Damage's value 2 is also used directly as the InfoPanelList
    /// index in OnBtnClick.
    /// </summary>
    private enum ClickType
    {
        Invalid     = -1,
        Fight       = 0,
        Record      = 1,
        Damage      = 2,

        ExpEncourage    = 3,
        ExpPotion       = 4,
        ExpShouHu       = 5,

        JuHunStart      = 6,
        JuHunBoss       = 7,
        JuHunDingShen   = 8,
        JuHunTower      = 9,

        SealEncourage   = 10,
        SealPotion      = 11,
        SealShouHu      = 12,

        DelScenePoint      = 13,
    }

    /// <summary>
    /// Every widget field from here down is assigned in InitAttr and set back to null in Dispose.
    /// </summary>
    public  GameObject      CopySceneRank;
    public  GameObject      GuildDinner;
    public  UIGrid          BtnList;
    public  GameObject[]    ButtonList;
    public  GameObject      InfoPanel;
    public  GameObject[]    InfoPanelList;
    public  GameObject      ExitBtn;
    public  UILabel         RedPoint;
    public  UILabel         BluePoint;
    public  Transform       FightList;
    public  UIGrid          RecordList;
    public  GameObject      RecordItem;
    public  UIGrid          DamageList;
    public  GameObject      RankUser;
    public  GameObject      GuildDefenceCoolDown;
    public  GameObject      m_shilizhanMapEnterBtn;
    public  UILabel         NextTime;
    public  UILabel         NextTimeDesc;
    public  UILabel         TimeLabel;
    public  GrayUISprite[]  FlagList;
    public  Transform[]     FlagEffectParent;
    public  GameObject      FlagEffectPrefab;
    public  GrayUISprite    BaseRed;
    public  GrayUISprite    BaseBlue;
    public  GameObject      GuildBattleTime;
    public  UILabel         GuildBattleTimeLabel;
    public  GameObject      GuildDinnerInfoPanel;
    public  UILabel         GuildDinnerLabel;
    public  GameObject      ExpEncourage;
    public  GameObject      ExpEncourageHint;
    public  GameObject      ExpPotion;
    public  GameObject      ExpPotionHint;
    public  GameObject      ExpShouHu;
    public  GameObject      ExpShouHuHint;
    public  GameObject      ExpHint;
    public  GameObject      SealEncourage;
    public  GameObject      SealPotion;
    public  GameObject      SealShouHU;
    public  UILabel         m_TowerNum;
    public  UILabel         m_DingShenCost;
    public  UILabel         m_CopySceneScore;
    public  UILabel         m_DamagePanelTipsLabel;
    public  GameObject      m_TowerEff;
    public  GameObject      m_BossEff;
    public  GameObject      m_StartEff;
	public  GameObject AutoExitPanel;
	public  UILabel    AutoExitDesc;

    /// <summary>
    /// The info button pressed last, or Invalid when none is open. Pressing Damage twice returns it
    /// to Invalid, and UpdateRank reads it to decide which panel to rebuild when new ranks arrive.
    /// </summary>
    private ClickType       CurClickType    = ClickType.Invalid;
    /// <summary>
    /// The scene id the panel was set up for. InitCSRankUI stores its argument and InitGBRankUI
    /// stores 500. The guild battle timer only runs while it is 500, and CopySceneFinish and
    /// ShowBestDamagePanel use it to look up Tab_CopySceneLimit.
    /// </summary>
    private int             CopySceneId     = -1;
    /// <summary>
    /// While true, Update returns before the guild defence countdown and UpdateFlagEffect does
    /// nothing. Only InitGuildDefenceUI and InitGuildDinnerUI clear it, and InitCSRankUI and
    /// InitGBRankUI set it again.
    /// </summary>
    private bool            IsOpenCopySceneRank = true;
    /// <summary>
    /// While true, Update calls RefreshGuildDinnerUI every frame, and that method clears the flag
    /// whenever no dinner countdown applies. It starts true, so the first frame after Awake runs
    /// one check, and CleanUp leaves it untouched.
    /// </summary>
    private bool            IsOpenGuildDinner   = true;
    /// <summary>
    /// Time.time at which the scene is left automatically. CopySceneFinish arms it, and it counts
    /// down only after AutoExitShowTime has fired and gone back to -1.
    /// </summary>
    private float           AutoExitTime    = -1f;
    /// <summary>
    /// Time.time at which the auto-exit panel appears, set by CopySceneFinish to 2 seconds after
    /// the finish. -1 means already shown or not armed.
    /// </summary>
    private float           AutoExitShowTime = -1f;
    
    /// <summary>
    /// Latest rank units received through ET_ReceiveSceneRank. The record panel, the damage panel
    /// and ShowBestDamagePanel all read it. CleanUp and the delayed CloseDamageRankPanel coroutine
    /// empty it.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> m_RankList;

    public UILabel m_CoundDown;

    /// <summary>
    /// Chooses how the exit button behaves. When false, OnExitBtnClick opens a confirmation box;
    /// when true, it sends CG_OptOnCSEnd at once. CopySceneFinish, SetQuickExitScene and
    /// InitBossScenePanel set it, and CopySceneFinish also uses it as a guard so the finish
    /// handling runs only once.
    /// </summary>
    private bool m_bImmediateExit = false;

    /// <summary>
    /// The four flag arrays each hold three entries and run parallel to FlagList. FlagHp holds the
    /// last known HP percent per flag, and InitFlagHp compares new values against it to spot
    /// damage.
    /// </summary>
    private int[]       FlagHp;
    /// <summary>
    /// Flag world positions copied in InitGuildDefenceUI; only x and z are used, as the auto-path
    /// target in OnFlagBtnClick.
    /// </summary>
    private Vector3[]   FlagPosList;
    /// <summary>
    /// One hit effect per flag, instantiated once in Awake under the matching FlagEffectParent and
    /// then shown or hidden as needed.
    /// </summary>
    private GameObject[] FlagEffect;
    /// <summary>
    /// Time.time at which each flag's hit effect is hidden again, or -1 when that effect is not
    /// running.
    /// </summary>
    private float[]     FlagEndTime;

    /// <summary>
    /// Read through GameManager on every access rather than cached, so it always reflects the
    /// current manager.
    /// </summary>
    private GuildManager GuildManager
    {
        get
        {
            return GameManager.gameManager.GuildManager;
        }
    }

    /// <summary>
    /// Used by InitDamagePanel to highlight the local player's own row by GUID.
    /// </summary>
    private Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }

    #endregion

    /// <summary>
    /// Used only when the DelScenePoint button asks for a scene point deletion.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    /// <summary>
    /// The order matters. InitAttr must run first because it allocates the flag arrays and
    /// m_RankList that the rest of Awake and CleanUp use. OnEnable is called directly here so the
    /// event handlers are registered during Awake.
    /// </summary>
    public override void Awake()
    {
        InitAttr();

        // FlagEffect and FlagEffectParent are both built with length 3 in InitAttr, so the same
        // index is valid for both.
        for (int i = 0; i < FlagEffect.Length; ++i)
        {
            FlagEffect[i] = Object.Instantiate(FlagEffectPrefab, FlagEffectParent[i]) as GameObject;
        }

        // Runs after the effects are instantiated, so each newly spawned effect is hidden and all
        // timers start at -1.
        CleanUp();
        // Seeds the guild defence label with the same text SetGuildDefenceNextTime shows once the
        // battle state has passed EGDF_Battle.
        UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{10406}"));
        // Fills the score label once so it is not blank before the first ET_OnCopySceneScoreChange
        // arrives.
        UpdateCopySceneScore();
        OnEnable();
    }

    /// <summary>
    /// OnDisable runs first so that the handlers are unregistered and CleanUp can still reach the
    /// widgets. Only after that are the references dropped.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        CopySceneRank = null;
        GuildDinner = null;
        BtnList = null;
        ButtonList = null;
        InfoPanel = null;
        InfoPanelList = null;
        ExitBtn = null;
        RedPoint = null;
        BluePoint = null;
        FightList = null;
        RecordList = null;
        RecordItem = null;
        DamageList = null;
        RankUser = null;
        GuildDefenceCoolDown = null;
        m_shilizhanMapEnterBtn = null;
        NextTime = null;
        NextTimeDesc = null;
        TimeLabel = null;
        FlagList = null;
        FlagEffectParent = null;
        FlagEffectPrefab = null;
        BaseRed = null;
        BaseBlue = null;
        GuildBattleTime = null;
        GuildBattleTimeLabel = null;
        GuildDinnerInfoPanel = null;
        GuildDinnerLabel = null;
        ExpEncourage = null;
        ExpEncourageHint = null;
        ExpPotion = null;
        ExpPotionHint = null;
        ExpShouHu = null;
        ExpShouHuHint = null;
        ExpHint = null;
        SealEncourage = null;
        SealPotion = null;
        SealShouHU = null;
        m_TowerNum = null;
        m_DingShenCost = null;
        m_CopySceneScore = null;
        m_DamagePanelTipsLabel = null;
        m_TowerEff = null;
        m_BossEff = null;
        m_StartEff = null;
	    AutoExitPanel = null;
	    AutoExitDesc = null;
        m_RankList = null;
        m_CoundDown = null;
        FlagHp = null;
        FlagPosList = null;
        FlagEffect = null;
        FlagEndTime = null;
    }

    #region Init

    /// <summary>
    /// Binds widgets by position: m_lstGameObj slots 0 to 67 and m_lstUIButton slots 0 to 7 must
    /// stay in exactly this order in the prefab's AttributeList. Any insertion shifts every later
    /// binding.
    /// </summary>
    void InitAttr()
    {
        AttributeList tAttr         = rootObj.GetComponent<AttributeList>();
		
        CopySceneRank               = tAttr.m_lstGameObj[0];
	    GuildDinner                 = tAttr.m_lstGameObj[1];
        BtnList                     = tAttr.m_lstGameObj[2].GetComponent<UIGrid>();
        // All fourteen buttons share OnInfoBtnClick, which tells them apart by GameObject name
        // rather than by array slot, so renaming a button in the prefab breaks its action.
        ButtonList                  = new GameObject[14];
        ButtonList[0]               = tAttr.m_lstGameObj[3];
        UIEventListener.Get(ButtonList[0]).onClick = OnInfoBtnClick;
        ButtonList[1]               = tAttr.m_lstGameObj[4];
        UIEventListener.Get(ButtonList[1]).onClick = OnInfoBtnClick;
        ButtonList[2]               = tAttr.m_lstGameObj[5];
        UIEventListener.Get(ButtonList[2]).onClick = OnInfoBtnClick;

        ButtonList[3]               = tAttr.m_lstGameObj[6];
        UIEventListener.Get(ButtonList[3]).onClick = OnInfoBtnClick;
        ButtonList[4]               = tAttr.m_lstGameObj[7];
        UIEventListener.Get(ButtonList[4]).onClick = OnInfoBtnClick;
        ButtonList[5]               = tAttr.m_lstGameObj[8];
        UIEventListener.Get(ButtonList[5]).onClick = OnInfoBtnClick;

        ButtonList[6]               = tAttr.m_lstGameObj[9];
        UIEventListener.Get(ButtonList[6]).onClick = OnInfoBtnClick;
        ButtonList[7]               = tAttr.m_lstGameObj[10];
        UIEventListener.Get(ButtonList[7]).onClick = OnInfoBtnClick;        
        ButtonList[8]               = tAttr.m_lstGameObj[11];
        UIEventListener.Get(ButtonList[8]).onClick = OnInfoBtnClick;
        ButtonList[9]               = tAttr.m_lstGameObj[12];
        UIEventListener.Get(ButtonList[9]).onClick = OnInfoBtnClick;

        ButtonList[10]               = tAttr.m_lstGameObj[13];
        UIEventListener.Get(ButtonList[10]).onClick = OnInfoBtnClick;
        ButtonList[11]               = tAttr.m_lstGameObj[14];
        UIEventListener.Get(ButtonList[11]).onClick = OnInfoBtnClick;
        ButtonList[12]               = tAttr.m_lstGameObj[15];
        UIEventListener.Get(ButtonList[12]).onClick = OnInfoBtnClick;

        ButtonList[13]              =  tAttr.m_lstGameObj[16];
        UIEventListener.Get(ButtonList[13]).onClick = OnInfoBtnClick;

        InfoPanel                   = tAttr.m_lstGameObj[17];
        // Three panels; slot 2 is the damage rank panel that OnBtnClick, ShowDamageRankPanel and
        // CloseDamagePanel toggle.
        InfoPanelList               = new GameObject[3];
        InfoPanelList[0]            = tAttr.m_lstGameObj[18];
        InfoPanelList[1]            = tAttr.m_lstGameObj[19];
        InfoPanelList[2]            = tAttr.m_lstGameObj[20];
        ExitBtn                     = tAttr.m_lstGameObj[21];
        RedPoint                    = tAttr.m_lstGameObj[22].GetComponent<UILabel>();
        BluePoint                   = tAttr.m_lstGameObj[23].GetComponent<UILabel>();
        FightList                   = tAttr.m_lstGameObj[24].transform;
        RecordList                  = tAttr.m_lstGameObj[25].GetComponent<UIGrid>();
        RecordItem                  = tAttr.m_lstGameObj[26];
        DamageList                  = tAttr.m_lstGameObj[27].GetComponent<UIGrid>();
        RankUser                    = tAttr.m_lstGameObj[28];
        GuildDefenceCoolDown        = tAttr.m_lstGameObj[29];
        m_shilizhanMapEnterBtn      = tAttr.m_lstGameObj[30];
        NextTime                    = tAttr.m_lstGameObj[31].GetComponent<UILabel>();
        NextTimeDesc                = tAttr.m_lstGameObj[32].GetComponent<UILabel>();
        TimeLabel                   = tAttr.m_lstGameObj[33].GetComponent<UILabel>();
        FlagList                    = new GrayUISprite[3];
        FlagList[0]                 = tAttr.m_lstGameObj[34].GetComponent<GrayUISprite>();
        FlagList[1]                 = tAttr.m_lstGameObj[35].GetComponent<GrayUISprite>();
        FlagList[2]                 = tAttr.m_lstGameObj[36].GetComponent<GrayUISprite>();
        FlagEffectParent            = new Transform[3];
        FlagEffectParent[0]         = tAttr.m_lstGameObj[37].transform;
        FlagEffectParent[1]         = tAttr.m_lstGameObj[38].transform;
        FlagEffectParent[2]         = tAttr.m_lstGameObj[39].transform;
        FlagEffectPrefab            = tAttr.m_lstGameObj[40];
        BaseRed                     = tAttr.m_lstGameObj[41].GetComponent<GrayUISprite>();
        BaseBlue                    = tAttr.m_lstGameObj[42].GetComponent<GrayUISprite>();
        GuildBattleTime             = tAttr.m_lstGameObj[43];
        GuildBattleTimeLabel        = tAttr.m_lstGameObj[44].GetComponent<UILabel>();
        GuildDinnerInfoPanel        = tAttr.m_lstGameObj[45];
        GuildDinnerLabel            = tAttr.m_lstGameObj[46].GetComponent<UILabel>();
        ExpEncourage                = tAttr.m_lstGameObj[47];
        ExpEncourageHint            = tAttr.m_lstGameObj[48];
        ExpPotion                   = tAttr.m_lstGameObj[49];
        ExpPotionHint               = tAttr.m_lstGameObj[50];
        ExpShouHu                   = tAttr.m_lstGameObj[51];
        ExpShouHuHint               = tAttr.m_lstGameObj[52];
        ExpHint                     = tAttr.m_lstGameObj[53];
        SealEncourage               = tAttr.m_lstGameObj[54];
        SealPotion                  = tAttr.m_lstGameObj[55];
        SealShouHU                  = tAttr.m_lstGameObj[56];
        m_TowerNum                  = tAttr.m_lstGameObj[57].GetComponent<UILabel>();
        m_DingShenCost              = tAttr.m_lstGameObj[58].GetComponent<UILabel>();
        m_CopySceneScore            = tAttr.m_lstGameObj[59].GetComponent<UILabel>();
        m_DamagePanelTipsLabel      = tAttr.m_lstGameObj[60].GetComponent<UILabel>();
        m_TowerEff                  = tAttr.m_lstGameObj[61];
        m_BossEff                   = tAttr.m_lstGameObj[62];
        m_StartEff                  = tAttr.m_lstGameObj[63];
        AutoExitPanel               = tAttr.m_lstGameObj[64];
        AutoExitDesc                = tAttr.m_lstGameObj[65].GetComponent<UILabel>();
        // Must be allocated before Awake calls CleanUp, which clears it.
        m_RankList                  = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
        CountDownTime               = -1;
        m_CoundDown                 = tAttr.m_lstGameObj[66].GetComponent<UILabel>();
        CopySceneId                 = -1;
        CheckAndAddComp<CopySceneCountDown>(tAttr.m_lstGameObj[67]);
        CurClickType                = ClickType.Invalid;
        m_bImmediateExit            = false;
        IsOpenCopySceneRank         = true;
        IsOpenGuildDinner           = true;
        AutoExitTime                = -1f;
        AutoExitShowTime            = -1f;

        // Fixed at three to match FlagList. InitFlagHp indexes FlagHp up to
        // LifeBarDefine.FlagPointMaxCount, and InitGuildDefenceUI reads three entries from each
        // GuildDefenceBattle list.
        FlagHp                      = new int[3];
        FlagPosList                 = new Vector3[3];
        FlagEffect                  = new GameObject[3];
        FlagEndTime                 = new float[3];


	    // The exit button and the buttons in slots 6 and 7 use EventDelegate because their
	    // handlers take no arguments. The flag and base buttons use UIEventListener because their
	    // handlers need the clicked GameObject to tell which one was hit.
	    EventDelegate.Add(tAttr.m_lstUIButton[0].onClick, OnExitBtnClick);

        // The three flag buttons share one handler, which finds the flag's index by comparing
        // against FlagList, so these must be the same objects as FlagList slots 0 to 2.
        UIEventListener.Get(tAttr.m_lstUIButton[1].gameObject).onClick = OnFlagBtnClick;
        UIEventListener.Get(tAttr.m_lstUIButton[2].gameObject).onClick = OnFlagBtnClick;
        UIEventListener.Get(tAttr.m_lstUIButton[3].gameObject).onClick = OnFlagBtnClick;

        UIEventListener.Get(tAttr.m_lstUIButton[4].gameObject).onClick = OnGuildBattleBaseBtnClick;
        UIEventListener.Get(tAttr.m_lstUIButton[5].gameObject).onClick = OnGuildBattleBaseBtnClick;
        EventDelegate.Add(tAttr.m_lstUIButton[6].onClick, ShiLiZhanMapEnterBtnOnClick);
        EventDelegate.Add(tAttr.m_lstUIButton[7].onClick, CloseDamagePanel);
    }

    #endregion

    #region UnityEngine

    /// <summary>
    /// Clears quick-exit mode, then subscribes every handler. OnDisable must unsubscribe the same
    /// delegate for each event here, or stale handlers keep firing on a disposed panel.
    /// </summary>
    void OnEnable()
    {
        m_bImmediateExit = false;

        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.ET_ReceiveSceneRank, UpdateRank);
        CEventManager.Instance.RegisterEvent(EEventType.ET_CopySceneInfoChanged, ResetGuildDefencePanel);
        CEventManager.Instance.RegisterEvent(EEventType.ET_CopySceneWinFinish, CopySceneFinish);
        CEventManager.Instance.RegisterEvent(EEventType.ET_ClickExitCopyScene, ResetExitState);
        CEventManager.Instance.RegisterEvent(EEventType.ET_OnCopySceneScoreChange, UpdateCopySceneScore);
        // A close request is routed to the exit button handler, so it shows the confirmation box
        // unless quick-exit mode is on.
        CEventManager.Instance.RegisterEvent(EEventType.ET_OnCloseCopySceneRank, OnExitBtnClick);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_OpenOrCloseExpUIBtn, OpenExpUIBtn);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_UpdateJuHunUIBtn, UpdateJuHunUIBtn);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateTowerNum, UpdateTowerNum);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateDingShenCost, UpdateDingShenCost);
        CEventManager.Instance.RegisterEvent(EEventType.ET_RecvCopySceneSaverResult, CloseAllPanel);
        // Base HP, flag HP and point changes all redraw through UpdateBaseHp, which reads the
        // current values from GuildManager and ignores the event's contents.
        CEventManager.Instance.RegisterEvent(EEventType.ET_MainGuildBattleBaseHpChange, UpdateBaseHp);
        CEventManager.Instance.RegisterEvent(EEventType.ET_MainGuildBattleFlagHpChange, UpdateBaseHp);
        CEventManager.Instance.RegisterEvent(EEventType.ET_MainGuildBattlePointChange, UpdateBaseHp);
        CEventManager.Instance.RegisterEvent(EEventType.ET_ReceiveDamageRankFinish, ShowBestDamagePanel);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_ShowDamageRankPanel, ShowDamageRankPanel);

        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_SetQuickExitScene, SetQuickExitScene);

    }

    /// <summary>
    /// Mirrors OnEnable, then CleanUp resets rank data, timers, flags and buttons so a later
    /// re-enable starts from a blank panel.
    /// </summary>
    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.ET_ReceiveSceneRank, UpdateRank);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateDingShenCost, UpdateDingShenCost);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateTowerNum, UpdateTowerNum);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_CopySceneInfoChanged, ResetGuildDefencePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_CopySceneWinFinish, CopySceneFinish);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_ClickExitCopyScene, ResetExitState);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCopySceneScoreChange, UpdateCopySceneScore);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCloseCopySceneRank, OnExitBtnClick);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_OpenOrCloseExpUIBtn,OpenExpUIBtn);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_UpdateJuHunUIBtn, UpdateJuHunUIBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RecvCopySceneSaverResult, CloseAllPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_MainGuildBattleBaseHpChange, UpdateBaseHp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_MainGuildBattleFlagHpChange, UpdateBaseHp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_MainGuildBattlePointChange, UpdateBaseHp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_ReceiveDamageRankFinish, ShowBestDamagePanel);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ShowDamageRankPanel, ShowDamageRankPanel);

        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_SetQuickExitScene, SetQuickExitScene);
       

        CleanUp();
    }

    /// <summary>
    /// Runs the timers, label refreshes and button animation checks first. The guild defence
    /// countdown comes last because its guards return early, and placing it last keeps those early
    /// returns from skipping the other per-frame work.
    /// </summary>
    public override void Update()
    {
        UpdateAutoExit();
        UpdateFlagEffect();
        UpdateGuildBattleTimeLabel();
        UpdateStartCombat();

        if (IsOpenGuildDinner)
        {
            RefreshGuildDinnerUI();
        }

        // The animation check runs only while all three exp buttons are shown; OpenExpUIBtn and
        // InitExpCopyScene toggle them together.
        if (ButtonList[3].activeSelf && ButtonList[4].activeSelf && ButtonList[5].activeSelf)
        {
            CheckExpButtonAnimation();
        }

        if (ButtonList[10].activeSelf && ButtonList[11].activeSelf && ButtonList[12].activeSelf)
        {
            CheckSealButtonAnimation();
        }

        if (IsOpenCopySceneRank)
        {
            return;
        }
        // A negative NextTime means no countdown is running, and SetGuildDefenceNextTime has then
        // already shown fixed text instead.
        if (GuildManager.GuildDefenceBattle.NextTime < 0)
        {            
            return;
        }
        UIManager.SetLabel(NextTime, UITool.GetLeftTime(GuildManager.GuildDefenceBattle.NextTime));
    }

    #endregion

    #region Logic
    /// <summary>
    /// Toggles the dinner panel. Reopening refreshes it at once, and Update then keeps refreshing
    /// it for as long as RefreshGuildDinnerUI leaves the flag true.
    /// </summary>
    public void OnGuildDinnerBtnClick()
    {
        IsOpenGuildDinner = !IsOpenGuildDinner;
        GuildDinnerInfoPanel.SetActive(IsOpenGuildDinner);
        if(IsOpenGuildDinner)
        {
            RefreshGuildDinnerUI();
        }
    }
    /// <summary>
    /// Hides all buttons, then visits every Tab_MarrySceneInfo row. For each non-null row it shows
    /// the rank panel and fires ET_MarryShangHuaUI, so the event fires once per row. When the
    /// current time falls in a row's window, it stores that row's end time for today; a later
    /// matching row overwrites an earlier one.
    /// </summary>
    public  void InitMarryInfo()
    {
        for (int i = 0; i < ButtonList.Length; i++)
            ButtonList[i].SetActive(false);

        var dataList = DataInstance<Tab_MarrySceneInfo>.Instance.GetData().GetEnumerator();

        while(dataList.MoveNext())
        {
            Tab_MarrySceneInfo marrySceneInfo = dataList.Current.Value;

            if (marrySceneInfo == null)
                continue;

            CopySceneRank.SetActive(true);

            // Multiplying by 10000 turns milliseconds into 100-nanosecond ticks, so CurServerTime
            // is read as milliseconds counted from DateTime's year-one origin.
            DateTime curTimeTemp = new DateTime(ServerTimeHelper.CurServerTime * 10000);

            // Packs the time of day as HHMMSS to compare with the table's StartTime and EndTime.
            // For example, 14:05:30 gives 140530, and an EndTime of 150000 unpacks to hour 15,
            // minute 0, second 0.
            int timeToInt = curTimeTemp.Hour * 10000 + curTimeTemp.Minute * 100 + curTimeTemp.Second;

            if (timeToInt <= marrySceneInfo.EndTime && timeToInt >= marrySceneInfo.StartTime)
                GameManager.gameManager.PlayerDataPool.CurCopySceneEndTime = new DateTime(curTimeTemp.Year, curTimeTemp.Month, curTimeTemp.Day,
                    marrySceneInfo.EndTime / 10000, (marrySceneInfo.EndTime / 100) % 100, (marrySceneInfo.EndTime % 100)).Ticks;

            CEventManager.Instance.FireEvent<bool>(EEventType.ET_MarryShangHuaUI, true);
        }
    }

    /// <summary>
    /// Plays the click sound and maps the button name to a ClickType. A name that matches none of
    /// the branches only plays the sound.
    /// </summary>
    public void OnInfoBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EClientSoundConst.COMMONCLICK);
        if (go.name.Equals("FightBtn"))
        {
            OnBtnClick(ClickType.Fight);
        }
        else if (go.name.Equals("RecordBtn"))
        {
            OnBtnClick(ClickType.Record);
        }
        else if (go.name.Equals("DamageBtn"))
        {
            OnBtnClick(ClickType.Damage);
        }
        else if (go.name.Equals("ExpEncourageBtn"))
        {
            OnBtnClick(ClickType.ExpEncourage);
        }
        else if (go.name.Equals("ExpPotionBtn"))
        {
            OnBtnClick(ClickType.ExpPotion);
        }
        else if (go.name.Equals("ExpShouHuBtn"))
        {
            OnBtnClick(ClickType.ExpShouHu);
        }
        else if (go.name.Equals("JuHunBossBtn"))
        {
            OnBtnClick(ClickType.JuHunBoss);
        }
        else if (go.name.Equals("JuHunDingShenBtn"))
        {
            OnBtnClick(ClickType.JuHunDingShen);
        }
        else if (go.name.Equals("JuHunStartBtn"))
        {
            OnBtnClick(ClickType.JuHunStart);
        }
        else if (go.name.Equals("JuHunTowerBtn"))
        {
            OnBtnClick(ClickType.JuHunTower);
        }
        else if (go.name.Equals("SealEncourageBtn"))
        {
            OnBtnClick(ClickType.SealEncourage);
        }
        else if (go.name.Equals("SealPotionBtn"))
        {
            OnBtnClick(ClickType.SealPotion);
        }
        else if (go.name.Equals("SealShouHuBtn"))
        {
            OnBtnClick(ClickType.SealShouHu);
        }
        else if (go.name.Equals("DelScenePointBtn"))
        {
            OnBtnClick(ClickType.DelScenePoint);
        }
    }

    /// <summary>
    /// Keeps PlayerDataPool.IsTopRightAutoExitOnShow equal to the panel's visibility. Every show or
    /// hide of AutoExitPanel in this class goes through here to keep the two in step.
    /// </summary>
    void SetAutoExitPanelActive(bool bActive)
    {
        GameManager.gameManager.PlayerDataPool.IsTopRightAutoExitOnShow = bActive;
        AutoExitPanel.SetActive(bActive);
    }

    /// <summary>
    /// Does nothing while a loading window is up. In normal mode it shows the scene's exit text in
    /// an OK/Cancel countdown box whose OK calls OnExitOKBtnClick. It returns quietly when the
    /// SceneClass row is missing, and logs an error and returns when ExitTextID is -1. In
    /// quick-exit mode it sends the end-of-scene request at once.
    /// </summary>
    public void OnExitBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EClientSoundConst.COMMONCLICK);
        if (LoadingWindow.IsLoading)
        {
            return;
        }
        SetAutoExitPanelActive(false);
        if (!m_bImmediateExit)
        {
            var CopySceneData = DataInstance<Shark.Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if (CopySceneData == null)
                return;            
            if (CopySceneData.ExitTextID == -1)
            {
                Debug.LogError("当看见这条报错信息说明老周配错表了，错误位置表 SceneClass ID为 " + CopySceneData.SceneID + " 的数据 ExitTextID 字段配错了!");
                return;
            }

            // The exit text key is built as "#{" + ExitTextID + "}" for the client dictionary.
            // OnExitOKBtnClick is passed as the OK action, and no cancel action is given.
            MessageBoxLogic.OpenOKCancelCountDownBox(StrDictionary.GetClientDictionaryString("#{" + CopySceneData.ExitTextID + "}"), StrDictionary.GetSimpleString(1672044) , OnExitOKBtnClick, null, NGUIText.Alignment.Left, 6);
            return;
        }

        var request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();


        // A team leader sends CancelAll and any other member sends CancelTrust. Afterwards
        // quick-exit mode is cleared, so the next click asks for confirmation again.
        if (ObjManager.Instance.MainPlayer.IsTeamLeader())
        {
            request.OptRequest = (int)EOptOnCSEnd.CancelAll;
            NetworkSystem.Instance.SendMessage(request);
        }
        else
        {
            request.OptRequest = (int)EOptOnCSEnd.CancelTrust;
            NetworkSystem.Instance.SendMessage(request);
        }
        ObjManager.Instance.MainPlayer.CancelAllMoveOpt();
        m_bImmediateExit = false;
    }

    /// <summary>
    /// Finds which flag was clicked by matching the GameObject against FlagList, and ignores
    /// unknown objects. It then auto-paths to the stored flag x and z in the running scene, and
    /// AutoPathCallBack starts auto combat. Before InitGuildDefenceUI fills FlagPosList, the target
    /// is the origin, because CleanUp zeroes every position.
    /// </summary>
    public void OnFlagBtnClick(GameObject go)
    {
        int index = -1;
        for (int i = 0; i < FlagList.Length; ++i)
        {
            if (FlagList[i].gameObject == go)
            {
                index = i;
                break;
            }
        }

        if (index < 0 || index >= FlagPosList.Length)
        {
            return ;
        }

        var param = new AutoSearchPoint(GameManager.gameManager.RunningScene, FlagPosList[index].x, FlagPosList[index].z, -1);

        GameManager.gameManager.AutoSearch.BuildPath(param, true, true, 2.0f, AutoPathCallBack);
    }

    /// <summary>
    /// Ignores its arguments; reaching the destination just switches the main player into auto
    /// combat.
    /// </summary>
    void AutoPathCallBack(params object[] param)
    {
        ObjManager.Instance.MainPlayer.EnterAutoCombat();
    }

    /// <summary>
    /// Handler for ET_ClickExitCopyScene: puts the exit button back into confirmation mode.
    /// </summary>
    void ResetExitState()
    {
        m_bImmediateExit = false;
    }

    /// <summary>
    /// Shared by the confirmation box's OK and by the auto-exit timeout. Unlike the quick-exit
    /// path, it always sends CancelTrust whether or not the player leads the team. MainPlayer is
    /// tested through Unity's object truth check before its moves are cancelled.
    /// </summary>
    public void OnExitOKBtnClick()
    {
        SetAutoExitPanelActive(false);
        var request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        request.OptRequest = (int)EOptOnCSEnd.CancelTrust;
        NetworkSystem.Instance.SendMessage(request);
        if (ObjManager.Instance.MainPlayer)
        {
            ObjManager.Instance.MainPlayer.CancelAllMoveOpt();
        }
    }

    /// <summary>
    /// Resets per-scene state: the rank list, click type, buttons, flag data and effects, exit
    /// button children, info panels and all three timers. It leaves CopySceneId,
    /// IsOpenCopySceneRank and IsOpenGuildDinner as they are, and it depends on InitAttr having
    /// allocated everything it touches.
    /// </summary>
    private void CleanUp()
    {
        m_bImmediateExit = false;
        CurClickType     = ClickType.Invalid;
        m_RankList.Clear();
        SetAllBtnActiveFalse();

        // Bounded by FlagPosList, which relies on FlagHp, FlagEffect and FlagEndTime having the
        // same length of 3. FlagEffect entries are null-checked because Dispose or a partly
        // finished Awake can leave them unset.
        for (int i = 0; i < FlagPosList.Length; ++i)
        {
            FlagHp[i] = 0;
            FlagPosList[i] = Vector3.zero;
            if (FlagEffect[i] != null)
            {
                FlagEffect[i].SetActive(false);
            }
            FlagEndTime[i] = -1;
        }
        for (int i = 0; i < ExitBtn.transform.childCount; i++)
        {
            ExitBtn.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < InfoPanelList.Length; i++)
        {
            InfoPanelList[i].SetActive(false);
        }

        AutoExitTime            = -1;
        AutoExitShowTime        = -1;

        CountDownTime         = -1;

        SetAutoExitPanelActive(false);
    }
    
    /// <summary>
    /// Does nothing if there is no Tab_CopySceneLimit row. Otherwise it picks exactly one layout,
    /// first match wins: scene 702 or CopySceneType 9 gives the exp layout, 958 gives JuHun, the
    /// money-scene flag comes next, then a positive DamageRankID shows only the damage button, and
    /// anything else gets the normal layout. A type-9 scene with a damage rank therefore still gets
    /// the exp layout, which also shows the damage button.
    /// </summary>
    public  void InitCSRankUI(int nCopySceneId)
    {
        var CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(nCopySceneId);
        if (CopySceneData == null)
            return;

        SetAllBtnActiveFalse();

        if (nCopySceneId == 702 || CopySceneData.CopySceneType == 9)
        {
            InitExpCopyScene();
        }
        else if (nCopySceneId == 958)
        {
            InitJuHunCopyScene();
        }
        else if(GameManager.gameManager.PlayerDataPool.IsInMoneyCopyScene)
        {
            InitMoneyCopyScene();
        }
        else if (CopySceneData.DamageRankID > 0)
        {
            ButtonList[2].SetActive(true);
        }
        else
        {
            InitNormalCopyScene();
        }

        CopySceneRank.SetActive(true);

        // The exit button is shown only for scenes whose IsShowMov is false.
        if (CopySceneData.IsShowMov == false)
        {
            ExitBtn.SetActive(true);
        }
        else
        {
            ExitBtn.SetActive(false);
        }

        GuildDefenceCoolDown.SetActive(false);
        CopySceneId = nCopySceneId;
        IsOpenCopySceneRank = true;
        // Asks the UIGrid to lay out the buttons again on its next update, after the SetActive
        // calls above have changed which ones are visible.
        BtnList.repositionNow = true;
        for (int i = 0; i < FlagList.Length; i++)
        {
            FlagList[i].gameObject.SetActive(false);
        }
    }
    void InitMoneyCopyScene()
    {

    }


    /// <summary>
    /// Same pattern as InitExpCopyScene but for the seal buttons in slots 10 to 12. The hint
    /// markers and the potion count it reads are the Exp ones.
    /// </summary>
    void InitSealCopyScene()
    {
        ExpHint.SetActive(true);
        ButtonList[10].SetActive(true);
        ButtonList[11].SetActive(true);
        ButtonList[12].SetActive(true);
        ButtonList[2].SetActive(true);
        ExpEncourageHint.SetActive(true);
        if (GameManager.gameManager.PlayerDataPool.ExpCSData.ExpPotion > 0)
            ExpPotionHint.SetActive(false);
        else
            ExpPotionHint.SetActive(true);

        ExpShouHuHint.SetActive(ExpCopySceneStageUILogic.GetEquipedShouHuExpRate() == 0);
    }
    /// <summary>
    /// Shows the three exp buttons and the damage button. The encourage hint is always shown, the
    /// potion hint only while ExpPotion is 0 or below, and the ShouHu hint only while no ShouHu
    /// rate is equipped. CheckExpButtonAnimation later hides each hint once its condition is met.
    /// </summary>
    void InitExpCopyScene()
    {
        ExpHint.SetActive(true);
        ButtonList[3].SetActive(true);
        ButtonList[4].SetActive(true);
        ButtonList[5].SetActive(true);
        ButtonList[2].SetActive(true);
        ExpEncourageHint.SetActive(true);

        if (GameManager.gameManager.PlayerDataPool.ExpCSData.ExpPotion > 0)
            ExpPotionHint.SetActive(false);
        else
            ExpPotionHint.SetActive(true);

        ExpShouHuHint.SetActive(ExpCopySceneStageUILogic.GetEquipedShouHuExpRate() == 0);
    }

    /// <summary>
    /// The three Update calls come first, so the effect settings after them override what
    /// UpdateTowerNum did to m_TowerEff and m_StartEff.
    /// </summary>
    void InitJuHunCopyScene()
    {
        UpdateTowerNum();
        UpdateCopySceneScore();
        UpdateDingShenCost();
        m_TowerEff.SetActive(true);
        m_BossEff.SetActive(false);
        m_StartEff.SetActive(false);

        // Arms the start countdown only while the start button is hidden. Through InitCSRankUI
        // that is always the case, because SetAllBtnActiveFalse has just run. For example, at
        // Time.time 30 the deadline is 151 and the label starts at 02:01.
        if (!ButtonList[6].activeSelf)
            CountDownTime = Time.time + 121;

        ButtonList[8].SetActive(true);
        ButtonList[7].SetActive(true);
        ButtonList[6].SetActive(true);
        ButtonList[9].SetActive(true);
    }

    void InitNormalCopyScene()
    {
    }

    /// <summary>
    /// Event handler that shows or hides the three exp buttons together, which also switches the
    /// per-frame animation check in Update on or off.
    /// </summary>
    void OpenExpUIBtn(bool bActive)
    {
        ButtonList[3].SetActive(bActive);
        ButtonList[4].SetActive(bActive);
        ButtonList[5].SetActive(bActive);
    }

    /// <summary>
    /// The label shows the towers still to build as "x" + (10 - built); 7 built gives "x3". Once 10
    /// or more are built, the tower button is hidden and the start effect is shown. In every case
    /// the tower effect is switched off.
    /// </summary>
    public void UpdateTowerNum()
    {
        m_TowerEff.SetActive(false);
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunTowerNum) < 10)
        {
            m_TowerNum.text = "x" + (10 - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunTowerNum)).ToString();
        }
        else
        {
            m_TowerNum.text = "x" + (10 - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunTowerNum)).ToString();
            ButtonList[9].SetActive(false);
            m_StartEff.SetActive(true);
        }
    }

    public void UpdateDingShenCost()
    {
        // Cost is (uses so far + 1) × 50, so after 2 uses the label reads 150.
        // JuHunDingShenBtnOnClick uses the same formula in its prompt.
        m_DingShenCost.text = ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunDingShenNum) + 1) * 50).ToString();
    }

    /// <summary>
    /// Copies the JuHun score mission value into the score label; it is also the
    /// ET_OnCopySceneScoreChange handler.
    /// </summary>
    public void UpdateCopySceneScore()
    {
        int nScore = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunCopySceneScore);
        m_CopySceneScore.text = nScore.ToString();
    }

    /// <summary>
    /// On the first battle signal while the start button is still visible, hides it and lights the
    /// boss effect. A hidden start button is what OnBtnClick checks before allowing the boss and
    /// DingShen actions. The score is refreshed on every call.
    /// </summary>
    void UpdateJuHunUIBtn(bool IsBattle)
    {
        if (IsBattle && ButtonList[6].activeSelf)
        {
            ButtonList[6].SetActive(false);
            m_BossEff.SetActive(true);
        }
        UpdateCopySceneScore();
    }

    /// <summary>
    /// Polled every frame while the exp buttons are shown. Each button's Animator is enabled while
    /// its resource is lacking (potion count 0, buff below 10, no ShouHu rate) and disabled once it
    /// is met. On disabling, the "kongzhi" child's rotation is reset and the button's hint is
    /// hidden. The isActiveAndEnabled tests keep each state change to a single frame; a Buff above
    /// 10 matches neither test and leaves that animator as it is.
    /// </summary>
    void CheckExpButtonAnimation()
    {
        var expCSData = GameManager.gameManager.PlayerDataPool.ExpCSData;

        if (expCSData.ExpPotion == 0 && !(ExpPotion.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpPotion.GetComponent<Animator>()).enabled = true;
        }
        if (expCSData.ExpPotion > 0 && (ExpPotion.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpPotion.GetComponent<Animator>()).enabled = false;

            //回到动画起始点
            ExpPotion.transform.Find("kongzhi").transform.rotation = new Quaternion(0, 0, 0, 0);
            ExpPotionHint.SetActive(false);
        }
        if (expCSData.Buff < 10 && !(ExpEncourage.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpEncourage.GetComponent<Animator>()).enabled = true;
        }
        if (expCSData.Buff == 10 && (ExpEncourage.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpEncourage.GetComponent<Animator>()).enabled = false;

            //回到动画起始点
            ExpEncourage.transform.Find("kongzhi").transform.rotation = new Quaternion(0, 0, 0, 0);
            ExpEncourageHint.SetActive(false);
        }

        int nShouHuLevel = ExpCopySceneStageUILogic.GetEquipedShouHuExpRate();
        if (nShouHuLevel == 0 && !(ExpShouHu.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpShouHu.GetComponent<Animator>()).enabled = true;
        }
        if (nShouHuLevel > 0 && (ExpShouHu.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpShouHu.GetComponent<Animator>()).enabled = false;

            //回到动画起始点
            ExpShouHu.transform.Find("kongzhi").transform.rotation = new Quaternion(0, 0, 0, 0);
            ExpShouHuHint.SetActive(false);
        }
    }

    /// <summary>
    /// The same polling pattern, driven by SealCSData for the potion and encourage buttons. The
    /// hint objects it hides and the whole ShouHu check use the Exp widgets.
    /// </summary>
    void CheckSealButtonAnimation()
    {
        var sealCSData = GameManager.gameManager.PlayerDataPool.SealCSData;

        if (sealCSData.ExpPotion == 0 && !(SealPotion.GetComponent<Animator>().isActiveAndEnabled))
        {
            (SealPotion.GetComponent<Animator>()).enabled = true;
        }
        if (sealCSData.ExpPotion > 0 && (SealPotion.GetComponent<Animator>().isActiveAndEnabled))
        {
            (SealPotion.GetComponent<Animator>()).enabled = false;

            //回到动画起始点
            SealPotion.transform.Find("kongzhi").transform.rotation = new Quaternion(0, 0, 0, 0);
            ExpPotionHint.SetActive(false);
        }
        if (sealCSData.Buff < 10 && !(SealEncourage.GetComponent<Animator>().isActiveAndEnabled))
        {
            (SealEncourage.GetComponent<Animator>()).enabled = true;
        }
        if (sealCSData.Buff == 10 && (SealEncourage.GetComponent<Animator>().isActiveAndEnabled))
        {
            (SealEncourage.GetComponent<Animator>()).enabled = false;

            //回到动画起始点
            SealEncourage.transform.Find("kongzhi").transform.rotation = new Quaternion(0, 0, 0, 0);
            ExpEncourageHint.SetActive(false);
        }

        int nShouHuLevel = ExpCopySceneStageUILogic.GetEquipedShouHuExpRate();
        if (nShouHuLevel == 0 && !(ExpShouHu.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpShouHu.GetComponent<Animator>()).enabled = true;
        }
        if (nShouHuLevel > 0 && (ExpShouHu.GetComponent<Animator>().isActiveAndEnabled))
        {
            (ExpShouHu.GetComponent<Animator>()).enabled = false;

            //回到动画起始点
            ExpShouHu.transform.Find("kongzhi").transform.rotation = new Quaternion(0, 0, 0, 0);
            ExpShouHuHint.SetActive(false);
        }
    }

    /// <summary>
    /// Sets up the guild battle layout. CopySceneId 500 turns on the per-frame battle timer in
    /// Update. The host-side string is chosen by comparing the player's guild id with the red guild
    /// GUID, formatted into #{14032}, then shown as a tip and added to the local system chat. Base
    /// HP and the timer are drawn at once instead of waiting for the first event or frame.
    /// </summary>
    public void InitGBRankUI()
    {
        SetAllBtnActiveFalse();
        CopySceneRank.SetActive(true);
        ExitBtn.SetActive(true);
        CopySceneId = 500;
        BaseRed.gameObject.SetActive(true);
        BaseBlue.gameObject.SetActive(true);
        m_shilizhanMapEnterBtn.SetActive(true);
        GuildBattleTime.SetActive(true);
        IsOpenCopySceneRank = true;
        BtnList.repositionNow = true;
        string hostGuildStr = GameManager.gameManager.PlayerDataPool.GuildId == GuildManager.GuildBattle.RedGuildGuid ? StrDictionary.GetSimpleString(1672045) : StrDictionary.GetSimpleString(1672046);
        hostGuildStr = StrDictionary.GetClientDictionaryString("#{14032}", hostGuildStr);
        MessageTipManager.ShowTips(hostGuildStr);
        GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.ECT_System, hostGuildStr);
        UpdateBaseHp();
        UpdateGuildBattleTimeLabel();
    }

    /// <summary>
    /// CleanUp runs first, so the quick-exit flag set at the end is not wiped. Slot 13 is shown for
    /// either of the two scene kinds Utils checks, and the damage button for scene class 601.
    /// Reposition lays the grid out immediately rather than on its next update.
    /// </summary>
    public void InitBossScenePanel()
    {
        CleanUp();
        SetAllBtnActiveFalse();
        CopySceneRank.SetActive(true);
        ExitBtn.SetActive(true);
        if (Utils.IsInYiLuoZhanJing(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
        {
            ButtonList[13].SetActive(true);
        }
        if (Utils.IsInShenShiKuangMai(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
        {
            ButtonList[13].SetActive(true);
        }
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 601)
        {
            ButtonList[2].SetActive(true);
        }

        BtnList.Reposition();
        m_bImmediateExit = CanQuickLeaveScene();
        
    }

    void OnDelScenePointBtnClick()
    {
        BossData.RequestDelScenePoint();
    }

    /// <summary>
    /// Checks run in order. Scene class 100 always allows quick exit; MoXiangYa scenes and classes
    /// 120 to 123 never do. Any other scene allows it only when no Tab_WorldBoss row has that
    /// SceneID, so a scene with a world boss row gives false.
    /// </summary>
    bool CanQuickLeaveScene()
    {
        var iSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        var iVipLv = GameManager.gameManager.PlayerDataPool.VipLvl;

        if (iSceneId == 100)
        {
            return true;
        }

        if (Utils.IsInMoXiangYa(iSceneId))
        {
            return false;
        }

        if (iSceneId == 120
         || iSceneId == 121
         || iSceneId == 122
         || iSceneId == 123)
        {
            return false;
        }

        Tab_WorldBoss _bossData = null;
        foreach (var item in DataInstance<Tab_WorldBoss>.Instance.GetData())
        {
            if (item.Value.SceneID == iSceneId)
            {
                _bossData = item.Value;
                break;
            }
        }

        return _bossData == null;
    }

    void SetQuickExitScene(bool bActive)
    {
        m_bImmediateExit = bActive;
    }

    /// <summary>
    /// Forces the damage button visible at local x = -80. If ranks exist, opens the damage panel
    /// through OnBtnClick and then sets its visibility to !IsActive directly. Because OnBtnClick
    /// toggles, a second call while Damage is current leaves CurClickType at Invalid even though
    /// this method still sets the panel's visibility. When IsActive is false, it also schedules the
    /// 10-second close.
    /// </summary>
    public void ShowDamageRankPanel(bool IsActive)
    {
        ButtonList[2].SetActive(true);
        ButtonList[2].transform.localPosition = new Vector3(-80, 0, 0);
        if (m_RankList.Count > 0)
        {
            OnBtnClick(ClickType.Damage);
            InfoPanelList[2].SetActive(!IsActive);
        }

        if (!IsActive)
        {
            StartCoroutineManager.inst.StartCoroutine(CloseDamageRankPanel());
        }
    }

    /// <summary>
    /// Runs on the shared StartCoroutineManager with no handle kept, so it cannot be cancelled. Ten
    /// seconds later it hides the damage button and panel and empties m_RankList, whatever has
    /// happened in between.
    /// </summary>
    IEnumerator CloseDamageRankPanel()
    {
        yield return new WaitForSeconds(10f);
        ButtonList[2].SetActive(false);
        InfoPanelList[2].SetActive(false);
        m_RankList.Clear();
    }


    /// <summary>
    /// Draws the red base, then the blue one, skipping any missing child. Each "Hp" bar shows
    /// clamp01(hp / 100): 45 gives 0.45, 150 gives 1, and -5 gives 0. Each base's "WuDi" marker
    /// depends on the opposing side's points being below MaxPoint. The "Name" label uses string
    /// 1672047 for the player's own side and 1672048 for the other.
    /// </summary>
    public void UpdateBaseHp()
    {
        bool IsHostGuildRed = GameManager.gameManager.PlayerDataPool.GuildId == GuildManager.GuildBattle.RedGuildGuid;
        int hp = GuildManager.GuildBattle.RedHp;
        Transform hostTrans = BaseRed.transform;
        Transform trans = hostTrans.Find("Hp");
        if (trans != null)
        {
            UIProgressBar progress = trans.GetComponent<UIProgressBar>();
            if (progress != null)
            {
                progress.Set(Mathf.Clamp01(hp / 100.0f), true);
            }
        }

        trans = hostTrans.Find("WuDi");
        if (trans != null)
        {
            trans.gameObject.SetActive(GuildManager.GuildBattle.BluePoint < GuildManager.GuildBattle.MaxPoint);
        }

        trans = hostTrans.Find("Name");
        if (trans != null)
        {
            UIManager.SetLabel(trans.GetComponent<UILabel>(), IsHostGuildRed ? StrDictionary.GetSimpleString(1672047) : StrDictionary.GetSimpleString(1672048));
        }

        hp = GuildManager.GuildBattle.BlueHp;
        hostTrans = BaseBlue.transform;
        trans = hostTrans.Find("Hp");
        if (trans != null)
        {
            UIProgressBar progress = trans.GetComponent<UIProgressBar>();
            if (progress != null)
            {
                progress.Set(Mathf.Clamp01(hp / 100.0f), true);
            }
        }

        trans = hostTrans.Find("WuDi");
        if (trans != null)
        {
            trans.gameObject.SetActive(GuildManager.GuildBattle.RedPoint < GuildManager.GuildBattle.MaxPoint);
        }

        trans = hostTrans.Find("Name");
        if (trans != null)
        {
            UIManager.SetLabel(trans.GetComponent<UILabel>(), !IsHostGuildRed ? StrDictionary.GetSimpleString(1672047) : StrDictionary.GetSimpleString(1672048));
        }
    }

    /// <summary>
    /// Runs every frame but only for the guild battle layout, which sets CopySceneId to 500.
    /// </summary>
    private void UpdateGuildBattleTimeLabel()
    {
        if (CopySceneId != 500)
        {
            return;
        }
        string leftTime = UITool.GetLeftTime(GuildManager.GuildBattle.EndTime);
        UIManager.SetLabel(GuildBattleTimeLabel, leftTime);
    }

    /// <summary>
    /// Client config rows 2019 and 2020 give the red base's x and z, and rows 2021 and 2022 give
    /// the blue base's; the player is then moved there through MiniMapData. Clicks on any other
    /// object are ignored.
    /// </summary>
    public void OnGuildBattleBaseBtnClick(GameObject go)
    {
        if (go == BaseRed.gameObject)
        {
            float x = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2019).Param;
            float z = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2020).Param;
            GameManager.gameManager.PlayerDataPool.MiniMapData.StartShiLiMoveTo(x, z);
        }
        else if (go == BaseBlue.gameObject)
        {
            float x = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2021).Param;
            float z = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2022).Param;
            GameManager.gameManager.PlayerDataPool.MiniMapData.StartShiLiMoveTo(x, z);
        }
    }

    /// <summary>
    /// Shows the damage button and all three flags. Clearing IsOpenCopySceneRank turns on the
    /// defence countdown in Update and the flag effect expiry; clearing IsOpenGuildDinner stops the
    /// dinner polling. Flag HP is copied before ResetGuildDefencePanel runs, so InitFlagHp sees no
    /// drop and no hit effects play on the first load. GuildDefenceBattle's position and HP lists
    /// must hold at least three entries.
    /// </summary>
    public void InitGuildDefenceUI()
    {
        SetAllBtnActiveFalse();
        m_bImmediateExit = false; 
        CopySceneRank.SetActive(true);
        ExitBtn.SetActive(true);
        ButtonList[2].SetActive(true);
        for (int i = 0; i < FlagList.Length; i++)
        {
            FlagList[i].gameObject.SetActive(true);
        }
        IsOpenCopySceneRank = false;
        IsOpenGuildDinner = false;

        for (int i = 0; i < FlagHp.Length; ++i)
        {
            FlagPosList[i] = new Vector3(GuildManager.GuildDefenceBattle.FlagPosX[i], 0, GuildManager.GuildDefenceBattle.FlagPosZ[i]);
            FlagHp[i]      = GuildManager.GuildDefenceBattle.FlagHp[i];

        } 
        ResetGuildDefencePanel();
        BtnList.repositionNow = true;
    }

    /// <summary>
    /// Also the ET_CopySceneInfoChanged handler: refreshes the countdown text, merges new flag HP,
    /// then redraws the flags.
    /// </summary>
    private void ResetGuildDefencePanel()
    {
        SetGuildDefenceNextTime();
        InitFlagHp(GuildManager.GuildDefenceBattle.FlagHp);
        InitFlagHpPanel();
    }

    /// <summary>
    /// Reads up to LifeBarDefine.FlagPointMaxCount entries and stops early on a shorter list.
    /// Negative HP is clamped to 0. A drop that leaves the flag alive plays its hit effect for 1.5
    /// seconds: going from 80 to 60 arms the effect, while going to 0 plays none and only greys the
    /// flag.
    /// </summary>
    private void InitFlagHp(List<int> list)
    {
        for (int i = 0; i < (int)LifeBarDefine.FlagPointMaxCount; ++i)
        {
            if (i >= list.Count)
            {
                break;
            }

            int hp = Mathf.Max(0, list[i]);
            if (hp < FlagHp[i] && hp > 0)
            {
                FlagEndTime[i] = Time.time + 1.5f;
                if (!FlagEffect[i].activeSelf)
                {
                    FlagEffect[i].SetActive(true);
                }
            }
            FlagHp[i] = hp;
        }
        InitFlagHpPanel();
    }

    /// <summary>
    /// Does nothing while IsOpenCopySceneRank is true. Otherwise it hides each flag effect whose
    /// end time has passed and disarms it with -1.
    /// </summary>
    private void UpdateFlagEffect()
    {
        if (IsOpenCopySceneRank || IsOpenCopySceneRank)
        {
            return;
        }
        for (int i = 0; i < FlagEndTime.Length; i++)
        {
            if (FlagEndTime[i]<0)
            {
                continue;
            }
            if (FlagEndTime[i] < Time.time)
            {
                FlagEffect[i].SetActive(false);
                FlagEndTime[i] = -1;
            }
        }
    }

    /// <summary>
    /// Swaps the rank panel for the dinner panel and turns on polling. The next Update's
    /// RefreshGuildDinnerUI may hide it again if no countdown applies.
    /// </summary>
    public void InitGuildDinnerUI()
    {
        CopySceneRank.SetActive(false);
        GuildDinner.SetActive(true);
        IsOpenCopySceneRank = false;
        IsOpenGuildDinner = true;

        
    }

    /// <summary>
    /// Hides the panel and stops polling when the player has no guild or the guild container is
    /// null. The countdown is shown only when the guild's Dinner count has reached the maximum (row
    /// 1's Foods, or 100 with no row), the dinner mission date matches today in YYMMDD form, and
    /// activity 28's first window lasts exactly 20 minutes and contains the current time.
    /// </summary>
    void RefreshGuildDinnerUI()
    {
        if (GameManager.gameManager.PlayerDataPool.GuildId <= 0 || GameManager.gameManager.GuildManager.m_GuildContainerForMem == null)
        {
            GuildDinner.SetActive(false);
            IsOpenGuildDinner = false;
            return;
        }
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        int nTime = (curTime.Year % 100) * 10000 + curTime.Month * 100 + curTime.Day;
        int nFoodMaxCount = 100;      //最大宴席数目
        var GuildFoodData = DataInstance<Tab_GuildFoodBox>.Instance.GetDataById(1);
        if (GuildFoodData != null)
        {
            nFoodMaxCount = GuildFoodData.Foods;
        }
        if ((GameManager.gameManager.GuildManager.CurGuild.Dinner >= nFoodMaxCount)
            && (nTime == GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_GuildDinner)))//公会宴席已满
        {
            var tabActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(28);
            if (tabActivity != null)
            {
                // OpenTimeList and EndTimeList hold times packed as HHMM, so 2005 splits into hour
                // 20 and minute 5.
                int sHour = tabActivity.OpenTimeList[0] / 100;
                int sMin = tabActivity.OpenTimeList[0] - (sHour * 100);
                int eHour = tabActivity.EndTimeList[0] / 100;
                int eMin = tabActivity.EndTimeList[0] - (eHour * 100);
                DateTime sTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, sHour, sMin, 0);
                DateTime eTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, eHour, eMin, 0);
                if (((eTime - sTime).TotalMinutes == 20) && curTime >= sTime && curTime <= eTime)
                {
                    GuildDinner.SetActive(true);
                    IsOpenGuildDinner = true;
                    // The 20-minute window is split into 5-minute stages, each with its own text
                    // key (stage + 10222). For a 20:00 start and a 20:07:15 current time: 7
                    // minutes gives stage 2, key #{10224}, nSec 45 and nMin 10 - 7 - 1 = 2, so the
                    // label shows "2:45". Seconds below 10 are padded, as in "2:05".
                    int nStage = (curTime - sTime).Minutes / 5 + 1;
                    string StrCode = "#{" + (nStage + 10222) + "}";
                    int nSec = 60 - curTime.Second;
                    int nMin = (5 * nStage) - ((curTime - sTime).Minutes) - 1;
                    if (nSec == 0)
                        nMin++;
                    if (nSec >= 10)
                        GuildDinnerLabel.text = StrDictionary.GetClientDictionaryString(StrCode, nMin + ":" + nSec);
                    else
                        GuildDinnerLabel.text = StrDictionary.GetClientDictionaryString(StrCode, nMin + ":0" + nSec);
                    return;
                }
                GuildDinner.SetActive(false);
                IsOpenGuildDinner = false;
            }
        }
        else
        {
            GuildDinner.SetActive(false);
            IsOpenGuildDinner = false;
        }
    }

    /// <summary>
    /// Always closes every info panel first. Damage toggles: a second press leaves all panels
    /// closed with CurClickType Invalid. In running scene 601 it opens UI 445 and returns, leaving
    /// CurClickType at Damage. The exp and seal actions hide their hint and open UI 241 or 425,
    /// whose load callback fires the activity-open event. The ShouHu actions show tip 1669154
    /// instead once a ShouHu rate is equipped.
    /// </summary>
    void OnBtnClick(ClickType type)
    {
        ClearAllPanel();
        ClickType preType = CurClickType;
        CurClickType = type;
        int nType = (int)type;
        switch (CurClickType)
        {
            case ClickType.Damage:
                {
                    if (preType != CurClickType)
                    {
                        if (GameManager.gameManager.RunningScene == 601)
                        {
                            UIManager.ShowUI(445, null);
                            return;
                        }
                        // Only Damage reaches here, and its value 2 is within the three info
                        // panels.
                        if (nType >= 0 && nType < InfoPanelList.Length)
                            InfoPanelList[nType].SetActive(true);
                        InitDamagePanel();
                    }
                    else
                        CurClickType = ClickType.Invalid;
                    break;
                }
            case ClickType.ExpEncourage:
                {
                    ExpEncourageHint.SetActive(false);
                    UIManager.ShowUI(241, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenActivityByID, (int)AwardFromActivityType.ExpCopyScene);
                    });
                    break;
                }
            case ClickType.ExpPotion:
                {
                    ExpPotionHint.SetActive(false);
                    UIManager.ShowUI(241, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenActivityByID, (int)AwardFromActivityType.OpenByDrugBtn);
                    });
                    break;
                }
            case ClickType.ExpShouHu:
                {
                    ExpShouHuHint.SetActive(false);
                    if (ExpCopySceneStageUILogic.GetEquipedShouHuExpRate() > 0)
                    {
                        MessageTipManager.ShowTips(1669154);
                        return;
                    }
                    UIManager.ShowUI(241, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenActivityByID, (int)AwardFromActivityType.OpenByShouHuBtn);
                    });
                    break;
                }
            case ClickType.JuHunBoss:
                {
                    m_BossEff.SetActive(false);
                    // The boss and DingShen actions are allowed only once the start button has
                    // been hidden by UpdateJuHunUIBtn; before that a tip is shown instead.
                    if (!ButtonList[6].activeSelf)
                    {
                        UIManager.ShowUI(325, null);
                    }
                    else
                    {
                        MessageTipManager.ShowTips(86013);
                    }
                    Debug.LogError("boss...");
                    break;
                }
            case ClickType.JuHunDingShen:
                {
                    if (!ButtonList[6].activeSelf)
                    {
                        Debug.LogError("定身...");
                        JuHunDingShenBtnOnClick();
                    }
                    else
                    {
                        MessageTipManager.ShowTips(86015);
                    }
                    break;
                }
            case ClickType.JuHunStart:
                {
                    Debug.LogError("开始...");
                    JuHunStartBattleBtnOnClick();
                    break;
                }
            case ClickType.JuHunTower:
                {
                    BuildTower();
                    break;
                }
            case ClickType.SealEncourage:
                {
                    ExpEncourageHint.SetActive(false);
                    UIManager.ShowUI(425, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenTeamActivityById, (int)AwardFromActivityType.SealCopyScene); ;
                    });
                    break;
                }
            case ClickType.SealPotion:
                {
                    ExpPotionHint.SetActive(false);
                    UIManager.ShowUI(425, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenTeamActivityById, (int)AwardFromActivityType.OpenByDrugBtn);
                    });
                    break;
                }
            case ClickType.SealShouHu:
                {
                    ExpShouHuHint.SetActive(false);
                    if (ExpCopySceneStageUILogic.GetEquipedShouHuExpRate() > 0)
                    {
                        MessageTipManager.ShowTips(1669154);
                        return;
                    }
                    UIManager.ShowUI(425, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenTeamActivityById, (int)AwardFromActivityType.OpenByShouHuBtn);
                    });
                    break;
                }
            case ClickType.DelScenePoint:
                {
                    OnDelScenePointBtnClick();
                }
                break;
        }
    }

    /// <summary>
    /// Scans Tab_SceneGroupPoint rows 900 to 927 and skips any whose tower bit (i - 899, so 1 to
    /// 28) is already set. It picks the point nearest to the player and auto-paths there with a
    /// server socket scene change. Row 903, for example, tests bit 4 (mask 16). If every tower is
    /// built or no row exists, nothing happens.
    /// </summary>
    public  void    BuildTower()
    {
        m_TowerEff.SetActive(false);
        float distance = 100000000;
        int nIndex = -1;
        for (int i = 900; i <= 927; ++i)
        {
            var _pointData = DataInstance<Tab_SceneGroupPoint>.Instance.GetDataById(i);
            if (_pointData != null && GetTowerType(i- 899))
            {
                float temp = Vector3.Distance(Singleton<ObjManager>.GetInstance().MainPlayer.Position, new Vector3(_pointData.PosX, 0, _pointData.PosZ));
                if (distance > temp)
                {
                    nIndex = i;
                    distance = temp;
                }
            }
        }
        if (nIndex != -1)
        {
            var data = DataInstance<Tab_SceneGroupPoint>.Instance.GetDataById(nIndex);
            if (data  != null)
            {
                var param = new AutoSearchPoint(data.SceneID , data.PosX, data.PosZ,-1);
                param.ChangeSenceType = ChangeSence.ChangeServerSocket;
                GameManager.gameManager.AutoSearch.BuildPath(param , false, false, 2.0f);
            }
        }

    }

    /// <summary>
    /// Returns true when bit Index of the tower state is clear, meaning that tower is not built
    /// yet. With state 6 (bits 1 and 2), Index 1 gives false and Index 3 gives true.
    /// </summary>
    public bool  GetTowerType(int Index)
    {
        if((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunTowerState) &(1 << Index))== 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the DingShen cost, with the same formula as the label, in an OK/Cancel box; only OK
    /// sends the request through StartDingShen.
    /// </summary>
    public void JuHunDingShenBtnOnClick()
    {
        int DingSheng = (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunDingShenNum) + 1) * 50;
        MessageBoxLogic.OpenOKCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{86012}", DingSheng), null, StartDingShen);
    }

    public void StartDingShen()
    {
        var askData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
        askData.AskType = (int)EJuHunCopySceneAskType.DingShenScene;
        NetworkSystem.Instance.SendMessage(askData);
    }

    /// <summary>
    /// Enters auto combat before any prompt. While towers remain (10 - built &gt; 0), it asks for
    /// confirmation with that count and OK leads to StartAdd2. With none left it calls StartAdd at
    /// once. Both paths light the boss effect and send the same AddToBossScene request; StartAdd2
    /// also shows tip 86004.
    /// </summary>
    public void JuHunStartBattleBtnOnClick()
    {
        ObjManager.Instance.MainPlayer.EnterAutoCombat();

        int nNum = 10 - (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunTowerNum));
        if (nNum > 0)
        {
            MessageBoxLogic.OpenOKCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{86003}", nNum), null, StartAdd2);
        }
        else
        {
            StartAdd();
        }
    }

    public void StartAdd()
    {
        m_BossEff.SetActive(true);

        var askData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
        askData.AskType = (int)EJuHunCopySceneAskType.AddToBossScene;
        NetworkSystem.Instance.SendMessage(askData);
    }

    public void StartAdd2()
    {
        MessageTipManager.ShowTips(86004);
        m_BossEff.SetActive(true);

        var askData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
        askData.AskType = (int)EJuHunCopySceneAskType.AddToBossScene;
        NetworkSystem.Instance.SendMessage(askData);
    }



    /// <summary>
    /// Hides the panels but keeps CurClickType, so OnBtnClick can still compare against the
    /// previous choice.
    /// </summary>
    void ClearAllPanel()
    {
        for (int i = 0; i < InfoPanelList.Length; i++)
        {
            InfoPanelList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Also resets CurClickType, so after a copy-scene result the next Damage press opens the panel
    /// instead of toggling it closed.
    /// </summary>
    void CloseAllPanel()
    {
        ClearAllPanel();
        CurClickType = ClickType.Invalid;
    }

    /// <summary>
    /// Hides every button, flag, base, hint and timer object that the scene layouts switch on. It
    /// does not touch ExitBtn, CopySceneRank, ExpHint or the JuHun effects, which the Init methods
    /// set themselves.
    /// </summary>
    void SetAllBtnActiveFalse()
    {
        for (int i = 0; i < ButtonList.Length; i++)
        {
            ButtonList[i].SetActive(false);
        }
        for (int i = 0; i < FlagList.Length; i++)
        {
            FlagList[i].gameObject.SetActive(false);
        }
        m_shilizhanMapEnterBtn.SetActive(false);
        BaseRed.gameObject.SetActive(false);
        BaseBlue.gameObject.SetActive(false);
        ExpPotionHint.gameObject.SetActive(false);
        ExpEncourageHint.gameObject.SetActive(false);
        ExpShouHuHint.gameObject.SetActive(false);
        GuildDefenceCoolDown.SetActive(false);
        GuildBattleTime.SetActive(false);
    }

    /// <summary>
    /// Reuses RecordList's existing rows by index, instantiates RecordItem when there are more
    /// ranks than rows, and hides the leftover rows. For example, 5 ranks with 3 rows reuses 3 and
    /// creates 2, and a later list of 2 hides the other 3. Each field is written only when its
    /// Specified flag is set, so a reused row can keep a stale value for an unset field.
    /// </summary>
    private void InitRecordPanel()
    {
        Transform trans = null, iconTrans = null;
        UISprite sprite = null;
        UILabel label = null;
        int num = 0;
        for (int i = 0; i < m_RankList.Count; i++)
        {
            GameObject go = null;
            if (i < RecordList.transform.childCount)
            {
                go = RecordList.transform.GetChild(i).gameObject;
                go.SetActive(true);
                iconTrans = go.transform;
            }
            if (go == null)
            {
                go = Object.Instantiate(RecordItem) as GameObject;
                iconTrans = go.transform;
                // The parent is set before the local transform is reset, so the new row sits at
                // the grid's origin with unit scale before the grid repositions it.
                iconTrans.parent = RecordList.transform;
                iconTrans.localPosition = Vector3.zero;
                iconTrans.localRotation = Quaternion.identity;
                iconTrans.localScale = Vector3.one;
            }
            trans = iconTrans.Find("Name");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].StrParam1Specified)
                {
                    long guildGuid = -1;
                    if (m_RankList[i].StrParam3Specified)
                    {
                        // If parsing fails, TryParse leaves guildGuid at 0, so the name keeps the
                        // first camp colour; only a GUID equal to the blue guild's switches to the
                        // second.
                        long.TryParse(m_RankList[i].StrParam3, out guildGuid);
                    }
                    string colorStr = ColorManager.GuildBattleCampColor[0];
                    if (guildGuid > 0 && guildGuid == GuildManager.GuildBattle.BlueGuildGuid)
                    {
                        colorStr = ColorManager.GuildBattleCampColor[1];
                    }
                    colorStr = ChatTool.SetTextColor(colorStr, m_RankList[i].StrParam1);
                    UIManager.SetLabel(label, colorStr);
                }
            }
            trans = iconTrans.Find("Contribution");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].IntParam1Specified)
                {
                    UIManager.SetLabel(label, m_RankList[i].IntParam1.ToString());
                }
            }

            trans = iconTrans.Find("KillUser");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].IntParam3Specified)
                {
                    UIManager.SetLabel(label, m_RankList[i].IntParam3.ToString());
                }
            }
            trans = iconTrans.Find("KillMonster");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].IntParam4Specified)
                {
                    UIManager.SetLabel(label, m_RankList[i].IntParam4.ToString());
                }
            }

            trans = iconTrans.Find("Flag");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].StrParam2Specified)
                {
                    UIManager.SetLabel(label, m_RankList[i].StrParam2);
                }
            }

            trans = iconTrans.Find("MenPai");
            if (trans != null)
            {
                sprite = trans.GetComponent<UISprite>();
                if (m_RankList[i].IntParam2Specified)
                {
                    UIManager.SetSprite(sprite, GetMenPaiSpriteName(m_RankList[i].IntParam2));
                }
            }
            ++num;
        }
        for (int i = num; i < RecordList.transform.childCount; i++)
        {
            RecordList.transform.GetChild(i).gameObject.SetActive(false);
        }
        RecordList.repositionNow = true;
    }

    /// <summary>
    /// Shows the empty-list tip when there are no ranks, then fills rows with the same reuse,
    /// create and hide scheme as the record panel. Damage is printed from LongParam1 through
    /// Utils.GetHpString, and the "Bg" highlight is shown only on the row whose Guid equals the
    /// local player's GUID.
    /// </summary>
    private void InitDamagePanel()
    {
        if (m_RankList.Count <= 0)
        {
            m_DamagePanelTipsLabel.gameObject.SetActive(true);
            m_DamagePanelTipsLabel.text = StrDictionary.GetSimpleString(1672049);
        }
        else
        {
            m_DamagePanelTipsLabel.gameObject.SetActive(false);
        }

        Transform trans = null;
        UILabel label = null;
        UISprite sprite = null;
        int num = 0;
        for (int i = 0; i < m_RankList.Count; i++)
        {
            GameObject go = null;
            if (i < DamageList.transform.childCount)
            {
                go = DamageList.transform.GetChild(i).gameObject;
                go.SetActive(true);
            }
            if (go == null)
            {
                go = Object.Instantiate(RankUser) as GameObject;
                go.transform.parent = DamageList.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            Transform iconTrans = go.transform;
            trans = iconTrans.Find("Name");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].StrParam1Specified)
                {
                    UIManager.SetLabel(label, m_RankList[i].StrParam1);
                }
            }
            trans = iconTrans.Find("Damage");
            if (trans != null)
            {
                label = trans.GetComponent<UILabel>();
                if (m_RankList[i].IntParam1Specified)
                {
                    UIManager.SetLabel(label, Utils.GetHpString(m_RankList[i].LongParam1, true));
                }
            }
            trans = iconTrans.Find("MenPai");
            if (trans != null)
            {
                sprite = trans.GetComponent<UISprite>();
                if (m_RankList[i].IntParam2Specified)
                {
                    UIManager.SetSprite(sprite, GetMenPaiSpriteName(m_RankList[i].IntParam2));
                }
            }

            trans = iconTrans.Find("Bg");
            if (trans != null)
            {
                if (m_RankList[i].Guid == vMainPlayer.GUID)
                {
                    trans.gameObject.SetActive(true);
                }
               else
                {
                    trans.gameObject.SetActive(false);
                }
            }
            ++num;
        }
        for (int i = num; i < DamageList.transform.childCount; i++)
        {
            DamageList.transform.GetChild(i).gameObject.SetActive(false);
        }
        DamageList.repositionNow = true;
    }

    string GetMenPaiSpriteName(int nMenPai)
    {
        // Integer division drops the last digit, so 23 gives "Roleicon_02_2" and 105 gives
        // "Roleicon_010_2".
        return "Roleicon_0" + nMenPai / 10 + "_2";
    }

    /// <summary>
    /// Copies the received units into m_RankList; AddRange throws on a null list. Only the panel
    /// currently selected is rebuilt, and Record is checked first.
    /// </summary>
    void UpdateRank(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> rankList)
    {
        m_RankList.Clear();
        m_RankList.AddRange(rankList);
        if (CurClickType == ClickType.Record)
        {
            InitRecordPanel();
            return;
        }
        if (CurClickType == ClickType.Damage)
        {
            InitDamagePanel();
        }
    }

    /// <summary>
    /// Returns at once if quick-exit mode is already on, so it runs once and is skipped entirely
    /// when InitBossScenePanel enabled quick exit. It switches the exit button to leave without
    /// asking. When the scene's row has IsShowAutoExit, it centres the exit button and arms the
    /// timers: with WaitEndTime 10000 at Time.time 50, the panel appears at 52 and the exit happens
    /// at 60. Scenes 900 to 905 also open the damage panel if ranks exist.
    /// </summary>
    void CopySceneFinish()
    {
        if (m_bImmediateExit)
        {
            return;
        }
        m_bImmediateExit = true;
        var TabCopySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(CopySceneId);
        if (TabCopySceneLimit != null && TabCopySceneLimit.IsShowAutoExit)
        {
            ExitBtn.transform.localPosition = Vector3.zero;
            ExitBtn.SetActive(true);
            AutoExitShowTime = Time.time + 2.0f;
            AutoExitTime     = Time.time + TabCopySceneLimit.WaitEndTime / 1000.0f;
        }

        if (CopySceneId >= 900 && CopySceneId <= 905)
        {
            if (m_RankList.Count > 0)
                OnBtnClick(ClickType.Damage);
        }
    }

    /// <summary>
    /// Goes on when the scene's limit row exists with a DamageRankID other than -1, or always when
    /// the scene class is 100. It then hands the m_RankList instance itself, not a copy, to the
    /// ET_ShowBestDamagePanel listeners, but only if it holds entries.
    /// </summary>
    private void ShowBestDamagePanel()
    {
        var TabCopySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(CopySceneId);
        if (TabCopySceneLimit == null || TabCopySceneLimit.DamageRankID == -1)
            if (GameManager.gameManager.PlayerDataPool.CurSceneClassId != 100)
                return;

        if (m_RankList.Count > 0)
        {
            CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.ET_ShowBestDamagePanel, m_RankList);
        }
    }

    void UpdateStartCombat()
    {
        if (CountDownTime >= 0)
        {
            if (CountDownTime >= Time.time)
            {
                string m = "";
                // Whole seconds left are split into minutes and seconds and formatted as "0m:ss";
                // 121 seconds left gives "02:01". After the deadline passes, the label keeps its
                // last text and the timer is disarmed.
                int sec = ((int)(CountDownTime - Time.time) % 60);
                if (sec < 10) m = "0";
                m_CoundDown.text = "0" + ((int)(CountDownTime - Time.time) / 60).ToString() + ":" + m + sec.ToString();
            }
            else CountDownTime = -1;
        }
    }

    /// <summary>
    /// Works in two phases. First the panel is shown when AutoExitShowTime passes and
    /// ET_ShowCopySceneExitPanel fires. Only after that is the remaining time drawn each frame, and
    /// when AutoExitTime passes the exit is sent through the confirmed-exit path and the panel
    /// hidden.
    /// </summary>
    void UpdateAutoExit()
    {
        if (AutoExitShowTime >= 0 && AutoExitShowTime <= Time.time)
        {
            AutoExitShowTime = -1;
            SetAutoExitPanelActive(true);
            CEventManager.Instance.FireEvent(EEventType.ET_ShowCopySceneExitPanel);
        }

        if (AutoExitTime >= 0 && AutoExitShowTime < 0)
        {
            UpdateAutoExitDesc();
            if (AutoExitTime <= Time.time)
            {
                AutoExitTime = -1;
                OnExitOKBtnClick();
                SetAutoExitPanelActive(false);
            }
        }
    }

    void UpdateAutoExitDesc()
    {
        // Adds one second before truncating so the label never shows 0 while time remains: with
        // exit at 60, Time.time 52 shows 9 and 59.5 shows 1.
        UIManager.SetLabel(AutoExitDesc, StrDictionary.GetClientDictionaryString("#{8555}", (int)(AutoExitTime - Time.time + 1.0f)));
    }


    /// <summary>
    /// Redraws each flag from FlagHp, falling back to LifeBarDefine.MaxPercent if FlagHp were
    /// shorter than FlagList. HP of 0 or below greys the flag, empties its bar and shows "Die"; any
    /// positive HP clears the grey and shows "Exp". The bar fill is clamp01(hp / 100).
    /// </summary>
    private void InitFlagHpPanel()
    {
        for (int i = 0; i < FlagList.Length; ++i)
        {
            int hp = (int)LifeBarDefine.MaxPercent;
            if (i < FlagHp.Length)
            {
                hp = FlagHp[i];
            }
            if (hp <= 0)
            {
                FlagList[i].SetGray();
            }
            else
            {
                FlagList[i].ClearGray();
            }

            Transform hostTrans = FlagList[i].transform;
            Transform trans     = hostTrans.Find("Hp");

            if (trans != null)
            {
                UIProgressBar progress = trans.GetComponent<UIProgressBar>();
                if (progress != null)
                {
                    progress.Set(Mathf.Clamp01(hp / 100.0f), true);
                }
            }

            trans = hostTrans.Find("Die");
            if (trans != null)
            {
                trans.gameObject.SetActive(hp <= 0);
            }

            trans = hostTrans.Find("Exp");
            if (trans != null)
            {
                trans.gameObject.SetActive(hp > 0);
            }
        }
    }

    /// <summary>
    /// Opens UI 306 from the guild battle map button.
    /// </summary>
    public void ShiLiZhanMapEnterBtnOnClick()
    {
        UIManager.ShowUI(306, null);
    }

    /// <summary>
    /// Leaves the cool-down object as it is once the defence battle has ended, and hides it while
    /// IsCheckBegin is set. Past the battle state it shows fixed text #{10406}, and with no
    /// NextTime it shows #{10435}. Otherwise it shows the live countdown with #{10438} during Ready
    /// or #{10439} in other states, and Update keeps that countdown ticking.
    /// </summary>
    void SetGuildDefenceNextTime()
    {
        if (GuildManager.GuildDefenceBattle.IsEnd)
        {
            return;
        }
        GuildDefenceCoolDown.SetActive(true);
        if (GuildManager.GuildDefenceBattle.IsCheckBegin)
        {
            GuildDefenceCoolDown.SetActive(false);
            return;
        }
        if (GuildManager.GuildDefenceBattle.State > (int)EGuildDefenceState.EGDF_Battle)
        {
            TimeLabel.gameObject.SetActive(true);
            NextTime.gameObject.SetActive(false);
            UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{10406}"));
        }
        else if (GuildManager.GuildDefenceBattle.NextTime < 0)
        {
            TimeLabel.gameObject.SetActive(true);
            NextTime.gameObject.SetActive(false);
            UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{10435}"));
        }
        else
        {
            TimeLabel.gameObject.SetActive(false);
            NextTime.gameObject.SetActive(true);
            UIManager.SetLabel(NextTime, UITool.GetLeftTime(GuildManager.GuildDefenceBattle.NextTime));
            if (GuildManager.GuildDefenceBattle.State == (int)EGuildDefenceState.EGDF_Ready)
                UIManager.SetLabel(NextTimeDesc, StrDictionary.GetClientDictionaryString("#{10438}"));
            else
                UIManager.SetLabel(NextTimeDesc, StrDictionary.GetClientDictionaryString("#{10439}"));
        }
    }

    /// <summary>
    /// Close button handler for the damage panel; resetting CurClickType makes the next Damage
    /// press open the panel again instead of toggling it.
    /// </summary>
    public void CloseDamagePanel()
    {
        InfoPanelList[2].SetActive(false);
        CurClickType = ClickType.Invalid;
    }
    #endregion
}
