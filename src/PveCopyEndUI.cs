/*
 * Shows the result screen at the end of a copy scene or battle. It binds its UI objects and result
 * panels from a fixed attribute list, subscribes to one event per kind of battle-end message, and
 * routes each message to a win or lose panel. Each handler picks a panel from a field of the
 * message and passes it to SetCurrentPanel. SetCurrentPanel hides the other listed panels, and
 * ShowPanel sets the win or lose background, effect and sound, then calls the panel's Init with
 * this component and the message. The panel shown becomes m_currentPanel, which receives the
 * countdown, mask clicks and the end of the countdown. A separate ranking event fills a
 * best-damage block with its top entry and an add-friend button.
 */
using System.Collections.Generic;

using Shark;

using Games.LogicObj;
using Games.GlobeDefine;

using UnityEngine;

using GC_PvpBattleResult = Shark.GC_DispatchEventList.GC_PvpBattleResult;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using GC_CopySceneEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
using GC_BossGongChengEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd;
using GC_GuildDefenceBattleEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd;
using GC_ArtifactCopySceneEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd;
using GC_TianDaoShengYuanEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd;
using GC_HuanTianShenDianEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd;
using GC_XiLianFuBenEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd;
using GC_MoNengFeiXuEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuEnd;
using GC_ChangeJobCopyEnd = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeJobCopyEnd;
using GC_ExpCSUI = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpCSUI;

public class PveCopyEndUI : ComponentBase 
{
    #region public variables
    /// <summary>
    /// SetAttributes fills the fields from here to m_QianFaMoKuLosePanel from fixed slots of the
    /// attribute list. The slot index, not the declaration order, decides which object each field
    /// binds to.
    /// </summary>
    public GameObject m_mainPanel;
    /// <summary>
    /// ShowPanel toggles these two backgrounds. m_winBg always takes the opposite of m_loseBg, so
    /// exactly one of them is active after any panel is shown.
    /// </summary>
    public GameObject m_winBg;
    public GameObject m_loseBg;
	/// <summary>
	/// UpdateBestDamagePanelInfo makes this block visible only when the ranking list has entries.
	/// </summary>
	public GameObject m_BestDamegepanel;
	/// <summary>
	/// Hidden when the top-ranked entry is the main player or already a friend; nothing in this
	/// class shows it again.
	/// </summary>
	public GameObject m_AddFriendBtn;


    public PvPWinPanel m_pvpWinPanel;	
	/// <summary>
	/// SetBGAndMask switches the base backgrounds and the three masks together: on in Awake, off
	/// only when a PvP result arrives.
	/// </summary>
	public GameObject m_BaseWinBg;
	public GameObject m_BaseLoseBg;

	public GameObject m_BaseMask;
	public GameObject m_WinMask;
	public GameObject m_LoseMask;
	/// <summary>
	/// ShowPanel creates the win or lose background effect under these anchor objects.
	/// </summary>
	public GameObject m_WinEffect;
    public GameObject m_LoseEffect;
    public GHFSZWinPanel m_ghfszWinPanel;
	public TowerNormalWinPanel m_towerNormalWinPanel;
    public ArtifactWinPanel m_artifactWinPanel;
    public ShangJingWinPanel m_ShangJingWinPanel;
    public XiLianFuBenWinPanel m_XiLianFuBenWinPanel;
    public MoNengFeiXuWinPanel m_MoNengFeiXuWinPanel;
    public HuanTianShenDianWinPanel m_HuanTianShenDianWinPanel;
    public TianDaoShengYuanWinPanel m_TianDaoShengYuanWinPanel;
    public ModuodoushouWinPanel  m_ModuoWinPanel;
    public ModuodoushouLosePanel m_ModuoLosePanel;
    public JuLingWinPanel m_JuLingWinPanel;
    public BindMoneyCopySceneWin m_BindCsWindPanel;
    public BindMoneyCopySceneLose m_BindCsLosePanel;
    public JuHunWinPanel m_JuhunCSWinPanel;
    public CardCopySceneWinPanel m_CardCsWinPanel;
    public ChangeJobWinPanel m_ChangeJobWinPanel;
    public ExpCSEndPanel m_ExpCSEndPanel;

	/// <summary>
	/// HideAllPanel hides this label and SetBottomTips shows it again.
	/// </summary>
	public UILabel m_bottomTipsLabel;

	public UILabel m_RoleName;
	public UILabel m_Damage;
	public UISprite m_MenPai;

	public TowerLosePanel m_towerLosePanel;
	public PvPLosePanel m_pvpLosePanel;
	public GHFSZLosePanel m_ghfszLosePanel;
	public ArtifactLosePanel  m_artifactLosePanel;
	public ShangJingLosePanel m_ShangJingLosePanel;
    public XiLianFuBenLosePanel m_XiLianFuBenLosePanel;
    public TianDaoShengYuanLosePanel m_TianDaoShengYuanLosePanel;
    public MoNengFeiXuLosePanel m_MoNengFeiXuLosePanel;
    public HuanTianShenDianLosePanel m_HuanTianShenDianLosePanel;
    public CardCopySceneLosePanel m_CardCsLosePanel;
    public ChangeJobLosePanel m_ChangeJobLosePanel;
    public LadderWinPanel m_LadderWinPanel;
    public LadderLosePanel m_LadderLosePanel;
    public LevelSealWinPanel m_SealWinPanel;
    /// <summary>
    /// These two are private, but SetAttributes still sets them and Awake registers them in
    /// m_allPanels like the public panels.
    /// </summary>
    private QianFaMoKuWinPanel m_QianFaMoKuWinPanel;

    private QianFaMoKuLosePanel m_QianFaMoKuLosePanel;
    
	/// <summary>
	/// Seconds left in the countdown. StartCountDown sets it and UpdateTime lowers it by one per
	/// tick; it can go below zero.
	/// </summary>
	private int m_counter;
    /// <summary>
    /// HideAllPanel and SetCurrentPanel hide panels only through this list; those two methods never
    /// hide a panel that is not in it.
    /// </summary>
    private List<CopyEndBasePanel> m_allPanels;
    /// <summary>
    /// Ranking entries from the GC_GetData event. The best-damage block and the add-friend button
    /// use only index 0.
    /// </summary>
    public List<GC_SearchFriend_Ret.SMDRankUnit> m_RankList;
    
    /// <summary>
    /// The panel last passed to SetCurrentPanel; the countdown, mask click and re-send check all go
    /// through it. Null until the first result arrives.
    /// </summary>
    private CopyEndBasePanel m_currentPanel;
    /// <summary>
    /// Fallback countdown in seconds. StartCountDown uses it only when the current copy scene has
    /// no Tab_CopySceneLimit entry.
    /// </summary>
    public int COUNT_DOWN_TIME_DELAY;//倒计时
    #endregion

    #region private variables
    /// <summary>
    /// Looked up from ObjManager on every access rather than cached.
    /// </summary>
    private Obj_MainPlayer vMainPlayer
    {
        get
        {
            return ObjManager.Instance.MainPlayer;
        }
    }

    #endregion
    /// <summary>
    /// Runs first in Awake, so the counter, the fallback delay and an empty rank list exist before
    /// any event can arrive.
    /// </summary>
    private void InitVariables()
    {
        COUNT_DOWN_TIME_DELAY = 10;
        m_counter = 0;
        m_RankList = new List<GC_SearchFriend_Ret.SMDRankUnit>();
    }

    /// <summary>
    /// Order matters here. SetAttributes must fill the fields before they are added to m_allPanels,
    /// and HideAllPanel needs both the list and m_bottomTipsLabel. Events are subscribed last, so
    /// no result message reaches a handler before the panels are bound and hidden.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        SetAttributes();
        // Clears cached UI and closes tips before this screen builds its own state.
        UIManager.ClearAllCacheUI();
        UIManager.CloseAllTipUI();
        // The list is rebuilt on every Awake and holds the same objects as the fields. A null
        // field here would make HideAllPanel throw when it reads rootObj.
        m_allPanels = new List<CopyEndBasePanel>();
        m_allPanels.Add(m_pvpWinPanel);
        m_allPanels.Add(m_ghfszWinPanel);
        m_allPanels.Add(m_towerNormalWinPanel);
        m_allPanels.Add(m_artifactWinPanel);
        m_allPanels.Add(m_ShangJingWinPanel);
        m_allPanels.Add(m_CardCsWinPanel);
        m_allPanels.Add(m_MoNengFeiXuWinPanel);
        m_allPanels.Add(m_ModuoWinPanel);
        m_allPanels.Add(m_JuhunCSWinPanel);
        m_allPanels.Add(m_BindCsWindPanel);
        m_allPanels.Add(m_BindCsLosePanel);
        m_allPanels.Add(m_ModuoLosePanel);
        m_allPanels.Add(m_JuLingWinPanel);
        m_allPanels.Add(m_ChangeJobWinPanel);
        m_allPanels.Add(m_towerLosePanel);
        m_allPanels.Add(m_pvpLosePanel);
        m_allPanels.Add(m_ghfszLosePanel);
        m_allPanels.Add(m_artifactLosePanel);
        m_allPanels.Add(m_ShangJingLosePanel);
        m_allPanels.Add(m_CardCsLosePanel);
        m_allPanels.Add(m_MoNengFeiXuLosePanel);
        m_allPanels.Add(m_ChangeJobLosePanel);
        m_allPanels.Add(m_XiLianFuBenLosePanel);
        m_allPanels.Add(m_LadderWinPanel);
        m_allPanels.Add(m_LadderLosePanel);
        m_allPanels.Add(m_SealWinPanel);
        m_allPanels.Add(m_QianFaMoKuLosePanel);
        m_allPanels.Add(m_QianFaMoKuWinPanel);
        HideAllPanel();
        // The base backgrounds and masks start visible; only UpdatePvPPanel turns them off.
        SetBGAndMask(true);

        HandleOnEnable();
    }
    
    /// <summary>
    /// Unsubscribes events and stops the timer before clearing references, so no handler or tick
    /// runs against the nulled fields. After this, HideAllPanel and SetCurrentPanel cannot run,
    /// because m_allPanels is null.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable();
    	{
    	    m_mainPanel = null;
        	m_winBg = null;
        	m_loseBg = null;
        	m_BestDamegepanel = null;
        	m_AddFriendBtn = null;
        	
        	m_pvpWinPanel = null;
        	m_BaseWinBg = null;
        	m_BaseLoseBg = null;
        	
        	m_BaseMask = null;
        	m_WinMask = null;
        	m_LoseMask = null;
        	m_WinEffect = null;
            m_LoseEffect = null;
            m_ghfszWinPanel = null;
        	m_towerNormalWinPanel = null;
        	m_artifactWinPanel = null;
        	m_ShangJingWinPanel = null;
            m_XiLianFuBenWinPanel = null;
            m_MoNengFeiXuWinPanel = null;
        	m_HuanTianShenDianWinPanel = null;
        	m_TianDaoShengYuanWinPanel = null;
        	m_ModuoWinPanel = null;
        	m_ModuoLosePanel = null;
        	m_JuLingWinPanel = null;
        	m_BindCsWindPanel = null;
        	m_BindCsLosePanel = null;
        	m_JuhunCSWinPanel = null;
        	m_CardCsWinPanel = null;
        	m_ChangeJobWinPanel = null;
        	m_ExpCSEndPanel = null;
        	m_bottomTipsLabel = null;
        	m_RoleName = null;
        	m_Damage = null;
        	m_MenPai = null;
        	m_towerLosePanel = null;
        	m_pvpLosePanel = null;
        	m_ghfszLosePanel = null;
            m_artifactLosePanel = null;
        	m_ShangJingLosePanel = null;
            m_XiLianFuBenLosePanel = null;
            m_TianDaoShengYuanLosePanel = null;
            m_MoNengFeiXuLosePanel = null;
            m_HuanTianShenDianLosePanel = null;
            m_CardCsLosePanel = null;
            m_ChangeJobLosePanel = null;
            m_LadderWinPanel = null;
	        m_LadderLosePanel = null;
            m_SealWinPanel = null;
            m_QianFaMoKuWinPanel = null;
            m_QianFaMoKuLosePanel = null;
        	m_RankList = null;
        	m_allPanels = null;
    	}
    }

    #region private methods
    /// <summary>
    /// Binds each field to a fixed index of the component's attribute list, 0 through 51. The
    /// prefab's list must keep this exact order; inserting an object shifts every later binding.
    /// Panel slots go through CheckAndAddComp, label and sprite slots use GetComponent, and slots
    /// 50 and 51 only wire button clicks.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList vAttrList = this.GetAttrList();
        
        this.m_mainPanel = vAttrList.m_lstGameObj[0];
		this.m_winBg = vAttrList.m_lstGameObj[1];
		this.m_loseBg = vAttrList.m_lstGameObj[2];
		this.m_BestDamegepanel = vAttrList.m_lstGameObj[3];
		this.m_AddFriendBtn = vAttrList.m_lstGameObj[4];
		this.m_pvpWinPanel = CheckAndAddComp<PvPWinPanel>(vAttrList.m_lstGameObj[5],true);
		this.m_BaseWinBg = vAttrList.m_lstGameObj[6];
		this.m_BaseLoseBg = vAttrList.m_lstGameObj[7];

		this.m_BaseMask = vAttrList.m_lstGameObj[8];
		this.m_WinMask = vAttrList.m_lstGameObj[9];
		this.m_LoseMask = vAttrList.m_lstGameObj[10];
		this.m_WinEffect = vAttrList.m_lstGameObj[11];
        this.m_LoseEffect = vAttrList.m_lstGameObj[12];
        this.m_ghfszWinPanel = CheckAndAddComp<GHFSZWinPanel>(vAttrList.m_lstGameObj[13],true);
		this.m_towerNormalWinPanel = CheckAndAddComp<TowerNormalWinPanel>(vAttrList.m_lstGameObj[14],true);
		this.m_artifactWinPanel = CheckAndAddComp<ArtifactWinPanel>(vAttrList.m_lstGameObj[15],true);
		this.m_ShangJingWinPanel = CheckAndAddComp<ShangJingWinPanel>(vAttrList.m_lstGameObj[16],true);
		this.m_XiLianFuBenWinPanel = CheckAndAddComp<XiLianFuBenWinPanel>(vAttrList.m_lstGameObj[17],true);
		this.m_MoNengFeiXuWinPanel = CheckAndAddComp<MoNengFeiXuWinPanel>(vAttrList.m_lstGameObj[18],true);
		this.m_HuanTianShenDianWinPanel = CheckAndAddComp<HuanTianShenDianWinPanel>(vAttrList.m_lstGameObj[19],true);
		this.m_TianDaoShengYuanWinPanel = CheckAndAddComp<TianDaoShengYuanWinPanel>(vAttrList.m_lstGameObj[20],true);
		this.m_ModuoWinPanel = CheckAndAddComp<ModuodoushouWinPanel>(vAttrList.m_lstGameObj[21],true);
		this.m_ModuoLosePanel = CheckAndAddComp<ModuodoushouLosePanel>(vAttrList.m_lstGameObj[22],true);
		this.m_JuLingWinPanel = CheckAndAddComp<JuLingWinPanel>(vAttrList.m_lstGameObj[23],true);
		// The JuLing win panel is hidden right after binding, ahead of the HideAllPanel pass in
		// Awake.
		m_JuLingWinPanel.rootObj.SetActive(false);
		this.m_BindCsWindPanel = CheckAndAddComp<BindMoneyCopySceneWin>(vAttrList.m_lstGameObj[24],true);
		this.m_BindCsLosePanel = CheckAndAddComp<BindMoneyCopySceneLose>(vAttrList.m_lstGameObj[25],true);
		this.m_JuhunCSWinPanel = CheckAndAddComp<JuHunWinPanel>(vAttrList.m_lstGameObj[26],true);
		this.m_CardCsWinPanel = CheckAndAddComp<CardCopySceneWinPanel>(vAttrList.m_lstGameObj[27],true);
		this.m_ChangeJobWinPanel = CheckAndAddComp<ChangeJobWinPanel>(vAttrList.m_lstGameObj[28],true);

		this.m_ExpCSEndPanel = CheckAndAddComp<ExpCSEndPanel>(vAttrList.m_lstGameObj[29],true);
		this.m_bottomTipsLabel = vAttrList.m_lstGameObj[30].GetComponent<UILabel>();
		this.m_RoleName = vAttrList.m_lstGameObj[31].GetComponent<UILabel>();
		this.m_Damage = vAttrList.m_lstGameObj[32].GetComponent<UILabel>();
		this.m_MenPai = vAttrList.m_lstGameObj[33].GetComponent<UISprite>();
		this.m_towerLosePanel = CheckAndAddComp<TowerLosePanel>(vAttrList.m_lstGameObj[34],true);
		this.m_pvpLosePanel = CheckAndAddComp<PvPLosePanel>(vAttrList.m_lstGameObj[35],true);
		this.m_ghfszLosePanel = CheckAndAddComp<GHFSZLosePanel>(vAttrList.m_lstGameObj[36],true);
		this.m_artifactLosePanel = CheckAndAddComp<ArtifactLosePanel>(vAttrList.m_lstGameObj[37],true);
		this.m_ShangJingLosePanel = CheckAndAddComp<ShangJingLosePanel>(vAttrList.m_lstGameObj[38],true);

		this.m_XiLianFuBenLosePanel = CheckAndAddComp<XiLianFuBenLosePanel>(vAttrList.m_lstGameObj[39],true);
		this.m_TianDaoShengYuanLosePanel = CheckAndAddComp<TianDaoShengYuanLosePanel>(vAttrList.m_lstGameObj[40],true);
		this.m_MoNengFeiXuLosePanel = CheckAndAddComp<MoNengFeiXuLosePanel>(vAttrList.m_lstGameObj[41],true);
		this.m_HuanTianShenDianLosePanel = CheckAndAddComp<HuanTianShenDianLosePanel>(vAttrList.m_lstGameObj[42],true);
		this.m_CardCsLosePanel = CheckAndAddComp<CardCopySceneLosePanel>(vAttrList.m_lstGameObj[43],true);
		this.m_ChangeJobLosePanel = CheckAndAddComp<ChangeJobLosePanel>(vAttrList.m_lstGameObj[44],true);
		this.m_LadderWinPanel = CheckAndAddComp<LadderWinPanel>(vAttrList.m_lstGameObj[45],true);
		this.m_LadderLosePanel = CheckAndAddComp<LadderLosePanel>(vAttrList.m_lstGameObj[46],true);
		this.m_SealWinPanel = CheckAndAddComp<LevelSealWinPanel>(vAttrList.m_lstGameObj[47], true);
        this.m_QianFaMoKuWinPanel = CheckAndAddComp<QianFaMoKuWinPanel>(vAttrList.m_lstGameObj[48], true);
        this.m_QianFaMoKuLosePanel = CheckAndAddComp<QianFaMoKuLosePanel>(vAttrList.m_lstGameObj[49], true);
        // Slot 50 is the mask button, which forwards to whichever panel is current; slot 51 is the
        // add-friend button.
        vAttrList.m_lstGameObj[50].GetComponent<UIButton>().onClick.Add(new EventDelegate(this.MaskOnClck));
        vAttrList.m_lstGameObj[51].GetComponent<UIButton>().onClick.Add(new EventDelegate(this.OnClickAddFriendBtn));
    }


    /// <summary>
    /// Unity calls this when the object is destroyed. It closes tip UI again, separately from
    /// Dispose.
    /// </summary>
    private void OnDestroy()
    {
        UIManager.CloseAllTipUI();
    }

    /// <summary>
    /// Used once in Awake to start from a blank state, with the bottom tips and every listed panel
    /// hidden.
    /// </summary>
    private void HideAllPanel()
    {
        m_bottomTipsLabel.gameObject.SetActive(false);
        foreach (CopyEndBasePanel panel in this.m_allPanels)
        {
            panel.rootObj.SetActive(false);
        }
    }

    /// <summary>
    /// The same flag goes to both base backgrounds and all three masks, so they are always on or
    /// off together.
    /// </summary>
    private void SetBGAndMask(bool bOpen)
    {
		this.m_BaseWinBg.SetActive(bOpen);
		this.m_BaseLoseBg.SetActive(bOpen);

		this.m_BaseMask.SetActive(bOpen);
		this.m_WinMask.SetActive(bOpen);
		this.m_LoseMask.SetActive(bOpen);
    }

    // 延迟显示
    private void DelayShow()
    {
        // Puts the main panel back at its parent's origin.
        m_mainPanel.transform.localPosition = Vector3.zero;
    }
    #endregion

    #region panel handling
    /// <summary>
    /// Routes every result message to its panel. Re-sending the panel that is already current only
    /// re-runs ShowPanel with the new message, because hiding and reopening it at once would leave
    /// the new view unopened. Otherwise every registered panel except the new one is hidden
    /// before the switch.
    /// </summary>
    private void SetCurrentPanel(CopyEndBasePanel currPanel, object vObjMsg)
    {
        // 如果立马换，无法打开新的界面
        if (m_currentPanel == currPanel)
        {
            // When the same panel arrives again, it is refreshed in place with the new message
            // instead of being hidden first.
            ShowPanel(m_currentPanel, vObjMsg);
            return;
        }

        // Every listed panel except the target is hidden. The target keeps its active state until
        // ShowPanel activates it.
        foreach (CopyEndBasePanel panel in this.m_allPanels)
        {
            if (panel != currPanel)
            {
                panel.rootObj.SetActive(false);
            }
        }

        // m_currentPanel changes before ShowPanel, so if the panel's Init calls back into this
        // component, the new panel is already current.
        m_currentPanel = currPanel;
        ShowPanel(m_currentPanel, vObjMsg);
    }

    /// <summary>
    /// A null panel is ignored, leaving backgrounds and effects untouched.
    /// </summary>
    private void ShowPanel(CopyEndBasePanel panel, object vObjMsg)
    {
        if (panel != null)
        {
            // A panel counts as a loss only when it is one of these fifteen fields. Any other
            // panel, including the JuLing, JuHun, seal and ExpCS panels, gets the win background,
            // win effect and win sound.
            m_loseBg.SetActive(
                panel == m_pvpLosePanel
                || panel == m_towerLosePanel
                || panel == m_ghfszLosePanel
                || panel == m_artifactLosePanel
                || panel == m_ShangJingLosePanel
                || panel == m_MoNengFeiXuLosePanel
                || panel == m_ChangeJobLosePanel
                || panel == m_XiLianFuBenLosePanel
                || panel == m_ModuoLosePanel
                || panel == m_CardCsLosePanel
                || panel == m_LadderLosePanel
                ||panel == m_TianDaoShengYuanLosePanel
                ||panel == m_HuanTianShenDianLosePanel
                ||panel == m_BindCsLosePanel
                || panel == m_QianFaMoKuLosePanel
            );
            // activeSelf read straight after SetActive returns the flag just set, so exactly one
            // background ends up active.
            m_winBg.SetActive(!m_loseBg.activeSelf);
            if (m_loseBg.activeSelf)
            {
                // PvP results skip the background effect but still get the background itself.
                if (panel != m_pvpLosePanel)
                {
                	EffectManager.Instance.CreateEffect("UIEffect/BG_ui_fuben_shibai_01", m_LoseEffect, 0, "loseBG");
                }
            }
            else
            {
                if (panel != m_pvpWinPanel)
                {
                	EffectManager.Instance.CreateEffect("UIEffect/BG_ui_fuben_shengli_01",m_WinEffect, 0, "winBG");
                }
                // The win sound plays for every win panel, PvP included, because it sits outside
                // the PvP check.
                GameManager.gameManager.SoundManager.PlaySoundEffect(22029);
            }
		    
            // The panel is activated before Init, so Init runs on an active object.
            panel.rootObj.SetActive(true);
            panel.Init(this, vObjMsg);
        }
    }
    
    /// <summary>
    /// PvP is the only result that hides the base backgrounds and masks before choosing a panel.
    /// </summary>
    private void UpdatePvPPanel(GC_PvpBattleResult vMsg)
    {
        SetBGAndMask(false);
        if (vMsg.Win)
        {
            SetCurrentPanel(m_pvpWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_pvpLosePanel, vMsg);
        }
    }
    #endregion

    #region countdown handling
    /// <summary>
    /// Starts the countdown timer and sets the counter from the current copy scene's wait time.
    /// Example: WaitEndTime 15000 gives 15 by integer division. A YuanSuShiLian or XiLianFuBen
    /// scene then starts at 7, the entry with Id 55 at 12, and others at 15. With no table entry
    /// the counter starts at COUNT_DOWN_TIME_DELAY, which is 10.
    /// </summary>
    public void StartCountDown()
    {

        Tab_CopySceneLimit vSceneConf=DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);
        // The timer is keyed UpdateTime, the name HandleOnDisable removes.
        CreateAndAddTimer(0, 1, -1, false, "UpdateTime", UpdateTime);
        int vWaitTime=0;
        if(vSceneConf!=null)
        {
            // Values under 1000 truncate to 0, and the subtractions below can make the start value
            // negative: 5000 gives 5, minus 8 is -3.
            vWaitTime= vSceneConf.WaitEndTime / 1000;
            if (vSceneConf.CopySceneType ==(int)ECopyType.eCopySceneType_YuanSuShiLian)
            {
                vWaitTime -= 8;
            }
            else if (vSceneConf.Id==55)
            {
                vWaitTime -= 3;
            }
            else if (vSceneConf.CopySceneType == (int)ECopyType.eCopySceneType_XiLianFuBen)
            {
                vWaitTime -= 8;
            }
        }
        else
        {
            vWaitTime = COUNT_DOWN_TIME_DELAY;
        }
        m_counter = vWaitTime;
        // Shown immediately so the return button has a number before the first tick.
        UpdateCountDownTxt(m_counter);
    }

    /// <summary>
    /// Does nothing before any panel is current.
    /// </summary>
    private void UpdateCountDownTxt(int counter)
    {
        if (m_currentPanel != null)
        {
            m_currentPanel.UpdateReturnBtnCountDownTxt(counter);
        }
    }

    /// <summary>
    /// Timer callback. Each tick lowers the counter by one and refreshes the text. CountDownEnd is
    /// called on every tick where the counter is zero or less and a panel is current. With a start
    /// of 3, it is first called on the third tick.
    /// </summary>
    private void UpdateTime(object o)
    {
        m_counter--;
        UpdateCountDownTxt(m_counter);
        if (m_counter <= 0 && m_currentPanel != null)
        {
            m_currentPanel.CountDownEnd();
        }
    }

    /// <summary>
    /// Closes this UI according to the running scene's type. Outside the main city it passes extra
    /// arguments to CloseUI; in the main city it uses the defaults. If the running scene has no
    /// Tab_SceneClass entry, only the pop item UI is closed.
    /// </summary>
    public void ClosePanel()
    {
        PopTip.Instance.ClosePopItemUI();
       int vSceneId= GameManager.gameManager.RunningScene;
        Tab_SceneClass vSceneConf= DataInstance<Tab_SceneClass>.Instance.GetDataById(vSceneId);
        if(vSceneConf!=null)
        {
            if (vSceneConf.Type != (int)ESceneType.eSceneType_MainCity)
            {
                UIManager.CloseUI(UIInfo.CopyEndUI, false, true);
            }
            else
            {
                UIManager.CloseUI(UIInfo.CopyEndUI);
            }
        }
      
    }

    /// <summary>
    /// Unlike ClosePanel, this closes with default arguments whatever the scene type.
    /// </summary>
    public void ClosePanelByLose()
    {
        PopTip.Instance.ClosePopItemUI();
        UIManager.CloseUI(UIInfo.CopyEndUI);
    }
    #endregion

    #region update panel handling
    /// <summary>
    /// Only a success shows a panel; a failed seal result changes nothing.
    /// </summary>
    private void UpdateSealPanel(GC_CopySceneEnd vMsg)
    {
        if (vMsg.IsSuccess)
        {
            SetCurrentPanel(m_SealWinPanel, vMsg);
        }
    }

	/// <summary>
	/// Handles the plain GC_CopySceneEnd event. The other GC_CopySceneEnd handlers are reached
	/// through their own event types, because the payload type alone does not pick the handler.
	/// </summary>
	private void UpdateTowerPanel(GC_CopySceneEnd vMsg)
	{
		if (vMsg.IsSuccess)
		{
			SetCurrentPanel(m_towerNormalWinPanel, vMsg);
		}
		else
		{
			SetCurrentPanel(m_towerLosePanel, vMsg);
		}
    }

    /// <summary>
    /// 钱法之魔神战局属性
    /// </summary>
    /// <param name="vMsg"></param>
    public void UpDateQianFaMoKuPanel(GC_BossGongChengEnd vMsg)
    {
        // Win unless the message reports a timeout; no success flag is read here.
        if (!vMsg.IsTimeOut)
        {
            SetCurrentPanel(m_QianFaMoKuWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_QianFaMoKuLosePanel, vMsg);
        }
    }
	public void UpdateShangJingPanel(GC_CopySceneEnd vMsg)
	{
		if (vMsg.IsSuccess)
		{
            SetCurrentPanel(m_ShangJingWinPanel, vMsg);
		}
		else
		{
            SetCurrentPanel(m_ShangJingLosePanel, vMsg);
		}
	}

    public void UpdateCardPanel(GC_CopySceneEnd vMsg)
    {
        if(vMsg.IsSuccess)
        {
            SetCurrentPanel(m_CardCsWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_CardCsLosePanel, vMsg);
        }
    }

    public void UpdateModuoPanel(GC_CopySceneEnd vMsg)
    {
        if(vMsg.IsSuccess)
        {
            SetCurrentPanel(m_ModuoWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_ModuoLosePanel, vMsg);
        }
    }

    /// <summary>
    /// JuLing, JuHun and ExpCS have one panel each, shown whatever the outcome. ShowPanel always
    /// gives that panel the win background.
    /// </summary>
    public void UpdateJuLingPanel(GC_CopySceneEnd vMsg)
    {
        SetCurrentPanel(m_JuLingWinPanel, vMsg);
    }

    public void UpdateJuHunCSPanel(GC_CopySceneEnd vMsg)
    {
        SetCurrentPanel(m_JuhunCSWinPanel, vMsg);
    }

    public void UpdateBindCSPanel(GC_CopySceneEnd vMsg)
    {
        if (vMsg.IsSuccess)
        {
            SetCurrentPanel(m_BindCsWindPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_BindCsLosePanel, vMsg);
        }
    }

    public void UpdateGuildDefenceBattleEndUI(GC_GuildDefenceBattleEnd vMsg)
    {
        // A Point equal to Defence selects the lose panel; every other value selects the win
        // panel.
        if (vMsg.Point == (int)EGuildDefeceBattlePoint.Defence)
        {
            SetCurrentPanel(m_ghfszLosePanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_ghfszWinPanel, vMsg);
        }
    }

    public void UpdateArtifactCopySceneEndUI(GC_ArtifactCopySceneEnd vMsg)
    {
        // A message without Win set is treated as a loss.
        if (vMsg.WinSpecified && vMsg.Win)
        {
            SetCurrentPanel(m_artifactWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_artifactLosePanel, vMsg);
        }
    }

    public void UpdateTianDaoShengYuanEndUI(GC_TianDaoShengYuanEnd vMsg)
    {
        if (vMsg.IsWin)
        {
            SetCurrentPanel(m_TianDaoShengYuanWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_TianDaoShengYuanLosePanel, vMsg);
        }
    }

    public void UpdateHuanTianShenDianEndUI(GC_HuanTianShenDianEnd vMsg)
    {
        if (vMsg.IsWin)
        {
            SetCurrentPanel(m_HuanTianShenDianWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_HuanTianShenDianLosePanel, vMsg);
        }
    }

    public void UpdateXiLianFuBenEndUI(GC_XiLianFuBenEnd vMsg)
    {
        if (vMsg.IsWin)
        {
            SetCurrentPanel(m_XiLianFuBenWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_XiLianFuBenLosePanel, vMsg);
        }
    }

    public void UpdateMoNengFeiXuEndUI(GC_MoNengFeiXuEnd vMsg)
    {
        if (vMsg.IsSuccess)
        {
            SetCurrentPanel(m_MoNengFeiXuWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_MoNengFeiXuLosePanel, vMsg);
        }
    }

    public void UpdateChangeJobEndUI(GC_ChangeJobCopyEnd vMsg)
    {
        if (vMsg.IsSuccess)
        {
            SetCurrentPanel(m_ChangeJobWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_ChangeJobLosePanel, vMsg);
        }
    }

    /// <summary>
    /// Ladder results arrive on GC_LadderEnd but carry the shared GC_CopySceneEnd payload.
    /// </summary>
    public void ShowLadderEnd(GC_CopySceneEnd vMsg)
    {
        if (vMsg.IsSuccess)
        {
            SetCurrentPanel(m_LadderWinPanel, vMsg);
        }
        else
        {
            SetCurrentPanel(m_LadderLosePanel, vMsg);
        }
    }

    public void UpdateExpCSEndUI(GC_ExpCSUI vMsg)
    {
        SetCurrentPanel(m_ExpCSEndPanel, vMsg);
    }

    #endregion
    /// <summary>
    /// Called from the mask button bound in SetAttributes; ignored before any panel is current.
    /// </summary>
    public void MaskOnClck()
    {
        if (m_currentPanel != null)
        {
            m_currentPanel.MaskOnClck();
        }
    }

    /// <summary>
    /// Shows the label on first use and replaces its text. The downward shift applies on every
    /// successful call and adds up: two calls move the label 60 units down, and nothing here moves
    /// it back.
    /// </summary>
    public void SetBottomTips(string sTips, bool bIsSuccess = true)
    {
        if (!m_bottomTipsLabel.gameObject.activeSelf)
        {
            m_bottomTipsLabel.gameObject.SetActive(true);
        }
        m_bottomTipsLabel.text = sTips;
        //成功就移动一定距离   让文字看在排版正中
        if (bIsSuccess)
        {
            m_bottomTipsLabel.transform.localPosition -= new Vector3(0, 30, 0);
        }
    }
    //界面显示初始数据
    private void UpdateBestDamagePanelInfo(List<GC_SearchFriend_Ret.SMDRankUnit> rankList)
	{
        // Stores the list by reference and, when it has entries, fills the best-damage block from
        // entry 0. Each label or sprite is written only when that entry flags the field as set. An
        // empty list leaves the block as it was. The list must not be null, because Count is read
        // first.
        m_RankList = rankList;
		if (m_RankList.Count > 0)
		{
			m_BestDamegepanel.SetActive(true);
			if(rankList[0].StrParam1Specified)
            	UIManager.SetLabel(m_RoleName, rankList[0].StrParam1);

        	if(rankList[0].IntParam1Specified)
            	UIManager.SetLabel(m_Damage, ixlavo.hotfix.Utils.GetHpString(rankList[0].LongParam1, true));

            if (rankList[0].IntParam2Specified)
                UIManager.SetSprite(m_MenPai, GetMenPaiSpriteName(rankList[0].IntParam2));

			// The add-friend button is hidden for the main player's own entry or an existing
			// friend; otherwise it keeps its current state.
			if (rankList[0].Guid == vMainPlayer.GUID || GameManager.gameManager.FriendManager.IsFriend(rankList[0].Guid))
			{
				m_AddFriendBtn.SetActive(false);
			}
		}
	}

    //添加好友
    public void OnClickAddFriendBtn()
    {
		// Relies on m_RankList holding at least one entry, and reads entry 0 again rather than a
		// cached id. An existing friend gets a tip instead of a second request. Otherwise a friend
		// request is sent for that entry and it is added to the recent list.
		if (GameManager.gameManager.FriendManager.IsFriend(m_RankList[0].Guid))
		{
			MessageTipManager.ShowTips(1667117);
		}
		else
		{
			GameManager.gameManager.FriendManager.AddFriend(m_RankList[0].Guid);
            GameManager.gameManager.FriendManager.AddRecent(m_RankList[0].Guid);
		}
    }

	private string GetMenPaiSpriteName(int nMenPai)
	{
		// Integer division drops the last digit, and a zero is always prefixed: 23 gives
		// Roleicon_02_2, 7 gives Roleicon_00_2, and 123 gives Roleicon_012_2.
		return "Roleicon_0"+ (nMenPai/10) +"_2";
	}

    /// <summary>
    /// Subscribes one handler per event type. Several events share the GC_CopySceneEnd payload, so
    /// the event type, not the payload, decides which panel handler runs.
    /// </summary>
    private void HandleOnEnable()
	{
        UIManager.CloseAllTipUI();
        #region register event

        CEventManager.Instance.RegisterEvent<GC_PvpBattleResult>(EEventType.GC_PvpBattleResult, UpdatePvPPanel);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd, UpdateTowerPanel);
        CEventManager.Instance.RegisterEvent<GC_GuildDefenceBattleEnd>(EEventType.GC_GuildDefenceBattleEnd, UpdateGuildDefenceBattleEndUI);
        CEventManager.Instance.RegisterEvent<GC_ArtifactCopySceneEnd>(EEventType.GC_ArtifactCopySceneEnd, UpdateArtifactCopySceneEndUI);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_ShangJingCopySceneEnd, UpdateShangJingPanel);
        CEventManager.Instance.RegisterEvent<GC_MoNengFeiXuEnd>(EEventType.GC_MoNengFeiXuEnd, UpdateMoNengFeiXuEndUI);
        CEventManager.Instance.RegisterEvent<GC_ChangeJobCopyEnd>(EEventType.GC_ChangeJobCopyEnd, UpdateChangeJobEndUI);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_KaPianShiLian, UpdateCardPanel);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_MoDuoDouShou, UpdateModuoPanel);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_JuHun, UpdateJuHunCSPanel);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_BindMoney, UpdateBindCSPanel);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_JuLing, UpdateJuLingPanel);
        CEventManager.Instance.RegisterEvent<GC_XiLianFuBenEnd>(EEventType.GC_XiLianFuBenEnd, UpdateXiLianFuBenEndUI);
        CEventManager.Instance.RegisterEvent<GC_ExpCSUI>(EEventType.GC_ExpCSUI, UpdateExpCSEndUI);
        CEventManager.Instance.RegisterEvent<List<GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.GC_GetData, UpdateBestDamagePanelInfo);
		CEventManager.Instance.RegisterEvent<GC_HuanTianShenDianEnd>(EEventType.GC_HuanTianShenDianEnd, UpdateHuanTianShenDianEndUI);
		CEventManager.Instance.RegisterEvent<GC_TianDaoShengYuanEnd>(EEventType.GC_TianDaoShengYuanEnd, UpdateTianDaoShengYuanEndUI);
		CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_LadderEnd, ShowLadderEnd);
        // This event is raised between registrations, so the GC_LevelSealEnd and
        // GC_BossGongChengEnd handlers are not yet subscribed when it fires.
        CEventManager.Instance.FireEvent(EEventType.UI_StageNewsDataInit);
        CEventManager.Instance.RegisterEvent<GC_CopySceneEnd>(EEventType.GC_LevelSealEnd, UpdateSealPanel);
        CEventManager.Instance.RegisterEvent<GC_BossGongChengEnd>(EEventType.GC_BossGongChengEnd, UpDateQianFaMoKuPanel);
        #endregion
    }

    /// <summary>
    /// Removes each of the twenty registrations made in HandleOnEnable, in a different order, then
    /// removes the countdown timer by its key.
    /// </summary>
    private void HandleOnDisable() 
	{
		
        #region unregister events

        CEventManager.Instance.UnRegisterEvent<GC_PvpBattleResult>(EEventType.GC_PvpBattleResult, UpdatePvPPanel);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_MoDuoDouShou, UpdateModuoPanel);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd, UpdateTowerPanel);
        CEventManager.Instance.UnRegisterEvent<GC_GuildDefenceBattleEnd>(EEventType.GC_GuildDefenceBattleEnd, UpdateGuildDefenceBattleEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_ArtifactCopySceneEnd>(EEventType.GC_ArtifactCopySceneEnd, UpdateArtifactCopySceneEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_ShangJingCopySceneEnd, UpdateShangJingPanel);
        CEventManager.Instance.UnRegisterEvent<GC_MoNengFeiXuEnd>(EEventType.GC_MoNengFeiXuEnd, UpdateMoNengFeiXuEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_ChangeJobCopyEnd>(EEventType.GC_ChangeJobCopyEnd, UpdateChangeJobEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_KaPianShiLian, UpdateCardPanel);
        CEventManager.Instance.UnRegisterEvent<GC_XiLianFuBenEnd>(EEventType.GC_XiLianFuBenEnd, UpdateXiLianFuBenEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_JuHun, UpdateJuHunCSPanel);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_JuLing, UpdateJuLingPanel);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_CopySceneEnd_BindMoney, UpdateBindCSPanel);
        CEventManager.Instance.UnRegisterEvent<GC_ExpCSUI>(EEventType.GC_ExpCSUI, UpdateExpCSEndUI);
        CEventManager.Instance.UnRegisterEvent<List<GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.GC_GetData, UpdateBestDamagePanelInfo);
        CEventManager.Instance.UnRegisterEvent<GC_HuanTianShenDianEnd>(EEventType.GC_HuanTianShenDianEnd, UpdateHuanTianShenDianEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_TianDaoShengYuanEnd>(EEventType.GC_TianDaoShengYuanEnd, UpdateTianDaoShengYuanEndUI);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_LadderEnd, ShowLadderEnd);
        CEventManager.Instance.UnRegisterEvent<GC_CopySceneEnd>(EEventType.GC_LevelSealEnd, UpdateSealPanel);
        CEventManager.Instance.UnRegisterEvent<GC_BossGongChengEnd>(EEventType.GC_BossGongChengEnd, UpDateQianFaMoKuPanel);
        RemoveTimer("UpdateTime");
        #endregion
    }
}
