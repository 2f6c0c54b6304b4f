/*
 * Displays one XingHun item slot: its icon, quality border and effect, bind marker, "better"
 * marker, selection highlight and level label, and handles clicks on the slot. Both ChangeItem
 * overloads look up the table row and then run the same refresh chain. Each Update step reads the
 * m_TeZhiData and m_TeZhiItem fields that were set just before it. The quality effect lives in a
 * child object named "QualityEffect". InitQualityEffect creates that child once, and
 * ClearQualityEffect and SetQualityEffect find it again by that name. SetCommonBtn or SetFenJieBtn
 * chooses the click behaviour: either open a tip and record this slot as the pool's current
 * selection, or toggle the selection and fire a selection event.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class TeZhiItemCtrl : ComponentBase
{
    private UISprite m_Icon;
    private UISprite m_Quality;
    private UILabel m_LevelLabel;
    private GameObject m_Better;
    private GameObject m_Select;
    private GameObject m_Bind;
    private GameObject m_QualityEffectPrefab;
    /// <summary>
    /// Table row for the shown item, looked up by id. It is null after a failed lookup or after the
    /// instance overload of ChangeItem receives null.
    /// </summary>
    private Tab_XingHunItemBase m_TeZhiData;
    /// <summary>
    /// The owned item instance, which carries the Guid and bind flag. Only the instance overload of
    /// ChangeItem writes it, so the id-only overload leaves whatever value was there before.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem m_TeZhiItem;
    private bool m_bIsBetter;
    private bool m_IsSelect;
    private bool m_bIsEquiped;
    private QualityEffect m_QualityEffect;
    /// <summary>
    /// Passed through to ToPopTeZhiEquipTip as its last argument when the equip tip opens.
    /// </summary>
    private bool m_bIsShowBtn;

    /// <summary>
    /// Binds by fixed index. m_lstGameObj holds [0] icon sprite, [1] quality sprite, [2] better
    /// marker, [3] select marker, [4] bind marker and [5] effect prefab, and label [0] is the level
    /// label. Without an AttributeList every binding stays null, and only SetSelect and
    /// SetLevelLabel check for that.
    /// </summary>
    private void InitInsepector()
    {
        AttributeList list = rootTransform.GetComponent<AttributeList>();
        if (list == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }

        List<GameObject> objlist = list.m_lstGameObj;
        m_Icon = objlist[0].GetComponent<UISprite>();
        m_Quality = objlist[1].GetComponent<UISprite>();
        m_Better = objlist[2];
        m_Select = objlist[3];
        m_Bind = objlist[4];
        m_QualityEffectPrefab = objlist[5];

        m_LevelLabel = list.m_lstLabel[0];
    }

    public override void Awake()
    {
        InitInsepector();
    }

    public override void Dispose()
    {
        m_Icon = null;
        m_Quality = null;
        m_Better = null;
        m_Select = null;
        m_Bind = null;
        m_QualityEffectPrefab = null;
        m_LevelLabel = null;
    }
    /// <summary>
    /// Shows a table row by id only. An unknown id returns before any refresh, so the slot keeps
    /// its previous visuals.
    /// </summary>
    public void ChangeItem(int nItemId, bool bIshowBtn, bool bIsBetter)
    {
        m_TeZhiData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(nItemId);
        if (null == m_TeZhiData)
        {
            return;
        }
        m_bIsShowBtn = bIshowBtn;
        m_bIsBetter = bIsBetter;
        // The effect child must exist and be cleared before UpdateQuality starts a new effect
        // through it.
        InitQualityEffect();
        CheckEquiped();
        UpdateIcon();
        UpdateBind();
        UpdateQuality();
        UpdateBetter();
        SetSelect(false);
    }
    /// <summary>
    /// Passing null clears both fields, and the refresh then draws an empty slot: blank icon,
    /// default border and no markers. An unknown id returns early without refreshing, and the two
    /// flags keep their old values in the null case.
    /// </summary>
    public void ChangeItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vItem, bool bIsShowBtn, bool bIsBetter)
    {
        if (null != vItem)
        {
            m_TeZhiData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(vItem.Id);
            if (null == m_TeZhiData)
            {
                return;
            }
            m_TeZhiItem = vItem;
            m_bIsShowBtn = bIsShowBtn;
            m_bIsBetter = bIsBetter;
        }
        else
        {
            m_TeZhiItem = null;
            m_TeZhiData = null;
        }
        InitQualityEffect();
        CheckEquiped();
        UpdateIcon();
        UpdateBind();
        UpdateQuality();
        // Runs after UpdateQuality, so a "better" marker clears the quality effect that
        // UpdateQuality has just started.
        UpdateBetter();
        SetSelect(false);
    }
    /// <summary>
    /// The stored flag is what FenJieBtnOnClick reads to decide which way to toggle.
    /// </summary>
    public void SetSelect(bool bSelect)
    {
        m_IsSelect = bSelect;
        if (null != m_Select)
        {
            m_Select.SetActive(m_IsSelect);
        }
    }
    private void UpdateIcon()
    {
        if (null == m_TeZhiData)
        {
            UIManager.SetSprite(m_Icon, string.Empty);
            return;
        }
        UIManager.SetSprite(m_Icon, m_TeZhiData.Icon);
    }
    /// <summary>
    /// Bind state comes only from an instance, so an id-only slot always hides the marker.
    /// </summary>
    private void UpdateBind()
    {
        if (null == m_TeZhiItem)
        {
            m_Bind.SetActive(false);
            return;
        }
        m_Bind.SetActive(m_TeZhiItem.IsBind);
    }
    /// <summary>
    /// Asks XingHunData by table id whether this item is better. When it is, the quality effect is
    /// cleared so only the marker stands out.
    /// </summary>
    private void UpdateBetter()
    {
        if (null != m_TeZhiItem)
        {
            if (GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(m_TeZhiData.Id))
            {
                m_Better.SetActive(true);
                ClearQualityEffect();
            }
            else
            {
                m_Better.SetActive(false);
            }
        }
        else
        {
            m_Better.SetActive(false);
        }
    }
    public void SetLevelLabel(string vStr)
    {
        if (null != m_LevelLabel)
        {
            m_LevelLabel.text = vStr;
        }
    }
    /// <summary>
    /// Equipped status is looked up by the instance Guid and is false when there is no instance.
    /// </summary>
    private void CheckEquiped()
    {
        if (null == m_TeZhiItem)
        {
            m_bIsEquiped = false;
            return;
        }
        m_bIsEquiped = GameManager.gameManager.PlayerDataPool.XingHunData.IsEquiped(m_TeZhiItem.Guid);
    }
    /// <summary>
    /// An empty slot gets the fixed default border sprite and no effect. Otherwise the quality icon
    /// is set, and SetQualityEffect sets it again together with the effect.
    /// </summary>
    private void UpdateQuality()
    {
        if (null == m_TeZhiData)
        {
            ClearQualityEffect();
            m_Quality.spriteName = "common_border_0";
            return;
        }
        UIManager.SetItemQualityIcon(m_Quality, m_TeZhiData.Quality);
        SetQualityEffect();
    }
    /// <summary>
    /// Reuses an existing "QualityEffect" child, or instantiates the prefab under the root and
    /// renames it so that the later Find calls locate it. Both paths start cleared. With no prefab
    /// bound this does nothing.
    /// </summary>
    public void InitQualityEffect()
    {
        if (null != m_QualityEffectPrefab)
        {
            Transform tran = rootTransform.Find("QualityEffect");
            if (null == tran)
            {
                m_QualityEffect = CheckAndAddComp<QualityEffect>(NGUITools.AddChild(rootObj, m_QualityEffectPrefab));
                m_QualityEffect.rootObj.name = "QualityEffect";
				m_QualityEffect.ClearEffect();
            }
            else
            {
                m_QualityEffect = CheckAndAddComp<QualityEffect>(tran.gameObject);
				m_QualityEffect.ClearEffect();
            }
        }
    }

    /// <summary>
    /// Finds the effect child by name on every call instead of using the m_QualityEffect field.
    /// </summary>
    public void ClearQualityEffect()
    {
        Transform qualityTran = rootTransform.Find("QualityEffect");
        if (null != qualityTran)
        {
            QualityEffect qualityEffect = CheckAndAddComp<QualityEffect>(qualityTran.gameObject);
            if (null != qualityEffect)
            {
                qualityEffect.ClearEffect();
            }
        }
    }

    /// <summary>
    /// The effect depth is the icon depth plus three so it draws above the icon. For example, an
    /// icon at depth 10 puts the effect at 13. Nothing happens without the named child or a table
    /// row.
    /// </summary>
    public void SetQualityEffect()
    {
        Transform qualityTran = rootTransform.Find("QualityEffect");
        if (null != qualityTran)
        {
            QualityEffect qualityEffect = CheckAndAddComp<QualityEffect>(qualityTran.gameObject);
            if (null != qualityEffect)
            {
                if (null != m_TeZhiData)
                {
                    UIManager.SetItemQualityIcon(m_Quality, m_TeZhiData.Quality);
                    qualityEffect.SetQualityEffect(m_TeZhiData.Quality, 0, m_Icon.depth + 3);
                }
            }
        }
    }
    /// <summary>
    /// Calls the remove helper before registering BtnOnClick, so this method and SetFenJieBtn swap
    /// the click handler rather than stack handlers.
    /// </summary>
    public void SetCommonBtn()
    {
        UIButton btn = rootTransform.GetComponent<UIButton>();
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(btn);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btn, new EventDelegate.Callback(BtnOnClick));
    }
    public void SetFenJieBtn()
    {
        UIButton btn = rootTransform.GetComponent<UIButton>();
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(btn);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btn, new EventDelegate.Callback(FenJieBtnOnClick));
    }
    /// <summary>
    /// Needs an instance. The event carries the item and the new state, so an unselected slot fires
    /// true and then becomes selected, and a selected one fires false.
    /// </summary>
    public void FenJieBtnOnClick()
    {
        if (null == m_TeZhiItem)
        {
            return;
        }
        if (m_IsSelect)
        {
            CEventManager.Instance.FireEvent(EEventType.EFTEN_XINGHUN_NOTIFYSELECTTEZHI, m_TeZhiItem, false);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.EFTEN_XINGHUN_NOTIFYSELECTTEZHI, m_TeZhiItem, true);
        }
        SetSelect(!m_IsSelect);
    }
    /// <summary>
    /// The sound plays even for an empty slot. The previous selection stored in the player pool is
    /// deselected before this slot and its instance replace it.
    /// </summary>
    public void BtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        if (null == m_TeZhiData)
        {
            return;
        }
        //先清除
        if (null != GameManager.gameManager.PlayerDataPool.TeZhiItemCtrl)
        {
            GameManager.gameManager.PlayerDataPool.TeZhiItemCtrl.SetSelect(false);
        }
        GameManager.gameManager.PlayerDataPool.TeZhiItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TeZhiItem = m_TeZhiItem;
        bool bLeft = true;
        // Converts the slot's world position into UIRoot space, where a positive x is right of
        // centre. For a slot at x = 200 with width 80, the anchor moves to 160 (its left edge) and
        // bLeft becomes false. The y value moves up by half the height to the top edge.
        Vector3 iconPos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        if (iconPos.x > 0)
        {
            //物品在右半屏，悬浮框要放到左边
            iconPos.x -= m_Quality.width / 2f;
            bLeft = false;
        }
        else
        {
            iconPos.x += m_Quality.width / 2f;
        }
        iconPos.y += m_Quality.height / 2f;

        // Component 0 gets a plain item tip with no compare.
        if (m_TeZhiData.Component == 0)
        {
            PopTip.Instance.ToPopTeZhiItemTip(m_TeZhiData.Id, iconPos, bLeft);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem sameEquip = null;
        // If another equipped instance occupies the same Component, compare window 437 opens with
        // the equipped item first and this one second. Otherwise the equip tip opens.
        if (IsEquipSame(out sameEquip))
        {
            if (sameEquip != null)
            {
                // The compare component is attached inside the ShowUI callback, after the window
                // object can be fetched.
                UIManager.ShowUI(437, (bSync, param) =>
                {
                    GameObject tezhiUI = UIManager.GetUIByUIInfo(437);
                    if (null != tezhiUI)
                    {
                        TipTeZhiEquipCompare equipCompare = CheckAndAddComp<TipTeZhiEquipCompare>(tezhiUI);
                        equipCompare.InitCompare(sameEquip, m_TeZhiItem);
                    }
                });
            }
        }
        else
        {
            PopTip.Instance.ToPopTeZhiEquipTip(m_TeZhiData.Id, iconPos, bLeft, m_bIsShowBtn);
        }
    }

    /// <summary>
    /// Returns the first equipped entry whose table row has the same Component as this item but a
    /// different Guid. That makes this item's own equipped entry never match itself. The flag means
    /// only that such an entry was found, and it is false whenever there is no instance.
    /// </summary>
    private bool IsEquipSame(out GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vSameEquip)
    {
        bool bIsBetter = false;
        vSameEquip = null;
        var lstExist = GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiEquipList;
        for (int i = 0; i < lstExist.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = lstExist[i];
            Tab_XingHunItemBase data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            if (null != data && null != m_TeZhiData && null != m_TeZhiItem && data.Component == m_TeZhiData.Component)
            {
                if (item.Guid != m_TeZhiItem.Guid)
                {
                    vSameEquip = item;
                    bIsBetter = true;
                    break;
                }
            }
        }
        return bIsBetter;
    }
}
