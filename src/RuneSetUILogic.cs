/*
 * Drives the rune equipment screen: eight equip slots, a right-hand detail panel for the selected
 * slot, a pop-up bag list for choosing a rune, and a catalogue panel that groups runes by the
 * tower that unlocks them. Awake binds every widget from the AttributeList by fixed index, wires
 * the buttons, builds the slots and catalogue once, then calls HandleOnEnable to register event
 * handlers and draw the right panel. Equip and level-up clicks only send CG_EquipRune_Ask or
 * CG_LevelUpRune_Ask; the screen is redrawn later, when the OnEquip or OnLevelUp event arrives
 * with a slot index. CurSelectIndex is the shared state: it picks what the right panel shows,
 * which slot a bag rune is sent to, and how the bag is sorted.
 */
using Games.GlobeDefine;
using Games.Item;
using Shark;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SMDRuneDataUnit = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit;
using CG_EquipRune_Ask = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipRune_Ask;
using CG_LevelUpRune_Ask = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpRune_Ask;

/// <summary>
/// 符文界面
/// </summary>
internal class RuneSetUILogic : ComponentBase
{
    /// <summary>
    /// Fetched from the player data pool on every access rather than cached, so each redraw reads
    /// whatever the latest server responses stored there.
    /// </summary>
    RuneData RuneData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.RuneData;
        }
    }

    //UIComponent
    private Transform[] RuneEquipList = new Transform[8];
    /// <summary>
    /// This field and the widget fields after it are filled by InitBind from fixed positions in the
    /// AttributeList object list, so those positions must match the prefab's order.
    /// </summary>
    private UILabel UnLockDesc;
    private GameObject RuneNonePanel;
    private UILabel NoneDesc;
    private GameObject RuneEmptyPanel;
    private UILabel EmptyDesc;
    private GameObject[] RuneEffect = new GameObject[0];
    private GameObject RuneLevelUpPanel;
    private UIItemCtrl RuneItemCtrl;
    private UILabel RuneName;
    private UILabel[] RuneAttrId = new UILabel[2];
    private Transform[] RuneLevelUp = new Transform[2];
    private UIButton LevelUpBtn;
    private UILabel NeedExp;
    private GameObject LevelUpPanel;
    private GameObject MaxLevelPanel;
    private GameObject RuneBagPanel;
    private UIGrid RuneItemList;
    private GameObject RuneItemPrefab;
    private UIScrollView RuneBagScrollView;
    private UILabel BagSize;
    private GameObject RuneAllPanel;
    private UITable RuneAllList;
    private GameObject RuneAllItemPrefab;
    private UIScrollView RuneAllScrollView;
    private GameObject LevelUpRedPoint;
    private GameObject LevelUpEffectPrefab;
    private Transform LevelUpEffectRoot;
    private GameObject AllUnlockEffectPrefab;
    private Transform AllUnlockEffectRoot;


    /// <summary>
    /// Selected equip slot, 0 to 7, or -1 for none; InitRightPanel treats any value outside the
    /// slot range as no selection and shows the none panel.
    /// </summary>
    private int CurSelectIndex = -1;
    /// <summary>
    /// Created once in Awake under LevelUpEffectRoot; OnLevelUp replays it by switching it off and
    /// on again.
    /// </summary>
    private GameObject LevelUpEffect;
    /// <summary>
    /// Shown whenever RuneData.IsAllUnLock() is true; set in Awake and refreshed by UpdateRedPoint.
    /// </summary>
    private GameObject AllUnlockEffect;


    private AttributeList m_attrlist;
    /// <summary>
    /// Order matters: widgets must be bound before clicks are wired, slots are renamed to their
    /// indices before any slot click can be parsed, and both effect instances must exist before
    /// HandleOnEnable, because its UpdateRedPoint call toggles AllUnlockEffect.
    /// </summary>
    public override void Awake()
    {
        // Recreating the arrays gives fresh storage even if Dispose had set these fields to null;
        // the sizes fix eight slots and two attribute rows.
        RuneEquipList = new Transform[8];
        RuneEffect = new GameObject[0];
        RuneAttrId = new UILabel[2];
        RuneLevelUp = new Transform[2];
        InitBind();
        InitClick();
        CurSelectIndex = -1;

        // Besides drawing each slot, this renames the slot objects "0" to "7", which
        // OnRuneUnitBtnClick parses to find the clicked slot.
        InitRuneEquipList();
        InitRuneAllPanel();
        UpdateUnLockDesc();

        // Starts hidden; it is only shown when a level-up event arrives.
        LevelUpEffect = Object.Instantiate(LevelUpEffectPrefab, LevelUpEffectRoot);
        LevelUpEffect.SetActive(false);

        AllUnlockEffect = Object.Instantiate(AllUnlockEffectPrefab, AllUnlockEffectRoot);
        AllUnlockEffect.SetActive(RuneData.IsAllUnLock());

        // Both hint labels take fixed dictionary text once here and are not rewritten later.
        UIManager.SetLabel(NoneDesc, ChatTool.SetTextColor("[A7B4CEFF]",
            StrDictionary.GetClientDictionaryString("#{4911}")));
        UIManager.SetLabel(EmptyDesc, ChatTool.SetTextColor("[A7B4CEFF]",
            StrDictionary.GetClientDictionaryString("#{4912}")));

        // Passing this root's own name satisfies the name check in HandleOnEnable; CurSelectIndex
        // is still -1, so the right panel opens on the none panel.
        HandleOnEnable(this.rootObj.name);
        // Called directly so the catalogue panel starts hidden when the screen opens.
        Start();
    }
    void Start()
    {
        RuneAllPanel.SetActive(false);
    }

    /// <summary>
    /// Waits until the end of the current frame, then activates every entry of RuneEffect; as a
    /// coroutine it only runs when started through StartCoroutine.
    /// </summary>
    IEnumerator ShowEffect()
    {
        yield return new WaitForEndOfFrame();
        for(int i = 0; i < RuneEffect.Length;++i)
        {
            RuneEffect[i].SetActive(true);
        }
    }
    /// <summary>
    /// Returns unless the passed name passes IsEqualObjName. It registers four handlers that
    /// HandleOnDisable removes again, so the two lists must stay matched or a handler can fire on a
    /// disposed screen.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        InitRightPanel();
        UpdateRedPoint();

        // Level-up and equip events carry the affected slot index, which OnLevelUp and OnEquip
        // range-check.
        CEventManager.Instance.RegisterEvent<int>(EEventType.EID_UI_ButtonRune_LevelUp, OnLevelUp);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EID_UI_ButtonRune_Equip, OnEquip);
        CEventManager.Instance.RegisterEvent(EEventType.EID_GC_RSP_REQUEST_RUNE_DATA, UpdateRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.EID_UICLOSE_CHANGE_SHADER_EVENT, ChangeShader);
        // Adds this screen to UIManager's cached UI info each time the handlers are registered.
        UIManager.AddCacheUIInfo(UIInfo.RuneSet_UI);
    }
    /// <summary>
    /// Mirror of HandleOnEnable with the same name check; it also hides the level-up effect.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EID_UI_ButtonRune_LevelUp, OnLevelUp);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EID_UI_ButtonRune_Equip, OnEquip);
        CEventManager.Instance.UnRegisterEvent(EEventType.EID_GC_RSP_REQUEST_RUNE_DATA, UpdateRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.EID_UICLOSE_CHANGE_SHADER_EVENT, ChangeShader);
        LevelUpEffect.gameObject.SetActive(false);
    }
    /// <summary>
    /// Buttons 0 to 7 are the slots, all routed to one handler that tells them apart by object
    /// name; buttons 9, 11 and 12 all open the bag.
    /// </summary>
    private void InitClick()
    {
        for (int i = 0; i < 8; ++i)
        {
            UIEventListener.Get(GetAttrList().m_lstUIButton[i].gameObject).onClick = OnRuneUnitBtnClick;
        }
        // Buttons 8 and 13 to 17 each get a single handler: help, catalogue open and close,
        // material source, compose, and bag close.
        UIEventListener.Get(GetAttrList().m_lstUIButton[8].gameObject).onClick = OnHelpBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[9].gameObject).onClick = OnEquipRuneUnitBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[10].gameObject).onClick = OnLevelUpBtnCLick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[11].gameObject).onClick = OnEquipRuneUnitBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[12].gameObject).onClick = OnEquipRuneUnitBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[13].gameObject).onClick = OnShowRuneAllPanelBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[14].gameObject).onClick = OnCloseRuneAllPanelBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[15].gameObject).onClick = OnGetPathBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[16].gameObject).onClick = OnComposeBtnClick;
        UIEventListener.Get(GetAttrList().m_lstUIButton[17].gameObject).onClick = OnCloseRuneBagBtnClick;
    }
    /// <summary>
    /// Object positions 30 to 37 hold the slot transforms and 0 to 29 the individual widgets; these
    /// indices are the only link to the prefab layout.
    /// </summary>
    private void InitBind()
    {
        m_attrlist = GetAttrList();
        RuneEquipList[0] = GetAttrList().m_lstGameObj[30].transform;
        RuneEquipList[1] = GetAttrList().m_lstGameObj[31].transform;
        RuneEquipList[2] = GetAttrList().m_lstGameObj[32].transform;
        RuneEquipList[3] = GetAttrList().m_lstGameObj[33].transform;
        RuneEquipList[4] = GetAttrList().m_lstGameObj[34].transform;
        RuneEquipList[5] = GetAttrList().m_lstGameObj[35].transform;
        RuneEquipList[6] = GetAttrList().m_lstGameObj[36].transform;
        RuneEquipList[7] = GetAttrList().m_lstGameObj[37].transform;
        UnLockDesc = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        RuneNonePanel = m_attrlist.m_lstGameObj[1];
        NoneDesc = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        RuneEmptyPanel = m_attrlist.m_lstGameObj[3];
        EmptyDesc = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        RuneLevelUpPanel = m_attrlist.m_lstGameObj[5];
        RuneItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[6], true, null);
        RuneName = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>();
        RuneAttrId[0] = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
        RuneAttrId[1] = m_attrlist.m_lstGameObj[9].GetComponent<UILabel>();
        RuneLevelUp[0] = m_attrlist.m_lstGameObj[10].transform;
        RuneLevelUp[1] = m_attrlist.m_lstGameObj[11].transform;
        LevelUpBtn = m_attrlist.m_lstGameObj[12].GetComponent<UIButton>();
        NeedExp = m_attrlist.m_lstGameObj[13].GetComponent<UILabel>();
        LevelUpPanel = m_attrlist.m_lstGameObj[14];
        MaxLevelPanel = m_attrlist.m_lstGameObj[15];
        RuneBagPanel = m_attrlist.m_lstGameObj[16];
        RuneItemList = m_attrlist.m_lstGameObj[17].GetComponent<UIGrid>();
        RuneItemPrefab = m_attrlist.m_lstGameObj[18];
        RuneBagScrollView = m_attrlist.m_lstGameObj[19].GetComponent<UIScrollView>();
        BagSize = m_attrlist.m_lstGameObj[20].GetComponent<UILabel>();
        RuneAllPanel = m_attrlist.m_lstGameObj[21];
        RuneAllList = m_attrlist.m_lstGameObj[22].GetComponent<UITable>();
        RuneAllItemPrefab = m_attrlist.m_lstGameObj[23];
        RuneAllScrollView = m_attrlist.m_lstGameObj[24].GetComponent<UIScrollView>();
        LevelUpRedPoint = m_attrlist.m_lstGameObj[25];
        LevelUpEffectPrefab = m_attrlist.m_lstGameObj[26];
        LevelUpEffectRoot = m_attrlist.m_lstGameObj[27].transform;
        AllUnlockEffectPrefab = m_attrlist.m_lstGameObj[28];
        AllUnlockEffectRoot = m_attrlist.m_lstGameObj[29].transform;
    }

    /// <summary>
    /// Ignores objects whose names don't parse as a slot index and slots that are locked. Otherwise
    /// it clears every slot's selection, marks this one, stores the index and redraws the right
    /// panel. The selected slot's button is disabled, so it cannot be clicked again until another
    /// slot is chosen.
    /// </summary>
    public void OnRuneUnitBtnClick(GameObject go)
    {
        int nIndex = -1;
        if (!int.TryParse(go.name, out nIndex)) return;

        if (RuneData.IsEquipedRuneLock(nIndex)) return;
        SetAllRuneSelectFalse();
        SetRuneSelect(go.transform, true);
        CurSelectIndex = nIndex;
        InitRightPanel();
    }

    /// <summary>
    /// Opens the bag for whatever slot CurSelectIndex currently holds; the bag sort order and
    /// Contain markers depend on that index.
    /// </summary>
    public void OnEquipRuneUnitBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        InitRuneBagPanel();
    }

    public void OnCloseRuneBagBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // CloseRuneBagPanel is passed as a callback to CommonCloseUI, which receives it together
        // with the bag panel.
        UIAnimationUtil.CommonCloseUI(RuneBagPanel, CloseRuneBagPanel);
    }

    private void CloseRuneBagPanel()
    {
        RuneBagPanel.SetActive(false);
    }

    /// <summary>
    /// Bag items are named by rune Guid in InitRuneBagPanel; unparsable or negative names are
    /// ignored. CanEquip checks the Guid against the selected slot, and a failure shows tip 4903.
    /// On success the request is sent with Pos set to CurSelectIndex and the bag closes at once;
    /// the slot is redrawn only when the OnEquip event arrives.
    /// </summary>
    public void OnBagRuneUnitBtnClick(GameObject go)
    {
        long nGuid = -1;
        if (!long.TryParse(go.name, out nGuid)) return;
        if (nGuid < 0) return;
        if (!RuneData.CanEquip(nGuid, CurSelectIndex))
        {
            MessageTipManager.ShowTips(4903);
            return;
        }

        CG_EquipRune_Ask msg = new CG_EquipRune_Ask();
        msg.Guid = nGuid;
        msg.Pos = CurSelectIndex;
        NetworkSystem.Instance.SendMessage(msg);

        // The GameObject argument is not used by the close handler; rootObj just fills the
        // parameter.
        OnCloseRuneBagBtnClick(rootObj);
    }

    /// <summary>
    /// Sends the level-up request only when RuneData allows it for the selected slot; nothing
    /// changes locally until OnLevelUp runs.
    /// </summary>
    public void OnLevelUpBtnCLick(GameObject go)
    {
        if (!RuneData.CanLevelUp(CurSelectIndex)) return;
        CG_LevelUpRune_Ask msg = new CG_LevelUpRune_Ask();
        msg.Index = CurSelectIndex;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnGetPathBtnClick(GameObject go)
    {
        UIManager.ShowUI(UIInfo.RuneMaterialGetWayUI);
    }

    /// <summary>
    /// Blocked with tip 4908 unless the Rune_Compos function-open bit is set; otherwise closes the
    /// bag and fires the compose event with argument 2.
    /// </summary>
    public void OnComposeBtnClick(GameObject go)
    {
        if (!GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int)EFunctionOpen.Rune_Compos))
        {
            MessageTipManager.ShowTips(4908);
            return;
        }
        UIAnimationUtil.CommonCloseUI(RuneBagPanel, CloseRuneBagPanel);
        CEventManager.Instance.FireEvent(EEventType.EID_ToRuneComposeEvent, 2);
    }

    /// <summary>
    /// After the pop animation starts, each group's inner "List" grid is repositioned first and the
    /// outer table second, so the table lays out groups using their grids' updated positions; the
    /// scroll view is reset last.
    /// </summary>
    public void OnShowRuneAllPanelBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        UIAnimationUtil.AddPopUIAnimation(1, RuneAllPanel);

        // 刷新 Grid 排序
        for (int i = 0; i < RuneAllList.transform.childCount; ++i)
        {
            var t = RuneAllList.transform.GetChild(i).Find("List");
            if (t == null) continue;
            var g = t.GetComponent<UIGrid>();
            if (g == null) continue;
            g.Reposition();
        }

        // 刷新 Table 排序
        RuneAllList.Reposition();

        // 重置 Bar 生成底板
        RuneAllScrollView.ResetPosition();

    }

    public void OnCloseRuneAllPanelBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        UIAnimationUtil.CommonCloseUI(RuneAllPanel, CloseRuneAllPanel);
    }

    private void CloseRuneAllPanel()
    {
        RuneAllPanel.SetActive(false);
    }

    /// <summary>
    /// Opens a left-aligned help box whose title and body come from two dictionary entries.
    /// </summary>
    public void OnHelpBtnClick(GameObject go)
    {
        string strTitle = StrDictionary.GetClientDictionaryString("#{4909}");
        string strContent = StrDictionary.GetClientDictionaryString("#{4910}");
        HelpTipsUI.OpenWaitBox(strTitle, strContent, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Handler for the level-up event. Out-of-range indices are ignored. It redraws that slot and
    /// the right panel, which shows CurSelectIndex rather than nIndex. Switching the effect off and
    /// then on reactivates it even if it is still showing from an earlier level-up.
    /// </summary>
    private void OnLevelUp(int nIndex)
    {
        if (nIndex < 0 || nIndex >= RuneEquipList.Length) return;
        SetRuneEquip(RuneEquipList[nIndex], nIndex);
        InitRightPanel();
        LevelUpEffect.gameObject.SetActive(false);
        LevelUpEffect.gameObject.SetActive(true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22022,1);
        UpdateRedPoint();
    }

    /// <summary>
    /// Same redraw as OnLevelUp for the equipped slot, with no effect or sound.
    /// </summary>
    private void OnEquip(int nIndex)
    {
        if (nIndex < 0 || nIndex >= RuneEquipList.Length) return;
        SetRuneEquip(RuneEquipList[nIndex], nIndex);
        InitRightPanel();
        UpdateRedPoint();
    }

    private void InitRuneEquipList()
    {
        for (int i = 0; i < RuneEquipList.Length; ++i)
        {
            SetRuneEquip(RuneEquipList[i], i);
            // These names are what OnRuneUnitBtnClick parses back into slot indices.
            RuneEquipList[i].name = i.ToString();
        }
    }
    /// <summary>
    /// Expects the children "Lock", "Active" (holding "Equip" and "Empty"), "Select" and
    /// "RedPoint"; any child that is missing is skipped. A locked slot shows only Lock. An unlocked
    /// slot shows Equip with the rune icon and a quality-coloured "LV.n" when it holds a rune, and
    /// Empty when it does not.
    /// </summary>
    private void SetRuneEquip(Transform trans, int nIndex)
    {
        bool bIsUnlock = !RuneData.IsEquipedRuneLock(nIndex);
        SMDRuneDataUnit vUnit = RuneData.GetEquipedRuneUnitByIndex(nIndex);
        bool bIsEmpty = vUnit == null;

        var t = trans.Find("Lock");
        if (t != null)
        {
            t.gameObject.SetActive(!bIsUnlock);
        }

        t = trans.Find("Active");
        if (t != null)
        {
            t.gameObject.SetActive(bIsUnlock);
            if (bIsUnlock)
            {
                var c = t.Find("Equip");
                if (c != null)
                {
                    c.gameObject.SetActive(!bIsEmpty);
                    if (!bIsEmpty)
                    {
                        // Icon          
                        var icon = this.CheckAndAddComp<UIItemCtrl>(c.gameObject, true, null);
                        if (icon != null)
                        {
                            CItem vItem = icon.Item;
                            if (vItem == null)
                                vItem = new CItem();
                            // The icon's existing CItem is reused, cleared and given only the
                            // rune's item id before ChangeItem redraws it; a new CItem is made
                            // only when the icon has none.
                            vItem.CleanUp();
                            vItem.ItemId = vUnit.Id;
                            icon.ChangeItem(vItem);
                        }

                        // lv               
                        var vSubT = c.Find("Level");
                        if (vSubT != null)
                        {
                            UILabel vLabel = vSubT.GetComponent<UILabel>();
                            UIManager.SetLabel(vLabel, "LV." + vUnit.Level);

                            Tab_CommonItem vData = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);
                            if (vData != null)
                            {
                                UIManager.SetLabelColorByQuality(vLabel, vData.Quality);
                            }
                        }
                    }
                }

                c = t.Find("Empty");
                if (c != null)
                {
                    c.gameObject.SetActive(bIsEmpty);
                }
            }
        }

        // Passing the lock flag means a locked slot's button is disabled whether or not it is
        // selected.
        SetRuneSelect(trans, nIndex == CurSelectIndex, !bIsUnlock);

        // For a filled slot the red point follows CanLevelUp; for an empty slot it follows
        // CanEquip for that slot index.
        t = trans.Find("RedPoint");
        if (t != null)
        {
            if (!bIsUnlock)
            {
                t.gameObject.SetActive(false);
            }
            if (!bIsEmpty)
                t.gameObject.SetActive(RuneData.CanLevelUp(nIndex));
            else
                t.gameObject.SetActive(RuneData.CanEquip(nIndex));
        }

    }

    /// <summary>
    /// Because the lock flag defaults to false, this re-enables every slot button while hiding all
    /// Select markers.
    /// </summary>
    private void SetAllRuneSelectFalse()
    {
        for (int i = 0; i < RuneEquipList.Length; ++i)
        {
            SetRuneSelect(RuneEquipList[i], false);
        }
    }
    /// <summary>
    /// The button is enabled only when the slot is neither selected nor locked; the Select child,
    /// if present, mirrors bSelect.
    /// </summary>
    private void SetRuneSelect(Transform t, bool bSelect, bool bLock = false)
    {
        var q = t.Find("Select");
        if (q != null)
        {
            q.gameObject.SetActive(bSelect);
        }

        UIButton vButton = t.GetComponent<UIButton>();
        if (vButton != null)
        {
            vButton.isEnabled = !bSelect && !bLock;
        }
    }

    /// <summary>
    /// Hides all three panels, then shows exactly one: None for no valid selection, Empty when the
    /// selected slot has no rune, LevelUp otherwise. The no-selection path returns before
    /// UpdateRedPoint.
    /// </summary>
    private void InitRightPanel()
    {
        RuneEmptyPanel.SetActive(false);
        RuneNonePanel.SetActive(false);
        RuneLevelUpPanel.SetActive(false);

        if (CurSelectIndex < 0 || CurSelectIndex >= RuneEquipList.Length)
        {
            RuneNonePanel.SetActive(true);
            return;
        }

        SMDRuneDataUnit vUnit = RuneData.GetEquipedRuneUnitByIndex(CurSelectIndex);

        RuneEmptyPanel.SetActive(vUnit == null);
        RuneLevelUpPanel.SetActive(vUnit != null);
        if (vUnit != null)
        {
            InitLevelUpPanel(vUnit);
        }

        UpdateRedPoint();
    }

    /// <summary>
    /// Shows the cost part by default and returns early, leaving earlier labels in place, when the
    /// rune has no item row or rune attribute row. Each attribute's value at level L is base +
    /// increment × (L − 1), and the "Next" label uses base + increment × L. For example, base 100,
    /// increment 20 and level 3 show 140 now and 160 next.
    /// </summary>
    private void InitLevelUpPanel(SMDRuneDataUnit vUnit)
    {
        if (vUnit == null) return;

        LevelUpPanel.SetActive(true);
        MaxLevelPanel.SetActive(false);

        Tab_CommonItem vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);
        if (vItemInfo == null) return;
        Tab_RuneAttr vAttr = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);
        if (vAttr == null) return;

        CItem vItem = RuneItemCtrl.Item;
        if (vItem == null) vItem = new CItem();
        vItem.CleanUp();
        vItem.ItemId = vUnit.Id;
        RuneItemCtrl.ChangeItem(vItem);

        UIManager.SetLabel(RuneName, vItemInfo.Name + " LV." + vUnit.Level);
        UIManager.SetLabelColorByQuality(RuneName, vItemInfo.Quality);
        for (int i = 0; i < RuneAttrId.Length; ++i)
        {
            // A row is shown only when the rune defines an attribute at that position and its id
            // is not negative, so a rune with one attribute hides the second row.
            bool isActive = i < vAttr.AttrIDList.Count && vAttr.AttrIDList[i] >= 0;
            RuneAttrId[i].gameObject.SetActive(isActive);
            RuneLevelUp[i].gameObject.SetActive(isActive);

            if (isActive)
            {
                // 添加 属性1
                UIManager.SetLabel(RuneAttrId[i], StrDictionary.GetClientDictionaryString("#{" + vAttr.AttrIDList[i] + "}"));
                string strAttr = ChatTool.SetTextColor(ColorManager.UITextColor[3],
                    StrDictionary.GetClientDictionaryString("#{" + vAttr.AttrIDList[i] + "}"));
                string strValue = ChatTool.SetTextColor(ColorManager.ItemQualityColor[2],
                    UIManager.GetAttrValueStringIncOrDel(
                        vAttr.AttrValueList[i] + vAttr.AttrValueIncList[i] * (vUnit.Level - 1), (EPropertyType)vAttr.AttrIDList[i]));

                // Overwrites the plain name set just above with the coloured name followed by the
                // coloured current value.
                UIManager.SetLabel(RuneAttrId[i], strAttr + strValue);

                Transform vSub = RuneLevelUp[i].Find("Attr");
                if (vSub != null)
                {
                    UIManager.SetLabel(vSub.GetComponent<UILabel>(), strAttr);
                }
                vSub = RuneLevelUp[i].Find("Value");
                if (vSub != null)
                {
                    UIManager.SetLabel(vSub.GetComponent<UILabel>(), strValue);
                }

                vSub = RuneLevelUp[i].Find("Next");
                if (vSub != null)
                {
                    strAttr = UIManager.GetAttrValueStringIncOrDel(
                        vAttr.AttrValueList[i] + vAttr.AttrValueIncList[i] * vUnit.Level, (EPropertyType)vAttr.AttrIDList[i]);
                    UIManager.SetLabel(vSub.GetComponent<UILabel>(), strAttr);
                }
            }
        }

        // The level-exp table is keyed by current level; when no row exists the rune is treated as
        // maxed, the max panel replaces the cost panel, and the button state is left unchanged.
        Tab_RuneLevelExp vLevelData = DataInstance<Tab_RuneLevelExp>.Instance.GetDataById(vUnit.Level);
        if (vLevelData == null)
        {
            LevelUpPanel.SetActive(false);
            MaxLevelPanel.SetActive(true);
            return;
        }

        // QualityList is indexed by LevelupType − 1, so a LevelupType of 1 reads the first entry
        // and the rule needs LevelupType of at least 1.
        int nNeedNum = vLevelData.QualityList[vAttr.LevelupType - 1];
        int nOwn = GameManager.gameManager.PlayerDataPool.Money.GetMoney_RuneExp();
        string strChat = null;
        // When the owned rune exp is short, only the owned number is recoloured; owning 80 against
        // a cost of 120 shows "80/120" with 80 in quality colour 5.
        if (nOwn < nNeedNum)
        {
            strChat = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nOwn + "");
        }
        else
        {
            strChat = nOwn + "";
        }

        UIManager.SetLabel(NeedExp, ChatTool.SetTextColor(ColorManager.ItemQualityColor[2],
            strChat + "/" + nNeedNum));

        // Enabled only when CanLevelUp allows the selected slot.
        LevelUpBtn.isEnabled = RuneData.CanLevelUp(CurSelectIndex);
    }

    /// <summary>
    /// Existing bag children are reused in order, new ones are created only when the sorted list
    /// outgrows them, and leftovers are hidden. With 5 children and 3 runes, children 0–2 are
    /// reused and 3–4 hidden; with 7 runes, 2 are created. Every item is renamed to its rune Guid
    /// and gets the bag click handler.
    /// </summary>
    private void InitRuneBagPanel()
    {
        UIAnimationUtil.AddPopUIAnimation(1, RuneBagPanel);

        List<SMDRuneDataUnit> lstBag = GetSortedBagList();
        int nSize = 0;
        for (int i = 0; i < lstBag.Count; ++i)
        {
            GameObject vRuneItem = null;
            if (i < RuneItemList.transform.childCount)
            {
                vRuneItem = RuneItemList.transform.GetChild(i).gameObject;
                vRuneItem.SetActive(true);
            }

            if (vRuneItem == null)
            {
                vRuneItem = GameObject.Instantiate(RuneItemPrefab, RuneItemList.transform);
            }

            vRuneItem.name = lstBag[i].Guid + "";
            UIEventListener.Get(vRuneItem).onClick = OnBagRuneUnitBtnClick;

            ResetRuneItem(vRuneItem.transform, lstBag[i]);

            nSize++;
        }

        for (int i = nSize; i < RuneItemList.transform.childCount; ++i)
        {
            RuneItemList.transform.GetChild(i).gameObject.SetActive(false);
        }

        RuneItemList.Reposition();
        RuneBagScrollView.ResetPosition();

        // The count uses the whole bag, including runes that GetSortedBagList filtered out of the
        // list.
        UIManager.SetLabel(BagSize, RuneData.RuneDataBag.Count + "/" +
            200);
    }

    /// <summary>
    /// Returns without touching the item when either table row is missing; because items are
    /// reused, it then keeps whatever it showed before. Attribute labels are looked up as "Attr0",
    /// "Attr1" and so on, one per entry in the rune's attribute list.
    /// </summary>
    private void ResetRuneItem(Transform trans, SMDRuneDataUnit vUnit)
    {
        Tab_RuneAttr vAttrInfo = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);
        if (vAttrInfo == null) return;
        Tab_CommonItem vItemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);
        if (vItemData == null) return;

        Transform vSub = trans.Find("Icon");
        if (vSub != null)
        {
            var icon = this.CheckAndAddComp<UIItemCtrl>(vSub.gameObject, true, null);
            if (icon != null)
            {
                CItem vItem = icon.Item;
                if (vItem == null)
                    vItem = new CItem();
                vItem.CleanUp();
                vItem.ItemId = vUnit.Id;
                icon.ChangeItem(vItem);
            }
        }

        vSub = trans.Find("Name");
        if (vSub != null)
        {
            UILabel vLabel = vSub.GetComponent<UILabel>();
            UIManager.SetLabel(vLabel, vItemData.Name + " LV." + vUnit.Level);
            UIManager.SetLabelColorByQuality(vLabel, vItemData.Quality);
        }
        // Attribute values use the same base + increment × (level − 1) rule as the detail panel.
        for (int i = 0; i < vAttrInfo.AttrIDList.Count; ++i)
        {
            vSub = trans.Find("Attr" + i);
            if (vSub != null)
            {
                bool isActive = vAttrInfo.AttrIDList[i] >= 0;
                vSub.gameObject.SetActive(isActive);
                if (isActive)
                {
                    string strInfo = StrDictionary.GetClientDictionaryString("#{" + vAttrInfo.AttrIDList[i] + "}");
                    strInfo = strInfo + UIManager.GetAttrValueStringIncOrDel(
                        vAttrInfo.AttrValueList[i] + vAttrInfo.AttrValueIncList[i] * (vUnit.Level - 1), (EPropertyType)vAttrInfo.AttrIDList[i]);
                    UIManager.SetLabel(vSub.GetComponent<UILabel>(), strInfo);
                }
            }
        }
        // The same EquipedRuneContainAttr check against the selected slot also drives the bag sort
        // order.
        vSub = trans.Find("Contain");
        if (vSub != null)
        {
            vSub.gameObject.SetActive(RuneData.EquipedRuneContainAttr(vUnit.Id, CurSelectIndex));
        }

    }
    /// <summary>
    /// Drops runes with no attribute row or a negative LevelupType, then insertion-sorts the rest.
    /// A rune goes before the first entry that either shares its repeat flag and loses to it under
    /// CampareRune, or is a repeat while the new rune is not. Runes that don't pass the repeat
    /// check therefore come first, each group ordered by CampareRune.
    /// </summary>
    List<SMDRuneDataUnit> GetSortedBagList()
    {
        List<SMDRuneDataUnit> lstRet = new List<SMDRuneDataUnit>();
        for (int i = 0; i < RuneData.RuneDataBag.Count; ++i)
        {
            SMDRuneDataUnit vUnit = RuneData.RuneDataBag[i];
            Tab_RuneAttr vAttrInfo = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);
            if (vAttrInfo == null) continue;
            if (vAttrInfo.LevelupType < 0) continue;
            bool bAdd = false;
            for (int j = 0; j < lstRet.Count; ++j)
            {
                // Example: list [A, a repeat] and new B, not a repeat: the flags differ and B is
                // not a repeat, so B goes to index 0, giving [B, A]. A new repeat C skips past B
                // and is compared with A by CampareRune; if that fails it is appended.
                bool bRepeat1 = RuneData.EquipedRuneContainAttr(vUnit.Id, CurSelectIndex);
                bool bRepeat2 = RuneData.EquipedRuneContainAttr(lstRet[j].Id, CurSelectIndex);
                if (bRepeat1 == bRepeat2)
                {
                    if (RuneData.CampareRune(vUnit, lstRet[j]))
                    {
                        lstRet.Insert(j, vUnit);
                        bAdd = true;
                        break;
                    }
                }
                else if (!bRepeat1)
                {
                    lstRet.Insert(j, vUnit);
                    bAdd = true;
                    break;
                }
            }
            if (!bAdd) lstRet.Add(vUnit);
        }

        return lstRet;
    }

    /// <summary>
    /// Keeps runes with an item row, LevelupType ≥ 0, quality 2 to 5 and UnlockTowID ≥ 0, grouped
    /// under a table child named by that tower id. A group is created from the prefab the first
    /// time its tower appears, and its title is set to the tower name unless it is the first key of
    /// the tower table. Runs once, from Awake.
    /// </summary>
    private void InitRuneAllPanel()
    {
        int nTitle = -1;
        Transform vTitle = null;
        bool bIsNew = true;

        foreach (var keyvalue in DataInstance<Tab_RuneAttr>.Instance.GetData())
        {
            Tab_CommonItem vData = DataInstance<Tab_CommonItem>.Instance.GetDataById(keyvalue.Key);
            if (vData == null) continue;
            if (keyvalue.Value.LevelupType < 0) continue;
            if (!(vData.Quality >= 2 && vData.Quality <= 5)) continue;

            if (keyvalue.Value.UnlockTowID < 0) continue;

            nTitle = keyvalue.Value.UnlockTowID;
            bIsNew = false;
            // bIsNew is reset here and set back to true only when the group is created below,
            // telling AddRuneAllItem whether the group's template child is still unused.
            vTitle = RuneAllList.transform.Find(nTitle.ToString());

            // 不存在则添加一个新的
            if (vTitle == null)
            {
                vTitle = GameObject.Instantiate(RuneAllItemPrefab, RuneAllList.transform).transform;
                vTitle.name = nTitle + "";

                var vTowerData = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nTitle);
                if (vTowerData != null)
                {
                    // The first tower key in the table's enumeration keeps the prefab's own title
                    // text.
                    if (nTitle != DataInstance<Tab_CopySceneTower>.Instance.GetData().First().Key)
                    {
                        var vSubT1 = vTitle.Find("Title");
                        if (vSubT1 != null)
                        {
                            UIManager.SetLabel(vSubT1.GetComponent<UILabel>(),
                                vTowerData.TowerName);
                        }
                    }
                }

                bIsNew = true;
            }

            // 添加 item
            var t = vTitle.Find("List");
            if (t != null)
            {
                AddRuneAllItem(t, keyvalue.Key, bIsNew);
            }

        }

        // 刷新 Table 排序
        RuneAllList.Reposition();

        // 重置 Bar 生成底板
        RuneAllScrollView.ResetPosition();

    }

    /// <summary>
    /// In a newly created group the List's first child, the template, becomes the first item; in
    /// every later call for that group child 0 is cloned, so each group keeps exactly one item per
    /// rune.
    /// </summary>
    private void AddRuneAllItem(Transform trans, int nId, bool bIsNew)
    {
        Tab_CommonItem vData = DataInstance<Tab_CommonItem>.Instance.GetDataById(nId);
        if (vData == null) return;

        Transform t = null;
        if (bIsNew)
        {
            t = trans.GetChild(0);
        }
        else
        {
            t = GameObject.Instantiate(trans.GetChild(0).gameObject, trans).transform;
        }
        t.name = nId + "";

        var vSub = t.Find("Icon");
        if (vSub != null)
        {
            // 添加 icon
            var icon = this.CheckAndAddComp<UIItemCtrl>(vSub.gameObject, true, null);
            if (icon != null)
            {
                CItem vItem = icon.Item;
                if (vItem == null) vItem = new CItem();
                vItem.CleanUp();
                vItem.ItemId = nId;
                icon.ChangeItem(vItem);
            }
            // After the item control is set, the sprite is also set directly from the item's icon
            // name.
            UIManager.SetSprite(vSub.GetComponent<UISprite>(), vData.Icon, null);
        }

        vSub = t.Find("Name");
        if (vSub != null)
        {
            UILabel vLabel = vSub.GetComponent<UILabel>();
            // The catalogue always shows level 1.
            UIManager.SetLabel(vLabel, vData.Name + " LV.1");
            UIManager.SetLabelColorByQuality(vLabel, vData.Quality);
        }
    }

    /// <summary>
    /// Shown only while slot 7 is still locked. It reads tower progress from mission data, falling
    /// back to the first tower key when progress is zero or less, then picks the first tower in
    /// enumeration order with a higher key and IsUnlockRune set. With progress 12 and unlocking
    /// towers 15 and 20, tower 15 is named. With no match the label is hidden. It is only called
    /// from Awake.
    /// </summary>
    private void UpdateUnLockDesc()
    {
        if (!RuneData.IsEquipedRuneLock(7))
        {
            UnLockDesc.gameObject.SetActive(false);
            return;
        }

        UnLockDesc.gameObject.SetActive(true);

        int nTowerId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MAX_TOWER);
        // Because the search below needs keys strictly greater than nTowerId, the first tower
        // itself is never the one named.
        if (nTowerId <= 0)
        {
            // 未开启千重楼
            nTowerId = DataInstance<Tab_CopySceneTower>.Instance.GetData().First().Key;
        }

        Tab_CopySceneTower vTower = null;
        foreach (var kv in DataInstance<Tab_CopySceneTower>.Instance.GetData())
        {
            if (kv.Key > nTowerId)
            {
                if (kv.Value.IsUnlockRune)
                {
                    vTower = kv.Value;
                    break;
                }
            }
        }

        if (vTower == null)
        {
            UnLockDesc.gameObject.SetActive(false);
            return;
        }
        UIManager.SetLabel(UnLockDesc, StrDictionary.GetClientDictionaryString("#{4901}", vTower.TowerName + vTower.Name));
    }

    /// <summary>
    /// Repeats SetRuneEquip's red-point rule for all eight slots without redrawing anything else,
    /// then updates the level-up red point for CurSelectIndex, which is passed to CanLevelUp even
    /// when it is -1, and the all-unlock effect. Also runs whenever a rune-data response event
    /// arrives.
    /// </summary>
    private void UpdateRedPoint()
    {
        for (int i = 0; i < RuneEquipList.Length; ++i)
        {
            bool bIsUnlock = !RuneData.IsEquipedRuneLock(i);
            bool bIsEmpty = RuneData.GetEquipedRuneUnitByIndex(i) == null;

            //红点
            var t = RuneEquipList[i].Find("RedPoint");
            if (t != null)
            {
                if (!bIsUnlock)
                {
                    t.gameObject.SetActive(false);
                }
                if (!bIsEmpty)
                    t.gameObject.SetActive(RuneData.CanLevelUp(i));
                else
                    t.gameObject.SetActive(RuneData.CanEquip(i));
            }
        }

        LevelUpRedPoint.SetActive(RuneData.CanLevelUp(CurSelectIndex));
        AllUnlockEffect.SetActive(RuneData.IsAllUnLock());
    }

    /// <summary>
    /// On the UI-close shader event the whole root object is deactivated; no handlers are removed
    /// here.
    /// </summary>
    private void ChangeShader()
    {
        this.rootObj.SetActive(false);
    }



    /// <summary>
    /// HandleOnDisable must run before the fields are cleared, because it touches LevelUpEffect;
    /// afterwards every widget reference and array is set to null, so nothing here may run again
    /// without Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        for (int i = 0; i < 8; ++i)
        {
            RuneEquipList[i] = null;
        }
        UnLockDesc = null;
        RuneNonePanel = null;
        NoneDesc = null;
        RuneEmptyPanel = null;
        EmptyDesc = null;
        RuneLevelUpPanel = null;
        RuneItemCtrl = null;
        RuneName = null;
        RuneAttrId[0] = null;
        RuneAttrId[1] = null;
        RuneLevelUp[0] = null;
        RuneLevelUp[1] = null;
        LevelUpBtn = null;
        NeedExp = null;
        LevelUpPanel = null;
        MaxLevelPanel = null;
        RuneBagPanel = null;
        RuneItemList = null;
        RuneItemPrefab = null;
        RuneBagScrollView = null;
        BagSize = null;
        RuneAllPanel = null;
        RuneAllList = null;
        RuneAllItemPrefab = null;
        RuneAllScrollView = null;
        LevelUpRedPoint = null;
        LevelUpEffectPrefab = null;
        LevelUpEffectRoot = null;
        AllUnlockEffectPrefab = null;
        AllUnlockEffectRoot = null;

        RuneEquipList = null;
        RuneEffect = null;
        RuneAttrId = null;
        RuneLevelUp = null;
    }
}
