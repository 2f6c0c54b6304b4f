/*
 * Drives the in-battle skill bar: it binds widgets from the attribute list to skill slots, writes
 * each slot's icon and numeric SkillId label from the class skill list, and each frame animates
 * cooldown overlays, the AP gauge, the blood-awakening gauge and several timed hints. Clicks go
 * through UseSkill, which reads a slot's SkillId and AtkNum labels back, checks function-open
 * bits, cooldowns and AP, then passes the id to the main player. Awake runs InitAttr,
 * InitInspector and InitFunctionOpen in that order and builds the cooldown trackers. It also
 * listens for UI open and close so that HandleOnEnable and HandleOnDisable add and remove the same
 * set of game events. State is shared through PlayerDataPool, the CCoolDownData table and a static
 * instance; ResetBloodAwakeSkill swaps the slots to blood skills and SetPlayerSkill restores the
 * class skills.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Events;
using Shark;
using System.Collections;
using System.Collections.Generic;
using Games.Item;
using UnityEngine;

/// <summary>
/// A single instance is reachable through Instance() once Awake has run; before that the static
/// getter returns null.
/// </summary>
public class SkillBarLogic : ComponentBase
{
    /// <summary>
    /// Tracks one skill's cooldown against the player's CCoolDownData. It caches the cooldown id
    /// from the Tab_SkillEx row, the remaining and full times and their ratio, and raises
    /// StateChange whenever the ready state flips, so the bar replays effects only on transitions.
    /// </summary>
    private class SkillCooldown
    {
        private int m_SkillExId;

        private int m_CoolDownId;

        /// <summary>
        /// Treated as milliseconds, since GetLeftTimeString divides it by 1000; holds whichever
        /// cooldown UpdateCdTime last read, either the skill's own or the shared id 0.
        /// </summary>
        private int m_LeftTime;

        private int m_FullTime;

        /// <summary>
        /// Fraction of the cooldown still left, clamped to 0..1 by UpdateCdTime and used directly
        /// as the overlay sprite's fillAmount.
        /// </summary>
        private float m_Reat;

        /// <summary>
        /// True while the skill can be used: the IsCoolDown getter sets it true only when both the
        /// skill's own cooldown and the shared cooldown id 0 report out of cooldown.
        /// </summary>
        private bool m_IsCoolDown;

        /// <summary>
        /// Raised by the IsCoolDown setter and by SkillExId; UpdateSkillCoolDown reads it and
        /// clears it, so transition effects fire once per flip.
        /// </summary>
        private bool m_StateChange;

        private const int ComCdTimeId = 0;

        /// <summary>
        /// Re-read from the player data pool on every access, so the null checks below cover a pool
        /// that has no cooldown data yet.
        /// </summary>
        private CCoolDownData CdData
        {
            get
            {
                return GameManager.gameManager.PlayerDataPool.CoolDownData;
            }
        }

        public int SkillExId
        {
            get
            {
                return m_SkillExId;
            }
            set
            {
                m_SkillExId = value;
                // A missing table row or missing cooldown data returns early after storing the new
                // id, which leaves m_CoolDownId and the cached times from the previous skill in
                // place.
                Tab_SkillEx tab_SkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(m_SkillExId);
                if (tab_SkillEx == null)
                {
                    return;
                }

                if (CdData == null)
                {
                    return;
                }

                m_CoolDownId = tab_SkillEx.CDTimeId;
                m_LeftTime = CdData.GetCdTimeLeft(m_CoolDownId);
                m_FullTime = CdData.GetCdTime(m_CoolDownId);
                m_Reat = 0f;
                // Starts the tracker as ready with StateChange raised, so the next
                // UpdateSkillCoolDown pass hides the overlay and clears the label; the IsCoolDown
                // getter corrects the state in that same pass if the skill is in fact cooling.
                m_IsCoolDown = true;
                m_StateChange = true;
            }
        }

        public float Reat
        {
            get
            {
                return m_Reat;
            }
            set
            {
                m_Reat = value;
            }
        }

        /// <summary>
        /// Re-evaluated on every read, and refreshes the cached times as a side effect, so callers
        /// must read Reat and GetLeftTimeString only after reading this property in the same pass.
        /// </summary>
        public bool IsCoolDown
        {
            get
            {
                if (CdData != null)
                {
                    bool flag = true;
                    UpdateCdTime();
                    // The skill's own cooldown is checked first; the shared id 0 matters only once
                    // it is over, and then UpdateCdTime(false) makes the overlay show the shared
                    // timer. Example: own cooldown finished but shared one running gives false,
                    // with times taken from id 0.
                    if (!CdData.WhetherOutCd(m_CoolDownId))
                    {
                        flag = false;
                    }
                    else if (!CdData.WhetherOutCd(0))
                    {
                        flag = false;
                        UpdateCdTime(false);
                    }

                    // Writes through the setter only on a change, so StateChange rises once per
                    // transition rather than every frame.
                    if (flag != m_IsCoolDown)
                    {
                        IsCoolDown = flag;
                    }
                }

                return m_IsCoolDown;
            }
            set
            {
                m_IsCoolDown = value;
                m_StateChange = true;
            }
        }

        public bool StateChange
        {
            get
            {
                return m_StateChange;
            }
            set
            {
                m_StateChange = value;
            }
        }

        public SkillCooldown(int nSkillExId)
        {
            Init(nSkillExId);
        }

        public void Init(int nSkillExId)
        {
            SkillExId = nSkillExId;
        }

        /// <summary>
        /// Recomputes the left-time ratio from the skill's own cooldown id when the flag is true,
        /// otherwise from the shared id 0. Example: 3000 left of a 10000 full time gives m_Reat
        /// 0.3; values outside 0..1 are clamped.
        /// </summary>
        public void UpdateCdTime(bool m_CurSkillCdTime = true)
        {
            if (CdData == null)
            {
                return;
            }

            if (m_CurSkillCdTime)
            {
                m_LeftTime = CdData.GetCdTimeLeft(m_CoolDownId);
                m_FullTime = CdData.GetCdTime(m_CoolDownId);
            }
            else
            {
                m_LeftTime = CdData.GetCdTimeLeft(0);
                m_FullTime = CdData.GetCdTime(0);
            }

            // A full time of zero or below would divide by zero, so the ratio is forced to 0,
            // which draws an empty overlay.
            if (m_FullTime <= 0)
            {
                m_Reat = 0f;
                return;
            }

            m_Reat = (float)m_LeftTime / (float)m_FullTime;
            if (m_Reat > 1f)
            {
                m_Reat = 1f;
            }

            if (m_Reat < 0f)
            {
                m_Reat = 0f;
            }
        }

        /// <summary>
        /// Integer division drops the fraction and one is added: 2500 ms shows "3", 3000 ms shows
        /// "4", and 0 shows "1".
        /// </summary>
        public string GetLeftTimeString()
        {
            return (m_LeftTime / 1000 + 1).ToString();
        }
    }

    /// <summary>
    /// The widget references below are filled by InitInspector from fixed positions in the
    /// attribute list; the index each one takes is set there.
    /// </summary>
    private GameObject m_AutoCombatBtn = null;

    private GameObject m_AutoCombatBtnEffectPoint = null;

    private GameObject m_AutoCombatEffect = null;

    private GameObject m_AdEffect = null;

    private GameObject GodSkillShadow = null;

    private GameObject m_AtkEffectRoot = null;

    private GameObject m_StarSoulEffectRoot = null;

    private GameObject m_AddHpBtn = null;

    private GameObject m_SelectTargetBtn = null;

    private GameObject m_AttackBtn = null;

    private GameObject m_SkillBtn = null;

    private GameObject m_BloodBtn = null;

    private GameObject m_HpUsedObj = null;

    private GameObject m_GoAutoCombatOn = null;

    private GameObject m_GoAutoCombatOff = null;

    private GameObject m_GoAutoCombatTemp = null;
    
    private GameObject m_BloodAwakeMask = null;

    private GameObject m_BloodAwaleLine = null;

    private GameObject m_BloodAwakeEffect = null;

    private GameObject m_BloodAwakeEffectRoot = null;

    private GameObject m_BloodAwakeActiveEffect = null;

    private GameObject m_AttackBtnScript = null;

    private GameObject m_HightLightAttackIcon = null;

    private GameObject m_BigSkillEffect = null;
    private GameObject m_FocusOtherPlayer = null;
    private GameObject m_FocusSelect = null;
    
    private GameObject m_FangAnInfo = null;

    private GameObject m_ExpCSHint = null;
    
    private GameObject m_TransferHint = null;

    private GameObject m_UltraHint = null;

    private GameObject m_BigSkillYinDao = null;

    private GameObject m_LadderMoveRoot = null;

    private GameObject m_ShouHu = null;

    private GameObject m_StarSoulSkillMoveRoot = null;

    private GameObject m_StarSoulSkill = null;

    private GameObject m_StarSoulSkillEffect = null;

    /// <summary>
    /// AP gauge for the SI_BOSI slot; UseSkill allows that skill only when this sprite's fillAmount
    /// is exactly 1.
    /// </summary>
    private UISprite ApSprite = null;

    public GameObject AutoCombatEffect
    {
        get
        { return m_AutoCombatEffect; }
    }

    /// <summary>
    /// Flashed for a tenth of a second by UpdateSkillCoolDown when the basic attack enters
    /// cooldown.
    /// </summary>
    Transform m_AtkEffect;

    /// <summary>
    /// Grayed while the AP gauge is below full and set back to normal at full, by InitAp and
    /// UpdateAp.
    /// </summary>
    GrayUISprite m_BigSkillSprite;

    GrayUISprite m_BloodWakeSkillIcon;

    GrayUISprite m_StarSoulSkillSprite;

    UISprite m_FocusOtherPlayerHeadIcon;

    private GameObject[] m_CDEffect;

    /// <summary>
    /// Five effect roots from objs[44..48]; index i matches SkillCd[i]. Their UI_hud_skill_002
    /// children play on use or when a cooldown starts, and UI_hud_skill_003 children play when a
    /// cooldown ends.
    /// </summary>
    private GameObject[] m_SkillEffect;

    /// <summary>
    /// Six slot buttons from objs[49..54], index 0 being the basic attack. Each has SkillIcon,
    /// Lock, SkillId and AtkNum children that SetPlayerSkill writes and UseSkill reads.
    /// </summary>
    private Transform[] m_SkillList;

    private UISprite m_StarSoulApSprite;

    /// <summary>
    /// Overlay sprites for SkillCd[0..3], taken from sprites[3..6]; shown while a skill cools, with
    /// fillAmount taken from its Reat.
    /// </summary>
    private UISprite[] CooldownSprites;

    private UILabel BloodAwakeCDLabel;

    /// <summary>
    /// Seconds-left labels paired index for index with CooldownSprites, taken from labels[1..4].
    /// </summary>
    private UILabel[] CoolDownLabels;

    BigSkillEffectLogic m_BigSkillEffectLogic;

    GameObject m_MoBaiPanel;
    GameObject m_BottomRightMenuPanel;
    GameObject m_SkillPanel;

    GameObject m_TmpSkill;
    GameObject m_HpGo;
    GameObject m_OtherBtnGo;
    GameObject m_BigSkillEffectGo;
    /// <summary>
    /// Time.time when UpdateExpCSHint first saw the blood-awakening cooldown as over; 0 means the
    /// wait has not started.
    /// </summary>
    private float m_TransferHintTime = 0;
    /// <summary>
    /// Same start-time scheme as m_TransferHintTime, but for the big-skill gauge being full.
    /// </summary>
    private float m_UltraHintTime = 0;
    /// <summary>
    /// Seconds both hints in UpdateExpCSHint wait before showing; set to 15 in InitAttr.
    /// </summary>
    private float m_WaitTime;

    /// <summary>
    /// Looked up fresh on each access, so it is null before the main player exists;
    /// UpdateSkillCoolDown returns early in that case.
    /// </summary>
    private Obj_MainPlayer vMainPlayer
    {
        get { return Singleton<ObjManager>.Instance.MainPlayer; }
    }

    #region 属性

    //// 公共冷却
    private float CommonCD;

    //// 溯源寒影食冷却
    private SkillCooldown[] SkillCd;

    //// 最大AP值
    private int MaxAp = 0;

    //// 当前AP值
    private int CurAp;

    //// 现实显示的Ap的值
    private float OldAp = 0;

    //// AP内容填充速度
    private float ApSpeed = 0;

    //// 最大灵力值
    private int MaxStarSky = 0;

    //// 当前灵力值
    private int CurStarSky;

    //// 显示的灵力值
    private float OldStarSky = 0;

    //// 显示灵力值填充速度
    private float StarSkySpeed = 0;

    //// 技能有开启标志位的对应的enum符号的总数
    private int SkillSymbolNum;

    /// <summary>
    /// Cooldown tracker for the basic attack, rebuilt from MenPaiSkills[SI_PUGONG] at the end of
    /// InitSkillCoolDownData; only its move into cooling is shown on the bar.
    /// </summary>
    private SkillCooldown m_AtkCoolDown;

    //// 第一次加载的标志位
    private bool m_First;

    //// 是否是设置技能，是则不播放技能激活特效
    private bool m_IsSetSkill = false;

    //// 血脉技能ID
    private int m_BloodAwakeId;

    //// 血脉技能Cdid
    private int m_BloodAwakeCdId;

    /// <summary>
    /// Item ids of the two item pairs OnClickShouHu searches the backpack for; all four values are
    /// set in InitAttr.
    /// </summary>
    private int YingItemID_1;

    private int YingItemID_2;

    private int RenItemID_1;

    private int RenItemID_2;


    #endregion

    /// <summary>
    /// AP cost of the star soul skill, read from the DelNum_List entry whose DelType is the consume
    /// type; while it is 0 or below the star soul fill is not updated.
    /// </summary>
    private int StarSoulMaxAp = 0;

    /// <summary>
    /// True when ZhuanJingList holds this class's star soul entry; gates the star soul fill in
    /// UpdateAp and the AP check for slot 6 in UseSkill.
    /// </summary>
    private bool bHasStarSoulSkill = false;

    /// <summary>
    /// Fallback name shown on the ShouHu widget when nothing is equipped; loaded once in Awake.
    /// </summary>
    private string vShouHuStr;

    /// <summary>
    /// AP gauge animation rate in AP per second: ResetAp sets ApSpeed to +SpeedRate when the value
    /// rises and to -2 × SpeedRate when it falls.
    /// </summary>
    float SpeedRate;

	/// <summary>
	/// Must run before InitInspector, since the array lengths set here decide how many entries
	/// InitInspector copies. The offsets there are fixed numbers, so changing a length here without
	/// updating them shifts every widget that follows.
	/// </summary>
	private void InitAttr ()
	{
	    m_CDEffect = new GameObject[4];
        m_SkillEffect = new GameObject[5];
        m_SkillList = new Transform[6];
        CooldownSprites = new UISprite[4];
        CoolDownLabels = new UILabel[4];
	   m_WaitTime = 15f; 
        m_First = true;
        m_BloodAwakeId = -1;
        m_BloodAwakeCdId = -1;
        // Four trackers, one per non-basic slot: slot i + 1 on the bar maps to SkillCd[i].
        SkillCd = new SkillCooldown[4];
	    YingItemID_1 = 110010043;
        YingItemID_2 = 110010053;
        RenItemID_1 = 110010063;
        RenItemID_2 = 110010073;
        SpeedRate = 200f;
	}

	/// <summary>
	/// Binds widgets purely by position: GameObjects 0..65, sprites 0..7, labels 0..4 and buttons
	/// 0..5. Reordering the attribute list without changing these indexes attaches the wrong widget
	/// without any error.
	/// </summary>
	private void InitInspector ()
	{
		AttributeList attributeList = GetAttrList();
		var objs = attributeList.m_lstGameObj;
		var labels = attributeList.m_lstLabel;
		var sprites = attributeList.m_lstSprite;
        var buttons = attributeList.m_lstUIButton;

        m_AutoCombatBtn = objs[0];
        m_AutoCombatBtnEffectPoint = objs[1];
        m_AutoCombatEffect = objs[2];
        m_AdEffect = objs[3];
        GodSkillShadow = objs[4];
        m_AtkEffectRoot = objs[5];
        m_StarSoulEffectRoot = objs[6];
        m_AddHpBtn = objs[7];
        m_SelectTargetBtn = objs[8];
        m_AttackBtn = objs[9];
        m_SkillBtn = objs[10];
        m_BloodBtn = objs[11];
        
        m_HpUsedObj = objs[12];
        m_GoAutoCombatOn = objs[13];
        m_GoAutoCombatOff = objs[14];
        m_GoAutoCombatTemp = objs[15];

        m_BloodAwakeMask = objs[16];
        m_BloodAwaleLine = objs[17];
        m_BloodAwakeEffect = objs[18];
        m_BloodAwakeEffectRoot = objs[19];
        m_BloodAwakeActiveEffect = objs[20];
        m_AttackBtnScript = objs[21];
        m_HightLightAttackIcon = objs[22];

        m_BigSkillEffect = objs[23];

        m_FocusOtherPlayer = objs[24];
        m_FocusSelect = objs[25];
        m_FangAnInfo = objs[26];

        m_ExpCSHint = objs[27];
        m_TransferHint = objs[28];
        m_UltraHint = objs[29];

        m_BigSkillYinDao = objs[30];

        m_LadderMoveRoot = objs[31];

        m_ShouHu = objs[32];

        m_StarSoulSkillMoveRoot = objs[33];
        m_StarSoulSkill = objs[34];
        m_StarSoulSkillEffect = objs[35];

        m_AtkEffect = objs[36].transform;
        m_BigSkillSprite = objs[37].GetComponent<GrayUISprite>();
        m_BloodWakeSkillIcon = objs[38].GetComponent<GrayUISprite>();
        m_StarSoulSkillSprite = objs[39].GetComponent<GrayUISprite>();

        // Cooldown effects take objs[40..43], skill effects objs[44..48] and slots objs[49..54];
        // these start offsets assume the array lengths set in InitAttr.
        for (int i = 0; i < m_CDEffect.Length; ++i)
        {
            m_CDEffect[i] = objs[40 + i];
        }
        for (int i = 0; i < m_SkillEffect.Length; ++i)
        {
            m_SkillEffect[i] = objs[44 + i];
        }
        for (int j = 0; j < m_SkillList.Length; ++j)
		{
		    //// 给技能注册点击事件
            m_SkillList[j] = objs[49 + j].transform;

            // Every slot sends clicks to UseSkill, which tells slots apart by their SkillId and
            // AtkNum labels rather than by which button was pressed.
            UIEventListener.Get(m_SkillList[j].gameObject).onClick = UseSkill;
        }
        
        m_MoBaiPanel = objs[55];
        // Each sub-panel object is passed to CheckAndAddComp with its logic type; the
        // BottomRightMenuLogic value it returns supplies OnTweenEnd_Skill as the skill panel's
        // TweenPosition finish callback.
        this.CheckAndAddComp<MoBaiPanelLogic>(m_MoBaiPanel);
        m_BottomRightMenuPanel = objs[56];
        this.CheckAndAddComp<BottomRightMenuLogic>(m_BottomRightMenuPanel);
        m_SkillPanel = objs[57];
        m_SkillPanel.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this.CheckAndAddComp<BottomRightMenuLogic>(m_BottomRightMenuPanel).OnTweenEnd_Skill));
        m_TmpSkill = objs[58];
        this.CheckAndAddComp<TmpSkillUILogic>(m_TmpSkill);
        m_HpGo = objs[59];
        this.CheckAndAddComp<UseHpItemLogic>(m_HpGo);
        m_OtherBtnGo = objs[60];
        this.CheckAndAddComp<OtherBtnPanelLogic>(m_OtherBtnGo);
        m_BigSkillEffectGo = objs[61];
        this.CheckAndAddComp<BigSkillEffectLogic>(m_BigSkillEffectGo);
        
        // objs[62] and objs[63] are extra skill buttons also routed to UseSkill; objs[63] is the
        // star sky button that OnOpenStarSkySkill fills.
        UIEventListener.Get(objs[62]).onClick = UseSkill;

        UIEventListener.Get(objs[63]).onClick = UseSkill;
        m_StarSkySkill = objs[63];
        m_StarSkyEffect = objs[64];
        m_StarSkyEffectMask = objs[65];

        ApSprite = sprites[0];
        m_FocusOtherPlayerHeadIcon = sprites[1];
        m_StarSoulApSprite = sprites[2];
		for (int k = 0; k < CooldownSprites.Length; ++k)
		{
            CooldownSprites[k] = sprites[3 + k];
		}
        m_StarSkyAp = sprites[7];

        BloodAwakeCDLabel = labels[0];
		for (int l = 0; l < CoolDownLabels.Length; ++l)
		{
            CoolDownLabels[l] = labels[1 + l];
		}

        // Button order in the list decides the handler: blood awakening, focus player, ShouHu,
        // scheme switch, target switch, auto combat.
        buttons[0].onClick.Add(new EventDelegate(OnActiveBloodAwakenBtnClick));
        buttons[1].onClick.Add(new EventDelegate(OnClickFocusOtherPlayerBtn));
        buttons[2].onClick.Add(new EventDelegate(OnClickShouHu));
        buttons[3].onClick.Add(new EventDelegate(OnClickFangAn));
        buttons[4].onClick.Add(new EventDelegate(SwitchTarget));
        buttons[5].onClick.Add(new EventDelegate(OnAutoCombatClick));
    }

    /// <summary>
    /// Gives six bar buttons a FunctionOpen component whose hide list holds only the button itself,
    /// then runs its check once. The child paths are searched from rootTransform and must exist,
    /// since .gameObject is read on each result without a null check.
    /// </summary>
    private void InitFunctionOpen()
    {
        GameObject skillObj;
        FunctionOpen functionOpen;
        
        skillObj = rootTransform.Find("SkillPanel/SkillPanel/layermask/Attack").gameObject;
        functionOpen = this.CheckAndAddComp<FunctionOpen>(skillObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(skillObj);
        functionOpen.CheckFunctionOpen();

        skillObj = rootTransform.Find("SkillPanel/SkillPanel/layermask/Skill").gameObject;
        functionOpen = this.CheckAndAddComp<FunctionOpen>(skillObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(skillObj);
        functionOpen.CheckFunctionOpen();

        skillObj = rootTransform.Find("SkillPanel/SkillPanel/layermask/AutoCombat").gameObject;
        functionOpen = this.CheckAndAddComp<FunctionOpen>(skillObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(skillObj);
        functionOpen.CheckFunctionOpen();

        skillObj = rootTransform.Find("SkillPanel/SkillPanel/layermask/Hp/Treatment").gameObject;
        functionOpen = this.CheckAndAddComp<FunctionOpen>(skillObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(skillObj);
        functionOpen.CheckFunctionOpen();

        skillObj = rootTransform.Find("SkillPanel/SkillPanel/layermask/SwitchTarget").gameObject;
        functionOpen = this.CheckAndAddComp<FunctionOpen>(skillObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(skillObj);
        functionOpen.CheckFunctionOpen();

        skillObj = rootTransform.Find("SkillPanel/SkillPanel/layermask/BloodAwaken").gameObject;
        functionOpen = this.CheckAndAddComp<FunctionOpen>(skillObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(skillObj);
        functionOpen.CheckFunctionOpen();
    }

    /// <summary>
    /// Order matters: InitAttr sizes the arrays, InitInspector fills them, and the press handler
    /// and static instance are set before any event can arrive.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        InitFunctionOpen();

        UIEventListener.Get(m_AttackBtnScript).onPress = AttackOnPressed;
        m_Instance = this;

        // Cooldowns must exist before HandleOnEnable runs below, because UpdateSkillCoolDown there
        // reads SkillCd.
        InitSkillCoolDownData();

        if (GameManager.gameManager.IsAutoCombat)
        {
            Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
        }

        vShouHuStr = StrDictionary.GetSimpleString(1662378);

        // Loads the active blood-awakening row and its cooldown id before the first Update reads
        // them.
        SetBloodAwaken();

        // Added with += after InitInspector assigned UseSkill, so a click on slot 0 runs both
        // UseSkill and OnPressPugong.
        UIEventListener.Get(m_SkillList[0].gameObject).onClick += OnPressPugong;

        // Runs the enable path once by hand with this panel's own name, which passes the
        // IsEqualObjName filter; later opens and closes arrive through the two events registered
        // next.
        HandleOnEnable(rootObj.name);
        
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnUIOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnUIClose, HandleOnDisable); 
        // Shows the star sky button when the active scheme holds a star sky skill.
        OnOpenStarSkySkill();
    }

    //// Update is called once per frame
    public override void Update()
    {
        // Each step polls state: cooldowns come from CCoolDownData, the AP gauge moves toward the
        // CurAp value cached by ResetAp, and the hint timers compare against Time.time.
        UpdateSkillCoolDown();
        UpdateAp();
        UpdateStarSky();
        UpdateFocusOtherPlayer();
        UpdateExpCSHint();
        UpdateFirstBigSkill();
        UpdateShouHuInfo();
        UpdateBloodAwaken();
    }

    /// <summary>
    /// Acts only when the opened UI name matches this panel. It refreshes the slots without
    /// effects, registers every game event the bar handles, then rebuilds AP, the cooldown overlays
    /// and the star soul button. The list must stay identical to HandleOnDisable's, or handlers
    /// pile up or remain after close.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str) == false)
        {
            return;
        }

        // SetPlayerSkill also calls InitAp and InitSkillCoolDownData, so SkillCd is rebuilt before
        // UpdateSkillCoolDown runs below.
        SetPlayerSkill(false);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ResetAP, ResetAp);
        CEventManager.Instance.RegisterEvent(EEventType.EET_InitAp, InitAp);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_SetPlayerSkill, SetPlayerSkill);
        CEventManager.Instance.RegisterEvent(EEventType.EET_SetBloodAwaken, SetBloodAwaken);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ShowAutoCombatBtn, ShowAutoCombatBtn);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ShowHpAndSelectTargetBtn, ShowHpAndSelectTargetBtn);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ShowAttackBtn, ShowAttackBtn);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ShowSkillBtn, ShowSkillBtn);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ShowBloodBtn, ShowBloodBtn);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_ResetBloodAwakeSkill, ResetBloodAwakeSkill);
        CEventManager.Instance.RegisterEvent(EEventType.EET_ShowHpUsed, ShowHpUsed);
        CEventManager.Instance.RegisterEvent(EEventType.EET_UpdateAutoCombatBtn, UpdateAutoCombatBtn);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_AddNDeleteAutoCombatBtnEffect, AddNDeleteAutoCombatBtnEffect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_ControlBloodAwakenEffect, ControlEffect);
        // The blood-awakening and menu effect events both go to ControlEffect, with the flag read
        // the same way.
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_ControlMenuEffect, ControlEffect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_ShowFocusOtherPlayer, ShowFocusOtherPlayer);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_GetSkillEffect, GetSkillEffect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EET_SetTempManualMode, SetTempManualMode);
        CEventManager.Instance.RegisterEvent(EEventType.EET_OnFocusTargetChange, OnFocusTargetChange);
        CEventManager.Instance.RegisterEvent(EEventType.Ladder_Main_DialogShow, SkillLadderMove); //天梯界面的移动完成
        CEventManager.Instance.RegisterEvent(EEventType.Ladder_OnScenceLoaded, ShowLadderMainUI); //界面关闭
        CEventManager.Instance.RegisterEvent(EEventType.Ladder_Main_DialogClose, ShowLadderMainUI); //界面关闭
        CEventManager.Instance.RegisterEvent(EEventType.ACTIVE_STAR_Soul_SKILL, OnOpenStarSoulSkill);
        CEventManager.Instance.RegisterEvent(EEventType.OnUseAllPointToLearn, OnLearnStarSoulSkill);
        CEventManager.Instance.RegisterEvent(EEventType.SKILLGOD_LEARNSTATE, InitStarSoulSkill);
        CEventManager.Instance.RegisterEvent(EEventType.STAR_SKY_SKILL_OPEN, OnOpenStarSkySkill);
        
        InitAp();
        UpdateSkillCoolDown();

        InitStarSoulSkill();
    }

    /// <summary>
    /// Removes exactly the handlers HandleOnEnable added, filtered by the same name check.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false)
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ResetAP, ResetAp);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_InitAp, InitAp);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_SetPlayerSkill, SetPlayerSkill);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_SetBloodAwaken, SetBloodAwaken);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ShowAutoCombatBtn, ShowAutoCombatBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ShowHpAndSelectTargetBtn, ShowHpAndSelectTargetBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ShowAttackBtn, ShowAttackBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ShowSkillBtn, ShowSkillBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ShowBloodBtn, ShowBloodBtn);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_ResetBloodAwakeSkill, ResetBloodAwakeSkill);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ShowHpUsed, ShowHpUsed);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_UpdateAutoCombatBtn, UpdateAutoCombatBtn);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_AddNDeleteAutoCombatBtnEffect, AddNDeleteAutoCombatBtnEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_ControlBloodAwakenEffect, ControlEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_ControlMenuEffect, ControlEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_ShowFocusOtherPlayer, ShowFocusOtherPlayer); 
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_GetSkillEffect, GetSkillEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EET_SetTempManualMode, SetTempManualMode);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_OnFocusTargetChange, OnFocusTargetChange);
        CEventManager.Instance.UnRegisterEvent(EEventType.Ladder_Main_DialogShow, SkillLadderMove); //天梯界面的移动完成
        CEventManager.Instance.UnRegisterEvent(EEventType.Ladder_OnScenceLoaded, ShowLadderMainUI); //界面关闭
        CEventManager.Instance.UnRegisterEvent(EEventType.Ladder_Main_DialogClose, ShowLadderMainUI); //界面关闭
        CEventManager.Instance.UnRegisterEvent(EEventType.ACTIVE_STAR_Soul_SKILL, OnOpenStarSoulSkill);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnUseAllPointToLearn, OnLearnStarSoulSkill);
        CEventManager.Instance.UnRegisterEvent(EEventType.SKILLGOD_LEARNSTATE, InitStarSoulSkill);
        CEventManager.Instance.UnRegisterEvent(EEventType.STAR_SKY_SKILL_OPEN, OnOpenStarSkySkill);
    }

    /// <summary>
    /// Runs the disable path first, then drops the open and close listeners so no later UI event
    /// can register handlers on a disposed bar.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnUIOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnUIClose, HandleOnDisable);
    }
    
    /// <summary>
    /// Records on the main player when the basic attack was last pressed; nothing happens if there
    /// is no main player yet.
    /// </summary>
    private void OnPressPugong(GameObject go)
    {
        Games.LogicObj.Obj_MainPlayer myPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (myPlayer == null)
        {
            return;
        }

        myPlayer.LastPressSkillBtnTime = Time.time;
    }

    //按下按钮，武器凶猛头像高亮
    private void AttackOnPressed(GameObject vObj, bool bPressed)
    {
        // The highlight follows the press state: on while held, off on release.
        m_HightLightAttackIcon.SetActive(bPressed);
    }

    //第二个自动战斗按钮特效 levelup
    private void AddNDeleteAutoCombatBtnEffect(bool bIsAdd)
    {
    }

    //// 跳转到天梯界面后，更换背景图片
    private void SkillLadderMove()
    {
        // In the skill ladder scene or the CPVP room the root is moved to (5000, 5000) rather than
        // deactivated, so its children keep their active state; in any other scene it goes back to
        // its origin.
        if (GameManager.gameManager.RunningScene == SceneDefine.CAMP_SKILLLADDER || GameManager.gameManager.RunningScene == SceneDefine.SCENE_ID_CPVPROOM)
        {
            m_LadderMoveRoot.transform.localPosition = new Vector3(5000, 5000, 0);
            return;
        }
        
        m_LadderMoveRoot.transform.localPosition = Vector3.zero;
    }


    //// 更新寿护的状态
    private void UpdateShouHuInfo()
    {
        // Polled each frame. Below level 90 the widget is hidden; otherwise it shows the item in
        // the ET_GODLY1 equip slot, or the fallback name and the Sprite2 marker when that slot is
        // empty.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 90)
        {
            m_ShouHu.SetActive(false);
            return;
        }

        m_ShouHu.SetActive(true);
        CItem pItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent((int)EquipListType.ET_GODLY1);
        if (pItem == null)
        {
            m_ShouHu.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "";
            m_ShouHu.transform.Find("Name").GetComponent<UILabel>().text = vShouHuStr;
            m_ShouHu.transform.Find("Sprite2").gameObject.SetActive(true);
        }
        else
        {
            Tab_CommonItem pItemData = DataInstance<Tab_CommonItem>.Instance.GetDataById((int)pItem.ItemId);
            // If the equipped item has no table row, the widget keeps whatever it showed last
            // frame.
            if (pItemData == null)
            {
                return ;
            }
            m_ShouHu.transform.Find("Sprite2").gameObject.SetActive(false);
            m_ShouHu.transform.Find("Sprite").GetComponent<UISprite>().spriteName = pItemData.Icon;
            m_ShouHu.transform.Find("Name").GetComponent<UILabel>().text = pItemData.Name;
        }
    }

    /// <summary>
    /// With the ET_GODLY1 slot empty it equips a usable matching item from the backpack; with the
    /// slot filled it swaps to an item from the other pair. When nothing fits it opens the
    /// DrawShouHu UI and shows a tip. Only items whose ActiveTime is not before the current server
    /// time count.
    /// </summary>
    public void OnClickShouHu()
    {
        long dbId = -1;
        long itemId = -1;
        CItem pEquip = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent((int)EquipListType.ET_GODLY1);
        if (pEquip == null)
        {
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Count; ++i)
            {
                if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId == YingItemID_1 || GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId == YingItemID_2 || GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId == RenItemID_2 || GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId == RenItemID_1)
                {
                    //// 1、 拿在包裹里有没有寿护，有的话，直接穿戴
                    if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ActiveTime >= ServerTimeHelper.CurServerTime)
                    {
                        // Pick rule: the first usable match is taken, and a later match replaces
                        // it only while the current pick is YingItemID_1 or RenItemID_1. Example:
                        // backpack order RenItemID_1 then YingItemID_2 ends with YingItemID_2;
                        // order YingItemID_2 then RenItemID_1 keeps YingItemID_2.
                        if (itemId == -1)
                        {
                            itemId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId;
                            dbId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemGuid;
                            continue;
                        }
                        else if (itemId == YingItemID_1)
                        {
                            itemId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId;
                            dbId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemGuid;
                            continue;
                        }
                        else if (itemId == RenItemID_1)
                        {
                            itemId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemId;
                            dbId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i].ItemGuid;
                            continue;
                        }
                    }
                }
            }
            if (dbId != -1)
            {
                CG_EQUIP_ITEM msg = new CG_EQUIP_ITEM();
                msg.EquipGuid = dbId;
                // GuidSwap -1 marks an equip into an empty slot; the swap branch below passes the
                // equipped item's guid instead.
                msg.GuidSwap = -1;
                NetworkSystem.Instance.SendMessage(msg);
                MessageTipManager.ShowTips(9502);
                return;
            }
            else
            {
                //// // 2、 打开寿护获取界面
                UIManager.ShowUI(UIInfo.DrawShouHu);
                MessageTipManager.ShowTips(9501);
            }
        }
        else
        {
            {
                //// // 1、如果有死亡达有，穿戴生命达
                int itemIdSwap = 0;
                int itemIdCurrent = 0;
                // With a Ren item equipped the search targets the Ying pair, otherwise the Ren
                // pair, so each click switches between the two pairs.
                if (pEquip.ItemId == RenItemID_2 ||pEquip.ItemId == RenItemID_1)
                {
                    itemIdSwap = YingItemID_1;
                    itemIdCurrent = YingItemID_2;
                }
                else
                {
                    itemIdSwap = RenItemID_1;
                    itemIdCurrent = RenItemID_2;
                }

                // 2. 生命达在背包中，穿戴         
                for (int j = 0; j < GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Count; ++j)
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemId == itemIdSwap || GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemId == itemIdCurrent)
                    {
                        //////  1、 拿在包裹里有没有寿护，有的话，直接穿戴
                        if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ActiveTime >= ServerTimeHelper.CurServerTime && GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ActiveTime >= ServerTimeHelper.CurServerTime)
                        {
                            if (itemId == -1)
                            {
                                itemId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemId;
                                dbId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemGuid;
                                continue;
                            }
                            else if (itemId == YingItemID_1)
                            {
                                itemId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemId;
                                dbId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemGuid;
                                continue;
                            }
                            else if (itemId == RenItemID_1)
                            {
                                itemId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemId;
                                dbId = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemGuid;
                                continue;
                            }
                        }
                    }
                }
                // 点击的是死亡寿护
                if (itemId != -1)
                {
                    CG_EQUIP_ITEM msg = new CG_EQUIP_ITEM();
                    msg.EquipGuid = dbId;
                    msg.GuidSwap = pEquip.ItemGuid;
                    NetworkSystem.Instance.SendMessage(msg);

                    MessageTipManager.ShowTips(9502);
                    return;
                }
                else
                {
                    //// // 2、 打开寿护获取界面
                    UIManager.ShowUI(UIInfo.DrawShouHu);
                    MessageTipManager.ShowTips(9501);
                }
            }
        }
    }

    //// 初始化技能冷却
    private void InitSkillCoolDownData()
    {
        // Skips everything when the player's class has no Tab_OccupationBase row, which leaves
        // SkillCd and m_AtkCoolDown as they were.
        if (DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai) == null)
        {
            return;
        }

        Tab_SkillEx pEx = null;
        //// 获得神通技能列表，如果存在神通技能就使用神通技能
        List<int> tmpShenTongList = GameManager.gameManager.PlayerDataPool.GetShenTongList();
        // SkillCd[i] tracks MenPaiSkills[i + 1], because entry 0 is the basic attack. The loop
        // stops once i + 1 runs past the list: with four class skills, SkillCd[0..2] are filled
        // and SkillCd[3] is left untouched.
        for (int i = 0; i < SkillCd.Length; ++i)
        {
            pEx = null;
            ////加载门派技能，从index 1 开始
            if (i + 1 >= GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count)
            {
                break;
            }

            for (int j = 0; j < tmpShenTongList.Count; ++j)
            {
                // A ShenTong skill replaces the class skill when both ids agree after dividing by
                // 100, e.g. 4501 and 4507 both give 45. Every matching positive entry overwrites
                // pEx, so the last match in the list is used.
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i + 1] / 100 == tmpShenTongList[j] / 100 && tmpShenTongList[j] > 0)
                {
                    pEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(tmpShenTongList[j]);
                }
            }
            if (pEx == null)
            {
                pEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i + 1]);
                if (pEx == null)
                {
                    // A slot with no usable row keeps its previous tracker, or stays null, which
                    // UpdateSkillCoolDown skips.
                    continue;
                }
            }
            if (this.SkillCd[i] == null)
            {
                // Existing trackers are re-initialised in place rather than replaced, so their
                // StateChange is raised again.
                this.SkillCd[i] = new SkillCooldown(pEx.SkillExID);
            }
            else
            {
                this.SkillCd[i].Init(pEx.SkillExID);
            }
        }
        // Built anew on each call, unlike the slot trackers above.
        this.m_AtkCoolDown = new SkillCooldown(GameManager.gameManager.PlayerDataPool.MenPaiSkills[(int)SkillIndex.SI_PUGONG]);
    }

    //// 设置玩家技能
    private void SetPlayerSkill(bool IsPlayEffect)
    {
        // Refreshes the AP gauge first, even when the slots are then handed over to blood
        // awakening below.
        InitAp();

        // 设置了玩家技能就不设置血脉技能
        Obj_MainPlayer pMain = Singleton<ObjManager>.Instance.MainPlayer;
        // While the main player has a blood awakening id, the slots show the blood skills instead
        // and this method stops here.
        if (pMain != null && pMain.BloodAwakenId >= 0)
        {
            ResetBloodAwakeSkill(true);
            return;
        }

        // Suppresses the ready effect on the next UpdateSkillCoolDown pass, since rebuilding the
        // trackers raises StateChange on every one of them.
        m_IsSetSkill = true;
        int OccId = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        if (DataInstance<Tab_OccupationBase>.Instance.GetDataById(OccId) == null)
        {
            return;
        }
        Tab_SkillEx pEx = null;
        int skillExId = -1;
        Transform skillIconTrans = null;
        UISprite skillSprite = null;

        byte[] FunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;

        var skillList = new List<int>();

        // 获得神通技能列表，如果存在神通技能就使用神通技能
        List<int> tmpShenTongList = GameManager.gameManager.PlayerDataPool.GetShenTongList();
        // Builds the displayed list by replacing each class skill with the first ShenTong skill in
        // the same id family (id / 100); skills without such an entry are kept. Example: class
        // skill 4501 with 4507 in the ShenTong list shows 4507.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; ++i)
        {
            int j = 0;
            for (j = 0; j < tmpShenTongList.Count; ++j)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] / 100 == tmpShenTongList[j] / 100)
                {
                    skillList.Add(tmpShenTongList[j]);
                    break;
                }
            }
            // j reaching the list length means the inner loop found no match.
            if (j == tmpShenTongList.Count)
            {
                skillList.Add(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
            }
        }
        // Slots beyond the end of the list are left as they were.
        for (int i = 0; i < m_SkillList.Length; ++i)
        {
            if (i >= skillList.Count)
            {
                break;
            }
            skillExId = skillList[i];
            pEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillExId);
            if (pEx != null)
            {
                skillIconTrans = m_SkillList[i].Find("SkillIcon");
                if (skillIconTrans != null)
                {
                    skillSprite = skillIconTrans.GetComponent<GrayUISprite>();
                    if (i == 0)//普攻
                    {
                        //特殊处理： 战士群攻，法师单攻，道修群攻
                        int isaoe = GameManager.gameManager.PlayerDataPool.ChangeJobId % FirstOpenDefine.DEF_AOE_ROLE_DIV;
                        // ChangeJobId splits by DEF_AOE_ROLE_DIV into a role (quotient) and an AOE
                        // variant (remainder above 0); with a divisor of 10, 21 gives role 2 and
                        // the _aoe sprite. A role that matches no case leaves the icon unchanged.
                        switch (GameManager.gameManager.PlayerDataPool.ChangeJobId / FirstOpenDefine.DEF_AOE_ROLE_DIV)
                        {
                            case FirstOpenDefine.DEF_ROLE_SOLDIER_RED:
                                if (isaoe > 0)
                                {
                                    UIManager.SetSprite(skillSprite, "role1_aoe");
                                }
                                else
                                {
                                    UIManager.SetSprite(skillSprite, "role1");
                                }
                                break;
                            case FirstOpenDefine.DEF_ROLE_FAIRY_BLUE:
                                if (isaoe > 0)
                                {
                                    UIManager.SetSprite(skillSprite, "role2_aoe");
                                }
                                else
                                {
                                    UIManager.SetSprite(skillSprite, "role2");
                                }
                                break;
                            case FirstOpenDefine.DEF_ROLE_WIZARD_YELLOW:
                                if (isaoe > 0)
                                {
                                    UIManager.SetSprite(skillSprite, "role3_aoe");
                                }
                                else
                                {
                                    UIManager.SetSprite(skillSprite, "role3");
                                }
                                break;
                            case FirstOpenDefine.DEF_ROLE_TAOIST_GREEN:
                                if (isaoe > 0)
                                {
                                    UIManager.SetSprite(skillSprite, "role4_aoe");
                                }
                                else
                                {
                                    UIManager.SetSprite(skillSprite, "role4");
                                }
                                break;
                        }
                    }
                    else
                    {
                        // The activation effect replays only when the icon actually changes and
                        // the caller asked for effects, as OnClickFangAn does.
                        if (skillSprite.spriteName != pEx.Icon && IsPlayEffect)
                        {
                            for (int index = 0; index < skillSprite.transform.Find("Effect/UI_hud_skill_003").childCount; ++index)
                            {
                                Transform cdTransChildTrans = skillSprite.transform.Find("Effect/UI_hud_skill_003").GetChild(index);
                                cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                                cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                            }
                        }
                        UIManager.SetSprite(skillSprite, pEx.Icon);
                    }
                }


                // Slots from SI_HANYING on stay locked until their function-open bit is set:
                // SkillIcon is hidden and Lock shown.
                if (i >= (int)SkillIndex.SI_HANYING) //有寒影，食
                {
                    bool isOpen = false;
                    switch (i)
                    {
                        case (int)SkillIndex.SI_HANYING://寒影
                            isOpen = BitOperator.GetBitFlag(FunctionOpen, FirstOpenDefine.DEF_FIRST_OPEN_HANYING);
                            break;
                        case (int)SkillIndex.SI_SUYUAN://溯源
                            isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SyncSourceSkill);
                            break;
                        case (int)SkillIndex.SI_YINGDUN://神的影盾
                            isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SpriteSkill);
                            break;
                        case (int)SkillIndex.SI_FENGYIN://封印
                            isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SealSkill);
                            break;
                        case (int)SkillIndex.SI_BOSI: //大招
                            isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_Ultra);
                            break;
                    }
                    if (isOpen)
                    {
                        if (!m_SkillList[i].Find("SkillIcon").gameObject.activeSelf)
                        {
                            m_SkillList[i].Find("SkillIcon").gameObject.SetActive(true);
                        }
                        if (m_SkillList[i].Find("Lock").gameObject.activeSelf)
                        {
                            m_SkillList[i].Find("Lock").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (m_SkillList[i].Find("SkillIcon").gameObject.activeSelf)
                        {
                            m_SkillList[i].Find("SkillIcon").gameObject.SetActive(false);
                        }
                        if (!m_SkillList[i].Find("Lock").gameObject.activeSelf)
                        {
                            m_SkillList[i].Find("Lock").gameObject.SetActive(true);
                        }
                    }
                }
                // UseSkill reads this label back as the id to cast, so it has to match the skill
                // whose icon the slot shows.
                m_SkillList[i].Find("SkillId").GetComponent<UILabel>().text = skillExId.ToString();
            }
        }

        // Cooldown trackers are rebuilt after the icons so they follow the same class skills; the
        // scheme badge is refreshed last.
        InitSkillCoolDownData();
        InitActiveFangAnInfo();
    }

    //// 初始化方案Icon
    public void InitActiveFangAnInfo()
    {
        // Shown only after the change-soul function opens. Sprite names use the active scheme
        // index plus one, so index 0 gives "FangAn1"; all four button states get the same sprite,
        // so it does not change on hover or press.
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, FirstOpenDefine.DEF_FIRST_OPEN_CHANGESOUL))
        {
            m_FangAnInfo.SetActive(true);
            m_FangAnInfo.transform.Find("Name").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChangeShenTong[GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId].Name;
            m_FangAnInfo.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "FangAn" + (GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId + 1);
            m_FangAnInfo.transform.Find("Sprite").GetComponent<UIButton>().normalSprite = "FangAn" + (GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId + 1);
            m_FangAnInfo.transform.Find("Sprite").GetComponent<UIButton>().hoverSprite = "FangAn" + (GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId + 1);
            m_FangAnInfo.transform.Find("Sprite").GetComponent<UIButton>().pressedSprite = "FangAn" + (GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId + 1);
            m_FangAnInfo.transform.Find("Sprite").GetComponent<UIButton>().disabledSprite = "FangAn" + (GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId + 1);
        }
        else
        {
            m_FangAnInfo.SetActive(false);
        }
    }

    //// 点击方案图标
    public void OnClickFangAn()
    {
        //// 屏蔽血脉中的点击
        if (m_bIsBloodAwake)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1718}"));
            return;
        }

        //// 激活下一个方案，如果没激活到下一个。激活方案1
        int nextIndex = GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId + 1;
        // Cycles through three schemes, 0 → 1 → 2 → 0. If the next scheme's SV_Fangan_S1 + index
        // bit is not set, the active scheme falls back to 0; from 1 with scheme 2 closed the
        // result is 0.
        if (nextIndex == 3)
        {
            nextIndex = 0;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundDefine.SECTOR_SKYDRAGEN_CAMERA_SHAKE, 1.0f);
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)SPView.SV_Fangan_S1 + nextIndex))
        {
            GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId = nextIndex;
        }
        else
        {
            GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId = 0;
        }
        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1739}", GameManager.gameManager.PlayerDataPool.ChangeShenTong[GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId].Name));

        // Rebuilds the slots with effects for the new scheme, then resets auto combat when it is
        // running.
        SetPlayerSkill(true);
        if (GameManager.gameManager.IsAutoCombat)
        {
            vMainPlayer.ResetAutoCombat();
        }
    }


    //// 设置技能冷却
    public void UpdateSkillCoolDown()
    {
        // Polled every frame and also called from HandleOnEnable; does nothing until the main
        // player exists.
        if (vMainPlayer == null)
        {
            return;
        }

        for (int i = 0; i < SkillCd.Length; ++i)
        {
            bool isOpen = true;
            byte[] FunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;
            // Gate bits by tracker index: 0 HANYING, 1 SyncSource, 2 Sprite, 3 Seal. They are
            // re-read every frame, so a newly opened function shows its overlay without a rebuild.
            switch (i)
            {
                case 0:
                    isOpen = BitOperator.GetBitFlag(FunctionOpen, FirstOpenDefine.DEF_FIRST_OPEN_HANYING);
                    break;
                case 1:
                    isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SyncSourceSkill);
                    break;
                case 2:
                    isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SpriteSkill);
                    break;
                case 3:
                    isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SealSkill);
                    break;
                case 4:
                    isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_Ultra);
                    break;
            }

            if (this.SkillCd[i] == null)
            {
                continue;
            }

            // Reading IsCoolDown refreshes Reat and the left time, so the fill and label below use
            // this frame's values; false means the skill is still cooling.
            if (!this.SkillCd[i].IsCoolDown)
            {
                // During blood awakening overlays are drawn even for slots whose function is
                // closed.
                if (isOpen || m_bIsBloodAwake)
                {
                    CooldownSprites[i].fillAmount = this.SkillCd[i].Reat;
                    UIManager.SetLabel(CoolDownLabels[i], this.SkillCd[i].GetLeftTimeString());

                    // On the flip into cooling the overlay is shown and the UI_hud_skill_002
                    // effect replayed, once per flip.
                    if (this.SkillCd[i].StateChange)
                    {
                        this.SkillCd[i].StateChange = false;
                        CooldownSprites[i].gameObject.SetActive(true);
                        Transform effectTransRoot = this.m_SkillEffect[i].transform.Find("UI_hud_skill_002");
                        for (int index = 0; index < effectTransRoot.childCount; ++index)
                        {
                            Transform cdTransChildTrans = effectTransRoot.GetChild(index);
                            cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                            cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                        }
                    }
                }
            }
            else
            {
                if (isOpen || m_bIsBloodAwake)
                {
                    // On the flip to ready the overlay hides and the label clears; the ready
                    // effect is skipped on the first pass after Awake and on the pass after
                    // SetPlayerSkill or ResetBloodAwakeSkill rebuilt the trackers.
                    if (this.SkillCd[i].StateChange)
                    {
                        this.SkillCd[i].StateChange = false;
                        CooldownSprites[i].gameObject.SetActive(false);
                        UIManager.SetLabel(this.CoolDownLabels[i], "");
                        if (!(this.m_First || this.m_IsSetSkill))//动画循环播放一次
                        {
                            Transform effectTransRoot = this.m_SkillEffect[i].transform.Find("UI_hud_skill_003");
                            if (effectTransRoot != null)
                            {
                                for (int index = 0; index < effectTransRoot.childCount; ++index)
                                {
                                    Transform cdTransChildTrans = effectTransRoot.GetChild(index);
                                    cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                                    cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                                }
                            }
                        }
                    }
                }
            }
        }
        // For the basic attack only the move into cooling is shown: m_AtkEffect turns on and
        // AfterSetFalse turns it off 0.1 s later.
        if (!this.m_AtkCoolDown.IsCoolDown)
        {
            if (this.m_AtkCoolDown.StateChange)
            {
                this.m_AtkCoolDown.StateChange = false;
                m_AtkEffect.gameObject.SetActive(true);
                StartCoroutineManager.inst.ProcessFun(AfterSetFalse());
            }
        }
        // Both suppression flags last for a single pass.
        this.m_First = false;
        this.m_IsSetSkill = false;
    }

    /// <summary>
    /// Coroutine started by UpdateSkillCoolDown; it waits 0.1 seconds of scaled time and then hides
    /// the attack flash.
    /// </summary>
    private IEnumerator AfterSetFalse()
    {
        yield return new WaitForSeconds(0.1f);
        m_AtkEffect.gameObject.SetActive(false);
    }

    //// 前5个播放特效，第5个放开显示屏蔽遮罩
    private void GetSkillEffect(int nIndex)
    {
        // Replays the ready effect of the given slot index. Index 4 also sets the auto-combat drug
        // preference, resets auto combat and starts the first big-skill guide that
        // UpdateFirstBigSkill times out.
        if (nIndex >= 0 && nIndex <= 5)
        {
            Transform effectTransRoot = this.m_SkillEffect[nIndex].transform.Find("UI_hud_skill_003");
            if (effectTransRoot != null)
            {
                for (int index = 0; index < effectTransRoot.childCount; ++index)
                {
                    Transform cdTransChildTrans = effectTransRoot.GetChild(index);
                    cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                    cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                }
            }

            if (nIndex == 4)//神的降魔，爆炸显示屏蔽信息
            {
                // UpdateFirstBigSkill writes a different value back once its 20-second window
                // ends.
                PlayerPreferenceData.AutoCombatSkillUseDrug = 0x7F;

                Singleton<ObjManager>.GetInstance().MainPlayer.ResetAutoCombat();
                m_bIsFirstBigSkill = true;
                if (!m_BigSkillYinDao.activeSelf)
                {
                    m_BigSkillYinDao.SetActive(true);
                }
            }

        }
    }

    //// 开星空技能
    private void OnOpenStarSkySkill()
    {
        //// 显示星空
        List<int> StarSkySkillList = GameManager.gameManager.PlayerDataPool.ChangeShenTong[GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId].ActiveSkill;
        // Compares every Tab_StarSkySkillBase row with every active skill of the current scheme.
        // Each match moves the star soul root to x = -68 and fills the star sky button with the
        // skill id, a gray icon, an empty AP fill and its effect shown.
        var starSkyEn = DataInstance<Tab_StarSkySkillBase>.Instance.GetData().GetEnumerator();

        while (starSkyEn.MoveNext())
        {
            for (int i = 0; i < StarSkySkillList.Count; ++i)
            {
                if (StarSkySkillList[i] == starSkyEn.Current.Value.SkllExId)
                {
                    var skill = DataInstance<Tab_SkillEx>.Instance.GetDataById(StarSkySkillList[i]);
                    if (skill == null)
                    {
                        // A matching id with no Tab_SkillEx row ends the whole scan, not just this
                        // entry.
                        return;
                    }

                    m_StarSoulSkillMoveRoot.transform.localPosition = new Vector3(-68, 0, 0);
                    m_StarSkySkill.SetActive(true);

                    var sprite = m_StarSkySkill.transform.Find("SkillIcon").GetComponent<GrayUISprite>();
                    var apSprite = m_StarSkySkill.transform.Find("APIcon").GetComponent<UISprite>();

                    m_StarSkySkill.transform.Find("SkillId").GetComponent<UILabel>().text = StarSkySkillList[i].ToString();
                    apSprite.fillAmount = 0;

                    UIManager.SetSprite(sprite, skill.Icon);
                    sprite.SetGray();
                    m_StarSkyEffect.SetActive(true);

                    var lock_pos = m_StarSkySkill.transform.Find("Lock");
                    if (lock_pos != null)
                    {
                        lock_pos.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //// 开星魂技能
    private void OnOpenStarSoulSkill()
    {
        // Runs only at the star-soul class level with its function bit set; otherwise the button
        // stays as InitStarSoulSkill left it.
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel != MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_CLASSLEVEL)//判断是不是五职
        {
            return;
        }
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_FUNCTIONID))
        {
            return;
        }
        int mCode = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;

        //专精技能只随机一个
        Tab_OccupationBase tOccupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(mCode);
        if (tOccupationBase == null)
        {
            return;
        }

        int skillId = tOccupationBase.StarSoulSkillId;

        var skill = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);

        if (skill == null)
        {
            return;
        }

        // x = -10 is the shown position; InitStarSoulSkill parks the root at 55 while the button
        // is hidden.
        m_StarSoulSkillMoveRoot.transform.localPosition = new Vector3(-10, 0, 0);
        m_StarSoulSkill.SetActive(true);

        var sprite = m_StarSoulSkillSprite;

        m_StarSoulSkill.transform.Find("SkillId").GetComponent<UILabel>().text = skillId.ToString();
        // Starts empty and gray; OnLearnStarSoulSkill or UpdateAp fills the energy later.
        m_StarSoulApSprite.fillAmount = 0;

        UIManager.SetSprite(sprite, skill.Icon);
        sprite.SetGray();
        m_StarSoulSkillEffect.SetActive(false);

        var lock_pos = m_StarSoulSkill.transform.Find("Lock");
        if (lock_pos != null)
        {
            lock_pos.gameObject.SetActive(false);
        }
    }
    
    //// 学习成功后刷新灵魂专一
    private void OnLearnStarSoulSkill()
    {
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel != MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_CLASSLEVEL)//判断是不是五职
        {
            return;
        }

        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_FUNCTIONID))
        {
            return;
        }
        
        int skillId = -1;
        // Takes the skill id from the label written by InitStarSoulSkill or OnOpenStarSoulSkill;
        // an unparsable label means the button was never filled, and nothing happens.
        if (int.TryParse(m_StarSoulSkill.transform.Find("SkillId").GetComponent<UILabel>().text, out skillId))
        {
            var skill = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);

            if (skill == null)
            {
                return;
            }
            //显示魂玉能量
            int mCode = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData> list = GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingList;
            if (list != null)
            {
                for (int index = 0; index < list.Count; ++index)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData tmp = list[index];
                    if (tmp != null)
                    {
                        // The loop leaves bHasStarSoulSkill true on a match and false when the
                        // last non-null entry examined did not match; an empty list keeps the
                        // previous value.
                        if (tmp.Id == mCode / FirstOpenDefine.DEF_ROLE_SINGLE_DIV * FirstOpenDefine.DEF_MERGE_DIV + MclassSKillDefine.DEF_ONESTARSKILL_CHILDINDEX)
                        {
                            bHasStarSoulSkill = true;
                            break;
                        }
                        else
                        {
                            bHasStarSoulSkill = false;
                        }
                    }
                }

                if (bHasStarSoulSkill)
                {
                    int index = -1;
                    // Finds the consume-type entry in DelType_List; DelNum_List at the same index
                    // is the AP the skill costs. Without such an entry StarSoulMaxAp keeps its
                    // earlier value.
                    for (index = 0; index < skill.DelType_List.Count; ++index)
                    {
                        if (skill.DelType_List[index] == MclassSKillDefine.DEF_ONTRSASOUL_CONSUME_SKILLTYPE)
                        {
                            break;
                        }
                    }

                    if (index < skill.DelType_List.Count)
                    {
                        StarSoulMaxAp = skill.DelNum_List[index];
                    }

                    if (StarSoulMaxAp <= 0)
                    {
                        return;
                    }

                    // Uses the current AP, e.g. CurAp 150 against a cost of 300 gives 0.5 and a
                    // gray icon; at or above the cost the icon turns normal and its effect shows.
                    this.m_StarSoulApSprite.fillAmount = (float)CurAp / (float)StarSoulMaxAp;
                    if (m_StarSoulApSprite.fillAmount >= 0f && m_StarSoulApSprite.fillAmount < 1f)
                    {
                        m_StarSoulSkillSprite.SetGray();
                        if (m_StarSoulSkillEffect.activeSelf)
                        {
                            m_StarSoulSkillEffect.SetActive(false);
                        }
                    }
                    else
                    {
                        m_StarSoulSkillSprite.SetNormal();

                        if (!m_StarSoulSkillEffect.activeSelf)
                        {
                            m_StarSoulSkillEffect.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    private void InitStarSoulSkill()
    {
        // Hides the button and parks it at x = 55 first, so a player who fails any check below
        // ends with no star soul button.
        m_StarSoulSkillMoveRoot.transform.localPosition = new Vector3(55, 0, 0);
        m_StarSoulSkill.SetActive(false);

        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel != MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_CLASSLEVEL)//判断是不是五职
        {
            return;
        }

        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_FUNCTIONID))
        {
            return;
        }

        int mCode = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;


        //专精技能只随机一个
        Tab_OccupationBase tOccupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(mCode);
        if (tOccupationBase == null)
        {
            return;
        }

        int skillId = tOccupationBase.StarSoulSkillId;

        var skill = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);

        if (skill == null)
        {
            return;
        }

        m_StarSoulSkillMoveRoot.transform.localPosition = new Vector3(-10, 0, 0);
        m_StarSoulSkill.SetActive(true);

        var sprite = m_StarSoulSkillSprite;

        m_StarSoulSkill.transform.Find("SkillId").GetComponent<UILabel>().text = skillId.ToString();
        m_StarSoulApSprite.fillAmount = 0;

        UIManager.SetSprite(sprite, skill.Icon);
        sprite.SetGray();
        m_StarSoulSkillEffect.SetActive(false);

        var lock_pos = m_StarSoulSkill.transform.Find("Lock");
        if (lock_pos != null)
        {
            lock_pos.gameObject.SetActive(false);
        }
        
        //显示魂玉能量
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData> list = GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingList;
        if (list != null)
        {
            for (int index = 0; index < list.Count; ++index)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData tmp = list[index];
                if (tmp != null)
                {
                    // Entry id is MenPai divided by 10, times 100, plus
                    // DEF_ONESTARSKILL_CHILDINDEX; integer division makes MenPai 23 give 200 plus
                    // that index.
                    if (tmp.Id == mCode / 10 * 100 + MclassSKillDefine.DEF_ONESTARSKILL_CHILDINDEX)
                    {
                        bHasStarSoulSkill = true;
                        break;
                    }
                    else
                    {
                        bHasStarSoulSkill = false;
                    }
                }
            }
            // An empty list clears the flag here; a list holding only null entries leaves it
            // unchanged.
            if (list.Count == 0)
            {
                bHasStarSoulSkill = false;
            }

            if (bHasStarSoulSkill)
            {
                int index = -1;
                for (index = 0; index < skill.DelType_List.Count; ++index)
                {
                    if (skill.DelType_List[index] == MclassSKillDefine.DEF_ONTRSASOUL_CONSUME_SKILLTYPE)
                    {
                        break;
                    }
                }

                if (index < skill.DelType_List.Count)
                {
                    StarSoulMaxAp = skill.DelNum_List[index];
                }

                if (StarSoulMaxAp <= 0)
                {
                    return;
                }

                this.m_StarSoulApSprite.fillAmount = (float)CurAp / (float)StarSoulMaxAp;
                if (m_StarSoulApSprite.fillAmount >= 0f && m_StarSoulApSprite.fillAmount < 1f)
                {
                    m_StarSoulSkillSprite.SetGray();
                    if (m_StarSoulSkillEffect.activeSelf)
                    {
                        m_StarSoulSkillEffect.SetActive(false);
                    }
                }
                else
                {
                    m_StarSoulSkillSprite.SetNormal();

                    if (!m_StarSoulSkillEffect.activeSelf)
                    {
                        m_StarSoulSkillEffect.SetActive(true);
                    }
                }
            }
        }
    }

    //// 使用技能
    public void UseSkill(GameObject button)
    {
        //// 如果没有可用的玩家，不用技能 ===
        Obj_MainPlayer pPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (pPlayer == null)
        {
            return;
        }


        // The SkillId label holds the id to cast, written by SetPlayerSkill, ResetBloodAwakeSkill
        // or the star buttons; a non-numeric label ends the click.
        int nComdIndex = -1;
        if (!int.TryParse(button.transform.Find("SkillId").GetComponent<UILabel>().text, out nComdIndex))
        {
            return;
        }

        //// 判断控制权
        Transform Skill_UseNum = button.transform.Find("AtkNum");
        // AtkNum holds the slot number used for gating, cooldown and effect lookup; int.Parse
        // requires it to be numeric.
        int skillNum = int.Parse(Skill_UseNum.GetComponent<UILabel>().text);

        byte[] FunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;

        bool isOpen = true;
        // Slot numbers with no case here, such as 0 for the basic attack, count as open.
        switch (skillNum)
        {
            case (int)SkillIndex.SI_HANYING:
                isOpen = BitOperator.GetBitFlag(FunctionOpen, FirstOpenDefine.DEF_FIRST_OPEN_HANYING);
                break;
            case (int)SkillIndex.SI_SUYUAN:
                isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SyncSourceSkill);
                break;
            case (int)SkillIndex.SI_YINGDUN:
                isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SpriteSkill);
                break;
            case (int)SkillIndex.SI_FENGYIN:
                isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SealSkill);
                break;
            case (int)SkillIndex.SI_BOSI:
                isOpen = BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_Ultra);
                break;
            case 6:
                isOpen = BitOperator.GetBitFlag(FunctionOpen, MclassSKillDefine.DEF_ONSTRASOUL_CANLEARN_FUNCTIONID);
                break;
        }

        // Only shows the tip; a closed slot is refused further down, after the cooldown check.
        if (!m_bIsBloodAwake && !isOpen)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662379));
        }

        //// 判断是否在冷却，在冷却的话就屏蔽使用
        if (skillNum > 0 && skillNum < (int)SkillIndex.SI_BOSI && SkillCd[skillNum - 1] != null && !SkillCd[skillNum - 1].IsCoolDown)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662380));
            return;
        }

        //// 屏蔽血脉技能中对应的按键操作
        if (m_bIsBloodAwake)
        {
            // During blood awakening every slot counts as open, matching UpdateSkillCoolDown.
            isOpen = true;
        }

        if (!isOpen && skillNum >= 1)
        {
            return;
        }
        //// 只有1、2、3、4、5显示特效
        if (skillNum > 0)
        {
            if (Skill_UseNum != null)
            {
                switch (skillNum)
                {
                    case 0:
                        break;
                    case (int)SkillIndex.SI_HANYING:
                    case (int)SkillIndex.SI_SUYUAN:
                    case (int)SkillIndex.SI_YINGDUN:
                    case (int)SkillIndex.SI_FENGYIN:
                        {
                            Transform skillTransRoot = this.m_SkillEffect[skillNum - 1].transform.Find("UI_hud_skill_002");
                            for (int index = 0; index < skillTransRoot.childCount; ++index)
                            {
                                Transform cdTransChildTrans = skillTransRoot.GetChild(index);
                                cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                                cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                            }
                        }
                        break;
                    case (int)SkillIndex.SI_BOSI:
                        {
                            // SI_BOSI needs a full gauge; the check uses the displayed fill, so it
                            // waits for UpdateAp's animation to reach 1 even when CurAp is already
                            // at MaxAp.
                            if (this.ApSprite.fillAmount == 1f)
                            {
                                Transform skillTransRoot = this.ApSprite.transform.parent.Find("EffectRoot").Find("UI_hud_skill_002");
                                for (int index = 0; index < skillTransRoot.childCount; ++index)
                                {
                                    Transform cdTransChildTrans = skillTransRoot.GetChild(index);
                                    cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                                    cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                                }
                            }
                            else
                            {
                                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662381));
                                return;
                            }
                            // Using the big skill ends the first big-skill guide early.
                            m_bIsFirstBigSkill = false;
                            if (m_BigSkillYinDao.activeSelf == true)
                            {
                                m_BigSkillYinDao.SetActive(false);
                            }
                        }
                        break;
                    case 6://6是奖励技能
                        // Slot 6 is the star soul button: with the skill learned it needs CurAp at
                        // or above StarSoulMaxAp; without it the click only shows a tip naming the
                        // skill.
                        if (bHasStarSoulSkill)
                        {
                            if (this.CurAp >= StarSoulMaxAp)
                            {
                                Transform skillTransRoot = this.m_StarSoulApSprite.transform.parent.Find("EffectRoot").Find("UI_hud_skill_002");
                                for (int index = 0; index < skillTransRoot.childCount; ++index)
                                {
                                    Transform cdTransChildTrans = skillTransRoot.GetChild(index);
                                    cdTransChildTrans.GetComponent<ParticleSystem>().Stop();
                                    cdTransChildTrans.GetComponent<ParticleSystem>().Play();
                                }
                            }
                            else
                            {
                                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662381));
                                return;
                            }

                        }
                        else
                        {
                            int skillId = -1;
                            if (int.TryParse(button.transform.Find("SkillId").GetComponent<UILabel>().text, out skillId))
                            {
                                var skill = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);

                                if (skill == null)
                                {
                                    return;
                                }
                                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{4333}", skill.Name));
                            }

                            return;
                        }

                        break;
                }
            }
        }

        // Only non-basic slots are queued as auto combat's next skill; every click that gets this
        // far goes to UseSkillOpt with its button.
        if (skillNum > 0)
        {
            pPlayer.SetAutoCombatNextSkill(nComdIndex);
        }
        pPlayer.UseSkillOpt(nComdIndex, button);

    }

    public void OnAutoCombat()
    {
    }

    private void SetTempManualMode(bool bActive)
    {
        // Temporary manual mode replaces the on indicator with the temp one; UpdateAutoCombatBtn
        // and OnAutoCombatClick hide the temp indicator again.
        m_GoAutoCombatOn.gameObject.SetActive(!bActive);
        m_GoAutoCombatTemp.gameObject.SetActive(bActive);
        //// 临时手动模式	
    }

    //// 灵力
    //// 初始化ap
    private void InitAp()
    {
        // ResetAp loads CurAp, MaxAp and the animation speed; the gauge then jumps straight to
        // CurAp because OldAp is set equal. Example: CurAp 50 and MaxAp 200 give fill 0.25, a gray
        // icon and a hidden effect.
        ResetAp();

        byte[] FunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        if (BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_Ultra))
        {
            this.OldAp = this.CurAp;
            this.ApSprite.fillAmount = (float)this.CurAp / (float)this.MaxAp;
        }

        // With the ultra function closed ResetAp has emptied the gauge, so this branch grays the
        // icon.
        if (ApSprite.fillAmount >= 0f && ApSprite.fillAmount < 1f)
        {
            m_BigSkillSprite.SetGray();
            if (m_BigSkillEffect.activeSelf)
            {
                m_BigSkillEffect.SetActive(false);
            }
        }
        else
        {
            m_BigSkillSprite.SetNormal();

            if (!m_BigSkillEffect.activeSelf)
            {
                m_BigSkillEffect.SetActive(true);
            }
        }
    }

    //// 重置ap
    private void ResetAp()
    {
        byte[] FunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        // With the ultra function closed the gauge is emptied and the shadow hidden, except during
        // blood awakening when it is shown; CurAp and MaxAp are not reloaded in that case.
        if (!BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_Ultra))
        {
            ApSprite.fillAmount = 0f;

            if (GodSkillShadow.activeSelf)
            {
                GodSkillShadow.SetActive(false);
            }

            if (m_bIsBloodAwake)
            {
                GodSkillShadow.SetActive(true);
            }
            return;
        }

        CurAp = GameManager.gameManager.PlayerDataPool.AttrData.CurAp;
        MaxAp = GameManager.gameManager.PlayerDataPool.AttrData.MaxAp;
        // Direction is taken against the displayed OldAp: rising fills at SpeedRate per second,
        // falling drains at twice that. Example: OldAp 80 and CurAp 120 give +200/s; CurAp 40
        // gives -400/s.
        ApSpeed = ((CurAp > OldAp) ? 1 : -2) * SpeedRate;

        int skillExId = -1;
        // The shadow over the SI_BOSI slot is hidden only when that slot's skill has an AP cost
        // entry and CurAp covers it, e.g. cost 100 with CurAp 120; otherwise it is shown.
        if (int.TryParse(GodSkillShadow.transform.parent.Find("SkillId").GetComponent<UILabel>().text, out skillExId))
        {
            Tab_SkillEx pEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillExId);

            int index = -1;
            for (index = 0; index < pEx.DelType_List.Count; ++index)
            {
                if (pEx.DelType_List[index] == (int)FeedbackType.FTYPE_AP)
                {
                    break;
                }
            }

            if (index < pEx.DelType_List.Count && CurAp >= pEx.DelNum_List[index])
            {
                if (GodSkillShadow.activeSelf)
                {
                    GodSkillShadow.SetActive(false);
                }
                return;
            }
        }

        if (!GodSkillShadow.activeSelf)
        {
            GodSkillShadow.SetActive(true);
        }

    }

    /// <summary>
    /// Star sky widgets, assigned in InitInspector from sprites[7] and objs[63..65].
    /// </summary>
    UISprite m_StarSkyAp;
    GameObject m_StarSkySkill;
    GameObject m_StarSkyEffect;
    GameObject m_StarSkyEffectMask;
    private void UpdateStarSky()
    {
        if ((int)OldStarSky == CurStarSky)
            return;

        OldStarSky += StarSkySpeed * Time.deltaTime;

        if (ApSpeed > 0)
        {
            if (OldAp > CurAp)
            {
                OldAp = CurAp;
                ApSpeed = 0;
            }
        }
        else
        {
            if (OldAp < CurAp)
            {
                OldAp = CurAp;
                ApSpeed = 0;
            }
        }

        m_StarSkyAp.fillAmount = OldStarSky / MaxStarSky;
        if (m_StarSkyAp.fillAmount >= 0f && m_StarSkyAp.fillAmount <= 1f)
        {
            m_StarSkySkill.transform.Find("SkillIcon").GetComponent<GrayUISprite>().SetGray();
        }
        else
        {
            m_StarSkySkill.transform.Find("SkillIcon").GetComponent<GrayUISprite>().SetNormal();
        }

        float total = -65f;
        float des = total * (1 - CurStarSky / 1000);

        m_StarSkyEffectMask.transform.localPosition = new Vector3(0, des, 0);
    }

    private void UpdateAp()
    {
        // Stops once the displayed value's integer part equals CurAp; otherwise OldAp moves toward
        // CurAp by ApSpeed × deltaTime and is clamped on overshoot. Example: OldAp 100, CurAp 300,
        // ApSpeed 200 and two 0.5 s frames give 200, then 300.
        if ((int)OldAp == CurAp)
            return;

        OldAp += ApSpeed * Time.deltaTime;

        if (ApSpeed > 0)
        {
            if (OldAp > CurAp)
            {
                OldAp = CurAp;
                ApSpeed = 0;
            }
        }
        else
        {
            if (OldAp < CurAp)
            {
                OldAp = CurAp;
                ApSpeed = 0;
            }
        }

        //// 灵力值
        this.ApSprite.fillAmount = this.OldAp / this.MaxAp;
        // Below full the big-skill icon is gray with its effect hidden; at full it is normal with
        // the effect shown.
        if (ApSprite.fillAmount >= 0f && ApSprite.fillAmount < 1f)
        {
            this.m_BigSkillSprite.SetGray();
            if (m_BigSkillEffect.activeSelf)
            {
                m_BigSkillEffect.SetActive(false);
            }
        }
        else
        {
            this.m_BigSkillSprite.SetNormal();
            if (!m_BigSkillEffect.activeSelf)
            {
                m_BigSkillEffect.SetActive(true);
            }
        }

        //// 奖励技能开启了以后更新能量
        if (!bHasStarSoulSkill)
        {
            return;
        }

        if (StarSoulMaxAp <= 0)
        {
            return;
        }
        // The star soul fill follows the same animated OldAp divided by its own cost; the IsGray
        // checks avoid applying the same state again each frame.
        this.m_StarSoulApSprite.fillAmount = this.OldAp / this.StarSoulMaxAp;
        if (m_StarSoulApSprite.fillAmount >= 0f && m_StarSoulApSprite.fillAmount < 1f)
        {
            if (!m_StarSoulSkillSprite.IsGray)
            {
                m_StarSoulSkillSprite.SetGray();
            }
            if (m_StarSoulSkillEffect.activeSelf)
            {
                m_StarSoulSkillEffect.SetActive(false);
            }
        }
        else
        {
            if (m_StarSoulSkillSprite.IsGray)
            {
                m_StarSoulSkillSprite.SetNormal();
            }

            if (!m_StarSoulSkillEffect.activeSelf)
            {
                m_StarSoulSkillEffect.SetActive(true);
            }
        }
    }

    private int GetByteOfSkillSymbol(int i)
    {
        int tmp = 0;
        switch (i)
        {
            case 0: tmp = SkillSymbolNum % 10;
                break;
            case 1: tmp = (SkillSymbolNum % 100) / 10;
                break;
            case 2: tmp = (SkillSymbolNum % 1000) / 100;
                break;
            case 3: tmp = (SkillSymbolNum % 10000) / 1000;
                break;
            case 4: tmp = (SkillSymbolNum % 100000) / 10000;
                break;
            case 5: tmp = SkillSymbolNum / 100000;
                break;
            default: tmp = 1;
                break;
        }
        return tmp;
    }

    ////================================血脉功能===============================
    bool m_bIsBloodAwake = false;
    /// <summary>
    /// Server time at which the current awakening ends: ResetBloodAwakeSkill sets it to now plus
    /// DurationTime.
    /// </summary>
    long m_lBloodAwakeStartTime = 0;
    /// <summary>
    /// Row of the player's active awakening, loaded by SetBloodAwaken; ResetBloodAwakeSkill(true)
    /// and UpdateBloodAwaken read its DurationTime.
    /// </summary>
    Tab_BloodPossessed m_BloodAwakeData = null;

    public void OnClickRide()
    {
        vMainPlayer.AskRideMount();
    }

    public void OnActiveBloodAwakenBtnClick()
    {
        //血脉将强手下线后无法激活
        Tab_SceneClass pSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        // Checks run in a fixed order and stop at the first failure: scene permission, whole
        // seconds of cooldown left, death, a valid awakening row, the table's own out-of-cooldown
        // test, flying and team-ship state. Only then is the local event fired and the request
        // sent.
        if (pSceneData != null)
        {
            if (pSceneData.CanBloodAwake == false)
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662382));
                return;
            }
        }

        int nCdTime = CdData.GetCdTime(m_BloodAwakeCdId);
        int nElapsed = CdData.GetCdTimeElapsed(m_BloodAwakeCdId);
        // Integer division ignores a remainder under one second: 60000 total with 59500 elapsed
        // gives 0 and passes, leaving WhetherOutCd below to decide.
        if ((nCdTime - nElapsed) / 1000 > 0)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662380));
            return;
        }
        if (vMainPlayer.IsDie() == true)
        {
            return;
        }

        if (DataInstance<Tab_BloodPossessed>.Instance.GetDataById(m_BloodAwakeId) == null)
        {
            MessageTipManager.ShowTips(ERROR_ID.BW_ACTIVE_FAILED);
            return;
        }

        if (!CdData.WhetherOutCd(m_BloodAwakeCdId))
        {
            return;
        }

        if (vMainPlayer.IsFlying)
        {
            MessageTipManager.ShowTips(ERROR_ID.BWE_BLOOD_FLY);
            return;
        }
        if (vMainPlayer.IsInTeamShip())
        {
            MessageTipManager.ShowTips(ERROR_ID.BWE_BLOOD_TEAM);
            return;
        }

        CEventManager.Instance.FireEvent(EEventType.EET_ActiveBloodAwaken);
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActiveBloodAwaken_Ask Msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActiveBloodAwaken_Ask();
        NetworkSystem.Instance.SendMessage(Msg);
    }

    private void UpdateBloodAwaken()
    {
        // Nothing is drawn without an awakening cooldown id, which SetBloodAwaken sets to -1 when
        // no awakening is active.
        if (m_BloodAwakeCdId < 0)
        {
            return;
        }

        if (m_bIsBloodAwake)
        {
            //如果血脉被激活，开始计时，这样可以避免当玩家从其他地方传送到该地图的时候，读取之前遗留的时间
            float fleftTime = (m_lBloodAwakeStartTime - ServerTimeHelper.CurServerTime) / 1000.0f;
            BloodAwakeCDLabel.text = string.Empty;
            float fpercent = fleftTime / (m_BloodAwakeData.DurationTime / 1000);
            // The mask slides from y = 0 at a full gauge to y = -70 when empty, and the line sits
            // 35 above the mask.
            float fdis = -70 * (1.0f - fpercent);
            m_BloodAwakeMask.transform.localPosition = new Vector3(0, fdis, 0);
            m_BloodAwaleLine.transform.localPosition = new Vector3(0, fdis + 35, 0);
            if (fpercent <= 0.5f && fpercent >= 0)
            {
                // The line is scaled to the chord of a circle of radius 34 (1156 is 34 squared) at
                // the fill height, relative to the full 68 width. Example: fpercent 0.25 gives
                // offset 17, half chord √(1156 − 289) ≈ 29.4 and scale ≈ 0.87; 0.5 gives scale 1,
                // and 0 gives 0.
                float fdisTemp = (0.5f - fpercent) / 0.5f * 34;
                float fsqrttemp = 1156 - fdisTemp * fdisTemp;
                float fdis1 = 0;
                // Guards against a negative radicand, which Mathf.Sqrt would turn into NaN.
                if (fsqrttemp < 0)
                {
                    fdis1 = 0;
                }
                else
                {

                    fdis1 = Mathf.Sqrt(1156 - fdisTemp * fdisTemp);

                }
                float fscale = fdis1 * 2 / 68;
                m_BloodAwaleLine.transform.localScale = new Vector3(fscale, 1, 1);
                if (!m_BloodAwakeEffect.activeSelf)
                {
                    m_BloodAwakeEffect.SetActive(true);

                }
                if (m_BloodAwakeActiveEffect.activeSelf)
                {

                    m_BloodAwakeActiveEffect.SetActive(false);
                }
            }
            else
            if (fpercent <= 1)
            {
                // The upper half mirrors the lower: fpercent 0.75 also gives offset 17 and scale ≈
                // 0.87.
                float fdisTemp = (fpercent - 0.5f) / 0.5f * 34;
                float fsqrttemp = 1156 - fdisTemp * fdisTemp;
                float fdis1 = 0;
                if (fsqrttemp < 0)
                {
                    fdis1 = 0;
                }
                else
                {
                    fdis1 = Mathf.Sqrt(1156 - fdisTemp * fdisTemp);

                }
                float fscale = fdis1 * 2 / 68;
                m_BloodAwaleLine.transform.localScale = new Vector3(fscale, 1, 1);

                // Below 1 the running effect shows; at exactly 1 the ready effect shows instead.
                if (fpercent < 1)
                {
                    if (!m_BloodAwakeEffect.activeSelf)
                    {

                        m_BloodAwakeEffect.SetActive(true);
                    }

                    if (m_BloodAwakeActiveEffect.activeSelf)
                    {

                        m_BloodAwakeActiveEffect.SetActive(false);
                    }
                }
                else
                {
                    if (m_BloodAwakeEffect.activeSelf)
                    {
                        m_BloodAwakeEffect.SetActive(false);

                    }

                    if (!m_BloodAwakeActiveEffect.activeSelf)
                    {
                        m_BloodAwakeActiveEffect.SetActive(true);
                    }
                }

            }
        }
        else
        {
            // While not awake the gauge fills with cooldown progress, elapsed over total clamped
            // to 0..1; a total of 0 or below counts as fully ready.
            int nTotalCD;
            int nElapsed;

            float fPercent = 0f;

            nTotalCD = CdData.GetCdTime(m_BloodAwakeCdId);
            if (nTotalCD <= 0)
            {
                fPercent = 1f;

                BloodAwakeCDLabel.text = string.Empty;
            }
            else
            {
                nElapsed = CdData.GetCdTimeElapsed(m_BloodAwakeCdId);
                {
                    fPercent = Mathf.Clamp01((float)nElapsed / (float)nTotalCD);

                    // The label shows whole seconds left through GetFormatTime and clears under
                    // one second, e.g. 125 s shows "2:05".
                    int nleftTime = (nTotalCD - nElapsed) / 1000;
                    if (nleftTime >= 1)
                    {
                        BloodAwakeCDLabel.text = GetFormatTime(nleftTime);
                    }
                    else
                    {
                        BloodAwakeCDLabel.text = string.Empty;
                    }
                }
            }

            float fdis = -70 * (1.0f - fPercent);
            m_BloodAwakeMask.transform.localPosition = new Vector3(0, fdis, 0);
            m_BloodAwaleLine.transform.localPosition = new Vector3(0, fdis + 35, 0);
            if (fPercent <= 0.5f && fPercent >= 0)
            {
                float fdisTemp = (0.5f - fPercent) / 0.5f * 34;
                float fsqrttemp = 1156 - fdisTemp * fdisTemp;
                float fdis1 = 0;
                if (fsqrttemp < 0)
                {
                    fdis1 = 0;
                }
                else
                {

                    fdis1 = Mathf.Sqrt(1156 - fdisTemp * fdisTemp);

                }
                float fscale = fdis1 * 2 / 68;
                m_BloodAwaleLine.transform.localScale = new Vector3(fscale, 1, 1);
                // During the cooldown both effects stay hidden; only a full gauge, fPercent 1,
                // turns on the ready effect.
                if (m_BloodAwakeEffect.activeSelf)
                {
                    m_BloodAwakeEffect.SetActive(false);
                }
                if (m_BloodAwakeActiveEffect.activeSelf)
                {

                    m_BloodAwakeActiveEffect.SetActive(false);
                }
            }
            else
            if (fPercent <= 1)
            {
                float fdisTemp = (fPercent - 0.5f) / 0.5f * 34;
                float fsqrttemp = 1156 - fdisTemp * fdisTemp;
                float fdis1 = 0;
                if (fsqrttemp < 0)
                {
                    fdis1 = 0;
                }
                else
                {
                    fdis1 = Mathf.Sqrt(1156 - fdisTemp * fdisTemp);

                }
                float fscale = fdis1 * 2 / 68;
                m_BloodAwaleLine.transform.localScale = new Vector3(fscale, 1, 1);

                if (fPercent < 1)
                {
                    if (m_BloodAwakeEffect.activeSelf)
                    {

                        m_BloodAwakeEffect.SetActive(false);
                    }
                    if (m_BloodAwakeActiveEffect.activeSelf)
                    {

                        m_BloodAwakeActiveEffect.SetActive(false);
                    }
                }
                else
                {
                    if (m_BloodAwakeEffect.activeSelf)
                    {

                        m_BloodAwakeEffect.SetActive(false);
                    }
                    if (!m_BloodAwakeActiveEffect.activeSelf)
                    {
                        m_BloodAwakeActiveEffect.SetActive(true);
                    }
                }
            }


        }
    }

    private string GetFormatTime(int nTime)
    {
        string strTime = "";

        // Formats seconds as minutes:seconds with two-digit seconds, and minutes "0" under a
        // minute. Examples: 125 gives "2:05", 7 gives "0:07", 600 gives "10:00".
        if ((nTime / 60) > 0)
        {
            int nMin = nTime / 60;
            int nSec = nTime % 60;

            strTime += nMin.ToString() + ":" + ((nSec > 9) ? nSec.ToString() : ("0" + nSec));
        }
        else
        {
            int nSec = nTime % 60;
            strTime += "0";
            strTime += ":" + ((nSec > 9) ? nSec.ToString() : ("0" + nSec));
        }
        return strTime;
    }

    //设置血脉技能ID
    private void SetBloodAwaken()
    {
        // Clears both ids first, so a player with no active awakening ends with -1 and
        // UpdateBloodAwaken draws nothing.
        m_BloodAwakeId = -1;
        m_BloodAwakeCdId = -1;

        int nId = GameManager.gameManager.PlayerDataPool.BloodData.GetActiveBloodAwakenId();
        m_BloodAwakeData = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(nId);
        if (m_BloodAwakeData != null)
        {
            m_BloodAwakeId = m_BloodAwakeData.ID;
            m_BloodAwakeCdId = m_BloodAwakeData.CoolDownTimeID;
        }

        BloodAwakeCDLabel.text = string.Empty;

        // Redraws the gauge right away rather than waiting for the next frame.
        UpdateBloodAwaken();
    }
    public void SwitchTarget()
    {
        // Shakes the camera and plays the sound even when there is no main player to switch
        // targets.
        CameraLogicHelper.Instance.BeginShakeCamera();
        Obj_MainPlayer myPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (myPlayer != null)
        {
            myPlayer.SwitchTarget();
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundDefine.SECTOR_SKYDRAGEN_CAMERA_SHAKE, 1.0f);
    }

    public void ShowAutoCombatBtn()
    {
        if (!m_AutoCombatBtn.activeSelf)
        {
            m_AutoCombatBtn.SetActive(true);
        }
    }

    public void ShowHpAndSelectTargetBtn()
    {
        m_AddHpBtn.SetActive(true);
        m_SelectTargetBtn.SetActive(true);
    }

    public void ShowAttackBtn()
    {
        m_AttackBtn.SetActive(true);
    }

    public void ShowSkillBtn()
    {
        m_SkillBtn.SetActive(true);
    }

    public void ShowBloodBtn()
    {
        m_BloodBtn.SetActive(true);
    }

    private void ResetBloodAwakeSkill(bool bActive)
    {
        // Keeps this bar's flag and the main player's in step; UseSkill, UpdateSkillCoolDown,
        // ResetAp and OnClickFangAn read the local one.
        m_bIsBloodAwake = bActive;
        Singleton<ObjManager>.Instance.MainPlayer.IsBloodAwake = bActive;

        if (!bActive)
        {
            ////  关闭血脉技能，修理技能
            SetPlayerSkill(false);

            ////  不手动加CD
            for (int i = 0; i < SkillCd.Length; ++i)
            {
                // Every cooldown overlay and label is cleared after the class skills come back, so
                // a slot shows no cooldown until its tracker next flips.
                this.CooldownSprites[i].gameObject.SetActive(false);
                UIManager.SetLabel(this.CoolDownLabels[i], "");
            }
            return;
        }

        //// 设置开始时间
        m_lBloodAwakeStartTime = ServerTimeHelper.CurServerTime + m_BloodAwakeData.DurationTime;

        //// 修改技能
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            return;
        }

        Tab_BloodPossessed mainPlayerBloodData = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(vMainPlayer.BloodAwakenId);
        if (mainPlayerBloodData == null)
        {
            return;
        }
        // Picks the model by class: MenPai / 10 − 1 indexes JobModelIDList, so MenPai 23 uses
        // entry 1.
        Tab_BloodPossessedModel tBloodModel = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(mainPlayerBloodData.JobModelIDList[vMainPlayer.MenPai/10 - 1]);
        if (tBloodModel != null)
        {
            m_IsSetSkill = true;
            Tab_SkillEx pEx = null;
            int skillExId = -1;
            Transform skillIconTrans = null;
            for (int i = 0; i < m_SkillList.Length; ++i)
            {
                // Slots take SkillIDList[i] while the trackers below take SkillIDList[i + 1], the
                // same one-slot offset for the basic attack that SetPlayerSkill and
                // InitSkillCoolDownData use.
                skillExId = tBloodModel.SkillIDList[i];
                pEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillExId);
                if (pEx != null)
                {
                    //加载血脉技能
                    skillIconTrans = m_SkillList[i].Find("SkillIcon");
                    if (skillIconTrans != null)
                    {
                        UIManager.SetSprite(skillIconTrans.GetComponent<UISprite>(), pEx.Icon);
                    }

                    if (i >= (int)SkillIndex.SI_HANYING)//有寒影，食
                    {
                        // During awakening the SI_BOSI slot is unlocked by the SV_SealSkill bit,
                        // and the other slots from SI_HANYING on are unlocked without a bit check.
                        if (i == (int)SkillIndex.SI_BOSI)
                        {
                            byte[] FunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;
                            if (BitOperator.GetBitFlag(FunctionOpen, (int)SPView.SV_SealSkill))
                            {
                                if (!m_SkillList[i].Find("SkillIcon").gameObject.activeSelf)
                                {
                                    m_SkillList[i].Find("SkillIcon").gameObject.SetActive(true);
                                }
                                if (m_SkillList[i].Find("Lock").gameObject.activeSelf)
                                {
                                    m_SkillList[i].Find("Lock").gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                if (m_SkillList[i].Find("SkillIcon").gameObject.activeSelf)
                                {
                                    m_SkillList[i].Find("SkillIcon").gameObject.SetActive(false);
                                }
                                if (!m_SkillList[i].Find("Lock").gameObject.activeSelf)
                                {
                                    m_SkillList[i].Find("Lock").gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            if (!m_SkillList[i].Find("SkillIcon").gameObject.activeSelf)
                            {
                                m_SkillList[i].Find("SkillIcon").gameObject.SetActive(true);
                            }
                            if (m_SkillList[i].Find("Lock").gameObject.activeSelf)
                            {
                                m_SkillList[i].Find("Lock").gameObject.SetActive(false);
                            }
                        }
                    }
                    m_SkillList[i].Find("SkillId").GetComponent<UILabel>().text = skillExId.ToString();
                }
            }

            for (int i = 0; i < SkillCd.Length; ++i)
            {
                pEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(tBloodModel.SkillIDList[i + 1]);
                if (pEx != null)
                {
                    if (this.SkillCd[i] == null)
                    {
                        this.SkillCd[i] = new SkillCooldown(pEx.SkillExID);
                    }
                    else
                    {
                        this.SkillCd[i].Init(pEx.SkillExID);
                    }
                }
            }
            // Refreshes the AP gauge for the new SI_BOSI skill, whose AP cost ResetAp reads from
            // that slot's SkillId label.
            InitAp();
        }
    }

    private void ShowHpUsed()
    {
    }

    public void OnAutoCombatClick()
    {
        // An active auto search comes first: the click only stops it. Otherwise the click toggles
        // auto combat.
        if (GameManager.gameManager.AutoSearch.IsAutoSearching)
        {
            if (m_GoAutoCombatTemp.activeSelf)
            {
                m_GoAutoCombatTemp.SetActive(false);
            }
            GameManager.gameManager.AutoSearch.Stop();
            return;
        }

        if (GameManager.gameManager.IsAutoCombat)
        {
            if (m_GoAutoCombatTemp.activeSelf)
            {
                m_GoAutoCombatTemp.SetActive(false);
            }
            Singleton<ObjManager>.Instance.MainPlayer.LeaveAutoCombat();
        }
        else
        {
            Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
        }
    }

    public void UpdateAutoCombatBtn()
    {
        // The on indicator covers both auto search and auto combat; the temp manual indicator is
        // cleared on each refresh.
        bool isAuto = GameManager.gameManager.AutoSearch.IsAutoSearching || GameManager.gameManager.IsAutoCombat;
        m_GoAutoCombatOff.SetActive(!isAuto);
        m_GoAutoCombatOn.SetActive(isAuto);

        if (m_GoAutoCombatTemp.activeSelf)
        {
            m_GoAutoCombatTemp.SetActive(false);
        }
    }


    private void ShowLadderMainUI()
    {
        //// 跳转到天梯时，关闭血脉特效
        m_BloodAwakeEffectRoot.SetActive(false);
        // Also handles ladder scene load and dialog close: the awakening effects are hidden and
        // the icon grayed.
        if (!m_BloodWakeSkillIcon.IsGray)
        {
            m_BloodWakeSkillIcon.SetGray();
        }
    }

    //// 控制血脉特效是否显示
    private void ControlEffect(bool bIsShow)
    {
        //体验地图屏蔽血脉按钮
        if (GameManager.gameManager.RunningScene == 52 || 
            GameManager.gameManager.RunningScene == SceneDefine.CAMP_SKILLLADDER)
        {
            // In these scenes the awakening effects are hidden and the icon grayed whatever
            // bIsShow says.
            m_BloodAwakeEffectRoot.SetActive(false);
            if (!m_BloodWakeSkillIcon.IsGray)
            {
                m_BloodWakeSkillIcon.SetGray();
            }
        }
        else
        {
            if (m_BloodWakeSkillIcon.IsGray)
            {
                m_BloodWakeSkillIcon.ClearGray();
            }
            // Elsewhere the awakening root, the fifth skill effect root and the star soul root
            // show when the caller asks or a copy-scene UI is up, and only while the menu-effect
            // setting is on.
            m_BloodAwakeEffectRoot.SetActive((bIsShow || GameManager.gameManager.PlayerDataPool.IsCopySceneUI) && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
            // 神的降魔
            m_SkillEffect[4].SetActive((bIsShow || GameManager.gameManager.PlayerDataPool.IsCopySceneUI) && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);

            //// 星魂特效
            m_StarSoulEffectRoot.SetActive((bIsShow || GameManager.gameManager.PlayerDataPool.IsCopySceneUI) && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
        }
    }

    public void CloseSkillEffectRoot()
    {
        // Hides every skill effect root and the star soul root; OpenSkillEffectRoot shows them
        // again.
        if (m_SkillEffect.Length > 0)
        {
            for (int i = 0; i < m_SkillEffect.Length; ++i)
            {
                if (null != m_SkillEffect[i])
                {
                    m_SkillEffect[i].SetActive(false);
                }
            }
        }

        m_StarSoulEffectRoot.SetActive(false);
    }
    
    public void OpenSkillEffectRoot()
    {
        if (m_SkillEffect.Length > 0)
        {
            for (int i = 0; i < m_SkillEffect.Length; ++i)
            {
                m_SkillEffect[i].SetActive(true);
            }
        }

        m_StarSoulEffectRoot.SetActive(true);
    }

    private void OnFocusTargetChange()
    {
        m_FocusSelect.gameObject.SetActive(false);
    }

    public void ShowFocusOtherPlayer(bool show)
    {
        // In the skill ladder scene the focus widget stays hidden whatever show says. Elsewhere
        // the selection marker is reset and the head icon refreshed when the widget is shown.
        if (GameManager.gameManager.RunningScene == SceneDefine.CAMP_SKILLLADDER)
        {
            m_FocusOtherPlayer.SetActive(false);
            return;
        }

        m_FocusOtherPlayer.SetActive(show);

        //// 切换场景后，切换头像图片
        m_FocusSelect.gameObject.SetActive(false);

        if (m_FocusOtherPlayer.activeSelf)
        {
            UpdateFocusOtherPlayer();
        }
    }

    public void UpdateFocusOtherPlayer()
    {
        // Resolves the head icon through MenPai → Tab_OccupationBase → Tab_RoleBaseAttr →
        // Tab_CharModel; a missing row at any step keeps the current icon. Also runs every frame
        // from Update.
        if (m_FocusOtherPlayer.activeSelf)
        {
            int menpai = GameManager.gameManager.PlayerDataPool.FocusOtherPlayer.MenPai;
            var occBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(menpai);
            if (occBase != null)
            {
                var roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occBase.RoleBaseId);
                if (roleBase != null)
                {
                    var charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBase.CharModelID);
                    if (charModel != null)
                    {
                        m_FocusOtherPlayerHeadIcon.spriteName = charModel.HeadPic;
                    }
                }
            }
        }
    }

    public void OnClickFocusOtherPlayerBtn()
    {
        if (GameManager.gameManager.RunningScene == SceneDefine.CAMP_SKILLLADDER)
        {
            m_FocusSelect.gameObject.SetActive(false);
            return;
        }

        // Shows the selection marker, and selects the focused player only if its root object
        // exists; OnFocusTargetChange hides the marker again.
        m_FocusSelect.gameObject.SetActive(true);
        if (GameManager.gameManager.PlayerDataPool.FocusOtherPlayer.rootObj != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(GameManager.gameManager.PlayerDataPool.FocusOtherPlayer, true);
        }
    }

    public void UpdateExpCSHint()
    {
        // Only in copy scene 702. Each hint appears once its condition has held for m_WaitTime
        // seconds: the transfer hint for a finished awakening cooldown, the ultra hint for a full
        // big-skill gauge.
        if (GameManager.gameManager.PlayerDataPool.CopySceneId == 702)
        {
            m_ExpCSHint.SetActive(true);
            if (CdData.GetCdTimeLeft(m_BloodAwakeCdId) <= 0)
            {
                // A stored time of 0 means the wait has not started; the first qualifying frame
                // stores Time.time and later frames compare against it. Example: stored 100 and a
                // 15 s wait show the hint from 115.
                if (m_TransferHintTime == 0)
                {
                    m_TransferHintTime = Time.time;
                }
                else if (Time.time - m_TransferHintTime >= m_WaitTime)
                {
                    m_TransferHint.SetActive(true);
                }
            }
            else
            {
                m_TransferHint.SetActive(false);
                m_TransferHintTime = 0;
            }

            if (m_BigSkillEffect.activeSelf)
            {
                if (m_UltraHintTime == 0)
                {
                    m_UltraHintTime = Time.time;
                }
                else if (Time.time - m_UltraHintTime >= m_WaitTime)
                {
                    m_UltraHint.SetActive(true);
                }
            }
            else
            {
                m_UltraHint.SetActive(false);
                m_UltraHintTime = 0;
            }
        }
        else
        {
            m_ExpCSHint.SetActive(false);
        }
    }

    /// <summary>
    /// Seconds since GetSkillEffect(4) started the first big-skill guide.
    /// </summary>
    private float m_TotalTime_FirstBigSkill = 0;
    private bool m_bIsFirstBigSkill = false;
    private void UpdateFirstBigSkill()
    {
        // After 6 seconds the guide hides; after 20 the timer resets, the drug preference is set
        // back and auto combat is reset. Using the big skill in UseSkill clears the flag first, so
        // this method stops before the 20-second step.
        if (!m_bIsFirstBigSkill)
        {
            return;
        }

        m_TotalTime_FirstBigSkill += Time.deltaTime;
        if (m_TotalTime_FirstBigSkill> 6 && m_BigSkillYinDao.activeSelf)
        {
            m_BigSkillYinDao.SetActive(false);
        }
        if (m_TotalTime_FirstBigSkill > 20)
        {
            m_TotalTime_FirstBigSkill = 0;
            m_bIsFirstBigSkill = false;

            PlayerPreferenceData.AutoCombatSkillUseDrug = 0x1F;

            Singleton<ObjManager>.GetInstance().MainPlayer.ResetAutoCombat();
        }
    }

    /// <summary>
    /// Set in Awake; Instance() returns null until then.
    /// </summary>
    private static SkillBarLogic m_Instance = null;

    public static SkillBarLogic Instance()
    {
        return m_Instance;
    }

    /// <summary>
    /// Same lookup as SkillCooldown's, used by the blood-awakening methods and UpdateExpCSHint.
    /// </summary>
    private CCoolDownData CdData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.CoolDownData;
        }
    }


}
