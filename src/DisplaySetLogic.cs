/*
 * Runs a display-settings panel with four quality presets, four role-count levels, six hide
 * toggles and an extreme-hiding switch. Each option is a button whose first child sprite is its
 * checkmark. Awake wires the buttons from an AttributeList, applies the stored quality, role count
 * and hide states to GameManager's GameSettingManager, draws the marks, and subscribes UpdateState
 * to the OpenFrame event so the marks are redrawn later. PlayerPreferenceData holds two sets of
 * flags: System* hide flags are set just before each Hide* call, while Select* flags record what
 * the user marked. While SystemSeniorShielding is on, clicks only move marks and Select* flags,
 * and Low quality, the None role count and forced hiding stay in force. When shielding is turned
 * off, ReSetSeniorShielding re-applies the settings from the marker lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

public class DisplaySetLogic : ComponentBase
{

    /// <summary>
    /// Quality preset buttons. IsActive, SetSelectTrue and SetSelectFalse reach the checkmark as
    /// child 0, while SetSelectActive finds it by the name Sprite, so on every toggle that child
    /// must be both first and named Sprite for the helpers to agree.
    /// </summary>
    GameObject m_GameFrameQuality_VeryHigh;
    GameObject m_GameFrameQuality_Hight;
    GameObject m_GameFrameQuality_Middle;
    GameObject m_GameFrameQuality_Low;
    /// <summary>
    /// Four objects read only by ReSetSeniorShielding. The first one whose child 0 is active, at
    /// position i, becomes quality enum value i + 1.
    /// </summary>
    GameObject[] m_GameFrameQualityList = null;

    /// <summary>
    /// Role-count buttons. They share the SetRoleNum handler, which tells them apart by GameObject
    /// name.
    /// </summary>
    GameObject m_RoleNum_Hight;
    GameObject m_RoleNum_Middle;
    GameObject m_RoleNum_Low;
    GameObject m_RoleNum_None;
    /// <summary>
    /// Four objects read by ReSetSeniorShielding. The first active one is passed by position to
    /// RoleNumSetting, so position 0 is None and 3 is High, the reverse of the button fields above.
    /// </summary>
    GameObject[] m_RoleNumList = null;

    /// <summary>
    /// The six hide toggles. Outside shielding, each mark follows its System* flag; under
    /// shielding, it follows its Select* flag.
    /// </summary>
    GameObject m_HideBossEffect;
    GameObject m_HidePlayerEffect;
    GameObject m_HideNameBoard;
    GameObject m_HideTitle;
    GameObject m_HidePlayer;
    GameObject m_HideMonster;
    /// <summary>
    /// Six objects checked by ReSetSeniorShielding in DisPlayEffectSetting order: boss effect,
    /// player effect, name board, title, player model, monster. Every entry's state is applied, not
    /// just the first active one.
    /// </summary>
    GameObject[] m_DisPlayEffectList = null;

    GameObject m_DefaultBtn;

    /// <summary>
    /// Table row for the last quality preset loaded. The Init* methods read its OptionList and fall
    /// back to stored preferences only while it is null. It is never cleared, so later Init* calls
    /// use whichever row was loaded last.
    /// </summary>
    Tab_OptionType m_Data;

    /// <summary>
    /// Label text is set once from the client string table in InitSeniorShieldingLabel.
    /// </summary>
    UILabel m_SeniorShieldingLabel;
    /// <summary>
    /// Extreme-hiding toggle. Its mark being shown is what SetSeniorShieldingOnClick reads to
    /// decide between turning shielding off and asking to turn it on.
    /// </summary>
    GameObject m_SeniorShielding;

    /// <summary>
    /// 面板布局初始化
    /// </summary>
    private void InitInsepector()
    {
        // Entries are taken by position, so the AttributeList must hold at least 31 objects in
        // this order: 0-3 quality buttons, 4-7 quality list, 8-11 role buttons, 12-15 role list,
        // 16-21 hide buttons, 22-27 hide list, 28 default, 29 label, 30 shielding. A shorter list
        // makes the indexer throw ArgumentOutOfRangeException.
        List<GameObject> gameObjList = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_GameFrameQuality_VeryHigh = gameObjList[0];
        m_GameFrameQuality_Hight = gameObjList[1];
        m_GameFrameQuality_Middle = gameObjList[2];
        m_GameFrameQuality_Low = gameObjList[3];
        m_GameFrameQualityList = new GameObject[] { gameObjList[4], gameObjList[5], gameObjList[6], gameObjList[7] };

        m_RoleNum_Hight = gameObjList[8];
        m_RoleNum_Middle = gameObjList[9];
        m_RoleNum_Low = gameObjList[10];
        m_RoleNum_None = gameObjList[11];
        m_RoleNumList = new GameObject[] { gameObjList[12], gameObjList[13], gameObjList[14], gameObjList[15] };

        m_HideBossEffect = gameObjList[16];
        m_HidePlayerEffect = gameObjList[17];
        m_HideNameBoard = gameObjList[18];
        m_HideTitle = gameObjList[19];
        m_HidePlayer = gameObjList[20];
        m_HideMonster = gameObjList[21];

        m_DisPlayEffectList = new GameObject[] { gameObjList[22], gameObjList[23], gameObjList[24], gameObjList[25], gameObjList[26], gameObjList[27] };

        m_DefaultBtn = gameObjList[28];

        // Index 29 must carry a UILabel; index 30 is the toggle itself.
        m_SeniorShieldingLabel = gameObjList[29].GetComponent<UILabel>();
        m_SeniorShielding = gameObjList[30];

        // Quality presets get one handler each; the role buttons below all get the single
        // SetRoleNum handler and are told apart by name.
        m_GameFrameQuality_VeryHigh.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetGameFrame_VeryHight));
        m_GameFrameQuality_Hight.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetGameFrame_Hight));
        m_GameFrameQuality_Middle.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetGameFrame_Middle));
        m_GameFrameQuality_Low.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetGameFrame_Low));

        // UIEventListener.onClick is assigned rather than added to, so it replaces any earlier
        // handler on these buttons.
        UIEventListener.Get(m_RoleNum_Hight).onClick = SetRoleNum;
        UIEventListener.Get(m_RoleNum_Middle).onClick = SetRoleNum;
        UIEventListener.Get(m_RoleNum_Low).onClick = SetRoleNum;
        UIEventListener.Get(m_RoleNum_None).onClick = SetRoleNum;

        m_HideBossEffect.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnHideBossEffectBtnClick));
        m_HidePlayerEffect.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnHidePlayerEffectBtnClick));
        m_HideNameBoard.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnHideNameBoardBtnClick));
        m_HideTitle.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnHideTitleBtnClick));
        m_HidePlayer.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnHidePlayerBtnClick));
        m_HideMonster.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnHideMonsterBtnClick));

        // The default button passes its GameObject to DefalutBtnOnClick, which ignores it.
        UIEventListener.Get(m_DefaultBtn).onClick = DefalutBtnOnClick;

        m_SeniorShielding.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetSeniorShieldingOnClick));
    }

    public override void Awake()
    {
        // Order matters here. InitInsepector must fill the fields first, because every later Init
        // call reads or draws on them. InitGameFrameQuality also draws the hide marks through
        // InitHide.
        InitInsepector();
        InitGameFrameQuality();
        InitRoleNum();

        InitSeniorShieldingLabel();
        // Called directly so that UpdateState is registered as soon as Awake finishes. Dispose
        // undoes it through OnDisable.
        OnEnable();
    }

    void OnEnable()
    {
        // UpdateState then runs on each OpenFrame event and redraws the marks from the Select*
        // flags.
        CEventManager.Instance.RegisterEvent(EEventType.OpenFrame, UpdateState);
    }

    void OnDisable()
    {
        // Must pass the same event type and method as the registration for the handler to be
        // removed.
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenFrame, UpdateState);
    }

    /// <summary>
    /// Ends the panel. It unsubscribes, clears the click lists of the low-quality, six hide and
    /// shielding buttons, and nulls the fields. The handlers dereference these fields, so none of
    /// them may run after this.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();

        m_GameFrameQuality_Low.GetComponent<UIButton>().onClick.Clear();

        m_HideBossEffect.GetComponent<UIButton>().onClick.Clear();
        m_HidePlayerEffect.GetComponent<UIButton>().onClick.Clear();
        m_HideNameBoard.GetComponent<UIButton>().onClick.Clear();
        m_HideTitle.GetComponent<UIButton>().onClick.Clear();
        m_HidePlayer.GetComponent<UIButton>().onClick.Clear();
        m_HideMonster.GetComponent<UIButton>().onClick.Clear();

        m_SeniorShielding.GetComponent<UIButton>().onClick.Clear();

        m_GameFrameQuality_VeryHigh = null;
        m_GameFrameQuality_Hight = null;
        m_GameFrameQuality_Middle = null;
        m_GameFrameQuality_Low = null;

        m_GameFrameQualityList = null;

        m_RoleNum_Hight = null;
        m_RoleNum_Middle = null;
        m_RoleNum_Low = null;
        m_RoleNum_None = null;

        m_RoleNumList = null;

        m_HideBossEffect = null;
        m_HidePlayerEffect = null;
        m_HideNameBoard = null;
        m_HideTitle = null;
        m_HidePlayer = null;
        m_HideMonster = null;

        m_DisPlayEffectList = null;

        m_DefaultBtn = null;

        m_SeniorShieldingLabel = null;
        m_SeniorShielding = null;
    }

    /// <summary>
    /// 界面更新
    /// </summary>
    void UpdateState()
    {
        // Redraws marks only, from the stored shielding flag and the Select* flags; nothing is
        // passed to GameSettingManager.
        SetSelectActive(m_SeniorShielding, PlayerPreferenceData.SystemSeniorShielding);

        EffectHideState();
        RoleHideState();
        QualityHideState();
    }

    /// <summary>
    /// 画质状态更新
    /// </summary>
    void QualityHideState()
    {
        // Select* flags hold the user's last marked preset and are kept even while shielding
        // forces Low. The Set* methods keep at most one of the four true.
        SetSelectActive(m_GameFrameQuality_VeryHigh, PlayerPreferenceData.SelectGameFrameQualityVeryHigh);
        SetSelectActive(m_GameFrameQuality_Hight, PlayerPreferenceData.SelectGameFrameQualityHigh);
        SetSelectActive(m_GameFrameQuality_Middle, PlayerPreferenceData.SelectGameFrameQualityMiddle);
        SetSelectActive(m_GameFrameQuality_Low, PlayerPreferenceData.SelectGameFrameQualityLow);
    }

    /// <summary>
    /// 角色人数状态更新
    /// </summary>
    void RoleHideState()
    {
        // Same idea for role count: the Select* flags, not RoleNumSet, decide which mark is shown.
        SetSelectActive(m_RoleNum_Hight, PlayerPreferenceData.SelectRoleNumHight);
        SetSelectActive(m_RoleNum_Middle, PlayerPreferenceData.SelectRoleNumMiddle);
        SetSelectActive(m_RoleNum_Low, PlayerPreferenceData.SelectRoleNumLow);
        SetSelectActive(m_RoleNum_None, PlayerPreferenceData.SelectRoleNumNone);
    }

    /// <summary>
    /// 特殊效果显示隐藏
    /// </summary>
    void EffectHideState()
    {
        // Under shielding these Select* flags may differ from the System* flags that were applied.
        SetSelectActive(m_HideBossEffect, PlayerPreferenceData.SelectHideBossEffect);
        SetSelectActive(m_HidePlayerEffect, PlayerPreferenceData.SelectHidePlayerEffect);
        SetSelectActive(m_HideNameBoard, PlayerPreferenceData.SelectHideNameBoard);
        SetSelectActive(m_HideTitle, PlayerPreferenceData.SelectHideTitle);
        SetSelectActive(m_HidePlayer, PlayerPreferenceData.SelectHidePlayer);
        SetSelectActive(m_HideMonster, PlayerPreferenceData.SelectHideMonster);
    }

    /// <summary>
    /// 一键低画质
    /// </summary>
    void GameFrame_LowSetting()
    {
        // Same apply sequence as UpdateQualitySetting, but fixed to Low with no shielding check
        // and no mark changes. That is why UpdateQualitySetting can call it while shielding is on
        // without calling itself again.
        GameManager.gameManager.GameSettingManager.SetGameFrameQuality((int)EGameQualitySetting.Low);

        // m_Data must be loaded before the Init* calls below, because they read its OptionList
        // rather than stored preferences.
        m_Data = DataInstance<Tab_OptionType>.Instance.GetDataById((int)EGameQualitySetting.Low);
        InitEffectQuality();
        InitCameraBloom();
        InitShadowQuality();
        InitTextureQuality();
        InitSceneQuality();
        InitEffectNum();
        InitShaderQuality();
        GameManager.gameManager.setDesignContentScale();
    }

    /// <summary>
    /// 高级屏蔽
    /// </summary>
    /// <param name="IsEnabel"></param>
    void SeniorShieldingEnable(bool IsEnabel)
    {
        // Applies Low first, then moves the quality mark to Low. SetSelectGameQualityState(false)
        // clears all four quality flags before Low alone is set true, leaving exactly one
        // selected.
        GameFrame_LowSetting();

        //  画质设置
        ClearGamaFrameQuialty();

        SetSelectGameQualityState(false);
        PlayerPreferenceData.SelectGameFrameQualityLow = true;
        SetSelectActive(m_GameFrameQuality_Low, PlayerPreferenceData.SelectGameFrameQualityLow);

        //  人数设置
        RoleNum_NoneSetting();
        // RoleNum_NoneSetting above applies directly. SetRoleNum_None would return before
        // applying, because OnOptionOkClick sets the shielding flag before calling here.
        ClearRoleNum();

        SetSelectRoleNumState(false);
        PlayerPreferenceData.SelectRoleNumNone = true;
        SetSelectActive(m_RoleNum_None, PlayerPreferenceData.SelectRoleNumNone);

        //  特殊特效设置
        ResetBossEffect(IsEnabel);
        // Monster hiding is left out on purpose; OnOptionOkClick sets it from the dialog result
        // after this returns.
        ResetPlayerEffect(IsEnabel);
        ResetNameBoard(IsEnabel);
        ResetTitle(IsEnabel);
        ResetPlayer(IsEnabel);
    }

    /// <summary>
    /// 所有设置从新设置
    /// </summary>
    void ReSetSettings()
    {
        //  屏蔽保存位
        PlayerPreferenceData.SystemChuJiPingBi = false;
        // Clears both shielding flags and the shielding mark, then every Select* flag. The role
        // and quality marks, RoleNumSet, GameFrameQuality and the System* hide flags are left as
        // they are.
        PlayerPreferenceData.SystemSeniorShielding = false;
        SetSelectActive(m_SeniorShielding, PlayerPreferenceData.SystemSeniorShielding);

        //  人数保存位
        SetSelectRoleNumState(false);

        //  画质保存位
        SetSelectGameQualityState(false);

        //  效果保存位
        SetSelectHideState(false);
    }

    /// <summary>
    /// 设置选择位子
    /// </summary>
    /// <param name="IsSelect"></param>
    void SetSelectHideState(bool IsSelect)
    {
        // Sets all six hide selections to the same value. ReSetSettings uses it with false.
        PlayerPreferenceData.SelectHideBossEffect = IsSelect;
        PlayerPreferenceData.SelectHidePlayerEffect = IsSelect;
        PlayerPreferenceData.SelectHideNameBoard = IsSelect;
        PlayerPreferenceData.SelectHideTitle = IsSelect;
        PlayerPreferenceData.SelectHidePlayer = IsSelect;
        PlayerPreferenceData.SelectHideMonster = IsSelect;
    }

    /// <summary>
    /// 选择设置
    /// </summary>
    void SelectSetting()
    {
        //  人数保存位
        SetSelectRoleNumState(false);

        //  画质保存位
        SetSelectGameQualityState(false);

        //  人数
        if (IsActive(m_RoleNum_Hight)) 
        {
            // Both groups' Select* flags were cleared above, so each group ends with at most one
            // true flag: the first marked button in the order checked, High down to None here and
            // VeryHigh down to Low below. A group with no mark leaves RoleNumSet or
            // GameFrameQuality unchanged.
            PlayerPreferenceData.SelectRoleNumHight = true;
            PlayerPreferenceData.RoleNumSet = (int)EClientConfig.RoleNum_Hight;
        }
        else if (IsActive(m_RoleNum_Middle))
        {
            PlayerPreferenceData.SelectRoleNumMiddle = true;
            PlayerPreferenceData.RoleNumSet = (int)EClientConfig.RoleNum_Middle;
        }
        else if (IsActive(m_RoleNum_Low))
        {
            PlayerPreferenceData.SelectRoleNumLow = true;
            PlayerPreferenceData.RoleNumSet = (int)EClientConfig.RoleNum_Low;
        }
        else if (IsActive(m_RoleNum_None))
        {
            PlayerPreferenceData.SelectRoleNumNone = true;
            PlayerPreferenceData.RoleNumSet = (int)EClientConfig.RoleNum_None;
        }

        //  画质
        if (IsActive(m_GameFrameQuality_VeryHigh))
        {
            // GameFrameQuality is stored as the enum's int, the same value InitGameFrameQuality
            // casts back at startup.
            PlayerPreferenceData.SelectGameFrameQualityVeryHigh = true;
            PlayerPreferenceData.GameFrameQuality = (int)EGameQualitySetting.VeryHigh;
        }
        else if (IsActive(m_GameFrameQuality_Hight))
        {
            PlayerPreferenceData.SelectGameFrameQualityHigh = true;
            PlayerPreferenceData.GameFrameQuality = (int)EGameQualitySetting.High;
        }
        else if (IsActive(m_GameFrameQuality_Middle))
        {
            PlayerPreferenceData.SelectGameFrameQualityMiddle = true;
            PlayerPreferenceData.GameFrameQuality = (int)EGameQualitySetting.Medium;
        }
        else if (IsActive(m_GameFrameQuality_Low))
        {
            PlayerPreferenceData.SelectGameFrameQualityLow = true;
            PlayerPreferenceData.GameFrameQuality = (int)EGameQualitySetting.Low;
        }
    }

    /// <summary>
    /// 不显示模式设置
    /// </summary>
    public void RoleNum_NoneSetting()
    {
        // Applies the None role count straight to GameSettingManager, with no mark change and no
        // shielding check. Shielding paths use it because SetRoleNum_None skips the apply while
        // shielding is on.
        GameManager.gameManager.GameSettingManager.SetRoleNum_None();
    }

    /// <summary>
    /// Must run after InitInsepector, since it writes to m_SeniorShielding and
    /// m_SeniorShieldingLabel.
    /// </summary>
    private void InitSeniorShieldingLabel()
    {
        SetSelectActive(m_SeniorShielding, PlayerPreferenceData.SystemSeniorShielding);
        m_SeniorShieldingLabel.text = StrDictionary.GetClientDictionaryString("#{60009}");
    }

    /// <summary>
    /// 极致屏蔽选项
    /// </summary>
    public void SetSeniorShieldingOnClick()
    {
        // The shielding mark decides the direction. If shown, shielding is turned off at once; if
        // hidden, a confirm box opens, and shielding is switched on only when OnOptionOkClick
        // runs.
        if (IsActive(m_SeniorShielding))
        {
            // The flag is cleared before ReSetSeniorShielding so that the UpdateQualitySetting and
            // SetRoleNum_* calls it makes apply their settings instead of returning early.
            PlayerPreferenceData.SystemSeniorShielding = false;
            SetSelectActive(m_SeniorShielding, PlayerPreferenceData.SystemSeniorShielding);
            ReSetSeniorShielding();
            HideFrameCheck();
        }
        else
        {
            string title = StrDictionary.GetSimpleString(1662264);
            string message = StrDictionary.GetClientDictionaryString("#{60010}");
            // The two calls differ only in the final argument, which is true when the hide-monster
            // mark is currently shown. The cancel handler is null, so cancelling changes nothing.
            if (IsActive(m_HideMonster)){
                MessageBoxLogic.OpenOptionOkCancelBox(message, null, OnOptionOkClick, null, title, NGUIText.Alignment.Left, -1, -1, null, null, true);
            } else {
                MessageBoxLogic.OpenOptionOkCancelBox(message, null, OnOptionOkClick, null, title, NGUIText.Alignment.Left, -1, -1, null, null, false);
            }
            HideFrameCheck();
        }
    }

    /// <summary>
    /// Confirm handler for shielding. It sets the flag and mark, forces Low quality, the None role
    /// count and the five non-monster hide toggles on, then sets monster hiding from the dialog's
    /// object argument.
    /// </summary>
    void OnOptionOkClick(object obj)
    {
        PlayerPreferenceData.SystemSeniorShielding = true;
        SetSelectActive(m_SeniorShielding, PlayerPreferenceData.SystemSeniorShielding);
        SeniorShieldingEnable(true);
        HideFrameCheck();

        // Monster hiding changes only when MainPlayer tests true; otherwise it keeps its earlier
        // flags. Convert.ToBoolean returns false for null, so a null obj un-hides monsters.
        if (ObjManager.Instance.MainPlayer)
        {
            if (Convert.ToBoolean(obj))
            {
                ResetMonster(true);
            }
            else
            {
                ResetMonster(false);
            }
        }
    }

    /// <summary>
    /// Re-applies settings from the three marker lists after shielding is switched off. Quality and
    /// role count take only the first active entry, and nothing is applied for a group with none
    /// active. Example: role entries 0 and 1 inactive and 2 active gives RoleNumSetting(2), which
    /// calls SetRoleNum_Middle.
    /// </summary>
    void ReSetSeniorShielding()
    {
        //  画质
        for (int vIndex = 0; vIndex < m_GameFrameQualityList.Length; vIndex++)
        {
            if (IsActive(m_GameFrameQualityList[vIndex])) 
            {
                // The list position maps to enum value vIndex + 1, so the third entry (vIndex 2)
                // gives (EGameQualitySetting)3. The list order must follow the enum's numbering.
                UpdateQualitySetting((EGameQualitySetting)(vIndex + 1));
                break;
            }
        }

        //  人数
        for (int vIndex = 0; vIndex < m_RoleNumList.Length; vIndex++)
        {
            if (IsActive(m_RoleNumList[vIndex])) 
            {
                RoleNumSetting(vIndex);
                break;
            }
        }

        //  特殊效果
        for (int vIndex = 0; vIndex < m_DisPlayEffectList.Length; vIndex++)
        {
            if (IsActive(m_DisPlayEffectList[vIndex])) 
            {
                // Every hide entry is applied, whether on or off, so all six toggles end matching
                // the list, monster included.
                DisPlayEffectSetting(vIndex, true);
            }
            else
            {
                DisPlayEffectSetting(vIndex, false);
            }
        }
    }

    /// <summary>
    /// 特殊效果的重设
    /// </summary>
    /// <param name="index"></param>
    /// <param name="IsEnabel"></param>
    void DisPlayEffectSetting(int index, bool IsEnabel)
    {
        // Index order must match m_DisPlayEffectList. An index outside 0-5 falls through every
        // case and does nothing.
        switch (index)
        {
            case 0: ResetBossEffect(IsEnabel); break;
            case 1: ResetPlayerEffect(IsEnabel); break;
            case 2: ResetNameBoard(IsEnabel); break;
            case 3: ResetTitle(IsEnabel); break;
            case 4: ResetPlayer(IsEnabel); break;
            case 5: ResetMonster(IsEnabel); break;
        }
    }

    /// <summary>
    /// Index 0 is None and 3 is High, matching m_RoleNumList and the numeric button names parsed in
    /// SetRoleNum. Any other value does nothing.
    /// </summary>
    void RoleNumSetting(int Index)
    {
        switch (Index)
        {
            case 0: SetRoleNum_None(); break;
            case 1: SetRoleNum_Low(); break;
            case 2: SetRoleNum_Middle(); break;
            case 3: SetRoleNum_Hight(); break;
        }
    }

    /// <summary>
    /// A toggle counts as on when its first child is active. activeSelf ignores the parents' state,
    /// so this still reads correctly while the panel itself is hidden.
    /// </summary>
    bool IsActive(GameObject vObj)
    {
        if (vObj.transform.GetChild(0).gameObject.activeSelf)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 画质分配
    /// </summary>
    void InitGameFrameQuality()
    {
        // The stored int is cast to the enum without a range check. A value matching no case in
        // UpdateQualitySetting leaves the marks alone but is still passed to SetGameFrameQuality
        // and the table lookup.
        int eGameQualitySetting = PlayerPreferenceData.GameFrameQuality;
        UpdateQualitySetting((EGameQualitySetting)eGameQualitySetting);

        // Hide marks are drawn after quality, independent of which preset was applied.
        InitHide();
    }

    /// <summary>
    /// Clears the four quality marks only; the Select* flags are reset separately by
    /// SetSelectGameQualityState.
    /// </summary>
    void ClearGamaFrameQuialty()
    { 
        SetSelectFalse(m_GameFrameQuality_VeryHigh);
        SetSelectFalse(m_GameFrameQuality_Hight);
        SetSelectFalse(m_GameFrameQuality_Middle);
        SetSelectFalse(m_GameFrameQuality_Low);
    }

    /// <summary>
    /// Each quality click moves the mark and sets the matching Select* flag even while shielding is
    /// on. In that case only the apply step is skipped.
    /// </summary>
    public void SetGameFrame_VeryHight()
    {
        HideFrameCheck();

        ClearGamaFrameQuialty();

        SetSelectTrue(m_GameFrameQuality_VeryHigh);
        // Clears all four quality flags before the one below is set true, keeping at most one
        // selected.
        SetSelectGameQualityState(false);

        PlayerPreferenceData.SelectGameFrameQualityVeryHigh = true;

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        UpdateQualitySetting(EGameQualitySetting.VeryHigh);
    }

    public void SetGameFrame_Hight()
    {
        HideFrameCheck();

        ClearGamaFrameQuialty();
        SetSelectGameQualityState(false);

        SetSelectTrue(m_GameFrameQuality_Hight);
        PlayerPreferenceData.SelectGameFrameQualityHigh = true;

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        UpdateQualitySetting(EGameQualitySetting.High);
    }

    public void SetGameFrame_Middle()
    {
        HideFrameCheck();

        ClearGamaFrameQuialty();
        SetSelectGameQualityState(false);

        SetSelectTrue(m_GameFrameQuality_Middle);
        PlayerPreferenceData.SelectGameFrameQualityMiddle = true;

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        UpdateQualitySetting(EGameQualitySetting.Medium);
    }

    public void SetGameFrame_Low()
    {
        HideFrameCheck();

        ClearGamaFrameQuialty();
        SetSelectGameQualityState(false);

        SetSelectTrue(m_GameFrameQuality_Low);
        PlayerPreferenceData.SelectGameFrameQualityLow = true;

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        UpdateQualitySetting(EGameQualitySetting.Low);
    }

    /// <summary>
    /// Central quality apply. Under shielding it forces Low and only redraws marks from Select*.
    /// Otherwise it sets the preset, loads that preset's table row into m_Data, moves the mark, and
    /// pushes each sub-setting from the row.
    /// </summary>
    void UpdateQualitySetting(EGameQualitySetting eGameQualitySetting)
    {
        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            GameFrame_LowSetting();
            QualityHideState();
            return;
        }

        GameManager.gameManager.GameSettingManager.SetGameFrameQuality((int)eGameQualitySetting);

        m_Data = DataInstance<Tab_OptionType>.Instance.GetDataById((int)eGameQualitySetting);
        // Custom clears every mark, and each named preset marks itself and clears the other three.
        // A value matching no case leaves the marks unchanged, but the sub-settings below still
        // run.
        switch (eGameQualitySetting)
        {
            case EGameQualitySetting.Custom:
                SetSelectFalse(m_GameFrameQuality_VeryHigh);
                SetSelectFalse(m_GameFrameQuality_Hight);
                SetSelectFalse(m_GameFrameQuality_Middle);
                SetSelectFalse(m_GameFrameQuality_Low);
                break;
            case EGameQualitySetting.VeryHigh:
                SetSelectTrue(m_GameFrameQuality_VeryHigh);
                SetSelectFalse(m_GameFrameQuality_Hight);
                SetSelectFalse(m_GameFrameQuality_Middle);
                SetSelectFalse(m_GameFrameQuality_Low);
                break;
            case EGameQualitySetting.High:
                SetSelectTrue(m_GameFrameQuality_Hight);
                SetSelectFalse(m_GameFrameQuality_VeryHigh);
                SetSelectFalse(m_GameFrameQuality_Middle);
                SetSelectFalse(m_GameFrameQuality_Low);
                break;
            case EGameQualitySetting.Medium:
                SetSelectTrue(m_GameFrameQuality_Middle);
                SetSelectFalse(m_GameFrameQuality_VeryHigh);
                SetSelectFalse(m_GameFrameQuality_Hight);
                SetSelectFalse(m_GameFrameQuality_Low);
                break;
            case EGameQualitySetting.Low:
                SetSelectTrue(m_GameFrameQuality_Low);
                SetSelectFalse(m_GameFrameQuality_VeryHigh);
                SetSelectFalse(m_GameFrameQuality_Hight);
                SetSelectFalse(m_GameFrameQuality_Middle);
                break;
        }

        // These read the m_Data loaded above, so they must follow the lookup. The design content
        // scale is set after all of them.
        InitEffectQuality();
        InitCameraBloom();
        InitShadowQuality();
        InitTextureQuality();
        InitSceneQuality();
        InitEffectNum();
        InitShaderQuality();
        GameManager.gameManager.setDesignContentScale();
    }

    void SetSelectGameQualityState(bool IsSelect)
    {
        PlayerPreferenceData.SelectGameFrameQualityVeryHigh = IsSelect;
        PlayerPreferenceData.SelectGameFrameQualityHigh = IsSelect;
        PlayerPreferenceData.SelectGameFrameQualityMiddle = IsSelect;
        PlayerPreferenceData.SelectGameFrameQualityLow = IsSelect;
    }

    /// <summary>
    /// 初始化EffectQuality设置
    /// </summary>
    void InitEffectQuality()
    {
        // OptionList slot 0 is the effect level: 0, 1 and 2 map to Low, Middle and High, and any
        // other value applies nothing.
        int EffectMode = -1;
        if (m_Data == null)
        {
            EffectMode = PlayerPreferenceData.EffectMode;
        }
        else
        {
            EffectMode = m_Data.OptionList[0];
        }
        switch (EffectMode)
        {
            case 0:
                GameManager.gameManager.GameSettingManager.SetEffectQuality_Low();
                break;
            case 1:
                GameManager.gameManager.GameSettingManager.SetEffectQuality_Middle();
                break;
            case 2:
                GameManager.gameManager.GameSettingManager.SetEffectQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// 初始化CameraBloom设置
    /// </summary>
    void InitCameraBloom()
    {
        // Slot 1 is bloom: 0 closes it, 1 opens it, and anything else leaves it as it was.
        int CameraBloom = -1;
        if (m_Data == null)
        {
            CameraBloom = PlayerPreferenceData.SettingBloom;
        }
        else
        {
            CameraBloom = m_Data.OptionList[1];
        }
        switch (CameraBloom)
        {
            case 0:
                GameManager.gameManager.GameSettingManager.SetCameraBloom_Close();
                break;
            case 1:
                GameManager.gameManager.GameSettingManager.SetCameraBloom_Open();
                break;
        }
    }

    /// <summary>
    /// 初始化ShadowQuality设置
    /// </summary>
    void InitShadowQuality()
    {
        // Slot 3 is shadows: 0 is low and 1 is high. None of the Init* methods read slot 2.
        int ShadowMode = -1;
        if (m_Data == null)
        {
            ShadowMode = PlayerPreferenceData.SettingShadow;
        }
        else
        {
            ShadowMode = m_Data.OptionList[3];
        }
        switch (ShadowMode)
        {
            case 0:
                GameManager.gameManager.GameSettingManager.SetShadowQuality_Low();
                break;
            case 1:
                GameManager.gameManager.GameSettingManager.SetShadowQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// 初始化TextureQuality设置
    /// </summary>
    void InitTextureQuality()
    {
        // Slot 4 runs in reverse of the others: 0 is high texture quality and 2 is low.
        int MapMode = -1;
        if (m_Data == null)
        {
            MapMode = PlayerPreferenceData.SettingTexture;
        }
        else
        {
            MapMode = m_Data.OptionList[4];
        }
        switch (MapMode)
        {
            case 0:
                GameManager.gameManager.GameSettingManager.SetTextureQuality_Hight();
                break;
            case 1:
                GameManager.gameManager.GameSettingManager.SetTextureQuality_Middle();
                break;
            case 2:
                GameManager.gameManager.GameSettingManager.SetTextureQuality_Low();
                break;
        }
    }

    /// <summary>
    /// 初始化ShaderQuality设置
    /// </summary>
    void InitShaderQuality()
    {
        // Slot 5 is shader quality: 0 is low and 1 is high.
        int ShaderMode = -1;
        if (m_Data == null)
        {
            ShaderMode = PlayerPreferenceData.SettingShader;
        }
        else
        {
            ShaderMode = m_Data.OptionList[5];
        }
        switch (ShaderMode)
        {
            case 0:
                GameManager.gameManager.GameSettingManager.SetShaderQuality_Low();
                break;
            case 1:
                GameManager.gameManager.GameSettingManager.SetShaderQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// 初始化SceneQuality设置
    /// </summary>
    void InitSceneQuality()
    {
        // Slot 6 starts at 1: 1, 2 and 3 map to Low, Middle and High, and 0 applies nothing.
        int SceneMode = -1;
        if (m_Data == null)
        {
            SceneMode = PlayerPreferenceData.SettingScene;
        }
        else
        {
            SceneMode = m_Data.OptionList[6];
        }
        switch (SceneMode)
        {
            case 1:
                GameManager.gameManager.GameSettingManager.SetSceneQuality_Low();
                break;
            case 2:
                GameManager.gameManager.GameSettingManager.SetSceneQuality_Middle();
                break;
            case 3:
                GameManager.gameManager.GameSettingManager.SetSceneQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// 初始化EffectNum设置
    /// </summary>
    void InitEffectNum()
    {
        // Slot 7 is read as an EClientConfig. Each of the three EffectNum members is passed
        // through unchanged, and any other value is ignored.
        int EffectNum = -1;
        if (m_Data == null)
        {
            EffectNum = PlayerPreferenceData.EffectNumSet;
        }
        else
        {
            EffectNum = m_Data.OptionList[7];
        }
        switch ((EClientConfig)EffectNum)
        {
            case EClientConfig.EffectNum_Hight:
                GameManager.gameManager.GameSettingManager.SetEffectNumConfig((EClientConfig)EffectNum);
                break;
            case EClientConfig.EffectNum_Middle:
                GameManager.gameManager.GameSettingManager.SetEffectNumConfig((EClientConfig)EffectNum);
                break;
            case EClientConfig.EffectNum_Low:
                GameManager.gameManager.GameSettingManager.SetEffectNumConfig((EClientConfig)EffectNum);
                break;
        }
    }

    /// <summary>
    /// 人数设置初始化
    /// </summary>
    void InitRoleNum()
    {
        // Under shielding, the None count is applied and the marks come from Select*. Otherwise
        // the stored RoleNumSet picks one SetRoleNum_* method, which both marks and applies it.
        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            RoleNum_NoneSetting();
            RoleHideState();
            return;
        }

        // A stored value matching no EClientConfig role member leaves every mark off and applies
        // nothing.
        int RoleNum = PlayerPreferenceData.RoleNumSet;

        switch (RoleNum)
        {
            case (int)EClientConfig.RoleNum_Hight:
                SetRoleNum_Hight();
                break;
            case (int)EClientConfig.RoleNum_Middle:
                SetRoleNum_Middle();
                break;
            case (int)EClientConfig.RoleNum_Low:
                SetRoleNum_Low();
                break;
            case (int)EClientConfig.RoleNum_None:
                SetRoleNum_None();
                break;
        }
    }

    /// <summary>
    /// Marks only; the Select* role flags are handled by SetSelectRoleNumState.
    /// </summary>
    void ClearRoleNum()
    { 
        SetSelectFalse(m_RoleNum_Hight);
        SetSelectFalse(m_RoleNum_Middle);
        SetSelectFalse(m_RoleNum_Low);
        SetSelectFalse(m_RoleNum_None);
    }

    /// <summary>
    /// Used with false before one flag is set true, keeping at most one role count selected.
    /// </summary>
    void SetSelectRoleNumState(bool IsSelect)
    {
        PlayerPreferenceData.SelectRoleNumHight = IsSelect;
        PlayerPreferenceData.SelectRoleNumMiddle = IsSelect;
        PlayerPreferenceData.SelectRoleNumLow = IsSelect;
        PlayerPreferenceData.SelectRoleNumNone = IsSelect;
    }

    /// <summary>
    /// Role buttons are told apart by GameObject name, which must parse as an integer 0-3 (0 None,
    /// 3 High). A non-numeric name returns early, and a number outside that range does nothing in
    /// RoleNumSetting. Example: a button named 2 calls SetRoleNum_Middle.
    /// </summary>
    public void SetRoleNum(GameObject go)
    {
        HideFrameCheck();

        int index = -1;
        if (!int.TryParse(go.name, out index))
        {
            return;
        }

        RoleNumSetting(index);
    }

    /// <summary>
    /// 设置三十人以内
    /// </summary>
    public void SetRoleNum_Hight()
    {
        // Moves the mark and Select* flag to High. Under shielding the choice is only recorded;
        // otherwise GameSettingManager applies it.
        ClearRoleNum();

        SetSelectTrue(m_RoleNum_Hight);
        SetSelectRoleNumState(false);

        PlayerPreferenceData.SelectRoleNumHight = true;

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        GameManager.gameManager.GameSettingManager.SetRoleNum_Hight();
    }

    /// <summary>
    /// 设置二十人以内
    /// </summary>
    public void SetRoleNum_Middle()
    {
        // Same steps as SetRoleNum_Hight for the Middle count.
        ClearRoleNum();

        SetSelectTrue(m_RoleNum_Middle);
        SetSelectRoleNumState(false);

        PlayerPreferenceData.SelectRoleNumMiddle = true;

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        GameManager.gameManager.GameSettingManager.SetRoleNum_Middle();
    }

    /// <summary>
    /// 设置十人以内
    /// </summary>
    public void SetRoleNum_Low()
    {
        // Same steps as SetRoleNum_Hight for the Low count.
        ClearRoleNum();

        SetSelectTrue(m_RoleNum_Low);
        SetSelectRoleNumState(false);

        PlayerPreferenceData.SelectRoleNumLow = true;

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        GameManager.gameManager.GameSettingManager.SetRoleNum_Low();
    }

    /// <summary>
    /// 设置不显示
    /// </summary>
    public void SetRoleNum_None()
    {
        // Same steps as SetRoleNum_Hight for the None count. Shielding paths use
        // RoleNum_NoneSetting instead, because this returns before applying.
        ClearRoleNum();

        SetSelectTrue(m_RoleNum_None);
        SetSelectRoleNumState(false);

        PlayerPreferenceData.SelectRoleNumNone = true;

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        GameManager.gameManager.GameSettingManager.SetRoleNum_None();
    }

    /// <summary>
    /// 初始化隐藏特殊特效
    /// </summary>
    void InitHide()
    {
        // Under shielding the marks come from the Select* flags; otherwise they come from the
        // System* flags.
        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            EffectHideState();
            return;
        }

        SetSelectActive(m_HideBossEffect, PlayerPreferenceData.SystemBossEffect);
        SetSelectActive(m_HidePlayerEffect, PlayerPreferenceData.SystemPlayerEffect);
        SetSelectActive(m_HideNameBoard, PlayerPreferenceData.SystemNameBoard);
        SetSelectActive(m_HideTitle, PlayerPreferenceData.SystemTitle);
        SetSelectActive(m_HidePlayer, PlayerPreferenceData.SystemHidePlayerModel);
        SetSelectActive(m_HideMonster, PlayerPreferenceData.SystemHideMonster);
    }

    /// <summary>
    /// 重设隐藏 首领特效
    /// </summary>
    /// <param name="IsEnabel"></param>
    public void ResetBossEffect(bool IsEnabel)
    {
        // Sets the System flag, mirrors it on the mark, copies the mark back to the Select flag,
        // then calls HideBossEffect. The Select flag therefore ends equal to IsEnabel, and there
        // is no shielding check here.
        PlayerPreferenceData.SystemBossEffect = IsEnabel;
        SetSelectActive(m_HideBossEffect, PlayerPreferenceData.SystemBossEffect);

        if (IsActive(m_HideBossEffect))
        {
            PlayerPreferenceData.SelectHideBossEffect = true;
        }
        else
        {
            PlayerPreferenceData.SelectHideBossEffect = false;
        }

        GameManager.gameManager.GameSettingManager.HideBossEffect();
    }

    /// <summary>
    /// 重设隐藏 玩家特效
    /// </summary>
    /// <param name="IsEnabel"></param>
    public void ResetPlayerEffect(bool IsEnabel)
    {
        // Same steps as ResetBossEffect, applied through HidePlayerEffect.
        PlayerPreferenceData.SystemPlayerEffect = IsEnabel;
        SetSelectActive(m_HidePlayerEffect, PlayerPreferenceData.SystemPlayerEffect);

        if (IsActive(m_HidePlayerEffect))
        {
            PlayerPreferenceData.SelectHidePlayerEffect = true;
        }
        else 
        {
            PlayerPreferenceData.SelectHidePlayerEffect = false;
        }

        GameManager.gameManager.GameSettingManager.HidePlayerEffect();
    }

    /// <summary>
    /// 重设隐藏 名牌
    /// </summary>
    /// <param name="IsEnabel"></param>
    public void ResetNameBoard(bool IsEnabel)
    {
        // Same steps as ResetBossEffect, applied through HideNameBoard.
        PlayerPreferenceData.SystemNameBoard = IsEnabel;
        SetSelectActive(m_HideNameBoard, PlayerPreferenceData.SystemNameBoard);

        if (IsActive(m_HideNameBoard)) 
        {
            PlayerPreferenceData.SelectHideNameBoard = true;
        }
        else
        {
            PlayerPreferenceData.SelectHideNameBoard = false;
        }

        GameManager.gameManager.GameSettingManager.HideNameBoard();
    }

    /// <summary>
    /// 重设隐藏 称号
    /// </summary>
    /// <param name="IsEnabel"></param>
    public void ResetTitle(bool IsEnabel)
    {
        // Same steps as ResetBossEffect; the title toggle is also applied through HideNameBoard.
        PlayerPreferenceData.SystemTitle = IsEnabel;
        SetSelectActive(m_HideTitle, PlayerPreferenceData.SystemTitle);

        if (IsActive(m_HideTitle))
        {
            PlayerPreferenceData.SelectHideTitle = true;
        }
        else
        {
            PlayerPreferenceData.SelectHideTitle = false;
        }

        GameManager.gameManager.GameSettingManager.HideNameBoard();
    }

    /// <summary>
    /// 重设隐藏  玩家模型
    /// </summary>
    /// <param name="IsEnabel"></param>
    public void ResetPlayer(bool IsEnabel)
    {
        // Same steps as ResetBossEffect, applied through HideOtherPlayerModel.
        PlayerPreferenceData.SystemHidePlayerModel = IsEnabel;
        SetSelectActive(m_HidePlayer, PlayerPreferenceData.SystemHidePlayerModel);

        if (IsActive(m_HidePlayer)) 
        {
            PlayerPreferenceData.SelectHidePlayer = true;
        }
        else
        {
            PlayerPreferenceData.SelectHidePlayer = false;
        }

        GameManager.gameManager.GameSettingManager.HideOtherPlayerModel();
    }

    public void ResetMonster(bool IsEnabel)
    {
        // Same steps as ResetBossEffect; monster hiding is applied through HideBossModel.
        PlayerPreferenceData.SystemHideMonster = IsEnabel;
        SetSelectActive(m_HideMonster, PlayerPreferenceData.SystemHideMonster);

        if (IsActive(m_HideMonster))
        {
            PlayerPreferenceData.SelectHideMonster = true;
        }
        else 
        {
            PlayerPreferenceData.SelectHideMonster = false;
        }

        GameManager.gameManager.GameSettingManager.HideBossModel();
    }

    /// <summary>
    /// Clears shielding and every Select* flag through ReSetSettings first. It then sets all six
    /// hide toggles, monster included, to IsEnabel, which rewrites those six Select* flags to
    /// IsEnabel as well.
    /// </summary>
    void ResetRoleInfo(bool IsEnabel)
    {
        ReSetSettings();

        ResetBossEffect(IsEnabel);
        ResetPlayerEffect(IsEnabel);
        ResetNameBoard(IsEnabel);
        ResetTitle(IsEnabel);
        ResetPlayer(IsEnabel);

        ResetMonster(IsEnabel);
    }

    /// <summary>
    /// 隐藏首领特效
    /// </summary>
    public void OnHideBossEffectBtnClick()
    {
        HideFrameCheck();
        // Toggles only the mark and Select flag, so it also works under shielding. When shielding
        // is off, the System flag is flipped and the mark is reset to it, so the mark ends at the
        // new System value even if the two had drifted. Example: mark on and flag true gives mark
        // off, flag false, and the mark stays off.
        if (IsActive(m_HideBossEffect))
        {
            SetSelectFalse(m_HideBossEffect);
            PlayerPreferenceData.SelectHideBossEffect = false;
        }
        else
        {
            SetSelectTrue(m_HideBossEffect);
            PlayerPreferenceData.SelectHideBossEffect = true;
        }

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        PlayerPreferenceData.SystemBossEffect = !PlayerPreferenceData.SystemBossEffect;
        SetSelectActive(m_HideBossEffect, PlayerPreferenceData.SystemBossEffect);
        GameManager.gameManager.GameSettingManager.HideBossEffect();
    }

    /// <summary>
    /// 隐藏玩家特效
    /// </summary>
    public void OnHidePlayerEffectBtnClick()
    {
        HideFrameCheck();
        // Same toggle pattern as the boss-effect button, applied through HidePlayerEffect.
        if (IsActive(m_HidePlayerEffect))
        {
            SetSelectFalse(m_HidePlayerEffect);
            PlayerPreferenceData.SelectHidePlayerEffect = false;
        }
        else
        {
            SetSelectTrue(m_HidePlayerEffect);
            PlayerPreferenceData.SelectHidePlayerEffect = true;
        }

        if (PlayerPreferenceData.SystemSeniorShielding) 
        {
            return;
        }

        PlayerPreferenceData.SystemPlayerEffect = !PlayerPreferenceData.SystemPlayerEffect;
        SetSelectActive(m_HidePlayerEffect, PlayerPreferenceData.SystemPlayerEffect);
        GameManager.gameManager.GameSettingManager.HidePlayerEffect();
    }

    /// <summary>
    /// 隐藏名牌
    /// </summary>
    public void OnHideNameBoardBtnClick()
    {
        HideFrameCheck();
        // Same toggle pattern, applied through HideNameBoard.
        if (IsActive(m_HideNameBoard))
        {
            SetSelectFalse(m_HideNameBoard);
            PlayerPreferenceData.SelectHideNameBoard = false;
        }
        else
        {
            PlayerPreferenceData.SelectHideNameBoard = true;
            SetSelectTrue(m_HideNameBoard);
        }

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        PlayerPreferenceData.SystemNameBoard = !PlayerPreferenceData.SystemNameBoard;
        SetSelectActive(m_HideNameBoard, PlayerPreferenceData.SystemNameBoard);
        GameManager.gameManager.GameSettingManager.HideNameBoard();
    }

    /// <summary>
    /// 隐藏称号
    /// </summary>
    public void OnHideTitleBtnClick()
    {
        HideFrameCheck();
        // Same toggle pattern; the title is applied through HideNameBoard as well.
        if (IsActive(m_HideTitle))
        {
            SetSelectFalse(m_HideTitle);
            PlayerPreferenceData.SelectHideTitle = false;
        }
        else
        {
            SetSelectTrue(m_HideTitle);
            PlayerPreferenceData.SelectHideTitle = true;
        }

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        PlayerPreferenceData.SystemTitle = !PlayerPreferenceData.SystemTitle;
        SetSelectActive(m_HideTitle, PlayerPreferenceData.SystemTitle);
        GameManager.gameManager.GameSettingManager.HideNameBoard();
    }

    /// <summary>
    /// 隐藏玩家模型
    /// </summary>
    public void OnHidePlayerBtnClick()
    {
        HideFrameCheck();
        // Same toggle pattern, applied through HideOtherPlayerModel.
        if (IsActive(m_HidePlayer))
        {
            SetSelectFalse(m_HidePlayer);
            PlayerPreferenceData.SelectHidePlayer = false;
        }
        else
        {
            SetSelectTrue(m_HidePlayer);
            PlayerPreferenceData.SelectHidePlayer = true;
        }

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        PlayerPreferenceData.SystemHidePlayerModel = !PlayerPreferenceData.SystemHidePlayerModel;
        SetSelectActive(m_HidePlayer, PlayerPreferenceData.SystemHidePlayerModel);
        GameManager.gameManager.GameSettingManager.HideOtherPlayerModel();
    }

    /// <summary>
    /// 隐藏怪物模型
    /// </summary>
    public void OnHideMonsterBtnClick()
    {
        HideFrameCheck();
        // Same toggle pattern, applied through HideBossModel.
        if (IsActive(m_HideMonster))
        {
            SetSelectFalse(m_HideMonster);
            PlayerPreferenceData.SelectHideMonster = false;
        }
        else
        {
            SetSelectTrue(m_HideMonster);
            PlayerPreferenceData.SelectHideMonster = true;
        }

        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            return;
        }

        PlayerPreferenceData.SystemHideMonster = !PlayerPreferenceData.SystemHideMonster;
        SetSelectActive(m_HideMonster, PlayerPreferenceData.SystemHideMonster);
        GameManager.gameManager.GameSettingManager.HideBossModel();
    }

    void SetSelectActive(GameObject vObj, bool bActive)
    {
        // Finds the mark by the child name Sprite, while IsActive, SetSelectTrue and
        // SetSelectFalse use child 0.
        GameObject sprite = vObj.transform.Find("Sprite").gameObject;
        if (sprite != null)
        {
            sprite.SetActive(bActive);
        }
    }

    void SetSelectFalse(GameObject vObj)
    {
        GameObject sprite = vObj.transform.GetChild(0).gameObject;
        // Writes only when the state differs, so clearing an already-off mark does nothing.
        if (sprite.activeSelf)
        {
            sprite.SetActive(false);
        }
    }

    void SetSelectTrue(GameObject vObj)
    {
        GameObject sprite = vObj.transform.GetChild(0).gameObject;
        // Writes only when the mark is currently off.
        if (!sprite.activeSelf)
        {
            sprite.SetActive(true);
        }
    }

    void HideFrameCheck()
    {
    }

    /// <summary>
    /// Bound to the default button through UIEventListener. The clicked object is not read.
    /// </summary>
    public void DefalutBtnOnClick(GameObject vObj)
    {
        //默认 里含 屏蔽重置
        EGameQualitySetting eGameQualitySetting = GameSettingManager.GetDefaultGameQualitySetting();
        // Default first clears extreme hiding and un-hides every effect, player and monster, then
        // applies the default quality, which extreme hiding would otherwise force to Low.
        ResetRoleInfo(false);
        UpdateQualitySetting(eGameQualitySetting);

        HideFrameCheck();
    }

    /// <summary>
    /// 显示帮助提示
    /// </summary>
    public void DisplayHelpBtnOnClick()
    {
        // The dictionary strings store line breaks as the two characters backslash and n, and
        // Replace turns them into real newlines before the help box opens.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{60001}").Replace("\\n", "\n"),
                               StrDictionary.GetClientDictionaryString("#{60000}"),
                               NGUIText.Alignment.Left);
    }
}
