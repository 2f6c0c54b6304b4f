/*
 * Runs an upgrade panel for the entries of Tab_GodWeaponBase. It builds a tag list, shows a 3D
 * preview rendered into a texture, and lists each entry's consumable items, passive skills and
 * level attributes; a button sends a level-up request over the network. Awake binds the widgets
 * and subscribes to the UI enable/disable events, and HandleOnEnable then subscribes the panel
 * events. A GodEngineryPanelOpen event drives UpdatePanel, which sets nNowId, vGodWeaponBase and
 * the exp fields. OnClickLevel saves the level and exp before it sends, so that when UpdatePanel
 * later runs with IsMark true, Update can animate the bar from fOld toward fNow each frame,
 * wrapping through level-ups. Level rows are looked up by (nNowId + 1) * 10000 + level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;
using Games.Item;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.LogicObj;
using Games;

public partial class GodEngineryPanel : ComponentBase
{
    /// <summary>
    /// Group name of the combat-power effect. Awake creates it, and HandleOnDisable removes it by
    /// this group name.
    /// </summary>
    private const string EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";

    /// <summary>
    /// Table row of the current selection. It stays null until UpdatePanel finds a row, and Update
    /// returns early while it is null.
    /// </summary>
    private Tab_GodWeaponBase vGodWeaponBase;
    /// <summary>
    /// Zero-based index into GodEngineryLvl and GodEngineryExp; the matching Tab_GodWeaponBase row
    /// ID is this value plus one.
    /// </summary>
    private int nNowId;
    /// <summary>
    /// Index into vGodWeaponBase.ItemIDList of the selected consumable slot. It is also sent as
    /// Quality in the level-up request.
    /// </summary>
    private int nQuality;
    private const string ItemRedColor = "[FF0A0AFF]";
    private const string ItemNumColor = "[FFFFFFFF]";
    private const string BlueColor = "[399FF6FF]";
    private const string GrayColor = "[C4C4C4FF]";
    /// <summary>
    /// Set once UpdateLeftList has found a tag to auto-click, so later matching rows do not replace
    /// it.
    /// </summary>
    private bool vIsFirst;
    /// <summary>
    /// Exp saved by OnClickLevel before a request; Update compares it with nNowExp to notice that
    /// new exp has arrived.
    /// </summary>
    private int nOldExp;
    private int nNowExp;
    /// <summary>
    /// Exp needed by the current level row; OnClickLevel divides by it to get the starting fraction
    /// of the bar.
    /// </summary>
    private int nMaxExp;
    /// <summary>
    /// Fraction the bar shows now; Update moves it toward fNow each frame and resets it to 0 when
    /// it wraps.
    /// </summary>
    private float fOld;
    private float fNow;
    /// <summary>
    /// Skill slot index parsed from the clicked object's name, forwarded with NotifyEngrySkill.
    /// </summary>
    private int nNowSkill;
    /// <summary>
    /// True while the bar animation for a sent request is running. UpdatePanel copies it from
    /// IsMark, and Update clears it once fOld catches up with fNow at an unchanged level.
    /// </summary>
    private bool IsUpdateExp;
    /// <summary>
    /// Level saved by OnClickLevel and reset on a fresh selection. Update uses it to pick the row
    /// and to notice a level change.
    /// </summary>
    private int nOldLevel;
    private const string RedColor = "[FF0A0AFF]";
    private const string YellowColor = "[399FF6FF]";
    private const string Quality_1 = "[00C200FF]";
    private const string Quality_2 = "[399FF6FF]";
    private const string Quality_3 = "[C042DCFF]";
    private const string Quality_4 = "[FFBD00FF]";
    private const string Quality_5 = "[FF0A0AFF]";
    private const string Quality_6 = "[FF7800FF]";
    /// <summary>
    /// nQuality saved at request time; Update reads it to choose the bar speed.
    /// </summary>
    private int nOldQuality;

    #region Awake
    /// <summary>
    /// Binds widgets before creating the effect, because CreateEffect needs m_CombatEffectRoot and
    /// HandleOnEnable uses m_Effect and m_Grid. It then calls HandleOnEnable with its own root
    /// name, so setup runs at once, as if the enable event had fired.
    /// </summary>
    public override void Awake()
    {
        SetAttributes();
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", m_CombatEffectRoot,
                        0, EFFECT_NAME_ZhanDouli);
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableUI, HandleOnDisable);
    }

    /// <summary>
    /// Fills fields from the attribute list by fixed position, 0 to 24, so the prefab's list must
    /// keep this order. It then wires the click handlers.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attr = GetAttrList();
        m_SkillList = attr.m_lstGameObj[0];
        m_ItemList = attr.m_lstGameObj[1];
        m_BigIconLock = attr.m_lstGameObj[2];
        m_TexFakeObj = attr.m_lstGameObj[3].GetComponent<UITexture>();
        m_ScrollView = attr.m_lstGameObj[4].GetComponent<UIScrollView>();
        m_Grid = attr.m_lstGameObj[5].GetComponent<UIGrid>();
        m_IsSealExp = attr.m_lstGameObj[6];
        m_ActiveSealExp = attr.m_lstGameObj[7];
        m_IsSealAttr = attr.m_lstGameObj[8];
        m_NoSealAttr = attr.m_lstGameObj[9];
        m_Tips1 = attr.m_lstGameObj[10].GetComponent<UILabel>();
        m_Tips2 = attr.m_lstGameObj[11].GetComponent<UILabel>();
        m_UseItemLabel = attr.m_lstGameObj[12].GetComponent<UILabel>();
        m_GodEngineryTag = attr.m_lstGameObj[13];
        m_MaxSprite = attr.m_lstGameObj[14];
        m_Btn = attr.m_lstGameObj[15];
        m_RedPoint = attr.m_lstGameObj[16];
        m_SuccessEffect = attr.m_lstGameObj[17];
        m_ExpEffect = attr.m_lstGameObj[18];
        ExpEffectChild = attr.m_lstGameObj[19];
        m_Effect = attr.m_lstGameObj[20];
        m_PowerLabel = attr.m_lstGameObj[21].GetComponent<UILabel>();
        m_Button1 = attr.m_lstGameObj[22];
        m_Button2 = attr.m_lstGameObj[23];
        m_CombatEffectRoot = attr.m_lstGameObj[24];

        // Skill children are looked up by the names "0", "1", … up to childCount - 1. A missing
        // name makes Find return null and the line throw.
        for (int i = 0; i < m_SkillList.transform.childCount; i++)
        {
            UIEventListener.Get(m_SkillList.transform.Find(i.ToString()).gameObject.gameObject).onClick = OnClickSkill;
        }

        UIEventListener.Get(m_Btn.gameObject).onClick = OnClickLevel;
        // Button1 starts auto-levelling and Button2 stops it; OnClickAutoLevel and
        // OnClickAutoCanel swap which one is visible.
        m_Button1.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickAutoLevel));
        m_Button2.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickAutoCanel));
    }
    #endregion

    #region 初始化
    /// <summary>
    /// Acts only when the event names this panel's root. Each registration here has a matching
    /// removal in HandleOnDisable, which stops handlers from stacking across enable cycles.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.GodEngineryPanelOpen, UpdatePanel);
        CEventManager.Instance.RegisterEvent(EEventType.ItemsChanged, UpdateItem);
        CEventManager.Instance.RegisterEvent(EEventType.PlayGodEngineryEffect, PlayEffect);
        CEventManager.Instance.RegisterEvent(EEventType.GodEngineryShader, ChangeShader);
        CEventManager.Instance.RegisterEvent(EEventType.ClickRecharge, OnClickAutoCanel);
        // Clears old children before creating the background effect again, so repeated enables
        // leave just one instance.
        NGUITools.DestroyChildren(m_Effect.transform);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jiemianfazhen_01", m_Effect,
                    0, "BG_FirstEffect");
        UpdateLeftList();
        // ExpEffectChild is instantiated only the first time; later enables find the child already
        // there.
        if (m_ExpEffect.transform.childCount == 0)
        {
            NGUITools.AddChild(m_ExpEffect, ExpEffectChild);
        }
    }

    /// <summary>
    /// Reverses HandleOnEnable for this panel's root and also removes the combat-power effect
    /// group.
    /// </summary>
    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.GodEngineryPanelOpen, UpdatePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ItemsChanged, UpdateItem);
        CEventManager.Instance.UnRegisterEvent(EEventType.PlayGodEngineryEffect, PlayEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.GodEngineryShader, ChangeShader);
        CEventManager.Instance.UnRegisterEvent(EEventType.ClickRecharge, OnClickAutoCanel);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);
    }

    /// <summary>
    /// Rebuilds one tag per table row, in dictionary order, and gives each Init(ID - 1). If
    /// CurGodEngineryId is -1 the first tag is the candidate; otherwise the tag whose row ID equals
    /// it. For example, CurGodEngineryId 3 picks the tag initialised with index 2. In the -1 case,
    /// a later scan replaces that choice with the first row holding 10 or more of any listed item.
    /// The chosen tag is clicked, and CurGodEngineryId is reset to -1 so the next rebuild does not
    /// reuse it.
    /// </summary>
    public void UpdateLeftList()
    {
        vIsFirst = false;
        NGUITools.DestroyChildren(m_Grid.transform);
        Dictionary<int, Tab_GodWeaponBase> vData = DataInstance<Tab_GodWeaponBase>.Instance.GetData();
        if (vData != null && vData.Count > 0)
        {
            GodEngineryTag vTag = null;
            foreach (Tab_GodWeaponBase vValue in vData.Values)
            {
                GameObject vEngeryTag = NGUITools.AddChild(m_Grid.gameObject, m_GodEngineryTag);
                GodEngineryTag vItem = this.CheckAndAddComp<GodEngineryTag>(vEngeryTag);
                vItem.Init(vValue.ID - 1);
                if (!vIsFirst)
                {
                    if (GameManager.gameManager.PlayerDataPool.CurGodEngineryId == -1 || GameManager.gameManager.PlayerDataPool.CurGodEngineryId == vValue.ID)
                    {
                        vIsFirst = true;
                        vTag = vItem;
                    }
                }
            }

            if (GameManager.gameManager.PlayerDataPool.CurGodEngineryId == -1)
            {
                for (int i = 0; i < m_Grid.transform.childCount; i++)
                {
                    // Child i is matched to row ID i + 1, so this scan expects the rows to be
                    // numbered from 1 in the same order as the grid children.
                    Tab_GodWeaponBase vGodWeaponBase = DataInstance<Tab_GodWeaponBase>.Instance.GetDataById(i + 1);
                    if (vGodWeaponBase != null)
                    {
                        int j = 0;
                        // The loop leaves j equal to the list count when no item reaches 10; any
                        // smaller j means a slot qualified.
                        for (j = 0; j < vGodWeaponBase.ItemIDList.Count; j++)
                        {
                            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vGodWeaponBase.ItemIDList[j]) >= 10)
                            {
                                break;
                            }
                        }

                        if (j != vGodWeaponBase.ItemIDList.Count)
                        {
                            vTag = this.CheckAndAddComp<GodEngineryTag>(m_Grid.GetChild(i).gameObject);
                            break;
                        }
                    }
                }
            }

            if (vTag != null)
            {
                vTag.OnClickTag();
                GameManager.gameManager.PlayerDataPool.CurGodEngineryId = -1;
            }
        }

        // Lays out the newly added children in the grid.
        m_Grid.Reposition();
    }

    /// <summary>
    /// Runs each frame. It shades the preview model and then drives the exp bar animation. The
    /// model is the child named by FakeobjID under "TransformOff"; the method returns quietly when
    /// that child, the selection or the "Model" node is missing.
    /// </summary>
    public override void Update()
    {
        Transform vTransformRoot = GameManager.gameManager.ActiveScene.FakeObjRoot.transform
            .Find(@"TransformOff");
        if (vTransformRoot == null) return;
        if (vGodWeaponBase == null)
            return;
        if (vTransformRoot.Find(vGodWeaponBase.FakeobjID.ToString()) == null)
            return;
        GameObject vFakeObj = vTransformRoot.transform.Find(vGodWeaponBase.FakeobjID.ToString()).gameObject;
        // At level 0 the model is drawn gray and Bone001 is hidden; otherwise the gray effect is
        // switched off and Bone001 is shown.
        if (vFakeObj != null && GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId] == 0)
        {
            Transform vModel = vFakeObj.transform.Find(@"Model");
            if (vModel == null) return;
            SkinnedMeshRenderer[] vSkinnedMeshRenderer = vModel.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            Tab_GodWeaponLevel vData =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId]);
            // Integer percentage of exp toward the level-0 row, e.g. 30 * 100 / 120 = 25, which
            // gives _GrayPow 0.25.
            int vNum = GameManager.gameManager.PlayerDataPool.GodEngineryExp[nNowId] * 100 / vData.Exp;
            for (int i = 0; i < vSkinnedMeshRenderer.Length; i++)
            {
                vSkinnedMeshRenderer[i].material.SetFloat(@"_GrayRange", 1);
                vSkinnedMeshRenderer[i].material.SetFloat(@"_GrayPow", (float)vNum / 100.0f);
            }

            vFakeObj.transform.Find(@"Model/Bone001").gameObject.SetActive(false);
        }
        else if (vFakeObj != null)
        {
            Transform vModel = vFakeObj.transform.Find(@"Model");
            if (vModel == null) return;
            SkinnedMeshRenderer[] vSkinnedMeshRenderer = vModel.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0; i < vSkinnedMeshRenderer.Length; i++)
            {
                vSkinnedMeshRenderer[i].material.SetFloat(@"_GrayRange", 0);
                vSkinnedMeshRenderer[i].material.SetFloat(@"_GrayPow", 1);
            }

            vFakeObj.transform.Find(@"Model/Bone001").gameObject.SetActive(true);
        }

        // The animation runs only for levels 1 to 599 and only while a request is pending. Rows
        // are taken for nOldLevel, not the live level, so the bar finishes the old level first.
        if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] > 0 && GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] < 600 &&
             IsUpdateExp)
        {
            Tab_GodWeaponLevel vDataNow =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + nOldLevel);
            Tab_GodWeaponLevel vDataNext =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + nOldLevel + 1);
            vFakeObj.transform.Find(@"Model/Bone001").gameObject.SetActive(true);

            // New exp has arrived, so the target becomes nNowExp over the old row's Exp. If that
            // fraction is below fOld, or the level has changed, the target is set to a full bar
            // first. For example, fOld 0.8 and the new level's 20/100 exp gives fNow 0.2 < 0.8, so
            // fNow becomes 1.
            if (nOldExp != nNowExp)
            {
                fNow = (float)nNowExp / vDataNow.Exp;
                nOldExp = nNowExp;
                if (fOld > fNow || nOldLevel != GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId])
                {
                    fNow = 1;
                }
            }

            if (fOld < fNow)
            {
                float fValue = 0;

                switch (nOldQuality)
                {
                    case 0:
                        fValue = 1;
                        break;

                    case 1:
                        fValue = 1;
                        break;

                    case 2:
                        fValue = 1;
                        break;
                }
                // Each case gives fValue 1, so the bar fills at one full bar per second of real
                // frame time.
                fOld += Time.deltaTime * fValue;
                // Snaps to the target and ends the animation only when the level is unchanged.
                // After a level change the bar keeps going to 1 so it can wrap.
                if (fOld >= fNow && nOldLevel == GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId])
                {
                    fOld = fNow;
                    IsUpdateExp = false;
                }
            }

            // A full bar means a level boundary was crossed. It plays the level-up effect, adopts
            // the live level and restarts the bar from 0. vDataNow is still the old row this
            // frame; the next frame looks it up again with the updated nOldLevel.
            if (fOld >= 1 && IsUpdateExp)
            {
                PlayLevelUpEffect();
                if (nOldLevel >= GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId])
                {
                    fNow = (float)nNowExp / vDataNow.Exp;
                }
                else
                {
                    nOldLevel = GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId];
                    fNow = (float)nNowExp / vDataNow.Exp;
                }

                fOld = 0;
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jindutiao_02", m_ActiveSealExp,
                            0, "BG_FirstEffect", 3000);
            }

            if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] == 0)
            {
                if (vDataNow == null || vDataNext == null)
                {
                    return;
                }

                for (int i = 0; i < vDataNow.AttrIDList.Count; i++)
                {
                    GameObject vAttrPanel = m_IsSealAttr.transform.Find(@"AttrLabel/" + i.ToString()).gameObject;
                    if (vDataNow.AttrIDList[i] == -1)
                    {
                        vAttrPanel.SetActive(false);
                    }
                    else
                    {
                        string vNextValue = UIManager.GetAttrValueTxt(vDataNext.AttrValueList[i], (EPropertyType)vDataNext.AttrIDList[i], 0);
                        vAttrPanel.SetActive(true);
                        string vAttrName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                        SetAttrInfo(vAttrPanel, vAttrName, "", "+" + vNextValue, false, true);
                    }
                }
            }
            else if (nOldLevel < 600)
            {
                if (vDataNow == null || vDataNext == null)
                {
                    return;
                }

                for (int i = 0; i < vDataNow.AttrIDList.Count; i++)
                {
                    GameObject vAttrPanel = m_NoSealAttr.transform.Find(@"AttrLabel/" + i.ToString()).gameObject;
                    if (vDataNow.AttrIDList[i] == -1)
                    {
                        vAttrPanel.SetActive(false);
                    }
                    else
                    {
                        vAttrPanel.SetActive(true);
                        if (vDataNext.AttrValueList[i] == vDataNow.AttrValueList[i])
                        {
                            string vAttrName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                            string vNextValue = UIManager.GetAttrValueTxt(vDataNext.AttrValueList[i], (EPropertyType)vDataNext.AttrIDList[i], 0);
                            SetAttrInfo(vAttrPanel, vAttrName, vNextValue, "", true, false);
                        }
                        else
                        {
                            string vAttrName = DataInstance<Tab_StrDictionary>.
                                Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                            string vOldValue = UIManager.GetAttrValueTxt(vDataNow.AttrValueList[i], (EPropertyType)vDataNow.AttrIDList[i], 0);
                            string vNextValue = UIManager.GetAttrValueTxt(vDataNext.AttrValueList[i], (EPropertyType)vDataNext.AttrIDList[i], 0);
                            SetAttrInfo(vAttrPanel, vAttrName, vOldValue, "+" + vNextValue, true, true, true);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < vDataNow.AttrIDList.Count; i++)
                {
                    GameObject vAttrPanel = m_NoSealAttr.transform.Find(@"AttrLabel/" + i.ToString()).gameObject;
                    if (vDataNow.AttrIDList[i] == -1)
                    {
                        vAttrPanel.SetActive(false);
                    }
                    else
                    {
                        vAttrPanel.SetActive(true);
                        string vAttrName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                        string vOldValue = UIManager.GetAttrValueTxt(vDataNow.AttrValueList[i], (EPropertyType)vDataNow.AttrIDList[i], 0);
                        SetAttrInfo(vAttrPanel, vAttrName, vOldValue, "", true, false, true);
                    }
                }
            }

            // Shows the animated exp, not the live one, e.g. fOld 0.5 with Exp 120 gives "60/120"
            // after truncation.
            UILabel vLv = m_ActiveSealExp.transform.Find(@"ExpInfo/ExpLabel").GetComponent<UILabel>();
            vLv.text = ((int)(fOld * vDataNow.Exp)).ToString() + @"/" + vDataNow.Exp;
            m_ActiveSealExp.transform.Find(@"ExpInfo").GetComponent<UIProgressBar>().value = fOld;
            m_PowerLabel.text = GetPower(vDataNow.ID).ToString();
        }
        else if (!IsUpdateExp)
        {
            Tab_GodWeaponLevel vDataNow =
                      DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + nOldLevel);
            m_ActiveSealExp.transform.Find(@"ExpInfo/ExpLabel").GetComponent<UILabel>().text =
                       nNowExp.ToString() + @"/" + vDataNow.Exp;
            m_PowerLabel.text = GetPower(vDataNow.ID).ToString();
            SetExpEffect(nNowExp);
        }

        if (m_BigIcon != null)
        {
            m_BigIcon.Update();
        }
    }

    /// <summary>
    /// Hides the preview fake object; Dispose also calls this.
    /// </summary>
    public void OnDestroy()
    {
        if (m_BigIcon != null)
        {
            m_BigIcon.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Sums Ratio × value for each attribute of a level row; attributes with no Tab_AttrPowerBase
    /// row add nothing. An ID ending in 0000 (level 0) uses the level-1 row instead, e.g. 20000
    /// becomes 20001. A missing row gives 0. Convert.ToInt32 rounds half to even, e.g. 12.5 becomes
    /// 12.
    /// </summary>
    public int GetPower(int nId)
    {
        float vFval = 0.0f;
        if (nId % 10000 == 0)
        {
            nId += 1;
        }

        Tab_GodWeaponLevel vGodWeaponLevel = DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById(nId);
        if (vGodWeaponLevel == null)
            return 0;

        for (int i = 0; i < vGodWeaponLevel.AttrIDList.Count; i++)
        {
            Tab_AttrPowerBase vAttr = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(vGodWeaponLevel.AttrIDList[i]);
            if (vAttr != null)
            {
                vFval += vAttr.Ratio * vGodWeaponLevel.AttrValueList[i];
            }
        }

        return System.Convert.ToInt32(vFval);
    }

    /// <summary>
    /// Handles PlayGodEngineryEffect. When the request started at level 0 and the level has since
    /// changed, the unlock effect plays. The item effect then plays on every slot whose Select
    /// marker is on.
    /// </summary>
    void PlayEffect()
    {
        if (nOldLevel == 0)
        {
            if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] != nOldLevel)
            {
                PlayActiveEffect();
            }
        }

        for (int i = 0; i < m_ItemList.transform.childCount; i++)
        {
            if (m_ItemList.transform.Find((i.ToString()) + @"/ItemCtrl/Select").gameObject.activeSelf)
            {
                PlayItemEffect(i);
            }
        }
    }

    /// <summary>
    /// IsMark false is a fresh selection: it rebuilds the preview, binds the render texture and
    /// resets nOldLevel. IsMark true is a refresh after a request, and it starts the animation in
    /// Update. The UI then takes one of three states by level: 0 is sealed, 1 to 599 is active, 600
    /// and above is top.
    /// </summary>
    void UpdatePanel(int Id, bool IsMark)
    {
        // Ignores a refresh for an index that is not shown, so the panel does not switch entries
        // by itself.
        if (IsMark && Id != nNowId)
        {
            return;
        }

        IsUpdateExp = IsMark;
        nNowId = Id;
        vGodWeaponBase = DataInstance<Tab_GodWeaponBase>.Instance.GetDataById(nNowId + 1);
        if (vGodWeaponBase == null)
            return;

        if (!IsMark)
        {
            if (m_BigIcon == null)
            {
                m_BigIcon = new Games.FakeObject.FakeObject();
            }
            m_BigIcon.initFakeObject(vGodWeaponBase.FakeobjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
                GameDefine_Globe.EFakeObjType.Other, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.WeaponCmp);
            m_BigIcon.HideWeapons();

            m_TexFakeObj.mainTexture =
                GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

            // Reset only on a fresh selection. On a refresh it keeps the level saved by
            // OnClickLevel, which is how Update notices a level-up.
            nOldLevel = GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId];
        }
        m_TexFakeObj.gameObject.SetActive(true);


        // Highlights the tag at child position Id, which assumes grid order matches the zero-based
        // index.
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            if (i == Id)
            {
                this.CheckAndAddComp<GodEngineryTag>(m_Grid.GetChild(i).gameObject).SetActive();
            }
            else
            {
                this.CheckAndAddComp<GodEngineryTag>(m_Grid.GetChild(i).gameObject).SetUnActive();
            }
        }

        if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] == 0)
        {
            m_BigIconLock.SetActive(true);
            m_IsSealExp.SetActive(true);
            m_ActiveSealExp.SetActive(false);
            m_IsSealAttr.SetActive(true);
            m_NoSealAttr.SetActive(false);
            // For example, nNowId 1 at level 0 reads row 20000, and 20001 for the next level.
            Tab_GodWeaponLevel vDataNow =
                 DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId]);
            Tab_GodWeaponLevel vDataNext =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId] + 1);
            if (vDataNow == null || vDataNext == null)
            {
                return;
            }

            for (int i = 0; i < vDataNow.AttrIDList.Count; i++)
            {
                GameObject vAttrPanel = m_IsSealAttr.transform.Find(@"AttrLabel/" + i.ToString()).gameObject;
                if (vDataNow.AttrIDList[i] == -1)
                {
                    vAttrPanel.SetActive(false);
                }
                else
                {
                    string vNextValue = UIManager.GetAttrValueTxt(vDataNext.AttrValueList[i], (EPropertyType)vDataNext.AttrIDList[i], 0);
                    vAttrPanel.SetActive(true);
                    string vAttrName = DataInstance<Tab_StrDictionary>.
                                    Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                    SetAttrInfo(vAttrPanel, vAttrName, "", "+" + vNextValue, false, true);
                }
            }

            // Capped so extra exp still shows at most 100%, e.g. 150 of 100 shows 100%.
            int vExpParnet = GameManager.gameManager.PlayerDataPool.GodEngineryExp[nNowId] * 100 / vDataNow.Exp;
            if (vExpParnet > 100)
            {
                vExpParnet = 100;
            }
            m_IsSealExp.transform.Find(@"Label").GetComponent<UILabel>().text = vExpParnet.ToString() + @"%";
            nMaxExp = vDataNow.Exp;
            nNowExp = GameManager.Instance.PlayerDataPool.GodEngineryExp[nNowId];

            m_IsSealAttr.transform.Find(@"SealLabel").GetComponent<UILabel>().text = @"解锁" + vGodWeaponBase.Name + @"获得";

            m_Tips1.text = StrDictionary.GetClientDictionaryString(@"#{1669168}");
            m_Tips2.text = StrDictionary.GetClientDictionaryString(@"#{1669169}");
        }
        else if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] < 600)
        {
            m_BigIconLock.SetActive(false);
            m_IsSealExp.SetActive(false);
            m_ActiveSealExp.SetActive(true);
            m_IsSealAttr.SetActive(false);
            m_NoSealAttr.SetActive(true);
            Tab_GodWeaponLevel vDataNow =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId]);
            Tab_GodWeaponLevel vDataNext =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId] + 1);
            if (vDataNow == null || vDataNext == null)
            {
                return;
            }

            for (int i = 0; i < vDataNow.AttrIDList.Count; i++)
            {
                GameObject vAttrPanel = m_NoSealAttr.transform.Find(@"AttrLabel/" + i.ToString()).gameObject;
                if (vDataNow.AttrIDList[i] == -1)
                {
                    vAttrPanel.SetActive(false);
                }
                else
                {
                    vAttrPanel.SetActive(true);
                    if (vDataNext.AttrValueList[i] == vDataNow.AttrValueList[i])
                    {
                        string vAttrName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                        string vNextValue = UIManager.GetAttrValueTxt(vDataNext.AttrValueList[i], (EPropertyType)vDataNext.AttrIDList[i], 0);
                        SetAttrInfo(vAttrPanel, vAttrName, vNextValue, "", true, false);
                    }
                    else
                    {
                        string vAttrName = DataInstance<Tab_StrDictionary>.
                            Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                        string vOldValue = UIManager.GetAttrValueTxt(vDataNow.AttrValueList[i], (EPropertyType)vDataNow.AttrIDList[i], 0);
                        string vNextValue = UIManager.GetAttrValueTxt(vDataNext.AttrValueList[i], (EPropertyType)vDataNext.AttrIDList[i], 0);
                        SetAttrInfo(vAttrPanel, vAttrName, vOldValue, "+" + vNextValue, true, true);
                    }
                }
            }

            nMaxExp = vDataNow.Exp;
            m_Tips1.text = StrDictionary.GetClientDictionaryString(@"#{1669170}");
            m_Tips2.text = StrDictionary.GetClientDictionaryString(@"#{1669171}");

            nNowExp = GameManager.Instance.PlayerDataPool.GodEngineryExp[nNowId];
            // A fresh selection puts the bar straight at the live fraction; a refresh leaves it to
            // the animation in Update.
            if (!IsMark)
            {
                fOld = (float)nNowExp / nMaxExp;
                m_ActiveSealExp.transform.Find(@"ExpInfo").GetComponent<UIProgressBar>().value = fOld;
                m_ActiveSealExp.transform.Find(@"ExpInfo/ExpLabel").GetComponent<UILabel>().text =
                 nNowExp.ToString() + @"/" + vDataNow.Exp.ToString();
            }
        }
        else
        {
            m_BigIconLock.SetActive(false);
            m_IsSealExp.SetActive(false);
            m_ActiveSealExp.SetActive(false);
            m_IsSealAttr.SetActive(false);
            m_NoSealAttr.SetActive(true);
            Tab_GodWeaponLevel vDataNow =
                DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId]);

            if (vDataNow == null)
            {
                return;
            }

            for (int i = 0; i < vDataNow.AttrIDList.Count; i++)
            {
                GameObject vAttrPanel = m_NoSealAttr.transform.Find(@"AttrLabel/" + i.ToString()).gameObject;
                if (vDataNow.AttrIDList[i] == -1)
                {
                    vAttrPanel.SetActive(false);
                }
                else
                {
                    vAttrPanel.SetActive(true);
                    string vAttrName = DataInstance<Tab_StrDictionary>.
                       Instance.GetDataById(vDataNow.AttrIDList[i]).StrDictionary;
                    string vOldValue = UIManager.GetAttrValueTxt(vDataNow.AttrValueList[i], (EPropertyType)vDataNow.AttrIDList[i], 0);
                    SetAttrInfo(vAttrPanel, vAttrName, vOldValue, "", true, false);
                }
            }

            // Sets the bar to full at the top level, even though the exp panel is hidden.
            m_ActiveSealExp.transform.Find(@"ExpInfo").GetComponent<UIProgressBar>().value = 1;

            m_Tips1.text = StrDictionary.GetClientDictionaryString(@"#{1669170}");
            m_Tips2.text = StrDictionary.GetClientDictionaryString(@"#{1669171}");
        }

        // A refresh keeps the current slot nQuality; a fresh selection picks the highest slot in
        // stock.
        UpdateNeedItemList(IsMark);

        // Only a refresh plays unlock effects for skills that have just passed their unlock level.
        UpdateSkill(IsMark);

        this.CheckAndAddComp<GodEngineryTag>(m_Grid.transform.GetChild(Id).gameObject).
            UpdateGodEngineryRedPoint();

        UpdateRedPoint();

        // Item click handlers are bound again on every update, each to the slot's ItemCtrl child.
        for (int i = 0; i < m_ItemList.transform.childCount; i++)
        {
            UIEventListener.Get(m_ItemList.transform.Find(i.ToString()).gameObject.transform.Find("ItemCtrl").gameObject).
                onClick = OnClickItem;
        }
    }

    /// <summary>
    /// A skill slot with ID -1 is hidden. A slot unlocks when the level is at least
    /// UnlockLevelList[i]. The unlock effect plays only if the lock icon was still showing and
    /// IsPlayEffect is set. If a skill row is missing, the whole method returns and later slots are
    /// left as they were.
    /// </summary>
    private void UpdateSkill(bool IsPlayEffect)
    {
        for (int i = 0; i < vGodWeaponBase.PassiveSkillIdList.Count; i++)
        {
            GameObject vSkillObj = m_SkillList.transform.Find(i.ToString()).gameObject;
            if (vGodWeaponBase.PassiveSkillIdList[i] == -1)
            {
                vSkillObj.SetActive(false);
            }
            else
            {
                vSkillObj.SetActive(true);
                string vColor = @"";
                if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] >= vGodWeaponBase.UnlockLevelList[i])
                {
                    if (vSkillObj.transform.Find(@"IsLock").gameObject.activeSelf)
                    {
                        if (IsPlayEffect)
                        {
                            PlaySkillEffect(vSkillObj);
                        }
                    }
                    vSkillObj.transform.Find(@"IsLock").gameObject.SetActive(false);
                    vColor = @"[399FF6FF]";
                }
                else
                {
                    vSkillObj.transform.Find(@"IsLock").gameObject.SetActive(true);

                    vColor = @"[FF0A0AFF]";
                }

                Tab_PassiveSkillBase vSkill = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(vGodWeaponBase.PassiveSkillIdList[i]);
                if (vSkill == null)
                    return;

                vSkillObj.transform.Find(@"Icon").GetComponent<UISprite>().spriteName = vSkill.Icon;
                vSkillObj.transform.Find(@"Label").GetComponent<UILabel>().text =
                    vColor + vGodWeaponBase.UnlockLevelList[i].ToString() + @"级";
            }

        }
    }

    /// <summary>
    /// Sets each slot's item and count label and clears every Select marker. It records the highest
    /// slot index with stock, or 0 if none has any; e.g. counts [5, 0, 3] give 2. UpdateBtn runs
    /// before the selection is made.
    /// </summary>
    private void UpdateNeedItemList(bool IsUpdateItemState)
    {
        int vMaxItemId = 0;

        for (int i = 0; i < vGodWeaponBase.ItemIDList.Count; i++)
        {
            GameObject vItemObj = m_ItemList.transform.Find(i.ToString()).gameObject;
            if (vGodWeaponBase.ItemIDList[i] == -1)
            {
                vItemObj.SetActive(false);
            }
            else
            {
                vItemObj.SetActive(true);
                CItem vItemTemp = new CItem();
                vItemTemp.ItemId = vGodWeaponBase.ItemIDList[i];
                this.CheckAndAddComp<UIItemCtrl>(vItemObj.transform.Find("ItemCtrl").gameObject).ChangeItem(vItemTemp);
                int vCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vGodWeaponBase.ItemIDList[i]);
                if (vCount == 0)
                {
                    vItemObj.transform.Find(@"ItemCtrl/Label").GetComponent<UILabel>().text = @"[FF0A0AFF]" + vCount.ToString();
                    vItemObj.transform.Find(@"ItemCtrl/Select").gameObject.SetActive(false);
                }
                else
                {
                    vItemObj.transform.Find(@"ItemCtrl/Label").GetComponent<UILabel>().text = ItemNumColor + vCount.ToString();
                    vItemObj.transform.Find(@"ItemCtrl/Select").gameObject.SetActive(false);
                    if (i > vMaxItemId)
                    {
                        vMaxItemId = i;
                    }
                }
            }
        }

        UpdateBtn();
        if (!IsUpdateItemState)
        {
            SelectItem(vMaxItemId);
        }
        else
        {
            SelectItem(nQuality);
        }
    }

    /// <summary>
    /// Chooses among three button layouts by level. Level 0 picks its label text by whether the
    /// stored exp has reached the row's Exp.
    /// </summary>
    private void UpdateBtn()
    {
        if (GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId] >= 600)
        {
            m_Btn.SetActive(false);
            m_Button1.SetActive(false);
            m_Button2.SetActive(false);
            m_MaxSprite.SetActive(true);
        }
        else if (GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId] == 0)
        {
            Tab_GodWeaponLevel vDataNow =
                       DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById((nNowId + 1) * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[nNowId]);
            if (vDataNow == null)
            {
                return;
            }

            if (GameManager.Instance.PlayerDataPool.GodEngineryExp[nNowId] >= vDataNow.Exp)
            {
                m_Btn.SetActive(true);
                m_Button1.SetActive(true);
                m_Button2.SetActive(false);
                m_MaxSprite.SetActive(false);
                m_Btn.transform.Find(@"Label").GetComponent<UILabel>().text =
                    StrDictionary.GetClientDictionaryString(@"#{1662177}");
            }
            else
            {
                m_Btn.SetActive(true);
                m_Button1.SetActive(true);
                m_Button2.SetActive(false);
                m_MaxSprite.SetActive(false);
                m_Btn.transform.Find(@"Label").GetComponent<UILabel>().text =
                    StrDictionary.GetClientDictionaryString(@"#{1669172}");
            }
        }
        else
        {
            m_Btn.SetActive(true);
            m_Button1.SetActive(true);
            m_Button2.SetActive(false);
            m_MaxSprite.SetActive(false);
            m_Btn.transform.Find(@"Label").GetComponent<UILabel>().text =
                    StrDictionary.GetClientDictionaryString(@"#{1669173}");
        }
    }

    /// <summary>
    /// A pending CurGodEngineryItemQuality overrides Index once and is then reset to -1. The use
    /// label is coloured by item quality; values outside 1 to 6 keep the Quality_1 colour.
    /// </summary>
    private void SelectItem(int Index)
    {
        if (GameManager.gameManager.PlayerDataPool.CurGodEngineryItemQuality != -1)
        {
            Index = GameManager.gameManager.PlayerDataPool.CurGodEngineryItemQuality;
            GameManager.gameManager.PlayerDataPool.CurGodEngineryItemQuality = -1;
        }

        m_ItemList.transform.Find((Index.ToString()) + @"/ItemCtrl/Select").gameObject.SetActive(true);
        nQuality = Index;
        Tab_CommonItem vItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(vGodWeaponBase.ItemIDList[nQuality]);
        if (vItem == null)
            return;
        string vQuality = Quality_1;
        switch (vItem.Quality)
        {
            case 1:
                vQuality = Quality_1;
                break;

            case 2:
                vQuality = Quality_2;
                break;

            case 3:
                vQuality = Quality_3;
                break;

            case 4:
                vQuality = Quality_4;
                break;

            case 5:
                vQuality = Quality_5;
                break;

            case 6:
                vQuality = Quality_6;
                break;
        }
        m_UseItemLabel.text =
                GrayColor + StrDictionary.GetClientDictionaryString(@"#{1662147}") + @"[-]" + vQuality + vItem.Name;
    }

    /// <summary>
    /// go is the ItemCtrl object. Clicking the selected slot opens a tip offset from the widget's
    /// centre; with integer division, a width of 100 moves x by 50 - 70 = -20. Clicking another
    /// slot takes the slot index from the parent's name, selects that slot and stops auto mode.
    /// </summary>
    public void OnClickItem(GameObject go)
    {
        if (go.transform.Find(@"Select").gameObject.activeSelf)
        {
            CItem vItemTemp = new CItem();
            vItemTemp.ItemId = vGodWeaponBase.ItemIDList[nQuality];
            Vector3 vVector3 = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
            vVector3.x += (go.GetComponent<UIWidget>().width/2 - 70);
            vVector3.y += (go.GetComponent<UIWidget>().height/2 - 70);
            PopTip.Instance.ToPopItemTips(vItemTemp, null,  vVector3, false, true, true);
        }
        else
        {
            go = go.transform.parent.gameObject;
            for (int i = 0; i < m_ItemList.transform.childCount; i++)
            {
                m_ItemList.transform.Find(i.ToString() + @"/ItemCtrl/Select").gameObject.SetActive(false);
            }

            SelectItem(int.Parse((go.name)));
            OnClickAutoCanel();
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    //自动升级
    public void OnClickAutoLevel()
    {
        if (GameManager.gameManager.PlayerDataPool.VipLvl < 4 && GameManager.gameManager.PlayerDataPool.AttrData.Level < 200)
        {
            UIManager.ShowUI(UIInfo.TipRechargePanel, TipRecharge.OnOpenUI,
                StrDictionary.GetClientDictionaryString(@"#{7801}"), 4);
        }
        else
        {
            m_Button1.SetActive(false);
            m_Button2.SetActive(true);
            AddAndProcessCoroutine(StartAuto());
        }
    }

    /// <summary>
    /// Yields once, then creates the repeating timer named "OnGodEngineryClickLevel", which calls
    /// OnClickLevel; OnClickAutoCanel removes it by that name.
    /// </summary>
    public IEnumerator StartAuto()
    {
        yield return new WaitForSeconds(0);
        CreateAndAddTimer(0, 0.2f, -1, false, @"OnGodEngineryClickLevel", OnClickLevel);
    }

    /// <summary>
    /// Restores the start button unless the max sprite is showing, in which case both buttons stay
    /// hidden, then removes the auto timer.
    /// </summary>
    public void OnClickAutoCanel()
    {
        if (!m_MaxSprite.activeSelf)
        {
            m_Button1.SetActive(true);
            m_Button2.SetActive(false);
        }
        else
        {
            m_Button1.SetActive(false);
            m_Button2.SetActive(false);
        }

        RemoveTimer(@"OnGodEngineryClickLevel");
    }

    //升级
    public void OnClickLevel(object o)
    {
        Tab_GodWeaponBase vWeaponBase = DataInstance<Tab_GodWeaponBase>.Instance.GetDataById(nNowId + 1);
        if (vWeaponBase == null)
            return;

        int vCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vWeaponBase.ItemIDList[nQuality]);
        if (vCount == 0)
        {
            OnClickAutoCanel();
        }

        if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] >= 600)
        {
            OnClickAutoCanel();
        }

        nOldExp = nNowExp;
        nOldLevel = GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId];
        nOldQuality = nQuality;
        fOld = (float)nOldExp / nMaxExp;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpGodEnginery_Ask vSender = new GC_DispatchEventList.GC_SearchFriend_Ret.
            CG_LevelUpGodEnginery_Ask();
        vSender.Index = nNowId;
        vSender.Quality = nQuality;

        NetworkSystem.Instance.SendMessage(vSender);
    }

    //点击技能
    public void OnClickSkill(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        nNowSkill = int.Parse(go.name);
        UIManager.ShowUI(UIInfo.GodEngerySkillPanel, UpdateSkillPanel);
    }

    private void UpdateSkillPanel(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.NotifyEngrySkill, nNowId, nNowSkill);
    }

    /// <summary>
    /// Reads the old NewAttr text before overwriting it, so the gain effect plays only when the
    /// new-value text actually changes. The arrow sprite shows only when both the old and the new
    /// value are shown, and the effect needs an "Effect" child.
    /// </summary>
    private void SetAttrInfo(GameObject vObj, string AttrName, string OldAttrValue, string NewAttrValue, bool IsOld, bool IsNew, bool IsPlayerEffect = false)
    {
        string vOldValue = vObj.transform.Find(@"NewAttr").GetComponent<UILabel>().text;
        vObj.transform.Find(@"AttrName").GetComponent<UILabel>().text = AttrName;
        UITool.AdjustLabelXSpace(vObj.transform.Find("AttrName").GetComponent<UILabel>(), ":");
        vObj.transform.Find(@"OldAttr").GetComponent<UILabel>().text = OldAttrValue;
        vObj.transform.Find(@"NewAttr").GetComponent<UILabel>().text = NewAttrValue;
        vObj.transform.Find(@"AttrSprite").GetComponent<UISprite>().gameObject.SetActive((IsOld & IsNew));
        if (IsPlayerEffect)
        {
            if (vObj.transform.Find(@"Effect") != null)
            {
                if (vOldValue != NewAttrValue)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", vObj.transform.Find(@"Effect").gameObject,
                                                        0, "BG_FirstEffect", 1000);
                }
            }
        }
    }

    /// <summary>
    /// On ItemsChanged, only the selected slot's count label is refreshed; other slots keep their
    /// counts until the next UpdatePanel.
    /// </summary>
    public void UpdateItem()
    {
        GameObject vItemObj = m_ItemList.transform.Find(nQuality.ToString()).gameObject;
        if (vGodWeaponBase.ItemIDList[nQuality] == -1)
        {
            vItemObj.SetActive(false);
        }
        else
        {
            CItem vItemTemp = new CItem();
            vItemTemp.ItemId = vGodWeaponBase.ItemIDList[nQuality];
            int vCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vGodWeaponBase.ItemIDList[nQuality]);
            if (vCount == 0)
            {
                vItemObj.transform.Find(@"ItemCtrl/Label").GetComponent<UILabel>().text = @"[FF0A0AFF]" + vCount.ToString();
            }
            else
            {
                vItemObj.transform.Find(@"ItemCtrl/Label").GetComponent<UILabel>().text = ItemNumColor + vCount.ToString();
            }
        }
    }

    //更新红点
    public void UpdateRedPoint()
    {
        bool vIsChange = false;
        for (int i = 0; i < vGodWeaponBase.ItemIDList.Count; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vGodWeaponBase.ItemIDList[i]) >= 10 && GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nNowId] < 600)
            {
                vIsChange = true;
            }
        }

        m_RedPoint.SetActive(vIsChange);
    }

    #endregion 初始化

    #region 特效

    //解锁特效
    public void PlayActiveEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jiesuo_02", m_SuccessEffect,
                    0, "BG_FirstEffect", 5000);
    }

    //进阶特效
    public void PlayLevelUpEffect()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22022);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yaoshoushengji_02", m_SuccessEffect,
                    0, "BG_FirstEffect", 5000);
    }

    //使用道具特效
    public void PlayItemEffect(int nIndex)
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jindutiao_01",
                        m_ItemList.transform.Find(nIndex.ToString() + "/ItemCtrl/Effect").gameObject, 0, "BG_FirstEffect", 5000);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22023);
    }

    /// <summary>
    /// Shows the exp effect for any nonzero value and hides it at exactly 0.
    /// </summary>
    public void SetExpEffect(float nParnet)
    {
        if (nParnet == 0)
        {
            m_ExpEffect.SetActive(false);
        }
        else
        {
            m_ExpEffect.SetActive(true);
        }
    }

    //技能解锁特效
    public void PlaySkillEffect(GameObject vObj)
    {
        vObj.transform.Find("Effect/Lock").gameObject.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jinengjiesuo_01", vObj.transform.Find(@"Effect").gameObject,
                    0, "BG_FirstEffect", 5000);
        AddAndProcessCoroutine(CloseLock(vObj));
    }

    private IEnumerator CloseLock(GameObject vObj)
    {
        yield return new WaitForSeconds(0.2f);
        vObj.transform.Find("Effect/Lock").gameObject.SetActive(false);
    }

    #endregion 特效

    /// <summary>
    /// On GodEngineryShader the preview texture is hidden; UpdatePanel shows it again.
    /// </summary>
    private void ChangeShader()
    {
        m_TexFakeObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reverses Awake: HandleOnDisable is called with this root's name, then the enable and disable
    /// handlers are removed, then the preview is hidden.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableUI, HandleOnDisable);
        OnDestroy();
    }
}
