/*
 * Drives a crafting panel for BenYuan items: a left list of recipe groups, and a right side
 * showing the selected recipe's target, its BenYuan input, two backpack materials and a success
 * effect. Selection is held in m_CurId, set from the clicked button's name, which holds a
 * Tab_ItemCompoundBase id; InitComposePanel rebuilds the right side from it. That rebuild also
 * fills the state the compose button sends: m_Unit (the owned input unit) and m_TargetId (the
 * target id). The success event is registered only while the panel is open, and each success
 * refreshes the panel and replays the effect. Init must run before a success event arrives,
 * because only Init creates m_Effect.
 */
using System.Collections.Generic;
using UnityEngine;

using Games.Item;

using Games.GlobeDefine;
using Shark;

[Script]
public class BenYuanCompoundPanel : ComponentBase
{
    private UITable m_BenYuanComposeList;
    private UIScrollView m_ScrollView;

    private BenYuanItemCtrl m_TargetItemCtrl;
    private BenYuanItemCtrl m_RedItemCtrl;
    private GameObject m_BenYuanComposeItemPrefab;

    private GameObject m_ComposeBtn;

    private GameObject m_EffectPrefab;
    private Transform m_EffectParent;

    private UIItemCtrl[] m_ComposeItemCtrl;

    private UILabel m_TargetName;
    private UILabel m_RedItemCountLabel;
    private UILabel m_RateLabel;

    /// <summary>
    /// Read from the shared player data pool on each access, so counts always reflect current
    /// holdings.
    /// </summary>
    private BenYuanData BenYuanData
    {
        get { return GameManager.gameManager.PlayerDataPool.BenYuanData; }
    }

    /// <summary>
    /// Id of the selected Tab_ItemCompoundBase row; -1 means nothing is selected and the right side
    /// shows its empty state.
    /// </summary>
    private int m_CurId;

    /// <summary>
    /// Target id used to build the compose request: the recipe id when the input is missing, or a
    /// derived BenYuan id when the player owns one.
    /// </summary>
    private int m_TargetId;

    private bool m_IsInited;

    /// <summary>
    /// The owned BenYuan unit used as the compose input; null disables composing with a tip.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit m_Unit;

    private GameObject m_Effect;
    private GameObject m_LastClickGo;
    private UIButton m_LastClickButton;

    /// <summary>
    /// The open handler runs once directly with the panel's own name, so the first display matches
    /// a real open; it is then registered for later open and close events.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnComponentOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnComponentClose, HandleOnDisable);
    }

    /// <summary>
    /// The two slots hold the backpack materials for requirement indexes 1 and 2.
    /// </summary>
    private void InitVariables()
    {
        m_ComposeItemCtrl = new UIItemCtrl[2];

        m_CurId = -1;

        // Three slots for help text: index 0 is the BenYuan input's name, 1 and 2 are the material
        // names.
        m_HelpParms = new string[3] { string.Empty, string.Empty, string.Empty };
    }

    /// <summary>
    /// Wires components from the inspector lists by fixed position; goList needs at least 12
    /// entries, labelList 3 and btnList 2. Reordering the inspector lists breaks this mapping.
    /// </summary>
    private void InitInspector()
    {
        AttributeList list = GetAttrList();

        List<GameObject> goList = list.m_lstGameObj;
        List<UILabel> labelList = list.m_lstLabel;
        List<UIButton> btnList = list.m_lstUIButton;

        m_BenYuanComposeList = goList[0].GetComponent<UITable>();
        m_ScrollView = goList[1].GetComponent<UIScrollView>();

        m_TargetItemCtrl = CheckAndAddComp<BenYuanItemCtrl>(goList[2]);
        m_TargetItemCtrl.SetAtlasPrefab(goList[11]);
        m_TargetItemCtrl.SetQualityEffectPrefab(goList[10]);
        // The button's existing handlers are cleared so a click only runs the item control's own
        // handler instead of anything set up in the prefab.
        m_TargetItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_TargetItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_TargetItemCtrl.NoneBtnOnClick));

        m_RedItemCtrl = CheckAndAddComp<BenYuanItemCtrl>(goList[3]);
        m_RedItemCtrl.SetAtlasPrefab(goList[11]);
        m_RedItemCtrl.SetQualityEffectPrefab(goList[10]);
        m_RedItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RedItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RedItemCtrl.NoneBtnOnClick));

        m_BenYuanComposeItemPrefab = goList[4];
        m_ComposeBtn = goList[5];

        m_EffectPrefab = goList[6];
        m_EffectParent = goList[7].transform;

        // goList[8] and goList[9] map to the two material slots in order.
        for (int i = 0; i < m_ComposeItemCtrl.Length; i++)
        {
            m_ComposeItemCtrl[i] = CheckAndAddComp<UIItemCtrl>(goList[8 + i]);
            m_ComposeItemCtrl[i].SetQualityEffect(goList[10]);
            m_ComposeItemCtrl[i].rootObj.GetComponent<UIButton>().onClick.Clear();
            m_ComposeItemCtrl[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ComposeItemCtrl[i].BtnOnClick));
        }

        m_TargetName = labelList[0];
        m_RedItemCountLabel = labelList[1];
        m_RateLabel = labelList[2];

        btnList[0].onClick.Add(new EventDelegate(OnComposeBtnClick));
        btnList[1].onClick.Add(new EventDelegate(OnHelpBtnClick));
    }

    /// <summary>
    /// Open and close events are broadcast to all components, so each handler first checks the name
    /// against this panel's object.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // An existing selection is kept across reopen; only the empty state is redrawn here.
        if (m_CurId < 0)
            InitComposePanel();

        CEventManager.Instance.RegisterEvent(EEventType.UI_BenYuanComposeSuccess, OnComposeSuccess);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // Hides the effect so a replay that was cut off does not show on the next open.
        if (m_Effect != null)
            m_Effect.SetActive(false);

        CEventManager.Instance.UnRegisterEvent(EEventType.UI_BenYuanComposeSuccess, OnComposeSuccess);
    }

    /// <summary>
    /// The group button's name is the first CompoundIDList entry, set in InitLeftPanel, so parsing
    /// it gives a Tab_ItemCompoundBase id. Non-numeric names or ids without a row are ignored
    /// without changing the selection.
    /// </summary>
    public void OnComposeParentBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
            return;

        Tab_ItemCompoundBase data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
        if (data == null)
            return;

        // Re-enables the previously selected button and disables this one, so the disabled state
        // marks the current selection.
        if (m_LastClickButton != null)
            m_LastClickButton.isEnabled = true;
        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = false;
            m_LastClickButton = btn;
        }

        m_CurId = id;
        InitComposePanel();

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// Same flow as the group click, for buttons whose name is set to a recipe ID by
    /// ResetComposeItem.
    /// </summary>
    public void OnComposeItemBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
            return;

        Tab_ItemCompoundBase data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
        if (data == null)
            return;

        if (m_LastClickButton != null)
            m_LastClickButton.isEnabled = true;
        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = false;
            m_LastClickButton = btn;
        }

        m_CurId = id;
        InitComposePanel();

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    public void OnComposeBtnClick()
    {
        // No selection means nothing to compose.
        if (m_CurId < 0)
            return;

        // m_Unit is null when the input is not owned or slot 0 is unused, so the request cannot
        // carry a Guid.
        if (m_Unit == null)
        {
            MessageTipManager.ShowTips(25114);
            return;
        }

        // Keeps the thousands part, sets the tens digit to 1 and keeps the units digit, dropping
        // the hundreds digit and the rest of the tens. Example: m_TargetId 12345 gives 12000 + 10
        // + 5 = 12015.
        int itemId = m_TargetId / 1000 * 1000 + 10 + m_TargetId % 10;
        // The data layer decides whether composing is allowed; on refusal nothing is sent here.
        if (!BenYuanData.CanCompoundBenYuan(itemId))
            return;

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanCompound msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanCompound();
        msg.Guid = m_Unit.Guid;
        msg.TargetId = itemId;
        // The result comes back as the UI_BenYuanComposeSuccess event, handled by
        // OnComposeSuccess.
        NetworkSystem.Instance.SendMessage(msg);
    }

    private string[] m_HelpParms;

    public void OnHelpBtnClick()
    {
        if (m_CurId < 0)
            return;

        // The format arguments are passed as material 1, material 2, then the BenYuan input name.
        string title = StrDictionary.GetClientDictionaryString("#{1554}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{25111}", m_HelpParms[1], m_HelpParms[2], m_HelpParms[0]), title, NGUIText.Alignment.Center);
    }

    /// <summary>
    /// The list, effect and sorting setup are built only on the first call. The pending-selection
    /// check runs on every call, so an external request to focus an item is honored each time the
    /// panel is initialized.
    /// </summary>
    public void Init()
    {
        if (!m_IsInited)
        {
            m_IsInited = true;

            InitLeftPanel();

            m_Effect = GameObject.Instantiate(m_EffectPrefab, m_EffectParent);
            m_Effect.SetActive(false);
            foreach (Renderer r in m_Effect.GetComponentsInChildren<Renderer>(true))
            {
                // Moves every renderer of the effect, including inactive children, onto this
                // sorting layer so it draws above the panel.
                r.sortingLayerName = "TYPE_STORY";
            }
        }

        CheckSelectItem();
    }

    /// <summary>
    /// Only type rows with Page 8 are listed. Existing children are reused by position and new ones
    /// are cloned from the prefab, so repeated calls do not duplicate entries. Surplus children
    /// beyond the matching rows are left as they are.
    /// </summary>
    private void InitLeftPanel()
    {
        int index = 0;
        foreach (Tab_ItemCompoundType data in DataInstance<Tab_ItemCompoundType>.Instance.GetData().Values)
        {
            if (data.Page != 8)
                continue;

            GameObject parent = null;
            if (index < m_BenYuanComposeList.transform.childCount)
            {
                parent = m_BenYuanComposeList.transform.GetChild(index).gameObject;
            }
            else
            {
                parent = GameObject.Instantiate(m_BenYuanComposeItemPrefab, m_BenYuanComposeList.transform);
            }

            ResetComposeParent(parent.transform, data);

            // The click handlers parse this name, so the first CompoundIDList entry must be a
            // valid Tab_ItemCompoundBase id.
            parent.name = data.CompoundIDList[0].ToString();

            ++index;
        }

        // Relayout and scroll reset are needed after children are renamed or added.
        m_BenYuanComposeList.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// Finds the group whose recipe needs BenYuanData.CurrentItemId as its second requirement and
    /// selects it as if clicked. Children with non-numeric names or no matching row are skipped.
    /// </summary>
    private void CheckSelectItem()
    {
        if (BenYuanData.CurrentItemId != -1)
        {
            int cCount = m_BenYuanComposeList.transform.childCount;
            for (int i = 0; i < cCount; i++)
            {
                GameObject go = m_BenYuanComposeList.transform.GetChild(i).gameObject;
                int id = -1;
                if (!int.TryParse(go.gameObject.name, out id))
                    continue;

                Tab_ItemCompoundBase data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
                if (data == null)
                    continue;

                int itemId = data.RequireIDList[1];
                if (BenYuanData.CurrentItemId == itemId)
                {
                    OnComposeParentBtnClick(go);
                    break;
                }
            }

            // The request is consumed whether or not a match was found, so it applies to one Init
            // call only.
            BenYuanData.CurrentItemId = -1;
        }
    }

    private void ResetComposeParent(Transform trans, Tab_ItemCompoundType data)
    {
        if (data == null)
            return;

        Transform nameLabel = trans.Find("Name");
        if (nameLabel != null)
        {
            UIManager.SetLabel(nameLabel.GetComponent<UILabel>(), data.Name);
        }

        UIButton btn = trans.GetComponent<UIButton>();
        if (btn != null)
        {
            // NGUI's onClick list is cleared and UIEventListener is used instead, because that
            // handler receives the clicked GameObject whose name carries the id.
            btn.onClick.Clear();
            UIEventListener.Get(btn.gameObject).onClick = OnComposeParentBtnClick;
        }
    }

    /// <summary>
    /// With bNew true the template first child is reused; otherwise the first child is cloned under
    /// the same list. The list must already have at least one child.
    /// </summary>
    private void ResetComposeItem(Transform list, Tab_ItemCompoundBase data, bool bNew)
    {
        if (data == null)
            return;

        GameObject go = null;
        if (bNew)
        {
            go = list.GetChild(0).gameObject;
        }
        else
        {
            go = GameObject.Instantiate(list.GetChild(0).gameObject, list);
        }

        go.name = data.ID.ToString();
        Transform nameLabel = go.transform.Find("Name");
        if (nameLabel != null)
        {
            UIManager.SetLabel(nameLabel.GetComponent<UILabel>(), data.Name);
        }

        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.onClick.Clear();
            UIEventListener.Get(btn.gameObject).onClick = OnComposeItemBtnClick;
        }
    }

    /// <summary>
    /// Collapses every group and returns the child index of go, or 0 when go is not a child.
    /// </summary>
    private int SetAllParentChildFalse(GameObject go)
    {
        int index = 0;
        for (int i = 0; i < m_BenYuanComposeList.transform.childCount; i++)
        {
            Transform trans = m_BenYuanComposeList.transform.GetChild(i);
            if (trans != null)
            {
                SetComposeParentActive(trans, false);
                if (trans.gameObject == go)
                    index = i;
            }
        }
        return index;
    }

    private void SetComposeParentActive(Transform trans, bool bActive)
    {
        // Expanding a group needs a grid relayout, since children may have changed while hidden.
        Transform transTmp = trans.Find("ChildList");
        if (transTmp != null)
        {
            transTmp.gameObject.SetActive(bActive);
            if (bActive)
            {
                UIGrid grid = transTmp.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }
        }

        transTmp = trans.Find("HeightLight");
        if (transTmp != null)
        {
            transTmp.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Active and Lock are opposites: an enabled slot shows its Active object and hides its Lock
    /// object.
    /// </summary>
    private void SetItemCtrlActive(Transform trans, bool bActive)
    {
        Transform transTmp = trans.Find("Active");
        if (transTmp != null)
        {
            transTmp.gameObject.SetActive(bActive);
        }

        transTmp = trans.Find("Lock");
        if (transTmp != null)
        {
            transTmp.gameObject.SetActive(!bActive);
        }
    }

    /// <summary>
    /// Rebuilds the right side from m_CurId. With no selection it hides the target, locks every
    /// slot, shows the placeholder rate text and hides the compose button. With a selection it
    /// unlocks all slots first, then fills them from the recipe's requirement lists, which are read
    /// in parallel by index.
    /// </summary>
    private void InitComposePanel()
    {
        if (m_CurId < 0)
        {
            m_TargetItemCtrl.rootObj.SetActive(false);

            SetItemCtrlActive(m_RedItemCtrl.rootTransform.parent, false);
            for (int i = 0; i < m_ComposeItemCtrl.Length; i++)
            {
                SetItemCtrlActive(m_ComposeItemCtrl[i].rootObj.transform.parent, false);
            }

            UIManager.SetLabel(m_RateLabel, StrDictionary.GetClientDictionaryString("#{1663011}"));
            m_ComposeBtn.gameObject.SetActive(false);

            return;
        }

        m_TargetItemCtrl.rootObj.SetActive(true);

        SetItemCtrlActive(m_RedItemCtrl.rootTransform.parent, true);
        for (int i = 0; i < m_ComposeItemCtrl.Length; i++)
        {
            SetItemCtrlActive(m_ComposeItemCtrl[i].rootObj.transform.parent, true);
        }

        m_ComposeBtn.gameObject.SetActive(true);

        Tab_ItemCompoundBase data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(m_CurId);
        // A selected id with no row leaves the slots unlocked but shows the previous contents.
        if (data == null)
            return;

        if (data.RequireIDList != null && data.RequireIDList.Count > 0)
        {
            for (int i = 0; i < data.RequireIDList.Count; i++)
            {
                // Only the first three requirements have slots; slot 0 is a BenYuan item, slots 1
                // and 2 are backpack items.
                if (i >= 3)
                    break;

                int id = data.RequireIDList[i];

                // A negative id marks an unused slot and leaves its display unchanged.
                if (id < 0)
                {
                    if (i == 0)
                    {
                        m_Unit = null;
                        m_TargetId = m_CurId;
                    }
                    continue;
                }

                if (i == 0)
                {
                    // The name carries the id for the item control's click handling.
                    m_RedItemCtrl.rootObj.name = id.ToString();

                    int count = BenYuanData.GetBenYuanItemCountById(id);
                    // A zero count shows the recipe's own target and the count in red. A negative
                    // count matches neither branch, so the label, m_Unit and m_TargetId keep their
                    // earlier values.
                    if (count == 0)
                    {
                        string countStr = string.Format("[ff0000]{0}[-]/{1}", count, data.RequireNumList[i]);
                        m_RedItemCountLabel.text = countStr;
                        // m_Unit is cleared here and for an unused slot 0. It must be reset on every recipe
                        // change, or a compose request would carry the Guid from the previously
                        // selected recipe.
                        m_Unit = null;

                        m_TargetId = m_CurId;

                        m_RedItemCtrl.ChangeItem(id);

                        // Looked up by the item id. A missing row returns
                        // before the target icon and name are set, so they keep the previous
                        // recipe's values.
                        Tab_BenYuanItemBase baseData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(id);
                        if (baseData == null)
                            return;
                        // An early return above skips slots 1 and 2, so their display stays from
                        // the previous recipe.
                        m_HelpParms[0] = baseData.Name;

                        if (data.CompoundID > 0)
                        {
                            m_TargetItemCtrl.ChangeItem(data.CompoundID);
                            UIManager.SetLabel(m_TargetName, data.Name);
                        }
                    }
                    else if (count > 0)
                    {
                        string countStr = string.Format("[ffffff]{0}[-]/{1}", count, data.RequireNumList[i]);
                        m_RedItemCountLabel.text = countStr;
                        m_Unit = BenYuanData.GetBenYuanCompoundItem(id);
                        m_RedItemCtrl.ChangeItem(m_Unit);

                        // The name is taken from the picked unit's own id, which may differ from
                        // the requirement id.
                        Tab_BenYuanItemBase baseData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_Unit.Id);
                        if (baseData == null)
                            return;
                        m_HelpParms[0] = baseData.Name;

                        if (data.CompoundID > 0)
                        {
                            // Keeps the owned unit's id except its last digit, which comes from
                            // the recipe target. Example: unit 12341 with CompoundID 503 gives
                            // 12340 + 3 = 12343.
                            int itemId = m_Unit.Id / 10 * 10 + data.CompoundID % 10;
                            Tab_BenYuanItemBase benYuanBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(itemId);
                            // If that derived id has no row, m_TargetId keeps its earlier value
                            // while m_Unit already points to the new unit.
                            if (benYuanBase == null)
                                return;
                            m_TargetId = itemId;
                            m_TargetItemCtrl.ChangeItem(itemId);
                            UIManager.SetLabel(m_TargetName, StrDictionary.GetClientDictionaryString("#{1663012}") + benYuanBase.Name);
                        }
                    }
                }
                else if (i == 1)
                {
                    m_ComposeItemCtrl[0].rootObj.name = id.ToString();
                    // A temporary CItem carries the required amount so the control shows the
                    // needed quantity.
                    CItem item = new CItem();
                    item.ItemId = id;
                    item.ItemCount = data.RequireNumList[i];
                    m_ComposeItemCtrl[0].ChangeItem(item);
                    m_HelpParms[1] = item.GetName();

                    // Compared with the backpack stock; red for none and white otherwise, shown as
                    // owned/required.
                    int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(id);
                    if (count == 0)
                    {
                        string countStr = string.Format("[ff0000]{0}[-]/{1}", count, data.RequireNumList[i]);
                        m_ComposeItemCtrl[0].SetCountLabel(countStr);
                    }
                    else if (count > 0)
                    {
                        string countStr = string.Format("[ffffff]{0}[-]/{1}", count, data.RequireNumList[i]);
                        m_ComposeItemCtrl[0].SetCountLabel(countStr);
                    }
                }
                else if (i == 2)
                {
                    // Same handling as slot 1, for the second material control.
                    m_ComposeItemCtrl[1].rootObj.name = id.ToString();
                    CItem item = new CItem();
                    item.ItemId = id;
                    item.ItemCount = data.RequireNumList[i];
                    m_ComposeItemCtrl[1].ChangeItem(item);
                    m_HelpParms[2] = item.GetName();

                    int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(id);
                    if (count == 0)
                    {
                        string countStr = string.Format("[ff0000]{0}[-]/{1}", count, data.RequireNumList[i]);
                        m_ComposeItemCtrl[1].SetCountLabel(countStr);
                    }
                    else if (count > 0)
                    {
                        string countStr = string.Format("[ffffff]{0}[-]/{1}", count, data.RequireNumList[i]);
                        m_ComposeItemCtrl[1].SetCountLabel(countStr);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes counts and the chosen unit after the server confirms.
    /// </summary>
    private void OnComposeSuccess()
    {
        InitComposePanel();

        // Deactivating before activating restarts the effect even if it is still playing from an
        // earlier success.
        m_Effect.SetActive(false);
        m_Effect.SetActive(true);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22032, 1f);
    }

    /// <summary>
    /// The close handler is run first so the success event is released, then the open and close
    /// subscriptions are removed.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnComponentOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnComponentClose, HandleOnDisable);
    }
}
