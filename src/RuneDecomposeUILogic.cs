/*
 * Drives the rune smelting panel. It lists the runes in the player's bag as rows named by their
 * guid. It preselects rows whose quality passes a four-bit quality mask and lets the player flip
 * rows by hand, keeping DecomposeList, DecomposeExp and DecomposeSpar in step with each row's
 * Select marker. Awake binds widgets by fixed index and subscribes to UI enable and disable
 * events, and each enable rebuilds the rows and reapplies the default mask. The button sends the
 * selected guids, and the RuneDecompose event plays effects on the smelted rows and clears the
 * pending totals.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using System.Linq;

internal class RuneDecomposeUILogic : ComponentBase
{
    /// <summary>
    /// Reads the shared player data pool on every access instead of caching it, so each lookup sees
    /// the current bag.
    /// </summary>
    private RuneData RuneData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.RuneData;
        }
    }

    private UIGrid RuneItemList; //符文列表
    private GameObject RuneItemPrefab;
    private UIScrollView ScrollView;
    private UILabel RuneExp; //符文经验
    private UILabel AddRuneExp; //增加的符文经验
    private UILabel RuneSpar;//符文碎片
    private UILabel AddRuneSpar;//增加的符文碎片
    private UILabel RuneExpDesc; //预计熔炼的经验数量
    /// <summary>
    /// Toggle i stands for bit i of the quality mask; OnToggleChange rebuilds the mask from these
    /// four values.
    /// </summary>
    private UIToggle[] RuneSettingList = new UIToggle[4]; //符文设置列表
    private UIButton DecomposeBtn; //熔炼按钮
    private Transform PanelEffectParent;
    private Transform DecomposeEffectParent; // 熔炼特效
    private Transform DecomposeItemEffectParent;
    private GameObject LeftPanelEffectPrefab;
    private GameObject DecomposeEffectPrefab; // 熔炼特效
    private GameObject DecomposeItemEffectPrefab;
    /// <summary>
    /// Holds the summed experience of the guids in DecomposeList; SetMask and SetRuneItemSelectBack
    /// add and subtract so it matches the list.
    /// </summary>
    private int DecomposeExp = 0; //待熔炼 增加的经验
    private int DecomposeSpar = 0; //待熔炼 增加的碎片
    private GameObject DecomposeEffect;
    /// <summary>
    /// Applied on each enable. The value 3 sets bits 0 and 1, so toggles 0 and 1 start checked and
    /// runes of quality 1 or 2 are preselected.
    /// </summary>
    int DecomposeDefaultMask = 3;
    /// <summary>
    /// Sent by OnDecomposeBtnClick; SetMask and OnDecompose clear it.
    /// </summary>
    private List<long> DecomposeList = new List<long>(); //待熔炼的符文guid
    /// <summary>
    /// Holds pooled per-row smelt effects, reused by index through GetItemEffect; the pool only
    /// grows.
    /// </summary>
    private List<GameObject> m_DecomposeItemEffectList = new List<GameObject>();
    private AttributeList m_attrlist;

    public override void Awake()
    {
        m_DecomposeItemEffectList = new List<GameObject>();
        DecomposeList = new List<long>();
        RuneSettingList = new UIToggle[4];
        DecomposeDefaultMask = 3;
        //初始化成员绑定变量
        InitBind();
        UIManager.SetLabel(RuneExpDesc, StrDictionary.GetClientDictionaryString("#{4902}"));
        GameObject.Instantiate(LeftPanelEffectPrefab, PanelEffectParent);
        DecomposeEffect = GameObject.Instantiate(DecomposeEffectPrefab, DecomposeEffectParent) as GameObject;
        // Calls the enable handler directly with the panel's own name, so rows, toggles and totals
        // are filled before any onEnableUI event arrives.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.onEnableUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.onDisableUI, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // Handles only events whose name matches this panel, as checked by IsEqualObjName.
        if (!IsEqualObjName(str))
            return;

        // InitList must come before SetMask, because SetMask walks the rows that InitList names by
        // guid.
        InitList();
        SetMask(DecomposeDefaultMask);
        // Sets the toggles without notification, so OnToggleChange does not fire and run SetMask a
        // second time.
        ResetToggle();
        UIManager.SetLabel(RuneSpar, GameManager.gameManager.PlayerDataPool.Money.GetMoney_RuneSpar().ToString());
        UIManager.SetLabel(RuneExp, GameManager.gameManager.PlayerDataPool.Money.GetMoney_RuneExp().ToString());
        DecomposeEffect.SetActive(false);

        // Hides effects left over from an earlier smelt while the panel was shown.
        for (int i = 0; i < m_DecomposeItemEffectList.Count; ++i)
        {
            m_DecomposeItemEffectList[i].gameObject.SetActive(false);
        }

        // Subscribed on each enable and removed in HandleOnDisable, so smelt results reach this
        // panel only while it is shown.
        CEventManager.Instance.RegisterEvent<List<long>>(EEventType.RuneDecompose, OnDecompose);
        CEventManager.Instance.RegisterEvent(EEventType.ChangeShader, ChangeShader);
        UIManager.AddCacheUIInfo(EUIName.RuneUI);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<List<long>>(EEventType.RuneDecompose, OnDecompose);
        CEventManager.Instance.UnRegisterEvent(EEventType.ChangeShader, ChangeShader);
    }

    private void InitBind()
    {
        m_attrlist = GetAttrList();
        // Indices 0 to 18 of the attribute list are bound in this fixed order; reordering that
        // list in the prefab would bind the wrong components.
        RuneItemList = m_attrlist.m_lstGameObj[0].GetComponent<UIGrid>();
        RuneItemPrefab = m_attrlist.m_lstGameObj[1];
        ScrollView = m_attrlist.m_lstGameObj[2].GetComponent<UIScrollView>();
        RuneExp = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        AddRuneExp = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        RuneSpar = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        AddRuneSpar = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>();
        RuneExpDesc = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>();
        RuneSettingList[0] = m_attrlist.m_lstGameObj[8].GetComponent<UIToggle>();
        RuneSettingList[1] = m_attrlist.m_lstGameObj[9].GetComponent<UIToggle>();
        RuneSettingList[2] = m_attrlist.m_lstGameObj[10].GetComponent<UIToggle>();
        RuneSettingList[3] = m_attrlist.m_lstGameObj[11].GetComponent<UIToggle>();
        DecomposeBtn = m_attrlist.m_lstGameObj[12].GetComponent<UIButton>();
        PanelEffectParent = m_attrlist.m_lstGameObj[13].transform;
        DecomposeEffectParent = m_attrlist.m_lstGameObj[14].transform;
        DecomposeItemEffectParent = m_attrlist.m_lstGameObj[15].transform;
        LeftPanelEffectPrefab = m_attrlist.m_lstGameObj[16];
        DecomposeEffectPrefab = m_attrlist.m_lstGameObj[17];
        DecomposeItemEffectPrefab = m_attrlist.m_lstGameObj[18];

        for (int i = 0; i < 4; i++)
        {
            // Every toggle change recomputes the mask and redoes the whole selection through
            // SetMask.
            RuneSettingList[i].onChange.Add(new EventDelegate(OnToggleChange));
        }

        UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = OnDecomposeBtnClick;
    }

    /// <summary>
    /// Receives, through the RuneDecompose event, the guids of the runes that were smelted.
    /// </summary>
    private void OnDecompose(List<long> list)
    {
        // Turning the effect off first restarts it even if it is still active from the previous
        // smelt.
        DecomposeEffect.SetActive(false);
        DecomposeEffect.SetActive(true);
        int index = 0;

        for (int i = 0; i < list.Count; ++i)
        {
            // Rows are found by name, because InitList names each row after its rune guid.
            var findTrans = RuneItemList.transform.Find(list[i].ToString());

            if (findTrans != null)
            {
                findTrans.gameObject.SetActive(false);

                // Only rows inside the visible clip region get an effect. The index counts just
                // those rows, so pooled effects are reused from 0 upward without gaps.
                if (IsInRange(findTrans))
                {
                    GameObject itemEffect = GetItemEffect(index);
                    itemEffect.transform.position = findTrans.position;
                    itemEffect.SetActive(false);
                    itemEffect.SetActive(true);
                    index++;
                }
            }
        }

        // Selection and totals are cleared outright instead of subtracting each smelted rune.
        DecomposeList.Clear();
        DecomposeExp = 0;
        DecomposeSpar = 0;
        RuneItemList.Reposition();
        ScrollView.ResetPosition();
        OnDecomposeExpChange();
        // Rereads both balances from the money pool instead of adding the pending totals.
        UIManager.SetLabel(RuneExp, GameManager.gameManager.PlayerDataPool.Money.GetMoney_RuneExp().ToString());
        UIManager.SetLabel(RuneSpar, GameManager.gameManager.PlayerDataPool.Money.GetMoney_RuneSpar().ToString());
    }

    public void OnToggleChange()
    {
        // Example: toggles 0 and 2 checked gives 1 + 4 = 5.
        int mask = 0;

        for (int i = 0; i < RuneSettingList.Length; ++i)
        {
            if (RuneSettingList[i].value)
                mask += 1 << i;
        }

        SetMask(mask);
    }

    public void OnItemBtnClick(GameObject go)
    {
        long lGuid = -1;

        // Row names are guids, so a name that does not parse, or that is negative, is ignored.
        if (!(long.TryParse(go.name, out lGuid)))
            return;

        if (lGuid < 0) return;

        SetRuneItemSelectBack(go.transform, lGuid);
        OnDecomposeExpChange();
    }

    public void OnDecomposeBtnClick(GameObject go)
    {
        // Does nothing when nothing is selected. The selection list is cleared later, in
        // OnDecompose, not when the request is sent.
        if (DecomposeList.Count <= 0)
            return;

        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        CG_DecomposeRune_Ask vMsg = new CG_DecomposeRune_Ask();
        vMsg.RuneList.AddRange(DecomposeList);
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    //初始化背包符文
    private void InitList()
    {
        // Sorts a copy so the bag order held in RuneData stays untouched.
        var tmpList = new List<SMDRuneDataUnit>(this.RuneData.RuneDataBag);
        SortBagItem(tmpList);
        int count = 0;

        for (int i = 0; i < tmpList.Count; ++i)
        {
            GameObject obj = null;

            // Existing grid children are reused in order and only the shortfall is instantiated;
            // count equals i here, so child i is the next row to fill.
            if (count < RuneItemList.transform.childCount)
            {
                obj = RuneItemList.transform.GetChild(i).gameObject;
                obj.SetActive(true);
            }

            if (obj == null)
            {
                obj = GameObject.Instantiate(RuneItemPrefab, RuneItemList.transform) as GameObject;
            }

            obj.name = tmpList[i].Guid.ToString();
            ResetRuneItem(obj.transform, tmpList[i]);
            count++;
        }

        // Rows beyond the bag size are kept hidden for reuse instead of being destroyed.
        for (int i = count; i < RuneItemList.transform.childCount; ++i)
        {
            RuneItemList.transform.GetChild(i).gameObject.SetActive(false);
        }

        RuneItemList.Reposition();
        ScrollView.ResetPosition();
    }

    private void ResetRuneItem(Transform trans, SMDRuneDataUnit vUnit)
    {
        // If the unit or either table entry is missing, it returns early and the row keeps
        // whatever it showed before.
        if (vUnit == null)
            return;

        Tab_CommonItem vItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);

        if (vItem == null)
            return;

        Tab_RuneAttr vRuneData = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);

        if (vRuneData == null)
            return;

        var itemCtrl = CheckAndAddComp<UIItemCtrl>(trans.gameObject);

        if (itemCtrl != null)
        {
            var item = itemCtrl.Item;

            if (item == null)
            {
                item = new Games.Item.CItem();
            }

            item.CleanUp();
            item.ItemId = vUnit.Id;
            itemCtrl.ChangeItem(item);
        }

        // Assigned rather than added, so a reused row never stacks click handlers.
        UIEventListener.Get(trans.gameObject).onClick = OnItemBtnClick;
        var nameTrans = trans.Find("Name");

        if (nameTrans != null)
        {
            var nameLabel = nameTrans.GetComponent<UILabel>();
            UIManager.SetLabel(nameLabel, vItem.Name + "Lv." + vUnit.Level);
            UIManager.SetLabelColorByQuality(nameLabel, vItem.Quality);
        }

        // Slot k maps to the child named "Attr" plus k, and a negative attribute id hides that
        // slot.
        for (int k = 0; k < vRuneData.AttrIDList.Count; k++)
        {
            nameTrans = trans.Find("Attr" + k);

            if (nameTrans != null)
            {
                if (vRuneData.AttrIDList[k] < 0)
                {
                    nameTrans.gameObject.SetActive(false);
                }
                else
                {
                    nameTrans.gameObject.SetActive(true);
                    var strContent = ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{" + vRuneData.AttrIDList[k] + "}"));
                    // The value grows linearly with level, as base plus increment times (level −
                    // 1). For example, base 100, increment 20 and level 3 give 140.
                    strContent += ChatTool.SetTextColor(ColorManager.UITextColor[1], UIManager.GetAttrValueStringIncOrDel((vRuneData.AttrValueList[k] + vRuneData.AttrValueIncList[k] * (vUnit.Level - 1)), (EPropertyType)vRuneData.AttrIDList[k]));
                    UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), strContent);
                }
            }
        }

        // Clears the Select marker without touching DecomposeList, since the default guid of -1
        // skips the list update.
        SetRuneItemSelect(trans, false);
    }

    //设置选择状态 执行还原的逻辑 强制选择的状态
    private void SetRuneItemSelect(Transform trans, bool bActive, long lGuid = -1)
    {
        Transform findTrans = trans.Find("Select");

        if (findTrans != null)
        {
            findTrans.gameObject.SetActive(bActive);
        }

        if (lGuid > 0)
        {
            if (bActive)
                DecomposeList.Add(lGuid);
            else
                DecomposeList.Remove(lGuid);
        }
    }

    /// <summary>
    /// Flips the marker and keeps the list and both totals in step, with Contains checks so a guid
    /// is counted at most once. Without a Select child nothing changes. If the guid is no longer in
    /// the bag, the marker flips but the list and totals stay as they were.
    /// </summary>
    private void SetRuneItemSelectBack(Transform trans, long lGuid = -1)
    {
        Transform findTrans = trans.Find("Select");

        if (findTrans != null)
        {
            bool bActive = !findTrans.gameObject.activeSelf;
            findTrans.gameObject.SetActive(bActive);

            if (lGuid > 0)
            {
                var runeData = this.RuneData.GetRuneUnitInBagByGuid(lGuid);

                if (runeData == null) return;

                if (bActive)
                {
                    if (!DecomposeList.Contains(lGuid))
                    {
                        DecomposeList.Add(lGuid);
                        DecomposeExp += this.RuneData.GetRuneExp(runeData);
                        DecomposeSpar += this.RuneData.GetRuneDecomposeSpar(runeData.Id);
                    }
                }
                else
                {
                    if (DecomposeList.Contains(lGuid))
                    {
                        DecomposeList.Remove(lGuid);
                        DecomposeExp -= this.RuneData.GetRuneExp(runeData);
                        DecomposeSpar -= this.RuneData.GetRuneDecomposeSpar(runeData.Id);
                    }
                }
            }
        }
    }

    private void ResetToggle()
    {
        for (int i = 0; i < RuneSettingList.Length; i++)
        {
            // Bit i of the default mask decides toggle i, which mirrors how OnToggleChange builds
            // the mask with 1 << i.
            bool toggleValue = BitOperator.GetBitFlag(DecomposeDefaultMask, i);
            RuneSettingList[i].Set(toggleValue, false);
        }
    }

    //设置品质筛选的mask
    private void SetMask(int nMask)
    {
        long lGuid = -1;
        Transform trans = null;

        // Starts from an empty selection so the mask alone decides what is picked; earlier
        // hand-made picks are dropped.
        DecomposeList.Clear();
        DecomposeExp = 0;
        DecomposeSpar = 0;

        for (int i = 0; i < RuneItemList.transform.childCount; i++)
        {
            trans = RuneItemList.transform.GetChild(i);
            lGuid = -1;

            // Rows whose name is not a guid are skipped.
            if (long.TryParse(trans.name, out lGuid) && lGuid >= 0)
            {
                var vUnit = this.RuneData.GetRuneUnitInBagByGuid(lGuid);

                if (vUnit == null)
                    continue;

                Tab_RuneAttr vItemData = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);

                //缺失配置信息
                if (vItemData == null)
                    return;

                Tab_CommonItem vData = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);

                if (vData == null)
                    continue;

                bool bSelect = CanSelect(nMask, vData.Quality, vItemData);
                SetRuneItemSelect(trans, bSelect, lGuid);

                if (bSelect)
                {
                    DecomposeExp += this.RuneData.GetRuneExp(vUnit);
                    DecomposeSpar += this.RuneData.GetRuneDecomposeSpar(vUnit.Id);
                }
            }
        }

        OnDecomposeExpChange();
    }

    //判断品质是否在掩码
    private bool CanSelect(int nMask, int nQuality, Tab_RuneAttr vData)
    {
        // Runes with a negative LevelupType are selected whatever the mask. Otherwise quality q
        // tests bit q − 1, clamped at 0: quality 3 checks toggle 2, and qualities 0 and 1 both
        // check toggle 0.
        if (vData.LevelupType < 0)
            return true;

        return BitOperator.GetBitFlag(nMask, Mathf.Max(nQuality - 1, 0));
    }

    private void OnDecomposeExpChange()
    {
        AddRuneExp.gameObject.SetActive(DecomposeExp > 0);
        UIManager.SetLabel(AddRuneExp, "+" + DecomposeExp);
        AddRuneSpar.gameObject.SetActive(DecomposeSpar > 0);
        UIManager.SetLabel(AddRuneSpar, "+" + DecomposeSpar);
        // The button is enabled only when pending experience is positive, so a selection that
        // yields only fragments cannot be sent.
        DecomposeBtn.isEnabled = DecomposeExp > 0;
    }

    //排序
    private void SortBagItem(List<SMDRuneDataUnit> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (this.RuneData.CampareRune(list[j], list[i]))
                {
                    var tempVal = list[i];
                    list[i] = list[j];
                    list[j] = tempVal;
                }
            }
        }
    }

    private GameObject GetItemEffect(int i)
    {
        GameObject itemEffect = null;

        // Returns the pooled effect at index i, or creates and appends one when i is past the end.
        // Callers ask for 0, 1, 2 and so on in order, so the new effect lands at index i.
        if (i >= 0 && i < m_DecomposeItemEffectList.Count)
        {
            itemEffect = m_DecomposeItemEffectList[i];
        }

        if (itemEffect == null)
        {
            itemEffect = GameObject.Instantiate(DecomposeItemEffectPrefab, DecomposeItemEffectParent) as GameObject;
            m_DecomposeItemEffectList.Add(itemEffect);
        }

        return itemEffect;
    }

    private bool IsInRange(Transform t)
    {
        // Example: a row at y -100 with clip offset -50 gives -100 − 36 + 50 = -86, which lies
        // within [-400, 0] for a clip height of 400, so the row counts as visible.
        float upper = t.localPosition.y - 36f - ScrollView.panel.clipOffset.y;

        return upper <= 0 && upper >= -ScrollView.panel.baseClipRegion.w;
    }

    private void ChangeShader()
    {
        // The effect is only hidden here; nothing in this class shows it again.
        if (PanelEffectParent != null)
            PanelEffectParent.gameObject.SetActive(false);
    }

    public override void Dispose()
    {
        // Removes the per-enable listeners, then the enable and disable listeners registered in
        // Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.onEnableUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.onDisableUI, HandleOnDisable);
        // Widget references are dropped after unsubscribing. RuneSettingList and m_attrlist are
        // still read below, so the toggles are cleared inside the loop and the attribute list is
        // kept.
        RuneItemList = null;
        RuneItemPrefab = null;
        ScrollView = null;
        RuneExp = null;
        AddRuneExp = null;
        RuneSpar = null;
        AddRuneSpar = null;
        RuneExpDesc = null;
        DecomposeBtn = null;
        PanelEffectParent = null;
        DecomposeEffectParent = null;
        DecomposeItemEffectParent = null;
        LeftPanelEffectPrefab = null;
        DecomposeEffectPrefab = null;
        DecomposeItemEffectPrefab = null;

        for (int i = 0; i < 4; ++i)
        {
            EventDelegate.Remove(RuneSettingList[i].onChange, OnToggleChange);
            RuneSettingList[i] = null;
        }

        UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick -= OnDecomposeBtnClick;
    }
}
