/*
 * Shows the bag items whose common-item UseLogicId is 57 in a recycled grid and lets the player
 * choose which to submit for experience. Awake wires up the cells, builds the rows, selects every
 * listed item and shows the yang and yin experience totals for the selection. Clicking a cell adds
 * it to or removes it from the cached selection and recomputes the totals. The submit button sends
 * the selected item guids and closes the UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;
using Shark;
using ixlavo.hotfix;

public class StarSkyTunShi : ComponentBase {
    private UIScrollView m_ScrollView;
    private UICustomWrapContent m_WrapContent = null;
    private UIWrapContentHelper m_WrapContentHelper = null;

    /// <summary>
    /// Items per row and the total number of cell slots. Init sets them, and their quotient is the
    /// number of rows the wrap helper renders.
    /// </summary>
    private int BAG_COLUMNS;
    private int BAG_CAPACITY;

    /// <summary>
    /// Orders items by SortId, then quality, then stack count, each from high to low. It returns 0
    /// only when all three are equal.
    /// </summary>
    private class FenJieCompare : IComparer<CItem>
    {
        public int Compare(CItem x, CItem y)
        {
            if (x.SortId() != y.SortId())
                return y.SortId() - x.SortId();

            if (x.GetQuality() != y.GetQuality())
                return y.GetQuality() - x.GetQuality();

            if (x.ItemCount != y.ItemCount)
                return y.ItemCount - x.ItemCount;

            return 0;
        }
    }

    /// <summary>
    /// Sorted items split into rows of BAG_COLUMNS. Only the last row can be shorter.
    /// </summary>
    private List<List<CItem>> bagList;
    /// <summary>
    /// Selected items. It starts as every listed item and is changed by cell clicks.
    /// </summary>
    private List<CItem> m_CacheSelectList;

    UILabel m_YangExp;
    UILabel m_YinExp;
    UIButton FenJieBtn;


    public override void Awake()
    {
        Init();

        // The helper is created after Init has found the wrap content. RefreshContent depends on
        // it, so it must run after this.
        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        RefreshContent();
        UpdateBtn();
    }

    public override void Dispose()
    {
        var temp = rootObj.GetComponent<AttributeList>();
        Utils.RemoveButtonOnClickEnvent(temp.m_lstUIButton[0]);
        Utils.RemoveButtonOnClickEnvent(temp.m_lstUIButton[1]);
        m_ScrollView = null;
        m_WrapContent = null;
        m_WrapContentHelper = null;

        bagList = null;
        m_CacheSelectList = null;
        m_YangExp = null;
        m_YinExp = null;
    }
    private void Init()
    {
        BAG_COLUMNS = 6;
        BAG_CAPACITY = 300;
        bagList = new List<List<CItem>>();
        m_CacheSelectList = new List<CItem>();
        var temp = GetAttrList();
        var TempList = temp.m_lstGameObj;
        m_ScrollView = TempList[0].GetComponent<UIScrollView>();
        m_WrapContent = TempList[1].GetComponent<UICustomWrapContent>();

        for (int i = 0; i < m_WrapContent.transform.childCount; i++)
        {
            Transform tm = m_WrapContent.transform.GetChild(i);
            for (int j = 0; j < tm.childCount; j++)
            {
                UIItemCtrl item = this.CheckAndAddComp<UIItemCtrl>(tm.GetChild(j).gameObject);
                // Each cell's UIItemCtrl gets the shared quality-effect and title objects from the
                // attribute list.
                item.SetQualityEffect(TempList[2]);
                item.SetItemTitle(TempList[3]);
                // The click handler is attached to each individual cell.
                UIEventListener.Get(tm.GetChild(j).gameObject).onClick = OnItemClick;
            }
        }

        temp.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
        temp.m_lstUIButton[1].onClick.Add(new EventDelegate(OnFenJieBtnClick));
        FenJieBtn = temp.m_lstUIButton[1];
        m_YangExp = temp.m_lstLabel[0];
        m_YinExp = temp.m_lstLabel[1];
    }

    private void RefreshContent()
    {
        bagList = SetStarSkyBagList();
        ResetOnStart();
        m_WrapContentHelper.ResetScroll();
        // 300 / 6 = 50 rows are always rendered. Rows beyond bagList show empty cells.
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);

    }

    private void UpdateBtn()
    {
        int yangExp = 0;
        int yinExp = 0;
        // Sums experience over the selection, split by UseParam.
        for (int i = 0; i < m_CacheSelectList.Count; i++)
        {
            Tab_CommonItem tempTab = m_CacheSelectList[i].GetCommonItemTab;
            int tempCount = m_CacheSelectList[i].ItemCount;
            if(tempTab != null)
            {
                // UseParam 0 marks yang experience and 1 yin experience; UseParamSec is the
                // experience each item gives.
                if(tempTab.UseParam == 0)
                {
                    yangExp = yangExp + tempTab.UseParamSec * tempCount;
                }
                else if (tempTab.UseParam == 1)
                {
                    yinExp = yinExp + tempTab.UseParamSec * tempCount;
                }
            }
        }
        // Submitting is only possible when the selection yields some experience. A selection of
        // items whose UseParam is neither 0 nor 1 shows zeros and disables the button.
        if(yangExp > 0 || yinExp > 0)
        {
            m_YangExp.text = yangExp.ToString();
            m_YinExp.text = yinExp.ToString();
            FenJieBtn.isEnabled = true;
        }
        else
        {
            m_YangExp.text = "0";
            m_YinExp.text = "0";
            FenJieBtn.isEnabled = false;
        }
    }


    /// <summary>
    /// Selects every item in bagList, so the panel opens with everything chosen.
    /// </summary>
    public void ResetOnStart()
    {
        m_CacheSelectList.Clear();
        for (int i = 0; i < bagList.Count; i++)
        {
            for (int j = 0; j < bagList[i].Count; j++)
            {
                CItem item = bagList[i][j];
               
                m_CacheSelectList.Add(item);
            }
        }
    }

    /// <summary>
    /// Linear scan by guid. It runs once for every rendered cell.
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

    public List<List<CItem>> SetStarSkyBagList()
    {
        List<CItem> bagtempList = new List<CItem>();
        List<CItem> itemList = new List<CItem>();
        bagtempList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for(int i = 0; i < bagtempList.Count; i++)
        {
            // Only items whose UseLogicId is 57 are kept.
            if(bagtempList[i].GetCommonItemTab.UseLogicId == 57)
            {
                itemList.Add(bagtempList[i]);
            }
        }
        FenJieCompare comp = new FenJieCompare();
        itemList.Sort(comp);
        // For example, 14 items with 6 columns gives 2 full rows and a remainder of 2, so 3 rows
        // in total.
        int RowCount = itemList.Count / this.BAG_COLUMNS;
        int remainder = itemList.Count % this.BAG_COLUMNS;

        List<List<CItem>> retList = new List<List<CItem>>();
        for (int i = 0; i < RowCount; i++)
        {
            List<CItem> tempList = new List<CItem>();
            for (int j = 0; j < this.BAG_COLUMNS; j++)
            {
                tempList.Add(itemList[i * this.BAG_COLUMNS + j]);
            }
            retList.Add(tempList);
        }
        if (remainder > 0)
        {
            List<CItem> lastList = new List<CItem>();
            for (int i = 0; i < remainder; i++)
            {
                lastList.Add(itemList[RowCount * this.BAG_COLUMNS + i]);
            }
            retList.Add(lastList);
        }
        return retList;
    }

    private void OnRenderWrapContent(GameObject obj, int index)
    {
        if (obj == null) return;
        // Index is the row number. Cells beyond a short last row, and every cell in rows past the
        // data, get ChangeItem(null) to show an empty slot.
        if (index < bagList.Count)
        {
            obj.SetActive(true);
            List<CItem> tempList = bagList[index];
            for (int i = 0; i < this.BAG_COLUMNS; i++)
            {
                GameObject cell = obj.transform.GetChild(i).gameObject;
                cell.SetActive(true);

                if (i < tempList.Count)
                {
                    CItem item = tempList[i];
              
                    if (item != null)
                    {
                        this.CheckAndAddComp<UIItemCtrl>(cell).ChangeItem(item);
                        this.CheckAndAddComp<UIItemCtrl>(cell).SetZhuanJingFenJieBtnOnClick();
                        // The selected look comes from the cached selection, not from the cell, so
                        // it is kept when recycled rows are drawn again.
                        if (IsContains(item.ItemGuid))
                        {
                            this.CheckAndAddComp<UIItemCtrl>(cell).SetSelect(true);
                        }
                        else
                        {
                            this.CheckAndAddComp<UIItemCtrl>(cell).SetSelect(false);
                        }
                    }
                }
                else
                {
                    ComponetFactory.Inst.CheckAndCreateComponent<UIItemCtrl>(cell).ChangeItem(null);
                }
            }
        }
        else
        {
            obj.SetActive(true);
            for (int i = 0; i < this.BAG_COLUMNS; i++)
            {
                GameObject cell = obj.transform.GetChild(i).gameObject;
                cell.SetActive(true);
                this.CheckAndAddComp<UIItemCtrl>(cell).ChangeItem(null);
            }
        }
    }
    void OnItemClick(GameObject go)
    {
        // The state of the cell's SelectIcon decides what happens. If it is active the item is
        // added to the selection, otherwise the first entry with the same guid is removed.
        bool b = go.transform.Find("SelectIcon").gameObject.activeSelf;
   
        CItem item = go.GetComponent<UIItemCtrl>().Item;
        if (b)
        {
            m_CacheSelectList.Add(item);
        }
        else
        {
            for (int i = 0; i < m_CacheSelectList.Count; i++)
            {
                if (m_CacheSelectList[i].ItemGuid == item.ItemGuid)
                {
                    m_CacheSelectList.RemoveAt(i);
                    break;
                }
            }
        }
        UpdateBtn();
    }
    void OnCloseBtnClick()
    {
        UIManager.CloseUI(464);
    }
    void OnFenJieBtnClick()
    {
        // Only item guids are sent, not counts. The UI closes right after sending, without waiting
        // for a reply.
        if (m_CacheSelectList.Count > 0)
        {
            List<long> guidList = new List<long>();
            for (int i = 0; i < m_CacheSelectList.Count; i++)
            {
                guidList.Add(m_CacheSelectList[i].ItemGuid);
            }
            if (guidList.Count > 0)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyFenJie_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyFenJie_Ask();
                msg.ItemGuids.AddRange(guidList);
                NetworkSystem.Instance.SendMessage(msg);
                UIManager.CloseUI(464);
            }
           
        }
    }
}
