/*
 * Builds a side-by-side equipment tooltip that compares the item in PlayerDataPool.PopItem with
 * the one in OtherPlayerData.PopItem. Awake binds widgets by index from the attribute list. Init
 * and Init_Other then clone section templates into each side's roots and add up the combat power
 * those sections report. Only the second item gets XiLian, ghost and suit-stone sections. After
 * both sides are filled, CheckLine closes a section's line, UpdateSize and UpdateSize_Other stack
 * the sections and size the backgrounds, and EquipCompare shows up or down arrows from the two
 * combat values. Teardown resets the compare flag, the other PopItem and the shared EquipUtils
 * attribute lists.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

/// <summary>
/// Each *_Other field mirrors its plain counterpart for the second item. Both sides clone the same
/// section templates.
/// </summary>
public class TipEquipCompare : ComponentBase
{
    #region 变量定义区域

    /// <summary>
    /// Roots for the first item's sections. An Init* method adds a child only while its root is
    /// empty, and UpdateSize reads childCount to decide which sections exist and where to place
    /// them.
    /// </summary>
    private GameObject m_StarRoot;
    private GameObject m_BgIcon;
    private GameObject m_BaseAttrRoot;
    private GameObject m_ExtinctAttrRoot;
    private GameObject m_MiracleAttrRoot;
    private GameObject m_AddAttrRoot;
    private GameObject m_DiamondRoot;
    private GameObject m_EquipSetStonRoot;
    private GameObject m_EquipGhostRoot;
    private GameObject m_EquipZhuHunRoot;

    /// <summary>
    /// Section templates that are cloned with NGUITools.AddChild into the roots of both sides.
    /// </summary>
    private GameObject m_BaseAttrTip;
    private GameObject m_ExtinctAttrTip;
    private GameObject m_MiracleOrXiLianAttrTip;
    private GameObject m_DiamondAttrTip;
    private GameObject m_EquipSuitObj;
    private GameObject m_EquipGhostAttrTip;
    private GameObject m_EquipZhuHunAttrTip;
    private GameObject m_MenPaiLimitObj;
    private GameObject m_ButtonObj;
    private GameObject m_ButtonObj2;
    private GameObject m_MySelfTitle;
    private GameObject m_CombatUp;
    private GameObject m_CombatDown;
    private GameObject m_CommonUp;
    private GameObject m_CommonDown;

    /// <summary>
    /// Roots and title for the second item, matching the first item's roots above.
    /// </summary>
    private GameObject m_StarRoot_Other;
    private GameObject m_BgIcon_Other;
    private GameObject m_BaseAttrRoot_Other;
    private GameObject m_ExtinctAttrRoot_Other;
    private GameObject m_MiracleAttrRoot_Other;
    private GameObject m_AddAttrRoot_Other;
    private GameObject m_DiamondRoot_Other;
    private GameObject m_EquipSetStonRoot_Other;
    private GameObject m_EquipGhost_Other;
    private GameObject m_EquipZhuHunRoot_Other;
    private GameObject m_MenPaiLimitObj_Other;
    private GameObject m_OtherSelfTitle;

    /// <summary>
    /// Each scroll view's bounds drive the background height in UpdateSize. Each center box is
    /// resized to match the visible scroll area.
    /// </summary>
    private UIScrollView m_EquipScrollView;
    private UIScrollView m_EquipScrollView_Other;
    private UIItemCtrl m_EquipItemCtrl;
    private UIItemCtrl m_EquipItemCtrl_Other;
    private ItemButtonLogic m_ButtonControl;
    private UIWidget m_AnchorWidget;
    private BoxCollider m_CenterBox;
    private BoxCollider m_CenterBox_Other;
    private TipQualityEffect m_TipQualityEffect;
    private TipQualityEffect m_TipQualityEffect_Other;

    private UILabel m_EquipName;
    private UILabel m_QiangHuaLvl;
    private UILabel m_EquipCombatValue;
    private UILabel m_EquipCommonValue;
    private UILabel m_EquipLimitTitle;
    private UILabel m_EquipLimitValue;
    private UILabel m_EquipProfession;
    private UILabel m_EquipComponent;
    private UILabel m_EquipQHLvl;
    private UILabel m_ChangeJobLimit;
    private UILabel m_EquipDesc;
    private UILabel m_ShouHuLimit;
    private UILabel m_ButtonLabel;

    private UILabel m_EquipName_Other;
    private UILabel m_QiangHuaLvl_Other;
    private UILabel m_EquipCombatValue_Other;
    private UILabel m_EquipCommonValue_Other;
    private UILabel m_EquipLimitTitle_Other;
    private UILabel m_EquipLimitValue_Other;
    private UILabel m_EquipProfession_Other;
    private UILabel m_EquipComponent_Other;
    private UILabel m_EquipQHLvl_Other;
    private UILabel m_EquipDesc_Other;
    private UILabel m_ShouHuLimit_Other;

    private UISprite m_QualityBg;
    private UISprite m_QualityBg_Other;
    /// <summary>
    /// Item control the tip was opened from. It is taken from whichever data pool matches the
    /// compare mode and deselected when the tip closes.
    /// </summary>
    private UIItemCtrl m_ItemCtrl;

    private CItem m_EquipItem;
    private Tab_CommonItem itemT;
    private Tab_EquipAttr equipT;
    /// <summary>
    /// Starts at -1 in InitAttr. The first item's value is reset to 0 in InitBaseInfo. The second
    /// item's value is filled from ShowEquipList or the player's strengthen levels.
    /// </summary>
    private int m_nQHLvl;
    /// <summary>
    /// Set false by ShowBtn when the first item has a negative guid, and set true when the second
    /// item is found in the player's own packs.
    /// </summary>
    private bool m_IsShowButton;
    private BaseAttrTip m_MyBaseAttrScript;
    private Vector3 m_CenterPos;

    private CItem m_EquipItem_Other;
    private Tab_CommonItem itemT_Other;
    private Tab_EquipAttr equipT_Other;
    private int m_nQHLvl_Other;
    /// <summary>
    /// VIP level of the second item's owner, read from ShowEquipList. It is passed to the diamond
    /// slot-unlock check and the diamond tip so slot availability follows that player.
    /// </summary>
    private int m_nVipLvl_Other;
    /// <summary>
    /// Running total of extra combat power reported by the second item's base, XiLian, ghost,
    /// diamond and suit sections. InitAddCombatValue_Other adds it to the item's own combat value.
    /// </summary>
    private float m_fAddCombatPower_Other;
    /// <summary>
    /// Base combat power summed from the base and miracle section scripts of each side.
    /// </summary>
    private float m_fBaseCombatPower_Other;
    private float m_fBaseCombatPower;

    #endregion
    /// <summary>
    /// Runs before anything else in Awake so the strengthen levels start at the -1 sentinel and the
    /// button flag starts true.
    /// </summary>
    private void InitAttr()
    {
        m_nQHLvl = -1;
        m_nQHLvl_Other = -1;
        m_IsShowButton = true;
        m_CenterPos = new Vector3(0, -143, 0);
    }

    /// <summary>
    /// Binds every widget by position in the lists from GetAttrList, so the order configured on the
    /// object must match these indices exactly. For example, goList[25] onward belongs to the
    /// second item, and a shifted entry would bind the wrong object without any error.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> goList = attrList.m_lstGameObj;
        List<UISprite> spList = attrList.m_lstSprite;
        List<UILabel> labelList = attrList.m_lstLabel;
        List<UIButton> lsUiBtn = attrList.m_lstUIButton;
        m_StarRoot = goList[0];
        m_BgIcon = goList[1];
        m_BaseAttrRoot = goList[2];
        m_ExtinctAttrRoot = goList[3];
        m_MiracleAttrRoot = goList[4];
        m_AddAttrRoot = goList[5];
        m_DiamondRoot = goList[6];
        m_EquipSetStonRoot = goList[7];
        m_EquipGhostRoot = goList[8];
        m_EquipZhuHunRoot = goList[9];
        m_BaseAttrTip = goList[10];
        m_ExtinctAttrTip = goList[11];
        m_MiracleOrXiLianAttrTip = goList[12];
        m_DiamondAttrTip = goList[13];
        m_EquipSuitObj = goList[14];
        m_EquipGhostAttrTip = goList[15];
        m_EquipZhuHunAttrTip = goList[16];
        m_MenPaiLimitObj = goList[17];
        m_ButtonObj = goList[18];
        m_ButtonObj2 = goList[19];
        m_MySelfTitle = goList[20];
        m_CombatUp = goList[21];
        m_CombatDown = goList[22];
        m_CommonUp = goList[23];
        m_CommonDown = goList[24];

        m_StarRoot_Other = goList[25];
        m_BgIcon_Other = goList[26];
        m_BaseAttrRoot_Other = goList[27];
        m_ExtinctAttrRoot_Other = goList[28];
        m_MiracleAttrRoot_Other = goList[29];
        m_AddAttrRoot_Other = goList[30];
        m_DiamondRoot_Other = goList[31];
        m_EquipSetStonRoot_Other = goList[32];
        m_EquipGhost_Other = goList[33];
        m_EquipZhuHunRoot_Other = goList[34];
        m_MenPaiLimitObj_Other = goList[35];
        m_OtherSelfTitle = goList[36];

        m_EquipScrollView = goList[37].GetComponent<UIScrollView>();
        m_EquipScrollView_Other = goList[38].GetComponent<UIScrollView>();
        // CheckAndAddComp is called with true here and throughout, returning the component on the
        // object (adding it if needed) so each script reference is never left unbound.
        m_EquipItemCtrl = CheckAndAddComp<UIItemCtrl>(goList[39], true, null);
        m_EquipItemCtrl_Other = CheckAndAddComp<UIItemCtrl>(goList[40], true, null);
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(goList[41], true, null);
        m_AnchorWidget = goList[42].GetComponent<UIWidget>();
        m_CenterBox = goList[43].GetComponent<BoxCollider>();
        m_CenterBox_Other = goList[44].GetComponent<BoxCollider>();
        m_TipQualityEffect = CheckAndAddComp<TipQualityEffect>(goList[45], true, null);
        m_TipQualityEffect_Other = CheckAndAddComp<TipQualityEffect>(goList[46], true, null);
        // Both item controls share the same quality-effect object (goList[47]) and title object
        // (goList[48]).
        m_EquipItemCtrl.SetQualityEffect(goList[47]);
        m_EquipItemCtrl.SetItemTitle(goList[48]);
        m_EquipItemCtrl_Other.SetQualityEffect(goList[47]);
        m_EquipItemCtrl_Other.SetItemTitle(goList[48]);
        //my
        m_EquipName = labelList[0];
        m_QiangHuaLvl = labelList[1];
        m_EquipCombatValue = labelList[2];
        m_EquipCommonValue = labelList[3];
        m_EquipLimitTitle = labelList[4];
        m_EquipLimitValue = labelList[5];
        m_EquipProfession = labelList[6];
        m_EquipComponent = labelList[7];
        m_EquipQHLvl = labelList[8];
        m_ChangeJobLimit = labelList[9];
        m_EquipDesc = labelList[10];
        m_ShouHuLimit = labelList[11];
        m_ButtonLabel = labelList[12];
        //other
        m_EquipName_Other = labelList[13];
        m_QiangHuaLvl_Other = labelList[14];
        m_EquipCombatValue_Other = labelList[15];
        m_EquipCommonValue_Other = labelList[16];
        m_EquipLimitTitle_Other = labelList[17];
        m_EquipLimitValue_Other = labelList[18];
        m_EquipProfession_Other = labelList[19];
        m_EquipComponent_Other = labelList[20];
        m_EquipQHLvl_Other = labelList[21];
        m_EquipDesc_Other = labelList[22];
        m_ShouHuLimit_Other = labelList[23];
        //my
        m_QualityBg = spList[0];
        //other
        m_QualityBg_Other = spList[1];
        // Button 0 closes the pop-up and clears the guild warehouse flag. Button 1 sends the guild
        // warehouse exchange request.
        lsUiBtn[0].onClick.Add(new EventDelegate(ClosePopEquipUI));
        lsUiBtn[1].onClick.Add(new EventDelegate(OnClickDuiHuan));
    }

    /// <summary>
    /// The order matters. Both sides are filled before the layout pass, because UpdateSize measures
    /// children that Init and Init_Other create. ShowBtn runs before UpdateSize, because the button
    /// objects' activeSelf adds to the background height.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        Init();
        Init_Other();
        // Three cases. In self-compare outside an auction, the other title and the action buttons
        // are shown. In any other non-auction case, only the "my" title is shown. In an auction
        // tip, only the other title is shown and no buttons are activated.
        if (GameManager.gameManager.PlayerDataPool.IsComareSelf && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            m_OtherSelfTitle.SetActive(true);
            ShowBtn();
        }
        else if (!GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            m_MySelfTitle.SetActive(true);
        }
        else
        {
            m_OtherSelfTitle.SetActive(true);
        }

        CheckLine();
        CheckLine_Other();
        UpdateSize();
        UpdateSize_Other();
        EquipCompare();
        // Start is invoked directly here rather than left to Unity, so the CombatInherit offset is
        // applied as part of Awake.
        Start();
        // The matching UnRegisterEvent is in Dispose. Without it, HandleOnDisable would keep
        // receiving disable events after this tip is gone.
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_UI_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// While the CombatInherit UI is open, shifts the whole tip 150 units right of its default
    /// local position.
    /// </summary>
    private void Start()
    {
        if (UIManager.GetUIByUIInfo(UIInfo.CombatInherit) != null)
        {
            rootObj.transform.localPosition = new Vector3(150, 0, 0);
        }
    }

    /// <summary>
    /// Runs the same cleanup as the disable event, using this tip's own root name so it passes the
    /// name check, then stops listening.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_UI_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// The disable event is raised for UIs by name, so anything IsEqualObjName rejects is ignored.
    /// On a match, the compare mode, the other side's PopItem and both static base-attribute lists
    /// kept by EquipUtils are cleared, so the next tip starts from empty lists.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        GameManager.gameManager.PlayerDataPool.IsComareSelf = false;
        GameManager.gameManager.OtherPlayerData.PopItem = null;
        EquipUtils.MyBaseAttrList.Clear();
        EquipUtils.OtherBaseAttrList.Clear();
    }

    /// <summary>
    /// Reuses an existing TweenScale on the anchor widget or adds one. It then sets the tween to
    /// play once from scale zero to one over 0.25 seconds, ignoring time scale so it still plays
    /// while the game is paused or slowed.
    /// </summary>
    private void ScaleEffect()
    {
        if (m_AnchorWidget == null) return;
        TweenScale tweenscale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
        if (tweenscale == null)
        {
            tweenscale = m_AnchorWidget.gameObject.AddComponent<TweenScale>() as TweenScale;
        }
        tweenscale.from = Vector3.zero;
        tweenscale.to = new Vector3(1, 1, 1);
        tweenscale.style = UITweener.Style.Once;
        tweenscale.duration = 0.25f;
        tweenscale.delay = 0f;
        tweenscale.ignoreTimeScale = true;
        // The custom curve starts near zero, reaches 0.65 of full scale a quarter of the way
        // through, and eases into 1 at the end.
        tweenscale.animationCurve = new AnimationCurve(new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f),
            new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
            new Keyframe(1, 1, 0.09053117f, 0.09053117f));
    }

    /// <summary>
    /// Fills the first item's half. It returns early with an error log if PopItem or either of its
    /// table rows is null, leaving every section of this half unbuilt.
    /// </summary>
    public void Init()
    {
        ScaleEffect();
        m_EquipItem = GameManager.gameManager.PlayerDataPool.PopItem;
        // The source item control comes from the player's own pool in self-compare mode, and
        // otherwise from the other player's data.
        if (GameManager.gameManager.PlayerDataPool.IsComareSelf)
        {
            m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
        }
        else
        {
            m_ItemCtrl = GameManager.gameManager.OtherPlayerData.ItemCtrl;
        }
        if (m_EquipItem == null)
        {
            Debug.LogError("TipEquipCompare m_EquipItem is Null");
            return;
        }
        itemT = m_EquipItem.GetCommonItemTab;
        equipT = m_EquipItem.GetEquipAttrTab;
        if (itemT == null)
        {
            Debug.LogError("TipEquipCompare itemT is Null");
            return;
        }
        if (equipT == null)
        {
            Debug.LogError("TipEquipCompare equipT is Null");
            return;
        }
        if (m_QualityBg != null)
        {
            // The background sprite is chosen from the item quality via PopTip.GetQualityBg.
            m_QualityBg.spriteName = PopTip.GetQualityBg(m_EquipItem.GetQuality());
        }
        // InitAddCombatValue runs after InitBaseInfo, so the combat labels end up with the values
        // it writes.
        InitBaseInfo();
        InitEquipDesc();
        InitBaseAttr();
        InitExtinctAttr();
        InitMiracleAttr();
        InitDiamondAttr();
        InitAddCombatValue();
        InitZhuHunAttr();
        CheckShouHu();
        CheckChangJob();
    }

    /// <summary>
    /// Fills the second item's half with the same null guards as Init.
    /// </summary>
    public void Init_Other()
    {
        m_EquipItem_Other = GameManager.gameManager.OtherPlayerData.PopItem;
        if (m_EquipItem_Other == null)
        {
            Debug.LogError("TipEquipCompare m_EquipItem_Other is Null");
            return;
        }
        itemT_Other = m_EquipItem_Other.GetCommonItemTab;
        equipT_Other = m_EquipItem_Other.GetEquipAttrTab;
        if (itemT_Other == null)
        {
            Debug.LogError("TipEquipCompare itemT_Other is Null");
            return;
        }
        if (equipT_Other == null)
        {
            Debug.LogError("TipEquipCompare equipT_Other is Null");
            return;
        }
        if (m_QualityBg_Other != null)
        {
            m_QualityBg_Other.spriteName = PopTip.GetQualityBg(m_EquipItem_Other.GetQuality());
        }
        // InitBaseInfo_Other must come first because it sets m_nQHLvl_Other and m_nVipLvl_Other,
        // which the base and diamond sections read. InitAddCombatValue_Other must follow every
        // section that adds to m_fAddCombatPower_Other.
        InitBaseInfo_Other();
        InitEquipDesc_Other();
        InitBaseAttr_Other();
        InitExtinctAttr_Other();
        InitMiracleAttr_Other();
        InitDiamondAttr_Other();
        InitXiLian_Other();
        InitEquipGhost_Other();
        InitEquipSuit_Other();
        InitAddCombatValue_Other();
        InitZhuHunAttr_Other();
        CheckShouHu_Other();
    }

    /// <summary>
    /// For the Shouzhuo component, closes the line on the base attribute section and stops.
    /// Otherwise, when the diamond section exists and the ZhuHun root is empty, closes the diamond
    /// section's line.
    /// </summary>
    private void CheckLine()
    {
        if (equipT.Component == (int)Shark.EquipType.Shouzhuo)
        {
            if (m_BaseAttrRoot.transform.childCount > 0)
            {
                CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject, true, null).CloseLine();
                return;
            }
        }
        else if (m_EquipZhuHunRoot.transform.childCount == 0 && m_DiamondRoot.transform.childCount > 0)
        {
            CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot.transform.GetChild(0).gameObject, true, null).CloseLine();
        }
    }

    /// <summary>
    /// Two outputs. posY stacks the sections top to bottom with a 20-unit gap before each one after
    /// the base section, and each root is placed at -posY. height sizes the background from the
    /// scroll view's content bounds. Example: bounds height 150 gives 172+150 = 322, then 432 after
    /// the 110 footer, then 522 with the first button.
    /// </summary>
    private void UpdateSize()
    {
        int height = 172;
        int posY = 0;

        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip baseTip = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject, true, null);
            posY += baseTip.BaseAttrHeight;
        }
        if (m_ExtinctAttrRoot.transform.childCount != 0)
        {
            posY += 20;
            m_ExtinctAttrRoot.transform.localPosition = new Vector3(0, -posY, 0);
            ExtinctAttrTip baseTip = CheckAndAddComp<ExtinctAttrTip>(m_ExtinctAttrRoot.transform.GetChild(0).gameObject, true, null);
            posY += baseTip.ExtinctAttrHeight;
        }
        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            posY += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -posY, 0);
            MiracleOrXiLianAttrTip miracleTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject, true, null);
            posY += miracleTip.MiracleAttrHeight;
        }
        if (m_DiamondRoot.transform.childCount != 0)
        {
            posY += 20;
            m_DiamondRoot.transform.localPosition = new Vector3(0, -posY, 0);
            DiamondInlayedTips diamondTips = CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot.transform.GetChild(0).gameObject, true, null);
            posY += (int)diamondTips.ContentHeight;
        }
        if (m_EquipZhuHunRoot.transform.childCount != 0)
        {
            posY += 20;
            // The ZhuHun section is placed 30 units higher than its running offset, but posY still
            // advances by its full height.
            m_EquipZhuHunRoot.transform.localPosition = new Vector3(0, -posY + 30, 0);
            ZhuHunAttrTip zhuhunTip =
                CheckAndAddComp<ZhuHunAttrTip>(m_EquipZhuHunRoot.transform.GetChild(0).gameObject, true, null);
            posY += zhuhunTip.BaseAttrHeight;
        }
        // The scroll view bounds already include the sections added above, so the height follows
        // the actual content.
        height += (int)m_EquipScrollView.bounds.size.y;
        // Content taller than 195 is capped to a fixed 360 height with dragging enabled, and the
        // center box takes a fixed height of 200. Otherwise dragging is disabled while the content
        // fits.
        if (m_EquipScrollView.bounds.size.y > 195)
        {
            m_MenPaiLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            height = 360;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            m_MenPaiLimitObj.transform.localPosition = new Vector3(0, -height, 0);
            // The center box is shifted up by half the unused space of a 200-unit area. Example:
            // bounds height 150 gives increase 50 and a center y of 25, using integer division.
            int increase = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, increase / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }
        // Each active button is placed 10 units above the current bottom and adds 90 to the
        // height.
        height += 110;
        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -height + 10, 0);
            height += 90;
        }
        if (m_ButtonObj2.activeSelf)
        {
            m_ButtonObj2.transform.localPosition = new Vector3(0, -height + 10, 0);
            height += 90;
        }
        // The background is capped at 576. Example: 432 + 90 + 90 = 612 is clamped to 576.
        if (height > 576)
            height = 576;
        m_BgIcon.GetComponent<UISprite>().height = height;
    }

    private void InitBaseInfo()
    {
        // The first item's strengthen level is always passed as 0 to the shared base-info setup.
        m_nQHLvl = 0;
        EquipUtils.InitEquipBaseInfo(m_EquipItemCtrl, m_EquipItem, m_EquipName, m_EquipCombatValue,
            m_EquipCommonValue, m_EquipLimitTitle, m_EquipLimitValue, m_EquipProfession, m_EquipComponent,
            m_QiangHuaLvl, m_nQHLvl, m_StarRoot, m_EquipQHLvl);
        // The quality effect is started only after the base info is filled.
        InitTipQualityEffect();
    }

    private void InitTipQualityEffect()
    {
        if (m_TipQualityEffect != null)
        {
            m_TipQualityEffect.InitEffect(m_EquipItem);
        }
    }

    private void InitEquipDesc()
    {
        // Swaps the table's NGUI color tag for white and turns both "#r" markers and literal
        // backslash-n sequences into real newlines.
        m_EquipDesc.text = itemT.Tips.Replace("[43596b]", "[ffffff]").Replace("#r", "\n").Replace(@"\n", "\n");
    }

    /// <summary>
    /// Same rule as CheckLine for the second item, except the second branch checks the suit-stone
    /// root instead of the ZhuHun root.
    /// </summary>
    private void CheckLine_Other()
    {
        if (equipT_Other.Component == (int)Shark.EquipType.Shouzhuo)
        {
            if (m_BaseAttrRoot_Other.transform.childCount > 0)
            {
                CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot_Other.transform.GetChild(0).gameObject, true, null).CloseLine();
                return;
            }
        }
        else if (m_EquipSetStonRoot_Other.transform.childCount == 0 && m_DiamondRoot_Other.transform.childCount > 0)
        {
            CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot_Other.transform.GetChild(0).gameObject, true, null).CloseLine();
        }
    }

    /// <summary>
    /// Same stacking as UpdateSize, plus the second item's XiLian, ghost and suit-stone sections,
    /// and without button rows. The extra sections follow the fixed order shown, each after a
    /// 20-unit gap.
    /// </summary>
    private void UpdateSize_Other()
    {
        int height = 172;
        int posY = 0;

        if (m_BaseAttrRoot_Other.transform.childCount != 0)
        {
            var baseTip = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot_Other.transform.GetChild(0).gameObject, true, null);
            posY += baseTip.BaseAttrHeight;
        }
        if (m_ExtinctAttrRoot_Other.transform.childCount != 0)
        {
            posY += 20;
            m_ExtinctAttrRoot_Other.transform.localPosition = new Vector3(0, -posY, 0);
            var baseTip = CheckAndAddComp<ExtinctAttrTip>(m_ExtinctAttrRoot_Other.transform.GetChild(0).gameObject, true, null);
            posY += baseTip.ExtinctAttrHeight;
        }
        if (m_MiracleAttrRoot_Other.transform.childCount != 0)
        {
            posY += 20;
            m_MiracleAttrRoot_Other.transform.localPosition = new Vector3(0, -posY, 0);
            var miracleTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot_Other.transform.GetChild(0).gameObject, true, null);
            posY += miracleTip.MiracleAttrHeight;
        }
        if (m_AddAttrRoot_Other.transform.childCount != 0)
        {
            posY += 20;
            m_AddAttrRoot_Other.transform.localPosition = new Vector3(0, -posY, 0);
            var xilianTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_AddAttrRoot_Other.transform.GetChild(0).gameObject, true, null);
            posY += xilianTip.XiLianAttrHeight;
        }
        if (m_EquipGhost_Other.transform.childCount != 0)
        {
            posY += 20;
            m_EquipGhost_Other.transform.localPosition = new Vector3(0, -posY, 0);
            var equipGhostTips = CheckAndAddComp<EquipGhostAttrTip>(m_EquipGhost_Other.transform.GetChild(0).gameObject, true, null);
            posY += equipGhostTips.BaseAttrHeight;
        }
        if (m_DiamondRoot_Other.transform.childCount != 0)
        {
            posY += 20;
            m_DiamondRoot_Other.transform.localPosition = new Vector3(0, -posY, 0);
            var diamondTips = CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot_Other.transform.GetChild(0).gameObject, true, null);
            posY += (int)diamondTips.ContentHeight;
        }
        if (m_EquipZhuHunRoot_Other.transform.childCount != 0)
        {
            posY += 20;
            m_EquipZhuHunRoot_Other.transform.localPosition = new Vector3(0, -posY + 30, 0);
            var zhuhunTip =
                CheckAndAddComp<ZhuHunAttrTip>(m_EquipZhuHunRoot_Other.transform.GetChild(0).gameObject, true, null);
            posY += zhuhunTip.BaseAttrHeight;
        }
        // Suit stones are pulled 15 units up before stacking. Only the first two stones are
        // positioned relative to each other. Example: a first stone of height 40 sets tmpPos to
        // 40, and the second is placed at -50 after a 10-unit gap.
        if (m_EquipSetStonRoot_Other.transform.childCount != 0)
        {
            posY -= 15;
            m_EquipSetStonRoot_Other.transform.localPosition = new Vector3(0, -posY, 0);
            int tmpPos = 0;
            for (int i = 0; i < m_EquipSetStonRoot_Other.transform.childCount; i++)
            {
                var stoneEffect = CheckAndAddComp<StoneEffectItem>(m_EquipSetStonRoot_Other.transform.GetChild(i).gameObject, true, null);
                if (i == 1)
                {
                    posY += 10;
                    tmpPos += 10;
                    stoneEffect.rootObj.transform.localPosition = new Vector3(0, -tmpPos, 0);
                }
                if (i == 0)
                    tmpPos = stoneEffect.Height;
                posY += stoneEffect.Height;
            }
        }

        height += (int)m_EquipScrollView_Other.bounds.size.y;
        if (m_EquipScrollView_Other.bounds.size.y > 195)
        {
            m_MenPaiLimitObj_Other.transform.localPosition = new Vector3(0, -360, 0);
            height = 360;
            m_CenterBox_Other.center = Vector3.zero;
            m_CenterBox_Other.size = new Vector3(m_EquipScrollView_Other.bounds.size.x, 200, m_EquipScrollView_Other.bounds.size.z);
            m_EquipScrollView_Other.disableDragIfFits = false;
        }
        else
        {
            m_MenPaiLimitObj_Other.transform.localPosition = new Vector3(0, -height, 0);
            int increase = 200 - (int)m_EquipScrollView_Other.bounds.size.y;
            m_CenterBox_Other.center = new Vector3(0, increase / 2, 0);
            m_CenterBox_Other.size = m_EquipScrollView_Other.bounds.size;
            m_EquipScrollView_Other.disableDragIfFits = true;
        }
        // The second side has no buttons, so only the 110 footer is added before the 576 cap.
        height += 110;
        if (height > 576)
            height = 576;
        m_BgIcon_Other.GetComponent<UISprite>().height = height;
    }

    /// <summary>
    /// First looks up the strengthen and VIP levels for this guid in the other player's
    /// ShowEquipList. It then checks whether the same guid is in the player's own backpack or equip
    /// pack. Either match marks the tip as not an "other" tip and switches to the player's own
    /// strengthen levels.
    /// </summary>
    private void InitBaseInfo_Other()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip> ShowEquipList = GameManager.gameManager.OtherPlayerData.ShowEquipList;
        for (int i = 0; i < ShowEquipList.Count; i++)
        {
            if (ShowEquipList[i].Equip != null && ShowEquipList[i].Equip.ItemGuid == m_EquipItem_Other.ItemGuid)
            {
                m_nQHLvl_Other = ShowEquipList[i].EquipQHLevel;
                m_nVipLvl_Other = ShowEquipList[i].VipLvl;
                break;
            }
        }

        List<CItem> backPackList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        List<CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < backPackList.Count; i++)
        {
            if (backPackList[i].ItemGuid == m_EquipItem_Other.ItemGuid)
            {
                GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
                m_IsShowButton = true;
                break;
            }
        }
        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].ItemGuid == m_EquipItem_Other.ItemGuid)
            {
                GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
                m_IsShowButton = true;
                break;
            }
        }
        // For the player's own item, the strengthen level is read per equip slot. If the item
        // isn't equipped, GetEquipComponetByGuId returns a negative index and the table component
        // is used as the slot instead.
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
            int index = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_EquipItem_Other.ItemGuid);
            if (index < 0)
                index = m_EquipItem_Other.GetEquipAttrTab.Component;
            m_nQHLvl_Other = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[index];
        }
        // The strengthen level passed here is the one resolved above, so a player's own item shows
        // its current strengthened values.
        EquipUtils.InitEquipBaseInfo(m_EquipItemCtrl_Other, m_EquipItem_Other, m_EquipName_Other, m_EquipCombatValue_Other,
            m_EquipCommonValue_Other, m_EquipLimitTitle_Other, m_EquipLimitValue_Other, m_EquipProfession_Other,
            m_EquipComponent_Other, m_QiangHuaLvl_Other, m_nQHLvl_Other, m_StarRoot_Other, m_EquipQHLvl_Other);
    }

    private void InitEquipDesc_Other()
    {
        m_EquipDesc_Other.text = itemT_Other.Tips.Replace("[43596b]", "[ffffff]").Replace("#r", "\n").Replace(@"\n", "\n");
    }

    private void InitAddCombatValue()
    {
        // Both labels get the same raw combat value for the first item, with no extra section
        // power added.
        m_EquipCombatValue.text = Convert.ToString(m_EquipItem.GetCombatValue());
        m_EquipCommonValue.text = Convert.ToString(m_EquipItem.GetCombatValue());
    }

    /// <summary>
    /// The section is built only once. If the template is missing or the root already has a child,
    /// nothing is added and no combat power is counted.
    /// </summary>
    private void InitBaseAttr()
    {
        if (m_BaseAttrTip == null || m_BaseAttrRoot.transform.childCount != 0)
            return;
        GameObject baseAttrObj = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip, true);
        m_MyBaseAttrScript = CheckAndAddComp<BaseAttrTip>(baseAttrObj, true, null);
        // The first item is built with strengthen level 0, while the second side passes
        // m_nQHLvl_Other.
        m_MyBaseAttrScript.InitEquipBaseAttr(m_EquipItem, false, null, 0, true, false);
        m_fBaseCombatPower += m_MyBaseAttrScript.BaseCombatPower;
    }

    /// <summary>
    /// The extinct section appears only when the item's equip row has a positive RMBAttribute, and
    /// only while its root is still empty.
    /// </summary>
    private void InitExtinctAttr()
    {
        if (m_ExtinctAttrRoot == null || m_ExtinctAttrRoot.transform.childCount != 0 ||
            m_EquipItem.GetEquipAttrTab.RMBAttribute <= 0)
            return;
        GameObject obj = NGUITools.AddChild(m_ExtinctAttrRoot, m_ExtinctAttrTip, true);
        var script = CheckAndAddComp<ExtinctAttrTip>(obj, true, null);
        script.InitEquipExtinctAttr(m_EquipItem, null);
    }

    /// <summary>
    /// Second-item version of InitExtinctAttr, built from the same template.
    /// </summary>
    private void InitExtinctAttr_Other()
    {
        if (m_ExtinctAttrRoot_Other == null || m_ExtinctAttrRoot_Other.transform.childCount != 0 ||
            m_EquipItem_Other.GetEquipAttrTab.RMBAttribute <= 0)
            return;
        GameObject obj = NGUITools.AddChild(m_ExtinctAttrRoot_Other, m_ExtinctAttrTip, true);
        var script = CheckAndAddComp<ExtinctAttrTip>(obj, true, null);
        script.InitEquipExtinctAttr(m_EquipItem_Other, null);
    }

    /// <summary>
    /// The common value adds the truncated extra power to the base combat value. Example: extra
    /// 1234.7 and combat 5000 give 1234 + 5000 = 6234.
    /// </summary>
    private void InitAddCombatValue_Other()
    {
        m_EquipCombatValue_Other.text = Convert.ToString(m_EquipItem_Other.GetCombatValue());
        long value = (long)m_fAddCombatPower_Other + m_EquipItem_Other.GetCombatValue();
        m_EquipCommonValue_Other.text = Convert.ToString(value);
    }

    /// <summary>
    /// Unlike the first side, this adds both the base and the added combat power from the section.
    /// The quality effect is started even when the section already existed.
    /// </summary>
    private void InitBaseAttr_Other()
    {
        if (m_BaseAttrTip != null && m_BaseAttrRoot_Other.transform.childCount == 0)
        {
            GameObject baseAttrObj = NGUITools.AddChild(m_BaseAttrRoot_Other, m_BaseAttrTip, true);
            BaseAttrTip scrip_Other = CheckAndAddComp<BaseAttrTip>(baseAttrObj, true, null);
            scrip_Other.InitEquipBaseAttr(m_EquipItem_Other, false, null, m_nQHLvl_Other, true, true);
            m_fBaseCombatPower_Other += scrip_Other.BaseCombatPower;
            m_fAddCombatPower_Other += scrip_Other.AddCombatPower;
        }
        InitTipQualityEffect_Other();
    }

    private void InitTipQualityEffect_Other()
    {
        if (m_TipQualityEffect_Other != null)
        {
            m_TipQualityEffect_Other.InitEffect(m_EquipItem_Other);
        }

    }
    /// <summary>
    /// A null artifact list and an empty one both leave the miracle section out.
    /// </summary>
    private void InitMiracleAttr()
    {
        if (m_EquipItem.ArtifactAttrList == null)
            return;
        if (m_EquipItem.ArtifactAttrList.Count == 0 ||
            m_MiracleOrXiLianAttrTip == null || m_MiracleAttrRoot.transform.childCount != 0)
            return;
        GameObject miracleAttrObj = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip, true);
        MiracleOrXiLianAttrTip scrip = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleAttrObj, true, null);
        scrip.InitMiracleAttr(m_EquipItem);
        m_fBaseCombatPower += scrip.BaseCombatPower;
    }

    /// <summary>
    /// Second-item version of InitMiracleAttr.
    /// </summary>
    private void InitMiracleAttr_Other()
    {
        if (m_EquipItem_Other.ArtifactAttrList == null)
            return;
        if (m_EquipItem_Other.ArtifactAttrList.Count == 0 ||
            m_MiracleOrXiLianAttrTip == null || m_MiracleAttrRoot_Other.transform.childCount != 0)
            return;
        GameObject miracleAttrObj = NGUITools.AddChild(m_MiracleAttrRoot_Other, m_MiracleOrXiLianAttrTip, true);
        MiracleOrXiLianAttrTip scrip = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleAttrObj, true, null);
        scrip.InitMiracleAttr(m_EquipItem_Other);
        m_fBaseCombatPower_Other += scrip.BaseCombatPower;
    }

    /// <summary>
    /// XiLian attributes are skipped for Shouzhuo items and for negative guids. The slot index
    /// comes from the player's equip pack. EquipUtils.IsHaveXiLianAttr fills showList with the
    /// entries to display and decides whether a section is created at all.
    /// </summary>
    private void InitXiLian_Other()
    {
        if (equipT_Other.Component == (int)Shark.EquipType.Shouzhuo)
            return;
        if (m_EquipItem_Other.ItemGuid < 0)
            return;
        if (m_MiracleOrXiLianAttrTip != null && m_AddAttrRoot_Other.transform.childCount == 0)
        {
            int index = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_EquipItem_Other.ItemGuid);
            List<int> xilianList = GameManager.gameManager.PlayerDataPool.GetXiLianAttr(index);
            List<int> showList = new List<int>();
            if (EquipUtils.IsHaveXiLianAttr(xilianList, ref showList))
            {
                GameObject miracleAttrObj_Other = NGUITools.AddChild(m_AddAttrRoot_Other, m_MiracleOrXiLianAttrTip, true);
                MiracleOrXiLianAttrTip scrip = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleAttrObj_Other, true, null);
                scrip.InitXiLianAttr(showList);
                m_fAddCombatPower_Other += scrip.AddCombatPower;
            }
        }
    }

    /// <summary>
    /// The ghost section needs all of the following: not an auction tip, a non-negative guid,
    /// function-open flag bit 173 set, and ghost data for the item's component. Only then is its
    /// combat power added.
    /// </summary>
    private void InitEquipGhost_Other()
    {
        if (equipT.Component == (int)Shark.EquipType.Shouzhuo)
            return;
        if (GameManager.gameManager.PlayerDataPool.IsAuctionTip) return;
        if (m_EquipItem_Other.ItemGuid < 0)
            return;
        if (m_EquipGhostAttrTip != null && m_EquipGhost_Other.transform.childCount == 0 &&
            BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 173)
            && GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(m_EquipItem_Other.GetEquipAttrTab.Component))
        {
            GameObject equipGhostObj = NGUITools.AddChild(m_EquipGhost_Other, m_EquipGhostAttrTip, true);
            var scrip = CheckAndAddComp<EquipGhostAttrTip>(equipGhostObj, true, null);
            scrip.InitEquipGhostAttr(m_EquipItem_Other);
            m_fAddCombatPower_Other += scrip.AddCombatPower;
        }
    }

    /// <summary>
    /// Skipped for Shouzhuo items, and also when slot 0 is still locked for this item and
    /// component, checked with VIP level 0.
    /// </summary>
    private void InitDiamondAttr()
    {
        if (equipT.Component == (int)Shark.EquipType.Shouzhuo)
            return;
        if (m_DiamondAttrTip != null && m_DiamondRoot.transform.childCount == 0)
        {
            if (InlayData.IsSlotUnLock(m_EquipItem, equipT.Component, 0, null, 0) == false)
                return;
            GameObject diamondAttrObj = NGUITools.AddChild(m_DiamondRoot, m_DiamondAttrTip, true);
            var script = CheckAndAddComp<DiamondInlayedTips>(diamondAttrObj, true, null);
            script.Init(m_EquipItem, null, true, 0);
        }
    }

    /// <summary>
    /// Same slot-0 check as InitDiamondAttr, but it uses the other player's VIP level and adds the
    /// section's combat power to the running total.
    /// </summary>
    private void InitDiamondAttr_Other()
    {
        if (equipT_Other.Component == (int)Shark.EquipType.Shouzhuo)
            return;
        if (m_DiamondAttrTip != null && m_DiamondRoot_Other.transform.childCount == 0)
        {
            if (InlayData.IsSlotUnLock(m_EquipItem_Other, equipT_Other.Component, 0, null, m_nVipLvl_Other) == false)
                return;
            GameObject diamondAttrObj = NGUITools.AddChild(m_DiamondRoot_Other, m_DiamondAttrTip, true);
            var script = CheckAndAddComp<DiamondInlayedTips>(diamondAttrObj, true, null);
            script.Init(m_EquipItem_Other, null, false, m_nVipLvl_Other);
            m_fAddCombatPower_Other += script.AddCombatPower;
        }
    }

    /// <summary>
    /// The ZhuHun section appears only when ShenBingLevel or BaoShiLevel is above zero. On this
    /// side its line is closed immediately.
    /// </summary>
    private void InitZhuHunAttr()
    {
        if (m_EquipItem.ShenBingLevel > 0 || m_EquipItem.BaoShiLevel > 0)
        {
            if (m_EquipZhuHunAttrTip != null && m_EquipZhuHunRoot.transform.childCount == 0)
            {
                GameObject attrObj = NGUITools.AddChild(m_EquipZhuHunRoot, m_EquipZhuHunAttrTip, true);
                ZhuHunAttrTip scrip = CheckAndAddComp<ZhuHunAttrTip>(attrObj, true, null);
                scrip.InitZhuHunAttr(m_EquipItem);
                scrip.CloseLine();
            }
        }
    }

    /// <summary>
    /// Second-item version, built without closing the line here.
    /// </summary>
    private void InitZhuHunAttr_Other()
    {
        if (m_EquipItem_Other.ShenBingLevel > 0 || m_EquipItem_Other.BaoShiLevel > 0)
        {
            if (m_EquipZhuHunAttrTip != null && m_EquipZhuHunRoot_Other.transform.childCount == 0)
            {
                GameObject attrObj = NGUITools.AddChild(m_EquipZhuHunRoot_Other, m_EquipZhuHunAttrTip, true);
                ZhuHunAttrTip scrip = CheckAndAddComp<ZhuHunAttrTip>(attrObj, true, null);
                scrip.InitZhuHunAttr(m_EquipItem_Other);
            }
        }
    }

    /// <summary>
    /// One StoneEffectItem is cloned per suit-stone entry with a positive Id. Entries with Id 0 or
    /// below are skipped, and each stone's combat power is added to the running total.
    /// </summary>
    private void InitEquipSuit_Other()
    {
        if (equipT_Other.Component == (int)Shark.EquipType.Shouzhuo)
            return;
        if (m_EquipSuitObj != null && m_EquipSetStonRoot_Other.transform.childCount == 0)
        {
            int index = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_EquipItem_Other.ItemGuid);
            List<EquipSetStone> equipSuitList = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(index);
            if (equipSuitList != null && equipSuitList.Count > 0)
            {
                for (int i = 0; i < equipSuitList.Count; i++)
                {
                    if (equipSuitList[i].Id > 0)
                    {
                        GameObject EquipSuitObj = NGUITools.AddChild(m_EquipSetStonRoot_Other, m_EquipSuitObj, true);
                        StoneEffectItem script = CheckAndAddComp<StoneEffectItem>(EquipSuitObj, true, null);
                        script.InitStoneEffect(equipSuitList[i].Id, true);
                        m_fAddCombatPower_Other += script.AddCombatPower;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shown only for Shouzhuo items. ActiveTime and CurServerTime are treated as millisecond
    /// counts and multiplied by 10000 to get DateTime ticks. The label shows the largest whole unit
    /// left: 26 hours remaining gives Days = 1. An expiry at or before now shows the expired text
    /// in red.
    /// </summary>
    private void CheckShouHu()
    {
        if (equipT.Component != (int)Shark.EquipType.Shouzhuo)
        {
            m_ShouHuLimit.gameObject.SetActive(false);
            return;
        }
        m_ShouHuLimit.gameObject.SetActive(true);
        long endShouhuTime = m_EquipItem.ActiveTime;
        long curTime = ServerTimeHelper.CurServerTime;
        // For this one item id with ActiveTime of -1, the expiry is taken as two hours from now
        // (120 × 60 × 1000 = 7,200,000 ms).
        if (endShouhuTime == -1 && m_EquipItem.ItemId == 110010043)
        {
            endShouhuTime = (curTime + (120L * 60 * 1000)) * 10000;
        }
        else
        {
            endShouhuTime = endShouhuTime * 10000;
        }
        DateTime endDate = new DateTime(endShouhuTime);
        DateTime curDate = new DateTime(curTime * 10000);
        // Both values are compared in ticks, so a remaining time of zero or less takes the expired
        // branch.
        if ((endShouhuTime - curTime * 10000) > 0)
        {
            m_ShouHuLimit.color = ixlavo.hotfix.Utils.GetColorByString("d3d589");
            TimeSpan endTimeSpan = new TimeSpan(endDate.Ticks);
            TimeSpan curTimeSpan = new TimeSpan(curDate.Ticks);
            // This is the absolute difference between the two dates. Days, Hours and Minutes are
            // then checked in that order. Example: 90 minutes left gives Days = 0 and Hours = 1,
            // so the label reads 1 followed by the hours string.
            TimeSpan totalTimeSpan = endTimeSpan.Subtract(curTimeSpan).Duration();

            if (totalTimeSpan.Days > 0)
            {
                m_ShouHuLimit.text = totalTimeSpan.Days + StrDictionary.GetSimpleString(1662160);
                return;
            }
            if (totalTimeSpan.Hours > 0)
            {
                m_ShouHuLimit.text = totalTimeSpan.Hours + StrDictionary.GetSimpleString(1662161);
                return;
            }
            if (totalTimeSpan.Minutes > 0)
            {
                m_ShouHuLimit.text = totalTimeSpan.Minutes + StrDictionary.GetSimpleString(1662162);
                return;
            }
        }
        else
        {
            m_ShouHuLimit.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_ShouHuLimit.text = StrDictionary.GetSimpleString(1662163);
        }
    }

    /// <summary>
    /// Second-item version of CheckShouHu, using the same time rules and strings.
    /// </summary>
    private void CheckShouHu_Other()
    {
        if (equipT_Other.Component != (int)Shark.EquipType.Shouzhuo)
        {
            m_ShouHuLimit_Other.gameObject.SetActive(false);
            return;
        }
        m_ShouHuLimit_Other.gameObject.SetActive(true);
        long endShouhuTime = m_EquipItem_Other.ActiveTime;
        long curTime = ServerTimeHelper.CurServerTime;
        if (endShouhuTime == -1 && m_EquipItem_Other.ItemId == 110010043)
        {
            endShouhuTime = (curTime + (120L * 60 * 1000)) * 10000;
        }
        else
        {
            endShouhuTime = endShouhuTime * 10000;
        }
        DateTime endDate = new DateTime(endShouhuTime);
        DateTime curDate = new DateTime(curTime * 10000);
        if ((endShouhuTime - curTime * 10000) > 0)
        {
            m_ShouHuLimit_Other.color = ixlavo.hotfix.Utils.GetColorByString("d3d589");
            TimeSpan endTimeSpan = new TimeSpan(endDate.Ticks);
            TimeSpan curTimeSpan = new TimeSpan(curDate.Ticks);
            TimeSpan totalTimeSpan = endTimeSpan.Subtract(curTimeSpan).Duration();

            if (totalTimeSpan.Days > 0)
            {
                m_ShouHuLimit_Other.text = totalTimeSpan.Days + StrDictionary.GetSimpleString(1662160);
                return;
            }
            if (totalTimeSpan.Hours > 0)
            {
                m_ShouHuLimit_Other.text = totalTimeSpan.Hours + StrDictionary.GetSimpleString(1662161);
                return;
            }
            if (totalTimeSpan.Minutes > 0)
            {
                m_ShouHuLimit_Other.text = totalTimeSpan.Minutes + StrDictionary.GetSimpleString(1662162);
                return;
            }
        }
        else
        {
            m_ShouHuLimit_Other.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_ShouHuLimit_Other.text = StrDictionary.GetSimpleString(1662163);
        }
    }

    /// <summary>
    /// Integer division by 10 groups the required and current ChangeJob ids. The requirement label
    /// is shown only when both ids fall in the same group and the required id is higher. Example:
    /// 23 against 21 shows it, while 31 against 21 hides it.
    /// </summary>
    private void CheckChangJob()
    {
        int temp = m_EquipItem.GetMenPaiRequire();
        int menpaiId = GameManager.gameManager.PlayerDataPool.ChangeJobId;
        if (temp / 10 != menpaiId / 10)
        {
            m_ChangeJobLimit.gameObject.SetActive(false);
            return;
        } //要判断的 是 不是一个转生次数的


        if (temp > menpaiId)
        {
            m_ChangeJobLimit.gameObject.SetActive(true);
            m_ChangeJobLimit.text = EquipUtils.GetChangJobLvl(temp) + StrDictionary.GetSimpleString(1662211);
        }
        else
        {
            m_ChangeJobLimit.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Items with a negative guid never get buttons. Otherwise, when the tip was opened from the
    /// guild warehouse, the exchange button is shown with its cost text. In any other case, the
    /// normal item button logic is initialised. Only one of the two buttons is active at a time.
    /// </summary>
    private void ShowBtn()
    {
        if (m_EquipItem.ItemGuid < 0)
        {
            m_IsShowButton = false;
            return;
        }
        if (!GameManager.gameManager.PlayerDataPool.IsGetEquipByGuildWarehouse)
        {
            m_ButtonObj.SetActive(true);
            m_ButtonControl.Init(m_EquipItem, null, -1, -1, -1);
            m_ButtonObj2.SetActive(false);
        }
        else
        {
            // The button text is the localized prefix followed by the item's UseParam from its
            // common item row.
            m_ButtonLabel.text = StrDictionary.GetSimpleString(1662139) + m_EquipItem.GetCommonItemTab.UseParam;
            m_ButtonObj2.SetActive(true);
            m_ButtonObj.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the exchange request for the first item's guid, then closes the guild menu, the
    /// warehouse and its pop-up right away, without waiting for a reply.
    /// </summary>
    public void OnClickDuiHuan()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask ask =
            new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask();
        ask.EquipItemId = m_EquipItem.ItemGuid;
        NetworkSystem.Instance.SendMessage(ask);
        UIManager.CloseUI(UIInfo.GuildMenu);
        UIManager.CloseUI(UIInfo.GuildWarehouse);//关闭仓库
        UIManager.CloseUI(UIInfo.GuildWarehousePop);//关闭弹窗
    }

    /// <summary>
    /// Compares the first item's combat value against the second's. If higher, it shows the up
    /// marker and the item control's "arrowup" child and calls SetTuiJian. If lower, it shows the
    /// down marker and the "arrowdown" child. On a tie, the down marker is hidden.
    /// </summary>
    private void EquipCompare()
    {
        if (m_EquipItem.GetCombatValue() > m_EquipItem_Other.GetCombatValue())
        {
            m_CombatUp.SetActive(true);
            m_EquipItemCtrl.rootObj.transform.Find("arrowup").gameObject.SetActive(true);
            m_EquipItemCtrl.SetTuiJian();
        }
        else if (m_EquipItem.GetCombatValue() < m_EquipItem_Other.GetCombatValue())
        {
            m_CombatDown.SetActive(true);
            m_EquipItemCtrl.rootObj.transform.Find("arrowdown").gameObject.SetActive(true);
        }
        else
        {
            m_CombatDown.SetActive(false);
        }
    }

    /// <summary>
    /// Deselects the item control the tip was opened from, except while CombatInherit is open. It
    /// then drops that reference, clears the guild warehouse flag and closes the warehouse pop-up.
    /// </summary>
    public void ClosePopEquipUI()
    {
        if (m_ItemCtrl != null && UIManager.GetUIByUIInfo(UIInfo.CombatInherit) == null)
        {
            m_ItemCtrl.SetSelect(false);
        }
        m_ItemCtrl = null;
        GameManager.gameManager.PlayerDataPool.IsGetEquipByGuildWarehouse = false;
        UIManager.CloseUI(UIInfo.GuildWarehousePop);//关闭弹窗
    }
}
