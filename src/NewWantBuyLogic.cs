/*
 * Runs an auction wanted-items screen. It has a three-level browser: a first-level category list
 * built from the Tab_AuctionClass table, a second-level list built from the chosen class's
 * TypeList, and a recycled result list filled from search replies. Awake wires the controls,
 * builds the first list and registers the enable and disable listeners; those listeners add or
 * remove every other screen event as a matched set. Category clicks, the filter dropdowns, the
 * name search and the price sort read and write the filter cache on
 * GameManager.gameManager.AuctionManager. Results come back through the AuctionSearchRet event
 * into RefreshThird. It sorts them by unit price and hands a count to the wrap helper, which calls
 * OnRenderWrapContentThird for each visible row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;

/// <summary>
/// Screen logic on a ComponentBase. rootObj is the screen root, and its AttributeList component
/// supplies every control and button this class uses.
/// </summary>
public class NewWantBuyLogic : ComponentBase
{
    private UIScrollView m_FirstScrollView;
    private UIGrid m_FirstGrid;
    private GameObject m_FirstTypeItemObj;

    private UIGrid m_SecondGrid;
    private GameObject m_SecondTypeItemObj;

    private GameObject m_ThirdListRoot;
    private GameObject m_ShoppingTitle;
    private GameObject m_SearchNotice;
    private UIScrollView m_ThirdScrollView;
    private UICustomWrapContent m_ThirdWrapContent;
    private UIWrapContentHelper m_ThirdWrapContentHelp;

    /// <summary>
    /// First-level category rows. Entry j becomes child j of m_FirstGrid in UpdateFirstList, so
    /// list indexes and grid child indexes stay in step. UpdateFirstLsit_MenPai swaps in a whole
    /// new list.
    /// </summary>
    private List<Tab_AuctionClass> m_FirstTypeList = new List<Tab_AuctionClass>();
    /// <summary>
    /// Rows the result list renders, indexed by the wrap helper's data index. RefreshThird always
    /// puts password rows before common rows.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_CacheAuctionItemList;
    /// <summary>
    /// Scratch partition of the latest results by PasswordSpecified. It is cleared and rebuilt on
    /// every RefreshThird.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_CachePasswordList;
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_CacheCommonList;

    #region 筛选装备物品界面控件

    private GameObject m_EquipSiftItemObj;
    private GameObject m_EquipSiftRoot;
    private UILabel m_JieName;
    private UISprite m_JieArrow;
    private GameObject m_JiePanel;
    private UIScrollView m_JieScrollView;
    private UIGrid m_JieGrid;
    private UILabel m_QualityName;
    private UISprite m_QualityArrow;
    private GameObject m_QualityPanel;
    private UIScrollView m_QualityScrollView;
    private UIGrid m_QualityGrid;
    private UILabel m_StarName;
    private UISprite m_StarArrow;
    private GameObject m_StarPanel;
    private UIScrollView m_StarScrollView;
    private UIGrid m_StarGrid;

    private GameObject m_EquipSiftItemObj_BenYuan;
    private GameObject m_EquipSiftRoot_BenYuan;
    private UILabel m_JieName_BenYuan;
    private UISprite m_JieArrow_BenYuan;
    private GameObject m_JiePanel_BenYuan;
    private UIScrollView m_JieScrollView_BenYuan;
    private UIGrid m_JieGrid_BenYuan;
    private UILabel m_QualityName_BenYuan;
    private UISprite m_QualityArrow_BenYuan;
    private GameObject m_QualityPanel_BenYuan;
    private UIScrollView m_QualityScrollView_BenYuan;
    private UIGrid m_QualityGrid_BenYuan;
    private UILabel m_StarName_BenYuan;
    private UISprite m_StarArrow_BenYuan;
    private GameObject m_StarPanel_BenYuan;
    private UIScrollView m_StarScrollView_BenYuan;
    private UIGrid m_StarGrid_BenYuan;

    private GameObject m_ItemSiftItemObj;
    private GameObject m_ItemSiftRoot;
    private UILabel m_ItemName;
    private UISprite m_ItemArrow;
    private GameObject m_ItemPanel;
    private UIScrollView m_ItemScrollView;
    private UIGrid m_ItemGrid;
    private UISprite m_ItemSiftBg;
    private GameObject m_PriceArrow;
    /// <summary>
    /// Second-level type ids of the selected category, with -1 entries already removed by SiftList.
    /// </summary>
    private List<int> m_SecondTypeItemIdList;

    #endregion 筛选装备物品界面控件

    #region 搜索

    private UIInput m_SearchName;
    private UILabel m_HelpLabel;

    #endregion 搜索

    /// <summary>
    /// Set when another screen opens the auction view for a given item id, and cleared by the next
    /// RefreshThird. While it is set, first-list replacements from UpdateFirstLsit_MenPai are
    /// ignored.
    /// </summary>
    private bool m_bIsOtherOperationToAuctionInf;

    /// <summary>
    /// Order matters here. InitInspector must run first because every later step reads the fields
    /// it fills. The caches and the wrap helper are created before the result event can be
    /// registered.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        GetFirstTypeList();
        UpdateFirstList();
        m_HelpLabel.text = StrDictionary.GetClientDictionaryString("#{3348}");

        m_CacheAuctionItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();
        m_CachePasswordList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();
        m_CacheCommonList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();
        // The wrap helper recycles a fixed set of row objects. OnRenderEvent receives a row object
        // and the data index that row should show.
        m_ThirdWrapContentHelp = UIWrapContentHelper.Create(m_ThirdWrapContent);
        m_ThirdWrapContentHelp.OnRenderEvent = OnRenderWrapContentThird;

        // Calls the enable handler directly so the screen events are registered at once, without
        // waiting for a UI_OnEnable broadcast.
        HandleOnEnable(rootObj.name);
        // Resets the cached filters. CacheSearchType false makes RefreshThird sort by ascending
        // unit price. Every -1 here matches the values OpenSearchUI writes when a name search
        // starts.
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnDisable, HandleOnDisable);
    }

    private void Start()
    {
        GameManager.gameManager.AuctionManager.CacheSearchType = false;
        GameManager.gameManager.AuctionManager.CacheSearchChannel = EAuctionChannel.EAC_Normal;
        GameManager.gameManager.AuctionManager.CacheSearchMenpai = -1;
        GameManager.gameManager.AuctionManager.CacheSearchComponent = -1;
        GameManager.gameManager.AuctionManager.CacheSearchQuality = -1;
        GameManager.gameManager.AuctionManager.CacheSearchJieLvl = -1;
        GameManager.gameManager.AuctionManager.CacheSearchStarCount = -1;
    }

    /// <summary>
    /// UI_OnEnable is broadcast with an object name. The handler returns unless IsEqualObjName
    /// accepts the name. Each registration here has a matching unregister in HandleOnDisable, so
    /// any event added here must be removed there too.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAuctionFirstTypeItemSelectEvent, SetFirstTypeSelectAllFalse);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UpdateAuctionFirstTypeItemGridRePosition,
            ResetFirstType);
        CEventManager.Instance.RegisterEvent<List<Tab_AuctionClass>, int>(EEventType.UpdateAuctionFirstTypeItemList,
            UpdateFirstLsit_MenPai);
        CEventManager.Instance.RegisterEvent<Tab_AuctionClass, int, int>(EEventType.UpdateFirstTypeClickCallList,
            UpdateSecondList);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAuctionSecondTypeItemSelectEvent, SetSecondTypeSelectAllFalse);
        CEventManager.Instance.RegisterEvent(EEventType.SetAuctionSearchNoticeFalse, SetSearchNoticeFalse);
        CEventManager.Instance.RegisterEvent(EEventType.SetAuctionSearchNoticeTrue, SetSearchNoticeTrue);
        CEventManager.Instance.RegisterEvent(EEventType.ShowAuctionShoppingTitle, ShowShoppingTitle);
        CEventManager.Instance.RegisterEvent(EEventType.CloseAuctionShoppingTitle, CloseShoppingTitle);
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>>(EEventType.AuctionSearchRet, RefreshThird);

        CEventManager.Instance.RegisterEvent(EEventType.ShowEquipmentSift, UpdateEquipSift);
        CEventManager.Instance.RegisterEvent(EEventType.ShowEquipmentSift_BenYuan, UpdateEquipSift_BenYuan);
        CEventManager.Instance.RegisterEvent<Tab_AuctionType>(EEventType.ShowItemSift, UpdateItemSift);
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.UpdateSiftName, UpdateSiftName);
        CEventManager.Instance.RegisterEvent(EEventType.CloseAllAuctionSiftPanel, CloseSiftPanel);

        CEventManager.Instance.RegisterEvent<int>(EEventType.OtherOperationToAuctionInf, OtherOperationToAuctionInf);
    }

    /// <summary>
    /// Mirror of HandleOnDisable's counterpart. It removes exactly the handlers HandleOnEnable
    /// added, under the same name check.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAuctionFirstTypeItemSelectEvent, SetFirstTypeSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UpdateAuctionFirstTypeItemGridRePosition,
            ResetFirstType);
        CEventManager.Instance.UnRegisterEvent<List<Tab_AuctionClass>, int>(EEventType.UpdateAuctionFirstTypeItemList,
            UpdateFirstLsit_MenPai);
        CEventManager.Instance.UnRegisterEvent<Tab_AuctionClass, int, int>(EEventType.UpdateFirstTypeClickCallList,
            UpdateSecondList);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAuctionSecondTypeItemSelectEvent, SetSecondTypeSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent(EEventType.SetAuctionSearchNoticeFalse, SetSearchNoticeFalse);
        CEventManager.Instance.UnRegisterEvent(EEventType.SetAuctionSearchNoticeTrue, SetSearchNoticeTrue);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowAuctionShoppingTitle, ShowShoppingTitle);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseAuctionShoppingTitle, CloseShoppingTitle);
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>>(EEventType.AuctionSearchRet, RefreshThird);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowEquipmentSift, UpdateEquipSift);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowEquipmentSift_BenYuan, UpdateEquipSift_BenYuan);
        CEventManager.Instance.UnRegisterEvent<Tab_AuctionType>(EEventType.ShowItemSift, UpdateItemSift);
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.UpdateSiftName, UpdateSiftName);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseAllAuctionSiftPanel, CloseSiftPanel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OtherOperationToAuctionInf, OtherOperationToAuctionInf);
    }

    #region 上-搜索

    /// <summary>
    /// Binds controls by fixed position in the AttributeList lists: 55 objects (0 to 54) and 16
    /// buttons (0 to 15). Reordering those lists in the prefab silently rebinds the fields.
    /// </summary>
    private void InitInspector()
    {
        AttributeList script = rootObj.GetComponent<AttributeList>();
        List<GameObject> lstObj = script.m_lstGameObj;
        m_FirstScrollView = lstObj[0].GetComponent<UIScrollView>();
        m_FirstGrid = lstObj[1].GetComponent<UIGrid>();
        m_FirstTypeItemObj = lstObj[2];
        m_SecondGrid = lstObj[3].GetComponent<UIGrid>();
        m_SecondTypeItemObj = lstObj[4];
        m_ThirdListRoot = lstObj[5];
        m_ShoppingTitle = lstObj[6];
        m_SearchNotice = lstObj[7];
        m_ThirdScrollView = lstObj[8].GetComponent<UIScrollView>();
        m_ThirdWrapContent = lstObj[9].GetComponent<UICustomWrapContent>();
        m_EquipSiftItemObj = lstObj[10];
        m_EquipSiftRoot = lstObj[11];
        m_JieName = lstObj[12].GetComponent<UILabel>();
        m_JieArrow = lstObj[13].GetComponent<UISprite>();
        m_JiePanel = lstObj[14];
        m_JieScrollView = lstObj[15].GetComponent<UIScrollView>();
        m_JieGrid = lstObj[16].GetComponent<UIGrid>();
        m_QualityName = lstObj[17].GetComponent<UILabel>();
        m_QualityArrow = lstObj[18].GetComponent<UISprite>();
        m_QualityPanel = lstObj[19];
        m_QualityScrollView = lstObj[20].GetComponent<UIScrollView>();
        m_QualityGrid = lstObj[21].GetComponent<UIGrid>();
        m_StarName = lstObj[22].GetComponent<UILabel>();
        m_StarArrow = lstObj[23].GetComponent<UISprite>();
        m_StarPanel = lstObj[24];
        m_StarScrollView = lstObj[25].GetComponent<UIScrollView>();
        m_StarGrid = lstObj[26].GetComponent<UIGrid>();
        m_EquipSiftItemObj_BenYuan = lstObj[27];
        m_EquipSiftRoot_BenYuan = lstObj[28];
        m_JieName_BenYuan = lstObj[29].GetComponent<UILabel>();
        m_JieArrow_BenYuan = lstObj[30].GetComponent<UISprite>();
        m_JiePanel_BenYuan = lstObj[31];
        m_JieScrollView_BenYuan = lstObj[32].GetComponent<UIScrollView>();
        m_JieGrid_BenYuan = lstObj[33].GetComponent<UIGrid>();
        m_QualityName_BenYuan = lstObj[34].GetComponent<UILabel>();
        m_QualityArrow_BenYuan = lstObj[35].GetComponent<UISprite>();
        m_QualityPanel_BenYuan = lstObj[36];
        m_QualityScrollView_BenYuan = lstObj[37].GetComponent<UIScrollView>();
        m_QualityGrid_BenYuan = lstObj[38].GetComponent<UIGrid>();
        m_StarName_BenYuan = lstObj[39].GetComponent<UILabel>();
        m_StarArrow_BenYuan = lstObj[40].GetComponent<UISprite>();
        m_StarPanel_BenYuan = lstObj[41];
        m_StarScrollView_BenYuan = lstObj[42].GetComponent<UIScrollView>();
        m_StarGrid_BenYuan = lstObj[43].GetComponent<UIGrid>();
        m_ItemSiftItemObj = lstObj[44];
        m_ItemSiftRoot = lstObj[45];
        m_ItemName = lstObj[46].GetComponent<UILabel>();
        m_ItemArrow = lstObj[47].GetComponent<UISprite>();
        m_ItemPanel = lstObj[48];
        m_ItemScrollView = lstObj[49].GetComponent<UIScrollView>();
        m_ItemGrid = lstObj[50].GetComponent<UIGrid>();
        m_ItemSiftBg = lstObj[51].GetComponent<UISprite>();
        m_PriceArrow = lstObj[52];
        m_SearchName = lstObj[53].GetComponent<UIInput>();
        m_HelpLabel = lstObj[54].GetComponent<UILabel>();

        List<UIButton> lstButton = script.m_lstUIButton;
        // Buttons 0 to 13 come in open and close pairs for the Jie, quality, star, item, and the
        // three _BenYuan dropdowns. Button 14 runs the name search and button 15 toggles the price
        // sort.
        lstButton[0].onClick.Add(new EventDelegate(OpenEquipJieSiftPanel));
        lstButton[1].onClick.Add(new EventDelegate(CloseEquipSiftPanel));
        lstButton[2].onClick.Add(new EventDelegate(OpenEquipQualitySiftPanel));
        lstButton[3].onClick.Add(new EventDelegate(CloseEquipSiftPanel));
        lstButton[4].onClick.Add(new EventDelegate(OpenEquipStarSiftPanel));
        lstButton[5].onClick.Add(new EventDelegate(CloseEquipSiftPanel));
        lstButton[6].onClick.Add(new EventDelegate(OpenItemSiftPanel));
        lstButton[7].onClick.Add(new EventDelegate(CloseItemSiftPanel));
        lstButton[8].onClick.Add(new EventDelegate(OpenEquipJieSiftPanel_BenYuan));
        lstButton[9].onClick.Add(new EventDelegate(CloseEquipSiftPanel_BenYuan));
        lstButton[10].onClick.Add(new EventDelegate(OpenEquipQualitySiftPanel_BenYuan));
        lstButton[11].onClick.Add(new EventDelegate(CloseEquipSiftPanel_BenYuan));
        lstButton[12].onClick.Add(new EventDelegate(OpenEquipStarSiftPanel_BenYuan));
        lstButton[13].onClick.Add(new EventDelegate(CloseEquipSiftPanel_BenYuan));
        lstButton[14].onClick.Add(new EventDelegate(OpenSearchUI));
        lstButton[15].onClick.Add(new EventDelegate(PriceSortBtnOnClick));
        // Attaches NewThirdTypeItemcs to every pooled result row in advance, so
        // OnRenderWrapContentThird finds the component on whatever row it is handed.
        for (int i = 0; i < m_ThirdWrapContent.transform.childCount; i++)
        {
            var obj = m_ThirdWrapContent.transform.GetChild(i).gameObject;
            this.CheckAndAddComp<NewThirdTypeItemcs>(obj);
        }
    }

    /// <summary>
    /// Clears the selected state on every first-level row. It is raised through
    /// UpdateAuctionFirstTypeItemSelectEvent.
    /// </summary>
    public void SetFirstTypeSelectAllFalse()
    {
        for (int i = 0; i < m_FirstGrid.transform.childCount; i++)
        {
            this.CheckAndAddComp<NewFirstTypeItem>(m_FirstGrid.transform.GetChild(i).gameObject).SetSelectFales();
        }
    }

    /// <summary>
    /// Appends every Tab_AuctionClass row in the table's enumeration order. It appends rather than
    /// replaces, so calling it a second time would duplicate entries. Awake calls it once.
    /// </summary>
    private void GetFirstTypeList()
    {
        var vEnum = DataInstance<Tab_AuctionClass>.Instance.GetData().GetEnumerator() as IDictionaryEnumerator;
        while (vEnum.MoveNext())
        {
            m_FirstTypeList.Add(vEnum.Value as Tab_AuctionClass);
        }
    }

    /// <summary>
    /// Destroys and rebuilds all first-level rows, passing each its list index. An empty list
    /// leaves the grid empty. Reposition comes before ResetPosition so the scroll view fits the new
    /// layout.
    /// </summary>
    private void UpdateFirstList()
    {
        m_FirstGrid.transform.DestroyChildren();
        if (m_FirstTypeList.Count > 0)
        {
            for (int j = 0; j < m_FirstTypeList.Count; j++)
            {
                var vChild = NGUITools.AddChild(m_FirstGrid.gameObject, m_FirstTypeItemObj);
                this.CheckAndAddComp<NewFirstTypeItem>(vChild).InitFirstType(m_FirstTypeList[j], j);
            }
        }
        m_FirstGrid.Reposition();
        m_FirstScrollView.ResetPosition();
    }

    //************在拍卖行界面根据门派选择界面后更新界面
    private void UpdateFirstLsit_MenPai(List<Tab_AuctionClass> nDataList, int nFirstId)
    {
        // Ignored while an item-driven open is pending. This keeps the category chosen by
        // OtherOperationToAuctionInf from being replaced.
        if (m_bIsOtherOperationToAuctionInf)
            return;

        m_FirstTypeList = nDataList;
        UpdateFirstList();

        // Looks for the row whose class ID equals nFirstId. If none matches, it falls back to row
        // 0, and that row is selected and expanded.
        int vNeedPosition = 0;
        for (int i = 0; i < m_FirstGrid.transform.childCount; i++)
        {
            var vFirstTypeItem = this.CheckAndAddComp<NewFirstTypeItem>(m_FirstGrid.transform.GetChild(i).gameObject);
            if (vFirstTypeItem.FirstItem.ID == nFirstId)
            {
                vNeedPosition = i;
                break;
            }
        }

        if (m_FirstGrid.transform.childCount >= vNeedPosition)
        {
            var vFirstTypeObj = m_FirstGrid.transform.GetChild(vNeedPosition).gameObject;
            var vItem = this.CheckAndAddComp<NewFirstTypeItem>(vFirstTypeObj);
            vItem.SetSelectTrue();
        }

        // Builds the second list on a coroutine after WaitForEndOfFrame. It always auto-clicks
        // second-level entry 0.
        StartCoroutineManager.inst.StartCoroutine(UpdateSecondList_MenPai(vNeedPosition, 0));
    }

    /// <summary>
    /// nIndex indexes m_FirstTypeList, which matches the first-grid child order built by
    /// UpdateFirstList.
    /// </summary>
    private IEnumerator UpdateSecondList_MenPai(int nIndex, int nSelect)
    {
        yield return new WaitForEndOfFrame();
        UpdateSecondList(m_FirstTypeList[nIndex], nIndex, nSelect);
    }

    /// <summary>
    /// Clears the selected state on every second-level row. It is raised through
    /// UpdateAuctionSecondTypeItemSelectEvent.
    /// </summary>
    private void SetSecondTypeSelectAllFalse()
    {
        for (int i = 0; i < m_SecondGrid.transform.childCount; i++)
        {
            this.CheckAndAddComp<NewSecondTypeItem>(m_SecondGrid.transform.GetChild(i).gameObject).SetSelectFales();
        }
    }

    //*****************拍卖界面点击一级分类之后调用函数进行二级分类点击事件
    private void UpdateSecondList(Tab_AuctionClass nFirstTypeData, int nIndex, int nSelect)
    {
        // Removing the old second rows and repositioning the first grid puts the first-level rows
        // back in their grid slots. This undoes the downward shift from the previous expansion. On
        // the first call there is nothing to undo.
        if (m_SecondGrid.transform.childCount > 0)
        {
            m_SecondGrid.transform.DestroyChildren();
            m_FirstGrid.Reposition();
        }
        m_SecondTypeItemIdList = SiftList(nFirstTypeData.TypeList);
        int vRecordNum = 0;
        if (m_SecondTypeItemIdList.Count > 0)
        {
            for (int k = 0; k < m_SecondTypeItemIdList.Count; k++)
            {
                if (CheckListByIndexIsNull(m_SecondTypeItemIdList, k))
                    continue;
                int vItemId = m_SecondTypeItemIdList[k];
                var vChild = NGUITools.AddChild(m_SecondGrid.gameObject, m_SecondTypeItemObj);
                this.CheckAndAddComp<NewSecondTypeItem>(vChild).InitSeconeeType(vItemId);
                vRecordNum++;
            }
        }
        // The new rows are laid out before the grid's position and child count are used below.
        m_SecondGrid.Reposition();

        // First-level rows are 62 units apart, and the second grid is placed just under row
        // nIndex. Example: nIndex 2 gives y = (2 + 1) × -62 + 3 = -183 relative to the first grid.
        m_SecondGrid.transform.localPosition = m_FirstGrid.transform.localPosition +
                                               new Vector3(0, (nIndex + 1) * -62 + 3);
        // Clicks entry nSelect only when it exists. A category with no second-level ids selects
        // nothing.
        if (nSelect < m_SecondGrid.transform.childCount)
        {
            this.CheckAndAddComp<NewSecondTypeItem>(m_SecondGrid.transform.GetChild(nSelect).gameObject)
                .SecondTypeItemBtnOnClick();
        }

        //*****下方item整体下移****
        float vOffY = vRecordNum * 58;
        // Shifts every first-level row after nIndex down by 58 units per second-level row added.
        // Example: 4 entries move them down by 232 units.
        for (int k = nIndex + 1; k < m_FirstGrid.transform.childCount; k++)
        {
            m_FirstGrid.transform.GetChild(k).transform.localPosition -= new Vector3(0, vOffY, 0);
        }

        MoveScrollViewByUpdateSecondType(nIndex);
    }

    //**********显示【求购】贴图以及一堆label
    public void ShowShoppingTitle()
    {
        // Shown by moving the title to its local origin rather than by activating it.
        // CloseShoppingTitle moves it out to (5000, 5000) and leaves it active.
        m_ShoppingTitle.transform.localPosition = Vector3.zero;
    }

    //**********关闭【求购】贴图以及一堆label
    public void CloseShoppingTitle()
    {
        m_ShoppingTitle.transform.localPosition = new Vector3(5000, 5000, 0);
    }

    //**********设置无搜索界面状态
    private void SetSearchNoticeTrue()
    {
        m_SearchNotice.SetActive(true);
    }

    //**********设置无搜索界面状态
    public void SetSearchNoticeFalse()
    {
        m_SearchNotice.SetActive(false);
    }

    //*********************搜索后根据返回结果刷新界面
    private void RefreshThird(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> vList)
    {
        // A search reply ends any item-driven open, so category list updates are accepted again.
        m_bIsOtherOperationToAuctionInf = false;
        m_CacheAuctionItemList.Clear();
        m_CachePasswordList.Clear();
        m_CacheCommonList.Clear();
        // Scrolls back to the top before the row count changes, so old scroll offsets are not kept
        // against a new list.
        m_ThirdWrapContentHelp.ResetScroll();
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i].PasswordSpecified){
                m_CachePasswordList.Add(vList[i]);
            }else{
                m_CacheCommonList.Add(vList[i]);
            }
        }
        // CacheSearchType true sorts by descending unit price, and the arrow is set to rotation 0.
        // False sorts ascending, and the arrow is set to 180. In both cases password rows come
        // before common rows, whatever their prices.
        if (GameManager.gameManager.AuctionManager.CacheSearchType){
            AuctionPriceDownCompare vComparer = new AuctionPriceDownCompare();
            m_CachePasswordList.Sort(vComparer);
            m_CacheCommonList.Sort(vComparer);
            m_CacheAuctionItemList.AddRange(m_CachePasswordList);
            m_CacheAuctionItemList.AddRange(m_CacheCommonList);
            m_PriceArrow.transform.localRotation = Quaternion.Euler(0,0,0);
        }else{
            AuctionPriceUpCompare vComparer = new AuctionPriceUpCompare();
            m_CachePasswordList.Sort(vComparer);
            m_CacheCommonList.Sort(vComparer);
            m_CacheAuctionItemList.AddRange(m_CachePasswordList);
            m_CacheAuctionItemList.AddRange(m_CacheCommonList);
            m_PriceArrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }

        // Both branches pass the list count. An empty result refreshes the helper with 0 rows.
        if (m_CacheAuctionItemList.Count == 0){
            m_ThirdWrapContentHelp.Refresh(0);
        }else{
            m_ThirdWrapContentHelp.Refresh(m_CacheAuctionItemList.Count);
        }
        // Brings the result list root to its local origin so the list is in view.
        m_ThirdListRoot.transform.localPosition = Vector3.zero;
    }

    //***********************重新放置拍卖列表item中的内容
    private void OnRenderWrapContentThird(GameObject vObj, int nIndex)
    {
        // Indexes outside the cache leave the row as it was. With an empty cache, rows are not
        // updated at all.
        if (m_CacheAuctionItemList.Count > 0)
        {
            if (nIndex < 0 || nIndex > m_CacheAuctionItemList.Count - 1)
                return;
            this.CheckAndAddComp<NewThirdTypeItemcs>(vObj).InitThirdTypeItem(m_CacheAuctionItemList[nIndex]);
        }
    }


    /// <summary>
    /// Orders by unit price, highest first. Unit price is Price divided by ComItem.ItemCount, or by
    /// 1 when ComItem is null. Example: x with Price 300 and count 3 gives 100; y with Price 150
    /// and no ComItem gives 150. Then y − x = 50 &gt; 0 returns 1, so y sorts before x. Exactly
    /// equal unit prices return 0.
    /// </summary>
    class AuctionPriceDownCompare : IComparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>
    {
        public int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem x,
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem y)
        {
            int vCompareCommonX = 1;
            if (x.ComItem != null)
            {
                vCompareCommonX = x.ComItem.ItemCount;
            }

            float vCompareX = 1.0f * x.Price / vCompareCommonX;
            int vCompareCommonY = 1;
            if (y.ComItem != null)
            {
                vCompareCommonY = y.ComItem.ItemCount;
            }
            float vCompareY = 1.0f * y.Price / vCompareCommonY;
            if (vCompareY - vCompareX > 0)
                return 1;
            if (Math.Abs(vCompareY - vCompareX) == 0)
                return 0;
            return -1;
        }
    }

    /// <summary>
    /// Same unit price as AuctionPriceDownCompare, with the difference reversed: a lower unit price
    /// sorts first. Using the same example, x at 100 sorts before y at 150.
    /// </summary>
    class AuctionPriceUpCompare : IComparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>
    {
        public int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem x,
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem y)
        {
            int vCompareCommonX = 1;
            if (x.ComItem != null)
            {
                vCompareCommonX = x.ComItem.ItemCount;
            }

            float vCompareX = 1.0f * x.Price / vCompareCommonX;
            int vCompareCommonY = 1;
            if (y.ComItem != null)
            {
                vCompareCommonY = y.ComItem.ItemCount;
            }
            float vCompareY = 1.0f * y.Price / vCompareCommonY;
            if (vCompareX - vCompareY > 0)
                return 1;
            if (Math.Abs(vCompareX - vCompareY) == 0)
                return 0;
            return -1;
        }
    }

    #endregion 上-搜索

    //------------------关闭所有筛选面板-----------------------

    public void CloseSiftPanel()
    {
        CloseEquipSiftPanel();
        CloseItemSiftPanel();
        CloseEquipSiftPanel_BenYuan();
    }

    #region 筛选-装备物品（界街-品质-星数）

    //*****根据缓存中的filter的数据更新面板
    private void UpdateEquipSift()
    {
        m_EquipSiftRoot.SetActive(true);
        m_EquipSiftRoot_BenYuan.SetActive(false);
        m_ItemSiftRoot.SetActive(false);
        m_JieName.text = AuctionItemOperator.SetJieLvlName(GameManager.gameManager.AuctionManager.CacheSearchJieLvl);
        m_QualityName.text = AuctionItemOperator.SetQualityName(GameManager.gameManager.AuctionManager.CacheSearchQuality);
        m_StarName.text = AuctionItemOperator.SetStarCountName(GameManager.gameManager.AuctionManager.CacheSearchStarCount);
    }

    //********************打开装备界街筛选条件下拉框
    public void OpenEquipJieSiftPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_JiePanel.SetActive(true);
        // "actionicon_02" marks an open dropdown. The close methods put "actionicon_03" back.
        m_JieArrow.spriteName = "actionicon_02";
        m_JieGrid.transform.DestroyChildren();
        for (int i = 0; i < 18; i++)
        {
            GameObject vItemObj = NGUITools.AddChild(m_JieGrid.gameObject, m_EquipSiftItemObj);
            var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
            vSiftItem.InitSiftItem(i, null, 2);
        }

        m_JieGrid.Reposition();
        m_JieScrollView.ResetPosition();
    }

    //********************打开装备品质筛选条件下拉框
    public void OpenEquipQualitySiftPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_QualityPanel.SetActive(true);
        m_QualityArrow.spriteName = "actionicon_02";
        m_QualityGrid.transform.DestroyChildren();
        for (int i = 0; i < 7; i++)
        {
            GameObject vItemObj = NGUITools.AddChild(m_QualityGrid.gameObject, m_EquipSiftItemObj);
            var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
            vSiftItem.InitSiftItem(i, null, 1);
        }
        m_QualityGrid.Reposition();
        m_QualityScrollView.ResetPosition();
    }

    //********************打开装备星数筛选条件下拉框
    public void OpenEquipStarSiftPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_StarPanel.SetActive(true);
        m_StarArrow.spriteName = "actionicon_02";
        m_StarGrid.transform.DestroyChildren();
        for (int i = -1; i < 4; i++)
        {
            GameObject vItemObj = NGUITools.AddChild(m_StarGrid.gameObject, m_EquipSiftItemObj);
            var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
            vSiftItem.InitSiftItem(i, null, 3);
        }
        m_StarGrid.Reposition();
        m_StarScrollView.ResetPosition();
    }

    //************************关闭装备筛选条件面板
    public void CloseEquipSiftPanel()
    {
        if (m_JiePanel.activeSelf)
        {
            m_JiePanel.SetActive(false);
            m_JieArrow.spriteName = "actionicon_03";
        }
        if (m_QualityPanel.activeSelf)
        {
            m_QualityPanel.SetActive(false);
            m_QualityArrow.spriteName = "actionicon_03";
        }
        if (m_StarPanel.activeSelf)
        {
            m_StarPanel.SetActive(false);
            m_StarArrow.spriteName = "actionicon_03";
        }
    }

    #endregion 筛选-装备物品

    #region 筛选-本源物品（界街-品质-星数）

    //********根据缓存中的筛选数据更新面板
    private void UpdateEquipSift_BenYuan()
    {
        m_EquipSiftRoot_BenYuan.SetActive(true);
        m_EquipSiftRoot.SetActive(false);
        m_ItemSiftRoot.SetActive(false);
        m_JieName_BenYuan.text = AuctionItemOperator.SetJieLvlName(GameManager.gameManager.AuctionManager.CacheSearchJieLvl);
        m_QualityName_BenYuan.text = AuctionItemOperator.SetQualityName(GameManager.gameManager.AuctionManager.CacheSearchQuality);
        m_StarName_BenYuan.text = AuctionItemOperator.SetStarCountName(GameManager.gameManager.AuctionManager.CacheSearchStarCount);
    }

    /// <summary>
    /// Thirteen Jie options for the _BenYuan group, values 0 to 12.
    /// </summary>
    public void OpenEquipJieSiftPanel_BenYuan()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_JiePanel_BenYuan.SetActive(true);
        m_JieArrow_BenYuan.spriteName = "actionicon_02";
        m_JieGrid_BenYuan.transform.DestroyChildren();
        for (int i = 0; i < 13; i++)
        {
            GameObject vItemObj = NGUITools.AddChild(m_JieGrid_BenYuan.gameObject, m_EquipSiftItemObj_BenYuan);
            var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
            vSiftItem.InitSiftItem(i, null, 2);
        }

        m_JieGrid_BenYuan.Reposition();
        m_JieScrollView_BenYuan.ResetPosition();
    }

    /// <summary>
    /// Quality options for the _BenYuan group skip values 1 and 3, leaving five entries: 0, 2, 4, 5
    /// and 6.
    /// </summary>
    public void OpenEquipQualitySiftPanel_BenYuan()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_QualityPanel_BenYuan.SetActive(true);
        m_QualityArrow_BenYuan.spriteName = "actionicon_02";
        m_QualityGrid_BenYuan.transform.DestroyChildren();
        for (int i = 0; i < 7; i++)
        {
            if(i == 1)
                continue;
            if(i == 3)
                continue;
            GameObject vItemObj = NGUITools.AddChild(m_QualityGrid_BenYuan.gameObject, m_EquipSiftItemObj_BenYuan);
            var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
            vSiftItem.InitSiftItem(i, null, 1);
        }
        m_QualityGrid_BenYuan.Reposition();
        m_QualityScrollView_BenYuan.ResetPosition();
    }

    /// <summary>
    /// Star options for the _BenYuan group, five entries with values -1 to 3, the same as the
    /// equipment group.
    /// </summary>
    public void OpenEquipStarSiftPanel_BenYuan()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_StarPanel_BenYuan.SetActive(true);
        m_StarArrow_BenYuan.spriteName = "actionicon_02";
        m_StarGrid_BenYuan.transform.DestroyChildren();
        for (int i = -1; i < 4; i++)
        {
            GameObject vItemObj = NGUITools.AddChild(m_StarGrid_BenYuan.gameObject, m_EquipSiftItemObj_BenYuan);
            var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
            vSiftItem.InitSiftItem(i, null, 3);
        }
        m_StarGrid_BenYuan.Reposition();
        m_StarScrollView_BenYuan.ResetPosition();
    }

    /// <summary>
    /// Closes only the open _BenYuan panels and resets their arrows.
    /// </summary>
    public void CloseEquipSiftPanel_BenYuan()
    {
        if (m_JiePanel_BenYuan.activeSelf)
        {
            m_JiePanel_BenYuan.SetActive(false);
            m_JieArrow_BenYuan.spriteName = "actionicon_03";
        }
        if (m_QualityPanel_BenYuan.activeSelf)
        {
            m_QualityPanel_BenYuan.SetActive(false);
            m_QualityArrow_BenYuan.spriteName = "actionicon_03";
        }
        if (m_StarPanel_BenYuan.activeSelf)
        {
            m_StarPanel_BenYuan.SetActive(false);
            m_StarArrow_BenYuan.spriteName = "actionicon_03";
        }
    }

    #endregion 筛选-本源物品筛选条件下拉框

    #region 筛选-材料

    /// <summary>
    /// Counts the positive entries in OrderList. Example: [-1, 3, 5] gives 2.
    /// </summary>
    private int CheckRealId(Tab_AuctionType vData)
    {
        int iCount = 0;
        for (int i = 0; i < vData.OrderList.Count; i++)
        {
            if (vData.OrderList[i] > 0)
            {
                iCount++;
            }
        }
        return iCount;
    }

    //************用最新的Filterdata去更新Filter界面
    private void UpdateItemSift(Tab_AuctionType vData)
    {
        m_EquipSiftRoot.SetActive(false);
        m_EquipSiftRoot_BenYuan.SetActive(false);
        if (CheckRealId(vData) <= 1)
        {
            m_ItemSiftRoot.SetActive(false);
            return;
        }
        m_ItemSiftRoot.SetActive(true);
        m_ItemName.text = StrDictionary.GetSimpleString(1662112);
    }

    //***********打开物品筛选面板
    public void OpenItemSiftPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        var vTab_AuctionTypeData = DataInstance<Tab_AuctionType>.Instance.GetDataById(GameManager.gameManager.AuctionManager.CacheAuctionTypeId);
        if (vTab_AuctionTypeData != null)
        {
            m_ItemPanel.SetActive(true);
            m_ItemArrow.spriteName = "actionicon_02";
            m_ItemGrid.transform.DestroyChildren();
            GameObject vItemObj1 = NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemSiftItemObj);
            var vSiftItem1 = this.CheckAndAddComp<NewSiftItem>(vItemObj1);
            vSiftItem1.InitSiftItem(0, vTab_AuctionTypeData, 10);
            for (int i = 0; i < vTab_AuctionTypeData.OrderList.Count; i++)
            {
                int vOrder = vTab_AuctionTypeData.OrderList[i];
                if (vOrder == -1)
                    continue;
                GameObject vItemObj = NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemSiftItemObj);
                var vSiftItem = this.CheckAndAddComp<NewSiftItem>(vItemObj);
                vSiftItem.InitSiftItem(vOrder, vTab_AuctionTypeData, 0);
            }
            m_ItemGrid.Reposition();
            m_ItemScrollView.ResetPosition();
            // The background height follows the option count: 2 gives 108, 3 gives 152, 4 gives
            // 198, 5 gives 243, and 6 or more gives 254. With one option the height is left as it
            // was. Example: OrderList [4, 7, -1] gives 1 + 2 = 3 options, so the height is 152.
            int vChildCount = m_ItemGrid.transform.childCount;
            if (vChildCount == 2)
            {
                m_ItemSiftBg.height = 108;
            }
            else if (vChildCount == 3)
            {
                m_ItemSiftBg.height = 152;
            }
            else if (vChildCount == 4)
            {
                m_ItemSiftBg.height = 198;
            }
            else if (vChildCount == 5)
            {
                m_ItemSiftBg.height = 243;
            }
            else if (vChildCount >= 6)
            {
                m_ItemSiftBg.height = 254;
            }
        }
    }

    /// <summary>
    /// Closes the item dropdown and resets its arrow without checking whether it was open.
    /// </summary>
    public void CloseItemSiftPanel()
    {
        m_ItemPanel.SetActive(false);
        m_ItemArrow.spriteName = "actionicon_03";
    }

    //********************************价格排序按钮事件
    public void PriceSortBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        var vCacheList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();
        vCacheList.AddRange(m_CacheAuctionItemList);
        if (GameManager.gameManager.AuctionManager.CacheSearchType)
        {
            GameManager.gameManager.AuctionManager.CacheSearchType = false;
            AuctionPriceUpCompare vComparer = new AuctionPriceUpCompare();
            vCacheList.Sort(vComparer);
            m_PriceArrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }else{
            GameManager.gameManager.AuctionManager.CacheSearchType = true;
            AuctionPriceDownCompare vComparer = new AuctionPriceDownCompare();
            vCacheList.Sort(vComparer);
            m_PriceArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        RefreshThird(vCacheList);
    }

    #endregion 筛选-材料

    #region 搜索

    //***********打开搜索界面
    public void OpenSearchUI()
    {
        if (string.IsNullOrEmpty(m_SearchName.value) || m_SearchName.value.Equals(StrDictionary.GetSimpleString(1662113)))
            return;
        GameManager.gameManager.AuctionManager.CacheSearchItemName = m_SearchName.value;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SearchAuctionItem_Ask vAsk =
            new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SearchAuctionItem_Ask();
        vAsk.PageIndex = 1;
        vAsk.SearchName = m_SearchName.value;
        NetworkSystem.Instance.SendMessage(vAsk);

        // After the request is sent, every cached filter goes back to -1, all filter UI is closed
        // and hidden, and the category view collapses to the first list.
        GameManager.gameManager.AuctionManager.CacheSearchStarCount = -1;
        GameManager.gameManager.AuctionManager.CacheSearchQuality = -1;
        GameManager.gameManager.AuctionManager.CacheSearchJieLvl = -1;
        GameManager.gameManager.AuctionManager.CacheAuctionTypeId = -1;
        CloseEquipSiftPanel();
        CloseItemSiftPanel();
        CloseEquipSiftPanel_BenYuan();
        m_EquipSiftRoot.SetActive(false);
        m_ItemSiftRoot.SetActive(false);
        m_EquipSiftRoot_BenYuan.SetActive(false);
        m_SecondGrid.transform.DestroyChildren();
        UpdateFirstList();
    }

    #endregion 搜索

    #region 暂时无法判定是否为装备类

    /// <summary>
    /// Opens the screen on one item id. It sets the item-driven flag first, then looks up the item,
    /// its type and its class. A missing record at any step returns early with the flag still set.
    /// </summary>
    private void OtherOperationToAuctionInf(int nItemId)
    {
        m_bIsOtherOperationToAuctionInf = true;
        var vTab_AuctionItem = DataInstance<Tab_AuctionItem>.Instance.GetDataById(nItemId);
        if (vTab_AuctionItem == null)
            return;
        var vTab_AuctionType = DataInstance<Tab_AuctionType>.Instance.GetDataById(vTab_AuctionItem.AuctionType);
        if(vTab_AuctionType == null)
            return;
        GameManager.gameManager.AuctionManager.CacheSearchAuctionItemType = AuctionItemOperator.GetSearchAuctionItemType(vTab_AuctionType.ID);
        var vTab_AuctionClass = DataInstance<Tab_AuctionClass>.Instance.GetDataById(vTab_AuctionItem.AuctionClass);
        if (vTab_AuctionClass == null)
            return;
        GameManager.gameManager.AuctionManager.CacheFirstItem = vTab_AuctionClass;
        GameManager.gameManager.AuctionManager.CacheSearchId = nItemId;
        int vEquipPosition = 0;
        // Finds the first-level row for the item's class and falls back to row 0 when none
        // matches.
        for (int i = 0; i < m_FirstGrid.transform.childCount; i++)
        {
            var vFirstType = this.CheckAndAddComp<NewFirstTypeItem>(m_FirstGrid.transform.GetChild(i).gameObject);
            if (vFirstType.FirstItem.ID == vTab_AuctionItem.AuctionClass)
            {
                vEquipPosition = i;
                break;
            }
        }
        if (m_FirstGrid.transform.childCount >= vEquipPosition)
        {
            var vFirstTypeObj = m_FirstGrid.transform.GetChild(vEquipPosition).gameObject;
            this.CheckAndAddComp<NewFirstTypeItem>(vFirstTypeObj);
        }
        
        // Expands that row one step later, through a coroutine that waits for end of frame,
        // selecting second-level entry 0.
        AddAndProcessCoroutine(UpdateSecondList_Other(vEquipPosition, 0));
        // A type whose first OrderList entry is not -1 gets the item filter, labelled with the
        // item's name. Otherwise it gets an equipment filter: the _BenYuan group when ID / 100 is
        // 13 (integer division, so IDs 1300 to 1399, for example 1305), and the standard group for
        // all other IDs.
        if (vTab_AuctionType.OrderList[0] != -1)
        {
            UpdateItemSift(vTab_AuctionType);
            m_ItemName.text = vTab_AuctionItem.Name;
        }
        else
        {
            if(vTab_AuctionType.ID / 100 == 13)
                UpdateEquipSift_BenYuan();
            else
                UpdateEquipSift();
        }
        // Requests page 1 on the normal channel for this item, passing the current sort direction
        // and cached filters.
        GameManager.gameManager.AuctionManager.SearchItemByItemId(nItemId, 1, EAuctionChannel.EAC_Normal,
            GameManager.gameManager.AuctionManager.CacheSearchType, GameManager.gameManager.AuctionManager.CacheSearchMenpai,
            GameManager.gameManager.AuctionManager.CacheSearchComponent,
            GameManager.gameManager.AuctionManager.CacheSearchQuality, GameManager.gameManager.AuctionManager.CacheSearchJieLvl,
            GameManager.gameManager.AuctionManager.CacheAuctionTypeId,
            GameManager.gameManager.AuctionManager.CacheSearchStarCount,GameManager.gameManager.AuctionManager.CacheSearchAuctionItemType);
    }

    /// <summary>
    /// Same as UpdateSecondList_MenPai, but run through AddAndProcessCoroutine.
    /// </summary>
    private IEnumerator UpdateSecondList_Other(int nIndex, int nSelect)
    {
        yield return new WaitForEndOfFrame();
        UpdateSecondList(m_FirstTypeList[nIndex], nIndex, nSelect);
    }

    #endregion 暂时无法判定是否为装备类

    #region 工具方法

    /// <summary>
    /// Applies an option's display name by filter code. Codes 1 to 3 update the labels of both the
    /// standard and the _BenYuan group. Codes 0 and 10 both set the item label, and any other code
    /// changes nothing.
    /// </summary>
    public void UpdateSiftName(int nType, string strName)
    {
        switch (nType)
        {
            case 0:
                m_ItemName.text = strName;
                break;
            case 1:
                m_QualityName.text = strName;
                m_QualityName_BenYuan.text = strName;
                break;
            case 2:
                m_JieName.text = strName;
                m_JieName_BenYuan.text = strName;
                break;
            case 3:
                m_StarName.text = strName;
                m_StarName_BenYuan.text = strName;
                break;
            case 10:
                m_ItemName.text = strName;
                break;
        }
    }

    //**********设置第一项控件的移动距离
    private void ResetFirstType(int nIndex)
    {
        m_SecondGrid.transform.DestroyChildren();
        m_FirstGrid.Reposition();
        if (nIndex <= 8){
            SpringPanel.Begin(m_FirstScrollView.gameObject, new Vector3(0, nIndex * 62), 20);
        }else{
            SpringPanel.Begin(m_FirstScrollView.gameObject, new Vector3(0, 638), 20);
        }

    }

    //**********更新第二层分类之后，移动下方的GRiD
    private void MoveScrollViewByUpdateSecondType(int nIndex)
    {
        int vOffY = 0;

        if (nIndex <= 6)
        {
            vOffY = nIndex*62;
        }
        else if (nIndex == 7)
        {
            vOffY = 433;
        }
        else if (nIndex == 8)
        {
            vOffY = 496;
        }
        else if (nIndex == 9)
        {
            vOffY = 558;
        }
        else if (nIndex == 10)
        {
            vOffY = 588;
        }
        else if (nIndex == 11)
        {
            vOffY = 681;
        }
        else if (nIndex == 12)
        {
            vOffY = 745;
        }
        else if (nIndex == 13)
        {
            vOffY = 805;
        }
        else if (nIndex == 14)
        {
            vOffY = 706;
        }
        else if (nIndex == 15)
        {
            vOffY = 928;
        }
        else if (nIndex == 16)
        {
            vOffY = 991;
        }
        SpringPanel.Begin(m_FirstScrollView.gameObject, new Vector3(0, vOffY), 20);
    }

    //----------------------对DataList筛选出不为-1的列表
    private List<int> SiftList(List<int> nDataList)
    {
        var tmpList = new List<int>();
        for (int i = 0; i < nDataList.Count; i++)
        {
            if (nDataList[i] == -1) continue;
            tmpList.Add(nDataList[i]);
        }
        return tmpList;
    }

    /// <summary>
    /// True when vIndex is at or past the end of the list. A negative index returns false.
    /// </summary>
    public bool CheckListByIndexIsNull(List<int> vCheckList, int vIndex)
    {
        return vIndex > vCheckList.Count - 1;
    }

    #endregion 工具方法

    #region 释放生成的物体

    /// <summary>
    /// Unregisters the screen events first, while rootObj and the name check still work, then
    /// removes the enable and disable listeners themselves. After that it drops the control
    /// references and strips click handlers from every button in the AttributeList.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnDisable, HandleOnDisable);
        m_FirstScrollView = null;
        m_FirstGrid = null;
        m_FirstTypeItemObj = null;

        m_SecondGrid = null;
        m_SecondTypeItemObj = null;

        m_ThirdListRoot = null;
        m_ShoppingTitle = null;
        m_SearchNotice = null;
        m_ThirdScrollView = null;
        m_ThirdWrapContent = null;

        m_EquipSiftItemObj = null;
        m_EquipSiftRoot = null;
        m_JieName = null;
        m_JieArrow = null;
        m_JiePanel = null;
        m_JieScrollView = null;
        m_JieGrid = null;
        m_QualityName = null;
        m_QualityArrow = null;
        m_QualityPanel = null;
        m_QualityScrollView = null;
        m_QualityGrid = null;
        m_StarName = null;
        m_StarArrow = null;
        m_StarPanel = null;
        m_StarScrollView = null;
        m_StarGrid = null;

        m_EquipSiftItemObj_BenYuan = null;
        m_EquipSiftRoot_BenYuan = null;
        m_JieName_BenYuan = null;
        m_JieArrow_BenYuan = null;
        m_JiePanel_BenYuan = null;
        m_JieScrollView_BenYuan = null;
        m_JieGrid_BenYuan = null;
        m_QualityName_BenYuan = null;
        m_QualityArrow_BenYuan = null;
        m_QualityPanel_BenYuan = null;
        m_QualityScrollView_BenYuan = null;
        m_QualityGrid_BenYuan = null;
        m_StarName_BenYuan = null;
        m_StarArrow_BenYuan = null;
        m_StarPanel_BenYuan = null;
        m_StarScrollView_BenYuan = null;
        m_StarGrid_BenYuan = null;

        m_ItemSiftItemObj = null;
        m_ItemSiftRoot = null;
        m_ItemName = null;
        m_ItemArrow = null;
        m_ItemPanel = null;
        m_ItemScrollView = null;
        m_ItemGrid = null;
        m_ItemSiftBg = null;
        m_PriceArrow = null;
        m_SearchName = null;
        m_HelpLabel = null;

        List<UIButton> lstButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < lstButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(lstButton[i]);
        }
    }

    #endregion 释放生成的物体
}
