/*
 * Drives a panel that lists items grouped by type from the Tab_LingBaoType and Tab_LingBaoBase
 * tables and shows the selected item's model, combat power, level and attributes. Awake wires
 * widgets from an AttributeList, builds the two-level list in InitContent, and then selects an
 * entry automatically: one the data pool asked for, the first with a matching red point, or the
 * first group. Clicking a group expands it and may select its first item; clicking an item sets
 * CurId and redraws the detail area in ShowLingBaoPanel, choosing the unlocked view or one of two
 * unlock views. Show/hide panel events attach and detach the success events, which refresh labels,
 * red points and the model's shader settings in place. The unlock, level-up, qiling and decompose
 * buttons either send an unlock request or open other UI panels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.Item;
using Games.GlobeDefine;
using Shark;
using Games;
using Games.FakeObject;
using ixlavo.hotfix;

/// <summary>
/// Panel for the item collection, driven by ComponentBase's Awake/Update/Dispose rather than by
/// scene callbacks.
/// </summary>
public class LingBaoPanel : ComponentBase
{
    //组件
    private UITable m_LingBaoList;
    /// <summary>
    /// Scroll view that wraps m_LingBaoList; OnLingBaoParentBtnClick scrolls it and the auto-select
    /// routines keep it within bounds.
    /// </summary>
    private UIScrollView m_ScrollView;
    /// <summary>
    /// Shows the required unlock item in the item-unlock view; its click is rebound in
    /// InitInspector to its own BtnOnClick.
    /// </summary>
    private UIItemCtrl m_ItemCtrl;
    /// <summary>
    /// Template cloned in InitContent when the table has fewer group children than Tab_LingBaoType
    /// has rows.
    /// </summary>
    private GameObject m_LingBaoPrefab;
	private GameObject m_EffectParent;
	
	/// <summary>
	/// Prefab copied under GoldItemParent in Start to host the currency buttons.
	/// </summary>
	private GameObject GoldItem = null;
	private GameObject GoldItemParent = null;
	
	/// <summary>
	/// The three detail views: m_UnlockGo for unlocked items, m_LevelGo for level-gated unlocks and
	/// m_ItemGo for item-gated unlocks; only one is active at a time.
	/// </summary>
	private GameObject m_UnlockGo;
    private GameObject m_LevelGo;
    private GameObject m_ItemGo;
    /// <summary>
    /// Red points inside the detail area; the list's own red points are the "RedPoint" children of
    /// each group and item.
    /// </summary>
    private GameObject m_UnLockLevelRedPoint;
    private GameObject m_UnLockItemRedPoint;
    private GameObject m_QiLingRedPoint;
    private GameObject m_LevelUpRedPoint;
    private GameObject m_DecomposeRedPoint;
	private GameObject QualityEffect = null;
	private GameObject ItemTitle = null;

    /// <summary>
    /// Detail labels; the arrays below are filled from consecutive ranges of the AttributeList
    /// label list.
    /// </summary>
    private UILabel m_LingBaoCombatPower;
    private UILabel m_InfoLabel;
    private UILabel m_LingBaoLevelLabel;
    private UILabel m_LingBaoLevel;
    /// <summary>
    /// The three base-attribute rows come from the Tab_LingBaoLevelUp row of the shown level, and
    /// only their value labels get text.
    /// </summary>
    private UILabel[] m_BaseAttrNames;
    private UILabel[] m_BaseAttrValues;
    /// <summary>
    /// The four qiling rows hold name, value and percentage for each rolled or not-yet-rolled
    /// attribute.
    /// </summary>
    private UILabel[] m_QiLingAttrNames;
    private UILabel[] m_QiLingAttrValues;
    private UILabel[] m_QiLingRates;

    private UISprite m_BackgroundSprite;
    private UISprite m_LingBaoName;
    private UITexture m_TexFakeObj;
    /// <summary>
    /// Unlock buttons for the level-gated and item-gated views; ShowLingBaoPanel and
    /// UpdateUnLockBtnState enable them only when the condition is met.
    /// </summary>
    private UIButton m_LevelBtn;
    private UIButton m_ItemBtn;

    //变量
    private int m_Offset;

    //数据模型
    LingBaoData LingBaoData { get { return GameManager.gameManager.PlayerDataPool.LingBaoData; } }

    //3D模型
    private FakeObject m_BigIcon;
    /// <summary>
    /// Id of the selected Tab_LingBaoBase row; -1 until the first item click, and it is the id sent
    /// by the unlock, level-up and qiling actions.
    /// </summary>
    private int CurId;
    /// <summary>
    /// FakeObjId of the shown model, used as the child name looked up under "TransformOff" in
    /// Update and SetBigIconUnLock.
    /// </summary>
    private int m_CurModelId;
    /// <summary>
    /// False while the shown model belongs to a locked item; Update then re-applies the locked
    /// shader settings every frame.
    /// </summary>
    private bool m_IsUnLockModel;
    /// <summary>
    /// Set at the end of InitContent; HandleOnEnable reselects an entry only after the list exists.
    /// </summary>
    private bool m_IsInitFinish = false;
    /// <summary>
    /// When true, expanding a group also selects its first item; auto-select routines clear it
    /// before their own explicit item click so that click is not overridden.
    /// </summary>
    private bool m_IsAutoSelectFirst = false;

    //选择高亮
    private GameObject LastClickGo;
    /// <summary>
    /// Item button currently shown as selected (disabled); it is re-enabled when another item is
    /// clicked.
    /// </summary>
    private UIButton LastClickButton;

    //颜色
    private string m_LockColor;
    private string m_BaseNameColor;
    private string m_BaseAttrColor;
    private string m_UnLockColor_White;
    private string m_UnLockColor_Blue;
    private string m_UnLockColor_Purple;
    private string m_UnLockColor_Orange;
    private string m_UnLockColor_Red;

	/// <summary>
	/// Effect names, prefixed with "UIEffect/" when created through EffectManager.
	/// </summary>
	private string EFFECT_NAME_ZhanDouli;
	private string EFFECT_NAME_ITEM;

    public override void Awake()
    {
        // Order matters: the label arrays must exist before InitInspector reads their lengths, and
        // ClearLabel in Init needs the labels InitInspector assigns.
        InitVariables();
        InitInspector();

        Init();

        // At this point m_IsInitFinish is still false, so this call only registers the success
        // events for the current showing.
        HandleOnEnable(rootObj.name);
		
		// Start is called here directly, so the list is built and an entry selected during Awake.
		Start ();
		
		// Panel show/hide events arrive for every panel; the handlers filter by this panel's root
		// object name.
		CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ShowUIPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_HideUIPanel, HandleOnDisable);
    }

    void InitVariables()
    {
        // Sizes set here fix how many labels InitInspector takes from the AttributeList: 3 + 3 + 4
        // + 4 + 4 after the first four.
        m_BaseAttrNames = new UILabel[3];
        m_BaseAttrValues = new UILabel[3];
        m_QiLingAttrNames = new UILabel[4];
        m_QiLingAttrValues = new UILabel[4];
        m_QiLingRates = new UILabel[4];
        // Scroll distance per group index in OnLingBaoParentBtnClick, e.g. expanding the group at
        // index 2 scrolls by 140.
        m_Offset = 70;
        CurId = -1;
        //颜色
        m_LockColor = "7C7C7C";
        m_BaseNameColor = "D3E0FB";
        m_BaseAttrColor = "399FF6";
        m_UnLockColor_White = "FFFFFF";
        m_UnLockColor_Blue = "399FF6";
        m_UnLockColor_Purple = "D300FF";
        m_UnLockColor_Orange = "FFA500";
        m_UnLockColor_Red = "FF0000";

        EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";
		EFFECT_NAME_ITEM = "BG_UI_lingbao_01";
    }

    /// <summary>
    /// Maps AttributeList slots to fields by fixed index, so the prefab's lists must hold at least
    /// 17 game objects, 22 labels, 2 sprites, 1 texture and 5 buttons in this order.
    /// </summary>
    void InitInspector()
    {
        AttributeList list = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjects = list.m_lstGameObj;
        List<UILabel> labels = list.m_lstLabel;
        List<UISprite> sprites = list.m_lstSprite;
        List<UITexture> textures = list.m_lstTexture;
        List<UIButton> buttons = list.m_lstUIButton;

        m_LingBaoList = gameObjects[0].GetComponent<UITable>();
        m_ScrollView = gameObjects[1].GetComponent<UIScrollView>();
        // CheckAndAddComp gets or adds the UIItemCtrl on that object.
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(gameObjects[2], true, null);
        m_LingBaoPrefab = gameObjects[3];
		m_EffectParent = gameObjects[4];
		
		GoldItem = gameObjects[5];
		GoldItemParent = gameObjects[6];
		
		m_UnlockGo = gameObjects[7];
        m_LevelGo = gameObjects[8];
        m_ItemGo = gameObjects[9];
        m_UnLockLevelRedPoint = gameObjects[10];
        m_UnLockItemRedPoint = gameObjects[11];
        m_QiLingRedPoint = gameObjects[12];
        m_LevelUpRedPoint = gameObjects[13];
        m_DecomposeRedPoint = gameObjects[14];
		QualityEffect = gameObjects[15];
		ItemTitle = gameObjects[16];
		
		
        m_ItemCtrl.SetQualityEffect(QualityEffect);
        m_ItemCtrl.SetItemTitle(ItemTitle);
        // Existing click handlers are cleared so the item icon's button runs only the control's
        // own BtnOnClick.
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));
		
        m_LingBaoCombatPower = labels[0];
        m_InfoLabel = labels[1];
        m_LingBaoLevelLabel = labels[2];
        m_LingBaoLevel = labels[3];
        // Labels 0–3 are the fixed detail labels; the loops below take labels 4–6 as base names,
        // 7–9 as base values, 10–13 as qiling names, 14–17 as qiling values and 18–21 as rates.
        for (int i = 0; i < m_BaseAttrNames.Length; i++)
        {
            m_BaseAttrNames[i] = labels[4 + i];
        }
        for (int i = 0; i < m_BaseAttrValues.Length; i++)
        {
            m_BaseAttrValues[i] = labels[4 + m_BaseAttrNames.Length + i];
        }
        for (int i = 0; i < m_QiLingAttrNames.Length; i++)
        {
            m_QiLingAttrNames[i] = labels[4 + m_BaseAttrNames.Length + m_BaseAttrValues.Length + i];
        }
        for (int i = 0; i < m_QiLingAttrValues.Length; i++)
        {
            m_QiLingAttrValues[i] = labels[4 + m_BaseAttrNames.Length + m_BaseAttrValues.Length + m_QiLingAttrNames.Length + i];
        }
        for (int i = 0; i < m_QiLingRates.Length; i++)
        {
            m_QiLingRates[i] = labels[4 + m_BaseAttrNames.Length + m_BaseAttrValues.Length + m_QiLingAttrNames.Length + m_QiLingAttrValues.Length + i];
        }

        m_BackgroundSprite = sprites[0];
        m_LingBaoName = sprites[1];
        m_TexFakeObj = textures[0];
        m_LevelBtn = buttons[0];
        m_ItemBtn = buttons[1];
        // Both unlock buttons share one handler; which condition applies is decided in
        // LingBaoData.CanUnLockLingBao for CurId.
        buttons[0].onClick.Add(new EventDelegate(OnUnLockBtnClick));
        buttons[1].onClick.Add(new EventDelegate(OnUnLockBtnClick));
        buttons[2].onClick.Add(new EventDelegate(OnLevelUpBtnClick));
        buttons[3].onClick.Add(new EventDelegate(OnQiLingBtnClick));
        buttons[4].onClick.Add(new EventDelegate(OnDecomposeBtnClick));

    }
    

    /// <summary>
    /// Builds and selects the list, then sets red points for the chosen CurId, then adds the
    /// currency widget.
    /// </summary>
    void Start()
    {
        InitContent();
        SetLeftListRedPoint();
		
		
		// Adds a copy of GoldItem under GoldItemParent and configures the UIMoneyOpt found in it
		// with four money types.
		NGUITools.AddChild(GoldItemParent, GoldItem, true);
            var btn = GoldItemParent.transform.GetComponentInChildren<UIMoneyOpt>();
            btn.InitBtn(MONEYTYPE.MONEY_GOLD,MONEYTYPE.MONEY_ZHENZHUAN,MONEYTYPE.MONEY_ZUANSHI,MONEYTYPE.MONEY_YINLIANG);
	

    }

    /// <summary>
    /// Runs each frame from the owning UI system; the locked-model block retries until the model's
    /// "Model" node can be found.
    /// </summary>
    public override void Update()
    {
        //判断模型是否解锁刷新
        if (!m_IsUnLockModel)
        {
            // Path is FakeObjRoot/TransformOff/<m_CurModelId>/Model; any missing step ends this
            // frame's work before m_BigIcon.Update runs.
            Transform FakeObjRoot = GameManager.gameManager.ActiveScene.FakeObjRoot.transform.Find("TransformOff");
            if (FakeObjRoot == null)
            {
                return;
            }
            FakeObjRoot = FakeObjRoot.transform.Find(m_CurModelId + "");
            if (FakeObjRoot == null)
            {
                return;
            }
            FakeObjRoot = FakeObjRoot.transform.Find("Model");
            if (FakeObjRoot == null)
            {
                return;
            }
            SkinnedMeshRenderer[] sks = FakeObjRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0; i < sks.Length; i++)
            {
                // Locked items get _GrayRange 1 and _GrayPow 0 on every skinned mesh material;
                // SetBigIconUnLock writes _GrayRange 0 instead.
                sks[i].material.SetFloat("_GrayRange", 1f);
                sks[i].material.SetFloat("_GrayPow", 0f);
            }
            // A "Bone001" child, when present, is hidden while locked and shown again by
            // SetBigIconUnLock.
            FakeObjRoot = FakeObjRoot.Find("Bone001");
            if (FakeObjRoot != null)
            {
                FakeObjRoot.gameObject.SetActive(false);
            }
        }

        //更新模型
        if (m_BigIcon != null)
        {
            m_BigIcon.Update();
        }
    }

    /// <summary>
    /// Called for every panel-show event and once from Awake; only this panel's name passes the
    /// filter.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        if (m_BigIcon != null)
        {
            m_BigIcon.ShowFakeObj();
        }
        // On a later showing the list is collapsed and reselected, using a pending ItemSelectId
        // first and consuming it by resetting it to -1.
        if (m_IsInitFinish)
        {
            SetAllParentChildFalse(null);
            LastClickGo = null;
            if (GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId != -1)
            {
                ItemSelect(GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId);
                GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId = -1;
            }
            else
            {
                AutoSelectUnLock();
            }
            m_IsAutoSelectFirst = true;
            SetLeftListRedPoint();
        }
		// Success handlers are registered on each showing and removed in HandleOnDisable, so they
		// only run while the panel is visible.
		CEventManager.Instance.RegisterEvent<int>(EEventType.UI_LingBaoUnLockSuccess, OnUnLockSuccess);
		CEventManager.Instance.RegisterEvent(EEventType.UI_LocalSomeDataChanged, SetLeftListRedPoint);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_LingBaoLevelUpSuccess, UpdateLingBaoInfo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_LingBaoQiLingSuccess, UpdateLingBaoInfo);
    }

    /// <summary>
    /// Hides the 3D model without destroying it (HideFakeObj(false)) and detaches the success
    /// handlers.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        if (m_BigIcon != null)
        {
            m_BigIcon.HideFakeObj(false);
        }
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_LingBaoUnLockSuccess, OnUnLockSuccess);
		CEventManager.Instance.UnRegisterEvent(EEventType.UI_LocalSomeDataChanged, SetLeftListRedPoint);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_LingBaoLevelUpSuccess, UpdateLingBaoInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_LingBaoQiLingSuccess, UpdateLingBaoInfo);
    }
    /// <summary>
    /// Passes true to HideFakeObj, unlike the false used when the panel is only hidden.
    /// </summary>
    public void OnDestroy()
    {
        if (m_BigIcon != null)
        {
            m_BigIcon.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Starts with all three detail views hidden and empty labels until an item is selected, and
    /// creates the combat power effect once under m_EffectParent.
    /// </summary>
    void Init()
    {
        m_UnlockGo.SetActive(false);
        m_LevelGo.SetActive(false);
        m_ItemGo.SetActive(false);
        ClearLabel();
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_EffectParent, 0, EFFECT_NAME_ZhanDouli, -1, null);
    }
    //初始化所有领域
    void InitContent()
    {
        int nIndex = 0;
        var it1 = Shark.DataInstance<Tab_LingBaoType>.Instance.GetData().GetEnumerator();
        while (it1.MoveNext())
        {
            GameObject parent = null;
            if (nIndex < m_LingBaoList.transform.childCount)
            {
                parent = m_LingBaoList.transform.GetChild(nIndex).gameObject;
            }
            else
            {
                parent = GameObject.Instantiate(m_LingBaoPrefab, m_LingBaoList.transform) as GameObject;
            }
            // ResetLingBaoParent also hides the group's "ChildList", so every group starts
            // collapsed.
            ResetLingBaoParent(parent.transform, it1.Current.Value);
            parent.name = it1.Current.Key.ToString();
            nIndex++;
        }
        it1.Dispose();

        // Second pass adds one entry per Tab_LingBaoBase row under the group whose name equals the
        // row's Type; rows with no matching group are skipped.
        int LastId = -1;
        var it = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetData().GetEnumerator();
        while (it.MoveNext())
        {
            Transform parent = m_LingBaoList.transform.Find(it.Current.Value.Type.ToString());
            if (parent == null)
            {
                continue;
            }
            Transform child = parent.Find("ChildList");
            if (child != null)
            {
                // The first row of each run of one Type reuses the template child 0 and later rows
                // clone it, e.g. types 1,1,2 give one reuse and one clone in group 1 and one reuse
                // in group 2; rows of a Type must be consecutive, as a repeated run rewrites child
                // 0.
                ResetLingBaoItem(child, it.Current.Value, LastId != it.Current.Value.Type);
            }
            LastId = it.Current.Value.Type;
        }
        it.Dispose();

        m_IsInitFinish = true;

        // Selection priority on first build: a pending ItemSelectId, then the level-up flag, then
        // the qiling flag, then the unlock search; each consumed request is reset so it applies
        // once.
        if (GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId != -1)
        {
            ItemSelect(GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId);
            GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId = -1;
        }
        else if (GameManager.gameManager.PlayerDataPool.LingBaoData.AutoSelectLevelUp)
        {
            AutoSelectLevelUp();
            GameManager.gameManager.PlayerDataPool.LingBaoData.AutoSelectLevelUp = false;
        }
        else if (GameManager.gameManager.PlayerDataPool.LingBaoData.AutoSelectQiLing)
        {
            AutoSelectQiLing();
            GameManager.gameManager.PlayerDataPool.LingBaoData.AutoSelectQiLing = false;
        }
        else
        {
            AutoSelectUnLock();
        }
        // Set after the initial selection so later group clicks auto-select their first item.
        m_IsAutoSelectFirst = true;
    }

    /// <summary>
    /// Walks groups and items in list order and selects the first item whose unlock red point is
    /// on, expanding its group first; with none found it expands the first group, which also
    /// selects that group's first item.
    /// </summary>
    void AutoSelectUnLock()
    {
        if (m_LingBaoList.transform.childCount > 0)
        {
            for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
            {
                Transform parent = m_LingBaoList.transform.GetChild(i);
                if (parent == null)
                {
                    continue;
                }
                Transform child = parent.Find("ChildList");
                if (child == null)
                {
                    continue;
                }
                for (int j = 0; j < child.childCount; j++)
                {
                    Transform item = child.GetChild(j);
                    int ItemId = -1;
                    // An item name that is not an integer ends the whole search, including the
                    // first-group fallback.
                    if (!int.TryParse(item.name, out ItemId))
                    {
                        return;
                    }
                    if (LingBaoData.CheckUnLockRedPoint(ItemId))
                    {
                        // Cleared so expanding the group does not click its first item before the
                        // matching item is clicked.
                        m_IsAutoSelectFirst = false;
                        OnLingBaoParentBtnClick(parent.gameObject);
                        OnLingBaoItemBtnClick(item.gameObject);
                        return;
                    }
                }
            }
            Transform first = m_LingBaoList.transform.GetChild(0);
            if (first != null)
            {
                m_IsAutoSelectFirst = true;
                OnLingBaoParentBtnClick(first.gameObject);
            }
            m_ScrollView.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Same search as AutoSelectUnLock, but matching the level-up red point.
    /// </summary>
    void AutoSelectLevelUp()
    {
        if (m_LingBaoList.transform.childCount > 0)
        {
            for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
            {
                Transform parent = m_LingBaoList.transform.GetChild(i);
                if (parent == null)
                {
                    continue;
                }
                Transform child = parent.Find("ChildList");
                if (child == null)
                {
                    continue;
                }
                for (int j = 0; j < child.childCount; j++)
                {
                    Transform item = child.GetChild(j);
                    int ItemId = -1;
                    if (!int.TryParse(item.name, out ItemId))
                    {
                        return;
                    }
                    if (LingBaoData.CheckLevelUpRedPoint(ItemId))
                    {
                        m_IsAutoSelectFirst = false;
                        OnLingBaoParentBtnClick(parent.gameObject);
                        OnLingBaoItemBtnClick(item.gameObject);
                        return;
                    }
                }
            }
            Transform first = m_LingBaoList.transform.GetChild(0);
            if (first != null)
            {
                m_IsAutoSelectFirst = true;
                OnLingBaoParentBtnClick(first.gameObject);
            }
            m_ScrollView.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Same search as AutoSelectUnLock, but matching the qiling red point.
    /// </summary>
    void AutoSelectQiLing()
    {
        if (m_LingBaoList.transform.childCount > 0)
        {
            for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
            {
                Transform parent = m_LingBaoList.transform.GetChild(i);
                if (parent == null)
                {
                    continue;
                }
                Transform child = parent.Find("ChildList");
                if (child == null)
                {
                    continue;
                }
                for (int j = 0; j < child.childCount; j++)
                {
                    Transform item = child.GetChild(j);
                    int ItemId = -1;
                    if (!int.TryParse(item.name, out ItemId))
                    {
                        return;
                    }
                    if (LingBaoData.CheckQiLingRedPoint(ItemId))
                    {
                        m_IsAutoSelectFirst = false;
                        OnLingBaoParentBtnClick(parent.gameObject);
                        OnLingBaoItemBtnClick(item.gameObject);
                        return;
                    }
                }
            }
            Transform first = m_LingBaoList.transform.GetChild(0);
            if (first != null)
            {
                m_IsAutoSelectFirst = true;
                OnLingBaoParentBtnClick(first.gameObject);
            }
            m_ScrollView.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Selects the first list entry for which CheckUnLockItem accepts the requested id; unlike the
    /// auto-select routines it has no fallback, so no match leaves the selection unchanged.
    /// </summary>
    void ItemSelect(int nItemId)
    {
        if (m_LingBaoList.transform.childCount > 0)
        {
            for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
            {
                Transform parent = m_LingBaoList.transform.GetChild(i);
                if (parent == null)
                {
                    continue;
                }
                Transform child = parent.Find("ChildList");
                if (child == null)
                {
                    continue;
                }
                for (int j = 0; j < child.childCount; j++)
                {
                    Transform item = child.GetChild(j);
                    int ItemId = -1;
                    if (!int.TryParse(item.name, out ItemId))
                    {
                        return;
                    }
                    if (LingBaoData.CheckUnLockItem(ItemId, nItemId))
                    {
                        m_IsAutoSelectFirst = false;
                        OnLingBaoParentBtnClick(parent.gameObject);
                        OnLingBaoItemBtnClick(item.gameObject);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reuses one FakeObject across selections, re-initialising it with the row's model id, and
    /// shows its camera's render target in m_TexFakeObj.
    /// </summary>
    void ShowBigIcon(int nId, bool bIsUnLock)
    {
        if (m_BigIcon == null)
        {
            m_BigIcon = new FakeObject();
        }
        m_BigIcon.initFakeObject(nId, GameManager.gameManager.ActiveScene.FakeObjTrans,
            GameDefine_Globe.EFakeObjType.FAKEOBJ_TYPE_LINGBAO,
            -1, -1, -1, -1, -1, -1, -1,EFakeObjActivityAvatarType.Active_Panel);
        m_BigIcon.HideWeapons();
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_CurModelId = nId;
        // Recorded so Update knows whether to keep applying the locked material settings to this
        // model.
        m_IsUnLockModel = bIsUnLock;
    }

    /// <summary>
    /// Redraws the detail area for one row; the group row is found by integer division, e.g. id 23
    /// looks up Tab_LingBaoType 2.
    /// </summary>
    void ShowLingBaoPanel(int nId)
    {
        Tab_LingBaoBase tab = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }
        Tab_LingBaoType father = Shark.DataInstance<Tab_LingBaoType>.Instance.GetDataById(nId / 10);
        if (father == null)
        {
            return;
        }
        m_LingBaoName.spriteName = tab.NameSprite;
        m_BackgroundSprite.spriteName = father.BgSpriteName;
        // Unlocked means the id is in LingBaoData.LingBaoList; this branch also needs the unit
        // data, and returns before ShowAttrInfo without it.
        if (CheckUnLock(nId))
        {
            if (LingBaoData.GetLingBaoUnitById(nId) == null)
            {
                return;
            }
            m_UnlockGo.SetActive(true);
            m_LevelGo.SetActive(false);
            m_ItemGo.SetActive(false);
            ShowBigIcon(tab.FakeObjId, true);
            m_LingBaoCombatPower.text = LingBaoData.GetLingBaoCombatPower(nId).ToString();
            m_QiLingRedPoint.SetActive(LingBaoData.CheckQiLingRedPoint(nId));
            m_LevelUpRedPoint.SetActive(LingBaoData.CheckLevelUpRedPoint(nId));
            m_DecomposeRedPoint.SetActive(LingBaoData.CheckDecomposeRedPoint());
        }
        else
        {
            // UnlockType 1 needs another item (UnlockParam) at level UnlockParamSec or more;
            // UnlockType 2 needs UnlockParamSec copies of item UnlockParam in the backpack. Other
            // types show no unlock view.
            switch (tab.UnlockType)
            {
                case 1:
                    {
                        m_UnlockGo.SetActive(false);
                        m_LevelGo.SetActive(true);
                        m_ItemGo.SetActive(false);
                        Tab_LingBaoBase tab_Base = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetDataById(tab.UnlockParam);
                        if (tab_Base == null)
                        {
                            return;
                        }
                        // A required item that is not owned yet counts as not meeting the level,
                        // so the button stays disabled.
                        GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(tab.UnlockParam);
                        if (unit == null)
                        {
                            m_LevelBtn.isEnabled = false;
                        }
                        else
                        {
                            m_LevelBtn.isEnabled = unit.Level >= tab.UnlockParamSec;
                        }
                        m_InfoLabel.text = StrDictionary.GetClientDictionaryString("#{25220}", tab_Base.Name, tab.UnlockParamSec);
                        m_UnLockLevelRedPoint.SetActive(LingBaoData.CheckUnLockRedPoint(nId));
                    }
                    break;
                case 2:
                    {
                        m_UnlockGo.SetActive(false);
                        m_LevelGo.SetActive(false);
                        m_ItemGo.SetActive(true);
                        // A negative required item id returns here, leaving the combat power,
                        // model and attributes below unset.
                        int ItemId = tab.UnlockParam;
                        int neededItemCount = tab.UnlockParamSec;
                        if (ItemId < 0)
                        {
                            return;
                        }
                        int HaveCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId);
                        CItem item = new CItem();
                        item.ItemId = ItemId;
                        m_ItemCtrl.ChangeItem(item);
                        // Count text uses colour markup, e.g. 2 owned of 5 needed gives
                        // "[ff0a0a]2[-]/5" and a disabled button; 5 or more gives white text and
                        // an enabled button.
                        if (HaveCount < neededItemCount)
                        {
                            m_ItemCtrl.SetCountLabel(string.Format("[ff0a0a]{0}[-]/{1}", HaveCount, neededItemCount));
                            m_ItemBtn.isEnabled = false;
                        }
                        else
                        {
                            m_ItemCtrl.SetCountLabel(string.Format("[ffffff]{0}[-]/{1}", HaveCount, neededItemCount));
                            m_ItemBtn.isEnabled = true;
                        }
                        m_UnLockItemRedPoint.SetActive(LingBaoData.CheckUnLockRedPoint(nId));
                    }
                    break;
            }
            // Locked items still show combat power and a model, the model flagged locked for the
            // material handling in Update.
            m_LingBaoCombatPower.text = LingBaoData.GetLingBaoCombatPower(nId).ToString();
            ShowBigIcon(tab.FakeObjId, false);
            UpdateUnLockBtnState(nId);
        }
        ShowAttrInfo(nId);
    }

    /// <summary>
    /// Recomputes only the unlock buttons' enabled state with the same rules as ShowLingBaoPanel,
    /// for refreshes after data changes.
    /// </summary>
    void UpdateUnLockBtnState(int nId)
    {
        Tab_LingBaoBase tab = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }
        switch (tab.UnlockType)
        {
            case 1:
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(tab.UnlockParam);
                if (unit == null)
                {
                    m_LevelBtn.isEnabled = false;
                    break;
                }
                m_LevelBtn.isEnabled = unit.Level >= tab.UnlockParamSec;
                break;
            case 2:
                int ItemId = tab.UnlockParam;
                int neededItemCount = tab.UnlockParamSec;
                if (ItemId < 0)
                {
                    return;
                }
                int HaveCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId);
                if (HaveCount < neededItemCount)
                {
                    m_ItemBtn.isEnabled = false;
                }
                else
                {
                    m_ItemBtn.isEnabled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Fills the level and attribute labels, from the owned unit when present and otherwise as a
    /// locked level-1 preview; any missing table row returns early, leaving labels as ClearLabel
    /// left them.
    /// </summary>
    void ShowAttrInfo(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(nId);
        if (unit != null)
        {
            Tab_LingBaoBase tab_base = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetDataById(unit.Id);
            if (tab_base == null)
            {
                return;
            }
            // Level rows are keyed as id × 1000 + level, e.g. id 23 at level 5 reads row 23005.
            Tab_LingBaoLevelUp tab_levelUp = Shark.DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(unit.Id * 1000 + unit.Level);
            if (tab_levelUp == null)
            {
                return;
            }
            // Qiling settings are looked up by the item's Type, not its own id.
            Tab_LingBaoQiLing tab_qiling = Shark.DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(tab_base.Type);
            if (tab_qiling == null)
            {
                return;
            }
            m_LingBaoLevel.text = unit.Level.ToString();
            SetLabelColor(m_LingBaoLevelLabel, m_BaseNameColor);
            SetLabelColor(m_LingBaoLevel, m_BaseAttrColor);
            for (int i = 0; i < m_BaseAttrNames.Length; i++)
            {
                // A level row with fewer than three attributes, or a negative id or value, returns
                // from the whole method, so the qiling rows below stay empty.
                if (i >= tab_levelUp.AttrIdList.Count)
                {
                    return;
                }
                int attrId = tab_levelUp.AttrIdList[i];
                int attrValue = tab_levelUp.AttrValueList[i];
                if (attrId < 0 || attrValue < 0)
                {
                    return;
                }

                m_BaseAttrValues[i].text = "+" + attrValue;
                SetLabelColor(m_BaseAttrNames[i], m_BaseNameColor);
                SetLabelColor(m_BaseAttrValues[i], m_BaseAttrColor);
            }
            // Maps each base attribute id to its base value; the first value wins for duplicate
            // ids, and every attribute the unit rolled must appear here or the lookups below
            // throw.
            Dictionary<int, int> attrDic = new Dictionary<int, int>();
            for (int i = 0; i < tab_base.AttrIdList.Count; i++)
            {
                int key = tab_base.AttrIdList[i];
                int value = tab_base.AttrValueList[i];
                if (!attrDic.ContainsKey(key))
                {
                    attrDic.Add(key, value);
                }
            }

            // Collects base attributes the unit has not rolled yet, in table order, to fill the
            // qiling rows after the rolled ones.
            int offset = 0;
            List<int> emptyList = new List<int>();
            for (int i = 0; i < tab_base.AttrIdList.Count; i++)
            {
                int attrId = tab_base.AttrIdList[i];
                bool bHasAttr = false;
                for (int j = 0; j < unit.AttrList.Count; j++)
                {
                    if (unit.AttrList[j].AttrId == attrId)
                    {
                        bHasAttr = true;
                        break;
                    }
                }
                if (!bHasAttr)
                {
                    emptyList.Add(attrId);
                }
            }
            for (int i = 0; i < m_QiLingAttrNames.Length; i++)
            {
                // Rates are stored in hundredths of a percent, e.g. Rate 3500 on base value 200
                // shows "+70" and "(35%)" and falls in the blue band (20, 40].
                if (i < unit.AttrList.Count)
                {
                    int attrId = unit.AttrList[i].AttrId;
                    int Rate = unit.AttrList[i].Rate;
                    if (attrId < 0 || Rate < 0)
                    {
                        return;
                    }
                    m_QiLingAttrNames[i].text = StrDictionary.GetClientDictionaryString(string.Format("\"#{0}\"", attrId)) + ":";
                    m_QiLingAttrValues[i].text = "+" + UIManager.GetAttrValueTxt(attrDic[attrId] * Rate / 10000, (EPropertyType)attrId, 0);
                    m_QiLingRates[i].text = string.Format("({0}%)", Rate / 100);
                    // Bands use the whole percent after integer division, so a rate under 100 (0%)
                    // or over 10000 matches no band and the labels keep their previous colour.
                    Rate /= 100;
                    if (Rate > 0 && Rate <= 20)
                    {
                        SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_White);
                        SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_White);
                        SetLabelColor(m_QiLingRates[i], m_UnLockColor_White);
                    }
                    else if (Rate > 20 && Rate <= 40)
                    {
                        SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Blue);
                        SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Blue);
                        SetLabelColor(m_QiLingRates[i], m_UnLockColor_Blue);
                    }
                    else if (Rate > 40 && Rate <= 60)
                    {
                        SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Purple);
                        SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Purple);
                        SetLabelColor(m_QiLingRates[i], m_UnLockColor_Purple);
                    }
                    else if (Rate > 60 && Rate <= 80)
                    {
                        SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Orange);
                        SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Orange);
                        SetLabelColor(m_QiLingRates[i], m_UnLockColor_Orange);
                    }
                    else if (Rate > 80 && Rate <= 100)
                    {
                        SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Red);
                        SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Red);
                        SetLabelColor(m_QiLingRates[i], m_UnLockColor_Red);
                    }
                }
                else
                {
                    // Each slot past the rolled attributes takes the next unrolled one via offset
                    // and previews it at the type's DefaultAttrValue in the lock colour.
                    for (int j = offset; j < emptyList.Count; j++)
                    {
                        int attrId = emptyList[j];
                        if (attrId < 0)
                        {
                            continue;
                        }
                        int Rate = tab_qiling.DefaultAttrValue;
                        m_QiLingAttrNames[i].text = StrDictionary.GetClientDictionaryString(string.Format("\"#{0}\"", attrId)) + ":";
                        m_QiLingAttrValues[i].text = "+" + UIManager.GetAttrValueTxt(attrDic[attrId] * Rate / 10000, (EPropertyType)attrId, 0);
                        m_QiLingRates[i].text = StrDictionary.GetClientDictionaryString("#{1663019}");
                        SetLabelColor(m_QiLingAttrNames[i], m_LockColor);
                        SetLabelColor(m_QiLingAttrValues[i], m_LockColor);
                        SetLabelColor(m_QiLingRates[i], m_LockColor);
                        offset++;
                        break;
                    }
                }
            }
        }
        else
        {
            // Locked preview: level 1 values from row id × 1000 + 1 and the first four base
            // attributes at DefaultAttrValue, all in the lock colour.
            Tab_LingBaoBase tab_base = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
            if (tab_base == null)
            {
                return;
            }
            Tab_LingBaoLevelUp tab_levelUp = Shark.DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(nId * 1000 + 1);
            if (tab_levelUp == null)
            {
                return;
            }
            Tab_LingBaoQiLing tab_qiling = Shark.DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(tab_base.Type);
            if (tab_qiling == null)
            {
                return;
            }
            m_LingBaoLevel.text = "1";
            SetLabelColor(m_LingBaoLevelLabel, m_LockColor);
            SetLabelColor(m_LingBaoLevel, m_LockColor);
            for (int i = 0; i < m_BaseAttrNames.Length; i++)
            {
                if (i >= tab_levelUp.AttrIdList.Count)
                {
                    return;
                }
                int attrId = tab_levelUp.AttrIdList[i];
                int attrValue = tab_levelUp.AttrValueList[i];
                if (attrId < 0 || attrValue < 0)
                {
                    return;
                }
                m_BaseAttrValues[i].text = "+" + attrValue;
                SetLabelColor(m_BaseAttrNames[i], m_LockColor);
                SetLabelColor(m_BaseAttrValues[i], m_LockColor);
            }

            for (int i = 0; i < m_QiLingAttrNames.Length; i++)
            {
                if (i >= tab_base.AttrIdList.Count)
                {
                    return;
                }
                int attrId = tab_base.AttrIdList[i];
                int Rate = tab_qiling.DefaultAttrValue;
                if (attrId < 0 || Rate < 0)
                {
                    return;
                }
                m_QiLingAttrNames[i].text = StrDictionary.GetClientDictionaryString(string.Format("\"#{0}\"", attrId)) + ":";
                m_QiLingAttrValues[i].text = "+" + UIManager.GetAttrValueTxt(tab_base.AttrValueList[i] * Rate / 10000, (EPropertyType)attrId, 0);
                m_QiLingRates[i].text = StrDictionary.GetClientDictionaryString("#{1663019}");
                SetLabelColor(m_QiLingAttrNames[i], m_LockColor);
                SetLabelColor(m_QiLingAttrValues[i], m_LockColor);
                SetLabelColor(m_QiLingRates[i], m_LockColor);
            }
        }
    }

    /// <summary>
    /// Handler for the level-up and qiling success events; does nothing until the unit exists, then
    /// refreshes labels, the list entry's combat text, unlock buttons and red points.
    /// </summary>
    void UpdateLingBaoInfo(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(nId);
        if (unit == null)
        {
            return;
        }
        m_LingBaoLevel.text = unit.Level.ToString();
        m_LingBaoCombatPower.text = LingBaoData.GetLingBaoCombatPower(unit.Id).ToString();
        ShowAttrInfo(nId);
        SetLingBaoItemCombatPower(nId);
        UpdateUnLockBtnState(nId);
        m_QiLingRedPoint.SetActive(LingBaoData.CheckQiLingRedPoint(nId));
        m_LevelUpRedPoint.SetActive(LingBaoData.CheckLevelUpRedPoint(nId));
        m_DecomposeRedPoint.SetActive(LingBaoData.CheckDecomposeRedPoint());
    }

    /// <summary>
    /// Sets up one group header: name, type-specific colouring, collapsed child list, and a click
    /// listener routed through UIEventListener instead of the UIButton's onClick list.
    /// </summary>
    void ResetLingBaoParent(Transform trans, Tab_LingBaoType data)
    {
        if (data == null)
        {
            return;
        }
        Transform name = trans.Find("Name");
        if (name != null)
        {
            UIManager.SetLabel(name.GetComponent<UILabel>(), data.Name);
            SetLingBaoParentColor(name.GetComponent<UILabel>(), data.Id);
        }
        name = trans.Find("ChildList");
        if (name != null)
        {
            name.gameObject.SetActive(false);
        }
        UIButton button = trans.GetComponent<UIButton>();
        if (button != null)
        {
            button.onClick.Clear();
            UIEventListener.Get(button.gameObject).onClick = OnLingBaoParentBtnClick;
        }
    }

    /// <summary>
    /// bNew selects whether the template entry itself is reused or cloned; either way the entry is
    /// renamed to the row id, which the click handler and searches parse back.
    /// </summary>
    void ResetLingBaoItem(Transform list, Tab_LingBaoBase data, bool bNew)
    {
        if (data == null)
        {
            return;
        }
        GameObject item = null;
        if (bNew)
        {
            item = list.GetChild(0).gameObject;
        }
        else
        {
            item = GameObject.Instantiate(list.GetChild(0).gameObject, list) as GameObject;
        }
        item.name = data.Id.ToString();
        Transform trans = item.transform.Find("Name");
        if (trans != null)
        {
            UIManager.SetLabel(trans.GetComponent<UILabel>(), data.Name);
        }
        trans = item.transform.Find("Combat");
        if (trans != null)
        {
            // Unlocked entries show a text prefix plus current combat power; locked ones show one
            // of two texts by unlock type.
            if (CheckUnLock(data.Id))
            {
                UIManager.SetLabel(trans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1663020}") + LingBaoData.GetLingBaoCombatPower(data.Id));
            }
            else
            {
                switch (data.UnlockType)
                {
                    case 1:
                        {
                            UIManager.SetLabel(trans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1663021}"));
                        }
                        break;
                    case 2:
                        {
                            UIManager.SetLabel(trans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1663022}"));
                        }
                        break;
                }
            }
        }
        UIButton button = item.GetComponent<UIButton>();
        if (button != null)
        {
            button.onClick.Clear();
            UIEventListener.Get(button.gameObject).onClick = OnLingBaoItemBtnClick;
        }
    }

    /// <summary>
    /// Collapses every group and returns the index of go among them, or 0 when go is null or not
    /// found.
    /// </summary>
    int SetAllParentChildFalse(GameObject go)
    {
        int offest = 0;
        for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
        {
            Transform parent = m_LingBaoList.transform.GetChild(i);
            if (parent != null)
            {
                SetParentActive(parent, false);
                if (parent.gameObject == go)
                {
                    offest = i;
                }
            }
        }
        return offest;
    }

    /// <summary>
    /// Expanding repositions the child grid so entries lay out after becoming active; the arrow
    /// sprite is flipped vertically while open.
    /// </summary>
    void SetParentActive(Transform trans, bool bActive)
    {
        Transform child = trans.Find("ChildList");
        if (child != null)
        {
            child.gameObject.SetActive(bActive);
            if (bActive)
            {
                UIGrid grid = child.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }
        }
        child = trans.Find("Arrow");
        if (child != null)
        {
            child.GetComponent<UISprite>().flip = bActive ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
        }
    }

    /// <summary>
    /// Updates the combat text of the list entry named nId, stopping the inner scan once found.
    /// </summary>
    void SetLingBaoItemCombatPower(int nId)
    {
        for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
        {
            Transform parent = m_LingBaoList.transform.GetChild(i);
            if (parent == null)
            {
                continue;
            }
            Transform child = parent.Find("ChildList");
            if (child == null)
            {
                continue;
            }
            for (int j = 0; j < child.childCount; j++)
            {
                Transform item = child.GetChild(j);
                if (item == null)
                {
                    continue;
                }
                int ItemId = -1;
                if (!int.TryParse(item.gameObject.name, out ItemId))
                {
                    continue;
                }
                if (ItemId == nId)
                {
                    Transform combat = item.transform.Find("Combat");
                    if (combat != null)
                    {
                        UIManager.SetLabel(combat.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1663020}") + LingBaoData.GetLingBaoCombatPower(nId));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the detail-area red points for CurId and every list red point; each item's light
    /// is on if any of four checks holds, and a group's is on if any of its items is.
    /// </summary>
    void SetLeftListRedPoint()
    {
        m_QiLingRedPoint.SetActive(LingBaoData.CheckQiLingRedPoint(CurId));
        m_LevelUpRedPoint.SetActive(LingBaoData.CheckLevelUpRedPoint(CurId));
        m_DecomposeRedPoint.SetActive(LingBaoData.CheckDecomposeRedPoint());
        for (int i = 0; i < m_LingBaoList.transform.childCount; i++)
        {
            Transform parent = m_LingBaoList.transform.GetChild(i);
            if (parent == null)
            {
                continue;
            }
            Transform child = parent.Find("ChildList");
            if (child == null)
            {
                continue;
            }
            // Despite its name this accumulates whether any item in the group has a red point.
            bool bAllFalse = false;
            for (int j = 0; j < child.childCount; j++)
            {
                Transform item = child.GetChild(j);
                if (item == null)
                {
                    continue;
                }
                int ItemId = -1;
                if (!int.TryParse(item.gameObject.name, out ItemId))
                {
                    continue;
                }
                bool bUnlockRed = LingBaoData.CheckUnLockRedPoint(ItemId);
                bool bLevelUpRew = LingBaoData.CheckLevelUpRedPoint(ItemId);
                bool bQiLingRed = LingBaoData.CheckQiLingRedPoint(ItemId);
                bool bDecomposeRed = CheckDecomposeRedPoint(ItemId);

                // Each item and group must have a "RedPoint" child or these lines throw.
                item.Find("RedPoint").gameObject.SetActive(bUnlockRed || bLevelUpRew || bQiLingRed || bDecomposeRed);
                bAllFalse = bAllFalse || bUnlockRed || bLevelUpRew || bQiLingRed || bDecomposeRed;
            }
            parent.Find("RedPoint").gameObject.SetActive(bAllFalse);
        }
    }

    /// <summary>
    /// The decompose red point is a single global check, shown on an item only once that item is
    /// unlocked.
    /// </summary>
    bool CheckDecomposeRedPoint(int nId)
    {
        if (!CheckUnLock(nId))
        {
            return false;
        }
        if (LingBaoData.CheckDecomposeRedPoint())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Base attribute names are left untouched since only their values are rewritten per item.
    /// </summary>
    void ClearLabel()
    {
        m_LingBaoLevel.text = "";
        m_LingBaoCombatPower.text = "";
        for (int i = 0; i < m_BaseAttrNames.Length; i++)
        {
            m_BaseAttrValues[i].text = "";
        }
        for (int i = 0; i < m_QiLingAttrNames.Length; i++)
        {
            m_QiLingAttrNames[i].text = "";
            m_QiLingAttrValues[i].text = "";
            m_QiLingRates[i].text = "";
        }
    }

    /// <summary>
    /// Linear scan of owned units by id; an empty or null list, or a null entry before the match,
    /// reports locked.
    /// </summary>
    bool CheckUnLock(int nId)
    {
        if (LingBaoData.LingBaoList == null || LingBaoData.LingBaoList.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < LingBaoData.LingBaoList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.LingBaoList[i];
            if (unit == null)
            {
                return false;
            }
            if (unit.Id == nId)
            {
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// Applies a hex colour string through Utils.GetColorByString.
	/// </summary>
	void SetLabelColor(UILabel nLabel, string nColor)
    {
        nLabel.color = Utils.GetColorByString(nColor);
    }

    /// <summary>
    /// Group header styling for type ids 1–4; other ids get the gradient and outline settings with
    /// the label's existing colours.
    /// </summary>
    void SetLingBaoParentColor(UILabel nLabel, int nId)
    {
        nLabel.applyGradient = true;
        nLabel.effectStyle = UILabel.Effect.Outline8;
        nLabel.effectDistance = new Vector2(1, 2);
        switch (nId)
        {
            case 1:
                {
                    nLabel.gradientTop = Utils.GetColorByString("ffffff");
                    nLabel.gradientBottom = Utils.GetColorByString("d59aff");
                    nLabel.effectColor = Utils.GetColorByString("532492");
                }
                break;
            case 2:
                {
                    nLabel.gradientTop = Utils.GetColorByString("ffffff");
                    nLabel.gradientBottom = Utils.GetColorByString("ff9f41");
                    nLabel.effectColor = Utils.GetColorByString("894112");
                }
                break;
            case 3:
                {
                    nLabel.gradientTop = Utils.GetColorByString("ffffff");
                    nLabel.gradientBottom = Utils.GetColorByString("ff7878");
                    nLabel.effectColor = Utils.GetColorByString("8d1b1b");
                }
                break;
            case 4:
                {
                    nLabel.gradientTop = Utils.GetColorByString("ffffff");
                    nLabel.gradientBottom = Utils.GetColorByString("fff263");
                    nLabel.effectColor = Utils.GetColorByString("a87700");
                }
                break;
        }
    }

    /// <summary>
    /// Toggles a group: every group is collapsed, then go is reopened unless it was the last one
    /// clicked; the list is repositioned and scrolled by the group index × m_Offset.
    /// </summary>
    public void OnLingBaoParentBtnClick(GameObject go)
    {
        int offset = SetAllParentChildFalse(go);
        //打开列表
        if (LastClickGo != go)
        {
            SetParentActive(go.transform, true);
            // Opening a group selects its first entry only when m_IsAutoSelectFirst is set;
            // auto-select routines clear it to pick a specific entry themselves.
            if (m_IsAutoSelectFirst)
            {
                Transform child = go.transform.Find("ChildList");
                if (child != null && child.childCount > 0)
                {
                    OnLingBaoItemBtnClick(child.GetChild(0).gameObject);
                }
            }
        }
        m_LingBaoList.Reposition();
        UIManager.SetScrollViewOffset(m_ScrollView, offset * m_Offset, true);
        if (LastClickGo == go)
        {
            LastClickGo = null;
        }
        else
        {
            LastClickGo = go;
        }
        m_ScrollView.RestrictWithinBounds(true);
    }

    /// <summary>
    /// Parses the row id from the entry name, marks the entry selected by disabling its button,
    /// stores CurId and redraws the detail area from cleared labels.
    /// </summary>
    public void OnLingBaoItemBtnClick(GameObject go)
    {
        int nId = -1;
        if (!int.TryParse(go.name, out nId))
        {
            return;
        }
        Tab_LingBaoBase date = Shark.DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
        if (date == null)
        {
            return;
        }
        // The previous selection is re-enabled so only one entry shows the selected state.
        if (LastClickButton != null)
        {
            LastClickButton.isEnabled = true;
            LastClickButton.transform.Find("Name").GetComponent<UILabel>().color = Utils.GetColorByString("FFDA60");
            LastClickButton.transform.Find("Combat").GetComponent<UILabel>().color = Utils.GetColorByString("ffffff");
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null)
        {
            button.isEnabled = false;
            LastClickButton = button;
            go.transform.Find("Name").GetComponent<UILabel>().color = Utils.GetColorByString("FFDA60");
            go.transform.Find("Combat").GetComponent<UILabel>().color = Utils.GetColorByString("ffffff");
        }
        CurId = nId;
        ClearLabel();
        ShowLingBaoPanel(nId);
        //播放声音
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
    }

    /// <summary>
    /// Refreshes the detail area only when the unlocked id is the one on display and its unit data
    /// now exists; then the model is switched to its unlocked look and an effect plays over the
    /// model texture.
    /// </summary>
    void OnUnLockSuccess(int nId)
    {
        if (CurId == nId && LingBaoData.GetLingBaoUnitById(nId)!=null)
        {
            m_UnlockGo.SetActive(true);
            m_LevelGo.SetActive(false);
            m_ItemGo.SetActive(false);
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(nId);
            if (unit == null)
            {
                return;
            }
            SetBigIconUnLock();
            ShowAttrInfo(nId);
            SetLingBaoItemCombatPower(nId);
            m_LingBaoLevel.text = unit.Level.ToString();
            m_LingBaoCombatPower.text = LingBaoData.GetLingBaoCombatPower(nId).ToString();
            m_QiLingRedPoint.SetActive(LingBaoData.CheckQiLingRedPoint(nId));
            m_LevelUpRedPoint.SetActive(LingBaoData.CheckLevelUpRedPoint(nId));
            m_DecomposeRedPoint.SetActive(LingBaoData.CheckDecomposeRedPoint());
            EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ITEM, m_TexFakeObj.gameObject, 0, EFFECT_NAME_ITEM, 5000, null);
        }
    }

    /// <summary>
    /// Same model path as Update; setting m_IsUnLockModel only after the path resolves keeps Update
    /// retrying the locked settings if the model is not there yet.
    /// </summary>
    void SetBigIconUnLock()
    {
        Transform FakeObjRoot = GameManager.gameManager.ActiveScene.FakeObjRoot.transform.Find("TransformOff");
        if (FakeObjRoot == null)
        {
            return;
        }
        FakeObjRoot = FakeObjRoot.transform.Find(m_CurModelId + "");
        if (FakeObjRoot == null)
        {
            return;
        }
        FakeObjRoot = FakeObjRoot.transform.Find("Model");
        if (FakeObjRoot == null)
        {
            return;
        }
        m_IsUnLockModel = true;
        SkinnedMeshRenderer[] sks = FakeObjRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        for (int i = 0; i < sks.Length; i++)
        {
            sks[i].material.SetFloat("_GrayRange", 0f);
            sks[i].material.SetFloat("_GrayPow", 0f);
        }
        FakeObjRoot = FakeObjRoot.Find("Bone001");
        if (FakeObjRoot != null)
        {
            FakeObjRoot.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends an unlock request for CurId only when LingBaoData.CanUnLockLingBao allows it; the
    /// panel is updated later by OnUnLockSuccess when the success event fires for that id.
    /// </summary>
    public void OnUnLockBtnClick()
    {
        if (!LingBaoData.CanUnLockLingBao(CurId, true))
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnlockLingBao_Ask msg
            = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnlockLingBao_Ask();
        msg.Id = CurId;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// The selected id is sent in the show callback, so the event fires after the other panel has
    /// been shown.
    /// </summary>
    public void OnLevelUpBtnClick()
    {
        UIManager.ShowUI(381, (bSync, vParam) =>
         {
             CEventManager.Instance.FireEvent(EEventType.UI_LingBaoLevelUpSelect, CurId);
         });
    }

    public void OnQiLingBtnClick()
    {
        UIManager.ShowUI(380, (bSync, vParam) =>
         {
             CEventManager.Instance.FireEvent(EEventType.UI_LingBaoQiLingSelect, CurId);
         });
    }

    public void OnDecomposeBtnClick()
    {
        UIManager.ShowUI(382, null);
    }

    /// <summary>
    /// Tears down in order: success handlers, then the show/hide listeners added in Awake, then the
    /// model via OnDestroy.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ShowUIPanel, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_HideUIPanel, HandleOnDisable);
        OnDestroy();

    }
}
