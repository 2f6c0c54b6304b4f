/*
 * Builds and drives the main in-game HUD. Awake reads the anchor roots and widget prefabs from an
 * AttributeList by fixed index, clones each prefab under one root and files the clone in a
 * per-anchor dictionary under an integer key. It then reports account data and fires TO_SHOW_MAIN.
 * Handlers registered while the root object is enabled show or hide single widgets, mostly by
 * moving a clone or its first child between the origin and a far-off position. Whole-HUD hide and
 * restore plays each root's TweenPosition and one of the root's TweenAlpha components, with
 * m_bIsClose recording the last requested state. Tween end points are computed one frame after the
 * first Update enables the anchors, and mode layouts (ladder, ChiJi, KuaFu activity) push widget
 * groups off-screen while their Close counterparts put them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Mission;
using Games.Item;

/// <summary>
/// Component that owns the HUD clones and their show/hide state; the instance whose Awake ran last
/// is kept in a static field and exposed through Instance.
/// </summary>
public class NewMianUIControlLogic : ComponentBase
{
    /// <summary>
    /// Anchor roots, taken from AttributeList entries 0 to 7; every clone is parented under one of
    /// these, and the tweens that slide the whole HUD in and out move these roots, not the clones.
    /// </summary>
    public GameObject m_TopRoot;
    public GameObject m_TopRightRoot;
    public GameObject m_TopLeftRoot;
    public GameObject m_BottomRoot;
    public GameObject m_BottomLeftRoot;
    public GameObject m_BottomRightRoot;
    public GameObject m_CenterRoot;
    public GameObject m_LeftRoot;

    /// <summary>
    /// Widget prefabs, taken from AttributeList entries 8 to 43 and cloned in the Init methods. The
    /// prefix does not always match the parent: m_Center_MarryUI is cloned under the bottom root
    /// and m_Bottom_MissionDesc under the center root.
    /// </summary>
    public GameObject m_TopLeft_PhoneInfoUI;
    public GameObject m_TopLeft_PlayerInfoUI;
    public GameObject m_Top_TargetPlayerUI;
    public GameObject m_Top_ShoutMessageUI;
    public GameObject m_Top_SystemShoutMessageUI;
    public GameObject m_Top_TargetBossUI;
    public GameObject m_Top_Target_Ladder;
    public GameObject m_Top_Target_ChiJi;
    public GameObject m_TopRight_MinMapUI;
    public GameObject m_Left_ChatRoomUI;
    public GameObject m_Left_MissionShortUI;
    public GameObject m_Center_CollectItemUI;
    public GameObject m_Center_CombatPowerUI;
    public GameObject m_Center_EventQueueUI;
    public GameObject m_Center_MessageTipUI;
    public GameObject m_Center_PoseUI;
    public GameObject m_Center_ProgressBarUI;
    public GameObject m_Center_JuHuaZhuanZhuanZhuan;
    public GameObject m_Center_NpcPaoPao;
    public GameObject m_Center_MarryUI;
    public GameObject m_Center_KuaFuActivity; 
    public GameObject m_BottomLeft_JoyStickUI;
    public GameObject m_BottomLeft_Ride;
    public GameObject m_BottomLeft_FlyTakeOff;
    public GameObject m_Bottom_PropertyChangeUI;
    public GameObject m_Bottom_ChatUI;
    public GameObject m_Bottom_PlayerExpUI;
    public GameObject m_Bottom_SystemNoticeUI;
    public GameObject m_Bottom_ItemFlyUI;
    public GameObject m_Bottom_AutoFindWayUI;
    public GameObject m_Bottom_MissionDesc;
    public GameObject m_bottom_AutoCombat;
    public GameObject m_Bottom_PreActivityUI;
    public GameObject m_BottomRight_FlyUI;
    public GameObject m_BottomRight_SkillUI;
    public GameObject m_BottomRight_Notice;

    /// <summary>
    /// Position tweens on every root except the center one; InitTween fills their from/to, playing
    /// forward slides the roots out and PlayReverse brings them back.
    /// </summary>
    public TweenPosition m_TopTweenPosition;
    public TweenPosition m_TopRightTweenPosition;
    public TweenPosition m_TopLeftTweenPosition;
    public TweenPosition m_BottomTweenPosition;
    public TweenPosition m_BottomLeftTweenPosition;
    public TweenPosition m_BottomRightTweenPosition;
    public TweenPosition m_LeftTweenPostion;

    /// <summary>
    /// One dictionary per anchor, mapping the integer key chosen in the Init methods to its clone;
    /// GetObjByAnchor is the only reader. Dictionary.Add throws on a repeated key, so each Init
    /// method can only fill a freshly created dictionary once.
    /// </summary>
    private Dictionary<int, GameObject> m_TopDict;
    private Dictionary<int, GameObject> m_TopRightDict;
    private Dictionary<int, GameObject> m_TopLeftDict;
    private Dictionary<int, GameObject> m_BottomDict;
    private Dictionary<int, GameObject> m_BottomLeftDict;
    private Dictionary<int, GameObject> m_BottomRightDict;
    private Dictionary<int, GameObject> m_CenterDict;
    private Dictionary<int, GameObject> m_LeftDict;

    /// <summary>
    /// Backing field for Instance, written in Awake.
    /// </summary>
    private static NewMianUIControlLogic m_Singleton;

    /// <summary>
    /// Tweens on the Left/Tween, TopRight/Tween and BottomRight/Tween children of the KuaFu
    /// activity clone, found in InitCenter and given fixed end points in InitTween.
    /// </summary>
    private TweenPosition m_KuaFuActivityLeftTween;
    private TweenPosition m_KuaFuActivityTopRightTween;
    private TweenPosition m_KuaFuActivityBottomRightTween;

    /// <summary>
    /// Far-off local position used to hide a widget without deactivating it; CloseTargetBossBoard
    /// compares against it to tell whether the board is already closed.
    /// </summary>
    Vector3 m_ClosePos = new Vector3(5000.0f, 5000.0f, 0.0f);
    /// <summary>
    /// False while a whole-HUD tween started by MoveUIByDead, MoveSpecialForMainUI or
    /// ResetSpecialForMainUI is running; OnTweenEnd sets it back to true.
    /// </summary>
    public bool m_bIsTweenEnd = true;
    private ChatWindow m_ChatWindow;
    /// <summary>
    /// True after a hide has been requested. MoveSpecialForMainUI only runs while it is false and
    /// ResetSpecialForMainUI only while it is true, so the two alternate; OnTweenEnd re-enables the
    /// head buttons only while it is false.
    /// </summary>
    public bool m_bIsClose = false;
    /// <summary>
    /// Makes Update call InitAnchor exactly once, on the first frame.
    /// </summary>
    bool bFirst_Anchor = true;

    /// <summary>
    /// Offsets used by the mode layouts to park widgets off-screen relative to their root.
    /// m_RightOut has the same value as m_TopOut, so widgets sent "right" leave 1000 units upward.
    /// </summary>
    Vector3 m_LeftOut = new Vector3(-1000f, 0f, 0f);
    Vector3 m_TopOut = new Vector3(0f, 1000f, 0f);
    Vector3 m_RightOut = new Vector3(0f, 1000f, 0f);
    Vector3 m_BottomOut = new Vector3(0f, -1000f, 0f);

    /// <summary>
    /// Returns the instance stored by the latest Awake, or null before any Awake ran or after the
    /// setter stored null.
    /// </summary>
    public static NewMianUIControlLogic Instance
    {
        get 
        {
            if (m_Singleton != null)
            {
                return m_Singleton;
            }
            return null;
        }
        set { m_Singleton = value; }
    }

	// Use this for initialization
	public override void Awake()
    {
        // Stored first so Instance is non-null for everything that follows in Awake.
        m_Singleton = this;
        // Must precede InitMainUI, which clones the prefab fields this fills.
        InitAttr();

        // Created right before InitMainUI adds the clones; creating them later would make the Add
        // calls throw on null.
        m_TopDict = new Dictionary<int, GameObject>();
        m_TopRightDict = new Dictionary<int, GameObject>();
        m_TopLeftDict = new Dictionary<int, GameObject>();
        m_BottomDict = new Dictionary<int, GameObject>();
        m_BottomLeftDict = new Dictionary<int, GameObject>();
        m_BottomRightDict = new Dictionary<int, GameObject>();
        m_CenterDict = new Dictionary<int, GameObject>();
        m_LeftDict = new Dictionary<int, GameObject>();

        // Starts in the shown state: no transition running and no hide requested.
        m_bIsTweenEnd = true;
        m_bIsClose = false;
        m_ClosePos = new Vector3(5000.0f, 5000.0f, 0.0f);
        // Builds every clone and then sets the fly or skill controls from the player's flying
        // state.
        InitMainUI();

        // The GUID is only read when a main player exists; the role name and level come from the
        // pooled base attributes either way.
        LoginData.AccountData vAcc = GameManager.gameManager.LoginInfo.AccData;
        BaseAttr baseAttr = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr;
        string guid = string.Empty;
        if (ObjManager.Instance.MainPlayer != null)
            guid = ObjManager.Instance.MainPlayer.GUID.ToString();
        ChanConnector.setAccountInfo(vAcc.m_account, vAcc.m_accountName, guid, baseAttr.RoleName, baseAttr.Level, 0, 0, vAcc.m_nServerId.ToString());
        ChanConnector.onBeginPlay(guid, baseAttr.RoleName, baseAttr.Level.ToString(), vAcc.m_account, vAcc.m_nServerId, vAcc.m_strServerName);

        // Starts the billing manager's batch payment verification each time the HUD is created.
        BillingManager.Instance.BatchPaymentVerify();

        CEventManager.Instance.FireEvent(EEventType.TO_SHOW_MAIN);

        // Direct call with this root's own name, so the name check passes and the feature handlers
        // register now. Later enables reach it through the OnGameObjectEnable subscription below.
        HandleOnEnable(this.rootObj.name);
        // Called here, after the clones exist, so listeners inside the clones can receive the
        // EnterCopyScene or EnterCity event it fires.
        Start();
        // Enable/disable events arrive for any object; both handlers filter by name through
        // IsEqualObjName and ignore other objects.
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGameObjectEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGameObjectDisable, HandleOnDisable);
    }

    /// <summary>
    ///     销毁
    /// </summary>
    public override void Dispose()
    {
        // Runs while rootObj is still set, so the name check matches and every feature handler is
        // unregistered before the fields are cleared.
        HandleOnDisable(this.rootObj.name);
        // Drops OnTweenEnd from the top tween so a tween finishing later does not call back into
        // this disposed instance.
        this.m_TopTweenPosition.onFinished.Clear();
        m_TopRoot = null;
        m_TopRightRoot = null;
        m_TopLeftRoot = null;
        m_BottomRoot = null;
        m_BottomLeftRoot = null;
        m_BottomRightRoot = null;
        m_CenterRoot = null;
        m_LeftRoot = null;

        m_TopLeft_PhoneInfoUI = null;
        m_TopLeft_PlayerInfoUI = null;
        m_Top_TargetPlayerUI = null;
        m_Top_ShoutMessageUI = null;
        m_Top_SystemShoutMessageUI = null;
        m_Top_TargetBossUI = null;
        m_Top_Target_Ladder = null;
        m_Top_Target_ChiJi = null;
        m_TopRight_MinMapUI = null;
        m_Left_ChatRoomUI = null;
        m_Left_MissionShortUI = null;
        m_Center_CollectItemUI = null;
        m_Center_CombatPowerUI = null;
        m_Center_EventQueueUI = null;
        m_Center_MessageTipUI = null;
        m_Center_PoseUI = null;
        m_Center_ProgressBarUI = null;
        m_Center_JuHuaZhuanZhuanZhuan = null;
        m_Center_NpcPaoPao = null;
        m_Center_MarryUI = null;
        m_Center_KuaFuActivity = null;
        m_BottomLeft_JoyStickUI = null;
        m_BottomLeft_Ride = null;
        m_BottomLeft_FlyTakeOff = null;
        m_Bottom_PropertyChangeUI = null;
        m_Bottom_ChatUI = null;
        m_Bottom_PlayerExpUI = null;
        m_Bottom_SystemNoticeUI = null;
        m_Bottom_ItemFlyUI = null;
        m_Bottom_AutoFindWayUI = null;
        m_Bottom_MissionDesc = null;
        m_bottom_AutoCombat = null;
        m_Bottom_PreActivityUI = null;
        m_BottomRight_FlyUI = null;
        m_BottomRight_SkillUI = null;
        m_BottomRight_Notice = null;

        m_TopTweenPosition = null;
        m_TopRightTweenPosition = null;
        m_TopLeftTweenPosition = null;
        m_BottomTweenPosition = null;
        m_BottomLeftTweenPosition = null;
        m_BottomRightTweenPosition = null;
        m_LeftTweenPostion = null;

        // Removes the enable/disable subscriptions added at the end of Awake.
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGameObjectEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGameObjectDisable, HandleOnDisable);
    }

    /// <summary>
    /// 初始化NGUI组件引用
    /// </summary>
    private void InitAttr()
    {
        // Indexes are fixed: entry 0 must be the top root, entry 16 the mini map prefab, entry 43
        // the notice prefab and so on. A list with fewer than 44 entries makes this method throw.
        AttributeList listtemp = rootObj.GetComponent<AttributeList>();

        this.m_TopRoot = listtemp.m_lstGameObj[0];
        this.m_TopRightRoot = listtemp.m_lstGameObj[1];
        this.m_TopLeftRoot = listtemp.m_lstGameObj[2];
        this.m_BottomRoot = listtemp.m_lstGameObj[3];
        this.m_BottomLeftRoot = listtemp.m_lstGameObj[4];
        this.m_BottomRightRoot = listtemp.m_lstGameObj[5];
        this.m_CenterRoot = listtemp.m_lstGameObj[6];
        this.m_LeftRoot = listtemp.m_lstGameObj[7];

        this.m_TopLeft_PhoneInfoUI = listtemp.m_lstGameObj[8];
        this.m_TopLeft_PlayerInfoUI = listtemp.m_lstGameObj[9];
        this.m_Top_TargetPlayerUI = listtemp.m_lstGameObj[10];
        this.m_Top_ShoutMessageUI = listtemp.m_lstGameObj[11];
        this.m_Top_SystemShoutMessageUI = listtemp.m_lstGameObj[12];
        this.m_Top_TargetBossUI = listtemp.m_lstGameObj[13];
        this.m_Top_Target_Ladder = listtemp.m_lstGameObj[14];
        this.m_Top_Target_ChiJi = listtemp.m_lstGameObj[15];
        this.m_TopRight_MinMapUI = listtemp.m_lstGameObj[16];
        this.m_Left_ChatRoomUI = listtemp.m_lstGameObj[17];
        this.m_Left_MissionShortUI = listtemp.m_lstGameObj[18];
        this.m_Center_CollectItemUI = listtemp.m_lstGameObj[19];
        this.m_Center_CombatPowerUI = listtemp.m_lstGameObj[20];
        this.m_Center_EventQueueUI = listtemp.m_lstGameObj[21];
        this.m_Center_MessageTipUI = listtemp.m_lstGameObj[22];
        this.m_Center_PoseUI = listtemp.m_lstGameObj[23];
        this.m_Center_ProgressBarUI = listtemp.m_lstGameObj[24];
        this.m_Center_JuHuaZhuanZhuanZhuan = listtemp.m_lstGameObj[25];
        this.m_Center_NpcPaoPao = listtemp.m_lstGameObj[26];
        this.m_Center_MarryUI = listtemp.m_lstGameObj[27];
        this.m_Center_KuaFuActivity = listtemp.m_lstGameObj[28];

        this.m_BottomLeft_JoyStickUI = listtemp.m_lstGameObj[29];
        this.m_BottomLeft_Ride = listtemp.m_lstGameObj[30];
        this.m_BottomLeft_FlyTakeOff = listtemp.m_lstGameObj[31];
        this.m_Bottom_PropertyChangeUI = listtemp.m_lstGameObj[32];
        this.m_Bottom_ChatUI = listtemp.m_lstGameObj[33];
        this.m_Bottom_PlayerExpUI = listtemp.m_lstGameObj[34];
        this.m_Bottom_SystemNoticeUI = listtemp.m_lstGameObj[35];
        this.m_Bottom_ItemFlyUI = listtemp.m_lstGameObj[36];
        this.m_Bottom_AutoFindWayUI = listtemp.m_lstGameObj[37];
        this.m_Bottom_MissionDesc = listtemp.m_lstGameObj[38];
        this.m_bottom_AutoCombat = listtemp.m_lstGameObj[39];
        this.m_Bottom_PreActivityUI = listtemp.m_lstGameObj[40];
        this.m_BottomRight_FlyUI = listtemp.m_lstGameObj[41];
        this.m_BottomRight_SkillUI = listtemp.m_lstGameObj[42];
        this.m_BottomRight_Notice = listtemp.m_lstGameObj[43];
        
        // Each root is expected to carry its own TweenPosition; the hide/show methods enable and
        // play these without null checks.
        this.m_TopTweenPosition = m_TopRoot.GetComponent<TweenPosition>();
        this.m_TopRightTweenPosition = m_TopRightRoot.GetComponent<TweenPosition>();
        this.m_TopLeftTweenPosition = m_TopLeftRoot.GetComponent<TweenPosition>();
        this.m_BottomTweenPosition = m_BottomRoot.GetComponent<TweenPosition>();
        this.m_BottomLeftTweenPosition = m_BottomLeftRoot.GetComponent<TweenPosition>();
        this.m_BottomRightTweenPosition = m_BottomRightRoot.GetComponent<TweenPosition>();
        this.m_LeftTweenPostion = m_LeftRoot.GetComponent<TweenPosition>();

        // Only the top root's tween reports completion. OnTweenEnd treats its finish as the end of
        // the whole HUD transition. Clearing first keeps a single OnTweenEnd subscription if this
        // runs again on the same root.
        this.m_TopTweenPosition.onFinished.Clear();
        this.m_TopTweenPosition.AddOnFinished(OnTweenEnd);
    }

    /// <summary>
    /// Announces the copy scene again on load, for positive ids; zero means no copy scene, and
    /// the city is announced instead (the mini map starts on it).
    /// </summary>
    void Start()
    {
        int copySceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;
        if (GameManager.gameManager.PlayerDataPool.CopySceneId > 0)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.EnterCopyScene, copySceneId);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.EnterCity);
        }
    }

    public override void Update()
    {
        // Anchors are enabled on the first Update rather than in Awake, and InitTween then waits
        // for the frame's end so the roots sit at their anchored positions when their tween end
        // points are read.
        if (bFirst_Anchor)
        {
            bFirst_Anchor = false;
            InitAnchor();
        }
    }

    private void HandleOnEnable(string str)
    {
        // This handler receives enable events for every object; only the HUD root's own name
        // continues.
        if (!IsEqualObjName(str))
            return;

        // Every handler registered here has an UnRegisterEvent counterpart in HandleOnDisable; a
        // new pair must be added to both lists.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateMainUIRideBtnState, UpdateMainUIRideBtnState);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateMainUIFlyBtnState, UpdateMainUIFlyBtnState);

        CEventManager.Instance.RegisterEvent<System.Action>(EEventType.MainUIMaskFaceOut, MainUIMaskFaceOut);
        CEventManager.Instance.RegisterEvent(EEventType.MainUIMaskFaceIn, MainUIMaskFaceIn);

        CEventManager.Instance.RegisterEvent(EEventType.ShowSkillRoot, ShowSkillRoot);
        CEventManager.Instance.RegisterEvent(EEventType.CloseSkillRoot, CloseSkillRoot);


        CEventManager.Instance.RegisterEvent(EEventType.ShowFlyRoot, ShowFlyRoot);
        CEventManager.Instance.RegisterEvent(EEventType.CloseFlyRoot, CloseFlyRoot);

        CEventManager.Instance.RegisterEvent(EEventType.ShowFlyTakeOff, ShowFlyTakeOff);
        CEventManager.Instance.RegisterEvent(EEventType.CloseFlyTakeOff, CloseFlyTakeOff);

        CEventManager.Instance.RegisterEvent(EEventType.ShowAutoFindWay, ShowAutoFindWay);
        CEventManager.Instance.RegisterEvent(EEventType.CloseAutoFindWay, CloseAutoFindWay);

        CEventManager.Instance.RegisterEvent(EEventType.ShowTargetInfoBoard_Player, ShowTargetInfoBoard_Player);
        CEventManager.Instance.RegisterEvent(EEventType.CloseTargetInfoBoard_Player, CloseTargetInfoBoard_Player);

        CEventManager.Instance.RegisterEvent(EEventType.ShowTargetBossBoard, ShowTargetBossBoard);
        CEventManager.Instance.RegisterEvent(EEventType.CloseTargetBossBoard, CloseTargetBossBoard);

        CEventManager.Instance.RegisterEvent(EEventType.ShowAutoEquip, ShowAutoEquip);
        CEventManager.Instance.RegisterEvent(EEventType.CloseAutoEquip, CloseAutoEquip);

        CEventManager.Instance.RegisterEvent(EEventType.ShowBossAttention, ShowBossAttention);
        CEventManager.Instance.RegisterEvent(EEventType.CloseBossAttention, CloseBossAttention);

        // TO_TWEEN_MAIN_OPEN hides the HUD (MoveSpecialForMainUI) and TO_TWEEN_MAIN_CLOSE restores
        // it (ResetSpecialForMainUI).
        CEventManager.Instance.RegisterEvent(EEventType.TO_TWEEN_MAIN_OPEN, MoveSpecialForMainUI);

        CEventManager.Instance.RegisterEvent(EEventType.TO_TWEEN_MAIN_CLOSE, ResetSpecialForMainUI);

        CEventManager.Instance.RegisterEvent(EEventType.ShowLadderMainUI, ShowLadderMainUI);
        CEventManager.Instance.RegisterEvent(EEventType.CloseLadderMainUI, CloseLadderMainUI);

        CEventManager.Instance.RegisterEvent(EEventType.UpdateMarryUI, UpdateMarryUI);
        CEventManager.Instance.RegisterEvent(EEventType.ShowChiJiMainUI, ShowChiJiMainUI);
        CEventManager.Instance.RegisterEvent(EEventType.CloseChiJiMainUI, CloseChiJiMainUI);

        CEventManager.Instance.RegisterEvent(EEventType.ShowKuaFuActivityMainUI, ShowKuaFuActivityMainUI);
        CEventManager.Instance.RegisterEvent(EEventType.CloseKuaFuActivityMainUI, CloseKuaFuActivityMainUI);

        // Runs on every enable of the root; the welcome UI only appears while mission 1 is not yet
        // done.
        ShowWelcomePanel(null);

        // The welcome coroutine is only started by the call above, so this acceptance runs before
        // the coroutine's delayed steps.
        if (!GameManager.gameManager.MissionManager.IsMissionHaveDone(1))
        {
            GameManager.Instance.MissionManager.AcceptFirstMission(1);
        }

        ShowVipExpires();
    }
    //计算VIP到期倒计时
    void ShowVipExpires()
    {
        // Passes true to the VIP expiry check on every enable of the HUD root.
        GameManager.gameManager.FuncEventManager.CheckVIPExpires(true);
    }

    void ShowWelcomePanel(object obj)
    {
        // With mission 1 done nothing is shown; the argument is not read.
        if (!GameManager.gameManager.MissionManager.IsMissionHaveDone(1))
        {
            StartCoroutineManager.inst.StartCoroutine(ShowWelcomeUI());
        }
    }
    /// <summary>
    /// Static and run on StartCoroutineManager, so it continues even if this HUD's object is
    /// disabled. It fires TO_TWEEN_MAIN_OPEN, which hides the HUD through MoveSpecialForMainUI,
    /// waits 0.5 seconds, then shows UI 317.
    /// </summary>
    private static IEnumerator ShowWelcomeUI()
    {
        CEventManager.Instance.FireEvent(EEventType.TO_TWEEN_MAIN_OPEN);
        yield return new WaitForSeconds(0.5f);
        UIManager.ShowUI(317, null, new object[0]);
    }

    /// <summary>
    ///     隐藏
    /// </summary>
    /// <param name="str"></param>
    private void HandleOnDisable(string str)
    {
        // Same name filter as HandleOnEnable, so disables of other objects leave the handlers in
        // place.
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMainUIRideBtnState, UpdateMainUIRideBtnState);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMainUIFlyBtnState, UpdateMainUIFlyBtnState);

        CEventManager.Instance.UnRegisterEvent<System.Action>(EEventType.MainUIMaskFaceOut, MainUIMaskFaceOut);
        CEventManager.Instance.UnRegisterEvent(EEventType.MainUIMaskFaceIn, MainUIMaskFaceIn);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowSkillRoot, ShowSkillRoot);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseSkillRoot, CloseSkillRoot);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowFlyRoot, ShowFlyRoot);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseFlyRoot, CloseFlyRoot);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowFlyTakeOff, ShowFlyTakeOff);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseFlyTakeOff, CloseFlyTakeOff);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowAutoFindWay, ShowAutoFindWay);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseAutoFindWay, CloseAutoFindWay);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowTargetInfoBoard_Player, ShowTargetInfoBoard_Player);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseTargetInfoBoard_Player, CloseTargetInfoBoard_Player);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowTargetBossBoard, ShowTargetBossBoard);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseTargetBossBoard, CloseTargetBossBoard);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowAutoEquip, ShowAutoEquip);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseAutoEquip, CloseAutoEquip);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowBossAttention, ShowBossAttention);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseBossAttention, CloseBossAttention);

        CEventManager.Instance.UnRegisterEvent(EEventType.TO_TWEEN_MAIN_OPEN, MoveSpecialForMainUI);

        CEventManager.Instance.UnRegisterEvent(EEventType.TO_TWEEN_MAIN_CLOSE, ResetSpecialForMainUI);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowLadderMainUI, ShowLadderMainUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseLadderMainUI, CloseLadderMainUI);

        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMarryUI, UpdateMarryUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowChiJiMainUI, ShowChiJiMainUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseChiJiMainUI, CloseChiJiMainUI);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowKuaFuActivityMainUI, ShowKuaFuActivityMainUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseKuaFuActivityMainUI, CloseKuaFuActivityMainUI);
    }

    /// <summary>
    ///     菜单栏 初始化官能Tween
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitTween()
    {
        // Waits until the end of the frame in which InitAnchor enabled the anchors, so the local
        // positions read below are the anchored ones.
        yield return new WaitForEndOfFrame();
        Vector3 vcTemp = m_TopRoot.transform.localPosition;
        this.m_TopTweenPosition.from = vcTemp;
        // Each end point scales the root's anchored position along one axis to push it outward.
        // For example, a top root at (0, 320, 0) gets to = (0, 640, 0); a root sitting at 0 on the
        // scaled axis would not move.
        this.m_TopTweenPosition.to = new Vector3(vcTemp.x, vcTemp.y * 2, vcTemp.z);

        vcTemp = m_TopRightRoot.transform.localPosition;
        this.m_TopRightTweenPosition.from = vcTemp;
        // Top-right and left roots move by x × 3, top-left, bottom-left and bottom-right by x × 2,
        // and the bottom root by y × 3.
        this.m_TopRightTweenPosition.to = new Vector3(vcTemp.x * 3, vcTemp.y, vcTemp.z);

        vcTemp = m_TopLeftRoot.transform.localPosition;
        this.m_TopLeftTweenPosition.from = vcTemp;
        this.m_TopLeftTweenPosition.to = new Vector3(vcTemp.x * 2, vcTemp.y, vcTemp.z);

        vcTemp = m_BottomRoot.transform.localPosition;
        this.m_BottomTweenPosition.from = vcTemp;
        this.m_BottomTweenPosition.to = new Vector3(vcTemp.x, vcTemp.y * 3, vcTemp.z);

        vcTemp = m_BottomLeftRoot.transform.localPosition;
        this.m_BottomLeftTweenPosition.from = vcTemp;
        this.m_BottomLeftTweenPosition.to = new Vector3(vcTemp.x * 2, vcTemp.y, vcTemp.z);

        vcTemp = m_BottomRightRoot.transform.localPosition;
        this.m_BottomRightTweenPosition.from = vcTemp;
        this.m_BottomRightTweenPosition.to = new Vector3(vcTemp.x * 2, vcTemp.y, vcTemp.z);

        vcTemp = m_LeftRoot.transform.localPosition;
        this.m_LeftTweenPostion.from = vcTemp;
        this.m_LeftTweenPostion.to = new Vector3(vcTemp.x * 3, vcTemp.y, vcTemp.z);

        //跨服活动
        m_KuaFuActivityLeftTween.from = Vector3.zero;
        // The KuaFu panel parts slide from their own origin by fixed amounts: left 512 left,
        // top-right 256 up, bottom-right 512 right.
        m_KuaFuActivityLeftTween.to = new Vector3(-512, 0, 0);
        m_KuaFuActivityTopRightTween.from = Vector3.zero;
        m_KuaFuActivityTopRightTween.to = new Vector3(0, 256, 0);
        m_KuaFuActivityBottomRightTween.from = Vector3.zero;
        m_KuaFuActivityBottomRightTween.to = new Vector3(512, 0, 0);

        // If the player is already dead when the tweens are ready, the HUD is hidden immediately;
        // MainPlayer must exist by now, as it is used without a null check.
        if (ObjManager.Instance.MainPlayer.IsDie())
        {
            MoveUIByDead();
        }
    }

    /// <summary>
    /// Called when the top root's tween finishes, for hides and restores alike. It sets the panel
    /// alpha back to 1 in both cases.
    /// </summary>
    public void OnTweenEnd()
    {    
        rootObj.GetComponent<UIPanel>().alpha = 1;
        // After a hide m_bIsClose is true, so the head buttons stay disabled; after a restore this
        // is where they are re-enabled.
        if(!m_bIsClose)
            CEventManager.Instance.FireEvent<bool>(EEventType.TO_ENABLE_BUTTON_HEAD, true);

        m_bIsTweenEnd = true;
        // Reopens the skill effects that each whole-HUD transition closes at its start.
        SkillBarLogic.Instance().OpenSkillEffectRoot();
    }

    private void InitAnchor()
    {
        // The center root is not anchored here and has no tween.
        m_TopRoot.GetComponent<UIAnchor>().enabled = true;
        m_TopRightRoot.GetComponent<UIAnchor>().enabled = true;
        m_TopLeftRoot.GetComponent<UIAnchor>().enabled = true;
        m_BottomRoot.GetComponent<UIAnchor>().enabled = true;
        m_BottomLeftRoot.GetComponent<UIAnchor>().enabled = true;
        m_BottomRightRoot.GetComponent<UIAnchor>().enabled = true;
        m_LeftRoot.GetComponent<UIAnchor>().enabled = true;

        // Run on StartCoroutineManager; InitTween waits for the end of this frame before reading
        // positions.
        StartCoroutineManager.inst.StartCoroutine(InitTween());
    }

    /// <summary>
    ///     Init菜单栏预设内容
    /// </summary>
    private void InitMainUI()
    {
        // InitLeft must run before InitBottom, because InitBottom hands the ChatWindow created
        // here to the bottom chat clone.
        this.InitLeft();
        this.InitBottom();
        this.InitBottomLeft();
        this.InitBottomRight();
        this.InitTop();
        this.InitTopLeft();
        this.InitTopRight();
        this.InitCenter();

        // Flying shows the fly controls and hides skills and the take-off button; otherwise the
        // reverse. In the else branch ShowFlyTakeOff shows the skill root again unless the running
        // scene is 55.
        if (ObjManager.Instance.MainPlayer != null && ObjManager.Instance.MainPlayer.IsFlying)
        {
            ShowFlyRoot();
            CloseSkillRoot();
            CloseFlyTakeOff();
        }
        else
        {
            CloseFlyRoot();
            ShowSkillRoot();
            ShowFlyTakeOff();
        }
    }

    private void ResetObjName(GameObject vObj)
    {
        // Instantiated clones carry a "(Clone)" suffix; removing it makes the clone's name equal
        // the prefab's, for example "ChatUI(Clone)" becomes "ChatUI".
        string n = vObj.name;
        vObj.name = n.Replace("(Clone)", "");
    }

    /// <summary>
    ///     通过MainUIAchorType 和 预设ID 获取 加载预设的载体
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="nId"></param>
    /// <returns></returns>
    public GameObject GetObjByAnchor(EMainUIAchorType eType, int nId)
    {
        // Looks up only the dictionary of the given anchor, so key 203 is found under Top and not
        // under any other anchor. Unknown keys and anchor types give null. The mode layout methods
        // use the result without a null check, so the keys they pass must be ones the Init methods
        // added.
        switch (eType)
        {
            case EMainUIAchorType.Top:
                {
                    if (m_TopDict.ContainsKey(nId))
                        return m_TopDict[nId];
                }
                break;
            case EMainUIAchorType.TopRight:
                {
                    if (m_TopRightDict.ContainsKey(nId))
                        return m_TopRightDict[nId];
                }
                break;
            case EMainUIAchorType.TopLeft:
                {
                    if (m_TopLeftDict.ContainsKey(nId))
                        return m_TopLeftDict[nId];
                }
                break;
            case EMainUIAchorType.Bottom:
                {
                    if (m_BottomDict.ContainsKey(nId))
                        return m_BottomDict[nId];
                }
                break;
            case EMainUIAchorType.BottomRight:
                {
                    if (m_BottomRightDict.ContainsKey(nId))
                        return m_BottomRightDict[nId];
                }
                break;
            case EMainUIAchorType.BottomLeft:
                {
                    if (m_BottomLeftDict.ContainsKey(nId))
                        return m_BottomLeftDict[nId];
                }
                break;
            case EMainUIAchorType.Center:
                {
                    if (m_CenterDict.ContainsKey(nId))
                        return m_CenterDict[nId];
                }
                break;
            case EMainUIAchorType.Left:
                {
                    if (m_LeftDict.ContainsKey(nId))
                        return m_LeftDict[nId];
                }
                break;
        }
        return null;
    }

    public void UpdateMainUIRideBtnState()
    {
        // Activates the first child of the ride clone (key 188) if it is inactive; this method
        // does not deactivate it.
        GameObject go = GetObjByAnchor(EMainUIAchorType.BottomLeft, 188);
        if (go != null)
        {
            GameObject child1 = go.transform.GetChild(0).gameObject;
            if (!child1.activeSelf)
            {
                child1.SetActive(true);
            }
        }
    }

    public void UpdateMainUIFlyBtnState()
    {
        // Same as the ride case, for the take-off clone under key 215.
        GameObject go = GetObjByAnchor(EMainUIAchorType.BottomLeft, 215);
        if (go != null)
        {
            GameObject child1 = go.transform.GetChild(0).gameObject;
            if (!child1.activeSelf)
            {
                child1.SetActive(true);
            }
        }
    }

    private void InitTop()
    {
        // Key 203 holds the target-player board and 219 the boss board; both boards are shown and
        // hidden through their first child, while the clone itself stays in place.
        GameObject vGoLst_TargetPlayerUI = NGUITools.AddChild(m_TopRoot, m_Top_TargetPlayerUI, true);
        CheckAndAddComp<TargetInfoBoardLogic_Other>(vGoLst_TargetPlayerUI, true, null);
        this.ResetObjName(vGoLst_TargetPlayerUI);
        m_TopDict.Add(203, vGoLst_TargetPlayerUI);

        GameObject vGoLst_TargetBossUI = NGUITools.AddChild(m_TopRoot, m_Top_TargetBossUI, true);
        CheckAndAddComp<TargerInfoBossLogic>(vGoLst_TargetBossUI, true, null);
        this.ResetObjName(vGoLst_TargetBossUI);
        m_TopDict.Add(219, vGoLst_TargetBossUI);

        // The ladder (356) and ChiJi (446) panels start at m_TopOut, 1000 units above the top
        // root, until their Show methods bring them to the origin.
        GameObject vGoLst_Target_Ladder = NGUITools.AddChild(m_TopRoot, m_Top_Target_Ladder, true);
        this.ResetObjName(vGoLst_Target_Ladder);
        m_TopDict.Add(356, vGoLst_Target_Ladder);
        vGoLst_Target_Ladder.transform.localPosition = m_TopOut;

        GameObject vGoLst_Target_ChiJi = NGUITools.AddChild(m_TopRoot, m_Top_Target_ChiJi, true);
        CheckAndAddComp<KuaFuChiJiMainUI>(vGoLst_Target_ChiJi, true, null);
        this.ResetObjName(vGoLst_Target_ChiJi);
        m_TopDict.Add(446, vGoLst_Target_ChiJi);
        vGoLst_Target_ChiJi.transform.localPosition = m_TopOut;

    }

    private void ShowTargetBossBoard()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Top, 219);
        if (child != null)
        {
            // Brings the boss board on screen and disables the chat head while it is visible.
            child.transform.GetChild(0).localPosition = Vector3.zero;
        }

        CEventManager.Instance.FireEvent<bool>(EEventType.EnableChatHead, false);
    }

    private void CloseTargetBossBoard()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Top, 219);
        if (child != null)
        {
            // The comparison makes repeated closes cheap: the info is cleared and the chat head
            // re-enabled only when the board was not already at m_ClosePos.
            if (child.transform.GetChild(0).localPosition != m_ClosePos)
            {
                child.transform.GetChild(0).localPosition = m_ClosePos;
                CheckAndAddComp<TargerInfoBossLogic>(child, true, null).ClearInfo();

                CEventManager.Instance.FireEvent<bool>(EEventType.EnableChatHead, true);
            }
        }
    }

    private void ShowTargetInfoBoard_Player()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Top, 203);
        if (child != null)
        {
            // Unlike the boss board, the player board has no already-open or already-closed check
            // and fires no events.
            child.transform.GetChild(0).localPosition = Vector3.zero;
        }
    }

    private void CloseTargetInfoBoard_Player()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Top, 203);
        if (child != null)
        {
            child.transform.GetChild(0).localPosition = m_ClosePos;
        }
    }

    private void InitTopRight()
    {
        // Clones the mini map prefab, held in a local named vGoLst_MissionShortUI, and files it
        // under top-right key 207.
        GameObject vGoLst_MissionShortUI = NGUITools.AddChild(m_TopRightRoot, m_TopRight_MinMapUI, true);
        CheckAndAddComp<MiniMapControlLogic>(vGoLst_MissionShortUI, true, null);
        this.ResetObjName(vGoLst_MissionShortUI);
        m_TopRightDict.Add(207, vGoLst_MissionShortUI);
    }

    private void InitTopLeft()
    {
        // Key 205 holds the phone info and 206 the player info board; IsMainUIShowing reads 206's
        // position.
        GameObject vGoLst_PhoneInfoUI = NGUITools.AddChild(m_TopLeftRoot, m_TopLeft_PhoneInfoUI, true);
        CheckAndAddComp<PhoneInfoLogic>(vGoLst_PhoneInfoUI, true, null);
        this.ResetObjName(vGoLst_PhoneInfoUI);
        m_TopLeftDict.Add(205, vGoLst_PhoneInfoUI);

        GameObject vGoLst_PlayerInfoBoardLogic = NGUITools.AddChild(m_TopLeftRoot, m_TopLeft_PlayerInfoUI, true);
        CheckAndAddComp<PlayerInfoBoardLogic>(vGoLst_PlayerInfoBoardLogic, true, null);
        this.ResetObjName(vGoLst_PlayerInfoBoardLogic);
        m_TopLeftDict.Add(206, vGoLst_PlayerInfoBoardLogic);
    }

    private void InitLeft()
    {
        GameObject vGoLst_ChatRoomUI = NGUITools.AddChild(m_LeftRoot, m_Left_ChatRoomUI, true);
        // Kept in m_ChatWindow so InitBottom can connect the bottom chat bar to this window.
        m_ChatWindow = CheckAndAddComp<ChatWindow>(vGoLst_ChatRoomUI, true, null);
        this.ResetObjName(vGoLst_ChatRoomUI);
        m_LeftDict.Add(197, vGoLst_ChatRoomUI);

        GameObject vGoLst_MissionShortUI = NGUITools.AddChild(m_LeftRoot, m_Left_MissionShortUI, true);
        CheckAndAddComp<MissionCSStage>(vGoLst_MissionShortUI, true, null);
        // The mission clone must have a direct child named CSEvaluetion; Transform.Find returns
        // null otherwise and reading .gameObject from it throws.
        CheckAndAddComp<CSEvaluetion>(vGoLst_MissionShortUI.transform.Find("CSEvaluetion").gameObject, true, null);
        this.ResetObjName(vGoLst_MissionShortUI);
        m_LeftDict.Add(198, vGoLst_MissionShortUI);

    }

    private void InitBottom()
    {
        GameObject vGoLst_BottomChat = NGUITools.AddChild(m_BottomRoot, m_Bottom_ChatUI, true);
        // Relies on InitLeft having run, otherwise ChatUIWindow receives null.
        CheckAndAddComp<MainChatUILogic>(vGoLst_BottomChat, true, null).ChatUIWindow = m_ChatWindow;
        this.ResetObjName(vGoLst_BottomChat);
        m_BottomDict.Add(184, vGoLst_BottomChat);
        
        GameObject vGoLst_BottomPlayerExp = NGUITools.AddChild(m_BottomRoot, m_Bottom_PlayerExpUI, true);
        CheckAndAddComp<PlayerExpLogic>(vGoLst_BottomPlayerExp, true, null);
        this.ResetObjName(vGoLst_BottomPlayerExp);
        m_BottomDict.Add(185, vGoLst_BottomPlayerExp);

        GameObject vGoLst_BottomSystemNotice = NGUITools.AddChild(m_BottomRoot, m_Bottom_SystemNoticeUI, true);
        CheckAndAddComp<SystemNoticeLogic>(vGoLst_BottomSystemNotice, true, null);
        this.ResetObjName(vGoLst_BottomSystemNotice);
        m_BottomDict.Add(186, vGoLst_BottomSystemNotice);

        GameObject vGoLst_BottomAutoFindWay = NGUITools.AddChild(m_BottomRoot, m_Bottom_AutoFindWayUI, true);
        CheckAndAddComp<AutoFindWayLogic>(vGoLst_BottomAutoFindWay, true, null);
        this.ResetObjName(vGoLst_BottomAutoFindWay);
        m_BottomDict.Add(199, vGoLst_BottomAutoFindWay);

        // Key 324 holds the clone of m_bottom_AutoCombat, which carries ShowExpLogic.
        GameObject vGoLst_bottom_autoCombat = NGUITools.AddChild(m_BottomRoot, m_bottom_AutoCombat, true);
        this.ResetObjName(vGoLst_bottom_autoCombat);
        CheckAndAddComp<ShowExpLogic>(vGoLst_bottom_autoCombat, true, null);
        m_BottomDict.Add(324, vGoLst_bottom_autoCombat);

        // The pre-activity clone carries two logic components, GuildZhaoJiLogic and
        // LimitActivityLogic, and is filed under 359.
        GameObject vGoLst_BottomPreActivity = NGUITools.AddChild(m_BottomRoot, m_Bottom_PreActivityUI, true);
        CheckAndAddComp<GuildZhaoJiLogic>(vGoLst_BottomPreActivity, true, null);
        CheckAndAddComp<LimitActivityLogic>(vGoLst_BottomPreActivity, true, null);
        this.ResetObjName(vGoLst_BottomPreActivity);
        m_BottomDict.Add(359, vGoLst_BottomPreActivity);

        // The marry prefab is parented under the bottom root and filed in the bottom dictionary
        // under 402, despite its center prefix.
        GameObject vGoLst_Center_Marry = NGUITools.AddChild(m_BottomRoot, m_Center_MarryUI, true);
        this.ResetObjName(vGoLst_Center_Marry);
        m_BottomDict.Add(402, vGoLst_Center_Marry);
        CheckAndAddComp<CenterMarryUI>(vGoLst_Center_Marry, true, null);
    }

    private void ShowAutoFindWay()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Bottom, 199);
        if (child != null)
        {
            // Moves the first child of the auto-find-way clone (key 199) rather than the clone
            // itself.
            child.transform.GetChild(0).localPosition = Vector3.zero;
        }
    }

    private void CloseAutoFindWay()
    {
        GameObject child1 = GetObjByAnchor(EMainUIAchorType.Bottom, 199);
        if (child1 != null)
        {
            child1.transform.GetChild(0).localPosition = m_ClosePos;
        }
    }

    public void UpdateMarryUI()
    {
        GameObject go = GetObjByAnchor(EMainUIAchorType.Bottom, 402);
        if (go == null)
            return;
        // Only when the running scene id is 116 is the panel activated, initialised through
        // InItPanel and placed at the origin. Any other scene moves it to m_ClosePos but leaves it
        // active.
        if(GameManager.gameManager.RunningScene == 116)
        {
            go.transform.GetChild(0).gameObject.SetActive(true);
            CheckAndAddComp<CenterMarryUI>(go, true, null).InItPanel();
            go.transform.GetChild(0).localPosition = Vector3.zero;
        }
        else
        {
            go.transform.GetChild(0).localPosition = m_ClosePos;
        }
    }

    private void InitBottomLeft()
    {
        // Key 187 holds the joystick clone, which gets no logic component here.
        GameObject vGoLst_JoyStickUI = NGUITools.AddChild(m_BottomLeftRoot, m_BottomLeft_JoyStickUI, true);
        this.ResetObjName(vGoLst_JoyStickUI);
        m_BottomLeftDict.Add(187, vGoLst_JoyStickUI);

        GameObject vGoLst_BottomRideUI = NGUITools.AddChild(m_BottomLeftRoot, m_BottomLeft_Ride, true);
        CheckAndAddComp<RideUILogic>(vGoLst_BottomRideUI, true, null);
        this.ResetObjName(vGoLst_BottomRideUI);
        m_BottomLeftDict.Add(188, vGoLst_BottomRideUI);

        GameObject vGoLst_BottomLeftFly = NGUITools.AddChild(m_BottomLeftRoot, m_BottomLeft_FlyTakeOff, true);
        CheckAndAddComp<FlyTakeOffLogic>(vGoLst_BottomLeftFly, true, null);
        this.ResetObjName(vGoLst_BottomLeftFly);
        m_BottomLeftDict.Add(215, vGoLst_BottomLeftFly);
    }

    private void ShowFlyTakeOff()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomLeft, 215);
        if (child != null)
        {
            // In scene 55 the take-off button is left where it is and no event fires. Otherwise
            // the clone itself is centred, FlyButtomShowOrHide fires and the skill bar is shown.
            if (GameManager.gameManager.RunningScene != 55)
            {
                child.transform.localPosition = Vector3.zero;
                CEventManager.Instance.FireEvent(EEventType.FlyButtomShowOrHide);
                ShowSkillRoot();
            }
        }
    }

    private void CloseFlyTakeOff()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomLeft, 215);
        if (child != null)
        {
            // Moves the clone itself, matching ShowFlyTakeOff, not its first child.
            child.transform.localPosition = m_ClosePos;
        }
    }

    private void InitBottomRight()
    {
        // Key 189 holds the fly controls and 190 the skill bar; the skill bar's first child
        // carries the TweenPosition used by ShowSkillRoot and CloseSkillRoot.
        GameObject vGoLst_BottomRightFly = NGUITools.AddChild(m_BottomRightRoot, m_BottomRight_FlyUI, true);
        CheckAndAddComp<FlyRootLogic>(vGoLst_BottomRightFly, true, null);
        this.ResetObjName(vGoLst_BottomRightFly);
        m_BottomRightDict.Add(189, vGoLst_BottomRightFly);

        GameObject vGoLst_BottomRightSkill = NGUITools.AddChild(m_BottomRightRoot, m_BottomRight_SkillUI, true);
        this.ResetObjName(vGoLst_BottomRightSkill);
        m_BottomRightDict.Add(190, vGoLst_BottomRightSkill);
        CheckAndAddComp<SkillBarLogic>(vGoLst_BottomRightSkill, true, null);

        // The notice clone is not filed itself. Only its AutoEquipUI and BossAttentionUI children
        // are filed, under 91 and 240, and only if they exist, so the auto-equip and
        // boss-attention handlers return early when a child is missing.
        GameObject vGoLst_Notice = NGUITools.AddChild(m_BottomRightRoot, m_BottomRight_Notice, true);
        this.ResetObjName(vGoLst_Notice);

        Transform t = vGoLst_Notice.transform.Find("AutoEquipUI");
        if (t != null)
        {
            CheckAndAddComp<AutoEquipLogic>(t.gameObject, true, null);
            m_BottomRightDict.Add(91, t.gameObject);
        }

        t = vGoLst_Notice.transform.Find("BossAttentionUI");
        if (t != null)
        {
            CheckAndAddComp<WorldBossAttentionUILogic>(t.gameObject, true, null);
            m_BottomRightDict.Add(240, t.gameObject);
        }
    }

    private void ShowFlyRoot()
    {
        // Shows only while the player flies; otherwise the call becomes CloseFlyRoot. MainPlayer
        // is read without a null check.
        if (ObjManager.Instance.MainPlayer.IsFlying)
        {
            GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 189);
            if (child != null)
            {
                TweenPosition vTween = child.GetComponent<TweenPosition>();
                if(vTween != null)
                {
                    // In NGUI, PlayReverse followed by ResetToBeginning restarts the reverse run
                    // from the tween's "to" end, so the fly root replays its slide back to "from"
                    // each time.
                    vTween.PlayReverse();
                    vTween.ResetToBeginning();
                }
                CEventManager.Instance.FireEvent(EEventType.FlyRootShow);
            }
        }
        else
        {
            CloseFlyRoot();
        }
    }

    private void CloseFlyRoot()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 189);
        if (child != null)
        {
            // Parks the fly root 350 units to the right directly, without using its tween.
            child.transform.localPosition = new Vector3(350f, 0f, 0f);
        }
    }

    private void ShowSkillRoot()
    {
        // Clears any pending skill click state before the bar moves.
        CEventManager.Instance.FireEvent<bool>(EEventType.IsClickSkill, false);
        GameObject chuild1 = GetObjByAnchor(EMainUIAchorType.BottomRight, 190);
        if (chuild1 == null)
            return;
        // Resets to "from" and plays forward, so showing the skill bar runs its slide from the
        // start even if it was already shown.
        TweenPosition vTween = chuild1.transform.GetChild(0).GetComponent<TweenPosition>();
        if (vTween != null)
        {
            vTween.ResetToBeginning();
            vTween.PlayForward();
        }
    }

    private void CloseSkillRoot()
    {
        CEventManager.Instance.FireEvent<bool>(EEventType.IsClickSkill, false);
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 190);
        if (child != null)
        {
            TweenPosition vTween = child.transform.GetChild(0).GetComponent<TweenPosition>();
            if (vTween != null)
            {
                // Skipped when the tween already sits at its "from" value, so closing an already
                // closed bar does not replay the tween.
                if (vTween.value != vTween.from)
                {
                    vTween.ResetToBeginning();
                    vTween.PlayReverse();
                }
            }
        }
    }

    private void ShowAutoEquip()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 91);
        if (child == null)
        {
            return;
        }

        // Shown only while the player info board (206) sits at the origin. For example, during the
        // ladder layout 206 is at m_LeftOut, so the panel stays hidden.
        if (IsMainUIShowing())
        {
            child.transform.localPosition = Vector3.zero;
            // ShowAutoEquipTween fires only when the panel was actually moved into view.
            CEventManager.Instance.FireEvent(EEventType.ShowAutoEquipTween);
        }
    }

    private void CloseAutoEquip()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 91);
        if (child != null)
        {
            child.transform.localPosition = m_ClosePos;
        }
    }


    private void ShowBossAttention()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 240);
        if (child == null)
        {
            return;
        }

        // Same visibility rule as ShowAutoEquip, keyed on the player info board's position.
        if (IsMainUIShowing())
        {
            child.transform.localPosition = Vector3.zero;
            CEventManager.Instance.FireEvent(EEventType.ShowBossAttentionTween);
        }
    }

    private void CloseBossAttention()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.BottomRight, 240);
        if (child != null)
        {
            child.transform.localPosition = m_ClosePos;
        }
    }

    private void InitCenter()
    {
        // Center keys: 191 collect item, 193 event queue, 195 pose, 196 progress bar, 307 mission
        // description, 339 NPC bubble, 453 KuaFu activity.
        GameObject vGoLst_CollectItemRoot = NGUITools.AddChild(m_CenterRoot, m_Center_CollectItemUI, true);
        this.ResetObjName(vGoLst_CollectItemRoot);
        m_CenterDict.Add(191, vGoLst_CollectItemRoot);

        GameObject vGoLst_EventQueueUI = NGUITools.AddChild(m_CenterRoot, m_Center_EventQueueUI, true);
        CheckAndAddComp<EventQueueUILogic>(vGoLst_EventQueueUI, true, null);
        this.ResetObjName(vGoLst_EventQueueUI);
        m_CenterDict.Add(193, vGoLst_EventQueueUI);

        GameObject vGoLst_PoseUI = NGUITools.AddChild(m_CenterRoot, m_Center_PoseUI, true);
        CheckAndAddComp<PoseUILogic>(vGoLst_PoseUI, true, null);
        this.ResetObjName(vGoLst_PoseUI);
        m_CenterDict.Add(195, vGoLst_PoseUI);

        GameObject vGoLst_ProgressBarUI = NGUITools.AddChild(m_CenterRoot, m_Center_ProgressBarUI, true);
        this.ResetObjName(vGoLst_ProgressBarUI);
        CheckAndAddComp<ProgressBarLogic>(vGoLst_ProgressBarUI, true, null);
        m_CenterDict.Add(196, vGoLst_ProgressBarUI);

        // The mission description prefab from the bottom group is parented under the center root.
        GameObject vGoLst_Mission_Desc = NGUITools.AddChild(m_CenterRoot, m_Bottom_MissionDesc, true);
        CheckAndAddComp<MissionBottomDesc>(vGoLst_Mission_Desc, true, null);
        this.ResetObjName(vGoLst_Mission_Desc);
        m_CenterDict.Add(307, vGoLst_Mission_Desc);

        GameObject vGoLst_ActivityBoxUI = NGUITools.AddChild(m_CenterRoot, m_Center_NpcPaoPao, true);
        CheckAndAddComp<StroyPaoPaoLogic>(vGoLst_ActivityBoxUI, true, null);
        this.ResetObjName(vGoLst_ActivityBoxUI);
        m_CenterDict.Add(339, vGoLst_ActivityBoxUI);

        //跨服活动
        GameObject vGoLst_KuaFuActivity = NGUITools.AddChild(m_CenterRoot, m_Center_KuaFuActivity, true);
        CheckAndAddComp<KuaFuActivityUILogic>(vGoLst_KuaFuActivity, true, null);
        this.ResetObjName(vGoLst_KuaFuActivity);
        m_CenterDict.Add(453, vGoLst_KuaFuActivity);
        // The KuaFu panel starts 1000 units up; ShowKuaFuActivityMainUI brings it to the origin
        // and activates it.
        vGoLst_KuaFuActivity.transform.localPosition = m_TopOut;
        // The paths Left/Tween, TopRight/Tween and BottomRight/Tween must exist in the prefab;
        // InitTween and the whole-HUD methods use these tweens without null checks.
        m_KuaFuActivityLeftTween = vGoLst_KuaFuActivity.transform.Find("Left/Tween").GetComponent<TweenPosition>();
        m_KuaFuActivityTopRightTween = vGoLst_KuaFuActivity.transform.Find("TopRight/Tween").GetComponent<TweenPosition>();
        m_KuaFuActivityBottomRightTween = vGoLst_KuaFuActivity.transform.Find("BottomRight/Tween").GetComponent<TweenPosition>();
    }

    private void MainUIMaskFaceOut(System.Action vAction)
    {
        // Runs on StartCoroutineManager, so the fade does not depend on this object's own
        // coroutine host.
        StartCoroutineManager.inst.StartCoroutine(MaskFaceOutIEnumerator(vAction));
    }

    private IEnumerator MaskFaceOutIEnumerator(System.Action vAction)
    {
        UIPanel vPanel = rootTransform.GetComponent<UIPanel>();
        // Lowers alpha by 0.2 at each frame end and clamps at 0. From 1 it takes five or six
        // frames, depending on float rounding.
        while (vPanel.alpha > 0f)
        {
            yield return new WaitForEndOfFrame();
            vPanel.alpha -= 0.2f;
            if (vPanel.alpha < 0)
            {
                vPanel.alpha = 0;
            }
        }
        // vAction must be non-null; it is invoked once the panel is fully transparent, before the
        // head and camera events fire.
        vAction();
        GameManager.gameManager.PlayerDataPool.IsShowMenuEffect = false;

        CEventManager.Instance.FireEvent<bool>(EEventType.HideControlhead, false);
        CEventManager.Instance.FireEvent<bool>(EEventType.TO_ENABLE_BUTTON_HEAD, false);
        CEventManager.Instance.FireEvent<bool>(EEventType.CameraMove, true);
    }

    private void MainUIMaskFaceIn()
    {
        OnShowLoadingFaceOut();
    }

    private void OnShowLoadingFaceOut()
    {        
        StartCoroutineManager.inst.StartCoroutine(MaskIEnumerator());

    }

    private IEnumerator MaskIEnumerator()
    {
        UIPanel vPanel = rootTransform.GetComponent<UIPanel>();
        // Mirror of the fade-out: raises alpha by 0.2 per frame and clamps at 1.
        while (vPanel.alpha < 1f)
        {
            yield return new WaitForEndOfFrame();            
            vPanel.alpha += 0.2f;
            if (vPanel.alpha > 1f)
            {
                vPanel.alpha = 1;
            }
        }
        // Once fully visible, UI 145 is closed, then the WarmPvpScene event is scheduled 0.1
        // seconds later and the head controls are re-enabled.
        UIManager.CloseUI(145, true, false, null, new object[0]);
        StartCoroutineManager.inst.StartCoroutine(WarmPvpScene());
        GameManager.gameManager.PlayerDataPool.IsShowMenuEffect = true;
        CEventManager.Instance.FireEvent<bool>(EEventType.HideControlhead, true);
        CEventManager.Instance.FireEvent<bool>(EEventType.TO_ENABLE_BUTTON_HEAD, true);
        CEventManager.Instance.FireEvent<bool>(EEventType.CameraMove, false);
    }

    private IEnumerator WarmPvpScene()
    {
		yield return new WaitForSeconds(0.1f);
		CEventManager.Instance.FireEvent(EEventType.WarmPvpScene); //预加载
    }

    private void ShowEventQueue()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Center, 193);
        if (child != null)
        {
            // The event queue clone (193) itself is moved, not its first child.
            child.transform.localPosition = Vector3.zero;
        }
    }

    private void CloseEventQueue()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Center, 193);
        if (child != null)
        {
            child.transform.localPosition = m_ClosePos;
        }
    }

    private void ShowBottomMission()
    {
        // Same move as the event queue, for the mission description clone under center key 307.
        GameObject child = GetObjByAnchor(EMainUIAchorType.Center, 307);
        if (child != null)
        {
            child.transform.localPosition = Vector3.zero;
        }
    }

    private void CloseBottomMission()
    {
        GameObject child = GetObjByAnchor(EMainUIAchorType.Center, 307);
        if (child != null)
        {
            child.transform.localPosition = m_ClosePos;
        }
    }

    /// <summary>
    /// Hide used when the player is dead as InitTween finishes. It matches MoveSpecialForMainUI but
    /// has no m_bIsClose guard and does not fire AccDoorScreenChange or play the KuaFu tweens.
    /// </summary>
    private void MoveUIByDead()
    {
        SkillBarLogic.Instance().CloseSkillEffectRoot();
        m_bIsTweenEnd = false;

        //关闭MenuPanel时的Tween不需要目标点，所以不需要修改对应Tween的From，TO值
        m_bIsClose = true;
        // TweenAlpha order on the root matters: element 0 is used for hiding and element 1 by
        // ResetSpecialForMainUI for showing.
        TweenAlpha[] vTweenAlphas = rootObj.GetComponents<TweenAlpha>();
        vTweenAlphas[0].enabled = true;
        vTweenAlphas[0].ResetToBeginning();
        vTweenAlphas[0].PlayForward();

        // Each root tween is enabled and played forward, sliding its root outward to the "to"
        // point set in InitTween.
        m_TopTweenPosition.enabled = true;
        m_TopTweenPosition.PlayForward();
        m_TopRightTweenPosition.enabled = true;
        m_TopRightTweenPosition.PlayForward();
        m_TopLeftTweenPosition.enabled = true;
        m_TopLeftTweenPosition.PlayForward();
        m_BottomTweenPosition.enabled = true;
        m_BottomTweenPosition.PlayForward();
        m_BottomLeftTweenPosition.enabled = true;
        m_BottomLeftTweenPosition.PlayForward();
        m_BottomRightTweenPosition.enabled = true;
        m_BottomRightTweenPosition.PlayForward();
        m_LeftTweenPostion.enabled = true;
        m_LeftTweenPostion.PlayForward();


        // These four widgets are parked directly, since their roots' tweens do not cover them in
        // every case (the center root has no tween).
        CloseAutoEquip();
        CloseBossAttention();
        CloseEventQueue();
        CloseBottomMission();

        CEventManager.Instance.FireEvent<bool>(EEventType.HideControlhead, false);
        CEventManager.Instance.FireEvent<bool>(EEventType.TO_ENABLE_BUTTON_HEAD, false);
        CEventManager.Instance.FireEvent(EEventType.TO_WATER_REFRACTION_PLANE_CHANGE);


        // UI 300, if open, is moved to m_ClosePos along with the HUD.
        if (UIManager.GetUIByUIInfo(300) != null)
        {
            UIManager.GetUIByUIInfo(300).transform.localPosition = m_ClosePos;
        }

    }
    private void MoveSpecialForMainUI()
    {
        // A second hide request while already hidden is ignored; this is what keeps hide and
        // restore alternating.
        if (m_bIsClose)
            return;

        SkillBarLogic.Instance().CloseSkillEffectRoot();
        m_bIsTweenEnd = false;

        //关闭MenuPanel时的Tween不需要目标点，所以不需要修改对应Tween的From，TO值
        m_bIsClose = true;
        TweenAlpha[] vTweenAlphas = rootObj.GetComponents<TweenAlpha>();
        vTweenAlphas[0].enabled = true;
        vTweenAlphas[0].ResetToBeginning();
        vTweenAlphas[0].PlayForward();

        m_TopTweenPosition.enabled = true;
        m_TopTweenPosition.PlayForward();
        m_TopRightTweenPosition.enabled = true;
        m_TopRightTweenPosition.PlayForward();
        m_TopLeftTweenPosition.enabled = true;
        m_TopLeftTweenPosition.PlayForward();
        m_BottomTweenPosition.enabled = true;
        m_BottomTweenPosition.PlayForward();
        m_BottomLeftTweenPosition.enabled = true;
        m_BottomLeftTweenPosition.PlayForward();
        m_BottomRightTweenPosition.enabled = true;
        m_BottomRightTweenPosition.PlayForward();
        m_LeftTweenPostion.enabled = true;
        m_LeftTweenPostion.PlayForward();


        CloseAutoEquip();
        CloseBossAttention();
        CloseEventQueue();
        CloseBottomMission();

        CEventManager.Instance.FireEvent<bool>(EEventType.HideControlhead, false);
        CEventManager.Instance.FireEvent<bool>(EEventType.TO_ENABLE_BUTTON_HEAD, false);
        CEventManager.Instance.FireEvent(EEventType.TO_WATER_REFRACTION_PLANE_CHANGE);

        // Unlike the death hide, this path also fires AccDoorScreenChange and slides the KuaFu
        // panel parts out below.
        CEventManager.Instance.FireEvent(EEventType.AccDoorScreenChange);

        if (UIManager.GetUIByUIInfo(300) != null)
        {
            UIManager.GetUIByUIInfo(300).transform.localPosition = m_ClosePos;
        }

        m_KuaFuActivityLeftTween.PlayForward();
        m_KuaFuActivityTopRightTween.PlayForward();
        m_KuaFuActivityBottomRightTween.PlayForward();
    }

    private void ResetSpecialForMainUI()
    {
        // Restores only while GameManager.IsShowMain holds and a hide is pending; otherwise the
        // call does nothing.
        if (!GameManager.IsShowMain)
            return;

        if (!m_bIsClose)
            return;

        SkillBarLogic.Instance().CloseSkillEffectRoot();
        m_bIsTweenEnd = false;

        // Cleared before the tween ends, so OnTweenEnd will fire TO_ENABLE_BUTTON_HEAD when the
        // top tween completes; this method itself only re-enables the control head.
        m_bIsClose = false;
        TweenAlpha[] vTweenAlphas = rootObj.GetComponents<TweenAlpha>();
        vTweenAlphas[1].enabled = true;
        vTweenAlphas[1].ResetToBeginning();
        vTweenAlphas[1].PlayForward();

        // PlayReverse slides each root from its outward point back to the anchored position
        // captured in InitTween.
        m_TopTweenPosition.enabled = true;
        m_TopTweenPosition.PlayReverse();

        m_TopRightTweenPosition.enabled = true;
        m_TopRightTweenPosition.PlayReverse();

        m_TopLeftTweenPosition.enabled = true;
        m_TopLeftTweenPosition.PlayReverse();

        m_BottomTweenPosition.enabled = true;
        m_BottomTweenPosition.PlayReverse();

        m_BottomLeftTweenPosition.enabled = true;
        m_BottomLeftTweenPosition.PlayReverse();

        m_BottomRightTweenPosition.enabled = true;
        m_BottomRightTweenPosition.PlayReverse();

        m_LeftTweenPostion.enabled = true;
        m_LeftTweenPostion.PlayReverse();


        // These checks pass after a whole-HUD hide because the hide moves roots, not the player
        // info clone (206), so 206 is still at the origin.
        ShowAutoEquip();
        ShowBossAttention();
        ShowEventQueue();
        ShowBottomMission();

        CEventManager.Instance.FireEvent<bool>(EEventType.HideControlhead, true);

        if (UIManager.GetUIByUIInfo(300) != null)
        {
            // UI 300, if open, is brought back to the origin.
            UIManager.GetUIByUIInfo(300).transform.localPosition = Vector3.zero;
        }

        m_KuaFuActivityLeftTween.PlayReverse();
        m_KuaFuActivityTopRightTween.PlayReverse();
        m_KuaFuActivityBottomRightTween.PlayReverse();
    }

    private bool IsMainUIShowing()
    {
        // The HUD counts as showing only while the player info clone (206) sits exactly at the
        // origin; the mode layouts move it, the whole-HUD tweens do not.
        if (GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition != Vector3.zero)
            return false;

        return true;
    }

    /// <summary>
    ///    进入阵营战 
    /// </summary>
    private void ShowLadderMainUI()
    {
        // Ladder layout: player info, target boards, mini map, left panels, three center widgets,
        // ride, take-off and bottom chat are all parked off-screen.
        GetObjByAnchor(EMainUIAchorType.TopLeft, 205).transform.localPosition = m_LeftOut;
        GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition = m_LeftOut;

        GetObjByAnchor(EMainUIAchorType.Top, 203).transform.localPosition = m_TopOut;
        GetObjByAnchor(EMainUIAchorType.Top, 219).transform.localPosition = m_TopOut;

        GetObjByAnchor(EMainUIAchorType.TopRight, 207).transform.localPosition = m_RightOut;

        GetObjByAnchor(EMainUIAchorType.Left, 197).transform.localPosition = m_LeftOut;
        GetObjByAnchor(EMainUIAchorType.Left, 198).transform.localPosition = m_LeftOut; 

        GetObjByAnchor(EMainUIAchorType.Center, 191).transform.localPosition = m_BottomOut;
        GetObjByAnchor(EMainUIAchorType.Center, 193).transform.localPosition = m_BottomOut;
        GetObjByAnchor(EMainUIAchorType.Center, 196).transform.localPosition = m_BottomOut;

        GetObjByAnchor(EMainUIAchorType.BottomLeft, 188).transform.localPosition = m_LeftOut;
        GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = m_LeftOut;

        GetObjByAnchor(EMainUIAchorType.Bottom, 184).transform.localPosition = m_BottomOut;

        CloseAutoEquip();
        CloseBossAttention();
        CloseEventQueue();
        CloseBottomMission();

        // The ladder panel (356) is brought to the origin; it stays active in both layouts and is
        // hidden by position only.
        GetObjByAnchor(EMainUIAchorType.Top, 356).transform.localPosition = Vector3.zero;
        CEventManager.Instance.FireEvent(EEventType.OhterUIOpenWhenLadderState);

        Obj_MainPlayer vPlayer = ObjManager.Instance.MainPlayer;
        // While flying, the fly controls are parked, the skill bar tween and the skill bar clone's
        // TweenAlpha are played and reset, and ShowFlyTakeOff runs.
        if (vPlayer && vPlayer.IsFlying)
        {
            CloseFlyRoot();
            CEventManager.Instance.FireEvent<bool>(EEventType.IsClickSkill, false);
            GameObject child1 = GetObjByAnchor(EMainUIAchorType.BottomRight, 190);
            if (child1 == null)
                return;
            TweenPosition vTween = child1.transform.GetChild(0).GetComponent<TweenPosition>();
            if (vTween != null)
            {
                vTween.PlayForward();
                vTween.ResetToBeginning();
            }
            TweenAlpha vAlpha = child1.GetComponent<TweenAlpha>();
            if (vAlpha != null)
            {
                vAlpha.PlayForward();
                vAlpha.ResetToBeginning();
            }
            // Unless the scene is 55, ShowFlyTakeOff brings 215 back to the origin, overriding the
            // m_LeftOut set above, and shows the skill bar once more.
            ShowFlyTakeOff();
        }
    }

    private void CloseChiJiMainUI()
    {
        // Restoring 206 to the origin before ShowAutoEquip and ShowBossAttention below is
        // required, because both check its position through IsMainUIShowing.
        GetObjByAnchor(EMainUIAchorType.TopLeft, 205).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Top, 203).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Top, 219).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.TopRight, 207).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Left, 197).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Left, 198).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Center, 191).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Center, 193).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Center, 196).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.BottomLeft, 188).transform.localPosition = Vector3.zero;
        Obj_MainPlayer vPlayer = ObjManager.Instance.MainPlayer;
        // While flying, the take-off button is parked at m_ClosePos instead of returning to the
        // origin, matching the flying state set in InitMainUI.
        if (vPlayer && vPlayer.IsFlying)
        {
            GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = m_ClosePos;
        }
        else
        {
            GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = Vector3.zero;
        }

        GetObjByAnchor(EMainUIAchorType.Bottom, 184).transform.localPosition = Vector3.zero;

        ShowAutoEquip();
        ShowBossAttention();
        ShowEventQueue();
        ShowBottomMission();

        GameObject child = GetObjByAnchor(EMainUIAchorType.Top, 446);
        child.transform.localPosition = m_TopOut;
        // The ChiJi panel is moved away and deactivated, undoing the SetActive(true) in
        // ShowChiJiMainUI.
        child.SetActive(false);

        // Resets the ChiJi state in the player data pool: circle ids and timer to -1, the player
        // list emptied, and both flags to false.
        GameManager.gameManager.PlayerDataPool.ChiJiNextQuanId = -1;
        GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId = -1;
        GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Clear();
        GameManager.gameManager.PlayerDataPool.ChiJiQuanTime = -1;
        GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu = false;
        GameManager.gameManager.PlayerDataPool.IsCanFly = false;
    }

    private void ShowChiJiMainUI()
    {
        // The ChiJi layout keeps player info, phone info, the target-player board and the ride
        // button at the origin; the boss board, mini map, left panels, three center widgets,
        // take-off button and bottom chat are parked.
        GetObjByAnchor(EMainUIAchorType.TopLeft, 205).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Top, 203).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Top, 219).transform.localPosition = m_TopOut;

        GetObjByAnchor(EMainUIAchorType.TopRight, 207).transform.localPosition = m_RightOut;

        GetObjByAnchor(EMainUIAchorType.Left, 197).transform.localPosition = m_LeftOut;
        GetObjByAnchor(EMainUIAchorType.Left, 198).transform.localPosition = m_LeftOut;

        GetObjByAnchor(EMainUIAchorType.Center, 191).transform.localPosition = m_BottomOut;
        GetObjByAnchor(EMainUIAchorType.Center, 193).transform.localPosition = m_BottomOut;
        GetObjByAnchor(EMainUIAchorType.Center, 196).transform.localPosition = m_BottomOut;

        GetObjByAnchor(EMainUIAchorType.BottomLeft, 188).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = m_LeftOut;

        GetObjByAnchor(EMainUIAchorType.Bottom, 184).transform.localPosition = m_BottomOut;

        CloseAutoEquip();
        CloseBossAttention();
        CloseEventQueue();
        CloseBottomMission();

        // The ChiJi panel (446) is both positioned and activated; its Close counterpart
        // deactivates it again.
        GameObject child1 = GetObjByAnchor(EMainUIAchorType.Top, 446);
        child1.transform.localPosition = Vector3.zero;
        child1.SetActive(true);

        Obj_MainPlayer vPlayer = ObjManager.Instance.MainPlayer;
        // Same flying handling as the ladder layout; ShowFlyTakeOff can bring the take-off button
        // back from m_LeftOut.
        if (vPlayer && vPlayer.IsFlying)
        {
            CloseFlyRoot();
            CEventManager.Instance.FireEvent<bool>(EEventType.IsClickSkill, false);
            GameObject child2 = GetObjByAnchor(EMainUIAchorType.BottomRight, 190);
            if (child2 == null)
                return;
            TweenPosition vTween = child2.transform.GetChild(0).GetComponent<TweenPosition>();
            if (vTween != null)
            {
                vTween.PlayForward();
                vTween.ResetToBeginning();
            }
            TweenAlpha vAlpha = child2.GetComponent<TweenAlpha>();
            if (vAlpha != null)
            {
                vAlpha.PlayForward();
                vAlpha.ResetToBeginning();
            }
            ShowFlyTakeOff();
        }
    }

    private void CloseLadderMainUI()
    {
        // Restores everything ShowLadderMainUI parked, with 206 first so the IsMainUIShowing
        // checks below pass.
        GetObjByAnchor(EMainUIAchorType.TopLeft, 205).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Top, 203).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Top, 219).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.TopRight, 207).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Left, 197).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Left, 198).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Center, 191).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Center, 193).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Center, 196).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.BottomLeft, 188).transform.localPosition = Vector3.zero;
        Obj_MainPlayer vPlayer = ObjManager.Instance.MainPlayer;
        if (vPlayer && vPlayer.IsFlying)
        {
            GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = m_ClosePos;
        }
        else
        {
            GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = Vector3.zero;
        }

        GetObjByAnchor(EMainUIAchorType.Bottom, 184).transform.localPosition = Vector3.zero;
        ShowAutoEquip();
        ShowBossAttention();
        ShowEventQueue();
        ShowBottomMission();

        GameObject child = GetObjByAnchor(EMainUIAchorType.Top, 356);

        // The ladder panel goes back to m_TopOut but is not deactivated, unlike the ChiJi and
        // KuaFu panels.
        child.transform.localPosition = m_TopOut;
    }

    private void ShowKuaFuActivityMainUI()
    {
        GetObjByAnchor(EMainUIAchorType.TopLeft, 205).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Top, 203).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Top, 219).transform.localPosition = m_TopOut;

        GetObjByAnchor(EMainUIAchorType.TopRight, 207).transform.localPosition = m_RightOut;

        GetObjByAnchor(EMainUIAchorType.Left, 197).transform.localPosition = m_LeftOut;
        GetObjByAnchor(EMainUIAchorType.Left, 198).transform.localPosition = m_LeftOut;

        GetObjByAnchor(EMainUIAchorType.Center, 191).transform.localPosition = m_BottomOut;
        GetObjByAnchor(EMainUIAchorType.Center, 193).transform.localPosition = m_BottomOut;
        // In the KuaFu layout the progress bar (196) stays at the origin, while the collect item
        // and event queue widgets are parked.
        GetObjByAnchor(EMainUIAchorType.Center, 196).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.BottomLeft, 188).transform.localPosition = m_LeftOut;
        GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = m_LeftOut;

        GetObjByAnchor(EMainUIAchorType.Bottom, 184).transform.localPosition = m_BottomOut;

        //技能栏
        GameObject skillBarGo = GetObjByAnchor(EMainUIAchorType.BottomRight, 190);
        // The skill bar clone itself is moved 1000 units up (m_RightOut); CloseKuaFuActivityMainUI
        // puts it back at the origin.
        if (skillBarGo != null)
        {
            skillBarGo.transform.localPosition = m_RightOut;
        }

        CloseAutoEquip();
        CloseBossAttention();
        CloseEventQueue();
        CloseBottomMission();

        // The KuaFu panel (453) is brought to the origin and activated.
        GameObject child = GetObjByAnchor(EMainUIAchorType.Center, 453);
        child.transform.localPosition = Vector3.zero;
        child.SetActive(true);
    }

    private void CloseKuaFuActivityMainUI()
    {
        // Restores the layout ShowKuaFuActivityMainUI changed, including 206 before the
        // visibility-checked Show calls.
        GetObjByAnchor(EMainUIAchorType.TopLeft, 205).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.TopLeft, 206).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Top, 203).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Top, 219).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.TopRight, 207).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Left, 197).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Left, 198).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.Center, 191).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Center, 193).transform.localPosition = Vector3.zero;
        GetObjByAnchor(EMainUIAchorType.Center, 196).transform.localPosition = Vector3.zero;

        GetObjByAnchor(EMainUIAchorType.BottomLeft, 188).transform.localPosition = Vector3.zero;
        Obj_MainPlayer vPlayer = ObjManager.Instance.MainPlayer;
        // While flying, the take-off button goes to m_ClosePos instead of the origin.
        if (vPlayer && vPlayer.IsFlying)
        {
            GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = m_ClosePos;
        }
        else
        {
            GetObjByAnchor(EMainUIAchorType.BottomLeft, 215).transform.localPosition = Vector3.zero;
        }

        GetObjByAnchor(EMainUIAchorType.Bottom, 184).transform.localPosition = Vector3.zero;

        // Undoes the skill bar move made by ShowKuaFuActivityMainUI.
        GameObject skillBarGo = GetObjByAnchor(EMainUIAchorType.BottomRight, 190);
        if (skillBarGo != null)
        {
            skillBarGo.transform.localPosition = Vector3.zero;
        }

        ShowAutoEquip();
        ShowBossAttention();
        ShowEventQueue();
        ShowBottomMission();

        GameObject child = GetObjByAnchor(EMainUIAchorType.Center, 453);

        // The KuaFu panel is moved back to m_TopOut and deactivated.
        child.transform.localPosition = m_TopOut;
        child.SetActive(false);
    }
}
