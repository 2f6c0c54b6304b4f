/*
 * Shows one equipment slot: it binds its widgets from an AttributeList and redraws them either
 * from a table id alone or from a server item together with a unit id and a component slot. Both
 * SetItem overloads run the same refresh chain (quality effect, icon, strength label, quality
 * frame, empty-slot hint, stars, combat marker) and end by clearing both selection flags, so any
 * selection must be applied after SetItem. A click on an empty slot hands CurComponent to the
 * supplied callback. A click on a filled slot stores this control and its item in PlayerDataPool,
 * clearing the previous control's selection, and then opens an item tip, an equip tip or a
 * comparison panel.
 */
using Shark;
using System;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;
using SMDShenShouItem = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem;
using SMDShenShouUnit = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit;

public class ShenShouItemCtrl : ComponentBase
{
    /// <summary>
    /// Callback for a click on an empty slot; it receives the slot's CurComponent.
    /// </summary>
    public delegate void OnItemNullBtnClick(int nComponent);

    private UIAtlas Atlas;

    private UISprite Icon;

    private UILabel Strengthen;

    private UISprite Quality;

    private GameObject AddSprite;

    private UILabel EquipDesc;

    private Transform Star;

    private GameObject Select;
    private GameObject Combat;

    public GameObject QualityEffectPrefab;

    private GameObject SelectComponent;

    private SMDShenShouItem m_Item;

    /// <summary>
    /// Unit id passed to the item overload of SetItem (-1 by default); used to look up both the
    /// Tab_ShenShouBase row and the player's owned unit.
    /// </summary>
    private int UnitId;

    private OnItemNullBtnClick Delegate;

    private bool m_IsSelect;

    private bool m_IsSelectComponent;

    private QualityEffect m_QualityEffect;

    /// <summary>
    /// Set only through IsShowBtn and IsEquiped and passed to the equip tip in OnBtnClick; SetItem
    /// does not reset either of them.
    /// </summary>
    private bool m_bIsShowBtn;
    private bool m_bIsEquiped;

    private AttributeList m_attrlist;

    /// <summary>
    /// 1-based component slot, where -1 means no slot; lookups into EquipQualityList use
    /// CurComponent - 1.
    /// </summary>
    private int CurComponent = -1;

    private Tab_ShenShouEquipBase m_EquipData;

    public bool IsSelect
    {
        get
        {
            return m_IsSelect;
        }
    }

    public bool IsSelectComponent
    {
        get
        {
            return m_IsSelectComponent;
        }
    }

    public Tab_ShenShouEquipBase EquipData
    {
        get
        {
            return m_EquipData;
        }
    }

    public SMDShenShouItem Item
    {
        get
        {
            return m_Item;
        }
    }

    public int ShenShouUnitId
    {
        get
        {
            return UnitId;
        }
    }

    /// <summary>
    /// Read from the pool on every access, so it always reflects the current player data.
    /// </summary>
    public ShenShouData ShenShouData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ShenShouData;
        }
    }

    public override void Awake()
    {
        InitBind();
    }

    public override void Dispose()
    {
        Atlas = null;
        Icon = null;
        Strengthen = null;
        Quality = null;
        AddSprite = null;
        EquipDesc = null;
        Star = null;
        Select = null;
        Combat = null;
        QualityEffectPrefab = null;
        SelectComponent = null;
        m_Item = null;
        m_QualityEffect = null;
        m_attrlist = null;
        m_EquipData = null;
    }

    /// <summary>
    /// Slots in m_lstGameObj follow a fixed order: 0 atlas, 1 icon, 2 strength label, 3 quality
    /// frame, 4 add sprite, 5 description, 6 star parent, 7 select mark, 8 combat mark, 9 effect
    /// prefab, 10 component highlight. Slot 0 is dereferenced directly, so it must be present. The
    /// click handler is wired only when the root carries a UIButton.
    /// </summary>
    private void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        Atlas = m_attrlist.m_lstGameObj[0].GetComponent<UIAtlas>();
        if (m_attrlist.m_lstGameObj[1] != null)
        {
            Icon = m_attrlist.m_lstGameObj[1].GetComponent<UISprite>();
        }
        if (m_attrlist.m_lstGameObj[2] != null)
        {
            Strengthen = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        }
        if (m_attrlist.m_lstGameObj[3] != null)
        {
            Quality = m_attrlist.m_lstGameObj[3].GetComponent<UISprite>();
        }
        AddSprite = m_attrlist.m_lstGameObj[4];
        if (m_attrlist.m_lstGameObj[5] != null)
        {
            EquipDesc = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        }
        if (m_attrlist.m_lstGameObj[6] != null)
        {
            Star = (m_attrlist.m_lstGameObj[6].transform);
        }
        if (m_attrlist.m_lstGameObj[7] != null)
        {
            Select = m_attrlist.m_lstGameObj[7];
        }
        Combat = m_attrlist.m_lstGameObj[8];

        QualityEffectPrefab = m_attrlist.m_lstGameObj[9];
        SelectComponent = m_attrlist.m_lstGameObj[10];

        if (rootTransform.GetComponent<UIButton>() != null)
        {
            rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnClick));
        }
    }

    /// <summary>
    /// Table-only overload: it leaves m_Item, UnitId, CurComponent and the callback as they were,
    /// so a previously set item still drives the strength label, stars and combat marker. An
    /// unknown id returns before any widget changes.
    /// </summary>
    public void SetItem(int nEquipId)
    {
        m_EquipData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(nEquipId);
        if (m_EquipData == null)
        {
            return;
        }
        InitQualityEffect();
        UpdateIcon();
        UpdateStrengthen();
        UpdateQuality();
        UpdateAddSprite();
        UpdateStar();
        UpdateCombat();
        SetSelectComponent(-1);
        SetSelect(false);
    }

    public void SetItem(SMDShenShouItem vItem, int nId = -1, int nComponend = -1, OnItemNullBtnClick del = null)
    {
        // Clearing the table row first means a null item leaves both fields null, which UpdateIcon
        // and UpdateQuality treat as an empty slot.
        m_EquipData = null;
        m_Item = vItem;
        UnitId = nId;
        CurComponent = nComponend;
        Delegate = del;
        if (vItem != null)
        {
            m_EquipData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
        }
        InitQualityEffect();
        UpdateIcon();
        UpdateStrengthen();
        UpdateQuality();
        UpdateAddSprite();
        UpdateStar();
        UpdateCombat();
        SetSelectComponent(-1);
        SetSelect(false);
    }

    /// <summary>
    /// The selection is forced off unless both an item and its table row exist, so a slot filled by
    /// the table-only overload can never show as selected.
    /// </summary>
    public void SetSelect(bool bSelect)
    {
        if (m_Item == null || m_EquipData == null)
        {
            bSelect = false;
        }
        m_IsSelect = bSelect;
        if (Select != null)
        {
            Select.SetActive(m_IsSelect);
        }
    }

    /// <summary>
    /// Highlights the slot only when nComponent is positive and equals the item's table Component.
    /// For example, an item with component 3 lights for SetSelectComponent(3) but not for 2, and -1
    /// always clears the highlight.
    /// </summary>
    public void SetSelectComponent(int nComponent)
    {
        bool bSelect = false;
        if (m_Item != null && nComponent > 0)
        {
            Tab_ShenShouEquipBase tab = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_Item.Id);
            if (tab != null && nComponent == tab.Component)
            {
                bSelect = true;
            }
        }
        m_IsSelectComponent = bSelect;
        if (SelectComponent != null)
        {
            SelectComponent.SetActive(m_IsSelectComponent);
        }
    }

    public void SetStrengLabel(string str)
    {
        UIManager.SetLabel(Strengthen, str);
    }

    private void UpdateIcon()
    {
        // Counts as empty only when both the item and the table row are null.
        if (m_Item == null && m_EquipData == null)
        {
            UIManager.SetAtlas(Icon, null);
            return;
        }
        UIManager.SetSprite(Icon, m_EquipData.Icon, Atlas);
    }

    private void UpdateStrengthen()
    {
        if (Strengthen != null)
        {
            // A level of 0 or below shows an empty string; level 5 shows "+5".
            UIManager.SetLabel(Strengthen, ((Item == null || Item.Level <= 0) ? "" : ("+" + Item.Level)));
        }
    }

    private void UpdateQuality()
    {
        // Quality is used without a null check, so slot 3 must be bound.
        if (m_Item == null && m_EquipData == null)
        {
            Quality.enabled = false;
            ClearQualityEffect();
            return;
        }
        Quality.enabled = true;
        UIManager.SetItemQualityIcon(Quality, m_EquipData.Quality);
        SetQualityEffect();
    }

    /// <summary>
    /// The add sprite and the description show only for an empty slot. The text is the quality name
    /// that the unit requires for this slot, followed by the dictionary entry "#{" + (7111 +
    /// CurComponent) + "}". For example, CurComponent 2 reads EquipQualityList[1] and the key
    /// #{7113}, and the label is coloured by that quality.
    /// </summary>
    private void UpdateAddSprite()
    {
        if (AddSprite != null)
        {
            AddSprite.SetActive(m_Item == null);
        }
        if (EquipDesc != null)
        {
            EquipDesc.gameObject.SetActive(m_Item == null);
            if (m_Item == null)
            {
                Tab_ShenShouBase unitData = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(UnitId);
                if (unitData != null && CurComponent > 0)
                {
                    int curEquipQuality = unitData.EquipQualityList[CurComponent - 1];
                    UIManager.SetLabel(EquipDesc, Utils.GetQualityName(curEquipQuality) + StrDictionary.GetClientDictionaryString("#{" + (7111 + CurComponent) + "}"));
                    UIManager.SetLabelColorByQuality(EquipDesc, curEquipQuality);
                }
            }
        }
    }

    private void UpdateStar()
    {
        if (Star == null)
        {
            return;
        }
        // The item's own StarCount overrides the table's. With num 3 and five children, children 0
        // to 2 are shown and 3 and 4 are hidden.
        int num = 0;
        if (m_EquipData != null)
        {
            num = m_EquipData.StarCount;
        }
        if (m_Item != null)
        {
            num = m_Item.StarCount;
        }
        for (int i = 0; i < Star.childCount; i++)
        {
            Star.GetChild(i).gameObject.SetActive(num > i);
        }
    }

    /// <summary>
    /// Hides the marker first, then shows it only when the item's quality meets the unit's
    /// requirement for its slot and one of three cases holds: the player does not own the unit, the
    /// unit has nothing in that component, or the piece it wears there has a lower GetEquipCombat
    /// value. When the item is itself the worn piece (same Guid), no marker is shown.
    /// </summary>
    private void UpdateCombat()
    {
        if (Combat != null)
        {
            Combat.SetActive(false);
            if (m_Item == null)
            {
                return;
            }
            Tab_ShenShouBase tbl = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(UnitId);
            if (tbl == null)
            {
                return;
            }
            Tab_ShenShouEquipBase tab = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_Item.Id);
            if (tab == null)
            {
                return;
            }
            // tab.Component is used 1-based; a component of 0 or below gets no marker, and one
            // beyond the list throws here.
            if (tab.Component <= 0)
            {
                return;
            }
            // Below the requirement there is no marker; for example, a required quality of 3 and
            // an item quality of 2 return here.
            if ((int)tab.Quality < tbl.EquipQualityList[tab.Component - 1])
            {
                return;
            }
            SMDShenShouUnit vUnit = ShenShouData.GetShenShouUnitById(UnitId);
            if (vUnit == null)
            {
                Combat.SetActive(true);
                return;
            }
            SMDShenShouItem sameComponentEquip = null;
            Tab_ShenShouEquipBase tempEquipTbl = null;
            // The first worn piece with a matching component is the one compared.
            for (int i = 0; i < vUnit.Equipment.Count; i++)
            {
                tempEquipTbl = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vUnit.Equipment[i].Id);
                if (tempEquipTbl != null && tempEquipTbl.Component == tab.Component)
                {
                    sameComponentEquip = vUnit.Equipment[i];
                    break;
                }
            }
            if (sameComponentEquip == null)
            {
                Combat.SetActive(true);
                return;
            }
            if (sameComponentEquip.Guid == m_Item.Guid)
            {
                return;
            }
            if (ShenShouData.GetEquipCombat(sameComponentEquip) < ShenShouData.GetEquipCombat(m_Item))
            {
                Combat.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reuses the child named "QualityEffect" or creates it from the prefab, then clears it so no
    /// earlier effect stays visible. When no prefab is bound, nothing happens and m_QualityEffect
    /// keeps its old value.
    /// </summary>
    public void InitQualityEffect()
    {
        if (QualityEffectPrefab != null)
        {
            Transform ce = rootTransform.Find("QualityEffect");

            if (ce == null)
            {
                GameObject go = NGUITools.AddChild(rootObj, QualityEffectPrefab);
                go.name = "QualityEffect";
                m_QualityEffect = this.CheckAndAddComp<QualityEffect>(go);
                m_QualityEffect.ClearEffect();
            }
            else
            {
                m_QualityEffect = this.CheckAndAddComp<QualityEffect>(ce.gameObject);
                m_QualityEffect.ClearEffect();
            }
        }
    }

    /// <summary>
    /// The level is the item's quality, or 0 when there is no item or the component highlight is
    /// on. Depth Icon + 3 draws the effect above the icon.
    /// </summary>
    private void UpdateQualityEffect()
    {
        if (m_QualityEffect == null)
        {
            InitQualityEffect();
        }
        if (m_QualityEffect != null)
        {
            int vLevel = 0;
            if (m_Item != null && !m_IsSelectComponent)
            {
                Tab_ShenShouEquipBase tab = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_Item.Id);
                if (tab != null)
                {
                    vLevel = (int)tab.Quality;
                }
            }
            m_QualityEffect.SetQualityEffect(vLevel, false, Icon.depth + 3);
        }
    }

    /// <summary>
    /// Registers this control in the pool just as a filled-slot click does, but opens only the item
    /// tip, and only for table rows whose Component is -1; it passes false where OnBtnClick passes
    /// true.
    /// </summary>
    public void NoSMDBtnOnClick()
    {
        if (GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl.SetSelect(false);
        }
        GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem = m_Item;

        if (m_EquipData != null && m_EquipData.Component == -1)
        {
            bool rightSide = true;
            // Converts the slot's position into the first UIRoot's space. A slot right of centre
            // opens the tip to its left: for example, x 120 with a frame width of 80 becomes 80
            // and rightSide becomes false. The tip is also raised by half the frame's height.
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (pos.x > 0f)
            {
                pos.x -= Quality.width / 2f;
                rightSide = false;
            }
            else
            {
                pos.x += Quality.width / 2f;
            }
            pos.y += Quality.height / 2f;
            PopTip.Instance.ToPopShenShouItemTip(pos, rightSide, false);
        }
    }

    public void OnBtnClick()
    {
        if (m_Item == null)
        {
            if (Delegate != null)
            {
                Delegate(CurComponent);
            }
        }
        else
        {
            // The previous control's selection is cleared before this one is stored; this
            // control's own Select flag is not set here.
            if (GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl != null)
            {
                GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl.SetSelect(false);
            }
            GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl = this;
            GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem = m_Item;

            // Component -1 rows open the item tip. Any other item either compares against the
            // unit's worn piece in the same component or opens the equip tip.
            if (m_EquipData != null && m_EquipData.Component == -1)
            {
                bool rightSide = true;
                Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (pos.x > 0f)
                {
                    pos.x -= Quality.width / 2f;
                    rightSide = false;
                }
                else
                {
                    pos.x += Quality.width / 2f;
                }
                pos.y += Quality.height / 2f;
                PopTip.Instance.ToPopShenShouItemTip(pos, rightSide, true);
            }
            else
            {
                SMDShenShouItem vSameEquip = null;
                // A true result always comes with a non-null vSameEquip: the unit wears a
                // different piece (different Guid) in the same component. UI 345 is then opened,
                // and its TipPetEquipCompare receives the worn piece, this item and the unit.
                if (IsEquipSame(out vSameEquip))
                {
                    if (vSameEquip != null)
                    {
                        UIManager.ShowUI(345, delegate (bool bSync, object[] vParam)
                        {
                            GameObject goTip = UIManager.GetUIByUIInfo(345);
                            if (goTip != null)
                            {
                                TipPetEquipCompare curComponent = this.CheckAndAddComp<TipPetEquipCompare>(goTip);
                                curComponent.InitCompare(vSameEquip, m_Item, UnitId);
                            }
                        });
                    }
                }
                else
                {
                    bool rightSide = true;
                    Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                    if (pos.x > 0f)
                    {
                        pos.x -= Quality.width / 2f;
                        rightSide = false;
                    }
                    else
                    {
                        pos.x += Quality.width / 2f;
                    }
                    pos.y += Quality.height / 2f;
                    // No competing piece, so the plain equip tip opens with the button and
                    // equipped flags set through IsShowBtn and IsEquiped.
                    PopTip.Instance.ToPopShenShouEquipTip(pos, rightSide, m_bIsShowBtn, m_bIsEquiped, UnitId);
                }
            }
        }
    }

    /// <summary>
    /// Needs only a table row, so it also works after the table-only SetItem; the stored tip item
    /// may then be null. Buttons and the equipped state are always off in this tip.
    /// </summary>
    public void PreviewBtnOnClick()
    {
        if (m_EquipData != null)
        {
            if (GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl != null)
            {
                GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl.SetSelect(false);
            }
            GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl = this;
            GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem = m_Item;

            bool rightSide = true;
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (pos.x > 0f)
            {
                pos.x -= Quality.width / 2f;
                rightSide = false;
            }
            else
            {
                pos.x += Quality.width / 2f;
            }
            pos.y += Quality.height / 2f;
            PopTip.Instance.ToPopShenShouEquipTip(pos, rightSide, false, false , UnitId);
        }
    }

    /// <summary>
    /// Looks the child up by name on every call instead of using m_QualityEffect; it does nothing
    /// when no such child exists.
    /// </summary>
    public void ClearQualityEffect()
    {
        Transform ce = rootTransform.Find("QualityEffect");

        if (ce != null)
        {
            QualityEffect qe = this.CheckAndAddComp<QualityEffect>(ce.gameObject);
            if (qe != null)
            {
                qe.ClearEffect();
            }
        }
    }

    /// <summary>
    /// Uses the item's StarCount when there is an item, otherwise the table's, and re-applies the
    /// quality frame. It only works once InitQualityEffect has created the "QualityEffect" child.
    /// </summary>
    public void SetQualityEffect()
    {
        Transform ce = rootTransform.Find("QualityEffect");

        if (ce != null)
        {
            QualityEffect qe = this.CheckAndAddComp<QualityEffect>(ce.gameObject);
            if (qe != null)
            {
                if (m_EquipData != null)
                {
                    int nStar = (m_Item == null ? m_EquipData.StarCount : m_Item.StarCount);
                    UIManager.SetItemQualityIcon(Quality, m_EquipData.Quality);
                    qe.SetQualityEffect(m_EquipData.Quality, nStar, Icon.depth + 3);
                }
            }
        }
    }

    public void IsShowBtn(bool bFlag)
    {
        m_bIsShowBtn = bFlag;
    }

    public void IsEquiped(bool bFlag)
    {
        m_bIsEquiped = bFlag;
    }

    /// <summary>
    /// Scans the unit's worn equipment for another piece with the same table Component. m_Item.Id
    /// is read inside the loop, so it needs a non-null item whenever the unit has equipment;
    /// OnBtnClick calls it only in that case. It returns false when the player does not own the
    /// unit.
    /// </summary>
    private bool IsEquipSame(out SMDShenShouItem vSameEquip)
    {
        bool bSame = false;
        vSameEquip = null;

        SMDShenShouUnit vUnit = GameManager.gameManager.PlayerDataPool.ShenShouData.GetShenShouUnitById(UnitId);

        if (vUnit != null)
        {
            List<SMDShenShouItem> vEquip = vUnit.Equipment;

            for (int i = 0; i < vEquip.Count; i++)
            {
                SMDShenShouItem tempUnitEquip = vEquip[i];

                Tab_ShenShouEquipBase tempUnitEquipBase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(tempUnitEquip.Id);

                Tab_ShenShouEquipBase curEquipBase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_Item.Id);
                if (tempUnitEquipBase != null && curEquipBase != null && tempUnitEquipBase.Component == curEquipBase.Component && tempUnitEquip.Guid != m_Item.Guid)
                {
                    vSameEquip = tempUnitEquip;
                    bSame = true;
                    break;
                }
            }
        }

        return bSame;
    }

    /// <summary>
    /// Binds m_QualityEffect to the given object and adds the component if it is missing. No child
    /// named "QualityEffect" is created, so the name-based SetQualityEffect() and
    /// ClearQualityEffect do not find this object.
    /// </summary>
    public void SetQualityEffect(GameObject prfbQualityEffect)
    {
        m_QualityEffect = this.CheckAndAddComp<QualityEffect>(prfbQualityEffect);
    }
}
