/*
 * Drives one NGUI item slot: it binds to its child widgets, draws a CItem's icon, quality frame,
 * count, stars, cooldown fill, remaining-time label and comparison arrow, and routes clicks to the
 * tip popups. ChangeItem stores the item and count, then UpdateItem redraws every part in a fixed
 * order. Update refreshes the cooldown fill, the remaining-time label and the delayed single-click
 * check each frame. Several click handlers share the current selection through GameManager's
 * PlayerDataPool.ItemCtrl by deselecting the stored slot before storing themselves. A one-second
 * timer event also re-reads the cooldown; it is registered in Awake and removed in Dispose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.Item;
using Games.LogicObj;


/// <summary>
/// 物品格子
/// </summary>・
public class UIItemCtrl : ComponentBase
{
    /// <summary>
    /// NGUI color tag put in front of the count text. UpdateItemNum uses it for the single item id
    /// it checks there: the red tag when that item's count is 0, the ItemNumColor tag otherwise.
    /// </summary>
    private const string ItemRedColor = "[FF0A0AFF]";
    private const string ItemNumColor = "[FFFFFFFF]";


    /// <summary>
    /// 道具格上图标的类型
    /// </summary>
    public enum ItemOfShowType
    {
        /// <summary>
        /// Invalid sits at -1, so the first real entry, IconSpt, starts at 0 and the others count
        /// up from there.
        /// </summary>
        Invalid = -1,
        IconSpt,
        CountTxt,
        HighLightSpt,
        CDAlphaSpt,
        Quality,
    };

    /// <summary>
    /// Inspector references. Awake fills any that are left null from a direct child with a fixed
    /// name, and leaves a reference null when no such child exists.
    /// </summary>
    public UISprite m_ItemIcon;             // 道具图标
    public GameObject m_PreciousTitle;  //珍
    public UILabel m_ItemCount;         // 道具数量文本
    public GameObject m_SelectIcon;     // 选中图标预制件
    public GameObject m_CDAlpha;         // CD效果预制件
    public UISprite m_QualityIcon;      // 质量外框
    public UISprite m_Combat;           // 對比裝備
    public GameObject m_EquipedIcon;    // 已穿戴的装备上打勾
    public GameObject m_Mask;			// 遮罩
    /// <summary>
    /// When true, SetItemCD leaves the cooldown overlay off. The same flag also shows or hides
    /// m_EquipedIcon in UpdateItemEquiped.
    /// </summary>
    public bool m_IsEquiped = false;    // 是已经装备了的
    /// <summary>
    /// Read only where UpdateItemNum reaches the potion/star subclass branch or the no-item branch.
    /// In those cases it forces a number, including "0", and colors it by m_NeedCount.
    /// </summary>
    public bool m_IsShowNum = false;    // 强制显示 数量
    public UILabel m_TmpTime = null;    // 临时物品剩余时间

    /// <summary>
    /// Awake and SetDoubleClick point its onClick and onDoubleClick at OnBtnOneClick and
    /// OnBtnDoubleClick. Both handlers do nothing beyond the click sound unless double-click mode
    /// is on.
    /// </summary>
    public UIEventListener m_Listener = null;
    public UIButton m_Button = null;

    /// <summary>
    /// UpdateShowGetWay overwrites this flag on every ChangeItem. A value set through SetParam or
    /// SetShowGetWay before ChangeItem is therefore lost; set it afterwards to keep it. It is
    /// passed on to several ToPopItemTips calls.
    /// </summary>
    public bool m_ShowGetPath = false;   // 是否有点击效果
    /// <summary>
    /// Together with m_NeedCount, this decides whether m_AddSprite and m_BlackMask appear. They
    /// appear only when this is true and m_Count is below m_NeedCount.
    /// </summary>
    public bool m_ShowAddSprite = false;   // 是否需要显示数量不足时的加
    public GameObject m_AddSprite = null;    // 加

    public GameObject m_BlackMask = null;   // 背板

    /// <summary>
    /// The code reads children 0 to 4 of this object with GetChild, so it needs at least five star
    /// children in display order.
    /// </summary>
    public GameObject m_StarRoot = null;    // 星星

    public GameObject m_Bind = null;    // 绑定

    public GameObject m_DaZheTitle = null;    // 打折

    public GameObject m_XianGouTitle = null;    // 限购
    /// <summary>
    /// Shown and replayed by ShowBetterEffect when UpdateCombat finds the item stronger than the
    /// worn one of the same component.
    /// </summary>
    public TweenAlpha m_Better = null;  //更好

    /// <summary>
    /// Prefab that InitQualityEffect instantiates once as a child named "QualityEffect". Later
    /// redraws find that child by name instead of creating another.
    /// </summary>
    public GameObject m_QualityEffect;  //品阶光效容器
    public GameObject m_ItemTitle;      //物品光效容器

    public GameObject m_ShouHuSoldOutTitle; //物品光效守护出售过期

    /// <summary>
    /// Local selection flag. SetSelect keeps it in step with m_SelectIcon, and
    /// ZhuanJingFenJieBtnOnClick toggles it.
    /// </summary>
    private bool m_IsSelect = false;    // 是否选中

    /// <summary>
    /// With the default of 1, the add sprite and black mask appear only for a count of 0, and a
    /// forced count label is colored as enough once the count reaches 1.
    /// </summary>
    private int m_NeedCount = 1;    // 至少需要的数量


    // 这些值的初始化，暂时放在 ToPopItemTips 界面内初始化 m_IsEquiped m_ShowGetPath, ShowGetStrength;
    private int m_Count = 0;        // 道具数量

    /// <summary>
    /// ChangeItem and the Item property both write this. Only ChangeItem also updates m_Count and
    /// redraws the widgets.
    /// </summary>
    private CItem m_Item = null;   // 道具

    // cd处理
    private bool m_IsCD = false;	// 是否开启cd		
    private int m_Duration = 0;		// cd总持续时间 单位 毫秒
    /// <summary>
    /// SetItemCD takes this as a snapshot, and UpdateItemCD re-reads it from the item every frame
    /// while the cooldown is active.
    /// </summary>
    private long m_LeftTime = 0;		// cd剩余时间 单位 毫秒
    private long m_ElapsedTime = 0;	// cd过去时间 单位 毫秒

    /// <summary>
    /// Mirrors the icon's GrayUISprite state after the last SetGray or ClearGray. It stays
    /// unchanged when the icon is not a GrayUISprite.
    /// </summary>
    private bool m_IsGray = false;//打折图标是否变灰

    // 装备比较时的 装备
    private string m_CombatUp = "common_border_8";
    /// <summary>
    /// Sprite names for the comparison arrow. UpdateCombat draws the down sprite rotated 180
    /// degrees.
    /// </summary>
    private string m_CombatDown = "common_border_9";

    public bool IsSelect { get { return m_IsSelect; } }
    /// <summary>
    /// The setter only replaces the stored item. Unlike ChangeItem, it leaves m_Count and every
    /// widget as they were until the next redraw.
    /// </summary>
    public CItem Item
    {
        get { return m_Item; }
        set { m_Item = value; }
    }

    public bool IsGray { get { return m_IsGray; } }

    public override void Awake()
    {
        // The listener is taken from the root object itself when none is assigned. Both click
        // events are routed to the double-click machinery, which stays inert until SetDoubleClick
        // turns on m_IsDouble.
        if (m_Listener == null)
        {
            m_Listener = rootTransform.GetComponent<UIEventListener>();
        }

        if (m_Listener != null)
        {
            m_Listener.onClick = OnBtnOneClick;
            m_Listener.onDoubleClick = OnBtnDoubleClick;
        }

        if (m_ItemIcon == null)
        {
            // Transform.Find with a plain name searches only direct children, so every widget
            // looked up here must sit right under the slot root with exactly this name.
            Transform TT = rootTransform.Find("ItemIcon");
            if (TT != null)
            {
                m_ItemIcon = TT.gameObject.GetComponent<UISprite>();
            }
        }
        if (m_PreciousTitle == null)
        {
            Transform TT = rootTransform.Find("PreciousTitle");
            if (TT != null)
            {
                m_PreciousTitle = TT.gameObject;
            }
        }

        if (m_ItemCount == null)
        {
            Transform TT = rootTransform.Find("ItemCountTxt");
            if (TT != null)
            {
                m_ItemCount = TT.gameObject.GetComponent<UILabel>();
            }
        }

        if (m_SelectIcon == null)
        {
            Transform TT = rootTransform.Find("SelectIcon");
            if (TT != null)
            {
                m_SelectIcon = TT.gameObject;
            }
        }
        if (m_CDAlpha == null)
        {
            Transform TT = rootTransform.Find("CDAlphaSprite");
            if (TT != null)
            {
                m_CDAlpha = TT.gameObject;
            }
        }

        if (m_QualityIcon == null)
        {
            Transform TT = rootTransform.Find("QualityIcon");
            if (TT != null)
            {
                m_QualityIcon = TT.gameObject.GetComponent<UISprite>();
            }
        }

        if (m_Combat == null)
        {
            Transform TT = rootTransform.Find("Combat");
            if (TT != null)
            {
                m_Combat = TT.gameObject.GetComponent<UISprite>();
            }
        }

        if (m_EquipedIcon == null)
        {
            Transform TT = rootTransform.Find("EquipedIcon");
            if (TT != null)
            {
                m_EquipedIcon = TT.gameObject;
            }
        }

        if (m_Mask == null)
        {
            Transform TT = rootTransform.Find("Mask");
            if (TT != null)
            {
                m_Mask = TT.gameObject;
            }
        }

        if (m_TmpTime == null)
        {
            Transform TT = rootTransform.Find("TmpTime");
            if (TT != null)
            {
                m_TmpTime = TT.gameObject.GetComponent<UILabel>();
            }
        }
        // The UIButton comes from the root itself, not from a child. SetDoubleClick and the
        // SetXxxClick methods later enable it, disable it, or rewrite its onClick list.
        if (m_Button == null)
        {
            m_Button = rootTransform.GetComponent<UIButton>();
        }

        if (m_AddSprite == null)
        {
            Transform TT = rootTransform.Find("AddSprite");
            if (TT != null)
            {
                m_AddSprite = TT.gameObject;
            }
        }

        if (m_BlackMask == null)
        {
            Transform TT = rootTransform.Find("BlackMask");
            if (TT != null)
            {
                m_BlackMask = TT.gameObject;
            }
        }

        if (m_StarRoot == null)
        {
            Transform TT = rootTransform.Find("Star");
            if (TT != null)
            {
                m_StarRoot = TT.gameObject;
            }
        }

        if (m_Bind == null)
        {
            Transform TT = rootTransform.Find("Bind");
            if (TT != null)
            {
                m_Bind = TT.gameObject;
            }
        }

        if (m_DaZheTitle == null)
        {
            Transform TT = rootTransform.Find("DaZheTitle");
            if (TT != null)
            {
                m_DaZheTitle = TT.gameObject;
            }
        }

        if (m_XianGouTitle == null)
        {
            Transform TT = rootTransform.Find("XianGouTitle");
            if (TT != null)
            {
                m_XianGouTitle = TT.gameObject;
            }
        }

        if (m_Better == null)
        {
            Transform TT = rootTransform.Find("Better");
            if (TT != null)
            {
                m_Better = TT.gameObject.GetComponent<TweenAlpha>();
            }
        }

        if (m_ItemTitle == null)
        {
            Transform TT = rootTransform.Find("ItemTitle");
            if (TT != null)
            {
                m_ItemTitle = TT.gameObject;
            }
        }

        if (m_ShouHuSoldOutTitle == null)
        {
            Transform TT = rootTransform.Find("ShouHuSoldOutTitle");
            if (TT != null)
            {
                m_ShouHuSoldOutTitle = TT.gameObject;
            }
        }

        // Registers the one-second cooldown refresh for this object right away. It then subscribes
        // to the enable and disable events, so later events that name this object add or remove
        // that refresh again.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableOneShot, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableOneShot, HandleOnDisable);
    }

    /// <summary>
    /// The cooldown fill is refreshed first, then the remaining-time label. That label may call
    /// ChangeItem(null) and clear the slot during this same frame. The pending single click is
    /// checked last.
    /// </summary>
    public override void Update()
    {
        UpdateItemCD();
        UpdateTmpTime();
        OnClickUpdate();
    }

    private void HandleOnEnable(string str)
    {
        // Events carry an object name. Only a name that IsEqualObjName accepts for this slot
        // changes its timer registration.
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.RegisterEvent(EEventType.Timer_1s_Event, SetItemCD);
    }

    /// <summary>
    /// Mirror of HandleOnEnable. Dispose also calls it with the slot's own name so the timer
    /// handler does not outlive the slot.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.UnRegisterEvent(EEventType.Timer_1s_Event, SetItemCD);
    }

    // 更换道具，更新相应内容
    public void ChangeItem(CItem nItem)
    {
        // Null is accepted. The item is cleared, and m_Count keeps its old value until
        // UpdateItemNum sees no item and sets it to 0.
        m_Item = nItem;

        if (nItem != null)
        {
            m_Count = nItem.ItemCount;
        }

        UpdateItem();
    }

    /// <summary>
    /// Only stores the flags and redraws nothing. m_ShowGetPath is overwritten again by the next
    /// ChangeItem.
    /// </summary>
    public void SetParam(bool bIsEquiped = false, bool bIsShowNum = false, bool bShowGetPath = false, bool bShowAddSprite = false)
    {
        m_IsEquiped = bIsEquiped;
        m_IsShowNum = bIsShowNum;
        m_ShowGetPath = bShowGetPath;
        m_ShowAddSprite = bShowAddSprite;
    }

    public void SetSelect(bool nSelect)
    {
        // Changes only this slot's flag and icon. Callers that track a single selection also
        // update PlayerDataPool.ItemCtrl themselves.
        m_IsSelect = nSelect;
        if (m_SelectIcon != null)
        {
            m_SelectIcon.SetActive(m_IsSelect);
        }
    }

    public void SetShowGetWay(bool bActive)
    {
        m_ShowGetPath = bActive;
    }

    public void SetNeedCount(int nCount, bool bShowAddSprite = true)
    {
        // Takes effect only at the next UpdateItemNum, which runs through ChangeItem. Calling this
        // after ChangeItem leaves the shown count and add sprite unchanged until the next redraw.
        m_NeedCount = nCount;
        m_ShowAddSprite = bShowAddSprite;
    }

    public void SetCountLabel(string nStr)
    {
        // Temporary override: the next UpdateItemNum rewrites or clears this text.
        UIManager.SetLabel(m_ItemCount, nStr);
    }

    private void UpdateItem()
    {
        // SetItemCD returns early when there is no item, so on a cleared slot a running cooldown
        // is stopped later by UpdateItemCD instead.
        SetItemCD();                //更新CD图
        UpdateItemNum();            // 更新数量
        UpdateItemIcon();           // 更新道具图标
        UpdateItemEquiped();		// 更新是否已经装备
        // Runs after UpdateItemIcon, which has already applied the quality effect. If this item
        // beats the worn one, ShowBetterEffect(true) clears that effect, so swapping the two calls
        // would change which glow remains.
        UpdateCombat();             // 更新战斗力 对比
        UpdateTmpTime();            // 更新临时道具剩余时间
        UpdateShowGetWay();
        // Every redraw drops the visual selection, even when the slot still holds the previously
        // selected item.
        SetSelect(false);// 重绘的时候，取消选中
        UpdateBind();
        UpdateTitle();//更新物品特殊标

    }

    //更新物品是否过期 等特殊标签
    private void UpdateTitle()
    {
        // The title shows only for equipment whose component is EquipType_ShouHu and whose
        // IsShouHuTimeOut returns true. Every other case, including an empty slot, hides it.
        if (m_ShouHuSoldOutTitle != null)
        {
            if (Item != null)
            {
                if (m_Item.IsEquipMent())
                {
                    if (m_Item.GetEquipAttrTab.Component == (int)EquipType.EquipType_ShouHu)
                    {
                        m_ShouHuSoldOutTitle.SetActive(m_Item.IsShouHuTimeOut());
                    }
                    else
                    {
                        m_ShouHuSoldOutTitle.SetActive(false);
                    }
                }
                else
                {
                    m_ShouHuSoldOutTitle.SetActive(false);
                }
            }
            else
            {
                m_ShouHuSoldOutTitle.SetActive(false);
            }
        }
    }

    // 更新道具图标
    private void UpdateItemIcon()
    {
        //不论有没有道具重新设置一下
        InitQualityEffect();
        // This call and InitQualityEffect above run before the null check. As a result, a slot
        // that loses its item also loses the glow and title left from its previous item.
        InitItemTitle();

        // UIButtonScale is added at most once. Later redraws find it and do not stack a second
        // copy.
        if (rootObj.GetComponent<UIButtonScale>() == null)
        {
            rootObj.AddComponent<UIButtonScale>();
        }

        // Empty slot: the atlas is removed and the precious title, quality frame, mask, gray state
        // and all five stars are reset.
        if (Item == null)
        {
            UIManager.SetAtlas(m_ItemIcon, null);
            if (m_PreciousTitle != null)
            {
                if (m_PreciousTitle.activeSelf)
                {
                    m_PreciousTitle.SetActive(false);
                }
            }

            if (m_QualityIcon == null)
            {
                Transform TT = rootTransform.Find("QualityIcon");
                if (TT != null)
                {
                    m_QualityIcon = TT.gameObject.GetComponent<UISprite>();
                }
            }
            m_QualityIcon.gameObject.SetActive(false);

            SetMask(false);

            ClearGray();

            if (m_StarRoot!=null)
            {
                for (int i = 0; i < 5; i++)
                {
                    m_StarRoot.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            
            return;
        }
       

        // The CommonItem table row supplies the atlas index. When no row exists, the icon falls
        // back to atlas 0.
        Tab_CommonItem nTabItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(Item.ItemId);

        int nIndex = 0;
        if (nTabItem != null)
        {
            // The table value is 1-based. For example, IconAtlasName 3 gives index 2; if
            // ItemAtlasLst holds only 2 atlases, the range check below resets it to 0.
            nIndex = nTabItem.IconAtlasName - 1;
        }
        if (nIndex < 0 || nIndex >= GameManager.Instance.ItemAtlasLst.Count)
        {
            nIndex = 0;
        }
        UIManager.SetAtlas(m_ItemIcon, GameManager.Instance.ItemAtlasLst[nIndex]);
        UIManager.SetSprite(m_ItemIcon, Item.GetIcon());

        if (m_ItemIcon == null)
        {
            Transform TT = rootTransform.Find("ItemIcon");
            if (TT != null)
            {
                m_ItemIcon = TT.gameObject.GetComponent<UISprite>();
            }
        }
        // A UISpriteAnimation left on a reused slot is switched off first, so an animated icon
        // does not keep playing after a different item is drawn.
        UISpriteAnimation nAnimation = null;
        if (m_ItemIcon != null)
        {
            nAnimation = m_ItemIcon.gameObject.GetComponent<UISpriteAnimation>();
            if (nAnimation != null)
            {
                nAnimation.enabled = false;
            }
        }
       

        if (nTabItem != null)
        {
            Tab_JuHunAttr juhunTableInfo = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(nTabItem.Id);
            if (juhunTableInfo != null)
            {
                // "Nil" in the JuHun table means no animation. Any other value becomes the
                // frame-name prefix for the icon animation.
                if (!juhunTableInfo.IconSpriteName.Equals("Nil"))
                {
                    if (nAnimation == null)
                    {
                        // The animation component is added the first time it is needed and then
                        // reused on later redraws.
                        nAnimation = m_ItemIcon.gameObject.AddComponent<UISpriteAnimation>();
                    }
                    nAnimation.namePrefix = juhunTableInfo.IconSpriteName;
                    nAnimation.framesPerSecond = 12;
                    nAnimation.enabled = true;
                }
            }
        }

        // Quality frame, then quality effect, then title. The effect and title take their depths
        // from the icon (+3 and +2), so they layer above it.
        SetItemQuality();
        SetQualityEffect();
        SetItemTitle();

        ClearGray();

        // Unlike the empty-slot branch, this hides the precious title unconditionally, with no
        // activeSelf check.
        if (m_PreciousTitle != null)
        {
            m_PreciousTitle.SetActive(false);
        }

        if (m_StarRoot != null)
        {
            for (int i = 0; i < 5; i++)
            {
                UISprite nStar = m_StarRoot.transform.GetChild(i).GetComponent<UISprite>();
                // Shows as many stars as StartCount. For example, StartCount 3 shows children 0–2
                // and hides 3–4; values of 5 or more show all five.
                if (i < Item.StartCount)
                {
                    nStar.gameObject.SetActive(true);
                    if (Item.IsEquipMent())
                    {
                        // Equipment with RMBAttribute above 0 gets the "star_01" sprite. All other
                        // items use "star".
                        if (Item.GetEquipAttrTab.RMBAttribute > 0)
                        {
                            nStar.spriteName = "star_01";
                        }else
                        {
                            nStar.spriteName = "star";
                        }
                    }else
                    {
                        nStar.spriteName = "star";
                    }
                }
                else
                {
                    nStar.gameObject.SetActive(false);
                }
            }
        }
        // The mask appears whenever CanDressEquip returns false.
        SetMask(!CanDressEquip(Item));
    }

    public void SetQualityEffect(GameObject prfbQualityEffect)
    {
        // Only stores the prefab. InitQualityEffect instantiates it on the next redraw, and only
        // if no "QualityEffect" child exists yet.
        m_QualityEffect = prfbQualityEffect;
    }

    public void SetItemTitle(GameObject prfbItemTitle)
    {
        m_ItemTitle = prfbItemTitle;
    }

    public void InitQualityEffect()
    {
        // With no prefab assigned, nothing happens, even if a "QualityEffect" child already
        // exists.
        if (m_QualityEffect!=null)
        {
            Transform TT = rootTransform.Find("QualityEffect");
            if (TT==null)
            {
                // NGUITools.AddChild instantiates the prefab under rootObj. Renaming the copy
                // matters: every later lookup uses Find("QualityEffect").
                GameObject EffectGO = NGUITools.AddChild(rootObj, m_QualityEffect);
                EffectGO.name = "QualityEffect";
            }else
            {
                // On later calls the existing child is reused and its effect cleared, ready for
                // SetQualityEffect to set the current item's glow.
                QualityEffect Effect = CheckAndAddComp<QualityEffect>(TT.gameObject);
                
                if (Effect != null)
                {
                    Effect.ClearEffect();
                }
            }
        }
    }

    public void ClearQualityEffect()
    {
        // Unlike InitQualityEffect, this never creates the child. It only clears an existing one.
        Transform TT = rootTransform.Find("QualityEffect");
        if (TT != null)
        {
            QualityEffect Effect = CheckAndAddComp<QualityEffect>(TT.gameObject);
            
            if (Effect != null)
            {
                Effect.ClearEffect();
            }
        }
    }

    public void InitItemTitle()
    {
        // Same create-once, clear-afterwards pattern as InitQualityEffect, applied to the
        // "ItemTitle" child. If Awake already bound m_ItemTitle to that child, the lookup finds it
        // and clears it.
        if (m_ItemTitle!=null)
        {
            Transform TT = rootTransform.Find("ItemTitle");
            if (TT==null)
            {
                GameObject ITitle = NGUITools.AddChild(rootObj, m_ItemTitle);
                ITitle.name = "ItemTitle";
            }else
            {
                ItemTitle ICtrl = CheckAndAddComp<ItemTitle>(TT.gameObject);
                if (ICtrl != null)
                {
                    ICtrl.ClearTitle();
                }
            }
        }
    }

    //设置品阶光效
    public void SetQualityEffect()
    {
        // With no item, the existing glow stays as InitQualityEffect left it, which is cleared.
        if (Item==null)
        {
            return;
        }

        Transform TT = rootTransform.Find("QualityEffect");
        if (TT != null)
        {
            QualityEffect Effect = CheckAndAddComp<QualityEffect>(TT.gameObject);
            
            if (Effect != null)
            {
                // The second argument is true only when the item has an equipment table row with
                // RMBAttribute above 0. Depth icon+3 draws the glow above both the icon and the
                // title at icon+2.
                Effect.SetQualityEffect(Item.GetQuality(), Item.GetEquipAttrTab != null && Item.GetEquipAttrTab.RMBAttribute > 0, m_ItemIcon.depth + 3);
            }
        }
    }

    /// <summary>
    /// 设置神器的品阶光效
    /// </summary>
    /// <param name="nQuality"></param>
    public void SetShenQiQualityEffect(int nQuality)
    {
        Transform TT = rootTransform.Find("QualityEffect");
        if (TT != null)
        {
            QualityEffect Effect = CheckAndAddComp<QualityEffect>(TT.gameObject);

            if (Effect != null)
            {
                // Same lookup as SetQualityEffect, but the quality is supplied by the caller and
                // the second flag is always false.
                Effect.SetQualityEffect(nQuality, false, m_ItemIcon.depth + 3);
            }
        }
    }


    public void SetItemTitle()
    {
        Transform TT = rootTransform.Find("ItemTitle");
        if (TT != null)
        {
            // Needs the icon for the depth value. Item is passed through even when it is null.
            if (m_ItemIcon != null)
            {
                ItemTitle ICtrl = CheckAndAddComp<ItemTitle>(TT.gameObject);
                if (ICtrl != null)
                {
                    ICtrl.SetItemTitle(Item,m_ItemIcon.depth + 2);
                }
                
            }
        }
    }

    public void SetItemQuality()
    {
        int nQuality = -1;
        // Without a frame widget there is nothing to draw. Otherwise the frame is switched on
        // first and hidden again below when the quality is negative.
        if (m_QualityIcon == null)
        {
            return;
        }
        m_QualityIcon.gameObject.SetActive(true);
        // Reads m_Item without a null check. UpdateItemIcon calls this only after its own
        // empty-slot return.
        nQuality = (int)m_Item.GetQuality();

        if (nQuality < 0)
        {
            m_QualityIcon.gameObject.SetActive(false);
        }
        else
        {
            // The frame sprite comes from GetItemQualityContent. For example, quality 3 becomes
            // "common_border_3", and a quality at or above EquipQuality_Max yields an empty name.
            UIManager.SetSprite(m_QualityIcon, GetItemQualityContent(nQuality));
        }
    }

    /// <summary>
    /// 设置神器的品阶<===这个是在轮转界面里的显示用的
    /// </summary>
    /// <param name="nQuality"></param>
    public void SetShenQiItemQuality(int nQuality)
    {
        // Unlike SetItemQuality, this neither shows nor hides the frame for a negative quality; it
        // only sets the sprite name, then the matching effect.
        UIManager.SetSprite(m_QualityIcon, GetItemQualityContent(nQuality));
        SetShenQiQualityEffect(nQuality);
    }

    // 更新道具数量
    private void UpdateItemNum()
    {
        // Without an item the count is forced to 0, so the add sprite appears whenever
        // m_ShowAddSprite is on and m_NeedCount is above 0.
        if (Item == null)
        {
            m_Count = 0;
        }

        // Example: count 3 and need 5 with m_ShowAddSprite true shows the add sprite and black
        // mask; count 5 hides them.
        bool isShowAdd = m_ShowAddSprite && m_Count < m_NeedCount;
        if (m_AddSprite != null)
        {
            m_AddSprite.SetActive(isShowAdd);
        }
        if (m_BlackMask != null)
        {
            m_BlackMask.SetActive(isShowAdd);
        }

        if (m_ItemCount == null)
        {
            return;
        }
        if (Item != null)
        {
            // Every subclass except CupilPotion and Star follows the first branch. Those two use
            // the m_IsShowNum rules below.
            if (Item.GetCommonItemTab.SubClassID != (int)EItemSubclass.EItemSubclass_CupilPotion 
            && Item.GetCommonItemTab.SubClassID != (int)EItemSubclass.EItemSubclass_Star) //物品数量显示为小于等于0时显示灰色
            {
                // GetUIByUIInfo returns a Unity object here, so the check relies on Unity's
                // implicit bool conversion: true while the BagAllNewUI window object exists.
                if(UIManager.GetUIByUIInfo(UIInfo.BagAllNewUI))
                {
                    // While that window is open, only this one item id writes a label. For any
                    // other item the label keeps whatever text it had before.
                    if (Item.GetCommonItemTab.Id == 105600001)
                    {
                        UIManager.SetLabel(m_ItemCount, m_Count == 0 ? ItemRedColor + m_Count.ToString() : ItemNumColor + m_Count.ToString());
                    }
                }
                else
                {
                    // A count of 0 or 1 clears the label, so a single item shows no number. A
                    // count of 7 shows "7".
                    UIManager.SetLabel(m_ItemCount, m_Count > 1 ? m_Count.ToString() : "");
                }
            }
            else if (m_IsShowNum)
            {
                // Zero or a negative count prints "0" instead of a blank.
                UIManager.SetLabel(m_ItemCount, m_Count > 0 ? m_Count.ToString() : "0");
                // Convert.ToBoolean on a bool returns it unchanged. The color depends only on
                // whether m_Count reaches m_NeedCount, e.g. 2 of 3 is not enough and 3 of 3 is.
                UIManager.SetLabelColorByEnough(m_ItemCount, Convert.ToBoolean(m_Count >= m_NeedCount));
            }
            else
            {
                UIManager.SetLabel(m_ItemCount, m_Count > 1 ? m_Count.ToString() : "");
            }
        }
        else
        {
            // The same rules as the filled-slot branches, applied with m_Count already forced to
            // 0, so a forced label reads "0".
            if (m_IsShowNum)
            {
                UIManager.SetLabel(m_ItemCount, m_Count > 0 ? m_Count.ToString() : "0");
                UIManager.SetLabelColorByEnough(m_ItemCount, Convert.ToBoolean(m_Count >= m_NeedCount));
            }
            else
            {
                UIManager.SetLabel(m_ItemCount, m_Count > 1 ? m_Count.ToString() : "");
            }
        }
    }

    public void SetMask(bool nAct)
    {
        // Slots without a "Mask" child ignore mask requests.
        if (m_Mask == null)
        {
            return;
        }

        m_Mask.SetActive(nAct);
    }

    //更新对比
    public void UpdateCombat()
    {
        // Any earlier "better" effect is hidden first, so every early return below leaves the slot
        // without one.
        ShowBetterEffect(false);

        if (m_Combat == null)
        {
            return;
        }
        m_Combat.gameObject.SetActive(false);

        if (m_Item == null)
        {
            return;
        }

        if (m_Item.GetEquipAttrTab == null)
        {
            return;
        }

        if (m_Item.GetCommonItemTab == null)
        {
            return;
        }
        PlayerData AttrData = GameManager.gameManager.PlayerDataPool;
        if (AttrData == null)
        {
            return;
        }
        // Class requirements compare by tens. For example, a requirement of 23 and a player value
        // of 21 both give 2, so the comparison runs; requirement 0 skips this check entirely.
        if (m_Item.GetCommonItemTab.MenPaiRequire > 0 && m_Item.GetCommonItemTab.MenPaiRequire / 10 != AttrData.AttrData.MenPai / 10)
        {
            return;
        }

        // 需要比较，
        CItemContainer nEquipPack = AttrData.EquipPack;
        // The first worn item in the same component slot decides the arrow. If no worn item shares
        // the component, the arrow stays hidden.
        for (int i = 0; i < nEquipPack.GetList().Count; i++ )
        {
            CItem equipItem = nEquipPack.GetList()[i];
            if (equipItem.GetEquipAttrTab.Component == m_Item.GetEquipAttrTab.Component)
            {
                if (equipItem.GetCombatValue() < m_Item.GetCombatValue())
                {
                    // 这个装备较高
                    m_Combat.gameObject.SetActive(true);
                    UIManager.SetSprite(m_Combat, m_CombatUp);
                    // The arrow widget is reused between redraws, so the up case resets the
                    // rotation and flip that the down case may have left.
                    m_Combat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                    m_Combat.flip = UIBasicSprite.Flip.Nothing;

                    // The better effect plays only if the item's class requirement is at most
                    // ChangeJobId and the player's level is at least MinLevelRequire. For example,
                    // requirement 20, job 21, level 50 against a minimum of 45 plays it.
                    if (m_Item.GetCommonItemTab.MenPaiRequire <= AttrData.ChangeJobId
                        && GameManager.gameManager.PlayerDataPool.AttrData.Level >= m_Item.GetCommonItemTab.MinLevelRequire)
                    {
                        ShowBetterEffect(true);
                    }
                    return;
                }
                else if (equipItem.GetCombatValue() > m_Item.GetCombatValue())
                {
                    // 这个装备 较低
                    m_Combat.gameObject.SetActive(true);
                    UIManager.SetSprite(m_Combat, m_CombatDown);
                    // The down case turns the same kind of arrow upside down by rotating it 180
                    // degrees around Z.
                    m_Combat.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                    return;
                }
                else
                {
                    // 相等
                    m_Combat.gameObject.SetActive(false);
                    // On a tie, no arrow is shown and the quality glow is set again.
                    SetQualityEffect();
                    return;
                }
            }
        }
    }


    private void SetItemCD()
    {
        // Called on every redraw and on each one-second timer event. It bails out for an empty
        // slot, an equipped slot, a slot without an overlay, or a negative guid; a guid of 0 still
        // passes.
        if (m_Item == null)
        {
            return;
        }

        if (m_IsEquiped == true)
        {
            return;
        }

        if (m_CDAlpha == null)
        {
            return;
        }

        if (m_Item.ItemGuid < 0)
        {
            return;
        }

        // Any previous cooldown state is cleared first, so a finished or replaced cooldown does
        // not leave a stale fill behind.
        ClearItemCD();
        // The overlay is turned on when GetItemIsCD returns false, and the method returns without
        // showing anything when it returns true.
        m_IsCD = !m_Item.GetItemIsCD();

        if (!m_IsCD)
        {
            return;
        }
        // Duration, remaining and elapsed times, all in milliseconds, are copied from the item.
        // The overlay is then shown and animated by UpdateItemCD.
        m_Duration = m_Item.GetItemCDTime();
        m_LeftTime = m_Item.GetItemCDTimeLeft();
        m_ElapsedTime = m_Item.GetItemCDTimeElapsed();

        m_CDAlpha.SetActive(true);
        return;
    }


    private void ClearItemCD()
    {
        // m_ElapsedTime is not reset here. SetItemCD and UpdateItemCD overwrite it from the item
        // before it is read again.
        m_IsCD = false;
        m_LeftTime = 0;
        m_Duration = 0;
        if (m_CDAlpha == null)
        {
            return;
        }
        // The fill is reset to full before hiding, so the next cooldown starts drawing from a full
        // overlay.
        m_CDAlpha.GetComponent<UISprite>().fillAmount = 1;
        m_CDAlpha.SetActive(false);

    }

    private void UpdateItemCD()
    {
        // Does nothing unless SetItemCD turned the cooldown on. Once the time runs out,
        // ClearItemCD turns it off again.
        if (m_IsCD == false)
        {
            return;
        }

        // An item removed while the cooldown runs stops the cooldown and hides the overlay.
        if (Item == null)
        {
            ClearItemCD();
            return;
        }

        m_LeftTime = m_Item.GetItemCDTimeLeft();
        m_ElapsedTime = m_Item.GetItemCDTimeElapsed();

        // Remaining divided by total. For example, 2500 ms left of a 10000 ms duration gives a
        // fill of 0.25.
        float nTmpPercent = (float)m_LeftTime / (float)m_Duration;

        // A negative remaining time would give a negative fill, so it is clamped to 0.
        if (nTmpPercent < 0)
        {
            nTmpPercent = 0;
        }
        m_CDAlpha.GetComponent<UISprite>().fillAmount = nTmpPercent;

        // When the remaining time reaches 0 or less, the overlay is cleared. Only the next
        // SetItemCD can show it again.
        if (m_LeftTime <= 0)
        {
            ClearItemCD();
        }
    }

    private void UpdateTmpTime()
    {
        if (m_TmpTime == null)
        {
            return;
        }

        // ItemData of 0 or less means no remaining-time text is shown for this item.
        if (m_Item == null || m_Item.ItemData <= 0)
        {
            m_TmpTime.text = "";
            return;
        }
        string timeStr = null;
        // Whole hours of the remaining milliseconds. For example, 5,400,000 ms gives 1 hour, and
        // the next step adds 30 minutes.
        int time = (int)(m_Item.GetTmpItemRemainTime() / (60 * 60 * 1000));
        if (time > 0)
        {
            timeStr = time.ToString() + StrDictionary.GetSimpleString(1662056);
            // Minutes left over after the whole hours are appended only when non-zero, so
            // 3,600,000 ms shows just the hour part.
            int minu = (int)((m_Item.GetTmpItemRemainTime() % (60 * 60 * 1000)) / (60 * 1000));
            if (minu > 0)
                timeStr = timeStr + minu.ToString() + StrDictionary.GetSimpleString(1662057);
        }
        else
        {
            // Under one hour the label switches to minutes and seconds. For example, 90,500 ms
            // gives 1 minute and 30 seconds.
            time = (int)(m_Item.GetTmpItemRemainTime() / (60 * 1000));
            if (time > 0)
            {
                timeStr = time.ToString() + StrDictionary.GetSimpleString(1662057);
                int secnd = (int)((m_Item.GetTmpItemRemainTime() % (60 * 1000)) / 1000);
                if (secnd > 0)
                    timeStr = timeStr + secnd.ToString() + StrDictionary.GetSimpleString(1662058);
            }
            else
            {
                // Under one minute only seconds are shown. For example, 500 ms gives 0, which
                // clears the slot below.
                time = (int)(m_Item.GetTmpItemRemainTime() / 1000);
                timeStr = timeStr + time.ToString() + StrDictionary.GetSimpleString(1662058);
            }
        }

        // Once the whole-unit count reaches 0, the label is emptied and the slot is cleared
        // through ChangeItem(null). This runs every frame for a temporary item in a slot that has a
        // m_TmpTime label.
        if(time <= 0)
        {
            m_TmpTime.text = "";
            ChangeItem(null);
        }
        else
        {
            UIManager.SetLabel(m_TmpTime, timeStr);
        }
        
    }


    private void UpdateShowGetWay()
    {
        // An empty slot never offers the path display.
        if (m_Item == null)
        {
            m_ShowGetPath = false;
            return;
        }
        // A positive guid turns the path display off. A guid of 0 or below turns it on, replacing
        // whatever SetParam or SetShowGetWay stored.
        if (m_Item.ItemGuid > 0)
        {
            m_ShowGetPath = false;
        }
        else
        {
            m_ShowGetPath = true;
        }
    }

    private void UpdateBind()
    {
        // The bind marker follows the item's BindFlag and is hidden for an empty slot.
        if (m_Bind != null)
        {
            if (m_Item == null)
            {
                m_Bind.SetActive(false);
            }
            else
            {
                m_Bind.SetActive(m_Item.BindFlag);
            }
        }
    }


    public void SetDaZheTitle(bool bIsShow)
    {
        // Not touched by UpdateItem, so the marker stays as the caller last set it across item
        // changes.
        if (m_DaZheTitle != null)
        {
            m_DaZheTitle.SetActive(bIsShow);
        }
    }

    public void SetXianGouTitle(bool bIsShow)
    {
        if (m_XianGouTitle != null)
        {
            m_XianGouTitle.SetActive(bIsShow);
        }
    }

    public void SetEquiped(bool equiped)
    {
        // Unlike the SetEquiped() overload, this also stores the flag. Every later redraw then
        // keeps the check mark in step with it.
        m_IsEquiped = equiped;
        UpdateItemEquiped();

    }

    private void UpdateItemEquiped()
    {
        if (m_EquipedIcon == null)
        {
            return;
        }
        m_EquipedIcon.SetActive(m_IsEquiped);
    }

    /// <summary>
    /// Only swaps the sprite and shows the icon. m_IsEquiped is unchanged, so the next ChangeItem
    /// hides the icon again unless the flag is true.
    /// </summary>
    public void SetEquiped()
    {
        if (m_EquipedIcon == null)
        {
            return;
        }
        m_EquipedIcon.GetComponent<UISprite>().spriteName = "tipicon_15";
        m_EquipedIcon.SetActive(true);
    }

    /// <summary>
    /// Shares m_EquipedIcon with SetEquiped(), so whichever is called last decides the sprite.
    /// </summary>
    public void SetTuiJian()
    {
        if (m_EquipedIcon == null)
        {
            return;
        }
        m_EquipedIcon.GetComponent<UISprite>().spriteName = "tipicon_14";
        m_EquipedIcon.SetActive(true);
    }

    public static string GetItemQualityContent(int nQuality)
    {
        string result = string.Empty;
        // Valid qualities run from 0 up to, but not including, EquipQuality_Max. Anything else
        // gives an empty sprite name.
        if (nQuality >= 0 && nQuality < (int)EquipQuality.EquipQuality_Max)
        {
            result = "common_border_" + nQuality.ToString();
        }
        return result;
    }


    // 是否有穿戴的装备 子部件相同
    private bool IsEquipSame(CItem vData)
    {
        // Requires an equipment row and a positive guid. Items without a guid are never compared.
        if (vData.GetEquipAttrTab == null)
        {
            return false;
        }
        if (vData.ItemGuid <= 0)
        {
            return false;
        }
        List<CItem> nWearEquipItemLst = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < nWearEquipItemLst.Count; ++i)
        {
            CItem equipItem = nWearEquipItemLst[i];
            if (equipItem.GetEquipAttrTab.Component == vData.GetEquipAttrTab.Component)
            {
                // As a side effect, the matched worn item is stored in OtherPlayerData.PopItem,
                // where the compare screens read it.
                GameManager.gameManager.OtherPlayerData.PopItem = equipItem;
                return true;
            }
        }
        return false;
    }

    // 是否有穿戴的装备 子部件相同(选择装备界面)
    private bool IsEquipSame_Boss(CItem vData)
    {
        // Same search as IsEquipSame but without the guid check, so items with a guid of 0 or
        // below can also be compared.
        if (vData.GetEquipAttrTab == null)
        {
            return false;
        }

        List<CItem> nWearEquipItemLst = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < nWearEquipItemLst.Count; ++i)
        {
            CItem equipItem = nWearEquipItemLst[i];
            if (equipItem.GetEquipAttrTab.Component == vData.GetEquipAttrTab.Component)
            {
                GameManager.gameManager.OtherPlayerData.PopItem = equipItem;
                return true;
            }
        }
        return false;
    }

    #region 装备相关

    /// <summary>
    /// 注册转晶分解按钮的点击事件
    /// </summary>
    public void SetZhuanJingFenJieBtnOnClick()
    {
        // Replaces any earlier UIButton handlers, so only the ZhuanJingFenJie response runs on
        // click.
        if (m_Button != null)
        {
            m_Button.onClick.Clear();
            EventDelegate.Add(m_Button.onClick, this.ZhuanJingFenJieBtnOnClick);
        }
    }

    /// <summary>
    /// 转晶分解界面中按钮的点击事件的响应方法
    /// </summary>
    public void ZhuanJingFenJieBtnOnClick()
    {
        if (m_Item == null)
        {
            return;
        }

        // Each click flips the selection. The event carries the new state: false when an already
        // selected item is clicked, true otherwise.
        if (m_IsSelect)
        {
            // 触发清除已选，放入待选的方法
            CEventManager.Instance.FireEvent<CItem, bool>(EEventType.UpdateTransferListSelect, m_Item, false);
            m_IsSelect = false;
        }
        else
        {
            // 触发清除已选，放入待选的方法
            CEventManager.Instance.FireEvent<CItem, bool>(EEventType.UpdateTransferListSelect, m_Item, true);
            m_IsSelect = true;
        }
        SetSelect(m_IsSelect);
    }

    // 身上穿的装备
    public void EquipBtnOnClick()
    {
        // The slot stored in ItemCtrl is deselected first, so only one slot appears selected.
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }

        if (Item != null)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
            bool isleft = true;
            SetSelect(true);
            GameManager.gameManager.PlayerDataPool.ItemCtrl = this;

            // The slot position is converted into UIRoot space. A slot right of centre moves left
            // by half the frame width and opens the tip on the left side. For example, x 120 with
            // a width of 80 becomes 80 with isleft false.
            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= m_QualityIcon.width / 2;

                isleft = false;
            }
            else
            {
                RootPos.x += m_QualityIcon.width / 2;
            }

            // The anchor is raised by half the frame height, aligning the tip with the slot's top
            // edge. The other handlers below repeat the same positioning.
            RootPos.y += m_QualityIcon.height / 2;

            PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, m_ShowGetPath, false);
        }
    }

    // 已装备的物品，打开的Tips. (被动技能书，药水. 装备，星魂盘，符文，翅膀，坐骑)
    public void OnEquipedItemBtnClick()
    {
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }

        if (Item != null)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
            bool isleft = true;
            SetSelect(true);
            GameManager.gameManager.PlayerDataPool.ItemCtrl = this;

            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= m_QualityIcon.width / 2;

                isleft = false;
            }
            else
            {
                RootPos.x += m_QualityIcon.width / 2;
            }

            RootPos.y += m_QualityIcon.height / 2;

            // Items of class XingHun open the star-soul tip with an empty trait list and -1
            // values. All other items open the general item tip.
            if (ItemTool.GetItemClass(Item.ItemId) == EItemClass.EItemClass_XingHun)
            {
                PopTip.Instance.ToPopNewStarSoulEquipTip(Item, this, RootPos, isleft, true, -1, new List<XingHunData.TeZhiAttr>(), -1);
            }
            else
            {
                PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, m_ShowGetPath, true);
            }

        }
    }


    // 这个物品窗口中的数值都来自于 other 这里
    public void LookOtherBtnOnClick(GameObject vGO)
    {
        int iComponent = 0;
        // The component number is read from the label text of the clicked object. int.Parse throws
        // FormatException when that text is not an integer.
        iComponent = int.Parse(vGO.GetComponent<UILabel>().text);
        // A value of -1 marks a label with no component to look up.
        if (iComponent == -1)
        {
            return;
        }
        if (Item == null)
        {
            return;
        }
        // The shown data comes from the other player's item for that component, not from this
        // slot's Item; this slot is only required to be non-empty.
        ShowItem showItem = GameManager.gameManager.OtherPlayerData.GetShowItemByComponent(iComponent);
        if (showItem == null)
        {
            return;
        }

        bool isleft = true;
        SetSelect(true);
        GameManager.gameManager.PlayerDataPool.ItemCtrl = this;

        Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        if (RootPos.x > 0)
        {
            RootPos.x -= m_QualityIcon.width / 2;
            isleft = false;
        }
        else
        {
            RootPos.x += m_QualityIcon.width / 2;
        }

        RootPos.y += m_QualityIcon.height / 2;
        PopTip.Instance.ToPopOtherItemTips(showItem, RootPos, isleft, false);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
    }


    public void LookOtherXingHunOnClick()
    {
        if (Item == null)
        {
            return;
        }
        // Always looks up the XingHun component and passes that entry's level and trait data to
        // the star-soul tip.
        ShowItem showItem = GameManager.gameManager.OtherPlayerData.GetShowItemByComponent((int)EquipType.EquipType_XingHun);
        if (showItem == null)
        {
            return;
        }

        bool isleft = true;
        SetSelect(true);
        GameManager.gameManager.PlayerDataPool.ItemCtrl = this;

        Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        if (RootPos.x > 0)
        {
            RootPos.x -= m_QualityIcon.width / 2;
            isleft = false;
        }
        else
        {
            RootPos.x += m_QualityIcon.width / 2;
        }

        RootPos.y += m_QualityIcon.height / 2;
        PopTip.Instance.ToPopNewStarSoulEquipTip(Item, this, RootPos, isleft, false, showItem.XingHunLevel, showItem.TeZhiList, showItem.TeZhiAllStrengthLvl);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
    }


    #endregion 装备相关
    #region 珍品相关

    /// <summary>
    /// 珍品界面中的ItemBtn被点击后的响应方法
    /// </summary>
    public void BtnOnClickByAuction()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // Unlike most handlers, ItemCtrl is set to this slot even when it is empty.
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }
        GameManager.gameManager.PlayerDataPool.ItemCtrl = this;
        if (Item != null)
        {
            bool isleft = true;
            SetSelect(true);
            GameManager.gameManager.PlayerDataPool.ItemCtrl = this;
            // Marks the tip as opened from this screen before either popup is shown.
            GameManager.gameManager.PlayerDataPool.IsAuctionTip = true;

            // Compare view only when the class fits and IsEquipSame finds a worn item in the same
            // slot. IsEquipSame also stores that worn item for the compare screen.
            if ((EquipUtils.IsFitMenPai(Item.GetCommonItemTab.MenPaiRequire) && IsEquipSame(Item)))
            {
                // 可装备 有对应对比物
                GameManager.gameManager.PlayerDataPool.IsComareSelf = true;
                GameManager.gameManager.PlayerDataPool.PopItem = Item;
                UIManager.ShowUI(UIInfo.OneEquipAndCompareUi);
            }
            else
            {
                Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (RootPos.x > 0)
                {
                    RootPos.x -= m_QualityIcon.width / 2;
                    isleft = false;
                }
                else
                {
                    RootPos.x += m_QualityIcon.width / 2;
                }

                RootPos.y += m_QualityIcon.height / 2;

                PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, m_ShowGetPath, true);
            }
        }
    }

    /// <summary>
    /// 邮件中的ItemBtn被点击后的响应方法
    /// </summary>
    public void EmailBtnOnClick()
    {
        // No sound and no selection change here; only the tip opens.
        if (Item != null)
        {
            bool isleft = true;
            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= m_QualityIcon.width / 2;
                isleft = false;
            }
            else
            {
                RootPos.x += m_QualityIcon.width / 2;
            }

            RootPos.y += m_QualityIcon.height / 2;

            PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, false, true);
        }
    }

    /// <summary>
    /// 药水替换界面中的ItemBtn被点击后的响应方法
    /// </summary>
    public void ExpPotionBtnOnClick()
    {
        // Same positioning as EmailBtnOnClick, also without selection or sound.
        if (Item != null)
        {
            bool isleft = true;
            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= m_QualityIcon.width / 2;
                isleft = false;
            }
            else
            {
                RootPos.x += m_QualityIcon.width / 2;
            }

            RootPos.y += m_QualityIcon.height / 2;

            PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, false, true);
        }
    }

    /// <summary>
    /// 物品按钮默认的点击响应方法
    /// </summary>
    public void BtnOnClick()
    {
        // Both the item and its CommonItem row are required before any sound or popup.
        if (Item == null)
        {
            return;
        }

        if (Item.GetCommonItemTab == null)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        // Warehouse open: after the compare check, the tip is pinned at x = -160 and always opens
        // with isleft true, whatever side the slot is on.
        if (UIManager.GetUIByUIInfo(UIInfo.WarehouseUI) != null)
        {
            if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
            {
                GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
            }

            if (Item != null)
            {
                SetSelect(true);
                GameManager.gameManager.PlayerDataPool.ItemCtrl = this;
            }

            if (EquipUtils.IsFitMenPai(Item.GetCommonItemTab.MenPaiRequire) && IsEquipSame(Item))
            {
                // 可装备 有对应对比物
                GameManager.gameManager.PlayerDataPool.IsComareSelf = true;
                GameManager.gameManager.PlayerDataPool.PopItem = Item;
                UIManager.ShowUI(UIInfo.OneEquipAndCompareUi);
                return;
            }

            Vector3 TipPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            TipPos.x = -160f;
            TipPos.y += m_QualityIcon.height / 2;
            PopTip.Instance.ToPopItemTips(Item, this, TipPos, true, m_ShowGetPath, true);
            return;
        }

        // Boss-equipment screens get their own compare path only for items whose id matches the
        // check below. Other items fall through to the general path.
        if (UIManager.GetUIByUIInfo(UIInfo.BossEquipSelectUI) != null || UIManager.GetUIByUIInfo(UIInfo.BossEquipExchangeUI) != null)
        {
            // Class fit is again compared by tens, e.g. 31 and 35 both give 3.
            bool bFitMenPai = Item.GetCommonItemTab.MenPaiRequire / 10 == GameManager.gameManager.PlayerDataPool.ChangeJobId / 10;
            // Integer division by 10,000,000 takes the leading digits of the id. For example,
            // 112345678 gives 11 and takes this branch.
            if (Item.GetCommonItemTab.Id / 10000000 == 11)
            {
                bool bSame = IsEquipSame_Boss(Item);
                if (bFitMenPai && bSame)
                {
                    // The boss compare tip is filled inside the show callback, after the window
                    // exists. It receives the worn item that IsEquipSame_Boss stored in
                    // OtherPlayerData.PopItem.
                    UIManager.ShowUI(UIInfo.TipEquipBoss, (bool bSync, object[] vParam) =>
                    {
                        GameObject TipObj = UIManager.GetUIByUIInfo(UIInfo.TipEquipBoss);
                        if (TipObj != null)
                        {
                            TipEquipBoss BossTip = CheckAndAddComp<TipEquipBoss>(TipObj);
                            if (BossTip != null)
                            {
                                BossTip.InitCompare(GameManager.gameManager.OtherPlayerData.PopItem, Item);
                            }
                        }
                    });
                    return;
                }

                bool isBossLeft = true;
                Vector3 BossPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (BossPos.x > 0)
                {
                    BossPos.x -= m_QualityIcon.width / 2;
                    isBossLeft = false;
                }
                else
                {
                    BossPos.x += m_QualityIcon.width / 2;
                }

                BossPos.y += m_QualityIcon.height / 2;
                PopTip.Instance.ToPopItemTips(Item, this, BossPos, isBossLeft, m_ShowGetPath, true);
                return;
            }
        }

        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }

        // Only positive item ids reach the general tip logic.
        if (Item != null && Item.ItemId > 0)
        {
            bool isleft = true;
            SetSelect(true);
            GameManager.gameManager.PlayerDataPool.ItemCtrl = this;

            if (EquipUtils.IsFitMenPai(Item.GetCommonItemTab.MenPaiRequire) && IsEquipSame(Item))
            {
                // 可装备 有对应对比物
                GameManager.gameManager.PlayerDataPool.IsComareSelf = true;
                GameManager.gameManager.PlayerDataPool.PopItem = Item;
                UIManager.ShowUI(UIInfo.OneEquipAndCompareUi);
                return;
            }

            // 没有品质外框时用图标的尺寸
            UIWidget nSizeWidget = m_QualityIcon;
            // Without a quality frame, the icon's size is used to offset the tip.
            if (nSizeWidget == null)
            {
                nSizeWidget = m_ItemIcon;
            }

            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= nSizeWidget.width / 2;
                isleft = false;
            }
            else
            {
                RootPos.x += nSizeWidget.width / 2;
            }

            RootPos.y += nSizeWidget.height / 2;

            // The item class picks the popup: runes, SuiCong, ShenQi, or the general item tip.
            int nClassID = Item.GetCommonItemTab.ClassID;
            if (nClassID == (int)EItemClass.EItemClass_Fu)
            {
                PopTip.Instance.ToPopRuneItemTips(Item, this, RootPos, isleft);
            }
            else if (nClassID == (int)EItemClass.EItemClass_SuiCong)
            {
                // 在嵌入隨從界面中不顯示對比數值和按鈕
                if (UIManager.GetUIByUIInfo(UIInfo.SuiCongEmbRuneUI) != null)
                {
                    PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, m_ShowGetPath, true);
                }
                else
                {
                    PopTip.Instance.ToPopSuiCongTips(Item, RootPos, isleft);
                }
            }
            else if (nClassID == (int)EItemClass.EItemClass_ShenQi)
            {
                PopTip.Instance.ToPopShenQiEquipTip(Item, RootPos, isleft, Item.ShenQiLvl);
            }
            else
            {
                PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, m_ShowGetPath, true);
            }
        }
    }

    /// <summary>
    /// 和 BtnOnClick 相同，只去掉了添加道具的途径的显示
    /// </summary>
    public void NoneBtnOnClick()
    {
        // Opens the tip without touching ItemCtrl or the selection.
        if (Item != null)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
            bool isleft = true;

            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= m_QualityIcon.width / 2;
                isleft = false;
            }
            else
            {
                RootPos.x += m_QualityIcon.width / 2;
            }

            RootPos.y += m_QualityIcon.height / 2;

            PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, false, false);
        }
    }

    /// <summary>
    /// 注册物品界面中的按钮点击事件后的响应方法(与其他玩家比较)
    /// </summary>
    public void BtnOnClickCompareWithOtherPlayer()
    {
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }

        // If the player wears an item in the same component slot, the compare view opens.
        // FindEquipWithOtherPlayer has already stored that worn item in PlayerDataPool.PopItem.
        if ((Item != null) && FindEquipWithOtherPlayer())
        {
            SetSelect(true);
            // This path stores the slot in OtherPlayerData.ItemCtrl, while the deselect above
            // reads PlayerDataPool.ItemCtrl.
            GameManager.gameManager.OtherPlayerData.ItemCtrl = this;
            GameManager.gameManager.OtherPlayerData.PopItem = Item;
            GameManager.gameManager.OtherPlayerData.IsOtherTips = true;

            UIManager.ShowUI(UIInfo.OneEquipAndCompareUi);


        }
        else if (Item != null)
        {
            bool isleft = true;
            SetSelect(true);
            GameManager.gameManager.OtherPlayerData.ItemCtrl = this;

            Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (RootPos.x > 0)
            {
                RootPos.x -= m_QualityIcon.width / 2;
                isleft = false;
            }
            else
            {
                RootPos.x += m_QualityIcon.width / 2;
            }

            RootPos.y += m_QualityIcon.height / 2;

            //其他人的装备信息
            List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip> nEquipLst = GameManager.gameManager.OtherPlayerData.ShowEquipList;
            // The other player's shown equipment is searched by guid, and the first match opens
            // the tip. With no match, only the selection changes.
            for (int i = 0; i < nEquipLst.Count; i++)
            {
                if (nEquipLst[i].Equip != null && nEquipLst[i].Equip.ItemGuid == Item.ItemGuid)
                {
                    ShowItem nShowItem = new ShowItem(nEquipLst[i]);
                    GameManager.gameManager.OtherPlayerData.IsOtherTips = true;
                    GameManager.gameManager.PlayerDataPool.ItemCtrl = this;
                    GameManager.gameManager.OtherPlayerData.PopItem = Item;
                    PopTip.Instance.ToPopOtherItemTips(nShowItem, RootPos, isleft, false);
                    break;
                }
            }
        }
    }

    //相同部位是否有在身上的装备
    private bool FindEquipWithOtherPlayer()
    {
        if (Item != null)
        {
            CItemContainer Pack = GameManager.gameManager.PlayerDataPool.EquipPack;
            // Walks the worn pack by index. The first item with the same component wins and is
            // stored in PlayerDataPool.PopItem.
            for (int i = 0; i < Pack.GetItemCount(); i++)
            {
                CItem Tmp = Pack.GetItem(i);

                if (Tmp.GetEquipAttrTab.Component == m_Item.GetEquipAttrTab.Component)
                {
                    GameManager.gameManager.PlayerDataPool.PopItem = Tmp;
                    return true;
                }
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 竞拍界面中的ItemBtn被点击后的响应方法
    /// </summary>
    public void AuctionItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (Item != null)
        {
            // Bound items get message 3328 and no auction tip.
            if (Item.BindFlag)
            {
                MessageTipManager.ShowTips(3328);
                return;
            }
            GameManager.gameManager.PlayerDataPool.ItemCtrl = this;
            PopTip.Instance.ToPopAuctionItemTip(Item, EAuctionItemType.EAuctionItemType_Sell);
        }
    }



    #endregion 珍品相关





    public bool SetGray()
    {
        GrayUISprite nSprite = null;

        // Casting through object lets `as` compile against any widget type. The result is null
        // unless the icon really is a GrayUISprite.
        nSprite = (object)m_ItemIcon as GrayUISprite;
        if (nSprite != null)
        {
            nSprite.SetGray();
            m_IsGray = nSprite.IsGray;
        }

        nSprite = (object)m_QualityIcon as GrayUISprite;
        if (nSprite != null)
        {
            nSprite.SetGray();
        }

        // Returns the icon's gray state. When the icon is not a GrayUISprite, it returns the
        // previous m_IsGray unchanged.
        return m_IsGray;
    }

    public void ClearGray()
    {
        GrayUISprite nSprite = null;

        // Clears gray on both icon and frame. UpdateItemIcon calls this on every redraw, so gray
        // never survives an item change.
        nSprite = (object)m_ItemIcon as GrayUISprite;
        if (nSprite != null)
        {
            nSprite.ClearGray();
            m_IsGray = nSprite.IsGray;
        }

        nSprite = (object)m_QualityIcon as GrayUISprite;
        if (nSprite != null)
        {
            nSprite.ClearGray();
        }
    }

    private bool CanDressEquip(CItem vItem)
    {
        // Returns true only when every check passes. Each early return yields false, and
        // UpdateItemIcon then shows the mask.
        bool bResult = false;
        if (vItem == null)
        {
            //当物品为null时不显示遮罩页面
            return bResult;
        }
        if (vItem.GetCommonItemTab == null)
        {
            //当物品没有配表信息时也不显示遮罩页面
            return bResult;
        }
        Obj_MainPlayer MainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if(MainPlayer == null)
        {
            //玩家为null时不显示遮罩页面
            return bResult;
        }

        // Class fit by tens, skipped when the requirement is 0. For example, job 32 against
        // requirement 31 both give 3 and pass.
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId/10 != vItem.GetMenPaiRequire()/10 && vItem.GetMenPaiRequire() > 0)
        {
            //如果玩家职业和装备职业需求不符
            return bResult;
        }
        // Both level bounds are inclusive. For example, with min 40 and max 60, levels 40 and 60
        // pass and 61 fails.
        if (MainPlayer.BaseAttr.Level < vItem.GetMinLevelRequire() || MainPlayer.BaseAttr.Level >vItem.GetMaxLevelRequire())
        {
            //如果玩家等级和装备等级需求不符
            return bResult;
        }
        // BigLevel must also lie inclusively between the item's min and max advancement
        // requirements.
        int bigAdv = (int)MainPlayer.BaseAttr.BigLevel;
        if (bigAdv < vItem.GetMinAdvRequire() || bigAdv > vItem.GetMaxAdvRequire())
        {
            //如果玩家阶数不符
            return bResult;
        }
        bResult = true;
        return bResult;
    }

    #region 铁匠炉界面的按钮点击事件
    private void OnDefalutOneClick(GameObject go)
    {
        // Default single-click action in double-click mode, used by OnClickUpdate when no
        // onOneClick callback was given.
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }

        if(Item == null)
        {
            return;
        }
        SetSelect(true);
        GameManager.gameManager.PlayerDataPool.ItemCtrl = this;
        bool isleft = true;
        Vector3 RootPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        if (RootPos.x > 0)
        {
            RootPos.x -= m_QualityIcon.width / 2;
            isleft = false;
        }
        else
        {
            RootPos.x += m_QualityIcon.width / 2;
        }

        RootPos.y += m_QualityIcon.height / 2;
        PopTip.Instance.ToPopItemTips(Item, this, RootPos, isleft, false, true);
    }
    #endregion
    //*******************data
    private UIEventListener.VoidDelegate onOneClick;
    /// <summary>
    /// Called by OnBtnDoubleClick when a second click arrives while ClickCount is at least 2.
    /// </summary>
    private UIEventListener.VoidDelegate onDoubleClick;
    private GameObject ClickGameObject = null;
    private int ClickCount = 0;
    /// <summary>
    /// -1 means no single click is pending. OnClickUpdate acts only when this is above 0.
    /// </summary>
    private float ClickTime = -1f;
    #region 双击回调实现
    //设置回调处理，并将onClick委托实现函数到相应函数上
    public void SetDoubleClick(UIEventListener.VoidDelegate vDelDoubleClick, UIEventListener.VoidDelegate vOnOneClick = null)
    {
        // UIEventListener.Get returns the root's listener, adding one if needed. Its click events
        // are re-pointed here because the UIButton is disabled below.
        m_Listener = UIEventListener.Get(rootObj);
        m_Listener.onClick = OnBtnOneClick;
        m_Listener.onDoubleClick = OnBtnDoubleClick;
        onDoubleClick = vDelDoubleClick;

        onOneClick = vOnOneClick;

        if (m_Button != null)
        {
            // The UIButton is switched off so its own onClick list does not fire alongside the
            // single/double-click logic.
            m_Button.enabled = false;
        }
        m_IsDouble = true;
    }

    //还原此前回调时间
    public void ClearDoubleClick()
    {
        // The listener keeps pointing at OnBtnOneClick and OnBtnDoubleClick. With m_IsDouble
        // false, those handlers then do nothing beyond the sound, and the UIButton takes over
        // again.
        onDoubleClick = null;
        if (m_Button != null)
        {
            m_Button.enabled = true;
        }
        m_IsDouble = false;
    }

    //onclick委托实现的函数
    public void OnBtnOneClick(GameObject go)
    {
        // The sound plays for every listener click, even when double-click mode is off.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        if (!m_IsDouble)
        {
            return;
        }
        // Each click refreshes the timestamp, so the 0.35 s window is measured from the latest
        // click.
        ClickTime = Time.time;
        ClickGameObject = go;
        ClickCount += 1;
    }

    //双击调用函数
    public void OnBtnDoubleClick(GameObject go)
    {
        if (!m_IsDouble)
        {
            return;
        }

        // If fewer than two clicks were counted, the double-click event is treated as a new first
        // click: the counters are reset and one click is recorded.
        if (ClickCount < 2)
        {
            ClearItemClick();
            OnBtnOneClick(go);
            return;
        }

        ClearItemClick();

        // onDoubleClick is cleared only together with m_IsDouble going false, so the guard above
        // stops this call after ClearDoubleClick.
        onDoubleClick(go);
    }

    //计时后执行单击
    private void OnClickUpdate()
    {
        if (!m_IsDouble)
        {
            return;
        }

        // A click is treated as single once 0.35 s pass without a double-click. For example, a
        // click at 10.00 s fires on the first Update after 10.35 s.
        if (ClickTime > 0.0f && Time.time - ClickTime > 0.35f)
        {
            //单击响应
            if (ClickGameObject != null)
            {
                if (onOneClick != null)
                {
                    onOneClick(ClickGameObject);
                }
                else
                {
                    OnDefalutOneClick(ClickGameObject);
                }
            }

            // The pending state is reset even when no target was stored, so the check fires at
            // most once per click.
            ClearItemClick();
        }
    }

    //清理根据点击情况及点击对象
    public void ClearItemClick()
    {
        // Resets all three values together, so OnClickUpdate and OnBtnDoubleClick see no pending
        // click.
        ClickTime = -1f;
        ClickGameObject = null;
        ClickCount = 0;
    }
    #endregion

    #region 设置响应按钮的响应函数
    //设置按钮回调函数
    public void SetButtonClick(EventDelegate vDelegate)
    {
        // Leaves double-click mode first, which re-enables the UIButton. Then the button's
        // handlers are replaced by the given delegate.
        ClearDoubleClick();
        if (m_Button != null)
        {
            m_Button.onClick.Clear();
            EventDelegate.Add(m_Button.onClick, vDelegate);
        }
    }

    public void SetDefaultButtonClick()
    {
        ClearDoubleClick();
        if (m_Button != null)
        {
            m_Button.onClick.Clear();
            // Restores BtnOnClick as the only button handler.
            EventDelegate.Add(m_Button.onClick, new EventDelegate.Callback(BtnOnClick));
        }
    }

    public void SetOnEquipedItemBtnClick()
    {
        ClearDoubleClick();
        if (m_Button != null)
        {
            m_Button.onClick.Clear();
            // OnEquipedItemBtnClick becomes the only button handler.
            EventDelegate.Add(m_Button.onClick, new EventDelegate.Callback(OnEquipedItemBtnClick));
        }
    }

    //回收物品节点
    public void RecyeleItem(GameObject vObj)
    {
        // Hides the object passed in, which need not be this slot.
        vObj.SetActive(false);
    }

    #endregion

    #region 更好效果
    /// <summary>
    /// True only between SetDoubleClick and ClearDoubleClick. Every click-timing method checks it
    /// first.
    /// </summary>
    private bool m_IsDouble = false;

    public void ShowBetterEffect(bool bShow)
    {
        if (m_Better != null)
        {
            // Hiding only deactivates the object. Showing also clears the quality glow so the two
            // effects are not drawn together.
            m_Better.gameObject.SetActive(bShow);
            if (bShow)
            {
                Transform TT = rootTransform.Find("QualityEffect");
                if (TT != null)
                {
                    QualityEffect Effect = CheckAndAddComp<QualityEffect>(TT.gameObject);
                    
                    if (Effect != null)
                    {
                        Effect.ClearEffect();
                    }
                }
                // PlayForward starts the alpha tween, then ResetToBeginning rewinds it to its
                // start values.
                m_Better.PlayForward();
                m_Better.ResetToBeginning();
            }
        }
    }

    #endregion

    public override void Dispose()
    {
        if (rootObj != null)
        {
            // Removes this slot's one-second timer handler before the enable and disable
            // subscriptions are dropped.
            HandleOnDisable(rootObj.name);
        }

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableOneShot, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableOneShot, HandleOnDisable);
    }
}
