/*
 * Drives a settings panel for automatic combat and idle play: it binds a fixed list of UI objects,
 * shows each stored option, and writes user changes back through the game's settings manager.
 * Awake wires every widget in InitInspector, then each Init method reads current values from
 * PlayerPreferenceData, PlayerDataPool or GameManager.IsGuaJiOpen and sets markers, icons and
 * labels. Combat area, skill, HP and camera-shake clicks update their own display at once. The
 * idle switches and drop filters only request a toggle and are redrawn when the
 * ENET_GuaJiSetChanged event reaches UpdateGuaJiSet. Dispose relies on the fields Awake filled, so
 * it must run after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;
using ixlavo.hotfix;

/// <summary>
/// 战斗设置逻辑
/// </summary>
public class CombatSetLogic : ComponentBase
{
    /// <summary>
    /// InitInspector must run first because every later Init method reads the fields it fills.
    /// OnEnable is called by hand at the end to register the idle-setting event listener, and
    /// Dispose undoes that through OnDisable.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        InitHpUsed();
        InitCombatArea();
        InitSkillIcon(); // 要放在CheckSkill()前，主要是为了动态修改内观技能和心魂技能的技能图标
        InitAutoCombat();
        CheckSkill();
        InitAutoDropItem();
        InitAutoBuy();
        InitAutoSale();
        InitAutoTunShi();
        InitAutoRelive();
        InitGuaJiTime();
        InitShakeCamera();
        OnEnable();
    }

    void InitInspector()
    {
        // The AttributeList is read by position, so it needs at least 30 entries in exactly this
        // order (0 HP label, 1 slider, 2 to 4 area buttons, 5 to 9 skill toggles, 10 to 14 skill
        // slots, and so on up to 29); inserting or reordering an entry in the prefab shifts every
        // later binding.
        List<GameObject> lstObj = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_HpPercent = lstObj[0].GetComponent<UILabel>();
        m_HpSlider = lstObj[1].GetComponent<UISlider>();
        // Each slider change calls SetHpCurPercent, which clamps the value and passes it to the
        // settings manager.
        m_HpSlider.GetComponent<UISlider>().onChange.Add(new EventDelegate(new EventDelegate.Callback(SetHpCurPercent)));
        m_CombatArea_Hight = lstObj[2];
        m_CombatArea_Hight.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatArea_Hight)));
        m_CombatArea_Middle = lstObj[3];
        m_CombatArea_Middle.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatArea_Middle)));
        m_CombatArea_Low = lstObj[4];
        m_CombatArea_Low.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatArea_Low)));
        m_CombatSkill_1 = lstObj[5];
        m_CombatSkill_1.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatSkill_1)));
        m_CombatSkill_2 = lstObj[6];
        m_CombatSkill_2.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatSkill_2)));
        m_CombatSkill_3 = lstObj[7];
        m_CombatSkill_3.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatSkill_3)));
        m_CombatSkill_4 = lstObj[8];
        m_CombatSkill_4.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatSkill_4)));
        m_CombatSkill_5 = lstObj[9];
        m_CombatSkill_5.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatSkill_5)));
        m_Skill_1 = lstObj[10];
        m_Skill_2 = lstObj[11];
        m_Skill_3 = lstObj[12];
        m_Skill_4 = lstObj[13];
        m_Skill_5 = lstObj[14];
        m_AutoDropItemSwitch = lstObj[15];
        // Both children of each switch object call the same handler, so clicking either the open
        // or the closed half toggles the setting.
        m_AutoDropItemSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(DropItemSwitchBtnOnClick)));
        m_AutoDropItemSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(DropItemSwitchBtnOnClick)));
        m_AutoBuySwitch = lstObj[16];
        m_AutoBuySwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(AutoBuyBtnOnClick)));
        m_AutoBuySwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(AutoBuyBtnOnClick)));
        m_AutoSaleSwitch = lstObj[17];
        m_AutoSaleSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(AutoSaleBtnOnClick)));
        m_AutoSaleSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(AutoSaleBtnOnClick)));
        m_AutoTunShiSwitch = lstObj[18];
        m_AutoTunShiSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(TunSHiBtnOnClick)));
        m_AutoTunShiSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(TunSHiBtnOnClick)));
        m_AutoReliveSwitch = lstObj[19];
        m_AutoReliveSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(ReliveBtnOnClick)));
        m_AutoReliveSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(ReliveBtnOnClick)));
        m_WhileBtn = lstObj[20];
        // The five drop filters use UIEventListener instead of UIButton.onClick because that
        // callback receives the clicked GameObject, which lets one handler, DropItemBtnOnClick,
        // tell the buttons apart by reference.
        UIEventListener.Get(m_WhileBtn).onClick = DropItemBtnOnClick;
        m_BlueBtn = lstObj[21];
        UIEventListener.Get(m_BlueBtn).onClick = DropItemBtnOnClick;
        m_DiamondBtn = lstObj[22];
        UIEventListener.Get(m_DiamondBtn).onClick = DropItemBtnOnClick;
        m_YaoBtn = lstObj[23];
        UIEventListener.Get(m_YaoBtn).onClick = DropItemBtnOnClick;
        m_OtherBtn = lstObj[24];
        UIEventListener.Get(m_OtherBtn).onClick = DropItemBtnOnClick;
        m_TimeLabel = lstObj[25].GetComponent<UILabel>();
        // The add-time widget is kept as a UISprite because AddTimeBtnOnClick needs its width and
        // height to place the item tip.
        m_AddTimeBtn = lstObj[26].GetComponent<UISprite>();
        m_AddTimeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(AddTimeBtnOnClick)));
        m_ShakeCameraBtn = lstObj[27];
        m_ShakeCameraBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(ShakeCameraBtnOnClick)));
        m_CombatSkill_6 = lstObj[28];
        m_CombatSkill_6.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SetCombatSkill_6)));
        m_Skill_6 = lstObj[29];
    }

    /// <summary>
    /// Any positive CombatShakeCamera value counts as on; zero or a negative value counts as off.
    /// </summary>
    void InitShakeCamera()
    {
        if (PlayerPreferenceData.CombatShakeCamera > 0)
        {
            SetSelectTrue(m_ShakeCameraBtn);
        }
        else
        {
            SetSelectFalse(m_ShakeCameraBtn);
        }
    }

    /// <summary>
    /// Flips the preference between 1 and 0 and redraws the marker right away; a stored value above
    /// 1 still counts as on and becomes 0 on the next click.
    /// </summary>
    public void ShakeCameraBtnOnClick()
    {
        if (PlayerPreferenceData.CombatShakeCamera > 0)
        {
            PlayerPreferenceData.CombatShakeCamera = 0;
            SetSelectFalse(m_ShakeCameraBtn);
        }
        else
        {
            PlayerPreferenceData.CombatShakeCamera = 1;
            SetSelectTrue(m_ShakeCameraBtn);
        }
    }
    /// <summary>
    /// The stored percent is shown as text and mapped to the slider range 0 to 1, for example 30
    /// becomes "30%" and 0.3.
    /// </summary>
    void InitHpUsed()
    {
        int nHpUsedPercent = PlayerPreferenceData.AutoCombatHpUseDrug;
        m_HpPercent.text  = nHpUsedPercent + "%";
        m_HpSlider.value = (float)nHpUsedPercent / 100;
    }

    /// <summary>
    /// Converts the slider position into a whole percent clamped to 1 through 99, so the threshold
    /// can never be 0 or 100. For example 0.004 rounds to 0 and becomes 1, and 0.996 rounds to 100
    /// and becomes 99. Only the label and the settings manager are updated here; the slider itself
    /// keeps its unclamped position.
    /// </summary>
    public void SetHpCurPercent()
    {
        if(m_HpSlider != null)
        {
            int nPercent = Mathf.RoundToInt(m_HpSlider.value * 100);
            
            if (nPercent < 1)
            {
                nPercent = 1;
            }

            if (nPercent > 99)
            {
                nPercent = 99;
            }

            m_HpPercent.text = nPercent + "%";
            GameManager.gameManager.GameSettingManager.SetHupUsedPercent(nPercent);
        }
    }

    /// <summary>
    /// Only the stored ranges 10, 15 and 20 are recognised, mapped to Low, Middle and High. Any
    /// other value leaves all three markers as they are in the prefab and sends nothing to the
    /// settings manager.
    /// </summary>
    void InitCombatArea()
    {
        int nSelfRange = PlayerPreferenceData.AutoCombatRange;
        switch (nSelfRange)
        {
            case 10:
                SetSelectTrue(m_CombatArea_Low);
                SetSelectFalse(m_CombatArea_Middle);
                SetSelectFalse(m_CombatArea_Hight);
                GameManager.gameManager.GameSettingManager.SetCombatArea_Low();
                break;
            case 15:
                SetSelectTrue(m_CombatArea_Middle);
                SetSelectFalse(m_CombatArea_Low);
                SetSelectFalse(m_CombatArea_Hight);
                GameManager.gameManager.GameSettingManager.SetCombatArea_Middle();
                break;
            case 20:
                SetSelectTrue(m_CombatArea_Hight);
                SetSelectFalse(m_CombatArea_Middle);
                SetSelectFalse(m_CombatArea_Low);
                GameManager.gameManager.GameSettingManager.SetCombatArea_Hight();
                break;
            default:
                break;
        }
    }

    // 自动战斗范围 
    public void SetCombatArea_Hight()
    {
        // The three area buttons act as a radio group: each handler turns its own marker on, the
        // other two off, and then stores the choice.
        SetSelectTrue(m_CombatArea_Hight);
        SetSelectFalse(m_CombatArea_Middle);
        SetSelectFalse(m_CombatArea_Low);
        GameManager.gameManager.GameSettingManager.SetCombatArea_Hight();
    }
    // 自动战斗范围
    public void SetCombatArea_Middle()
    {
        SetSelectTrue(m_CombatArea_Middle);
        SetSelectFalse(m_CombatArea_Low);
        SetSelectFalse(m_CombatArea_Hight);
        GameManager.gameManager.GameSettingManager.SetCombatArea_Middle();
    }
    // 自动战斗范围
    public void SetCombatArea_Low()
    {
        SetSelectTrue(m_CombatArea_Low);
        SetSelectFalse(m_CombatArea_Middle);
        SetSelectFalse(m_CombatArea_Hight);
        GameManager.gameManager.GameSettingManager.SetCombatArea_Low();
    }

    /// <summary>
    /// Bits 1 through 6 of AutoCombatSkillUseDrug map one to one onto the six skill toggles
    /// m_CombatSkill_1 to m_CombatSkill_6; a set bit shows the toggle as selected.
    /// </summary>
    void InitAutoCombat()
    {
        int nSkillUsed = PlayerPreferenceData.AutoCombatSkillUseDrug;
        if (BitOperator.GetBitFlag(nSkillUsed, 1))
        {
            SetSelectTrue(m_CombatSkill_1);
        }
        else
        {
            SetSelectFalse(m_CombatSkill_1);
        }

        if (BitOperator.GetBitFlag(nSkillUsed, 2))
        {
            SetSelectTrue(m_CombatSkill_2);
        }
        else
        {
            SetSelectFalse(m_CombatSkill_2);
        }

        if (BitOperator.GetBitFlag(nSkillUsed, 3))
        {
            SetSelectTrue(m_CombatSkill_3);
        }
        else
        {
            SetSelectFalse(m_CombatSkill_3);
        }

        if (BitOperator.GetBitFlag(nSkillUsed, 4))
        {
            SetSelectTrue(m_CombatSkill_4);
        }
        else
        {
            SetSelectFalse(m_CombatSkill_4);
        }

        if (BitOperator.GetBitFlag(nSkillUsed, 5))
        {
            SetSelectTrue(m_CombatSkill_5);
        }
        else
        {
            SetSelectFalse(m_CombatSkill_5);
        }

        if (BitOperator.GetBitFlag(nSkillUsed, 6))
        {
            SetSelectTrue(m_CombatSkill_6);
        }
        else
        {
            SetSelectFalse(m_CombatSkill_6);
        }
    }

    // 武功
    public void SetCombatSkill_1()
    {
        // Each skill handler reads its bit fresh from PlayerPreferenceData, so the toggle
        // direction depends on the stored flag and not on the marker. The marker is redrawn here,
        // and SetAutoCombatSet receives the same bit index together with the new state.
        if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, 1))
        {
            SetSelectFalse(m_CombatSkill_1);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(1, false);
        }
        else
        {
            SetSelectTrue(m_CombatSkill_1);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(1, true);
        }
    }
    // 拳掌
    public void SetCombatSkill_2()
    {
        if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, 2))
        {
            SetSelectFalse(m_CombatSkill_2);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(2, false);
        }
        else
        {
            SetSelectTrue(m_CombatSkill_2);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(2, true);
        }
    }
    // 点穴
    public void SetCombatSkill_3()
    {
        if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, 3))
        {
            SetSelectFalse(m_CombatSkill_3);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(3, false);
        }
        else
        {
            SetSelectTrue(m_CombatSkill_3);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(3, true);
        }
    }
    // 内观
    public void SetCombatSkill_4()
    {
        if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, 4))
        {
            SetSelectFalse(m_CombatSkill_4);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(4, false);
        }
        else
        {
            SetSelectTrue(m_CombatSkill_4);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(4, true);
        }
    }
    // 神通
    public void SetCombatSkill_5()
    {
        if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, 5))
        {
            SetSelectFalse(m_CombatSkill_5);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(5, false);
        }
        else
        {
            SetSelectTrue(m_CombatSkill_5);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(5, true);
        }
    }

    // 心魂
    public void SetCombatSkill_6()
    {
        if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, 6))
        {
            SetSelectFalse(m_CombatSkill_6);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(6, false);
        }
        else
        {
            SetSelectTrue(m_CombatSkill_6);
            GameManager.gameManager.GameSettingManager.SetAutoCombatSet(6, true);
        }
    }

    /// <summary>
    /// Shows or hides the skill slots 1 to 5 according to function-open bits in
    /// PlayerDataPool.FunctionOpen; a hidden slot keeps its icon and toggle state, it is just not
    /// visible. Slot 6 is decided separately by CheckStarSoulSkill.
    /// </summary>
    void CheckSkill()
    {
        byte[] cFunctionOpen = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        
        // 武功
        if (BitOperator.GetBitFlag(cFunctionOpen, EFunctionOpenType.EFunctionOpen_StudyWuGong))
        {
            m_Skill_1.SetActive(true);
        }
        else
        {
            m_Skill_1.SetActive(false);
        }

        // 拳掌
        if (BitOperator.GetBitFlag(cFunctionOpen, EFunctionOpenType.EFunctionOpen_StudyQuanZhang))
        {
            m_Skill_2.SetActive(true);
        }
        else
        {
            m_Skill_2.SetActive(false);
        }

        // 点穴
        if (BitOperator.GetBitFlag(cFunctionOpen, EFunctionOpenType.EFunctionOpen_StudyDianXue))
        {
            m_Skill_3.SetActive(true);
        }
        else
        {
            m_Skill_3.SetActive(false);
        }

        // 神通
        if (BitOperator.GetBitFlag(cFunctionOpen, EFunctionOpenType.EFunctionOpen_MiJi))
        {
            m_Skill_5.SetActive(true);
        }
        else
        {
            m_Skill_5.SetActive(false);
        }

        // 内观
        if (BitOperator.GetBitFlag(cFunctionOpen, EFunctionOpenType.EFunctionOpen_NeiGuan))
        {
            m_Skill_4.SetActive(true);
        }
        else
        {
            m_Skill_4.SetActive(false);
        }

        CheckStarSoulSkill();
    }

    void CheckStarSoulSkill()
    {
        // Slot 6 is visible only when the star soul skill has been learned, independent of any
        // function-open bit.
        var flag = GameManager.gameManager.PlayerDataPool.XingHunData.IsStarSoulSkillLearn();
        m_Skill_6.SetActive(flag);
    }

    /// <summary>
    /// Slot numbers 1 to 6 match the m_Skill fields; each slot must have a child named "SkillIcon"
    /// carrying a UISprite. Any other index leaves vSkillIconSprite null, so the call does nothing.
    /// </summary>
    void SetSkillIcon(int nIndex, string vIcon)
    {
        UISprite vSkillIconSprite = null;

        switch (nIndex)
        {
            // 武功
            case 1:
                vSkillIconSprite = (UISprite)m_Skill_1.transform.Find("SkillIcon").GetComponent<UISprite>();
                break;

            // 拳掌
            case 2:
                vSkillIconSprite = (UISprite)m_Skill_2.transform.Find("SkillIcon").GetComponent<UISprite>();
                break;

            // 点穴
            case 3:
                vSkillIconSprite = (UISprite)m_Skill_3.transform.Find("SkillIcon").GetComponent<UISprite>();
                break;

            // 内观
            case 4:
                vSkillIconSprite = (UISprite)m_Skill_4.transform.Find("SkillIcon").GetComponent<UISprite>();
                break;

            // 神通
            case 5:
                vSkillIconSprite = (UISprite)m_Skill_5.transform.Find("SkillIcon").GetComponent<UISprite>();
                break;
            // 心魂
            case 6:
                vSkillIconSprite = (UISprite)m_Skill_6.transform.Find("SkillIcon").GetComponent<UISprite>();
                break;
            default:
                break;
        }

        if (vSkillIconSprite != null)
        {
            vSkillIconSprite.spriteName = vIcon;
        }
    }

    /// <summary>
    /// 需要这个的唯一原因是因为，服务器只下发武功和内观的技能ID，需要客户端处理神通和心魂的技能图标显示
    /// </summary>
    void InitSkillIcon()
    {
        // The per-role symbol value is cached here for GetByteOfSkillSymbol.
        SkillUsedSymbolNum = GetUsedSkillValueSymbolByMenPai();
        // Builds m_OwnUsedSkills from the first six entries of MenPaiSkills, so that list must
        // hold at least six IDs. Skills are grouped by ID divided by 100: for an entry 12301, a
        // ShenTong ID 12305 matches because both give 123, and the ShenTong ID is added instead of
        // the base one. When no ShenTong ID matches, the MenPaiSkills ID itself is added.
        for (int i = 0; i < 6; i++)
        {
            int vuseSkillId = GameManager.gameManager.PlayerDataPool.MenPaiSkills[i];
            bool MainID = true;
            List<int> shenTongLists = GameManager.gameManager.PlayerDataPool.GetShenTongList();
            for (int j = 0; j < shenTongLists.Count; j++)
            {
                if ((shenTongLists[j] / 100) == (vuseSkillId / 100))
                {
                    m_OwnUsedSkills.Add(shenTongLists[j]);
                    MainID = false;
                }
            }
            if (MainID)
                m_OwnUsedSkills.Add(vuseSkillId);
        }

        // 技能图标刷新要放在InitSkillIcon()里，是为了动态更新图标
        List<int> useSkills = GameManager.gameManager.PlayerDataPool.MenPaiSkills;
        // Index n of MenPaiSkills drives icon slot n, so entry 0 never gets an icon and entries
        // past 6 fall into the default branch of SetSkillIcon and are ignored.
        for (int n = 1; n < useSkills.Count; n++)//0是拳术，搞个重复的了，直接从1开始
        {
            Tab_SkillEx useSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(useSkills[n]);
            Tab_SkillBase useSkillBase = DataInstance<Tab_SkillBase>.Instance.GetDataById(useSkillEx.BaseId);
            // An ID that survived unreplaced uses the icon of its Tab_SkillBase row. An ID that
            // was replaced by a ShenTong skill uses the icon of the matching ShenTong row from
            // GetUsedSTIconName instead.
            if (m_OwnUsedSkills.Contains(useSkills[n]))
            {
                SetSkillIcon(n, useSkillBase.Icon);
            }
            else
            {
                SetSkillIcon(n, GetUsedSTIconName(useSkills[n]));
            }
        }

        // Runs last so that a star soul icon can override whatever slot 6 received from the loop
        // above.
        InitStarSoulSkillIcon();
    }

    /// <summary>
    /// Replaces the slot 6 icon only when the star soul function is open, the class config and its
    /// skill config exist, and the player owns the matching ZhuanJing entry; if any check fails,
    /// the slot keeps its current icon.
    /// </summary>
    void InitStarSoulSkillIcon()
    {
        var flag = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        var b = BitOperator.GetBitFlag(flag, EFunctionOpenType.EFunctionOpen_StarSoulSkillFW);
        if (!b) { return; }

        var menpai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        var cfg = DataInstance<Tab_OccupationBase>.Instance.GetDataById(menpai);
        if (cfg == null) { return; }

        var skillId = cfg.StarSoulSkillId;
        var skillCfg = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);
        if (skillCfg == null) { return; }

        var zhuanJingList = GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingList;
        var has = false;
        if (zhuanJingList != null)
        {
            for (int i = 0; i < zhuanJingList.Count; i++)
            {
                var cur = zhuanJingList[i];
                // The required ID is derived from the MenPai value with integer division: for
                // MenPai 23 it is 23 / 10 * 100 + 1 = 201.
                if (cur != null && cur.Id == (menpai / 10 * 100 + 1))
                {
                    has = true;
                    break;
                }
            }

            if (has)
            {
                SetSkillIcon(6, skillCfg.Icon);
            }
        }
    }

    // 通过技能符号位获取技能符号
    int GetByteOfSkillSymbol(int i)
    {
        int nValue = 0;
        switch (i)
        {
            case 0:
                nValue = SkillUsedSymbolNum % 10;
                break;
            case 1:
                nValue = SkillUsedSymbolNum % 100 / 10;
                break;
            case 2:
                nValue = SkillUsedSymbolNum % 1000 / 100;
                break;
            case 3:
                nValue = SkillUsedSymbolNum % 10000 / 1000;
                break;
            case 4:
                nValue = SkillUsedSymbolNum % 100000 / 10000;
                break;
            case 5:
                nValue = SkillUsedSymbolNum / 100000;
                break;
            default:
                nValue = 1;
                break;
        }
        return nValue;
    }

    /// <summary>
    /// SelectRoleNum 0 to 3 picks one of four stored symbol values; any other role number yields 0.
    /// </summary>
    int GetUsedSkillValueSymbolByMenPai()
    {
        int nValue = 0;
        switch (GameManager.gameManager.SelectRoleNum)
        {
            case 0:
                nValue = PlayerPreferenceData.UsedSkillValueSymbolJL;
                break;
            case 1:
                nValue = PlayerPreferenceData.UsedSkillValueSymbolLX;
                break;
            case 2:
                nValue = PlayerPreferenceData.UsedSkillValueSymbolQM;
                break;
            case 3:
                nValue = PlayerPreferenceData.UsedSkillValueSymbolQL;
                break;
            default:
                break;
        }
        return nValue;
    }

    /// <summary>
    /// Finds the first owned skill whose ID divided by 100 equals that of skillId and returns its
    /// Tab_SkillEx icon name; with no match the result is null.
    /// </summary>
    string GetUsedSTIconName(int skillId)
    {
        string stIconName = null;
        for (int i = 0; i < m_OwnUsedSkills.Count; i++)
        {
            if ((m_OwnUsedSkills[i] / 100) == (skillId / 100))
            {
                stIconName = DataInstance<Tab_SkillEx>.Instance.GetDataById(m_OwnUsedSkills[i]).Icon;
                break;
            }
        }
        return stIconName;
    }

    /// <summary>
    /// 设置为未选中状态
    /// </summary>
    /// <param name="vObj"></param>
    void SetSelectFalse(GameObject vObj)
    {
        // Child 0 of each toggle object is treated as its selection marker; the activeSelf check
        // only skips the call when the marker already has the wanted state.
        GameObject vSelectObj = (GameObject)vObj.transform.GetChild(0).gameObject;
        if(vSelectObj.activeSelf)
        {
            vSelectObj.SetActive(false);
        }
    }

    /// <summary>
    /// 设置为选中状态
    /// </summary>
    /// <param name="vObj"></param>
    void SetSelectTrue(GameObject vObj)
    {
        GameObject vSelectObj = (GameObject)vObj.transform.GetChild(0).gameObject;
        if (!vSelectObj.activeSelf)
        {
            vSelectObj.SetActive(true);
        }
    }

    /// <summary>
    /// Filled once per Awake by InitSkillIcon and only read afterwards, by the icon lookups.
    /// </summary>
    protected List<int> m_OwnUsedSkills = new List<int>();

    #region 打钩钩功能
    void OnEnable()
    {
        // Every idle-setting change arrives through this event as a pair of setting type and full
        // flag value; registering here lets the switches and drop filters redraw after their click
        // handlers ask for a change.
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ENET_GuaJiSetChanged, UpdateGuaJiSet);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ENET_GuaJiSetChanged, UpdateGuaJiSet);
    }

    /// <summary>
    /// nType is both the setting being reported and the bit to test in nGuaJieVaule, so one packed
    /// value can report any setting. Types not listed in the switch are ignored.
    /// </summary>
    void UpdateGuaJiSet(int nType, int nGuaJieVaule)
    {
        bool bSet = BitOperator.GetBitFlag(nGuaJieVaule, nType);
        switch(nType)
        {
            case (int)EGuaJiGameSetType.EGuaJiGameSet_AllSwitch:
                UpdateSwitchItem(m_AutoDropItemSwitch, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_White:
                UpdateDropBtn(m_WhileBtn, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_Blue:
                UpdateDropBtn(m_BlueBtn, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_Diamond:
                UpdateDropBtn(m_DiamondBtn, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_Yao:
                UpdateDropBtn(m_YaoBtn, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_Other:
                UpdateDropBtn(m_OtherBtn, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_Buy:
                UpdateSwitchItem(m_AutoBuySwitch, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_Sale:
                UpdateSwitchItem(m_AutoSaleSwitch, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_AutoTunShi:
                UpdateSwitchItem(m_AutoTunShiSwitch, bSet);
                break;
            case (int)EGuaJiGameSetType.EGuaJiGameSet_AutoRelive:
                UpdateSwitchItem(m_AutoReliveSwitch, bSet);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads each idle setting through GameManager.IsGuaJiOpen so the initial display matches the
    /// same source that the click handlers toggle.
    /// </summary>
    void InitAutoDropItem()
    {
        bool bAllSwitchOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_AllSwitch);
        UpdateSwitchItem(m_AutoDropItemSwitch, bAllSwitchOpen);

        bool bWhiteOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_White);
        UpdateDropBtn(m_WhileBtn, bWhiteOpen);
        bool bBlueOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Blue);
        UpdateDropBtn(m_BlueBtn, bBlueOpen);
        bool bDiamondOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Diamond);
        UpdateDropBtn(m_DiamondBtn, bDiamondOpen);
        bool bYaoOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Yao);
        UpdateDropBtn(m_YaoBtn, bYaoOpen);
        bool bOtherOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Other);
        UpdateDropBtn(m_OtherBtn, bOtherOpen);
    }

    /// <summary>
    /// Child 0 of a drop filter button is the check mark, shown when that quality is picked up
    /// automatically.
    /// </summary>
    void UpdateDropBtn(GameObject vBtn, bool bSet)
    {
        vBtn.transform.GetChild(0).gameObject.SetActive(bSet);
    }
    /// <summary>
    /// Each switch object needs children named "Open" and "Close"; exactly one of them is shown.
    /// </summary>
    void UpdateSwitchItem(GameObject vSwitch, bool bIsOpen)
    {
        vSwitch.transform.Find("Open").gameObject.SetActive(bIsOpen);
        vSwitch.transform.Find("Close").gameObject.SetActive(!bIsOpen);
    }

    /// <summary>
    /// Only asks the settings manager to flip the clicked filter; the check mark is left alone here
    /// and changes only when UpdateGuaJiSet handles the event. A GameObject that matches none of
    /// the five buttons is ignored.
    /// </summary>
    public void DropItemBtnOnClick(GameObject vObj)
    {
        if ( vObj == m_WhileBtn)
        {
            bool ben = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_White);
            GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_White, !ben);
        }
        else if (vObj == m_BlueBtn)
        {
            bool ben = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Blue);
            GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_Blue, !ben);
        }
        else if (vObj == m_DiamondBtn)
        {
            bool ben = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Diamond);
            GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_Diamond, !ben);
        }
        else if (vObj == m_YaoBtn)
        {
            bool ben = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Yao);
            GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_Yao, !ben);
        }
        else if (vObj == m_OtherBtn)
        {
            bool ben = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Other);
            GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_Other, !ben);
        }
    }

    /// <summary>
    /// Like the other switch handlers, this requests the inverted value and leaves the redraw to
    /// UpdateGuaJiSet.
    /// </summary>
    public void DropItemSwitchBtnOnClick()
    {
        bool bAllSwitchOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_AllSwitch);
        GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_AllSwitch, !bAllSwitchOpen);
    }

    void InitAutoBuy()
    {
        bool bBuyOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Buy);
        UpdateSwitchItem(m_AutoBuySwitch, bBuyOpen);
    }

    public void AutoBuyBtnOnClick()
    {
        bool bIsOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Buy);
        GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_Buy, !bIsOpen);
    }

    void InitAutoSale()
    {
        bool bSaleOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Sale);
        UpdateSwitchItem(m_AutoSaleSwitch, bSaleOpen);
    }

    public void AutoSaleBtnOnClick()
    {
        bool bIsOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_Sale);
        GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_Sale, !bIsOpen);
    }

    void InitAutoTunShi()
    {
        bool bTunShiOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_AutoTunShi);
        UpdateSwitchItem(m_AutoTunShiSwitch, bTunShiOpen);
    }

    /// <summary>
    /// The toggle is refused, with a tip, unless the PetThew function bit is open and the player is
    /// level 80 or higher; a refused click changes nothing.
    /// </summary>
    public void TunSHiBtnOnClick()
    {
        if(!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, EFunctionOpenType.EFunctionOpen_PetThew))
        {
            MessageTipManager.ShowTips(60008);
            return;
        }

        if(GameManager.gameManager.PlayerDataPool.AttrData.Level<80)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662263));
            return;
        }

        bool bTunShiOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_AutoTunShi);
        GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_AutoTunShi, !bTunShiOpen);
    }

    void InitAutoRelive()
    {
        bool bReliveOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_AutoRelive);
        UpdateSwitchItem(m_AutoReliveSwitch, bReliveOpen);
    }

    public void ReliveBtnOnClick()
    {
        bool bReliveOpen = GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGameSet_AutoRelive);
        GameManager.gameManager.GameSettingManager.SetGuaJiParam(EGuaJiGameSetType.EGuaJiGameSet_AutoRelive, !bReliveOpen);
    }

    /// <summary>
    /// Formats the remaining idle minutes. Below one hour only the minute count is shown, for
    /// example 45 becomes "45" followed by the minute suffix. Otherwise both parts are padded to
    /// two digits, so 125 minutes becomes "02", the hour suffix, "05" and the minute suffix.
    /// </summary>
    void InitGuaJiTime()
    {
        int nMinute = GameManager.gameManager.PlayerDataPool.OCMinutes;
        int nHour = nMinute / 60;
        int nLeftMinute = nMinute % 60;

        // 直接打印分钟
        if (nHour == 0)
        {
            m_TimeLabel.text = nMinute + StrDictionary.GetSimpleString(1662057);
            return;
        }

        string strHour = nHour < 10 ? ("0" + nHour) : (nHour + "");
        string strMin = nLeftMinute < 10 ? ("0" + nLeftMinute) : (nLeftMinute + "");

        // 格式为hh:mm
        m_TimeLabel.text = strHour + StrDictionary.GetSimpleString(1662056) + strMin + StrDictionary.GetSimpleString(1662057);
    }

    /// <summary>
    /// The help text is stored with literal backslash-n pairs, which are turned into real line
    /// breaks before the box is opened.
    /// </summary>
    public void HelpBtnOnClick()
    {
        string strHelpTitle = StrDictionary.GetClientDictionaryString("#{60002}");
        string strHelpContent = StrDictionary.GetClientDictionaryString("#{60003}");
        strHelpContent = strHelpContent.Replace("\\n", "\n");
        HelpTipsUI.OpenWaitBox(strHelpContent, strHelpTitle, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Shows an item tip for a fixed item ID; the guid of -1 marks the item as not being a real
    /// inventory instance.
    /// </summary>
    public void AddTimeBtnOnClick()
    {
        CItem cum = new CItem();
        cum.ItemId = 103500006;
        cum.ItemGuid = -1;

        // The button's world position is converted into the local space of the first UIRoot, then
        // shifted left by half the width and up by half the height, using integer division (a
        // width of 75 gives a shift of 37).
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(m_AddTimeBtn.transform.position);
        pos.x -= m_AddTimeBtn.width / 2;
        pos.y += m_AddTimeBtn.height / 2;
        // The tip needs a UIItemCtrl on the button, which is obtained through CheckAndAddComp.
        UIItemCtrl refv = CheckAndAddComp<UIItemCtrl>(m_AddTimeBtn.gameObject);

        PopTip.Instance.ToPopItemTips(cum, refv, pos);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
    }
    #endregion
    
    #region 变量
    // HP
    UILabel m_HpPercent = null;
    /// <summary>
    /// Paired with m_HpPercent: the slider sets the value, the label shows it as a percent.
    /// </summary>
    UISlider m_HpSlider = null;
    // 范围
    GameObject m_CombatArea_Hight = null;
    /// <summary>
    /// The three area buttons behave as one radio group; their child 0 is the selection marker.
    /// </summary>
    GameObject m_CombatArea_Middle = null;
    GameObject m_CombatArea_Low = null;
    // 技能
    GameObject m_CombatSkill_1 = null;
    /// <summary>
    /// m_CombatSkill_1 to 6 are the auto-use toggles, matching bits 1 to 6 of
    /// AutoCombatSkillUseDrug.
    /// </summary>
    GameObject m_CombatSkill_2 = null;
    GameObject m_CombatSkill_3 = null;
    GameObject m_CombatSkill_4 = null;
    GameObject m_CombatSkill_5 = null;
    GameObject m_CombatSkill_6 = null;
    /// <summary>
    /// m_Skill_1 to 6 are the skill slots whose visibility CheckSkill sets and whose "SkillIcon"
    /// child SetSkillIcon changes.
    /// </summary>
    GameObject m_Skill_1 = null;
    GameObject m_Skill_2 = null;
    GameObject m_Skill_3 = null;
    GameObject m_Skill_4 = null;
    GameObject m_Skill_5 = null;
    GameObject m_Skill_6 = null;
    /// <summary>
    /// The five switch objects each have "Open" and "Close" children for display and two clickable
    /// children at positions 0 and 1.
    /// </summary>
    GameObject m_AutoDropItemSwitch = null;
    GameObject m_AutoBuySwitch = null;
    GameObject m_AutoSaleSwitch = null;
    GameObject m_AutoTunShiSwitch = null;
    GameObject m_AutoReliveSwitch = null;
    /// <summary>
    /// The five drop filter buttons are compared by reference in DropItemBtnOnClick.
    /// </summary>
    GameObject m_WhileBtn = null;
    GameObject m_BlueBtn = null;
    GameObject m_DiamondBtn = null;
    GameObject m_YaoBtn = null;
    GameObject m_OtherBtn = null;
    UILabel m_TimeLabel = null;
    UISprite m_AddTimeBtn = null;
    GameObject m_ShakeCameraBtn = null;

    /// <summary>
    /// Packed per-role value read in InitSkillIcon; GetByteOfSkillSymbol splits it into decimal
    /// digits.
    /// </summary>
    int SkillUsedSymbolNum = 0;
    #endregion

    #region Dispose
    /// <summary>
    /// Unregisters the event first, then clears every slider and button handler it can find on the
    /// listed objects, and only then drops the field references, because the explicit clears below
    /// still read those fields.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        List<GameObject> lstObj = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        for (int i = 0; i < lstObj.Count; i++)
        {
            // A listed object may carry a slider, a button or neither, so each component is
            // checked for null before its handlers are cleared.
            UISlider sliderEnvent = lstObj[i].GetComponent<UISlider>();
            if (sliderEnvent != null)
            {
                sliderEnvent.onChange.Clear();
            }

            UIButton btnEvent = lstObj[i].GetComponent<UIButton>();
            if (btnEvent != null)
            {
                Utils.RemoveButtonOnClickEnvent(btnEvent);
            }
        }

        // The clickable halves of each switch are children of the listed object rather than listed
        // entries, so the loop above does not reach them and they are cleared one by one here.
        m_AutoDropItemSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
        m_AutoDropItemSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Clear();
        m_AutoBuySwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
        m_AutoBuySwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Clear();
        m_AutoSaleSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
        m_AutoSaleSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Clear();
        m_AutoTunShiSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
        m_AutoTunShiSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Clear();
        m_AutoReliveSwitch.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
        m_AutoReliveSwitch.transform.GetChild(1).GetComponent<UIButton>().onClick.Clear();

        // Nulling the fields releases the references to the panel's objects; calling any handler
        // after this point would throw on the null fields.
        m_HpPercent = null;
        m_HpSlider = null;
        // 范围
        m_CombatArea_Hight = null;
        m_CombatArea_Middle = null;
        m_CombatArea_Low = null;
        // 技能
        m_CombatSkill_1 = null;
        m_CombatSkill_2 = null;
        m_CombatSkill_3 = null;
        m_CombatSkill_4 = null;
        m_CombatSkill_5 = null;
        m_CombatSkill_6 = null;
        m_Skill_1 = null;
        m_Skill_2 = null;
        m_Skill_3 = null;
        m_Skill_4 = null;
        m_Skill_5 = null;
        m_Skill_6 = null;
        m_AutoDropItemSwitch = null;
        m_AutoBuySwitch = null;
        m_AutoSaleSwitch = null;
        m_AutoTunShiSwitch = null;
        m_AutoReliveSwitch = null;
        m_WhileBtn = null;
        m_BlueBtn = null;
        m_DiamondBtn = null;
        m_YaoBtn = null;
        m_OtherBtn = null;
        m_TimeLabel = null;
        m_AddTimeBtn = null;
        m_ShakeCameraBtn = null;
    }
    #endregion
}
