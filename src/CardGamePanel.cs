/*
 * Runs the card game panel: a card collection tab, a star picture chapter tab, a JiFen shop tab
 * and a card packet shop tab, each shown by switching sub-panels inside one root object. Awake
 * binds every widget by its index in the attribute list, wires the buttons, calls Start itself,
 * and registers the data event handlers through HandleOnEnable; HandleOnDisable and Dispose remove
 * them again. Player actions send network messages, and the replies come back as CEventManager
 * events that update labels, counts, shop slots or the packet result grid. The static
 * m_currentTabIndex is the shared state that decides which tab's handlers act. The card list,
 * break counts and score totals live in ListCardInfo entries and counters that the render, break
 * and update methods all read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Games.GlobeDefine;
using ixlavo.hotfix;
using Games.LogicObj;
using Games.Item;

/// <summary>
/// Relies on rootObj, rootTransform, GetAttrList and CheckAndAddComp, which this class uses but
/// does not define.
/// </summary>
public class CardGamePanel : ComponentBase
{
    //----------------------------------------------
    // Common GameObjects
    public GameObject m_mainPlanel;
    /// <summary>
    /// SetAttributes overwrites the public widget fields in this group by index during Awake, so
    /// values set on the component are replaced; Dispose sets them back to null.
    /// </summary>
    public UIScrollView m_newCardScrollView;
    public UICustomWrapContent m_wrapContent;
    public GameObject RightTabBtns;
    public UIScrollView m_starPictureScrollView;
    public UIGrid m_starPictureGrid;
    public GameObject m_prfbChapterTableItem;
    public GameObject m_cardPanel;
    public GameObject m_starPicturePanel;
    public GameObject m_chapterDetailPanel;
    public GameObject m_cardTipsPanel;
    public GameObject m_batchBreakButton;
    public GameObject m_cancleBreakButton;
    public GameObject m_confirmBreakButton;
    public GameObject m_filterContainer;
    public UILabel m_scoreLabel;
    public UIToggle m_toggleBtn;
    public GameObject m_singleKindCardBreakPanel;
    public CardCompoundDialog m_CardCompoundPanel;
    public UILabel m_breakCardTipsLabel;
    public GameObject m_scoreContainer;
    public GameObject m_canLightenRedPoint;
    public GameObject m_leftArrow;
    public GameObject m_rightArrow;
    public SpringPanel m_springPanel;
    public UIAttributePage RightTabAttributePage;
    public GameObject m_cardWholeMask;
    public GameObject m_GoldItem;
    public GameObject m_TianJiaoParentForGoldItem;
    public GameObject m_JiFenParentForGoldItem;
    public GameObject m_CardPacketParentForGoldItem;

    /// <summary>
    /// The numeric values are what SwitchTab receives as an int, both from Start and from the
    /// OnSwitchCardGameTab event, so CardTab is 0 and CardPacketTab is 3. GetTabType returns
    /// InvalidTab for a page name it does not know.
    /// </summary>
    public enum TabType
    {
        InvalidTab = -1,
        CardTab,
        StarPictureTab,
        JiFenTab,
        CardPacketTab
    }

    /// <summary>
    /// Set by InitCardPacket once the packet table rows and their labels are cached, so later
    /// visits to the packet tab skip that work. InitVariables clears it.
    /// </summary>
    private bool m_bIsInitedCardPacketShop = false;
    /// <summary>
    /// Both are taken from the player data pool in Awake. m_money is the balance source for every
    /// affordability check in the shop and packet tabs.
    /// </summary>
    private Games.Item.CItemContainer m_backPack;
    private PlayerData.MONEY m_money;

    //Data
    private Shark.Tab_CardShop m_oneJiFenCardPacketData;
    /// <summary>
    /// InitCardPacket fills these four from card shop table ids 1 to 4. Only ids 1 to 3 have labels
    /// in the packet tab; id 4 is used only for the JiFen continue-ten price and purchase.
    /// </summary>
    private Shark.Tab_CardShop m_tenJiFenCardPacketData;
    private Shark.Tab_CardShop m_oneTuHaoCardPacketData;
    private Shark.Tab_CardShop m_tenTuHaoCardPacketData;

    //----------------------------------------------
    //RightTabAttributePage-TabPanel-JiFenTab
    public GameObject m_jiFenShopPanel;
    /// <summary>
    /// JiFen shop widgets. UpdateRefreshInfo fills them when the shop goods reply arrives, and
    /// SendRequestShopItemsMsg hides the content until then.
    /// </summary>
    public GameObject m_refreshInfoContainer;
    public UILabel m_refreshTimeLabel;
    public GameObject m_handRefreshContainer;
    public UISprite m_refreshMoneyIcon;
    public UILabel m_refreshMoneyNeedLabel;
    public GameObject m_refreshBtn;
    public UIGrid m_refreshCardGrd;

    //----------------------------------------------
    //JiFenTab-Panel-JiFenConfirmBuyPanel
    public GameObject m_jiFenConfirmBuyPanel;
    /// <summary>
    /// Widgets of the JiFen confirm panel, filled by JiFenCardIconOnClck for the goods slot the
    /// player taps.
    /// </summary>
    public GameObject m_jiFenContentContainer;//ContentContainer
    public UILabel m_onRequestTipsLabel;
    public UILabel m_jiFenOwnedCardLabel;
    public UILabel m_jiFenCardDescLabel;
    public GameObject m_prfbJieFenNameLabel;
    public UIScrollView m_jiFenStarPictureScrollView;
    public UIGrid m_jiFenStarPictureGrid;
    public UILabel m_jiFenProcessLabel;
    public UILabel m_cardNameLabel;
    public UITexture m_cardTexture;
    public UISprite m_moneyIcon;
    public UILabel m_moneyNeedLabel;
    public UISprite m_cardQualityFrame;

    //RightTabAttributePage-TabPanel-CardPacketTab
    public GameObject m_cardPacketShopPanel;
    /// <summary>
    /// The result panel opens over the packet shop after a purchase reply and lists the cards
    /// received.
    /// </summary>
    public GameObject m_cardPacketResultPanel;

    /// <summary>
    /// Suffixes 0, 1 and 2 match card shop table ids 1, 2 and 3 in InitCardPacket, and
    /// UpdateBuyCardPacketResult copies from these labels into the continue-buy buttons.
    /// </summary>
    public UILabel m_packetNameLabel_0;
    public UILabel m_packetNameLabel_1;
    public UILabel m_packetNameLabel_2;
    public UILabel m_packetPriceLabel_0;
    public UILabel m_packetPriceLabel_1;
    public UILabel m_packetPriceLabel_2;
    public UISprite m_packetMoneyIcon_0;
    public UISprite m_packetMoneyIcon_1;
    public UISprite m_packetMoneyIcon_2;

    /// <summary>
    /// The result scroll view, its panel and its grid hold one icon per distinct card received;
    /// their starting offsets are saved in Awake.
    /// </summary>
    public UIPanel m_resultScrollViewPanel;
    public UIScrollView m_resultScrollView;
    public UIGrid m_resultGrid;
    /// <summary>
    /// Suffix 1 belongs to the continue-buy-one button and suffix 2 to the continue-buy-ten button;
    /// UpdateBuyCardPacketResult fills them for the kind of packet bought last.
    /// </summary>
    public UILabel m_continueBuyPacketPriceLabel_1;
    public UILabel m_continueBuyPacketPriceLabel_2;
    public UISprite m_continueBuyPacketMoneyIcon_1;
    public UISprite m_continueBuyPacketMoneyIcon_2;
    //result Container
    private List<GameObject> m_lstFlyCardIcon;
    /// <summary>
    /// True while a result icon copy is tweening; FlyOver and ClearFlyCardIcon reset it.
    /// </summary>
    private bool m_bIsOnFlyCardIcon = false;
    /// <summary>
    /// Index used both into m_lstFlyCardIcon and into the children of m_resultGrid, since each copy
    /// is made from the grid child at the same index. ClearFlyCardIcon sets it to -1.
    /// </summary>
    private int m_nCurrentFlyIndex;

    /// <summary>
    /// Prefab cloned by PutToCardGrid for each distinct card in a packet result.
    /// </summary>
    public GameObject m_prfbFlyCardIcon;
    /// <summary>
    /// ClearFlyCardIcon disables this spring so a pending scroll of the result list stops when the
    /// result is cleared.
    /// </summary>
    public SpringPanel m_resultSpingPanel;

    public UILabel m_noCardLabel;

    /// <summary>
    /// Captured once in Awake and restored by PutToCardGrid, so each new packet result starts from
    /// the same scroll position whatever the player scrolled to before.
    /// </summary>
    private Vector2 m_initPanelClipOffset;
    private Vector3 m_initPanelLocalPos;
    private Vector3 m_scrollViewOrgPosit;

    /// <summary>
    /// Remembers which family of packet was bought last, so the continue-buy buttons and the result
    /// price labels repeat that same family.
    /// </summary>
    private enum EBuyCardPacketType
    {
        JiFen,
        TuHao_XingYu
    }
    private EBuyCardPacketType m_buyCardPacketType = EBuyCardPacketType.JiFen;

    /// <summary>
    /// Keeps the first OnFilterValueChange call silent; every later call plays the click sound.
    /// </summary>
    private bool IsFirst = true;
    /// <summary>
    /// Puts these fields back to their declared starting values at the top of Awake, before
    /// SetAttributes and any method that reads them.
    /// </summary>
    void InitVariables()
    {
        m_bIsInitedCardPacketShop = false;
        IsFirst = true;
        SMALL_ROW_COUNT = 2;
        FIVE_TABLE_ITEM_CHILD_PREFIX = "CardTableItem_";
        m_isOnStartSet = true;
        MAX_BIG_COLS_COUNT = 5;
        m_pageIndex = 0;
        POS_X_OFFSET = 0;
        m_bIsInitedJiFenPanelShop = false;
    }
    public override void Awake()
    {
        // The order matters: fields are reset first, widgets are bound by SetAttributes before
        // anything touches them, and InitFunctionOpen needs the hierarchy paths to exist.
        InitVariables();
        SetAttributes();
        InitFunctionOpen();
        m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;
        m_money = GameManager.gameManager.PlayerDataPool.Money;
        m_breakCardSum = 0;             
        m_breakCardScoreSum = 0;
        m_pageIndex = 0;
        // Holds target scroll positions queued by the arrow buttons; StartSpringMove dequeues one
        // at a time.
        m_pageIndexQueue = new Queue<Vector3>();
        // -1 is not a declared TabType-like value here, only a starting marker until
        // SetPanelCallType receives one through its event.
        m_callType = (GameDefine_Globe.EPanelsCallType)(-1);
        m_isAboutToBreak = false;
        m_cardDetailPanel = null;
        m_binit = false;
        m_isOnSpringMove = false;
        // Read after SetAttributes has bound m_scoreContainer; ShowControl offsets the score box
        // from this stored position and restores it later.
        m_scoreOrgPos = m_scoreContainer.transform.localPosition;
        m_cardGameData = GameManager.gameManager.PlayerDataPool.CardGameData;
        // Any drag by the player calls CancleSpringMove, which drops queued arrow moves so they do
        // not fight the drag.
        m_newCardScrollView.onDragStarted += OnDragStarted;
        // The helper recycles the row objects under the wrap content and calls OnRenderWrapContent
        // with a row object and its row index each time a row comes into view.
        m_wrapContentHelper = UIWrapContentHelper.Create(m_wrapContent);
        m_wrapContentHelper.SetInvertOrder(true);
        m_wrapContentHelper.OnRenderEvent = (OnRenderWrapContent);

        // Saved before any result is shown so PutToCardGrid can put the result scroll view back to
        // this exact state.
        m_initPanelClipOffset = m_resultScrollViewPanel.clipOffset;
        m_initPanelLocalPos = m_resultScrollViewPanel.cachedTransform.localPosition;
        m_scrollViewOrgPosit = m_resultScrollView.transform.localPosition;
        // Chains queued arrow moves: when one spring move ends, OnFinishedSpingMove starts the
        // next queued target.
        m_springPanel.onFinished += OnFinishedSpingMove;
        CleanLastTex();
        // With no owned cards, the toggle is forced on so the list shows every card rather than an
        // empty owned list.
        if (IsNoCard())
        {
            m_toggleBtn.value = true;
        }        
        UpdateScore(m_money.GetMoney_CardScore());
        // Called directly with the panel's own name so the data event handlers are registered now,
        // without waiting for an OnEnable event.
        HandleOnEnable(rootObj.name);
        // Start is called from here rather than left to the engine, so the first tab and the money
        // widgets are set up during Awake.
        Start();
        // From here on the handlers are re-registered or removed whenever an OnEnable or OnDisable
        // event names this panel.
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }
    

    //-----------------------------------------------------------------
    void SetAttributes()
    {
        // Each index must match the order of the attribute list built for this prefab. A shifted
        // entry binds the wrong object, and GetComponent then returns null for the typed fields.
        var attrList = GetAttrList();
        //MainPanel================        
        m_mainPlanel = attrList.m_lstGameObj[0];
        m_newCardScrollView = attrList.m_lstGameObj[1].GetComponent<UIScrollView>();
        m_wrapContent = attrList.m_lstGameObj[2].GetComponent<UICustomWrapContent>();        
        //RightTabBtns-LeftTabBtnContainer
        RightTabBtns = attrList.m_lstGameObj[3];        
        //m_starPicturePanel
        m_starPictureScrollView = attrList.m_lstGameObj[4].GetComponent<UIScrollView>();
        m_starPictureGrid = attrList.m_lstGameObj[5].GetComponent<UIGrid>();
        m_prfbChapterTableItem = attrList.m_lstGameObj[6];
        //Panel
        m_cardPanel = attrList.m_lstGameObj[7];
        m_starPicturePanel = attrList.m_lstGameObj[8];
        m_chapterDetailPanel = attrList.m_lstGameObj[9];
        m_cardTipsPanel = attrList.m_lstGameObj[10];        
        //Bottom Info group
        m_batchBreakButton = attrList.m_lstGameObj[11];
        m_cancleBreakButton = attrList.m_lstGameObj[12];
        m_confirmBreakButton = attrList.m_lstGameObj[13];
        m_filterContainer = attrList.m_lstGameObj[14];
        m_scoreLabel = attrList.m_lstGameObj[15].GetComponent<UILabel>();
        m_toggleBtn = attrList.m_lstGameObj[16].GetComponent<UIToggle>();
        m_singleKindCardBreakPanel = attrList.m_lstGameObj[17];
        // CheckAndAddComp makes sure the dialog component exists on that object before it is
        // stored.
        m_CardCompoundPanel = CheckAndAddComp<CardCompoundDialog>(attrList.m_lstGameObj[18]);
        //BatchBreakInfo group
        m_breakCardTipsLabel = attrList.m_lstGameObj[19].GetComponent<UILabel>();
        m_scoreContainer = attrList.m_lstGameObj[20];
        //Left Tab Btns
        m_canLightenRedPoint = attrList.m_lstGameObj[21];
        m_leftArrow = attrList.m_lstGameObj[22];
        m_rightArrow = attrList.m_lstGameObj[23];
        m_springPanel = attrList.m_lstGameObj[24].GetComponent<SpringPanel>();
        //Right Tab Page
        RightTabAttributePage = attrList.m_lstGameObj[25].GetComponent<UIAttributePage>();
        m_cardWholeMask = attrList.m_lstGameObj[26];
        //TopMoneyInfoContainer
        m_GoldItem = attrList.m_lstGameObj[27];
        m_TianJiaoParentForGoldItem = attrList.m_lstGameObj[28];
        m_JiFenParentForGoldItem = attrList.m_lstGameObj[29];
        m_CardPacketParentForGoldItem = attrList.m_lstGameObj[30];
        //=====================================================================
        //Jifen Panel
        m_jiFenShopPanel = attrList.m_lstGameObj[31];
        //TabPanel-JiFenTab
        m_refreshInfoContainer = attrList.m_lstGameObj[32];
        m_refreshTimeLabel = attrList.m_lstGameObj[33].GetComponent<UILabel>();

        m_handRefreshContainer = attrList.m_lstGameObj[34];
        m_refreshMoneyIcon = attrList.m_lstGameObj[35].GetComponent<UISprite>();
        m_refreshMoneyNeedLabel = attrList.m_lstGameObj[36].GetComponent<UILabel>();
        m_refreshBtn = attrList.m_lstGameObj[37];
        
        m_refreshCardGrd = attrList.m_lstGameObj[38].GetComponent<UIGrid>();

        //ConfirmBuyButton
        m_jiFenConfirmBuyPanel = attrList.m_lstGameObj[39];
        m_jiFenContentContainer = attrList.m_lstGameObj[40];//ContentContainer
        m_onRequestTipsLabel = attrList.m_lstGameObj[41].GetComponent<UILabel>();
        m_jiFenOwnedCardLabel = attrList.m_lstGameObj[42].GetComponent<UILabel>();
        m_jiFenCardDescLabel = attrList.m_lstGameObj[43].GetComponent<UILabel>();
        m_prfbJieFenNameLabel = attrList.m_lstGameObj[44];
        m_jiFenStarPictureScrollView = attrList.m_lstGameObj[45].GetComponent<UIScrollView>();
        m_jiFenStarPictureGrid = attrList.m_lstGameObj[46].GetComponent<UIGrid>();
        m_jiFenProcessLabel = attrList.m_lstGameObj[47].GetComponent<UILabel>();
        m_cardNameLabel = attrList.m_lstGameObj[48].GetComponent<UILabel>();
        m_cardTexture = attrList.m_lstGameObj[49].GetComponent<UITexture>();
        m_moneyIcon = attrList.m_lstGameObj[50].GetComponent<UISprite>();
        m_moneyNeedLabel = attrList.m_lstGameObj[51].GetComponent<UILabel>();
        m_cardQualityFrame = attrList.m_lstGameObj[52].GetComponent<UISprite>();

        //================================================================
        //Tab-CardPacketShopTab
        m_cardPacketShopPanel = attrList.m_lstGameObj[53];
        m_cardPacketResultPanel = attrList.m_lstGameObj[54];

        m_packetNameLabel_0 = attrList.m_lstGameObj[55].GetComponent<UILabel>();
        m_packetNameLabel_1 = attrList.m_lstGameObj[56].GetComponent<UILabel>();
        m_packetNameLabel_2 = attrList.m_lstGameObj[57].GetComponent<UILabel>();

        m_packetPriceLabel_0 = attrList.m_lstGameObj[58].GetComponent<UILabel>();
        m_packetPriceLabel_1 = attrList.m_lstGameObj[59].GetComponent<UILabel>();
        m_packetPriceLabel_2 = attrList.m_lstGameObj[60].GetComponent<UILabel>();

        m_packetMoneyIcon_0 = attrList.m_lstGameObj[61].GetComponent<UISprite>();
        m_packetMoneyIcon_1 = attrList.m_lstGameObj[62].GetComponent<UISprite>();
        m_packetMoneyIcon_2 = attrList.m_lstGameObj[63].GetComponent<UISprite>();

        //Result Container
        m_resultScrollViewPanel = attrList.m_lstGameObj[64].GetComponent<UIPanel>();
        m_resultScrollView = attrList.m_lstGameObj[65].GetComponent<UIScrollView>();
        m_resultGrid = attrList.m_lstGameObj[66].GetComponent<UIGrid>();
        
        m_continueBuyPacketPriceLabel_1 = attrList.m_lstGameObj[67].GetComponent<UILabel>();
        m_continueBuyPacketPriceLabel_2 = attrList.m_lstGameObj[68].GetComponent<UILabel>();
        m_continueBuyPacketMoneyIcon_1= attrList.m_lstGameObj[69].GetComponent<UISprite>();
        m_continueBuyPacketMoneyIcon_2 = attrList.m_lstGameObj[70].GetComponent<UISprite>();

        m_prfbFlyCardIcon = attrList.m_lstGameObj[71];

        m_resultSpingPanel = attrList.m_lstGameObj[72].GetComponent<SpringPanel>();

        //======================
        m_noCardLabel = attrList.m_lstGameObj[73].GetComponent<UILabel>();

        // Indices 74 to 96 are buttons and a toggle wired straight to handlers: 75 to 78 are the
        // four tab buttons, 80 to 85 the packet buy and result buttons, 90 to 92 the batch break
        // controls, and 93 and 94 the page arrows.
        attrList.m_lstGameObj[74].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));

        attrList.m_lstGameObj[75].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchCardTab));
        attrList.m_lstGameObj[76].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchJiFenTab));
        attrList.m_lstGameObj[77].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchCardPacketTab));
        attrList.m_lstGameObj[78].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchStarPictureTab));

        attrList.m_lstGameObj[79].GetComponent<UIButton>().onClick.Add(new EventDelegate(JiFenMaskOnClick));

        attrList.m_lstGameObj[80].GetComponent<UIButton>().onClick.Add(new EventDelegate(NormalBuyBtnOnClick));
        attrList.m_lstGameObj[81].GetComponent<UIButton>().onClick.Add(new EventDelegate(BuyOneBtnOnClick));
        attrList.m_lstGameObj[82].GetComponent<UIButton>().onClick.Add(new EventDelegate(BuyTenBtnOnClick));

        attrList.m_lstGameObj[83].GetComponent<UIButton>().onClick.Add(new EventDelegate(ContinueBuyOneBtnOnClick));
        attrList.m_lstGameObj[84].GetComponent<UIButton>().onClick.Add(new EventDelegate(ContinueBuyTenBtnOnClick));
        attrList.m_lstGameObj[85].GetComponent<UIButton>().onClick.Add(new EventDelegate(ConfirmPacketResultBtnOnClick));

        attrList.m_lstGameObj[86].GetComponent<UIButton>().onClick.Add(new EventDelegate(CardPacketHelpTipsBtnOnClick));
        attrList.m_lstGameObj[87].GetComponent<UIButton>().onClick.Add(new EventDelegate(JiFenHelpTipsBtnOnClick));
        attrList.m_lstGameObj[88].GetComponent<UIButton>().onClick.Add(new EventDelegate(RefreshBtnOnClick));    
        attrList.m_lstGameObj[89].GetComponent<UIButton>().onClick.Add(new EventDelegate(ConfirmBuyBtnOnClick));
        attrList.m_lstGameObj[90].GetComponent<UIButton>().onClick.Add(new EventDelegate(BatchBreakBtnOnClick));
        attrList.m_lstGameObj[91].GetComponent<UIButton>().onClick.Add(new EventDelegate(ConfirmBreakBtnOnClick));
        attrList.m_lstGameObj[92].GetComponent<UIButton>().onClick.Add(new EventDelegate(CancelBreakBtnOnClick));
        
        attrList.m_lstGameObj[93].GetComponent<UIButton>().onClick.Add(new EventDelegate(RightArrowOnClick));
        attrList.m_lstGameObj[94].GetComponent<UIButton>().onClick.Add(new EventDelegate(LeftArrowOnClick));
       
        // Changing this toggle rebuilds the card list through OnFilterValueChange.
        attrList.m_lstGameObj[95].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnFilterValueChange));

        attrList.m_lstGameObj[96].GetComponent<UIButton>().onClick.Add(new EventDelegate(CardPanelMaskOnClick));
        // Makes sure these sub-panels carry their components, so later CheckAndAddComp calls and
        // casts in TableItemOnClick and ShowCardTipsPanel find an existing instance.
        CheckAndAddComp<CardTipsPanel>(m_cardTipsPanel);
        CheckAndAddComp(this.m_singleKindCardBreakPanel, typeof(SingleKindBreakDialog));
        CheckAndAddComp(this.m_chapterDetailPanel, typeof(ChapterDetailInfoPanel));
    }
    void InitFunctionOpen()
    {
        // The root gets a FunctionOpen whose m_HideObjList holds the redraw button and the batch
        // break button; CheckFunctionOpen is then run on it.
        FunctionOpen rootFunctionOpen = CheckAndAddComp<FunctionOpen>(this.rootObj);
        rootFunctionOpen.m_HideObjList = new List<GameObject>();
        rootFunctionOpen.m_HideObjList.Add(this.rootTransform.Find("ChapterDetailInfoPanel/Content/TabBtnContainer/RedrawBtn").gameObject);
        rootFunctionOpen.m_HideObjList.Add(this.rootTransform.Find("MainPanel/CardPanel/BottomInfoGroupBox/BatchBreakButton").gameObject);
        rootFunctionOpen.CheckFunctionOpen();

        // Each of the twelve card slots, two under each of the six row objects, gets its own
        // FunctionOpen listing its BreakButton. The paths must match the prefab hierarchy, because
        // a failed Find returns null and the following .gameObject throws.
        GameObject cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01/CardTableItem_0").gameObject;
        FunctionOpen itemFunctionOpen = CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01/CardTableItem_1").gameObject;
        itemFunctionOpen = CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (1)/CardTableItem_0").gameObject;
        itemFunctionOpen = CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (1)/CardTableItem_1").gameObject;
        itemFunctionOpen = CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (2)/CardTableItem_0").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (2)/CardTableItem_1").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (3)/CardTableItem_0").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (3)/CardTableItem_1").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (4)/CardTableItem_0").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (4)/CardTableItem_1").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (5)/CardTableItem_0").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();

        cardItem = this.rootTransform.Find("MainPanel/CardPanel/ScrollView/UIWrap Content/01 (5)/CardTableItem_1").gameObject;
        itemFunctionOpen = this.CheckAndAddComp<FunctionOpen>(cardItem);
        itemFunctionOpen.m_HideObjList = new List<GameObject>();
        itemFunctionOpen.m_HideObjList.Add(cardItem.transform.Find("CardDetailInfoPanel/Grid/BreakButton").gameObject);
        itemFunctionOpen.CheckFunctionOpen();
    }
    /// <summary>
    /// Reads the static tab field, so the value survives across panel instances and can be read
    /// with no instance. SetActiveContentTab writes it, and Update, UpdateCardCount,
    /// TableItemOnClick and the chapter updates check it before acting.
    /// </summary>
    public static CardGamePanel.TabType GetCurrentTab()
    {
        return m_currentTabIndex;
    }
    //------------------------------------
    static CardGamePanel.TabType m_currentTabIndex = TabType.CardTab;      //第一个Tab页为卡牌            

    /// <summary>
    /// Not read or written by the code shown here.
    /// </summary>
    private RoleAttrData m_roleAttrData;//角色属性数据来源
    private Shark.Tab_RoleBaseAttr m_RoleBaseAttr;

    private CardGameData m_cardGameData;
    private bool m_binit;
    /// <summary>
    /// m_listAllCardInfo holds one entry for every card in the card table. m_currentListCardInfo is
    /// either that list or the owned subset; both lists hold the same entry objects, so a count
    /// change made through one shows in the other.
    /// </summary>
    private List<ListCardInfo> m_listAllCardInfo;
    private List<ListCardInfo> m_currentListCardInfo;
    /// <summary>
    /// Batch break mode flag, read and written through IsAboutToBreaking.
    /// </summary>
    private bool m_isAboutToBreak;
    /// <summary>
    /// The card detail panel that is open now, or null. TryShutDownCardDetailPanel clears it.
    /// </summary>
    private CardDetailInfoPanel m_cardDetailPanel;
    /// <summary>
    /// Set through the OnSetCardPanelCallType event and not read by the code shown here.
    /// </summary>
    private GameDefine_Globe.EPanelsCallType m_callType;
    /// <summary>
    /// Running totals of cards marked for breaking and of the score they yield, shown by
    /// UpdateBreakCardTipsLabel and zeroed by ClearBatchCardInfo.
    /// </summary>
    private int m_breakCardSum;
    private int m_breakCardScoreSum;
    private UIWrapContentHelper m_wrapContentHelper;

    //----------------------------------------------
    private int SMALL_ROW_COUNT = 2;
    /// <summary>
    /// SMALL_ROW_COUNT is the number of card slots under one wrap row object, and the slots are
    /// found by this prefix plus the slot index (CardTableItem_0 and CardTableItem_1). Both must
    /// match the prefab, or Find returns null.
    /// </summary>
    private string FIVE_TABLE_ITEM_CHILD_PREFIX = "CardTableItem_";



    //-------------------------------


    List<ListCardInfo> GetFiveCardTableItemInfoByIndex(int index)
    {
        // Returns the entries shown by wrap row idx: SMALL_ROW_COUNT consecutive entries starting
        // at idx times SMALL_ROW_COUNT. With 5 cards, index 2 gives only the fifth card, and index
        // 3 returns null because 5 / 2 = 2 is less than 3.
        if (m_currentListCardInfo == null || m_currentListCardInfo.Count == 0)
        {
            return null;
        }

        if (index < 0)
        {
            return null;
        }

        if ((m_currentListCardInfo.Count / SMALL_ROW_COUNT) < index)
        {
            return null;
        }

        List<ListCardInfo> currentInfo = new List<ListCardInfo>();
        int startIndex = index * SMALL_ROW_COUNT;

        // Still needed after the check above: with 4 cards, index 2 passes it (4 / 2 = 2 is not
        // less than 2), but the start index 4 is past the end, so null is returned.
        if (startIndex >= m_currentListCardInfo.Count)
        {
            return null;
        }

        for (int i = startIndex; i < startIndex + SMALL_ROW_COUNT && i < m_currentListCardInfo.Count; i++)
        {
            currentInfo.Add(m_currentListCardInfo[i]);
        }

        return currentInfo;
    }

    /// <summary>
    /// The pending break list, kept between ConfirmBreakBtnOnClick and the OK callback
    /// ConfirmBatchCardBreak, which sends it and releases it.
    /// </summary>
    private List<ListCardInfo> m_allBreakCardsInfo;
    private Vector3 m_scoreOrgPos;
    /// <summary>
    /// Scans the first 256 slots of m_Cards and reports true only when none of them holds a
    /// positive count.
    /// </summary>
    bool IsNoCard()
    {
        for (int i = 0; i < 256; i++)
        {
            if (m_cardGameData.m_Cards[i] > 0)
            {
                return false;
            }
        }
        return true;
    }

    //-------------------
    void Start()
    {
        // Coming from the card tab always opens tab 0. Otherwise the last digit of the cached UI
        // info picks the tab: 23 gives 3, the packet tab. A negative value such as -1 stays
        // negative under C# remainder and falls back to the star picture tab.
        if (m_cardGameData.GoToCardShopType == CardGameData.eGoToCardShopType.FromCardTab)
        {
            SwitchTab(0);
        }
        else
        {
            int cacheIndex = UIManager.GetCacheUIInfo() % 10;
            if (cacheIndex >= 0)
            {
                SwitchTab(cacheIndex);
            }
            else
            {
                SetActiveContentTab(CardGamePanel.TabType.StarPictureTab);
            }
        }

        // Reset so the next opening uses the cached index again unless a caller sets the type
        // anew.
        m_cardGameData.GoToCardShopType = CardGameData.eGoToCardShopType.None;

        // m_GoldItem is cloned once under each of the three money bars. The card tab bar is given
        // card score only, with MONEY_MAX in the other slots; the JiFen and packet bars also get
        // YINBI and YUANBAO.
        NGUITools.AddChild(m_TianJiaoParentForGoldItem, m_GoldItem, true);
        m_TianJiaoParentForGoldItem.GetComponentInChildren<UIMoneyOpt>(true).InitBtn(Shark.MONEYTYPE.MONEY_CARDSCORE, Shark.MONEYTYPE.MONEY_MAX, Shark.MONEYTYPE.MONEY_MAX, Shark.MONEYTYPE.MONEY_MAX);

        NGUITools.AddChild(m_JiFenParentForGoldItem, m_GoldItem, true);
        m_JiFenParentForGoldItem.GetComponentInChildren<UIMoneyOpt>(true).InitBtn(Shark.MONEYTYPE.MONEY_CARDSCORE, Shark.MONEYTYPE.MONEY_YINBI, Shark.MONEYTYPE.MONEY_YUANBAO, Shark.MONEYTYPE.MONEY_MAX);

        NGUITools.AddChild(m_CardPacketParentForGoldItem, m_GoldItem, true);
        m_CardPacketParentForGoldItem.GetComponentInChildren<UIMoneyOpt>(true).InitBtn(Shark.MONEYTYPE.MONEY_CARDSCORE, Shark.MONEYTYPE.MONEY_YINBI, Shark.MONEYTYPE.MONEY_YUANBAO, Shark.MONEYTYPE.MONEY_MAX);
    }

    /// <summary>
    /// Base x position of the card scroll view, used as the left limit in GetForwardPosit.
    /// </summary>
    int POS_X_OFFSET = 0;
    //---------------

    void Update()
    {
        // Refreshes the page arrows every frame from the clip offset of the card scroll view. The
        // star picture tab has no arrows, and an empty list or at most MAX_BIG_COLS_COUNT row
        // pairs (one page) hides both arrows.
        if (m_currentTabIndex == TabType.StarPictureTab )
        {
            return;
        }
        if (m_currentListCardInfo == null || m_currentListCardInfo.Count == 0)
        {
            m_leftArrow.SetActive(false);
            m_rightArrow.SetActive(false);
            return;
        }
        if (m_maxPairCount <= MAX_BIG_COLS_COUNT)
        {
            m_leftArrow.SetActive(false);
            m_rightArrow.SetActive(false);
            return;
        }
        // Offsets within 10 units of zero count as being at the start, so small spring overshoot
        // does not flash the left arrow.
        int OFFSET = 10;
        float maxOffsetX = m_maxPairCount * m_wrapContent.itemSize;
        // m_currentPaireIndex is the last row index rendered by OnRenderWrapContent, not the row
        // in view, so these branches depend on which row the wrap content drew last.
        if (Mathf.Abs(m_newCardScrollView.panel.clipOffset.x) < OFFSET && m_currentPaireIndex <= 0)
        {
            m_leftArrow.SetActive(false);
            m_rightArrow.SetActive(true);
        }
        else if (m_currentPaireIndex == m_maxPairCount - 1 && m_newCardScrollView.panel.clipOffset.x > OFFSET)
        {
            m_leftArrow.SetActive(true);
            // Example: 12 row pairs of itemSize 200 give 2400; with a panel width of 1000 the edge
            // is 2400 - 1000 - 29 = 1371, and the right arrow stays visible while the clip offset
            // is below that.
            float edgeX = maxOffsetX - m_newCardScrollView.panel.width - 29;
            if (m_newCardScrollView.panel.clipOffset.x < edgeX)
            {
                m_rightArrow.SetActive(true);
            }
            else
            {
                m_rightArrow.SetActive(false);
            }
        }
        else if (m_newCardScrollView.panel.clipOffset.x > OFFSET)
        {
            m_leftArrow.SetActive(true);
            m_rightArrow.SetActive(true);
        }
        else
        {
            m_leftArrow.SetActive(false);
            m_rightArrow.SetActive(true);
        }
    }
    //------------------------
    int m_maxPairCount;
    /// <summary>
    /// Set by SetCurrentListCardInfo: the number of wrap rows and of pages of MAX_BIG_COLS_COUNT
    /// rows for the current list, both rounded up.
    /// </summary>
    int m_maxPageCount;
    /// <summary>
    /// Number of wrap rows that make one page for the arrows and GetForwardPosit.
    /// </summary>
    int MAX_BIG_COLS_COUNT = 5;
    //---------
    bool m_isOnStartSet = true;
    /// <summary>
    /// m_isOnStartSet makes the first CardTab activation in SetActiveContentTab return before
    /// building the list. The queue holds arrow targets, and m_isOnSpringMove makes the arrow
    /// handlers and StartSpringMove return early while set.
    /// </summary>
    int m_pageIndex = 0;
    Queue<Vector3> m_pageIndexQueue;
    bool m_isOnSpringMove = false;


    //===========================
    public void CloseBtnOnClick()
    {
        // Force-closes any card detail panel without its animation, clears the shop entry type so
        // the next opening uses the cached tab, then closes the UI.
        TryShutDownCardDetailPanel(true);
        GameManager.gameManager.PlayerDataPool.CardGameData.GoToCardShopType = CardGameData.eGoToCardShopType.None;
        UIManager.CloseUI(45, true, false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
           
    }

    public void CardBtnOnClick()
    {
        // Shows the card tab; with no owned cards the toggle is forced on, so the full list rather
        // than an empty owned list is shown.
        SetActiveContentTab(CardGamePanel.TabType.CardTab);
        if (IsNoCard())
        {
            m_toggleBtn.value = true;
        }
    }

    public void StarPictureBtnOnClick()
    {
        SetActiveContentTab(CardGamePanel.TabType.StarPictureTab);
    }

    /// <summary>
    /// Rebuilds the card list when the filter toggle changes. Any open detail panel is closed
    /// through its own close path, both lists are rebuilt from the card table, and the wrap content
    /// is refreshed from the first row.
    /// </summary>
    public void OnFilterValueChange()
    {
        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        IsFirst = false;
        TryShutDownCardDetailPanel(false);
        List<ListCardInfo> outOwned = null;
        m_listAllCardInfo = getSortedListCardInfo(out outOwned);
        // The owned list is used only when the toggle is off and the player owns at least one
        // card; otherwise, even with the toggle off, every card is listed.
        if(!m_toggleBtn.value && outOwned.Count >0)
        {
            SetCurrentListCardInfo(outOwned);
        }
        else
        {
            SetCurrentListCardInfo(m_listAllCardInfo);
        }
        
        RefreshCards(m_currentListCardInfo.Count);
    }

    /// <summary>
    /// Stores the list and recomputes the row and page counts by rounding up: 23 cards give 23 / 2
    /// = 11 plus 1 = 12 rows and 23 / 10 = 2 plus 1 = 3 pages. A null or empty list leaves the old
    /// counts in place.
    /// </summary>
    void SetCurrentListCardInfo(List<ListCardInfo> vList)
    {
        m_currentListCardInfo = vList;
        if (m_currentListCardInfo != null && m_currentListCardInfo.Count > 0)
        {
            m_maxPairCount = m_currentListCardInfo.Count / SMALL_ROW_COUNT;
            if (m_currentListCardInfo.Count % SMALL_ROW_COUNT != 0)
            {
                ++m_maxPairCount;
            }

            m_maxPageCount = m_currentListCardInfo.Count / (SMALL_ROW_COUNT * MAX_BIG_COLS_COUNT);
            if (m_currentListCardInfo.Count % (SMALL_ROW_COUNT * MAX_BIG_COLS_COUNT) != 0)
            {
                ++m_maxPageCount;
            }
        }
    }

    //-------------------------------
    List<ListCardInfo> getSortedListCardInfo(out List<ListCardInfo> outOwned)
    {
        // Builds one ListCardInfo for every key in the card table, with the owned count from the
        // card data and the table's quality, and returns that full list. The owned subset is
        // returned through outOwned.
        List<ListCardInfo> tmpList = new List<ListCardInfo>();
        ListCardInfo info;
        foreach (var key in Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetData().Keys)
        {
            info = new ListCardInfo();
            info.Id = key;
            info.Count = m_cardGameData.GetCardCount(key);
            info.Quanlity =(CardGameData.eCardQuanlity)(Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(key).Quality);
            tmpList.Add(info);
        }

        // Higher quality comes first, and within one quality the higher id comes first.
        tmpList = tmpList.OrderByDescending(card => card.Quanlity).ThenByDescending(card => card.Id).ToList();
        outOwned = new List<ListCardInfo>();
        foreach (var tmp in tmpList)
        {
            if (tmp.Count > 0)
                outOwned.Add(tmp);
        }
        // Filtering keeps the order of the sorted list, so the second sort gives the same order as
        // the first.
        outOwned = outOwned.OrderByDescending(card => card.Quanlity).ThenByDescending(card => card.Id).ToList();

        return tmpList;
    }
    /// <summary>
    /// Handles a tap on a card slot image or on a chapter item, depending on the current tab.
    /// </summary>
    public void TableItemOnClick(GameObject tableItem)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        switch (m_currentTabIndex)
        {
            case TabType.CardTab:
                {                    
                    CancleSpringMove();
                    TryShutDownCardDetailPanel(true);
                    // The tapped object is the card image, so the CardTableItem is taken from its
                    // parent, the slot object.
                    CardTableItem cti = CheckAndAddComp<CardTableItem>(tableItem.transform.parent.gameObject);
                    // In batch break mode a tap adds one to that card's break count instead of
                    // opening details.
                    if (IsAboutToBreaking)
                    {
                        if (cti.IsAboutToBreaking)
                        {
                            int oldBreakCount = cti.BreakCount;
                            ++cti.BreakCount;
                            // Only when the increment took effect is the tips label moved up by
                            // one card, so the totals follow the counts the card item accepted.
                            if (cti.BreakCount > oldBreakCount)
                            {
                                UpdateBreakCardTipsLabel(cti.lci.Id, 1);
                            }
                            // The tip shows once the count before this tap had already reached the
                            // owned count, for example a fourth tap on a card owned 3 times; a
                            // card with 0 owned and 0 marked does not show it.
                            if (oldBreakCount != 0 && oldBreakCount >= cti.lci.Count)
                            {
                                MessageTipManager.ShowTips(11533);
                            }  
                        }
                    }
                    else
                    {
                        // Outside break mode the detail panel under the slot opens, the
                        // whole-panel mask shows, and every other visible card gets its own mask.
                        m_cardDetailPanel = CheckAndAddComp<CardDetailInfoPanel>(tableItem.transform.parent.Find("CardDetailInfoPanel").gameObject);
                        m_cardDetailPanel.Init(this, cti);
                        m_cardWholeMask.SetActive(true);
                        UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.PopUIFacadeAnimation, m_cardDetailPanel.rootObj);
                        MaskOtherCard(cti, true);
                    }
                    break;
                }
            case TabType.StarPictureTab:
                {
                    // Only unlocked chapters open their detail panel; a tap on a locked chapter
                    // does nothing beyond the sound.
                    ChapterTableItem cti = CheckAndAddComp<ChapterTableItem>(tableItem);
                    if (cti.IsUnLock)
                    {
                        UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.ScaleFrom0To100, this.m_chapterDetailPanel);
                        ((ChapterDetailInfoPanel)CheckAndAddComp(m_chapterDetailPanel, typeof(ChapterDetailInfoPanel))).Init(this,cti);
                    }                   
                   
                    break;
                }
        }
    }

    /// <summary>
    /// Walks every active wrap row and both of its slots, and sets the mask of each active slot
    /// other than exclusiveOne to isMask.
    /// </summary>
    public void MaskOtherCard(CardTableItem exclusiveOne, bool isMask)
    {
        CardTableItem card = null;
        GameObject bigTableItem = null;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < m_wrapContent.transform.childCount; i++)
        {
            bigTableItem = m_wrapContent.transform.GetChild(i).gameObject;
            if (!bigTableItem.gameObject.activeSelf)
            {
                continue;
            }
            for (int j = 0; j < SMALL_ROW_COUNT; j++)
            {
                // The builder is cleared and refilled for each slot to make the names
                // CardTableItem_0 and CardTableItem_1.
                sb.Remove(0, sb.Length);
                sb.Append(FIVE_TABLE_ITEM_CHILD_PREFIX).Append(j);
                card = CheckAndAddComp<CardTableItem>(bigTableItem.transform.Find(sb.ToString()).gameObject);
                if (card != null && card.rootObj.activeSelf && card != exclusiveOne)
                {
                    card.m_wholeMask.SetActive(isMask);
                }
            }
        }
        sb = null;
    }

    public void ShowMainPanel(bool isShow)
    {
        m_mainPlanel.SetActive(isShow);
    }

    /// <summary>
    /// Plain wrapper over m_isAboutToBreak, read by TableItemOnClick and SetActiveContentTab and
    /// set by EnableBreakState.
    /// </summary>
    public bool IsAboutToBreaking
    {
        get { return m_isAboutToBreak; }
        set { m_isAboutToBreak = value; }
    }

    /// <summary>
    /// Returns true and drops the stored reference when a detail panel was open. A forced close
    /// hides the mask and calls OnCloseFinish straight away; otherwise the panel's own
    /// CloseBtnOnClick runs. Returns false when none is open.
    /// </summary>
    bool TryShutDownCardDetailPanel(bool bIsForceClose)
    {
        if (m_cardDetailPanel != null && m_cardDetailPanel.rootObj.activeSelf)
        {
            if (bIsForceClose)
            {
                m_cardWholeMask.SetActive(false);
                m_cardDetailPanel.OnCloseFinish();
            }
            else
            {
                m_cardDetailPanel.CloseBtnOnClick();
            }
            m_cardDetailPanel = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// A tap on the card panel mask closes an open detail panel through its normal close path, and
    /// does so only on the card tab.
    /// </summary>
    public void CardPanelMaskOnClick()
    {
        if (m_currentTabIndex == TabType.CardTab)
        {
            TryShutDownCardDetailPanel(false);
        }
    }

    /// <summary>
    /// Enters batch break mode: any detail panel is closed, the toggle is switched off, and with no
    /// owned cards a tip shows and the mode is not entered.
    /// </summary>
    public void BatchBreakBtnOnClick()
    {
        TryShutDownCardDetailPanel(false);
        m_toggleBtn.value = false;
        //Show aboveTips
        if (IsNoCard())
        {
            MessageTipManager.ShowTips(11505);
            return;
        }

        ShowControl(true);
        EnableBreakState(true);
    }

    /// <summary>
    /// Marks every entry in the current list with a positive count, and its visible card item if
    /// one is bound, for breaking or not. Entering the mode resets each visible item's break count
    /// to 0. An empty list returns before the global flag is changed.
    /// </summary>
    void EnableBreakState(bool enable)
    {
        if (m_currentListCardInfo == null || m_currentListCardInfo.Count <= 0)
            return;
        ListCardInfo lci = null;
        for (int i = 0; i < m_currentListCardInfo.Count; i++)
        {
            lci = m_currentListCardInfo[i];
            if (lci.Count > 0)
            {
                lci.IsAboutToBreaking = enable;
                if (lci.cti != null)
                {
                    lci.cti.EnableBreakState(enable);
                    if (enable)
                    {
                        lci.cti.BreakCount = 0;
                    }
                }
            }
        }
        IsAboutToBreaking = enable;
    }

    /// <summary>
    /// Swaps the bottom controls between normal and batch break layouts. In break mode the totals
    /// are zeroed, the tips label shows its default text, the score box moves 140 units left from
    /// its stored spot, and the filter is hidden.
    /// </summary>
    void ShowControl(bool isOnBatchBreak)
    {
        m_batchBreakButton.SetActive(!isOnBatchBreak);
        m_cancleBreakButton.SetActive(isOnBatchBreak);
        m_confirmBreakButton.SetActive(isOnBatchBreak);
        m_breakCardTipsLabel.gameObject.SetActive(isOnBatchBreak);
        if (isOnBatchBreak)
        {
            ClearBatchCardInfo();
            m_breakCardTipsLabel.text = StrDictionary.GetClientDictionaryString("#{11506}");  //所选卡片分解将获得激战值
            m_scoreContainer.transform.localPosition = m_scoreOrgPos+new Vector3(-140,0,0);
        }
        else
        {
            m_scoreContainer.transform.localPosition = m_scoreOrgPos;
        }
        m_filterContainer.SetActive(!isOnBatchBreak);
    }


    /// <summary>
    /// Leaves break mode without sending anything; counts already marked on entries stay until the
    /// next EnableBreakState(true) resets the visible ones.
    /// </summary>
    public void CancelBreakBtnOnClick()
    {
        EnableBreakState(false);
        ShowControl(false);
    }

    /// <summary>
    /// Adds detaCount cards of cardId to the running totals, using the card's DecomposeId as the
    /// score per card. Example: three taps on a card with DecomposeId 5 give a sum of 3 and a score
    /// of 15. When the sum returns to 0, the default text is shown again.
    /// </summary>
    void UpdateBreakCardTipsLabel(int cardId, int detaCount)
    {
        m_breakCardSum += detaCount;
        var cardInfo = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(cardId);
        m_breakCardScoreSum += (cardInfo.DecomposeId * detaCount);

        if (m_breakCardSum == 0)
        {
            m_breakCardTipsLabel.text = StrDictionary.GetClientDictionaryString("#{11506}");//所选卡片分解将获得激战值
        }
        else
        {
            m_breakCardTipsLabel.text = StrDictionary.GetClientDictionaryString("#{11514}", m_breakCardSum, m_breakCardScoreSum);//包含道具:分解将获得积分
        }
    }

    /// <summary>
    /// Resets only the entries that were both marked and given a positive break count.
    /// </summary>
    void ClearBreakStates()
    {
        ListCardInfo lci = null;
        for (int i = 0; i < m_currentListCardInfo.Count; i++)
        {
            lci = m_currentListCardInfo[i];
            if (lci.IsAboutToBreaking && lci.BreakCount > 0)
            {
                lci.IsAboutToBreaking = false;
                lci.BreakCount = 0;
            }
        }
    }

    /// <summary>
    /// Collects every marked entry with a positive break count into a new list. Each copy's Count
    /// holds the amount to break, not the amount owned. An empty result shows a tip; otherwise the
    /// list is kept and a confirm box opens with ConfirmBatchCardBreak as its OK action.
    /// </summary>
    public void ConfirmBreakBtnOnClick()
    {
        if (m_currentListCardInfo == null || m_currentListCardInfo.Count <= 0)
            return;
        List<ListCardInfo> currentBreakList = new List<ListCardInfo>();
        ListCardInfo lci = null;
        {
            for (int i = 0; i < m_currentListCardInfo.Count; i++)
            {
                lci = m_currentListCardInfo[i];
                if (lci.IsAboutToBreaking && lci.BreakCount > 0)
                {
                    ListCardInfo lci2 = new ListCardInfo();
                    lci2.Id = lci.Id;
                    lci2.Count = lci.BreakCount;
                    currentBreakList.Add(lci2);
                }
            }
        }
        if (currentBreakList.Count == 0)
        {
            MessageTipManager.ShowTips(11506);
            currentBreakList.Clear();
            currentBreakList = null;
            return;
        }

        m_allBreakCardsInfo = currentBreakList;
        {
            string str = StrDictionary.GetClientDictionaryString("#{11516}");//您确定开始分解吗？
            string title = StrDictionary.GetClientDictionaryString("#{11522}");
            MessageBoxLogic.OpenOKCancelBox(title, str, ConfirmBatchCardBreak);
        }
    }

    /// <summary>
    /// Sends one break request holding all pending cards, then drops the pending list and leaves
    /// break mode at once, without waiting for the reply.
    /// </summary>
    private void ConfirmBatchCardBreak()
    {
        ListCardInfo lci = null;
        Shark.GC_DispatchEventList.CG_Card_Break_Ask netInfo = new Shark.GC_DispatchEventList.CG_Card_Break_Ask();
        netInfo.cardsAmount = new byte[m_allBreakCardsInfo.Count];
        for (int i = 0; i < m_allBreakCardsInfo.Count; i++)
        {
            lci = m_allBreakCardsInfo[i];
            netInfo.cardsId.Add(lci.Id);
            // The byte cast keeps only the low 8 bits of each amount, so a count of 300 would be
            // sent as 44.
            netInfo.cardsAmount[i] = (byte)lci.Count;
        }
        netInfo.isCardCompound = false;
        Shark.NetworkSystem.Instance.SendMessage(netInfo);
        m_allBreakCardsInfo.Clear();
        m_allBreakCardsInfo = null;
        EndMultiCardBreak();
    }

    public void ClearBatchCardInfo()
    {
        m_breakCardSum = m_breakCardScoreSum = 0;
    }

    /// <summary>
    /// Clears the marked entries first, then the totals and the control layout, and finally turns
    /// off the break display on the remaining entries and card items.
    /// </summary>
    public void EndMultiCardBreak()
    {
        ClearBreakStates();
        ClearBatchCardInfo();
        ShowControl(false);
        EnableBreakState(false);
    }

    public void UpdateScore(int cardScore)
    {
        m_scoreLabel.text = cardScore.ToString();
    }

    /// <summary>
    /// Finds the card item for cardId among the active slots of active wrap rows only; returns null
    /// when that card is not on screen.
    /// </summary>
    CardTableItem GetTableItemByCardId(int cardId)
    {
        CardTableItem card = null;
        GameObject bigTableItem = null;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < m_wrapContent.transform.childCount; i++)
        {
            bigTableItem = m_wrapContent.transform.GetChild(i).gameObject;
            if (!bigTableItem.gameObject.activeSelf)
            {
                continue;
            }
            for (int j = 0; j < SMALL_ROW_COUNT; j++)
            {
                sb.Remove(0, sb.Length);
                sb.Append(FIVE_TABLE_ITEM_CHILD_PREFIX).Append(j);
                card = CheckAndAddComp<CardTableItem>(bigTableItem.transform.Find(sb.ToString()).gameObject);
                if (card != null && card.rootObj.activeSelf && card.lci.Id == cardId)
                {
                    return card;
                }
            }
        }
        sb = null;
        return null;
    }

    //根据卡片id，查找列表真正的数据
    ListCardInfo GetListCardByCardId(int cardId)
    {
        // Linear search of the full card list by id; returns null when no entry has it. Used to
        // keep the list data right for cards that are not on screen.
        for (int i = 0; i < m_listAllCardInfo.Count; i++)
        {
            if (m_listAllCardInfo[i].Id == cardId)
            {
                return m_listAllCardInfo[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Applies new owned counts from a card bag update, and only while the card tab is current.
    /// Visible items get their label, frame and empty mask updated; then the list entries are
    /// updated so rows rendered later show the new counts.
    /// </summary>
    public void UpdateCardCount(List<int> cardsId, byte[] cardsAmount)
    {
        if (m_currentTabIndex != TabType.CardTab)
        {
            return;
        }
        CardTableItem card = null;
        ListCardInfo info;

        // cardsId and cardsAmount are read pairwise by index.
        for (int i = 0; i < cardsId.Count; i++)//更新UI
        {
            card = GetTableItemByCardId(cardsId[i]);
            if (card != null && card.rootObj.activeSelf)
            {
                card.lci.Count = cardsAmount[i];
                card.SetCardLabelCount(cardsAmount[i]);
                card.SetQualityFrame(card.lci.Quanlity);
                card.ShowNoneCountCardMask(cardsAmount[i] == 0);
            }
        }

        for (int i = 0; i < cardsId.Count; i++)//更新列表的真正数据
        {
            info = GetListCardByCardId(cardsId[i]);
            if (info != null)
            {
                info.Count = cardsAmount[i];
            }
        }
    }

    /// <summary>
    /// Recomputes chapter red points on the star picture tab. Grid child i is matched to section id
    /// i + 1, so the grid order must follow the section ids. The tab-level red point shows when any
    /// unlocked chapter shows one.
    /// </summary>
    public void UpdateChapterRedPoints()
    {
        if (m_currentTabIndex != CardGamePanel.TabType.StarPictureTab)
        {
            return;
        }
        GameObject itemObj = null;
        ChapterTableItem currentCTI = null;
        Shark.Tab_StarmapSection ss = null;
        bool bIsShowCGRedPoint = false;
        bool bIsFirstSetCGRedPoint = false;

        for (int i = 0; i < m_starPictureGrid.transform.childCount; i++)
        {
            itemObj = m_starPictureGrid.transform.GetChild(i).gameObject;
            currentCTI = CheckAndAddComp<ChapterTableItem>(itemObj);
            ss = Shark.DataInstance<Shark.Tab_StarmapSection>.Instance.GetDataById(i + 1);
            if (ss != null && currentCTI.IsUnLock)
            {
                currentCTI.m_redPoint.SetActive(m_cardGameData.IsChapterHasCanLightenStarPictures(ss));
                if (!bIsFirstSetCGRedPoint && currentCTI.m_redPoint.activeSelf)
                {
                    bIsFirstSetCGRedPoint = true;
                    bIsShowCGRedPoint = true;
                }                
            }
            else
            {
                currentCTI.m_redPoint.SetActive(false);
            }
        }
        m_canLightenRedPoint.SetActive(bIsShowCGRedPoint);
        m_starPictureGrid.Reposition();
    }

    /// <summary>
    /// Updates the progress of the chapter whose Id matches and stops at the first match; does
    /// nothing outside the star picture tab.
    /// </summary>
    void UpdateChapterStarPictureLightedCount(int chapterId, int lightenedCount, int maxCount)
    {
        if (m_currentTabIndex != CardGamePanel.TabType.StarPictureTab)
        {
            return;
        }

        GameObject itemObj = null;
        ChapterTableItem currentCTI = null;
        for (int i = 0; i < m_starPictureGrid.transform.childCount; i++)
        {
            itemObj = m_starPictureGrid.transform.GetChild(i).gameObject;
            currentCTI = CheckAndAddComp<ChapterTableItem>(itemObj);
            if (currentCTI.Id == chapterId)
            {
                currentCTI.SetProgress(lightenedCount, maxCount);
                return;
            }
        }
    }
    //-----------90000
    public void SwitchCardTab()
    {
        // The four tab handlers check that the page now active on the right tab page has a known
        // name; an unknown name logs an error and leaves the tab unchanged.
        string curTabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(curTabName) == TabType.InvalidTab)
        {
            Debug.LogError("CardGamePanel : SwitchCardTab () is error TabType .");
            return;
        }
        SetActiveContentTab(CardGamePanel.TabType.CardTab);
    }

    public void SwitchStarPictureTab()
    {
        string curTabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(curTabName) == TabType.InvalidTab)
        {
            Debug.LogError("CardGamePanel : SwitchStarPictureTab () is error TabType .");
            return;
        }
        SetActiveContentTab(CardGamePanel.TabType.StarPictureTab);
    }

    public void SwitchJiFenTab()
    {
        string curTabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(curTabName) == TabType.InvalidTab)
        {
            Debug.LogError("CardGamePanel : SwitchJiFenTab () is error TabType .");
            return;
        }
        SetActiveContentTab(CardGamePanel.TabType.JiFenTab);
    }

    public void SwitchCardPacketTab()
    {
        string curTabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(curTabName) == TabType.InvalidTab)
        {
            Debug.LogError("CardGamePanel : SwitchCardPacketTab () is error TabType .");
            return;
        }
        SetActiveContentTab(CardGamePanel.TabType.CardPacketTab);
    }

    /// <summary>
    /// Maps a page object name to its tab; any other name, including one that differs only in case,
    /// gives InvalidTab.
    /// </summary>
    TabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "CardTab":
                return TabType.CardTab;
            case "StarPictureTab":
                return TabType.StarPictureTab;
            case "JiFenTab":
                return TabType.JiFenTab;
            case "CardPacketTab":
                return TabType.CardPacketTab;
            default:
                return TabType.InvalidTab;
        }
    }

    private void SetPanelCallType(GameDefine_Globe.EPanelsCallType type)
    {
        m_callType = type;
    }

    //----------------------
    int m_currentPaireIndex = 0;

    /// <summary>
    /// Fills one recycled wrap row for row index idx. The row is hidden when it has no entries;
    /// otherwise each of its two slots is bound to an entry or hidden, so with an odd count the
    /// last row shows one card.
    /// </summary>
    void OnRenderWrapContent(GameObject gameObj, int idx)
    {
        if (gameObj.transform == null)
        {
            return;
        }
        // Every render overwrites this, so it ends up holding the last row drawn rather than a row
        // the player chose.
        m_currentPaireIndex = idx;

        GameObject childObj;
        List<ListCardInfo> lstOneRowCardInfo = GetFiveCardTableItemInfoByIndex(idx);
        ListCardInfo lci = null;
        StringBuilder sb = new StringBuilder();
        if (lstOneRowCardInfo != null && lstOneRowCardInfo.Count > 0)
        {
            gameObj.SetActive(true);
            for (int i = 0; i < SMALL_ROW_COUNT; i++)
            {
                sb.Remove(0, sb.Length);
                sb.Append(FIVE_TABLE_ITEM_CHILD_PREFIX).Append(i);
                childObj = gameObj.transform.Find(sb.ToString()).gameObject;
                if (i < lstOneRowCardInfo.Count)
                {
                    lci = lstOneRowCardInfo[i];
                    childObj.SetActive(true);
                    CardTableItem cti = CheckAndAddComp<CardTableItem>(childObj);
                    cti.Init(lci);

                    // The card image texture is loaded asynchronously by path, using the card
                    // table's CardImage name under Texture/CardGame/Card/.
                    var cardBaseData = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(lci.Id);
                    sb.Remove(0, sb.Length);
                    sb.Append("Texture/CardGame/Card/").Append(cardBaseData.CardImage);
                    GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(sb.ToString(), cti.m_charImg, null));

                    // 因为图片显示不出来，所以添加了刷新代码
                    cti.m_charImg.enabled = false;
                    cti.m_charImg.enabled = true;
                    // The click handler is assigned rather than added, so a recycled slot does not
                    // collect several handlers across renders.
                    UIEventListener.Get(cti.m_charImg.gameObject).onClick = delegate(GameObject go)
                    {
                        TableItemOnClick(go);
                    }; 
                    
                }
                else
                {
                    childObj.SetActive(false);
                }
            }
        }
        else
        {
            gameObj.gameObject.SetActive(false);
        }

        sb = null;
    }
    //---------
    
    public void LeftArrowOnClick()
    {
        // Queues a target one page to the left of the current scroll position and starts the
        // spring move; returns at once while m_isOnSpringMove is set.
        if (m_isOnSpringMove)
        {
            return;
        }
        Vector3 tartgetPosit = GetForwardPosit(true);
        m_pageIndexQueue.Enqueue(tartgetPosit);
        StartSpringMove();
    }

    /// <summary>
    /// Integer page index from the horizontal clip offset: with an offset of 2100, 5 columns and
    /// itemSize 200 it gives 2100 / 1000 = 2.
    /// </summary>
    int CalcCurrentPageIndex()
    {
        return (int)m_newCardScrollView.panel.clipOffset.x / (MAX_BIG_COLS_COUNT * m_wrapContent.itemSize);
    }

    /// <summary>
    /// Same as LeftArrowOnClick but one page to the right.
    /// </summary>
    public void RightArrowOnClick()
    {
        if (m_isOnSpringMove)
        {
            return;
        }
        Vector3 tartgetPosit = GetForwardPosit(false);
        m_pageIndexQueue.Enqueue(tartgetPosit);
        StartSpringMove();
    }

    /// <summary>
    /// Computes the scroll view position one page away, clamped to the first page on the left and
    /// to the last page on the right, with the last page shifted so a partly filled page ends
    /// flush. Example: 23 cards, itemSize 200 and offset 0 give an end x of -2000, and 23 % 10 = 3
    /// leaves 2 spare columns, so the end moves to -2000 + 3 * 200 = -1400.
    /// </summary>
    Vector3 GetForwardPosit(bool isLeft)
    {
        Vector3 posAtBegin = new Vector3(POS_X_OFFSET, m_newCardScrollView.transform.localPosition.y);
        Vector3 posInEnd = new Vector3(-(m_maxPageCount - 1) * MAX_BIG_COLS_COUNT * m_wrapContent.itemSize + POS_X_OFFSET, m_newCardScrollView.transform.localPosition.y);

        int mod = m_currentListCardInfo.Count % (SMALL_ROW_COUNT * MAX_BIG_COLS_COUNT);

        if (m_maxPageCount > 1 && mod != 0)
        {
            int spareCount = mod / SMALL_ROW_COUNT;
            if (mod % SMALL_ROW_COUNT != 0)
            {
                ++spareCount;
            }

            posInEnd = posInEnd + new Vector3((MAX_BIG_COLS_COUNT - spareCount) * m_wrapContent.itemSize, 0);
        }

        // Moving left adds a page width (5 * itemSize) to x, and moving right subtracts it,
        // because the content slides the other way.
        Vector3 tartgetPosit = m_newCardScrollView.transform.localPosition + new Vector3((isLeft ? 1 : -1) * MAX_BIG_COLS_COUNT * m_wrapContent.itemSize, 0);

        if (isLeft)
        {
            if (tartgetPosit.x > posAtBegin.x)
            {
                tartgetPosit = posAtBegin;
            }
        }
        else
        {
            if (tartgetPosit.x < posInEnd.x)
            {
                tartgetPosit = posInEnd;
            }
        }
        return tartgetPosit;
    }

    /// <summary>
    /// Starts a spring toward the next queued target, one target per call; OnFinishedSpingMove
    /// calls it again to reach the next one.
    /// </summary>
    void StartSpringMove()
    {
        if (m_isOnSpringMove)
        {
            return;
        }
        if (m_pageIndexQueue.Count > 0)
        {
            Vector3 tartgetPosit = m_pageIndexQueue.Dequeue();
            SpringPanel.Begin(m_newCardScrollView.gameObject, tartgetPosit, 10f);
        }
    }

    /// <summary>
    /// Bound to the card scroll view's drag start in Awake.
    /// </summary>
    void OnDragStarted()
    {
        CancleSpringMove();
    }

    void OnFinishedSpingMove()
    {
        m_isOnSpringMove = false;
        StartSpringMove();
    }

    /// <summary>
    /// Stops the spring, clears its onFinished (which drops the OnFinishedSpingMove handler added
    /// in Awake) and empties the queue, so no queued move resumes later.
    /// </summary>
    void CancleSpringMove()
    {
        m_springPanel.enabled = false;
        m_springPanel.onFinished = null;
        m_isOnSpringMove = false;
        m_pageIndexQueue.Clear();
    }


    /// <summary>
    /// Activates one tab. The first switch shows the matching sub-panel and money bar and does
    /// per-tab setup; the second builds the content of the card and star picture tabs. The static
    /// tab index is set before either switch, so handlers called during setup see the new tab.
    /// </summary>
    void SetActiveContentTab(TabType tabIndex)
    {
        TryShutDownCardDetailPanel(true);
        m_currentTabIndex = tabIndex;
        int tableCount = 0;
        GameObject prefab = null;
        UIGrid grid = null;
        UIScrollView scroll = null;
        switch (tabIndex)
        {
            case TabType.CardTab:
                // tableCount is read here only for the star picture build below; the card tab
                // sizes itself from the list.
                tableCount = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetData().Count;
                m_cardPanel.SetActive(true);
                m_starPicturePanel.SetActive(false);
                m_jiFenShopPanel.SetActive(false);
                m_cardPacketShopPanel.SetActive(false);
                m_TianJiaoParentForGoldItem.SetActive(true);
                m_JiFenParentForGoldItem.SetActive(false);
                m_CardPacketParentForGoldItem.SetActive(false);         
                break;
            case TabType.StarPictureTab:
                CancleSpringMove();
                tableCount = Shark.DataInstance<Shark.Tab_StarmapSection>.Instance.GetData().Count;
                prefab = m_prfbChapterTableItem;
                m_cardPanel.SetActive(false);
                m_starPicturePanel.SetActive(true);
                m_jiFenShopPanel.SetActive(false);
                m_cardPacketShopPanel.SetActive(false);
                m_TianJiaoParentForGoldItem.SetActive(false);
                m_JiFenParentForGoldItem.SetActive(false);
                m_CardPacketParentForGoldItem.SetActive(false);                
                grid = m_starPictureGrid;
                scroll = m_starPictureScrollView;
                // Leaving for the star picture tab ends an active batch break without sending
                // anything.
                if (IsAboutToBreaking)
                {
                    EnableBreakState(false);
                    ShowControl(false);
                }
                break;
            case TabType.JiFenTab:
                m_cardPanel.SetActive(false);
                m_starPicturePanel.SetActive(false);
                m_jiFenShopPanel.SetActive(true);
                m_cardPacketShopPanel.SetActive(false);
                m_TianJiaoParentForGoldItem.SetActive(false);
                m_JiFenParentForGoldItem.SetActive(true);
                m_CardPacketParentForGoldItem.SetActive(false);               
                // The shop content stays hidden until the goods reply arrives; InitJiFenPanel
                // caches the slot widgets only once.
                SendRequestShopItemsMsg();
                InitJiFenPanel();
                break;
            case TabType.CardPacketTab:
                m_cardPanel.SetActive(false);
                m_starPicturePanel.SetActive(false);
                m_jiFenShopPanel.SetActive(false);
                m_cardPacketShopPanel.SetActive(true);
                m_TianJiaoParentForGoldItem.SetActive(false);
                m_JiFenParentForGoldItem.SetActive(false);
                m_CardPacketParentForGoldItem.SetActive(true);                
                InitCardPacket();
                break;
        }

        switch (m_currentTabIndex)
        {
            case CardGamePanel.TabType.CardTab:
                {
                    // The first card tab activation returns here without building the list,
                    // leaving it to OnFilterValueChange or a later activation.
                    if (m_isOnStartSet)
                    {
                        m_isOnStartSet = false;
                        return;
                    }
                    List<ListCardInfo> outOwned = null;
                    m_listAllCardInfo = getSortedListCardInfo(out outOwned);
                    if (!m_toggleBtn.value && outOwned.Count > 0)
                    {
                        SetCurrentListCardInfo(outOwned);
                    }
                    else
                    {
                        SetCurrentListCardInfo(m_listAllCardInfo);
                    }
                    

                    RefreshCards(m_currentListCardInfo.Count);
                    break;
                }
            case CardGamePanel.TabType.StarPictureTab:
                {
                    Shark.Tab_StarmapSection ss = null;
                    int lightenedCount = 0;
                    Shark.Tab_StarmapBase selectedSS = null;
                    GameObject selectedBigTableItem = null;
                    GameObject bigTableItem = null;
                    var sb = new StringBuilder();
                    bool bIsShowCGRedPoint = false;
                    bool bIsFirstSetCGRedPoint = false;
                    // Chapter objects are created only when the grid is empty; later visits reuse
                    // child i for section i + 1, so the child count must match the section table.
                    bool bIsCreateChaptersObjs = m_starPictureGrid.transform.childCount == 0;

                    // When another screen asked for a particular star picture, its SectionID is
                    // used to find the chapter item to open after the grid is laid out.
                    if (m_cardGameData.ShouldOpenPanel)
                    {
                        selectedSS = Shark.DataInstance<Shark.Tab_StarmapBase>.Instance.GetDataById(m_cardGameData.OpenPanelForStarPictureId);
                    }

                    for (int i = 0; i < tableCount; i++)
                    {
                        ss = Shark.DataInstance<Shark.Tab_StarmapSection>.Instance.GetDataById(i + 1);
                        if (bIsCreateChaptersObjs)
                        {
                            bigTableItem = NGUITools.AddChild(m_starPictureGrid.gameObject, prefab);
                        }
                        else
                        {
                            bigTableItem = m_starPictureGrid.transform.GetChild(i).gameObject;
                        }                   

                        //显示打开界面
                        if (selectedSS != null && selectedSS.SectionID == ss.ID)
                        {
                            selectedBigTableItem = bigTableItem;
                        }
                        ChapterTableItem cti = CheckAndAddComp<ChapterTableItem>(bigTableItem);
                        // A chapter unlocks when the player's level is at least the section's
                        // UnlockLevel; locked chapters are grayed, show the level limit and never
                        // show a red point.
                        cti.IsUnLock = (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= ss.UnlockLevel);
                        sb.Remove(0, sb.Length);
                        // Builds the icon sprite name from the one-based position: the first
                        // chapter gives starpic_01, the tenth gives starpic_010.
                        sb.Append("starpic_0").Append(i + 1);
                        cti.m_iconSprite.spriteName = sb.ToString();

                        if (cti.IsUnLock)
                        {
                            cti.SetNormal();
                            cti.m_lockIcon.SetActive(false);
                            cti.m_levelLimit.gameObject.SetActive(false);
                            cti.m_redPoint.SetActive(m_cardGameData.IsChapterHasCanLightenStarPictures(ss));
                        }
                        else
                        {
                            cti.SetGray();
                            cti.m_lockIcon.SetActive(true);
                            cti.SetLevelLimit(ss.UnlockLevel);
                            cti.m_redPoint.SetActive(false);
                        }

                        cti.Id = ss.ID;
                        cti.m_ss = ss;
                        cti.SetName(i, ss.Name);

                        // The tab-level red point is set when any chapter shows one; the first-set
                        // flag only stops repeat assignments.
                        if (!bIsFirstSetCGRedPoint && cti.m_redPoint.activeSelf)
                        {
                            bIsFirstSetCGRedPoint = true;
                            bIsShowCGRedPoint = true;
                        }
                        
                        lightenedCount = m_cardGameData.GetLightenedStarPictureListCountByChapterId(ss.ID);
                        cti.SetProgress(lightenedCount, ss.MaxStarmap);
                        // Assigned rather than added, so repeat visits do not stack click handlers
                        // on reused chapter items.
                        UIEventListener.Get(bigTableItem.gameObject).onClick = TableItemOnClick;
                    }

                    m_canLightenRedPoint.SetActive(bIsShowCGRedPoint);
                    grid.Reposition();
                    scroll.ResetPosition();
                    // Opening the requested chapter uses the same path as a tap, so it happens
                    // only when that chapter is unlocked.
                    if (selectedBigTableItem != null)
                    {
                        TableItemOnClick(selectedBigTableItem);
                    }
                    sb = null;
                    break;
                }
        }
    }

    /// <summary>
    /// Resets the wrap content to the start and renders the row count rounded up: 7 cards give 7 /
    /// 2 = 3 plus 1 = 4 rows, and 0 cards give 0 rows.
    /// </summary>
    private void RefreshCards(int count)
    {
        m_wrapContentHelper.ResetScroll();

        int maxCount;
        if (count == 0)
        {
            maxCount = 0;
        }
        else
        {
            maxCount = (count % SMALL_ROW_COUNT == 0 ? count / SMALL_ROW_COUNT : (count / SMALL_ROW_COUNT) + 1);
        }

        m_wrapContentHelper.Refresh(maxCount);
    }

    /// <summary>
    /// The dictionary text carries literal backslash-n pairs, which are turned into real line
    /// breaks before display.
    /// </summary>
    public void HelpTipsBtnOnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{11530}").Replace("\\n","\n"), StrDictionary.GetClientDictionaryString("#{11529}"));
    }

    /// <summary>
    /// Activates the tab, then finds the button group named after the tab and invokes its
    /// InactiveBtn callback directly, so the tab buttons show the same tab as the content.
    /// </summary>
    private void SwitchTab(int type)
    {
        SetActiveContentTab((CardGamePanel.TabType)type);
        string sType = ((CardGamePanel.TabType)type).ToString();
        //对应切换选项卡动态排版
        GameObject btns = RightTabBtns.transform.Find(sType).gameObject;
        if (btns != null)
        {
            var pro = btns.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (pro != null)
            {
                if (pro.onClickObj != null)
                {
                    pro.onClickObj(pro);
                }
            }
        }
    }
    //-----------------------------

    bool m_bIsInitedJiFenPanelShop = false;
    /// <summary>
    /// Slot widget lists cached by InitJiFenPanel, all indexed by goods slot position, plus the
    /// goods list last received from the server.
    /// </summary>
    List<Shark.GC_DispatchEventList.ShopGoodsInfo> m_lstCardGoods;
    List<UILabel> m_lstCardNameLabel;
    List<GameObject> m_lstSelectedCardIconBg;
    List<UISprite> m_lstCardIcon;//卡片Icon
    List<UISprite> m_lstQualityIcon;//质量框
    List<UISprite> m_lstCardMoneyIcon;//金钱Icon
    List<UILabel> m_lstCardMoneyNeedLabel;
    List<GameObject> m_lstSoldOutSign;
    List<GameObject> m_lstNowNeedSign;

    /// <summary>
    /// Cost type and amount of a manual shop refresh, stored by UpdateRefreshInfo and checked by
    /// RefreshBtnOnClick.
    /// </summary>
    private int m_handRefreshMoneyType;
    private int m_handRefreshMoneyNum;
    /// <summary>
    /// Runs once: walks the shop grid's children and caches each slot's icon, frame, price, name,
    /// selection, sold-out and needed-now widgets in lists sharing the slot index.
    /// </summary>
    void InitJiFenPanel()
    {
        if (m_bIsInitedJiFenPanelShop)
        {
            return;
        }
        m_lstCardGoods = new List<Shark.GC_DispatchEventList.ShopGoodsInfo>();
        m_lstCardIcon = new List<UISprite>();
        m_lstQualityIcon = new List<UISprite>();
        m_lstCardMoneyIcon = new List<UISprite>();
        m_lstCardMoneyNeedLabel = new List<UILabel>();
        m_lstCardNameLabel = new List<UILabel>();
        m_lstSelectedCardIconBg = new List<GameObject>();
        m_lstSoldOutSign = new List<GameObject>();
        m_lstNowNeedSign = new List<GameObject>();

        int childCount = m_refreshCardGrd.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            GameObject cardIcon = m_refreshCardGrd.transform.GetChild(i).gameObject;
            // Each slot is renamed to its index so JiFenCardIconOnClck can parse the tapped slot's
            // position from its name.
            cardIcon.name = i.ToString();
            UIEventListener.Get(cardIcon).onClick = JiFenCardIconOnClck;
            var icon = cardIcon.transform.Find("Icon").GetComponent<UISprite>();
            var qualityIcon = cardIcon.transform.Find("QualityFrame").GetComponent<UISprite>();
            var moneyIcon = cardIcon.transform.Find("NeedGold/GoldIcon").GetComponent<UISprite>();
            var moneyNeedLabel = cardIcon.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>();
            var cardNameLabel = cardIcon.transform.Find("NameLabel").GetComponent<UILabel>();
            var selectedIconBg = cardIcon.transform.Find("SelectedBg").gameObject;
            var soldOutSign = cardIcon.transform.Find("SoldOut").gameObject;
            var nowNeedSign = cardIcon.transform.Find("NowNeed").gameObject;
            m_lstCardIcon.Add(icon);
            m_lstQualityIcon.Add(qualityIcon);
            m_lstCardMoneyIcon.Add(moneyIcon);
            m_lstCardMoneyNeedLabel.Add(moneyNeedLabel);
            m_lstCardNameLabel.Add(cardNameLabel);
            m_lstSelectedCardIconBg.Add(selectedIconBg);
            m_lstSoldOutSign.Add(soldOutSign);
            m_lstNowNeedSign.Add(nowNeedSign);
        }

        m_bIsInitedJiFenPanelShop = true;
    }

    /// <summary>
    /// Index of the highlighted goods slot; it starts at the default 0 and is read by
    /// ConfirmBuyBtnOnClick.
    /// </summary>
    int m_currentSelectedCardIndex;

    /// <summary>
    /// Selects a goods slot and fills the confirm panel. Taps on slots past the goods count are
    /// ignored, a sold-out slot is highlighted but only shows a tip, and a card id missing from the
    /// table stops before the panel opens.
    /// </summary>
    private void JiFenCardIconOnClck(GameObject vGo)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        int selectIndex = int.Parse(vGo.name);
        if (selectIndex < 0 || selectIndex >= m_lstCardGoods.Count)
        {
            return;
        }
        // The old highlight is cleared only when the old index is still within the goods list.
        if (m_currentSelectedCardIndex >= 0 && m_currentSelectedCardIndex < m_lstCardGoods.Count)
        {
            m_lstSelectedCardIconBg[m_currentSelectedCardIndex].SetActive(false);
        }
        m_currentSelectedCardIndex = selectIndex;
        m_lstSelectedCardIconBg[m_currentSelectedCardIndex].SetActive(true);

        if (m_lstSoldOutSign[selectIndex].activeSelf)
        {
            MessageTipManager.ShowTips(11544);
            return;
        }

        Shark.GC_DispatchEventList.ShopGoodsInfo shopGoodsInfo = m_lstCardGoods[selectIndex];
        Shark.Tab_CardBase cardData = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(shopGoodsInfo.ItemId);
        if (cardData == null)
        {
            return;
        }

        m_cardNameLabel.text = cardData.CardName;
        // The price shown is the discounted price from GetGoodsPrice, the same value
        // ConfirmBuyBtnOnClick checks.
        m_moneyNeedLabel.text = GetGoodsPrice(shopGoodsInfo).ToString();
        m_moneyIcon.spriteName = Utils.GetMoneyIcon((Shark.MONEYTYPE)shopGoodsInfo.MoneyType);

        StringBuilder sb = new StringBuilder();
        sb.Append("Texture/CardGame/Card/").Append(cardData.CardImage);

        m_jiFenOwnedCardLabel.text = StrDictionary.GetClientDictionaryString("#{11546}", m_cardGameData.GetCardCount(cardData.ID));
        m_jiFenCardDescLabel.text = cardData.Tips;
        m_cardQualityFrame.spriteName = CardGameData.m_quanlityResName[cardData.Quality];

        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(sb.ToString(), m_cardTexture, null));
        UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.PopUIFacadeAnimation, m_jiFenConfirmBuyPanel);

        //详细信息
        Shark.Tab_StarmapBase starPictureData = null;

        int starPictureCount = 0;
        int lightenCount = 0;
        GameObject nameObj = null;
        UILabel nameLabel = null;

        // The star picture name list is rebuilt from nothing on each selection; -1 entries in the
        // card's list are skipped and not counted.
        NGUITools.DestroyChildren(m_jiFenStarPictureGrid.transform);
        
        for (int i = 0; i < cardData.StarmapID_List.Count; i++)
        {

            // Lit star pictures take their quality colour and unlit ones a fixed grey; each counts
            // toward the lit/total progress text built below.
            if (cardData.StarmapID_List[i] != -1)
            {
                starPictureCount++;
                nameObj = NGUITools.AddChild(m_jiFenStarPictureGrid.gameObject, m_prfbJieFenNameLabel);
                nameObj.SetActive(true);
                starPictureData = Shark.DataInstance<Shark.Tab_StarmapBase>.Instance.GetDataById(cardData.StarmapID_List[i]);
                nameLabel = nameObj.GetComponent<UILabel>();
                nameLabel.text = starPictureData.Name;
                if (GameManager.gameManager.PlayerDataPool.CardGameData.IsLightened(starPictureData.ID))
                {
                    lightenCount++;
                    UIManager.Set3rdLevelUILabelColorByQuality(nameLabel, starPictureData.Quality);
                }
                else
                {
                    UIManager.SetLabelColor(nameLabel, "[C4C4C4FF]");
                    
                }
            }
        }
        m_jiFenStarPictureGrid.Reposition();
        m_jiFenStarPictureScrollView.ResetPosition();

        sb.Remove(0, sb.Length);
        string tempStr = StrDictionary.GetClientDictionaryString("#{1667000}");
        sb.Append(tempStr).Append(lightenCount).Append("/").Append(starPictureCount);

        m_jiFenProcessLabel.text = sb.ToString();
        sb = null;
    }

    /// <summary>
    /// Clears the confirm panel's card texture; turning the widget off and on again makes the
    /// cleared texture take effect straight away.
    /// </summary>
    void CleanLastTex()
    {
        m_cardTexture.mainTexture = null;
        m_cardTexture.enabled = false;
        m_cardTexture.enabled = true;
    }

    public void JiFenMaskOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        CloseJiFenConfirmBuyPanel();
        CleanLastTex();
    }

    public void JiFenHelpTipsBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{11538}").Replace("\\n","\n"), StrDictionary.GetClientDictionaryString("#{11537}"));
    }

    /// <summary>
    /// Buys one unit of the selected goods. The balance of that goods' money type must cover the
    /// discounted price; otherwise a tip names the money and nothing is sent.
    /// </summary>
    public void ConfirmBuyBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        if (m_currentSelectedCardIndex < 0 || m_currentSelectedCardIndex >= m_lstCardGoods.Count)
        {
            return;
        }
        // The index is checked first because the goods list may have changed or shrunk since the
        // slot was selected.
        Shark.GC_DispatchEventList.ShopGoodsInfo vGoodsInfo = m_lstCardGoods[m_currentSelectedCardIndex];
        // 查询是否有足够的金币类型来购买商品
        if (m_money.GetMoneyByType(vGoodsInfo.MoneyType) < GetGoodsPrice(vGoodsInfo))
        {
            MessageTipManager.ShowTips(11541, Utils.GetMoneyName((Shark.MONEYTYPE)vGoodsInfo.MoneyType));
            return;
        }
        // The panel closes before the request is sent; the result arrives later as an OnBoughtItem
        // event handled by ShowBoughtItem.
        CloseJiFenConfirmBuyPanel();
        CleanLastTex();
        Shark.GC_DispatchEventList.CG_ShopBuy_Ask netInfo = new Shark.GC_DispatchEventList.CG_ShopBuy_Ask();
        netInfo.shopItemId = vGoodsInfo.GoodsId;
        netInfo.shopItemNum = 1;

        Shark.NetworkSystem.Instance.SendMessage(netInfo);
    }

    private void CloseJiFenConfirmBuyPanel()
    {
        UIAnimationUtil.CommonCloseUI(m_jiFenConfirmBuyPanel, OnCloseJiFenConfirmBuyPanelFinished);
    }

    private void OnCloseJiFenConfirmBuyPanelFinished()
    {
        m_jiFenConfirmBuyPanel.SetActive(false);
    }

    /// <summary>
    /// Hides the shop content and shows the waiting label, then requests the goods list;
    /// UpdateRefreshInfo reverses the visibility when the reply arrives.
    /// </summary>
    private void SendRequestShopItemsMsg()
    {
        m_jiFenContentContainer.SetActive(false);
        m_onRequestTipsLabel.gameObject.SetActive(true);
        Shark.GC_DispatchEventList.CG_RequestShopGoods vMsg = new Shark.GC_DispatchEventList.CG_RequestShopGoods();
        vMsg.ShopId = 5;//集福商店固定是5
        Shark.NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// Checks the manual refresh cost and sends a refresh request. For a YINBI or YUANBAO cost the
    /// balance checked is the sum of GetMoneyByType for that type and GetMoney_YuanBao; other types
    /// use their own balance alone.
    /// </summary>
    public void RefreshBtnOnClick()
    {
        //检测条件是否满足
        long playerMoney = 0;
        if (m_handRefreshMoneyType == (int)Shark.MONEYTYPE.MONEY_YINBI || m_handRefreshMoneyType == (int)Shark.MONEYTYPE.MONEY_YUANBAO)
        {
            playerMoney = m_money.GetMoneyByType(m_handRefreshMoneyType) + m_money.GetMoney_YuanBao();
        }
        else
        {
            playerMoney = m_money.GetMoneyByType(m_handRefreshMoneyType);
        }
        if (playerMoney < m_handRefreshMoneyNum)
        {
            MessageTipManager.ShowTips(11542, Utils.GetMoneyName((Shark.MONEYTYPE)m_handRefreshMoneyType));
            return;
        }
        // For those two money types, a positive cost opens a confirm box unless
        // NoMoreWarningYunaBaoConsume is set; a free refresh and other money types send at once.
        if (m_handRefreshMoneyType == (int)Shark.MONEYTYPE.MONEY_YINBI || m_handRefreshMoneyType == (int)Shark.MONEYTYPE.MONEY_YUANBAO)
        {
            if (m_handRefreshMoneyNum > 0)
            {
                string openBoxContent = StrDictionary.GetClientDictionaryString("#{11547}");
                string optionContent = Utils.GetClientDictionaryString_WithNameSex("#{11437}");
                if (!m_cardGameData.NoMoreWarningYunaBaoConsume)
                {
                    MessageBoxLogic.OpenOptionOkCancelBox(openBoxContent, null, ConfirmShopRefresh, null, optionContent, NGUIText.Alignment.Left, -1, -1, null, null, false);
                }
                else
                {
                    ConfirmShopRefresh(null);
                }
            }
            else
            {
                ConfirmShopRefresh(null);   
            }
        }
        else
        {
            ConfirmShopRefresh(null);
        }       
    }

    /// <summary>
    /// obj is the option box value; a value that converts to true sets NoMoreWarningYunaBaoConsume,
    /// so later paid refreshes skip the box. Direct calls pass null and leave the setting
    /// unchanged.
    /// </summary>
    private void ConfirmShopRefresh(object obj)
    {
        if (obj != null && Convert.ToBoolean(obj))
        {
            m_cardGameData.NoMoreWarningYunaBaoConsume = true;
        }

        Shark.GC_DispatchEventList.CG_ShopRefresh_Ask netInfo = new Shark.GC_DispatchEventList.CG_ShopRefresh_Ask();
        // Uses the same shop id as SendRequestShopItemsMsg.
        netInfo.ShopTypeId = 5;

        Shark.NetworkSystem.Instance.SendMessage(netInfo);

        ShopTabLogic.m_currentTabIndex = GameDefine_Globe.ShopPanelTabType.CardPanelJiFenTabShop;
    }

    /// <summary>
    /// Handles the shop goods reply: shows the content, shows the refresh time unless
    /// RefreshTimeType is -1, shows the manual refresh cost when allowed, and fills the slots.
    /// </summary>
    void UpdateRefreshInfo(Shark.GC_DispatchEventList.GC_RetShopGoods vMsg)
    {
        m_jiFenContentContainer.SetActive(true);
        m_onRequestTipsLabel.gameObject.SetActive(false);
        m_refreshInfoContainer.SetActive(vMsg.RefreshTimeType != -1);
        m_handRefreshContainer.SetActive(vMsg.CanRefreshByHand);

        StringBuilder sb = new StringBuilder();
        if (m_refreshInfoContainer.activeSelf)
        {
            Shark.ERefreshType vRefreshType = (Shark.ERefreshType)vMsg.RefreshTimeType;
            int currentTime = 0;
            switch (vRefreshType)
            {
                case Shark.ERefreshType.RT_CLOCKTIME:
                    {
                        // Clock time is packed as hours times 100 plus minutes: 930 shows as 9:30
                        // and 905 as 9:05.
                        sb.Append(vMsg.RefreshTime / 100).Append(":").Append((vMsg.RefreshTime % 100).ToString("00"));
                        m_refreshTimeLabel.text = sb.ToString();
                        break;
                    }
                case Shark.ERefreshType.RT_COUNTDOWN:
                    {
                        // The countdown is packed as three two-digit fields: 20530 gives 2, then
                        // 205 % 100 = 5, then 30, each followed by its dictionary unit string.
                        // Zero leading fields are left out, but the last field is always shown.
                        currentTime = vMsg.RefreshTime / 10000;
                        if (currentTime != 0)
                        {
                            sb.Append(currentTime).Append(StrDictionary.GetClientDictionaryString("#{1667001}"));
                        }
                        currentTime = (vMsg.RefreshTime / 100) % 100;
                        if (currentTime != 0)
                        {
                            sb.Append(currentTime).Append(StrDictionary.GetClientDictionaryString("#{1667002}"));
                        }
                        sb.Append((vMsg.RefreshTime % 100)).Append(StrDictionary.GetClientDictionaryString("#{1667003}"));
                        m_refreshTimeLabel.text = sb.ToString();
                        break;
                    }
                case Shark.ERefreshType.RT_INVALID:
                default:
                    break;
                case Shark.ERefreshType.RT_FIXEDINTERVL:
                    {
                        // Same packing as clock time, but the first field is padded too: 905 shows
                        // as 09:05.
                        sb.Append((vMsg.RefreshTime / 100).ToString("00")).Append(":").Append((vMsg.RefreshTime % 100).ToString("00"));
                        m_refreshTimeLabel.text = sb.ToString();
                        break;
                    }
            }
        }

        if (vMsg.CanRefreshByHand)
        {
            m_handRefreshMoneyType = vMsg.HandRefreshMoneyType;
            m_handRefreshMoneyNum = vMsg.HandRefreshMoneyNum;

            m_refreshMoneyNeedLabel.text = vMsg.HandRefreshMoneyNum.ToString();
            // The cost label is white when the balance of that money type alone covers the cost,
            // and red otherwise.
            if (m_money.GetMoneyByType(m_handRefreshMoneyType) >= m_handRefreshMoneyNum)
            {
                m_refreshMoneyNeedLabel.color = Color.white;
            }
            else
            {
                m_refreshMoneyNeedLabel.color = Utils.GetColorByString("FF5E5E");
            }
            m_refreshMoneyIcon.spriteName = Utils.GetMoneyIcon((Shark.MONEYTYPE)vMsg.HandRefreshMoneyType);
        }
        RefreshCardsInfo(vMsg.GoodsList);
        sb = null;
    }

    /// <summary>
    /// Discount is in tenths, with 10 (the value used when none is given) meaning full price.
    /// Integer arithmetic rounds down: price 200 at discount 8 gives 160, and price 15 at discount
    /// 7 gives 105 / 10 = 10. Null goods cost 0.
    /// </summary>
    private int GetGoodsPrice(Shark.GC_DispatchEventList.ShopGoodsInfo vGoodsInfo)
    {
        if (vGoodsInfo == null)
        {
            return 0;
        }

        int vDiscount = 10;
        if (vGoodsInfo.DiscountSpecified)
        {
            vDiscount = vGoodsInfo.Discount;
        }
        return (vGoodsInfo.Price * vDiscount) / 10;
    }

    /// <summary>
    /// True when any star picture listed for the card, skipping -1 entries and ids missing from the
    /// table, is not yet lit and still needs this card.
    /// </summary>
    bool IsCardNowNeedForLighten(Shark.Tab_CardBase vCardBase)
    {
        Shark.Tab_StarmapBase data;
        int starmapId;
        for (int i = 0; i < vCardBase.StarmapID_List.Count; i++)
        {
            starmapId = vCardBase.StarmapID_List[i];
            if (starmapId != -1)
            {
                data = Shark.DataInstance<Shark.Tab_StarmapBase>.Instance.GetDataById(starmapId);
                if (data == null)
                {
                    continue;
                }
                if (!m_cardGameData.IsLightened(data.ID) && m_cardGameData.IsCardNowNeedForLightenStarPicture(data, vCardBase.ID))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Stores the new goods list and fills slot i from goods i. Goods whose card id is not in the
    /// table leave their slot as it was, as do slots past the goods count.
    /// </summary>
    private void RefreshCardsInfo(List<Shark.GC_DispatchEventList.ShopGoodsInfo> lstGoodsInfo)
    {
        m_lstCardGoods = lstGoodsInfo;

        int cardsCount = m_lstCardGoods.Count;
        Shark.Tab_CardBase cardData;
        
        {
            Shark.GC_DispatchEventList.ShopGoodsInfo vGoodsInfo;
            for (int i = 0; i < cardsCount; i++)
            {
                vGoodsInfo = m_lstCardGoods[i];
                cardData = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(vGoodsInfo.ItemId);
                if (cardData != null)
                {
                    m_lstCardNameLabel[i].text = cardData.CardName;
                    UIManager.SetItemQualityIcon(m_lstQualityIcon[i], cardData.Quality);
                    m_lstSelectedCardIconBg[i].SetActive(false);
                    UIManager.SetSprite(m_lstCardIcon[i], cardData.CardIcon);


                    m_lstCardMoneyIcon[i].spriteName = Utils.GetMoneyIcon((Shark.MONEYTYPE)vGoodsInfo.MoneyType);
                    m_lstCardMoneyNeedLabel[i].text = GetGoodsPrice(vGoodsInfo).ToString();
                    // A count of 0 or less marks the slot sold out, and a sold-out slot never
                    // shows the needed-now sign.
                    m_lstSoldOutSign[i].SetActive(vGoodsInfo.Count <= 0);

                    if (m_lstSoldOutSign[i].activeSelf)
                    {
                        m_lstNowNeedSign[i].SetActive(false);
                    }
                    else
                    {
                        m_lstNowNeedSign[i].SetActive(IsCardNowNeedForLighten(cardData));
                    }
                }
            }
        }
    }

    /*
     * 根据GoodsId索引列表对应位置，用于更新界面数据
     */
    int GetCardGoodsIndexByGooldsId(int nGoodsId)
    {
        // Linear search for the slot index of a goods id; -1 when it is not in the current list.
        int nlstCardCount = m_lstCardGoods.Count, ret;
        for (ret = 0; ret < nlstCardCount; ret++)
        {
            if (m_lstCardGoods[ret].GoodsId == nGoodsId)
            {
                return ret;
            }
        }

        return -1;
    }

    Shark.GC_DispatchEventList.ShopGoodsInfo GetCardGoodsInfoByGoodsId(int nGoodsId)
    {
        int nlstCardCount = m_lstCardGoods.Count, ret;
        for (ret = 0; ret < nlstCardCount; ret++)
        {
            if (m_lstCardGoods[ret].GoodsId == nGoodsId)
            {
                return m_lstCardGoods[ret];
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the buy result. Each listed failure code shows its own tip, with the money name for
    /// the not-enough-money code, and any other code shows nothing. On success a tip shows, and a
    /// num of 0 marks that goods slot sold out.
    /// </summary>
    public void ShowBoughtItem(bool mSucc, int bResult, int id, int num)
    {

        if (!mSucc)
        {
            if (bResult == 88)
            {
                Shark.GC_DispatchEventList.ShopGoodsInfo vtmpInfo = GetCardGoodsInfoByGoodsId(id);
                if (vtmpInfo != null)
                {
                    MessageTipManager.ShowTips(11541, Utils.GetMoneyName((Shark.MONEYTYPE)vtmpInfo.MoneyType));
                }
            }
            else if (bResult == 90)
            {
                MessageTipManager.ShowTips(3102);
            }
            else if (bResult == 39)
            {
                MessageTipManager.ShowTips(11636);
            }
            else if (bResult == 136)
            {
                MessageTipManager.ShowTips(3115);
            }
        }
        else
        {
            MessageTipManager.ShowTips(3117);
            // 更新返回值的数据
            int index = GetCardGoodsIndexByGooldsId(id);
            if (index != -1)
            {
                if (num == 0)
                {
                    m_lstSoldOutSign[index].SetActive(true);
                    m_lstNowNeedSign[index].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Maps the refresh result codes 0 to 4 to tips; any other code shows nothing.
    /// </summary>
    public void ShowRefreshResult(int result)
    {
        if (result == 0)
        {
            MessageTipManager.ShowTips(3200);
        }
        else if (result == 1)
        {
            MessageTipManager.ShowTips(3109);
        }
        else if (result == 2)
        {
            MessageTipManager.ShowTips(3103);
        }
        else if (result == 3)
        {
            MessageTipManager.ShowTips(3110);
        }
        else if (result == 4)
        {
            MessageTipManager.ShowTips(3111);
        }
    }
    //----------------------jifenTab over

    //------------------------------
    string GetMoneySpriteNameByType(int nMoneyType)
    {
        return Utils.GetMoneyIcon((Shark.MONEYTYPE)nMoneyType);
    }

    // Card Packet Tab
    private void InitCardPacket()
    {
        // Hides a result panel left open from an earlier visit, then, only on the first call,
        // reads card shop ids 1 to 4 into the packet fields and fills the three packet labels for
        // ids 1 to 3.
        if (m_cardPacketResultPanel.activeSelf)
        {
            m_cardPacketResultPanel.SetActive(false); //Bug 29368
        }

        if (m_bIsInitedCardPacketShop)
        {
            return;
        }
        m_lstFlyCardIcon = new List<GameObject>();

        var cardPacketData = Shark.DataInstance<Shark.Tab_CardShop>.Instance.GetDataById(1);
        if (cardPacketData != null)
        {
            m_packetMoneyIcon_0.spriteName = GetMoneySpriteNameByType(cardPacketData.GoldType);
            m_packetNameLabel_0.text = cardPacketData.Name;
            m_packetPriceLabel_0.text = cardPacketData.PayGold.ToString();
        }
        m_oneJiFenCardPacketData = cardPacketData;

        cardPacketData = Shark.DataInstance<Shark.Tab_CardShop>.Instance.GetDataById(2);
        if (cardPacketData != null)
        {
            m_packetMoneyIcon_1.spriteName = GetMoneySpriteNameByType(cardPacketData.GoldType);
            m_packetNameLabel_1.text = cardPacketData.Name;
            m_packetPriceLabel_1.text = cardPacketData.PayGold.ToString();
        }
        m_oneTuHaoCardPacketData = cardPacketData;

        cardPacketData = Shark.DataInstance<Shark.Tab_CardShop>.Instance.GetDataById(3);
        if (cardPacketData != null)
        {
            m_packetMoneyIcon_2.spriteName = GetMoneySpriteNameByType(cardPacketData.GoldType);
            m_packetNameLabel_2.text = cardPacketData.Name;
            m_packetPriceLabel_2.text = cardPacketData.PayGold.ToString();
        }
        m_tenTuHaoCardPacketData = cardPacketData;
        // Id 4 gets no label of its own; its price is shown only on the continue-ten button after
        // a JiFen purchase.
        cardPacketData = Shark.DataInstance<Shark.Tab_CardShop>.Instance.GetDataById(4);
        m_tenJiFenCardPacketData = cardPacketData;


        m_bIsInitedCardPacketShop = true;
    }
    public void CardPacketHelpTipsBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{11540}").Replace("\\n","\n"), StrDictionary.GetClientDictionaryString("#{11539}"));
    }

    /// <summary>
    /// The packet type is set before the affordability check, so it changes even when no request is
    /// sent.
    /// </summary>
    public void NormalBuyBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        m_buyCardPacketType = EBuyCardPacketType.JiFen;
        BuyCardPacketById(m_oneJiFenCardPacketData);
    }

    /// <summary>
    /// Sends a buy request for one packet row when the balance of its GoldType covers PayGold; a
    /// null row does nothing, and low funds show a tip. The reply arrives as an
    /// OnBuyCardPacketResult event.
    /// </summary>
    private void BuyCardPacketById(Shark.Tab_CardShop vCardShop)
    {
        if (vCardShop == null)
        {
            return;
        }
        if (m_money.GetMoneyByType(vCardShop.GoldType) < vCardShop.PayGold)
        {
            MessageTipManager.ShowTips(11541, Utils.GetMoneyName((Shark.MONEYTYPE)vCardShop.GoldType));
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCardPacket_Ask requestMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCardPacket_Ask();
        requestMsg.CardPacketId = vCardShop.ID;
        Shark.NetworkSystem.Instance.SendMessage(requestMsg);
    }

    public void BuyOneBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        m_buyCardPacketType = EBuyCardPacketType.TuHao_XingYu;
        BuyCardPacketById(m_oneTuHaoCardPacketData);
    }

    public void BuyTenBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        m_buyCardPacketType = EBuyCardPacketType.TuHao_XingYu;
        BuyCardPacketById(m_tenTuHaoCardPacketData);
    }


    /// <summary>
    /// Repeats a single purchase of the last bought family; with no purchase yet the type is still
    /// its JiFen default.
    /// </summary>
    public void ContinueBuyOneBtnOnClick()
    {
        if (m_buyCardPacketType == EBuyCardPacketType.JiFen)
        {
            NormalBuyBtnOnClick();
        }
        else if (m_buyCardPacketType == EBuyCardPacketType.TuHao_XingYu)
        {
            BuyOneBtnOnClick();
        }
    }

    /// <summary>
    /// The JiFen family has no ten-pack button of its own, so its ten-pack row is bought here
    /// directly.
    /// </summary>
    public void ContinueBuyTenBtnOnClick()
    {
        if (m_buyCardPacketType == EBuyCardPacketType.JiFen)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
            BuyCardPacketById(m_tenJiFenCardPacketData);
        }
        else if (m_buyCardPacketType == EBuyCardPacketType.TuHao_XingYu)
        {
            BuyTenBtnOnClick();
        }
    }

    /// <summary>
    /// Closes the result panel with its animation and clears the icons and their animation at once.
    /// </summary>
    public void ConfirmPacketResultBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        UIAnimationUtil.CommonCloseUI(m_cardPacketResultPanel, OnCloseFinished);
        ClearFlyCardIcon();
    }

    void OnCloseFinished()
    {
        m_cardPacketResultPanel.SetActive(false);        
    }

    /// <summary>
    /// Merges the reply's parallel CardId and CardCount lists into a count per card. Example: ids
    /// 7, 9, 7 with counts 1, 0, 2 give {7: 3}; card 9 is left out because its first count was 0. A
    /// repeat of an id already present is added whatever its count.
    /// </summary>
    Dictionary<int, int> GetStackCardInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret vMsg)
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();

        for (int i = 0; i < vMsg.CardId.Count; i++)
        {
            if (!dict.ContainsKey(vMsg.CardId[i]))
            {
                if (vMsg.CardCount[i] > 0)
                {
                    dict.Add(vMsg.CardId[i], vMsg.CardCount[i]);
                }
            }
            else
            {
                dict[vMsg.CardId[i]] += vMsg.CardCount[i];
            }
        }

        return dict;
    }

    /// <summary>
    /// Shows the cards received from a packet. The panel pops open only when it is not already
    /// shown, so continue-buys refresh it in place, and the continue buttons get the prices of the
    /// family just bought.
    /// </summary>
    private void UpdateBuyCardPacketResult(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret vMsg)
    {

        if (!m_cardPacketResultPanel.activeSelf)
        {
            UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.ScaleFrom0To100, m_cardPacketResultPanel);
        }

        // JiFen uses packet slot 0's icon for both continue buttons and the ten-pack price from
        // the id 4 row; the other family copies slots 1 and 2.
        if (m_buyCardPacketType == EBuyCardPacketType.JiFen)
        {
            m_continueBuyPacketMoneyIcon_1.spriteName = m_packetMoneyIcon_0.spriteName;
            m_continueBuyPacketPriceLabel_1.text = m_packetPriceLabel_0.text;
            m_continueBuyPacketMoneyIcon_2.spriteName = m_packetMoneyIcon_0.spriteName;
            m_continueBuyPacketPriceLabel_2.text = m_tenJiFenCardPacketData.PayGold.ToString();
        }
        else if (m_buyCardPacketType == EBuyCardPacketType.TuHao_XingYu)
        {
            m_continueBuyPacketMoneyIcon_1.spriteName = m_packetMoneyIcon_1.spriteName;
            m_continueBuyPacketPriceLabel_1.text = m_packetPriceLabel_1.text;
            m_continueBuyPacketMoneyIcon_2.spriteName = m_packetMoneyIcon_2.spriteName;
            m_continueBuyPacketPriceLabel_2.text = m_packetPriceLabel_2.text;
        }

        Dictionary<int, int> dict = GetStackCardInfo(vMsg);

        // Icons from the previous result are removed first; a reply with no positive counts shows
        // the no-card label in place of the list.
        ClearFlyCardIcon();
        if (dict.Count <= 0)
        {
            m_noCardLabel.gameObject.SetActive(true);
            m_resultScrollView.gameObject.SetActive(false);
            return;
        }
        m_noCardLabel.gameObject.SetActive(false);
        m_resultScrollView.gameObject.SetActive(true);

        PutToCardGrid(dict);

        // With more than ten distinct cards every icon shows at once; with ten or fewer a copy of
        // each flies into place one after another.
        if (dict.Count > 10)
        {
            SetAllIconVisible();
        }
        else
        {
            CopyToFlyList(m_resultGrid);
            m_nCurrentFlyIndex = 0;
            StartFlyCardIcon();
        }
    }

    /// <summary>
    /// Shows every result icon and springs the list by the row count minus 2 rows. Example: 13
    /// icons with 5 per line make 3 rows, so the list moves up by one cell height.
    /// </summary>
    void SetAllIconVisible()
    {
        int count = m_resultGrid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            m_resultGrid.transform.GetChild(i).gameObject.SetActive(true);
        }
        int row = m_resultGrid.transform.childCount / m_resultGrid.maxPerLine;
        if (m_resultGrid.transform.childCount % m_resultGrid.maxPerLine != 0)
        {
            ++row;
        }
        row -= 2;//2 for offset
        Vector3 targetPosit = m_resultScrollView.transform.localPosition + new Vector3(0, row * m_resultGrid.cellHeight, 0);
        SpringPanel.Begin(m_resultScrollView.gameObject, targetPosit, 3f);
    }

    /// <summary>
    /// Creates one grid cell per distinct card, named by its position, so CopyToFlyList and FlyOver
    /// can match copies to cells by child index. The scroll view is then put back to the state
    /// saved in Awake.
    /// </summary>
    private void PutToCardGrid(Dictionary<int, int> vDict)
    {
        GameObject flyCardIcon = null;
        int i = 0;
        foreach (var item in vDict)
        {
            flyCardIcon = NGUITools.AddChild(m_resultGrid.gameObject, m_prfbFlyCardIcon);
            InitOneFlyCardInfo(flyCardIcon, item.Key, item.Value);
            flyCardIcon.name = i.ToString();
            i++;
        }

        m_resultGrid.Reposition();
        m_resultScrollViewPanel.clipOffset = m_initPanelClipOffset;
        m_resultScrollViewPanel.cachedTransform.localPosition = m_initPanelLocalPos;
        m_resultScrollView.transform.localPosition = m_scrollViewOrgPosit;
        
    }

    /// <summary>
    /// Clones every grid cell under the result panel, shrunk to scale 0 at (0, 100, 0), the same
    /// start values StartFlyCardIcon gives the tweens.
    /// </summary>
    private void CopyToFlyList(UIGrid vGrid)
    {
        GameObject flyCardIcon = null;
        int childsCount = vGrid.transform.childCount;
        for (int i = 0; i < childsCount; i++)
        {
            flyCardIcon = NGUITools.AddChild(m_cardPacketResultPanel, vGrid.transform.GetChild(i).gameObject);
            flyCardIcon.name = i.ToString();
            flyCardIcon.transform.localScale = new Vector3(0, 0, 0);
            flyCardIcon.transform.localPosition = new Vector3(0, 100, 0);
            m_lstFlyCardIcon.Add(flyCardIcon);
        }
    }

    /// <summary>
    /// Animates the copy at m_nCurrentFlyIndex: scale from 0 to 1 and position from (0, 100, 0) to
    /// the sum of the scroll view, grid and target cell local positions. FlyOver runs when the
    /// position tween ends.
    /// </summary>
    private void StartFlyCardIcon()
    {
        if (m_nCurrentFlyIndex < -1 && m_nCurrentFlyIndex >= m_lstFlyCardIcon.Count)
        {
            return;
        }

        m_bIsOnFlyCardIcon = true;
        GameObject flyCardIcon = m_lstFlyCardIcon[m_nCurrentFlyIndex];

        TweenScale tScale = flyCardIcon.GetComponent<TweenScale>();
        tScale.from = new Vector3(0, 0, 0);
        tScale.to = new Vector3(1, 1, 1);
        tScale.enabled = true;
        tScale.ResetToBeginning();
        tScale.PlayForward();
        flyCardIcon.SetActive(true);
        GameObject targetObj = m_resultGrid.transform.GetChild(m_nCurrentFlyIndex).gameObject;
        TweenPosition tPos = flyCardIcon.GetComponent<TweenPosition>();
        tPos.from = new Vector3(0, 100, 0);
        tPos.to = m_resultScrollView.transform.localPosition + m_resultGrid.transform.localPosition + targetObj.transform.localPosition;
        tPos.enabled = true;
        tPos.ResetToBeginning();
        tPos.PlayForward();
        tPos.SetOnFinished(FlyOver);
    }

    /// <summary>
    /// Destroys the copy that just arrived, reveals the real grid cell at the same index, and
    /// starts the next copy until the last index has been done.
    /// </summary>
    private void FlyOver()
    {
        m_bIsOnFlyCardIcon = false;
        GameObject flyCardIcon = m_lstFlyCardIcon[m_nCurrentFlyIndex];
        m_lstFlyCardIcon[m_nCurrentFlyIndex] = null;
        MonoBehaviour.Destroy(flyCardIcon);
        m_resultGrid.transform.GetChild(m_nCurrentFlyIndex).gameObject.SetActive(true);
        if (m_nCurrentFlyIndex < m_lstFlyCardIcon.Count - 1 && !m_bIsOnFlyCardIcon)
        {
            m_nCurrentFlyIndex++;
            StartFlyCardIcon();
        }
    }

    /// <summary>
    /// Destroys any remaining copies and every grid cell, and sets the index to -1. Called before
    /// each new result and on confirm, so an animation still running stops with nothing left to
    /// show.
    /// </summary>
    private void ClearFlyCardIcon()
    {
        m_bIsOnFlyCardIcon = false;
        for (int i = 0; i < m_lstFlyCardIcon.Count; i++)
        {
            if (m_lstFlyCardIcon[i] != null)
            {
                MonoBehaviour.Destroy(m_lstFlyCardIcon[i]);
                
            }
        }
        m_lstFlyCardIcon.Clear();
        NGUITools.DestroyChildren(m_resultGrid.transform);
        m_nCurrentFlyIndex = -1;
        m_resultSpingPanel.enabled = false;
    }

    /// <summary>
    /// Fills one result cell with the card's quality frame, name, coloured name and icon, and a
    /// count label such as X3; a card id missing from the table leaves the cell as cloned.
    /// </summary>
    private void InitOneFlyCardInfo(GameObject vFlyCardIcon, int nCardId, int nCardCount)
    {
        Shark.Tab_CardBase data = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(nCardId);
        if (data == null)
        {
            return;
        }
        UILabel cardNameLabel = vFlyCardIcon.transform.Find("NameLabel").GetComponent<UILabel>();
        UILabel cardNumLabel = vFlyCardIcon.transform.Find("NumLabel").GetComponent<UILabel>();
        UISprite cardIconSprite = vFlyCardIcon.transform.Find("Icon").GetComponent<UISprite>();
        UIManager.SetItemQualityIcon(vFlyCardIcon.transform.Find("QualityFrame").GetComponent<UISprite>(), data.Quality);
        cardNameLabel.text = data.CardName;
        UIManager.SetSprite(cardIconSprite, data.CardIcon);
        UIManager.Set3rdLevelUILabelColorByQuality(cardNameLabel, data.Quality);
        StringBuilder sb = new StringBuilder();
        sb.Append("X").Append(nCardCount);
        cardNumLabel.text = sb.ToString();
        sb = null;
    }

    //卡片碎片Tab里显示卡片信息的提示面板
    public void ShowCardTipsPanel(int nCardId, int nStarPictureId)
    {
        // Pops up the card tips panel and initialises it with the card and star picture ids.
        UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.PopUIFacadeAnimation, this.m_cardTipsPanel.gameObject);
        CheckAndAddComp<CardTipsPanel>(m_cardTipsPanel).Init(nCardId, nStarPictureId);
    }

    /// <summary>
    /// Handler for the OnUpdateRedPoint event; sets only the tab-level red point.
    /// </summary>
    private void UpdateRedPoint(bool bShowRedPoint)
    {
        m_canLightenRedPoint.SetActive(bShowRedPoint);
    }

    /// <summary>
    /// Unlike GetTableItemByCardId, this checks every child of every wrap row, active or not, and
    /// adds a CardTableItem to any child that lacks one.
    /// </summary>
    private CardTableItem GetCardTableItemByCardId(int nCardId)
    {
        int cTableChunksCount = m_wrapContent.transform.childCount;
        int tableCount = 0;
        CardTableItem itemCti;
        for (int i = 0; i < cTableChunksCount; i++)
        {
            var fullCTTrans = m_wrapContent.transform.GetChild(i);
            tableCount = fullCTTrans.transform.childCount;
            for (int j = 0; j < tableCount; j++)
            {
                itemCti = CheckAndAddComp<CardTableItem>(fullCTTrans.GetChild(j).gameObject);
                if (itemCti != null && itemCti.lci != null && itemCti.lci.Id == nCardId)
                {
                    return itemCti;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Plays the break effect on each broken card that has a slot, and only while the card panel is
    /// shown. The score argument is not used, and null or empty lists return early.
    /// </summary>
    private void UpdateCardBreakInfo(int nCardScore, List<int> lstCardId, byte[] lstCardCount)
    {
        if (!m_cardPanel.activeSelf)
        {
            return;
        }
        int nCardId = 0;
        if (lstCardId == null || lstCardId.Count == 0)
        {
            return;
        }
        if (lstCardCount == null || lstCardCount.Length == 0)
        {
            return;
        }        
        CardTableItem currentCTItem = null;
        for (int i = 0; i < lstCardId.Count; i++)
        {
            nCardId = lstCardId[i];
            currentCTItem = GetCardTableItemByCardId(nCardId);
            if (currentCTItem != null)
            {
                // Effects are created in the BG_UI_kapai_fenjie_01 group, which HandleOnDisable
                // removes by name when the panel is disabled.
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_kapai_fenjie_01", currentCTItem.m_effectPoint, 0, "BG_UI_kapai_fenjie_01", 2000);
            }
        }
    }

    /// <summary>
    /// Handler for the OnShowCardComposeInfo event; the dialog is opened through
    /// CardDetailInfoPanel's static method with this panel as owner.
    /// </summary>
    private void ShowCompoundDlg(int nCardId)
    {
        CardDetailInfoPanel.ShowCompoundDlg(this, nCardId);
    }

    /// <summary>
    /// Reacts only when the enabled object's name matches this panel, then registers every data
    /// event handler. Each registration must have a matching removal in HandleOnDisable with the
    /// same type arguments.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int>(EEventType.OnUpdateCardScore, UpdateScore);
        CEventManager.Instance.RegisterEvent<List<int>, byte[]>(EEventType.OnUpdateCardBag, UpdateCardCount);
        CEventManager.Instance.RegisterEvent<int, int, int>(EEventType.OnUpdateStarPictureLightCounter, UpdateChapterStarPictureLightedCount);
        CEventManager.Instance.RegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.OnSetCardPanelCallType, SetPanelCallType);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.OnUpdateBreakCardTipsLabel, UpdateBreakCardTipsLabel);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnSwitchCardGameTab, SwitchTab);
        CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_RetShopGoods>(EEventType.OnQueryShopItemsFinish, UpdateRefreshInfo);
        CEventManager.Instance.RegisterEvent<bool, int, int, int>(EEventType.OnBoughtItem, ShowBoughtItem);
        CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret>(EEventType.OnBuyCardPacketResult, UpdateBuyCardPacketResult);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnRefreshResult, ShowRefreshResult);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.OnUpdateRedPoint, UpdateRedPoint);
        CEventManager.Instance.RegisterEvent<int, List<int>, byte[]>(EEventType.OnUpdateCardBreakInfo, UpdateCardBreakInfo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnShowCardComposeInfo, ShowCompoundDlg);
    }

    /// <summary>
    /// Reacts only to this panel's name; removes the handlers registered in HandleOnEnable, then
    /// stops queued scroll moves and removes the break and redraw effect groups.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnUpdateCardScore, UpdateScore);
        CEventManager.Instance.UnRegisterEvent<List<int>, byte[]>(EEventType.OnUpdateCardBag, UpdateCardCount);
        CEventManager.Instance.UnRegisterEvent<int, int, int>(EEventType.OnUpdateStarPictureLightCounter, UpdateChapterStarPictureLightedCount);
        CEventManager.Instance.UnRegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.OnSetCardPanelCallType, SetPanelCallType);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.OnUpdateBreakCardTipsLabel, UpdateBreakCardTipsLabel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnSwitchCardGameTab, SwitchTab);
        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_RetShopGoods>(EEventType.OnQueryShopItemsFinish, UpdateRefreshInfo);
        CEventManager.Instance.UnRegisterEvent<bool, int, int, int>(EEventType.OnBoughtItem, ShowBoughtItem);
        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret>(EEventType.OnBuyCardPacketResult, UpdateBuyCardPacketResult);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnRefreshResult, ShowRefreshResult);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.OnUpdateRedPoint, UpdateRedPoint);
        CEventManager.Instance.UnRegisterEvent<int, List<int>, byte[]>(EEventType.OnUpdateCardBreakInfo, UpdateCardBreakInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnShowCardComposeInfo, ShowCompoundDlg);
        
        CancleSpringMove();
        EffectManager.Instance.RemoveByGroupName("BG_UI_kapai_chonghui_01");
        EffectManager.Instance.RemoveByGroupName("BG_UI_kapai_fenjie_01");
    }

    /// <summary>
    /// Removes the data handlers and the enable and disable listeners registered in Awake, then
    /// nulls the widget references. The private lists and data fields are left as they are.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
        m_mainPlanel = null;
        m_newCardScrollView = null;
        m_wrapContent = null;
        RightTabBtns = null;
        m_starPictureScrollView = null;
        m_starPictureGrid = null;
        m_prfbChapterTableItem = null;
        m_cardPanel = null;
        m_starPicturePanel = null;
        m_chapterDetailPanel = null;
        m_cardTipsPanel = null;
        m_batchBreakButton = null;
        m_cancleBreakButton = null;
        m_confirmBreakButton = null;
        m_filterContainer = null;
        m_scoreLabel = null;
        m_toggleBtn = null;
        m_singleKindCardBreakPanel = null;
        m_CardCompoundPanel = null;
        m_breakCardTipsLabel = null;
        m_scoreContainer = null;
        m_canLightenRedPoint = null;
        m_leftArrow = null;
        m_rightArrow = null;
        m_springPanel = null;
        RightTabAttributePage = null;
        m_cardWholeMask = null;
        m_GoldItem = null;
        m_TianJiaoParentForGoldItem = null;
        m_JiFenParentForGoldItem = null;
        m_CardPacketParentForGoldItem = null;
        m_jiFenShopPanel = null;
        m_refreshInfoContainer = null;
        m_refreshTimeLabel = null;
        m_handRefreshContainer = null;
        m_refreshMoneyIcon = null;
        m_refreshMoneyNeedLabel = null;
        m_refreshBtn = null;
        m_refreshCardGrd = null;
        m_jiFenConfirmBuyPanel = null;
        m_jiFenContentContainer = null;
        m_onRequestTipsLabel=null;
        m_jiFenOwnedCardLabel = null;
        m_jiFenCardDescLabel = null;
        m_prfbJieFenNameLabel = null;
        m_jiFenStarPictureScrollView = null;
        m_jiFenStarPictureGrid = null;
        m_jiFenProcessLabel = null;
        m_cardNameLabel = null;
        m_cardTexture = null;
        m_moneyIcon = null;
        m_moneyNeedLabel = null;
        m_cardQualityFrame = null;
        m_cardPacketShopPanel = null;
        m_cardPacketResultPanel = null;
        m_packetNameLabel_0 = null;
        m_packetNameLabel_1 = null;
        m_packetNameLabel_2 = null;
        m_packetPriceLabel_0 = null;
        m_packetPriceLabel_1 = null;
        m_packetPriceLabel_2 = null;
        m_packetMoneyIcon_0 = null;
        m_packetMoneyIcon_1 = null;
        m_packetMoneyIcon_2 = null;
        m_resultScrollViewPanel = null;
        m_resultScrollView = null;
        m_resultGrid = null;
        m_continueBuyPacketPriceLabel_1 = null;
        m_continueBuyPacketPriceLabel_2 = null;
        m_continueBuyPacketMoneyIcon_1 = null;
        m_continueBuyPacketMoneyIcon_2 = null;
        m_resultSpingPanel = null;
        m_noCardLabel = null;
    }
}
