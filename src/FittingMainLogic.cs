/*
 * Runs the avatar fitting screen. It groups the fitting table into sorted per-type lists of
 * FittingNode, switches the right-hand panel between an item list and a dye view, and sends
 * set-avatar, dye, mount and decompose requests to the server. Most shared state (current node,
 * type, view status, dye type, try ids, reset flag) lives in the FittingManager singleton and is
 * read again on each action rather than cached. Awake must run first: it finds every widget, binds
 * thirteen buttons by list index, fills m_FittingData, creates effect objects and then calls
 * OnEnable to register event handlers, while Dispose calls OnDisable and OnDestroy to unregister
 * them and then reset or revert the manager. Level and experience appear both on a side bar and on
 * a popup panel; Update animates gained experience on the side bar each frame and, every 0.1
 * seconds, closes the UI if the player moves, fights or casts.
 */
using System.Collections.Generic;
using Shark;
using System;
using Games.Item;
using Games.LogicObj;
using UnityEngine;

/// <summary>
/// Awake, Update and Dispose are overrides of ComponentBase; OnEnable, OnDisable and OnDestroy are
/// called explicitly from Awake and Dispose.
/// </summary>
public class FittingMainLogic : ComponentBase
{
    public FittingTypeSelect m_FittingTypeSelect;           //视图类型选择
    public FittingItemSelect m_FittingItemSelect;           //道具视图
    public FittingDyeLogic m_FittingDyeLogic;               //染色视图
    public AvatarSaveTipLogic m_AvatarSaveTipLogic;         //染色提示视图
    public FittingDesc m_FittingDesc;                       //时装道具信息
    public GameObject m_BtnSave;                            //保存按钮
    public GameObject m_ShowBtn;                            //显示按钮
    public GameObject m_HideBtn;                            //隐藏按钮
    public TweenPosition m_Tween;                           //动画
    public UILabel m_AvatarLevelLabel;                      //时装等级
    public UIProgressBar m_AvatarExpBar;                    //时装经验
    public UISprite m_AvatarExpSp;                          //时装经验底图
    public UILabel m_AvatarExpLabel;                        //时装经验文本信息
    public GameObject m_AvatarExpEffectPrefab;              //经验条滚动特效
    public Transform m_AvatarExpEffectParent;               //时装经验条滚动特效父节点
    /// <summary>
    /// Filled by ResetCombatValue from the attributes of the level currently drawn on the side bar.
    /// </summary>
    public UIGrid m_CombatValue;   //战斗力

    public GameObject LevelUpPanel;                         //等级面板
    public GameObject LevelUpRedPoint;                      //等级面板小红点
    public UILabel LevelLabel;                              //面板时装等级
    public UIProgressBar LevelExpBar;                       //面板时装经验
    public UISprite LevelExpSp;                             //面板时装经验底图
    public Transform LevelExpEffectParent;                  //面板时装经验条滚动特效父节点
    public UILabel LevelExpLabel;                           //面板时装经验文本信息
    /// <summary>
    /// Holds three slots set in InitAttr; ShowLevelUpPanel stops filling once a table index reaches
    /// this length.
    /// </summary>
    public Transform[] LevelCurAttrList;                    //当前属性列表
    public Transform LevelCurAttrPanel;                     //当前属性面板
    /// <summary>
    /// Indexed in parallel with LevelCurAttrList, so both arrays must have the same length.
    /// </summary>
    public Transform[] LevelNextAttrList;                   //下级属性列表
    public GameObject LevelNextAttrPanel;                   //下级属性面板
    public UILabel LevelDesc;                               //描述
    public GameObject DecomposeRedPoint;                    //分解面板小红点
    public GameObject DecomposePanel;                       //分解面板
    public UIGrid DecomposeList;                            //分解面板道具网格
    public UIScrollView DecomposeScrollView;                //分解面板滚动列表
    public GameObject DecomposeItemPrefab;                  //分解道具预设
    public UILabel DecomposeDesc;                           //分解描述
    public UILabel DecomposeExp;                            //分解提供经验
    public GameObject DecomposeEffectPrefab;                //分解特效
    public Transform DecomposeEffectParent;                 //分解特效父节点
    public GameObject RideMountBtn;                         //试骑坐骑按钮
    public GameObject UnRideMountBtn;                       //取消试骑坐骑按钮

    /// <summary>
    /// Keyed by fitting type and filled once by InitFittingDict. A type with no usable rows gets no
    /// key, and code that indexes it directly needs the key to exist.
    /// </summary>
    private Dictionary<EFittingType, List<FittingNode>> m_FittingData = new Dictionary<EFittingType, List<FittingNode>>(); //时装坐骑数据
    private FittingSortComparer m_FittingSortComparer = new FittingSortComparer(); //排序器
    /// <summary>
    /// Experience per second for the side-bar fill animation, set to twice the level requirement,
    /// so one full level takes about half a second; for example, a requirement of 400 gives 800 per
    /// second, about 13 per frame at 60 fps.
    /// </summary>
    private float m_AddExpSpeed = 0f;                       //面板时装经验条差值

    /// <summary>
    /// Together with m_OldExp, this is the level and experience currently drawn on the side bar.
    /// During animation they lag behind AvatarData, and InitAvatarLevelPanel copies the real values
    /// back into them.
    /// </summary>
    private int m_OldLevel = 0;                             //当前等级
    private int m_OldExp = 0;                               //当前经验
    /// <summary>
    /// Flipped only in OnTweenFinish, so it changes when the slide tween ends, not when a button is
    /// pressed.
    /// </summary>
    private bool IsShow = true;                             //是否显示
    /// <summary>
    /// X position of the current-attribute column when a next-level column is shown beside it; at
    /// max level the column goes to 0.
    /// </summary>
    private float LevelUpOffsetX = -70f;                    //升级面板偏移
    /// <summary>
    /// Minimum number of decompose slots; InitDecomposePanel creates this many up front, and
    /// ShowDecomposePanel never shows fewer.
    /// </summary>
    private int DecomposeDefaultCount = 50;                 //分解默认数量
    /// <summary>
    /// Items marked for decomposition. ShowDecomposePanel rebuilds it, OnDecomposeItemBtnClick
    /// toggles entries, and OnDecomposeBtnClick sends their guids.
    /// </summary>
    private List<CItem> DecomposeItemList = new List<CItem>();   //当前分解的道具列表
    /// <summary>
    /// Level-up row whose Exp the side-bar animation uses as its requirement; UpdateExpEffect moves
    /// it forward as the drawn level rises.
    /// </summary>
    private Tab_PlayerSkinLevelUp m_LevelUpdata;            //时装升级数据
    /// <summary>
    /// While true, UpdateExpEffect animates each frame. OnLevelUp sets it and InitAvatarLevelPanel
    /// clears it.
    /// </summary>
    private bool m_IsShowExpEffect = false;                 //滚动经验光效

    private GameObject m_AvatarExpEffect;                   //滚动经验光效
    private GameObject m_LevelUpExpEffect;                  //升级面板滚动经验光效
    private GameObject DecomposeEffect;                     //分解画面特效
    /// <summary>
    /// Next Time.time at which Update runs the player-state check; starting at -1 makes the first
    /// Update run it at once.
    /// </summary>
    private float FixedTime = -1f;                          //FixedUpdate更新时间戳
    /// <summary>
    /// Read through to FittingManager on every access, so it always reflects the manager's current
    /// selection.
    /// </summary>
    public FittingNode CurrentFittingNode
    {
        get { return Singleton<FittingManager>.Instance.CurrentFittingNode; }
    }

    /// <summary>
    /// Both shorthands are read again on each access; MainPlayer can be null, which FixedUpdate
    /// checks before using it.
    /// </summary>
    AvatarData AvatarData { get { return GameManager.gameManager.PlayerDataPool.AvatarData; } }
    Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    public override void Awake()
    {
        // InitAttr must come first, because InitFunctionOpen uses m_FittingTypeSelect, which
        // InitAttr assigns.
        InitAttr();
        InitFunctionOpen();
        InitButton();
        //进入时装系统
        Singleton<FittingManager>.Instance.IsFitting = true;
        // Starting false means OnDestroy calls Revert on close unless something sets this flag to
        // true in the meantime.
        Singleton<FittingManager>.Instance.IsNeedReset = false;
        GameManager.gameManager.PlayerDataPool.AvatarData.AddUnGetAvatar();
        Singleton<FittingManager>.Instance.RefreshTryIds();
        // Builds m_FittingData before any view switch looks up lists in it.
        InitFittingDict();

        m_FittingTypeSelect.Init(this);
        Singleton<FittingManager>.Instance.ShowFittingCamera(-1f);

        // The same scrolling-light prefab is created twice: once under the side bar and once under
        // the popup level panel.
        m_AvatarExpEffect = GameObject.Instantiate(m_AvatarExpEffectPrefab, m_AvatarExpEffectParent) as GameObject;
        m_LevelUpExpEffect = GameObject.Instantiate(m_AvatarExpEffectPrefab, LevelExpEffectParent) as GameObject;
        // Needs m_AvatarExpEffect from above, because it positions and toggles that object.
        InitAvatarLevelPanel();

        // Creates grid children before the decompose panel can be opened; the decompose effect
        // starts hidden and OnLevelUp restarts it.
        InitDecomposePanel();
        DecomposeEffect = GameObject.Instantiate(DecomposeEffectPrefab, DecomposeEffectParent) as GameObject;
        DecomposeEffect.SetActive(false);

        // Called by hand at the end so the first view build and the event registration happen only
        // after every widget exists.
        OnEnable();
    }

    public override void Dispose()
    {
        // Unregisters events and resets or reverts the manager before any field is nulled, because
        // OnDisable still uses DecomposeEffect.
        OnDisable();
        OnDestroy();
        m_FittingDesc = null;
        m_FittingTypeSelect = null;
        m_FittingItemSelect = null;
        m_FittingDyeLogic = null;
        m_AvatarSaveTipLogic = null;
        m_BtnSave = null;
        m_ShowBtn = null;
        m_HideBtn = null;
        m_Tween = null;
        m_AvatarLevelLabel = null;
        m_AvatarExpBar = null;
        m_AvatarExpSp = null;
        m_AvatarExpLabel = null;
        m_AvatarExpEffectPrefab = null;
        m_AvatarExpEffectParent = null;
        m_CombatValue = null;
        LevelUpRedPoint = null;
        LevelUpPanel = null;
        LevelLabel = null;
        LevelExpBar = null;
        LevelExpSp = null;
        LevelExpEffectParent = null;
        LevelExpLabel = null;
        LevelCurAttrList = null;
        LevelCurAttrPanel = null;
        LevelNextAttrList = null;
        LevelNextAttrPanel = null;
        LevelDesc = null;
        DecomposeRedPoint = null;
        DecomposePanel = null;
        DecomposeList = null;
        DecomposeScrollView = null;
        DecomposeItemPrefab = null;
        DecomposeDesc = null;
        DecomposeExp = null;
        DecomposeEffectPrefab = null;
        DecomposeEffectParent = null;
        RideMountBtn = null;
        UnRideMountBtn = null;

        // Data and comparer are dropped here; InitAttr creates new ones if Awake runs again.
        m_FittingData = null;
        m_FittingSortComparer = null;
        m_AddExpSpeed = 0;
        m_OldLevel = 0;
        m_OldExp = 0;
        IsShow = true;
        LevelUpOffsetX = -70;
        DecomposeDefaultCount = 50;
        DecomposeItemList = null;
        m_AvatarExpEffect = null;
        m_LevelUpExpEffect = null;
        DecomposeEffect = null;

        //Clear button event
        var tbtnlist = this.rootObj.GetComponent<AttributeList>();
        for (var i = 0; i < tbtnlist.m_lstUIButton.Count; ++i)
        {
            var btn = tbtnlist.m_lstUIButton[i];
            if (btn != null)
            {
                btn.onClick.Clear();
            }
        }
    }

    /// <summary>
    /// 初始化组件
    /// </summary>
    void InitAttr()
    {
        // attrs.m_lstGameObj supplies two prefabs by position: index 0 for the experience scroll
        // effect and index 1 for the decompose effect.
        var attrs = rootObj.GetComponent<AttributeList>();
        //常规组件
        m_FittingDesc = this.CheckAndAddComp<FittingDesc>(rootTransform.Find("Right/UE/OffSet/FittingDesc").gameObject, true, null);
        m_FittingTypeSelect = this.CheckAndAddComp<FittingTypeSelect>(rootTransform.Find("Left/UE/TypeSelect").gameObject, true, null);
        m_FittingItemSelect = this.CheckAndAddComp<FittingItemSelect>(rootTransform.Find("Right/UE/OffSet/SelectPanel").gameObject, true, null);
        m_FittingDyeLogic = this.CheckAndAddComp<FittingDyeLogic>(rootTransform.Find("Right/UE/OffSet/DyePanel").gameObject, true, null);
        // Back reference the dye panel holds to this component.
        m_FittingDyeLogic.FittingMainLogic = this;
        m_AvatarSaveTipLogic = this.CheckAndAddComp<AvatarSaveTipLogic>(rootTransform.Find("Center/DyeSaveTip").gameObject, true, null);
        m_BtnSave = rootTransform.Find("Right/UE/OffSet/FittingDesc/BottomBtns/SaveBtn").gameObject;
        m_ShowBtn = rootTransform.Find("Right/UE/OffSet/ShowButton").gameObject;
        m_HideBtn = rootTransform.Find("Right/UE/OffSet/HideButton").gameObject;
        m_Tween = rootTransform.Find("Right/UE/OffSet").GetComponent<TweenPosition>();
        // Clearing before adding leaves exactly one OnTweenFinish handler, even if Awake runs more
        // than once.
        m_Tween.onFinished.Clear();
        m_Tween.AddOnFinished(OnTweenFinish);
        m_AvatarLevelLabel = rootTransform.Find("Left/UE/AvataLevelPanel/Bg/Level").GetComponent<UILabel>();
        m_AvatarExpBar = rootTransform.Find("Left/UE/AvataLevelPanel/Bg/CurExp").GetComponent<UIProgressBar>();
        // Same node as the bar; its sprite's minWidth and width bound the x position of the scroll
        // effect.
        m_AvatarExpSp = rootTransform.Find("Left/UE/AvataLevelPanel/Bg/CurExp").GetComponent<UISprite>();
        m_AvatarExpLabel = rootTransform.Find("Left/UE/AvataLevelPanel/Bg/CurExp/ExpLabel").GetComponent<UILabel>();
        m_AvatarExpEffectPrefab = attrs.m_lstGameObj[0];
        m_AvatarExpEffectParent = rootTransform.Find("Left/UE/AvataLevelPanel/Bg/CurExp/EffectRoot");
        m_CombatValue = rootTransform.Find("Left/UE/AvataLevelPanel/Combat/CombatList").GetComponent<UIGrid>();
        LevelUpRedPoint = rootTransform.Find("Left/UE/AvataLevelPanel/Bg/LevelUpBtn/RedPoint").gameObject;

        LevelUpPanel = rootTransform.Find("Center/LevelPanel").gameObject;
        LevelLabel = rootTransform.Find("Center/LevelPanel/Bg/AvatarLevel/Level").GetComponent<UILabel>();
        LevelExpBar = rootTransform.Find("Center/LevelPanel/Bg/AvatarLevel/Exp").GetComponent<UIProgressBar>();
        LevelExpSp = rootTransform.Find("Center/LevelPanel/Bg/AvatarLevel/Exp/CurExp").GetComponent<UISprite>();
        LevelExpEffectParent = rootTransform.Find("Center/LevelPanel/Bg/AvatarLevel/Exp/CurExp/EffectRoot");
        LevelExpLabel = rootTransform.Find("Center/LevelPanel/Bg/AvatarLevel/Exp/ExpLabel").GetComponent<UILabel>();
        // Three fixed slots for current attributes and three for next-level attributes, found by
        // path.
        LevelCurAttrList = new Transform[3];
        LevelCurAttrList[0] = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/CurAttrList/Attr1");
        LevelCurAttrList[1] = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/CurAttrList/Attr2");
        LevelCurAttrList[2] = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/CurAttrList/Attr3");
        LevelCurAttrPanel = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/CurAttrList");
        LevelNextAttrList = new Transform[3];
        LevelNextAttrList[0] = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/NextAttrList/Attr1");
        LevelNextAttrList[1] = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/NextAttrList/Attr2");
        LevelNextAttrList[2] = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/NextAttrList/Attr3");
        LevelNextAttrPanel = rootTransform.Find("Center/LevelPanel/Bg/AttrPanel/NextAttrList").gameObject;
        LevelDesc = rootTransform.Find("Center/LevelPanel/Bg/Desc").GetComponent<UILabel>();
        DecomposeRedPoint = rootTransform.Find("Center/LevelPanel/Bg/Button/DecomposeBtn/RedPoint").gameObject;

        DecomposePanel = rootTransform.Find("Center/Decompose").gameObject;
        DecomposeList = rootTransform.Find("Center/Decompose/Bg/DecomposeBg/Scroll View/ItemList").GetComponent<UIGrid>();
        DecomposeScrollView = rootTransform.Find("Center/Decompose/Bg/DecomposeBg/Scroll View").GetComponent<UIScrollView>();
        // The template is itself the first child of ItemList, so it becomes slot 0 and extra slots
        // are cloned from it.
        DecomposeItemPrefab = rootTransform.Find("Center/Decompose/Bg/DecomposeBg/Scroll View/ItemList/Item").gameObject;
        DecomposeDesc = rootTransform.Find("Center/Decompose/Bg/DescBg/Desc").GetComponent<UILabel>();
        DecomposeExp = rootTransform.Find("Center/Decompose/Bg/Exp").GetComponent<UILabel>();
        DecomposeEffectPrefab = attrs.m_lstGameObj[1];
        DecomposeEffectParent = rootTransform.Find("Center/DecomposeEffectRoot");

        RideMountBtn = rootTransform.Find("Left/UE/TypeSelect/RideBtn").gameObject;
        UnRideMountBtn = rootTransform.Find("Left/UE/TypeSelect/UnRideBtn").gameObject;

        // Resets runtime state to the same defaults as the field initializers, so a disposed and
        // re-awakened component starts fresh.
        m_FittingData = new Dictionary<EFittingType, List<FittingNode>>();
        m_FittingSortComparer = new FittingSortComparer();
        m_AddExpSpeed = 0;
        m_OldLevel = 0;
        m_OldExp = 0;
        IsShow = true;
        LevelUpOffsetX = -70;
        DecomposeDefaultCount = 50;
        DecomposeItemList = new List<CItem>();
        FixedTime = -1;
    }

    void InitButton()
    {
        // Handlers are bound by list position, so the prefab's m_lstUIButton order must be: reset,
        // save, show, hide, level panel, close level panel, shop, show decompose, decompose, close
        // decompose, ride, unride, close.
        var tbtnlist = rootObj.GetComponent<AttributeList>();
        for (var i = 0; i < tbtnlist.m_lstUIButton.Count; ++i)
        {
            var btn = tbtnlist.m_lstUIButton[i];
            // Clearing first keeps handlers from doubling when Awake repeats.
            btn.onClick.Clear();
        }
        EventDelegate.Add(tbtnlist.m_lstUIButton[0].onClick, OnResetClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[1].onClick, OnSaveClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[2].onClick, OnShowBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[3].onClick, OnHideBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[4].onClick, OnLevelUpPanelBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[5].onClick, OnCloseLevelUpPanelBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[6].onClick, OnShopBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[7].onClick, OnShowDecomposeBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[8].onClick, OnDecomposeBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[9].onClick, OnCloseDecomposePanelBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[10].onClick, OnRideMountBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[11].onClick, OnUnRideMountBtnClick);
        EventDelegate.Add(tbtnlist.m_lstUIButton[12].onClick, OnFittingClose);
    }

    void InitFunctionOpen()
    {
        // Registers the four tab objects 1 to 4 in m_HideObjList before CheckFunctionOpen is
        // called, so the list is complete when it is checked.
        FunctionOpen tOpen = this.CheckAndAddComp<FunctionOpen>(m_FittingTypeSelect.rootObj, true, null);
        tOpen.m_HideObjList = new List<GameObject>();
        tOpen.m_HideObjList.Add(m_FittingTypeSelect.rootObj.transform.Find("Tab/1").gameObject);
        tOpen.m_HideObjList.Add(m_FittingTypeSelect.rootObj.transform.Find("Tab/2").gameObject);
        tOpen.m_HideObjList.Add(m_FittingTypeSelect.rootObj.transform.Find("Tab/3").gameObject);
        tOpen.m_HideObjList.Add(m_FittingTypeSelect.rootObj.transform.Find("Tab/4").gameObject);
        tOpen.CheckFunctionOpen();
    }

    void OnEnable()
    {
        // OnInit builds the view from manager state before the handlers are registered.
        OnInit();
        // Each registration has a matching UnRegister with the same handler in OnDisable; adding
        // an event here needs the matching removal there.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAvatarView, UpdateFittingView);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.UpdateFittingNode, UpdateFittingNode);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.AvatarLevelUp, OnLevelUp);
        CEventManager.Instance.RegisterEvent(EEventType.ShowDecomposePanelNoDelay, ShowDecomposePanel);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAvatarRedPoint, ResetRedPoint);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAvatarView, UpdateFittingView);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.UpdateFittingNode, UpdateFittingNode);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.AvatarLevelUp, OnLevelUp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowDecomposePanelNoDelay, ShowDecomposePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAvatarRedPoint, ResetRedPoint);

        // Leaving the screen clears IsFitting, closes the fitting camera and hides the decompose
        // effect.
        Singleton<FittingManager>.Instance.IsFitting = false;
        Singleton<FittingManager>.Instance.CloseFittingCamera();
        DecomposeEffect.SetActive(false);
    }

    public override void Update()
    {
        // The experience animation runs every frame; the player-state check runs at most once
        // every 0.1 seconds.
        UpdateExpEffect();
        if (Time.time > FixedTime)
        {
            FixedUpdate();
            // For example, if the check runs at Time.time 5.03, the next one waits until Time.time
            // passes 5.13.
            FixedTime = Time.time + 0.1f;
        }
    }

    void FixedUpdate()
    {
        // With no main player the fitting UI is hidden and the state checks are skipped.
        if (vMainPlayer == null)
        {
            Singleton<FittingManager>.Instance.HideFittingUI();
            return;
        }
        // The UI closes while the player is moving, combat-limited or using a skill; it is
        // re-checked every tick, so starting any of these closes it within about 0.1 seconds.
        if (vMainPlayer.IsMoving || vMainPlayer.IsCombatLimit || vMainPlayer.SkillCore.IsUsingSkill)
        {
            Singleton<FittingManager>.Instance.HideFittingUI();
        }
    }

    void OnDestroy()
    {
        // When IsNeedReset is true, tab selection and fitting state are reset; otherwise the
        // manager's Revert runs. Try ids are cleaned in both cases.
        if (Singleton<FittingManager>.Instance.IsNeedReset == true)
        {
            Singleton<FittingManager>.Instance.ResetTabSelect();
            Singleton<FittingManager>.Instance.Reset();
        }
        else
        {
            Singleton<FittingManager>.Instance.Revert();
        }
        Singleton<FittingManager>.Instance.CleanTryId();
    }

    public void OnFittingClose()
    {
        Singleton<FittingManager>.Instance.HideFittingUI();
    }

    void OnInit()
    {
        // The description panel is initialised only when a node is selected; the view status is
        // restored from whatever the manager last stored.
        if (CurrentFittingNode != null)
        {
            m_FittingDesc.Init(this, CurrentFittingNode);
        }
        SetFittingViewStatus(Singleton<FittingManager>.Instance.CurrentFittingViewStatus);
        ResetRideBtn();
        ResetRedPoint();
    }

    /// <summary>
    /// 点击类型选择按钮
    /// </summary>
    public void OnTypeSelectClick(EFittingType eFittingType)
    {
        // A type with no key is ignored, and the current type and view stay unchanged.
        if (!m_FittingData.ContainsKey(eFittingType))
        {
            return;
        }
        // The type is stored before the status switch, because SetFittingViewStatus reads
        // CurrentFittingType to pick the list.
        Singleton<FittingManager>.Instance.CurrentFittingType = eFittingType;
        SetFittingViewStatus(EFittingViewStatus.Fitting);
    }

    /// <summary>
    /// 初始化时装列表
    /// </summary>
    void InitFittingDict()
    {
        // Walks every Tab_FittingBase row, skipping null rows and rows that FittingTool rules out
        // by occupation, and creates one FittingNode per row under its Type.
        var itr = DataInstance<Tab_FittingBase>.Instance.GetData().Values.GetEnumerator();
        while (itr.MoveNext())
        {
            var nInfo = itr.Current;
            if (nInfo == null)
            {
                continue;
            }
            if (FittingTool.IsOccupationLimit(nInfo) == true)
            {
                continue;
            }
            // The table's int Type is cast directly, so any value becomes a key, even one with no
            // named EFittingType member.
            var tType = ((EFittingType)nInfo.Type);
            List<FittingNode> tList;
            // A type's list is created when its first row appears.
            if (m_FittingData.ContainsKey(tType))
            {
                tList = m_FittingData[tType];
            }
            else
            {
                tList = new List<FittingNode>();
                m_FittingData[tType] = tList;
            }
            var node = FittingTool.CreateFittingNode(nInfo.Id);
            tList.Add(node);
        }
        // Enumerators are driven by hand rather than by foreach, so they are disposed explicitly.
        itr.Dispose();

        var itr2 = m_FittingData.Values.GetEnumerator();
        while (itr2.MoveNext())
        {
            var nInfo = itr2.Current;
            if (nInfo == null)
            {
                continue;
            }
            // Each type's list is sorted in place once; later updates such as UpdateFittingNode
            // only change node flags, not the order.
            nInfo.Sort(m_FittingSortComparer);
        }
        itr2.Dispose();
    }

    /// <summary>
    /// 点击重置按钮
    /// </summary>
    public void OnResetClick()
    {
        // Resets the manager, rebuilds the active view from its new state, resets the camera and
        // re-reads mount state for the ride buttons.
        Singleton<FittingManager>.Instance.Reset();
        UpdateFittingView();
        Singleton<FittingManager>.Instance.SetFittingCamera(-1f);
        ResetRideBtn();
    }

    /// <summary>
    /// 刷新视图
    /// </summary>
    void UpdateFittingView()
    {
        // Rebuilds only the active view; any other status does nothing.
        if (Singleton<FittingManager>.Instance.CurrentFittingViewStatus == EFittingViewStatus.Dye)
        {
            m_FittingDyeLogic.Init(Singleton<FittingManager>.Instance.CurrentDyeType, CurrentFittingNode);
        }
        else if (Singleton<FittingManager>.Instance.CurrentFittingViewStatus == EFittingViewStatus.Fitting)
        {
            // Indexes m_FittingData directly, so CurrentFittingType must be a key here.
            m_FittingItemSelect.Init(this, m_FittingData[Singleton<FittingManager>.Instance.CurrentFittingType]);
        }
    }

    /// <summary>
    /// 更新指定节点显示
    /// </summary>
    void UpdateFittingNode(int nFittingType, int nFittingId)
    {
        // Marks exactly one node of the type as equipped. For example, with ids 101, 102 and 103
        // and nFittingId 102, only 102 ends up true; if no id matches, none stays equipped.
        // Nothing is redrawn here.
        EFittingType tFittingType = (EFittingType)nFittingType;
        if (!m_FittingData.ContainsKey(tFittingType))
        {
            return;
        }
        List<FittingNode> tList = m_FittingData[tFittingType];
        if (tList == null)
        {
            return;
        }
        if (tList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < tList.Count; ++i)
        {
            var DisplayNode = tList[i];
            if (DisplayNode == null)
            {
                continue;
            }
            DisplayNode.IsEquip = false;
            if (DisplayNode.Id == nFittingId)
            {
                DisplayNode.IsEquip = true;
            }
        }
    }

    /// <summary>
    /// 点击保存按钮
    /// </summary>
    public void OnSaveClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        // If nothing changed for the current part, a tip is shown and no request is sent.
        if(Singleton<FittingManager>.Instance.HasChanged(m_FittingDyeLogic.AvatarPart) == false)
        {
            MessageTipManager.ShowTips(8812);
            return;
        }

        var tFittingNode = CurrentFittingNode;
        var tFittingData = DataInstance<Tab_FittingBase>.Instance.GetDataById(tFittingNode.Id);
        if (tFittingData == null)
        {
            ResetRideBtn();
            return;
        }
        // An item the player does not own only produces a tip with its name.
        if (tFittingNode.UnGet == true)
        {
            MessageTipManager.ShowTips(8809, tFittingData.Name);
            return;
        }
        // Weapon and decoration may carry dye changes, mount sends a mount request, and every
        // other type sends a plain set-avatar request.
        switch ((EFittingType)tFittingData.Type)
        {
            case EFittingType.Weapon:
            case EFittingType.Decoration:
                {
                    // In dye view the save sends colour data; in item view it equips the node.
                    if (Singleton<FittingManager>.Instance.CurrentFittingViewStatus == EFittingViewStatus.Dye)
                    {
                        var tAvatarPart = m_FittingDyeLogic.AvatarPart;
                        if (tAvatarPart == null)
                        {
                            break;
                        }
                        // A newly picked colour (ColorChanged) whose ColorId is still locked
                        // blocks the save, with the part name in the tip.
                        if (FittingTool.CheckColorUnLocked(tAvatarPart.ColorId) == false && tAvatarPart.ColorOpt == EColorOptType.ColorChanged)
                        {
                            Tab_PlayerSkinPart nPart = DataInstance<Tab_PlayerSkinPart>.Instance.GetDataById(tAvatarPart.PartId);
                            if (nPart != null)
                            {
                                MessageTipManager.ShowTips(8808, nPart.Name);
                            }
                            return;
                        }
                        // Cost items are checked before any send; if they are short, the needed
                        // item's tip pops up at the save button.
                        if (m_FittingDyeLogic.IsDyeItemEnough() == false)
                        {
                            ShowNeedItemTip(m_FittingDyeLogic.m_nCostItemId);
                            return;
                        }
                        // If the picked colour already sits in a stored slot, the part switches to
                        // IndexChanged with that slot and sends only the index. For example, with
                        // ColorList red then blue and Color blue, it sends SelectIndex 1.
                        if (tAvatarPart.ColorOpt == EColorOptType.ColorChanged)
                        {
                            for (int i = 0; i < tAvatarPart.ColorList.Count; ++i)
                            {
                                if (tAvatarPart.ColorList[i].Color == tAvatarPart.Color)
                                {
                                    tAvatarPart.SelectIndex = i;
                                    tAvatarPart.ColorOpt = EColorOptType.IndexChanged;
                                    SendDyeMsg(tAvatarPart, tAvatarPart.SelectIndex);
                                    return;
                                }
                            }
                            // A new colour goes to the first free slot. At -1 every slot is full,
                            // and the save tip takes over with SendDyeMsg as the callback that
                            // will send it.
                            var emptyIndex = tAvatarPart.GetEmptyColorIndex();
                            if (emptyIndex == -1)
                            {
                                ShowColorIndexTip();
                                break;
                            }
                            SendDyeMsg(tAvatarPart, emptyIndex);
                        }
                        else
                        {
                            // Any option other than ColorChanged resends the part's current
                            // SelectIndex.
                            SendDyeMsg(tAvatarPart, tAvatarPart.SelectIndex);
                        }
                    }
                    else
                    {
                        SendFittingMsg();
                    }
                }
                break;
            case EFittingType.Mount:
                {
                    var tPetMount = DataInstance<Tab_PetMount>.Instance.GetDataById(tFittingNode.Id);
                    // Saving a mount that cannot fly while the player is flying dismounts the
                    // player first.
                    if (tPetMount != null && vMainPlayer != null && vMainPlayer.IsFlying && tPetMount.FlyMount == false)
                    {
                        vMainPlayer.UnMount();
                    }
                    // The try mount model id decides the ride flag inside SendFittingMountMsg.
                    SendFittingMountMsg(Singleton<FittingManager>.Instance.TryMountModelId);
                }
                break;
            default:
                {
                    SendFittingMsg();
                }
                break;
        }
        // Runs for every path that reaches a break; the early returns above skip it.
        ResetRideBtn();
    }

    void ShowNeedItemTip(int nItemId)
    {
        // Shows a text tip with the item name, then an item-detail popup for that item id.
        var tTabItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
        MessageTipManager.ShowTips(2126, tTabItem.Name);
        // Builds a new CItem with only the item id and guid -1 for the popup.
        var nDefaultItem = new CItem();
        nDefaultItem.ItemId = nItemId;
        nDefaultItem.ItemGuid = -1;
        // Converts the save button's world position into the first UIRoot's local space to place
        // the popup.
        var InitPos = UIRoot.list[0].transform.InverseTransformPoint(m_BtnSave.transform.position);
        PopTip.Instance.ToPopItemTips(nDefaultItem, null, InitPos, false, true, true, -1, -1, false, -1);
    }

    public void ShowColorIndexTip()
    {
        m_AvatarSaveTipLogic.Show(m_FittingDyeLogic.AvatarPart, SendDyeMsg);
    }

    /// <summary>
    /// 发送穿戴信息
    /// </summary>
    void SendFittingMsg()
    {
        // Sends only the current node's type and id, with no part or ride data.
        var tFittingNode = CurrentFittingNode;
        Tab_FittingBase tFittingData = DataInstance<Tab_FittingBase>.Instance.GetDataById(tFittingNode.Id);
        if (tFittingData == null)
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask();
        msg.FittingType = tFittingData.Type;
        msg.FittingId = tFittingData.Id;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 发送染色信息
    /// </summary>
    void SendDyeMsg(AvatarPartUnit vPartUnit, int nSelectIndex)
    {
        Tab_FittingBase tFittingData = DataInstance<Tab_FittingBase>.Instance.GetDataById(CurrentFittingNode.Id);
        if (tFittingData == null)
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask();
        // ColorChanged sends nSelectIndex together with the new ColorId and Color. IndexChanged
        // sends the part's own SelectIndex and ignores nSelectIndex; OnSaveClick sets that field
        // before calling, so both agree there. Any other option sends no part unit.
        if (vPartUnit.ColorOpt == EColorOptType.ColorChanged)
        {
            var nSMDAvatarPartUnit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit();
            nSMDAvatarPartUnit.AvatarId = vPartUnit.AvatarId;
            nSMDAvatarPartUnit.PartId = vPartUnit.PartId;
            nSMDAvatarPartUnit.SelectIndex = nSelectIndex;
            var nSMDAvatarPartColor = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartColor();
            nSMDAvatarPartColor.ColorId = vPartUnit.ColorId;
            nSMDAvatarPartColor.Color = vPartUnit.Color;
            nSMDAvatarPartUnit.Colors.Add(nSMDAvatarPartColor);
            msg.AvatarPartUnit = nSMDAvatarPartUnit;
        }
        else if (vPartUnit.ColorOpt == EColorOptType.IndexChanged)
        {
            var nSMDAvatarPartUnit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit();
            nSMDAvatarPartUnit.AvatarId = vPartUnit.AvatarId;
            nSMDAvatarPartUnit.PartId = vPartUnit.PartId;
            nSMDAvatarPartUnit.SelectIndex = vPartUnit.SelectIndex;
            msg.AvatarPartUnit = nSMDAvatarPartUnit;
        }
        msg.FittingType = tFittingData.Type;
        msg.FittingId = tFittingData.Id;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 发送坐骑试骑信息
    /// </summary>
    void SendFittingMountMsg(int nTryMountId)
    {
        Tab_FittingBase tFittingData = DataInstance<Tab_FittingBase>.Instance.GetDataById(CurrentFittingNode.Id);
        // Only mount-type nodes are sent; anything else returns without a message.
        if (tFittingData == null || tFittingData.Type != (int)EFittingType.Mount)
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask();
        msg.FittingType = tFittingData.Type;
        msg.FittingId = tFittingData.Id;
        // Only a positive try id marks the request as riding; 0 or -1 send false.
        msg.IsRideMount = nTryMountId > 0;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 点击换回时装视图按钮
    /// </summary>
    public void OnChangeToFittingClick()
    {
        SetFittingViewStatus(EFittingViewStatus.Fitting);
    }

    /// <summary>
    /// 点击切换至染色视图按钮
    /// </summary>
    public void OnChangeToDyeClick(EDyeType eDyeType)
    {
        // The dye type is stored first, because the Dye case passes it to the dye panel's Init.
        Singleton<FittingManager>.Instance.CurrentDyeType = eDyeType;
        SetFittingViewStatus(EFittingViewStatus.Dye);
    }

    void SetFittingViewStatus(EFittingViewStatus eFittingViewStatus)
    {
        // The status is stored before the switch; with no current node, the Dye case returns
        // without changing which panel is visible.
        Singleton<FittingManager>.Instance.CurrentFittingViewStatus = eFittingViewStatus;
        switch (eFittingViewStatus)
        {
            case EFittingViewStatus.Fitting:
                {
                    m_FittingItemSelect.rootObj.SetActive(true);
                    m_FittingDyeLogic.rootObj.SetActive(false);
                    m_FittingItemSelect.Init(this, m_FittingData[Singleton<FittingManager>.Instance.CurrentFittingType]);
                }
                break;
            case EFittingViewStatus.Dye:
                {
                    if (CurrentFittingNode == null)
                        return;
                    m_FittingItemSelect.rootObj.SetActive(false);
                    m_FittingDyeLogic.rootObj.SetActive(true);
                    m_FittingDyeLogic.Init(Singleton<FittingManager>.Instance.CurrentDyeType, CurrentFittingNode);
                }
                break;
        }
    }

    /// <summary>
    /// 点击显示按钮
    /// </summary>
    public void OnShowBtnClick()
    {
        // Ignored while already shown; PlayReverse slides the panel back, and IsShow flips only
        // when the tween finishes.
        if (IsShow)
            return;
        m_Tween.PlayReverse();
    }

    /// <summary>
    /// 点击隐藏按钮
    /// </summary>
    public void OnHideBtnClick()
    {
        if (IsShow == false)
            return;
        // Ignored while hidden; PlayForward slides the panel out of view.
        m_Tween.PlayForward();
    }

    /// <summary>
    /// 点击升级面板按钮
    /// </summary>
    public void OnLevelUpPanelBtnClick()
    {
        ShowLevelUpPanel();
    }

    public void OnTweenFinish()
    {
        // Runs when either direction finishes, so one flip per tween keeps IsShow matching the
        // panel position and shows the opposite button.
        IsShow = !IsShow;
        m_ShowBtn.SetActive(!IsShow);
        m_HideBtn.SetActive(IsShow);
    }

    void InitAvatarLevelPanel()
    {
        //等级相关
        m_OldLevel = AvatarData.AvatarLevel;
        m_OldExp = AvatarData.AvatarExp;
        UIManager.SetLabel(m_AvatarLevelLabel, AvatarData.AvatarLevel.ToString());
        Tab_PlayerSkinLevelUp tAvatarData = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(AvatarData.AvatarLevel);
        // With no row for the level, only the level label changes; bar, effect and combat keep
        // their previous values.
        if (tAvatarData == null)
        {
            return;
        }
        int Exp = AvatarData.AvatarExp;
        Tab_PlayerSkinLevelUp tNextAvatarData = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(AvatarData.AvatarLevel + 1);
        // At max level (no next row) the bar is drawn full: experience is replaced by the
        // requirement, for example 1000/1000 with a fill of 1.
        if (tNextAvatarData == null)
        {
            Exp = tAvatarData.Exp;
        }
        // For example, experience 250 against a requirement of 1000 gives a fill of 0.25; the
        // clamp keeps any surplus from overfilling the bar.
        float FillValue = Exp * 1.0f / tAvatarData.Exp;
        FillValue = Mathf.Clamp01(FillValue);
        m_AvatarExpBar.Set(FillValue);
        UIManager.SetLabel(m_AvatarExpLabel, Exp.ToString() + "/" + tAvatarData.Exp);
        // The effect's x is minWidth plus (width minus minWidth) times fill; with minWidth 10,
        // width 210 and fill 0.25 it sits at 60.
        m_AvatarExpEffect.transform.localPosition = new Vector3(m_AvatarExpSp.minWidth + (m_AvatarExpSp.width - m_AvatarExpSp.minWidth) * FillValue, 0.0f, 0.0f);
        // The effect is hidden while the bar is empty.
        m_AvatarExpEffect.SetActive(FillValue > float.Epsilon);
        m_IsShowExpEffect = false;
        // Uses m_OldLevel, which was just synced above.
        ResetCombatValue();
    }

    void OnLevelUp(bool bIsDecompose)
    {
        // Takes the row for the level AvatarData already holds after the gain; the animation then
        // fills from m_OldLevel and m_OldExp toward it.
        m_LevelUpdata = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(AvatarData.AvatarLevel);
        if (m_LevelUpdata == null)
        {
            return;
        }
        m_IsShowExpEffect = true;
        // The speed gives roughly half a second per level of this row's requirement.
        m_AddExpSpeed = m_LevelUpdata.Exp * 2.0f;
        if (bIsDecompose)
        {
            // Turning the effect off and then on restarts it even if it is still playing.
            DecomposeEffect.SetActive(false);
            DecomposeEffect.SetActive(true);
        }
    }

    void UpdateExpEffect()
    {
        if (m_IsShowExpEffect == false)
        {
            return;
        }
        if (m_LevelUpdata == null)
        {
            return;
        }
        // The sound is played on every frame that the animation runs.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22023, 1f);
        // True while the drawn level is below the real level, meaning the bar must fill to the top
        // and wrap around.
        bool bIsExpLevelUp = m_OldLevel < AvatarData.AvatarLevel;
        // Adds at least 1 per frame, so the bar moves even when deltaTime is tiny; for example, a
        // speed of 2000 at deltaTime 0.016 adds 32.
        m_OldExp += Mathf.Max(1, Convert.ToInt32(m_AddExpSpeed * Time.deltaTime));
        // The requirement is read before the wrap below, so this frame's fill still uses the row
        // from before the wrap.
        float nMaxExp = m_LevelUpdata.Exp;
        // On reaching the requirement while levels remain, the bar and experience restart at 0,
        // the drawn level rises by 1, combat is recomputed, and the row and speed move to the new
        // level. For example, drawn level 3 with 990 of 1000 plus 32 wraps to level 4 with 0.
        if (bIsExpLevelUp && m_OldExp >= nMaxExp)
        {
            m_OldExp = 0;
            m_OldLevel += 1;
            UIManager.SetLabel(m_AvatarLevelLabel, m_OldLevel.ToString());
            m_AvatarExpBar.Set(0);
            ResetCombatValue();
            // Once the drawn level catches up, the rest of this frame follows the final-level
            // path.
            if (m_OldLevel >= AvatarData.AvatarLevel)
            {
                bIsExpLevelUp = false;
            }
            m_LevelUpdata = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(m_OldLevel);
            if (m_LevelUpdata != null)
            {
                m_AddExpSpeed = m_LevelUpdata.Exp * 2.0f;
            }
        }
        // With no row for the drawn level, everything resyncs from data and the animation stops.
        if (m_LevelUpdata == null)
        {
            InitAvatarLevelPanel();
            return;
        }
        float FillValue = m_OldExp * 1.0f / nMaxExp;
        FillValue = Mathf.Clamp01(FillValue);
        m_AvatarExpBar.Set(FillValue);
        UIManager.SetLabel(m_AvatarExpLabel, m_OldExp.ToString() + "/" + m_LevelUpdata.Exp);
        m_AvatarExpEffect.transform.localPosition = new Vector3(m_AvatarExpSp.minWidth + (m_AvatarExpSp.width - m_AvatarExpSp.minWidth) * FillValue, 0.0f, 0.0f);
        m_AvatarExpEffect.SetActive(FillValue > float.Epsilon);
        // On the final level, once drawn experience reaches the real value, InitAvatarLevelPanel
        // puts the exact numbers back and clears m_IsShowExpEffect.
        if (bIsExpLevelUp == false && m_OldExp >= AvatarData.AvatarExp)
        {
            InitAvatarLevelPanel();
        }
    }

    void ResetCombatValue()
    {
        // Uses the drawn level, so the combat number steps up along with the animation rather than
        // jumping at once.
        Tab_PlayerSkinLevelUp tOldLevelUpdata = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(m_OldLevel);
        if (tOldLevelUpdata == null)
        {
            return;
        }
        float Combat = 0;
        // Sums attribute value times power ratio for every non-negative id; for example, values
        // 100 and 50 with ratios 0.5 and 2 give 150.
        for (int i = 0; i < tOldLevelUpdata.AttrIdList.Count; ++i)
        {
            int AttrId = tOldLevelUpdata.AttrIdList[i];
            if (AttrId < 0)
            {
                continue;
            }
            Combat += tOldLevelUpdata.AttrValueList[i] * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(AttrId).Ratio;
        }
        // The total is truncated to an int for display.
        UITool.SetCombat((int)Combat, m_CombatValue, "");
    }

    public void OnCloseLevelUpPanelBtnClick()
    {
        // The panel is deactivated only in the close animation's callback.
        UIAnimationUtil.CommonCloseUI(LevelUpPanel, OnLevelUpPanelClose);
    }

    private void OnLevelUpPanelClose()
    {
        LevelUpPanel.SetActive(false);
    }

    public void OnShopBtnClick()
    {
        // If the shop class row is absent, nothing opens.
        Tab_ShopClass tTab = DataInstance<Tab_ShopClass>.Instance.GetDataById((int)Shop.eShopType.AvatarExpItem);
        if (tTab == null)
        {
            return;
        }
        // Opens UI 18 and, in its callback, fires ShopSelectClassify with this shop type and the
        // class's first type id.
        UIManager.ShowUI(18, (bSucc, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.ShopSelectClassify, (int)Shop.eShopType.AvatarExpItem, tTab.TypeIDList[0]);
        });
    }

    /// <summary>
    /// 点击显示分解面板按钮
    /// </summary>
    public void OnShowDecomposeBtnClick()
    {
        ShowDecomposePanel();
    }

    private void ShowLevelUpPanel()
    {
        // The pop animation starts first; if the level row is absent, the panel shows with only
        // the level label updated.
        UIAnimationUtil.AddPopUIAnimation(2, LevelUpPanel);
        UIManager.SetLabel(LevelLabel, AvatarData.AvatarLevel.ToString());
        Tab_PlayerSkinLevelUp tAvatarData = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(AvatarData.AvatarLevel);
        if (tAvatarData == null)
        {
            return;
        }		
        int Exp = AvatarData.AvatarExp;
        Tab_PlayerSkinLevelUp tNextAvatarData = DataInstance<Tab_PlayerSkinLevelUp>.Instance.GetDataById(AvatarData.AvatarLevel + 1);
        if (tNextAvatarData == null)
        {
            Exp = tAvatarData.Exp;
        }
        float FillValue = Exp * 1.0f / tAvatarData.Exp;
        FillValue = Mathf.Clamp01(FillValue);
        LevelExpBar.Set(FillValue);
        UIManager.SetLabel(LevelExpLabel, Exp + "/" + tAvatarData.Exp);
        m_LevelUpExpEffect.transform.localPosition = new Vector3(LevelExpSp.minWidth + (LevelExpSp.width - LevelExpSp.minWidth) * FillValue, 0.0f, 0.0f);
        m_LevelUpExpEffect.SetActive(FillValue > float.Epsilon);
        Vector3 vLevelCurAttrPanelPos = LevelCurAttrPanel.localPosition;
        // With a next level, the current column moves to LevelUpOffsetX (-70) so the next column
        // fits beside it; at max level it sits at 0.
        vLevelCurAttrPanelPos.x = tNextAvatarData == null ? 0 : LevelUpOffsetX;
        LevelCurAttrPanel.localPosition = vLevelCurAttrPanelPos;
        LevelNextAttrPanel.SetActive(tNextAvatarData != null);
        int nCurAttrCount = 0;
        // Slot i follows table index i, and the loop stops when i reaches three. nCurAttrCount
        // counts only the entries shown.
        for (int i = 0; i < tAvatarData.AttrIdList.Count; ++i)
        {
            int AttrId = tAvatarData.AttrIdList[i];
            if (AttrId < 0)
            {
                continue;
            }
            if (i >= LevelCurAttrList.Length)
            {
                break;
            }
            nCurAttrCount += 1;
            Transform nCurTran = LevelCurAttrList[i];
            nCurTran.gameObject.SetActive(true);
            Transform tTemp = nCurTran.Find("AttrId");
            if (tTemp != null)
            {
                UIManager.SetLabel(tTemp.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{" + AttrId + "}"));
            }
            tTemp = nCurTran.Find("AttrValue");
            if (tTemp != null)
            {
                UIManager.SetLabel(tTemp.GetComponent<UILabel>(), UIManager.GetAttrValueStringIncOrDel(tAvatarData.AttrValueList[i], (EPropertyType)AttrId));
            }
            if (tNextAvatarData != null)
            {
                Transform nNextTran = LevelNextAttrList[i];
                nNextTran.gameObject.SetActive(true);
                tTemp = nNextTran.Find("NextValue");
                if (tTemp != null)
                {
                    // The next column shows the increase, next value minus current; for example,
                    // 120 minus 100 shows 20.
                    UIManager.SetLabel(tTemp.GetComponent<UILabel>(), UIManager.GetAttrValueStringIncOrDel(tNextAvatarData.AttrValueList[i] - tAvatarData.AttrValueList[i], (EPropertyType)AttrId));
                }
            }
        }
        // Hides both current and next slots from nCurAttrCount to the end.
        for (int i = nCurAttrCount; i < LevelCurAttrList.Length; ++i)
        {
            LevelCurAttrList[i].gameObject.SetActive(false);
            LevelNextAttrList[i].gameObject.SetActive(false);
        }
        UIManager.SetLabel(LevelDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{8826}")));
        // The decompose button's red dot follows the same check AvatarData uses for the level-up
        // button.
        DecomposeRedPoint.SetActive(AvatarData.CanShowDecomposeRedPoint());
    }

    void ResetRedPoint()
    {
        // Updates the level-up button's red dot, then asks the global red point manager to recheck
        // its data.
        LevelUpRedPoint.SetActive(AvatarData.CanShowDecomposeRedPoint());
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }

    /// <summary>
    /// 点击分解道具按钮
    /// </summary>
    public void OnDecomposeItemBtnClick(GameObject go)
    {
        // Slots with no Item ignore clicks.
        UIItemCtrl tItemCtrl = this.CheckAndAddComp<UIItemCtrl>(go, true, null);
        if (tItemCtrl == null)
        {
            return;
        }
        if (tItemCtrl.Item == null)
        {
            return;
        }
        // Toggles the selection, keeps the list free of duplicates, and recomputes the total with
        // the flag false, so items of every kind count.
        tItemCtrl.SetSelect(!tItemCtrl.IsSelect);
        if (tItemCtrl.IsSelect)
        {
            if (!DecomposeItemList.Contains(tItemCtrl.Item))
            {
                DecomposeItemList.Add(tItemCtrl.Item);
            }
        }
        else
        {
            if (DecomposeItemList.Contains(tItemCtrl.Item))
            {
                DecomposeItemList.Remove(tItemCtrl.Item);
            }
        }
        UpdateDecomposeExp(false);
    }

    /// <summary>
    /// 点击分解道具按钮
    /// </summary>
    public void OnDecomposeBtnClick()
    {
        // An empty selection shows a tip and sends nothing.
        if (DecomposeItemList.Count <= 0)
        {
            MessageTipManager.ShowTips(8829);
            return;
        }
        var tMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AvatarDecompose_Ask();
        for (int i = 0; i < DecomposeItemList.Count; ++i)
        {
            // Only the guids of the selected items are sent.
            tMsg.List.Add(DecomposeItemList[i].ItemGuid);
        }
        Shark.NetworkSystem.Instance.SendMessage(tMsg);
        // The panel closes right after the send, without waiting for a reply.
        OnCloseDecomposePanelBtnClick();
    }

    public void OnCloseDecomposePanelBtnClick()
    {
        UIAnimationUtil.CommonCloseUI(DecomposePanel, OnDecomposePanelClose);
    }

    private void OnDecomposePanelClose()
    {
        DecomposePanel.SetActive(false);
    }

    /// <summary>
    /// 初始化分解面板，预先生成道具
    /// </summary>
    void InitDecomposePanel()
    {
        // Makes sure at least DecomposeDefaultCount children exist, each named by its index;
        // existing children, including the template, are renamed rather than recreated.
        for (int i = 0; i < DecomposeDefaultCount; ++i)
        {
            if (i < DecomposeList.transform.childCount)
            {
                DecomposeList.transform.GetChild(i).name = i.ToString();
            }
            else
            {
                var tObj = GameObject.Instantiate(DecomposeItemPrefab, DecomposeList.transform) as GameObject;
                tObj.name = i.ToString();
            }
        }
    }

    private void ShowDecomposePanel()
    {
        // Collects, in bag order, the bag items that AvatarData accepts for decomposition.
        List<CItem> SortList = new List<CItem>();
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Count; ++i)
        {
            var tCItem = GameManager.gameManager.PlayerDataPool.BackPack.ItemList[i];
            if (AvatarData.CanDecomposeItem(tCItem, false))
            {
                SortList.Add(tCItem);
            }
        }

        // Closes the level-up panel first, since this can be opened from it or by the
        // ShowDecomposePanelNoDelay event.
        OnCloseLevelUpPanelBtnClick();
        UIAnimationUtil.AddPopUIAnimation(1, DecomposePanel);
        // The selection is rebuilt from scratch on every open.
        DecomposeItemList.Clear();
        // The slot count is at least 50 and is rounded up to a multiple of 5; for example, 53
        // items give 55 slots and 30 items give 50.
        int nLength = Mathf.Max(SortList.Count, DecomposeDefaultCount);
        nLength += (nLength % 5 > 0) ? (5 - (nLength % 5)) : 0;
        for (int i = 0; i < nLength; ++i)
        {
            GameObject tObj = null;
            // Existing children are reused, and extra ones are cloned and named by index; children
            // beyond nLength are left untouched.
            if (i < DecomposeList.transform.childCount)
            {
                tObj = DecomposeList.transform.GetChild(i).gameObject;
            }
            else
            {
                tObj = GameObject.Instantiate(DecomposeItemPrefab, DecomposeList.transform) as GameObject;
                tObj.name = i.ToString();
            }
            UIItemCtrl tCtrl = this.CheckAndAddComp<UIItemCtrl>(tObj, true, null);
            tCtrl.SetParam(false, false, false, false);
            tCtrl.ClearDoubleClick();
            // The click handler is assigned, not added, so reopening never stacks handlers.
            UIEventListener.Get(tObj).onClick = OnDecomposeItemBtnClick;
            if (i < SortList.Count)
            {
                CItem tItem = SortList[i];
                tCtrl.ChangeItem(tItem);
                // Items whose UseLogicId is 50 or 54 start unselected; every other item starts
                // selected and goes into DecomposeItemList.
                if (tItem.GetCommonItemTab.UseLogicId == 50 || tItem.GetCommonItemTab.UseLogicId == 54)
                {
                    tCtrl.SetSelect(false);
                }
                else
                {
                    tCtrl.SetSelect(true);
                    DecomposeItemList.Add(tItem);
                }
            }
            else
            {
                tCtrl.ChangeItem(null);
                tCtrl.SetSelect(false);
            }
        }
        DecomposeList.Reposition();
        DecomposeScrollView.ResetPosition();
        // Passing true leaves UseLogicId 50 and 54 items out of the sum; none of them are selected
        // at this point anyway.
        UpdateDecomposeExp(true);
        UIManager.SetLabel(DecomposeDesc, StrDictionary.GetClientDictionaryString("#{8827}"));
    }

    private void UpdateDecomposeExp(bool bSkipPeiShiOnOpen)
    {
        // Sums UseParamSec times ItemCount for each selected item; for example, 10 × 3 plus 25 × 1
        // shows +55. With the flag true, UseLogicId 50 and 54 items add nothing.
        int Exp = 0;
        for (int i = 0; i < DecomposeItemList.Count; ++i)
        {
            if (DecomposeItemList[i].GetCommonItemTab.UseLogicId == 50 || DecomposeItemList[i].GetCommonItemTab.UseLogicId == 54)
            {
                if (bSkipPeiShiOnOpen == false)
                {
                    Exp += DecomposeItemList[i].GetCommonItemTab.UseParamSec * DecomposeItemList[i].ItemCount;
                }
            }
            else
            {
                Exp += DecomposeItemList[i].GetCommonItemTab.UseParamSec * DecomposeItemList[i].ItemCount;
            }
        }
        UIManager.SetLabel(DecomposeExp, "+" + Exp.ToString());
    }

    public void ResetRideBtn()
    {
        // Exactly one of the ride and unride buttons is visible, according to the current mount
        // state.
        bool nIsOnMount = vMainPlayer.IsOnMount();
        RideMountBtn.SetActive(!nIsOnMount);
        UnRideMountBtn.SetActive(nIsOnMount);
    }

    /// <summary>
    /// 点击试骑坐骑按钮
    /// </summary>
    public void OnRideMountBtnClick()
    {
        // Does nothing if the player is already mounted.
        if (vMainPlayer.IsOnMount())
        {
            return;
        }
        // With no mount try id yet (negative), it uses the pet data's selected mount index and
        // stores that as the mount try id.
        int tMountIdx = Singleton<FittingManager>.Instance.GetTryId(EFittingType.Mount);
        if (tMountIdx < 0)
        {
            tMountIdx = GameManager.gameManager.PlayerDataPool.PetData.SelMountIdx;
            Singleton<FittingManager>.Instance.SetTryId(EFittingType.Mount, tMountIdx);
        }
        // Reloads the fitting model with that mount, shows the camera again, and refreshes the
        // buttons.
        Singleton<FittingManager>.Instance.ReloadFittingModel(EFittingType.Mount, tMountIdx, false);
        Singleton<FittingManager>.Instance.ShowFittingCamera(-1f);
        ResetRideBtn();
    }

    /// <summary>
    /// 点击取消试骑坐骑按钮
    /// </summary>
    public void OnUnRideMountBtnClick()
    {
        if (vMainPlayer.IsOnMount() == false)
        {
            return;
        }
        // Reloading with -1 removes the mount from the fitting model.
        Singleton<FittingManager>.Instance.ReloadFittingModel(EFittingType.Mount, -1, false);
        Singleton<FittingManager>.Instance.ShowFittingCamera(-1f);
        ResetRideBtn();
    }

}
