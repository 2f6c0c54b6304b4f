/*
 * Runs the job-change screen: from the player's processing change-job level and stage it picks
 * Tab_ChangeJobBase rows and shows the stage panel for levels below 4, the twelve-slot HunGe panel
 * for level 4 or the per-MenPai MingGe panel for level 5. Awake binds widgets from the attribute
 * list, builds the level tabs and calls SetSelectLevel, which routes through InitLevel to the
 * panel initialisers. Button handlers send server requests (some after a two-second effect), open
 * other UIs or close this one. Progress events registered in HandleOnEnable re-run the selection
 * or play the closing effect, and Update advances the preview models that share the scene's
 * fake-object camera.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class ChangeJobLogic : ComponentBase
{
    // 主节点
    public GameObject m_Main;
    // 特效节点
    public GameObject m_Effect;
    // 等级标签所有的父节点
    public GameObject m_Levels;
    // 旧称号文本
    public UILabel m_OldTitleLabel;
    // 新称号文本
    public UILabel m_NewTitleLabel;
    // 奖励节点
    public GameObject m_Rewards;
    // 按钮栅格
    public UIGrid m_BtnsGrid;
    // 花费元宝跳过按钮
    public GameObject m_BtnCostMoney;
    // 去往下一个阶段的按钮
    public GameObject m_BtnNext;
    // 寻路按钮
    public GameObject m_BtnPath;
    // 完成转职按钮
    public GameObject m_BtnFinish;
    // 查看阶段目标按钮
    public GameObject m_BtnTarget;
    // 三阶红点
    public GameObject m_3RedPoint;
    // 四阶红点
    public GameObject m_4RedPoint;
    // 按钮特效
    public GameObject m_BtnEffect;
    // 进行中阶段节点
    public GameObject m_StageProcessingObj;
    // 已完成阶段节点
    public GameObject m_StageFinishObj;
    // 进行中阶段文本
    public UILabel m_StageTitleProcessing;
    // 已完成阶段文本
    public UILabel m_StateTitleFinish;
    // 升级按钮红点
    public GameObject m_RedPoint;
    // 阶段任务描述
    public UILabel m_MissionDesc;
    // 虚拟物体贴图
    public UITexture m_TexFakeObj;
    // 阶段对话框
    public GameObject m_StageDialog;
    // 转职特效
    public GameObject m_ZhuanZhiEffect;

    // 主面板
    public GameObject m_MainPanel;
    // 竖版面板
    public GameObject m_AllPanel;
    // 四阶详细面板
    public GameObject m_ChangeJob4Panel;
    // 魂格列表
    public GameObject m_HunGeList;
    // 转职按钮
    public GameObject m_ChangeJob4Btn;
    // 提示文字列表
    public GameObject m_ChangeJob4LabelList;
    // 文字提示
    public UILabel m_OldJob;
    /// <summary>
    /// Level-4 panel labels. m_OldJob and m_NowJob get the previous and selected rows' MenPaiName
    /// in InitLabelInfo. The GoldNum/GoldLabel pairs show the slot count and the level requirement,
    /// coloured by UpdateChangeJob4Info.
    /// </summary>
    public UILabel m_NowJob;
    public UILabel m_GoldNum1;
    public UILabel m_GoldNum2;
    public UILabel m_GoldLabel1;
    public UILabel m_GoldLabel2;
    public UILabel m_Label1;
    // 放大假人
    public GameObject m_ShowFake;
    /// <summary>
    /// Enlarged level-4 preview model. It is created lazily in InitLevel, advanced in Update and
    /// hidden in Dispose.
    /// </summary>
    public Games.FakeObject.FakeObject m_BigIcon;
    public UITexture m_TexFakeObj4;
    // 魄格列表
    public GameObject m_MingGeList;

    /// <summary>
    /// Level-5 counterparts of the level-4 button, label list, job labels and red point, filled by
    /// InitLabel5Info, UpdateChangeJob5Info and UpdateChangeJob5RedPoint.
    /// </summary>
    public GameObject m_ChangeJob5Btn;
    public GameObject m_ChangeJob5LabelList;
    public UILabel m_OldJob_5;
    public UILabel m_NowJob_5;
    public GameObject m_5RedPoint;
    // 五阶详细面板
    public GameObject m_ChangeJob5Panel;
    /// <summary>
    /// m_BigIcon_5 holds the MenPai-specific model loaded in OnClick5CloseFakeObj, and
    /// m_BigIcon_5_2 holds the selected row's FakeObjId loaded in OnClick5ShowFakeObj. Both are
    /// created under the scene's FakeObjTrans, and the level-5 UITextures are given the FakeObjRoot
    /// camera's target texture.
    /// </summary>
    public Games.FakeObject.FakeObject m_BigIcon_5;
    public UITexture m_TexFakeObj5;
    public Games.FakeObject.FakeObject m_BigIcon_5_2;
    public UITexture m_TexFakeObj5_2;
    public GameObject m_ShowFake_5;
    public UILabel m_Down5Label;
    /// <summary>
    /// m_GoldNum3 and m_GoldLabel3 show the MingGe slot count, and m_GoldNum4 and m_GoldLabel4 show
    /// the level requirement. UpdateChangeJob5Info also writes a sibling of m_GoldLabel4 named
    /// Label3.
    /// </summary>
    public UILabel m_GoldNum3;
    public UILabel m_GoldLabel3;
    public UILabel m_GoldNum4;
    public UILabel m_GoldLabel4;
    // 跳过提示框
    public GameObject m_SkipDialog;
    // 关闭按钮
    public GameObject m_CloseBtn;
    // 跳过按钮
    public GameObject m_SkipBtn;
    // 去往下一个阶段按钮
    public GameObject m_NextBtn;
    // 完成转职按钮
    public GameObject m_FinishBtn;
    // 寻路按钮
    public GameObject m_PathBtn;
    // 目标按钮
    public GameObject m_TargetBtn;
    // 关闭和开启假人界面
    public GameObject m_ShowChangeJob4FakeObj;
    /// <summary>
    /// A click on any of the four ShowChangeJob5FakeObj objects opens the same enlarged level-5
    /// view, and the two Close objects return to the slot lists.
    /// </summary>
    public GameObject m_ShowChangeJob5FakeObj_1;
    public GameObject m_CloseChangeJob4FakeObj;
    public GameObject m_CloseChangeJob5FakeObj;
    public GameObject m_ShowChangeJob5FakeObj_2;
    public GameObject m_ShowChangeJob5FakeObj_3;
    public GameObject m_ShowChangeJob5FakeObj_4;

    /// <summary>
    /// Player level needed for the level-5 button and red point. It is 500 only until Awake reads
    /// Param from client config row 2900, if that row exists.
    /// </summary>
    private int nChangeJob5Level = 500;

    // 选中的等级（对应SelectId的最后一位）
    private int m_nSelectLevel;
    // 选中的阶段表
    private Tab_ChangeJobBase m_SelectChangeJobBase;
    // 上一个阶段阶段表
    private Tab_ChangeJobBase m_PreviousChangeJobBase;

    // 当前阶段任务单元
    private MissionUnit m_CurrentMission;

    // 虚拟物体
    private Games.FakeObject.FakeObject m_FakeObj;
    /// <summary>
    /// UITexture inside the instantiated change-job effect. Awake finds it, and the texture load
    /// started in ShowEffect fills it.
    /// </summary>
    private UITexture m_RoleTexture;

    /// <summary>
    /// Offset for the level-5 model id, computed as MenPai / 10 + 31600 - 1, so a MenPai of 20
    /// gives 31601. The same id is used for the lookup by name in Update and for m_BigIcon_5.
    /// </summary>
    private const int ChangeJob5FakeObjId = 31600;
    /// <summary>
    /// First client dictionary ids for the four label rows: row i gets StrId + i - 1. Level 4
    /// therefore uses 98106 to 98109, and level 5 uses 98201 to 98204.
    /// </summary>
    private const int ChangeJob4StrId = 98106;
    private const int ChangeJob5StrId = 98201;
    /// <summary>
    /// NGUI colour prefixes put before label text. Requirement labels use Green when the
    /// requirement is met and Red when it is not.
    /// </summary>
    private const string Red = "[C51C3CFF]";
    private const string Green = "[007C14FF]";

    /// <summary>
    /// Id of the Tab_ChangeJobBase row for the selected level, computed as MenPai plus
    /// m_nSelectLevel. For MenPai 20 at level 3 this gives 23, and SetSelectLevel reads SelectId -
    /// 1 (22) as the previous row. Without a main player it returns -1, so both lookups then use -1
    /// and -2.
    /// </summary>
    public int SelectId
    {
        get
        {
            Games.LogicObj.Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if (mainPlayer)
                return mainPlayer.MenPai + m_nSelectLevel;
            return -1;
        }
    }

    /// <summary>
    /// Counts of opened HunGe and MingGe slots. InitHunGeList and InitMingGeList recompute them,
    /// and the requirement labels, Is4ChangeJob and the per-frame graying in Update read them. Both
    /// stay 0 until those lists are built.
    /// </summary>
    int nHunGeNum;
    int nMingGeNum;

    /// <summary>
    /// InitInspector must run first because every later step uses the fields it binds. The level-5
    /// panel child Panel/(MenPai / 10) is activated, and m_MingGeList is narrowed to its child at
    /// MenPai / 10 - 1; for MenPai 20 that is Panel/2 and index 1. AddBtn has already bound clicks
    /// on that same child through the unnarrowed list.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        Shark.Tab_ClientConfig config = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(2900);
        if (config != null)
        {
            nChangeJob5Level = config.Param;
        }
        m_ChangeJob5Btn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{98210}");
        m_ChangeJob5Panel.transform.Find("Panel/" + (GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10).ToString()).gameObject.SetActive(true);
        m_MingGeList = m_MingGeList.transform.GetChild(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1).gameObject;
        m_MingGeList.SetActive(true);
        // AddChild instantiates the effect under m_Effect, and the field is replaced by that copy,
        // so RoleTexture and all later SetActive calls act on the copy.
        m_ZhuanZhiEffect = NGUITools.AddChild(m_Effect, m_ZhuanZhiEffect);
        m_RoleTexture = m_ZhuanZhiEffect.transform.Find("RoleTexture").GetComponent<UITexture>();
        m_ZhuanZhiEffect.SetActive(false);

        // 检查是否需要关闭该界面
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel <= 0)
        {
            // With no processing level, the screen shows a tip, fires the not-integrate event and
            // closes before any tab, event handler or preview is set up.
            MessageTipManager.ShowTips(98100);
            CEventManager.Instance.FireEvent(EEventType.ET_CHANGEJOB_PROCESSING_NOT_INTERGRATE);

            UIManager.CloseUI(EUIID.UI_BecomeStrong);
            return;
        }
        // The red points are computed before SetSelectLevel builds the slot lists, so Is4ChangeJob
        // still sees nHunGeNum as 0 at this point.
        if (m_4RedPoint != null)
            m_4RedPoint.SetActive(Is4ChangeJob());
        if (m_5RedPoint != null)
            m_5RedPoint.SetActive(Is5ChangeJob());
        m_Main.SetActive(true);
        m_Effect.SetActive(false);
        // The main preview texture shows the FakeObjRoot camera's render target. The level-4 and
        // level-5 textures are pointed at the same target later.
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        // The tabs must exist before SetSelectLevel runs, because its IntTabSelect marks the
        // selected tab among them.
        InitLevelTabs();
        SetSelectLevel(GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel);

        // A copy of the button effect is parented to both the Next button and the Finish button.
        NGUITools.AddChild(m_BtnNext, m_BtnEffect);
        NGUITools.AddChild(m_BtnFinish, m_BtnEffect);
        // The stage dialog is initialised with the processing level's row id, since SelectId
        // already reflects the SetSelectLevel call above.
        ChangeJobStageDialog dialog = CheckAndAddComp<ChangeJobStageDialog>(m_StageDialog);
        dialog.Init(SelectId);
        dialog.ProcessInit(null);
        // HandleOnEnable is called once directly because the panel is already enabled. The two
        // registrations then handle later enable and disable events, which the handlers filter by
        // this root's name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Mirrors Awake: it drops the per-enable registrations, then the enable and disable
        // listeners, and hides every preview model that was created.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnDisable, HandleOnDisable);
        if (m_FakeObj != null)
        {
            m_FakeObj.HideFakeObj();
        }

        if (m_BigIcon != null)
            m_BigIcon.HideFakeObj();
        if (m_BigIcon_5 != null)
            m_BigIcon_5.HideFakeObj();
        if (m_BigIcon_5_2 != null)
            m_BigIcon_5_2.HideFakeObj();
    }

    /// <summary>
    /// Runs only when IsEqualObjName accepts the name. Each enable resets the level-4 view to the
    /// slot list and adds the glow effect to both tier buttons. It also registers the progress,
    /// view-refresh, selection-close and red-point events that HandleOnDisable later removes.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;
        OnClickCloseFakeObj(null);
        CEventManager.Instance.RegisterEvent(EEventType.ET_CHANGEJOB_PROCESSING_SET, UpdateProcessingLevel);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SET_CHANGE_JOB_4_VIEW, m_ChangeJob4Init);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhuanzhi_juexing_anniu_01", m_ChangeJob4Btn, 0, "BG_FirstEffect");
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhuanzhi_juexing_anniu_01", m_ChangeJob5Btn, 0, "BG_FirstEffect");
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_CLOSE_SELECT, CloseSelect);
        CEventManager.Instance.RegisterEvent(EEventType.ET_NOTIFY_CHANGEJOBUPDATE, UpdateChangeJob4RedPoint);

        CEventManager.Instance.RegisterEvent(EEventType.ET_NOTIFY_UPDATE_CHANGEJOB5_INFO, UpdateChangeJob5RedPoint);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_M_CLOSE_SELECT, CloseMingGeSelect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SET_CHANGE_JOB_5_VIEW, m_ChangeJob5Init);
    }

    /// <summary>
    /// Unregisters exactly the events HandleOnEnable registered, with the same name filter.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_CHANGEJOB_PROCESSING_SET, UpdateProcessingLevel);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SET_CHANGE_JOB_4_VIEW, m_ChangeJob4Init);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_CLOSE_SELECT, CloseSelect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_NOTIFY_CHANGEJOBUPDATE, UpdateChangeJob4RedPoint);

        CEventManager.Instance.UnRegisterEvent(EEventType.ET_NOTIFY_UPDATE_CHANGEJOB5_INFO, UpdateChangeJob5RedPoint);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SET_CHANGE_JOB_5_VIEW, m_ChangeJob5Init);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_M_CLOSE_SELECT, CloseMingGeSelect);
    }

    #region 脚本控件初始化
    /// <summary>
    /// Fields are bound by fixed positions in the attribute list, so the list's order in the prefab
    /// must match these indices up to 67. AddScript and AddBtn run last because they read the
    /// fields bound here.
    /// </summary>
    void InitInspector()
    {
        List<GameObject> objs = GetAttrList().m_lstGameObj;
        m_Main = objs[0];
        m_Effect = objs[1];
        m_Levels = objs[2];
        m_OldTitleLabel = objs[3].GetComponent<UILabel>();
        m_NewTitleLabel = objs[4].GetComponent<UILabel>();
        m_Rewards = objs[5];
        m_BtnsGrid = objs[6].GetComponent<UIGrid>();
        m_BtnCostMoney = objs[7];
        m_BtnNext = objs[8];
        m_BtnPath = objs[9];
        m_BtnFinish = objs[10];
        m_BtnTarget = objs[11];
        m_3RedPoint = objs[12];
        m_4RedPoint = objs[13];
        m_BtnEffect = objs[14];
        m_StageProcessingObj = objs[15];
        m_StageFinishObj = objs[16];
        m_StageTitleProcessing = objs[17].GetComponent<UILabel>();
        m_StateTitleFinish = objs[18].GetComponent<UILabel>();
        m_RedPoint = objs[19];
        m_MissionDesc = objs[20].GetComponent<UILabel>();
        m_TexFakeObj = objs[21].GetComponent<UITexture>();
        m_StageDialog = objs[22];
        m_ZhuanZhiEffect = objs[23];
        m_MainPanel = objs[24];
        m_AllPanel = objs[25];

        m_ChangeJob4Panel = objs[26];
        m_HunGeList = objs[27];
        m_ChangeJob4Btn = objs[28];
        m_ChangeJob4LabelList = objs[29];
        m_OldJob = objs[30].GetComponent<UILabel>();
        m_NowJob = objs[31].GetComponent<UILabel>();
        m_GoldNum1 = objs[32].GetComponent<UILabel>();
        m_GoldNum2 = objs[33].GetComponent<UILabel>();
        m_GoldLabel1 = objs[34].GetComponent<UILabel>();
        m_GoldLabel2 = objs[35].GetComponent<UILabel>();
        m_Label1 = objs[36].GetComponent<UILabel>();
        m_ShowFake = objs[37];
        m_TexFakeObj4 = objs[38].GetComponent<UITexture>();

        m_MingGeList = objs[39];
        m_ChangeJob5Btn = objs[40];
        m_ChangeJob5LabelList = objs[41];
        m_OldJob_5 = objs[42].GetComponent<UILabel>();
        m_NowJob_5 = objs[43].GetComponent<UILabel>();
        m_5RedPoint = objs[44];
        m_ChangeJob5Panel = objs[45];
        m_TexFakeObj5 = objs[46].GetComponent<UITexture>();
        m_TexFakeObj5_2 = null;
        m_ShowFake_5 = objs[48];
        m_Down5Label = objs[49].GetComponent<UILabel>();
        m_GoldNum3 = objs[50].GetComponent<UILabel>();
        m_GoldLabel3 = objs[51].GetComponent<UILabel>();
        m_GoldNum4 = objs[52].GetComponent<UILabel>();
        m_GoldLabel4 = objs[53].GetComponent<UILabel>();

        m_SkipDialog = objs[54];
        m_CloseBtn = objs[55];
        m_SkipBtn = objs[56];
        m_NextBtn = objs[57];
        m_FinishBtn = objs[58];
        m_PathBtn = objs[59];
        m_TargetBtn = objs[60];
        m_ShowChangeJob4FakeObj = objs[61];
        m_ShowChangeJob5FakeObj_1 = objs[62];
        m_CloseChangeJob4FakeObj = objs[63];
        m_CloseChangeJob5FakeObj = objs[64];
        m_ShowChangeJob5FakeObj_2 = objs[65];
        m_ShowChangeJob5FakeObj_3 = objs[66];
        m_ShowChangeJob5FakeObj_4 = objs[67];
        AddScript();
        AddBtn();
    }

    /// <summary>
    /// Attaches the tab, reward and dialog components through CheckAndAddComp, the same call later
    /// used to fetch them in InitLevelTabs, IntTabSelect, OnLevelTabClick and Awake. The reward
    /// nodes are found by name here but by position in InitReward.
    /// </summary>
    void AddScript()
    {
        // 给等级标签按钮加脚本
        for (int i = 0; i < m_Levels.transform.childCount; i++)
        {
            CheckAndAddComp<ChangeJobLevelTab>(m_Levels.transform.GetChild(i).gameObject);
        }

        // 给奖励节点加脚本
        CheckAndAddComp<ChangeJobReward1>(m_Rewards.transform.Find("Reward1").gameObject);
        CheckAndAddComp<ChangeJobReward2>(m_Rewards.transform.Find("Reward2").gameObject);
        CheckAndAddComp<ChangeJobReward3>(m_Rewards.transform.Find("Reward3").gameObject);

        CheckAndAddComp<ChangeJobSkipDialog>(m_SkipDialog);
        CheckAndAddComp<ChangeJobStageDialog>(m_StageDialog);
    }

    /// <summary>
    /// HunGe slot buttons are found by the names 1 to 12, which OnClickHunGe parses back as the
    /// slot id. The MingGe slots are taken from the list's child at MenPai / 10 - 1, before Awake
    /// narrows m_MingGeList to that child.
    /// </summary>
    void AddBtn()
    {
        UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;
        UIEventListener.Get(m_SkipBtn).onClick = OnSkipClick;
        UIEventListener.Get(m_NextBtn).onClick = OnNextStageClick;
        UIEventListener.Get(m_FinishBtn).onClick = OnFinshiLevelClick;
        UIEventListener.Get(m_PathBtn).onClick = OnPathClick;
        UIEventListener.Get(m_TargetBtn).onClick = OnStageClick;

        for (int i = 1; i <= 12; i++)
            UIEventListener.Get(m_HunGeList.transform.Find(i.ToString()).gameObject).onClick = OnClickHunGe;
        for (int i = 1; i <= 12; i++)
            UIEventListener.Get(m_MingGeList.transform.GetChild(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1).Find(i.ToString()).gameObject).onClick = OnClickMingge;

        UIEventListener.Get(m_ChangeJob4Btn).onClick  = OnClickChangeJob4Btn;
        UIEventListener.Get(m_ChangeJob5Btn).onClick = OnClickChangeJob5Btn;

        UIEventListener.Get(m_ShowChangeJob5FakeObj_1).onClick = OnClick5ShowFakeObj;
        UIEventListener.Get(m_ShowChangeJob5FakeObj_2).onClick = OnClick5ShowFakeObj;
        UIEventListener.Get(m_ShowChangeJob5FakeObj_3).onClick = OnClick5ShowFakeObj;
        UIEventListener.Get(m_ShowChangeJob5FakeObj_4).onClick = OnClick5ShowFakeObj;

        UIEventListener.Get(m_ShowChangeJob4FakeObj).onClick = OnClickShowFakeObj;
        UIEventListener.Get(m_CloseChangeJob4FakeObj).onClick = OnClickCloseFakeObj;
        UIEventListener.Get(m_CloseChangeJob5FakeObj).onClick = OnClick5CloseFakeObj;
    }

    /// <summary>
    /// Both red-point updaters are event handlers registered in HandleOnEnable, and each re-runs
    /// the matching check.
    /// </summary>
    public void UpdateChangeJob5RedPoint()
    {
        if (m_5RedPoint != null)
            m_5RedPoint.SetActive(Is5ChangeJob());
    }

    public void UpdateChangeJob4RedPoint()
    {
        if (m_4RedPoint != null)
            m_4RedPoint.SetActive(Is4ChangeJob());
    }

    // 初始化阶段节点
    void InitLevelTabs()
    {
        // 已激活的转职层数
        int nLevel = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel;
        // Only the first nLevel tabs are shown, numbered from 1. With ProcessingChangeJobLevel 3,
        // tabs 0 to 2 get levels 1 to 3 and the rest are hidden, so no tab can select a higher
        // level. Clicks go to the tab's m_UnSelect object, which OnLevelTabClick resolves back to
        // the tab through its parent.
        for (int i = 0; i < m_Levels.transform.childCount; i++)
        {
            Transform t = m_Levels.transform.GetChild(i);
            if (t && t.gameObject)
            {
                if (i < nLevel)
                {
                    ChangeJobLevelTab item = CheckAndAddComp<ChangeJobLevelTab>(t.gameObject);
                    if (item != null)
                    {
                        item.Init(i + 1);
                        t.gameObject.SetActive(true);
                        UIEventListener.Get(item.m_UnSelect).onClick = OnLevelTabClick;
                    }
                }
                else // 将未解封的阶段设置为不激活
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Handler for UI_M_CLOSE_SELECT: hides the Select marker that OnClickMingge set on all three
    /// state nodes. The index is 1-based and resolved by position, so child order must match the
    /// slot names.
    /// </summary>
    public void CloseMingGeSelect(int nMyIndex)
    {
        m_MingGeList.transform.GetChild(nMyIndex - 1).Find("CanActive/Select").gameObject.SetActive(false);
        m_MingGeList.transform.GetChild(nMyIndex - 1).Find("Active/Select").gameObject.SetActive(false);
        m_MingGeList.transform.GetChild(nMyIndex - 1).Find("UnActive/Select").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as CloseMingGeSelect for the HunGe list, driven by UI_CLOSE_SELECT.
    /// </summary>
    public void CloseSelect(int nMyIndex)
    {
        m_HunGeList.transform.GetChild(nMyIndex - 1).Find("CanActive/Select").gameObject.SetActive(false);
        m_HunGeList.transform.GetChild(nMyIndex - 1).Find("Active/Select").gameObject.SetActive(false);
        m_HunGeList.transform.GetChild(nMyIndex - 1).Find("UnActive/Select").gameObject.SetActive(false);
    }

    // 更新选择阶段
    void UpdateProcessingLevel()
    {
        // 满足任务需求
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage == int.MaxValue)
        {
            // A processing stage of int.MaxValue is taken as a finished level, so the closing
            // effect runs instead of a refresh. Any other stage re-selects the processing level,
            // replacing whatever tab the player had chosen.
            ShowEffect();
        }
        else
        {
            SetSelectLevel(GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel);
        }
    }

    /// <summary>
    /// Needs m_SelectChangeJobBase to be set, because its FakeObjId picks the model. Switches the
    /// level-5 panel to the enlarged view: the texture's collider is enabled, and the slot list
    /// plus its parent's Sprite and Label are hidden. OnClick5CloseFakeObj reverses each of these
    /// steps.
    /// </summary>
    public void OnClick5ShowFakeObj(GameObject m_Go)
    {
        if (m_BigIcon_5_2 == null)
            m_BigIcon_5_2 = new Games.FakeObject.FakeObject();
        m_BigIcon_5_2.initFakeObject(m_SelectChangeJobBase.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Effect_None, -1, -1,
                -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.MainPlayer);
        m_BigIcon_5_2.HideWeapons();
        m_TexFakeObj5.transform.GetComponent<BoxCollider>().enabled = true;
        m_ShowFake_5.SetActive(true);
        m_MingGeList.SetActive(false);
        m_MingGeList.transform.parent.Find("Sprite").gameObject.SetActive(false);
        m_MingGeList.transform.parent.Find("Label").gameObject.SetActive(false);
    }

    public override void Update()
    {
        // Each frame the 5th tier model is grayed by how many of the 12 slots are open: with 6
        // open, _GrayPow is 0.5. While that model or its Model child is absent only the graying is
        // skipped; the fake object updates below still run.
        GameObject FakeObjRoot = GameManager.gameManager.ActiveScene.FakeObjRoot.transform.Find("TransformOff").gameObject;
        // The actor is looked up by name under FakeObjRoot/TransformOff. For MenPai 20 the name is
        // 31601, the same id OnClick5CloseFakeObj loads into m_BigIcon_5.
        Transform tActor = FakeObjRoot.transform.Find((GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 + ChangeJob5FakeObjId - 1).ToString());
        GameObject m_Actor = tActor == null ? null : tActor.gameObject;
        if (m_Actor != null)
        {
            Transform t = m_Actor.transform.Find("Model");
            SkinnedMeshRenderer[] mesh = t == null ? new SkinnedMeshRenderer[0] : t.GetComponentsInChildren<SkinnedMeshRenderer>(true);

            for (int i = 0; i < mesh.Length; ++i)
            {
                // In Unity, Renderer.material returns a per-renderer material instance, so these
                // gray values apply to this actor's renderers only.
                mesh[i].material.SetFloat("_GrayRange", 1f);
                mesh[i].material.SetFloat("_GrayPow", nMingGeNum/ 12f);
            }

            // Bone001 and Bone002 under Model are hidden on every frame in which the actor exists.
            if (m_Actor.transform.Find("Model/Bone002") != null)
                m_Actor.transform.Find("Model/Bone002").gameObject.SetActive(false);
            if (m_Actor.transform.Find("Model/Bone001") != null)
                m_Actor.transform.Find("Model/Bone001").gameObject.SetActive(false);
        }
        
        // Each preview model is ticked here. Models that were never created stay null and are
        // skipped.
        if (m_FakeObj != null)
        {
            m_FakeObj.Update();
        }

        if (m_BigIcon != null)
            m_BigIcon.Update();
        if (m_BigIcon_5 != null)
            m_BigIcon_5.Update();
        if (m_BigIcon_5_2 != null)
            m_BigIcon_5_2.Update();
    }

    /// <summary>
    /// Also the entry point of the level-5 panel from InitLevel. It reloads m_BigIcon_5 with the
    /// MenPai-specific model and points m_TexFakeObj5 at the fake-object camera texture with its
    /// collider off. It then restores the slot list along with its Sprite and Label.
    /// </summary>
    public void OnClick5CloseFakeObj(GameObject m_Go)
    {
        if (m_BigIcon_5 == null)
            m_BigIcon_5 = new Games.FakeObject.FakeObject();
        m_BigIcon_5.initFakeObject(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 + ChangeJob5FakeObjId - 1, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Effect_None, -1, -1,
            -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.MainPlayer);
        m_BigIcon_5.HideWeapons();
        m_TexFakeObj5.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_TexFakeObj5.gameObject.SetActive(true);
        m_TexFakeObj5.transform.GetComponent<BoxCollider>().enabled = false;
        m_ShowFake_5.SetActive(false);
        m_MingGeList.SetActive(true);
        m_MingGeList.transform.parent.Find("Sprite").gameObject.SetActive(true);
        m_MingGeList.transform.parent.Find("Label").gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles the level-4 panel between the enlarged model and the HunGe slot list. HandleOnEnable
    /// and InitLevel call the closing handler below with null so the panel starts on the list.
    /// </summary>
    public void OnClickShowFakeObj(GameObject m_Go)
    {
        m_ShowFake.SetActive(true);
        m_HunGeList.SetActive(false);
    }
    public void OnClickCloseFakeObj(GameObject m_Go)
    {
        m_ShowFake.SetActive(false);
        m_HunGeList.SetActive(true);
    }
    // 进阶特效
    void ShowEffect()
    {
        // Hides both main panels and shows the effect node. The role texture path ends with the
        // main player's MenPai, for example Texture/ZhuanZhi/zhuanzhi_20, and OnTextureLoad runs
        // once it is loaded. Without a main player no load is queued, so the timed close never
        // starts.
        m_AllPanel.SetActive(false);
        m_Main.SetActive(false);
        m_Effect.SetActive(true);

        if (Singleton<ObjManager>.GetInstance().MainPlayer)
        {
            int nMenPai = Singleton<ObjManager>.GetInstance().MainPlayer.MenPai;

            GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/ZhuanZhi/zhuanzhi_" + nMenPai, m_RoleTexture, OnTextureLoad));
        }
    }

    /// <summary>
    /// Called by the load task once m_RoleTexture is filled: it shows the instantiated effect,
    /// sizes the texture to its pixels and starts the timed close.
    /// </summary>
    void OnTextureLoad()
    {
        m_Effect.SetActive(true);
        m_ZhuanZhiEffect.SetActive(true);
        m_RoleTexture.MakePixelPerfect();
        AddAndProcessCoroutine(CloseAfterEffect());
    }

    /// <summary>
    /// Fires the not-integrate event at once and closes the screen two seconds later; the delay
    /// counts from when the role texture finished loading.
    /// </summary>
    System.Collections.IEnumerator CloseAfterEffect()
    {
        CEventManager.Instance.FireEvent(EEventType.ET_CHANGEJOB_PROCESSING_NOT_INTERGRATE);
        yield return new WaitForSeconds(2.0f);
        UIManager.CloseUI(EUIID.UI_BecomeStrong);
    }

    // 设置选择阶段
    void SetSelectLevel(int nLevel)
    {
        // Both rows are read through SelectId, so m_nSelectLevel must be set first. At level 3 the
        // red point shows the stored IsChangeJobRedPoint flag and then clears it, so it appears
        // only once; other levels hide it. If either row is missing, InitLevel is skipped and the
        // panels keep their previous state.
        m_nSelectLevel = nLevel;
        m_PreviousChangeJobBase = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(SelectId - 1);
        m_SelectChangeJobBase = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(SelectId);
        if (nLevel == 3)
        {
            if (GameManager.gameManager.PlayerDataPool.IsChangeJobRedPoint)
            {
                if (m_RedPoint != null)
                    m_RedPoint.SetActive(true);
            }
            else
            {
                if (m_RedPoint != null)
                    m_RedPoint.SetActive(false);
            }
            GameManager.gameManager.PlayerDataPool.IsChangeJobRedPoint = false;

        }
        else
        {
            if (m_RedPoint != null)
                m_RedPoint.SetActive(false);
        }
        if (m_SelectChangeJobBase != null && m_PreviousChangeJobBase != null)
        {
            InitLevel();
        }
    }

    /// <summary>
    /// Levels below 4 use the main panel, filled in order: tabs, title, preview, rewards, stage
    /// text, then buttons, since InitBtns repositions the grid after choosing which buttons show.
    /// Level 4 builds the HunGe panel and level 5 builds the MingGe panel. Higher levels leave the
    /// panels unchanged.
    /// </summary>
    void InitLevel()
    {
        if (m_nSelectLevel < 4)
        {
            m_MainPanel.SetActive(true);
            m_ChangeJob4Panel.SetActive(false);
            m_ChangeJob5Panel.SetActive(false);
            IntTabSelect();
            InitTitle();
            InitFakeObj();
            InitReward();
            InitProcessingStage();
            InitBtns();
        }
        else if (m_nSelectLevel == 4)
        {
            IntTabSelect();
            m_ChangeJob4Init(true);
            // Level 4 starts on the slot list, then loads m_BigIcon with the row's FakeObjId. Its
            // texture uses the same fake-object camera target as the others.
            OnClickCloseFakeObj(null);

            if (m_BigIcon == null)
                m_BigIcon = new Games.FakeObject.FakeObject();
            m_BigIcon.initFakeObject(m_SelectChangeJobBase.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Effect_None, -1, -1,
                -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.MainPlayer);
            m_BigIcon.HideWeapons();

            m_TexFakeObj4.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
            m_TexFakeObj4.gameObject.SetActive(true);
        }
        else if (m_nSelectLevel == 5)
        {
            IntTabSelect();
            m_ChangeJob5Init(true);
            OnClick5CloseFakeObj(null);
        }
    }

    // 4阶页面初始化
    void m_ChangeJob4Init(bool Effect)
    {
        // Also the SET_CHANGE_JOB_4_VIEW handler, so an event can rebuild the panel from the
        // current slot flags. The flag is passed through to InitHunGeList.
        m_MainPanel.SetActive(false);
        m_ChangeJob4Panel.SetActive(true);
        m_ChangeJob5Panel.SetActive(false);
        InitHunGeList(Effect);
        InitLabelInfo();
        m_Label1.text = StrDictionary.GetClientDictionaryString("#{98113}");
    }
    // 5阶页面初始化
    void m_ChangeJob5Init(bool Effect)
    {
        // Also the SET_CHANGE_JOB_5_VIEW handler. It rebuilds the MingGe list and its requirement
        // rows, then sets the bottom text.
        m_MainPanel.SetActive(false);
        m_ChangeJob4Panel.SetActive(false);
        m_ChangeJob5Panel.SetActive(true);
        InitMingGeList(Effect);
        InitLabel5Info();

        m_Down5Label.text = StrDictionary.GetClientDictionaryString("#{98200}");
    }

    // 初始化底部文本
    void InitLabel5Info()
    {
        // When called from InitLevel, both rows are non-null. When called through the view event,
        // the rows are whatever the last selection left.
        for (int i = 1; i <= 4; ++i)
            m_ChangeJob5LabelList.transform.Find(i.ToString() + "/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + (ChangeJob5StrId + i - 1) + "}");
        m_OldJob_5.text = m_PreviousChangeJobBase.MenPaiName;
        m_NowJob_5.text = m_SelectChangeJobBase.MenPaiName;
    }

    // 初始化底部文本
    void InitLabelInfo()
    {
        // Same as InitLabel5Info, using dictionary ids 98106 to 98109 and the level-4 labels.
        for (int i = 1; i <= 4; ++i)
            m_ChangeJob4LabelList.transform.Find(i.ToString() + "/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + (ChangeJob4StrId + i - 1) + "}");
        m_OldJob.text = m_PreviousChangeJobBase.MenPaiName;
        m_NowJob.text = m_SelectChangeJobBase.MenPaiName;
    }

    void InitMingGeList(bool IsEffect)
    {
        // Bit i of the MingGe mission data marks slot i + 1 as opened. Slots without a
        // Tab_MingGeBase row are left untouched and not counted. Opened slots show Active, the
        // first unopened slot shows CanActive with a new glow, and later unopened slots show
        // UnActive. For data 5 (bits 0 and 2), slots 1 and 3 are Active, slot 2 is CanActive,
        // slots 4 to 12 are UnActive, and nMingGeNum is 2.
        int nEventID1 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MingGe);
        bool BingCan = false;
        nMingGeNum = 0;
        for (int i = 0; i < 12; ++i)
        {
            // Click handlers are rebound by child position on every rebuild, so each child's name
            // must still parse as its slot number for OnClickMingge.
            UIEventListener.Get(m_MingGeList.transform.GetChild(i).gameObject).onClick = OnClickMingge;
            Tab_MingGeBase tabMingGe = DataInstance<Tab_MingGeBase>.Instance.GetDataById(i + 1);
            if (tabMingGe != null)
            {
                // Each CutList entry is hidden first and re-shown only for an opened slot, so a
                // rebuild clears entries left from earlier flags.
                if (i != 0)
                    m_MingGeList.transform.Find("CutList/" + i.ToString() + "/2").gameObject.SetActive(false);

                m_MingGeList.transform.GetChild(i).Find("UnActive/Label").GetComponent<UILabel>().text = tabMingGe.Name;
                m_MingGeList.transform.GetChild(i).Find("Active/Label").GetComponent<UILabel>().text = tabMingGe.Name;
                m_MingGeList.transform.GetChild(i).Find("CanActive/Label").GetComponent<UILabel>().text = tabMingGe.Name;

                if (BitOperator.GetBitFlag(nEventID1, i))
                {
                    if (i != 0)
                        m_MingGeList.transform.Find("CutList/" + i.ToString() + "/2").gameObject.SetActive(true);
                    m_MingGeList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(false);
                    m_MingGeList.transform.GetChild(i).Find("Active").gameObject.SetActive(true);
                    m_MingGeList.transform.GetChild(i).Find("CanActive").gameObject.SetActive(false);
                    nMingGeNum++;
                }
                else if (BingCan == false)
                {
                    m_MingGeList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(false);
                    m_MingGeList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
                    m_MingGeList.transform.GetChild(i).Find("CanActive").gameObject.SetActive(true);
                    // Old glow children are destroyed before a new glow is created on the
                    // CanActive slot.
                    NGUITools.DestroyChildren(m_MingGeList.transform.GetChild(i).Find("CanActive/Effect"));
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhuanzhi_03", m_MingGeList.transform.GetChild(i).Find("CanActive/Effect").gameObject, 0, "BG_FirstEffect");
                    BingCan = true;
                }
                else
                {
                    m_MingGeList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(true);
                    m_MingGeList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
                    m_MingGeList.transform.GetChild(i).Find("CanActive").gameObject.SetActive(false);
                }
            }
        }
        UpdateChangeJob5Info();
    }

    // 初始化魂格列表
    void InitHunGeList(bool IsEffect)
    {
        // Same three-state layout as InitMingGeList, driven by the HunGe mission bits and with no
        // table check, so all twelve children are set and nHunGeNum counts every set bit from 0 to
        // 11. Data 7, for example, gives three Active slots, slot 4 CanActive and nHunGeNum 3. The
        // requirement rows are refreshed at the end with the new count.
        int nEventID1 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_HunGe);
        bool BingCan = false;
        nHunGeNum = 0;
        for (int i = 0; i < 12; ++i)
        {
            if (BitOperator.GetBitFlag(nEventID1, i))
            {
                m_HunGeList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(false);
                m_HunGeList.transform.GetChild(i).Find("Active").gameObject.SetActive(true);
                m_HunGeList.transform.GetChild(i).Find("CanActive").gameObject.SetActive(false);
                nHunGeNum++;
            }
            else if (BingCan == false)
            {
                m_HunGeList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(false);
                m_HunGeList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
                m_HunGeList.transform.GetChild(i).Find("CanActive").gameObject.SetActive(true);
                NGUITools.DestroyChildren(m_HunGeList.transform.GetChild(i).Find("CanActive/Effect"));
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhuanzhi_02", m_HunGeList.transform.GetChild(i).Find("CanActive/Effect").gameObject, 0, "BG_FirstEffect");
                BingCan = true;
            }
            else
            {
                m_HunGeList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(true);
                m_HunGeList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
                m_HunGeList.transform.GetChild(i).Find("CanActive").gameObject.SetActive(false);
            }
        }
        UpdateChangeJob4Info();
    }

    /// <summary>
    /// The button shows only when both rows are met: 12 opened slots, and player level at least
    /// nChangeJob5Level. The level row always reads 130 as its target. While unmet it shows Level -
    /// 370, so level 420 displays 50/130 in red.
    /// </summary>
    public void UpdateChangeJob5Info()
    {
        bool ChangeJob5 = true;
        if (nMingGeNum >= 12)
        {
            m_GoldNum3.text = "[007C14FF]12/12";
            m_GoldLabel3.text = Green + StrDictionary.GetClientDictionaryString("#{98205}");
        }
        else
        {
            m_GoldLabel3.text = Red + StrDictionary.GetClientDictionaryString("#{98205}");
            m_GoldNum3.text = Red + nMingGeNum.ToString() + "/12";
            ChangeJob5 = false;
        }
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= nChangeJob5Level)
        {
            m_GoldLabel4.text = Green + StrDictionary.GetClientDictionaryString("#{98206}");
            m_GoldNum4.text = "[007C14FF]" + 130 + "/" + 130;
            m_GoldLabel4.transform.parent.Find("Label3").GetComponent<UILabel>().text = "[007C14FF]" + 130;
        }
        else
        {
            m_GoldLabel4.text = Red + StrDictionary.GetClientDictionaryString("#{98206}");
            m_GoldNum4.text = Red + (GameManager.gameManager.PlayerDataPool.AttrData.Level - 370) + "/130";
            m_GoldLabel4.transform.parent.Find("Label3").GetComponent<UILabel>().text = "[C51C3CFF]" + 130;
            ChangeJob5 = false;
        }
        m_ChangeJob5Btn.SetActive(ChangeJob5);
    }

    /// <summary>
    /// Needs 12 opened HunGe slots and level 370, and is forced off when ChangeJobId % 10 is 4 or
    /// more. ChangeJobId 23 gives 3 and may show the button, while 24 gives 4 and hides it. Unmet
    /// rows show the count or the level in red, for example 300/370.
    /// </summary>
    public void UpdateChangeJob4Info()
    {
        bool ChangeJob4 = true;
        if (nHunGeNum >= 12)
        {
            m_GoldNum1.text = "[007C14FF]12/12";
            m_GoldLabel1.text = Green + StrDictionary.GetClientDictionaryString("#{98114}");
        }
        else
        {
            m_GoldLabel1.text = Red + StrDictionary.GetClientDictionaryString("#{98114}");
            m_GoldNum1.text = Red + nHunGeNum.ToString() + "/12";
            ChangeJob4 = false;
        }
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 370)
        {
            m_GoldLabel2.text = Green + StrDictionary.GetClientDictionaryString("#{98115}");
            m_GoldNum2.text = "[007C14FF]" + 370 + "/" + 370;
        }
        else
        {
            m_GoldLabel2.text = Red + StrDictionary.GetClientDictionaryString("#{98115}");
            m_GoldNum2.text = Red + GameManager.gameManager.PlayerDataPool.AttrData.Level + "/370";
            ChangeJob4 = false;
        }
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 4)
        {
            ChangeJob4 = false;
        }
        m_ChangeJob4Btn.SetActive(ChangeJob4);
    }

    /// <summary>
    /// Walks slots 1 to 12 in order and decides at the first unopened slot that has a table row:
    /// the result is true only if the backpack holds NeedItemCount of that slot's NeedItemId, and
    /// later slots are not examined. When every slot is opened or has no row, the result is whether
    /// the level reaches nChangeJob5Level.
    /// </summary>
    public bool Is5ChangeJob()
    {
        for (int i = 1; i <= 12; ++i)
        {
            Tab_MingGeBase tabMingGe = DataInstance<Tab_MingGeBase>.Instance.GetDataById(i);
            if (tabMingGe != null)
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MingGe), i - 1) == false)
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabMingGe.NeedItemId) >= tabMingGe.NeedItemCount)
                        return true;
                    else
                        return false;
                }
            }
        }
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nChangeJob5Level)
            return false;
        return true;
    }

    /// <summary>
    /// Returns false once ChangeJobId % 10 reaches 4, and true when 12 slots are counted open and
    /// the level is at least 370. Otherwise the first unopened HunGe slot with a row decides: true
    /// if either the item count or CurExp meets its need. If no such slot exists, the result is
    /// false.
    /// </summary>
    public bool Is4ChangeJob()
    {
        bool ChangeJob4 = true;
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 4)
        {
            return false;
        }
        if (nHunGeNum < 12)
        {
            ChangeJob4 = false;
        }
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 370)
        {
            ChangeJob4 = false;
        }
        if (ChangeJob4 == true)
        {
            return ChangeJob4;
        }
        for (int i = 1; i <= 12; ++i)
        {
            Tab_HunGeBase tabHunGe = DataInstance<Tab_HunGeBase>.Instance.GetDataById(i);
            if (tabHunGe != null)
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_HunGe), i - 1) == false)
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabHunGe.NeedItemId) >= tabHunGe.NeedItemCount ||
                        GameManager.gameManager.PlayerDataPool.AttrData.CurExp >= tabHunGe.NeedExp)
                        return true;
                    else
                        return false;
                }
            }
        }
        return false;
    }


    public void OnClickChangeJob4Btn(GameObject m_Go)
    {
        AddAndProcessCoroutine(ChangeJob4Eff());
    }

    /// <summary>
    /// The open request is sent after the two-second wait, not on click. ChangeJob5Eff follows the
    /// same steps with the MingGe request.
    /// </summary>
    public System.Collections.IEnumerator ChangeJob4Eff()
    {
        ShowEffect();
        yield return new WaitForSeconds(2.0f);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenHunGe_Ask openHungeAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenHunGe_Ask();
        openHungeAsk.Type = 2;
        NetworkSystem.Instance.SendMessage(openHungeAsk);
    }

    public System.Collections.IEnumerator ChangeJob5Eff()
    {
        ShowEffect();
        yield return new WaitForSeconds(2.0f);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenMingGe_Ask openHungeAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenMingGe_Ask();
        openHungeAsk.Type = 2;
        NetworkSystem.Instance.SendMessage(openHungeAsk);
    }

    public void OnClickChangeJob5Btn(GameObject m_Go)
    {
        AddAndProcessCoroutine(ChangeJob5Eff());
    }

    /// <summary>
    /// The object name is parsed as the slot id, so a non-numeric name makes int.Parse throw
    /// FormatException. Select markers are shown on all three state nodes and the MingGe UI is
    /// opened. In the UI's callback, UI_M_Select passes the id and the slot's local position;
    /// CloseMingGeSelect clears the markers again.
    /// </summary>
    public void OnClickMingge(GameObject go)
    {
        int nHunGeId = int.Parse(go.name);
        go.transform.Find("Active/Select").gameObject.SetActive(true);
        go.transform.Find("UnActive/Select").gameObject.SetActive(true);
        go.transform.Find("CanActive/Select").gameObject.SetActive(true);
        UIManager.ShowUI(EUIID.UI_MingGe_5, delegate(bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int, Vector3>(EEventType.UI_M_Select, nHunGeId, go.transform.localPosition);
        });
    }

    // 点击魂格
    public void OnClickHunGe(GameObject go)
    {
        // Same as OnClickMingge for HunGe: UI_HunGe_5 is opened and UI_Select carries the id, and
        // CloseSelect clears the markers.
        int nHunGeId = int.Parse(go.name);
        go.transform.Find("Active/Select").gameObject.SetActive(true);
        go.transform.Find("UnActive/Select").gameObject.SetActive(true);
        go.transform.Find("CanActive/Select").gameObject.SetActive(true);
        UIManager.ShowUI(EUIID.UI_HunGe_5, delegate(bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int, Vector3>(EEventType.UI_Select, nHunGeId, go.transform.localPosition);
        });
    }
    // 初始化阶段选项卡
    void IntTabSelect()
    {
        // Tab i is selected when i equals m_nSelectLevel - 1. Level 2, for example, selects child
        // 1 and deselects all the others, hidden tabs included.
        for (int i = 0; i < m_Levels.transform.childCount; i++)
        {
            Transform t = m_Levels.transform.GetChild(i);
            if (t && t.gameObject)
            {
                ChangeJobLevelTab item = CheckAndAddComp<ChangeJobLevelTab>(t.gameObject);
                if (item != null)
                {
                    item.SetSelect((i == (m_nSelectLevel - 1)));
                }
            }
        }
    }

    // 初始化标题
    void InitTitle()
    {
        m_OldTitleLabel.text = m_PreviousChangeJobBase.MenPaiName;
        m_NewTitleLabel.text = m_SelectChangeJobBase.MenPaiName;
    }

    // 初始化虚拟物体
    void InitFakeObj()
    {
        // If the model already holds the row's FakeObjId, it is only shown again. Otherwise it is
        // reloaded, so switching between levels below 4 rebuilds the model only when the id
        // differs.
        if (m_FakeObj == null)
            m_FakeObj = new Games.FakeObject.FakeObject();
        if (m_FakeObj.FakeObjectById != null
           && m_FakeObj.FakeObjectById.Id == m_SelectChangeJobBase.FakeObjId)
        {
            m_FakeObj.ShowFakeObj();
            return;
        }
        m_FakeObj.initFakeObject(m_SelectChangeJobBase.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Effect_None, -1, -1,
            -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.MainPlayer);
        m_TexFakeObj5.transform.GetComponent<BoxCollider>().enabled = true;
    }

    // 初始化奖励节点
    void InitReward()
    {
        // The row's Type picks the reward child by position: Type 2 shows child 1 and hides the
        // rest. On the chosen child, each of the three reward component types is looked up and
        // initialised when found. A Type outside the child count hides every child.
        for (int i = 0; i < m_Rewards.transform.childCount; i++)
        {
            int nTempIndex = m_SelectChangeJobBase.Type;
            GameObject t = m_Rewards.transform.GetChild(i).gameObject;
            if (t)
            {
                if (i == (nTempIndex - 1))
                {
                    ChangeJobReward item = ComponetFactory.Inst.GetComponent<ChangeJobReward1>(t);
                    if (item != null)
                    {
                        item.Init(m_SelectChangeJobBase);
                    }
                    item = ComponetFactory.Inst.GetComponent<ChangeJobReward2>(t);
                    if (item != null)
                    {
                        item.Init(m_SelectChangeJobBase);
                    }
                    item = ComponetFactory.Inst.GetComponent<ChangeJobReward3>(t);
                    if (item != null)
                    {
                        item.Init(m_SelectChangeJobBase);
                    }
                    t.SetActive(true);
                }
                else
                {
                    t.SetActive(false);
                }
            }
        }
    }

    // 初始化进行中阶段数据
    void InitProcessingStage()
    {
        // m_CurrentMission is cleared first and stays null for a level that is already passed, so
        // Next, Finish and Path clicks do nothing there.
        m_CurrentMission = null;
        int nSelectLevel = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel;
        int nSelectStage = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage;

        int nLastMissionId = -1;
        Tab_ChangeJobPhase currentPhase = null;
        // 查出当前阶段对应的任务列表的最后一个id
        if (nSelectLevel > m_nSelectLevel || nSelectStage == int.MaxValue)
        {
            // A level below the processing one, or a processing stage of int.MaxValue, shows the
            // finished node with the last mission of the final phase.
            currentPhase = DataInstance<Tab_ChangeJobPhase>.Instance.GetDataById(m_SelectChangeJobBase.FinalPhase);
            m_StageProcessingObj.SetActive(false);
            m_StageFinishObj.SetActive(true);

            if (currentPhase != null)
                nLastMissionId = GetStageLastMissionId(m_SelectChangeJobBase.FinalPhase);
        }
        else
        {
            currentPhase = DataInstance<Tab_ChangeJobPhase>.Instance.GetDataById(nSelectStage);
            if (currentPhase != null)
            {
                // 如果满足完成条件 直接设定结束状态
                if (GameManager.gameManager.MissionManager.IsHaveMission(currentPhase.EndMissionID))
                {
                    // Holding the phase's end mission counts as the stage being finished, and that
                    // mission's unit is kept so Next and Finish clicks can proceed.
                    m_StageProcessingObj.SetActive(false);
                    m_StageFinishObj.SetActive(true);
                    nLastMissionId = GetStageLastMissionId(nSelectStage);
                    m_CurrentMission = GameManager.gameManager.MissionManager.GetMissionUnit(currentPhase.EndMissionID);
                }
                    // 否则查出当前阶段对应的任务列表的最后一个id
                else
                {
                    // Otherwise the first change-job mission supplies both the text and the
                    // path-search target.
                    m_StageProcessingObj.SetActive(true);
                    m_StageFinishObj.SetActive(false);
                    var changeJobMission = GameManager.gameManager.MissionManager.GetMissionsByType(EMission_Type.EMT_ChangeJob);
                    if (changeJobMission != null && changeJobMission.Count > 0)
                    {
                        m_CurrentMission = changeJobMission[0];
                        nLastMissionId = m_CurrentMission.MissionId;
                    }
                }
            }
        }

        // The texts change only when both the mission dictionary row and the phase exist. With
        // nLastMissionId at -1, the labels keep their earlier contents.
        Tab_MissionDictionary missionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nLastMissionId);
        if (missionDict != null && currentPhase != null)
        {
            m_MissionDesc.text = missionDict.MissionDesc;
            m_StageTitleProcessing.text = string.Format("{0}.{1}", currentPhase.Name, missionDict.MissionName);
            m_StateTitleFinish.text = string.Format("{0}.{1}", currentPhase.Name, missionDict.MissionName);
        }
    }

    // 初始化按钮集合
    void InitBtns()
    {
        // No buttons show for a passed level, or for the processing level once its stage is
        // int.MaxValue. These early returns skip Reposition.
        int nSelectLevel = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel;
        int nSelectStage = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage;

        // 如果被选中的层级大于已选择层级 或 当前层级为选中的层级 且进度没有结束 都不生成按钮
        if (nSelectLevel > m_nSelectLevel || (nSelectLevel == m_nSelectLevel && nSelectStage == int.MaxValue))
        {
            m_BtnCostMoney.SetActive(false);
            m_BtnNext.SetActive(false);
            m_BtnPath.SetActive(false);
            m_BtnFinish.SetActive(false);
            return;
        }

        // 设置跳过按钮
        if (m_SelectChangeJobBase.SkipMoney != -1)
        {
            // A SkipMoney of -1 hides the skip button. Any other value shows it and is the price
            // OnSkipOKClick checks.
            m_BtnCostMoney.SetActive(true);
        }
        else
        {
            m_BtnCostMoney.SetActive(false);
        }

        m_BtnNext.SetActive(false);
        m_BtnPath.SetActive(false);
        m_BtnFinish.SetActive(false);

        // With no phase row for the stage, only the skip button can remain, and the grid is not
        // repositioned.
        Tab_ChangeJobPhase tempPhase = DataInstance<Tab_ChangeJobPhase>.Instance.GetDataById(nSelectStage);
        if (tempPhase == null)
        {
            return;
        }

        // A finished last mission shows Finish on the row's final phase and Next on any earlier
        // phase. Otherwise Path leads to the unfinished mission.
        int mID = GetStageLastMissionId(nSelectStage);
        // 如果阶段任务全部完成
        if (GameManager.gameManager.MissionManager.IsMissionHaveDone(mID))
        {
            // 如果为最终阶段 显示完成转职按钮
            if (m_SelectChangeJobBase.FinalPhase == nSelectStage)
            {
                m_BtnFinish.SetActive(true);
            }
                // 否则 显示去往下一个阶段按钮
            else
            {
                m_BtnNext.SetActive(true);
            }
        }
        else
        {
            m_BtnPath.SetActive(true);
        }

        m_BtnsGrid.Reposition();
    }

    // 获取当前阶段所含任务列表的最后一个id
    int GetStageLastMissionId(int nStageId)
    {
        // Scans MissionList from the end, skipping -1 entries, so [501, 502, -1] returns 502. A
        // missing row, or a list containing only -1, returns -1.
        Tab_ChangeJobPhase tab = DataInstance<Tab_ChangeJobPhase>.Instance.GetDataById(nStageId);
        if (tab != null)
        {
            for (int i = tab.MissionList.Count - 1; i >= 0; i--)
            {
                if (tab.MissionList[i] != -1)
                    return tab.MissionList[i];
            }
        }
        return -1;
    }

    // 切换转职等级阶段
    public void OnLevelTabClick(GameObject go)
    {
        // go is the tab's m_UnSelect object bound in InitLevelTabs, so its parent holds the
        // ChangeJobLevelTab whose Level gets selected.
        ChangeJobLevelTab t = CheckAndAddComp<ChangeJobLevelTab>(go.transform.parent.gameObject);
        if (t != null)
            SetSelectLevel(t.Level);
    }

    // 显示目标对话框
    public void OnStageClick(GameObject m_Go)
    {
        // Only shows the dialog. Awake already initialised it with the processing level's row id.
        m_StageDialog.gameObject.SetActive(true);
    }

    // 显示跳过对话框
    public void OnSkipClick(GameObject m_Go)
    {
        // The prompt text takes the selected row's SkipMoney as its argument. OK leads to
        // OnSkipOKClick, and cancel has no handler.
        if (m_SelectChangeJobBase != null)
        {
            string key = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{98102}");
            MessageBoxLogic.OpenOKCancelBox(ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{19009}", m_SelectChangeJobBase.SkipMoney)
                , key, OnSkipOKClick, null);
        }
    }
    void OnSkipOKClick()
    {
        // With too little YuanBao, the exchange UI opens instead of the skip starting.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < m_SelectChangeJobBase.SkipMoney)
        {
            UIManager.ShowUI(EUIID.UI_MoneyExchange);
            return;
        }
        AddAndProcessCoroutine(SkipChangeJob());
    }

    /// <summary>
    /// The skip request carries ProcessingChangeJobLevel, not the selected tab's level, and is sent
    /// two seconds after the effect starts.
    /// </summary>
    System.Collections.IEnumerator SkipChangeJob()
    {
        ShowEffect();
        yield return new WaitForSeconds(2.0f);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SkipChangeJob_Ask skipAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SkipChangeJob_Ask();
        skipAsk.ChangeJobLevel = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel;
        NetworkSystem.Instance.SendMessage(skipAsk);
    }

    // 关闭当前界面
    public void OnCloseClick(GameObject m_Go)
    {
        // Every path in this class that closes the screen also fires the not-integrate event, as
        // this handler does.
        m_BtnEffect.SetActive(false);
        CEventManager.Instance.FireEvent(EEventType.ET_CHANGEJOB_PROCESSING_NOT_INTERGRATE);

        UIManager.CloseUI(EUIID.UI_BecomeStrong);
    }

    /// <summary>
    /// The next-stage request goes out only when a current mission is known; NextStage then reads
    /// the EndMissionID of the processing stage.
    /// </summary>
    public void OnNextStageClick(GameObject m_Go)
    {
        // 判断当前任务队列中是否有完成对应阶段的任务 和下一个阶段的任务
        if (m_CurrentMission != null)
        {
            NextStage();
        }
    }

    void NextStage()
    {
        // The stage is read from player data at send time, so any change made after the panel was
        // built is used. An unknown phase sends nothing.
        int nSelectStage = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage;
        Tab_ChangeJobPhase currentPhase = DataInstance<Tab_ChangeJobPhase>.Instance.GetDataById(nSelectStage);
        if (currentPhase != null)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_NextChangeJobStage_Ask nextAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_NextChangeJobStage_Ask();
            nextAsk.MissionId = currentPhase.EndMissionID;
            NetworkSystem.Instance.SendMessage(nextAsk);
        }
    }

    /// <summary>
    /// Finish sends the same next-stage request as Next, but only after the effect and a two-second
    /// wait, and it rechecks m_CurrentMission at that point.
    /// </summary>
    public System.Collections.IEnumerator ChangeJobEff()
    {
        ShowEffect();
        yield return new WaitForSeconds(2.0f);

        if (m_CurrentMission != null)
        {
            NextStage();
        }
    }

    // 点击转职按钮
    public void OnFinshiLevelClick(GameObject m_Go)
    {
        AddAndProcessCoroutine(ChangeJobEff());
    }

    // 点击寻路按钮
    public void OnPathClick(GameObject m_Go)
    {
        // Closes the screen and fires the not-integrate event before starting the path search for
        // m_CurrentMission.
        if (m_CurrentMission != null)
        {
            UIManager.CloseUI(EUIID.UI_BecomeStrong);
            CEventManager.Instance.FireEvent(EEventType.ET_CHANGEJOB_PROCESSING_NOT_INTERGRATE);
            GameManager.gameManager.MissionManager.OnMissionPathSearch(m_CurrentMission);
        }
    }
    #endregion
}
