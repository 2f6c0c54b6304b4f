/*
 * Shows the player's fitting items as pages in a centered scroll view, with a row of page dots.
 * Init stores the list, lays the items out into page objects of up to nine slots each (cloning
 * pages and slots as needed and hiding leftovers), and sizes the dots. An item is selected during
 * layout when it matches FittingManager's try-on id, or when it is clicked. Selection marks the
 * item, fills FittingDesc and sets FittingManager's current node; a click also stores the try-on
 * id and reloads the model. Page centering drives the dot highlight through each page's numeric
 * name.
 */
using Games.LogicObj;
using Shark;
using System.Collections.Generic;
using UnityEngine;

// 换装界面，选择装扮部分
public class FittingItemSelect : ComponentBase
{
    public FittingDesc m_FittingDesc;
    public UIGrid m_Points;
    public GameObject m_FittingItemList;
    public UIGrid m_FittingItemGrid;
    public UIScrollView m_FittingItemScrollView;
    private FittingMainLogic m_FittingMainLogic;
    private List<FittingNode> m_FittingList;

    // 一页最多容纳的物品数量（UIGrid每行能摆下的，没法让一个大交叉表的内容很好地垫满视口所以只能让UIGrid能达到的尽量垫满）
    private int ItemCountPerPage = -1;

    public override void Awake()
    {
        InitAttr();
        // UICenterOnChild reports the page it snaps to. InitFittingItemList names each page by its
        // index so this callback can parse the name.
        m_FittingItemGrid.GetComponent<UICenterOnChild>().onCenter = OnSelectPageCenterCallback;
    }

    public override void Dispose()
    {
        m_FittingDesc = null;
        m_Points = null;
        m_FittingItemList = null;
        m_FittingItemGrid = null;
        m_FittingItemScrollView = null;
    }

    void InitAttr()
    {
        AttributeList att = rootObj.GetComponent<AttributeList>();
        m_FittingDesc = ComponetFactory.Inst.GetComponent<FittingDesc>(rootTransform.parent.Find("FittingDesc").gameObject);
        m_Points = rootTransform.Find("FittingSelect/Points").GetComponent<UIGrid>();
        m_FittingItemList = att.m_lstGameObj[0];
        m_FittingItemGrid = rootTransform.Find("FittingSelect/Scroll View/ItemPanel").GetComponent<UIGrid>();
        m_FittingItemScrollView = rootTransform.Find("FittingSelect/Scroll View").GetComponent<UIScrollView>();
        m_FittingList = new List<FittingNode>();
        // Nine slots per page. Paging in InitFittingItemList and page counting in Init both divide
        // by this value.
        ItemCountPerPage = 9;
    }

    #region 赋值
    /// <summary>
    /// Item i goes to page i / 9 at slot i % 9, so item 20 lands on page 2, slot 2. Missing pages
    /// are cloned from the m_FittingItemList template and missing slots from the page's first
    /// child, so every page needs at least one slot child.
    /// </summary>
    public void InitFittingItemList(List<FittingNode> vList)
    {
        int nVItemId = -1;
        int nHItemId = -1;
        for (int i = 0; i < vList.Count; i++)
        {
            int nVId = i / ItemCountPerPage;
            int nHId = i % ItemCountPerPage;
            Transform vGridTrans = null;
            Transform hGridTrans = null;
            if (nVId >= m_FittingItemGrid.transform.childCount)
            {
                vGridTrans = Object.Instantiate(m_FittingItemList, m_FittingItemGrid.transform).transform;
            }
            else
            {
                vGridTrans = m_FittingItemGrid.transform.GetChild(nVId);
            }
            vGridTrans.gameObject.SetActive(true);
            nVItemId = nVId;
            nHItemId = nHId;
            // The page name is set to its index for OnSelectPageCenterCallback.
            vGridTrans.name = nVId.ToString();
            if (nHId >= vGridTrans.childCount)
            {
                hGridTrans = Object.Instantiate(vGridTrans.GetChild(0).gameObject, vGridTrans).transform;
            }
            else
            {
                hGridTrans = vGridTrans.GetChild(nHId);
            }
            // An existing unit is reused; a slot without one gets the component attached here.
            FittingItemUnit vFittingItemUnit = ComponetFactory.Inst.GetComponent<FittingItemUnit>(hGridTrans.gameObject);
            if (vFittingItemUnit == null)
            {
                vFittingItemUnit = this.CheckAndAddComp<FittingItemUnit>(hGridTrans.gameObject);
            }
            if (vFittingItemUnit != null)
            {
                FittingNode vFittingNode = vList[i];
                // A null entry in the list leaves its slot untouched.
                if (vFittingNode != null)
                {
                    vFittingItemUnit.rootObj.SetActive(true);
                    vFittingItemUnit.Init(vFittingNode);
                    UIEventListener.Get(vFittingItemUnit.rootObj).onClick = OnFittingUnitClick;
                    // The item matching FittingManager's try-on id for the current fitting type is
                    // selected, which also fills FittingDesc and sets CurrentFittingNode. If no
                    // item matches, those stay unchanged.
                    int nId = Singleton<FittingManager>.Instance.GetTryId(Singleton<FittingManager>.Instance.CurrentFittingType);
                    bool IsSelect = vFittingNode.Id == nId ? true : false;
                    SetItemSelect(vFittingItemUnit, vFittingNode, IsSelect);
                }
            }
        }

        // Hide slots after the last item on its page and every page after it; with an empty list
        // every page is hidden.
        if (nVItemId >= 0 && nHItemId >= 0)
        {
            Transform lastVGrid = m_FittingItemGrid.transform.GetChild(nVItemId);
            for (int i = nHItemId + 1; i < lastVGrid.childCount; i++)
            {
                lastVGrid.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = nVItemId + 1; i < m_FittingItemGrid.transform.childCount; i++)
            {
                m_FittingItemGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < m_FittingItemGrid.transform.childCount; i++)
            {
                m_FittingItemGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // The inner page grids are repositioned before the outer grid. The view is then reset,
        // recentered on the first page and reset again.
        for (int i = 0; i < m_FittingItemGrid.transform.childCount; i++)
        {
            m_FittingItemGrid.transform.GetChild(i).GetComponent<UIGrid>().Reposition();
        }
        m_FittingItemGrid.Reposition();
        m_FittingItemScrollView.ResetPosition();

        // 重新定位在第一页
        m_FittingItemGrid.GetComponent<UICenterOnChild>().Recenter();
        m_FittingItemScrollView.ResetPosition();
    }
    #endregion

    public void Init(FittingMainLogic vFittingMainLogic, List<FittingNode> vList)
    {
        m_FittingMainLogic = vFittingMainLogic;
        m_FittingList = vList;
        InitFittingItemList(vList);
        // PageCount is max(0, Count - 1) / 9 + 1, so 0 or 9 items give 1 page and 10 give 2. A
        // single page shows no dots.
        int PageCount = Mathf.Max(0, m_FittingList.Count - 1) / ItemCountPerPage + 1;
        if (PageCount <= 1)
        {
            InitPoints(0);
        }
        else
        {
            InitPoints(PageCount);
        }
    }

    /// <summary>
    /// Click order: update the highlight and description, store the try-on id, reload the model for
    /// the current fitting type, and reset the camera. The ride button refresh runs even when the
    /// clicked object has no unit.
    /// </summary>
    void OnFittingUnitClick(GameObject go)
    {
        FittingItemUnit vFittingItemUnit = ComponetFactory.Inst.GetComponent<FittingItemUnit>(go);
        if (vFittingItemUnit != null)
        {
            SetFittingItemViewSelect(vFittingItemUnit.FittingNode);
            Singleton<FittingManager>.Instance.SetTryId(Singleton<FittingManager>.Instance.CurrentFittingType, vFittingItemUnit.FittingNode.Id);
            Singleton<FittingManager>.Instance.ReloadFittingModel(Singleton<FittingManager>.Instance.CurrentFittingType, vFittingItemUnit.FittingNode.Id, false);
            Singleton<FittingManager>.Instance.SetFittingCamera(-1f);
        }
        m_FittingDesc.m_FittingMainLogic.ResetRideBtn();
    }

    /// <summary>
    /// Walks every slot on every page, selecting the unit whose Id equals the node's Id and
    /// clearing the rest.
    /// </summary>
    public void SetFittingItemViewSelect(FittingNode vFittingNode)
    {
        for (int i = 0; i < m_FittingItemGrid.transform.childCount; i++)
        {
            Transform vGridTrans = m_FittingItemGrid.transform.GetChild(i);
            for (int j = 0; j < vGridTrans.transform.childCount; j++)
            {
                Transform tfItem = vGridTrans.transform.GetChild(j);
                FittingItemUnit vFittingItemUnit = ComponetFactory.Inst.GetComponent<FittingItemUnit>(tfItem.gameObject);
                if (vFittingItemUnit != null)
                {
                    bool IsSelect = vFittingItemUnit.Id == vFittingNode.Id ? true : false;
                    SetItemSelect(vFittingItemUnit, vFittingNode, IsSelect);
                }
            }
        }
    }

    /// <summary>
    /// Selecting pushes the node into FittingDesc and FittingManager.CurrentFittingNode.
    /// Deselecting only clears the unit's mark.
    /// </summary>
    void SetItemSelect(FittingItemUnit vItemUnit, FittingNode vNode, bool bSelect)
    {
        if (bSelect)
        {
            vItemUnit.SetSelect(true);
            m_FittingDesc.Init(m_FittingMainLogic, vNode);
            Singleton<FittingManager>.Instance.CurrentFittingNode = vNode;
        }
        else
        {
            vItemUnit.SetSelect(false);
        }
    }

    /// <summary>
    /// Page objects whose names are not numbers are ignored.
    /// </summary>
    void OnSelectPageCenterCallback(GameObject go)
    {
        int nIndex = -1;
        if (int.TryParse(go.name, out nIndex))
        {
            SetPointSelect(nIndex);
        }
    }

    /// <summary>
    /// Shows the first nPageCount dots, hides the rest and highlights the first. A count of 0 hides
    /// every dot.
    /// </summary>
    void InitPoints(int nPageCount)
    {
        for (int i = 0; i < m_Points.transform.childCount; i++)
        {
            GameObject go = m_Points.transform.GetChild(i).gameObject;
            if (i < nPageCount)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
        m_Points.Reposition();
        SetPointSelect(0);
    }

    /// <summary>
    /// The highlight is each dot's Select child. An index outside the dot count leaves every dot
    /// unhighlighted.
    /// </summary>
    void SetPointSelect(int nPageIndex)
    {
        for (int i = 0; i < m_Points.transform.childCount; i++)
        {
            GameObject go = m_Points.transform.GetChild(i).gameObject;
            if (i == nPageIndex)
            {
                go.transform.Find("Select").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("Select").gameObject.SetActive(false);
            }
        }
    }
}
