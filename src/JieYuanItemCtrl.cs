/*
 * Drives one item slot widget: an id or a server item unit is looked up as a Tab_JieYuanBase row,
 * and from that row and the player's equip data the icon, level label, quality border, quality
 * effect child and "new" badge are refreshed. Both ChangeItem overloads set m_JieYuanData and
 * m_JieYuanItem first, then run the Update steps that read them. Click handlers, bound by the
 * Set...OnClick methods, record this widget and its unit in PlayerDataPool and then open either a
 * tip placed beside the slot or the compare window. A child named "QualityEffect" is found by name
 * throughout and is built from the prefab on first use.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class JieYuanItemCtrl : ComponentBase
{
    public UIAtlas m_Atlas;
    public UISprite m_Icon;
    public UISprite m_Quality;
    public UILabel m_LevelLabel;
    public TweenAlpha m_Better;
    public GameObject m_Select;
    public GameObject m_NewTitle;
    public GameObject m_QualityEffectPrefab;
    /// <summary>
    /// Row resolved from the item id; null together with m_JieYuanItem marks an empty slot.
    /// </summary>
    private Tab_JieYuanBase m_JieYuanData;
    /// <summary>
    /// Server unit for the item; it stays unchanged when ChangeItem is given only an id, so the
    /// equip check and the new badge keep using whatever unit an earlier call stored.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit m_JieYuanItem;
    /// <summary>
    /// When false the quality border is hidden and only the special symbol is drawn.
    /// </summary>
    private bool m_IsBgIcon;
    private bool m_IsSelect;
    /// <summary>
    /// Cached by CheckEquipEd; UpdateLevel shows a level only when this is true.
    /// </summary>
    private bool m_bIsEquiped;
    private QualityEffect m_QualityEffect;
    /// <summary>
    /// Forwarded to the item and equip tips from BtnOnClick to decide whether they show their
    /// buttons.
    /// </summary>
    private bool m_bIsShowBtn;

    public override void Awake()
    {
        // Entries 0, 1, 2, 4, 5 and 6 are read without a null check, so the list must hold at
        // least seven objects; only entry 3 may be null.
        AttributeList comp = GetAttrList();
        if (comp == null) return;
        m_Atlas = comp.m_lstGameObj[0].GetComponent<UIAtlas>();
        m_Icon = comp.m_lstGameObj[1].GetComponent<UISprite>();
        m_Quality = comp.m_lstGameObj[2].GetComponent<UISprite>();
        if (comp.m_lstLabel.Count != 0)
            m_LevelLabel = comp.m_lstLabel[0];
        if (comp.m_lstGameObj[3] != null)
            m_Better = comp.m_lstGameObj[3].GetComponent<TweenAlpha>();
        m_Select = comp.m_lstGameObj[4];
        m_NewTitle = comp.m_lstGameObj[5];
        m_QualityEffectPrefab = comp.m_lstGameObj[6];
    }

    public void ChangeItem(int nItemId, bool bIsBgIcon = true, bool bIsShowBtn = true)
    {
        m_JieYuanData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(nItemId);
        // An unknown id returns here and leaves every visual as it was.
        if (m_JieYuanData == null) return;
        m_IsBgIcon = bIsBgIcon;
        m_bIsShowBtn = bIsShowBtn;
        // Must run before UpdateLevel, which reads m_bIsEquiped.
        CheckEquipEd();
        UpdateIcon();
        UpdateLevel();
        // Creates or finds the effect child and sets m_QualityEffect, which UpdateQuality then
        // calls into.
        InitQualityEffect();
        UpdateQuality();
        SetSelect(false);
        UpdateNewTitle();
    }

    public void ChangeItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vItem,
        bool bIsBgIcon = true,
        bool bIsShowBtn = true)
    {
        // A null unit clears both references, so the Update steps below draw an empty slot; an
        // unknown id returns early and keeps the previous state.
        if (vItem != null)
        {
            m_JieYuanData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vItem.Id);
            if (m_JieYuanData == null) return;
            m_JieYuanItem = vItem;
            m_IsBgIcon = bIsBgIcon;
            m_bIsShowBtn = bIsShowBtn;
        }
        else
        {
            m_JieYuanData = null;
            m_JieYuanItem = null;
        }
        // Runs first so m_QualityEffect is set before UpdateQuality uses it.
        InitQualityEffect();
        CheckEquipEd();
        UpdateIcon();
        UpdateLevel();
        UpdateQuality();
        SetSelect(false);
        UpdateNewTitle();
    }

    public void SetSelect(bool bSelect)
    {
        m_IsSelect = bSelect;
        if (m_Select != null) m_Select.SetActive(m_IsSelect);
    }

    private void UpdateIcon()
    {
        // An empty slot clears the atlas instead of setting a sprite name.
        if (null == m_JieYuanData && null == m_JieYuanItem)
        {
            UIManager.SetAtlas(m_Icon, null);
            return;
        }
        UIManager.SetSprite(m_Icon, m_JieYuanData.Icon, m_Atlas);
    }

    /// <summary>
    /// The shown level is the player's strengthen level for this row's Component, not a value of
    /// the item itself: an equipped item whose component is strengthened to 5 shows "Lv.5", while
    /// 0, an empty strengthen list or an unequipped item all give blank text.
    /// </summary>
    public void UpdateLevel()
    {
        if (m_LevelLabel != null)
        {
            if (m_JieYuanItem == null && m_JieYuanData == null)
            {
                m_LevelLabel.text = string.Empty;
                return;
            }
            if (m_bIsEquiped == true)
            {
                if (GameManager.gameManager.PlayerDataPool.JieYuanData.StrengthenLevel.Count > 0)
                {
                    int nLevel =
                        GameManager.gameManager.PlayerDataPool.JieYuanData.GetJieYuanStrengthenLevel(m_JieYuanData.
                            Component);
                    if (nLevel > 0)
                    {
                        m_LevelLabel.text = "Lv." + nLevel;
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
            else
            {
                m_LevelLabel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// The text set here stays until the next UpdateLevel call.
    /// </summary>
    public void SetLevelLabel(string vStr)
    {
        if (m_LevelLabel != null)
        {
            m_LevelLabel.text = vStr;
        }
    }

    /// <summary>
    /// Equipped means the unit's Guid is found in the player's equip data; a slot without a unit is
    /// never equipped.
    /// </summary>
    private void CheckEquipEd()
    {
        if (m_JieYuanItem == null)
        {
            m_bIsEquiped = false;
            return;
        }
        m_bIsEquiped = GameManager.gameManager.PlayerDataPool
                           .JieYuanData.GetJieYuanItemInEquipByGuid(m_JieYuanItem.Guid) != null;
    }

    /// <summary>
    /// Three cases: an empty slot gets the plain border and no effects; with background on, the
    /// border comes from the row's Quality and SetQualityEffect draws the effect and symbol; with
    /// background off, the border is hidden and only the symbol is drawn.
    /// </summary>
    private void UpdateQuality()
    {
        if (null == m_JieYuanData && null == m_JieYuanItem)
        {
            // Empty slots show this fixed border sprite.
            m_Quality.spriteName = "common_border_0";
            ClearQualityEffect();
            m_QualityEffect.ClearJieYuanSymbol();
            return;
        }
        if (m_IsBgIcon == true)
        {
            m_Quality.enabled = true;
            UIManager.SetItemQualityIcon(m_Quality, m_JieYuanData.Quality);
            SetQualityEffect();
        }
        else
        {
            m_Quality.enabled = false;
            ClearQualityEffect();
            m_QualityEffect.ClearJieYuanSymbol();

            // The child is found again by name rather than through m_QualityEffect.
            Transform qualityEffect = rootTransform.Find("QualityEffect");
            if (qualityEffect != null)
            {
                QualityEffect effect = CheckAndAddComp<QualityEffect>(qualityEffect.gameObject, true);
                if ((effect != null) && (m_JieYuanData != null))
                {
                    // Depth icon + 4 keeps the symbol above the icon.
                    effect.SetJieYuanSymbol(m_JieYuanData.SpecialSymbol, m_Icon.depth + 4);
                }
            }
        }
    }

    /// <summary>
    /// Reuses the child if it already exists, so repeated ChangeItem calls do not add duplicate
    /// children; in both branches the effect and symbol are reset. With no prefab, m_QualityEffect
    /// keeps its previous value.
    /// </summary>
    public void InitQualityEffect()
    {
        if (m_QualityEffectPrefab != null)
        {
            Transform qualityEffect = rootTransform.Find("QualityEffect");
            if (qualityEffect == null)
            {
                // The new child is renamed so later Find("QualityEffect") calls locate it.
                var obj = NGUITools.AddChild(rootObj, m_QualityEffectPrefab, true);
                obj.name = "QualityEffect";
                m_QualityEffect = CheckAndAddComp<QualityEffect>(obj, true);
                m_QualityEffect.ClearEffect();
                m_QualityEffect.ClearJieYuanSymbol();
            }
            else
            {
                m_QualityEffect = CheckAndAddComp<QualityEffect>(qualityEffect.gameObject, true);
                m_QualityEffect.ClearEffect();
                m_QualityEffect.ClearJieYuanSymbol();
            }
        }
    }

    /// <summary>
    /// The effect is cleared on the component found by name, the symbol through the cached
    /// m_QualityEffect; these are the same object once InitQualityEffect has run.
    /// </summary>
    public void ClearQualityEffect()
    {
        Transform qualityEffect = rootTransform.Find("QualityEffect");
        if (qualityEffect != null)
        {
            QualityEffect effect = CheckAndAddComp<QualityEffect>(qualityEffect.gameObject, true);
            if (effect != null)
            {
                effect.ClearEffect();
                m_QualityEffect.ClearJieYuanSymbol();
            }
        }
    }

    /// <summary>
    /// Depths icon + 3 for the quality effect and icon + 4 for the symbol stack both above the
    /// icon, with the symbol on top.
    /// </summary>
    public void SetQualityEffect()
    {
        Transform qualityEffect = rootTransform.Find("QualityEffect");
        if (qualityEffect != null)
        {
            QualityEffect effect = CheckAndAddComp<QualityEffect>(qualityEffect.gameObject, true);
            if ((effect != null) && (m_JieYuanData != null))
            {
                UIManager.SetItemQualityIcon(m_Quality, m_JieYuanData.Quality);
                effect.SetQualityEffect(m_JieYuanData.Quality, 0, m_Icon.depth + 3);
                effect.SetJieYuanSymbol(m_JieYuanData.SpecialSymbol, m_Icon.depth + 4);
            }
        }
    }

    /// <summary>
    /// The badge follows the unit's IsNew flag; a slot without a unit hides it. Its first child is
    /// restyled on each call, and its TweenScale is added once and then reused.
    /// </summary>
    public void UpdateNewTitle()
    {
        if (m_NewTitle != null)
        {
            if (m_JieYuanItem != null)
            {
                m_NewTitle.SetActive(m_JieYuanItem.IsNew);
                // Both checks guard GetChild, which needs at least one child.
                if ((m_NewTitle.transform.childCount > 0) && (m_NewTitle.transform.GetChild(0) != null))
                {
                    var newTitleBg = m_NewTitle.transform.GetChild(0).GetComponent<UISprite>();
                    newTitleBg.spriteName = "JieYuanSymbol_03";
                    newTitleBg.transform.localPosition = new Vector3(8, 0, 0);
                    newTitleBg.type = UIBasicSprite.Type.Simple;
                    newTitleBg.MakePixelPerfect();

                    var tween = newTitleBg.GetComponent<TweenScale>();
                    if (tween == null) tween = newTitleBg.gameObject.AddComponent<TweenScale>();
                    if (tween)
                    {
                        // Scales between full size and 0.8 in a 3-second loop that ignores time
                        // scale; the curve below shapes progress within each loop.
                        tween.from = Vector3.one;
                        tween.to = Vector3.one * 0.8f;
                        tween.updateTable = false;
                        tween.duration = 3;
                        tween.style = UITweener.Style.Loop;
                        tween.delay = 0;
                        tween.ignoreTimeScale = true;
                        tween.animationCurve = new AnimationCurve(new[]
                        {
                            new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.0575f, 1.0f, 1.000017f, 1.000017f),
                            new Keyframe(0.115f, 0.0f, 0.3916025f, 0.3916025f), new Keyframe(0.1725f, 1.0f, 0.7933006f, 0.7933006f),
                            new Keyframe(0.23f, 0f, -0.0974769f, float.PositiveInfinity), new Keyframe(1.047363f, 0.0375061f, 1.0f, 1.0f)
                        });
                    }
                }
            }
            else
            {
                m_NewTitle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows or hides the badge directly, without reading IsNew.
    /// </summary>
    public void ShowNewTitle(bool bIsShow = true)
    {
        if (m_NewTitle != null)
        {
            m_NewTitle.SetActive(bIsShow);
        }
    }

    /// <summary>
    /// Needs a loaded row; on an empty slot m_JieYuanData is null and this throws a
    /// NullReferenceException.
    /// </summary>
    public int GetJieYuanBaseId()
    {
        return m_JieYuanData.ID;
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit GetJieYuanItem()
    {
        return m_JieYuanItem;
    }

    /// <summary>
    /// The click sound plays even for an empty slot, since it runs before the null check.
    /// </summary>
    public void NoneBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (null == m_JieYuanData) return;
        // Deselects the previously recorded widget before this one replaces it.
        if (GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl != null)
            GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl.SetSelect(false);
        GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipJieYuanItem = m_JieYuanItem;

        bool bIsLeft = true;
        // The slot position is turned into UIRoot local space; a slot right of centre (x > 0)
        // moves its anchor left by half the border width and sets bIsLeft to false. Example: x =
        // 200, width 80 gives x = 160; height 80 adds 40 to y.
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        if (pos.x > 0)
        {
            pos.x = pos.x - (m_Quality.width / 2f);
            bIsLeft = false;
        }
        else
        {
            pos.x = pos.x + (m_Quality.width / 2f);
        }
        pos.y += (m_Quality.height / 2f);

        // The last argument is false here, so this tip gets false whatever m_bIsShowBtn holds.
        PopTip.Instance.ToPopJieYuanEquipTip(m_JieYuanData.ID, pos, bIsLeft, false);
    }

    /// <summary>
    /// Unlike the other handlers this one neither deselects the previous widget nor sets
    /// TipJieYuanItem; it passes the unit straight to the auction tip.
    /// </summary>
    public void AuctionBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (null == m_JieYuanData) return;
        GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl = this;
        PopTip.Instance.ToPopAuctionItemTip(m_JieYuanItem, EAuctionItemType.EAIT_JIEYUAN);
    }

    /// <summary>
    /// Same flow as BtnOnClick's equip branch, but the compare window and the tip both get false
    /// for their last argument.
    /// </summary>
    public void BtnOnClickByAuction()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (null == m_JieYuanData) return;
        if (GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl != null)
            GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl.SetSelect(false);
        GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipJieYuanItem = m_JieYuanItem;
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vSameEquip;
        if (IsEquipSame(out vSameEquip))
        {
            if (vSameEquip != null)
            {
                // The callback runs once the compare UI is shown and reads m_JieYuanItem at that
                // moment.
                UIManager.ShowUI((int)UIInfo.TipJieYuanEquipCompare, ((bool bSync, object[] vParam) =>
                {
                    var uiObj = UIManager.GetUIByUIInfo((int)UIInfo.TipJieYuanEquipCompare);
                    if (uiObj != null)
                    {
                        TipJieYuanEquipCompare showComponent = CheckAndAddComp<TipJieYuanEquipCompare>(uiObj, true);
                        showComponent.InitCompare(vSameEquip, m_JieYuanItem, false);
                    }
                }));
            }
        }
        else
        {
            bool bIsLeft = true;
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (pos.x > 0)
            {
                pos.x = pos.x - (m_Quality.width / 2f);
                bIsLeft = false;
            }
            else
            {
                pos.x = pos.x + (m_Quality.width / 2f);
            }
            pos.y += (m_Quality.height / 2f);

            PopTip.Instance.ToPopJieYuanEquipTip(m_JieYuanData.ID, pos, bIsLeft, false);
        }
    }

    public void BtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if (null == m_JieYuanData) return;
        if (GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl != null)
            GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl.SetSelect(false);
        GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipJieYuanItem = m_JieYuanItem;
        // Component 0 rows go to the item tip; other rows take the equip path, comparing first
        // when another equipped unit shares the component.
        if (m_JieYuanData.Component == 0)
        {
            bool bIsLeft = true;
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (pos.x > 0)
            {
                pos.x = pos.x - (m_Quality.width / 2f);
                bIsLeft = false;
            }
            else
            {
                pos.x = pos.x + (m_Quality.width / 2f);
            }
            pos.y += (m_Quality.height / 2f);

            PopTip.Instance.ToPopJieYuanItemTip(m_JieYuanData.ID, pos, bIsLeft, m_bIsShowBtn);
        }
        else
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vSameEquip;
            if (IsEquipSame(out vSameEquip))
            {
                if (vSameEquip != null)
                {
                    UIManager.ShowUI((int)UIInfo.TipJieYuanEquipCompare, ((bool bSync, object[] vParam) =>
                    {
                        var uiObj = UIManager.GetUIByUIInfo((int)UIInfo.TipJieYuanEquipCompare);
                        if (uiObj != null)
                        {
                            TipJieYuanEquipCompare showComponent = CheckAndAddComp<TipJieYuanEquipCompare>(uiObj, true);
                            // Unlike the auction path, the compare window gets true for its last
                            // argument.
                            showComponent.InitCompare(vSameEquip, m_JieYuanItem, true);
                        }
                    }));
                }
            }
            else
            {
                bool bIsLeft = true;
                Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (pos.x > 0)
                {
                    pos.x = pos.x - (m_Quality.width / 2f);
                    bIsLeft = false;
                }
                else
                {
                    pos.x = pos.x + (m_Quality.width / 2f);
                }
                pos.y += (m_Quality.height / 2f);

                PopTip.Instance.ToPopJieYuanEquipTip(m_JieYuanData.ID, pos, bIsLeft, m_bIsShowBtn);
            }
        }
    }

    /// <summary>
    /// Scans the player's equip list for the first unit whose row has the same Component but a
    /// different Guid, so the item never compares against itself when it is already equipped. Units
    /// whose id has no row are skipped, and a slot without a unit or row always returns false.
    /// </summary>
    private bool IsEquipSame(out GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vSameEquip)
    {
        bool bIsSame = false;
        vSameEquip = null;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> _jieyuanEquipList =
            GameManager.gameManager.PlayerDataPool.JieYuanData.EquipList;

        for (int i = 0; i < _jieyuanEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit _item = _jieyuanEquipList[i];
            Tab_JieYuanBase jieYuanData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(_item.Id);
            if ((jieYuanData != null) && (m_JieYuanData != null) && (m_JieYuanItem != null))
            {
                if ((jieYuanData.Component == m_JieYuanData.Component) && (m_JieYuanItem.Guid != _item.Guid))
                {
                    vSameEquip = _item;
                    bIsSame = true;
                    break;
                }
            }
        }

        return bIsSame;
    }

    /// <summary>
    /// Showing the highlight clears the quality effect; hiding it does not bring the effect back,
    /// which stays cleared until SetQualityEffect or UpdateQuality runs again.
    /// </summary>
    public void ShowBetterEffect(bool bShow)
    {
        if (m_Better != null)
        {
            m_Better.gameObject.SetActive(bShow);
            if (bShow == true)
            {
                Transform qualityEffect = rootTransform.Find("QualityEffect");
                if (qualityEffect != null)
                {
                    QualityEffect effect = CheckAndAddComp<QualityEffect>(qualityEffect.gameObject, true);
                    if (effect != null) effect.ClearEffect();
                }

                // Playing and then resetting sends the alpha tween back to its first frame.
                m_Better.PlayForward();
                m_Better.ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// The button comes from vCtrl's root, but the handler is bound to this instance; Clear drops
    /// any earlier handler, so one click mode is active at a time.
    /// </summary>
    public void SetBtnOnClick(JieYuanItemCtrl vCtrl)
    {
        var button = vCtrl.rootObj.GetComponent<UIButton>();
        button.onClick.Clear();
        button.onClick.Add(new EventDelegate(BtnOnClick));
    }

    /// <summary>
    /// Binds NoneBtnOnClick, whose tip gets false for its last argument.
    /// </summary>
    public void SetNoneBtnOnClick(JieYuanItemCtrl vCtrl)
    {
        var button = vCtrl.rootObj.GetComponent<UIButton>();
        button.onClick.Clear();
        button.onClick.Add(new EventDelegate(NoneBtnOnClick));
    }

    /// <summary>
    /// Binds AuctionBtnOnClick, which opens the auction tip for this widget's unit.
    /// </summary>
    public void SetAunctionBtnOnClick(JieYuanItemCtrl vCtrl)
    {
        var button = vCtrl.rootObj.GetComponent<UIButton>();
        button.onClick.Clear();
        button.onClick.Add(new EventDelegate(AuctionBtnOnClick));
    }

    /// <summary>
    /// Binds BtnOnClickByAuction in place of any earlier handler on vCtrl's button.
    /// </summary>
    public void SetBtnOnClickByAunction(JieYuanItemCtrl vCtrl)
    {
        var button = vCtrl.rootObj.GetComponent<UIButton>();
        button.onClick.Clear();
        button.onClick.Add(new EventDelegate(BtnOnClickByAuction));
    }
}
