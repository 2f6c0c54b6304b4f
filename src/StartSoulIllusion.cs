/*
 * Shows the XingHun units whose MenPai/10 matches the player's in a grid, and for the unit in
 * NowSelectId shows its model, effect, attribute values, power, and either its unlock conditions
 * or its equip buttons; its buttons send CG_ChangeXingHunUnit requests. Awake wires every field
 * from the AttributeList, seeds NowSelectId from the equipped id, builds the grid and model,
 * refreshes the panel and subscribes to this panel's enable and disable events. Those handlers add
 * and remove the StarSoulIllusionChange and StarSoulIllusionSelectUnit subscriptions, which lead
 * to RefreshPanelDo and SetSelectStarSoul. NowSelectId is the state that every Init and Refresh
 * method reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

using Games.GlobeDefine;

using Games.FakeObject;
using System;

public class StartSoulIllusion : ComponentBase
{
    //item
    UIItemCtrl m_ExpItem;
    UIScrollView m_ItemList;
    UIGrid m_ItemGrid;
    GameObject m_Icon;
    GameObject m_Lock1;
    GameObject m_Lock2;
    GameObject m_Lock3;
    GameObject m_LockPanel;
    GameObject m_EquipBtn;
    GameObject m_YiEquipBtn;
    GameObject m_CombatEffectRoot;
    GameObject m_CanLock;
    GameObject m_NoCanLock;

    GameObject m_Eff;

    //label
    UILabel m_Dic1;
    UILabel m_Dic2;

    FakeObject FakeObj;
    UILabel[] m_CurAttItem;
    UILabel[] m_AttName;
    UILabel m_AttrPowerByLevel;
    UITexture FakeTexture;

    UISprite m_ModleName;

    int ExpItemId;
    /// <summary>
    /// Id of the unit being shown. Awake sets it to the equipped id and SetSelectStarSoul changes
    /// it; nothing else writes it.
    /// </summary>
    int NowSelectId = 0;
    /// <summary>
    /// InitAttr fills it with 21 dictionary strings, and the first two entries use the same key.
    /// </summary>
    string[] StepName;

    void InitAttr()
    {

        StepName = new string[]{
            StrDictionary.GetClientDictionaryString("#{1662013}"),
            StrDictionary.GetClientDictionaryString("#{1662013}"),
            StrDictionary.GetClientDictionaryString("#{1662014}"),
            StrDictionary.GetClientDictionaryString("#{1662015}"),
            StrDictionary.GetClientDictionaryString("#{1662016}"),
            StrDictionary.GetClientDictionaryString("#{1662017}"),
            StrDictionary.GetClientDictionaryString("#{1662018}"),
            StrDictionary.GetClientDictionaryString("#{1669044}"),
            StrDictionary.GetClientDictionaryString("#{1669045}"),
            StrDictionary.GetClientDictionaryString("#{1669046}"),
            StrDictionary.GetClientDictionaryString("#{1669047}"),
            StrDictionary.GetClientDictionaryString("#{1669048}"),
            StrDictionary.GetClientDictionaryString("#{1669049}"),
            StrDictionary.GetClientDictionaryString("#{1669050}"),
            StrDictionary.GetClientDictionaryString("#{1669051}"),
            StrDictionary.GetClientDictionaryString("#{1669052}"),
            StrDictionary.GetClientDictionaryString("#{1669235}"),
            StrDictionary.GetClientDictionaryString("#{1669236}"),
            StrDictionary.GetClientDictionaryString("#{1669237}"),
            StrDictionary.GetClientDictionaryString("#{1669238}"),
            StrDictionary.GetClientDictionaryString("#{1669239}"),
        };

    }

    /// <summary>
    /// Acts only when the fired name matches this panel. It then subscribes to change and selection
    /// events, shows the model again and refreshes the lock and equip state, the red marks and each
    /// grid item's battle and active marks.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.StarSoulIllusionChange, RefreshPanelDo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.StarSoulIllusionSelectUnit, SetSelectStarSoul);

        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        InitLevelUpItem();
        SetRedStarSoul();

        for (int i = 0; i < m_ItemGrid.GetChildList().Count; i++)
        {
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetBattle();
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetAct();
        }
    }
    /// <summary>
    /// Undoes HandleOnEnable for this panel. It hides the model with false, while OnDestroy passes
    /// true.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.StarSoulIllusionChange, RefreshPanelDo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.StarSoulIllusionSelectUnit, SetSelectStarSoul);
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(false);
        }
    }
    public void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Reads the player data each time it is called, and the same goes for GetSelectId and
    /// GetStarSoulExp.
    /// </summary>
    public int GetStarSoulLevel()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
    }

    /// <summary>
    /// Rebuilds the FakeObject for the given id under the scene's fake-object transform and points
    /// FakeTexture at that camera's render target. Callers pass GetShowFakeObjId, which gives -1
    /// when the unit row is missing.
    /// </summary>
    public void UpdateFakeObj(int nId)
    {
        FakeObj.initFakeObject(nId,
                                        GameManager.gameManager.ActiveScene.FakeObjTrans,
                                        GameDefine_Globe.EFakeObjType.EFOT_Internal, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EFOAAT_XingHun);
        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }

    public int GetSelectId()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId;
    }

    public int GetStarSoulExp()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunExp;
    }


    void InitInspector()
    {
        AttributeList Script = rootTransform.GetComponent<AttributeList>();
        List<GameObject> obj = Script.m_lstGameObj;
        // Every index into m_lstGameObj, m_lstLabel, m_lstUIButton, m_lstTexture and m_lstSprite
        // below depends on the order set on the AttributeList, so reordering that list changes
        // which field gets which object.
        m_ExpItem = CheckAndAddComp<UIItemCtrl>(obj[0], true, null);

        m_ItemList = obj[1].GetComponent<UIScrollView>();
        m_ItemGrid = obj[2].GetComponent<UIGrid>();

        m_ExpItem.SetQualityEffect(obj[14]);
        m_ExpItem.SetItemTitle(obj[15]);
        // Clearing first leaves the item button with only m_ExpItem.BtnOnClick as its click
        // handler.
        m_ExpItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ExpItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ExpItem.BtnOnClick));

        m_CurAttItem = new UILabel[3];
        m_AttName = new UILabel[3];

        m_Icon = obj[3];
        m_Lock1 = obj[4];
        m_Lock2 = obj[5];
        m_Lock3 = obj[6];
        m_LockPanel = obj[7];
        m_EquipBtn = obj[8];
        m_YiEquipBtn = obj[9];
        m_CanLock = obj[10];
        m_NoCanLock = obj[11];

        m_CombatEffectRoot = obj[12];
        m_Eff = obj[13];

        List<UILabel> lst = Script.m_lstLabel;
        m_Dic1 = lst[0];
        m_Dic2 = lst[1];

        m_CurAttItem[0] = lst[2];
        m_CurAttItem[1] = lst[3];
        m_CurAttItem[2] = lst[4];
        m_AttName[0] = lst[5];
        m_AttName[1] = lst[6];
        m_AttName[2] = lst[7];

        m_AttrPowerByLevel = lst[8];

        //Button
        List<UIButton> lstButton = Script.m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(OnClickItemCultivate));//立刻提升按钮
        lstButton[1].onClick.Add(new EventDelegate(OnClickChangeUnit));//装备按钮
        lstButton[2].onClick.Add(new EventDelegate(OnClickZhuanJing));//前往按钮

        //textture
        FakeTexture = Script.m_lstTexture[0];

        //Sprite
        List<UISprite> SpriteList = Script.m_lstSprite;
        m_ModleName = SpriteList[0];

        // Until this line FakeObj is null, and the null checks in the enable, disable, destroy and
        // Update paths allow for that.
        FakeObj = new FakeObject();


    }


    /// <summary>
    /// Gives -1 when NowSelectId has no row in Tab_XingHunUnitBase.
    /// </summary>
    public int GetShowFakeObjId()
    {
        int Id = NowSelectId;
        Tab_XingHunUnitBase XingHunInfo = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(Id);
        if (XingHunInfo != null)
        {
            return XingHunInfo.FakeObjId;
        }
        else
        {
            return -1;
        }
    }
    /// <summary>
    /// Power is the sum, over the unit's attributes, of Ratio times value, truncated to int for
    /// each term. Attributes with no Tab_AttrPowerBase row, or with a value of 0 or less, add
    /// nothing. For example, Ratio 1.5 with value 3 adds 4. When the unit row is missing the label
    /// keeps its old text.
    /// </summary>
    public void InitPowerByLevel()
    {
        Tab_XingHunUnitBase XingHunInfo = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (XingHunInfo != null)
        {
            int Power = 0;
            for (int i = 0; i < XingHunInfo.AttrIdList.Count; i++)
            {
                Tab_AttrPowerBase AttrPower = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(XingHunInfo.AttrIdList[i]);
                if (AttrPower != null)
                {
                    if (XingHunInfo.AttrValueList[i] > 0)
                    {
                        Power += (int)(AttrPower.Ratio * XingHunInfo.AttrValueList[i]);
                    }
                }
            }
            m_AttrPowerByLevel.text = Power.ToString();
        }
    }
    /// <summary>
    /// For an inactive unit it shows the lock panel, hides both equip buttons, shows one lock group
    /// per unlock type and uses JugleCanAct to pick the can or cannot indicator. For an active unit
    /// it hides the lock panel and shows m_YiEquipBtn when this is the equipped id, otherwise
    /// m_EquipBtn.
    /// </summary>
    public void InitLevelUpItem()
    {
        Tab_XingHunUnitBase XingHunInfo = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (GameManager.gameManager.PlayerDataPool.XingHunData.IsActivityStarSoul(NowSelectId) == false)
        {
            m_LockPanel.SetActive(true);
            m_EquipBtn.SetActive(false);
            m_YiEquipBtn.SetActive(false);

            if (XingHunInfo != null)
            {
                // All three lock groups are turned off before the loop, so groups from a
                // previously shown unit do not stay visible.
                m_Lock1.SetActive(false); m_Lock2.SetActive(false); m_Lock3.SetActive(false);
                for (int i = 0; i < XingHunInfo.UnLockTypeList.Count; i++)
                {
                    if (XingHunInfo.UnLockTypeList[i] == 3)
                    {
                        // Type 3 takes its item id and required count from parameters 0 and 1, not
                        // from index i, the same way JugleCanAct reads them.
                        InitItemLock(XingHunInfo.UnLockParamList[0], XingHunInfo.UnLockParamList[1]);
                    }
                    else if (XingHunInfo.UnLockTypeList[i] == 2)
                    {
                        InitZhuanJingLock(XingHunInfo.UnLockParamList[i]);
                    }
                    else if (XingHunInfo.UnLockTypeList[i] == 1)
                    {
                        InitLevelUpLock(XingHunInfo.UnLockParamList[i]);
                    }
                    else if (XingHunInfo.UnLockTypeList[i] == 0)
                    {
                        InitZhuanZhiLock();
                    }
                }

                if (JugleCanAct(NowSelectId))
                {
                    m_CanLock.SetActive(true);
                    m_NoCanLock.SetActive(false);
                }
                else
                {
                    m_CanLock.SetActive(false);
                    m_NoCanLock.SetActive(true);
                }
            }
        }
        else
        {
            m_LockPanel.SetActive(false);
            m_EquipBtn.SetActive(false);
            m_YiEquipBtn.SetActive(false);
            if (GetSelectId() == NowSelectId)
            {
                m_YiEquipBtn.SetActive(true);
                m_EquipBtn.SetActive(false);
            }
            else
            {
                m_YiEquipBtn.SetActive(false);
                m_EquipBtn.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Reuses m_ExpItem's CItem, or a new one, clears it and sets it to the item id and the count
    /// held in the backpack, so the icon shows what the player owns.
    /// </summary>
    public void InitItemLock(int ItemId, int NeedCount)
    {
        m_Lock3.SetActive(true);

        int tempItemId = (int)(ItemId);
        int myCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tempItemId);

        Games.Item.CItem cItem = m_ExpItem.Item;
        if (cItem == null)
        {
            cItem = new Games.Item.CItem();
        }

        cItem.CleanUp();

        cItem.ItemId = tempItemId;
        cItem.ItemCount = myCount;

        m_ExpItem.ChangeItem(cItem);

        string countText = "";

        // The held count gets the UINeedGoldColor[1] colour when it is at most the need, so 5/5 is
        // coloured and 6/5 is plain.
        if (myCount <= NeedCount)
        {
            countText = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], myCount.ToString());
        }
        else
        {
            countText = myCount.ToString();
        }
        m_ExpItem.SetCountLabel(countText + "/" + NeedCount.ToString());
        m_ExpItem.SetNeedCount(NeedCount, true);
    }
    /// <summary>
    /// m_Dic2 gets one colour tag when the player has no ZhuanJing unit for this id and another
    /// when it has one. m_Lock2 is shown even when the table row is missing.
    /// </summary>
    public void InitZhuanJingLock(int ZhuanJingId)
    {
        Tab_XingHunZhuanJingBase infoZhuanJing = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetDataById(ZhuanJingId);

        if (infoZhuanJing != null)
        {
            string strName = infoZhuanJing.Name;
            if (GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnit(ZhuanJingId) == null)
            {
                m_Dic2.text = "[ff0a0aff]" + StrDictionary.GetClientDictionaryString("#{4318}", strName);
            }
            else
            {
                m_Dic2.text = "[00c200ff]" + StrDictionary.GetClientDictionaryString("#{4318}", strName);
            }
        }
        m_Lock2.SetActive(true);
    }
    public void InitZhuanZhiLock()
    {
        m_Dic1.text = StrDictionary.GetClientDictionaryString("#{8825}");//优先掌握已开启的主职业相连的星魂
        m_Lock1.SetActive(true);
    }
    /// <summary>
    /// Level is both the Tab_XingHunLevelUp row id and the XingHunLvl threshold. The text shows
    /// that row's Step and SubLevel, with one colour tag below the threshold and another at or
    /// above it. A missing unit row returns before m_Lock1 is shown, while a missing level row
    /// still shows it.
    /// </summary>
    public void InitLevelUpLock(int Level)
    {
        Tab_XingHunLevelUp infoLevelup = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(Level);
        if (infoLevelup != null)
        {
            int step = infoLevelup.SubLevel;
            int step1 = infoLevelup.Step;

            Tab_XingHunUnitBase info = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
            if (info == null)
            {
                return;
            }

            if (GetStarSoulLevel() < Level)
            {
                m_Dic1.text = "[ff0a0aff]" + StrDictionary.GetClientDictionaryString("#{4317}", step1, step);
            }
            else
            {
                m_Dic1.text = "[00c200ff]" + StrDictionary.GetClientDictionaryString("#{4317}", step1, step);
            }
        }
        m_Lock1.SetActive(true);
    }
    #region Att
    /// <summary>
    /// The loop indexes the three-slot label arrays by position in AttrIdList, so the list must
    /// have at most three entries. An AttrId of -1 hides only that value label. Values use one
    /// colour tag while the unit is inactive and another once it is active.
    /// </summary>
    public void InitAttPanel()
    {
        Tab_XingHunUnitBase info = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (info == null)
        {
            return;
        }
        for (int i = 0; i < info.AttrIdList.Count; i++)
        {
            if (info.AttrIdList[i] == -1)
            {
                m_CurAttItem[i].gameObject.SetActive(false);
                continue;
            }

            m_CurAttItem[i].gameObject.SetActive(true);

            string strName = UIManager.GetAttrNameById(info.AttrIdList[i]);
            m_AttName[i].text = strName;
            UITool.AdjustLabelXSpace(m_AttName[i], ":");

            if (!GameManager.gameManager.PlayerDataPool.XingHunData.IsActivityStarSoul(NowSelectId))
            {
                m_CurAttItem[i].text = "[a9a9a9]" + UIManager.GetAttrValueTxt(info.AttrValueList[i], (EPropertyType)(info.AttrIdList[i]));
            }
            else
            {
                m_CurAttItem[i].text = "[399FF6FF]" + UIManager.GetAttrValueTxt(info.AttrValueList[i], (EPropertyType)(info.AttrIdList[i]));
            }

        }
    }
    #endregion//结束周围显示部分
    #region Func
    /// <summary>
    /// True only when the player's MenPai/10 equals the unit's MenPai/10 (for example 23 and 27
    /// both give 2) and every condition of types 1 to 3 holds. Type 0 and other types are not
    /// checked here. It stops at the first condition that fails.
    /// </summary>
    public bool JugleCanAct(int nId)
    {
        Tab_XingHunUnitBase infoTab = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(nId);

        if ((GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10) != (infoTab.MenPai / 10))
        {
            return false;
        }


        if (infoTab != null)
        {
            bool bTag = true;
            for (int i = 0; i < infoTab.UnLockTypeList.Count; i++)
            {
                int enumType = infoTab.UnLockTypeList[i];
                if (enumType >= 0)
                {
                    switch (enumType)
                    {
                        case 1:
                            if (GetStarSoulLevel() < (infoTab.UnLockParamList[i]))
                            {
                                bTag = false;
                            }
                            break;
                        case 2:
                            if (GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnit(infoTab.UnLockParamList[i]) == null)
                            {
                                bTag = false;
                            }
                            break;
                        case 3:
                            // Like InitLevelUpItem, this reads the item id and count from
                            // parameters 0 and 1.
                            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(infoTab.UnLockParamList[0]) < infoTab.UnLockParamList[1])
                            {
                                bTag = false;
                            }
                            break;
                    }
                    if (bTag == false)
                    {
                        return false;
                    }
                }
            }
            return bTag;
        }
        return false;
    }

    #endregion //方法结束
    #region 直接由程序调用的接口
    /// <summary>
    /// The order matters. InitInspector must set the fields first, and NowSelectId must be set
    /// before InitItemList marks the selected entry and before the model and effect are chosen.
    /// HandleOnEnable is called directly with the panel's own name, so the subscriptions exist
    /// without waiting for an enable event.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();

        NowSelectId = GetSelectId();
        InitItemList();

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", m_CombatEffectRoot, 0, "zhandouli");

        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        UpdateFakeObj(GetShowFakeObjId());

        Tab_XingHunUnitBase info = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (info != null)
        {
            // Old children are destroyed first so only the current unit's effect sits under m_Eff.
            // SetSelectStarSoul does the same.
            NGUITools.DestroyChildren(m_Eff.transform);
            EffectManager.Instance.CreateEffect(info.EffectPath, m_Eff, 0, "BG_UI_qiyuan_01");
        }

        #region begin To Do

        RefreshPanel();
        HandleOnEnable(rootObj.name);
        #endregion

        CEventManager.Instance.RegisterEvent<string>(EEventType.StarSoulIllusionOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.StarSoulIllusionOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Runs the disable path for this panel, removes the enable and disable subscriptions made in
    /// Awake, then hides the model with true through OnDestroy.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.StarSoulIllusionOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.StarSoulIllusionOnDisable, HandleOnDisable);
        OnDestroy();
    }
    /// <summary>
    /// Advances the model each frame once it exists.
    /// </summary>
    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    /// <summary>
    /// Handles StarSoulIllusionChange. When m_ModleName is null, InitInspector has not set the
    /// fields, so nothing is touched.
    /// </summary>
    public void RefreshPanelDo()
    {
        if (m_ModleName == null)
        {
            return;
        }
        RefreshPanel();
        InitToDo();
    }

    public void InitToDo()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        InitLevelUpItem();
        SetRedStarSoul();

        for (int i = 0; i < m_ItemGrid.GetChildList().Count; i++)
        {
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetBattle();
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetAct();
        }
    }

    /// <summary>
    /// Refreshes, in order, the power, each grid item's marks, the lock and equip state, the
    /// attributes, the model name sprite and the red marks. All of it uses NowSelectId.
    /// </summary>
    public void RefreshPanel()
    {
        if (m_ModleName == null)
        {
            return;
        }
        InitPowerByLevel();
        for (int i = 0; i < m_ItemGrid.GetChildList().Count; i++)
        {
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetBattle();
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetAct();
        }
        InitLevelUpItem();

        InitAttPanel();

        Tab_XingHunUnitBase info = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (info != null)
        {
            m_ModleName.spriteName = info.StarSoulName;
        }
        SetRedStarSoul();
    }
    /// <summary>
    /// Choosing the id already shown does nothing. Otherwise it clears the selection on every grid
    /// item whose vBase.ID differs, leaves items with the new id as they are, rebuilds the model
    /// and effect for the new id and refreshes the panel.
    /// </summary>
    public void SetSelectStarSoul(int nId)
    {
        if (m_ModleName == null)
        {
            return;
        }
        if (NowSelectId == nId)
        {

        }
        else
        {
            NowSelectId = nId;
            if (m_ItemGrid == null)
            {
                return;
            }

            for (int i = 0; i < m_ItemGrid.GetChildList().Count; i++)
            {
                if (CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).vBase.ID != nId)
                {
                    CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).setSelect(false);
                }
            }

            UpdateFakeObj(GetShowFakeObjId());

            Tab_XingHunUnitBase info = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
            if (info != null)
            {
                m_ModleName.spriteName = info.StarSoulName;
                NGUITools.DestroyChildren(m_Eff.transform);
                EffectManager.Instance.CreateEffect(info.EffectPath, m_Eff, 0, "BG_UI_qiyuan_01");
            }
            RefreshPanel();
        }

    }

    /// <summary>
    /// Asks every grid item to update its own red mark.
    /// </summary>
    public void SetRedStarSoul()
    {
        for (int i = 0; i < m_ItemGrid.GetChildList().Count; i++)
        {
            CheckAndAddComp<IllusionItem>(m_ItemGrid.GetChildList()[i].gameObject, true, null).SetRed();
        }
    }
    /// <summary>
    /// Clears the grid, then adds a copy of m_Icon for each table row whose MenPai/10 matches the
    /// player's, and marks the row equal to NowSelectId as selected.
    /// </summary>
    public void InitItemList()
    {
        List<Tab_XingHunUnitBase> lstBase = new List<Tab_XingHunUnitBase>();

        Dictionary<int, Tab_XingHunUnitBase> list = DataInstance<Tab_XingHunUnitBase>.Instance.GetData();

        NGUITools.DestroyChildren(m_ItemGrid.transform);

        foreach (var pair in list)
        {
            Tab_XingHunUnitBase BaseTXT = pair.Value;

            int nRoleId = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10;
            if ((nRoleId) != (BaseTXT.MenPai / 10))
            {
                continue;
            }

            GameObject obj = NGUITools.AddChild(m_ItemGrid.gameObject, m_Icon, true);

            IllusionItem bloodBuf = CheckAndAddComp<IllusionItem>(obj, true, null);
            bloodBuf.InitItem(BaseTXT);
            if (BaseTXT.ID == NowSelectId)
            {
                bloodBuf.setSelect(true);
            }

            m_ItemGrid.Reposition();
        }
        
        // The final Reposition and ResetPosition lay out the grid and scroll view after every
        // child exists, and also when no row matched.
        m_ItemGrid.Reposition();
        m_ItemList.ResetPosition();
    }

    /// <summary>
    /// Acts only for an active unit with a table row. It shows tip 4319 with the unit name before
    /// any reply arrives, then sends OptType 2 for NowSelectId.
    /// </summary>
    public void OnClickChangeUnit()
    {
        if (GameManager.gameManager.PlayerDataPool.XingHunData.IsActivityStarSoul(NowSelectId))
        {
            Tab_XingHunUnitBase infoUnit = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
            if (infoUnit != null)
            {
                MessageTipManager.ShowTips(4319, infoUnit.Name);//装备成功

                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeXingHunUnit cg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeXingHunUnit();
                cg.OptType = 2;
                cg.nId = NowSelectId;

                NetworkSystem.Instance.SendMessage(cg);
            }
        }
    }
    /// <summary>
    /// Fires OpenStarSoulZhuanJing with the parameter of the first type-2 unlock condition, and
    /// does nothing when there is none.
    /// </summary>
    public void OnClickZhuanJing()
    {
        Tab_XingHunUnitBase info = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (info != null)
        {
            for (int i = 0; i < info.UnLockTypeList.Count; i++)
            {
                if (info.UnLockTypeList[i] == 2)
                {
                    CEventManager.Instance.FireEvent<int>(EEventType.OpenStarSoulZhuanJing, info.UnLockParamList[i]);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Sends OptType 1 for the shown unit whenever its table row exists. Unlike OnClickChangeUnit,
    /// it does not check activation on the client first.
    /// </summary>
    public void OnClickItemCultivate()
    {
        var data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(NowSelectId);
        if (data != null)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeXingHunUnit cg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeXingHunUnit();
            cg.OptType = 1;
            cg.nId = NowSelectId;

            NetworkSystem.Instance.SendMessage(cg);
        }
    }
    #endregion//结束接口
}
