/*
 * Drives an auction selling panel made of two parts: a scrolling list of sellable items from one
 * of three bags, and a grid of the player's current stall listings. For the active bag, items are
 * filtered through the matching IsCanAuction overload and packed into rows of three in
 * m_CurBagItemList. The wrap helper then calls OnRenderWrapContent with a row index whenever a row
 * needs drawing. m_EType is the shared state that picks which bag is packed and how each cell
 * object is cast. Awake must run first because it resolves widgets, wires buttons and creates the
 * helper.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class NewWantSaleLogic : ComponentBase
{
    private GameObject m_BagRoot;
    private UIScrollView m_BagScrollView;
    private UICustomWrapContent m_BagWrapContent;

    private GameObject m_SelectBagPanel;
    private UISprite m_SelectBagArrow;
    private UILabel m_SelectBagLabel;

    private UIWrapContentHelper m_BagWrapContentHelper;

    private const int AUCTION_COLUMNS = 3;

    //摊位
    private UILabel m_StallCount;
    private UIScrollView m_StallScrollView;
    private UIGrid m_StallGrid;

    private UIButton m_DealBtn;

    /// <summary>
    /// Each inner list is one display row of up to three items. Its elements are CItem,
    /// SMDBenYuanItemUnit or SMDJieYuanItemUnit objects, depending on the bag that was last packed.
    /// </summary>
    private List<List<object>> m_CurBagItemList;

    /// <summary>
    /// Bag currently shown. It must match the element types in m_CurBagItemList, because
    /// OnRenderWrapContent casts each cell by this value.
    /// </summary>
    private EAuctionItemType m_EType;

    /// <summary>
    /// Scroll view local position captured before a rebuild, so SpringPanel can return the list to
    /// where the player was.
    /// </summary>
    private Vector3 vPos;
    /// <summary>
    /// Widgets are taken by fixed index from AttributeList.m_lstGameObj, so the prefab must keep
    /// slots 0 to 13 in this order. Dispose clears handlers on the same slots 10 to 13.
    /// </summary>
    private void InitInspector()
    {
        m_CurBagItemList = new List<List<object>>();

        var attributeList = rootObj.GetComponent<AttributeList>();
        var vGameObject = attributeList.m_lstGameObj;
        //背包
        m_BagRoot = vGameObject[0];
        m_BagScrollView = vGameObject[1].GetComponent<UIScrollView>();
        m_BagWrapContent = vGameObject[2].GetComponent<UICustomWrapContent>();
        m_SelectBagPanel = vGameObject[3];
        m_SelectBagArrow = vGameObject[4].GetComponent<UISprite>();
        m_SelectBagLabel = vGameObject[5].GetComponent<UILabel>();

        //摊位
        m_StallCount = vGameObject[6].GetComponent<UILabel>();
        m_StallScrollView = vGameObject[7].GetComponent<UIScrollView>();
        m_StallGrid = vGameObject[8].GetComponent<UIGrid>();
        m_DealBtn = vGameObject[9].GetComponent<UIButton>();

        // Each wrap child is a row whose own children are cells. An AuctionSaleItem is attached to
        // every cell up front, before any rendering.
        for (int i = 0; i < m_BagWrapContent.transform.childCount; ++i)
        {
            Transform trans = m_BagWrapContent.transform.GetChild(i);
            int childCount = trans.childCount;
            for (int j = 0; j < childCount; ++j)
            {
                GameObject vChild = trans.GetChild(j).gameObject;
                CheckAndAddComp<AuctionSaleItem>(vChild);
            }
        }

        for (int i = 0; i < m_StallGrid.transform.childCount; ++i)
        {
            GameObject vChild = m_StallGrid.GetChild(i).gameObject;
            CheckAndAddComp<AuctionSaleItem>(vChild);
        }

        m_DealBtn.onClick.Add(new EventDelegate(DealBtnOnClick));
        vGameObject[10].GetComponent<UIButton>().onClick.Add(new EventDelegate(ShowSelectBagPanel));
        vGameObject[11].GetComponent<UIButton>().onClick.Add(new EventDelegate(JieYuanBtnOnClick));
        vGameObject[12].GetComponent<UIButton>().onClick.Add(new EventDelegate(BenYuanBtnOnClick));
        vGameObject[13].GetComponent<UIButton>().onClick.Add(new EventDelegate(CommonBagBtnOnClick));

        // The first entry of m_lstUIButton closes the bag selector.
        attributeList.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseSelectBagPanel));

    }

    public override void Awake()
    {
        InitInspector();

        // Created only after InitInspector has set m_BagWrapContent. Its render callback is what
        // fills the rows.
        m_BagWrapContentHelper = UIWrapContentHelper.Create(m_BagWrapContent);
        m_BagWrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        // Called directly with the panel's own name so that IsEqualObjName passes and the list is
        // populated at once.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_INITED, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CLOSED, HandleOnDisable);
        Start();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Ignores notifications for other UI by comparing names. On a match it resets to the normal
    /// bag and then subscribes to the bag and stall update events.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str) == false) return;
        OpOpenWangSalePanel();

        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_BAG_ITEM, UpdateCurBagByType);
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_MY_SALE_LIST, UpdateMySaleItemList);
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_BENYUAN_BAG, UpdateBenYuanBagList);
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_JIEYUAN_BAG, UpdateJieYuanBagList);
        CEventManager.Instance.RegisterEvent<EAuctionItemType>(EEventType.SELECT_AUCTION_BAG, SelectAuctionBagByType);
    }

    /// <summary>
    /// Uses the same name filter, and removes exactly the handlers that HandleOnEnable added.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_BAG_ITEM, UpdateCurBagByType);
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_MY_SALE_LIST, UpdateMySaleItemList);
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_BENYUAN_BAG, UpdateBenYuanBagList);
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_JIEYUAN_BAG, UpdateJieYuanBagList);
        CEventManager.Instance.UnRegisterEvent<EAuctionItemType>(EEventType.SELECT_AUCTION_BAG, SelectAuctionBagByType);
    }

    /// <summary>
    /// 更新我的摊位出售物
    /// </summary>
    public void UpdateMySaleItemList()
    {
        // Stall slot i shows listing i, and every slot past the list's end is reset. For example,
        // 3 listings give the text "3/8"; slots 0 to 2 are filled and the rest are cleared.
        var saleItemList = GameManager.gameManager.AuctionManager.AuctionData.UserStall;
        if (saleItemList != null && saleItemList.Count > 0)
        {
            m_StallCount.text = saleItemList.Count + "/8";

            for (int i = 0; i < m_StallGrid.transform.childCount; ++i)
            {
                var child = m_StallGrid.GetChild(i).gameObject;
                var comp = CheckAndAddComp<NewMySaleItem>(child);
                if (i < saleItemList.Count)
                {
                    comp.InitMySaleItem(saleItemList[i]);
                }
                else
                {
                    comp.Reset();
                }
            }
        }
        else
        {
            // A null or empty stall list resets every slot and shows 0 against the fixed 8.
            m_StallCount.text = "0/8";
            for (int i = 0; i < m_StallGrid.transform.childCount; ++i)
            {
                var child = m_StallGrid.transform.GetChild(i);
                var comp = CheckAndAddComp<NewMySaleItem>(child.gameObject);
                comp.Reset();
            }
        }
    }

    /// <summary>
    /// Every open starts on the normal bag with the scroll reset, and stores that choice in
    /// AuctionManager.CacheAuctionBagType.
    /// </summary>
    private void OpOpenWangSalePanel()
    {
        RefreshBagList(EAuctionItemType.EAIT_Normal);
        m_BagScrollView.ResetPosition();
        m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662114);
        GameManager.gameManager.AuctionManager.CacheAuctionBagType = EAuctionItemType.EAIT_Normal;
    }

    /// <summary>
    /// Rows and scroll are cleared before repacking, so no stale row from another bag is rendered
    /// under the new cast. The helper is refreshed with the number of rows, not items.
    /// </summary>
    private void RefreshBagList(EAuctionItemType eType)
    {
        m_CurBagItemList.Clear();
        m_BagWrapContentHelper.ResetScroll();
        m_EType = eType;
        switch (eType)
        {
            case EAuctionItemType.EAIT_Normal:
                GetCommonBagList();
                break;
            case EAuctionItemType.EAIT_Benyuan:
                GetBenYuanBagList();
                break;
            case EAuctionItemType.EAIT_Jieyuan:
                GetJieYuanBagList();
                break;
        }
        if (m_CurBagItemList.Count > 0)
        {
            m_BagWrapContentHelper.Refresh(m_CurBagItemList.Count);
        }
        else
        {
            m_BagWrapContentHelper.Refresh(0);
        }
    }

    /// <summary>
    /// nIndex is a row index, and cell i of that row shows line[i]. For example, 7 items pack into
    /// rows of 3, 3 and 1: index 2 shows cell 0 and hides cells 1 and 2, and index 3 hides the
    /// whole row.
    /// </summary>
    private void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        if (vObj == null) return;

        if (m_CurBagItemList.Count > 0)
        {
            if (nIndex < m_CurBagItemList.Count)
            {
                vObj.SetActive(true);
                var line = m_CurBagItemList[nIndex];
                // Assumes every row object has at least three children.
                for (int i = 0; i < 3; ++i)
                {
                    GameObject child = vObj.transform.GetChild(i).gameObject;
                    if (i < line.Count)
                    {
                        var obj = line[i];
                        if (obj != null)
                        {
                            child.SetActive(true);
                            switch (m_EType)
                            {
                                case EAuctionItemType.EAIT_Normal:
                                    CItem vItem = obj as CItem;
                                    CheckAndAddComp<AuctionSaleItem>(child).ChangeItem(vItem);
                                    break;
                                case EAuctionItemType.EAIT_Benyuan:
                                    SMDBenYuanItemUnit vItem2 = obj as SMDBenYuanItemUnit;
                                    CheckAndAddComp<AuctionSaleItem>(child).ChangeItem(vItem2);
                                    break;
                                case EAuctionItemType.EAIT_Jieyuan:
                                    SMDJieYuanItemUnit vItem3 = obj as SMDJieYuanItemUnit;
                                    // Clears the item's new mark as soon as it is displayed.
                                    vItem3.IsNew = false;
                                    CheckAndAddComp<AuctionSaleItem>(child).ChangeItem(vItem3);
                                    break;
                            }
                        }
                        else
                        {
                            child.SetActive(false);
                        }
                    }
                    else
                    {
                        child.SetActive(false);
                    }
                }
            }
            else
            {
                vObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles UPDATE_BAG_ITEM, but rebuilds only while the normal bag is the one on screen.
    /// </summary>
    private void UpdateCurBagByType()
    {

        if (m_EType == EAuctionItemType.EAIT_Normal)
        {
            // The root is parked far off-screen while the list rebuilds, and the scroll springs
            // back to the saved position. The UpdateBag coroutine restores the root at the end of
            // the frame.
            m_BagRoot.transform.localPosition = new Vector3(-5000, 5000, 0);
            vPos = m_BagScrollView.transform.localPosition;
            RefreshBagList(m_EType);
            SpringPanel.Begin(m_BagScrollView.gameObject, vPos, 10f);
            AddAndProcessCoroutine(UpdateBag());
        }

    }

    #region 背包

    /// <summary>
    /// Backpack items are filtered without sorting, then sliced into rows.
    /// </summary>
    private void GetCommonBagList()
    {
        var curList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();

        List<CItem> itemList = new List<CItem>();

        for (int i = 0; i < curList.Count; ++i)
        {
            if (IsCanAuction(curList[i]))
            {
                itemList.Add(curList[i]);
            }
        }
        // For example, 7 items give row 2 and remain 1: two full rows of indices 0 to 5, then a
        // row holding index 6.
        int row = itemList.Count / 3;
        int remain = itemList.Count % 3;
        for (int i = 0; i < row; ++i)
        {
            List<object> vList1 = new List<object>();
            for (int j = 0; j < 3; ++j)
            {
                vList1.Add(itemList[i * 3 + j]);
            }
            m_CurBagItemList.Add(vList1);
        }

        if (remain > 0)
        {
            List<object> vList2 = new List<object>();
            for (int j = 0; j < remain; ++j)
            {
                vList2.Add(itemList[row * 3 + j]);
            }
            m_CurBagItemList.Add(vList2);
        }
    }
    /// <summary>
    /// Delegates ordering to BenYuanData.CompareTo so the list follows that data's ordering.
    /// </summary>
    private class BenYuanItemCompare : IComparer<SMDBenYuanItemUnit>
    {
        public int Compare(SMDBenYuanItemUnit x, SMDBenYuanItemUnit y)
        {
            return GameManager.gameManager.PlayerDataPool.BenYuanData.CompareTo(x, y);
        }
    }

    /// <summary>
    /// Filters, sorts with BenYuanItemCompare, then packs rows the same way as GetCommonBagList.
    /// </summary>
    private void GetBenYuanBagList()
    {
        var curList = GameManager.gameManager.PlayerDataPool.BenYuanData.BagList;
        List<SMDBenYuanItemUnit> itemList = new List<SMDBenYuanItemUnit>();

        for (int i = 0; i < curList.Count; ++i)
        {
            if (IsCanAuction(curList[i]))
            {
                itemList.Add(curList[i]);
            }
        }

        BenYuanItemCompare t_comparer = new BenYuanItemCompare();
        itemList.Sort(t_comparer);

        int row = itemList.Count / 3;
        int remain = itemList.Count % 3;
        for (int i = 0; i < row; ++i)
        {
            List<object> vList1 = new List<object>();
            for (int j = 0; j < 3; ++j)
            {
                vList1.Add(itemList[i * 3 + j]);
            }
            m_CurBagItemList.Add(vList1);
        }

        if (remain > 0)
        {
            List<object> vList2 = new List<object>();
            for (int j = 0; j < remain; ++j)
            {
                vList2.Add(itemList[row * 3 + j]);
            }
            m_CurBagItemList.Add(vList2);
        }
    }

    private class JieYuanItemCompare : IComparer<SMDJieYuanItemUnit>
    {
        public int Compare(SMDJieYuanItemUnit x, SMDJieYuanItemUnit y)
        {
            return GameManager.gameManager.PlayerDataPool.JieYuanData.CompareTo(x, y);
        }
    }

    /// <summary>
    /// Filters, sorts with JieYuanItemCompare, then packs rows the same way as GetCommonBagList.
    /// </summary>
    private void GetJieYuanBagList()
    {
        var curList = GameManager.gameManager.PlayerDataPool.JieYuanData.BagList;
        List<SMDJieYuanItemUnit> itemList = new List<SMDJieYuanItemUnit>();

        for (int i = 0; i < curList.Count; ++i)
        {
            if (IsCanAuction(curList[i]))
            {
                itemList.Add(curList[i]);
            }
        }

        JieYuanItemCompare t_comparer = new JieYuanItemCompare();
        itemList.Sort(t_comparer);

        int row = itemList.Count / 3;
        int remain = itemList.Count % 3;
        for (int i = 0; i < row; ++i)
        {
            List<object> vList1 = new List<object>();
            for (int j = 0; j < 3; ++j)
            {
                vList1.Add(itemList[i * 3 + j]);
            }
            m_CurBagItemList.Add(vList1);
        }

        if (remain > 0)
        {
            List<object> vList2 = new List<object>();
            for (int j = 0; j < remain; ++j)
            {
                vList2.Add(itemList[row * 3 + j]);
            }
            m_CurBagItemList.Add(vList2);
        }
    }

    /// <summary>
    /// Handles SELECT_AUCTION_BAG. It rebuilds, relabels and caches the type like the bag buttons
    /// do, but without their function-open check or closing the selector.
    /// </summary>
    private void SelectAuctionBagByType(EAuctionItemType eType)
    {
        m_EType = eType;
        RefreshBagList(m_EType);
        if (eType == EAuctionItemType.EAIT_Normal)
        {
            m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662114);
        }
        else if (eType == EAuctionItemType.EAIT_Benyuan)
        {
            m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662115);
        }
        else if (eType == EAuctionItemType.EAIT_Jieyuan)
        {
            m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662116);
        }
        GameManager.gameManager.AuctionManager.CacheAuctionBagType = eType;
    }

    /// <summary>
    /// Rebuilds only while the jieyuan bag is the one on screen, using the same off-screen and
    /// spring sequence as UpdateCurBagByType.
    /// </summary>
    private void UpdateJieYuanBagList()
    {
        if (m_EType == EAuctionItemType.EAIT_Jieyuan)
        {
            m_BagRoot.transform.localPosition = new Vector3(-5000, 5000, 0);
            vPos = m_BagScrollView.transform.localPosition;
            RefreshBagList(EAuctionItemType.EAIT_Jieyuan);
            SpringPanel.Begin(m_BagScrollView.gameObject, vPos, 10f);
            AddAndProcessCoroutine(UpdateBag());
        }
    }

    /// <summary>
    /// Rebuilds only while the benyuan bag is the one on screen, using the same off-screen and
    /// spring sequence.
    /// </summary>
    private void UpdateBenYuanBagList()
    {
        if (m_EType == EAuctionItemType.EAIT_Benyuan)
        {
            m_BagRoot.transform.localPosition = new Vector3(-5000, 5000, 0);
            vPos = m_BagScrollView.transform.localPosition;
            RefreshBagList(EAuctionItemType.EAIT_Benyuan);
            SpringPanel.Begin(m_BagScrollView.gameObject, vPos, 10f);
            AddAndProcessCoroutine(UpdateBag());
        }
    }

    /// <summary>
    /// Waits until end of frame so the rebuilt rows lay out while hidden, then puts the root back
    /// at the origin.
    /// </summary>
    IEnumerator UpdateBag()
    {
        yield return new WaitForEndOfFrame();
        m_BagRoot.transform.localPosition = Vector3.zero;
    }

    #endregion

    /// <summary>
    /// An item is sellable only when its common table flags IsAuctionItem. ClassID 4 is accepted
    /// outright; any other class also needs a Tab_AuctionItem row keyed by ItemId.
    /// </summary>
    public bool IsCanAuction(CItem vItem)
    {
        if (vItem.GetCommonItemTab.IsAuctionItem)
        {
            if (vItem.GetCommonItemTab.ClassID == 4)
            {
                return true;
            }
            else
            {
                var vData = DataInstance<Tab_AuctionItem>.Instance.GetDataById(vItem.ItemId);
                return vData != null;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Accepted only when a table row exists with nonzero Component and the unit is unbound, at
    /// level 0 and with no experience.
    /// </summary>
    public bool IsCanAuction(SMDBenYuanItemUnit vItem)
    {
        var vData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vItem.Id);
        if (vData != null)
        {
            if (vData.Component == 0 || vItem.IsBind || vItem.Level != 0 || vItem.Exp > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Accepted only when a table row exists with nonzero Component.
    /// </summary>
    public bool IsCanAuction(SMDJieYuanItemUnit vItem)
    {
        var vData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vItem.Id);
        if (vData != null)
        {
            if (vData.Component == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public void DealBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // Asks AuctionManager for the deal record; this panel does nothing further with the
        // result.
        GameManager.gameManager.AuctionManager.GetDealRecord();
    }

    /// <summary>
    /// Opens the bag selector and swaps the arrow sprite. CloseSelectBagPanel swaps it back.
    /// </summary>
    public void ShowSelectBagPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        m_SelectBagPanel.SetActive(true);
        m_SelectBagArrow.spriteName = "actionicon_03";
    }

    public void CloseSelectBagPanel()
    {
        m_SelectBagPanel.SetActive(false);
        m_SelectBagArrow.spriteName = "actionicon_02";
    }

    public void CommonBagBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        m_EType = EAuctionItemType.EAIT_Normal;
        RefreshBagList(m_EType);
        m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662114);
        GameManager.gameManager.AuctionManager.CacheAuctionBagType = EAuctionItemType.EAIT_Normal;
        CloseSelectBagPanel();
    }

    /// <summary>
    /// Gated on bit 175 of PlayerDataPool.FunctionOpen. When the bit is unset, it shows that
    /// function's locked tip if a table row exists and leaves the current bag untouched.
    /// </summary>
    public void BenYuanBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 175))
        {
            var vData = DataInstance<Tab_FunctionBase>.Instance.GetDataById(175);
            if(vData != null)
            {
                MessageTipManager.ShowTips(vData.LockedTipsID);
            }
            return;
        }

        m_EType = EAuctionItemType.EAIT_Benyuan;
        RefreshBagList(m_EType);
        m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662115);
        GameManager.gameManager.AuctionManager.CacheAuctionBagType = EAuctionItemType.EAIT_Benyuan;
        CloseSelectBagPanel();
    }

    /// <summary>
    /// Gated on bit 190 of PlayerDataPool.FunctionOpen, with the same locked-tip behaviour as
    /// BenYuanBtnOnClick.
    /// </summary>
    public void JieYuanBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 190))
        {
            var vData = DataInstance<Tab_FunctionBase>.Instance.GetDataById(190);
            if (vData != null)
            {
                MessageTipManager.ShowTips(vData.LockedTipsID);
            }
            return;
        }

        m_EType = EAuctionItemType.EAIT_Jieyuan;
        RefreshBagList(m_EType);
        m_SelectBagLabel.text = StrDictionary.GetSimpleString(1662116);
        GameManager.gameManager.AuctionManager.CacheAuctionBagType = EAuctionItemType.EAIT_Jieyuan;
        CloseSelectBagPanel();
    }

    /// <summary>
    /// Unsubscribes through HandleOnDisable using the panel's own name, then clears the click
    /// handlers on the slots that InitInspector wired. After this m_CurBagItemList is null, so no
    /// bag refresh may run.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_INITED, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CLOSED, HandleOnDisable);

        m_CurBagItemList = null;
        var objs = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        m_DealBtn.onClick.Clear();
        objs[10].GetComponent<UIButton>().onClick.Clear();
        objs[11].GetComponent<UIButton>().onClick.Clear();
        objs[12].GetComponent<UIButton>().onClick.Clear();
        objs[13].GetComponent<UIButton>().onClick.Clear();

        rootObj.GetComponent<AttributeList>().m_lstUIButton[0].onClick.Clear();

        m_BagRoot = null;
        m_BagScrollView = null;
        m_BagWrapContent = null;

        m_SelectBagPanel = null;
        m_SelectBagArrow = null;
        m_SelectBagLabel = null;

        //摊位
        m_StallCount = null;
        m_StallScrollView = null;
        m_StallGrid = null;

        m_DealBtn = null;

    }
}
