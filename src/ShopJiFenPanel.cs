/*
 * Drives a points-shop panel: it builds a column of shop-type tabs, asks the server for the goods
 * of the chosen tab, lists them as item cards, and lets the player pick a card, set a quantity and
 * send a buy request. Control mostly arrives through CEventManager events that the panel registers
 * while its root object is enabled: the goods list, buy results, money changes, refresh results,
 * keypad input and requests to open a given shop or item. Shared fields carry the selection across
 * handlers: mShopTypeId for the open tab, mBuyItemId/shopInfo/LimitCountNum/BuyItemMoneyType for
 * the chosen goods, and PayItemNum/OnePayGold for the quantity and unit price. Init must run
 * before any tab is clicked, and a goods list must arrive before the buy, plus/minus and keypad
 * handlers do anything, because they all return early until HaveClickedBuyItem is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Item;

public class ShopJiFenPanel : ComponentBase
{
    private PlayerData.MONEY MoneyData
    {
        get { return GameManager.gameManager.PlayerDataPool.Money; }
    }

    /// <summary>
    /// Copy of the goods currently shown in the item grid; card clicks and buy results find their
    /// entry here by GoodsId, and each new goods list replaces the whole content.
    /// </summary>
    List<Shark.GC_DispatchEventList.ShopGoodsInfo> mListShopInfo = new List<Shark.GC_DispatchEventList.ShopGoodsInfo>();

    /// <summary>
    /// Binds the panel's widgets by position in the attribute list, so indices 0 to 16 must keep
    /// the same order as the list assigned to this component; a reordered entry would silently wire
    /// the wrong object. The plus and minus buttons get both a click handler and a
    /// RepeatPressEventTrigger that is fed by the UIEventTrigger press and release events, so
    /// holding either button keeps stepping the quantity through the same code as a single click.
    /// </summary>
    public override void Awake()
    {
        vThisShopId = new List<int>();
        mListShopInfo = new List<GC_DispatchEventList.ShopGoodsInfo>();
        var vLstGameObj = GetAttrList().m_lstGameObj;
        m_ShopBuy = vLstGameObj[0];
        m_GridType = vLstGameObj[1];
        m_ShopType = vLstGameObj[2];
        m_GridItem = vLstGameObj[3];
        m_ShopItem = vLstGameObj[4];
        m_Item = vLstGameObj[5];
        m_Money = vLstGameObj[6];
        m_BuyKeyBoard = vLstGameObj[7];
        m_BuyKeyBoardPref = vLstGameObj[8];
        m_BuyInputNum = vLstGameObj[9];
        m_ShopRefresh = vLstGameObj[10];
        m_MoneyTypeExplain = vLstGameObj[11];

        m_AddBtn = vLstGameObj[12];
        RepeatPressEventTrigger m_AddBtnPresser = m_AddBtn.AddComponent<RepeatPressEventTrigger>();
        m_AddBtnPresser.onPress.AddListener(OnPressAdd);
        var m_AddBtnTri = m_AddBtn.GetComponent<UIEventTrigger>();

        m_AddBtnTri.onPress.Add(new EventDelegate(m_AddBtnPresser.OnPointerDown));
        m_AddBtnTri.onRelease.Add(new EventDelegate(m_AddBtnPresser.OnPointerUp));

        UIEventListener.Get(m_AddBtn).onClick = OnclickPlusButton;

        m_SubBtn = vLstGameObj[13];
        RepeatPressEventTrigger m_SubBtnPresser = m_SubBtn.AddComponent<RepeatPressEventTrigger>();
        m_SubBtnPresser.onPress.AddListener(OnPressSub);
        var m_SubBtnTri = m_SubBtn.GetComponent<UIEventTrigger>();

        m_SubBtnTri.onPress.Add(new EventDelegate(m_SubBtnPresser.OnPointerDown));
        m_SubBtnTri.onRelease.Add(new EventDelegate(m_SubBtnPresser.OnPointerUp));

        UIEventListener.Get(m_SubBtn).onClick = OnClickMinusButton;

        m_BuyBtn = vLstGameObj[14];
        UIEventListener.Get(m_BuyBtn).onClick = OnClickBuyButton;

        m_RefreshBtn = vLstGameObj[15];
        UIEventListener.Get(m_RefreshBtn).onClick = OnClickRefreshBtn;

        m_InputBtn = vLstGameObj[16];
        UIEventListener.Get(m_InputBtn).onClick = BuyNumInputButton;

        // The enable handler is called once by hand with this panel's own root name so the data
        // events are registered immediately, before any ON_OBJ_ENABLE event arrives.
        HandleOnEnable(rootObj.name);
        Start();

        // These two registrations stay for the panel's whole life and are removed only in Dispose;
        // they switch the data-event registrations on and off as the root object is shown and
        // hidden.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_OBJ_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_OBJ_DISABLE, HandleOnDisable);
    }

    /// <summary>
    /// Repeat-press callback; passes null because OnclickPlusButton does not use its argument.
    /// </summary>
    void OnPressAdd()
    {
        OnclickPlusButton(null);
    }

    void OnPressSub()
    {
        OnClickMinusButton(null);
    }
    /// <summary>
    /// Registers every data and UI event this panel reacts to, but only when the enabled object is
    /// this panel's root as judged by IsEqualObjName. HandleOnDisable removes the same set with the
    /// same type arguments, so any handler added here needs a matching removal there to avoid
    /// receiving events while hidden.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<List<Shark.GC_DispatchEventList.ShopGoodsInfo>>(EEventType.NET_RESULT_SHOP_LIST, InitShopInfo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ON_EX_SHOP_BUY, OnExShopBuy);
        CEventManager.Instance.RegisterEvent<bool, int, int, int>(EEventType.MESSAGE_BOX_OPERATE, ShowBoughtItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.PLAYER_MONEY_CHANGE, SetBuyMoneyLabelByType);
        CEventManager.Instance.RegisterEvent<int>(EEventType.PLAYER_SHOP_REFRESH, ShowRefreshResult);
        CEventManager.Instance.RegisterEvent<int, bool, bool, int>(EEventType.OPEN_SHOP_INIT, Init);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ON_EX_SHOP_OPEN, OnExShopOpen);
        CEventManager.Instance.RegisterEvent<int, Games.GlobeDefine.EKeyBoardType>(EEventType.ON_GET_SHOP_KEY_BOARD_NUM, GetBuyKeyBoardNum);
        CEventManager.Instance.RegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.ON_SHOP_KEY_BOARD_BACK, BuyKeyBoardBack);
        CEventManager.Instance.RegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.ON_SHOP_KEY_BOARD_SUBMIT, BuyKeyBoardSubmit);
    }
    /// <summary>
    /// Mirror of HandleOnEnable; each UnRegisterEvent call must match its registration in event
    /// type and generic signature.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<List<Shark.GC_DispatchEventList.ShopGoodsInfo>>(EEventType.NET_RESULT_SHOP_LIST, InitShopInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ON_EX_SHOP_BUY, OnExShopBuy);
        CEventManager.Instance.UnRegisterEvent<bool, int,int,int>(EEventType.MESSAGE_BOX_OPERATE, ShowBoughtItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.PLAYER_MONEY_CHANGE, SetBuyMoneyLabelByType);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.PLAYER_SHOP_REFRESH, ShowRefreshResult);
        CEventManager.Instance.UnRegisterEvent<int, bool, bool, int>(EEventType.OPEN_SHOP_INIT, Init);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ON_EX_SHOP_OPEN, OnExShopOpen);
        CEventManager.Instance.UnRegisterEvent<int, Games.GlobeDefine.EKeyBoardType>(EEventType.ON_GET_SHOP_KEY_BOARD_NUM, GetBuyKeyBoardNum);
        CEventManager.Instance.UnRegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.ON_SHOP_KEY_BOARD_BACK, BuyKeyBoardBack);
        CEventManager.Instance.UnRegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.ON_SHOP_KEY_BOARD_SUBMIT, BuyKeyBoardSubmit);
    }
    private void Start()
    {
        if (HaveStart == false)
        {
            return;
        }
    }

    #region shop type panel

    /// <summary>
    /// Selects a shop-type tab and asks the server for its goods; the reply arrives later as
    /// NET_RESULT_SHOP_LIST and is handled by InitShopInfo. Clicking the tab that is already
    /// selected does nothing, so no repeat request is sent.
    /// </summary>
    public void OnClickShopTypeBtn(GameObject go)
    {
        if (mLastClickedBtn == go)
        {
            return;
        }
        if (mLastClickedBtn != null)
        {
            mLastClickedBtn.transform.Find("Hover").gameObject.SetActive(false);
            mLastClickedBtn.transform.Find("SpriteBg").gameObject.SetActive(true);
        }
        go.transform.Find("Hover").gameObject.SetActive(true);
        go.transform.Find("SpriteBg").gameObject.SetActive(true);

        // Tab buttons are named with their shop type id by LoadTypeBtnPre, so the name parses
        // straight back to the id that is sent to the server.
        mShopTypeId = int.Parse(go.name);

        Shark.GC_DispatchEventList.CG_RequestShopGoods mMessage = new Shark.GC_DispatchEventList.CG_RequestShopGoods();
        mMessage.ShopId = mShopTypeId;
        NetworkSystem.Instance.SendMessage(mMessage);

        mLastClickedBtn = go;
        ShopTabLogic.m_currentTabIndex = GameDefine_Globe.ShopPanelTabType.EShop_Super_Index;

        // Records the tab's position in the cached UI info by replacing its last three decimal
        // digits with the index: a cached value of 23005 with the tab at index 2 becomes 23000 + 2
        // = 23002.
        for (int i = 0; i < vThisShopId.Count; i++)
        {
            if (vThisShopId[i] == mShopTypeId)
            {
                UIManager.AddCacheUIInfo((UIManager.GetCacheUIInfo() / 1000) * 1000 + i);
                break;
            }
        }
    }

    void Close()
    {
        UIManager.CloseUI(19);
    }

    /// <summary>
    /// Closes UI 23 and 22, the windows OnClickPlusMoneyBtn can open, before closing the shop
    /// itself through Close.
    /// </summary>
    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(23);
        UIManager.CloseUI(22);
        Close();
    }

    /// <summary>
    /// Opens the shop at the tab that sells a given item. The argument packs the item id in all
    /// digits but the last and a path index in the last digit: 123451 gives item 12345 and path
    /// index 1.
    /// </summary>
    private void OnExShopBuy(int itemId)
    {
        // Stored before GetShopTypeId runs because that method may overwrite ExItemId with the
        // path's NPC parameter.
        ExItemId = (itemId / 10);
        int _typeId = GetShopTypeId(itemId);
        if (_typeId != -1)
        {
            Transform idTf = m_GridType.transform.Find(_typeId.ToString());
            if (idTf == null)
            {
                return;
            }
            GameObject go = idTf.gameObject;
            if (go != null)
            {
                OnClickShopTypeBtn(go);
                // Scrolls the tab column to the found tab, using the type id minus 14 as the row
                // index.
                MoveScrollView(_typeId - 14);
            }
            else
            {
                Debug.LogError("error");
                return;
            }

            // ExHaveStart tells InitNormalInfo, when the goods list for this tab arrives, to
            // select the card whose item id equals ExItemId instead of the first card.
            HaveStart = false;
            ExHaveStart = true;
        }
    }

    /// <summary>
    /// Resolves the shop-type tab for an encoded item by following item table, path-info row and
    /// path-base row in turn, returning -1 when the item or either path row is missing. The
    /// path-info list is indexed by the last digit of itemId, so that digit must be a valid index
    /// into GetPathInfoIDList.
    /// </summary>
    private int GetShopTypeId(int itemId)
    {
        Tab_CommonItem pTabComItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId / 10);
        if (pTabComItem != null)
        {
            Int32 pTabGetPathInfoId = 0;
            Tab_GetPathInfo vPTabGetPathInfo = Shark.DataInstance<Tab_GetPathInfo>.Instance.GetDataById(pTabComItem.GetPathID);
            if (vPTabGetPathInfo == null)
            {
                Debug.LogError("get pathInfo error");
                return -1;
            }
            pTabGetPathInfoId = vPTabGetPathInfo.GetPathInfoIDList[itemId % 10];
            Tab_GetPathBase vPTabGetPathBase = Shark.DataInstance<Tab_GetPathBase>.Instance.GetDataById(pTabGetPathInfoId);
            if (vPTabGetPathBase == null)
            {
                Debug.LogError("get pathBase error");
                return -1;
            }
            // A non -1 NPC-id parameter replaces ExItemId, so the card searched for later is the
            // one matching this parameter instead of the plain item id.
            if (vPTabGetPathBase.ParamList[(int)ItemDefine.PathParam5_Index.ePath_NpcId] != -1)
            {
                ExItemId = vPTabGetPathBase.ParamList[(int)ItemDefine.PathParam5_Index.ePath_NpcId];
            }
            return vPTabGetPathBase.ParamList[(int)ItemDefine.PathParam5_Index.ePath_shopClassID];
        }
        return -1;
    }

    /// <summary>
    /// Opens a shop tab by its id as named in the tab grid, selects it as if clicked and scrolls
    /// the column to the id minus 5.
    /// </summary>
    void OnExShopOpen(int mShopBaseId)
    {
        int _type = mShopBaseId;
        GameObject go = m_GridType.transform.Find(_type.ToString()).gameObject;
        if (go != null)
        {
            OnClickShopTypeBtn(go);
            MoveScrollView(_type - 5);
        }
        else
        {
            Debug.LogError("error");
            return;
        }
        HaveStart = false;
    }
    /// <summary>
    /// Scrolls the tab column so row nIndex is visible. If all rows fit in the panel it does
    /// nothing; if fewer than a panel's height of rows remain below nIndex it springs to the
    /// bottom, otherwise it puts the row at the top. Example with 20 rows of height 60 and a panel
    /// 400 high: total 1200; for nIndex 15 the remaining 5 rows are 300 &lt; 400, so it springs to
    /// 1200 - 400 + the clip softness; for nIndex 3 it sets the position to 180 and the clip offset
    /// to -180.
    /// </summary>
    private void MoveScrollView(int nIndex)
    {
        UIPanel panel = m_GridType.transform.parent.GetComponent<UIPanel>();
        UIScrollView scroll = m_GridType.transform.parent.GetComponent<UIScrollView>();
        UIGrid scroll_grid = m_GridType.transform.GetComponent<UIGrid>();
        int nCnt = m_GridType.transform.childCount;
        float total_length = nCnt * scroll_grid.cellHeight;
        if (total_length <= panel.height)
        {
            return;
        }
        int distance = nCnt - nIndex;
        float distance_length = distance * scroll_grid.cellHeight;
        if (distance_length < panel.height)
        {
            float newPosY = total_length - panel.height + panel.clipSoftness.y;

            SpringPanel.Begin(scroll.gameObject, new Vector3(0.0f, newPosY, 0.0f), 1000);
            return;
        }
        else
        {
            // Position and clip offset are moved by the same amount in opposite directions, which
            // keeps the NGUI clipped panel showing the content at the new scroll position.
            scroll.transform.localPosition = new Vector3(0, nIndex * scroll_grid.cellHeight, 0);
            panel.clipOffset = new Vector2(0.0f, -nIndex * scroll_grid.cellHeight);
        }
    }
    /// <summary>
    /// change money type to moneyIconName
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private string GetMoneyIconName(int type)
    {
        return ixlavo.hotfix.Utils.GetMoneyIcon((Shark.MONEYTYPE)type);
    }
    #endregion

    #region shop item panel

    /// <summary>
    /// Opens the top-up window for the selected goods' currency: UI 23 for MINEY_COIN and UI 22 for
    /// MINEY_GOLD; the invalid and bound-gold types and any other currency open nothing.
    /// </summary>
    public void OnClickPlusMoneyBtn()
    {
        if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_INVALID ||
            BuyItemMoneyType == (int)MONEYTYPE.MONEY_BANDGOLD)
        {
            return;
        }
        switch (BuyItemMoneyType)
        {
           case (int)MONEYTYPE.MINEY_COIN:
                 UIManager.ShowUI(23);
                 break;
            case (int)MONEYTYPE.MINEY_GOLD:
                UIManager.ShowUI(22);
                break;
        }
    }

    /// <summary>
    /// remain money after changed type
    /// </summary>
    /// <param name="moneyType"></param>
    /// <returns></returns>
    public long GetLostMoneyByType(int moneyType)
    {
        // Money of the given type minus the total cost of the current quantity; the result goes
        // negative when the player cannot afford it.
        return GetBuyMoneyByType(moneyType) - OnePayGold * PayItemNum;
    }

    public int GetLostBaseMoneyType()
    {
        return BuyItemMoneyType;
    }

    /// <summary>
    /// Rebuilds the tab column for a shop class. It skips the rebuild when IsCheng is set or
    /// shopType is below 1, reads the class row at shopType + 1, and adds one tab per entry in
    /// TypeIDList up to the first -1. OtherId picks the tab to open and falls back to the first tab
    /// when it is past the end; a tab is only auto-selected when byHandClickBtn is set and the
    /// player data's IsGoToShop flag is off.
    /// </summary>
    private void Init(int shopType, bool byHandClickBtn, bool IsCheng, int OtherId)
    {
        if (IsCheng)
        {
            return;
        }
        int _typeTab = shopType;
        if (_typeTab < 1)
        {
            return;
        }
        if (m_GridType.transform.childCount != 0)
        {
            // Old tabs are destroyed first so the column holds only this class's types.
            NGUITools.DestroyChildren(m_GridType.transform);
        }
        Tab_ShopClass type = Shark.DataInstance<Tab_ShopClass>.Instance.GetDataById(_typeTab + 1);
        for (int i = 0; i < type.TypeIDList.Count; i++)
        {
            if (type.TypeIDList[i] == -1)
            {
                break;
            }
            LoadTypeBtnPre(type.TypeIDList[i]);
        }
        if (OtherId >= m_GridType.transform.childCount)
        {
            OtherId = 0;
        }

        if (byHandClickBtn && !GameManager.gameManager.PlayerDataPool.IsGoToShop)
        {
            OnClickShopTypeBtn(m_GridType.transform.GetChild(OtherId).gameObject);
        }
        m_GridType.GetComponent<UIGrid>().Reposition();
        // The item scroll view is put back at its start so a list from the previous class is not
        // left scrolled.
        m_GridItem.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        m_GridItem.transform.parent.GetComponent<UIScrollView>().transform.localPosition = Vector3.zero;
        m_GridItem.transform.parent.GetComponent<UIPanel>().clipOffset = Vector3.zero;
    }
    /// <summary>
    /// init every type panel
    /// </summary>
    /// <param name="typeId"></param>
    private void LoadTypeBtnPre(int typeId)
    {
        Tab_ShopType type = Shark.DataInstance<Tab_ShopType>.Instance.GetDataById(typeId);
        GameObject pref = NGUITools.AddChild(m_GridType, m_ShopType);
        pref.name = typeId.ToString();
        pref.transform.Find("Hover/LabelType").GetComponent<UILabel>().text = type.Name;
        pref.transform.Find("SpriteBg/LabelType").GetComponent<UILabel>().text = type.Name;
        vThisShopId.Add(typeId);
        UIEventListener.Get(pref).onClick = OnClickShopTypeBtn;
    }
    #endregion

    #region init item info
    /// <summary>
    /// Handles a goods list from the server: goods without a discount get 10, which SetMoneyLabel
    /// turns into full price (price * 10 / 10). The list is copied so InitNormalInfo can remove
    /// entries without changing the list passed in.
    /// </summary>
    private void InitShopInfo(List<Shark.GC_DispatchEventList.ShopGoodsInfo> itemList)
    {
        HaveClickedBuyItem = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!itemList[i].DiscountSpecified)
            {
                itemList[i].Discount = 10;
            }
        }
        List<Shark.GC_DispatchEventList.ShopGoodsInfo> ItemInfo = new List<Shark.GC_DispatchEventList.ShopGoodsInfo>();
        ItemInfo.AddRange(itemList);


        InitNormalInfo(ItemInfo);

        // Runs after InitNormalInfo because that method selects a card, which sets
        // BuyItemMoneyType read here.
        SetExplainMoneyType();
    }
    /// <summary>
    /// Replaces the item grid with one card per goods entry, then selects a card. Each card is
    /// named with its GoodsId, which OnClickNormalItem parses, and carries the item id in a hidden
    /// ItemId label used to find the card for ExItemId.
    /// </summary>
    private void InitNormalInfo(List<Shark.GC_DispatchEventList.ShopGoodsInfo> itemList)
    {
        if (mListShopInfo.Count != 0)
        {
            mListShopInfo.Clear();
        }
        if (m_GridItem.transform.childCount != 0)
        {
            NGUITools.DestroyChildren(m_GridItem.transform);
        }

        // For this shop class only goods whose hundreds digit equals MenPai / 10 are kept: item
        // 12345 gives (12345 / 100) % 10 = 3, which matches MenPai 30. The loop walks backward so
        // removals do not shift entries still to be checked.
        if (mShopTypeId == (int)ItemDefine.ShopClass.SHOP_CLASS_YA)
        {
            int selfId = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10;
            for (int i = itemList.Count - 1; i >= 0; i--)
            {
                if ((itemList[i].ItemId / 100) % 10 != selfId)
                {
                    itemList.Remove(itemList[i]);
                }
            }
        }

        mListShopInfo.AddRange(itemList);

        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject goShopNormalItemPref = GameObject.Instantiate(m_ShopItem) as GameObject;
            goShopNormalItemPref.transform.parent = m_GridItem.transform;
            goShopNormalItemPref.transform.localPosition = Vector3.zero;
            goShopNormalItemPref.transform.localRotation = Quaternion.identity;
            goShopNormalItemPref.transform.localScale = Vector3.one;
            goShopNormalItemPref.name = itemList[i].GoodsId.ToString();
            goShopNormalItemPref.transform.Find("ItemId").GetComponent<UILabel>().text = itemList[i].ItemId.ToString();
            SetShopItemSoldOutSymble(goShopNormalItemPref, itemList[i].Count);
            Tab_CommonItem pTabComItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemList[i].ItemId);
            CItem vItem = new CItem();
            vItem.ItemId = itemList[i].ItemId;
            vItem.ItemShowGetPath = false;
            // The icon control is set to show no get-path, and its button click is replaced with
            // the control's own BtnOnClick so only that handler runs.
            this.CheckAndAddComp<UIItemCtrl>(goShopNormalItemPref.transform.Find("IconItem").gameObject, true, null).ChangeItem(vItem);
            this.CheckAndAddComp<UIItemCtrl>(goShopNormalItemPref.transform.Find("IconItem").gameObject, true, null).SetShowGetWay(false);
            this.CheckAndAddComp<UIItemCtrl>(goShopNormalItemPref.transform.Find("IconItem").gameObject, true, null).m_ShowGetPath = false;
            goShopNormalItemPref.transform.Find("IconItem").gameObject.GetComponent<UIButton>().onClick.Clear();
            goShopNormalItemPref.transform.Find("IconItem").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(goShopNormalItemPref.transform.Find("IconItem").gameObject, true, null).BtnOnClick));

            Tab_ShopItem mShopItemTab = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(itemList[i].GoodsId);
            if (mShopItemTab != null)
            {
                goShopNormalItemPref.transform.Find("Xin").gameObject.SetActive(IsXin(mShopItemTab));
            }
            // Items that unlock something (avatar, mount, wing, emotion or PeiShi) get a
            // dictionary suffix appended to their name once the player already has it; avatars and
            // wings are looked up by the item id with its last digit zeroed, e.g. 12345 becomes
            // 12340. UpdateShopItemName and OnClickNormalItem apply the same rules, so a change
            // here should be made in all three.
            if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_AVATAR)
            {
				AvatarUnit mUnit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit((pTabComItem.Id / 10 * 10));
				if(mUnit == null || mUnit.ExpireTime == 0)
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
                }
				else
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
            }
            else if(pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_MOUNT)
            {
                if (
                     GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(pTabComItem.UseParam))
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
                }
            }
            else if(pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_GOD_WING)
            {
                if (GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit((pTabComItem.Id / 10 * 10)) != null)
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
                }
            }
            else if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_EMOTION)
            {
                if (GameManager.gameManager.PlayerDataPool.EmotionData.IsEmotionClassActive(pTabComItem.UseParam))
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
                }
            }
            else if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_PEI_SHI)
            {
                if (GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(pTabComItem.Id))
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
                }
            }
            else
            {
                goShopNormalItemPref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
            }
            goShopNormalItemPref.transform.Find("LabelMoney").GetComponent<UILabel>().text = itemList[i].Price.ToString();
            goShopNormalItemPref.transform.Find("MoneySprite").GetComponent<UISprite>().spriteName=GetMoneyIconName(itemList[i].MoneyType);
            goShopNormalItemPref.transform.Find("LabelMoney").GetComponent<UILabel>().text = itemList[i].Price.ToString();
            // When the player's VIP level is below the goods' VipVisible level, the price and
            // currency icon are hidden and a VIP requirement label is shown instead.
            if (GameManager.gameManager.PlayerDataPool.VipLvl < itemList[i].VipVisible)
            {
                goShopNormalItemPref.transform.Find("VipVisible").GetComponent<UILabel>().text = @"Vip" + itemList[i].VipVisible.ToString() + StrDictionary.GetClientDictionaryString("#{1669273}");
                goShopNormalItemPref.transform.Find("MoneySprite").gameObject.SetActive(false);
                goShopNormalItemPref.transform.Find("LabelMoney").gameObject.SetActive(false);
                goShopNormalItemPref.transform.Find("VipVisible").gameObject.SetActive(true);
            }
            // The shop type is the goods id divided by 1,000,000: goods 12003405 belongs to shop
            // type 12, whose IsBinding flag, or the item's own BindType of 1, shows the bind
            // marker.
            int TabIndex = itemList[i].GoodsId / SHOP_TYPE_MOD;
            Tab_ShopType pTabShopType = Shark.DataInstance<Tab_ShopType>.Instance.GetDataById(TabIndex);
            if (pTabShopType != null)
            {
                if (pTabShopType.IsBinding || pTabComItem.BindType == 1)
                {
                    goShopNormalItemPref.transform.Find("Bind").gameObject.SetActive(true);
                }
            }
            UIEventListener.Get(goShopNormalItemPref).onClick = OnClickNormalItem;
        }

        m_GridItem.GetComponent<UIGrid>().Reposition();
        SetRefreshBtn();
        // After a jump from OnExShopBuy the card whose item id equals ExItemId is selected and
        // scrolled to, and the flag is cleared so later lists select their first card; without a
        // jump the first card is selected when there is one.
        if (ExHaveStart == true)
        {
            GameObject target;
            for (int i = 0; i < m_GridItem.transform.childCount; i++)
            {
                if (int.Parse(m_GridItem.transform.GetChild(i).transform.Find("ItemId").GetComponent<UILabel>().text) == ExItemId)
                {
                    target = m_GridItem.transform.GetChild(i).gameObject;
                    OnClickNormalItem(target);
                    MoveScrollViewItem(i);
                    ExHaveStart = false;
                    HaveClickedBuyItem = true;
                    break;
                }
            }
        }
        else
        {
            if (m_GridItem.transform.childCount > 0)
            {
                GameObject go = m_GridItem.transform.GetChild(0).gameObject;
                OnClickNormalItem(go);
                HaveClickedBuyItem = true;
            }
        }

        m_GridItem.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        m_GridItem.transform.parent.GetComponent<UIScrollView>().transform.localPosition = Vector3.zero;
        m_GridItem.transform.parent.GetComponent<UIPanel>().clipOffset = Vector3.zero;
    }  
    /// <summary>
    /// show the explainMoneyType tips and icon or not,and show buyMoneyType and its name
    /// </summary>
    void SetExplainMoneyType()
    {
        if (BuyItemMoneyType > (int)MONEYTYPE.MINEY_GOLD)
        {
            m_MoneyTypeExplain.gameObject.SetActive(true);
            m_MoneyTypeExplain.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1662147}");
            m_MoneyTypeExplain.GetComponent<UISprite>().spriteName = GetMoneyIconName(BuyItemMoneyType);
            m_MoneyTypeExplain.transform.Find("Label2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{3106}", new object[] { GetMoneyTypeName(BuyItemMoneyType) });
        }
        else
        {
            m_MoneyTypeExplain.transform.Find("Label").GetComponent<UILabel>().text = null;
            m_MoneyTypeExplain.GetComponent<UISprite>().spriteName = null;
            m_MoneyTypeExplain.transform.Find("Label2").GetComponent<UILabel>().text = null;
        }
    }
    /// <summary>
    /// Refreshes one card's name label after a purchase, using the same owned-suffix rules as the
    /// card builder.
    /// </summary>
    void UpdateShopItemName(GameObject pref, int ItemId)
    {
        Tab_CommonItem pTabComItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(ItemId);
        if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_AVATAR)
        {
            AvatarUnit mUnit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit((pTabComItem.Id / 10 * 10));
            if (mUnit == null || mUnit.ExpireTime == 0)
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
            }
            else
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
            }
        }
        else if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_MOUNT)
        {
            if (
                 GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(pTabComItem.UseParam))
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
            }
            else
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
            }
        }
        else if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_GOD_WING)
        {
            if (GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit((pTabComItem.Id / 10 * 10)) != null)
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
            }
            else
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
            }
        }
        else if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_EMOTION)
        {
            if (GameManager.gameManager.PlayerDataPool.EmotionData.IsEmotionClassActive(pTabComItem.UseParam))
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
            }
            else
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
            }
        }
        else if (pTabComItem.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_PEI_SHI)
        {
            if (GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(pTabComItem.Id))
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
            }
            else
            {
                pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
            }
        }
        else
        {
            pref.transform.Find("LabelName").GetComponent<UILabel>().text = pTabComItem.Name;
        }
    }

    /// <summary>
    /// Sets the sold-out marker and remaining-count label from a buy limit. The infinite-limit
    /// value and any count above ShopCountLimit (900000) show no marker and no count; the
    /// none-limit value and any other count show the marker with the count, using one sprite for
    /// the none case and another for the rest.
    /// </summary>
    void SetShopItemSoldOutSymble(GameObject pref, int mLimitCount)
    {
        if (mLimitCount == (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_INFINITE)
        {
            pref.transform.Find("SoldOut").transform.gameObject.SetActive(false);
            pref.transform.Find("LimitCount").GetComponent<UILabel>().text = null;
        }
        else if (mLimitCount == (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_NONE)
        {
            pref.transform.Find("SoldOut").transform.gameObject.SetActive(true);
            pref.transform.Find("SoldOut").transform.GetComponent<UISprite>().spriteName = "Icon_tips09";
            pref.transform.Find("LimitCount").GetComponent<UILabel>().text = mLimitCount.ToString();
        }
		else if (mLimitCount > ShopCountLimit)
		{
			pref.transform.Find("SoldOut").transform.gameObject.SetActive(false);
			pref.transform.Find("LimitCount").GetComponent<UILabel>().text = null;
		}
        else
        {
            pref.transform.Find("SoldOut").transform.gameObject.SetActive(true);
            pref.transform.Find("SoldOut").transform.GetComponent<UISprite>().spriteName = "Icon_tips08";
            pref.transform.Find("LimitCount").GetComponent<UILabel>().text = mLimitCount.ToString();
        }
    }

    /// <summary>
    /// Same scroll placement as MoveScrollView, applied to the item grid so card nIndex becomes
    /// visible.
    /// </summary>
    private void MoveScrollViewItem(int nIndex)
    {
        UIPanel panel = m_GridItem.transform.parent.GetComponent<UIPanel>();
        UIScrollView scroll = m_GridItem.transform.parent.GetComponent<UIScrollView>();
        UIGrid scroll_grid = m_GridItem.transform.GetComponent<UIGrid>();
        int nCnt = m_GridItem.transform.childCount;
        float total_length = nCnt * scroll_grid.cellHeight;
        if (total_length <= panel.height)
        {
            return;
        }
        float distance = nCnt - nIndex;
        float distance_length = distance * scroll_grid.cellHeight;
        if (distance_length < panel.height)
        {
            float newPosY = total_length - panel.height + panel.clipSoftness.y;

            SpringPanel.Begin(scroll.gameObject, new Vector3(0.0f, newPosY, 0.0f), 1000);
            return;
        }
        else
        {
            scroll.transform.localPosition = new Vector3(0, (float)nIndex * scroll_grid.cellHeight, 0);
            panel.clipOffset = new Vector2(0.0f, (float)-nIndex * scroll_grid.cellHeight);
        }

    }
    #endregion

    #region refresh shop panel
    /// <summary>
    /// judge show refresh btn or not,if true,show the need money's iconName,the need money's num
    /// if the havemoney is enough,set the color is white or yellow
    /// </summary>
    void SetRefreshBtn()
    {
        if (GameManager.gameManager.PlayerDataPool.ShopRefreshType != -1)
        {
            m_ShopRefresh.gameObject.SetActive(true);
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
    /// <summary>
    /// The cost label's color tag is chosen by whether the player holds at least the refresh cost
    /// in that currency.
    /// </summary>
    void SetRefreshMoney()
    {
        m_ShopRefresh.transform.Find("HandRefresh/NeedMoney").GetComponent<UISprite>().spriteName = GetMoneyIconName(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType);

        if (GetBuyMoneyByType(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType) >= GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum)
        {
            m_ShopRefresh.transform.Find("HandRefresh/NeedMoneyNum").GetComponent<UILabel>().text = "[ededed]" + GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum.ToString();
        }
        else
        {
            m_ShopRefresh.transform.Find("HandRefresh/NeedMoneyNum").GetComponent<UILabel>().text = "[e9191a]" + GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum.ToString();
        }
    }
    /// <summary>
    /// Checks the refresh cost on the client and shows the not-enough message without sending
    /// anything; otherwise asks the server to refresh the open tab, whose answer arrives through
    /// ShowRefreshResult.
    /// </summary>
    public void OnClickRefreshBtn(GameObject m_Go)
    {
        long mCurrentHasMoneyNum = GetBuyMoneyByType(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType);
        int mCurrentNeedMoneyNum = GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum;
        if (mCurrentHasMoneyNum < mCurrentNeedMoneyNum)
        {
            CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,StrDictionary.GetClientDictionaryString("#{3103}"));
            return;
        }
        Shark.GC_DispatchEventList.CG_ShopRefresh_Ask mMessage = new GC_DispatchEventList.CG_ShopRefresh_Ask();
        mMessage.ShopTypeId = mShopTypeId;
        NetworkSystem.Instance.SendMessage(mMessage);

        ShopTabLogic.m_currentTabIndex = GameDefine_Globe.ShopPanelTabType.EShop_Super_Index;
    }
    #endregion

    #region tips

    /// <summary>
    /// Maps server refresh results 0 to 4 to their message strings; any other value shows nothing.
    /// </summary>
    public void ShowRefreshResult(int result)
    {
        switch (result)
        {
            case 0:
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{3200}"));
                break;
            case 1:
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{3109}"));
                break;
            case 2:
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{3103}"));
                break;
            case 3:
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{3110}"));
                break;
            case 4:
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{3111}"));
                break;
        }
    }
    #endregion

    #region click shop item
    /// <summary>
    /// circle clicked item
    /// </summary>
    /// <param name="go"></param>
    public void OnClickNormalItem(GameObject go)
    {
        mBuyItemId = int.Parse(go.name);
        for (int i = 0; i < mListShopInfo.Count; i++)
        {
            if (mListShopInfo[i].GoodsId == mBuyItemId)
            {
                 this.shopInfo = mListShopInfo[i];
                LimitCountNum = this.shopInfo.Count;
                BuyItemMoneyType = this.shopInfo.MoneyType;
                break;
            }
        }
        if (this.shopInfo == null)
        {
            Debug.LogError("Error");
            return;
        }
        HaveClickedBuyItem = true;
        // A remaining count of 0 marks the goods as sold out; plus and buy then show the sold-out
        // message instead of acting.
        if (LimitCountNum != 0)
        {
            HaveEnoughItemToBuy = true;
        }
        else
        {
            HaveEnoughItemToBuy = false;
        }
        CurOpenClickTypeButton = go;
        if (!m_Item.gameObject.activeSelf)
        {
            m_Item.gameObject.SetActive(true);
        }
        if (!m_Money.gameObject.activeSelf)
        {
            m_Money.gameObject.SetActive(true);
        }
        Tab_ShopItem mShopItemTab = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(mBuyItemId);

        if (lastOpenClickTypeButton != CurOpenClickTypeButton)
        {
            if (HaveClickedBuyItem && HaveEnoughItemToBuy)
            {
                PayItemNum = 1;
            }
            else
            {
                PayItemNum = 0;
            }
            if (lastOpenClickTypeButton != null)
            {
                lastOpenClickTypeButton.transform.Find("SpriteHover").gameObject.SetActive(false);
            }
            CurOpenClickTypeButton.transform.Find("SpriteHover").gameObject.SetActive(true);
            // The default placeholder is swapped for the item view only on the first selection,
            // while it is still active.
            if (m_ShopBuy.transform.Find("Default").transform.gameObject.activeSelf)
            {
                m_ShopBuy.transform.Find("Default").transform.gameObject.SetActive(false);
                m_ShopBuy.transform.Find("Item").transform.gameObject.SetActive(true);
            }

            int _item = this.shopInfo.ItemId;
            Tab_CommonItem tItemTab = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(_item);
            if (tItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_AVATAR)
            { 
                 AvatarUnit mUnit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit((tItemTab.Id / 10 * 10));
                 if (mUnit == null || mUnit.ExpireTime == 0)
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name;
                }
                else
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
            }
            else if (tItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_MOUNT)
            {
                if (
                     GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(tItemTab.UseParam))
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name;
                }
            }
            else if (tItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_GOD_WING)
            {
                if (GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit((tItemTab.Id / 10 * 10)) != null)
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name;
                }
            }
            else if (tItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_EMOTION)
            {
                if (GameManager.gameManager.PlayerDataPool.EmotionData.IsEmotionClassActive(tItemTab.UseParam))
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name;
                }
            }
            else if (tItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_PEI_SHI)
            {
                if (GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(tItemTab.Id))
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name + StrDictionary.GetClientDictionaryString("#{1669275}");
                }
                else
                {
                    m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name;
                }
            }
            else
            {
                m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = tItemTab.Name;
            }
            // A table description of "-1" means the item's own tips text is used instead.
            string _desc = mShopItemTab.ItemDesc;
            if (_desc == "-1")
            {
                _desc = tItemTab.Tips;
            }
            m_Item.transform.Find("LabelDescribe/LabelDescribe").GetComponent<UILabel>().text = GetPopItemSummaryContent(_desc);

            m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
            SetMoneyLabel();
            lastOpenClickTypeButton = CurOpenClickTypeButton;

        }
        else
        {
            if (!HaveClickedBuyItem)
            {
                return;
            }
            else if (HaveClickedBuyItem)
            {
                if (!HaveEnoughItemToBuy)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                    StrDictionary.GetClientDictionaryString("#{3102}"));
                    return;
                }
                else
                {
                    // BuyLimitOnce caps the quantity of a single purchase; at the cap a tip is
                    // shown and the count stays unchanged.
                    if (PayItemNum >= mShopItemTab.BuyLimitOnce)
                    {
                        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3118}",mShopItemTab.BuyLimitOnce));
                        return;

                    }
                    if (LimitCountNum == (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_INFINITE)
                    {
                        PayItemNum++;
                        m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
                        SetMoneyLabelEasy();
                    }
                    else if (LimitCountNum > 0)
                    {
                        if (PayItemNum < LimitCountNum)
                        {
                            PayItemNum++;
                            m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
                            SetMoneyLabelEasy();
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Computes the unit price as Price * Discount / 10 in integer arithmetic, so Price 200 with
    /// Discount 8 gives 160, while Price 15 with Discount 7 gives 105 / 10 = 10. It stores the
    /// result in OnePayGold for the quick updates, sets HaveEnoughMoney1, and colors the total by
    /// whether it exceeds the player's money of that type.
    /// </summary>
    void SetMoneyLabel()
    {

        OnePayGold = this.shopInfo.Price * this.shopInfo.Discount / 10;
        string mHaveMoneyColor = null;
        if (OnePayGold * PayItemNum > GetBuyMoneyByType(BuyItemMoneyType))
        {
            HaveEnoughMoney1 = false;
            mHaveMoneyColor = "[960000]";
        }
        else
        {
            HaveEnoughMoney1 = true;
            mHaveMoneyColor = "[2F1603]";
        }

        m_Money.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>().text = mHaveMoneyColor + (OnePayGold * PayItemNum).ToString();
        m_Money.transform.Find("NeedGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(BuyItemMoneyType);
        m_Money.transform.Find("NeedGold/GoldIcon").gameObject.SetActive(true);
        // Also fills the player's current balance of the same currency.
        SetBuyMoneyByType(BuyItemMoneyType);
    }
    /// <summary>
    /// Quick refresh after the quantity changes: reuses OnePayGold from the last SetMoneyLabel, so
    /// it is only correct once a card has been selected.
    /// </summary>
    void SetMoneyLabelEasy()
    {
        m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
        string mHaveMoneyColor = null;
        if (OnePayGold * PayItemNum > GetBuyMoneyByType(BuyItemMoneyType))
        {
            mHaveMoneyColor = "[960000]";
            HaveEnoughMoney1 = false;
        }
        else
        {
            mHaveMoneyColor = "[2F1603]";
            HaveEnoughMoney1 = true;
        }
        m_Money.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>().text = mHaveMoneyColor + (OnePayGold * PayItemNum).ToString();

    }

    #endregion

    #region buy button click and buykeyboard
    /// <summary>
    /// Hides the keypad area and clears the highlighted key and typed digits so the next keypad
    /// entry starts empty.
    /// </summary>
    public void BuyKeyBoardMashOnClick()
    {
        if (mLastClickedKeyNum != null)
        {
            mLastClickedKeyNum.transform.Find("Hover").gameObject.SetActive(false);
            mLastClickedKeyNum = null;
        }
        m_BuyKeyBoard.transform.gameObject.SetActive(false);
        mbuyNumInput = null;
    }

    /// <summary>
    /// Raises the quantity by one: refused when no card is selected, when sold out, or at
    /// BuyLimitOnce; with a finite positive limit it also stops at LimitCountNum.
    /// </summary>
    public void OnclickPlusButton(GameObject m_Go)
    {
        if (!HaveClickedBuyItem)
        {
            return;
        }
        if (!HaveEnoughItemToBuy)
        {
            CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                           StrDictionary.GetClientDictionaryString("#{3102}"));
            return;
        }
        Tab_ShopItem pTAB = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
        if (PayItemNum >= pTAB.BuyLimitOnce)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3118}",pTAB.BuyLimitOnce));
            return;
        }
        if (LimitCountNum == (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_INFINITE)
        {
            PayItemNum++;
            SetMoneyLabelEasy();
        }
        else if (LimitCountNum > 0)
        {
            if (PayItemNum < LimitCountNum)
            {
                PayItemNum++;
                SetMoneyLabelEasy();
            }
        }
    }
    /// <summary>
    /// Lowers the quantity by one but never below 1; a quantity of 0 is left unchanged.
    /// </summary>
    public void OnClickMinusButton(GameObject m_Go)
    {
        if (!HaveClickedBuyItem)
        {
            return;
        }
        else if (PayItemNum == 1)
        {
            Debug.Log("only have one item");
            return;
        }
        else if (PayItemNum > 1)
        {
            PayItemNum--;
            SetMoneyLabelEasy();
        }

    }

    /// <summary>
    /// Shows the keypad area and creates the keypad once; its type EKEYBOARD_BUY_NUM is what the
    /// keypad handlers below check, so events from other keypads are ignored.
    /// </summary>
    public void BuyNumInputButton(GameObject go)
    {
        if (!HaveClickedBuyItem)
        {
            return;
        }
        m_BuyKeyBoard.transform.gameObject.SetActive(true);
        if (mbuyKeyBoard == null)
        {
            mbuyKeyBoard = NGUITools.AddChild(m_BuyKeyBoard, m_BuyKeyBoardPref);
            this.CheckAndAddComp<ShopKeyBoardUI>(mbuyKeyBoard, true, null).keyBoardType = EKeyBoardType.EKEYBOARD_BUY_NUM;
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        }
    }

    /// <summary>
    /// Appends a pressed digit to the typed number and clamps it: typed "1" then 2 gives 12. A
    /// result of 0 becomes 1. For unlimited goods (the infinite value or above ShopCountLimit) the
    /// cap is BuyLimitOnce; for a finite limit the cap is the smaller of LimitCountNum and
    /// BuyLimitOnce. With BuyLimitOnce 10, typing 12 sets 10.
    /// </summary>
    public void GetBuyKeyBoardNum(int clickedKeyNum, EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.EKEYBOARD_BUY_NUM)
        {
            return;
        }
        string mNum = clickedKeyNum.ToString();
        string mBuyNum = mbuyNumInput + mNum;
        if (int.Parse(mBuyNum) == 0)
        {
            mBuyNum = "1";
        }
        int num = int.Parse(mBuyNum);
        Tab_ShopItem pTAB = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
        if (LimitCountNum == (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_INFINITE || LimitCountNum > ShopCountLimit)
        {
            if (num <= pTAB.BuyLimitOnce)
            {
                PayItemNum = num;
            }
            else
            {
                PayItemNum = pTAB.BuyLimitOnce;
            }
        }
        else if (LimitCountNum >= 0)
        {
            if (num <= LimitCountNum)
            {
                PayItemNum = num > pTAB.BuyLimitOnce ? pTAB.BuyLimitOnce : num;
            }
            else
            {
                PayItemNum = LimitCountNum > pTAB.BuyLimitOnce ? pTAB.BuyLimitOnce : LimitCountNum;
            }
        }
        SetMoneyLabelEasy();
        // The typed text is replaced by the clamped quantity, so the next digit is appended to the
        // value actually shown.
        mbuyNumInput = PayItemNum.ToString();
    }

    /// <summary>
    /// Drops the last digit of the shown quantity: 123 becomes 12. When nothing remains the
    /// quantity becomes 1 and the typed text is cleared, so the next digit starts a new number. The
    /// result is then clamped by the limits and the labels updated.
    /// </summary>
    public void BuyKeyBoardBack(EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.EKEYBOARD_BUY_NUM)
        {
            return;
        }
        string _input = m_BuyInputNum.transform.Find("LabelNum").GetComponent<UILabel>().text;
        _input = (int.Parse(_input) / 10).ToString();
        if (int.Parse(_input) == 0)
        {
            _input = "1";
            mbuyNumInput = null;
        }
        int num = int.Parse(_input);
        Tab_ShopItem pTAB = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
        if (LimitCountNum == (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_INFINITE || LimitCountNum > ShopCountLimit)
        {
            if (num <= pTAB.BuyLimitOnce)
            {
                PayItemNum = num;
            }
            else
            {
                PayItemNum = pTAB.BuyLimitOnce;
            }
        }
        // This check is a separate if, so for any LimitCountNum of 0 or more, including counts
        // above ShopCountLimit, the quantity is finally set from num and LimitCountNum without the
        // BuyLimitOnce cap.
        if (LimitCountNum >= 0)
        {
            if (num <= LimitCountNum)
            {
                PayItemNum = num;
            }
            else
            {
                PayItemNum = LimitCountNum;
            }
        }
        SetMoneyLabelEasy();
        if (mbuyNumInput != null)
        {
            mbuyNumInput = PayItemNum.ToString();
        }
    }

    /// <summary>
    /// Submitting closes the keypad and clears the typed text; the quantity already set by the
    /// digit handlers is kept.
    /// </summary>
    public void BuyKeyBoardSubmit(EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.EKEYBOARD_BUY_NUM)
        {
            return;
        }
        if (mbuyKeyBoard != null)
        {
            NGUITools.Destroy(mbuyKeyBoard);
            mbuyKeyBoard = null;
        }
        mbuyNumInput = null;
    }


    /// <summary>
    /// Confirmation-box callback: stores the passed flag in IsAvaterShop, which OnClickBuyButton
    /// reads to skip this confirmation, then sends the buy request for the current goods and
    /// quantity.
    /// </summary>
    public void SrueOpen(object param)
    {
        GameManager.gameManager.PlayerDataPool.IsAvaterShop = (bool)param;
        Shark.GC_DispatchEventList.CG_ShopBuy_Ask mMessage = new GC_DispatchEventList.CG_ShopBuy_Ask();
        mMessage.shopItemId = mBuyItemId;
        mMessage.shopItemNum = PayItemNum;
        NetworkSystem.Instance.SendMessage(mMessage);
    }
    /// <summary>
    /// Validates and sends a purchase. It needs a selected card, remaining stock, and the goods'
    /// VIP level; when money is short it shows the message for that currency. When the item unlocks
    /// something the player already has (checked per use type) and IsAvaterShop is off, a
    /// confirmation box is shown whose OK runs SrueOpen; otherwise the request is sent at once, and
    /// the result comes back through ShowBoughtItem.
    /// </summary>
    public void OnClickBuyButton(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        if (!HaveClickedBuyItem)
        {
            return;
        }
        else if (HaveClickedBuyItem)
        {
            if (!HaveEnoughItemToBuy)
            {
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3102}"));
                return;
            }
            Shark.GC_DispatchEventList.CG_ShopBuy_Ask mMessage = new GC_DispatchEventList.CG_ShopBuy_Ask();
            mMessage.shopItemId = mBuyItemId;
            mMessage.shopItemNum = PayItemNum;
            if (shopInfo.VipLvl > GameManager.gameManager.PlayerDataPool.VipLvl)
            {
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3112}"));
                return;
            }
            // HaveEnoughMoney1 is the value last set by SetMoneyLabel or SetMoneyLabelEasy;
            // OnclickMoneyTypeButton may force it true before calling this method.
            if (HaveEnoughMoney1)
            {
                Tab_ShopItem mShopItemTab = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
                Tab_CommonItem mItemTab = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(mShopItemTab.ItemID);
                bool _ShowSure = false;
                if (mItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_AVATAR && !GameManager.gameManager.PlayerDataPool.IsAvaterShop)
                {
                    AvatarUnit mUnit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit((mItemTab.Id / 10 * 10));

                    if (mUnit == null || mUnit.ExpireTime == 0)
                    {
                        _ShowSure = false;
                    }
                    else
                    {
                        _ShowSure = true;
                    }
                }
                else if (mItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_MOUNT)
                {
                    if (GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(mItemTab.UseParam) && !GameManager.gameManager.PlayerDataPool.IsAvaterShop)
                    {
                        _ShowSure = true;
                    }
                }
                else if (mItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_GOD_WING)
                {
                    if (GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit((mItemTab.Id / 10 * 10)) != null&& !GameManager.gameManager.PlayerDataPool.IsAvaterShop)
                    {
                        _ShowSure = true;
                    }
                }
                if (mItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_EMOTION)
                {
                    if (GameManager.gameManager.PlayerDataPool.EmotionData.IsEmotionClassActive(mItemTab.UseParam) && !GameManager.gameManager.PlayerDataPool.IsAvaterShop)
                    {
                        _ShowSure = true;
                    }
                }
                if (mItemTab.UseLogicId == (int)ITEM_USE_LOGIC.ITEM_USE_PEI_SHI)
                {
                    if (GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(mItemTab.Id) && !GameManager.gameManager.PlayerDataPool.IsAvaterShop)
                    {
                        _ShowSure = true;
                    }
                }
                if (!_ShowSure)
                {
                    NetworkSystem.Instance.SendMessage(mMessage);
                }
                else
                {
                    string showContent = StrDictionary.GetClientDictionaryString("#{3120}"); 
                    string buttonContent = StrDictionary.GetClientDictionaryString("#{3121}"); 
                    MessageBoxLogic.OpenOptionOkCancelBox(showContent,null,SrueOpen,null,buttonContent);
                }
            }
            else
            {
                if (BuyItemMoneyType == (int)MONEYTYPE.MINEY_GOLD)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                    StrDictionary.GetClientDictionaryString("#{3104}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MINEY_COIN)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3104}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_BANDGOLD)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3103}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_FAMEGIVE)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3116}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_ARENA)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3125}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_EMBLEM_RANK)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3126}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_GONGXUN)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING,
                                                StrDictionary.GetClientDictionaryString("#{3127}"));
                }
                else if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_FAMERANK)
                {
                    MessageTipManager.ShowTips(3128);
                }
            }
        }
    }

    #endregion
    
    #region recive box operate result
    private string GetMoneyTypeName(int moneyType)
    {
        return ixlavo.hotfix.Utils.GetMoneyName((Shark.MONEYTYPE)moneyType);
    }

    void SetShopBuyEvent(bool mSync, object[] mPram)
    {

    }
    /// <summary>
    /// When the given base currency is the goods' own currency, treats money as enough and runs the
    /// buy flow again.
    /// </summary>
    public void OnclickMoneyTypeButton(int mType, int baseMoneyType)
    {
        if (baseMoneyType == BuyItemMoneyType)
        {
            HaveEnoughMoney1 = true;
        }
        OnClickBuyButton(null);
    }


    /// <summary>
    /// show the yes tips and update shop item name and describe,update limit count and can buy item number when can buy money change
    /// show the no tips and pops once
    /// </summary>
    /// <param name="mSucc"></param>
    /// <param name="bResult"></param>
    public void ShowBoughtItem(bool mSucc, int bResult, int id, int num)
    {
        if (!mSucc)
        {
            if (bResult == (int)VIEW_NET_CALLBACK_RESULT_TYPE.NET_CALLBACK_RESULT_TYPE_GIFT_POINT)
            {
                if (BuyItemMoneyType == (int)MONEYTYPE.MONEY_BANDGOLD)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{3103}"));
                    return;
                }
                CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, GetMoneyTypeName(BuyItemMoneyType) + StrDictionary.GetClientDictionaryString("#{1669274}"));
            }
            else if (bResult != (int)VIEW_NET_CALLBACK_RESULT_TYPE.NET_CALLBACK_RESULT_TYPE_RULE_BANLANCE)
            {
                // The result code is compared here with a currency type value, MONEY_FAMERANK.
                if (bResult == (int)MONEYTYPE.MONEY_FAMERANK)
                {
                    CEventManager.Instance.FireEvent(EEventType.SHOW_MESSAGE_STRING, StrDictionary.GetClientDictionaryString("#{11636}"));
                }
                else if (bResult == (int)VIEW_NET_CALLBACK_RESULT_TYPE.NET_CALLBACK_RESULT_TYPE_EQUIPEQUIPINDEX)
                {
                    MessageTipManager.ShowTips(3115);
                }
            }
        }
        else
        {
            MessageTipManager.ShowTips(3117);
            LimitCountNum = num;
            // CurOpenClickTypeButton is the card selected in OnClickNormalItem, so the purchase
            // updates that card.
            SetShopItemSoldOutSymble(CurOpenClickTypeButton, LimitCountNum);
            Tab_ShopItem mShopItemTab = Shark.DataInstance<Tab_ShopItem>.Instance.GetDataById(id);
            Tab_CommonItem vTableData = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(mShopItemTab.ItemID);
            UpdateShopItemName(CurOpenClickTypeButton, mShopItemTab.ItemID);
            string _desc = mShopItemTab.ItemDesc;
            if (_desc == "-1")
            {
                _desc = vTableData.Tips;
            }
            for (int i = 0; i < mListShopInfo.Count; i++)
            {
                if (mListShopInfo[i].GoodsId == mBuyItemId)
                {
                    mListShopInfo[i].Count = LimitCountNum;
                    break;
                }
            }
            m_Item.transform.Find("LabelDescribe/LabelDescribe").GetComponent<UILabel>().text = GetPopItemSummaryContent(_desc);

            // Example: with 3 left and a quantity of 5 the quantity drops to 3; with 0 left it
            // drops to 0 and the goods are marked sold out for plus and buy.
            if (LimitCountNum != (int)ItemDefine.ITEM_TIME_LIMIT.BUY_LIMIT_INFINITE && LimitCountNum < PayItemNum)
            {
                PayItemNum = LimitCountNum;
                if (LimitCountNum == 0)
                {
                    HaveEnoughItemToBuy = false;
                }
                else
                {
                    HaveEnoughItemToBuy = true;
                }
                m_BuyInputNum.transform.Find("LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
            }
            SetMoneyLabelEasy();
        }
    }

    /// <summary>
    /// Turns the table's "#r" markers and literal backslash-n pairs into real line breaks for the
    /// label.
    /// </summary>
    private string GetPopItemSummaryContent(string itemDesc)
    {
        itemDesc = itemDesc.Replace("#r","\n");   //替换#r
        itemDesc = itemDesc.Replace("\\n","\n"); //替换转义
        return itemDesc;
    }

    #endregion

    #region money update
    public long GetBuyMoneyByType(int type)
    {
        return GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(type);
    }

    /// <summary>
    /// PLAYER_MONEY_CHANGE handler: only a change in the selected goods' currency updates the
    /// totals, their color and the balance shown.
    /// </summary>
    void SetBuyMoneyLabelByType(int type)
    {
        if (HaveClickedBuyItem)
        {
            if (type != BuyItemMoneyType)
            {
                return;
            }
            SetMoneyLabelEasy();
            SetBuyMoneyByType(type);
        }
    }

    public void SetBuyMoneyByType(int type)
    {
        long num = GetBuyMoneyByType(type);
        m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = num.ToString();
        m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(type);
        m_Money.transform.Find("HaveGold/GoldIcon").gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Type ids of the tabs in the order they were added, so a position here equals the tab's index
    /// for the cached UI info.
    /// </summary>
    public List<int> vThisShopId;
    private GameObject mLastClickedBtn;
    /// <summary>
    /// Currency of the selected goods, -1 until a card is selected.
    /// </summary>
    private int BuyItemMoneyType = -1;
    private int OnePayGold;
    /// <summary>
    /// Remaining stock of the selected goods as sent by the server; starts at -2 until a card is
    /// selected.
    /// </summary>
    private int LimitCountNum = -2;
    /// <summary>
    /// Quantity to buy; every change goes through the plus/minus, keypad or buy-result handlers,
    /// which clamp it to the stock and BuyLimitOnce.
    /// </summary>
    private int PayItemNum;
    private GameObject mbuyKeyBoard;
    /// <summary>
    /// Set false once a shop has been opened through OnExShopBuy or OnExShopOpen.
    /// </summary>
    bool HaveStart = true;
    bool HaveEnoughMoney1;
    private int mShopTypeId;
    Shark.GC_DispatchEventList.ShopGoodsInfo shopInfo;
    int mBuyItemId;
    GameObject CurOpenClickTypeButton;
    GameObject lastOpenClickTypeButton;
    /// <summary>
    /// True once a card is selected; the quantity, keypad and buy handlers do nothing until then.
    /// </summary>
    bool HaveClickedBuyItem;
    bool HaveEnoughItemToBuy;
    /// <summary>
    /// Item id of the card to select when ExHaveStart is set; -1 means none.
    /// </summary>
    int ExItemId = -1;
    bool ExHaveStart = false;
    GameObject mLastClickedKeyNum;
    string mbuyNumInput;
    /// <summary>
    /// Remaining counts above this are treated as unlimited when showing stock and capping keypad
    /// input.
    /// </summary>
    const int ShopCountLimit = 900000;
    public GameObject m_ShopBuy, m_GridType, m_ShopType, m_GridItem, m_ShopItem, m_Item, m_Money, m_BuyKeyBoard, m_BuyKeyBoardPref, m_BuyInputNum, m_AddBtn, m_SubBtn, m_BuyBtn, m_ShopRefresh, m_RefreshBtn, m_InputBtn;
    public GameObject m_MoneyTypeExplain;
    /// <summary>
    /// Divisor that turns a goods id into its shop type id; IsXin also uses it as the year weight
    /// in its packed time value.
    /// </summary>
    private const int SHOP_TYPE_MOD = 1000000;

    /// <summary>
    /// Removes the data events through HandleOnDisable and then the enable/disable events
    /// registered in Awake, so no handler of a disposed panel stays registered.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_OBJ_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_OBJ_DISABLE, HandleOnDisable);
    }

    /// <summary>
    /// Marks goods as new while their OnSaleTime is later than server time shifted back one day.
    /// The server time is used as DateTime ticks after multiplying by 10000, the number of ticks in
    /// a millisecond.
    /// </summary>
    bool IsXin(Shark.Tab_ShopItem vShopItemTab)
    {
        // 取一天前的日历
        DateTime dt = new DateTime(ServerTimeHelper.CurServerTime * 10000).AddDays(-1);
        // Packs the shifted time into decimal digit pairs yy MM dd HH, so OnSaleTime must use the
        // same layout for the compare to work; for example month 5, day 7, hour 9 contributes
        // 50709 after the year part.
        int issue = dt.Year % 100 * SHOP_TYPE_MOD + dt.Month * 10000 + dt.Day * 100 + dt.Hour;
        return issue < vShopItemTab.OnSaleTime;
    }
}
