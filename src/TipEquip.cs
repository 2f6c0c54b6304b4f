/*
 * Builds and places an equipment tooltip popup. Init, or Init_ShiLianBoss for an item passed in
 * directly, takes the item from the shared player data pool and fills the header labels. It then
 * clones one prefab per optional attribute section under that section's root, but only when the
 * root is still empty and the item qualifies. Sections add their combat power into two running
 * totals that InitAddCombatValue turns into labels, so that call has to follow the sections it
 * sums. UpdateSize then stacks the sections, sizes the background and keeps the popup on screen.
 * While open, Update watches touches and closes the tip when a new touch lands outside it; Dispose
 * undoes the event registration made in Awake.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;
using ixlavo.hotfix;

/// <summary>
/// 装备提示
/// </summary>
public class TipEquip : ComponentBase
{
    /// <summary>
    /// The ten root objects are parents for cloned section prefabs. A section counts as built when
    /// its root has at least one child, and UpdateSize and CheckLine rely on that test.
    /// </summary>
    private GameObject m_StarRoot;                          // 星星根节点
    private GameObject m_BgIcon;                            // TIP界面背景
    private GameObject m_BaseAttrRoot;                      // 基础属性节点
    private GameObject m_ExtinctAttrRoot;                   // 进阶属性节点
    private GameObject m_MiracleAttrRoot;                   // 神迹属性节点    
    private GameObject m_AddAttrRoot;                       // 洗练属性节点
    private GameObject m_DiamondRoot;                       // 宝石镶嵌属性
    private GameObject m_EquipSetStonRoot;                  // 装备套装熔炼属性
    private GameObject m_EquipGhostRoot;                    // 装备袍子属性    
    private GameObject m_EquipZhuHunRoot;                   // 装备铸魂属性

    /// <summary>
    /// Prefab templates that the Init methods clone into the matching roots with
    /// NGUITools.AddChild. InitBaseAttr, InitXiLian, InitEquipGhost, InitDiamondAttr,
    /// InitZhuHunAttr and InitEquipSuit skip their section when the template is null.
    /// </summary>
    private GameObject m_BaseAttrTip;                       // 基础属性
    private GameObject m_ExtinctAttrTip;                    // 进阶属性
    private GameObject m_MiracleOrXiLianAttrTip;            // 神迹和洗练属性
    private GameObject m_DiamondAttrTip;                    // 宝石属性
    private GameObject m_EquipSuitObj;                      // 装备熔炼
    private GameObject m_EquipGhostAttrTip;                 // 装备袍子
    private GameObject m_EquipZhuHunAttrTip;                // 装备铸魂
    /// <summary>
    /// UpdateSize places this object directly below the scroll area, or at a fixed -360 when the
    /// content is taller than the view.
    /// </summary>
    private GameObject m_MenPaiLimitObj;                    // 门派限制
    /// <summary>
    /// ShowBtn activates this object, and UpdateSize reads activeSelf to add 90 units of height for
    /// it.
    /// </summary>
    private GameObject m_ButtonObj;                         // 穿戴和隐藏按钮 

    private UIItemCtrl m_EquipItemCtrl;                     // 装备item


    private ItemButtonLogic m_ButtonControl;                // item按钮逻辑

    private UIWidget m_AnchorWidget;
    private BoxCollider m_CenterBox;
    private UIScrollView m_EquipScrollView;

    private TipQualityEffect m_TipQualityEffect;            // 品质特效   

    private UILabel m_EquipName;                            //装备名
    private UILabel m_QiangHuaLvl;                          //强化等级
    private UILabel m_EquipCombatValue;                     //装备战斗力
    private UILabel m_EquipCommonValue;                     //追加出战力
    private UILabel m_EquipLimitTitle;                      //总觉等级
    private UILabel m_EquipLimitValue;                      //装备等级
    private UILabel m_EquipProfession;                      //装备门派
    private UILabel m_EquipComponent;                       //装备部位
    private UILabel m_ChangeJobLimit;                       //需要转职：    
    private UILabel m_EquipDesc;                            //装备描述    
    private UILabel m_ShouHuLimit;                          // 装备守护等级限制
    private UISprite m_QuailtyBg;                           // 品质背景

    /// <summary>
    /// Each of these indices is -1 when the item is not shown from that storage. Any other value
    /// hides the xilian, ghost and suit sections and changes the diamond section's init mode. The
    /// first two indices also force the strengthen level to 0.
    /// </summary>
    private int m_WarehouseIndex;                           // 仓库索引
    private int m_GuildWarehouseIndex;                      // 公会仓库索引
    private int m_TreasureWarehouseIndex;                   // 珍宝仓库索引     
    /// <summary>
    /// InitAttr sets this to -1, and InitBaseInfo replaces it before it reaches the header labels.
    /// </summary>
    private int m_nQHLvl;                                   // 强化等级  

    /// <summary>
    /// Running combat power totals. Section Init methods add to them with +=. For items with a
    /// positive guid, InitAddCombatValue replaces the base total with the item's own combat value.
    /// </summary>
    private float m_fBaseCombatPower;
    private float m_fAddCombatPower;
    private bool m_IsShowButton;
    /// <summary>
    /// When true, InitBaseInfo adds one to the strengthen level, and the base attribute section is
    /// built for that next level.
    /// </summary>
    private bool m_IsNextStrengthenLevel;//是否显示下一等级的属性

    private CItem m_EquipItem;
    private UIItemCtrl m_ItemCtrl;
    private Tab_CommonItem itemT;
    private Tab_EquipAttr equipT;
    private ShowItem m_ShowEquip;
    /// <summary>
    /// Root object of the item slot that opened the tip. Touches that hit it do not close the tip
    /// in CheckToClose.
    /// </summary>
    private GameObject m_ButtonGo;
    private Vector3 m_CenterPos;

    /// <summary>
    /// Returns the item chosen by the most recent Init or Init_ShiLianBoss call, or null before
    /// either has run.
    /// </summary>
    public CItem SelectItem
    {
        get { return m_EquipItem; }
    }

    private void InitAttr()
    {
        // -1 marks the strengthen level as not yet computed until InitBaseInfo runs.
        m_nQHLvl = -1;
        m_CenterPos = new Vector3(0, -143, 0);
    }

    /// <summary>
    /// Binds fields to the inspector lists by position: 27 objects, 11 labels and 1 sprite.
    /// Reordering the lists in the prefab silently rebinds these fields. Indices 19, 20 and 24 get
    /// their components through CheckAndAddComp, and indices 21 to 23 through GetComponent.
    /// </summary>
    private void InitInspector()
    {
        AttributeList tempAttrList = GetAttrList();
        List<GameObject> tempObjList = tempAttrList.m_lstGameObj;
        List<UISprite> tempSpriteList = tempAttrList.m_lstSprite;
        List<UILabel> tempLabelList = tempAttrList.m_lstLabel;

        m_StarRoot = tempObjList[0];
        m_BgIcon = tempObjList[1];
        m_BaseAttrRoot = tempObjList[2];
        m_ExtinctAttrRoot = tempObjList[3];
        m_MiracleAttrRoot = tempObjList[4];
        m_AddAttrRoot = tempObjList[5];
        m_DiamondRoot = tempObjList[6];
        m_EquipSetStonRoot = tempObjList[7];
        m_EquipGhostRoot = tempObjList[8];
        m_EquipZhuHunRoot = tempObjList[9];

        m_BaseAttrTip = tempObjList[10];
        m_ExtinctAttrTip = tempObjList[11];
        m_MiracleOrXiLianAttrTip = tempObjList[12];
        m_DiamondAttrTip = tempObjList[13];
        m_EquipSuitObj = tempObjList[14];
        m_EquipGhostAttrTip = tempObjList[15];
        m_EquipZhuHunAttrTip = tempObjList[16];
        m_MenPaiLimitObj = tempObjList[17];
        m_ButtonObj = tempObjList[18];

        m_EquipItemCtrl = CheckAndAddComp<UIItemCtrl>(tempObjList[19]);
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(tempObjList[20]);

        m_AnchorWidget = tempObjList[21].GetComponent<UIWidget>();
        m_CenterBox = tempObjList[22].GetComponent<BoxCollider>();
        m_EquipScrollView = tempObjList[23].GetComponent<UIScrollView>();
        m_TipQualityEffect = CheckAndAddComp<TipQualityEffect>(tempObjList[24]);

        // Objects 25 and 26 are handed to the item control rather than stored here.
        m_EquipItemCtrl.SetQualityEffect(tempObjList[25]);           // 品质特效                      
        m_EquipItemCtrl.SetItemTitle(tempObjList[26]);               // 珍藏图标   

        m_EquipName = tempLabelList[0];
        m_QiangHuaLvl = tempLabelList[1];
        m_EquipCombatValue = tempLabelList[2];
        m_EquipCommonValue = tempLabelList[3];
        m_EquipLimitTitle = tempLabelList[4];
        m_EquipLimitValue = tempLabelList[5];
        m_EquipProfession = tempLabelList[6];
        m_EquipComponent = tempLabelList[7];
        m_ChangeJobLimit = tempLabelList[8];
        m_EquipDesc = tempLabelList[9];
        m_ShouHuLimit = tempLabelList[10];
        m_QuailtyBg = tempSpriteList[0];
    }

    /// <summary>
    /// InitAttr and InitInspector must run before anything else reads the fields. HandleOnEnable is
    /// called once directly with this tip's own root name, so its check applies at open time as
    /// well as on later OnUIEventTrigger events.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIEventTrigger, HandleOnEnable);
    }

    /// <summary>
    /// Only reacts when IsEqualObjName accepts the event string. In that case it closes
    /// UI_ChaoZhuangBeiTip if that UI is currently open.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        if (UIManager.GetUIByUIInfo(EUIID.UI_ChaoZhuangBeiTip) != null)
        {
            UIManager.CloseUI(EUIID.UI_ChaoZhuangBeiTip);
        }
    }

    /// <summary>
    /// Polls touches every frame so the tip can close itself on an outside tap.
    /// </summary>
    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// Unregisters the same handler that Awake registered, then resets the shared other-player
    /// flag.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIEventTrigger, HandleOnEnable);
        OnDestroy();
    }

    private void OnDestroy()
    {
        // Init branches on IsOtherTips, so resetting it here makes later tips read the player's
        // own items again.
        GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
    }

    /// <summary>
    /// Sets the anchor pivot to the edge the tip grows from and plays a pop-in scale from zero to
    /// full size. bIsRight true pins the top-left corner; false pins the top-right corner.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    // After the pivot moves to the left edge, shifting every child right by half
                    // the widget width keeps the content centered inside the widget. For example,
                    // a width of 400 places each child at x = 200.
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }

            // Reuses an existing TweenScale so repeated Init calls do not stack components on the
            // anchor.
            TweenScale tween = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (tween == null)
            {
                tween = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }

            tween.from = Vector3.zero;
            tween.to = new Vector3(1, 1, 1);
            tween.style = UITweener.Style.Once;
            tween.duration = 0.25f;
            tween.delay = 0;
            // The tween uses unscaled time, so the 0.25 second pop-in still plays while the game's
            // time scale is changed or zero.
            tween.ignoreTimeScale = true;
            tween.animationCurve = new AnimationCurve(new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), new Keyframe(1f, 1, 0.09053117f, 0.09053117f));
        }
    }

    /// <summary>
    /// Main entry point. pos is the anchor point, and bIsRight chooses which side the tip opens
    /// toward. The index arguments are -1 when the item is not in that storage. The item and the
    /// opening slot's control come from PlayerDataPool.TipItem and ItemCtrl, which the caller must
    /// set first.
    /// </summary>
    public void Init(
        Vector3 pos,
        bool bIsRight,
        bool bIsShowButton,
        int nWarehouseIndex,
        int GuildWarehouseIndex,
        bool IsNextStrengthenLevel = false,
        int TreasureWarehouse = -1)
    {
        ScaleEffect(bIsRight);

        m_ShowEquip = null;
        // This is overwritten below, from OtherEquip or again from TipItem, depending on
        // IsOtherTips.
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TipItem;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
        m_WarehouseIndex = nWarehouseIndex;
        m_GuildWarehouseIndex = GuildWarehouseIndex;
        m_TreasureWarehouseIndex = TreasureWarehouse;
        m_IsNextStrengthenLevel = IsNextStrengthenLevel;
        m_IsShowButton = bIsShowButton;

        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        // For another player's tip, the item and its extra data such as strengthen level, xilian
        // list, ghost and suit stones come from OtherEquip instead of the local pools.
        if (GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
            m_ShowEquip = GameManager.gameManager.PlayerDataPool.OtherEquip;
            if (m_ShowEquip == null)
            {
                Debug.LogError("m_ShowEquip is Null !");
                return;
            }

            m_EquipItem = m_ShowEquip.Equip;
        }
        else
        {
            m_EquipItem = GameManager.gameManager.PlayerDataPool.TipItem;
        }

        // Each early return here leaves the labels and sections from an earlier Init untouched,
        // and the popup is not repositioned.
        if (m_EquipItem == null)
        {
            Debug.LogError("Error");
            return;
        }

        itemT = m_EquipItem.GetCommonItemTab;
        equipT = m_EquipItem.GetEquipAttrTab;

        if (itemT == null)
        {
            Debug.LogError("Error");
            return;
        }

        if (equipT == null)
        {
            Debug.LogError("Error");
            return;
        }

        if (m_QuailtyBg != null)
        {
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_EquipItem.GetQuality());
        }

        // Order matters. Base, miracle, diamond, xilian and suit add into the combat totals before
        // InitAddCombatValue turns them into labels. All sections must exist before CheckLine and
        // UpdateSize inspect the roots.
        InitBaseInfo();                 // 初始化基础信息              
        InitEquipDesc();                // 初始化装备描述
        InitBaseAttr();                 // 初始化基础属性
        InitExtinctAttr();              // 初始化进阶属性
        InitMiracleAttr();              // 初始化神迹属性
        InitDiamondAttr();              // 初始化宝石属性
        InitXiLian();                   // 初始化洗练属性
        InitEquipSuit();                // 装备熔炼属性        
        InitAddCombatValue();           // 初始化战斗力加成
        InitEquipGhost();               // 初始化装备袍子属性
        InitZhuHunAttr();               // 初始化铸魂和饰品属性

        // The guard time label is handled only on this path. Init_ShiLianBoss skips it.
        CheckShouHu();                  // 检测主角守护时间
        CheckChangJob();                // 检测角色转职           

        // Action buttons appear only for the player's own items outside the auction view, and only
        // when the caller asked for them.
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
            if (!GameManager.gameManager.PlayerDataPool.IsAuctionTip)
            {
                if (bIsShowButton)
                {
                    ShowBtn();
                }
            }
        }

        // ShowBtn has to run before UpdateSize, because the button object's active state adds
        // height.
        CheckLine();                    // 检测是否显示线
        UpdateSize(pos, bIsRight);      // 更新界面大小
    }

    /// <summary>
    /// Shows a tooltip for an item passed in directly. It clears every storage index to -1 and has
    /// no item control or buttons. It skips the guard check and only sets the background height,
    /// without moving the popup.
    /// </summary>
    public void Init_ShiLianBoss(CItem vItem)
    {
        m_ShowEquip = null;
        m_EquipItem = vItem;

        m_ItemCtrl = null;
        m_WarehouseIndex = -1;
        m_GuildWarehouseIndex = -1;
        m_TreasureWarehouseIndex = -1;
        m_IsNextStrengthenLevel = false;
        m_IsShowButton = false;

        if (m_EquipItem == null)
        {
            Debug.LogError("Error");
            return;
        }

        itemT = m_EquipItem.GetCommonItemTab;
        equipT = m_EquipItem.GetEquipAttrTab;

        if (itemT == null)
        {
            Debug.LogError("Error");
            return;
        }

        if (equipT == null)
        {
            Debug.LogError("Error");
            return;
        }

        if (m_QuailtyBg != null)
        {
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_EquipItem.GetQuality());
        }

        InitBaseInfo();                 // 初始化基础信息              
        InitEquipDesc();                // 初始化装备描述
        InitBaseAttr();                 // 初始化基础属性
        InitExtinctAttr();              // 初始化进阶属性
        InitMiracleAttr();              // 初始化神迹属性
        InitDiamondAttr();              // 初始化宝石属性
        InitXiLian();                   // 初始化洗练属性
        InitEquipSuit();                // 装备熔炼属性        
        InitAddCombatValue();           // 初始化战斗力加成
        InitEquipGhost();               // 初始化装备袍子属性
        InitZhuHunAttr();               // 初始化铸魂和饰品属性

        CheckChangJob();                // 检测角色转职                   
        CheckLine();                    // 检测是否显示线
        UpdateSize_ShiLianBoss();       // 更新界面大小
    }

    /// <summary>
    /// Calls CloseLine on the section drawn last. For component 10 that is the base section.
    /// Otherwise, when no suit stones were added, it is the zhuhun section if present, else the
    /// diamond section. When suit stones exist, no line is closed here.
    /// </summary>
    private void CheckLine()
    {
        if (equipT.Component == 10)
        {
            if (m_BaseAttrRoot.transform.childCount > 0)
            {
                CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject).CloseLine();
            }
        }
        else
        {
            if (m_EquipSetStonRoot.transform.childCount == 0)
            {
                if (m_EquipZhuHunRoot.transform.childCount > 0)
                {
                    CheckAndAddComp<ZhuHunAttrTip>(m_EquipZhuHunRoot.transform.GetChild(0).gameObject).CloseLine();
                }
                else
                {
                    if (m_DiamondRoot.transform.childCount > 0)
                    {
                        CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot.transform.GetChild(0).gameObject).CloseLine();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Real items (positive guid) show the item's own combat value and the sum of base plus added
    /// power. For example, base 1200 and added 300 give labels "1200" and "1500", with floats
    /// truncated to int. Items without a positive guid show string 1662171 in both labels.
    /// </summary>
    private void InitAddCombatValue()
    {
        if (m_EquipItem.ItemGuid > 0)
        {
            m_fBaseCombatPower = m_EquipItem.GetCombatValue();
            m_EquipCombatValue.text = ((int)m_fBaseCombatPower).ToString(); ;
            int combatValue = (int)(m_fAddCombatPower + m_fBaseCombatPower);
            m_EquipCommonValue.text = combatValue.ToString();
        }
        else
        {
            m_EquipCombatValue.text = StrDictionary.GetSimpleString(1662171);
            m_EquipCommonValue.text = StrDictionary.GetSimpleString(1662171);
        }
    }

    /// <summary>
    /// Stacks the built sections top to bottom in fAddValue, sizes the collider and background from
    /// the scroll view bounds, then moves the popup beside pos and pulls it up so its bottom stays
    /// on screen.
    /// </summary>
    private void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int fBase = 172;

        int fAddValue = 0;

        // The base section stays at its root's position and only contributes its height.
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip tempBaseAttr = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempBaseAttr.BaseAttrHeight;
        }

        // Each following section adds a 20-unit gap and moves its root to the running offset. For
        // example, base height 100 places the extinct root at y = -120, and an extinct height of
        // 60 makes the offset 180.
        if (m_ExtinctAttrRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_ExtinctAttrRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            ExtinctAttrTip tempExornAttr = CheckAndAddComp<ExtinctAttrTip>(m_ExtinctAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempExornAttr.ExtinctAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            MiracleOrXiLianAttrTip tempMiracleAttr = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempMiracleAttr.MiracleAttrHeight;
        }

        if (m_AddAttrRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_AddAttrRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            MiracleOrXiLianAttrTip tempXiLianAttr = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_AddAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempXiLianAttr.XiLianAttrHeight;
        }

        if (m_EquipGhostRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_EquipGhostRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            EquipGhostAttrTip tempEquipGhost = CheckAndAddComp<EquipGhostAttrTip>(m_EquipGhostRoot.transform.GetChild(0).gameObject);
            fAddValue += tempEquipGhost.BaseAttrHeight;
        }

        if (m_DiamondRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_DiamondRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            DiamondInlayedTips tempDiamondAttr = CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot.transform.GetChild(0).gameObject);
            fAddValue += (int)tempDiamondAttr.ContentHeight;
        }

        if (m_EquipZhuHunRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            // The zhuhun root is placed 30 units higher than the running offset, while the full
            // height is still added.
            m_EquipZhuHunRoot.transform.localPosition = new Vector3(0, -fAddValue + 30, 0);
            ZhuHunAttrTip tempZhuHunAttr = CheckAndAddComp<ZhuHunAttrTip>(m_EquipZhuHunRoot.transform.GetChild(0).gameObject);
            fAddValue += tempZhuHunAttr.BaseAttrHeight;
        }

        if (m_EquipSetStonRoot.transform.childCount != 0)
        {
            // The suit block starts 15 units above the running offset, overlapping the previous
            // section.
            fAddValue -= 15;

            m_EquipSetStonRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            int tempSubHeight = 0;
            // Inside the suit root, the first stone keeps its position and sets tempSubHeight to
            // its height. The second stone is moved down to -(firstHeight + 10). Stones after the
            // second only add their height and are not repositioned here.
            for (int i = 0; i < m_EquipSetStonRoot.transform.childCount; i++)
            {
                StoneEffectItem tempZhuHunAttr = CheckAndAddComp<StoneEffectItem>(m_EquipSetStonRoot.transform.GetChild(i).gameObject);
                if (i == 1)
                {
                    fAddValue += 10;
                    tempSubHeight += 10;
                    tempZhuHunAttr.rootObj.transform.localPosition = new Vector3(0, -tempSubHeight, 0);
                }
                if (i == 0)
                {
                    tempSubHeight = tempZhuHunAttr.Height;
                }
                fAddValue += tempZhuHunAttr.Height;
            }
        }

        // The final height uses the scroll view's content bounds rather than fAddValue. 172 is the
        // fixed header part.
        fBase += (int)m_EquipScrollView.bounds.size.y;

        // Content taller than 195 makes the view scrollable. The limit object sits at a fixed
        // -360, the height base becomes 360, and the drag collider is a centered 200-unit-tall
        // box.
        if (m_EquipScrollView.bounds.size.y > 195)
        {
            m_MenPaiLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            fBase = 360;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            // Short content: the limit object sits right below the content and dragging is
            // disabled. Bounds of 150 give fBase 322 and dstSub 50, so the collider center is
            // raised by 25 units (integer division) to cover the content.
            m_MenPaiLimitObj.transform.localPosition = new Vector3(0, -fBase, 0);
            int dstSub = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, dstSub / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        // 110 units for the limit row and bottom padding, then 90 more if the buttons are shown.
        // From the example above: 322 + 110 = 432, and 522 with buttons.
        fBase += 110;

        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -fBase + 10, 0);
            fBase += 90;
        }

        // The background never exceeds 576. For example, tall content gives 360 + 110 + 90 = 560,
        // which stays under the cap.
        if (fBase > 576)
        {
            fBase = 576;
        }

        m_BgIcon.GetComponent<UISprite>().height = fBase;

        float fWidth = m_BgIcon.GetComponent<UISprite>().width;
        float fHeight = fBase;

        // Offsets pos by half the background width so the tip's center sits beside the anchor
        // point, toward the side chosen by bIsRight.
        if (bIsRight)
        {
            pos.x += fWidth / 2;
        }
        else
        {
            pos.x -= fWidth / 2;
        }
        UIRoot tempUIRoot = UIRoot.list[0];
        if (tempUIRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // Half the root's manual height is the distance from center to screen bottom. With
        // manualHeight 720 and height 432, a pos.y of -100 gives -100 + 360 = 260, which is below
        // 432, so pos.y becomes 72.
        float fTempHeight = tempUIRoot.manualHeight / 2;
        if (pos.y + fTempHeight < fHeight)
        {
            pos.y = fHeight - fTempHeight;
        }

        rootObj.transform.localPosition = pos;
    }

    /// <summary>
    /// Same section stacking and collider sizing as UpdateSize. It differs in three ways: it adds
    /// no button height, it applies the 576 cap, and it leaves rootObj's position unchanged.
    /// </summary>
    private void UpdateSize_ShiLianBoss()
    {
        int fBase = 172;

        int fAddValue = 0;

        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip tempBaseAttr = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempBaseAttr.BaseAttrHeight;
        }

        if (m_ExtinctAttrRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_ExtinctAttrRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            ExtinctAttrTip tempExornAttr = CheckAndAddComp<ExtinctAttrTip>(m_ExtinctAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempExornAttr.ExtinctAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            MiracleOrXiLianAttrTip tempMiracleAttr = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempMiracleAttr.MiracleAttrHeight;
        }

        if (m_AddAttrRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_AddAttrRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            MiracleOrXiLianAttrTip tempXiLianAttr = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_AddAttrRoot.transform.GetChild(0).gameObject);
            fAddValue += tempXiLianAttr.XiLianAttrHeight;
        }

        if (m_EquipGhostRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_EquipGhostRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            EquipGhostAttrTip tempEquipGhost = CheckAndAddComp<EquipGhostAttrTip>(m_EquipGhostRoot.transform.GetChild(0).gameObject);
            fAddValue += tempEquipGhost.BaseAttrHeight;
        }

        if (m_DiamondRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_DiamondRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            DiamondInlayedTips tempDiamondAttr = CheckAndAddComp<DiamondInlayedTips>(m_DiamondRoot.transform.GetChild(0).gameObject);
            fAddValue += (int)tempDiamondAttr.ContentHeight;
        }

        if (m_EquipZhuHunRoot.transform.childCount != 0)
        {
            fAddValue += 20;
            m_EquipZhuHunRoot.transform.localPosition = new Vector3(0, -fAddValue + 30, 0);
            ZhuHunAttrTip tempZhuHunAttr = CheckAndAddComp<ZhuHunAttrTip>(m_EquipZhuHunRoot.transform.GetChild(0).gameObject);
            fAddValue += tempZhuHunAttr.BaseAttrHeight;
        }

        if (m_EquipSetStonRoot.transform.childCount != 0)
        {
            fAddValue -= 15;

            m_EquipSetStonRoot.transform.localPosition = new Vector3(0, -fAddValue, 0);
            int tempSubHeight = 0;
            for (int i = 0; i < m_EquipSetStonRoot.transform.childCount; i++)
            {
                StoneEffectItem tempZhuHunAttr = CheckAndAddComp<StoneEffectItem>(m_EquipSetStonRoot.transform.GetChild(i).gameObject);
                if (i == 1)
                {
                    fAddValue += 10;
                    tempSubHeight += 10;
                    tempZhuHunAttr.rootObj.gameObject.transform.localPosition = new Vector3(0, -tempSubHeight, 0);
                }
                if (i == 0)
                {
                    tempSubHeight = tempZhuHunAttr.Height;
                }
                fAddValue += tempZhuHunAttr.Height;
            }
        }

        fBase += (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            m_MenPaiLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            fBase = 360;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            m_MenPaiLimitObj.transform.localPosition = new Vector3(0, -fBase, 0);
            int dstSub = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, dstSub / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        fBase += 110;

        if (fBase > 576)
        {
            fBase = 576;
        }

        m_BgIcon.GetComponent<UISprite>().height = fBase;
    }

    /// <summary>
    /// Resolves the strengthen level shown in the header, then hands every header label and the
    /// star root to EquipUtils.InitEquipBaseInfo.
    /// </summary>
    private void InitBaseInfo()
    {
        if (GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
            m_nQHLvl = m_ShowEquip.EquipQHLevel;
        }
        else
        {
            if (m_EquipItem.IsMyEquip())
            {
                // Strengthen levels are stored per equip slot, not per item. The slot comes from
                // the equip pack by guid and falls back to the table's component when the item is
                // not equipped (-1).
                int nComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_EquipItem.ItemGuid);
                if (nComponet == -1)
                {
                    nComponet = equipT.Component;
                }
                m_nQHLvl = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nComponet];

                // Items shown from the personal or guild warehouse display level 0 even when they
                // are the player's own.
                if (m_WarehouseIndex != -1 || m_GuildWarehouseIndex != -1)
                {
                    m_nQHLvl = 0;
                }
            }
            else
            {
                m_nQHLvl = 0;
            }
        }

        // Preview mode adds one level. For example, a stored level of 5 displays as 6. From the
        // initial value this would be applied to the level computed above, never to -1, since
        // every branch assigns it first.
        if (m_IsNextStrengthenLevel)
        {
            m_nQHLvl++;
        }

        EquipUtils.InitEquipBaseInfo(m_EquipItemCtrl,
        m_EquipItem,
        m_EquipName,
        m_EquipCombatValue,
        m_EquipCommonValue,
        m_EquipLimitTitle,
        m_EquipLimitValue,
        m_EquipProfession,
        m_EquipComponent,
        m_QiangHuaLvl,
        m_nQHLvl,
        m_StarRoot);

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
        // Converts the table tip text into NGUI markup. One color tag is replaced by another, and
        // both the "#r" token and a literal backslash-n become real newlines.
        m_EquipDesc.text = itemT.Tips.Replace("[43596b]", "[ffffff]").Replace("#r", "\n").Replace("\\n", "\n");
    }

    private void InitBaseAttr()
    {
        if (m_BaseAttrTip != null)
        {
            if (m_BaseAttrRoot.transform.childCount == 0)
            {
                GameObject obj = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip);
                BaseAttrTip baseAttrTip = CheckAndAddComp<BaseAttrTip>(obj);
                // The last argument to InitEquipBaseAttr is 0. Both totals take this section's
                // contribution.
                baseAttrTip.InitEquipBaseAttr(m_EquipItem, m_IsNextStrengthenLevel, m_ShowEquip, 0);
                m_fBaseCombatPower += baseAttrTip.BaseCombatPower;
                m_fAddCombatPower += baseAttrTip.AddCombatPower;
            }
        }
    }

    private void InitExtinctAttr()
    {
        if (m_ExtinctAttrRoot != null)
        {
            if (m_ExtinctAttrRoot.transform.childCount == 0)
            {
                // The extinct section is built only when the equip table row has a positive
                // RMBAttribute.
                if (m_EquipItem.GetEquipAttrTab.RMBAttribute > 0)
                {
                    GameObject obj = NGUITools.AddChild(m_ExtinctAttrRoot, m_ExtinctAttrTip);
                    ExtinctAttrTip exornAttrTip = CheckAndAddComp<ExtinctAttrTip>(obj);
                    exornAttrTip.InitEquipExtinctAttr(m_EquipItem, m_ShowEquip);
                }
            }
        }
    }

    /// <summary>
    /// Component 10 never shows miracle attributes. The rolled list is used when present; otherwise
    /// a random preview is shown.
    /// </summary>
    private void InitMiracleAttr()
    {
        if (equipT.Component == 10)
        {
            return;
        }

        // Items with no artifact list or a negative guid get the random preview, but only above
        // quality 2. For example, quality 2 shows nothing and quality 3 shows the preview.
        if (m_EquipItem.ArtifactAttrList == null || m_EquipItem.ItemGuid < 0)
        {
            if (m_EquipItem.GetCommonItemTab.Quality <= 2)
            {
                return;
            }

            if (m_MiracleAttrRoot.transform.childCount == 0)
            {
                GameObject obj = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);
                MiracleOrXiLianAttrTip miracleAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(obj);
                miracleAttrTip.InitRandomMiracleAttr(m_EquipItem);
                m_fBaseCombatPower += miracleAttrTip.BaseCombatPower;
            }
        }
        else
        {
            // A real item whose artifact list exists but is empty shows no miracle section.
            if (m_EquipItem.ArtifactAttrList.Count == 0)
                return;

            if (m_MiracleOrXiLianAttrTip != null)
            {
                if (m_MiracleAttrRoot.transform.childCount == 0)
                {
                    GameObject obj = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);
                    MiracleOrXiLianAttrTip miracleAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(obj);
                    miracleAttrTip.InitMiracleAttr(m_EquipItem);
                    m_fBaseCombatPower += miracleAttrTip.BaseCombatPower;
                }
            }
        }
    }

    /// <summary>
    /// Xilian attributes appear only for real items outside the auction view and every warehouse,
    /// and never for component 10.
    /// </summary>
    private void InitXiLian()
    {
        if (equipT.Component == 10)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            return;
        }

        if (m_EquipItem.ItemGuid < 0 || m_WarehouseIndex != -1 || m_GuildWarehouseIndex != -1 || m_TreasureWarehouseIndex != -1)
        {
            return;
        }

        if (m_MiracleOrXiLianAttrTip != null)
        {
            if (m_AddAttrRoot.transform.childCount == 0)
            {
                if (GameManager.gameManager.OtherPlayerData.IsOtherTips)
                {
                    if (m_ShowEquip != null && m_ShowEquip.XiLianAttrList != null && m_ShowEquip.XiLianAttrList.Count > 0)
                    {
                        GameObject obj = NGUITools.AddChild(m_AddAttrRoot, m_MiracleOrXiLianAttrTip);
                        MiracleOrXiLianAttrTip xiLianAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(obj);
                        xiLianAttrTip.InitXiLianAttr(m_ShowEquip.XiLianAttrList);
                        m_fAddCombatPower += xiLianAttrTip.AddCombatPower;
                    }
                }
                else
                {
                    // Xilian data for the player's own items is stored per equipped slot. An item
                    // not found in the equip pack has no xilian section.
                    int componet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_EquipItem.ItemGuid);
                    if (componet == -1)
                    {
                        componet = equipT.Component;
                        return;
                    }
                    List<int> addAttrList = GameManager.gameManager.PlayerDataPool.GetXiLianAttr(componet);

                    List<int> temAddAttrList = new List<int>();
                    // IsHaveXiLianAttr fills temAddAttrList from the slot data. The section is
                    // built only when it returns true.
                    if (EquipUtils.IsHaveXiLianAttr(addAttrList, ref temAddAttrList))
                    {
                        GameObject obj = NGUITools.AddChild(m_AddAttrRoot, m_MiracleOrXiLianAttrTip);
                        MiracleOrXiLianAttrTip xiLianAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(obj);
                        xiLianAttrTip.InitXiLianAttr(temAddAttrList);
                        m_fAddCombatPower += xiLianAttrTip.AddCombatPower;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The ghost section uses the same gates as xilian. Another player's tip needs a GhostUnit on
    /// OtherEquip.
    /// </summary>
    private void InitEquipGhost()
    {
        if (equipT.Component == 10)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            return;
        }

        if (m_EquipItem.ItemGuid < 0 || m_WarehouseIndex != -1 || m_GuildWarehouseIndex != -1 || m_TreasureWarehouseIndex != -1)
        {
            return;
        }

        if (m_EquipGhostAttrTip != null)
        {
            if (m_EquipGhostRoot.transform.childCount == 0)
            {
                if (GameManager.gameManager.OtherPlayerData.IsOtherTips)
                {
                    if (m_ShowEquip != null && m_ShowEquip.GhostUnit != null)
                    {
                        GameObject obj = NGUITools.AddChild(m_EquipGhostRoot, m_EquipGhostAttrTip);
                        EquipGhostAttrTip tempEquipGhost = CheckAndAddComp<EquipGhostAttrTip>(obj);
                        tempEquipGhost.InitEquipGhost_Other(m_ShowEquip);
                        m_fAddCombatPower += tempEquipGhost.AddCombatPower;
                    }
                }
                else
                {
                    // For the player's own items, the BianJiuQiMa bit in FunctionOpen must be set.
                    // Then IsHaveGhost is checked by the table component rather than by the
                    // equip-pack lookup.
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, EFunctionIDDefine.BianJiuQiMa))
                    {
                        return;
                    }

                    if (GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(m_EquipItem.GetEquipAttrTab.Component))
                    {
                        GameObject obj = NGUITools.AddChild(m_EquipGhostRoot, m_EquipGhostAttrTip);
                        EquipGhostAttrTip tempEquipGhost = CheckAndAddComp<EquipGhostAttrTip>(obj);
                        tempEquipGhost.InitEquipGhostAttr(m_EquipItem);
                        m_fAddCombatPower += tempEquipGhost.AddCombatPower;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows inlaid gems. Component 10 is skipped, and the section is skipped when IsSlotUnLock
    /// returns false for slot index 0.
    /// </summary>
    private void InitDiamondAttr()
    {
        if (equipT.Component == 10)
        {
            return;
        }

        if (m_DiamondAttrTip != null)
        {
            if (m_DiamondRoot.transform.childCount == 0)
            {
                if (!InlayData.IsSlotUnLock(m_EquipItem, equipT.Component, 0, m_ShowEquip))
                {
                    return;
                }

                GameObject obj = NGUITools.AddChild(m_DiamondRoot, m_DiamondAttrTip);
                DiamondInlayedTips diamondInlayedTips = CheckAndAddComp<DiamondInlayedTips>(obj);

                // Items shown from any warehouse, the auction or the guild warehouse flag call
                // Init with true as the third argument. Both branches add the section's power to
                // the added total.
                if (m_WarehouseIndex != -1 || m_GuildWarehouseIndex != -1 || m_TreasureWarehouseIndex != -1 ||
                    GameManager.gameManager.PlayerDataPool.IsAuctionTip ||
                    GameManager.gameManager.PlayerDataPool.IsGuildWarehouse)
                {
                    diamondInlayedTips.Init(m_EquipItem, m_ShowEquip, true);
                    m_fAddCombatPower += diamondInlayedTips.AddCombatPower;
                }
                else
                {
                    diamondInlayedTips.Init(m_EquipItem, m_ShowEquip);
                    m_fAddCombatPower += diamondInlayedTips.AddCombatPower;
                }
            }
        }
    }

    private void InitZhuHunAttr()
    {
        // The zhuhun section is built when either ShenBingLevel or BaoShiLevel is positive. It
        // adds nothing to the combat totals.
        if (m_EquipItem.ShenBingLevel > 0 || m_EquipItem.BaoShiLevel > 0)
        {
            if (m_EquipZhuHunAttrTip != null)
            {
                if (m_EquipZhuHunRoot.transform.childCount == 0)
                {
                    GameObject obj = NGUITools.AddChild(m_EquipZhuHunRoot, m_EquipZhuHunAttrTip);
                    ZhuHunAttrTip tempZhuHunAttr = CheckAndAddComp<ZhuHunAttrTip>(obj);
                    tempZhuHunAttr.InitZhuHunAttr(m_EquipItem);
                }
            }
        }
    }

    /// <summary>
    /// 初始化装备熔炼
    /// </summary>
    private void InitEquipSuit()
    {
        // Suit stones use the same gates as xilian and ghost. Component 10, the auction view, any
        // warehouse and negative guids all skip them.
        if (equipT.Component == 10)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            return;
        }

        if (m_WarehouseIndex != -1 || m_GuildWarehouseIndex != -1 || m_EquipItem.ItemGuid < 0 || m_TreasureWarehouseIndex != -1)
        {
            return;
        }

        if (m_EquipSuitObj != null)
        {
            if (m_EquipSetStonRoot.transform.childCount == 0)
            {
                if (GameManager.gameManager.OtherPlayerData.IsOtherTips)
                {
                    if (m_ShowEquip != null)
                    {
                        // Another player's suit data is a list of stone lists, and each inner list
                        // becomes one StoneEffectItem.
                        List<List<EquipSetStone>> tempList = m_ShowEquip.EquipSuitDataList;
                        if (tempList != null && tempList.Count > 0)
                        {
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                GameObject tempObj = NGUITools.AddChild(m_EquipSetStonRoot, m_EquipSuitObj);
                                StoneEffectItem tempItem = CheckAndAddComp<StoneEffectItem>(tempObj.gameObject);
                                tempItem.InitStoneEffect_Other(tempList[i]);
                                m_fAddCombatPower += tempItem.AddCombatPower;
                            }
                        }
                    }
                }
                else
                {
                    // Suit stones for the player's own items are stored per equipped slot, so
                    // unequipped items (-1) show none.
                    int nComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_EquipItem.ItemGuid);
                    if (nComponet == -1)
                    {
                        return;
                    }
                    List<EquipSetStone> tempList = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(nComponet);

                    if (tempList != null)
                    {
                        if (tempList.Count > 0)
                        {
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                // Entries with Id 0 or below are skipped, so each shown stone has
                                // a positive id.
                                if (tempList[i].Id > 0)
                                {
                                    GameObject tempObj = NGUITools.AddChild(m_EquipSetStonRoot, m_EquipSuitObj);
                                    StoneEffectItem tempItem = CheckAndAddComp<StoneEffectItem>(tempObj);
                                    tempItem.InitStoneEffect(tempList[i].Id);
                                    m_fAddCombatPower += tempItem.AddCombatPower;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The guard label is shown only for component 10 and is hidden for everything else. It shows
    /// the remaining active time as days, hours or minutes, or string 1662163 in a different color
    /// once expired.
    /// </summary>
    private void CheckShouHu()
    {
        if (equipT.Component != 10)
        {
            m_ShouHuLimit.gameObject.SetActive(false);
            return;
        }

        m_ShouHuLimit.gameObject.SetActive(true);

        long lEtTime = m_EquipItem.ActiveTime;
        long lTime = ServerTimeHelper.CurServerTime;

        // Times are scaled by 10000 into DateTime ticks. An ActiveTime of -1 becomes now plus
        // 7200000 before scaling, which is a 72e9-tick span and displays as 2 hours.
        if (lEtTime == -1)
        {
            lEtTime = (lTime + 7200000) * 10000;
        }
        else
        {
            lEtTime = lEtTime * 10000;
        }

        DateTime endTime = new DateTime(lEtTime);
        DateTime nowTime = new DateTime(lTime * 10000);

        // The first non-zero unit among days, hours and minutes wins. For example, 1 day 5 hours
        // displays as 1 plus string 1662160. A remaining span under one minute matches none of the
        // three and leaves the label's previous text.
        if (lEtTime - lTime * 10000 > 0)
        {
            m_ShouHuLimit.color = Utils.GetColorByString("d3d589");
            TimeSpan ts1 = new TimeSpan(endTime.Ticks);
            TimeSpan ts2 = new TimeSpan(nowTime.Ticks);
            TimeSpan sp = ts1.Subtract(ts2).Duration();

            if (sp.Days > 0)
            {
                m_ShouHuLimit.text = sp.Days + StrDictionary.GetSimpleString(1662160);
                return;
            }

            if (sp.Hours > 0)
            {
                m_ShouHuLimit.text = sp.Hours + StrDictionary.GetSimpleString(1662161);
                return;
            }

            if (sp.Minutes > 0)
            {
                m_ShouHuLimit.text = sp.Minutes + StrDictionary.GetSimpleString(1662162);
                return;
            }
        }
        else
        {
            m_ShouHuLimit.color = Utils.GetColorByString("ff0a0a");
            m_ShouHuLimit.text = StrDictionary.GetSimpleString(1662163);
        }
    }

    private void CheckChangJob()
    {
        if (m_ChangeJobLimit == null)
        {
            return;
        }

        int nItemJobLevel = m_EquipItem.GetMenPaiRequire();
        int nPlayerJobLevel = GameManager.gameManager.PlayerDataPool.ChangeJobId;

        // Job ids are grouped by their tens digit, and the label appears only within the same
        // group when the item's id is higher. For example, item 23 and player 21 share group 2, so
        // the label shows. Item 13 and player 21 are in different groups, so the label stays
        // hidden.
        if (nItemJobLevel / 10 != nPlayerJobLevel / 10)
        {
            m_ChangeJobLimit.gameObject.SetActive(false);
            return;
        }

        if (nItemJobLevel > nPlayerJobLevel)
        {
            m_ChangeJobLimit.gameObject.SetActive(true);
            m_ChangeJobLimit.text = EquipUtils.GetChangJobLvl(nItemJobLevel) + StrDictionary.GetSimpleString(1662211);
        }
        else
        {
            m_ChangeJobLimit.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 按钮设置
    /// </summary>
    private void ShowBtn()
    {
        // Buttons need the opening slot's control and a real item (guid 0 or above). Otherwise the
        // button object keeps its current active state.
        if (m_ItemCtrl == null)
        {
            m_IsShowButton = false;
            return;
        }

        if (m_EquipItem.ItemGuid < 0)
        {
            m_IsShowButton = false;
            return;
        }

        m_IsShowButton = true;
        m_ButtonObj.SetActive(true);

        // The button logic gets the same storage indices, so it can offer actions that fit where
        // the item is.
        m_ButtonControl.Init(m_EquipItem, null, m_WarehouseIndex, m_GuildWarehouseIndex, m_TreasureWarehouseIndex);
    }

    /// <summary>
    /// 检查是否是穿戴在身上的装备
    /// </summary>
    /// <returns></returns>
    private bool IsEquip()
    {
        // Linear scan of the equip pack that matches by guid, so the result is true only when this
        // exact item is equipped.
        List<CItem> aList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();

        for (int i = 0; i < aList.Count; i++)
        {
            if (aList[i].ItemGuid == m_EquipItem.ItemGuid)
            {
                return true;
            }
        }

        return false;
    }

    public void CheckToClose()
    {
        // Only touch input is checked here. Without any touches the tip never closes from this
        // method.
        if (Input.touchCount > 0)
        {
            bool isOutsideBounds = true;

            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                // Any touch that is moving, ended or held still keeps the tip open for this frame.
                // Only touches in the remaining phases, such as a fresh press, are raycast.
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    isOutsideBounds = false;
                    break;
                }

                // RaycastAll collects every collider along the ray through the UI camera. A hit on
                // the background or on the slot that opened the tip keeps it open.
                Ray ray = UICamera.mainCamera.ScreenPointToRay(touch.position);
                RaycastHit[] hits = Physics.RaycastAll(ray);

                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider.gameObject == m_BgIcon)
                    {
                        isOutsideBounds = false;
                        break;
                    }
                    else
                    {
                        if (m_ButtonGo != null)
                        {
                            if (hit.collider.gameObject == m_ButtonGo)
                            {
                                isOutsideBounds = false;
                                break;
                            }
                        }
                    }
                }

                if (!isOutsideBounds)
                {
                    break;
                }
            }

            if (isOutsideBounds)
            {
                ClosePopEquipUI();
            }
        }
    }

    public void ClosePopEquipUI()
    {
        // The opening slot stays selected while UI_ChaoZhuangBeiUI is open and is deselected
        // otherwise. The reference is then dropped before the tip closes.
        if (m_ItemCtrl != null && UIManager.GetUIByUIInfo(EUIID.UI_ChaoZhuangBeiUI) == null)
        {
            m_ItemCtrl.SetSelect(false);
        }

        m_ItemCtrl = null;
        UIManager.CloseUI(EUIID.UI_TipEquip);

        // Records the frame the tip closed on in the shared TipFrameCount.
        GameManager.TipFrameCount = Time.frameCount;
    }
}
