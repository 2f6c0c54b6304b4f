/*
 * Runs the guild info tab: it shows the guild's basic data, switches between an info view and an
 * upgrade view, and turns button clicks into network requests whose results come back as
 * CEventManager events. Awake binds widgets from the attribute list by index and subscribes to the
 * tab's open and close events. Each open registers the per-session handlers, caches the current
 * guild, draws the info view, alerts, wage button and boss preview. Each close unregisters the
 * same handlers and hides the boss model. Description edits pass through ChangeShieldStr both
 * before sending and again when the success result arrives.
 */
using Games.FakeObject;
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildInfoPanel : GuildTabTypeBase
{
    #region HOTFIX_SET_VARIBLES

    /// <summary>
    /// Preview model of the guild boss, created in InitVariables, loaded by ShowGuildBoss, ticked
    /// from Update and hidden on close and destroy.
    /// </summary>
    public FakeObject m_BossShow;

    private GameObject m_GuildInfoBtn;
    private GameObject m_GuildUpgradeBtn;

    private GameObject TipContainer;
    private GameObject ChangeNamePanel;

    private GameObject m_GuildName;
    private GameObject m_WX;
    private GameObject m_GuildDesc;
    private GameObject m_GuildInfo;
    private GameObject m_GuildUpgrade;

    private GameObject m_GuildLuckyPacketAlert;
    private GameObject m_GuildFormationAlert;
    private GameObject m_GuildBossAlert;

    private GameObject m_ReceiveWagesBtn;
    private GameObject m_RedPoint;

    private GameObject m_Capital;

    private UISlider CapitalBar;

    private UIInput m_DescInputField;

    private UILabel m_BtnName_1;
    private UILabel m_BtnName_2;
    private UILabel m_DescLabel;

    private UILabel m_ContainerDescLabel;

    private UILabel m_ChiefName;
    private UILabel m_GuildLevel;
    private UILabel m_GuildCode;
    private UILabel m_GuildMemberNum;
    private UILabel MaintenanceLabel;
    private UILabel DividendLabel;
    private UILabel LevelLabel;
    private UILabel CapitalLabel;
    private UILabel UpgradeLabel;

    private UITexture m_GuildBossTexture;

    /// <summary>
    /// Snapshot of the current guild taken on each open; its GuildGuidId goes into the enter-scene
    /// and set-description requests and it feeds the creator tip.
    /// </summary>
    private GuildMemberUnit mCurGuildData;
    /// <summary>
    /// Which tab button (info or upgrade) is selected; null means none, and HandleOnDisable resets
    /// it so the next open redraws the info view instead of hitting the early return.
    /// </summary>
    private GameObject mCurClickedGuildBtn;
    /// <summary>
    /// Member row whose SelectIcon is lit, so the next selection can switch the old one off.
    /// </summary>
    private GameObject mLastClickedGuildMem;

    /// <summary>
    /// Text put in place of each filtered word by ChangeShieldStr.
    /// </summary>
    private string MarkString;

    /// <summary>
    /// Index into the boss table row's RoleBaseIDList, taken from the player's GuildBossId.
    /// </summary>
    private int RoleBaseIDIndex;
    #endregion

    public override void Awake()
    {
        // Order matters: HandleOnEnable below reads the widgets bound by InitInspector and the
        // FakeObject made by InitVariables.
        InitVariables();
        InitInspector();
        // Runs the open logic once right away with this panel's own root name, then listens for
        // later open and close events that carry an object name.
        HandleOnEnable(rootObj.name);
        
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnGuildTabInfoOpenUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnGuildTabInfoCloseUI, HandleOnDisable);
    }

    #region HOTFIX_SUPPORT_METHONDS

    private void InitVariables()
    {
        m_BossShow = new FakeObject();
        MarkString = "*";
    }

    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstGameObj = attrList.m_lstGameObj;
        List<UILabel> lstLabel = attrList.m_lstLabel;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UITexture> lstTexture = attrList.m_lstTexture;
        List<UIButton> lstBtn = attrList.m_lstUIButton;

        // Each index must match the order of entries in the configured attribute list; a shifted
        // list binds the wrong widget without any error.
        m_GuildInfoBtn = lstGameObj[0];
        m_GuildUpgradeBtn = lstGameObj[1];
        TipContainer = lstGameObj[2];
        ChangeNamePanel = lstGameObj[3];

        m_GuildName = lstGameObj[4];
        m_WX = lstGameObj[5];
        m_GuildDesc = lstGameObj[6];
        m_GuildInfo = lstGameObj[7];
        m_GuildUpgrade = lstGameObj[8];
        m_GuildLuckyPacketAlert = lstGameObj[9];
        m_GuildFormationAlert = lstGameObj[10];
        m_GuildBossAlert = lstGameObj[11];
        m_ReceiveWagesBtn = lstGameObj[12];
        m_RedPoint = lstGameObj[13];
        m_Capital = lstGameObj[14];
        CapitalBar = lstGameObj[15].GetComponent<UISlider>();
        m_DescInputField = lstGameObj[16].GetComponent<UIInput>();
        m_BtnName_1 = lstLabel[0];
        m_BtnName_2 = lstLabel[1];
        m_DescLabel = lstLabel[2];
        m_ContainerDescLabel = lstLabel[3];
        m_ChiefName = lstLabel[4];
        m_GuildLevel = lstLabel[5];
        m_GuildCode = lstLabel[6];
        m_GuildMemberNum = lstLabel[7];
        MaintenanceLabel = lstLabel[8];
        DividendLabel = lstLabel[9];
        LevelLabel = lstLabel[10];
        CapitalLabel = lstLabel[11];
        UpgradeLabel = lstLabel[12];

        lstBtn[0].onClick.Add(new EventDelegate(OnClickGuildInfoBtn));
        // Wired through UIEventListener rather than onClick because the handler needs the clicked
        // GameObject to place the tip beside it.
        UIEventListener.Get(lstBtn[1].gameObject).onClick = OnClickGuildCreatorExplainBtn;
        lstBtn[2].onClick.Add(new EventDelegate(OnClickChangeDescBtn));
        lstBtn[3].onClick.Add(new EventDelegate(OnClickHornUI));
        lstBtn[4].onClick.Add(new EventDelegate(OnClickUpgradeBtn));
        lstBtn[5].onClick.Add(new EventDelegate(OnClickGuildUpgradeBtn));
        lstBtn[6].onClick.Add(new EventDelegate(OnClickGuildLuckyPacketBtn));
        lstBtn[7].onClick.Add(new EventDelegate(OnClickBackToSence));
        lstBtn[8].onClick.Add(new EventDelegate(BattleArrayBtnOnClick));
        lstBtn[9].onClick.Add(new EventDelegate(BossBtnOnClick));
        lstBtn[10].onClick.Add(new EventDelegate(WareHouseBtnOnClick));
        // Buttons 11 and 13 both close the description panel; button 12 submits it.
        lstBtn[11].onClick.Add(new EventDelegate(OnTipContainerBtnClick));
        lstBtn[12].onClick.Add(new EventDelegate(OnTipContainerChangeBtnClick));
        lstBtn[13].onClick.Add(new EventDelegate(OnTipContainerBtnClick));
        m_GuildBossTexture = lstTexture[0];
    }

    /// <summary>
    /// 将敏感词替换为星星*
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string ChangeShieldStr(string str)
    {
        // Matching is done on a lowercased copy, and each cut is applied at the same index in both
        // strings, so the search ignores case while the rest of the input keeps its casing.
        // Example: "AbcXYZ" with shield word "xyz" gives index 3, so lower becomes "abc*" and the
        // result becomes "Abc*".
        string lowerString = str.ToLower();
        foreach (KeyValuePair<int, Tab_ShieldString> item in DataInstance<Tab_ShieldString>.Instance.GetData())
        {
            // Each table entry is replaced at most 100 times; the loop ends early as soon as the
            // word is no longer found.
            for (int i = 0; i < 100; i++)
            {
                if (!lowerString.Contains(item.Value.ShieldStr))
                {
                    break;
                }
                string tempStr = item.Value.ShieldStr;
                int index = lowerString.IndexOf(tempStr);
                lowerString = lowerString.Remove(index, tempStr.Length);
                lowerString = lowerString.Insert(index, MarkString);

                str = str.Remove(index, tempStr.Length);
                str = str.Insert(index, MarkString);
            }
        }
        return str;
    }

    public void ShowGuildBoss()
    {
        // GuildBossId is later used directly as a list index, so it must lie inside
        // RoleBaseIDList's range.
        RoleBaseIDIndex = GameManager.gameManager.PlayerDataPool.GuildBossId;

        // Boss rows cover ten levels each: (level - 1) / 10 + 1 maps levels 1-10 to row 1 and
        // 11-20 to row 2; level 23 gives 22 / 10 + 1 = 3.
        Tab_GuildBoss bossData = DataInstance<Tab_GuildBoss>.Instance.GetDataById((GameManager.gameManager.PlayerDataPool.GuildBossLevel - 1) / 10 + 1);
        // The chain boss row, role attributes, char model stops quietly at the first missing row
        // and leaves the old preview as it was.
        if (null != bossData)
        {
            int roleBaseID = bossData.RoleBaseIDList[RoleBaseIDIndex];
            Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(roleBaseID);
            if (null != roleBaseAttr)
            {
                Tab_CharModel charModelData = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBaseAttr.CharModelID);
                if (null != charModelData)
                {
                    m_BossShow.initFakeObject(charModelData.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EFOT_OTHER_PLAYER, -1,-1,-1,-1,-1,-1,-1, EFakeObjActivityAvatarType.Bleak);
                    // The texture shows whatever the FakeObjRoot camera renders, so the model
                    // appears once the FakeObject above is placed under the scene's FakeObjTrans.
                    m_GuildBossTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
                }
            }
        }
    }

    private void HandleOnEnable(string str)
    {
        // Open and close events are broadcast with an object name, and only the one matching this
        // panel is handled.
        if (!IsEqualObjName(str))
        {
            return;
        }

        // Every handler added here is removed in HandleOnDisable; adding a new one means adding
        // its UnRegisterEvent there too.
        CEventManager.Instance.RegisterEvent<GuildMemberUnit>(EEventType.EET_OnGuildInfoUIChanged, ShowGuildInfo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_OnChangeGuildDescNotify, SetChangeDescResult);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_OnEnterGuildSceneNotify, SetEnterSceneResult);
        CEventManager.Instance.RegisterEvent<int, int, long>(EEventType.EET_OnGetChangePositionResult, ShowChangePositionReulst);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_OnGetDeleteMemberResult, ShowDeleteGuildMemberReulst);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.EET_SetCurClickedMemberGameobject, SetClickedMemberGameobject);
        CEventManager.Instance.RegisterEvent(EEventType.EET_OnRefreshGuildUpgradeResult, RefreshGuildUpgrade);
        CEventManager.Instance.RegisterEvent(EEventType.EET_OnUpdateGetWage, UpdateReceiveWagesBtn);
        CEventManager.Instance.RegisterEvent(EEventType.EET_OnCheckGuildBoss, SetBossAlert);
        CEventManager.Instance.RegisterEvent(EEventType.EET_OnCheckChallengeArray, SetFormationAlert);

        mCurGuildData = GameManager.gameManager.GuildManager.CurGuild;
        // Drawn after mCurGuildData is set, because the creator tip and the network requests read
        // it.
        OnClickGuildInfoBtn();

        SetLuckyPacketAlert();
        SetFormationAlert();
        SetBossAlert();
        InitReceiveWagesBtn();

        ShowGuildBoss();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<GuildMemberUnit>(EEventType.EET_OnGuildInfoUIChanged, ShowGuildInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_OnChangeGuildDescNotify, SetChangeDescResult);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_OnEnterGuildSceneNotify, SetEnterSceneResult);

        CEventManager.Instance.UnRegisterEvent<int, int, long>(EEventType.EET_OnGetChangePositionResult, ShowChangePositionReulst);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_OnGetDeleteMemberResult, ShowDeleteGuildMemberReulst);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.EET_SetCurClickedMemberGameobject, SetClickedMemberGameobject);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_OnRefreshGuildUpgradeResult, RefreshGuildUpgrade);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_OnUpdateGetWage, UpdateReceiveWagesBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_OnCheckGuildBoss, SetBossAlert);
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_OnCheckChallengeArray, SetFormationAlert);

        mCurClickedGuildBtn=null;

        // Hidden with false on close; OnDestroy passes true instead.
        if (m_BossShow != null)
            m_BossShow.HideFakeObj(false);
    }

    private void OnDestroy()
    {
        if (m_BossShow != null)
            m_BossShow.HideFakeObj(true);
    }

    public void OnClickGuildInfoBtn()
    {
        // Tab label colours are set before the early return, so they refresh even when the info
        // tab is already selected.
        m_BtnName_2.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
        m_BtnName_1.color = ixlavo.hotfix.Utils.GetColorByString("43596b");

        if (mCurClickedGuildBtn == m_GuildInfoBtn)
        {
            return;
        }

        if (mCurClickedGuildBtn != null)
        {
            mCurClickedGuildBtn.transform.Find("SelectIcon").gameObject.SetActive(false);
        }

        // Cleared on its own because after a close mCurClickedGuildBtn is null, while the upgrade
        // icon may still be lit from the last session.
        if (m_GuildUpgradeBtn.transform.Find("SelectIcon").gameObject.activeSelf)
        {
            m_GuildUpgradeBtn.transform.Find("SelectIcon").gameObject.SetActive(false);
        }

        m_GuildInfoBtn.transform.Find("SelectIcon").gameObject.SetActive(true);

        m_GuildInfo.SetActive(true);
        m_GuildUpgrade.SetActive(false);
        ShowLeftGuildBaseInfo();
        mCurClickedGuildBtn = m_GuildInfoBtn;
    }

    public void OnClickGuildCreatorExplainBtn(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SoundID.SOUND_UICLIP02);
        Vector3 pos = go.transform.position;
        // Converts the button's world position into UIRoot local space, then moves the tip right
        // by the sprite width and up by half its height so it sits beside the button.
        UIRoot currUIRoot = UIRoot.list[0];
        if (currUIRoot == null)
        {
            return;
        }

        UISprite buttonSpirte = go.GetComponent<UISprite>();
        if (buttonSpirte == null)
        {
            return;
        }
        pos = currUIRoot.transform.InverseTransformPoint(pos);
        pos.x += buttonSpirte.width;
        pos.y += buttonSpirte.height / 2;
        PopTip.Instance.ToPopGuildCreatorTip(mCurGuildData, pos);
    }

    public void OnClickChangeDescBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SoundID.SOUND_UICLIP02);

        // This is the main player's GUID; its guild position picks the Tab_GuildPermission row,
        // and the EEditDecl slot in that row decides whether editing is allowed.
        long guildGuidId = Singleton<ObjManager>.Instance.MainPlayer.GUID;
        int currPosition = GameManager.gameManager.GuildManager.GetPositionInGuild(guildGuidId);
        if (!DataInstance<Tab_GuildPermission>.Instance.GetDataById(currPosition).PermissionList[(int)GuildControlCmd.EEditDecl])
        {
            MessageTipManager.ShowTips(3205);
            return;
        }
        else
        {
            ShowContainer();
        }
    }

    public void OnClickHornUI()
    {
        // VIP level 4 or higher opens UI 384; below that, the recharge tip opens with the required
        // level 4 passed as an argument.
        if (GameManager.gameManager.PlayerDataPool.VipLvl >= 4)
        {
            UIManager.ShowUI(384, null);
        }
        else
        {
            UIManager.ShowUI(281, TipRecharge.OnOpenUI, StrDictionary.GetClientDictionaryString("#{3347}"), 4);
        }
    }

    public void OnClickUpgradeBtn()
    {
        // Mirrors OnClickGuildInfoBtn, with the colours swapped.
        m_BtnName_1.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
        m_BtnName_2.color = ixlavo.hotfix.Utils.GetColorByString("43596b");

        if (mCurClickedGuildBtn == m_GuildUpgradeBtn)
        {
            return;
        }

        if (mCurClickedGuildBtn != null)
        {
            mCurClickedGuildBtn.transform.Find("SelectIcon").gameObject.SetActive(false);
        }

        m_GuildUpgradeBtn.transform.Find("SelectIcon").gameObject.SetActive(true);

        m_GuildInfo.SetActive(false);
        m_GuildUpgrade.SetActive(true);

        // SetGuildLevelInfo writes the raw capital into CapitalLabel; the code below then
        // overwrites it with the "have/need" form when a row is found, or with the max-level text.
        SetGuildLevelInfo();

        mCurClickedGuildBtn = m_GuildUpgradeBtn;

        int curLevel = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.GuildLevel;
        LevelLabel.text = curLevel.ToString();

        // The top level is the row count minus one: with 11 Tab_GuildBase rows, level 10 is
        // treated as max and shows the max-level text with a full bar.
        int maxLevel = DataInstance<Tab_GuildBase>.Instance.GetData().Count - 1;

        if (curLevel < maxLevel)
        {
            int capital = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Capital;

            Tab_GuildBase data = DataInstance<Tab_GuildBase>.Instance.GetDataById(curLevel);
            if (null != data)
            {
                // Amounts of 100,000,000 or more use GetExpString; smaller ones use
                // GetExpStringNoDot. The same rule applies to the cost below.
                string capitalString = capital >= 100000000 ? ixlavo.hotfix.Utils.GetExpString(capital) : ixlavo.hotfix.Utils.GetExpStringNoDot(capital);
                string needCapitalStirng = data.CostMoney >= 100000000 ? ixlavo.hotfix.Utils.GetExpString(data.CostMoney) : ixlavo.hotfix.Utils.GetExpStringNoDot(data.CostMoney);
                CapitalLabel.text = capitalString + "/" + needCapitalStirng;
                SetCountBar(CapitalBar, capital, data.CostMoney);

                UpgradeLabel.text = StrDictionary.GetClientDictionaryString("#{1663087}");
            }
        }
        else
        {
            CapitalLabel.text = StrDictionary.GetClientDictionaryString("#{1663014}");
            SetCountBar(CapitalBar, 1, 1);
            UpgradeLabel.text = StrDictionary.GetClientDictionaryString("#{1663014}");
        }
    }

    public void OnClickGuildUpgradeBtn()
    {
        int curLevel = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.GuildLevel;
        int maxLevel = DataInstance<Tab_GuildBase>.Instance.GetData().Count - 1;
        // Both this max-level check and the position check run locally before anything is sent;
        // GuildPosition 3 or higher is refused with tip 1663096.
        if (curLevel == maxLevel)
        {
            MessageTipManager.ShowTips(1663014);
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.GuildPosition >= 3)
        {
            MessageTipManager.ShowTips(1663096);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SoundID.SOUND_COMFIRM);

        // EnsureGuildUpgrade is handed to the confirm box as its callback; the server reply
        // returns through EET_OnRefreshGuildUpgradeResult.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1663097}"), null,
            EnsureGuildUpgrade);
    }

    public void OnClickGuildLuckyPacketBtn()
    {
        GC_DispatchEventList.CG_GetGuildLuckyPacket getGuildLuckyPacket = new GC_DispatchEventList.CG_GetGuildLuckyPacket();
        NetworkSystem.Instance.SendMessage(getGuildLuckyPacket);
    }

    public void OnClickBackToSence()
    {
        // The request goes out only when the main player may transmit for the enter-guild-scene
        // function; the reply comes back in SetEnterSceneResult.
        if (Singleton<ObjManager>.Instance.MainPlayer.IsCanTransmit((int)EFunID.EFUNCTION_ENTERGUILDSCENE))
        {
            GC_DispatchEventList.CG_EnterGuildScene enterGuildScene = new GC_DispatchEventList.CG_EnterGuildScene();
            enterGuildScene.GuildId = mCurGuildData.GuildGuidId;
            enterGuildScene.GuildSceneInstId = GameManager.gameManager.PlayerDataPool.GuildSceneInstId;
            NetworkSystem.Instance.SendMessage(enterGuildScene);
        }
    }

    public void BattleArrayBtnOnClick()
    {
        UIManager.ShowUI(169, null);
    }

    public void BossBtnOnClick()
    {
        GC_DispatchEventList.CG_GetGuildBossData get = new GC_DispatchEventList.CG_GetGuildBossData();
        NetworkSystem.Instance.SendMessage(get);
    }

    public void WareHouseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SoundID.SOUND_UICLIP02);

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenGuildWarehouse_Ask open = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenGuildWarehouse_Ask();
        NetworkSystem.Instance.SendMessage(open);
    }

    private void InitReceiveWagesBtn()
    {
        // Stored wage value is compared with what a one-day refresh check returns for it. When
        // they are equal the button shows its inactive state with no red point; otherwise it
        // becomes clickable.
        int tempData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_GuildGetWage);
        int timeCheckData = (int)TimeCheckHelp.CheckRefreshTime(tempData, ERefreshType.ERT_OneDay);
        if (tempData == timeCheckData)
        {
            m_ReceiveWagesBtn.transform.Find("UnActive").gameObject.SetActive(true);
            m_ReceiveWagesBtn.transform.Find("Active").gameObject.SetActive(false);
            m_RedPoint.SetActive(false);
        }
        else
        {
            m_ReceiveWagesBtn.transform.Find("UnActive").gameObject.SetActive(false);
            m_ReceiveWagesBtn.transform.Find("Active").gameObject.SetActive(true);
            // Assigning onClick with = replaces any earlier handler, so calling this again through
            // UpdateReceiveWagesBtn does not stack requests.
            UIEventListener.Get(m_ReceiveWagesBtn.transform.Find("Active").gameObject).onClick = GetFreeOCTime;
            m_RedPoint.SetActive(true);
        }
    }

    private void GetFreeOCTime(GameObject go)
    {
        // Sound id passed directly rather than through SoundID.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetFreeOCTime_Ask askFreeOC = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetFreeOCTime_Ask();
        NetworkSystem.Instance.SendMessage(askFreeOC);
    }

    /// <summary>
    /// Handler for EET_OnUpdateGetWage; it re-runs the same check so the button follows the latest
    /// wage data.
    /// </summary>
    private void UpdateReceiveWagesBtn()
    {
        InitReceiveWagesBtn();
    }

    public void OnTipContainerBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SoundID.SOUND_UICLIP02);
        TipContainer.SetActive(false);
    }

    public void OnTipContainerChangeBtnClick() //修改btn
    {
        // Empty or whitespace-only text shows tip 3213. Text equal to the current description
        // shows tip 1622003. Only a real change sends both requests. The comparison uses the
        // unfiltered text.
        if (string.IsNullOrEmpty(m_ContainerDescLabel.text.Trim()))
        {
            MessageTipManager.ShowTips(3213);
        }
        else
        {
            if (!m_DescLabel.text.Equals(m_ContainerDescLabel.text))
            {
                // The panel stays open after sending; SetChangeDescResult closes it when result 0
                // arrives.
                GC_DispatchEventList.CG_SetGuildDesc setDesc = new GC_DispatchEventList.CG_SetGuildDesc();
                setDesc.GuildId = mCurGuildData.GuildGuidId;
                setDesc.Desc = ChangeShieldStr(m_ContainerDescLabel.text);
                NetworkSystem.Instance.SendMessage(setDesc);

                GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeGuildTip changeTip = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeGuildTip();
                changeTip.Message = ChangeShieldStr(m_ContainerDescLabel.text);
                NetworkSystem.Instance.SendMessage(changeTip);
            }
            else
            {
                MessageTipManager.ShowTips(1622003);
            }
        }
    }

    /// <summary>
    /// The event's argument is not read; the view is redrawn from GuildManager.CurGuild.
    /// </summary>
    private void ShowGuildInfo(GuildMemberUnit guildData)
    {
        ShowLeftGuildBaseInfo();
    }

    private void ShowLeftGuildBaseInfo()
    {
        GuildMemberUnit guild = GameManager.gameManager.GuildManager.CurGuild;

        m_GuildName.transform.Find("GuildNameLabel").GetComponent<UILabel>().text = guild.GuildName;
        m_ChiefName.text = guild.GuildChiefName;

        m_GuildLevel.text = guild.GuildLevel.ToString();
        // Ids of 10^16 or more are shown without their leading digits: 12345678901234567 / 10^16 =
        // 1 > 0, so the code shown is 12345678901234567 % 10^16 = 2345678901234567.
        if (guild.GuildGuidId / 10000000000000000 > 0)
        {
            m_GuildCode.text = (guild.GuildGuidId % 10000000000000000).ToString();
        }
        else
        {
            m_GuildCode.text = guild.GuildGuidId.ToString();
        }
        
        // Shown as online/members/max, for example "5/20/30".
        m_GuildMemberNum.text = guild.OnlineMemberCount + "/" + guild.GuildMemberCount + "/" + guild.GuildMaxMemberCount.ToString();
        m_DescLabel.text = guild.GuildDesc;
    }

    private void SetPositionPower(bool canChange)
    {
        // Turning the colliders off stops the input fields from getting clicks, so they become
        // read-only.
        m_WX.transform.Find("WXInput").GetComponent<BoxCollider>().enabled = canChange;
        m_GuildDesc.transform.Find("DescInput").GetComponent<BoxCollider>().enabled = canChange;
    }

    private void ShowContainer()
    {
        // The edit panel starts with the current description, both in its label and in its input
        // field.
        m_ContainerDescLabel.text = m_DescLabel.text;

        if (m_DescInputField != null)
        {
            m_DescInputField.value = m_DescLabel.text;
        }

        UIAnimationUtil.AddPopUIAnimation((int)EPopUIAniType.EPUAT_UpToCenterScale, ChangeNamePanel);
        TipContainer.SetActive(true);
    }

    public void OnDesValueChange()
    {
        // Newlines are removed as they are typed, so the description stays on a single line.
        if (m_DescInputField.value.Contains("\n"))
        {
            m_DescInputField.value = m_DescInputField.value.Replace("\n", "");
        }
    }

    public void GuildMemberItemBtnOnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SoundID.SOUND_UICLIP02);

        // The row GameObject's name must be the member's numeric id; long.Parse throws on anything
        // else.
        long curSelectID = long.Parse(go.name);
        go.transform.Find("MemberBG/SelectIcon").gameObject.SetActive(true);

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMem = GameManager.gameManager.GuildManager.GetGuildMemberData(curSelectID);

        Vector3 pos = go.transform.Find("MemberBG").transform.position;
        Vector3 popPos = UIRoot.list[0].transform.InverseTransformPoint(pos);
        // The member pop-up is anchored half the background's height below the row's centre.
        popPos.y -= go.transform.Find("MemberBG").GetComponent<UISprite>().height / 2;
        PopTip.Instance.ShowPopGuildMemberUI(popPos, true, guildMem);

        // The previous row's icon is cleared only when a different row was clicked, so clicking
        // the same row again leaves it lit.
        if (go != mLastClickedGuildMem && mLastClickedGuildMem != null)
        {
            mLastClickedGuildMem.transform.Find("MemberBG/SelectIcon").gameObject.SetActive(false);
        }
        mLastClickedGuildMem = go;
    }

    /// <summary>
    /// Same selection bookkeeping as GuildMemberItemBtnOnClick, driven by
    /// EET_SetCurClickedMemberGameobject; a null argument clears the old icon and stores null.
    /// </summary>
    private void SetClickedMemberGameobject(GameObject curClickedMember)
    {
        if (curClickedMember != mLastClickedGuildMem && mLastClickedGuildMem != null)
        {
            mLastClickedGuildMem.transform.Find("MemberBG/SelectIcon").gameObject.SetActive(false);
        }
        mLastClickedGuildMem = curClickedMember;
    }

    private void ShowChangePositionReulst(int resultType, int changePosition, long downPlayerId)
    {
        // Checks run one after another and at most one matches; codes not listed, including
        // success, show no tip here.
        if (resultType == (int)ErrorCodes.LowLevel)
        {
            MessageTipManager.ShowTips(3203);
        }
        if (resultType == (int)ErrorCodes.HightLevel)
        {
            MessageTipManager.ShowTips(3204);
        }
        if (resultType == (int)ErrorCodes.NoPermition)
        {
            MessageTipManager.ShowTips(3205);
        }

        if (resultType == (int)ErrorCodes.PutRetinuesFailed)  //助手满了
        {
            MessageTipManager.ShowTips(3235);
        }
    }

    private void ShowDeleteGuildMemberReulst(int resultType)
    {
        if (resultType == (int)ErrorCodes.LowLevel)
        {
            MessageTipManager.ShowTips(3203);
        }
        if (resultType == (int)ErrorCodes.HightLevel)
        {
            MessageTipManager.ShowTips(3204);
        }
        if (resultType == (int)ErrorCodes.NoPermition)
        {
            MessageTipManager.ShowTips(3205);
        }
        if (resultType == (int)ErrorCodes.NotInSameGuild)
        {
            MessageTipManager.ShowTips(3234);
        }
        if (resultType == (int)ErrorCodes.ChangePKState)
        {
            MessageTipManager.ShowTips(1623002);
        }
    }

    private void LoadPrefeb(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember, int j)
    {
    }

    private string GetPositionName(int position, int groupId)
    {
        string result = null;
        Tab_GuildPermission positionPower = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
        if (positionPower == null)
        {
            Debug.LogError("未找到，职位是否正确");
        }
        else
        {
            result = positionPower.Name;
            // Positions 4 and 5 get a prefix built from two dictionary strings around groupId. The
            // method returns null when the position has no permission row.
            if (position == 5 || position == 4)
            {
                result = StrDictionary.GetClientDictionaryString("#{1663089}") + groupId + StrDictionary.GetClientDictionaryString("#{1663090}") + result;
            }
        }

        return result;
    }

    private string GetRealmName(int bigLevel, int smallLevel)
    {
        string result = null;
        // Only bigLevel picks the row; null is returned when RealmData has no entry for it.
        Tab_AdvancedBase levelData = RealmData.GetAdvancedDataByLevel((eBigLevel)bigLevel);
        if (levelData != null)
        {
            result = levelData.Name;  //关于境界的变更
        }
        else
        {
            Debug.LogError("未能成功获取境界名字");
        }
        return result;
    }

    private void SetChangeDescResult(int resultType)
    {
        // On success the container text is filtered again, stored in GuildManager and on the
        // label, and then the panel is closed.
        if (resultType == 0)
        {
            GameManager.gameManager.GuildManager.SetGuildDesc(ChangeShieldStr(m_ContainerDescLabel.text));
            m_DescLabel.text = ChangeShieldStr(m_ContainerDescLabel.text);
            OnTipContainerBtnClick();
            MessageTipManager.ShowTips(3200);
        }
        if (resultType == (int)ErrorCodes.NoPermition)
        {
            MessageTipManager.ShowTips(3205);
        }
        if (resultType == (int)ErrorCodes.LowLevel)
        {
            MessageTipManager.ShowTips(3203);
        }
    }

    private void SetEnterSceneResult(int resultType)
    {
        if (resultType == 0)
        {
            MessageTipManager.ShowTips(3200);
        }
        if (resultType == (int)ErrorCodes.NoPermition)
        {
            MessageTipManager.ShowTips(3205);
        }
        if (resultType == (int)ErrorCodes.HightLevel)
        {
            MessageTipManager.ShowTips(3204);
        }
        if (resultType == (int)ErrorCodes.LimitLevel)
        {
            MessageTipManager.ShowTips(3254);
        }
    }

    /// <summary>
    /// 注意：
    /// 这个时候才是显示创赛狂宴的界面
    /// </summary>
    public void OnClickGuildDinner()  //创赛狂宴按钮
    {
        // The reset event is fired with false before UI 151 opens.
        CEventManager.Instance.FireEvent(EEventType.EET_OnGuildDinnerMemClickReset, false);

        UIManager.ShowUI(151, null);
    }
    public void OnClickGuildManager()  //成员管理
    {
        UIManager.ShowUI(161, null);
    }

    private void SetGuildLevelInfo()  //界面初始化
    {
        int curLevel = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.GuildLevel;
        int capital = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Capital;
        int dividend = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Dividend;
        Tab_GuildBase data = DataInstance<Tab_GuildBase>.Instance.GetDataById(curLevel);
        if (null != data)
        {
            CapitalLabel.text = capital.ToString();
           
            // Upkeep switches above the limit: with HighUpKeepLimit 5000, capital 6000 shows
            // HighUpKeepMoney, while capital 5000 still shows UpKeepMoney.
            if (capital > data.HighUpKeepLimit)
            {
                MaintenanceLabel.text = data.HighUpKeepMoney.ToString();
            }
            else
            {
                MaintenanceLabel.text = data.UpKeepMoney.ToString();
            }
            DividendLabel.text = dividend.ToString();
        }
    }


    public void HelpTipsBtnOnClick()
    {
        // Dictionary text holds literal backslash-n pairs, which are turned into real line breaks
        // here.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{3279}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{3278}"), NGUIText.Alignment.Left);
    }

    private void SetCountBar(UISlider bar, int curValue, int maxValue)
    {
        // curValue is clamped into 0..maxValue before dividing: capital 1500 against cost 1000
        // becomes 1000, giving 1.0.
        if (curValue < 0)
        {
            curValue = 0;
        }
        if (curValue > maxValue)
        {
            curValue = maxValue;
        }

        float value = (float)curValue / (float)maxValue;
        // With maxValue 0 the clamp makes curValue 0, so 0/0 gives NaN, which is shown as an empty
        // bar.
        if (float.IsNaN(value))
        {
            value = 0.0f;
        }
        bar.value = value;
    }

    public void EnsureGuildUpgrade()
    {
        GC_DispatchEventList.CG_UpgradeGuild upgradeGuild = new GC_DispatchEventList.CG_UpgradeGuild();
        upgradeGuild.GuildId = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.GuildGuidId;
        NetworkSystem.Instance.SendMessage(upgradeGuild);
    }

    /// <summary>
    /// Handler for EET_OnRefreshGuildUpgradeResult; it redraws the level and capital progress
    /// exactly as OnClickUpgradeBtn does, without touching the tab selection.
    /// </summary>
    public void RefreshGuildUpgrade()
    {
        int curLevel = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.GuildLevel;
        LevelLabel.text = curLevel.ToString();

        int maxLevel = DataInstance<Tab_GuildBase>.Instance.GetData().Count - 1;

        if (curLevel < maxLevel)
        {
            int capital = GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Capital;

            Tab_GuildBase data = DataInstance<Tab_GuildBase>.Instance.GetDataById(curLevel);
            if (null != data)
            {
                string capitalString = capital >= 100000000 ? ixlavo.hotfix.Utils.GetExpString(capital) : ixlavo.hotfix.Utils.GetExpStringNoDot(capital);
                string needCapitalStirng = data.CostMoney >= 100000000 ? ixlavo.hotfix.Utils.GetExpString(data.CostMoney) : ixlavo.hotfix.Utils.GetExpStringNoDot(data.CostMoney);
                CapitalLabel.text = capitalString + "/" + needCapitalStirng;
                SetCountBar(CapitalBar, capital, data.CostMoney);

                UpgradeLabel.text = StrDictionary.GetClientDictionaryString("#{1663087}");
            }
        }
        else
        {
            CapitalLabel.text = StrDictionary.GetClientDictionaryString("#{1663014}");
            SetCountBar(CapitalBar, 1, 1);
            UpgradeLabel.text = StrDictionary.GetClientDictionaryString("#{1663014}");
        }
    }

    public void SetLuckyPacketAlert()
    {
        m_GuildLuckyPacketAlert.SetActive(GuildLuckyPacketUI.CheckGuildLuckyPacketAlert());
        // Besides toggling the panel's own alert, asks UpAndRedPointManager to re-check guild red
        // points.
        GameManager.gameManager.UpAndRedPointManager.CheckGuild();
    }

    public void SetFormationAlert()
    {
        m_GuildFormationAlert.SetActive(GuildFormationUpgradeUI.CheckGuildFormationAlert());
    }

    public void SetBossAlert()
    {
        m_GuildBossAlert.SetActive(GuildBossUI.CheckGuildDonationAlert());
    }
    #endregion

    public override void Dispose()
    {
        // Runs the close logic with the same root name Awake used, then drops the open and close
        // listeners, then hides the boss model through OnDestroy.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnGuildTabInfoOpenUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnGuildTabInfoCloseUI, HandleOnDisable);
        OnDestroy();
    }

    public override void Update()
    {
        // Forwards the per-frame tick to the boss preview.
        if (m_BossShow != null)
            m_BossShow.Update();
    }
}
