/*
 * Shows one icon in a row of event tips and acts on it. InitItem binds an event record, picks the
 * sprite, size and count label for its type, and places the item on a two-row grid by index. Awake
 * binds widgets and subscribes to chat enable and disable broadcasts; broadcasts that pass
 * IsEqualObjName for the root's name add or drop the per-item handlers, and Dispose undoes both
 * layers. Once OnMovieFinish arms the time-limit flag, Update runs an activity timeout and a
 * marriage countdown. A click routes by event type to a panel, a dialog or a server request, and
 * ClearUp resets the item to index -1 for reuse.
 */
using System;
using Games.GlobeDefine;
using System.Collections.Generic;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class EventItem : ComponentBase
{
    /// <summary>
    /// Template object from slot 0 of the attribute list; for rank-apply tips InitItem adds a copy
    /// of it under the icon, and ClearUp destroys the icon's children again.
    /// </summary>
    private GameObject m_ZhuanEffect;

    /// <summary>
    /// Effect wrapper on slot 1. It is shown for activity tips when OnMovieFinish runs, toggled by
    /// ControlEffect, and hidden by ClearUp or after the activity dialog is confirmed.
    /// </summary>
    public CommonEffect m_Effect;
    private UILabel m_NameLabel;
    private UILabel m_CountLabel;
    private UISprite m_ItemIcon;
    private int m_Index;
    private Vector3 m_FromPos;
    private EventUnit m_EventData;

    /// <summary>
    /// Set by OnMovieFinish and cleared by ClearUp; Update does nothing while it is false.
    /// </summary>
    private bool m_IsTimeLimet;

    /// <summary>
    /// Seconds accumulated by Update while an activity tip is armed; only ClearUp sets it back to
    /// zero.
    /// </summary>
    private float m_FixedTime;

    #region 属性
    public EventUnit EventData
    {
        get { return m_EventData; }
    }

    public int Index
    {
        get { return m_Index; }
    }
    #endregion

    #region 初始化
    private void InitAttr()
    {
        m_FromPos = new Vector3(60, 0, 0);
    }

    /// <summary>
    /// Binds fields to AttributeList entries by position: object 0 is the rank effect template,
    /// object 1 hosts the effect, labels 0 and 1 are name and count, sprite 0 is the icon, and
    /// button 0 clicks go to ItemBtnOnClick. The prefab's list order must match these indices.
    /// </summary>
    private void InitInspector()
    {
        List<GameObject> m_vObjList;
        List<UISprite> m_vSpriteList;
        List<UILabel> m_vLabelList;
        List<UIButton> m_vButtonList_0;

        m_vObjList = GetAttrList().m_lstGameObj;
        m_vSpriteList = GetAttrList().m_lstSprite;
        m_vLabelList = GetAttrList().m_lstLabel;
        m_vButtonList_0 = GetAttrList().m_lstUIButton;

        m_ZhuanEffect = m_vObjList[0];
        m_Effect = CheckAndAddComp<CommonEffect>(m_vObjList[1]);
        m_NameLabel = m_vLabelList[0];
        m_CountLabel = m_vLabelList[1];
        m_ItemIcon = m_vSpriteList[0];

        m_vButtonList_0[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
    }
    #endregion

    /// <summary>
    /// InitInspector must run before anything can reach the labels. HandleOnEnable is called once
    /// with the root's own name so the per-item handlers are registered without waiting for a
    /// UI_ChatSys_OnEnable broadcast; the two broadcast subscriptions then keep registration in
    /// step with later enables and disables.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ChatSys_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ChatSys_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Broadcasts that fail IsEqualObjName are ignored. Team-invite clear-up is subscribed to both
    /// UI_ClearUp_EventTips and SetTeamAttr. HandleOnDisable removes exactly these four, so the two
    /// lists must be kept in step.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.UI_ClearUp_EventTips, ClearUpInviteTeam);
        CEventManager.Instance.RegisterEvent(EEventType.SetTeamAttr, ClearUpInviteTeam);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_EventItem_ClearEvent, ClearEvent);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.UI_ShowHideChatUI, ControlEffect);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_ClearUp_EventTips, ClearUpInviteTeam);
        CEventManager.Instance.UnRegisterEvent(EEventType.SetTeamAttr, ClearUpInviteTeam);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_EventItem_ClearEvent, ClearEvent);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.UI_ShowHideChatUI, ControlEffect);
    }

    /// <summary>
    /// Per-item handlers are dropped first, through HandleOnDisable with the root's name, then the
    /// two broadcast subscriptions made in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ChatSys_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ChatSys_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Runs only after OnMovieFinish. For an activity tip it adds frame time and fires
    /// UI_ClearEvent for that type once 900 seconds are exceeded. For a marriage event, while
    /// MemMarryType is not -1, the deadline is MemMarryTime plus ten minutes.
    /// </summary>
    public override void Update()
    {
        if (m_IsTimeLimet)
        {
            if (m_EventData.EventType == (int)EFunctionType.EFT_ActivityTips)
            {
                m_FixedTime += Time.deltaTime;
                if (m_FixedTime > 900)
                    CEventManager.Instance.FireEvent<int>(EEventType.UI_ClearEvent, m_EventData.EventType);
            }
            if (m_EventData != null && m_EventData.EventType == (int)EFunctionType.EFT_Marry &&  GameManager.gameManager.PlayerDataPool.MemMarryType != -1)
            {
                // MemMarryTime and CurServerTime are milliseconds; multiplying by
                // TicksPerMillisecond (10,000) turns them into tick counts on one origin. Example:
                // 60,000 ms becomes 600,000,000 ticks, one minute after DateTime's zero, and
                // adding ten minutes gives eleven minutes.
                DateTime vTempTime = new DateTime(GameManager.gameManager.PlayerDataPool.MemMarryTime * TimeSpan.TicksPerMillisecond).AddMinutes(10);
                DateTime vTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
                // When the deadline has passed, a timeout reply is sent to the server. The pending
                // marriage fields are then reset so this branch stops running, and UI_ClearEvent
                // is fired with the literal 15.
                if (vTempTime <= vTime)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret vProto = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret();
                    vProto.RetType = (int)EMarryOption.EMO_TimeOutCanale;
                    NetworkSystem.Instance.SendMessage(vProto);
                    GameManager.gameManager.PlayerDataPool.MemMarryType = -1;
                    GameManager.gameManager.PlayerDataPool.MemMarryTime = 0;
                    GameManager.gameManager.PlayerDataPool.MemMarryName = "";
                    CEventManager.Instance.FireEvent<int>(EEventType.UI_ClearEvent, 15);
                }
                else
                {
                    // Before the deadline, the name label is made visible with the remaining span.
                    // The hour field is always written as 00 and only Minutes and Seconds are
                    // used, so 7 minutes 5 seconds left shows 00:07:05.
                    TimeSpan timeSpan = vTempTime - vTime;
                    m_NameLabel.gameObject.SetActive(true);
                    m_NameLabel.text = "00:" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
                }
            }
        }
    }


    /// <summary>
    /// The effect shows only when the event asks for it and the player's IsShowMenuEffect setting
    /// is on; a false argument always hides it.
    /// </summary>
    void ControlEffect(bool bIsShow)
    {
        m_Effect.rootObj.SetActive(bIsShow && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
    }

    #region 功能
    /// <summary>
    /// A null record leaves the item unchanged. Otherwise the name label is hidden, the record and
    /// index are stored, and the item moves to its slot. The icon is reset to 56x60 before a
    /// per-type case may change the sprite, size and count label; types without a case keep the
    /// previous sprite.
    /// </summary>
    public void InitItem(EventUnit vData, int nIndex)
    {
        if (vData == null)
            return;
        m_NameLabel.gameObject.SetActive(false);
        m_EventData = vData;
        m_Index = nIndex;
        UpdatePosition();

        m_ItemIcon.width = 56;
        m_ItemIcon.height = 60;

        switch (m_EventData.EventType)
        {
            case (int)EFunctionType.EFT_WorldBossTips:
                m_CountLabel.text = "";
                m_ItemIcon.spriteName = "Icon_12";
                m_ItemIcon.height = 72;
                m_CountLabel.gameObject.SetActive(false);
                break;
            case (int)EFunctionType.EFT_MonsterHoleTips:
                m_CountLabel.text = "";
                m_ItemIcon.spriteName = "Icon_11";
                m_CountLabel.gameObject.SetActive(false);
                break;
            case (int)EFunctionType.EFT_CompeteTeamTips:
                m_CountLabel.text = "";
                m_ItemIcon.spriteName = "Icon_19";
                m_CountLabel.gameObject.SetActive(false);
                break;
            case (int)EFunctionType.EFT_TeamTips:
                // Team and guild tips show the number of pending entries, so three team invites
                // give a visible count of 3. A null or empty list hides the count label.
                if (vData.TeamDataList != null && vData.TeamDataList.Count > 0)
                {
                    m_CountLabel.gameObject.SetActive(true);
                    m_CountLabel.text = vData.TeamDataList.Count + "";
                }
                else
                    m_CountLabel.gameObject.SetActive(false);
                m_ItemIcon.spriteName = "Icon_09";
                break;
            case (int)EFunctionType.EFT_GuildTips:
                if (vData.GuildDataList != null && vData.GuildDataList.Count > 0)
                {
                    m_CountLabel.gameObject.SetActive(true);
                    m_CountLabel.text = vData.GuildDataList.Count + "";
                }
                else
                    m_CountLabel.gameObject.SetActive(false);
                m_ItemIcon.spriteName = "Icon_10";
                break;
            case (int)EFunctionType.EFT_ActivityTips:
                {
                    // The activity name is written to the name label, which stays hidden here; the
                    // label keeps its old text if the table has no row for AcitivityID.
                    Tab_ActivityBase vActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vData.AcitivityID);
                    if (vActivity != null)
                        m_NameLabel.text = vActivity.Name;
                    m_ItemIcon.spriteName = "Icon_18";
                    m_CountLabel.gameObject.SetActive(false);
                }
                break;
            case (int)EFunctionType.EFT_LadderGame:
                m_ItemIcon.spriteName = "Icon_18";
                m_CountLabel.gameObject.SetActive(false);
                break;
            case (int)EFunctionType.EFF_UpdateShow:
                m_ItemIcon.spriteName = "Icon_18";
                m_CountLabel.gameObject.SetActive(false);
                break;
            case 13:
                m_CountLabel.text = "";
                m_ItemIcon.spriteName = "MailAlert";
                m_CountLabel.gameObject.SetActive(false);
                break;
            case (int)EFunctionType.EFT_Marry:
                m_CountLabel.text = "";
                m_ItemIcon.spriteName = "QiuHun";
                m_CountLabel.gameObject.SetActive(false);
                break;
            case (int)EFunctionType.EFT_ApplyRankTips:
                {
                    m_CountLabel.text = "";
                    m_ItemIcon.spriteName = "update_icon";
                    m_ItemIcon.width = 64;
                    m_ItemIcon.height = 56;
                    m_CountLabel.gameObject.SetActive(false);
                    // The copy is placed under the icon's object. ClearUp destroys the icon's
                    // children for this event type.
                    if (m_ZhuanEffect != null)
                        NGUITools.AddChild(m_ItemIcon.gameObject, m_ZhuanEffect);
                }
                break;
        }
    }

    #region  控制所以item的位置
    /// <summary>
    /// Maps the index to a grid of two rows of five. Slots step 60 units leftwards and the second
    /// row sits 80 units lower, so index 7 gives (-120, -80). Index -1 parks the item at x=60,
    /// right of slot 0; any other index leaves the position unchanged.
    /// </summary>
    void UpdatePosition()
    {
        switch (m_Index)
        {
            case -1: rootObj.transform.localPosition = new Vector3(60, 0, 0); break;
            case 0: rootObj.transform.localPosition = new Vector3(0, 0, 0); break;
            case 1: rootObj.transform.localPosition = new Vector3(-60, 0, 0); break;
            case 2: rootObj.transform.localPosition = new Vector3(-120, 0, 0); break;
            case 3: rootObj.transform.localPosition = new Vector3(-180, 0, 0); break;
            case 4: rootObj.transform.localPosition = new Vector3(-240, 0, 0); break;
            case 5: rootObj.transform.localPosition = new Vector3(0, -80, 0); break;
            case 6: rootObj.transform.localPosition = new Vector3(-60, -80, 0); break;
            case 7: rootObj.transform.localPosition = new Vector3(-120, -80, 0); break;
            case 8: rootObj.transform.localPosition = new Vector3(-180, -80, 0); break;
            case 9: rootObj.transform.localPosition = new Vector3(-240, -80, 0); break;
            default: break;
        }
    }

    /// <summary>
    /// Sets the index and repositions in one step; ClearUp uses it with -1.
    /// </summary>
    public void UpdateIndex(int nIndex)
    {
        m_Index = nIndex;
        UpdatePosition();
    }
    #endregion

    /// <summary>
    /// Calls OnMovieFinish directly, so the item is armed at once.
    /// </summary>
    public void StartMove()
    {
        OnMovieFinish();
    }

    /// <summary>
    /// Turns on the effect for activity tips and arms Update; until this runs, neither the activity
    /// timeout nor the marriage countdown advances.
    /// </summary>
    public void OnMovieFinish()
    {
        if (m_EventData != null && m_EventData.EventType == (int)EFunctionType.EFT_ActivityTips)
            m_Effect.EffectActive();
        m_IsTimeLimet = true;
    }

    #region 点击调整到对应界面
    /// <summary>
    /// The click sound plays even when no record is bound; a null record is then logged and
    /// ignored. Types without a case do nothing beyond the sound.
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSound.UI_Sound_Button_1);
        if (m_EventData == null)
        {
            Debug.LogError("m_EventData Is Null");
            return;
        }
        switch (m_EventData.EventType)
        {
            case (int)EFunctionType.EFT_WorldBossTips:
                UIManager.ShowUI(UIInfo.WorldBossRankTips);
                UIManager.CloseAllTipUI();
                UIManager.CloseMainUI();
                break;
            case (int)EFunctionType.EFT_MonsterHoleTips:
                UIManager.ShowUI(UIInfo.MonsterKillTipUI);
                break;
            case (int)EFunctionType.EFT_CompeteTeamTips:
                {
                    // If the panel is already loaded, it is moved back to the origin instead of
                    // being shown again.
                    GameObject TouBaoUi = UIManager.GetUIByUIInfo(UIInfo.TouBaoUIPanel);
                    if (TouBaoUi == null)
                        UIManager.ShowUI(UIInfo.TouBaoUIPanel);
                    else
                    {
                        TouBaoUi.transform.localPosition = Vector3.zero;
                    }
                }
                break;
            case (int)EFunctionType.EFT_TeamTips:
                // Team, guild and NPC-refresh tips hand the record over through CacheEventUnitData
                // before opening the shared list panel, so the cache is set first.
                GameManager.gameManager.FuncEventManager.CacheEventUnitData = m_EventData;
                UIManager.ShowUI(UIInfo.EventTipsList);
                break;
            case (int)EFunctionType.EFT_GuildTips:
                GameManager.gameManager.FuncEventManager.CacheEventUnitData = m_EventData;
                UIManager.ShowUI(UIInfo.EventTipsList);
                break;
            case (int)EFunctionType.EFT_RefreshActiveNpc:
                GameManager.gameManager.FuncEventManager.CacheEventUnitData = m_EventData;
                UIManager.ShowUI(UIInfo.EventTipsList);
                break;
            case (int)EFunctionType.EFT_ActivityTips:
                {
                    Tab_ActivityBase vActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_EventData.AcitivityID);
                    // The activity ID is cached so OKBtnOnClcik can look it up when confirmed; the
                    // tip is cleared right away, whether or not the dialog opens.
                    GameManager.gameManager.FuncEventManager.CacheActivityID = m_EventData.AcitivityID;
                    if (vActivity != null)
                        MessageBoxLogic.OpenOKCancelBox("[2F1603]" + vActivity.Name + StrDictionary.GetSimpleString(1662229), StrDictionary.GetSimpleString(1662230), OKBtnOnClcik);
                    CEventManager.Instance.FireEvent<int>(EEventType.UI_ClearEvent, (int)EFunctionType.EFT_ActivityTips);
                }
                break;
            case (int)EFunctionType.EFT_LadderGame:
                {
                    // A fresh record carries only the type and GuaJiTunShiData; it is fired to
                    // UI_GuaJiWindowEvent inside the ShowUI callback. The server request and the
                    // tip clear then follow without waiting.
                    EventUnit vEvent = new EventUnit();
                    vEvent.EventType = m_EventData.EventType;
                    vEvent.GuaJiTunShiData = m_EventData.GuaJiTunShiData;
                    UIManager.ShowUI(UIInfo.GuaJiRoleTipsUI, (bool bSync, object[] vParams) => 
                    {
                        CEventManager.Instance.FireEvent<EventUnit>(EEventType.UI_GuaJiWindowEvent, vEvent);
                    });

                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask vProto = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask();
                    vProto.Type = (int)EFriendMenuType.EFMT_ContestAsk;
                    NetworkSystem.Instance.SendMessage(vProto);
                    CEventManager.Instance.FireEvent<int>(EEventType.UI_ClearEvent, (int)EFunctionType.EFT_LadderGame);
                }
                break;
            case (int)EFunctionType.EFF_UpdateShow:
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetSimpleString(1662231), "", GoShopUI);
                CEventManager.Instance.FireEvent<int>(EEventType.UI_ClearEvent, (int)EFunctionType.EFF_UpdateShow);
                break;
            case (int)EFunctionType.EFT_RequestFriend:
                UIManager.ShowUI(UIInfo.FriendUIPanel, (bool bSync, object[] vParams) => {
                    CEventManager.Instance.FireEvent<EFriendTabType>(EEventType.UI_FriendSys_ShowFriendPage, EFriendTabType.FT_Friend);
                });
                break;
            case (int)EFunctionType.EFT_Marry:
                UIManager.ShowUI(UIInfo.SPMarryQiUI);
                break;
            case FuncEventCode.NewItemItemGot:
                UIManager.ShowUI(UIInfo.UITmpBag);
                break;
            case (int)EFunctionType.EFT_ApplyRankTips:
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{2000001}"), StrDictionary.GetSimpleString(1662232), ConfirmUpdate, null, NGUIText.Alignment.Center, -1, -1, StrDictionary.GetSimpleString(1662233));
                break;
        }
    }

    private void GoShopUI()
    {
        ShopHelper.OpenShopBuyItemById(103500005);
    }

    private void ConfirmUpdate()
    {

    }

    /// <summary>
    /// Reads the activity cached at click time and builds an auto-path to the target NPC's scene
    /// and position. The NPC data ID is passed through to OnSelectNPC. The tip is then cleared, the
    /// effect stopped and the cache set to -1. A missing row leaves everything in place.
    /// </summary>
    private void OKBtnOnClcik()
    {
        Tab_ActivityBase vActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(GameManager.gameManager.FuncEventManager.CacheActivityID);
        if (vActivity != null)
        {
            AutoSearchPoint vPoint = new AutoSearchPoint(vActivity.TargetNpcSceneID, vActivity.TargetNpcPosX, vActivity.TargetNpcPosZ);
            vPoint.ChangeSenceType = 2;
            GameManager.gameManager.AutoSearch.BuildPath(vPoint, true, true, 2f, OnSelectNPC, new object[] { vActivity.TargetNpcDataID });
            CEventManager.Instance.FireEvent<int>(EEventType.UI_ClearEvent, (int)EFunctionType.EFT_ActivityTips);
            m_Effect.EffectInactive();
            GameManager.gameManager.FuncEventManager.CacheActivityID = -1;
        }
    }

    /// <summary>
    /// vParams is the array handed to BuildPath, so element 0 is the NPC data ID. If no character
    /// with that base ID is in the scene, nothing is selected.
    /// </summary>
    private void OnSelectNPC(object[] vParams)
    {
        int NpcId = (int)vParams[0];
        Obj_Character NpcCharacter = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(NpcId);
        if (NpcCharacter != null)
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(NpcCharacter);
    }

    /// <summary>
    /// Returns the item to idle: rank-tip children are removed, the record dropped, the effect
    /// hidden, Update disarmed, the timer zeroed and the item parked at index -1. The record's type
    /// is read first, so a record must be bound when this is called.
    /// </summary>
    public void ClearUp()
    {
        if (m_EventData.EventType == (int)EFunctionType.EFT_ApplyRankTips)
            NGUITools.DestroyChildren(m_ItemIcon.transform);
        m_EventData = null;
        m_Effect.EffectInactive();
        m_IsTimeLimet = false;
        m_FixedTime = 0;
        UpdateIndex(-1);
    }

    /// <summary>
    /// Acts only for team tips: the invites are refused, the team chat channel is cleaned, and team
    /// interface tips are asked to clear. Other types are ignored.
    /// </summary>
    private void ClearEvent(int eventType)
    {
        if (eventType == (int)EFunctionType.EFT_TeamTips)
        {
            ClearUpInviteTeam();
            GameManager.gameManager.ChatManager.CleanChat(EChannalType.ECT_Team);
            CEventManager.Instance.FireEvent(EEventType.UI_ClearUp_TeamInterfaceTips);
        }
    }

    /// <summary>
    /// Needs a bound team-tip record with a list. The list panel is closed, a refusal is sent for
    /// every invite, and the manager's team invite list is emptied. It is also subscribed to
    /// SetTeamAttr, so that event refuses pending invites too.
    /// </summary>
    private void ClearUpInviteTeam()
    {
        if (m_EventData == null)
            return;
        if (m_EventData.EventType != (int)EFunctionType.EFT_TeamTips)
            return;
        if (m_EventData.TeamDataList == null)
            return;
        UIManager.CloseUI(UIInfo.EventTipsList);
        for (int i = 0; i < m_EventData.TeamDataList.Count; i++)
            GameManager.gameManager.TeamManager.ReturnRefuseInvite(m_EventData.TeamDataList[i]);
        GameManager.gameManager.FuncEventManager.CleanUpListTeamInvite();
    }

    /// <summary>
    /// Follows the same guard pattern for guild tips. Each guild entry is refused through
    /// TeamManager.ReturnRefuseInvite, and no manager list is cleaned afterwards.
    /// </summary>
    private void ClearUpInviteGuild()
    {
        if (m_EventData == null)
            return;
        if (m_EventData.EventType != (int)EFunctionType.EFT_GuildTips)
            return;
        if (m_EventData.GuildDataList == null)
            return;
        UIManager.CloseUI(UIInfo.EventTipsList);
        for (int i = 0; i < m_EventData.GuildDataList.Count; i++)
            GameManager.gameManager.TeamManager.ReturnRefuseInvite(m_EventData.GuildDataList[i]); 
    }
    #endregion
    #endregion
}
