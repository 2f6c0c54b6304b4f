/*
 * Shows the player's realm advancement panel: the current and next stage icons, two attribute
 * bonuses, a combat power requirement, the material cost, and a rendered model of the player with
 * a stage-dependent effect. Awake binds widgets by position from the attribute list, reads level
 * state from the shared RealmData, draws everything through UpdateLevel and builds the model in
 * Start. While the panel is enabled, game events drive UpdateLevel, UpdateCostItem, ShowRedPoint
 * and ChangeShader. HandleOnEnable and HandleOnDisable add and remove those handlers when the
 * texture-change events name this panel's root object. A promotion request goes to the server only
 * after local checks of combat power and material count pass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Games.Events;
using Games.FakeObject;
using Games.Item;
using Games.LogicObj;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

public class RealmPanel : ComponentBase
{
    private enum eAdvUnlockType
    {
        RoleLevel,
        RealmLevel,
        Mission,
        Menu,
        NotOpen,
    }

    #region variables
    private GameObject m_promoteBtn;
    private GameObject m_topLevelFlag;
    private GameObject m_materialContainer;
    private UIItemCtrl m_materialItemCtrl;
    private UISprite m_bigLevelSprite;
    private UISprite m_curBigLevelSprite;
    private UISprite m_nextBigLevelSprite;
    private GameObject m_prmoteEffectContainer;
    private GameObject m_playerEffectContainer;
    private GameObject m_redPointPrite;

    private UILabel m_promoteBtnLabel;
    private UILabel m_combatLabel;

    private UILabel m_propertyNameLabel_1;
    private UILabel m_propertyValueLabel_1;
    private UILabel m_propertyNameLabel_2;
    private UILabel m_propertyValueLabel_2;
    private UILabel m_nextPropertyNameLabel_1;
    private UILabel m_nextPropertyNameLabel_2;
    private UILabel m_nextPropertyValueLabel_1;
    private UILabel m_nextPropertyValueLabel_2;

    private UILabel m_combatPowerLabel;

    private GameObject m_curPropContainer;
    private GameObject m_nextPropContainer;
    private GameObject m_promoteItemShortage;
    private GameObject m_combatPowerContainer;

    UITexture m_bgTexture = null;
    private GameObject m_CombatEffectRoot = null;


    private UITexture m_FakeObjTex;

    private UIButton m_promoteCombatBtn;

    private GameObject m_currentStopBigLevel;
    private GameObject m_nextStopBigLevel;

    private FakeObject m_PlayerShow = null;

    /// <summary>
    /// Shared player realm state; AdvancedData on it supplies the cost, power limit and attribute
    /// bonuses for the current stage.
    /// </summary>
    private RealmData m_realmData;
    /// <summary>
    /// Stage last drawn by UpdateLevel; UpdateLevel compares it with the incoming stage to decide
    /// whether to play the big advancement effect, and UpdateProperty reads it to find the next
    /// stage.
    /// </summary>
    private eBigLevel m_bigLevel;
    private eSmallLevel m_smallLevel;
    /// <summary>
    /// Row count of the advancement table. A stage whose integer value equals this count is treated
    /// as the top stage, e.g. with 20 rows, stage 20 turns on the top flag.
    /// </summary>
    private int m_maxBigLevel;
    private bool m_isRealmExpUpdateInvoked = false;

    /// <summary>
    /// These names serve two purposes: each is appended to "UIEffect/" to form the load path, and
    /// each is passed as the effect's group name so that HandleOnDisable can remove it with
    /// RemoveByGroupName.
    /// </summary>
    string EFFECT_NAME_3D_SHOW_BIG = "UI_jingjie_004";
    string EFFECT_NAME_3D_SHOW_NORMAL_1 = "UI_jingjie_new_01";
    string EFFECT_NAME_3D_SHOW_NORMAL_2 = "UI_jingjie_new_02";
    string EFFECT_NAME_3D_SHOW_NORMAL_3 = "UI_jingjie_new_03";
    string EFFECT_NAME_3D_SHOW_NORMAL_4 = "UI_jingjie_new_04";
    string EFFECT_NAME_3D_SHOW_NORMAL_5 = "UI_jingjie_new_05";
    string EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";

    #endregion

    #region functions

    public override void Awake()
    {
        // Read before any drawing, because UpdateLevel and UpdatePlayerEffect depend on it to
        // detect the top stage.
        m_maxBigLevel = DataInstance<Tab_AdvancedBase>.Instance.GetData().Count;
        m_realmData = GameManager.gameManager.PlayerDataPool.RealmData;

        AttributeList attrList = GetAttrList();

        // Widgets are taken strictly by position, so the prefab's list order must match this
        // sequence; it uses indices 0 to 30, which means at least 31 entries.
        int _index = 0;
        m_promoteBtn = attrList.m_lstGameObj[_index++];
        m_topLevelFlag = attrList.m_lstGameObj[_index++];
        m_materialContainer = attrList.m_lstGameObj[_index++];
        // Index 3 is read twice (once for the item control and once for its button), so _index is
        // not advanced here.
        m_materialItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[_index], true);
        attrList.m_lstGameObj[_index++].GetComponent<UIButton>().onClick.Add(new EventDelegate(m_materialItemCtrl.BtnOnClick));
        m_bigLevelSprite = attrList.m_lstGameObj[_index++].GetComponent<UISprite>();
        m_curBigLevelSprite = attrList.m_lstGameObj[_index++].GetComponent<UISprite>();
        m_nextBigLevelSprite = attrList.m_lstGameObj[_index++].GetComponent<UISprite>();
        m_prmoteEffectContainer = attrList.m_lstGameObj[_index++];
        m_playerEffectContainer = attrList.m_lstGameObj[_index++];
        m_redPointPrite = attrList.m_lstGameObj[_index++];
        m_promoteBtnLabel = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_combatLabel = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_propertyNameLabel_1 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_propertyValueLabel_1 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_propertyNameLabel_2 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_propertyValueLabel_2 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_nextPropertyNameLabel_1 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_nextPropertyNameLabel_2 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_nextPropertyValueLabel_1 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_nextPropertyValueLabel_2 = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_combatPowerLabel = attrList.m_lstGameObj[_index++].GetComponent<UILabel>();
        m_curPropContainer = attrList.m_lstGameObj[_index++];
        m_nextPropContainer = attrList.m_lstGameObj[_index++];
        m_promoteItemShortage = attrList.m_lstGameObj[_index++];
        m_combatPowerContainer = attrList.m_lstGameObj[_index++];
        m_bgTexture = attrList.m_lstGameObj[_index++].GetComponent<UITexture>();
        m_CombatEffectRoot = attrList.m_lstGameObj[_index++];
        Debug.LogError(" do init in here 1");
        m_FakeObjTex = attrList.m_lstGameObj[_index++].GetComponent<UITexture>();
        m_promoteCombatBtn = attrList.m_lstGameObj[_index++].GetComponent<UIButton>();

        m_promoteBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(PromoteBtnOnClick));
        m_promoteCombatBtn.onClick.Add(new EventDelegate(PromoteCombatPowerBtnOnClick));

        // Index 29 is the close button. The next index, 30, is passed to SetQualityEffect without
        // advancing, and no later code reads _index.
        attrList.m_lstGameObj[_index++].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));

        m_materialItemCtrl.SetQualityEffect(attrList.m_lstGameObj[_index]);

        // Kept hidden until Update sees that the model's animation loading has finished, so a
        // half-loaded model is never shown.
        m_FakeObjTex.gameObject.SetActive(false);

        // Seeded from the data before UpdateLevel runs. With isInit true, UpdateLevel therefore
        // sees no stage change and plays no big effect.
        m_bigLevel = m_realmData.BigLevel;
        m_smallLevel = m_realmData.SmallLevel;

        UpdateLevel(true, m_realmData.BigLevel, m_realmData.SmallLevel);
        ShowRedPoint(m_realmData.IsCanPromote());

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", m_CombatEffectRoot, 0, EFFECT_NAME_ZhanDouli);
        // Called directly with this panel's own root name, so the name check passes and the event
        // handlers are registered for the first opening.
        HandleOnEnable(this.rootObj.name);

        Start();

        // These two registrations last for the panel's whole lifetime; Dispose removes them after
        // it has run HandleOnDisable.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ChangeUITexture, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UnchangeUITexture, HandleOnDisable);
    }

    public override void Update()
    {
        // Polling stops once the texture becomes active. If ChangeShader hides the texture again
        // while the model still exists, this check can turn it back on once loading reaches zero.
        if (m_PlayerShow != null && null != m_FakeObjTex && !m_FakeObjTex.gameObject.activeSelf)
        {
            //------------------------------------------------------------
            // Fakeobject创建anim组件会触发异步加载，这里
            // 在加载完成后主动刷新显示。
            //------------------------------------------------------------
            if (m_PlayerShow.ObjAnim != null && m_PlayerShow.ObjAnim.AnimLogic != null)
            {
                // The texture is shown only when LoadingCount is zero; any pending load keeps it
                // hidden.
                m_FakeObjTex.gameObject.SetActive(m_PlayerShow.ObjAnim.AnimLogic.LoadingCount > 0 ? false : true);
            }
        }
    }

    /// <summary>
    /// Creates the model once and reuses it. It is called from Awake after the widgets are bound,
    /// because it writes to m_FakeObjTex and m_playerEffectContainer.
    /// </summary>
    private void Start()
    {
        if (m_PlayerShow == null)
        {
            m_PlayerShow = new FakeObject();
        }
        // The model mode combines the player's MenPai with a fixed suffix, e.g. MenPai 3 gives 3 *
        // 100 + 2 = 302.
        int mode = Singleton<ObjManager>.Instance.MainPlayer.MenPai * 100 + 2;
        m_PlayerShow.initFakeObject(mode, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.Player,
            -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.Realm);
        // The panel displays whatever the fake object root's camera renders into its target
        // texture, not a texture of its own.
        m_FakeObjTex.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_PlayerShow.HideWeapons();
        UpdatePlayerEffect(m_bigLevel);
    }

    /// <summary>
    /// 更新境界特效
    /// </summary>
    private void UpdatePlayerEffect(eBigLevel bigLevel)
    {
        StringBuilder path = new StringBuilder();

        string effectName = string.Empty;

        path.Append("UIEffect/");
        if (bigLevel < eBigLevel.eBigLevel_3)
        {
            effectName = EFFECT_NAME_3D_SHOW_NORMAL_1;
            path.Append(EFFECT_NAME_3D_SHOW_NORMAL_1);
        }
        else if (bigLevel >= eBigLevel.eBigLevel_3 && bigLevel < eBigLevel.eBigLevel_6)
        {
            effectName = EFFECT_NAME_3D_SHOW_NORMAL_2;
            path.Append(EFFECT_NAME_3D_SHOW_NORMAL_2);
        }
        else if (bigLevel >= eBigLevel.eBigLevel_6 && bigLevel < eBigLevel.eBigLevel_10)
        {
            effectName = EFFECT_NAME_3D_SHOW_NORMAL_3;
            path.Append(EFFECT_NAME_3D_SHOW_NORMAL_3);
        }
        else if (bigLevel >= eBigLevel.eBigLevel_10 && bigLevel < eBigLevel.eBigLevel_15)
        {
            effectName = EFFECT_NAME_3D_SHOW_NORMAL_4;
            path.Append(EFFECT_NAME_3D_SHOW_NORMAL_4);
        }
        else
        {
            effectName = EFFECT_NAME_3D_SHOW_NORMAL_5;
            path.Append(EFFECT_NAME_3D_SHOW_NORMAL_5);
        }

        // Existing children are removed first, so only one stage effect sits under the container
        // after a stage change.
        NGUITools.DestroyChildren(m_playerEffectContainer.transform);
        EffectManager.Instance.CreateEffect(path.ToString(), m_playerEffectContainer, 0, effectName);

    }

    /// <summary>
    /// Handler for RoleLevelUp. The role level argument is not read; the event only triggers a cost
    /// refresh, and only when realm data and its current row exist.
    /// </summary>
    private void UpdatePromoteLevelLimit(int roleLevel)
    {
        if (m_realmData != null && m_realmData.AdvancedData != null)
        {
            UpdateCostItem();
        }
    }
    #endregion

    /// <summary>
    /// Releases the model when the component is destroyed, separately from the hide done in
    /// HandleOnDisable.
    /// </summary>
    private void OnDestroy()
    {
        if (m_PlayerShow != null)
        {
            m_PlayerShow.HideFakeObj(true);
        }
    }
    #region 按钮事件处理
    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(SystemSoundType.UI_CLOSE);
        // Fired before the panel closes, so ChangeShader, which is subscribed to this event while
        // the panel is enabled, hides the model first.
        CEventManager.Instance.FireEvent(EEventType.ClickCloseBtn);
        UIManager.CloseUI(EUIID.RealmPanel);
    }

    public void PromoteBtnOnClick()  // 点击晋级按钮
    {
        // The first check is whether the current combat value reaches the stage's PowerLimit; a
        // value below the limit shows a tip and nothing is sent.
        if (GameManager.gameManager.PlayerDataPool.AttrData.CombatValue < m_realmData.AdvancedData.PowerLimit)  // 战斗力不够，无法进阶
        {
            MessageTipManager.ShowTips(11726);
            return;
        }
        // An ItemID of -1 marks a stage with no material cost; such a stage skips the backpack
        // check and sends the request directly.
        if (m_realmData.AdvancedData.ItemID != -1)  // 如果有材料消耗
        {
            // Owned count must reach PayItem. For example, owning 5 with PayItem 5 sends the
            // request, while owning 4 shows tip 11727 with the item's name.
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_realmData.AdvancedData.ItemID) >= m_realmData.AdvancedData.PayItem)  // 材料足够，发消息
            {
                // The request carries no fields; the server works out the stage from its own
                // state.
                GC_DispatchEventList.CG_RealmPromote_Ask promote = new GC_DispatchEventList.CG_RealmPromote_Ask();
                NetworkSystem.Instance.SendMessage(promote);
            }
            else  // 材料不足，弹出信息提示
            {
                Tab_CommonItem cItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_realmData.AdvancedData.ItemID);
                // If the item row is missing, no tip is shown and no request is sent.
                if (cItem == null)
                    return;
                MessageTipManager.ShowTips(11727, cItem.Name);
            }
        }
        else // 直接发消息
        {
            GC_DispatchEventList.CG_RealmPromote_Ask promote = new GC_DispatchEventList.CG_RealmPromote_Ask();
            NetworkSystem.Instance.SendMessage(promote);
        }
    }

    private void ConfirmMaterialShortage()
    {
        CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
        // The shop is opened only while the backpack still has free space; a free size of zero or
        // less shows tip 11624 instead.
        if (backPack.GetCanContainerSize() <= 0)  // 当背包空间已经满了
        {
            MessageTipManager.ShowTips(11624);
            return;
        }
        ShopHelper.OpenShopBuyItemById(m_realmData.AdvancedData.ItemID);  // 打开商店购买道具界面
    }
    #endregion

    #region 私有函数
    /// <summary>
    /// 更新材料消耗
    /// </summary>
    private void UpdateCostItem()
    {
        if (m_realmData.AdvancedData.ItemID == -1)  // 没有材料消耗，隐藏相关ui
        {
            m_materialContainer.SetActive(false);
        }
        else  // 有材料消耗
        {
            // Depends on the top flag as it was set by an earlier UpdateLevel. On the call that
            // reaches the top stage this runs before the flag changes, and UpdateProperty hides
            // the container afterwards.
            if (m_topLevelFlag.activeSelf)  // 如果是顶级，隐藏材料消耗那一块区域显示
            {
                m_materialContainer.SetActive(false);
                return;
            }
            m_materialContainer.SetActive(true);

            Tab_CommonItem itemObj = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_realmData.AdvancedData.ItemID);
            int ownedCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_realmData.AdvancedData.ItemID);
            // The shortage marker appears when the player owns fewer than PayItem, e.g. owning 3
            // of a required 5.
            m_promoteItemShortage.SetActive(ownedCount < m_realmData.AdvancedData.PayItem);
            if (itemObj != null)
            {
                CItem item = new CItem();
                item.ItemId = itemObj.Id;
                m_materialItemCtrl.ChangeItem(item);
            }
            UIManager.SetItemNumLabelByTowColor(m_materialItemCtrl.m_ItemCount, ownedCount, m_realmData.AdvancedData.PayItem);
        }
    }

    /// <summary>
    /// Estimates combat power from the first two attribute bonuses as the sum of each attribute's
    /// table Ratio times its value, truncated to int. For example, Ratio 0.5 × 300 plus Ratio 2 ×
    /// 50 gives 250. A missing ratio row adds nothing, and both lists need at least two entries.
    /// </summary>
    private int CalcCombatPower(Tab_AdvancedBase vAdvanceBase)
    {
        if (vAdvanceBase == null)
        {
            return 0;
        }

        Tab_AttrPowerBase property = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(vAdvanceBase.AddAttrTypeList[0]);
        float combat_power = 0;
        if (property != null)
            combat_power += property.Ratio * vAdvanceBase.AddAttrList[0];
        property = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(vAdvanceBase.AddAttrTypeList[1]);
        if (property != null)
            combat_power += property.Ratio * vAdvanceBase.AddAttrList[1];

        return (int)combat_power;
    }

    /// <summary>
    /// 更新境界
    /// </summary>
    private void UpdateLevel(bool isInit, eBigLevel bigLevel, eSmallLevel smallLevel)
    {
        // Captured before m_bigLevel is overwritten further down, because that later assignment
        // would erase the comparison value.
        eBigLevel preBigLevel = m_bigLevel;

        this.UpdatePromoteLevelLimit(GameManager.gameManager.PlayerDataPool.AttrData.Level);

        // The top flag is only ever switched on here; once it is active this block is skipped, so
        // the next icon and the promote button stay hidden.
        if (!m_topLevelFlag.activeSelf)
        {
            m_topLevelFlag.SetActive((int)bigLevel == m_maxBigLevel);
            m_nextBigLevelSprite.gameObject.SetActive(!m_topLevelFlag.activeSelf);
            if (m_topLevelFlag.activeSelf)
            {
                m_promoteBtn.SetActive(false);
            }
        }

        StringBuilder sBuilder = new StringBuilder();

        m_bigLevelSprite.spriteName = UITool.GetJingJieSprite((int)bigLevel);
        m_curBigLevelSprite.spriteName = m_bigLevelSprite.spriteName;
        // Past the top stage there is no next icon to look up, so the old sprite name is left on
        // the hidden sprite.
        if ((int)bigLevel < m_maxBigLevel)
        {
            m_nextBigLevelSprite.spriteName = UITool.GetJingJieSprite((int)bigLevel + 1);
        }

        // 升级属性值
        m_combatLabel.text = CalcCombatPower(m_realmData.AdvancedData).ToString();  // 战斗力

        sBuilder.Remove(0, sBuilder.Length);
        // The attribute name key is the attribute type number wrapped as "#{n}", e.g. type 5
        // becomes "#{5}", looked up in the client dictionary.
        sBuilder.Append("#{").Append(m_realmData.AdvancedData.AddAttrTypeList[0]).Append("}");
        m_propertyNameLabel_1.text = StrDictionary.GetClientDictionaryString(sBuilder.ToString()); // 属性名
        sBuilder.Remove(0, sBuilder.Length);
        sBuilder.Append("+").Append(UIManager.GetAttrValueTxt(m_realmData.AdvancedData.AddAttrList[0], (EPropertyType)m_realmData.AdvancedData.AddAttrTypeList[0]));
        m_propertyValueLabel_1.text = sBuilder.ToString();  // 属性值

        sBuilder.Remove(0, sBuilder.Length);
        sBuilder.Append("#{").Append(m_realmData.AdvancedData.AddAttrTypeList[1]).Append("}");
        m_propertyNameLabel_2.text = StrDictionary.GetClientDictionaryString(sBuilder.ToString()); // 属性名
        sBuilder.Remove(0, sBuilder.Length);
        sBuilder.Append("+").Append(UIManager.GetAttrValueTxt(m_realmData.AdvancedData.AddAttrList[1], (EPropertyType)m_realmData.AdvancedData.AddAttrTypeList[1]));
        m_propertyValueLabel_2.text = sBuilder.ToString();  // 属性值

        // 进阶战力
        // 战斗力用limit左的是当前站力，右边是战力限制
        m_combatPowerLabel.color = Color.white;
        m_combatPowerLabel.text = MakeCombatString(GameManager.gameManager.PlayerDataPool.AttrData.CombatValue, m_realmData.AdvancedData.PowerLimit);

        // The big effect plays only on a live stage change, never on the first draw, and the stage
        // effect around the model is rebuilt at the same time.
        if (!isInit && preBigLevel != bigLevel)  // 如果是大境界进阶，播放大境界进阶特效
        {
            sBuilder.Remove(0, sBuilder.Length);
            sBuilder.Append("UIEffect/").Append(EFFECT_NAME_3D_SHOW_BIG);
            EffectManager.Instance.CreateEffect(sBuilder.ToString(), m_prmoteEffectContainer, 0, EFFECT_NAME_3D_SHOW_BIG, 4000);
            UpdatePlayerEffect(bigLevel);
        }

        // Stored before UpdateProperty runs, because UpdateProperty reads m_bigLevel + 1 rather
        // than its parameter.
        m_bigLevel = bigLevel;
        m_smallLevel = smallLevel;

        UpdateProperty(bigLevel, smallLevel);

        sBuilder = null;
    }

    /// <summary>
    /// 战斗力数字显示
    /// </summary>
    /// <param name="vLabel"></param>
    /// <param name="nOwnedCount"></param>
    /// <param name="nNeedCount"></param>
    public static void SetCombatNumLabelByTowColor(UILabel vLabel, int nOwnedCount, int nNeedCount)
    {
        vLabel.color = Color.white;

        StringBuilder sb = new StringBuilder();
        if (nOwnedCount < nNeedCount)
        {
            sb.Append("[").Append(StrDictionary.GetClientDictionaryString("#{3717}")).Append("]");
        }
        else
        {
            sb.Append("[").Append(StrDictionary.GetClientDictionaryString("#{3737}")).Append("]");
        }

        sb.Append(nOwnedCount).Append("[-]");
        sb.Append("[").Append(StrDictionary.GetClientDictionaryString("#{3732}")).Append("]").Append("/").Append(nNeedCount);
        vLabel.text = sb.ToString();

        sb = null;
    }

    /// <summary>
    /// 战斗力数字显示
    /// </summary>
    /// <param name="nCurrent"></param>
    /// <param name="nLimit"></param>
    private string MakeCombatString(long nCurrent, int nLimit)
    {
        StringBuilder sb = new StringBuilder();
        if (nCurrent < nLimit)
        {
            sb.Append("[").Append(StrDictionary.GetClientDictionaryString("#{3717}")).Append("]");
        }
        else
        {
            sb.Append("[").Append(StrDictionary.GetClientDictionaryString("#{3737}")).Append("]");
        }

        if (nCurrent >= 10000)
        {
            double value = nCurrent / 10000.0f;
            sb.Append(value.ToString("0.00")).Append(StrDictionary.GetClientDictionaryString("#{1669005}"));
        }
        else
            sb.Append(nCurrent);

        sb.Append("[-]");

        sb.Append("[").Append(StrDictionary.GetClientDictionaryString("#{3732}")).Append("]").Append("/");
        if (nLimit >= 10000)
        {
            double value = nLimit / 10000.0f;
            sb.Append(value.ToString("0.00")).Append(StrDictionary.GetClientDictionaryString("#{1669005}"));
        }
        else
            sb.Append(nLimit);

        return sb.ToString();
    }

    /// <summary>
    /// 更新属性加成
    /// </summary>    
    private void UpdateProperty(eBigLevel bigLevel, eSmallLevel smallLevel)
    {

        // 是否到顶级
        if (m_topLevelFlag.activeSelf)
        {
            // 界面全部屏蔽
            m_nextPropContainer.SetActive(false);
            m_nextBigLevelSprite.gameObject.SetActive(false);
            m_combatPowerContainer.SetActive(false);
            m_materialContainer.SetActive(false);
        }
        else
        {
            // 拿到下阶属性值
            eBigLevel tempBigLevel = m_bigLevel + 1;
            Tab_AdvancedBase tableData = RealmData.GetAdvancedDataByLevel(tempBigLevel);

            if (tableData != null)
            {
                // 有下阶属性的显示
                m_nextPropContainer.SetActive(true);
                m_nextBigLevelSprite.gameObject.SetActive(true);
                m_combatPowerContainer.SetActive(true);

                StringBuilder sb = new StringBuilder();

                // The next-stage labels copy the current attribute names, so next values are shown
                // under the current stage's attribute types.
                m_nextPropertyNameLabel_1.text = m_propertyNameLabel_1.text;
                m_nextPropertyNameLabel_2.text = m_propertyNameLabel_2.text;

                sb.Remove(0, sb.Length);
                sb.Append("+").Append(UIManager.GetAttrValueTxt(tableData.AddAttrList[0], (EPropertyType)(tableData.AddAttrTypeList[0])));
                m_nextPropertyValueLabel_1.text = sb.ToString();
                sb.Remove(0, sb.Length);
                sb.Append("+").Append(UIManager.GetAttrValueTxt(tableData.AddAttrList[1], (EPropertyType)(tableData.AddAttrTypeList[1])));
                m_nextPropertyValueLabel_2.text = sb.ToString();


                sb = null;
            }
            else
            {
                m_nextPropContainer.SetActive(false);
                m_nextBigLevelSprite.gameObject.SetActive(false);
                m_combatPowerContainer.SetActive(false);
                m_materialContainer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 境界说明
    /// </summary>
    public void HelpBtnOnClick()
    {
        // The dictionary text holds literal backslash-n pairs, which are turned into real line
        // breaks before the box is shown.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{11723}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{11722 }"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 显示红点
    /// </summary>
    private void ShowRedPoint(bool isShow)
    {
        m_redPointPrite.SetActive(isShow);
    }

    /// <summary>
    /// 点击战力晋升按钮界面
    /// </summary>
    public void PromoteCombatPowerBtnOnClick()
    {
        UIManager.ShowUI(EUIID.PowerRiseUI);
    }

    #endregion

    #region EventHandler
    private void HandleOnEnable(string str)
    {
        // The texture events are broadcast to panels by name, so only an event carrying this
        // panel's root name changes its subscriptions.
        if (!IsEqualObjName(str))
            return;

        // Each handler added here has a matching removal in HandleOnDisable; keep the two lists in
        // step or handlers will outlive the panel.
        CEventManager.Instance.RegisterEvent<bool, eBigLevel, eSmallLevel>(EEventType.UpdateRealmLevel, UpdateLevel);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateRealmCostItem, UpdateCostItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.RoleLevelUp, UpdatePromoteLevelLimit);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowRealmRedPoint, ShowRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ClickCloseBtn, ChangeShader);
        if (m_PlayerShow != null)
            this.m_PlayerShow.ShowFakeObj();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<bool, eBigLevel, eSmallLevel>(EEventType.UpdateRealmLevel, UpdateLevel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateRealmCostItem, UpdateCostItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.RoleLevelUp, UpdatePromoteLevelLimit);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowRealmRedPoint, ShowRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ClickCloseBtn, ChangeShader);
        if (m_PlayerShow != null)
            this.m_PlayerShow.HideFakeObj(false);
        // 特效移除
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_3D_SHOW_BIG);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_3D_SHOW_NORMAL_1);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_3D_SHOW_NORMAL_2);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_3D_SHOW_NORMAL_3);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_3D_SHOW_NORMAL_4);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_3D_SHOW_NORMAL_5);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);
    }

    // 切换shader时角色混乱，先隐藏fakeobj界面
    void ChangeShader()
    {
        m_FakeObjTex.gameObject.SetActive(false);
        m_playerEffectContainer.gameObject.SetActive(false);
        // 需要将fake model隐藏
        m_PlayerShow.HideFakeObj(true);
    }

    public override void Dispose()
    {
        // Goes through the same name-checked path as a texture event, using this panel's own name,
        // so the five game event handlers are removed before the fields are cleared.
        HandleOnDisable(this.rootObj.name);

        this.m_PlayerShow = null;
        m_realmData = null;
        m_promoteBtn = null;
        m_topLevelFlag = null;
        m_materialContainer = null;
        m_materialItemCtrl = null;
        m_bigLevelSprite = null;
        m_curBigLevelSprite = null;
        m_nextBigLevelSprite = null;
        m_prmoteEffectContainer = null;
        m_playerEffectContainer = null;
        m_redPointPrite = null;

        m_promoteBtnLabel = null;
        m_combatLabel = null;

        m_propertyNameLabel_1 = null;
        m_propertyValueLabel_1 = null;
        m_propertyNameLabel_2 = null;
        m_propertyValueLabel_2 = null;
        m_nextPropertyNameLabel_1 = null;
        m_nextPropertyNameLabel_2 = null;
        m_nextPropertyValueLabel_1 = null;
        m_nextPropertyValueLabel_2 = null;

        m_combatPowerLabel = null;

        m_curPropContainer = null;
        m_nextPropContainer = null;
        m_promoteItemShortage = null;
        m_combatPowerContainer = null;
        m_bgTexture = null;
        m_CombatEffectRoot = null;

        m_promoteCombatBtn = null;

        m_FakeObjTex = null;
        // Resets the cached stage so that a later reuse does not compare against a stale value.
        m_bigLevel = eBigLevel.eBigLevel_0;
        m_smallLevel = eSmallLevel.eSmallLevel_0;


        // Removed last, because HandleOnDisable above must still be reachable through this
        // subscription path until the cleanup is done.
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ChangeUITexture, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UnchangeUITexture, HandleOnDisable);
    }

    #endregion
}
