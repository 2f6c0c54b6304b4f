/*
 * Drives an item compound panel: a two-level scroll list of compound types and their levels, a
 * source/target item display, and buttons that ask the server to compound one item or all of them.
 * Awake reads the UI references and hooks enable/disable events, Init builds the type list once
 * and can preselect an entry handed over through InlayData, and clicks flow from
 * MainTableItemOnClick to FillSubGrid to SetSelctedItem. Throughout, a target id minus one is read
 * as the id of the source item it is made from. Server replies arrive as GameCompound events,
 * which refresh the counts and the level list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Games;
using Games.Item;
using Shark;
using UnityEngine;
using Utils = ixlavo.hotfix.Utils;

public class NormalCompoundPanel : ComponentBase
{
    #region 
    //左排目标物品
    private UIItemCtrl m_tgtItemCtrl; 
//碎片名称
    private UILabel m_tgtDiamondNameLabel;
//目标物品的容器
    private GameObject m_tgtContainer;
//遮罩
    private GameObject m_targetMask;
//粒子容器
    private GameObject m_effectContainer;
    private GameObject m_oneBtn;
//全部合成按钮(按钮被点击表示合成，无法选择合成个数)
    private GameObject m_allBtn;
    private UIScrollView m_newScrollView;
    private UIGrid m_mainGrid;
    private UIGrid m_subGrid;
//类型(剑气/鬼火...)Item
    private GameObject m_prfbDiamondTypeItem;
//Level (一级剑气/二级剑气..)
    private GameObject m_prfbLevelItem;
    private UIItemCtrl m_leftItemCtrl;
//物品在列表上时，显示的锁
    private GameObject m_leftLock;
//右边锁
    private GameObject m_rightLock;
    #endregion

    #region 
    /// <summary>
    /// Each effect name serves both as the tail of the "UIEffect/" resource path and as the group
    /// name that HandleOnDisable removes.
    /// </summary>
    private string COMPOUND_EFFECT_NAME = "BG_UI_baoshihecheng_new_01";
    private string BTN_EFFECT_NAME = "BG_UI_jinengshengji_anniu";
    /// <summary>
    /// 目标物品Id
    /// </summary>
    private int m_targetDiamondId;
    /// <summary>
    /// 源物品信息
    /// </summary>
    private Tab_CommonItem m_srcCommonItem;
    /// <summary>
    /// 目标物品信息
    /// </summary>
    private Tab_CommonItem m_tgtCommonItem;
    /// <summary>
    /// 目标物品合成的Type配置表数据
    /// </summary>
    private Tab_ItemCompoundBase m_tgtItemCompoundBase;
    // 当前客户端的背包数据。
    private CItemContainer m_backPack;
    /// <summary>
    /// Source and target compound state, kept in step by SetSelctedItem and read by the checks and
    /// the messages sent to the server.
    /// </summary>
    private Vector2 _initPanelClipOffset;
    private ScrollviewItemFit m_autoSelectItem;
    private Vector3 _scrollViewOrgPosit;
    // 合成一个的标志，为了和全部合成进行区分
    private bool m_isOnOneCompound = false;
    // 自动合成的配置数据
    private InlayData m_inlayData;
    #endregion

    #region ScrollView
    private bool m_isFilled = false;
    private DiamondTypeItem m_curMainTableItem;
    private DiamondLevelItem m_curSubTableItem;
    /// <summary>
    /// Vertical offset from a selected type button to the top of the level grid placed under it.
    /// </summary>
    private int m_yOffset = -31;
    /// <summary>
    /// Saved in Awake before the one-compound button is moved, so SetSelctedItem can put it back
    /// once the all-compound button is shown.
    /// </summary>
    private Vector3 m_oneCompoundOrgPos;
    private bool m_bIsInited = false;
    /// <summary>
    /// Compound types shown in the main grid; an entry's Index on its DiamondTypeItem is its
    /// position in this list.
    /// </summary>
    private List<Tab_ItemCompoundType> m_itemCompoundTypeList;
    #endregion

    public override void Awake()
    {
        // SetAttributes must run first, because every statement below reads the references it
        // fills.
        SetAttributes();
        m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
        m_autoSelectItem = null;
        m_isOnOneCompound = false;
        m_oneCompoundOrgPos = m_oneBtn.transform.localPosition;
        // Until an entry is chosen only the one-compound button shows, so it is centred
        // horizontally under the target container.
        m_oneBtn.transform.localPosition = new Vector3(m_tgtContainer.transform.localPosition.x, m_oneBtn.transform.localPosition.y);
        m_allBtn.SetActive(false);
        m_isFilled = false;
        m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;
        m_targetMask.SetActive(false);
        // Calling the handler directly registers the compound and item-switch listeners at once;
        // the two registrations below repeat that each time this panel's root is enabled or
        // disabled.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnUIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnUIDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Mirrors Awake: drops the compound listeners and effects, then the enable/disable hooks
        // themselves.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnUIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnUIDisable, HandleOnDisable);
    }

    #region Init
    private void SetAttributes()
    {
        // Reads widgets by fixed position in the AttributeList, so slots 0 to 15 must stay in this
        // order in the prefab; slot 15 is a quality effect shared by both item controls.
        AttributeList comAttrList = rootObj.GetComponent<AttributeList>();
        m_tgtItemCtrl = CheckAndAddComp<UIItemCtrl>(comAttrList.m_lstGameObj[0]);
        m_tgtItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_tgtItemCtrl.BtnOnClick));
        m_tgtDiamondNameLabel = comAttrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_tgtContainer = comAttrList.m_lstGameObj[2];
        m_targetMask = comAttrList.m_lstGameObj[3];
        m_effectContainer = comAttrList.m_lstGameObj[4];
        m_oneBtn = comAttrList.m_lstGameObj[5];
        m_allBtn = comAttrList.m_lstGameObj[6];
        m_newScrollView = comAttrList.m_lstGameObj[7].GetComponent<UIScrollView>();
        m_mainGrid = comAttrList.m_lstGameObj[8].GetComponent<UIGrid>();
        m_subGrid = comAttrList.m_lstGameObj[9].GetComponent<UIGrid>();
        m_prfbDiamondTypeItem = comAttrList.m_lstGameObj[10];
        m_prfbLevelItem = comAttrList.m_lstGameObj[11];
        m_leftItemCtrl = CheckAndAddComp<UIItemCtrl>(comAttrList.m_lstGameObj[12]);
        m_leftItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_leftItemCtrl.BtnOnClick));
        m_leftLock = comAttrList.m_lstGameObj[13];
        m_rightLock = comAttrList.m_lstGameObj[14];
        m_tgtItemCtrl.SetQualityEffect(comAttrList.m_lstGameObj[15]);
        m_leftItemCtrl.SetQualityEffect(comAttrList.m_lstGameObj[15]);
        m_oneBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OneCompoundBtnOnClick));
        m_allBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(AllCompoundBtnOnClick));
        // The two templates are cloned for every list row; the clones get their DiamondTypeItem
        // and DiamondLevelItem components through CheckAndAddComp when built.
        CheckAndAddComp<DiamondTypeItem>(m_prfbDiamondTypeItem);
        CheckAndAddComp<DiamondLevelItem>(m_prfbLevelItem);
    }
  
    /// <summary>
    /// 初始化，创建List的Item排版，并且添加Item监听事件
    /// </summary>
    public void Init()
    {
        // The type buttons are built only on the first call, while the pending-selection check
        // runs on every call.
        if (!m_bIsInited)
        {
            m_bIsInited = true;
            InitScrollView();
        }
        CheckSelectItem();
    }
    private void CheckSelectItem()
    {
        // A pending id of -1 means nothing to preselect; the id is reset to -1 at once, so each
        // handed-over request is acted on a single time.
        if (m_inlayData.CurrentItemId != -1)
        {
            int id = m_inlayData.CurrentItemId;
            m_inlayData.CurrentItemId = -1;
            var itemCompoundType = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
            // When no compound entry exists for an id ending in 1, the next id is tried: 3001
            // falls back to 3002; if that is missing too, the first type button is opened instead.
            if (itemCompoundType == null && id % 10 == 1)
            {
                itemCompoundType = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id + 1);
                if (itemCompoundType == null)
                {
                    AddAndProcessCoroutine(DelayToSelect(m_mainGrid.transform.GetChild(0).gameObject));
                    return;
                }
            }
            if (itemCompoundType == null)
                return;
            DiamondTypeItem compoundItem;
            int MainCnt = m_mainGrid.transform.childCount;
            // Opens each type button whose compound type matches the entry's Type, through a
            // delayed coroutine.
            for (int i = 0; i < MainCnt; i++)
            {
                compoundItem = CheckAndAddComp<DiamondTypeItem>(m_mainGrid.transform.GetChild(i).gameObject);
                if (itemCompoundType.Type == compoundItem.m_itemCompoundType.ID)
                {
                    AddAndProcessCoroutine(DelayToSelect(compoundItem.rootObj));

                }
            }
        }
    }

    private IEnumerator DelayToSelect(GameObject vGo)
    {
        // In a Unity coroutine, yielding a plain number waits one frame; the simulated clicks then
        // open the type and pick the first level, which FillSubGrid has just built.
        yield return 3;
        MainTableItemOnClick(vGo);
        SubTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);
    }

    private List<Tab_ItemCompoundType> GetDiamondCompoundTypeList()
    {
        // Only compound types whose Page equals 2 are listed, in the order the data dictionary
        // enumerates them.
        Dictionary<int, Tab_ItemCompoundType> typeTable = DataInstance<Tab_ItemCompoundType>.Instance.GetData();
        List<Tab_ItemCompoundType> itemCompoundTypeList = new List<Tab_ItemCompoundType>();
        foreach (var vItem in typeTable)
        {
            if (vItem.Value.Page == 2)
                itemCompoundTypeList.Add(vItem.Value);
        }
        return itemCompoundTypeList;
    }
    // 更新界面。
    private void InitScrollView()
    {
        // 设置主表格和子表格的初始值
        m_curMainTableItem = null;
        m_curSubTableItem = null;
        // 更新主表格上的按钮
        m_itemCompoundTypeList = GetDiamondCompoundTypeList();
        int itemCount = m_itemCompoundTypeList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            GameObject goDiamondTypeItemIns = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbDiamondTypeItem, true);
            goDiamondTypeItemIns.SetActive(true);
            DiamondTypeItem comp = CheckAndAddComp<DiamondTypeItem>(goDiamondTypeItemIns);
            comp.Index = i;
            comp.m_itemCompoundType = m_itemCompoundTypeList[i];
            comp.m_nameLabel.text = m_itemCompoundTypeList[i].Name;
            // 点击作用到主表格
            UIEventListener.Get(goDiamondTypeItemIns).onClick = MainTableItemOnClick;
        }
        
        // Lays the type buttons out before any level grid is inserted between them.
        m_mainGrid.Reposition();
    }
    private void MainTableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
            return;

        // Three cases: clicking the open type collapses it, clicking the current but collapsed
        // type reopens it without rebuilding the levels, and any other type becomes the current
        // one and gets a new level list.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (m_curMainTableItem != null && m_curMainTableItem.Selected &&
            m_curMainTableItem.rootObj == vGo) // 同一个物品
        {
            m_curMainTableItem.Selected = false;
            // Hiding the level grid and repositioning the main grid undoes the downward shift of
            // the buttons below.
            m_subGrid.gameObject.SetActive(false);
            m_mainGrid.Reposition();
            return;
        }
        else if (m_curMainTableItem != null && m_curMainTableItem.rootObj == vGo)
        {
            // 只有折叠情况下才会出现这个情况
            m_curMainTableItem.Selected = true;
            m_subGrid.gameObject.SetActive(true);
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
            return;
        }
        else
        {
            if (m_curMainTableItem != null)
                m_curMainTableItem.Selected = false;
            m_curMainTableItem = CheckAndAddComp<DiamondTypeItem>(vGo);
            m_curMainTableItem.Selected = true;
            m_subGrid.gameObject.SetActive(true);
            m_mainGrid.Reposition();
            // 设置位置，因为button是透明的
            m_subGrid.transform.localPosition = m_curMainTableItem.rootTransform.localPosition + new Vector3(0, m_yOffset);
            // 点击的信息，这里为了保证主按钮以下的按钮
            var diamondArray = GetDiamondList();
            FillSubGrid(diamondArray, true);
        }
    }
    /// <summary>
    ///  筛选出可以进行合成的钻石，并且返回
    /// </summary>
    /// <returns></returns>
    private List<int> GetDiamondList()
    {
        // An empty list comes back when no type is open.
        List<int> retList = new List<int>();
        if (m_curMainTableItem == null)
            return retList;
        int diamondId;
        Tab_CommonItem diamondItem;
        Tab_ItemCompoundBase itemCompoundBase;
        for (int i = 0; i < m_curMainTableItem.m_itemCompoundType.CompoundIDList.Count; i++)
        {
            diamondId = m_curMainTableItem.m_itemCompoundType.CompoundIDList[i];
            // -1 ends the id list early; entries after it are ignored.
            if (diamondId == -1) break;

            // The first four levels are always listed; from the fifth on, a level appears only if
            // the backpack holds enough of its source, e.g. id 5005 is shown when the count of
            // 5004 reaches its first RequireNumList value.
            if (i < 4)
                retList.Add(diamondId);
            else
            {
                // Source of a level is looked up by id minus one, the same convention
                // SetSelctedItem uses.
                diamondItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(diamondId - 1);
                int diamondCount = m_backPack.GetItemCountByDataId(diamondItem.Id);
                itemCompoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(diamondId);
                if (diamondCount >= itemCompoundBase.RequireNumList[0])
                    retList.Add(diamondId);
            }
        }
        return retList;
    }
    private void FillSubGrid(List<int> lstDiamond, bool bIsMainBtnOnClick)
    {
        // 先清除子表格上的按钮
        NGUITools.DestroyChildren(m_subGrid.transform);

        // 更新按钮信息
        for (int i = 0; i < lstDiamond.Count; i++)
        {
            Tab_ItemCompoundBase vICB = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(lstDiamond[i]);
            GameObject DiamondLevelItemInsObj = NGUITools.AddChild(m_subGrid.gameObject, m_prfbLevelItem, true);
            DiamondLevelItemInsObj.SetActive(true);
            UIEventListener.Get(DiamondLevelItemInsObj).onClick = SubTableItemOnClick;
            DiamondLevelItem vSubItem = CheckAndAddComp<DiamondLevelItem>(DiamondLevelItemInsObj);
            vSubItem.DiamondId = vICB.ID;
            Tab_CommonItem srcCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(vICB.ID);
            vSubItem.m_comItem = srcCommonItem;
            vSubItem.m_itemCompoundBase = vICB;
            vSubItem.Selected = false;
            // 显示上次选择的钻石并且显示和设置背包中钻石数量及合成钻石数量
            if (m_srcCommonItem != null && vSubItem.DiamondId == m_tgtCommonItem.Id)
                SetSelctedItem(DiamondLevelItemInsObj);
            // 更新名字
            vSubItem.SetName(srcCommonItem.Name);
        }
        m_subGrid.Reposition();
        // 主按钮点击的时候，处理子选项的信息
        if (bIsMainBtnOnClick && m_subGrid.transform.childCount > 0)
            SubTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);

        // 如果主处于选中，在重绘时，再次修正位置
        // 修正完分别设置对应按钮的位置
        if (m_curMainTableItem.Selected)
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);

    }
    private void ClearExceedItems()
    {
        NGUITools.DestroyChildren(m_subGrid.transform);
    }

    private void ShiftMainDiamondTypeItemPosit(DiamondTypeItem vDiamondTypeItem, bool bExpand)
    {
        // Both grids are laid out first, so the shift below starts from the grid's own positions
        // each time and never accumulates.
        m_subGrid.Reposition();
        m_mainGrid.Reposition();
        // 位移目标转变为未来之后的按钮保持以前的相对值
        if (bExpand)
        {
            // Every main button after the current one moves down by the level grid's height plus
            // one unit: 3 levels with cellHeight 40 give a shift of -121. The loop reads
            // m_curMainTableItem's Index, and nothing moves when bExpand is false.
            for (int i = m_curMainTableItem.Index + 1; i < m_mainGrid.transform.childCount; i++)
            {
                m_mainGrid.transform.GetChild(i).localPosition += new Vector3(0, -1 * m_subGrid.transform.childCount * m_subGrid.cellHeight - 1);
            }
        }
    }

    private void SubTableItemOnClick(GameObject vGo)
    {
        // Clicking the selected level again does nothing, so the sound and refresh are skipped.
        if (m_curSubTableItem != null && m_curSubTableItem.Selected &&
            m_curSubTableItem.rootObj == vGo)
            return;  // 同一个物品

        if (m_curSubTableItem != null && m_curSubTableItem.Selected)
        {
            m_curSubTableItem.Selected = false;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        SetSelctedItem(vGo);
    }
    private void SetSelctedItem(GameObject vGo)
    {
        // Selecting a level sets both item views, shows the all-compound button and broadcasts the
        // target id.
        m_curSubTableItem = CheckAndAddComp<DiamondLevelItem>(vGo);
        m_curSubTableItem.Selected = true;
        // 钻石数量设置
        Tab_CommonItem srcCi = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_curSubTableItem.DiamondId - 1);
        int hasCount = m_backPack.GetItemCountByDataId(srcCi.Id);
        // 钻石设置
        SetTargetDiamond(m_curSubTableItem.m_comItem);
        SetSourceDiamond(srcCi, m_tgtItemCompoundBase, hasCount);
        // The first selection shows the all-compound button and moves the one-compound button back
        // from its centred spot.
        if (!m_allBtn.activeSelf)
        {
            m_allBtn.SetActive(true);
            m_oneBtn.transform.localPosition = m_oneCompoundOrgPos;
        }
        CEventManager.Instance.FireEvent<int>(EEventType.UpdateInlayUIData, m_curSubTableItem.DiamondId);
    }

    private void SetSourceDiamond(Tab_CommonItem ci, Tab_ItemCompoundBase vItemCompoundBase, int hasCount)
    {
        m_srcCommonItem = ci;
        // A fresh CItem with only the data id set is enough for the control to show the item.
        CItem item = new CItem();
        item.ItemId = ci.Id;
        m_leftItemCtrl.ChangeItem(item);
        m_leftItemCtrl.SetShowGetWay(false);
        // The count label compares the owned count with the first entry of RequireNumList.
        UIManager.SetItemNumLabelByTowColor(m_leftItemCtrl.m_ItemCount, hasCount, vItemCompoundBase.RequireNumList[0]);
        m_leftLock.SetActive(false);
    }

    private void SetTargetDiamond(Tab_CommonItem ci)
    {
        m_tgtCommonItem = ci;
        // A null target hides the container and leaves m_tgtItemCompoundBase as it was.
        m_tgtContainer.SetActive(m_tgtCommonItem != null);
        if (m_tgtCommonItem != null)
        {
            m_tgtItemCompoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(m_tgtCommonItem.Id);
            CItem item = new CItem();
            item.ItemId = ci.Id;
            m_tgtItemCtrl.ChangeItem(item);
            m_tgtItemCtrl.SetShowGetWay(false);
        }
    }
    #endregion

    #region 合成操作
    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(66);
    }
    private int GetBindDiamondCount()
    {
        return m_backPack.GetBindItemCountByDataId(m_srcCommonItem.Id);
    }
    private int GetUnBindDiamondCount()
    {
        return m_backPack.GetUnBindItemCountByDataId(m_srcCommonItem.Id);
    }
    private bool CheckCondiction(bool bIsAllCompound)
    {
        // Checks run in order and stop at the first failure with its own tip: no source chosen, no
        // free backpack space, no target or compound data, then too few source items.
        if (m_srcCommonItem == null)
        {
            MessageTipManager.ShowTips(1537);
            return false;
        }
        if (m_backPack.GetCanContainerSize() <= 0)
        {
            MessageTipManager.ShowTips(1512);
            return false;
        }
        if (m_tgtCommonItem == null || m_tgtItemCompoundBase == null)
        {
            MessageTipManager.ShowTips(1522);
            return false;
        }
        if (m_backPack.GetItemCountByDataId(m_srcCommonItem.Id) < m_tgtItemCompoundBase.RequireNumList[0])
        {
            MessageTipManager.ShowTips(1511);
            return false;
        }
        return true;
    }

    public void OneCompoundBtnOnClick()
    {
        // The checks run here and again in ConfirmCuiLian, because the backpack can change while
        // the confirmation box is open.
        m_isOnOneCompound = true;
        // 合元检测
        if (!CheckCondiction(false))
            return;
        // While DiamondCompoundConfirmPanel is false an option box asks first; its option value is
        // passed to ConfirmCuiLian, which stores it in that flag.
        if (GameManager.gameManager.DiamondCompoundConfirmPanel == false)
        {
            var message = StrDictionary.GetClientDictionaryString("#{4605}");
            var diag = Utils.GetClientDictionaryString_WithNameSex("#{11415}");
            MessageBoxLogic.OpenOptionOkCancelBox(message, null, ConfirmCuiLian,
                null, diag, NGUIText.Alignment.Center, -1, -1, null, null);
        }
        else
        {
            ConfirmCuiLian(null);
        }
    }

    private void ConfirmCuiLian(System.Object parm)
    {
        // A null parameter means the call came straight from the button, and the stored preference
        // stays unchanged.
        if (parm != null)
        {
            bool NoPromt = System.Convert.ToBoolean(parm);
            GameManager.gameManager.DiamondCompoundConfirmPanel = NoPromt;
        }
        m_isOnOneCompound = true;
        // 合元检测
        if (!CheckCondiction(false))
            return;
        int bindDiamondCount = GetBindDiamondCount();
        int unBindDiamondCount = GetUnBindDiamondCount();
        // With enough bound items, or with neither the bound nor the unbound count alone reaching
        // the requirement, a second box asks first; only enough unbound items send the request at
        // once.
        if (bindDiamondCount >= m_tgtItemCompoundBase.RequireNumList[0])
            AskConfirmOneCompound();
        else if (unBindDiamondCount >= m_tgtItemCompoundBase.RequireNumList[0])
            ContinueOneCompound();
        else
            AskConfirmOneCompound();
    }

    private void AskConfirmAllCompound()
    {
        MessageBoxLogic.CloseBox();
        MessageBoxLogic.OpenOKCancelBox(
            StrDictionary.GetClientDictionaryString("#{1547}"), string.Empty,
            ContinueAllCompound, CancleOneCompound, NGUIText.Alignment.Center, -1, -1,
            StrDictionary.GetClientDictionaryString("#{1667056}"), StrDictionary.GetClientDictionaryString("#{1667062}"));
    }

    private void ContinueAllCompound()
    {
        // The request carries the target compound entry's ID; IsAllCompound true asks the server
        // to compound as many as possible.
        var bMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask();
        bMsg.ItemId = m_tgtItemCompoundBase.ID;
        bMsg.IsAllCompound = true;
        bMsg.IsEquipCompound = false;
        NetworkSystem.Instance.SendMessage(bMsg);
        // The button effect uses its name as the group, so HandleOnDisable can remove it.
        StringBuilder sbEffectName = new StringBuilder();
        sbEffectName.Append("UIEffect/").Append(BTN_EFFECT_NAME);
        EffectManager.Instance.CreateEffect(sbEffectName.ToString(), m_allBtn.gameObject,
            0, BTN_EFFECT_NAME, 1000);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22032);
    }

    private void CancleAllCompound()
    {

    }

    private void AskConfirmOneCompound()
    {
        MessageBoxLogic.CloseBox();
        MessageBoxLogic.OpenOKCancelBox(
            StrDictionary.GetClientDictionaryString("#{1547}"), string.Empty,
            ContinueOneCompound, CancleOneCompound, NGUIText.Alignment.Center, -1, -1,
            StrDictionary.GetClientDictionaryString("#{1667056}"), StrDictionary.GetClientDictionaryString("#{1667062}"));
    }

    private void ContinueOneCompound()
    {
        // Same request as the all-compound one, with IsAllCompound false for a single item.
        var bMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask();
        bMsg.ItemId = m_tgtItemCompoundBase.ID;
        bMsg.IsAllCompound = false;
        bMsg.IsEquipCompound = false;
        NetworkSystem.Instance.SendMessage(bMsg);
        StringBuilder sbEffectName = new StringBuilder();
        sbEffectName.Append("UIEffect/").Append(BTN_EFFECT_NAME);
        EffectManager.Instance.CreateEffect(sbEffectName.ToString(), m_oneBtn.gameObject, 
            0, BTN_EFFECT_NAME, 1000);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22032);
    }

    private void CancleOneCompound()
    {

    }

    public void AllCompoundBtnOnClick()
    {
        // Same flow as the one-compound button, with ConfirmCuiLianAll as the callback.
        m_isOnOneCompound = false;
        // 合元检测
        if (!CheckCondiction(true))
            return;

        if (GameManager.gameManager.DiamondCompoundConfirmPanel == false)
        {
            var message = StrDictionary.GetClientDictionaryString("#{4605}");
            var diag = Utils.GetClientDictionaryString_WithNameSex("#{11415}");
            MessageBoxLogic.OpenOptionOkCancelBox(message, null, ConfirmCuiLianAll,
                null, diag, NGUIText.Alignment.Center, -1, -1, null, null);
        }
        else
        {
            ConfirmCuiLianAll(null);
        }
    }

    private void ConfirmCuiLianAll(System.Object parm)
    {
        if (parm != null)
        {
            bool NoPromt = System.Convert.ToBoolean(parm);
            GameManager.gameManager.DiamondCompoundConfirmPanel = NoPromt;
        }
        m_isOnOneCompound = false;
        if (!CheckCondiction(true))
            return;
        int bindDiamondCount = GetBindDiamondCount();
        int unBindDiamondCount = GetUnBindDiamondCount();

        // Splits each pool into full batches and leftovers. With a requirement of 3, bound 1 and
        // unbound 7 give 0 and 1 bound, 2 and 1 unbound; leftovers total 2 < 3, so the request
        // goes without asking. Bound 2 gives leftovers of 3, which triggers the box.
        int bindComposeCount = bindDiamondCount / m_tgtItemCompoundBase.RequireNumList[0];
        int bindDirtyCount = bindDiamondCount % m_tgtItemCompoundBase.RequireNumList[0];

        int unBindComposeCount = unBindDiamondCount / m_tgtItemCompoundBase.RequireNumList[0];
        int unBindDirtyCount = unBindDiamondCount % m_tgtItemCompoundBase.RequireNumList[0];

        // The request is sent without a box only when no full batch comes from bound items and the
        // leftovers of both pools can't make another batch.
        if (bindComposeCount <= 0 && unBindComposeCount > 0 &&
            bindDirtyCount + unBindDirtyCount < m_tgtItemCompoundBase.RequireNumList[0])
            ContinueAllCompound();
        else
            AskConfirmAllCompound();
    }
    private void SetSelectedSourceDiamond()
    {
        // Reselecting the current level reloads its counts from the backpack.
        if (m_curSubTableItem == null)
            return;
        SetSelctedItem(m_curSubTableItem.rootObj);
    }
    #endregion


    #region UpdateData
    // 更新自动合成的信息
    private void UpdateNormalCompoundInfo(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret vMsg)
    {
        // A failed result changes nothing; success refreshes the counts, plays the compound effect
        // and rebuilds the levels without moving the selection.
        if (vMsg.Result)
        {
            SetSelectedSourceDiamond();
            // 播放成功合成的粒子
            StringBuilder sbEffectName = new StringBuilder();
            sbEffectName.Append("UIEffect/").Append(COMPOUND_EFFECT_NAME);
            EffectManager.Instance.CreateEffect(sbEffectName.ToString(), m_effectContainer,
                0, COMPOUND_EFFECT_NAME, 2000);
            // 如果成功了，那么就不清除数据，而是刷新
            List<int> diamondList = GetDiamondList();
            FillSubGrid(diamondList, false);
        }
    }

    /// <summary>
    /// Refreshes both item views for the current level after an item switch, without selecting it
    /// again or broadcasting.
    /// </summary>
    private void UpdateItem()
    {
        if (m_curSubTableItem == null)
            return;
        // 钻石数量设置
        Tab_CommonItem srcCi = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_curSubTableItem.DiamondId - 1);
        int hasCount = m_backPack.GetItemCountByDataId(srcCi.Id);
        // 钻石设置
        SetTargetDiamond(m_curSubTableItem.m_comItem);
        SetSourceDiamond(srcCi, m_tgtItemCompoundBase, hasCount);
    }
    #endregion

    #region private
    private void HandleOnEnable(string str)
    {
        // Enable and disable events carry a UI name; only those for this panel's root are handled.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.GameCompound, UpdateNormalCompoundInfo);
        CEventManager.Instance.RegisterEvent(EEventType.SwitchItem, UpdateItem);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.GameCompound, UpdateNormalCompoundInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.SwitchItem, UpdateItem);

        // Removes any compound or button effects still playing when the panel goes away.
        EffectManager.Instance.RemoveByGroupName(COMPOUND_EFFECT_NAME);
        EffectManager.Instance.RemoveByGroupName(BTN_EFFECT_NAME);
    }

    #endregion

}
