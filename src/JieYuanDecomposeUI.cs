/*
 * Shows the bag JieYuan items that can be decomposed, lets the player toggle them, and sends the
 * chosen items' Guids to the server. GetDecomposeItemList filters and orders the bag using the
 * saved quality limit MaskQuily. InitDecomposePanel lays those items into a fixed grid of 240
 * slots, preselects each listed item, and records selection per slot index in m_SelectStateDic and
 * in m_SelectItemList. Item clicks toggle those two collections, and UpdateMoneyLabel recomputes
 * the point total after each change. Picking a new quality limit saves it and rebuilds the whole
 * grid, dropping any manual selection.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;


using Shark;
public class JieYuanDecomposeUI : ComponentBase
{
    #region LifeCycle

    /// <summary>
    /// MaskQuily must be loaded before Start builds the grid, because both the item filter and the
    /// preselection read it. A saved limit below 2 is raised to 2, the lowest value the quality
    /// buttons accept. The upper bound is enforced only when a quality button is clicked.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();
        if(PlayerPreferenceData.JieYuanDecomposeMask < 2)
        {
            PlayerPreferenceData.JieYuanDecomposeMask = 2;
        }
        MaskQuily = PlayerPreferenceData.JieYuanDecomposeMask;
        m_DecomposeMaskPanel.SetActive(false);
        m_TipLabel.text = StrDictionary.GetClientDictionaryString("#{25504}");
        Start();
    }

    void Start()
    {
        InitDecomposePanel();
        UpdateMoneyLabel();
    }
    #endregion

    #region Variables
    private const int JieYuanDecomposeUIId = 412;

    // Inspector
    private UILabel m_TipLabel;
    private UILabel m_MoneyLabel;
    private UILabel m_DecomposeMaskLabel;

    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private GameObject m_DecomposeMaskPanel;
    private GameObject m_ItemPrefab;

    private UIButton m_DecomposeBtn;

    private JieYuanData JieYuanData { get { return GameManager.gameManager.PlayerDataPool.JieYuanData; } }

    /// <summary>
    /// Highest quality still offered for decomposition. When set from the quality buttons it lies
    /// between 2 and 4.
    /// </summary>
    private int MaskQuily;
    bool m_AutoDecomposeFlag;
    /// <summary>
    /// Number of grid slots that are always created, whether filled or empty.
    /// </summary>
    private int BAGCOUNT;
    /// <summary>
    /// Maps slot index to its selected flag, only for slots that hold an item. The index matches
    /// the slot GameObject's name.
    /// </summary>
    private Dictionary<int, bool> m_SelectStateDic;
    /// <summary>
    /// Items currently chosen for decomposition, in the order they were selected. This list drives
    /// the button state, the point total and the request.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> m_SelectItemList;
    #endregion

    #region Methods
    protected void InitVariables()
    {
        MaskQuily = 2;
        BAGCOUNT = 240;
        m_SelectStateDic = new Dictionary<int, bool>();
        m_SelectItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
    }

    /// <summary>
    /// Wiring is by position in the attribute lists. Labels 0–2 are the tip, money and quality
    /// labels. Objects 0–3 are the scroll view, grid, quality panel and item prefab. Objects 4–6
    /// are the quality choices, whose GameObject names must parse as the quality number. Buttons
    /// 0–3 are decompose, close, open the quality panel and close the quality panel.
    /// </summary>
    protected void InitInspector()
    {
        var mAttr = GetAttrList();
        var mGameObjs = mAttr.m_lstGameObj;
        var mLabels = mAttr.m_lstLabel;
        var mBtns = mAttr.m_lstUIButton;

        m_TipLabel = mLabels[0];
        m_MoneyLabel = mLabels[1];
        m_DecomposeMaskLabel = mLabels[2];

        m_ScrollView = mGameObjs[0].GetComponent<UIScrollView>();
        m_Grid = mGameObjs[1].GetComponent<UIGrid>();
        m_DecomposeMaskPanel = mGameObjs[2];
        m_ItemPrefab = mGameObjs[3];
        
        m_DecomposeBtn = mBtns[0];

        mBtns[0].onClick.Add(new EventDelegate(OnDecomposeBtnClick));
        mBtns[1].onClick.Add(new EventDelegate(OnCloseBtnClick));
        mBtns[2].onClick.Add(new EventDelegate(OnShowDecomposeMaskPanelBtnClick));
        mBtns[3].onClick.Add(new EventDelegate(OnCloseDecomposeMaskPanelBtnClick));
        
        UIEventListener.Get(mGameObjs[4]).onClick = OnDecomposeMaskBtnClick;
        UIEventListener.Get(mGameObjs[5]).onClick = OnDecomposeMaskBtnClick;
        UIEventListener.Get(mGameObjs[6]).onClick = OnDecomposeMaskBtnClick;
    }

    /// <summary>
    /// Rebuilds from scratch. Old slots are destroyed and both selection collections are cleared
    /// first; otherwise m_SelectStateDic.Add would throw on a repeated index and stale items would
    /// stay selected. Every slot is named by its index so OnDecomposeItemClick can map a click back
    /// to it. Items beyond the 240th are not shown.
    /// </summary>
    void InitDecomposePanel()
    {
        NGUITools.DestroyChildren(m_Grid.transform);
        m_SelectStateDic.Clear();
        m_SelectItemList.Clear();
        var decomposeItemList = GetDecomposeItemList();
        int nDecomposeItemCount = decomposeItemList.Count;
        for (int i = 0; i < BAGCOUNT; i++)
        {
            var go = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab);
            go.name = i.ToString();
            // Filled slots get an item, a preselection state from CanDecomposeUnit and a click
            // handler. The remaining slots get an empty item and no handler.
            if(i < nDecomposeItemCount)
            {
                var jieYuanItemCtrl = this.CheckAndAddComp<JieYuanItemCtrl>(go, true);
                if (jieYuanItemCtrl != null)
                {
                    var vUnit = decomposeItemList[i];
                    if(CanDecomposeUnit(vUnit) < 0)
                    {
                        ResetDecomposeUnit(i, go.transform, vUnit, false);
                    }
                    else
                    {
                        ResetDecomposeUnit(i, go.transform, vUnit, true);
                    }
                    UIEventListener.Get(go).onClick = OnDecomposeItemClick;
                }
            }
            else
            {
                var jieYuanItemCtrl = this.CheckAndAddComp<JieYuanItemCtrl>(go, true);
                if (jieYuanItemCtrl != null)
                {
                    jieYuanItemCtrl.ChangeItem((GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit)null, true);
                }
            }
        }
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
        // Refreshed here so the quality label always matches the limit the grid was built with.
        UIManager.SetLabel(m_DecomposeMaskLabel, StrDictionary.GetClientDictionaryString("#{1663027}", ixlavo.hotfix.Utils.GetQualityName(MaskQuily)));
    }

    /// <summary>
    /// The decompose button is enabled only while something is selected. The total sums each
    /// selected item's Decompose value, skipping missing rows and negative values. It is appended
    /// to the current JieYuan point balance only when positive: a balance of 500 with selected
    /// values 30 and 20 shows 500 followed by +50 in a second color.
    /// </summary>
    void UpdateMoneyLabel()
    {
        m_DecomposeBtn.isEnabled = m_SelectItemList.Count != 0;
        var jieYuanCount = 0;
        for (int i = 0, imax = m_SelectItemList.Count; i < imax; i++)
        {
            var jieYuanItem = m_SelectItemList[i];
            if (jieYuanItem == null)
                continue;
            var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(jieYuanItem.Id);
            if (jieYuanBase == null)
                continue;
            int nDecomposeValue = jieYuanBase.Decompose;
            if (nDecomposeValue >= 0)
            {
                jieYuanCount += nDecomposeValue;
            }
        }
        var jieYuanPoint = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JieYuanPoint();

        UIManager.SetLabel(m_MoneyLabel, ChatTool.SetTextColor(ColorManager.UITextColor[1], 
            jieYuanPoint.ToString() 
            + ChatTool.SetTextColor("[007c14]", 
                jieYuanCount > 0 ? "+" + jieYuanCount.ToString() : "")));
    }

    /// <summary>
    /// Adds to m_SelectStateDic, so each index may be used only once per rebuild.
    /// </summary>
    private void ResetDecomposeUnit(int index, Transform trans, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit,bool bSelect)
    {
        var temp = this.CheckAndAddComp<JieYuanItemCtrl>(trans.gameObject, true);
        if (temp == null)
            return;
        temp.ChangeItem(vUnit, true);
        temp.SetSelect(bSelect);
        m_SelectStateDic.Add(index, bSelect);

        if (bSelect)
        {
            m_SelectItemList.Add(vUnit);
        }
    }

    /// <summary>
    /// Returns 1 when the item may be preselected and -1 otherwise. Items without a base row are
    /// refused, component 0 items are always allowed, and other items are allowed only up to
    /// MaskQuily.
    /// </summary>
    private int CanDecomposeUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
    {
        var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
        if (jieYuanBase == null)
            return -1;
        if((int)jieYuanBase.Component == 0)
        {
            return 1;
        }
        if (jieYuanBase.Quality > MaskQuily)
        {
            return -1;
        }
        return 1;
    }
   
    /// <summary>
    /// Builds the display list in two passes over a sorted copy of the bag. First, for each
    /// component 1 to 10, it collects items to hold back into nDecomposeUnitList. Then it keeps
    /// every component 0 item, plus any other item whose quality is under 5 and at most MaskQuily
    /// and that was not held back. Quality 5 and above is never offered.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> GetDecomposeItemList()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> nBagList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
        nBagList.AddRange(JieYuanData.BagList);

        // Sorting a copy leaves JieYuanData.BagList untouched, while fixing which duplicate counts
        // as first in the passes below.
        nBagList.Sort(JieYuanData.CompareTo);

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> nDecomposeUnitList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();

        for (int i = 1; i <= 10; i++)
        {
            EJieYuanComponent component = (EJieYuanComponent)i;
            if ((int)component < 1 || (int)component >= 11)
                continue;
            // If an item is equipped in this component, the bag items held back are those of the
            // same component with a higher SuitId than the equipped one. If none is equipped,
            // every bag item of this component is held back. In both cases only the first item of
            // each Id in sorted order is held back, so extra copies remain available.
            if (JieYuanData.CheckEquip(component))
            {
                var hasEquipJieYuan = JieYuanData.GetJieYuanItemInEquipByComponent(component);
                if (hasEquipJieYuan == null)
                    continue;
                var hasEquipJieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(hasEquipJieYuan.Id);
                if (hasEquipJieYuanBase == null)
                    continue;
                int nHasEquipComponent = (int)hasEquipJieYuanBase.Component;
                if (nHasEquipComponent < 1 || nHasEquipComponent >= 11)
                    continue;

                // 存在装备在身上的情况
                List<int> nDecomposeIdList = new List<int>();
                for (int j = 0; j < JieYuanData.BagList.Count; j++)
                {
                    var jieYuanItem = nBagList[j];
                    if (jieYuanItem == null)
                        continue;
                    var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(jieYuanItem.Id);
                    if (jieYuanBase == null)
                        continue;
                    if (jieYuanBase.Component != nHasEquipComponent)
                        continue;
                    if (jieYuanBase.SuitId <= hasEquipJieYuanBase.SuitId)
                        continue;
                    // For example, with SuitId 2 equipped and two bag copies of one SuitId 3 item,
                    // the first copy is held back and the second can still be offered.
                    if (nDecomposeIdList.Contains(jieYuanItem.Id))
                        continue;
                    nDecomposeUnitList.Add(jieYuanItem);
                    nDecomposeIdList.Add(jieYuanItem.Id);
                }
            }
            else
            {
                // 不存在当前界源在身上的情况
                List<int> nDecomposeIdList = new List<int>();
                for (int j = 0; j < JieYuanData.BagList.Count; j++)
                {
                    var jieYuanItem = nBagList[j];
                    if (jieYuanItem == null)
                        continue;
                    var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(jieYuanItem.Id);
                    if (jieYuanBase == null)
                        continue;
                    if (jieYuanBase.Component != i)
                        continue;
                    if (nDecomposeIdList.Contains(jieYuanItem.Id))
                        continue;
                    nDecomposeUnitList.Add(jieYuanItem);
                    nDecomposeIdList.Add(jieYuanItem.Id);
                }
            }
        }

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> nSortUnitList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
        for (int i = 0; i < nBagList.Count; i++)
        {
            var jieYuanItem = nBagList[i];
            if (jieYuanItem == null)
                continue;
            var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(jieYuanItem.Id);
            if (jieYuanBase == null)
                continue;
            if(jieYuanBase.Component == 0)
            {
                nSortUnitList.Add(jieYuanItem);
                continue;
            }
            if (jieYuanBase.Quality < 5)
            {
                if (jieYuanBase.Quality <= MaskQuily)
                {
                    bool bInDecomposeUnit = false;
                    // Matching is by reference, so only the exact held-back object is excluded,
                    // not other copies with the same Id.
                    for (int j = 0; j < nDecomposeUnitList.Count; j++)
                    {
                        var compareDecomposeUnit = nDecomposeUnitList[j];
                        if (jieYuanItem == compareDecomposeUnit)
                        {
                            bInDecomposeUnit = true;
                            break;
                        }
                    }

                    if (!bInDecomposeUnit)
                    {
                        nSortUnitList.Add(jieYuanItem);
                    }
                }
            }
        }

        return nSortUnitList;
    }



    #endregion

    #region UI Callbacks
    /// <summary>
    /// Sends the Guid of every selected item in one CG_DecomposeJieYuan_Ask and closes the window
    /// at once, without waiting for a reply.
    /// </summary>
    public void OnDecomposeBtnClick()
    {
        if (m_SelectItemList.Count == 0)
            return;

        List<long> nList = new List<long>();
        foreach (var value in m_SelectItemList)
        {
            long valueGuid = value.Guid;
            nList.Add(valueGuid);
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJieYuan_Ask data = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJieYuan_Ask();
        data.List.AddRange(nList);
        NetworkSystem.Instance.SendMessage(data);

        UIManager.CloseUI(JieYuanDecomposeUIId);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(JieYuanDecomposeUIId);
    }

    public void OnShowDecomposeMaskPanelBtnClick()
    {
        m_DecomposeMaskPanel.SetActive(true);
    }

    public void OnCloseDecomposeMaskPanelBtnClick()
    {
        m_DecomposeMaskPanel.SetActive(false);
    }

    /// <summary>
    /// The clicked option's GameObject name is the quality. A name that does not parse, or falls
    /// outside 2–4, only closes the panel. A valid choice is saved to PlayerPreferenceData and the
    /// grid is rebuilt, which resets every selection to the new defaults.
    /// </summary>
    public void OnDecomposeMaskBtnClick(GameObject go)
    {
        m_DecomposeMaskPanel.SetActive(false);
        int quality = -1;
        if (!Int32.TryParse(go.name, out quality))
            return;
        if (quality < 2 || quality > 4)
            return;
        MaskQuily = quality;
        PlayerPreferenceData.JieYuanDecomposeMask = MaskQuily;
        InitDecomposePanel();
        UpdateMoneyLabel();
    }

    /// <summary>
    /// Toggles only slots that were filled in InitDecomposePanel. The item is read back from the
    /// slot's JieYuanItemCtrl and added to or removed from m_SelectItemList to match the new state.
    /// </summary>
    public void OnDecomposeItemClick(GameObject go)
    {
        int index = -1;
        if(Int32.TryParse(go.name,out index))
        {
            if (m_SelectStateDic.ContainsKey(index))
            {
                var currentState = m_SelectStateDic[index];
                var currentSelect = this.CheckAndAddComp<JieYuanItemCtrl>(go, true);
                if (currentSelect != null)
                {
                    currentSelect.SetSelect(!currentState);
                    m_SelectStateDic[index] = !currentState;
                    var temp = currentSelect.GetJieYuanItem();
                    if (m_SelectStateDic[index])
                    {
                        m_SelectItemList.Add(temp);
                    }
                    else
                    {
                        m_SelectItemList.Remove(temp);
                    }
                }
            }
            
        }
        // The point label is refreshed even when the click changed nothing.
        UpdateMoneyLabel();
    }
    #endregion
}
