/*
 * Runs the decomposition bag. It collects backpack items whose common-item UseLogicId is 53, sorts
 * them, splits them into rows of six and renders them through a wrap-content helper. On each
 * refresh every listed item starts selected. Selection events from item controls then add or
 * remove entries in m_CacheSelectList, and UpdateFenJiePoint turns that list into the point total
 * and the decompose button state. The decompose button sends the selected guids to XingHunData and
 * closes the panel. Selection is tracked only while the panel is enabled, and disabling clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Shark;
using Games.Item;
using Games.GlobeDefine;


public class ZhuanJingFenJieBagLogic : ComponentBase
{
    private UIScrollView m_ScrollView;
    private UICustomWrapContent m_WrapContent;

    // 元魂碎片
    private UILabel m_FenJiePoint;
    private UIButton m_CloseBtn;
    private UIButton m_FenJieBtn;

    private Color GreyCol;
    private Color WriteCol;
    /// <summary>
    /// Items per row. OnRenderWrapContent reads this many children from each row object, so every
    /// row object needs at least six.
    /// </summary>
    private const int BAG_COLUMNS = 6;
    /// <summary>
    /// Sets the rendered row count to 300 / 6 = 50; rows past the filled item rows are drawn empty.
    /// </summary>
    private const int BAG_CAPACITY = 300;
    private UIWrapContentHelper m_WrapContentHelper = null;
    private List<List<CItem>> bagList;
    /// <summary>
    /// Items currently chosen for decomposition, matched by ItemGuid.
    /// </summary>
    private List<CItem> m_CacheSelectList;
    private AttributeList attrilist;

    private void InitAttr()
    {
        GreyCol = new Color(0.333f, 0.333f, 0.334f);
        WriteCol = new Color(1, 1, 1);
        bagList = new List<List<CItem>>();
        m_CacheSelectList = new List<CItem>();
    }

    /// <summary>
    /// Every grandchild of the wrap content, meaning each cell in each row, gets a UIItemCtrl up
    /// front. All cells share the quality effect and title objects from slots 2 and 3.
    /// </summary>
    private void InitInspector()
    {
        attrilist = rootTransform.GetComponent<AttributeList>();
        var objList = attrilist.m_lstGameObj;
        m_ScrollView = objList[0].GetComponent<UIScrollView>();
        m_WrapContent = objList[1].GetComponent<UICustomWrapContent>();
        for(int i = 0; i < objList[1].transform.childCount; i++)
        {
            Transform child = objList[1].transform.GetChild(i);
            for(int j =0; j < child.childCount; j++)
            {
                var itemCtrl = CheckAndAddComp<UIItemCtrl>(child.GetChild(j).gameObject, true, null);
                itemCtrl.SetQualityEffect(objList[2]);
                itemCtrl.SetItemTitle(objList[3]);

            }
        }

        // 碎片
        m_FenJiePoint = attrilist.m_lstLabel[0];

        m_CloseBtn = attrilist.m_lstUIButton[0];
        m_FenJieBtn = attrilist.m_lstUIButton[1];
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(m_CloseBtn, CloseUIOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(m_FenJieBtn, FenJieBtnOnClick);
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();

        // The helper is created before HandleOnEnable because RefreshContent, reached from there,
        // resets and refreshes it.
        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;
        HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnDisable, HandleOnDisable);

    }


    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnDisable, HandleOnDisable);

        m_ScrollView = null;
        m_WrapContent = null;

        m_FenJiePoint = attrilist.m_lstLabel[0];
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_CloseBtn);
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_FenJieBtn);
        m_CloseBtn = null;
        m_FenJieBtn = null;

    }

    void Start()
    {
        RefreshContent();
        UpdateFenJiePoint();
    }


    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        RefreshContent();
        UpdateFenJiePoint();
        CEventManager.Instance.RegisterEvent<CItem, bool>(EEventType.UIEvent_OnZhuanJingSelect, SelectZhuanJingItem);
    }

    /// <summary>
    /// Clears the selection so it never outlives the enabled period; the next enable rebuilds it
    /// with every item selected.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<CItem, bool>(EEventType.UIEvent_OnZhuanJingSelect, SelectZhuanJingItem);
        m_CacheSelectList.Clear();

    }

    /// <summary>
    /// Rebuilds the rows, selects all of them, scrolls back to the top and redraws 50 rows.
    /// </summary>
    private void RefreshContent()
    {
        bagList = SetZhuanJingItemBagList();

        ResetOnStart();
        m_WrapContentHelper.ResetScroll();
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);
    }

    /// <summary>
    /// Puts every item in every row into the selection and discards any earlier choices.
    /// </summary>
    public void ResetOnStart()
    {
        m_CacheSelectList.Clear();
        for (int i = 0; i< bagList.Count; i++)
        {
            for(int j = 0; j< bagList[i].Count; j++)
            {
                CItem item = bagList[i][j];
                m_CacheSelectList.Add(item);
            }
        }
    }

    /// <summary>
    ///  更新碎片个数
    /// </summary>
    public void UpdateFenJiePoint()
    {
        // Sums UseParam times ItemCount over the selection and skips items with no common-item
        // row. Example: a stack of 3 with UseParam 5 and a stack of 1 with UseParam 10 give 15 +
        // 10 = 25. A positive total enables the button with one sprite set; a total of zero or
        // less shows 0 and disables it.
        int count = 0;
        for (int i = 0; i < m_CacheSelectList.Count; i++) 
        {
            Tab_CommonItem item = m_CacheSelectList[i].GetCommonItemTab;
            int itemCount = m_CacheSelectList[i].ItemCount;

            if (item != null)
            {
                count += item.UseParam * itemCount; 
            }
        }

        if(count > 0)
        {
            m_FenJiePoint.text = count.ToString();
            m_FenJieBtn.isEnabled = true;
            m_FenJieBtn.normalSprite = "1_public_btne_1";
            m_FenJieBtn.disabledSprite = "1_public_btne_1";
        }
        else
        {
            m_FenJiePoint.text = "0";
            m_FenJieBtn.isEnabled = false;
            m_FenJieBtn.normalSprite = "1_public_btne_0";
            m_FenJieBtn.disabledSprite = "1_public_btne_0";
        }
    }

    /// <summary>
    /// Linear search by guid; it is called for every filled cell on each render.
    /// </summary>
    private bool IsContains(long guid)
    {
        for (int i = 0; i < m_CacheSelectList.Count; i++) 
        {
            if (m_CacheSelectList[i].ItemGuid == guid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 分解界面的背包，按照稀有度排序
    /// </summary>
    /// <returns></returns>
    public List<List<CItem>> SetZhuanJingItemBagList()
    {
        List<CItem> BagList = new List<CItem>();
        List<CItem> SortList = new List<CItem>();

        BagList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for (int i = 0; i < BagList.Count; i++)
        {
            if (BagList[i].GetCommonItemTab.UseLogicId == 53)
            {
                SortList.Add(BagList[i]);
            }
        }

        FenJieCompare mFenJieCompare = new FenJieCompare();
        SortList.Sort(mFenJieCompare);

        // Example: 14 matching items give row = 2 and left = 2, so the result holds rows of 6, 6
        // and 2. No matching items give an empty list.
        int row = SortList.Count / BAG_COLUMNS;
        int left = SortList.Count % BAG_COLUMNS;

        List<List<CItem>> _bagList = new List<List<CItem>>();
        for (int i = 0; i < row; i++)
        {
            List<CItem> rowList = new List<CItem>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                rowList.Add(SortList[i * BAG_COLUMNS + j]);
            }
            _bagList.Add(rowList);
        }

        if (left > 0)
        {
            List<CItem> leftList = new List<CItem>();
            for (int i = 0; i < left; i++)
            {
                leftList.Add(SortList[row * BAG_COLUMNS + i]);
            }
            _bagList.Add(leftList);
        }

        return _bagList;
    }

    /// <summary>
    /// Orders items in descending order by SortId, then quality, then stack count. Full ties return
    /// 0, and List.Sort is not stable, so the order of tied items can vary.
    /// </summary>
    private class FenJieCompare : IComparer<CItem> 
    {
        public int Compare(CItem x, CItem y)
        {
            if (x.SortId() != y.SortId())
            {
                return y.SortId() - x.SortId();
            }
            else if (x.GetQuality() != y.GetQuality())
            {
                return y.GetQuality() - x.GetQuality();
            }
            else if (x.ItemCount != y.ItemCount)
            {
                return y.ItemCount - x.ItemCount;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// index is the row index from the wrap helper. For rows within bagList, each cell is filled
    /// from the row and its selected state is set from the cache. Cells past the row's count, and
    /// all cells of later rows, get ChangeItem(null). Every row and cell is activated either way.
    /// </summary>
    private void OnRenderWrapContent(GameObject obj, int index)
    {
        if (obj == null)
        {
            return;
        }

        if (index < bagList.Count)
        {
            obj.SetActive(true);
            List<CItem> rowList = bagList[index];
            for (int i = 0; i < BAG_COLUMNS; ++i)
            {
                GameObject itemObj = obj.transform.GetChild(i).gameObject;
                itemObj.SetActive(true);
                if (i < rowList.Count)
                {                 
                    var item = rowList[i];
                    if (item != null)
                    {
                        CheckAndAddComp<UIItemCtrl>(itemObj, true, null).ChangeItem(item);
                        CheckAndAddComp<UIItemCtrl>(itemObj, true, null).SetZhuanJingFenJieBtnOnClick();
                        if (IsContains(item.ItemGuid))
                        {
                            CheckAndAddComp<UIItemCtrl>(itemObj, true, null).SetSelect(true);
                        }
                        else
                        {
                            CheckAndAddComp<UIItemCtrl>(itemObj, true, null).SetSelect(false);
                        }
                    }

                }
                else
                {
                    CheckAndAddComp<UIItemCtrl>(itemObj, true, null).ChangeItem(null);
                }

            }
        }
        else
        {
            obj.SetActive(true);
            for (int i = 0; i < BAG_COLUMNS; ++i)
            {
                GameObject itemObj = obj.transform.GetChild(i).gameObject;
                itemObj.SetActive(true);
                CheckAndAddComp<UIItemCtrl>(itemObj, true, null).ChangeItem(null);
            }
        }
    }

    public void CloseUIOnClick()
    {
        UIManager.CloseUI(444);
    }

    // 处理当前选中的碎片
    private void SelectZhuanJingItem(CItem item, bool isAdd)
    {
        // Adding appends the item without checking its guid; removal drops only the first entry
        // with a matching guid. The total and button state are recomputed after either.
        if (isAdd)
        {
            m_CacheSelectList.Add(item);
        }
        else
        {
            for(int i = 0; i < m_CacheSelectList.Count; i++)
            {
                if(m_CacheSelectList[i].ItemGuid == item.ItemGuid)
                {
                    m_CacheSelectList.RemoveAt(i);
                    break;
                }
            }
        }

        UpdateFenJiePoint();
    }

    /// <summary>
    /// Does nothing when the selection is empty. Otherwise it sends all selected guids in one call
    /// and closes the panel.
    /// </summary>
    public void FenJieBtnOnClick()
    {
        if(m_CacheSelectList.Count > 0)
        {
            List<long> itemGuid = new List<long>();
            for(int i = 0; i < m_CacheSelectList.Count; i++)
            {
                itemGuid.Add(m_CacheSelectList[i].ItemGuid);
            }

            if (itemGuid.Count > 0)
            {
                GameManager.gameManager.PlayerDataPool.XingHunData.DecomposeZhuanJingItem(itemGuid);
                UIManager.CloseUI(444);
            }
        }
    }
}
