/*
 * Drives the dye palette for one avatar part. Init looks up the part's skin record and fetches its
 * AvatarPartUnit from the player's AvatarData, then refreshes the cost display, the saved-swatch
 * row and the palette tab. AvatarPart is the shared working state; the recommend and custom
 * palette components receive it through their Init calls and call back into SetPartColor,
 * SetColorLockText and UpdateCostItem here. Clicking a saved swatch writes SelectIndex and
 * ColorOpt on the part, repaints the model through FittingManager and syncs both palettes.
 * UpdateCostItem caches the material id and count that IsDyeItemEnough later checks against the
 * backpack.
 */
using UnityEngine;
using System;
using Games.Item;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using static Shark.GC_DispatchEventList;
using ixlavo.hotfix;

public class FittingDyeLogic : ComponentBase
{
    // 两个染色界面入口
    public FittingMainLogic FittingMainLogic;
    public AvatarCustomColor m_AvatarCustomColor;
    public AvatarRecommendColor m_AvatarRecommendColor;

    // 两个tab页面按钮
    public GameObject m_RecommendBtn;
    public GameObject m_CustomBtn;
    // 染色消耗
    public UIItemCtrl m_CostItem;
    public GameObject m_SavedContainer;

    // 待解锁文字提示
    public UILabel m_UnLockCondition;
    public GameObject m_UnLocked;

    public UILabel m_AvatarExp;

    // 染色材料id和数量
    public int m_nCostItemId = -1;
    /// <summary>
    /// Both cost fields use -1 for no material. UpdateCostItem resets them on every call and fills
    /// them only when the part has a pending color change, and IsDyeItemEnough reads them
    /// afterwards.
    /// </summary>
    int m_nCostItemCount = -1;
    // 当前选中的染色部位id
    int m_nSelectPartId = -1;

    /// <summary>
    /// Set by Init from AvatarData and read by the swatch, cost and palette code, which expect it
    /// to be assigned before they run.
    /// </summary>
    public AvatarPartUnit AvatarPart { get; set; }
    /// <summary>
    /// Reads through to the global player data pool on each access instead of caching it.
    /// </summary>
    AvatarData AvatarData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.AvatarData;
        }
    }

    public override void Awake()
    {
        // InitAttr must run first because it attaches the palette components that the tab buttons
        // later switch between.
        InitAttr();
        InitButton();
    }

    public override void Dispose()
    {
        m_AvatarCustomColor = null;
        m_AvatarRecommendColor = null;
        m_RecommendBtn = null;
        m_CustomBtn = null;
        m_CostItem = null;
        m_SavedContainer = null;
        m_UnLockCondition = null;
        m_UnLocked = null;
        m_AvatarExp = null;
    }

    void InitAttr()
    {
        // CheckAndAddComp attaches or reuses the palette component on the child object at this
        // path under the root.
        m_AvatarCustomColor = this.CheckAndAddComp<AvatarCustomColor>(rootTransform.Find("Palette/CustomColor").gameObject);
        m_AvatarRecommendColor = this.CheckAndAddComp<AvatarRecommendColor>(rootTransform.Find("Palette/RecommendColor").gameObject);

        m_RecommendBtn = rootTransform.Find("Palette/Tabs/RecommendBtn").gameObject;
        m_CustomBtn = rootTransform.Find("Palette/Tabs/CustomBtn").gameObject;
        m_CostItem = this.CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Palette/CostItem").gameObject);
        m_CostItem.SetDefaultButtonClick();
        m_SavedContainer = rootTransform.Find("SaveColors/Grid").gameObject;
        m_UnLockCondition = rootTransform.Find("Palette/RecommendColor/UnLockCondition").GetComponent<UILabel>();
        m_UnLocked = rootTransform.Find("Palette/RecommendColor/UnLocked").gameObject;
        m_AvatarExp = rootTransform.Find("Palette/AvatarExp").GetComponent<UILabel>();

        // Attaches an AvatarColorItem to each child of the saved-swatch grid so later loops can
        // fetch it through ComponetFactory. The number of save slots is the number of children in
        // the grid.
        for (int i = 0; i < m_SavedContainer.transform.childCount; i++)
        {
            Transform child = m_SavedContainer.transform.GetChild(i);
            this.CheckAndAddComp<AvatarColorItem>(child.gameObject);
        }
    }

    void InitButton()
    {
        // The first two buttons in the AttributeList are wired as the recommend tab and the custom
        // tab, so their order in that list matters.
        AttributeList att = rootObj.GetComponent<AttributeList>();
        EventDelegate.Add(att.m_lstUIButton[0].onClick, OnRecommendBtnClick);
        EventDelegate.Add(att.m_lstUIButton[1].onClick, OnCustomBtnClick);
    }

    #region 每一个部位保存的色票

    /*** 加载该部位已保存的色票
        当我滑动一个部位的时候就得加载改部位的色票
    */
    void InitSavedColors()
    {
        // The first pass blanks and deselects every slot. Slots beyond ColorList, or all slots
        // when AvatarPart is null, stay in that blank state.
        for (int i = 0; i < m_SavedContainer.transform.childCount; i++)
        {
            Transform child = m_SavedContainer.transform.GetChild(i);
            AvatarColorItem item = ComponetFactory.Inst.GetComponent<AvatarColorItem>(child.gameObject);
            if (item != null)
            {
                item.SetEmpty();
                item.SetSelect(false);
            }
        }

        if (AvatarPart != null)
        {
            for (int i = 0; i < m_SavedContainer.transform.childCount; i++)
            {
                AvatarColorItem item = ComponetFactory.Inst.GetComponent<AvatarColorItem>(m_SavedContainer.transform.GetChild(i).gameObject);
                if (item != null)
                {
                    // Assigning the handler, rather than adding it, leaves exactly one click
                    // handler per slot across repeated refreshes.
                    UIEventListener.Get(item.rootObj).onClick = OnSavedColorClick;
                    // Slot i shows ColorList[i]. If the grid has more children than ColorList has
                    // entries, the extra slots keep the blank state from the first pass.
                    if (i < AvatarPart.ColorList.Count)
                    {
                        GC_SearchFriend_Ret.SMDAvatarPartColor avatarPartColor = AvatarPart.ColorList[i];
                        // A ColorId of -1 marks an unused save slot, which is shown empty.
                        if (avatarPartColor.ColorId != -1)
                        {
                            // Id stores the list index so OnSavedColorClick and
                            // UpdateSavedColorSelect can map the slot back to ColorList and
                            // SelectIndex.
                            item.Id = i;
                            item.SetColor(avatarPartColor.Color);
                            item.HideLabel();
                            // 只有当前部位、当前已保存颜色、当前颜色没有要求要染色的时候选中色票（下标悬挂但是还没染色颜色要染色）
                            if (i == AvatarPart.SelectIndex && AvatarPart.ColorOpt != EColorOptType.ColorChanged)
                            {
                                item.SetSelect(true);
                            }
                            else
                            {
                                item.SetSelect(false);
                            }
                        }
                        else
                        {
                            item.SetEmpty();
                            item.SetSelect(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deselects every saved swatch on screen only. AvatarPart.SelectIndex is left unchanged.
    /// </summary>
    public void ClearColorSavedSelect()
    {
        for (int i = 0; i < m_SavedContainer.transform.childCount; i++)
        {
            Transform child = m_SavedContainer.transform.GetChild(i);
            AvatarColorItem item = ComponetFactory.Inst.GetComponent<AvatarColorItem>(child.gameObject);
            item.SetSelect(false);
        }
    }
    #endregion

    /// <summary>
    /// A color id of -1 hides both the unlocked mark and the unlock condition. Any other id shows
    /// exactly one of the two, and a locked color also gets its condition text from
    /// GetColorUnlockText.
    /// </summary>
    public void SetColorLockText(int nColorId)
    {
        if (nColorId == -1)
        {
            m_UnLocked.gameObject.SetActive(false);
            m_UnLockCondition.gameObject.SetActive(false);
        }
        else
        {
            if (FittingTool.CheckColorUnLocked(nColorId))
            {
                m_UnLocked.gameObject.SetActive(true);
                m_UnLockCondition.gameObject.SetActive(false);
            }
            else
            {
                m_UnLocked.gameObject.SetActive(false);
                m_UnLockCondition.gameObject.SetActive(true);
                m_UnLockCondition.text = GetColorUnlockText(nColorId);
            }
        }
    }

    /// <summary>
    /// Builds the unlock hint from the color record's LimitType and LimitValue. An unknown color
    /// id, an open type not handled below, or a missing referenced record all yield an empty
    /// string.
    /// </summary>
    string GetColorUnlockText(int nColorId)
    {
        Tab_PlayerSkinColor colorRecord = DataInstance<Tab_PlayerSkinColor>.Instance.GetDataById(nColorId);
        if (colorRecord != null)
        {
            EAvatarColorOpenType openType = (EAvatarColorOpenType)colorRecord.LimitType;
            switch (openType)
            {
                case EAvatarColorOpenType.Level:
                    {
                        return Utils.GetClientDictionaryString_WithNameSex("#{8805}", colorRecord.LimitValue);
                    }
                case EAvatarColorOpenType.Rank:
                    {
                        // LimitValue is split into LimitValue / 9 + 1 and LimitValue % 9 for the
                        // lookup. For example, 20 asks for (3, 2) and 9 asks for (2, 0).
                        Tab_AdvancedBase advancedBase = RealmData.GetAdvancedDataByLevel(colorRecord.LimitValue / 9 + 1, colorRecord.LimitValue % 9);
                        if (advancedBase != null)
                        {
                            return Utils.GetClientDictionaryString_WithNameSex("#{8806}", advancedBase.Name);
                        }
                        return string.Empty;
                    }
                case EAvatarColorOpenType.TaskOpt:
                    {
                        // For task-gated colors, LimitValue is a mission id and the hint names
                        // that mission.
                        Tab_MissionDictionary missionData = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(colorRecord.LimitValue);
                        if (missionData != null)
                        {
                            return Utils.GetClientDictionaryString_WithNameSex("#{8807}", missionData.MissionName);
                        }
                        return string.Empty;
                    }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Applies a saved swatch to the part. Ids outside ColorList and slots whose ColorId is -1 are
    /// ignored.
    /// </summary>
    public void OnSavedColorClick(GameObject go)
    {
        AvatarColorItem item = ComponetFactory.Inst.GetComponent<AvatarColorItem>(go);
        if (item != null)
        {
            if (item.Id < 0 || item.Id >= AvatarPart.ColorList.Count)
            {
                return;
            }
            GC_SearchFriend_Ret.SMDAvatarPartColor avatarPartColor = AvatarPart.ColorList[item.Id];
            if (avatarPartColor.ColorId != -1)
            {
                AvatarPart.SelectIndex = item.Id;
                // IndexChanged records that a saved color was chosen. UpdateCostItem charges only
                // for ColorChanged, so the cost is hidden afterwards, and InitSavedColors will
                // highlight this slot on the next refresh.
                AvatarPart.ColorOpt = EColorOptType.IndexChanged;
                UpdateSavedColorSelect();
                // The model is recolored and the custom palette is synced to the same color. The
                // recommend list then loses its selection, and the lock hint is hidden by passing
                // -1.
                SetPartColor(avatarPartColor.Color);
                m_AvatarCustomColor.OnColorChange(avatarPartColor.Color);
                m_AvatarRecommendColor.ClearSelect();
                SetColorLockText(-1);
                UpdateCostItem();
            }
        }
    }

    /// <summary>
    /// Highlights the slot whose Id equals AvatarPart.SelectIndex and clears the rest.
    /// </summary>
    void UpdateSavedColorSelect()
    {
        for (int i = 0; i < m_SavedContainer.transform.childCount; i++)
        {
            AvatarColorItem item = ComponetFactory.Inst.GetComponent<AvatarColorItem>(m_SavedContainer.transform.GetChild(i).gameObject);
            item.SetSelect(item.Id == AvatarPart.SelectIndex);
        }
    }

    public void OnRecommendBtnClick()
    {
        SetStatus(EPaletteStatus.Status_Recommend);
    }

    public void OnCustomBtnClick()
    {
        SetStatus(EPaletteStatus.Status_Custom);
    }

    /// <summary>
    /// The chosen tab is stored in FittingManager first, so Init can reopen the same tab when
    /// another part is loaded. Then one palette is shown, the other is hidden, and the shown
    /// palette receives AvatarPart.
    /// </summary>
    void SetStatus(EPaletteStatus ePaletteStatus)
    {
        Singleton<FittingManager>.Instance.CurrentPaletteStatus = ePaletteStatus;
        switch (ePaletteStatus)
        {
            case EPaletteStatus.Status_Recommend:
                {
                    SetBtnActive(m_RecommendBtn, true);
                    SetBtnActive(m_CustomBtn, false);
                    m_AvatarCustomColor.rootObj.SetActive(false);
                    m_AvatarRecommendColor.rootObj.SetActive(true);
                    // 还没保存，把内存结构赋给染色面板类，染色面板类控制推荐颜色列表
                    m_AvatarRecommendColor.Init(this, AvatarPart);
                }
                break;
            case EPaletteStatus.Status_Custom:
                {
                    SetBtnActive(m_RecommendBtn, false);
                    SetBtnActive(m_CustomBtn, true);
                    m_AvatarRecommendColor.rootObj.SetActive(false);
                    m_AvatarCustomColor.rootObj.SetActive(true);
                    // 还没保存，把内存结构赋给染色面板类，染色面板类控制自定义颜色列表
                    m_AvatarCustomColor.Init(this, AvatarPart);
                    // Switching to the custom tab clears any unlock hint left over from the
                    // recommend tab.
                    SetColorLockText(-1);
                }
                break;
        }
    }

    /// <summary>
    /// The tab highlight is the child named IsSelect under each button.
    /// </summary>
    void SetBtnActive(GameObject go, bool bIsActive)
    {
        go.transform.Find("IsSelect").gameObject.SetActive(bIsActive);
    }

    /// <summary>
    /// Writes the raw color value into AvatarPart and asks FittingManager to repaint the model.
    /// ColorId and ColorOpt are not touched here.
    /// </summary>
    public void SetPartColor(int nColor)
    {
        AvatarPart.Color = nColor;
        Singleton<FittingManager>.Instance.ChangeColor(false);
    }

    /// <summary>
    /// Recomputes the cost display from AvatarPart's current ColorId and ColorOpt.
    /// </summary>
    public void SetPartCost(int nColorId)
    {
        // 选的色票对应材料数量改变
        UpdateCostItem();
    }

    /// <summary>
    /// Clears the cached cost and hides the cost item and the experience label first. They stay
    /// hidden unless the part has a pending ColorChanged with a real ColorId whose record names a
    /// material. For example, CostItemID 5 with CostNum 3 shows item 5 with the owned count against
    /// a need of 3.
    /// </summary>
    public void UpdateCostItem()
    {
        m_nCostItemId = -1;
        m_nCostItemCount = -1;
        m_CostItem.rootObj.SetActive(false);
        m_AvatarExp.gameObject.SetActive(false);
        AvatarPartUnit avatarPart = AvatarPart;
        if (avatarPart.ColorOpt == EColorOptType.ColorChanged && avatarPart.ColorId != -1)
        {
            Tab_PlayerSkinColor colorRecord = DataInstance<Tab_PlayerSkinColor>.Instance.GetDataById(avatarPart.ColorId);
            if (colorRecord != null)
            {
                m_nCostItemId = colorRecord.CostItemID;
                m_nCostItemCount = colorRecord.CostNum;
                if (m_nCostItemId != -1)
                {
                    m_CostItem.rootObj.SetActive(true);
                    // Reuses the control's existing CItem when there is one, resetting it with
                    // CleanUp before setting the id and count.
                    CItem item = m_CostItem.Item;
                    if (item == null)
                    {
                        item = new CItem();
                    }
                    item.CleanUp();
                    item.ItemId = m_nCostItemId;
                    // ItemCount is set to how many the backpack holds, and the record's CostNum is
                    // passed as the needed count.
                    item.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.ItemId);
                    m_CostItem.SetNeedCount(m_nCostItemCount, true);
                    m_CostItem.ChangeItem(item);
                    m_CostItem.rootTransform.Find("Label").GetComponent<UILabel>().text = item.GetName();
                    // The experience label appears only when the record grants a positive amount,
                    // shown with a leading plus sign.
                    m_AvatarExp.gameObject.SetActive(colorRecord.AvatarExp > 0);
                    if (colorRecord.AvatarExp > 0)
                    {
                        UIManager.SetLabel(m_AvatarExp, "+" + colorRecord.AvatarExp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when no material is cached (-1). Otherwise it compares the live backpack count
    /// with the cached need; owning 2 against a need of 3 returns false. It relies on
    /// UpdateCostItem having run for the current part.
    /// </summary>
    public bool IsDyeItemEnough()
    {
        if (m_nCostItemId == -1)
        {
            return true;
        }
        return GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_nCostItemId) >= m_nCostItemCount;
    }

    public void OnResetClick()
    {
        AvatarData.Reset();
    }

    public void OnHelpBtnClick()
    {
        string info = StrDictionary.GetClientDictionaryString("#{8802}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{8803}"), info, NGUIText.Alignment.Left);
    }

    // vFittingNode.Id只是每个部位的Id
    public void Init(EDyeType eDyeType, FittingNode vFittingNode)
    { 
        // vFittingNode.Id selects the skin base record. If no record is found, nothing is
        // refreshed and the previous AvatarPart stays in place.
        Tab_PlayerSkinBase record = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(vFittingNode.Id);
        if (record != null)
        {
            // 选中的部位染色id
            m_nSelectPartId = record.PartColorIDList[(int)eDyeType];
            // 存储还是要用部位表的Id而不直接用vFittingNode.Id，因为多个部位表Id可能对应同一个部位Id
            AvatarData avatarData = GameManager.gameManager.PlayerDataPool.AvatarData;
            // The part unit is keyed by the record ID together with the part color id read from
            // PartColorIDList at the dye type's enum value.
            AvatarPart = avatarData.GetAvatarPartUnit(record.ID, m_nSelectPartId);
            // Refresh order: hide the lock hint, recompute the cost, rebuild the saved row, and
            // finally reopen the tab stored in FittingManager so the palette receives the new
            // AvatarPart.
            SetColorLockText(-1);
            UpdateCostItem();
            // 切换衣帽饰不用改变自定义染色选中还未确定染色的颜色色块所对应颜色的选择
            InitSavedColors();
            SetStatus(Singleton<FittingManager>.Instance.CurrentPaletteStatus);
        }
    }
}
