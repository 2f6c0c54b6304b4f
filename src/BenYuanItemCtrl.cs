/*
 * Drives one slot that shows a BenYuan item: its icon, step and level labels, quality frame and
 * effect, stars, selection highlight and bind marker. Awake fills any UI reference not set in the
 * inspector by finding a direct child with a fixed name. Either ChangeItem overload sets the
 * shared state, m_Item and its table row m_BenYuanData, and then runs every refresh method. Each
 * refresh treats a null in either field as an empty slot. The click handlers record this slot in
 * PlayerDataPool as the current one and open a tooltip placed beside the slot, or a comparison
 * panel when a worn item fills the same Component.
 */
using UnityEngine;
using Shark;
using System;
using System.Collections.Generic;
using SMDBenYuanItemUnit = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit;

public class BenYuanItemCtrl : ComponentBase
{
    /// <summary>
    /// Atlas passed to UIManager.SetSprite for the icon. SetAtlasPrefab replaces it.
    /// </summary>
    public UIAtlas m_Atlas = null;
    public UISprite m_Icon = null;              //icon
    public UISprite m_Quality = null;           //品质
    public UILabel m_JieLabel = null;           //本源阶数
    public UILabel m_LevelLabel = null;         //本源等级
    public GameObject m_StarRoot = null;        //星级根节点

    public GameObject m_Select = null;          //被选中的特效
    public GameObject m_Combat = null;          //武将培养特效
    public GameObject m_Bind = null;            //是否绑定

    /// <summary>
    /// Set through SetQualityEffectPrefab. While it is null, InitQualityEffect creates no
    /// "QualityEffect" child, so quality effects only appear if that child already exists in the
    /// hierarchy.
    /// </summary>
    public GameObject m_QualityEffectPrefab;
    /// <summary>
    /// Passed as the button flag to ToPopBenYuanEquipTip on both equip-tooltip click paths.
    /// </summary>
    bool m_bIsShowBtn = false;
    bool m_bIsEquiped = false;

    /// <summary>
    /// Kept false while the slot is empty, because SetSelect forces it false.
    /// </summary>
    bool m_IsSelect = false;

    //点击按钮是否拉起道具获取途径
    bool m_IsGetPath = true;

    //初始化装备
    SMDBenYuanItemUnit m_Item;                      //装备
    /// <summary>
    /// Table row looked up by item Id. It is null when the Id is not in the table, and the slot
    /// then shows as empty.
    /// </summary>
    Tab_BenYuanItemBase m_BenYuanData = null;       //装备静态数据

    //品质特效
    private QualityEffect m_QualityEffect = null;

    //获取选择装备情况
    public bool IsSelect
    {
        get { return m_IsSelect; }
    }

    /// <summary>
    /// 获取当前装备
    /// </summary>
    public SMDBenYuanItemUnit Item
    {
        get { return m_Item; }
    }

    /// <summary>
    /// 获取静态数据
    /// </summary>
    public Tab_BenYuanItemBase ItemData
    {
        get { return m_BenYuanData; }
    }

    /// <summary>
    /// 初始化属性
    /// </summary>
    private void InitAttr()
    {
        // Awake resets this flag to true, so a SetGetPath call only lasts if it is made after
        // Awake.
        m_IsGetPath = true;
    }

    /// <summary>
    /// 组件初始化
    /// </summary>
    public override void Awake()
    {
        // Each block below searches only when the field was not assigned in the inspector, and
        // Find looks only at direct children with that exact name. A missing child leaves the
        // field null. Most refresh methods check for null, but UpdateQuality, SetQualityEffect and
        // the tooltip placement use m_Quality and m_Icon directly, so "QualityIcon" and "ItemIcon"
        // must exist.
        InitAttr();
        //头像
        if (m_Icon == null)
        {
            Transform trans = rootTransform.Find("ItemIcon");
            if (trans != null)
            {
                m_Icon = trans.gameObject.GetComponent<UISprite>();
            }
        }

        //品质
        if (m_Quality == null)
        {
            Transform trans = rootTransform.Find("QualityIcon");
            if (trans != null)
            {
                m_Quality = trans.gameObject.GetComponent<UISprite>();
            }
        }

        //本源阶数
        if (m_JieLabel == null)
        {
            Transform trans = rootTransform.Find("BenYuanJie");
            if (trans != null)
            {
                m_JieLabel = trans.gameObject.GetComponent<UILabel>();
            }
        }

        //本源等级
        if (m_LevelLabel == null)
        {
            Transform trans = rootTransform.Find("BenYuanLvl");

            if (trans != null)
            {
                m_LevelLabel = trans.gameObject.GetComponent<UILabel>();
            }
        }

        //星级
        if (m_StarRoot == null)
        {
            Transform trans = rootTransform.Find("Star");
            if (trans != null)
            {
                m_StarRoot = trans.gameObject;
            }
        }

        //被选中特效
        if (m_Select == null)
        {
            Transform trans = rootTransform.Find("SelectIcon");
            if (trans != null)
            {
                m_Select = trans.gameObject;
            }
        }

        //培养特效
        if (m_Combat == null)
        {
            Transform trans = rootTransform.Find("Combat");
            if (trans != null)
            {
                m_Combat = trans.gameObject;
            }
        }

        //bind
        if (m_Bind == null)
        {
            Transform trans = rootTransform.Find("Bind");
            if (trans != null)
            {
                m_Bind = trans.gameObject;
            }
        }
    }

    /// <summary>
    /// Builds a display-only unit from the table: only Id and StarCount are filled, and Level,
    /// IsBind and Guid keep the defaults of a new unit. An Id missing from the table leaves both
    /// fields null, so the slot shows as empty.
    /// </summary>
    public void ChangeItem(int nItemId)
    {
        // Cleared first so that an unknown Id cannot leave the previous item showing.
        m_Item = null;
        m_BenYuanData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(nItemId);
        if(m_BenYuanData != null)
        {
            m_Item = new SMDBenYuanItemUnit();
            m_Item.Id = nItemId;
            m_Item.StarCount = m_BenYuanData.StarCount;
        }
        
        // InitQualityEffect must run before UpdateQuality, because SetQualityEffect only works
        // once the "QualityEffect" child exists. SetSelect(false) drops any selection whenever the
        // content changes.
        InitQualityEffect();
        UpdateIcon();
        UpdateLevel();
        UpdateQuality();
        UpdateStar();
        UpdateCombat();
        SetSelect(false);
        UpdateBind();        
    }

    /// <summary>
    /// Keeps the given unit in m_Item and looks up the table row for its Id. A null unit clears
    /// both fields, and every refresh then shows an empty slot.
    /// </summary>
    public void ChangeItem(SMDBenYuanItemUnit vItem)
    {
        m_BenYuanData = null;
        m_Item = vItem;
        if(vItem != null)
        {
            m_BenYuanData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vItem.Id);
        }
        
        InitQualityEffect();
        UpdateIcon();
        UpdateLevel();
        UpdateQuality();
        UpdateStar();
        UpdateCombat();
        SetSelect(false);
        UpdateBind();        
    }
    /// <summary>
    /// 选中装备
    /// </summary>
    public void SetSelect(bool bSelect)
    {
        // A slot can only be selected when both the unit and its table row are present.
        if (m_Item == null || null == m_BenYuanData)
        {
            bSelect = false;
        }
        m_IsSelect = bSelect;
        if (m_Select != null)
        {
            m_Select.SetActive(m_IsSelect); //bool值判断被选中特效
        }
    }

    #region 头像

    /// <summary>
    /// 更新icon
    /// </summary>
    private void UpdateIcon()
    {
        //需要检查包裹装备为空的问题。
        if (m_Item == null || null == m_BenYuanData)
        {
            // Passing a null atlas clears the icon for an empty slot.
            UIManager.SetAtlas(m_Icon, null);
            return;
        }

        UIManager.SetSprite(m_Icon, m_BenYuanData.Icon, m_Atlas);
    }

    #endregion

    #region 阶数等级
    /// <summary>
    /// 更新阶数等级
    /// </summary>
    private void UpdateLevel()
    {
        if (m_Item == null || null == m_BenYuanData)
        {
            // The labels are cleared only when both exist, and a later branch also needs both
            // before it writes either one.
            if (m_JieLabel != null && m_LevelLabel != null)
            {
                m_JieLabel.text = string.Empty;
                m_LevelLabel.text = string.Empty;
            }
        }
        else if (m_JieLabel != null && m_LevelLabel != null)
        {
            // The step label comes from the row's Step, formatted by BenYuanData.GetJieLvl2.
            m_JieLabel.text = BenYuanData.GetJieLvl2(m_BenYuanData.Step);

            //没有绑定物品，不显示
            //无任何显示即为0级，显示“满级”代表满级
            if (m_Item != null)
            {
                // A level of zero or less shows nothing. A level equal to MaxLevel shows
                // dictionary string 1662123. Any other level shows "+N", so Level 3 with MaxLevel
                // 10 gives "+3".
                if (m_Item.Level > 0)
                {
                    if (m_BenYuanData.MaxLevel == m_Item.Level)
                    {
                        m_LevelLabel.text = StrDictionary.GetSimpleString(1662123);
                    }
                    else
                    {
                        m_LevelLabel.text = "+" + m_Item.Level;
                    }
                }
                else
                {
                    m_LevelLabel.text = string.Empty;
                }
            }
            else
            {
                m_LevelLabel.text = string.Empty;
            }
        }
    }
    #endregion

    #region 品质

    /// <summary>
    /// 更新品质
    /// </summary>
    private void UpdateQuality()
    {
        //需要检查包裹装备为空的问题。
        if (m_Item == null || null == m_BenYuanData)
        {
            // An empty slot hides the quality frame and clears the effect instead of leaving the
            // previous item's frame visible.
            m_Quality.enabled = false;
            ClearQualityEffect();
            return;
        }

        m_Quality.enabled = true;
        UIManager.SetItemQualityIcon(m_Quality, m_BenYuanData.Quality);
        // SetQualityEffect sets the quality icon again with the same value before it applies the
        // effect.
        SetQualityEffect();
    }

    /// <summary>
    /// 设置装备图集
    /// </summary>
    public void SetAtlasPrefab(GameObject go)
    {
        // go must not be null. If go has no UIAtlas, the current atlas is kept.
        UIAtlas atlas = go.GetComponent<UIAtlas>();
        if (atlas != null)
        {
            m_Atlas = atlas;
        }
    }

    #endregion

    #region 品质特效
    /// <summary>
    /// 设置品质特效
    /// </summary>
    /// <param name="prfbQualityEffect"></param>
    public void SetQualityEffectPrefab(GameObject prfbQualityEffect)
    {
        m_QualityEffectPrefab = prfbQualityEffect;
    }

    /// <summary>
    /// 初始化品质特效
    /// </summary>
    public void InitQualityEffect()
    {
        // When the child already exists it is reused, so calling ChangeItem again adds no second
        // effect object. ClearEffect resets it before UpdateQuality applies the new quality.
        // Without a prefab nothing is done, and m_QualityEffect keeps its earlier value.
        if (m_QualityEffectPrefab != null)
        {
            Transform qualityEffectTrans = rootTransform.Find("QualityEffect");
            if (qualityEffectTrans == null)
            {
                GameObject childNgo = NGUITools.AddChild(rootObj, m_QualityEffectPrefab);
                childNgo.name = "QualityEffect";
                m_QualityEffect = CheckAndAddComp<QualityEffect>(childNgo);
                m_QualityEffect.ClearEffect();
            }
            else
            {
                m_QualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectTrans.gameObject);
                m_QualityEffect.ClearEffect();
            }
        }
    }
    /// <summary>
    /// 清除品质特效
    /// </summary>
    public void ClearQualityEffect()
    {
        // The child is found by name on each call rather than through m_QualityEffect, so this
        // also works when InitQualityEffect never stored a reference.
        Transform qualityEffectTrans = rootTransform.Find("QualityEffect");
        if (qualityEffectTrans != null)
        {
            QualityEffect qualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectTrans.gameObject);
            if (qualityEffect != null)
            {
                qualityEffect.ClearEffect();
            }
        }
    }
    /// <summary>
    /// 设置品质特效
    /// </summary>
    public void SetQualityEffect()
    {
        Transform qualityEffectTrans = rootTransform.Find("QualityEffect");
        if (qualityEffectTrans != null)
        {
            
            QualityEffect qualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectTrans.gameObject);
            if (qualityEffect != null && null != m_BenYuanData )
            {
                // The star count comes from the unit when there is one and from the table
                // otherwise. The effect's depth is set three above the icon's NGUI depth so that
                // it draws over the icon.
                int nStar = null == m_Item ? m_BenYuanData.StarCount : m_Item.StarCount;
                UIManager.SetItemQualityIcon(m_Quality, m_BenYuanData.Quality);
                qualityEffect.SetQualityEffect(m_BenYuanData.Quality, nStar, m_Icon.depth+3);
            }
        }
    }
    #endregion


    /// <summary>
    /// 更新Star
    /// </summary>
    private void UpdateStar()
    {
        if (m_StarRoot == null)
            return;

        // Stars from the unit override the table. With iStar 3 and five star children, children 0
        // to 2 are shown and 3 and 4 are hidden. An empty slot shows no stars.
        int iStar = 0;
        if (null != m_BenYuanData)
        {
            iStar = m_BenYuanData.StarCount;
        }

        if (m_Item != null)
        {
            iStar = m_Item.StarCount;
        }

        for (int i = 0; i < m_StarRoot.transform.childCount; i++)
        {
            m_StarRoot.transform.GetChild(i).gameObject.SetActive(iStar > i);
        }
    }

    /// <summary>
    /// 更新培养
    /// </summary>
    private void UpdateCombat()
    {
       //去掉该特效
    }


    /// <summary>
    /// Stores the flag that BtnOnClickByAuction and OnBtnOnClic pass to the equip tooltip.
    /// </summary>
    public void IsShowBtn(bool bFlag)
    {
        m_bIsShowBtn = bFlag;
    }

    public void IsEquiped(bool bFlag)
    {
        m_bIsEquiped = bFlag;
    }

    /// <summary>
    /// 当前物品是否绑定
    /// </summary>
    private void UpdateBind()
    {
        // An empty slot hides the bind marker. Otherwise the marker follows the unit's IsBind,
        // which stays at its default for units built from an Id.
        if (m_Item == null)
        {
            SetBind(false);
            return;
        }
        SetBind(m_Item.IsBind);
    }

    /// <summary>
    /// 设置有无绑定
    /// </summary>
    /// <param name="bFlag"></param>
    public void SetBind(bool bFlag)
    {
        if (m_Bind != null)
        {
            m_Bind.SetActive(bFlag);
        }
    }

    /// <summary>
    /// 是否弹出装备获取途径
    /// </summary>
    public void SetGetPath(bool bFlag)
    {
        // Stored flag passed to ToPopBenYuanItemTip when a non-equipment item is clicked.
        m_IsGetPath = bFlag;
    }

    /// <summary>
    /// 神魔路由都没有按钮的消息
    /// </summary>
    public void NoneBtnOnClick()
    {
        // Unlike the other tooltip handlers, this does not check m_BenYuanData and always opens
        // the equip tooltip with buttons off. It deselects the slot recorded earlier, records this
        // one, and publishes m_Item as TipBenYuanItem for the tooltip to read.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        if (GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl.SetSelect(false);
        }
        GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipBenYuanItem = m_Item;

        //根据按钮位置来决定resid的位置
        bool vFlag = true;
        // Converts the slot position into the first UI root's local space. On the right half (x >
        // 0) the anchor moves left by half the quality frame's width and the flag becomes false.
        // On the left half it moves right and the flag stays true. The anchor also moves up by
        // half the height. For example, x = 200 with width 80 gives x = 160 and flag false.
        Vector3 vTooltipPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        if (vTooltipPos.x > 0)
        {
            vTooltipPos.x -= m_Quality.width / 2f;
            vFlag = false;
        }
        else
        {
            vTooltipPos.x += m_Quality.width / 2f;
        }
        vTooltipPos.y += m_Quality.height / 2f;
        PopTip.Instance.ToPopBenYuanEquipTip(vTooltipPos, vFlag, false);
    }

    /// <summary>
    /// A bound item shows tip 3328 instead of the auction tip. This path records the slot but
    /// neither deselects the previous one nor sets TipBenYuanItem.
    /// </summary>
    public void AuctionBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        if (Item != null)
        {
            if (m_Item.IsBind)
            {
                MessageTipManager.ShowTips(3328);
            }
            else
            {
                GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl = this;
                PopTip.Instance.ToPopAuctionItemTip(m_Item, EAuctionItemType.BenYuanEquip);
            }
        }
    }
    //通过Tip打开的装备详情
    public void BtnOnClickByAuction()
    {
        // Component 0 opens the item tooltip. Any other Component is handled as equipment: it is
        // compared with a worn piece in the same Component when one exists, and otherwise the
        // equip tooltip opens.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        if (null == m_BenYuanData)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl.SetSelect(false);
        }
        GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipBenYuanItem = m_Item;

        if (m_BenYuanData.Component == 0)
        {
            bool vFlag = true;
            Vector3 vTooltipPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (vTooltipPos.x > 0)
            {
                vTooltipPos.x -= m_Quality.width / 2f;
                vFlag = false;
            }
            else
            {
                vTooltipPos.x += m_Quality.width / 2f;
            }
            vTooltipPos.y += m_Quality.height / 2f;
            PopTip.Instance.ToPopBenYuanItemTip(vTooltipPos, vFlag, m_IsGetPath);
        }
        else
        {
            // This flag is set only on this auction path, before the compare panel or equip
            // tooltip opens.
            GameManager.gameManager.PlayerDataPool.IsAuctionTip = true;
            SMDBenYuanItemUnit vSameEquip = null;
            if (IsEquipSame(out vSameEquip))
            {
                if (vSameEquip != null)
                {
                    // UI 369 opens through a callback. The lambda reads the field m_Item when it
                    // runs, so a ChangeItem call before then would compare the new unit. The false
                    // argument separates this path from OnBtnOnClic, which passes true.
                    UIManager.ShowUI(369, (vIsSync, vParam) =>
                    {
                        GameObject vCompPanel = UIManager.GetUIByUIInfo(369);
                        if (vCompPanel != null)
                        {
                            TipBenYuanEquipCompare vScript = CheckAndAddComp<TipBenYuanEquipCompare>(vCompPanel);
                            vScript.InitCompare(vSameEquip, m_Item, false);
                        }
                    });
                }
            }
            else
            {
                bool vFlag = true;
                Vector3 vTooltipPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (vTooltipPos.x > 0)
                {
                    vTooltipPos.x -= m_Quality.width / 2f;
                    vFlag = false;
                }
                else
                {
                    vTooltipPos.x += m_Quality.width / 2f;
                }
                vTooltipPos.y += m_Quality.height / 2f;
                PopTip.Instance.ToPopBenYuanEquipTip(vTooltipPos, vFlag, m_bIsShowBtn);
            }
        }
    }

    /// <summary>
    /// 神魔路由道具点击消息
    /// </summary>
    public void OnBtnOnClic()
    {
        // Follows the same flow as BtnOnClickByAuction but leaves IsAuctionTip unchanged and
        // passes true to InitCompare.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        if (null == m_BenYuanData)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl.SetSelect(false);
        }
        GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipBenYuanItem = m_Item;

        if (m_BenYuanData.Component == 0)
        {
            bool vFlag = true;
            Vector3 vTooltipPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (vTooltipPos.x > 0)
            {
                vTooltipPos.x -= m_Quality.width / 2f;
                vFlag = false;
            }
            else
            {
                vTooltipPos.x += m_Quality.width / 2f;
            }
            vTooltipPos.y += m_Quality.height / 2f;
            PopTip.Instance.ToPopBenYuanItemTip(vTooltipPos, vFlag, m_IsGetPath);
        }
        else
        {
            SMDBenYuanItemUnit vSameEquip = null;
            if (IsEquipSame(out vSameEquip))
            {
                if (vSameEquip != null)
                {
                    UIManager.ShowUI(369, (vIsSync, vParam) =>
                    {
                        GameObject vCompPanel = UIManager.GetUIByUIInfo(369);
                        if (vCompPanel != null)
                        {
                            TipBenYuanEquipCompare vScript = CheckAndAddComp<TipBenYuanEquipCompare>(vCompPanel);
                            vScript.InitCompare(vSameEquip, m_Item, true);
                        }
                    });
                }
            }
            else
            {
                bool vFlag = true;
                Vector3 vTooltipPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (vTooltipPos.x > 0)
                {
                    vTooltipPos.x -= m_Quality.width / 2f;
                    vFlag = false;
                }
                else
                {
                    vTooltipPos.x += m_Quality.width / 2f;
                }
                vTooltipPos.y += m_Quality.height / 2f;
                PopTip.Instance.ToPopBenYuanEquipTip(vTooltipPos, vFlag, m_bIsShowBtn);
            }
        }

        
    }

    /// <summary>
    /// 选中道具
    /// </summary>
    public void OnButtonClick2()
    {
        // Toggles the selection without playing a sound and without touching PlayerDataPool, so
        // several slots can be selected at once. Listeners get the unit, this slot and the new
        // state.
        if (null == m_BenYuanData)
        {
            return;
        }

        if (!IsSelect)
            SetSelect(true);
        else
            SetSelect(false);

        //发送事件，消息处理在各个具体的背包对应的UI中处理
        CEventManager.Instance.FireEvent<SMDBenYuanItemUnit, BenYuanItemCtrl, bool>(EEventType.BenYuanItemCtrl_ChoseItem, Item, this, IsSelect);
    }

    public void NoSMDBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// 预览按钮响应消息
    /// </summary>
    public void PreviewBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// 判断是否有相同类型的装备
    /// </summary>
    /// <returns></returns>
    private bool IsEquipSame(out SMDBenYuanItemUnit vSameEquip)
    {
        bool vIsHasSame = false;
        vSameEquip = null;

        // Returns the first worn unit whose table row has the same Component as this item and a
        // different Guid, so a worn item is never compared with itself. Worn units with unknown
        // Ids are skipped. Callers reach this only when m_BenYuanData is set, and both ChangeItem
        // overloads then also set m_Item.
        List<SMDBenYuanItemUnit> vWearArmList = GameManager.gameManager.PlayerDataPool.BenYuanData.EquipList;
        for (int i = 0; i < vWearArmList.Count; i++)
        {
            SMDBenYuanItemUnit vItem = vWearArmList[i];
            Tab_BenYuanItemBase vData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vItem.Id);
            if (vData != null && vData.Component == m_BenYuanData.Component && m_Item.Guid != vItem.Guid)
            {
                vSameEquip = vItem;
                vIsHasSame = true;
                break;
            }
        }
        return vIsHasSame;
    }
}
