/*
 * Controls the guild battle panel, switching between a ready sub-panel and a begin sub-panel that
 * it attaches through CheckAndAddComp. On each enable it hides both, then either shows one at once
 * from the cached GuildBattleData state or asks the server for fresh info. While enabled it
 * listens for LOGIC_GUILDBATTLE_UPDATE_INFO to run Init again. It also handles the tips button and
 * the request to enter the battle scene.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

class GuildBattlePanelLogic : ComponentBase
{
    GuildBattleReadyPanelLogic ReadyLogic = null;
    GuildBattleBeginPanelLogic BeginLogic = null;

    private GuildBattleData GuildBattleInfo
    {
        get
        {
            return GameManager.gameManager.GuildManager.GuildBattle;
        }
    }
    private ServerConfig ServerCfg
    {
        get
        {
            return GameManager.gameManager.ServerCfg;
        }
    }

    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.LOGIC_ACTIVE_ON_ENABLE_UI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OLGIC_ACTIVE_ON_DISABLE_UI, HandleOnDisable);
    }

    /// <summary>
    /// Needs at least two game objects, the ready and begin sub-panel roots, and two buttons,
    /// otherwise the List indexers throw.
    /// </summary>
    void InitInspector()
    {
        AttributeList attributeList = GetAttrList();
        List<GameObject> objList = attributeList.m_lstGameObj;
        List<UILabel> labList = attributeList.m_lstLabel;
        List<UISprite> spriteList = attributeList.m_lstSprite;
        List<UITexture> txtList = attributeList.m_lstTexture;
        List<UIButton> btnList = attributeList.m_lstUIButton;

        ReadyLogic = CheckAndAddComp<GuildBattleReadyPanelLogic>(objList[0]);
        BeginLogic = CheckAndAddComp<GuildBattleBeginPanelLogic>(objList[1]);
        btnList[0].onClick.Add(new EventDelegate(OnTipsBtnClick));
        btnList[1].onClick.Add(new EventDelegate(OnEnterSceneBtnClick));
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        ClearPanel();
        if (NeenRequest())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGuildBattleInfo Req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGuildBattleInfo();
            NetworkSystem.Instance.SendMessage(Req);
        }
        else
        {
            Init();
        }
        // Subscribed on every enable and unsubscribed in HandleOnDisable, so Init reacts to update
        // events only while the panel is shown.
        CEventManager.Instance.RegisterEvent(EEventType.LOGIC_GUILDBATTLE_UPDATE_INFO, Init);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.LOGIC_GUILDBATTLE_UPDATE_INFO, Init);
    }
    /// <summary>
    /// Unknown and Close states use the ready sub-panel and every other state the begin sub-panel;
    /// only one side is activated here, relying on ClearPanel having hidden both on enable.
    /// </summary>
    void Init()
    {
        if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_Unknow
            || GuildBattleInfo.State == EGuildBattleState.GuildBattleState_Close)
        {
            ReadyLogic.rootObj.SetActive(true);
        }
        else
        {
            BeginLogic.rootObj.SetActive(true);
        }
    }
    /// <summary>
    /// Returns false only when the cached state still fits the current time window, so the panel
    /// can be drawn without a request. now packs day, hour and minute, e.g. Wednesday 20:35 gives
    /// 3*10000 + 20*100 + 35 = 32035. It is compared strictly, so a time equal to a boundary still
    /// requests. Any state not checked below, such as OneRound or TwoRound, always requests.
    /// </summary>
    bool NeenRequest()
    {
        DateTime time = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        int dayInWeek = (int)time.DayOfWeek == 0 ? 7 : ((int)time.DayOfWeek);
        int now = dayInWeek * 10000 + time.Hour * 100 + time.Minute;
        if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_Unknow
            || GuildBattleInfo.State == EGuildBattleState.GuildBattleState_Close)
        {
            if (now > ServerCfg.GuildBattleNotBeginTime && now < ServerCfg.GuildBattleReadyTime)
            {
                return false;
            }
        }
        else if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_ReadyRound)
        {
            if (now > ServerCfg.GuildBattleReadyTime && now < ServerCfg.GuildBattleOneRoundTime)
            {
                return false;
            }
        }
        else if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_End)
        {
            if (now > ServerCfg.GuildBattleEndTwoRoundTime && now < ServerCfg.GuildBattleNotBeginTime)
            {
                return false;
            }
        }
        return true;
    }

    void ClearPanel()
    {
        ReadyLogic.rootObj.SetActive(false);
        BeginLogic.rootObj.SetActive(false);
    }

    public void OnTipsBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        string str = StrDictionary.GetClientDictionaryString("#{14000}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{14001}"), str, NGUIText.Alignment.Left);
    }

    public void OnEnterSceneBtnClick()
    {
        if (!GuildBattleInfo.CanEnterGuildBattleScene(GameManager.gameManager.PlayerDataPool.GuildId))
        {
            return;
        }
        GuildContainer guildContainerForMem = GameManager.gameManager.GuildManager.GuildContainerForMem;
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember gMem = null;
        // Without a member entry for the main player in the member container, the click does
        // nothing.
        if (!guildContainerForMem.GuildMemberDict.TryGetValue(Singleton<ObjManager>.Instance.MainPlayer.GUID, out gMem))
        {
            return;
        }
        // JoinTime is divided by TicksPerMillisecond to compare with CurServerTime in
        // milliseconds; a member who joined less than one hour (3,600,000 ms) ago, e.g. 1,800,000
        // ms, gets tip 14203 and no request is sent.
        if (ServerTimeHelper.CurServerTime - (gMem.JoinTime / TimeSpan.TicksPerMillisecond) < (1000 * 60 * 60))
        {
            MessageTipManager.ShowTips(14203);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestEnterGuildBattleScene Req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestEnterGuildBattleScene();
        NetworkSystem.Instance.SendMessage(Req);
    }

    public void OnCloseBtnClick()
    {
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.LOGIC_ACTIVE_ON_ENABLE_UI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OLGIC_ACTIVE_ON_DISABLE_UI, HandleOnDisable);
    }
}
