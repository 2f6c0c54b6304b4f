/*
 * Runs a tabbed in-game shop panel. Four tabs each ask the server for a goods list, and each reply
 * rebuilds a two-column grid of item prefabs; clicking an item fills a detail pane where the
 * player picks a quantity and buys. Awake wires the widgets and registers open/close listeners,
 * and HandleOnEnable/HandleOnDisable attach or detach the shop, keyboard and open-panel handlers
 * when a panel matching this root opens or closes. OnClickShopItem sets the shared selection
 * fields (mBuyItemId, LimitCountNum, PayItemNum, OnePayGold, BuyItemMoneyType), which the
 * plus/minus buttons, the number keyboard, SetNeedMoneyLabel and the buy path then read. Purchase
 * and manual-refresh results come back as events handled by ShowBoughtItem and ShowRefreshResult,
 * and OnExShopBuy opens a tab with ExItemId marked so the next list reply selects that item.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using System;

using Games.Item;
using Games.GlobeDefine;
using UnityEngine.Events;

public class ShopChengPanel : ComponentBase
{
    /// <summary>
    /// Remaining-count threshold. A count above this value is treated like an unlimited one by the
    /// sold-out marker, the description's limit line and keyed input in GetBuyKeyBoardNum.
    /// </summary>
    private const int ShopCountLimit = 900000;
    /// <summary>
    /// Divisor that extracts the shop type id from a goods id: GoodsId 3000012 / 1000000 gives type
    /// 3. IsXin also uses it as the multiplier for the two-digit year.
    /// </summary>
    private const int SHOP_TYPE_MOD = 1000000;
    /// <summary>
    /// Goods from the latest list reply. GetShopItemInfo searches it by GoodsId, and
    /// SetLimitCountInList writes remaining counts back into it, so reselecting an item after a
    /// purchase sees the new count.
    /// </summary>
    private List<GC_DispatchEventList.ShopGoodsInfo> mListShopInfo = new List<GC_DispatchEventList.ShopGoodsInfo>();
    /// <summary>
    /// Currency type of the selected goods, -1 until an item is selected; OnClickPlusMoneyBtn
    /// returns early while it is -1.
    /// </summary>
    private int BuyItemMoneyType = -1;
    /// <summary>
    /// Remaining purchasable count of the selected goods: -1 means unlimited and 0 means sold out.
    /// The initial -2 matches neither the -1 branch nor the non-negative branch of the keyboard
    /// handlers, so before any selection they leave PayItemNum alone.
    /// </summary>
    private int LimitCountNum = -2;
    private bool HaveStart = true;
    /// <summary>
    /// Item id to preselect after a jump from another screen; SetExBuyShopItemClick matches it
    /// against each prefab's ItemId label.
    /// </summary>
    private int ExItemId = -1;
    /// <summary>
    /// Shop type id of the open tab, taken from ShopClassList; it is sent with both the goods
    /// request and the manual refresh request.
    /// </summary>
    private int mShopId = -1;
    /// <summary>
    /// Shop type ids of the four tabs in button order, filled once by SetBtnLabel. The tab handlers
    /// index it at 0 to 3, so it must be filled before any tab opens.
    /// </summary>
    private List<int> ShopClassList = new List<int>();

    private string mLabelRedColor = null;
    private string mLabelNorClolor = null;
    //UI
    //导航栏
    public GameObject m_ShopBuy;//商品table
    public GameObject m_GemBtn, m_StrMatialBtn, m_LimitBuyBtn;
    public GameObject m_ShangCheng;//商城
    GameObject mLastClickedBtn = null;

    //商品列表
    public GameObject m_GridCheng;
    public GameObject m_ShopItem;

    //商品详情
    public GameObject m_Item;
    public GameObject m_PriceChange;
    public GameObject m_Default;

    //货币数量和，设置支付货币类型
    public GameObject m_Money;

    //购买数量键盘
    public GameObject m_BuyKeyBoard, m_BuyKeyBoardPref;
    /// <summary>
    /// Keyboard prefab instance created under m_BuyKeyBoard on first use. BuyKeyBoardSubmit
    /// destroys it and nulls this field, so the next open creates a fresh one.
    /// </summary>
    GameObject mbuyKeyBoard = null;
    public GameObject m_BuyInputNum;

    /// <summary>
    /// Discounted unit price of the selected goods, set in OnClickShopItem; the total cost is this
    /// times PayItemNum.
    /// </summary>
    int OnePayGold = 0;
    /// <summary>
    /// Quantity to buy. It starts at 1, or at 0 when the goods are sold out, and the buttons and
    /// keyboard bound it by BuyLimitOnce and LimitCountNum.
    /// </summary>
    int PayItemNum = 0;
    int mBuyItemId = 0;
    /// <summary>
    /// Balance minus cost from the last failed purchase in currency 0 or 2, so it is negative: 50
    /// owned against 80 needed stores -30.
    /// </summary>
    long lostMoney = 0;

    /// <summary>
    /// Prefab of the selected goods. It is compared with lastOpenClickTypeButton3 to tell a new
    /// selection from a repeat click on the same item.
    /// </summary>
    GameObject CurOpenClickTypeButton3 = null;
    GameObject lastOpenClickTypeButton3 = null;
    bool OpenType1Click = false;
    /// <summary>
    /// Gate for the quantity, keyboard and buy controls. It is cleared whenever a new list arrives
    /// and set again when an item is selected.
    /// </summary>
    bool HaveClickedBuyItem = false;         //是否点击购买过商品
    /// <summary>
    /// False only when LimitCountNum is exactly 0, as computed by SetHaveEnoughItemToBuyState.
    /// </summary>
    bool HaveEnoughItemToBuy = false;


    /// <summary>
    /// Player money pool, fetched once in Awake; all balance reads go through it.
    /// </summary>
    private PlayerData.MONEY m_money;
    int m_bindMoney;
    long m_UnbindMoney;
    int m_yuanbaoMoney;
    int m_vitalityMoney;
    Shark.Tab_ShopType shoptype;
    /// <summary>
    /// Set by OnExShopBuy so the next InitShopInfo selects ExItemId instead of the first item; it
    /// is cleared once that item is found.
    /// </summary>
    bool ExHaveStart = false;

    public GameObject m_ShopRefresh;
    // 买东西的物品数量输入

    GameObject mLastClickedKeyNum = null;  // 用来设置该拦所点击的按钮状态

    /// <summary>
    /// Digits typed so far on the buy keyboard. Null means the next key starts a new number,
    /// because concatenating null with a digit string gives just the digit.
    /// </summary>
    string mbuyNumInput = null;   // 记录输入文字

    /// <summary>
    /// Shop class record 1, loaded by InitPanel; its TypeIDList supplies the tab shop type ids.
    /// </summary>
    Shark.Tab_ShopClass vTabShopClass = null;

    #region 
    public GameObject m_AddBtn, m_SubBtn, m_BuyBtn, m_VIPBtn, m_InputBtn, m_RefreshBtn;
    #endregion

    /// <summary>
    /// Takes the widgets from the attribute list by fixed index, so that list's order must match
    /// these assignments. The plus and minus buttons get a RepeatPressEventTrigger fed by NGUI
    /// press and release, so holding them repeats onPressAdd/onPressSub, while a plain click goes
    /// through onClick. Tabs listen on their InactiveBtn child, which SetBtnBg hides for the
    /// current tab. After InitPanel fills the tab ids, HandleOnEnable runs with this root's name to
    /// attach the handlers at once.
    /// </summary>
    public override void Awake()
    {
        List<GameObject> list = GetAttrList().m_lstGameObj;

        m_ShopBuy = list[0];
        m_GemBtn = list[1];
        m_StrMatialBtn = list[2];
        m_LimitBuyBtn = list[3];
        m_ShangCheng = list[4];
        m_GridCheng = list[5];
        m_ShopItem = list[6];
        m_Item = list[7];
        m_PriceChange = list[8];
        m_Default = list[9];
        m_Money = list[10];
        m_BuyKeyBoard = list[11];
        m_BuyKeyBoardPref = list[12];
        m_BuyInputNum = list[13];
        m_ShopRefresh = list[14];
        CheckAndAddComp<ShopKeyBoardUI>(m_BuyKeyBoard);

        m_AddBtn = list[15];
        RepeatPressEventTrigger erept = m_AddBtn.AddComponent<RepeatPressEventTrigger>();
        erept.onPress.AddListener(delegate
        {
            onPressAdd();
        });
        m_AddBtn.GetComponent<UIEventTrigger>();
        UIEventTrigger trigger = m_AddBtn.GetComponent<UIEventTrigger>();
        trigger.onPress.Add(new EventDelegate(erept.OnPointerDown));
        trigger.onRelease.Add(new EventDelegate(erept.OnPointerUp));
        UIEventListener.Get(m_AddBtn).onClick = OnclickPlusButton;

        m_SubBtn = list[16];
        RepeatPressEventTrigger erept2 = m_SubBtn.AddComponent<RepeatPressEventTrigger>();
        erept2.onPress.AddListener(delegate
        {
            onPressSub();
        });
        m_SubBtn.GetComponent<UIEventTrigger>();
        UIEventTrigger trigger2 = m_SubBtn.GetComponent<UIEventTrigger>();
        trigger2.onPress.Add(new EventDelegate(erept2.OnPointerDown));
        trigger2.onRelease.Add(new EventDelegate(erept2.OnPointerUp));
        UIEventListener.Get(m_SubBtn).onClick = OnClickMinusButton;

        m_BuyBtn = list[17];
        UIEventListener.Get(m_BuyBtn).onClick = OnClickBuyButton;

        m_VIPBtn = list[18];
        UIEventListener.Get(m_GemBtn.transform.Find("InactiveBtn").gameObject).onClick = ShopGemBtnClick;
        UIEventListener.Get(m_StrMatialBtn.transform.Find("InactiveBtn").gameObject).onClick = StrMatialBtnClick;
        UIEventListener.Get(m_LimitBuyBtn.transform.Find("InactiveBtn").gameObject).onClick = LimitBuybtnClick;
        UIEventListener.Get(m_VIPBtn.transform.Find("InactiveBtn").gameObject).onClick = VipBuyBtnClick;


        m_InputBtn = list[19];
        UIEventListener.Get(m_InputBtn).onClick = BuyNumInputButton;

        m_RefreshBtn = list[20];
        UIEventListener.Get(m_RefreshBtn).onClick = OnClickRefreshBtn;

        m_money = GameManager.gameManager.PlayerDataPool.Money;

        InitPanel();

        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.EventNotifyOpenPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EventNotifyClosePanel, HandleOnDisable);
    }

    /// <summary>
    /// Called repeatedly while the plus button is held; it passes null, and OnclickPlusButton does
    /// not read its argument.
    /// </summary>
    public void onPressAdd()
    {
        OnclickPlusButton(null);
    }

    public void onPressSub()
    {
        OnClickMinusButton(null);

    }

    /// <summary>
    /// Lowers the quantity by one with a floor of 1: at 1 it only logs, and at 0 (sold-out goods)
    /// nothing changes. Nothing happens before an item is selected.
    /// </summary>
    void OnClickMinusButton(GameObject m_Go)
    {
        if (!HaveClickedBuyItem)
        {
            return;
        }
        if (PayItemNum == 1)
        {
            Debug.Log("only have one item");
        }
        else if (PayItemNum > 1)
        {
            PayItemNum--;
            SetNeedMoneyLabel();

        }
    }

    //-------------------------------------------------------
    //事件接受回调
    //-------------------------------------------------------
    void HandleOnEnable(string str)
    {
        // Returns unless IsEqualObjName accepts the panel name, so open events for other panels do
        // not attach these handlers.
        if (!IsEqualObjName(str))
            return;

        //商店
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.ShopGoodsInfo>>(EEventType.EventSetShopItemPage, InitShopInfo);
        // Every handler registered here must also be removed in HandleOnDisable, with the same
        // event type and signature.
        CEventManager.Instance.RegisterEvent<int>(EEventType.EventBuyExShopItem, OnExShopBuy);
        CEventManager.Instance.RegisterEvent<bool, int, int, int>(EEventType.EventShopBuyResult, ShowBoughtItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EventShowRefreshResult, ShowRefreshResult);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EventRefreshBuyShopMoneyLabel, SetBuyMoneyLabelByType);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EventOpenTypeShop, OnExShopOpen);
        //计算器
        CEventManager.Instance.RegisterEvent<int, EKeyBoardType>(EEventType.EventGetKeyBoardValue, GetBuyKeyBoardNum);
        CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.EventKeyBoardBackChick, BuyKeyBoardBack);
        CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.EventKeyBoardSubmitClick, BuyKeyBoardSubmit);
        //打开面板
        CEventManager.Instance.RegisterEvent<int, bool, bool, int>(EEventType.OpenShopPanel, Init);
    }

    /// <summary>
    /// Mirror of HandleOnEnable: it removes each handler registered there, again only for a panel
    /// name that IsEqualObjName accepts.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //商店
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.ShopGoodsInfo>>(EEventType.EventSetShopItemPage, InitShopInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EventBuyExShopItem, OnExShopBuy);
        CEventManager.Instance.UnRegisterEvent<bool, int, int, int>(EEventType.EventShopBuyResult, ShowBoughtItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EventShowRefreshResult, ShowRefreshResult);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EventRefreshBuyShopMoneyLabel, SetBuyMoneyLabelByType);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EventOpenTypeShop, OnExShopOpen);
        //计算器
        CEventManager.Instance.UnRegisterEvent<int, EKeyBoardType>(EEventType.EventGetKeyBoardValue, GetBuyKeyBoardNum);
        CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.EventKeyBoardBackChick, BuyKeyBoardBack);
        CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.EventKeyBoardSubmitClick, BuyKeyBoardSubmit);
        //打开面板
        CEventManager.Instance.UnRegisterEvent<int, bool, bool, int>(EEventType.OpenShopPanel, Init);
    }

    /// <summary>
    /// Opens a tab only when the request was made by hand, targets this shop, and the player data's
    /// IsGoToShop flag is clear. OtherId 2, 3 and 4 pick the second, third and fourth tabs; any
    /// other value picks the first. Otherwise nothing happens.
    /// </summary>
    void Init(int shopType, bool byHand, bool IsShopCheng, int OtherId)
    {

        if (byHand && IsShopCheng && !GameManager.gameManager.PlayerDataPool.IsGoToShop)
        {
            if (OtherId == 2)
            {
                OnClickStrMatialBtn();
                return;
            }
            else if (OtherId == 3)
            {
                OnClickLimitBuyBtn();
                return;
            }
            else if (OtherId == 4)
            {
                OnClickVipBuyBtn();
                return;
            }
            else
            {
                OnClickShopGemBtn();
                return;
            }
        }


    }

    /// <summary>
    /// Stores the tab's shop type id, requests its goods and highlights the tab. The grid is
    /// rebuilt only when the reply reaches InitShopInfo, so the old list stays visible until then.
    /// </summary>
    public void OnClickShopGemBtn()
    {
        mShopId = ShopClassList[0];
        GC_DispatchEventList.CG_RequestShopGoods vReq = new GC_DispatchEventList.CG_RequestShopGoods();
        vReq.ShopId = mShopId;
        NetworkSystem.Instance.SendMessage(vReq);
        SetBtnBg(1);
    }

    /// <summary>
    /// The click wrappers add a sound effect. Init and the jump handlers call the OnClick*Btn
    /// methods directly, without sound.
    /// </summary>
    public void ShopGemBtnClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        OnClickShopGemBtn();
    }
    public void OnClickStrMatialBtn()
    {
        mShopId = ShopClassList[1];
        GC_DispatchEventList.CG_RequestShopGoods vReq = new GC_DispatchEventList.CG_RequestShopGoods();
        vReq.ShopId = mShopId;
        NetworkSystem.Instance.SendMessage(vReq);
        SetBtnBg(2);
    }

    public void StrMatialBtnClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        OnClickStrMatialBtn();
    }

    public void OnClickLimitBuyBtn()
    {
        mShopId = ShopClassList[2];
        GC_DispatchEventList.CG_RequestShopGoods vReq = new GC_DispatchEventList.CG_RequestShopGoods();
        vReq.ShopId = mShopId;
        NetworkSystem.Instance.SendMessage(vReq);
        SetBtnBg(3);
    }

    public void LimitBuybtnClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        OnClickLimitBuyBtn();
    }


    public void OnClickVipBuyBtn()
    {
        mShopId = ShopClassList[3];
        GC_DispatchEventList.CG_RequestShopGoods vReq = new GC_DispatchEventList.CG_RequestShopGoods();
        vReq.ShopId = mShopId;
        NetworkSystem.Instance.SendMessage(vReq);
        SetBtnBg(4);
    }

    public void VipBuyBtnClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        OnClickVipBuyBtn();
    }

    /// <summary>
    /// Reads the first four TypeIDList entries and appends each to ShopClassList. Each shop type's
    /// name is written onto both the active and inactive labels of children 1 to 4 of m_ShangCheng;
    /// child 0 is skipped. A missing shop type record still adds its id to the list but leaves
    /// those labels untouched.
    /// </summary>
    void SetBtnLabel()
    {
        for (int index = 1; index <= 4; ++index)
        {
            Shark.Tab_ShopType vShopType = DataInstance<Shark.Tab_ShopType>.Instance.GetDataById(vTabShopClass.TypeIDList[index - 1]);
            ShopClassList.Add(vTabShopClass.TypeIDList[index - 1]);
            if (vShopType != null)
            {
                m_ShangCheng.transform.GetChild(index).transform.Find("ActivityBtn/Label").GetComponent<UILabel>().text = vShopType.Name;
                m_ShangCheng.transform.GetChild(index).transform.Find("InactiveBtn/Label").GetComponent<UILabel>().text = vShopType.Name;
            }

        }
    }

    /// <summary>
    /// When shop class 1 is missing, only an error is logged; no tab ids are filled and no labels
    /// are set.
    /// </summary>
    void InitPanel()
    {
        vTabShopClass = DataInstance<Shark.Tab_ShopClass>.Instance.GetDataById(1);
        if (vTabShopClass == null)
        {

            Debug.LogError("shopclass error");
            return;
        }
        SetBtnLabel();
    }


    void SetBtnBg(int shopType)
    {
        // Records the selected tab in UIManager's cached UI info by replacing the lowest three
        // decimal digits: a cached 5002 with shopType 3 becomes 5000 + 3 = 5003.
        UIManager.AddCacheUIInfo(UIManager.GetCacheUIInfo() / 1000 * 1000 + shopType);

        if (m_ShangCheng == null)
        {
            return;
        }
        // Shows ActivityBtn and hides InactiveBtn on the chosen child, and does the reverse on the
        // other three.
        for (int index = 1; index <= 4; ++index)
        {

            if (shopType == index)
            {
                if (m_ShangCheng.transform.GetChild(index).transform.Find("ActivityBtn") != null)
                {
                    m_ShangCheng.transform.GetChild(index).transform.Find("ActivityBtn").gameObject.SetActive(true);
                }
                if (m_ShangCheng.transform.GetChild(index).transform.Find("InactiveBtn").gameObject != null)
                {
                    m_ShangCheng.transform.GetChild(index).transform.Find("InactiveBtn").gameObject.SetActive(false);
                }
            }
            else
            {
                if (m_ShangCheng.transform.GetChild(index).transform.Find("ActivityBtn") != null)
                {
                    m_ShangCheng.transform.GetChild(index).transform.Find("ActivityBtn").gameObject.SetActive(false);
                }
                if (m_ShangCheng.transform.GetChild(index).transform.Find("InactiveBtn").gameObject != null)
                {
                    m_ShangCheng.transform.GetChild(index).transform.Find("InactiveBtn").gameObject.SetActive(true);
                }
            }
        }

    }

    //------------------------------
    //外部发来消息：   //物品跳转后的购买
    //------------------------------
    void OnExShopBuy(int itemId)
    {
        // Drops the last digit to get the common item id; GetShopTypeId may replace it with a path
        // parameter. For example, 123456 gives item 12345, with 6 as the path index.
        ExItemId = itemId / 10;

        int shopId = 0;

        // -1 means the item or one of its path records was missing. In that case no tab opens and
        // both flags stay unchanged.
        shopId = GetShopTypeId(itemId);
        if (shopId != -1)
        {
            //打开购买物品分页
            switch (shopId)
            {
                // Path values 1, 2 and 3 map to the first three tabs and 11 to the fourth. An
                // unknown value logs an error but still sets the flags below.
                case 1:
                    OnClickShopGemBtn();
                    break;
                case 2:
                    OnClickStrMatialBtn();
                    break;
                case 3:
                    OnClickLimitBuyBtn();
                    break;
                case 11:
                    OnClickVipBuyBtn();
                    break;
                default:
                    Debug.LogError("error");
                    break;
            }
            // Setting ExHaveStart makes the next InitShopInfo preselect ExItemId instead of the
            // first item.
            HaveStart = false;
            ExHaveStart = true;
        }

    }
    /// <summary>
    /// Resolves a packed id (common item id times ten plus a path index) to a tab value. The item's
    /// GetPathID finds a path info record, the last digit picks an entry from its
    /// GetPathInfoIDList, and that path base's ParamList[4] is returned. ParamList[5] overrides
    /// ExItemId when it is not -1. Returns -1 when any record is missing.
    /// </summary>
    int GetShopTypeId(int itemId)
    {
        Tab_CommonItem tcitem = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId / 10);
        if (tcitem != null)
        {

            int id = 0;
            Shark.Tab_GetPathInfo getpath = DataInstance<Shark.Tab_GetPathInfo>.Instance.GetDataById(tcitem.GetPathID);
            if (getpath == null)
            {
                Debug.LogError("get pathInfo error");
                return -1;
            }
            id = getpath.GetPathInfoIDList[itemId % 10];
            Shark.Tab_GetPathBase pathbase = DataInstance<Shark.Tab_GetPathBase>.Instance.GetDataById(id);
            if (pathbase == null)
            {
                Debug.LogError("get pathBase error");
                return -1;
            }
            if (pathbase.ParamList[5] != -1)
            {
                ExItemId = pathbase.ParamList[5];
            }
            return pathbase.ParamList[4];
        }
        return -1;
    }

    /// <summary>
    /// Opens tabs 1 to 4 by tab number. Unlike OnExShopBuy, it leaves ExHaveStart unchanged.
    /// </summary>
    void OnExShopOpen(int mShopBaseId)
    {
        //打开购买物品分页
        switch (mShopBaseId)
        {
            case 1:
                OnClickShopGemBtn();
                break;
            case 2:
                OnClickStrMatialBtn();
                break;
            case 3:
                OnClickLimitBuyBtn();
                break;
            case 4:
                OnClickVipBuyBtn();
                break;
            default:
                Debug.LogError("error");
                break;
        }
        HaveStart = false;
    }

    #region 商店物品界面接口函数

    string GetMoneyIconName(int type)
    {
        // Maps the five currency types the shop handles (0, 1, 2, 4 and 21) to sprite names; any
        // other type gives null, leaving the sprite unnamed.
        string sTmp = null;
        switch (type)
        {
            case 0:
                sTmp = "gold_001";
                break;
            case 1:
                sTmp = "gold_003";
                break;
            case 2:
                sTmp = "gold_002";
                break;
            case 4:
                sTmp = "gold_005";
                break;
            case 21:
                sTmp = "gold_015";
                break;
            default:
                sTmp = null;
                break;
        }

        return sTmp;
    }

    public void OnClickPlusMoneyBtn()
    {
        // Acts on the selected item's currency: types 0 and 2 open UIManager screens by id, and
        // type 1 shows a warning text. Other types, or no selection (-1), do nothing.
        if (BuyItemMoneyType == -1)
            return;
        switch (BuyItemMoneyType)
        {
            case 0:
                UIManager.ShowUI(23);
                break;
            case 1://#{1669272}
                CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{1669272}"));
                break;
            case 2:
                UIManager.ShowUI(22);
                break;
            default:
                break;
        }
    }

    public long GetLostMoney()
    {
        // Shortfall recorded by SendBuyMsg; it keeps the value from the most recent failed
        // purchase in currency 0 or 2.
        return lostMoney;
    }

    public int GetLostBaseMoneyType()
    {
        return BuyItemMoneyType;
    }

    /// <summary>
    /// 设置商店选项页面中的商品，包括商品图片内容，商品名字内容
    /// </summary>
    /// <param name="itemList">商品列表</param>
    void InitShopInfo(List<GC_DispatchEventList.ShopGoodsInfo> itemList)
    {
        // Clears the selection gate, replaces mListShopInfo and destroys the old prefabs before
        // the new ones are added.
        SetShopTypeStartState(itemList);

        for (int i = 0; i < itemList.Count; ++i)
        {
            // A missing discount is written as 10 into the reply's entry, the same object
            // mListShopInfo holds, so all later price math treats it as full price.
            if (!itemList[i].DiscountSpecified)
            {
                itemList[i].Discount = 10;
            }
            GameObject pref = AddShopItemPref(itemList[i]);
            SetShopItemSoldOutSymble(pref, itemList[i].Count);
            SetShopItemPrefDetails(pref, itemList[i]);
        }
        // Re-lays the grid and returns the scroll view and clip to the top, so a new list never
        // opens at the previous tab's scroll position.
        m_GridCheng.GetComponent<UIGrid>().Reposition();
        m_GridCheng.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        m_GridCheng.transform.parent.GetComponent<UIScrollView>().transform.localPosition = new Vector3(0, 0, 0);
        m_GridCheng.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector3(0, 0, 0);
        SetRefreshBtn();

        // Runs last because it needs the rebuilt children and their ItemId labels.
        SetExBuyShopItemClick();
    }

    private void SetShopTypeStartState(List<GC_DispatchEventList.ShopGoodsInfo> itemList)
    {
        HaveClickedBuyItem = false;

        if (mListShopInfo.Count != 0)
        {
            mListShopInfo.Clear();
        }
        mListShopInfo.AddRange(itemList);

        if (m_GridCheng == null)
        {
            return;
        }
        if (m_GridCheng.transform.childCount != 0)
        {
            NGUITools.DestroyChildren(m_GridCheng.transform);
        }
    }

    private GameObject AddShopItemPref(GC_DispatchEventList.ShopGoodsInfo shopGoodsInfo)
    {
        // Names the prefab after GoodsId, which OnClickShopItem parses back into mBuyItemId. The
        // ItemId label is what SetExBuyShopItemClick compares with ExItemId.
        GameObject pref = GameObject.Instantiate(m_ShopItem) as GameObject;
        pref.transform.parent = m_GridCheng.transform;
        pref.transform.localPosition = Vector3.zero;
        pref.transform.localRotation = Quaternion.identity;
        pref.transform.localScale = Vector3.one;
        pref.name = shopGoodsInfo.GoodsId.ToString();
        pref.transform.Find("ItemId").GetComponent<UILabel>().text = shopGoodsInfo.ItemId.ToString();

        Shark.Tab_ShopItem vShopItemTab = DataInstance<Shark.Tab_ShopItem>.Instance.GetDataById(shopGoodsInfo.GoodsId);
        if (vShopItemTab != null)
        {
            pref.transform.Find("Xin").gameObject.SetActive(IsXin(vShopItemTab));
        }

        return pref;
    }

    private void SetShopItemSoldOutSymble(GameObject pref, int mLimitCount)
    {
        // A count of -1 or above ShopCountLimit hides the marker, 0 shows one sprite, and 1 to
        // 900000 shows another. For example, 5 shows the limited sprite and 950000 shows none.
        if (mLimitCount == -1)
        {
            pref.transform.Find("SoldOut").transform.gameObject.SetActive(false);
        }
        else if (mLimitCount == 0)
        {
            pref.transform.Find("SoldOut").transform.gameObject.SetActive(true);
            pref.transform.Find("SoldOut").transform.GetComponent<UISprite>().spriteName = "Icon_tips09";
        }
        else
        {
            if (mLimitCount > ShopCountLimit)
            {
                pref.transform.Find("SoldOut").transform.gameObject.SetActive(false);
            }
            else
            {
                pref.transform.Find("SoldOut").transform.gameObject.SetActive(true);
                pref.transform.Find("SoldOut").transform.GetComponent<UISprite>().spriteName = "Icon_tips08";
            }
        }
    }

    private void SetShopItemPrefDetails(GameObject pref, GC_DispatchEventList.ShopGoodsInfo shopGoodsInfo)
    {
        // When the common item record is missing, nothing is set, so the prefab keeps no icon,
        // name, price or click handler.
        Shark.Tab_CommonItem commontTable = DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(shopGoodsInfo.ItemId);
        if (commontTable != null)
        {
            CItem item = new CItem();
            item.ItemId = shopGoodsInfo.ItemId;
            // Items with a lifetime get an expiry of the current server time plus ExistTime scaled
            // by 1000, plus a fixed offset. An ExistTime of -1 leaves the expiry unset.
            if (commontTable.ExistTime != -1)
            {
                item.ActiveTime = ServerTimeHelper.CurServerTime + commontTable.ExistTime * 1000L + 3600000L;
            }
            item.ItemShowGetPath = false;
            CheckAndAddComp<UIItemCtrl>(pref.transform.Find("IconItem").gameObject).ChangeItem(item);

            CheckAndAddComp<UIItemCtrl>(pref.transform.Find("IconItem").gameObject).SetShowGetWay(false);
            CheckAndAddComp<UIItemCtrl>(pref.transform.Find("IconItem").gameObject).m_ShowGetPath = false;
            // Clears the icon button's existing handlers first, so only the item control's
            // BtnOnClick responds.
            pref.transform.Find("IconItem").gameObject.GetComponent<UIButton>().onClick.Clear();
            pref.transform.Find("IconItem").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(pref.transform.Find("IconItem").gameObject).BtnOnClick));

            pref.transform.Find("LabelName").GetComponent<UILabel>().text = commontTable.Name;
            // The displayed price is Price * Discount / 10 in integer math: price 200 with
            // discount 8 shows 160, and price 15 with discount 7 shows 10.
            pref.transform.Find("LabelMoney").GetComponent<UILabel>().text = ((shopGoodsInfo.Price * shopGoodsInfo.Discount) / 10).ToString();
            pref.transform.Find("MoneySprite").GetComponent<UISprite>().spriteName = GetMoneyIconName(shopGoodsInfo.MoneyType);
            // Players below VipVisible see a VIP label in place of the price widgets. The item
            // stays clickable, and the purchase check uses the separate VipLvl field.
            if (GameManager.gameManager.PlayerDataPool.VipLvl < shopGoodsInfo.VipVisible)
            {
                pref.transform.Find("VipVisible").GetComponent<UILabel>().text = "Vip" + shopGoodsInfo.VipVisible.ToString() + "可购买";
                pref.transform.Find("MoneySprite").gameObject.SetActive(false);
                pref.transform.Find("LabelMoney").gameObject.SetActive(false);
                pref.transform.Find("MoneyBG").gameObject.SetActive(false);
                pref.transform.Find("VipVisible").gameObject.SetActive(true);
            }
            // The goods id's leading part gives the shop type. The bind marker appears when that
            // type is binding or the item's BindType is 1.
            int vShopTypeId = shopGoodsInfo.GoodsId / SHOP_TYPE_MOD;
            Shark.Tab_ShopType vShopType = DataInstance<Shark.Tab_ShopType>.Instance.GetDataById(vShopTypeId);
            if (vShopType != null)
            {
                if (vShopType.IsBinding || commontTable.BindType == 1)
                {
                    pref.transform.Find("Bind").gameObject.SetActive(true);
                }
            }

            // The click handler is attached only in this branch, where the item record was found.
            UIEventListener.Get(pref).onClick = OnClickShopItem;
        }
    }

    /// <summary>
    /// 请求给出的停留到的列表index
    /// </summary>
    private void SetExBuyShopItemClick()
    {
        // After a jump, scans the prefabs for the one whose ItemId label equals ExItemId, selects
        // it and scrolls to its index. With no match, nothing is selected and ExHaveStart stays
        // set. Otherwise the first prefab is selected, so a non-empty list always opens with a
        // filled detail pane.
        if (ExHaveStart)
        {
            for (int i = 0; i < m_GridCheng.transform.childCount; i++)
            {
                if (int.Parse(m_GridCheng.transform.GetChild(i).transform.Find("ItemId").GetComponent<UILabel>().text) == ExItemId)
                {
                    GameObject go = m_GridCheng.transform.GetChild(i).gameObject;
                    OnClickShopItem(go);
                    ExHaveStart = false;
                    MoveScrollView(i);
                    HaveClickedBuyItem = true;
                    return;

                }
            }
        }
        else
        {
            if (m_GridCheng.transform.childCount > 0)
            {
                GameObject go = m_GridCheng.transform.GetChild(0).gameObject;
                OnClickShopItem(go);
                HaveClickedBuyItem = true;
            }
        }
    }
    /// <summary>
    /// 将item移到所给的ScrollView Index集合中
    /// </summary>

    private void MoveScrollView(int nIndex)
    {
        // Assumes two items per row: the row count is childCount / 2, and item nIndex lies in row
        // nIndex / 2. Nothing moves when all rows fit the panel height. When ceil(nIndex/2) ×
        // cellHeight exceeds the panel height, the view springs to the end: rows × cellHeight −
        // panel height + clip softness. Otherwise the view jumps so the item's row is at the top.
        // Example with cell 100, panel 300 and 10 items: 500 > 300; index 7 gives 400 > 300 and
        // springs to 200 plus softness; index 3 gives 200, so position 100 and clip offset -100.
        UIPanel comp = m_GridCheng.transform.parent.GetComponent<UIPanel>();
        UIScrollView comsrollview = m_GridCheng.transform.parent.GetComponent<UIScrollView>();
        UIGrid gridcom = m_GridCheng.transform.GetComponent<UIGrid>();
        int MaxScrolllViewRow = m_GridCheng.transform.childCount;
        if ((MaxScrolllViewRow / 2 * gridcom.cellHeight) <= comp.height)
        {
            return;
        }
        if ((nIndex / 2 + (nIndex % 2)) * gridcom.cellHeight > comp.height)
        {
            float SpringY = MaxScrolllViewRow / 2 * (gridcom.cellHeight) - comp.height + (comp.clipSoftness.y);
            SpringPanel.Begin(comsrollview.gameObject, new Vector3(0, SpringY, 0), 1000);
        }
        else
        {
            comsrollview.transform.localPosition = new Vector3(0, (nIndex / 2 * gridcom.cellHeight), 0);
            comp.clipOffset = new Vector2(0, -(nIndex / 2) * gridcom.cellHeight);
        }

    }

    /// <summary>
    /// 设置商店刷新
    /// </summary>
    private void SetRefreshBtn()
    {
        // ShopRefreshType -1 hides the refresh bar. Types 4 and 3 show the time as hundreds, a
        // colon, then the remainder: 1230 gives "12:30" and 905 gives "9:5". Any other type leaves
        // the Time label as it was.
        if (GameManager.gameManager.PlayerDataPool.ShopRefreshType != -1)
        {
            m_ShopRefresh.gameObject.SetActive(true);
            int type = GameManager.gameManager.PlayerDataPool.ShopRefreshType;
            int time = GameManager.gameManager.PlayerDataPool.ShopRefreshTime;
            switch (type)
            {
                case 4:
                    m_ShopRefresh.transform.Find("Time").GetComponent<UILabel>().text = (time / 100).ToString() + ":" + ((time % 100).ToString());
                    break;
                case 1:
                    // Splits the time into ten-thousands, hundreds and units, each followed by a
                    // dictionary string. The first two parts are dropped when zero: 20315 gives 2,
                    // 3 and 15, while 315 gives only 3 and 15.
                    m_ShopRefresh.transform.Find("Time").GetComponent<UILabel>().text = ((time / 10000 == 0 ? "" : (time / 10000).ToString() + StrDictionary.GetClientDictionaryString("#{1662467}")) +
                                ((time / 100) % 100 == 0 ? "" : (((time / 100) % 100).ToString() + StrDictionary.GetClientDictionaryString("#{1663132}"))) +
                                (time % 100).ToString() + StrDictionary.GetClientDictionaryString("#{1663131}"));
                    break;
                case 3:
                    m_ShopRefresh.transform.Find("Time").GetComponent<UILabel>().text = ((time / 100).ToString() + ":" + ((time % 100).ToString()));
                    break;
            }
            // The manual refresh button and its cost appear only when the player data allows
            // refreshing by hand.
            if (GameManager.gameManager.PlayerDataPool.ShopCanRefreshByHand)
            {
                m_ShopRefresh.transform.Find("HandRefresh").gameObject.SetActive(true);
                m_ShopRefresh.transform.Find("NeedMoneyNum").gameObject.SetActive(true);
                SetRefreshMoney();
            }
            else
            {
                m_ShopRefresh.transform.Find("HandRefresh").gameObject.SetActive(false);
                m_ShopRefresh.transform.Find("NeedMoneyNum").gameObject.SetActive(false);
            }
        }
        else
        {
            m_ShopRefresh.gameObject.SetActive(false);
        }
    }

    private void SetRefreshMoney()
    {
        // The cost label gets one color tag when the balance in that currency covers the cost and
        // another when it does not. For unknown types, GetBuyMoneyByType falls back to bind money.
        m_ShopRefresh.transform.Find("NeedMoneyNum/NeedMoney").GetComponent<UISprite>().spriteName = GetMoneyIconName(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType);
        if (GetBuyMoneyByType(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType) >= GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum)
        {
            m_ShopRefresh.transform.Find("NeedMoneyNum").GetComponent<UILabel>().text = "[ededed]" + GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum.ToString();
        }

        else
        {
            m_ShopRefresh.transform.Find("NeedMoneyNum").GetComponent<UILabel>().text = "[e9191a]" + GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum.ToString();
        }
    }

    /// <summary>
    /// 商品列表中的商品按钮的点击响应函数
    /// </summary>
    /// <param name="go">商品图片自身</param>
    public void OnClickShopItem(GameObject go)
    {

        // Parses the goods id from the prefab name. Clicking a different prefab selects it: the
        // quantity resets to 1 (0 if sold out), the highlight moves, and the name, description,
        // price and currency are filled. Clicking the same prefab again acts like the plus button.
        mBuyItemId = int.Parse(go.name);
        GC_DispatchEventList.ShopGoodsInfo shopInfo = GetShopItemInfo();
        if (shopInfo == null)
        {
            Debug.LogError("Not Get The ShopItemInfo.");
            return;
        }
        HaveClickedBuyItem = true;
        CurOpenClickTypeButton3 = go;
        // LimitCountNum must be set before SetHaveEnoughItemToBuyState, which reads it.
        LimitCountNum = shopInfo.Count;
        SetHaveEnoughItemToBuyState();
        BuyItemMoneyType = shopInfo.MoneyType;
        if (!m_Item.gameObject.activeSelf)
        {
            m_Item.gameObject.SetActive(true);
        }
        if (lastOpenClickTypeButton3 != CurOpenClickTypeButton3)
        {

            if (HaveEnoughItemToBuy)
            {
                PayItemNum = 1;
            }
            else
            {
                PayItemNum = 0;
            }

            ChangeClickedShopItemHoverState();
            SetShopItemNameAndDesc(shopInfo);
            SetShopItemPriceChange(shopInfo);
            // Unit price matching the grid label: price 200 with discount 8 gives 160.
            OnePayGold = shopInfo.Price * shopInfo.Discount / 10;
            SetNeedMoneyIcon();
            SetNeedMoneyLabel();
            SetBuyMoneyByType(BuyItemMoneyType);
            lastOpenClickTypeButton3 = CurOpenClickTypeButton3;
            return;
        }
        else
        {
            if (!HaveClickedBuyItem)
            {
                return;
            }
            if (!HaveEnoughItemToBuy)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3102}"));
                return;
            }
            else
            {
                // Repeat click: at BuyLimitOnce a tip is shown. Otherwise the quantity rises only
                // while the count is unlimited or still above the quantity.
                Shark.Tab_ShopItem vTabShopItem = DataInstance<Shark.Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
                if (PayItemNum >= vTabShopItem.BuyLimitOnce)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3118}", vTabShopItem.BuyLimitOnce));
                }
                else if (LimitCountNum == -1 || (LimitCountNum > 0 && PayItemNum < LimitCountNum))
                {
                    PayItemNum++;
                    SetNeedMoneyLabel();
                }
            }
        }
    }

    /// 通过mBuyItemId 来获得 SharpInfo 信息
    GC_DispatchEventList.ShopGoodsInfo GetShopItemInfo()
    {
        // Linear search by GoodsId; returns null when the current list does not hold mBuyItemId.
        for (int i = 0; i < mListShopInfo.Count; ++i)
        {
            if (mListShopInfo[i].GoodsId == mBuyItemId)
            {
                return mListShopInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 选中商品列表中的商品效果变化
    /// </summary>
    void ChangeClickedShopItemHoverState()
    {
        // Turns off the previous selection's highlight before turning on the new one. The first
        // selection has no previous prefab.
        if (lastOpenClickTypeButton3 != null)
        {
            lastOpenClickTypeButton3.transform.Find("SpriteHover").gameObject.SetActive(false);
        }
        CurOpenClickTypeButton3.transform.Find("SpriteHover").gameObject.SetActive(true);
    }

    void SetHaveEnoughItemToBuyState()
    {
        // Only a count of exactly 0 blocks buying; -1 and any positive count allow it.
        if (LimitCountNum != 0)
            HaveEnoughItemToBuy = true;
        else
            HaveEnoughItemToBuy = false;
    }

    /// <summary>
    /// 设置商品详情里的商品名字和商品详情的内容
    /// </summary>
    void SetShopItemNameAndDesc(GC_DispatchEventList.ShopGoodsInfo shopInfo)
    {
        // Looks up the goods by mBuyItemId rather than by the passed shopInfo. It shows the detail
        // pane the first time, then builds the text: ItemDesc (or the item Tips when ItemDesc is
        // "-1"), a lifetime line, and a remaining-count line.
        Shark.Tab_ShopItem vTabShopItem = DataInstance<Shark.Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
        if (vTabShopItem == null)
        {
            Debug.LogError("Not Get ShopItemTabel");
            return;
        }
        Shark.Tab_CommonItem vCommondItem = DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vTabShopItem.ItemID);
        if (vCommondItem == null)
        {
            Debug.LogError("Not Get CommonItemTabel");
            return;
        }
        if (m_ShopBuy.transform.Find("Default").transform.gameObject.activeSelf)
        {
            m_ShopBuy.transform.Find("Default").transform.gameObject.SetActive(false);
            m_ShopBuy.transform.Find("Item").transform.gameObject.SetActive(true);
        }

        m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = vCommondItem.Name;

        string desc = vTabShopItem.ItemDesc;
        if (desc == "-1")
        {
            desc = vCommondItem.Tips;
        }

        if (vCommondItem.ExistTime != -1)
        {
            // Whole days from ExistTime in seconds, rounded down: 259200 gives 3 and 172799 gives
            // 1.
            int Days = vCommondItem.ExistTime / 24 / 3600;
            desc = desc + "\n" + StrDictionary.GetClientDictionaryString("#{3119}", Days) + StrDictionary.GetClientDictionaryString("#{1662467}");
        }

        // Shows the limit line only for counts 1 to 900000; "[-]" closes the NGUI color opened by
        // the prefix string.
        if (LimitCountNum != 0 && LimitCountNum != -1 && LimitCountNum <= ShopCountLimit)
        {
            string strTmp = StrDictionary.GetClientDictionaryString("#{3113}");
            desc = desc + "\n" + strTmp + LimitCountNum.ToString() + "[-]" + StrDictionary.GetClientDictionaryString("#{1669249}");
        }

        m_Item.transform.Find("LabelDescribe/LabelDescribe").GetComponent<UILabel>().text = GetPopItemSummaryContent(desc);
        m_Item.transform.Find("LabelDescribe").GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 设置商品详情的内容
    /// </summary>
    private string GetPopItemSummaryContent(string itemDesc)
    {
        // Turns "#r" markers and the two-character sequence backslash-n into real newlines.
        string content = itemDesc.Replace("#r", "\n").Replace("\\n", "\n");
        return content;
    }
    /// <summary>
    /// 设置商品详情里的升值变化图栏
    /// </summary>
    void SetShopItemPriceChange(GC_DispatchEventList.ShopGoodsInfo shopInfo)
    {
        // Shows the original and discounted prices side by side only when the discount is not 10.
        if (shopInfo.Discount != 10)
        {
            m_PriceChange.gameObject.SetActive(true);
            m_PriceChange.transform.Find("GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(shopInfo.MoneyType);
            m_PriceChange.transform.Find("LastMoney/GoldNumTxt").GetComponent<UILabel>().text = shopInfo.Price.ToString();
            m_PriceChange.transform.Find("NowMoney/GoldNumTxt").GetComponent<UILabel>().text = ((shopInfo.Price * shopInfo.Discount) / 10).ToString();
        }
        else
        {
            m_PriceChange.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置商品详情中购买数量
    /// </summary>
    void SetNeedMoneyLabel()
    {
        m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
        // A total above the balance in the selected currency gets the first color tag: 160 × 3 =
        // 480 against a balance of 400 does. The multiplication is done in int.
        if ((OnePayGold * PayItemNum) > GetBuyMoneyByType(BuyItemMoneyType))
        {
            m_Money.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>().text = "[960000]" + (OnePayGold * PayItemNum);
        }
        else
        {
            m_Money.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>().text = "[2F1603]" + (OnePayGold * PayItemNum);
        }

    }

    /// <summary>
    /// 设置商品详情中购买花费图标
    /// </summary>
    void SetNeedMoneyIcon()
    {
        m_Money.transform.Find("NeedGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(BuyItemMoneyType);
    }

    /// <summary>
    /// 手动刷新点击响应
    /// </summary>
    public void OnClickRefreshBtn(GameObject m_Go)
    {
        // Checks the balance before sending. The request carries the open tab's mShopId, and the
        // outcome arrives through ShowRefreshResult.
        long vMoney = GetBuyMoneyByType(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType);
        int vNum = GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum;
        if (vMoney < vNum)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3103}"));
            return;
        }

        GC_DispatchEventList.CG_ShopRefresh_Ask vReq = new GC_DispatchEventList.CG_ShopRefresh_Ask();
        vReq.ShopTypeId = mShopId;
        NetworkSystem.Instance.SendMessage(vReq);
    }

    /// <summary>
    /// 点击增加商品数量按钮
    /// </summary>
    public void OnclickPlusButton(GameObject m_Go)
    {
        // Does nothing before a selection, and warns when the goods are sold out. At BuyLimitOnce
        // it shows a tip; otherwise it increments only when the count is -1 or above the quantity.
        // For example, BuyLimitOnce 10 with count 3 and quantity 3 gives no change and no tip.
        if (!HaveClickedBuyItem)
        {
            return;
        }
        if (!HaveEnoughItemToBuy)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3102}"));
            return;
        }
        else
        {
            Shark.Tab_ShopItem vTabShopItem = DataInstance<Shark.Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
            if (PayItemNum >= vTabShopItem.BuyLimitOnce)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3118}", vTabShopItem.BuyLimitOnce));
            }
            else if (LimitCountNum == -1 || (LimitCountNum > 0 && PayItemNum < LimitCountNum))
            {
                PayItemNum++;
                SetNeedMoneyLabel();
            }
        }
    }

    /// <summary>
    /// 打开购买数量键盘
    /// </summary>
    public void BuyNumInputButton(GameObject go)
    {
        if (!HaveClickedBuyItem)
        {
            return;
        }
        // Shows the keyboard container. The prefab is instantiated once and tagged BuyKeyBoard so
        // the key handlers ignore other keyboards. The sound plays only on that first creation.
        m_BuyKeyBoard.transform.gameObject.SetActive(true);
        if (mbuyKeyBoard == null)
        {
            mbuyKeyBoard = NGUITools.AddChild(m_BuyKeyBoard, m_BuyKeyBoardPref, true);
            CheckAndAddComp<ShopKeyBoardUI>(mbuyKeyBoard).keyBoardType = EKeyBoardType.BuyKeyBoard;
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        }
    }

    /// <summary>
    /// 点击键盘
    /// </summary>
    public void GetBuyKeyBoardNum(int clickedKeyNum, EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.BuyKeyBoard)
            return;

        // Appends the digit to the typed buffer, and a result of 0 becomes 1. For example, "1"
        // then key 5 gives 15.
        string strKeyVal = clickedKeyNum.ToString();

        string CurInputName = mbuyNumInput + strKeyVal;
        if (int.Parse(CurInputName) == 0)
            CurInputName = "1";

        int CurInputNameNum = int.Parse(CurInputName);
        Shark.Tab_ShopItem vTabShopItem = DataInstance<Shark.Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
        // Unlimited counts, and counts above ShopCountLimit, clamp only by BuyLimitOnce. Counts
        // from 0 up clamp by the smaller of the count and BuyLimitOnce. For example, 15 unlimited
        // with BuyLimitOnce 10 gives 10.
        if (LimitCountNum == -1 || LimitCountNum > ShopCountLimit)
        {
            if (CurInputNameNum <= vTabShopItem.BuyLimitOnce)
            {
                PayItemNum = CurInputNameNum;
            }
            else
            {
                PayItemNum = vTabShopItem.BuyLimitOnce;
            }
            //表示够买数量无限制
        }
        else if (LimitCountNum >= 0)
        {
            if (CurInputNameNum <= LimitCountNum)
            {
                PayItemNum = (CurInputNameNum > vTabShopItem.BuyLimitOnce) ? vTabShopItem.BuyLimitOnce : CurInputNameNum;
            }
            else
            {
                PayItemNum = (LimitCountNum > vTabShopItem.BuyLimitOnce) ? vTabShopItem.BuyLimitOnce : LimitCountNum;
            }
        }
        // Writes the clamped value back into the buffer, so further digits build on it: 10 then
        // key 3 gives 103, which clamps to 10 again.
        mbuyNumInput = PayItemNum.ToString();
        SetNeedMoneyLabel();

    }

    /// <summary>
    /// 点击键盘回退
    /// </summary>
    public void BuyKeyBoardBack(EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.BuyKeyBoard)
            return;

        // Reads the shown quantity and drops its last digit: 123 gives 12. A single digit becomes
        // 0, then 1, and the buffer is cleared so the next key starts fresh.
        string strInput = m_BuyInputNum.transform.Find("LabelNum").GetComponent<UILabel>().text;
        strInput = (int.Parse(strInput) / 10).ToString();
        if (int.Parse(strInput) == 0)
        {
            strInput = "1";
            mbuyNumInput = null;
        }
        int nTmp = int.Parse(strInput);
        Shark.Tab_ShopItem vTabShopItem = DataInstance<Shark.Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
        // Unlike GetBuyKeyBoardNum, any non-negative count here, including one above
        // ShopCountLimit, clamps by both the count and BuyLimitOnce.
        if (LimitCountNum == -1)
        {
            if (nTmp <= vTabShopItem.BuyLimitOnce)
            {
                PayItemNum = nTmp;
                SetNeedMoneyLabel();
            }
            else
            {
                PayItemNum = vTabShopItem.BuyLimitOnce;
                SetNeedMoneyLabel();
            }
        }
        if (LimitCountNum >= 0)
        {
            if (nTmp <= LimitCountNum)
            {
                PayItemNum = (nTmp > vTabShopItem.BuyLimitOnce) ? vTabShopItem.BuyLimitOnce : nTmp;
                SetNeedMoneyLabel();
            }
            else
            {
                PayItemNum = (LimitCountNum > vTabShopItem.BuyLimitOnce) ? vTabShopItem.BuyLimitOnce : LimitCountNum;
                SetNeedMoneyLabel();
            }
        }
        // The buffer follows the new quantity only while typing is in progress; after a reset to 1
        // it stays null.
        if (mbuyNumInput != null)
        {
            mbuyNumInput = PayItemNum.ToString();
        }

    }

    /// <summary>
    /// 点击键盘确定
    /// </summary>
    public void BuyKeyBoardSubmit(EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.BuyKeyBoard)
            return;

        // Destroys the keyboard instance and clears the buffer; PayItemNum keeps its last value,
        // and the container stays as it is.
        if (mbuyKeyBoard != null)
        {
            NGUITools.Destroy(mbuyKeyBoard);
            mbuyKeyBoard = null;
        }
        mbuyNumInput = null;
    }

    public void BuyKeyBoardMashOnClick()
    {
        // Hides the keyboard container and clears the key highlight and buffer, but keeps the
        // keyboard instance for the next open.
        if (mLastClickedKeyNum != null)
        {
            mLastClickedKeyNum.transform.Find("Hover").gameObject.SetActive(false);
            mLastClickedKeyNum = null;
        }
        m_BuyKeyBoard.transform.gameObject.SetActive(false);
        mbuyNumInput = null;
    }

    #endregion

    #region 商店购买商品界面接口(包括ExItem购买物品)
    /// <summary>
    /// 单击购买点击响应
    /// </summary>
    public void OnClickBuyButton(GameObject m_Go)
    {
        // The sound plays before any check, so blocked clicks still make it.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1);
        if (!HaveClickedBuyItem)
        {
            return;
        }
        if (!HaveEnoughItemToBuy)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3102}"));//这个物品已经售完
            return;
        }
        // The VIP check reads VipLvl from the cached goods entry for mBuyItemId.
        if (GetShopItemInfo().VipLvl > GameManager.gameManager.PlayerDataPool.VipLvl)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3112}"));
            return;
        }

        // Total cost in int: quantity 3 at 160 each gives 480.
        int payTotalGold = PayItemNum * OnePayGold;
        int payType = BuyItemMoneyType;

        GC_DispatchEventList.CG_ShopBuy_Ask buyMessage = new GC_DispatchEventList.CG_ShopBuy_Ask();
        buyMessage.shopItemId = mBuyItemId;
        buyMessage.shopItemNum = PayItemNum;

        SendBuyMsg(payType, payTotalGold, buyMessage);

    }

    void SendBuyMsg(int type, int costMoney, GC_DispatchEventList.CG_ShopBuy_Ask vMsg)
    {
        // On a shortfall, type 1 shows a warning, and types 0 and 2 record the negative shortfall
        // and open a UIManager screen with an empty callback. Type 21 shows a tip, and other types
        // return without a message. Only when the balance covers the cost is moneyType set and the
        // request sent.
        long nowMoney = m_money.GetMoneyByType(type);
        if (nowMoney < costMoney)
        {
            if (type == 1)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3103}"));
            }
            else
            {
                if (type == 0 || type == 2)
                {
                    lostMoney = nowMoney - costMoney;
                    UIManager.ShowUI(20, new UIManager.OnOpenUIDelegate(SetBuyBoxPanelEvent));
                }
                else if (type == 21)
                {
                    MessageTipManager.ShowTips(3116);
                }
            }
            return;
        }
        else
        {
            vMsg.moneyType = type;
            NetworkSystem.Instance.SendMessage(vMsg);
        }
    }

    /// <summary>
    /// 购买东西的额外回调函数，这里没有实现
    /// </summary>
    void SetBuyBoxPanelEvent(bool bSucc, object param)
    {
    }

    /// <summary>
    /// 优先绑元购买的回调函数
    /// </summary>
    public void OnclickMoneyTypeButton(int mType, int baseMoneyType)
    {
        // Unlike SendBuyMsg, sends the current selection and quantity without a balance check,
        // paying with baseMoneyType.
        GC_DispatchEventList.CG_ShopBuy_Ask buyMessage = new GC_DispatchEventList.CG_ShopBuy_Ask();
        buyMessage.shopItemId = mBuyItemId;
        buyMessage.shopItemNum = PayItemNum;
        buyMessage.moneyType = baseMoneyType;
        NetworkSystem.Instance.SendMessage(buyMessage);
    }

    /// <summary>
    /// 购买完成后的回调函数
    /// </summary>
    public void ShowBoughtItem(bool mSucc, int bResult, int id, int num)
    {
        // Failures for money, real-name limit and bag space show messages; other codes return
        // silently.
        if (!mSucc)
        {
            if (bResult == (int)Shark.CG_ASK_SHOPBUY.CL_MONEY_NOT_ENOUGH)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3103}"));
            }
            else if (bResult == (int)Shark.CG_ASK_SHOPBUY.CL_REAL_NAME_LIMIT)
            {
                //实名认证限制
                CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{11636}"));
            }
            else if (bResult == (int)Shark.CG_ASK_SHOPBUY.CL_POCKET_SPACE_NOT_ENOUGH)
            {
                MessageTipManager.ShowTips(3115);
            }
            return;
        }
        MessageTipManager.ShowTips(3117);
        // On success, num is the remaining count from the server. The selected prefab's marker,
        // the buy state, the description and the cached list entry all follow it.
        LimitCountNum = num;

        SetShopItemSoldOutSymble(CurOpenClickTypeButton3, LimitCountNum);
        SetHaveEnoughItemToBuyState();
        GC_DispatchEventList.ShopGoodsInfo shopInfo = GetShopItemInfo();
        if (shopInfo == null)
        {
            Debug.LogError("Not Get ShopItemInfo.");
            return;
        }
        SetShopItemNameAndDesc(shopInfo);
        SetLimitCountInList();
        // Clamps the quantity to what remains: remaining 2 with quantity 5 gives 2, and remaining
        // 0 gives 0. An unlimited count (-1) skips the clamp.
        if (LimitCountNum != -1 && LimitCountNum < PayItemNum)
        {
            PayItemNum = LimitCountNum;
        }
        SetNeedMoneyLabel();

    }
    #endregion
    void SetLimitCountInList()
    {
        // Writes LimitCountNum into the cached entry for mBuyItemId, so a later reselection reads
        // the updated count; it stops at the first match.
        for (int i = 0; i < mListShopInfo.Count; ++i)
        {
            if (mListShopInfo[i].GoodsId == mBuyItemId)
            {
                mListShopInfo[i].Count = LimitCountNum;
                return;
            }
        }
    }

    /// <summary>
    /// 手动刷新返回的错误信息
    /// </summary>
    /// <param name="result">错误码</param>
    public void ShowRefreshResult(int result)
    {
        // Codes 0 to 4 each show a message; any other code is ignored.
        if (result == 0)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3200}"));//刷新成功
        }
        else if (result == 1)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3109}"));// '该商品没有手动刷新'
        }
        else if (result == 2)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3103}"));// '消耗不足，无法操作'
        }
        else if (result == 3)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3110}"));//'该物品类型错误或不存在'
        }
        else if (result == 4)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.EventOnWaringExerting, StrDictionary.GetClientDictionaryString("#{3111}"));//'消耗数量小于货币数量'
        }

    }

    /// <summary>
    /// 通过不同类型货币返回对应货币数量
    /// </summary>
    /// <param name="type">货币类型</param>
    public long GetBuyMoneyByType(int type)
    {
        long nNum = 0;
        // Unknown currency types fall back to bind money, so cost checks for them compare against
        // that balance.
        switch (type)
        {
            case 0:
                nNum = GetUnBindMoney();
                break;
            case 1:
                nNum = GetYuanbaoMoney();
                break;
            case 2:
                nNum = GetBindMoney();
                break;
            case 4:
                nNum = GetVitalityMoney();
                break;
            case 21:
                nNum = GetBindYuanBao();
                break;
            default:
                nNum = GetBindMoney();
                break;

        }

        return nNum;
    }

    public int GetBindMoney()
    {
        return m_money.GetMoney_BindMoney();
    }

    public int GetBindYuanBao()
    {
        return m_money.GetMoney_BindYuanBao();
    }

    public long GetUnBindMoney()
    {
        return m_money.GetMoney_Money();
    }

    public int GetYuanbaoMoney()
    {
        return m_money.GetMoney_YuanBao();
    }


    public int GetVitalityMoney()
    {
        return m_money.GetMoney_Vitality();
    }

    void SetBuyMoneyLabelByType(int type)
    {
        // Balance-change handler: ignores currencies other than the selected one and does nothing
        // before a selection. Otherwise it refreshes the total's color and the shown balance.
        if (type != BuyItemMoneyType)
            return;
        if (HaveClickedBuyItem)
        {
            SetNeedMoneyLabel();
            SetBuyMoneyByType(type);
        }
    }

    /// <summary>
    /// 通过不同类型刷新自身拥有的金币
    /// </summary>
    /// <param name="type">类型</param>
    public void SetBuyMoneyByType(int type)
    {
        // Unknown types leave the balance display as it was.
        switch (type)
        {
            case 0:
                SetBuyMoney();
                break;
            case 1:
                SetBuyYuanBao();
                break;
            case 2:
                SetBuyBindMoney();
                break;
            case 4:
                SetBuyVitality();
                break;
            case 21:
                SetButBindYuanbao();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Each SetBuy* method shows one currency's current balance and icon in the HaveGold row.
    /// </summary>
    public void SetBuyBindMoney()
    {
        m_bindMoney = m_money.GetMoney_BindMoney();
        m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = m_bindMoney.ToString();
        m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(2);
    }

    public void SetBuyMoney()
    {
        m_UnbindMoney = m_money.GetMoney_Money();
        m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = m_UnbindMoney.ToString();
        m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(0);
    }

    public void SetBuyYuanBao()
    {
        m_yuanbaoMoney = m_money.GetMoney_YuanBao();
        m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = m_yuanbaoMoney.ToString();
        m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(1);
    }
    public void SetBuyVitality()
    {
        m_vitalityMoney = m_money.GetMoney_Vitality();
        m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = m_vitalityMoney.ToString();
        m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(4);
    }

    public void SetButBindYuanbao()
    {
        m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = m_money.GetMoneyByType(21).ToString();
        m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(21);
    }

    /// <summary>
    /// 设置商品是否为新品
    /// </summary>
    bool IsXin(Shark.Tab_ShopItem vShopItemTab)
    {
        // Scales CurServerTime by 10000 into DateTime ticks and packs the time one day earlier as
        // year % 100 × 1000000 + month × 10000 + day × 100 + hour, so OnSaleTime must use this
        // layout. Returns true when OnSaleTime is later than that packed value.
        DateTime serverTime = new DateTime((ServerTimeHelper.CurServerTime) * 10000);
        DateTime settingTime = serverTime.AddDays(-1);
        int nowShopTime = settingTime.Year % 100 * SHOP_TYPE_MOD + settingTime.Month * 10000 + settingTime.Day * 100 + settingTime.Hour;
        int onSaleTime = vShopItemTab.OnSaleTime;
        return nowShopTime < onSaleTime;
    }

    public override void Dispose()
    {
        // Detaches the event handlers through the same name check, then removes the open/close
        // listeners that Awake registered.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EventNotifyOpenPanel, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EventNotifyClosePanel, HandleOnDisable);
    }
}
