/*
 * Shows another player's profile card: a rendered 3D model of that player, realm icon, name,
 * level, title, combat power, guild, partner, equipment slots, and two grids of base and advanced
 * attributes. Awake reads the other player's data once from GameManager and resolves the role base
 * row through the occupation table. When both lookups succeed, it fills each section in sequence.
 * Each attribute row is renamed to its own index, so the click handlers can recover which property
 * was tapped and pop a description tip beside it. Update keeps the fake model ticking, and the
 * intro buttons drive the pop-up animations of the property intro panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.Item;
using Games.GlobeDefine;
using Games.FakeObject;

public class OtherPlayerPropertyUILogic : ComponentBase
{
    /// <summary>
    /// 角色属性界面
    /// </summary>
#region 界面信息
    //人物贴图
    private UITexture m_OtherPlayerTex;
    /// <summary>
    /// Model built by CreatFakeObject; it is ticked in Update and hidden again in OnDestroy.
    /// </summary>
    private FakeObject m_FakeObject;
    /// <summary>
    /// Reference taken from GameManager in Awake; every Init and Set method reads from it, so they
    /// can only run after Awake assigns it.
    /// </summary>
    private OtherPlayerData m_OtherPlayerData;
    //境界
    private UISprite m_JingJieSprite;
    //名字
    private UILabel m_NameLabel;
    //等级
    private UILabel m_LevelLabel;
    //称号
    private UISprite m_TitleSprite;
    //巅峰称号图标
    private GameObject m_DianFengLvlBg;
    //战斗力
    private UILabel m_CombatPower;
    //公会名称
    private UILabel m_GuildName;
    //公会职位
    private UILabel m_GuildPosition;
    //伙伴名字
    private UILabel m_PartnerName;

    //玩家属性容器
    private GameObject m_normalPropertyContainer;
    /// <summary>
    /// Parent whose first eight children are the advanced rows, in the same order as
    /// m_advancePropertyNameId.
    /// </summary>
    private GameObject m_advanceGridContainer;
    /// <summary>
    /// Value labels collected by BindPropLabelEvent and indexed by eNormalPropIndex; the lists are
    /// created in Awake after the table lookups, so they stay null if Awake returns early.
    /// </summary>
    List<UILabel> m_lstNormalPropertyLabel;
    List<UILabel> m_lstAdvPropertyLabel;

    /// <summary>
    /// Order must match m_basePropertyNameId and the child order of m_normalPropertyContainer,
    /// because UpdateNormalPropertyLine uses the enum value directly as the label list index.
    /// </summary>
    public enum eNormalPropIndex
    {
        NP_HpMax = 0, NP_Attack, NP_Defence, NP_Critical, NP_Hit, NP_Miss
    }

    /// <summary>
    /// Offset added to a property type id to reach its description in Tab_StrDictionary; a property
    /// with id p reads entry p + 20000.
    /// </summary>
    const int PROPERTY_DESC_STR_DICT_ID_STA = 20000;

    /// <summary>
    /// Indexed directly by the guild position number in InitGuidInfo; slot 0 stays empty because a
    /// position of 0 or less takes the fallback branch and never reads this array.
    /// </summary>
    string[] m_GuildPostitionStr = new string[] {
        "",
        StrDictionary.GetSimpleString(1662291),
        StrDictionary.GetSimpleString(1662292),
        StrDictionary.GetSimpleString(1662293),
        StrDictionary.GetSimpleString(1662294),
        StrDictionary.GetSimpleString(1662295),
        StrDictionary.GetSimpleString(1662296)        
    };
    /// <summary>
    /// 玩家基本属性
    /// </summary>
    int[] m_basePropertyNameId = new int[]
    {
        (int)EPropertyType.ePropertyType_HealthMax,
        (int)EPropertyType.ePropertyType_AttackPhysics,
        (int)EPropertyType.ePropertyType_DefencePhysics,
        (int)EPropertyType.ePropertyType_Critical,
        (int)EPropertyType.ePropertyType_Hit,
        (int)EPropertyType.ePropertyType_Miss,
    };

    /// <summary>
    /// Order must match m_advancePropertyNameId and the child order of m_advanceGridContainer,
    /// because UpdateAdvancedPropertyLine uses the enum value as the label list index.
    /// </summary>
    public enum eAdvancedPropIndex
    {
        ADP_AttackSpeed = 0,
        ADP_MoveSpeed,
        ADP_ElemAttack,
        ADP_ElemDefence,
        ADP_DamageIncPercent,
        ADP_PMDamageDecPercent,
        ADP_CritDamInc, 
        ADP_CritDamDec
    }

    /// <summary>
    /// 玩家进阶属性
    /// </summary>
    int[] m_advancePropertyNameId = new int[]
    {
        (int)EPropertyType.ePropertyType_AttackSpeed,
        (int)EPropertyType.ePropertyType_MoveSpeed,
        (int)EPropertyType.ePropertyType_ElemAttack,
        (int)EPropertyType.ePropertyType_ElemDefence,
        (int)EPropertyType.ePropertyType_DamagePercent,
        (int)EPropertyType.ePropertyType_PMDamageDecPercentMust,
        (int)EPropertyType.ePropertyType_CritDamInc,
        (int)EPropertyType.ePropertyType_CritDamDec
    };

    /// <summary>
    /// Looked up in Awake; only AttackType is read, to choose whether the attack row is named
    /// physical or magic.
    /// </summary>
    private Tab_RoleBaseAttr m_RoleBaseData;

    //维诺尼卡装备
    UIItemCtrl m_EquipWepone;
    UIItemCtrl m_EquipClothes;
    UIItemCtrl m_EquipNeclace;
    UIItemCtrl m_EquipViceWeapon;
    UIItemCtrl m_EquipGlove;
    UIItemCtrl m_EquipHuTui;
    UIItemCtrl m_EquipYaoDai;
    UIItemCtrl m_EquipShoe;
    UIItemCtrl m_EquipRing1;
    UIItemCtrl m_EquipRing2;
    UIItemCtrl m_ShouHu;
    /// <summary>
    /// Filled from shown items that are absent from Tab_EquipAttr but present in Tab_CommonItem,
    /// not through the equip point switch.
    /// </summary>
    UIItemCtrl m_EquipXingHun;                        

    /// <summary>
    /// Public, but InitInspector overwrites it from attribute slot 23 and sets IsOtherPlayer on it.
    /// </summary>
    public PropertyIntroPanel m_PropertyInfoPanel;
#endregion
    
#region 成员函数
    //属性初始化
    private void InitInspector()
    {
         // Indices 0 to 24 must follow the order of the attribute list on the prefab; an index
         // past the end throws here and stops the rest of Awake.
         var lstGameObj = GetAttrList().m_lstGameObj;

         m_OtherPlayerTex = lstGameObj[0].GetComponent<UITexture>();
         m_JingJieSprite = lstGameObj[1].GetComponent<UISprite>();
         m_NameLabel = lstGameObj[2].GetComponent<UILabel>();
         m_LevelLabel = lstGameObj[3].GetComponent<UILabel>();
         m_TitleSprite = lstGameObj[4].GetComponent<UISprite>();
         m_DianFengLvlBg = lstGameObj[5];
         m_CombatPower = lstGameObj[6].GetComponent<UILabel>();
         m_GuildName = lstGameObj[7].GetComponent<UILabel>();
         m_GuildPosition = lstGameObj[8].GetComponent<UILabel>();
         m_PartnerName = lstGameObj[9].GetComponent<UILabel>();                

         m_normalPropertyContainer = lstGameObj[10];
         m_advanceGridContainer = lstGameObj[11];

         //new 装备
         m_EquipWepone = CheckAndAddComp<UIItemCtrl>(lstGameObj[12]);
         m_EquipClothes = CheckAndAddComp<UIItemCtrl>(lstGameObj[13]);
         m_EquipNeclace = CheckAndAddComp<UIItemCtrl>(lstGameObj[14]);
         m_EquipViceWeapon = CheckAndAddComp<UIItemCtrl>(lstGameObj[15]);
         m_EquipGlove = CheckAndAddComp<UIItemCtrl>(lstGameObj[16]);
         m_EquipHuTui = CheckAndAddComp<UIItemCtrl>(lstGameObj[17]);
         m_EquipYaoDai = CheckAndAddComp<UIItemCtrl>(lstGameObj[18]);
         m_EquipShoe = CheckAndAddComp<UIItemCtrl>(lstGameObj[19]);
         m_EquipRing1 = CheckAndAddComp<UIItemCtrl>(lstGameObj[20]);
         m_EquipRing2 = CheckAndAddComp<UIItemCtrl>(lstGameObj[21]);
         m_ShouHu = CheckAndAddComp<UIItemCtrl>(lstGameObj[22]);

         m_PropertyInfoPanel = CheckAndAddComp<PropertyIntroPanel>(lstGameObj[23]);
         m_EquipXingHun = CheckAndAddComp<UIItemCtrl>(lstGameObj[24]);

         // The flag is set once here, before ShowPropertyPanel ever calls Init on this panel.
         m_PropertyInfoPanel.IsOtherPlayer = true;
    }

    // Use this for initialization
    public override void Awake()
    {
        // Component references must be bound before any Init method writes to them.
        InitInspector();
        m_OtherPlayerData = GameManager.gameManager.OtherPlayerData;

        // Integer division drops the last digit of MenPai, so a MenPai of 23 looks up occupation
        // 20.
        Tab_OccupationBase occupationBaseData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(m_OtherPlayerData.MenPai / 10 * 10);

        // Without occupation or role base data, Awake stops here with no model, labels or
        // equipment filled; Update then does nothing because m_FakeObject stays null.
        if (null == occupationBaseData)
        {
            return;
        }
        m_RoleBaseData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occupationBaseData.RoleBaseId);
        if (null == m_RoleBaseData)
        {
            return;
        }
        
        m_lstNormalPropertyLabel = new List<UILabel>();
        m_lstAdvPropertyLabel = new List<UILabel>();

        //创建假人
        CreatFakeObject();
        //境界等级
        InitRealmLevel();
        //名字
        InitPlayerName();
        //等级
        InitPlayerLevel();
        //称号
        InitCurrTitle();
        
        //战力
        InitCombatPower();

        InitGuidInfo();

        // Must run before SetNormalProperties and SetAdvancedProperties, since those write into
        // the label lists this call fills.
        BindPropLabelEvent();

        SetNormalProperties();
        SetAdvancedProperties();

        InitOtherEquip();
        InitPartnerInfo();
    }
    
    private void Start()
    {

    }

    // Update is called once per frame
    public override void Update()
    {
        // Ticks the model each frame once CreatFakeObject has built it.
        if (m_FakeObject != null)
        {
            m_FakeObject.Update();
        }
    }

    /// <summary>
    /// Acts only when the passed name matches this object; any other name is ignored.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        //隐藏假人
        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj(false);
        }
    }

    void OnDestroy()
    {
        // Hides the model when the card is destroyed, passing true where the disable path passes
        // false.
        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj(true);
        }
    }

    /// <summary>
    /// 创建假人
    /// </summary>
    private void CreatFakeObject()
    {
        m_FakeObject = new FakeObject();

        // Model id derived from MenPai: a MenPai of 23 gives 2301.
        int humanID = m_OtherPlayerData.MenPai * 100 + 1;

        // Sums star counts over the shown equipment, skipping empty slots; three pieces with 2, 0
        // and 5 stars give 7, which is passed twice to the model setup.
        int allStarCount = 0;
        for (int i = 0; i < m_OtherPlayerData.ShowEquipList.Count; i++)
        {
            if (m_OtherPlayerData.ShowEquipList[i].Equip != null)
            {
                allStarCount += m_OtherPlayerData.ShowEquipList[i].Equip.StarCount;
            }
        }

        m_FakeObject.initFakeObject(humanID,
              GameManager.gameManager.ActiveScene.FakeObjTrans,
              GameDefine_Globe.EFakeObjType.eFakeObjType_RoleShow,
              -1,
              m_OtherPlayerData.WingId,
              m_OtherPlayerData.MenPai,
              allStarCount,
              allStarCount,
              -1,
              GameManager.gameManager.OtherPlayerData.ActivityAvatarID, 
              EFakeObjActivityAvatarType.eFOA_OtherPlayer);

        // The UITexture displays what the fake object camera renders into its target texture, so
        // the model appears inside the card.
        m_OtherPlayerTex.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }

    /// <summary>
    /// 境界阶位初始化
    /// </summary>
    private void InitRealmLevel()
    {
        Int32 realmLevel = m_OtherPlayerData.BigLevel;
        m_JingJieSprite.spriteName = UITool.GetJingJieSprite(realmLevel);
    }

    /// <summary>
    /// 名字初始
    /// </summary>
    private void InitPlayerName()
    {
        m_NameLabel.text = m_OtherPlayerData.Name;
    }

    /// <summary>
    /// 角色等级
    /// </summary>
    private void InitPlayerLevel()
    {
        // Levels above 370 are shown as the excess, with the DianFeng background on: level 375
        // reads "5", while level 370 reads "Lv.370" with the background off.
        int realmLv = 370;

        if (m_OtherPlayerData.Level > realmLv)
        {
            m_LevelLabel.text = (m_OtherPlayerData.Level - realmLv) + "";

            m_DianFengLvlBg.SetActive(true);
        }
        else
        {
            m_LevelLabel.text = "Lv." + m_OtherPlayerData.Level.ToString();

            m_DianFengLvlBg.SetActive(false);
        }
    }

    /// <summary>
    /// 称号
    /// </summary>
    private void InitCurrTitle()
    {
        int currTitle = m_OtherPlayerData.CurrentTitle;

        m_TitleSprite.spriteName = UITool.GetCurrentTitleSprite(currTitle);
    }

    private void InitOtherEquip()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip> listEquip = GameManager.gameManager.OtherPlayerData.ShowEquipList;        

        // A null or empty list leaves every slot unchanged.
        if (null != listEquip && listEquip.Count > 0)
        {
            for (int i = 0; i < listEquip.Count; ++i)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip tempEquip = listEquip[i];
                // Empty slots carry no item and are skipped.
                if (null == tempEquip.Equip)
                {
                    continue;
                }

                // Items known to Tab_EquipAttr go to the slot named by their Component value;
                // otherwise the item must exist in Tab_CommonItem and is shown in the XingHun
                // slot.
                if (null != DataInstance<Tab_EquipAttr>.Instance.GetDataById(tempEquip.Equip.ItemId))
                {
                    CItem equip = new CItem(tempEquip.Equip);
                    SetPlayerEquipCItem(equip, tempEquip.Component);
                }
                else
                {
                    if (null == DataInstance<Tab_CommonItem>.Instance.GetDataById(tempEquip.Equip.ItemId))
                    {
                        return;
                    }
                    CItem xinghunItem = new CItem(tempEquip.Equip);
                    m_EquipXingHun.ChangeItem(xinghunItem);
                }
            }
        }
    }

    /// <summary>
    /// Maps an equip point to its UI slot; points without a case fall to default and are not shown.
    /// </summary>
    private void SetPlayerEquipCItem(CItem equip, Int32 equip_id)
    {
        switch ((EEquipPoint)equip_id)
        {
            case EEquipPoint.eEquipPoint_VolkWeapon:
                {
                    m_EquipWepone.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkDress:
                {
                    m_EquipClothes.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkNecklace:
                {
                    m_EquipNeclace.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkViceWeapon:
                {
                    m_EquipViceWeapon.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkGlove:
                {
                    m_EquipGlove.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkWaistBand:
                {
                    m_EquipYaoDai.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkRing1:
                {
                    m_EquipRing1.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkRing2:
                {
                    m_EquipRing2.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkShoe:
                {
                    m_EquipShoe.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkTalisman1:
                {
                    m_ShouHu.ChangeItem(equip);
                }
                break;
            case EEquipPoint.eEquipPoint_VolkNeedle:
                {
                    // The Needle equip point is shown in the HuTui slot.
                    m_EquipHuTui.ChangeItem(equip);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 战斗力
    /// </summary>
    private void InitCombatPower()
    {
        m_CombatPower.text = m_OtherPlayerData.CombatPower.ToString();
    }

    /// <summary>
    /// 公会信息
    /// </summary>
    private void InitGuidInfo()
    {
        // Without a guild, both labels show fallback dictionary strings. With a guild, a position
        // above 0 picks its title from m_GuildPostitionStr. Otherwise the position label uses the
        // same fallback as the no-guild case.
        if (string.IsNullOrEmpty(m_OtherPlayerData.GuildName))
        {
            m_GuildName.text = StrDictionary.GetSimpleString(1662218);
            m_GuildPosition.text = StrDictionary.GetSimpleString(1662020);
        }
        else
        {
            m_GuildName.text = m_OtherPlayerData.GuildName;
            if (m_OtherPlayerData.GuildPostition > 0)
            {
                m_GuildPosition.text = m_GuildPostitionStr[m_OtherPlayerData.GuildPostition];
            }
            else
            {
                m_GuildPosition.text = StrDictionary.GetSimpleString(1662020);
            }
        }
    }

    private void InitPartnerInfo()
    {
        // A missing partner name shows a dictionary fallback string instead.
        if(string.IsNullOrEmpty(m_OtherPlayerData.PartnerName))
        {            
            m_PartnerName.text = StrDictionary.GetSimpleString(1662297);
        }
        else
        {
            m_PartnerName.text = m_OtherPlayerData.PartnerName;
        }
    }

    /// <summary>
    /// 绑定属性Label响应函数
    /// </summary>
    private void BindPropLabelEvent()
    {
        GameObject gObj;
        // Each child row is renamed to its loop index, so the third base row becomes "2", and its
        // ValueLabel is stored at the same index; the click handlers parse the name back into that
        // index.
        for (int i = 0; i < m_basePropertyNameId.Length; i++)
        {
            gObj = m_normalPropertyContainer.transform.GetChild(i).gameObject;

            m_lstNormalPropertyLabel.Add(gObj.transform.Find("ValueLabel").GetComponent<UILabel>());
            gObj.name = i.ToString();

            UIEventListener.Get(gObj).onClick = NormalPropertyLabelOnClick;
        }

        // Advanced rows get the same treatment with their own list and handler; both ranges start
        // at 0, so a separate handler and name array keep the two grids apart.
        for (int i = 0; i < m_advancePropertyNameId.Length; i++)
        {
            gObj = m_advanceGridContainer.transform.GetChild(i).gameObject;

            m_lstAdvPropertyLabel.Add(gObj.transform.Find("ValueLabel").GetComponent<UILabel>());
            gObj.name = i.ToString();

            UIEventListener.Get(gObj).onClick = AdvancedPropertyLabelOnClick;
        }
    }

    /// <summary>
    /// 基础属性Label点击
    /// </summary>
    private void NormalPropertyLabelOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        // For row "1" the description id is m_basePropertyNameId[1] + 20000, which follows the
        // attack type chosen in SetNormalProperties.
        int nIndex = int.Parse(vGo.name);
        Tab_StrDictionary dictData 
            = DataInstance<Tab_StrDictionary>.Instance.GetDataById(m_basePropertyNameId[nIndex] + PROPERTY_DESC_STR_DICT_ID_STA);

        // Without a description entry, no tip is shown.
        if (null == dictData)
        {
            return;
        }
        string strMsg = dictData.StrDictionary;
        this.ShowTips(vGo, strMsg, nIndex);
    }

    /// <summary>
    /// 进阶属性Label点击
    /// </summary>
    private void AdvancedPropertyLabelOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        int nIndex = int.Parse(vGo.name);
        Tab_StrDictionary dictData = DataInstance<Tab_StrDictionary>.Instance.GetDataById(m_advancePropertyNameId[nIndex] + PROPERTY_DESC_STR_DICT_ID_STA);

        if (null == dictData)
        {
            return;
        }
        string strMsg = dictData.StrDictionary;
        this.ShowTips(vGo, strMsg, nIndex);
    }

    /// <summary>
    /// 显示属性简介
    /// </summary>
    private void ShowTips(GameObject vGo, string strMsg, int nIndex)
    {
        // Rows alternate between two columns: even indices put the tip to the right, odd indices
        // to the left. With a collider width of 200, index 0 gives an offset of 135 and index 1
        // gives -340.
        int width = (int)vGo.transform.GetComponent<BoxCollider>().size.x;
        int offset_x = width - 65;
        if (nIndex % 2 == 0)
        {
            offset_x = width - 65;
        }
        else
        {
            offset_x = -width - 140;
        }
        this.ShowProperDescTips(vGo, strMsg, new Vector3(offset_x, 0, 0));
    }

    /// <summary>
    /// 显示属性Tips
    /// </summary>
    private void ShowProperDescTips(GameObject go, string msg, Vector3 offset)
    {        
        // The row is moved under the first UIRoot so its localPosition is in root space for
        // placing the tip, then put back under its original parent.
        Transform trans = go.transform.parent.transform;
        UIRoot root = UIRoot.list[0];
        go.transform.SetParent(root.transform);        
        PopTip.Instance.ToPopStrMsgTips(msg, go.transform.localPosition + offset, true);
        go.transform.SetParent(trans);
    }

    #region 设置属性

    /// <summary>
    /// 设置基本属性
    /// </summary>
    private void SetNormalProperties()
    {
        //物理攻防 法术攻防
        if (m_RoleBaseData.AttackType == 0)     //物理攻防
        {
            m_basePropertyNameId[1] = (int)EPropertyType.ePropertyType_AttackPhysics;
            //基础攻击
            UpdateNormalPropertyLine(eNormalPropIndex.NP_Attack, m_OtherPlayerData.PMAttack);
        }
        else //法术攻防
        {
            m_basePropertyNameId[1] = (int)EPropertyType.ePropertyType_AttackMagic;
            //基础攻击
            UpdateNormalPropertyLine(eNormalPropIndex.NP_Attack, m_OtherPlayerData.PMAttack);
        }

        for (int i = 0; i < m_basePropertyNameId.Length; i++)
        {
            // Name labels come from the client dictionary key "#{id}", so slot 1 shows the name
            // chosen above.
            GameObject clickable_gObj = m_normalPropertyContainer.transform.GetChild(i).Find("NameLabel").gameObject;
            UILabel nameLabel = clickable_gObj.GetComponent<UILabel>();
            nameLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_basePropertyNameId[i] + "}");
            AdjustLabelXSpace(nameLabel);
        }

        //物防
        UpdateNormalPropertyLine(eNormalPropIndex.NP_Defence, m_OtherPlayerData.PMDefence);
        //气血
        UpdateNormalPropertyLine(eNormalPropIndex.NP_HpMax, m_OtherPlayerData.HpMax);
        //暴击
        UpdateNormalPropertyLine(eNormalPropIndex.NP_Critical, m_OtherPlayerData.Critical);
        //命中
        UpdateNormalPropertyLine(eNormalPropIndex.NP_Hit, m_OtherPlayerData.Hit);
        //闪避
        UpdateNormalPropertyLine(eNormalPropIndex.NP_Miss, m_OtherPlayerData.Miss);        
    }

    /// <summary>
    /// 调整Label文本X方向间距
    /// </summary>
    /// <param name="vLabel"></param>
    void AdjustLabelXSpace(UILabel vLabel)
    {
        // Two-character names get a spacing of 36 and three-character names 10; other lengths keep
        // the spacing already on the label.
        if (vLabel.text.Length == 2)
        {
            vLabel.floatSpacingX = 36f;
        }
        else if (vLabel.text.Length == 3)
        {
            vLabel.floatSpacingX = 10f;
        }
    }
    /// <summary>
    ///  更新角色基本属性
    /// </summary>
    /// <param name="propertyIndex"></param>
    public void UpdateNormalPropertyLine(eNormalPropIndex propertyIndex, Int64 value)
    {
        // Maps the row to the property type that GetAttrValueTxt uses to format the value; the
        // text goes to the label at the enum's index.
        EPropertyType propertyType = EPropertyType.EPT_Invaild;
        switch (propertyIndex)
        {                      
            //基础攻击
            case eNormalPropIndex.NP_Attack:                
                 propertyType = EPropertyType.ePropertyType_AttackPhysics;
                 break;                
            //物理防御
            case eNormalPropIndex.NP_Defence:
                propertyType = EPropertyType.ePropertyType_DefencePhysics;
                break;
            //生命值
            case eNormalPropIndex.NP_HpMax:
                propertyType = EPropertyType.ePropertyType_HealthMax;                
                break;
            //暴击
            case eNormalPropIndex.NP_Critical:
                propertyType = EPropertyType.ePropertyType_Critical;
                break;
            //命中
            case eNormalPropIndex.NP_Hit:
                propertyType = EPropertyType.ePropertyType_Hit;
                break;
            //闪避
            case eNormalPropIndex.NP_Miss:
                propertyType = EPropertyType.ePropertyType_Miss;
                break;
        }

        // Indexing assumes BindPropLabelEvent has already filled all six labels.
        m_lstNormalPropertyLabel[(int)propertyIndex].text = UIManager.GetAttrValueTxt(value, propertyType);
    }

    /// <summary>
    /// 设置玩家进阶属性
    /// </summary>
    public void SetAdvancedProperties()
    {
        // Same naming pass as for the base rows, over the eight advanced rows.
        for (int i = 0; i < m_advancePropertyNameId.Length; i++)
        {
            GameObject clickable_gObj = m_advanceGridContainer.transform.GetChild(i).Find("NameLabel").gameObject;
            UILabel nameLabel = clickable_gObj.GetComponent<UILabel>();
            nameLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_advancePropertyNameId[i] + "}");
            AdjustLabelXSpace(nameLabel);
        }

        // AttackSpeed is truncated to int, and MoveSpeed is scaled by 20 before truncation, so a
        // MoveSpeed of 3.5 shows as 70.
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_AttackSpeed, (int)m_OtherPlayerData.AttackSpeed);
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_MoveSpeed, (int)(m_OtherPlayerData.MoveSpeed * 20));
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_ElemAttack, m_OtherPlayerData.ElemAttack);
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_ElemDefence, m_OtherPlayerData.ElemDefence);
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_DamageIncPercent, m_OtherPlayerData.GetDamageIncPercent());
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_PMDamageDecPercent, m_OtherPlayerData.GetPMDamageDecPercent());
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_CritDamInc, m_OtherPlayerData.CritDamInc);
        UpdateAdvancedPropertyLine(eAdvancedPropIndex.ADP_CritDamDec, m_OtherPlayerData.CritDamDec);
    }

    public void UpdateAdvancedPropertyLine(eAdvancedPropIndex adPropertyIndex, int value)
    {
        EPropertyType propertyType = EPropertyType.EPT_Invaild;
        switch (adPropertyIndex)
        {
            case eAdvancedPropIndex.ADP_AttackSpeed:
                propertyType = EPropertyType.ePropertyType_AttackSpeed;
                break;
            case eAdvancedPropIndex.ADP_CritDamDec:
                propertyType = EPropertyType.ePropertyType_CritDamDec;
                break;
            case eAdvancedPropIndex.ADP_CritDamInc:
                propertyType = EPropertyType.ePropertyType_CritDamInc;
                break;
            case eAdvancedPropIndex.ADP_DamageIncPercent:
                propertyType = EPropertyType.ePropertyType_DamagePercent;
                break;
            case eAdvancedPropIndex.ADP_ElemAttack:
                propertyType = EPropertyType.ePropertyType_ElemAttack;
                break;
            case eAdvancedPropIndex.ADP_ElemDefence:
                propertyType = EPropertyType.ePropertyType_ElemDefence;
                break;
            case eAdvancedPropIndex.ADP_MoveSpeed:
                propertyType = EPropertyType.ePropertyType_MoveSpeed;
                break;
            case eAdvancedPropIndex.ADP_PMDamageDecPercent:
                propertyType = EPropertyType.ePropertyType_PMDamageDecPercentMust;
                break;           
        }
        // An index with no matching label leaves the UI unchanged.
        if ((int)adPropertyIndex >= 0 && (int)adPropertyIndex < m_lstAdvPropertyLabel.Count)
        {
            m_lstAdvPropertyLabel[(int)adPropertyIndex].text = UIManager.GetAttrValueTxt(value, propertyType);
        }
    }

    #endregion

    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    public void CloseBtnOnClick()
    {
        // Closes the other player's card, then plays the click sound.
        UIManager.CloseUI(EUIID.UI_PlayerCardOhter, true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.eSID_UI_ComClick1);        
    }

    /// <summary>
    /// 打开属性界面
    /// </summary>
    public void ShowPropertyPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.eSID_UI_ComClick);
        // Plays the zoom pop animation on the intro panel root, then fills the panel.
        UIAnimationUtil.AddPopUIAnimation((int)eAnimationType.EUI_ANIMATION_ZOOM_SCALE, m_PropertyInfoPanel.rootObj);
        m_PropertyInfoPanel.Init();
    }

    public void IntroCloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.eSID_UI_ComClick);
        // Plays the common close animation; IntroPanelCloseFinished deactivates the root only
        // after it ends.
        UIAnimationUtil.CommonCloseUI(m_PropertyInfoPanel.rootObj, IntroPanelCloseFinished);
    }

    private void IntroPanelCloseFinished()
    {
        m_PropertyInfoPanel.rootObj.SetActive(false);
    }

    #endregion
}
