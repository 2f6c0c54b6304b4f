/*
 * Drives a two-level crafting menu. It builds one clickable entry per page-1 compound type that
 * has recipes visible at the player's level, expands an entry into a sub list of its recipes, and
 * shows the chosen recipe's two materials, result, cost and rate on the right. The chosen recipe
 * lives in m_tgtItemCompoundBase, which CheckSelectItem, FillSubGrid, SetRightInfo and the
 * compound button all read or write. Awake wires the UI and events, and Init must run before
 * CheckSelectItem can use the inlay data. Pressing compound validates state and then sends a
 * CG_NewCompound_Ask, whose reply refreshes the right side.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Shark;
using Games.Item;
using CG_NewCompound_Ask = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask;
using GC_NewCompound_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret;

/// <summary>
/// Holds one selected main entry and one selected sub entry at a time. SetRightInfo reads
/// m_curMainTableItem, so a main entry must be selected before any recipe is shown.
/// </summary>
public class MenPiaoCompoundPanel : ComponentBase
{
    private UILabel m_successfulLabel;
    private UIItemCtrl m_leftItemCtrl_1;
    private UIItemCtrl m_leftItemCtrl_2;
    private UIItemCtrl m_tgtItemCtrl;
    private GameObject m_leftLock_1;
    private GameObject m_leftLock_2;
    private UISprite m_moneyIcon;
    private UILabel m_moneyConsumeLabel;

    private GameObject m_prfbMainTableItem;         //大类型控件
    private GameObject m_prfbSubTableItem;          //子类型控件
    private GameObject m_effectContainer;           //显示特效容器

    private GameObject m_GoldItem;                  //左下角拥有金钱
    private GameObject m_ParentForGoldItem;          //左下角拥有金钱父节点

    private GameObject m_bottomInfoContainer;       //底部控件容器
    private GameObject m_combatArrow;               //伤害转换标志

    private UIScrollView m_newScrollView;
    //大分类grid
    private UIGrid m_mainGrid;
    //子分类grid
    private UIGrid m_subGrid;
    //是否完成初始化
    private bool m_bIsInited = false;

    private MenPiaoTypeItem m_curMainTableItem = null;
    private MenPiaoSubTableItem m_curSubTableItem = null;

    /// <summary>
    /// Vertical offset added to the selected main entry's local position to place the sub grid just
    /// below it. Both MainTableItemOnClick and UpdateItem use it.
    /// </summary>
    private int m_yOffset = -31;

    private List<Tab_ItemCompoundType> m_itemCompoundTypeList;
    /// <summary>
    /// The recipe currently shown on the right. It is also the target that FillSubGrid preselects
    /// and the recipe sent to the server. It stays null until a recipe is shown, which the compound
    /// button checks first.
    /// </summary>
    private Tab_ItemCompoundBase m_tgtItemCompoundBase;

    //背包
    private CItemContainer m_backPack;
    //材料是否短缺
    private bool m_bIsMaterialShortage = false;
    /// <summary>
    /// Used both as the effect resource name under UIEffect/ and as the effect group name, so
    /// HandleOnDisable can remove the effects the success handler created.
    /// </summary>
    private string COMPOUND_EFFECT_NAME = "BG_UI_menpiaoHECHENG_NEW_02";
    private InlayData m_inlayData;

    /// <summary>
    /// Runs setup in a fixed order: SetAttributes must fill the fields before Start clones the gold
    /// item. HandleOnEnable is called with the root's own name so the result and refresh handlers
    /// are registered at once, and the switch and close events then re-register or drop them later.
    /// </summary>
    public override void Awake()
    {
        m_bIsInited = false;
        m_curMainTableItem = null;

        SetAttributes();
        HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.SwitchMenpiaoCompoundPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CloseMenpiaoCompoundPanel, HandleOnDisable);
    }

    /// <summary>
    /// Binds fields by position in the AttributeList, so the prefab's list order must match these
    /// indices, and a shorter list throws at the first missing index. Each item control gets its
    /// own click handler, and index 19 is handed to all three controls as their quality effect.
    /// </summary>
    void SetAttributes()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_successfulLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_leftItemCtrl_1 = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[1]);
        m_leftItemCtrl_1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_leftItemCtrl_1.BtnOnClick));
        m_leftItemCtrl_2 = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[2]);
        m_leftItemCtrl_2.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_leftItemCtrl_2.BtnOnClick));
        m_tgtItemCtrl = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[3]);
        m_tgtItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_tgtItemCtrl.BtnOnClick));
        m_leftLock_1 = attrList.m_lstGameObj[4];
        m_leftLock_2 = attrList.m_lstGameObj[5];
        m_moneyIcon = attrList.m_lstGameObj[6].GetComponent<UISprite>();
        m_moneyConsumeLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();

        m_prfbMainTableItem = attrList.m_lstGameObj[8];
        m_prfbSubTableItem = attrList.m_lstGameObj[9];
        m_effectContainer = attrList.m_lstGameObj[10];

        m_GoldItem = attrList.m_lstGameObj[11];
        m_ParentForGoldItem = attrList.m_lstGameObj[12];

        m_bottomInfoContainer = attrList.m_lstGameObj[13];
        m_combatArrow = attrList.m_lstGameObj[14];

        m_newScrollView = attrList.m_lstGameObj[15].GetComponent<UIScrollView>();
        m_mainGrid = attrList.m_lstGameObj[16].GetComponent<UIGrid>();
        m_subGrid = attrList.m_lstGameObj[17].GetComponent<UIGrid>();

        attrList.m_lstGameObj[18].GetComponent<UIButton>().onClick.Add(new EventDelegate(CompoundBtnOnClick));

        //品质光效
        m_leftItemCtrl_1.SetQualityEffect(attrList.m_lstGameObj[19]);
        m_leftItemCtrl_2.SetQualityEffect(attrList.m_lstGameObj[19]);
        m_tgtItemCtrl.SetQualityEffect(attrList.m_lstGameObj[19]);
        // Puts the item components on the templates so every clone made from them in
        // InitScrollView and FillSubGrid already carries one.
        CheckAndAddComp<MenPiaoTypeItem>(m_prfbMainTableItem);
        CheckAndAddComp<MenPiaoSubTableItem>(m_prfbSubTableItem);
    }

    /// <summary>
    /// Clones the gold display under its parent and initialises its money button for gold. Each
    /// call adds another clone.
    /// </summary>
    public void Start()
    {
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem, true);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(Shark.MONEYTYPE.MT_GOLD);
    }

    //界面初始化
    public void Init()
    {
        // The backpack, inlay data and menu are fetched and built only on the first call, so a
        // later level change does not rebuild the main list. CheckSelectItem still runs on every
        // call to honour a newly requested item.
        if (!m_bIsInited)
        {
            m_bIsInited = true;
            m_bIsMaterialShortage = false;

			// The bottom info stays hidden until SetRightInfo shows a recipe.
			m_bottomInfoContainer.SetActive(false);
            m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;
            m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
            InitScrollView();
        }
        CheckSelectItem();
    }

    /// <summary>
    /// Opens the menu at the recipe linked to InlayData.CurrentItemId, where -1 means no request.
    /// The target is first set to the recipe with that ID, which is null when the ID is only a
    /// material. The scan then finds the first main entry holding a recipe that is, or requires,
    /// that item, and clicking that entry lets FillSubGrid preselect the target. The ID is reset to
    /// -1 afterwards so the jump happens once.
    /// </summary>
    private void CheckSelectItem()
    {
        if (m_inlayData.CurrentItemId != -1)
        {
            int tabNum = m_mainGrid.transform.childCount;
            Tab_ItemCompoundBase tabItemCompoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(m_inlayData.CurrentItemId);
            m_tgtItemCompoundBase = tabItemCompoundBase;
            bool bFound = false;
            // bFound ends the outer loop after a match, because the inner break only leaves the
            // inner loop.
            for (int i = 0; i < tabNum && !bFound; i++)
            {
                MenPiaoTypeItem mainTable = CheckAndAddComp<MenPiaoTypeItem>(m_mainGrid.transform.GetChild(i).gameObject);

                for (int j = 0; j < mainTable.m_itemCompoundType.CompoundIDList.Count; j++)
                {
                    tabItemCompoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(mainTable.m_itemCompoundType.CompoundIDList[j]);
                    if (tabItemCompoundBase != null)
                    {
                        if (tabItemCompoundBase.ID == m_inlayData.CurrentItemId ||
                            IsMaterialMatch(tabItemCompoundBase, m_inlayData.CurrentItemId))
                        {
                            // An exact recipe match from the lookup above is kept. Only when the
                            // item was a pure material does the first recipe requiring it become
                            // the target.
                            if (m_tgtItemCompoundBase == null)
                            {
                                m_tgtItemCompoundBase = tabItemCompoundBase;
                            }
                            MainTableItemOnClick(mainTable.rootObj);
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            m_inlayData.CurrentItemId = -1;
        }
    }

    /// <summary>
    /// Linear scan of the recipe's required IDs. For example, RequireIDList {5, 8} with nItemId 8
    /// returns true.
    /// </summary>
    private bool IsMaterialMatch(Tab_ItemCompoundBase vItemCompoundBase, int nItemId)
    {
        for (int i = 0; i < vItemCompoundBase.RequireIDList.Count; i++)
        {
            if (vItemCompoundBase.RequireIDList[i] == nItemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects page-1 compound types that still have at least one recipe visible at the player's
    /// level. They come in the table dictionary's enumeration order, which becomes the menu order.
    /// </summary>
    private List<Tab_ItemCompoundType> GetMenPiaoTypeList()
    {
        Dictionary<int, Tab_ItemCompoundType> data = DataInstance<Tab_ItemCompoundType>.Instance.GetData();

        List<Tab_ItemCompoundType> retList = new List<Tab_ItemCompoundType>();

        Dictionary<int, Tab_ItemCompoundType>.Enumerator enm = data.GetEnumerator();
        while (enm.MoveNext())
        {
            if (enm.Current.Value.Page == 1)
            {
                if (GetSubItemCount(enm.Current.Value) > 0)
                    retList.Add(enm.Current.Value);
            }
        }

        return retList;
    }

    /// <summary>
    /// 根据限制等级屏蔽配方
    /// </summary>
    /// <param name="vType"></param>
    /// <returns></returns>
    private int GetSubItemCount(Tab_ItemCompoundType vType)
    {
        // A recipe counts only when its ID is not -1, its table row exists, and LevelVisible is -1
        // or not above the player's level. With LevelVisible 30, a level 29 player does not see
        // it, while a level 30 player does.
        int nCount = 0;
        for (int i = 0; i < vType.CompoundIDList.Count; i++)
        {
            if (vType.CompoundIDList[i] != -1)
            {
                Tab_ItemCompoundBase tabBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(vType.CompoundIDList[i]);
                if (tabBase != null)
                {
                    if (-1 == tabBase.LevelVisible || GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= tabBase.LevelVisible)
                    {
                        nCount++;
                    }
                }
            }
        }

        return nCount;
    }


    /// <summary>
    /// 从T_ItemCompound.csv中获取总的数据,并生成菜单
    /// </summary>
    private void InitScrollView()
    {
        // Clears both selections so nothing refers to entries of an earlier build.
        m_curMainTableItem = null;
        m_curSubTableItem = null;

        m_itemCompoundTypeList = GetMenPiaoTypeList();

        int nCount = m_itemCompoundTypeList.Count;
        StringBuilder sb = new StringBuilder();
        GameObject mainGameObject;
        MenPiaoTypeItem mainDiamondTypeItem;
        Tab_ItemCompoundType tabType;

        int nCountSub = 0;
        for (int i = 0; i < nCount; i++)
        {
            tabType = m_itemCompoundTypeList[i];
            nCountSub = GetSubItemCount(tabType);

            // Each clone is named and indexed by its position i. ShiftMainDiamondTypeItemPosit
            // relies on Index to find the entries below the selected one in the grid's child
            // order.
            mainGameObject = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbMainTableItem);
            mainGameObject.SetActive(true);
            mainGameObject.name = i.ToString();
            mainDiamondTypeItem = CheckAndAddComp<MenPiaoTypeItem>(mainGameObject);
            mainDiamondTypeItem.Index = i;
            mainDiamondTypeItem.Selected = false;
            // An entry with exactly one visible recipe shows no arrow and, when clicked, goes
            // straight to the right side without a sub list.
            mainDiamondTypeItem.IsSingle = (nCountSub == 1);
            if (mainDiamondTypeItem.IsSingle)
            {
                mainDiamondTypeItem.m_arrow.SetActive(false);
            }
            mainDiamondTypeItem.m_itemCompoundType = tabType;
            mainDiamondTypeItem.SetName(tabType.Name);

            UIEventListener.Get(mainGameObject).onClick = MainTableItemOnClick;
        }
    }
    #region
    /// <summary>
    /// 菜单一级目录的响应事件(如果没有子目录直接触发显示右侧内容)
    /// </summary>
    /// <param name="vGo">GameObject.</param>
    private void MainTableItemOnClick(GameObject vGo)
    {
        // Three cases follow. Clicking the selected, expanded multi-recipe entry collapses it, and
        // clicking the current but collapsed one expands it again. Any other click deselects the
        // old entry, selects the new one, and fills its sub list or shows its single recipe.
        // CheckSelectItem also calls this directly.
        if (vGo == null)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        //处理一级菜单点击
        if (m_curMainTableItem != null && m_curMainTableItem.Selected && m_curMainTableItem.rootObj == vGo && !m_curMainTableItem.IsSingle)
        {
            m_curMainTableItem.Selected = false;
            m_subGrid.gameObject.SetActive(false);
            m_mainGrid.Reposition();
            // Returns the scroll view to its start after the list has shrunk.
            if (m_curMainTableItem.Index <= m_mainGrid.transform.childCount - 1)
            {
                m_newScrollView.ResetPosition();
            }
            return;
        }
        //处理一级菜单展开
        if (m_curMainTableItem != null && m_curMainTableItem.rootObj == vGo && !m_curMainTableItem.IsSingle)
        {
            m_curMainTableItem.Selected = true;
            m_subGrid.gameObject.SetActive(true);
            // Re-expanding reuses the sub list already built, so only the entries below are pushed
            // down again.
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true); //位移菜单
            return;
        }

        if (m_curMainTableItem != null)
        {
            m_curMainTableItem.Selected = false;
            if (!m_curMainTableItem.IsSingle)
            {
                m_subGrid.gameObject.SetActive(false);
                if (m_curMainTableItem.Index <= m_mainGrid.transform.childCount - 1)
                {
                    m_newScrollView.ResetPosition();
                }
            }
        }

        m_curMainTableItem = CheckAndAddComp<MenPiaoTypeItem>(vGo);
        m_curMainTableItem.Selected = true;

        m_mainGrid.Reposition();
        if (!m_curMainTableItem.IsSingle)
        {
            m_subGrid.gameObject.SetActive(true);
            // Places the sub grid just under the new entry before filling it. FillSubGrid then
            // defers pushing the lower entries down.
            m_subGrid.transform.localPosition = m_curMainTableItem.rootTransform.localPosition + new Vector3(0f, m_yOffset);
            List<int> lstMenuItemId = GetMenuItemIdList(m_curMainTableItem);
            FillSubGrid(lstMenuItemId, true);
        }
        else
        {
            // A single-recipe entry goes straight to the right side using its one visible ID.
            // There is no sub list for it.
            List<int> lstSingleId = GetMenuItemIdList(m_curMainTableItem);
            // Assumes the filter still yields at least one ID, as it did when IsSingle was set at
            // build time.
            Tab_ItemCompoundBase tabBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(lstSingleId[0]);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

            SetRightInfo(tabBase);
        }
    }

    /// <summary>
    /// 位移比一级菜单低的Item
    /// </summary>
    /// <param name="vTypeItem">点击的一级菜单</param>
    /// <param name="bExpand">点击菜单，对菜单展开还是扇起</param>
    private void ShiftMainDiamondTypeItemPosit(MenPiaoTypeItem vTypeItem, bool bExpand)
    {
        // Repositions both grids to their plain layout, then moves every main entry after the
        // current one down by the sub grid's height plus one. For example, 3 sub entries with
        // cellHeight 40 shift each lower entry by -121. The starting index comes from
        // m_curMainTableItem, and a false bExpand leaves the plain layout.
        m_subGrid.Reposition();
        m_mainGrid.Reposition();

        if (bExpand)
        {
            for (int i = m_curMainTableItem.Index + 1; i < m_mainGrid.transform.childCount; i++)
            {
                m_mainGrid.transform.GetChild(i).localPosition += new Vector3(0, -1 * (m_subGrid.transform.childCount) * m_subGrid.cellHeight - 1);
            }
        }
    }

    /// <summary>
    /// Applies the same filter as GetSubItemCount and returns the passing IDs in table order, so
    /// for the same player level the list length equals that count. A null entry gives an empty
    /// list.
    /// </summary>
    private List<int> GetMenuItemIdList(MenPiaoTypeItem vTypeItem)
    {
        List<int> retList = new List<int>();
        if (vTypeItem == null)
        {
            return retList;
        }

        int nCount = vTypeItem.m_itemCompoundType.CompoundIDList.Count;
        for (int i = 0; i < nCount; i++)
        {
            if (vTypeItem.m_itemCompoundType.CompoundIDList[i] != -1)
            {
                Tab_ItemCompoundBase tabBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(vTypeItem.m_itemCompoundType.CompoundIDList[i]);
                if (tabBase != null)
                {
                    if (-1 == tabBase.LevelVisible || GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= tabBase.LevelVisible)
                    {
                        retList.Add(vTypeItem.m_itemCompoundType.CompoundIDList[i]);
                    }
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// 点击一级菜单时生成子菜单
    /// </summary>
    void FillSubGrid(List<int> lstItemId, bool bIsMainBtnOnClick)
    {
        // Old sub entries are destroyed and one clone is made per ID. Each ID needs a recipe row
        // and a common item row, since their fields are read without a null check.
        NGUITools.DestroyChildren(m_subGrid.transform);

        GameObject go;
        int i;
        Tab_ItemCompoundBase tabBase;
        Tab_CommonItem tabCommItem;
        MenPiaoSubTableItem subTableItem;
        bool bHasCurSubItem = false;
        for (i = 0; i < lstItemId.Count; i++)
        {
            tabBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(lstItemId[i]);
            go = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTableItem);
            go.SetActive(true);
            UIEventListener.Get(go).onClick = SubTableItemOnClick;
            subTableItem = CheckAndAddComp<MenPiaoSubTableItem>(go);
            subTableItem.ItemId = tabBase.ID;
            tabCommItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(tabBase.ID);
            subTableItem.m_comItem = tabCommItem;
            subTableItem.m_itemCompoundBase = tabBase;
            subTableItem.Selected = false;
            // The entry matching the current target is selected and shown at once. This keeps the
            // selection after a refresh or after CheckSelectItem has set the target.
            if (m_tgtItemCompoundBase != null && subTableItem.ItemId == m_tgtItemCompoundBase.ID)
            {
                bHasCurSubItem = true;
                SetSubSelctedItem(go);
            }
            subTableItem.SetName(tabCommItem.Name);
        }
        m_subGrid.Reposition();
        // On a main click with no preselected match, the first sub entry is clicked so the right
        // side shows a recipe. UpdateItem passes false and skips this.
        if (bIsMainBtnOnClick && !bHasCurSubItem)
        {
            if (m_subGrid.transform.childCount > 0)
            {
                SubTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);
            }
        }
        // The shift of lower entries runs in a coroutine, so it uses the rebuilt sub grid after
        // one yield.
        AddAndProcessCoroutine(DelayToExpand());
    }


    IEnumerator DelayToExpand()
    {
        yield return 1;
        // Shifts only if the entry is still selected after the yield, so a collapse in between is
        // not undone.
        if (m_curMainTableItem != null && m_curMainTableItem.Selected)
        {
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
        }
    }

    /// <summary>
    /// Sets the current sub entry without clearing the previous one, so callers deselect the old
    /// entry first.
    /// </summary>
    void SetSubSelctedItem(GameObject vGo)
    {
        m_curSubTableItem = CheckAndAddComp<MenPiaoSubTableItem>(vGo);
        m_curSubTableItem.Selected = true;
        SetRightInfo(m_curSubTableItem.m_itemCompoundBase);
    }

    /// <summary>
    /// Rebuilds the right side for a recipe and stores it as the target. A null recipe returns
    /// early and leaves the target null. It needs m_curMainTableItem set and at least two entries
    /// in RequireIDList and RequireNumList. It recomputes m_bIsMaterialShortage, which the compound
    /// button relies on until the next call.
    /// </summary>
    private void SetRightInfo(Tab_ItemCompoundBase vItemCompoundBase)
    {
        m_tgtItemCompoundBase = vItemCompoundBase;
        if (m_tgtItemCompoundBase == null)
        {
            return;
        }

        if (m_leftLock_1.activeSelf)
            m_leftLock_1.SetActive(false);
        if (m_leftLock_2.activeSelf)
            m_leftLock_2.SetActive(false);
        if (!m_bottomInfoContainer.activeSelf)
            m_bottomInfoContainer.SetActive(true);

        StringBuilder sb = new StringBuilder();

        //成功概率
        sb.Append(StrDictionary.GetClientDictionaryString("#{1667063}")).Append(m_tgtItemCompoundBase.Rate / 100).Append("%");
        m_successfulLabel.text = sb.ToString();

        m_moneyConsumeLabel.text = m_tgtItemCompoundBase.CostValue.ToString();
        // The cost label is coloured by whether the player's money of CostType covers CostValue.
        UIManager.SetLabelColorByEnough(m_moneyConsumeLabel, GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(m_tgtItemCompoundBase.CostType) >= m_tgtItemCompoundBase.CostValue);

        m_moneyIcon.spriteName = ixlavo.hotfix.Utils.GetMoneyIcon((MONEYTYPE)m_tgtItemCompoundBase.CostType);

        CItem item = null;
        item = new CItem();
        item.ItemId = m_tgtItemCompoundBase.RequireIDList[0];
        long nActiveTime = 0;

        int nHaveCount = m_backPack.GetItemCountByDataId(item.ItemId);
        // When the first material is TIANCE equipment, the count becomes 1 or 0 based on timed
        // copies in the bag. The scan starts at the first unexpired copy and then switches to any
        // copy with a later ActiveTime, so it ends on the unexpired copy that expires last. With
        // ActiveTimes 50, 200 and 120 and a server time of 100, it picks 200.
        if (item.GetEquipAttrTab != null && item.GetEquipAttrTab.Component == (int)Shark.EQUIP_COMPONENT_TYPE.EQUIP_TIANCE)
        {
            item = null;
            for (int i = 0; i < m_backPack.ItemList.Count; i++)
            {
                if (m_backPack.ItemList[i].ItemId == m_tgtItemCompoundBase.RequireIDList[0])
                {
                    if (item == null && m_backPack.ItemList[i].ActiveTime > ServerTimeHelper.CurServerTime)
                    {
                        nHaveCount = 1;
                        item = m_backPack.ItemList[i];
                        nActiveTime = item.ActiveTime;
                    }
                    else if (item != null && item.ActiveTime < m_backPack.ItemList[i].ActiveTime)
                    {
                        nHaveCount = 1;
                        item = m_backPack.ItemList[i];
                        nActiveTime = item.ActiveTime;
                    }
                }
            }

            // With no unexpired copy, a placeholder with the required ID and zero ActiveTime is
            // shown with a count of 0.
            if (item == null)
            {
                nHaveCount = 0;
                item = new CItem();
                item.ItemId = m_tgtItemCompoundBase.RequireIDList[0];
                item.ActiveTime = 0;
                nActiveTime = 0;
            }
        }

        int nNeedCount = m_tgtItemCompoundBase.RequireNumList[0];

        bool isLack_1 = (nHaveCount < nNeedCount);
        // BindFlag marks that the material will be taken from bound stock, as chosen by
        // CheckUseUnBindMaterial.
        item.BindFlag = !CheckUseUnBindMaterial(item.ItemId, nNeedCount);
        bool nBindFlag1 = item.BindFlag;
        m_leftItemCtrl_1.ChangeItem(item);
        m_leftItemCtrl_1.SetShowGetWay(true);
        UIManager.SetItemNumLabelByTowColor(m_leftItemCtrl_1.m_ItemCount, nHaveCount, nNeedCount);

        item = new CItem();
        item.ItemId = m_tgtItemCompoundBase.RequireIDList[1];
        nHaveCount = m_backPack.GetItemCountByDataId(item.ItemId);
        nNeedCount = m_tgtItemCompoundBase.RequireNumList[1];
        bool isLack_2 = (nHaveCount < nNeedCount);
        item.BindFlag = !CheckUseUnBindMaterial(item.ItemId, nNeedCount);
        bool nBindFlag2 = item.BindFlag;
        m_leftItemCtrl_2.ChangeItem(item);
        m_leftItemCtrl_2.SetShowGetWay(true);
        UIManager.SetItemNumLabelByTowColor(m_leftItemCtrl_2.m_ItemCount, nHaveCount, nNeedCount);

        // A shortfall in either material blocks compounding in CompoundBtnOnClick.
        m_bIsMaterialShortage = isLack_1 || isLack_2;

        item = new CItem();
        item.ItemId = m_tgtItemCompoundBase.CompoundID;
        item.ItemCount = m_tgtItemCompoundBase.CompoundNum;
        // The result shows as bound when either material is taken from bound stock.
        item.BindFlag = nBindFlag1 || nBindFlag2;
        m_tgtItemCtrl.ChangeItem(item);
        // For a TIANCE result, the chosen material's expiry is copied onto the shown result item.
        if (item.GetEquipAttrTab != null && item.GetEquipAttrTab.Component == (int)Shark.EQUIP_COMPONENT_TYPE.EQUIP_TIANCE)
        {
            item.ActiveTime = nActiveTime;
        }
        m_tgtItemCtrl.SetShowGetWay(false);

        // The combat arrow is shown only for the compound type with ID 104 on page 1.
        if (m_curMainTableItem.m_itemCompoundType.Page == 1)
        {
            if (m_curMainTableItem.m_itemCompoundType.ID == 104)
            {
                m_combatArrow.SetActive(true);
            }
            else
            {
                m_combatArrow.SetActive(false);
            }
        }
        else
        {
            m_combatArrow.SetActive(false);
        }

        sb = null;
    }

    /// <summary>
    /// 返回是否优先绑定材料
    /// </summary>
    /// <param name="nItemId">物品模板ID</param>
    /// <param name="nNeedCount">物品需求个数</param>
    /// <returns>返回物品数量足够的材料</returns>
    private bool CheckUseUnBindMaterial(int nItemId, int nNeedCount)
    {
        // Returns true when unbound stock alone covers the need. It returns false when unbound
        // stock falls short and some bound stock exists, and true when there is no bound stock at
        // all. For a need of 3: 3 unbound gives true, 2 unbound with 1 bound gives false, and 2
        // unbound with 0 bound gives true.
        if (m_backPack.GetUnBindItemCountByDataId(nItemId) >= nNeedCount)
        {
            return true;
        }
        else if (m_backPack.GetBindItemCountByDataId(nItemId) > 0)
        {
            return false;
        }

        return true;

    }

    /// <summary>
    /// 菜单二级目录的响应事件
    /// </summary>
    /// <param name="vGo">GameObject.</param>
    void SubTableItemOnClick(GameObject vGo)
    {
        // Clicking the already selected sub entry does nothing, so the sound and refresh are not
        // repeated.
        if (m_curSubTableItem != null)
        {
            if (m_curSubTableItem.Selected && m_curSubTableItem.rootObj == vGo)
            {
                return;
            }
        }

        if (m_curSubTableItem != null)
        {
            if (m_curSubTableItem.Selected)
            {
                m_curSubTableItem.Selected = false;
            }
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        SetSubSelctedItem(vGo);

    }

    /// <summary>
    /// 菜单层级改变时，改变右侧
    /// </summary>
    void UpdateItem()
    {
        // Refreshes the open entry when UpdateMenpiaoItem fires. It rebuilds the sub list without
        // auto-clicking its first entry, so the target stays selected if it is still listed.
        if (m_curMainTableItem == null)
        {
            return;
        }

        if (!m_curMainTableItem.IsSingle)
        {
            m_subGrid.gameObject.SetActive(true);
            m_subGrid.transform.localPosition = m_curMainTableItem.rootTransform.localPosition + new Vector3(0f, m_yOffset);
            List<int> lstMenuItemId = GetMenuItemIdList(m_curMainTableItem);
            FillSubGrid(lstMenuItemId, false);
        }
        else
        {
            // Relies on the same assumption as the single-entry branch of MainTableItemOnClick:
            // the filtered list has at least one ID.
            Tab_ItemCompoundBase tabBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(GetMenuItemIdList(m_curMainTableItem)[0]);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

            SetRightInfo(tabBase);
        }
    }

    #region 事件处理
    private void HandleOnEnable(string str)
    {
        // Events carry a panel name, and only those naming this root are handled.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // HandleOnDisable removes this same pair of handlers, so the two methods must stay paired.
        CEventManager.Instance.RegisterEvent<GC_NewCompound_Ret>(EEventType.GC_NEW_COMPOUND_RET, UpdateCompoundResult);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateMenpiaoItem, UpdateItem);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<GC_NewCompound_Ret>(EEventType.GC_NEW_COMPOUND_RET, UpdateCompoundResult);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMenpiaoItem, UpdateItem);
        // Removes the success effect by its group name so it does not linger after closing.
        EffectManager.Instance.RemoveByGroupName(COMPOUND_EFFECT_NAME);
    }
    #endregion
    public void CompoundBtnOnClick()
    {
        // Checks run in a fixed order and stop at the first failure: a recipe must be shown, the
        // bag must have free space, materials must suffice, and money of CostType must cover
        // CostValue. After that, a TIANCE result goes through the expiry confirmation, mixed
        // binding goes through an OK/Cancel box, and anything else is sent at once.
        if (m_tgtItemCompoundBase == null)
        {
            MessageTipManager.ShowTips(1542);
            return;
        }

        if (m_backPack.GetCanContainerSize() <= 0)
        {
            MessageTipManager.ShowTips(11624);
            return;
        }

        if (m_bIsMaterialShortage)
        {
            MessageTipManager.ShowTips(1539);
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(m_tgtItemCompoundBase.CostType) < m_tgtItemCompoundBase.CostValue)
        {
            MessageTipManager.ShowTips(1541, ixlavo.hotfix.Utils.GetMoneyName((MONEYTYPE)m_tgtItemCompoundBase.CostType));
            return;
        }

        Tab_EquipAttr tabBase = DataInstance<Tab_EquipAttr>.Instance.GetDataById(m_tgtItemCompoundBase.CompoundID);
        if (tabBase != null && tabBase.Component == (int)EQUIP_COMPONENT_TYPE.EQUIP_TIANCE)
        {
            ShowConfirmPanel();
            return;
        }

        // The box opens only when exactly one material is taken from bound stock. OK runs
        // Continue, and Cancel runs the empty Cancle.
        if ((m_leftItemCtrl_1.Item.BindFlag && !m_leftItemCtrl_2.Item.BindFlag) ||
            (!m_leftItemCtrl_1.Item.BindFlag && m_leftItemCtrl_2.Item.BindFlag))
        {
            MessageBoxLogic.OpenOKCancelBox
                (
                StrDictionary.GetClientDictionaryString("#{1547}"),
                string.Empty,
                Continue,
                Cancle,
                NGUIText.Alignment.Center,
                -1,
                -1,
                StrDictionary.GetClientDictionaryString("#{1667056}"),
                StrDictionary.GetClientDictionaryString("#{1667062}")
                );
            return;
        }
        else
        {
            Continue();
        }
    }
    private void Continue()
    {
        // The request carries the recipe row's ID, not the result's item ID.
        CG_NewCompound_Ask askMsg = new CG_NewCompound_Ask();

        askMsg.ItemId = m_tgtItemCompoundBase.ID;
        askMsg.IsEquipCompound = false;

        NetworkSystem.Instance.SendMessage(askMsg);
    }
    private void Cancle()
    {
    }

    /// <summary>
    /// Finds the same last-expiring unexpired copy of the first material as SetRightInfo. If there
    /// is none, it returns without a box and nothing is sent.
    /// </summary>
    private void ShowConfirmPanel()
    {
        CItem item = null;
        for (int i = 0; i < m_backPack.ItemList.Count; i++)
        {
            if (m_backPack.ItemList[i].ItemId == m_tgtItemCompoundBase.RequireIDList[0])
            {
                if (item == null && m_backPack.ItemList[i].ActiveTime > ServerTimeHelper.CurServerTime)
                {
                    item = m_backPack.ItemList[i];
                }
                else if (item != null && item.ActiveTime < m_backPack.ItemList[i].ActiveTime)
                {
                    item = m_backPack.ItemList[i];
                }
            }
        }

        if (item == null)
        {
            return;
        }

        // ActiveTime and server time are scaled by 10000 into DateTime ticks, since one tick is
        // 100 nanoseconds. This treats both values as millisecond counts.
        long nTargetTime = (long)(item.ActiveTime * 10000);
        long nNowTimelong = (long)ServerTimeHelper.CurServerTime;
        DateTime d = new DateTime(nTargetTime);
        DateTime tonow = new DateTime(nNowTimelong * 10000);

        string target = "";
        // Only a future expiry fills the text; otherwise target stays empty.
        long diff = (long)(nTargetTime - nNowTimelong * 10000);
        if (diff > 0)
        {
            Debug.Log(diff.ToString());
            TimeSpan timeSpTarget = new TimeSpan(d.Ticks);
            TimeSpan timeSpNow = new TimeSpan(tonow.Ticks);

            TimeSpan timeSp = timeSpTarget.Subtract(timeSpNow).Duration();
            // Only the largest nonzero unit is shown. A gap of 2.5 hours has Days 0 and Hours 2,
            // so it shows 2 followed by the string of the Hours branch.
            if (timeSp.Days > 0)
            {
                target = timeSp.Days + StrDictionary.GetClientDictionaryString("#{1667001}");
            }
            else if (timeSp.Hours > 0)
            {
                target = timeSp.Hours + StrDictionary.GetClientDictionaryString("#{1667002}");
            }
            else if (timeSp.Minutes > 0)
            {
                target = timeSp.Minutes + StrDictionary.GetClientDictionaryString("#{1667003}");
            }
            else
            {
                target = timeSp.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }

        // OK sends the request through SrueOpen, and there is no cancel handler.
        MessageBoxLogic.OpenOKCancelBox(
            StrDictionary.GetClientDictionaryString("#{11665}", target),
            null,
            SrueOpen,
            null,
            null,
            null,
            NGUIText.Alignment.Left,
            -1,
            -1,
            StrDictionary.GetClientDictionaryString("#{1669104}"),
            StrDictionary.GetClientDictionaryString("#{1669105}")
            );
    }

    /// <summary>
    /// Sends the same request as Continue once the expiry confirmation is accepted.
    /// </summary>
    void SrueOpen(object param)
    {
        CG_NewCompound_Ask askMsg = new CG_NewCompound_Ask();

        askMsg.ItemId = m_tgtItemCompoundBase.ID;
        askMsg.IsEquipCompound = false;
        NetworkSystem.Instance.SendMessage(askMsg);
    }

    /// <summary>
    /// 合成成功
    /// </summary>
    /// <param name="vMsg"></param>
    private void UpdateCompoundResult(GC_NewCompound_Ret vMsg)
    {
        // On success, the effect is created under m_effectContainer in the COMPOUND_EFFECT_NAME
        // group. The right side is then refreshed so counts, binding and the shortage flag reflect
        // the consumed materials.
        if (vMsg.Result)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UIEffect/").Append(COMPOUND_EFFECT_NAME);
            EffectManager.Instance.CreateEffect(sb.ToString(), m_effectContainer, 0, COMPOUND_EFFECT_NAME);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22032);

            SetRightInfo(m_tgtItemCompoundBase);
        }
        else
        {
            MessageTipManager.ShowTips(1540);
        }
    }

    #endregion
    public override void Dispose()
    {
        // Drops the per-open handlers first, then the switch and close handlers that Awake
        // registered.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SwitchMenpiaoCompoundPanel, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CloseMenpiaoCompoundPanel, HandleOnDisable);
    }
}
