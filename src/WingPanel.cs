/*
 * Drives a two-tab wing screen: a level-up tab that activates, promotes and breaks through the
 * player's wing and lets the player page through owned wing looks, and a fantasy-wing tab listing
 * every look from Tab_WingTransmog so it can be worn or unlocked. Awake binds UI objects by list
 * index in SetAttributes, builds a big-level lookup, creates effects, registers event listeners in
 * HandleOnEnable and then calls Start, which opens the cached or default tab. Button handlers
 * check local bag counts and send CG_WingPractise_Ask or CG_WingChange_Ask; the panel then
 * refreshes when events such as OnWingLevelChanged or OnWingtableItemNumberChange fire. Unlock
 * showcases are queued in m_showActivateQueue and shown one at a time, guarded by
 * m_isOnShowActivateWing until ConfirmWingBtnOnClick releases the next one. Dispose unregisters
 * the listeners, hides the preview models and drops every UI reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class WingPanel : ComponentBase
{
    /// <summary>
    /// Attribute page behind the right-hand tab buttons; both tab switch handlers read its current
    /// page name to validate the click.
    /// </summary>
    private UIAttributePage RightTabAttributePage;

    /// <summary>
    /// Item slot showing the material consumed by one practise step; clicking it opens the item's
    /// own view through BtnOnClick.
    /// </summary>
    private UIItemCtrl m_levelUpPropItemCtrl;
    private UIGrid m_promotePropertyGrid;

    private GameObject m_maxLevelSign;

    private GameObject m_star1;
    private GameObject m_star2;
    private GameObject m_star3;
    private GameObject m_star4;
    private GameObject m_star5;

    private GameObject m_starEffect1;
    private GameObject m_starEffect2;
    private GameObject m_starEffect3;
    private GameObject m_starEffect4;
    private GameObject m_starEffect5;

    private UISprite m_fantacyWingNameSprite;
    private UISprite m_nowWingNameSprite;

    private GameObject m_leftArrowBtn;
    private GameObject m_rightArrowBtn;
    private GameObject m_unActivatedSprite;

    private Games.FakeObject.FakeObject m_nowWingShow = null;
    private UITexture m_nowTexFakeObj;

    private GameObject m_kpjDesctionPanel;
    private UILabel m_kpjDescLabel;

    private UILabel m_activateCombatLabel;
    private UILabel m_kpjCombatLabel;
    private UILabel m_fanCombatLabel;

    private GameObject m_fashionDescContainer;
    private GameObject m_fanPropertyContainer;

    private UILabel m_timeLabel;
    private UILabel m_kpjTitleLabel;

    private Games.FakeObject.FakeObject m_wingShow = null;
    private UITexture m_TexFakeObj = null;

    private UIModel m_activeModel = null;

    private UILabel m_getWayContentLabel;
    private UIButton m_showBtn;
    
    private UIButton m_normalBreakBtn;
    private UIButton m_disableBreakBtn;

    private UILabel m_wingDescriptionLabel;
    private GameObject m_ownedWingContainer;
    private GameObject m_notOwnedWingContainer;
    private UILabel m_permanentLabel;
    private GameObject m_notPermanentContainer;
    private UILabel m_leftTimeLabel;
    private GameObject m_GoldItem;
    private GameObject m_ParentForGoldItem;

    private UIItemCtrl m_breakPropItemCtrl;
    private GameObject m_breakItemShortage;

    private PlayerData.MONEY m_money;

    private GameObject m_promotePanel;

    private GameObject m_breakBottomContainer;
    private GameObject m_promoteBottomContainer;

    private GameObject m_promoteTabPanel;
    private GameObject m_fantasyWingTabPanel;

    private UIScrollView m_scrollView;
    private UIGrid m_grid;
    private GameObject m_prfbWingTableItem;

    private GameObject m_effectContainer;//Effect部分

    private GameObject RightTabBtns;
    private GameObject m_lockSprite;

    private GameObject m_breakRedPoint;
    private GameObject m_activateRedPoint;
    private GameObject m_promoteRedPoint;
    private GameObject m_tabKPJRedPoint;
    private GameObject m_unlockRedPoint;
    private GameObject m_tabFanWingRedPoint;

    /// <summary>
    /// Cached copy of the level being displayed. UpdateLevel writes both fields, and the star row,
    /// break state, red points and cost slots read them instead of m_wingData.
    /// </summary>
    private Shark.eWingBigLevel m_bigLevel;
    private Shark.eWingSmallLevel m_smallgLevel;

    private GameObject m_levelUpItemShortage;
    private UISprite m_bigLevelSprite;
    /// <summary>
    /// Five-slot arrays filled in Awake from the individual star fields so UpdateLevel can index a
    /// star by small level minus one.
    /// </summary>
    private GameObject[] starObjArr;
    private GameObject[] starEffectObjArr;

    /// <summary>
    /// Tab currently shown; it is written to the UI cache on every switch so Start can reopen the
    /// same tab next time.
    /// </summary>
    private TabType m_currentTabIndex = TabType.LevelUpTab;

    //上个界面信息
    private Games.GlobeDefine.GameDefine_Globe.EPanelsCallType m_callType;

    private int m_levelUpItemId;
    private int m_breakItemId;
    private WingTableItem m_currentWingTableItem;
    private bool m_isInvoked = false;
    private int m_curExp = 0;
    private int m_detaExp = 0;
    private int m_totalExp = 0;
    private int m_sumExp = 0;

    #region Effect name
    /// <summary>
    /// Each effect name is used twice: appended to "UIEffect/" as the resource path and passed as
    /// the group name, which HandleOnDisable later uses to remove the effects.
    /// </summary>
    private string EFFECT_NAME_ZhanDouli;
    private string EFFECT_NAME_STAR;
    private string EFFECT_NAME_BG;
    private string EFFECT_NAME_ACTIVATE;
    private string EFFECT_NAME_REDRAW;
    #endregion

    /// <summary>
    /// Set only by CloseBtnOnClick; when it is true HandleOnDisable clears
    /// m_wingData.SelectedWingId so no saved selection is restored on the next open.
    /// </summary>
    private bool m_isCloseByCloseBtn = false;

    private UIItemCtrl m_activateItemCtrl;
    private UIGrid m_activatePropertyGrid;
    private GameObject m_activateWingPanel;
    private GameObject m_activateKPJPanel;
    private GameObject m_activateItemShortage;

    private UIItemCtrl m_unLockItemCtrl;
    private GameObject m_unLockItemShortage;

    //去获得
    private GameObject m_changeWingSprite;
    private GameObject m_unLockWingSprite;

    private GameObject m_getWayBtn;

    private UITexture m_bgTexture;
    private WingData m_wingData;
    private GameObject m_bgEffectPoint;
    private GameObject m_activateEffectPoint;
    private GameObject m_redrawBtnEffectPoint;
    private Vector3 m_orgPos;

    /// <summary>
    /// Wing ids waiting for the unlock showcase; m_isOnShowActivateWing is true while one is on
    /// screen, so StartShowActivateWingPanel shows at most one at a time.
    /// </summary>
    private Queue<int> m_showActivateQueue;
    private bool m_isOnShowActivateWing;

    /// <summary>
    /// WingTableItem components created by FillScrollView in display order; SetScrollViewEnable
    /// walks this list to switch their colliders.
    /// </summary>
    private List<WingTableItem> m_lstWingTableItem;
    private UIGrid m_fanPropertyGrid;
    private GameObject m_fashionUnlock;
    private GameObject m_fanUnLock;
    private UILabel m_unlockWingNameLabel;
    private UILabel m_unlockWingDescLabel;
    private GameObject m_CombatEffectRoot;
    private GameObject m_LockCombatEffectRoot;

    /// <summary>
    /// Position of the displayed wing inside m_onShowWingIdList, which GetWingList builds; the
    /// arrow buttons move it and ShowKPJWing resets it from the wing id, giving -1 when the id is
    /// not in the list.
    /// </summary>
    private int m_currentWingIdIndex = 0;
    private List<int> m_onShowWingIdList = null;

    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.OprType m_currentPractiseType;

    /// <summary>
    /// The enum names must match both the child objects under RightTabBtns, which switchTab finds
    /// through ToString, and the strings in GetTabType; the int values are what the UI cache
    /// stores.
    /// </summary>
    private enum TabType
    {
        InvalidTab = -1,
        LevelUpTab = 0,
        FantasyWingTab = 1,
    }

    //抠脚甲模型显示状态
    enum ePlayState { PLAY_INVALID, PLAY_IDLE, PLAY_BORN_PLAY_OVER, PLAY_DELAY }
    // Wing动画播放每帧绑定骨骼为空Hack处理
    Animation m_nowAnimation = null;
    /// <summary>
    /// Animation components found under the "Bip001" bone of each preview model; PlayWingAnim fills
    /// them by reference, so the search repeats only until one is found.
    /// </summary>
    Animation m_nowGirlAnimation = null;
    Animation m_wingAnimation = null;
    Animation m_wingGirlAnimation = null;
    Animation m_activateAnimation = null;
    /// <summary>
    /// Clip names set in InitVariables; PlayWingAnim plays WingIdleClipName on the wing and
    /// GirlBornClipName on the body model.
    /// </summary>
    string WingIdleClipName;
    string GirlIdleClipName;
    string GirlBornClipName;
    string[] WingBornClipName;
    //抠脚甲激活相关
    Dictionary<int, Shark.Tab_WingTransmog> m_KPJWingDict =  null;
    /// <summary>
    /// Reset to PLAY_INVALID, with m_delayCounter reset to 0, whenever a preview model is reloaded
    /// or the fantasy tab opens.
    /// </summary>
    private ePlayState m_state = ePlayState.PLAY_INVALID;
    private int m_delayCounter = 0;

    /// <summary>
    /// Handler for OnWingPromoted; it forwards the new level to UpdateLevel with isInit left false,
    /// so star effects play for the small levels just gained.
    /// </summary>
    private void UpdatePromoteProgress(Shark.eWingBigLevel bigLevel, Shark.eWingSmallLevel smallLevel, int addTotalExp)
    {
        UpdateLevel(bigLevel, smallLevel);
    }

    /// <summary>
    /// Builds m_KPJWingDict with consecutive keys 0, 1, 2... in the enumeration order of the
    /// Tab_WingTransmog table, skipping rows whose WingLevel is -1. GetWingIdByBigLevel then looks
    /// a wing up by the big level cast to int, so the n-th kept row stands for big level n.
    /// Example: rows with WingLevel -1, 0, 1 give key 0 to the second row and key 1 to the third.
    /// </summary>
    private void InitDict()
    {
        m_KPJWingDict = new Dictionary<int, Shark.Tab_WingTransmog>();
        Dictionary<int, Shark.Tab_WingTransmog> pFnTable = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetData();
        int key = 0;
        foreach (KeyValuePair<int, Shark.Tab_WingTransmog> pKvp in pFnTable)
        {
            if (pKvp.Value.WingLevel != -1 && !m_KPJWingDict.ContainsKey(key))
            {
                m_KPJWingDict.Add(key++, pKvp.Value);
            }
        }
    }

    /// <summary>
    /// Shortcut to the player's backpack, read fresh on every access so counts reflect the latest
    /// bag state.
    /// </summary>
    private Games.Item.CItemContainer MyBag { get { return GameManager.gameManager.PlayerDataPool.BackPack; } }

    /// <summary>
    /// Must run before the rest of Awake, because the star arrays it allocates are filled there and
    /// the effect names are used to create effects.
    /// </summary>
    private void InitVariables()
    {
        EFFECT_NAME_ZhanDouli = @"BG_ui_zhandouli_01_story";
        starObjArr = new GameObject[5];
        starEffectObjArr = new GameObject[5];
        EFFECT_NAME_STAR = @"UI_shengxing";
        EFFECT_NAME_BG = @"BG_UI_chibang_01";
        EFFECT_NAME_ACTIVATE = @"BG_ui_new3D_01";
        EFFECT_NAME_REDRAW = @"BG_UI_lingqu_01";

        WingIdleClipName = "ui_show_01";
        GirlIdleClipName = "xiuxian_01";
        GirlBornClipName = "chujidaiji";
        WingBornClipName = new string[] { "xiuxian_01", "xiuxian_02", "xiuxian_03",
                                  "xiuxian_04", "xiuxian_05", "chusheng", "chusheng"};
    }

    /// <summary>
    /// The order here matters: SetAttributes must bind every UI field before anything else reads
    /// one, and HandleOnEnable registers the event listeners before Start picks and fills a tab.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitDict();
        SetAttributes();
        this.InitFunctionOpen();
        m_onShowWingIdList = new List<int>();

        // Remembers the starting local position of the promote bottom container.
        m_orgPos = m_promoteBottomContainer.transform.localPosition;
        m_isCloseByCloseBtn = false;

        m_showActivateQueue = new Queue<int>();
        m_isOnShowActivateWing = false;

        int index = 0;
        m_isInvoked = false;
        m_sumExp = 0;
        m_callType = Games.GlobeDefine.GameDefine_Globe.EPanelsCallType.EPCT_INVALID;

        // Copies the five star objects bound by SetAttributes into the indexed array, star 1 at
        // slot 0.
        starObjArr[index++] = m_star1;
        starObjArr[index++] = m_star2;
        starObjArr[index++] = m_star3;
        starObjArr[index++] = m_star4;
        starObjArr[index++] = m_star5;

        index = 0;
        starEffectObjArr[index++] = m_starEffect1;
        starEffectObjArr[index++] = m_starEffect2;
        starEffectObjArr[index++] = m_starEffect3;
        starEffectObjArr[index++] = m_starEffect4;
        starEffectObjArr[index++] = m_starEffect5;

        m_lstWingTableItem = new List<WingTableItem>();

        StringBuilder strBuilder = new StringBuilder();

        strBuilder.Remove(0, strBuilder.Length);
        strBuilder.Append("UIEffect/").Append(EFFECT_NAME_BG);
        // The background effect, plus the combat-power effect on both combat roots; the -1
        // argument is passed only to the combat-power calls.
        EffectManager.Instance.CreateEffect(strBuilder.ToString(), m_bgEffectPoint, 0, EFFECT_NAME_BG);

        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_CombatEffectRoot, 0, EFFECT_NAME_ZhanDouli, -1);
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_LockCombatEffectRoot, 0, EFFECT_NAME_ZhanDouli, -1);

        m_wingData = GameManager.gameManager.PlayerDataPool.WingData;
        m_money = GameManager.gameManager.PlayerDataPool.Money;

        // Both preview textures show the render target of the scene's fake-object camera, which is
        // where the FakeObject models are drawn.
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_nowTexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        // At this point m_currentTabIndex is still LevelUpTab, so the call only sets the fantasy
        // tab's red point and does not refresh the list.
        ShowFantacyWingTabWingRedPoint(m_wingData.CheckUnLockWingBtnHint());

        // Registers listeners using the root object's name; Dispose later passes the same name to
        // HandleOnDisable.
        HandleOnEnable(rootObj.name);
        // Start is called directly here to open the first tab once everything above is bound.
        Start();
    }

    /// <summary>
    /// Binds fields and click handlers by fixed positions in the root's AttributeList.m_lstGameObj,
    /// so the prefab list must keep exactly this order; moving an entry rebinds a different object.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attList = rootObj.GetComponent<AttributeList>();
        RightTabAttributePage = attList.m_lstGameObj[0].GetComponent<UIAttributePage>();
        // CheckAndAddComp with true is used to get or add the UIItemCtrl on that object; its
        // BtnOnClick is then wired to the object's UIButton.
        m_levelUpPropItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[1], true, null);
        attList.m_lstGameObj[1].GetComponent<UIButton>().onClick.Add(new EventDelegate(m_levelUpPropItemCtrl.BtnOnClick));
        m_promotePropertyGrid = attList.m_lstGameObj[2].GetComponent<UIGrid>();

        m_maxLevelSign = attList.m_lstGameObj[3];

        m_star1 = attList.m_lstGameObj[4];
        m_star2 = attList.m_lstGameObj[5];
        m_star3 = attList.m_lstGameObj[6];
        m_star4 = attList.m_lstGameObj[7];
        m_star5 = attList.m_lstGameObj[8];

        m_starEffect1 = attList.m_lstGameObj[9];
        m_starEffect2 = attList.m_lstGameObj[10];
        m_starEffect3 = attList.m_lstGameObj[11];
        m_starEffect4 = attList.m_lstGameObj[12];
        m_starEffect5 = attList.m_lstGameObj[13];

        m_fantacyWingNameSprite = attList.m_lstGameObj[14].GetComponent<UISprite>();
        m_nowWingNameSprite = attList.m_lstGameObj[15].GetComponent<UISprite>();

        m_leftArrowBtn = attList.m_lstGameObj[16];
        m_rightArrowBtn = attList.m_lstGameObj[17];
        m_unActivatedSprite = attList.m_lstGameObj[18];

        m_nowTexFakeObj = attList.m_lstGameObj[19].GetComponent<UITexture>();

        m_kpjDesctionPanel = attList.m_lstGameObj[20];
        m_kpjDescLabel = attList.m_lstGameObj[21].GetComponent<UILabel>();

        m_activateCombatLabel = attList.m_lstGameObj[22].GetComponent<UILabel>();
        m_kpjCombatLabel = attList.m_lstGameObj[23].GetComponent<UILabel>();
        m_fanCombatLabel = attList.m_lstGameObj[24].GetComponent<UILabel>();

        m_fashionDescContainer = attList.m_lstGameObj[25];
        m_fanPropertyContainer = attList.m_lstGameObj[26];

        m_timeLabel = attList.m_lstGameObj[27].GetComponent<UILabel>();
        m_kpjTitleLabel = attList.m_lstGameObj[28].GetComponent<UILabel>();
        m_TexFakeObj = attList.m_lstGameObj[29].GetComponent<UITexture>();

        m_activeModel = this.CheckAndAddComp<UIModel>(attList.m_lstGameObj[30], true, null);

        m_getWayContentLabel = attList.m_lstGameObj[31].GetComponent<UILabel>();

        m_showBtn = attList.m_lstGameObj[32].GetComponent<UIButton>();

        m_normalBreakBtn = attList.m_lstGameObj[33].GetComponent<UIButton>();

        m_wingDescriptionLabel = attList.m_lstGameObj[34].GetComponent<UILabel>();
        m_ownedWingContainer = attList.m_lstGameObj[35];
        m_notOwnedWingContainer = attList.m_lstGameObj[36];
        m_permanentLabel = attList.m_lstGameObj[37].GetComponent<UILabel>();
        m_notPermanentContainer = attList.m_lstGameObj[38];
        m_leftTimeLabel = attList.m_lstGameObj[39].GetComponent<UILabel>();
        m_GoldItem = attList.m_lstGameObj[40];
        m_ParentForGoldItem = attList.m_lstGameObj[41];
        m_breakPropItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[42], true, null);
        attList.m_lstGameObj[42].GetComponent<UIButton>().onClick.Add(new EventDelegate(m_breakPropItemCtrl.BtnOnClick));
        m_breakItemShortage = attList.m_lstGameObj[43];
        m_promotePanel = attList.m_lstGameObj[44];
        m_breakBottomContainer = attList.m_lstGameObj[45];
        m_promoteBottomContainer = attList.m_lstGameObj[46];
        m_promoteTabPanel = attList.m_lstGameObj[47];
        m_fantasyWingTabPanel = attList.m_lstGameObj[48];
        m_scrollView = attList.m_lstGameObj[49].GetComponent<UIScrollView>();
        m_grid = attList.m_lstGameObj[50].GetComponent<UIGrid>();
        m_prfbWingTableItem = attList.m_lstGameObj[51];
        m_effectContainer = attList.m_lstGameObj[52];
        RightTabBtns = attList.m_lstGameObj[53];
        m_lockSprite = attList.m_lstGameObj[54];
        m_breakRedPoint = attList.m_lstGameObj[55];
        m_activateRedPoint = attList.m_lstGameObj[56];
        m_promoteRedPoint = attList.m_lstGameObj[57];
        m_tabKPJRedPoint = attList.m_lstGameObj[58];
        m_unlockRedPoint = attList.m_lstGameObj[59];
        m_tabFanWingRedPoint = attList.m_lstGameObj[60];
        m_levelUpItemShortage = attList.m_lstGameObj[61];
        m_bigLevelSprite = attList.m_lstGameObj[62].GetComponent<UISprite>();
        m_activateWingPanel = attList.m_lstGameObj[63];
        m_activateKPJPanel = attList.m_lstGameObj[64];
        m_activatePropertyGrid = attList.m_lstGameObj[65].GetComponent<UIGrid>();
        m_activateItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[66].gameObject, true, null);
        attList.m_lstGameObj[66].GetComponent<UIButton>().onClick.Add(new EventDelegate(m_activateItemCtrl.BtnOnClick));
        m_activateItemShortage = attList.m_lstGameObj[67];
        m_unLockItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[68].gameObject, true, null);
        attList.m_lstGameObj[68].GetComponent<UIButton>().onClick.Add(new EventDelegate(m_unLockItemCtrl.BtnOnClick));
        m_unLockItemShortage = attList.m_lstGameObj[69];

        m_changeWingSprite = attList.m_lstGameObj[70];
        m_unLockWingSprite = attList.m_lstGameObj[71];
        m_getWayBtn = attList.m_lstGameObj[72];
        m_bgTexture = attList.m_lstGameObj[73].GetComponent<UITexture>();
        m_bgEffectPoint = attList.m_lstGameObj[74];
        m_activateEffectPoint = attList.m_lstGameObj[75];
        m_redrawBtnEffectPoint = attList.m_lstGameObj[76];

        m_fanPropertyGrid = attList.m_lstGameObj[78].GetComponent<UIGrid>();
        m_fashionUnlock = attList.m_lstGameObj[79];
        m_fanUnLock = attList.m_lstGameObj[80];
        m_unlockWingNameLabel = attList.m_lstGameObj[81].GetComponent<UILabel>();
        m_unlockWingDescLabel = attList.m_lstGameObj[82].GetComponent<UILabel>();
        m_CombatEffectRoot = attList.m_lstGameObj[83];
        m_LockCombatEffectRoot = attList.m_lstGameObj[84];
        m_disableBreakBtn = attList.m_lstGameObj[85].GetComponent<UIButton>();

        // Buttons from index 86 onward are wired to handlers; indices 93 and 94 share one delegate
        // that closes the description popup.
        EventDelegate closeBtnDelegate = new EventDelegate(CloseBtnOnClick);
        attList.m_lstGameObj[86].GetComponent<UIButton>().onClick.Add(closeBtnDelegate);

        EventDelegate switchLevelUpTabDelegate = new EventDelegate(SwitchLevelUpTab);
        attList.m_lstGameObj[87].GetComponent<ProUIButton>().onClick.Add(switchLevelUpTabDelegate);

        EventDelegate switchFantasyTabDelegate = new EventDelegate(SwitchFantasyTab);
        attList.m_lstGameObj[88].GetComponent<ProUIButton>().onClick.Add(switchFantasyTabDelegate);

        EventDelegate activateBtnDelegate = new EventDelegate(ActivateBtnOnClick);
        attList.m_lstGameObj[89].GetComponent<UIButton>().onClick.Add(activateBtnDelegate);

        EventDelegate practiseByMaterialBtnDelegate = new EventDelegate(PractiseByPropBtnOnClick);
        attList.m_lstGameObj[90].GetComponent<UIButton>().onClick.Add(practiseByMaterialBtnDelegate);

        // Index 91 opens the description popup through ShowKPJDesctionBtnOnClick.
        EventDelegate practiseByGoldDelegate = new EventDelegate(ShowKPJDesctionBtnOnClick);
        attList.m_lstGameObj[91].GetComponent<UIButton>().onClick.Add(practiseByGoldDelegate);

        EventDelegate gotoShiZhuangDelegate = new EventDelegate(GotoShiZhuangBtnOnClick);
        attList.m_lstGameObj[92].GetComponent<UIButton>().onClick.Add(gotoShiZhuangDelegate);

        EventDelegate closeKPJDescBtnDelegate = new EventDelegate(KPJDesctionCloseBtnOnClick);
        attList.m_lstGameObj[93].GetComponent<UIButton>().onClick.Add(closeKPJDescBtnDelegate);
        attList.m_lstGameObj[94].GetComponent<UIButton>().onClick.Add(closeKPJDescBtnDelegate);

        EventDelegate confirmBtnDelegate = new EventDelegate(ConfirmWingBtnOnClick);
        attList.m_lstGameObj[95].GetComponent<UIButton>().onClick.Add(confirmBtnDelegate);

        EventDelegate introBtnDelegate = new EventDelegate(IntroBtnOnClick);
        attList.m_lstGameObj[96].GetComponent<UIButton>().onClick.Add(introBtnDelegate);

        //为 UIItemCtrl 设置特效
        m_levelUpPropItemCtrl.SetQualityEffect(attList.m_lstGameObj[97]);
        m_breakPropItemCtrl.SetQualityEffect(attList.m_lstGameObj[97]);
        m_activateItemCtrl.SetQualityEffect(attList.m_lstGameObj[97]);
        m_unLockItemCtrl.SetQualityEffect(attList.m_lstGameObj[97]);

        m_leftArrowBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(LeftArrowBtnOnClick));
        m_rightArrowBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(RightArrowBtnOnClick));

        m_normalBreakBtn.onClick.Add(new EventDelegate(BreakBtnOnClick));
        m_showBtn.onClick.Add(new EventDelegate(ShowBtnOnClick));

    }

    /// <summary>
    /// Registers the two tab buttons with a FunctionOpen component on the root so CheckFunctionOpen
    /// can hide them; the child paths must exist under the root.
    /// </summary>
    private void InitFunctionOpen()
    {
        FunctionOpen pFunctionOpen = this.CheckAndAddComp<FunctionOpen>(rootObj, true, null);
        pFunctionOpen.m_HideObjList = new List<GameObject>();
        pFunctionOpen.m_HideObjList.Add(rootTransform.Find("MainPanel/RightTabBtns/LevelUpTab").gameObject);
        pFunctionOpen.m_HideObjList.Add(rootTransform.Find("MainPanel/RightTabBtns/FantasyWingTab").gameObject);
        pFunctionOpen.CheckFunctionOpen();
    }

    /// <summary>
    /// Sums Ratio times value for each of the three attribute slots, using the Tab_AttrPowerBase
    /// row keyed by the attribute id, and truncates the float to int. Example: ratios 1.5 and 0.8
    /// with values 100 and 25 give 150 + 20 = 170; a slot with no ratio row adds nothing, and a
    /// null base gives 0.
    /// </summary>
    private int CalcCombatPower(Shark.Tab_WingBase vWingBase)
    {
        if (vWingBase == null)
        {
            return 0;
        }

        Shark.Tab_AttrPowerBase tabPower = null;
        float retCombatPower = 0;
        tabPower = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(vWingBase.Attribute0ID);
        if (tabPower != null)
        {
            retCombatPower += tabPower.Ratio * vWingBase.Attribute0Value;
        }

        tabPower = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(vWingBase.Attribute1ID);
        if (tabPower != null)
        {
            retCombatPower += tabPower.Ratio * vWingBase.Attribute1Value;
        }

        tabPower = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(vWingBase.Attribute2ID);
        if (tabPower != null)
        {
            retCombatPower += tabPower.Ratio * vWingBase.Attribute2Value;
        }

        return (int)retCombatPower;
    }

    /// <summary>
    /// Fills the activation panel: the cost slot first, then the combat power of the current base
    /// row and the property rows compared with level 1 of the big level after eWT_Eclosion. If that
    /// row is missing the method returns after updating only the cost slot.
    /// </summary>
    private void InitActivateKPJPanelInfo()
    {
        UpdateActivateMaterial();
        Shark.Tab_WingBase baseWingBase = WingData.GetWingDataByLevel(Shark.eWingBigLevel.eWT_Eclosion + 1, 
            Shark.eWingSmallLevel.eWT_Lvl_1);
        if (baseWingBase == null)
        {
            return;
        }

        m_activateCombatLabel.text = CalcCombatPower(m_wingData.WinBaseData).ToString();
        SetProperty(m_wingData.WinBaseData, baseWingBase, m_activatePropertyGrid, null);        
    }

    /// <summary>
    /// Shows the activation material with a two-colour owned/required count and turns the shortage
    /// marker on when the bag holds fewer than PayItem.
    /// </summary>
    private void UpdateActivateMaterial()
    {
        int itemCount = MyBag.GetItemCountByDataId(m_wingData.WinBaseData.PayItemID);
        Games.Item.CItem item = new Games.Item.CItem();
        item.ItemId = m_wingData.WinBaseData.PayItemID;

        m_activateItemCtrl.ChangeItem(item);
        m_activateItemCtrl.SetShowGetWay(true);
        m_activateItemShortage.SetActive(itemCount < m_wingData.WinBaseData.PayItem);
        UIManager.SetItemNumLabelByTowColor(m_activateItemCtrl.m_ItemCount, itemCount, m_wingData.WinBaseData.PayItem);
    }

    /// <summary>
    /// Checks the bag count on the client only; when short it shows tip 1428 and opens the
    /// material's slot instead of sending. Otherwise it sends ACTIVATE, and the panel changes later
    /// when the level-change events arrive.
    /// </summary>
    public void ActivateBtnOnClick()
    {
        if (this.MyBag.GetItemCountByDataId(m_wingData.WinBaseData.PayItemID) < m_wingData.WinBaseData.PayItem)
        {
            MessageTipManager.ShowTips(1428);
            m_activateItemCtrl.BtnOnClick();
            return;
        }
        SendPromoteMsg(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.OprType.ACTIVATE);        
    }

    /// <summary>
    /// Requires nBigLevel to be a key built by InitDict; the dictionary indexer throws
    /// KeyNotFoundException for any other value.
    /// </summary>
    private int GetWingIdByBigLevel(int nBigLevel)
    {        
       return m_KPJWingDict[nBigLevel].ID;        
    }

    /// <summary>
    /// Refreshes the level-up tab. UpdateLevel runs with isInit true, so no star effects play, and
    /// it must run before GetWingIdByBigLevel because it writes m_bigLevel.
    /// </summary>
    private void PromoteInit()
    {
        m_onShowWingIdList = GetWingList();
        m_sumExp = 0;
        m_detaExp = 0;

        UpdateLevel(m_wingData.WingBigLevel, m_wingData.WingSmallLevel, true);
        int nWingId = GetWingIdByBigLevel((int)m_bigLevel);
        ShowKPJWing(true, nWingId);
        CheckRightArrowVisible(nWingId);

        UpdateCostItem();
        ShowWingRedPoint(m_wingData.CheckWingBreakBtnHint());
    }

    /// <summary>
    /// Builds two sprite names: "Wing_H_" plus GetWingOrderId of the id, and "Jie_" plus the row's
    /// WingLevel. The transmog row is dereferenced without a check, so callers pass ids that exist
    /// in the table.
    /// </summary>
    private void SetCurWingSpriteNameById(int nWingId)
    {

        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("Wing_H_").Append(GetWingOrderId(nWingId));
        m_nowWingNameSprite.spriteName = strBuilder.ToString();

        strBuilder.Remove(0, strBuilder.Length);

        Shark.Tab_WingTransmog t = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetDataById(nWingId);
        strBuilder.Append("Jie_").Append(t.WingLevel);
        m_bigLevelSprite.spriteName = strBuilder.ToString();
    }

    /// <summary>
    /// When showing, the old model is hidden and the same FakeObject is reinitialised with the
    /// row's MenuFakeObjID. The animation state, sprites and m_currentWingIdIndex change only when
    /// the row exists; hiding also turns the preview texture off.
    /// </summary>
    private void ShowKPJWing(bool bIsShow, int nWingId)
    {
        if (bIsShow)
        {
            if (m_nowWingShow != null)
            {
                m_nowWingShow.HideFakeObj(true);
            }

            if (m_nowWingShow == null)
            {
                m_nowWingShow = new Games.FakeObject.FakeObject();
            }

            Shark.Tab_WingTransmog vWingRepModel = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetDataById(nWingId);
            m_nowTexFakeObj.gameObject.SetActive(true);

            if (vWingRepModel != null)
            {
                m_nowWingShow.initFakeObject(vWingRepModel.MenuFakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
                                              Games.GlobeDefine.GameDefine_Globe.EFakeObjType.OBJ_NGUI_MODEL, -1, -1, -1, -1,
                                              -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.OBJ_ACTIVITY_CamperTableUI);

                m_delayCounter = 0;

                m_nowWingShow.HideWeapons();
                m_state = ePlayState.PLAY_INVALID;
                
                SetCurWingSpriteNameById(nWingId);
                m_currentWingIdIndex = GetIdxByWingId(nWingId);
            }
        }
        else
        {
            if (m_nowWingShow != null)
            {
                m_nowWingShow.HideFakeObj(true);
                m_nowTexFakeObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the id is not in m_onShowWingIdList, which the left arrow treats as the
    /// first entry and the right arrow rejects.
    /// </summary>
    private int GetIdxByWingId(int nWingId)
    {
        return m_onShowWingIdList.IndexOf(nWingId);
    }

    /// <summary>
    /// Runs only when the cached small level has reached 5. The int argument is compared with the
    /// row's LevelLimit: for example LevelLimit 40 with 35 shows the disabled button labelled with
    /// #{1417} and 40, and 40 or more shows the working break button.
    /// </summary>
    private void UpdateBreakBtnState(int level)
    {
        if (IsLocalCanBreak())
        {
            Shark.Tab_WingBase vWingBase = WingData.GetWingDataByLevel(m_bigLevel, m_smallgLevel);
            if (vWingBase == null)
            {
                return;
            }

            bool bCanBreak = level >= vWingBase.LevelLimit;

            m_normalBreakBtn.enabled = bCanBreak;
            m_normalBreakBtn.gameObject.SetActive(bCanBreak);
            m_disableBreakBtn.enabled = !bCanBreak;
            m_disableBreakBtn.gameObject.SetActive(!bCanBreak);

            if (!bCanBreak)
            {
                UILabel lb = m_disableBreakBtn.gameObject.transform.Find("Label").GetComponent<UILabel>();
                if (lb != null)
                {
                    lb.text = StrDictionary.GetClientDictionaryString("#{1417}", vWingBase.LevelLimit);
                }
            }
        }
    }
    private void ShowMaxLevelSign(bool isMaxLevel)
    {
    }

    /// <summary>
    /// Compares the cached small level with the literal 5, the top of the star range UpdateLevel
    /// iterates.
    /// </summary>
    private bool IsLocalCanBreak()
    {
        return (int)m_smallgLevel >= 5;
    }

    /// <summary>
    /// Central refresh after any level change: it swaps in the promote panel once the wing has been
    /// activated, caches the level, redraws the stars, plays effects for newly gained stars,
    /// chooses the bottom area (max, break or promote) and refreshes combat power and properties.
    /// </summary>
    private void UpdateLevel(Shark.eWingBigLevel bigLevel, Shark.eWingSmallLevel smallLevel, bool isInit = false)
    {
        // Any level other than eWT_Eclosion with eWT_Lvl_0 means the wing is active, so an open
        // activation panel is replaced by the promote panel.
        if (bigLevel != Shark.eWingBigLevel.eWT_Eclosion || smallLevel != Shark.eWingSmallLevel.eWT_Lvl_0)
        {
            if (m_activateKPJPanel.activeSelf)
            {
                m_activateKPJPanel.SetActive(false);
                m_promotePanel.SetActive(true);
            }
        }
        StringBuilder strBuilder = new StringBuilder();
        // The previous small level is kept before being overwritten so the effect loop below knows
        // which stars are new.
        Shark.eWingSmallLevel oldSmallLevel = m_smallgLevel;
        
        m_bigLevel = bigLevel;
        m_smallgLevel = smallLevel;

        Shark.Tab_WingBase wingBase = WingData.GetWingDataByLevel(m_bigLevel, m_smallgLevel);
        
        // With no table row the cached levels are already updated but stars, labels and containers
        // keep their old state.
        if (wingBase == null)
        {
            return;
        }

        // Resets every star: stars 1 to smallLevel are shown and all star effects are destroyed
        // and hidden. Example: small level 3 shows stars 1 to 3 and hides 4 and 5.
        for (Shark.eWingSmallLevel i = Shark.eWingSmallLevel.eWT_Lvl_1; i <= Shark.eWingSmallLevel.eWT_Lvl_5; ++i)
        {
            starObjArr[(int)i - 1].SetActive((int)i <= (int)smallLevel);
            NGUITools.DestroyChildren(starEffectObjArr[(int)i - 1].transform);
            starEffectObjArr[(int)i - 1].SetActive(false);
        }

        // Effects play only for live changes (isInit false) where the small level actually moved.
        if (isInit == false && oldSmallLevel != m_smallgLevel)
        {
            for (Shark.eWingSmallLevel i = Shark.eWingSmallLevel.eWT_Lvl_1; i <= oldSmallLevel; ++i)
            {
                starEffectObjArr[(int)i - 1].SetActive(false);
            }

            // After a break the small level goes from 5 back to 1; treating the old level as 0
            // lets the loop start at star 1. Example: old 5, new 1 plays one effect on star 1; old
            // 2, new 4 plays effects on stars 3 and 4.
            if ((int)oldSmallLevel >= (int)Shark.eWingSmallLevel.eWT_Lvl_5)
            {
                oldSmallLevel = Shark.eWingSmallLevel.eWT_Lvl_0;
            }

            strBuilder.Remove(0, strBuilder.Length);
            strBuilder.Append("UIEffect/").Append(EFFECT_NAME_STAR);
            for (Shark.eWingSmallLevel i = (Shark.eWingSmallLevel)((int)oldSmallLevel + 1);
                i <= smallLevel;
                ++i)
            {
                NGUITools.DestroyChildren(starEffectObjArr[(int)i - 1].transform);
                starEffectObjArr[(int)i - 1].SetActive(true);

                // The star sound is skipped when the new small level is 1.
                if (smallLevel != Shark.eWingSmallLevel.eWT_Lvl_1)
                    GameManager.gameManager.SoundManager.PlaySoundEffect((int)Sound.eSoundType.SoundType_22022);

                EffectManager.Instance.CreateEffect(strBuilder.ToString(), starEffectObjArr[(int)i - 1], 0,
                    EFFECT_NAME_STAR, 2000);
            }
        }
        
        // At the highest big level and small level 5 neither bottom area is shown and the
        // max-level sign appears.
        if ((int)bigLevel >= WingData.GetMaxLevel() && 
        (int)smallLevel >= (int)Shark.eWingSmallLevel.eWT_Lvl_5)
        {
            m_breakBottomContainer.SetActive(false);
            m_promoteBottomContainer.SetActive(false);

            ShowWingRedPoint(m_wingData.CheckWingBreakBtnHint());
            GameManager.gameManager.UpAndRedPointManager.CheckWingLevelUp();

            m_promoteBottomContainer.SetActive(false);
            m_maxLevelSign.SetActive(true);

        }
        else
        {
            
            m_maxLevelSign.SetActive(false);

            // At small level 5 below the maximum, the break area replaces the promote area and the
            // break cost and button are refreshed with the player's current level.
            if ((int)smallLevel >= (int)Shark.eWingSmallLevel.eWT_Lvl_5 && IsLocalCanBreak())
            {
                UpdateCostItem();
                UpdateBreakBtnState(GameManager.gameManager.PlayerDataPool.AttrData.Level);

                m_promoteBottomContainer.SetActive(false);
                m_breakBottomContainer.SetActive(true);

                ShowWingRedPoint(m_wingData.CheckWingBreakBtnHint());
                GameManager.gameManager.UpAndRedPointManager.CheckWingLevelUp();
            }
            else
            {
                m_promoteBottomContainer.SetActive(true);
                m_breakBottomContainer.SetActive(false);
                UpdateCostItem();
            }
        }       

        // Runs in every branch once the row exists, so combat power and the property grid always
        // follow the new level.
        m_kpjCombatLabel.text = CalcCombatPower(wingBase).ToString(); 
        CommonSetProperty(wingBase);
        strBuilder = null;
    }

    /// <summary>
    /// The next row is the next small level within the big level, or level 1 of the next big level
    /// from small level 5. Example: (2, 3) compares with (2, 4), (2, 5) compares with (3, 1). With
    /// no next row the grid shows no increases and the max-level sign is turned on; the rows
    /// compare m_wingData.WinBaseData, not the argument.
    /// </summary>
    private void CommonSetProperty(Shark.Tab_WingBase wbCurrentSmallLevel)
    {
        ShowWingRedPoint(m_wingData.CheckWingBreakBtnHint());

        StringBuilder strBuilder = new StringBuilder();

        // 下一级别属性
        Shark.Tab_WingBase wbNextSmallLevel = null;
        if ((int)m_smallgLevel < (int)Shark.eWingSmallLevel.eWT_Lvl_5)
        {
            wbNextSmallLevel = WingData.GetWingDataByLevel(m_bigLevel, m_smallgLevel + 1);
        }
        else
        {
            wbNextSmallLevel = WingData.GetWingDataByLevel(m_bigLevel + 1, Shark.eWingSmallLevel.eWT_Lvl_1);
        }

        SetProperty(m_wingData.WinBaseData,wbNextSmallLevel, m_promotePropertyGrid);
        bool isMaxLevel = wbNextSmallLevel != null ? true : false;
        m_maxLevelSign.SetActive(!isMaxLevel);
    }

    /// <summary>
    /// Same full-level test as UpdateLevel, using the cached level rather than m_wingData.
    /// </summary>
    public bool IsLocalAllFullLevel()
    {
        return (int)m_bigLevel >= WingData.GetMaxLevel() && (int)m_smallgLevel >= (int)Shark.eWingSmallLevel.eWT_Lvl_5;
    }

    /// <summary>
    /// When the current showcase comes from an item unlock (m_bIsPropUnLock), every content panel
    /// is hidden so only the showcase is visible. Otherwise the cached tab index is reopened, or
    /// LevelUpTab when the cache returns a negative value.
    /// </summary>
    private void Start()
    {

        if (!m_bIsPropUnLock)
        {
            int nCachedTabIdx = UIManager.GetCacheUIInfo();
            if (nCachedTabIdx >= 0)
            {
                switchTab((TabType)nCachedTabIdx);
            }
            else
            {
                switchTab(TabType.LevelUpTab);
            }
        }
        else
        {
            m_promotePanel.SetActive(false);
            m_fantasyWingTabPanel.SetActive(false);
            m_activateKPJPanel.SetActive(false);
            m_promoteTabPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the content first, then invokes the tab button's InactiveBtn onClickObj so the tab
    /// buttons' visual state follows the same tab.
    /// </summary>
    private void switchTab(TabType type)
    {
        SetActiveContentTab(type);
        GameObject o = RightTabBtns.transform.Find(type.ToString()).gameObject;

        if (o != null)
        {
            ProUIButton btn = o.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (btn != null && btn.onClickObj != null)
            {
                btn.onClickObj(btn);
            }
        }
    }

    /// <summary>
    /// The flag is set before CloseUI so HandleOnDisable sees it; the OnWingPanelClosed event
    /// reaches ChangeShader, which hides the active tab's preview texture.
    /// </summary>
    public void CloseBtnOnClick()
    {        
        m_isCloseByCloseBtn = true;
        CEventManager.Instance.FireEvent(EEventType.OnWingPanelClosed);
        UIManager.CloseUI(UIInfo.WingPanel);       
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Sound.eSoundType.SoundType_22002);
    }

    /// <summary>
    /// For LevelUpTab, PromoteInit runs first because it sets the cached level the activation check
    /// reads; an unactivated wing (eWT_Eclosion, eWT_Lvl_0) shows the activation panel instead of
    /// the promote panel. The fantasy tab rebuilds the list and resumes any queued showcase. The
    /// chosen index is cached in both cases.
    /// </summary>
    private void SetActiveContentTab(TabType tabIndex)
    {
        m_currentTabIndex = tabIndex;
        switch (tabIndex)
        {
            case TabType.LevelUpTab:
                {
                    m_promoteTabPanel.SetActive(true);
                    PromoteInit();
                    if(m_bigLevel == Shark.eWingBigLevel.eWT_Eclosion && m_smallgLevel == Shark.eWingSmallLevel.eWT_Lvl_0)
                    {
                        InitActivateKPJPanelInfo();
                        m_activateKPJPanel.SetActive(true);
                        m_promotePanel.SetActive(false);
                    }
                    else
                    {
                        m_activateKPJPanel.SetActive(false);
                        m_promotePanel.SetActive(true);
                    }
                    
                    m_fantasyWingTabPanel.SetActive(false);
                    break;
                }
            case TabType.FantasyWingTab:
                {
                    m_promoteTabPanel.SetActive(false);
                    m_fantasyWingTabPanel.SetActive(true);
                    m_state = ePlayState.PLAY_INVALID;
                    FillScrollView();
                    StartShowActivateWingPanel();
                    break;
                }
            default:
                break;
        }
        UIManager.AddCacheUIInfo((int)m_currentTabIndex);
    }

    /// <summary>
    /// The active page name is only checked for validity; whichever valid page is active, this
    /// handler opens the level-up content. An unknown name logs an error and changes nothing.
    /// </summary>
    public void SwitchLevelUpTab()
    {
        string tabType = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabType) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchLevelUpTab () is error TabType .");
            return;
        }
        SetActiveContentTab(TabType.LevelUpTab);
    }

    public void SwitchFantasyTab()
    {
        string tabType = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabType) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchFantasyTab () is error TabType .");
            return;
        }
        SetActiveContentTab(TabType.FantasyWingTab);
    }

    private TabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "LevelUpTab":
                return TabType.LevelUpTab;

            case "FantasyWingTab":
                return TabType.FantasyWingTab;

            default:
                return TabType.InvalidTab;
        }
    }

    /// <summary>
    /// Uses the server-side level from m_wingData. Checks run in order: full level shows tip 1309,
    /// small level below 5 shows tip 1307, enough break items sends BREAK. When short, a missing
    /// item row does nothing and otherwise the break material's slot is opened.
    /// </summary>
    public void BreakBtnOnClick()
    {
        if (m_wingData.IsAllFullLevel())
        {
            MessageTipManager.ShowTips(1309);
            return;
        }

        if ((int)m_wingData.WingSmallLevel < (int)Shark.eWingSmallLevel.eWT_Lvl_5)
        {
            MessageTipManager.ShowTips(1307);
            return;
        }
        Shark.Tab_WingBase vWingBase = WingData.GetWingDataByLevel(m_wingData.WingBigLevel, m_wingData.WingSmallLevel);
        if (vWingBase != null)
        {
            if (MyBag.GetItemCountByDataId(vWingBase.BreakItemID) >= vWingBase.BreakItem)
            {
                SendPromoteMsg(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.OprType.BREAK);
                return;
            }

            if (Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vWingBase.BreakItemID) == null)
            {
                return;
            }

            m_breakPropItemCtrl.BtnOnClick();
        }
    }
    /// <summary>
    /// 突破材料不足确认
    /// </summary>
    void ConfirmBreakMaterialShortage()
    {
        // Needs at least one free bag slot, otherwise tip 11624 is shown, before the shop opens
        // for the current break material.
        if (this.MyBag.GetCanContainerSize() <= 0)
        {
            MessageTipManager.ShowTips(11624);
            return;
        }

        Shark.Tab_WingBase vWingBase = WingData.GetWingDataByLevel(m_wingData.WingBigLevel, m_wingData.WingSmallLevel);
        if (vWingBase != null)
        {
            int nCtItemCount = MyBag.GetItemCountByDataId(vWingBase.BreakItemID);
            ShopHelper.OpenShopBuyItemById(vWingBase.BreakItemID, null);
        }
    }

    /// <summary>
    /// Both checks always run, so both tips can appear at once; false means the wing is fully
    /// levelled or must break through before practising further.
    /// </summary>
    bool CommonCheck()
    {
        bool bCan = true;
        if (m_wingData.IsAllFullLevel())
        {
            bCan = false;
            MessageTipManager.ShowTips(1309);
        }

        if (m_wingData.IsCanBreak())
        {
            bCan = false;
            MessageTipManager.ShowTips(1310);
        }
        return bCan;
    }

    /// <summary>
    /// 通过表发起修炼或者突破等协议
    /// </summary>
    /// <param name="type"></param>
    void SendPromoteMsg(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.OprType type)
    {
        Shark.GC_DispatchEventList.CG_WingPractise_Ask msg = new Shark.GC_DispatchEventList.CG_WingPractise_Ask();
        // Only the operation type is sent; the server applies the change and the panel updates
        // from the resulting events.
        msg.type = (int)type;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    public void PlayBreakTipsEffect()
    {
    }

    /// <summary>
    /// Resumes the queued unlock showcase.
    /// </summary>
    private void BreakTipsPlayOver()
    {
        StartShowActivateWingPanel();
    }

    /// <summary>
    /// CommonCheck runs first; then, if the bag has fewer than PayItem of the practise material,
    /// tip 1305 is shown and the material's slot opens instead of sending USE_PROP.
    /// </summary>
    public void PractiseByPropBtnOnClick()
    {
        if (!CommonCheck())
            return;

        if (MyBag.GetItemCountByDataId(m_wingData.WinBaseData.PayItemID) < m_wingData.WinBaseData.PayItem)
        {
            MessageTipManager.ShowTips(1305);
            m_levelUpPropItemCtrl.BtnOnClick();
            return;
        }
        SendPromoteMsg(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.OprType.USE_PROP);
    }

    /// <summary>
    /// Opens the shop for the practise material.
    /// </summary>
    private void ConfirmPractiseMaterialShortage()
    {
        int nCtItemCount = MyBag.GetItemCountByDataId(m_wingData.WinBaseData.PayItemID);
        ShopHelper.OpenShopBuyItemById(m_wingData.WinBaseData.PayItemID, null);
    }

    /// <summary>
    /// Acts only when a parameter is present; param[0] goes through Convert.ToInt32 and is fired
    /// multiplied by 10, so 6 becomes 60.
    /// </summary>
    private void OnShowShopPanel(bool bSucc, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
            int nUseGoldCount = Convert.ToInt32(param[0]);
            CEventManager.Instance.FireEvent<int>(EEventType.HandleRechargeRefresh, nUseGoldCount * 10);
        }
    }

    private void HideIntroTipsPanel()
    {
    }

    public void IntroBtnOnClick()
    {
        // The body text from #{1301} has literal backslash-n sequences turned into real line
        // breaks before display; #{1300} is the title.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{1301}").Replace("\\n", "\n"),StrDictionary.GetClientDictionaryString("#{1300}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Returns without touching the slot when the practise item has no Tab_CommonItem row;
    /// otherwise shows it with an owned/required count, remembers its id and toggles the shortage
    /// marker.
    /// </summary>
    private void UpdatePromoteCostItem()
    {
        Shark.Tab_CommonItem vCommonItem = null;
        int nCtItemCount = 0;
        vCommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(m_wingData.WinBaseData.PayItemID);
        if (vCommonItem == null)
        {
            return;
        }
        nCtItemCount = this.MyBag.GetItemCountByDataId(m_wingData.WinBaseData.PayItemID);
        Games.Item.CItem item = new Games.Item.CItem();
        item.ItemId = vCommonItem.Id;

        m_levelUpPropItemCtrl.SetShowGetWay(true);
        m_levelUpPropItemCtrl.ChangeItem(item);
        
        m_levelUpItemId = vCommonItem.Id;
        UIManager.SetItemNumLabelByTowColor(m_levelUpPropItemCtrl.m_ItemCount, nCtItemCount, m_wingData.WinBaseData.PayItem);
        m_levelUpItemShortage.SetActive((nCtItemCount < m_wingData.WinBaseData.PayItem));
    }

    /// <summary>
    /// Does nothing at full level or below small level 5. Otherwise it shows the break area with
    /// the current row's break item; for example, owning 2 of 3 required gives a two-colour 2/3 and
    /// the shortage marker.
    /// </summary>
    private void UpdateBreakCostItem()
    {
        Shark.Tab_CommonItem vCommonItem = null;
        int nCtItemCount = 0;
        // check params
        if ((int)m_bigLevel >= WingData.GetMaxLevel() && 
            (int)m_smallgLevel >= (int)Shark.eWingSmallLevel.eWT_Lvl_5)
        {
            return;
        }

        if (IsLocalCanBreak())
        {
            Shark.Tab_WingBase vWingBase = WingData.GetWingDataByLevel(m_bigLevel, m_smallgLevel);
            if (vWingBase != null)
            {
                m_breakBottomContainer.SetActive(true);
                vCommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vWingBase.BreakItemID);
                nCtItemCount = this.MyBag.GetItemCountByDataId(vWingBase.BreakItemID);

                Games.Item.CItem item = new Games.Item.CItem();
                item.ItemId = vCommonItem.Id;
                m_breakPropItemCtrl.SetShowGetWay(true);
                m_breakPropItemCtrl.ChangeItem(item);
                m_breakItemId = vCommonItem.Id;
                UIManager.SetItemNumLabelByTowColor(m_breakPropItemCtrl.m_ItemCount, nCtItemCount, vWingBase.BreakItem);
                m_breakItemShortage.SetActive((nCtItemCount < vWingBase.BreakItem));
            }
        }       
    }

    /// <summary>
    /// Chooses what to refresh by which panel is visible: the activation cost, the promote and
    /// break costs, or on the fantasy tab the selected wing's detail without reloading its model.
    /// </summary>
    private void UpdateCostItem()
    {
        if (m_promoteTabPanel.activeSelf)
        {
            if(m_activateKPJPanel.activeSelf)
            {
                UpdateActivateMaterial();
            }
            else
            {
                UpdatePromoteCostItem();
                UpdateBreakCostItem();
            }                     
        }
        else
        {
            ChangeWing(m_currentWingTableItem, false);
        }        
    }

    /// <summary>
    /// Rebuilds the fantasy list from the whole transmog table. Rows flagged IsShowAfterGetting are
    /// skipped until owned. Each entry is placed at -cellHeight times its index and tagged
    /// CURRENT_SHOW for the worn wing, CHANGE_SHOW for other owned wings or NOT_GET. The worn wing
    /// is selected at once; with no worn wing the first child is selected, and DelayCall later
    /// restores any saved selection.
    /// </summary>
    private void FillScrollView()
    {
        m_lstWingTableItem.Clear();
        NGUITools.DestroyChildren(m_grid.transform);
        Dictionary<int, Shark.Tab_WingTransmog> pFnTable = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetData();
        Shark.Tab_WingTransmog vTabWingTransmog = null;
        int nIdx = 0;
        bool bIsExists = false;
        foreach (KeyValuePair<int, Shark.Tab_WingTransmog> pKvp in pFnTable)
        {
            vTabWingTransmog = pKvp.Value;
			if (vTabWingTransmog.IsShowAfterGetting && m_wingData.GetWingUnit(vTabWingTransmog.ID) == null)
				continue;
            GameObject obj = NGUITools.AddChild(m_grid.gameObject, m_prfbWingTableItem, true);
            obj.transform.localPosition = new Vector3(0, -m_grid.cellHeight * nIdx);
            WingTableItem wti = this.CheckAndAddComp<WingTableItem>(obj, true, null);
            m_lstWingTableItem.Add(wti);
            wti.m_wtm = vTabWingTransmog;
            wti.Index = nIdx;
            ++nIdx;

            // WingTableItemOnClick finds the WingTableItem on the clicked object's parent, so the
            // item control's root must be a direct child of the list entry.
            UIEventListener.Get(wti.m_itemCtrl.rootObj).onClick = WingTableItemOnClick;

            //设置IconSprite
            UIManager.SetSprite(wti.m_itemCtrl.m_ItemIcon, vTabWingTransmog.IconPath);
            Shark.Tab_WingBase wingBase = Shark.DataInstance<Shark.Tab_WingBase>.Instance.GetDataById(vTabWingTransmog.UnlockID);            
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit wingUnit = m_wingData.GetWingUnit(vTabWingTransmog.ID);

            if (wingUnit != null && m_wingData.WingId == wti.m_wtm.ID)
            {
                // With no saved selection, the worn wing becomes the one DelayCall reselects.
                if (m_wingData.SelectedWingId == -1)
                {
                    m_wingData.SelectedWingId = m_wingData.WingId;
                }
                wti.State = WingTableItem.eState.CURRENT_SHOW;

                bIsExists = true;
                WingTableItemOnClick(wti.m_itemCtrl.rootObj);
            }
            else if(wingUnit != null)
            {//老翅膀,与当前翅膀不相等
                wti.m_unLockableFlag.SetActive(false);
                wti.State = WingTableItem.eState.CHANGE_SHOW;
            }
            else
            {//没解锁翅膀
                wti.State = WingTableItem.eState.NOT_GET;
                // For item-unlocked rows, the unlockable flag shows as soon as the bag holds one
                // unlock item.
                if (wti.m_wtm.UnlockType == 1)
                {//开启类型为道具
                    wti.m_unLockableFlag.SetActive(this.MyBag.GetItemCountByDataId(wti.m_wtm.UnLockItemId) >= 1);
                }
            }
        }       
        m_grid.repositionNow = true;
        m_scrollView.ResetPosition();

        if (!bIsExists && m_grid.transform.childCount > 0)
        {//没有解锁过翅膀，默认显示第一个
            WingTableItem firstWti = this.CheckAndAddComp<WingTableItem>(m_grid.transform.GetChild(0).gameObject, true, null);
            WingTableItemOnClick(firstWti.m_itemCtrl.rootObj);
        }
        //延迟定位被保存的翅膀位置
        AddAndProcessCoroutine(DelayCall());
    }


    /// <summary>
    /// Waits 0.1 seconds, then selects the saved wing, scrolls it with MoveToCenter(-152) when its
    /// Index is above 5, and clears SelectedWingId so the restore happens once.
    /// </summary>
    IEnumerator DelayCall()
    {
        yield return new WaitForSeconds(0.1f);
        if (m_wingData.SelectedWingId != -1)
        {
            WingTableItem wti = GetWingTableItem(m_wingData.SelectedWingId);
            if (wti != null)
            {
                WingTableItemOnClick(wti.m_itemCtrl.rootObj);
                ScrollviewItemFit sif = wti.rootObj.GetComponent<ScrollviewItemFit>();
                if (sif != null && wti.Index > 5)
                    sif.MoveToCenter(-152);
            }
            m_wingData.SelectedWingId = -1;
        }
    }

    /// <summary>
    /// Linear scan of the grid's children, comparing each entry's transmog ID; returns null when no
    /// child matches.
    /// </summary>
    WingTableItem GetWingTableItem(int wingId)
    {
        WingTableItem wti = null;
        for (int i = 0; i < m_grid.transform.childCount; i++)
        {
            wti = this.CheckAndAddComp<WingTableItem>(m_grid.transform.GetChild(i).gameObject, true, null);
            if (wti.m_wtm.ID == wingId)
            {
                return wti;
            }
        }
        return null;
    }

    /// <summary>
    /// Reuses one FakeObject and reinitialises it with the selected row's model, so
    /// m_currentWingTableItem must be set before showing.
    /// </summary>
    void ShowFantacyWing(bool bIsShow)
    {
        if (bIsShow)
        {
            if (m_wingShow == null)
            {
                m_wingShow = new Games.FakeObject.FakeObject();
            }
            m_wingShow.initFakeObject(m_currentWingTableItem.m_wtm.MenuFakeObjID,
                                      GameManager.gameManager.ActiveScene.FakeObjTrans,
                                      Games.GlobeDefine.GameDefine_Globe.EFakeObjType.OBJ_NGUI_MODEL, -1, -1, -1, -1,
                                      -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.OBJ_ACTIVITY_CamperTableUI);
            m_wingShow.HideWeapons();
            m_TexFakeObj.gameObject.SetActive(true);
        }
        else
        {
            if (m_wingShow != null)
            {
                m_wingShow.HideFakeObj(true);
                m_TexFakeObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Integer division by 100, then remainder by 1076000. Example: 250 / 100 = 2, and 2 % 1076000
    /// = 2, so the sprite name becomes "Wing_H_2".
    /// </summary>
    int GetWingOrderId(int nWingId)
    {
        return nWingId / 100 % 1076000;
    }

    /// <summary>
    /// Redraws the fantasy tab's right side for one entry: name sprite, optional model reload,
    /// buttons and lock, unlock info, then either the description (UnlockType 1) or property rows
    /// with combat power. A null entry is ignored.
    /// </summary>
    void ChangeWing(WingTableItem wti, bool bUpdateModel)
    {
        if (wti == null)
        {
            return;
        }
        m_fantacyWingNameSprite.spriteName = "Wing_H_" + GetWingOrderId(wti.m_wtm.ID);
        if (bUpdateModel)
        {
            ShowFantacyWing(true);
        }
        SetShowBtnState(wti.State != WingTableItem.eState.NOT_GET);
        m_lockSprite.SetActive(wti.State == WingTableItem.eState.NOT_GET);
        if (m_wingData.GetWingUnit(wti.m_wtm.ID) == null)
        {
            m_fashionUnlock.SetActive(true);
            m_fanUnLock.SetActive(true);
            SetUnLockInfo(wti);
        }
        else
        {
	        m_fashionUnlock.SetActive(false);
	        m_fanUnLock.SetActive(false);
            // Owned wings of UnlockType 0 still show unlock info when the player's base row ID is
            // below the row's UnlockID, or when WingLevel is 0; other owned wings hide both owned
            // and not-owned containers.
            if (wti.m_wtm.UnlockType == 0 && 
                m_wingData.WinBaseData.ID < wti.m_wtm.UnlockID)
            {//翅膀进阶
                SetUnLockInfo(wti);
            }
            else if (wti.m_wtm.UnlockType == 0 && wti.m_wtm.WingLevel == 0)//WingLevel0在翅膀表写死，为活动翅膀，自动解锁
            {
                SetUnLockInfo(wti);
            }
            else
            {
                m_notOwnedWingContainer.SetActive(false);
                m_ownedWingContainer.SetActive(false);
            }
        }
        m_fashionDescContainer.SetActive(wti.m_wtm.UnlockType == 1);
        m_fanPropertyContainer.SetActive(!m_fashionDescContainer.activeSelf);
        if (m_fashionDescContainer.activeSelf)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Remove(0, strBuilder.Length);
            strBuilder.Append("#{").Append(wti.m_wtm.DescribeID).Append("}");
            m_wingDescriptionLabel.text = StrDictionary.GetClientDictionaryString(strBuilder.ToString(), new object[0]);
            strBuilder = null;
            // The get-way and permanent labels are moved to different heights depending on whether
            // the description or the property rows are shown.
            m_getWayContentLabel.transform.localPosition = new Vector3(m_getWayContentLabel.transform.localPosition.x, -15f);
            m_permanentLabel.transform.localPosition = new Vector3(m_permanentLabel.transform.localPosition.x, -12f);
        }
        else
        {
            m_getWayContentLabel.transform.localPosition = new Vector3(m_getWayContentLabel.transform.localPosition.x, -134f);
            m_permanentLabel.transform.localPosition = new Vector3(m_permanentLabel.transform.localPosition.x, -131f);
            Shark.Tab_WingBase curWing = null;
            Shark.Tab_WingBase next = null;
            // next stays null unless GetWingBaseByLevel assigns it, so the property rows show
            // increases only in that case.
            curWing = GetWingBaseByLevel(wti.m_wtm.WingLevel, ref next);
            SetProperty(curWing, next, m_fanPropertyGrid, wti.m_wtm);
            m_fanCombatLabel.text = CalcCombatPower(curWing).ToString();
        }

        // The unlock red point mirrors the entry's unlockable flag.
        m_unlockRedPoint.SetActive(wti.m_unLockableFlag.activeSelf);
    }

    /// <summary>
    /// 没有解锁的翅膀的翅膀显示状态
    /// </summary>
    /// <param name="vWingTableItem"></param>
    private void SetUnLockInfo(WingTableItem vWingTableItem)
    {
        if (vWingTableItem == null)
        {
            return;
        }
        // Wings with a nonzero WingLevel or UnlockType show a requirement: UnlockType 0 shows the
        // get-way text naming the required base row through #{1429}, others show the unlock item
        // slot instead.
        if (vWingTableItem.m_wtm.WingLevel != 0 || vWingTableItem.m_wtm.UnlockType != 0)
        {//非临时翅膀
            StringBuilder strBuilder = new StringBuilder();
            m_notOwnedWingContainer.SetActive(true);
            Games.Item.CItem item = new Games.Item.CItem();
            item.ItemId = vWingTableItem.m_wtm.UnLockItemId;
            m_unLockItemCtrl.ChangeItem(item);
            m_unLockItemCtrl.SetShowGetWay(true);
            m_getWayContentLabel.gameObject.SetActive(vWingTableItem.m_wtm.UnlockType == 0);
            m_unLockItemCtrl.rootObj.SetActive(!m_getWayContentLabel.gameObject.activeSelf);

            int nItemCount = MyBag.GetItemCountByDataId(vWingTableItem.m_wtm.UnLockItemId);

            // The requirement is one item, so owning zero shows the shortage marker and a
            // two-colour 0/1.
            UIManager.SetItemNumLabelByTowColor(m_unLockItemCtrl.m_ItemCount, nItemCount, 1);
            m_unLockItemShortage.SetActive(nItemCount < 1);


            Shark.Tab_WingBase wingBase =
                   Shark.DataInstance<Shark.Tab_WingBase>.Instance.GetDataById(vWingTableItem.m_wtm.UnlockID);

            if (wingBase != null)
            {
                m_getWayContentLabel.text = StrDictionary.GetClientDictionaryString("#{1429}", wingBase.Name);
            }

            m_ownedWingContainer.SetActive(false);
        }
        else
        { //活动翅膀
            // Activity wings (UnlockType 0 with WingLevel 0) show the not-owned container with
            // neither the get-way text nor the item slot.
            m_getWayContentLabel.gameObject.SetActive(false);
            m_unLockItemCtrl.rootObj.SetActive(false);
            m_ownedWingContainer.SetActive(false);
            m_notOwnedWingContainer.SetActive(true);
        }
    }


    /// <summary>
    /// 翅膀列表item点击事件，刷新右边翅膀信息
    /// </summary>
    /// <param name="go"></param>
    void WingTableItemOnClick(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // The clicked object is the item control's root; the WingTableItem lives on its parent.
        WingTableItem wingTableItem = this.CheckAndAddComp<WingTableItem>(go.transform.parent.gameObject, true, null);
        // Clicking the already-selected entry is ignored, so its model is not reloaded.
        if (m_currentWingTableItem != null && m_currentWingTableItem == wingTableItem)
        {
            return;
        }

        if (m_currentWingTableItem != null)
        {
            m_currentWingTableItem.Selected = false;
        }

        m_currentWingTableItem = wingTableItem;
        m_currentWingTableItem.Selected = true;

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Sound.eSoundType.SoundType_22003);
        ChangeWing(m_currentWingTableItem, true);
    }

    /// <summary>
    /// Fills rows 0 to 6 of the grid with name, current value and a "+" increase: three attributes,
    /// FlySpeed, QuickenFlySpeed, WingPowerMax and, on the fantasy grid only, AvatarExp.
    /// vCurrWingBase must not be null and the grid needs enough children. Increases appear only
    /// when a next row exists and the difference is positive; for example Attribute0Value 120 with
    /// next 150 shows "+30".
    /// </summary>
    void SetProperty(Shark.Tab_WingBase vCurrWingBase, Shark.Tab_WingBase vNextWingBase, UIGrid vGridContainer, Shark.Tab_WingTransmog vWingTrans = null)
    {
        
            WingPropertyLine w = null;
            string strName = string.Empty;
            string strValue = string.Empty;
            string strAdded = string.Empty;
            StrDictionary.GetClientDictionaryString("#{1312}");
            int addedValue = 0;

            for (int i = 0; i < 7; ++i)
            {
                if (i == 6 && vGridContainer != m_fanPropertyGrid)
                    continue;
                strName = string.Empty;
                strValue = string.Empty;
                strAdded = string.Empty;
                w = this.CheckAndAddComp<WingPropertyLine>(vGridContainer.transform.GetChild(i).gameObject, true, null);
                switch (i)
                {
                    case 0:
                        strName = UIManager.GetAttrNameById(vCurrWingBase.Attribute0ID);
                        strValue = UIManager.GetAttrValueTxt(vCurrWingBase.Attribute0Value, (Shark.EPropertyType)vCurrWingBase.Attribute0ID);
                        if (vNextWingBase != null)
                        {
                            addedValue = vNextWingBase.Attribute0Value - vCurrWingBase.Attribute0Value;
                            if (addedValue > 0)
                            {
                                strAdded = "+" + UIManager.GetAttrValueTxt(addedValue, (Shark.EPropertyType)vCurrWingBase.Attribute0ID);
                            }
                        }
                        break;
                    case 1:
                        strName = UIManager.GetAttrNameById(vCurrWingBase.Attribute1ID);
                        strValue = UIManager.GetAttrValueTxt(vCurrWingBase.Attribute1Value, (Shark.EPropertyType)vCurrWingBase.Attribute1ID);
                        if (vNextWingBase != null)
                        {
                            addedValue = vNextWingBase.Attribute1Value - vCurrWingBase.Attribute1Value;
                            if (addedValue > 0)
                            {
                                strAdded = "+" + UIManager.GetAttrValueTxt(addedValue, (Shark.EPropertyType)vCurrWingBase.Attribute1ID);
                            }
                        }
                        break;
                    case 2:
                        strName = UIManager.GetAttrNameById(vCurrWingBase.Attribute2ID);
                        strValue = UIManager.GetAttrValueTxt(vCurrWingBase.Attribute2Value, (Shark.EPropertyType)vCurrWingBase.Attribute2ID);
                        if (vNextWingBase != null)
                        {
                            addedValue = vNextWingBase.Attribute2Value - vCurrWingBase.Attribute2Value;
                            if (addedValue > 0)
                            {
                                strAdded = "+" + UIManager.GetAttrValueTxt(addedValue, (Shark.EPropertyType)vCurrWingBase.Attribute2ID);
                            }
                        }
                        break;

                    case 3:
                        strName = StrDictionary.GetClientDictionaryString("#{1667111}");
                        strValue = vCurrWingBase.FlySpeed.ToString();
                        if (vNextWingBase != null)
                        {
                            // Speed differences are truncated to int, so 5.5 to 7.2 shows "+1" and
                            // a difference under 1 shows nothing.
                            addedValue = (int)(vNextWingBase.FlySpeed - vCurrWingBase.FlySpeed);
                            if (addedValue > 0)
                            {
                                strAdded = "+" + addedValue.ToString();
                            }
                        }
                        break;

                    case 4:
                        strName = StrDictionary.GetClientDictionaryString("#{1667112}");
                        strValue = vCurrWingBase.QuickenFlySpeed.ToString();
                        if (vNextWingBase != null)
                        {
                            addedValue = (int)(vNextWingBase.QuickenFlySpeed - vCurrWingBase.QuickenFlySpeed);
                            if (addedValue > 0)
                            {
                                strAdded = "+" + addedValue.ToString();
                            }
                        }
                        break;

                    case 5:
                        strName = StrDictionary.GetClientDictionaryString("#{1667113}");
                        strValue = vCurrWingBase.WingPowerMax.ToString();
                        if (vNextWingBase != null)
                        {
                            addedValue = vNextWingBase.WingPowerMax - vCurrWingBase.WingPowerMax;
                            if (addedValue > 0)
                            {
                                strAdded = "+" + addedValue.ToString();
                            }
                        }
                        break;

                    case 6:
                        strName = StrDictionary.GetClientDictionaryString("#{1667114}");
                        // Row 6 reads vWingTrans, so the fantasy grid must be given a transmog
                        // row.
                        strValue = (vWingTrans.AvatarExp).ToString();
                        break;
                    default:
                        break;
                }

                w.Init(strName, strValue, strAdded);
            }
        }

    /// <summary>
    /// nLevel is a transmog row's WingLevel. eWT_Eclosion maps to its level-0 row; a big level the
    /// player has not reached previews its level 1; the player's current big level below small
    /// level 5 returns the current row and sets the next one; any other reached level returns level
    /// 5. Example at big 3, small 2: level 3 gives (3, 2) with next (3, 3), level 2 gives (2, 5),
    /// level 4 gives (4, 1).
    /// </summary>
    Shark.Tab_WingBase GetWingBaseByLevel(int nLevel, ref Shark.Tab_WingBase vNextWingBase)
    {
        bool bHasBreak = nLevel <= (int)m_wingData.WingBigLevel ? true : false;

        if (nLevel == (int)Shark.eWingBigLevel.eWT_Eclosion)
        {
            return WingData.GetWingDataByLevel(Shark.eWingBigLevel.eWT_Eclosion, Shark.eWingSmallLevel.eWT_Lvl_0);
        }
        else if (!bHasBreak)
        {
            return WingData.GetWingDataByLevel((Shark.eWingBigLevel)nLevel,Shark.eWingSmallLevel.eWT_Lvl_1);
        }
        else
        {
            if (nLevel == (int)m_wingData.WingBigLevel && m_wingData.WingSmallLevel < Shark.eWingSmallLevel.eWT_Lvl_5)
            {
                vNextWingBase = WingData.GetWingDataByLevel((Shark.eWingBigLevel)nLevel, m_wingData.WingSmallLevel + 1);
                return WingData.GetWingDataByLevel((Shark.eWingBigLevel)nLevel, m_wingData.WingSmallLevel);
            }
            return WingData.GetWingDataByLevel((Shark.eWingBigLevel)nLevel, Shark.eWingSmallLevel.eWT_Lvl_5);
        }
    }

    /// <summary>
    /// For owned wings the change sprite is shown, with its Enable board only when the selection is
    /// not the worn wing, and the button, scale and sound components follow that board. For wings
    /// not owned the button stays active for unlocking and the unlock sprite shows, except for
    /// UnlockType 0, which hides it. Needs m_currentWingTableItem set.
    /// </summary>
    void SetShowBtnState(bool enable)
    {
        m_changeWingSprite.SetActive(enable);
        if (enable)
        {
            GameObject enableBoard = m_changeWingSprite.transform.Find("Enable").gameObject;
            enableBoard.SetActive(m_currentWingTableItem.m_wtm.ID != m_wingData.WingId);
            m_changeWingSprite.transform.Find("Disable").gameObject.SetActive(!enableBoard.activeSelf);

            if (enableBoard.activeSelf)
            {
                m_showBtn.enabled = true;
                // 按键音效
                m_showBtn.gameObject.GetComponent<UIButtonScale>().enabled = true;
                m_showBtn.gameObject.GetComponent<UIPlaySound>().enabled = true;
            }
            else
            {
                // 按键音效
                m_showBtn.enabled = false;
                m_showBtn.gameObject.GetComponent<UIButtonScale>().enabled = false;
                m_showBtn.gameObject.GetComponent<UIPlaySound>().enabled = false;
            }
        }
        else
        {
            // 按键音效
            m_showBtn.enabled = true;
            m_showBtn.gameObject.GetComponent<UIButtonScale>().enabled = true;
            m_showBtn.gameObject.GetComponent<UIPlaySound>().enabled = true;
        }

        if (!enable && m_currentWingTableItem.m_wtm.UnlockType == 0)
        {
            m_unLockWingSprite.SetActive(false);
        }
        else
        {
            m_unLockWingSprite.SetActive(!enable);
        }
    }

    /// <summary>
    /// Handler for OnFantasyWingShow: recomputes each list entry's state from current ownership
    /// without rebuilding the list, then redraws the selected entry.
    /// </summary>
    private void UpdateFantasyWingShow(int currWingId)
    {
        int itemCount = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetData().Count;
        Shark.Tab_WingTransmog wingTranse;
        for (int i = 0; i < m_grid.transform.childCount; ++i)
        {
            GameObject wingTableItem = m_grid.transform.GetChild(i).gameObject;
            WingTableItem wti = this.CheckAndAddComp<WingTableItem>(wingTableItem, true, null);

            wingTranse = wti.m_wtm;
            Shark.Tab_WingBase wingBase =
                   Shark.DataInstance<Shark.Tab_WingBase>.Instance.GetDataById(wingTranse.UnlockID);

            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit wingUnit
                = m_wingData.GetWingUnit(wingTranse.ID);

            if (wingUnit != null && m_wingData.WingId == wti.m_wtm.ID )
            {
                wti.State = WingTableItem.eState.CURRENT_SHOW;
                // An item-unlocked wing that is now worn hides its unlockable flag and the unlock
                // item slot.
                if (wti.m_wtm.UnlockType == 1)
                {
                    wti.m_unLockableFlag.SetActive(false);
                    m_unLockItemCtrl.rootObj.SetActive(false);
                }
                this.SetShowBtnState(true);
            }
            else if (wingUnit != null)
            {//老翅膀
                wti.m_unLockableFlag.SetActive(false);
                wti.State = WingTableItem.eState.CHANGE_SHOW;
            }
            else
            {
                wti.State = WingTableItem.eState.NOT_GET;
                if (wti.m_wtm.UnlockType == 1)
                {
                    wti.m_unLockableFlag.SetActive(this.MyBag.GetItemCountByDataId(wti.m_wtm.UnLockItemId) >= 1);
                }
            }
        }

        ChangeWing(m_currentWingTableItem, false);
    }

    /// <summary>
    /// Stores the panel call type sent through OnSetCallBackPanelType.
    /// </summary>
    private void SetPanelCallType(Games.GlobeDefine.GameDefine_Globe.EPanelsCallType type)
    {
        m_callType = type;
    }

    /// <summary>
    /// The mode follows the change sprite's visibility set by SetShowBtnState: type 0 wears an
    /// owned wing, and is refused with tip 1416 for NOT_GET; type 1 unlocks with the GUID of an
    /// unlock item from the bag, or shows tip 1430 and the item slot when none is found.
    /// </summary>
    public void ShowBtnOnClick()
    {
        if (m_currentWingTableItem == null)
        {
            return;
        }

        Shark.GC_DispatchEventList.CG_WingChange_Ask vWingChangeMa = new Shark.GC_DispatchEventList.CG_WingChange_Ask();
        if (m_changeWingSprite.activeSelf)
        {
            if (m_currentWingTableItem.State == WingTableItem.eState.NOT_GET)
            {
                //翅膀尚未解锁不能转换
                MessageTipManager.ShowTips(1416);
                return;
            }
            vWingChangeMa.type = 0;
        }
        else
        {
            vWingChangeMa.type = 1;
            Games.Item.CItem vUnLockItem = MyBag.GetItemByItemId(m_currentWingTableItem.m_wtm.UnLockItemId);
            if (vUnLockItem == null)
            {//材料数量不足
                MessageTipManager.ShowTips(1430);
                m_unLockItemCtrl.BtnOnClick();
                return;
            }
            vWingChangeMa.ItemGuid = (UInt64)vUnLockItem.ItemGuid;
        }

        vWingChangeMa.wingId = m_currentWingTableItem.m_wtm.ID;
        Shark.NetworkSystem.Instance.SendMessage(vWingChangeMa);
    }

    /// <summary>
    /// Handler for WING_BREAK_EFFECT; it runs the same unlock check as a level-up.
    /// </summary>
    private void PlayerBreakEffect()
    {
        CheckUnLockWingOnWingLvlUp();
    }

    /// <summary>
    /// Finds the first transmog row, in table order, of UnlockType 0 whose UnlockID equals the
    /// current base row's ID and queues it for the showcase as a level-based unlock.
    /// </summary>
    private void CheckUnLockWingOnWingLvlUp()
    {
        Dictionary<int, Shark.Tab_WingTransmog> pFnTable = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetData();

        if (pFnTable == null || pFnTable.Count == 0)
        {
            return;
        }

        Shark.Tab_WingBase wingBase = m_wingData.WinBaseData;

        if (wingBase == null)
        {
            return;
        }

        foreach (KeyValuePair<int, Shark.Tab_WingTransmog> pKvp in pFnTable)
        {
            if (pKvp.Value.UnlockType == 0 && pKvp.Value.UnlockID == wingBase.ID)
            {//自动解锁翅膀
                EnqueueActivateWing(pKvp.Value.ID, false);
                break;
            }
        }

    }


    /// <summary>
    /// The flag is overwritten for every enqueued id, so it reflects the most recent source, and it
    /// decides whether confirming closes the whole panel.
    /// </summary>
    private void EnqueueActivateWing(int nWingId, bool bIsPropUnLock)
    {
        m_bIsPropUnLock = bIsPropUnLock;
        m_showActivateQueue.Enqueue(nWingId);
        StartShowActivateWingPanel();
    }

    /// <summary>
    /// Dequeues only when no showcase is open; otherwise, or with an empty queue, it calls
    /// PlayBreakTipsEffect.
    /// </summary>
    private void StartShowActivateWingPanel()
    {
        if (!m_isOnShowActivateWing && m_showActivateQueue.Count > 0)
        {
            m_isOnShowActivateWing = true;
            ShowActivateWingPanel(m_showActivateQueue.Dequeue());
        }
        else
        {
            PlayBreakTipsEffect();
        }
    }

    /// <summary>
    /// Countdown that updates the label from #{11173} every second and then confirms. Example:
    /// WaitTime 3 shows 3, 2, 1, 0, then calls ConfirmWingBtnOnClick.
    /// </summary>
    IEnumerator AutoClickAfterWait(int WaitTime)
    {
        m_timeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11173}", WaitTime);
        int LeftTime = WaitTime;
        for (int i = 0; i < WaitTime; i++)
        {
            yield return new WaitForSeconds(1.0f);
            LeftTime = LeftTime - 1;
            m_timeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11173}", LeftTime);
        }
        ConfirmWingBtnOnClick();
    }

    /// <summary>
    /// True when the latest showcase came from an item unlock; Start then hides the tab panels and
    /// ConfirmWingBtnOnClick closes the whole panel.
    /// </summary>
    private bool m_bIsPropUnLock = false;
    /// <summary>
    /// Also registered directly on OnPromoteWingShown, which reaches it without the queue. It locks
    /// the list, shows the char-wing model and texts, creates the two effects only when their mount
    /// points are empty, suppresses achievement popups until confirmation, and closes
    /// ActivityWingPanel if it is open.
    /// </summary>
    private void ShowActivateWingPanel(int nWingId)
    {
        Shark.Tab_WingTransmog vWingTransmog = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetDataById(nWingId);
        SetScrollViewEnable(false);

        if (vWingTransmog != null)
        {
            Shark.Tab_CharWing vCharWing = Shark.DataInstance<Shark.Tab_CharWing>.Instance.GetDataById(vWingTransmog.CharWingID);
            if (vCharWing == null)
            {
                return;
            }

            m_activeModel.ShowUIModel(vCharWing.MountModel, vCharWing.UIModel, -1);
            m_activateWingPanel.SetActive(true);
            GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = true;

            m_unlockWingNameLabel.text = vWingTransmog.Name;
            m_unlockWingDescLabel.text = StrDictionary.GetClientDictionaryString("#{" + vWingTransmog.UnlockWingDesStrID.ToString() + "}");

            StringBuilder strBuilder = new StringBuilder();
            if (m_activateEffectPoint.transform.childCount <= 0)
            {
                strBuilder.Remove(0, strBuilder.Length);
                strBuilder.Append("UIEffect/").Append(EFFECT_NAME_ACTIVATE);
                EffectManager.Instance.CreateEffect(strBuilder.ToString(), m_activateEffectPoint, 0,
                    EFFECT_NAME_ACTIVATE);
            }

            if (m_redrawBtnEffectPoint.transform.childCount <= 0)
            {
                strBuilder.Remove(0, strBuilder.Length);
                strBuilder.Append("UIEffect/");
                strBuilder.Append(EFFECT_NAME_REDRAW);
                EffectManager.Instance.CreateEffect(strBuilder.ToString(), m_redrawBtnEffectPoint.gameObject, 0,
                    EFFECT_NAME_REDRAW);
            }

            GameManager.gameManager.SoundManager.PlaySoundEffect((int)Sound.eSoundType.SoundType_22024);

            if (UIManager.GetUIByUIInfo(UIInfo.ActivityWingPanel) != null)
            {
                UIManager.CloseUI(UIInfo.ActivityWingPanel);
            }
        }
    }

    public void GetWayBtnOnClick()
    {
    }

    /// <summary>
    /// When the hint is on but the wing is fully levelled, nothing changes. Otherwise the tab point
    /// follows isShow and exactly one sub-point follows CheckWingBreakBtnHint by cached level:
    /// activate at (0, 0), promote below small level 5, break at 5 or more; the break point is
    /// otherwise switched off.
    /// </summary>
    private void ShowWingRedPoint(bool isShow)
    {
        
        if (isShow && m_wingData.IsAllFullLevel())
        {
            return;
        }

        m_tabKPJRedPoint.SetActive(isShow);
        if((int)m_bigLevel == 0 && (int)m_smallgLevel == 0)
        {
            m_activateRedPoint.SetActive(m_wingData.CheckWingBreakBtnHint());
        }
        else if ((int)m_smallgLevel < 5)
        {
            m_promoteRedPoint.SetActive(m_wingData.CheckWingBreakBtnHint());
        }

        if ((int)m_smallgLevel >= 5)
        {
            m_breakRedPoint.SetActive(m_wingData.CheckWingBreakBtnHint());
        }
        else
        {
            m_breakRedPoint.SetActive(false);
        }
    }

    public void GotoShiZhuangBtnOnClick()
    {
        // Opens the fitting UI for the selected entry, so a selection must exist.
        Singleton<FittingManager>.Instance.ShowFittingUI(m_currentWingTableItem.m_wtm.ID);
    }

    /// <summary>
    /// Turns scrolling and every entry's collider on or off together, so clicks cannot change the
    /// selection while a showcase is open; each entry root needs a Collider.
    /// </summary>
    void SetScrollViewEnable(bool bEnable)
    {
        m_scrollView.enabled = bEnable;
        {
            int itemCount = m_lstWingTableItem.Count;
            for (int i = 0; i < itemCount; ++i)
            {
                m_lstWingTableItem[i].m_itemCtrl.rootObj.GetComponent<Collider>().enabled = bEnable;
            }
        }
    }

    /// <summary>
    /// After an item unlock the whole panel closes. Otherwise the owned-wing list is rebuilt, the
    /// list is unlocked, the showcase is closed and its flag cleared before
    /// StartShowActivateWingPanel, which may open the next queued wing at once; the tab's model is
    /// shown again only if none was opened.
    /// </summary>
    public void ConfirmWingBtnOnClick()
    {

        if (m_bIsPropUnLock)
        {
            UIManager.CloseUI(UIInfo.WingPanel);
        }
        else
        {
            m_onShowWingIdList = GetWingList();
            SetScrollViewEnable(true);
            m_activateWingPanel.SetActive(false);
            GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = false;
            m_isOnShowActivateWing = false;
            StartShowActivateWingPanel();

            if (m_currentTabIndex == TabType.LevelUpTab)
            {

                if (!m_isOnShowActivateWing)
                {
                    int nWingId = GetWingIdByBigLevel((int)m_bigLevel);
                    ShowKPJWing(true, nWingId);
                    CheckRightArrowVisible(nWingId);
                }

            }
            else
            {
                if (!m_isOnShowActivateWing)
                {
                    ShowFantacyWing(true);
                }
            }
        }
    }

    /// <summary>
    /// Owned wings come first in table order, then the first unowned row as a single preview,
    /// skipping WingLevel -1 rows in both passes. Example: rows A owned, B not, C owned, D not give
    /// [A, C, B].
    /// </summary>
    List<int> GetWingList()
    {
        Dictionary<int, Shark.Tab_WingTransmog> pFnTable = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetData();
        List<int> wingIdList = new List<int>();
        foreach (KeyValuePair<int, Shark.Tab_WingTransmog> pKvp in pFnTable)
        {
            if (pKvp.Value.WingLevel != -1)
            {
                if (m_wingData.GetWingUnit(pKvp.Value.ID) != null)
                {
                    wingIdList.Add(pKvp.Value.ID);
                }
            }
        }

        foreach (KeyValuePair<int, Shark.Tab_WingTransmog> pKvp in pFnTable)
        {
            if (pKvp.Value.WingLevel != -1)
            {
                if (m_wingData.GetWingUnit(pKvp.Value.ID) == null)
                {
                    wingIdList.Add(pKvp.Value.ID);
                    break;
                }
            }
        }

        return wingIdList;
    }

    /// <summary>
    /// Stops at the first entry or an empty list, otherwise steps back one and shows that wing.
    /// </summary>
    public void LeftArrowBtnOnClick()
    {
        if (m_currentWingIdIndex <= 0)
        {
            return;
        }

        if (m_onShowWingIdList.Count <= 0)
        {
            return;
        }

        --m_currentWingIdIndex;

        int nWingId = m_onShowWingIdList[m_currentWingIdIndex];
        ShowKPJWing(true, nWingId);
        CheckRightArrowVisible(nWingId);
    }

    /// <summary>
    /// The left arrow hides only at index 0. An unowned wing, which GetWingList places last, hides
    /// the right arrow and shows the not-activated sprite; an owned wing shows the right arrow
    /// unless it is the last entry.
    /// </summary>
    private void CheckRightArrowVisible(int nWingId)
    {
        m_leftArrowBtn.SetActive(m_currentWingIdIndex != 0);

        if (m_wingData.GetWingUnit(nWingId) == null)
        {
            m_rightArrowBtn.SetActive(false);
            m_unActivatedSprite.SetActive(true);
        }
        else
        {
            m_unActivatedSprite.SetActive(false);
            if (m_currentWingIdIndex == m_onShowWingIdList.Count - 1)
            {
                m_rightArrowBtn.SetActive(false);
            }
            else
            {
                m_rightArrowBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rejects an index of -1, an empty list or the last position before stepping forward.
    /// </summary>
    public void RightArrowBtnOnClick()
    {
        if (m_currentWingIdIndex < 0)
        {
            return;
        }

        if (m_onShowWingIdList.Count <= 0)
        {
            return;
        }

        if (m_currentWingIdIndex >= m_onShowWingIdList.Count - 1)
        {
            return;
        }

        ++m_currentWingIdIndex;

        int nWingId = m_onShowWingIdList[m_currentWingIdIndex];
        ShowKPJWing(true, nWingId);
        CheckRightArrowVisible(nWingId);
    }

    /// <summary>
    /// Handler for CheckFantacyWingRedPoint; it also refreshes entry states when the fantasy tab is
    /// open with a selection.
    /// </summary>
    private void ShowFantacyWingTabWingRedPoint(bool bShow)
    {
        m_tabFanWingRedPoint.SetActive(bShow);
        if(m_currentTabIndex == TabType.FantasyWingTab && m_currentWingTableItem != null)
        {
            UpdateFantasyWingShow(m_currentWingTableItem.m_wtm.ID);
        }
        
    }

    /// <summary>
    /// Reads the list at m_currentWingIdIndex, so that index must be valid; the text comes from the
    /// "#{" + KPJDesStrID + "}" key and the popup opens with a fade-and-scale animation.
    /// </summary>
    public void ShowKPJDesctionBtnOnClick()
    {
        Shark.Tab_WingTransmog vWingTrans = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetDataById(m_onShowWingIdList[m_currentWingIdIndex]);
        if (vWingTrans == null)
        {
            return;
        }
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("#{").Append(vWingTrans.KPJDesStrID).Append("}");
        m_kpjDescLabel.text = StrDictionary.GetClientDictionaryString(strBuilder.ToString());
        m_kpjTitleLabel.text = vWingTrans.Name;
        UIAnimationUtil.AddPopUIAnimation((int)UIAnimationUtil.UIPopAniamtionType.FadeAndScale, m_kpjDesctionPanel);        
    }

    /// <summary>
    /// Plays the close animation; the popup is deactivated in its completion callback.
    /// </summary>
    public void KPJDesctionCloseBtnOnClick()
    {
        UIAnimationUtil.CommonCloseUI(m_kpjDesctionPanel, OnCloseKPJDescPanelFinished);
    }

    private void OnCloseKPJDescPanelFinished()
    {
        m_kpjDesctionPanel.SetActive(false);
    }

    /// <summary>
    /// 关联消息监听,当WingPanel在界面上出现的时候相关联的消息进行监听
    /// </summary>
    /// <param name="str">需要效验的UI面板的名称</param>
    private void HandleOnEnable(string str)
    {
        // Proceeds only when IsEqualObjName accepts the name. Every registration below must be
        // mirrored in HandleOnDisable with the same generic signature, or the listener stays
        // attached.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<Shark.eWingBigLevel, Shark.eWingSmallLevel, int>(EEventType.OnWingPromoted, UpdatePromoteProgress);
        CEventManager.Instance.RegisterEvent<Shark.eWingBigLevel, Shark.eWingSmallLevel, bool>(EEventType.OnWingLevelChanged, UpdateLevel);
        CEventManager.Instance.RegisterEvent(EEventType.OnWingtableItemNumberChange, UpdateCostItem);
        CEventManager.Instance.RegisterEvent<Games.GlobeDefine.GameDefine_Globe.EPanelsCallType>(EEventType.OnSetCallBackPanelType, SetPanelCallType);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnFantasyWingShow, UpdateFantasyWingShow);
        
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnItemCountChange, UpdateBreakBtnState);

        // 突破特效展示
        CEventManager.Instance.RegisterEvent(EEventType.WING_BREAK_EFFECT, PlayerBreakEffect);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnPromoteWingShown, ShowActivateWingPanel);

        CEventManager.Instance.RegisterEvent(EEventType.WingLvlUp , CheckUnLockWingOnWingLvlUp);

        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.Quest_ActivateWing, EnqueueActivateWing);


        CEventManager.Instance.RegisterEvent<bool>(EEventType.CheckWingRedPoint, ShowWingRedPoint);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.CheckFantacyWingRedPoint, ShowFantacyWingTabWingRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.OnWingPanelClosed, ChangeShader);

        // Re-shows preview models kept from an earlier opening; both are null on the first Awake.
        if (m_wingShow != null)
        {
            m_wingShow.ShowFakeObj();
        }

        if (m_nowWingShow != null)
        {
            m_nowWingShow.ShowFakeObj();
        }
    }

    /// <summary>
    /// 相关联的消息取消监听,当WingPanel从界面上隐藏的时候与之相关的消息监听取消
    /// </summary>
    /// <param name="str">需要效验的UI面板的名称</param>
    private void HandleOnDisable(string str)
    {
        // Proceeds only when IsEqualObjName accepts the name; it removes the listeners, effect
        // groups and preview models and re-enables achievement popups.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<Shark.eWingBigLevel, Shark.eWingSmallLevel, int>(EEventType.OnWingPromoted, UpdatePromoteProgress);
        CEventManager.Instance.UnRegisterEvent<Shark.eWingBigLevel, Shark.eWingSmallLevel, bool>(EEventType.OnWingLevelChanged, UpdateLevel);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnWingtableItemNumberChange, UpdateCostItem);
        CEventManager.Instance.UnRegisterEvent<Games.GlobeDefine.GameDefine_Globe.EPanelsCallType>(EEventType.OnSetCallBackPanelType, SetPanelCallType);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnFantasyWingShow, UpdateFantasyWingShow);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnItemCountChange, UpdateBreakBtnState);
        CEventManager.Instance.UnRegisterEvent(EEventType.WING_BREAK_EFFECT, PlayerBreakEffect);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnPromoteWingShown, ShowActivateWingPanel);

        CEventManager.Instance.UnRegisterEvent(EEventType.WingLvlUp, CheckUnLockWingOnWingLvlUp);

        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.Quest_ActivateWing, EnqueueActivateWing);


        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.CheckWingRedPoint, ShowWingRedPoint);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.CheckFantacyWingRedPoint, ShowFantacyWingTabWingRedPoint);

        CEventManager.Instance.UnRegisterEvent(EEventType.OnWingPanelClosed, ChangeShader);

        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);

        // Without the close button the saved selection survives, so the next FillScrollView can
        // restore it through DelayCall.
        if (m_isCloseByCloseBtn)
        {
            m_wingData.SelectedWingId = -1;
        }
        if (m_wingShow != null)
        {
            m_wingShow.HideFakeObj(false);
        }

        if (m_nowWingShow != null)
        {
            m_nowWingShow.HideFakeObj(false);
        }
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = false;

        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_BG);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_STAR);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ACTIVATE);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_REDRAW);
    }

    /// <summary>
    /// Every frame it keeps both preview models animating and updates their fake objects.
    /// </summary>
    public override void Update()
    {
        UpdateAnimation();
        if (m_wingShow != null)
        {
            m_wingShow.Update();
        }

        if (m_nowWingShow != null)
        {
            m_nowWingShow.Update();
        }
    }

    /// <summary>
    /// Hides both preview models and clears and drops the showcase queue.
    /// </summary>
    void OnDestroy()
    {
        if (m_wingShow != null)
        {
            m_wingShow.HideFakeObj(true);
        }

        if (m_nowWingShow != null)
        {
            m_nowWingShow.HideFakeObj(true);
        }

        m_showActivateQueue.Clear();
        m_showActivateQueue = null;
    }

    /// <summary>
    /// Looks for an Animation under the "Bip001" child of the model's animation transform and
    /// stores it through the ref argument; whenever that wing animation is not playing, the wing
    /// idle clip and the body's GirlBornClipName restart together.
    /// </summary>
    private void PlayWingAnim(Games.FakeObject.FakeObject vFakeObj, ref Animation vWingAnimation, ref Animation vGirlAnimation, string sActionName)
    {
        if (vFakeObj != null && vFakeObj.ObjAnim != null)
        {
            if (vWingAnimation == null)
            {
                Transform bone_00 = vFakeObj.ObjAnim.AnimLogic.Animation.transform.Find("Bip001");
                if (bone_00 != null)
                {
                    vWingAnimation = bone_00.GetComponentInChildren<Animation>();
                }
            }

            if (vWingAnimation != null)
            {
                if (!vWingAnimation.isPlaying)
                {
                    vWingAnimation.Play(WingIdleClipName);
                    vFakeObj.ObjAnim.AnimLogic.Animation.Play(GirlBornClipName);
                }
            }
        }
    }

    private void UpdateAnimation()
    {
        PlayWingAnim(m_nowWingShow, ref m_nowAnimation, ref m_nowGirlAnimation, WingIdleClipName);
        PlayWingAnim(m_wingShow, ref m_wingAnimation, ref m_wingGirlAnimation, WingIdleClipName);
    }

    /// <summary>
    /// Handler for OnWingPanelClosed: hides the preview texture of whichever tab panel is active.
    /// </summary>
    private void ChangeShader()
    {
        if(m_fantasyWingTabPanel.gameObject.activeSelf)
        {
            m_TexFakeObj.gameObject.SetActive(false);
        }
        if(m_promoteTabPanel.gameObject.activeSelf)
        {
            m_nowTexFakeObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Listeners are removed first, through HandleOnDisable with the root name, then OnDestroy
    /// hides the models, and finally the UI references are cleared.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
		OnDestroy ();
        m_star1 = null;
        m_star2 = null;
        m_star3 = null;
        m_star4 = null;
        m_star5 = null;
        m_starEffect1 = null;
        m_starEffect2 = null;
        m_starEffect3 = null;
        m_starEffect4 = null;
        m_starEffect5 = null;
        m_fantacyWingNameSprite = null;
        m_nowWingNameSprite = null;
        m_leftArrowBtn = null;
        m_rightArrowBtn = null;
        m_unActivatedSprite = null;
        m_nowTexFakeObj = null;
            m_kpjDesctionPanel = null;
    m_kpjDescLabel = null;

    m_activateCombatLabel = null;
    m_kpjCombatLabel = null;
    m_fanCombatLabel = null;

    m_fashionDescContainer = null;
    m_fanPropertyContainer = null;

    m_timeLabel = null;
    m_kpjTitleLabel = null;

    m_TexFakeObj = null;

    m_activeModel = null;

    m_getWayContentLabel = null;
    m_showBtn = null;
    
    m_normalBreakBtn = null;

    m_wingDescriptionLabel = null;
    m_ownedWingContainer = null;
    m_notOwnedWingContainer = null;
    m_permanentLabel = null;
    m_notPermanentContainer = null;
    m_leftTimeLabel = null;
    m_GoldItem = null;
    m_ParentForGoldItem = null;

    m_breakPropItemCtrl = null;
    m_breakItemShortage = null;

    m_promotePanel = null;

    m_breakBottomContainer = null;
    m_promoteBottomContainer = null;

    m_promoteTabPanel = null;
    m_fantasyWingTabPanel = null;

    m_scrollView = null;
    m_grid = null;
    m_prfbWingTableItem = null;

    m_effectContainer = null;

    RightTabBtns = null;
    m_lockSprite = null;

    m_breakRedPoint = null;
        m_activateRedPoint = null;
        m_promoteRedPoint = null;
        m_tabKPJRedPoint = null;
    m_unlockRedPoint = null;
    m_tabFanWingRedPoint = null;

    m_levelUpItemShortage = null;

    m_bigLevelSprite = null;

        m_activateWingPanel = null;
        m_activateKPJPanel = null;
        m_activatePropertyGrid = null;
        m_activateItemCtrl = null;
        m_activateItemShortage = null;

    m_unLockItemCtrl = null;
    m_unLockItemShortage = null;

    m_changeWingSprite = null;
    m_unLockWingSprite = null;

    m_getWayBtn = null;


    m_bgTexture = null;

    m_bgEffectPoint = null;
            m_activateEffectPoint = null;
            m_redrawBtnEffectPoint = null;

            m_fanPropertyGrid = null;
    m_fashionUnlock = null;
    m_fanUnLock = null;
            m_unlockWingNameLabel = null;
            m_unlockWingDescLabel = null;
            m_CombatEffectRoot = null;
            m_LockCombatEffectRoot = null;
            m_disableBreakBtn = null;
    }
}
