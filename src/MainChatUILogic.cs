/*
 * Drives the main-screen chat strip: it finds its widgets under rootTransform, wires the buttons,
 * and each Update drains the ChatManager main-chat queue into a ChatListView. The queue is drained
 * at most every 0.2 seconds, and entries from channels the player has switched off are dropped
 * first. Per-channel display and voice auto-play settings live in working fields: LoadConfig
 * copies them from PlayerPreferenceData, the settings panel edits them, and SaveConfig writes them
 * back. The quick voice button tells a short tap from a long hold by timing: a tap opens the
 * channel picker and a hold starts recording through ChatWindow. The rest of the class is side
 * buttons whose visibility, red points and positions follow CEventManager events registered in
 * OnEnable and removed in OnDisable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;
using Games;
using Games.LogicObj;
using Games.GlobeDefine;

/// <summary>
/// Awake runs InitAttr, InitFunctionOpen, InitButton, OnEnable and Start in that order, so every
/// widget reference and the TransPosY value exist before any handler or event can touch them.
/// </summary>
public class MainChatUILogic : ComponentBase
{
    public GameObject OpenBtn;
    public GameObject CloseBtn;
    public Transform MessageTable;
    public ChatWindow ChatUIWindow;
    public UIPanel ScrollViewPanel;
    public UIScrollView ScrollView;
    public GameObject ChatSettings;
    public UIToggle WorldToggle;
    public UIToggle GuildToggle;
    public UIToggle CurrentToggle;
    public UIToggle TeamToggle;
    public UIToggle FormTeamToggle;
    public UIToggle SystemToggle;
    public UIToggle APSWorldToggle;
    public UIToggle APSGuildToggle;
    public UIToggle APSCurrentToggle;
    public UIToggle APSTeamToggle;
    public UISprite BackGround;
    /// <summary>
    /// Created on the Table object if it is absent. It holds the rendered chat rows whose height
    /// ResetPosition compares with the scroll view's clip height.
    /// </summary>
    public ChatListView ListView;
    public GameObject RedPoint;
    public UILabel m_NoReadCount;
    public GameObject MailPoint;
    public GameObject GuildRedPoint;
    public GameObject TeamRedPoint;
    public GameObject SoundBtn;
    public GameObject SoundPanel;
    public UILabel SoundLabel;
    public Transform GuildZhaoJi;
    public Transform ShiJiao;
    public Transform TakePhoto;
    public Transform GuildLuckyPacket;
    public Transform JingXiXianGouBtn;
    public Animator JingXiXianGouAnimator;
    public TweenPosition m_GuildTweenPosition;
    public Animator m_GuildAnimator;
    public UIAnchor Center;
    public GameObject TeamChannalBtn;

    /// <summary>
    /// Every read goes through GameManager.gameManager, so this class keeps no ChatManager
    /// reference of its own to clear in Dispose.
    /// </summary>
    ChatManager ChatManager
    {
        get
        {
            return GameManager.gameManager.ChatManager;
        }
    }
    //Init
    public override void Awake()
    {
        InitAttr();
        InitFunctionOpen();
        InitButton();
        // OnEnable and Start are called by hand here, so event registration and the first config
        // load happen as part of Awake.
        OnEnable();
        Start();
    }
    public override void Dispose()
    {
        // Events are removed first, so no CEventManager callback can reach this object after its
        // references are set to null below.
        OnDisable();
        this.OpenBtn = null;
        this.CloseBtn = null;
        this.MessageTable = null;
        this.ScrollViewPanel = null;
        this.ScrollView = null;
        this.ChatSettings = null;
        this.WorldToggle = null;
        this.GuildToggle = null;
        this.CurrentToggle = null;
        this.TeamToggle = null;
        this.FormTeamToggle = null;
        this.SystemToggle = null;
        this.APSWorldToggle = null;
        this.APSGuildToggle = null;
        this.APSCurrentToggle = null;
        this.APSTeamToggle = null;
        this.BackGround = null;
        this.ListView = null;
        this.RedPoint = null;
        this.m_NoReadCount = null;
        this.MailPoint = null;
        this.GuildRedPoint = null;
        this.TeamRedPoint = null;
        this.SoundBtn = null;
        this.SoundPanel = null;
        this.SoundLabel = null;
        this.GuildZhaoJi = null;
        this.ShiJiao = null;
        this.TakePhoto = null;
        this.GuildLuckyPacket = null;
        this.JingXiXianGouBtn = null;
        this.JingXiXianGouAnimator = null;
        this.m_GuildTweenPosition = null;
        this.m_GuildAnimator = null;
        this.Center = null;
        this.TeamChannalBtn = null;

        // Clears every button's onClick list, including the ones InitButton filled. The loop skips
        // null entries.
        AttributeList objList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < objList.m_lstUIButton.Count; i++)
        {
            UIButton btnTemp = objList.m_lstUIButton[i];
            if (null != btnTemp)
            {
                btnTemp.onClick.Clear();
            }
        }
    }
    void InitAttr()
    {
        // Every path is fixed relative to rootTransform. Any path missing from the prefab makes
        // Find return null and throws here during Awake.
        this.OpenBtn = rootTransform.Find("MainPanel/MainChat/Btn/OpenCloseBtn/OpenBtn").gameObject;
        this.CloseBtn = rootTransform.Find("MainPanel/MainChat/Btn/OpenCloseBtn/CloseBtn").gameObject;
        this.MessageTable = rootTransform.Find("MainPanel/MainChat/Scroll View/Table");
        this.ScrollViewPanel = rootTransform.Find("MainPanel/MainChat/Scroll View").GetComponent<UIPanel>();
        this.ScrollView = rootTransform.Find("MainPanel/MainChat/Scroll View").GetComponent<UIScrollView>();
        this.ChatSettings = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings").gameObject;
        this.WorldToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/MainSettings/World").GetComponent<UIToggle>();
        this.GuildToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/MainSettings/Guild").GetComponent<UIToggle>();
        this.CurrentToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/MainSettings/Current").GetComponent<UIToggle>();
        this.TeamToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/MainSettings/Team").GetComponent<UIToggle>();
        this.FormTeamToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/MainSettings/FormTeam").GetComponent<UIToggle>();
        this.SystemToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/MainSettings/System").GetComponent<UIToggle>();
        this.APSWorldToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/AudioSettings/ASPWorld").GetComponent<UIToggle>();
        this.APSGuildToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/AudioSettings/ASPGuild").GetComponent<UIToggle>();
        this.APSCurrentToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/AudioSettings/ASPCurrent").GetComponent<UIToggle>();
        this.APSTeamToggle = rootTransform.Find("MainPanel/MainChat/Center/ChatSettings/AudioSettings/ASPTeam").GetComponent<UIToggle>();
        this.BackGround = rootTransform.Find("MainPanel/MainChat/Btn/BG").GetComponent<UISprite>();
        this.ListView = this.CheckAndAddComp<ChatListView>(rootTransform.Find("MainPanel/MainChat/Scroll View/Table").gameObject);
        // Sets up the list view before TransPosY and the red points, because UpdateMainChatMessage
        // and ResetPosition depend on it from the first Update.
        this.ListView.Init(100, false, ChatListView.MoveDirection.DOWN, 10, 20, 0, ChatListView.InsertPosition.BACK, new Vector2(0f, 2f));
        // This overwrites the field initializer's 70. Open and close move the strip by 120, and
        // JingXiXianGouBtnOpt's Sync3DBtnState case uses the same 120 so that button moves with
        // the strip.
        this.TransPosY = 120;
        this.RedPoint = rootTransform.Find("MainPanel/MainChat/Btn/haoyouBtn/RedPoint").gameObject;
        this.m_NoReadCount = rootTransform.Find("MainPanel/MainChat/Btn/haoyouBtn/RedPoint/Label").GetComponent<UILabel>();
        this.MailPoint = rootTransform.Find("MainPanel/MainChat/Btn/haoyouBtn/MailPoint").gameObject;
        this.GuildRedPoint = rootTransform.Find("MainPanel/MainChat/Btn/ShiLiBtn/RedPoint").gameObject;
        this.TeamRedPoint = rootTransform.Find("MainPanel/MainChat/Btn/TeamBtn/RedPoint").gameObject;
        
        this.SoundBtn = rootTransform.Find("MainPanel/MainChat/Btn/QuickSoundBtn/Container").gameObject;
        // A UIEventTrigger is added on every Awake, and its press, release and drag-start
        // callbacks drive the hold-to-talk timing in OnSoundBtnPress, UpdateSoundBtnPress and
        // OnSoundBtnRelease.
        UIEventTrigger uietSoundBtn = SoundBtn.AddComponent<UIEventTrigger>();
        EventDelegate.Add(uietSoundBtn.onPress, OnSoundBtnPress);
        EventDelegate.Add(uietSoundBtn.onRelease, OnSoundBtnRelease);
        EventDelegate.Add(uietSoundBtn.onDragStart, OnSoundBtnDragStart);
        this.SoundPanel = rootTransform.Find("MainPanel/MainChat/Btn/SoundPanel").gameObject;
        this.SoundLabel = rootTransform.Find("MainPanel/MainChat/Btn/QuickSoundBtn/Label").GetComponent<UILabel>();
        this.GuildZhaoJi = rootTransform.Find("MainPanel/MainChat/Btn/GuildZhaoJiBtn");
        this.ShiJiao = rootTransform.Find("MainPanel/MainChat/Btn/shijiaobtn");
        this.TakePhoto = rootTransform.Find("MainPanel/MainChat/Btn/TakePhotobtn");
        this.GuildLuckyPacket = rootTransform.Find("MainPanel/MainChat/Btn/GuildLuckyPacketBtn");
        this.JingXiXianGouBtn = rootTransform.Find("MainPanel/MainChat/Btn/JingXiXianGouBtn");
        this.JingXiXianGouAnimator = rootTransform.Find("MainPanel/MainChat/Btn/JingXiXianGouBtn").GetComponent<Animator>();
        this.m_GuildTweenPosition = rootTransform.Find("MainPanel/MainChat/Btn/GuildLuckyPacketBtn").GetComponent<TweenPosition>();
        // When the lucky packet button's slide-in tween finishes, OnTweenEnd switches its animator
        // on.
        m_GuildTweenPosition.AddOnFinished(OnTweenEnd);
        this.m_GuildAnimator = rootTransform.Find("MainPanel/MainChat/Btn/GuildLuckyPacketBtn/BG_ui_guwu_01").GetComponent<Animator>();
        this.Center = rootTransform.Find("MainPanel/MainChat/Center").GetComponent<UIAnchor>();
        this.TeamChannalBtn = rootTransform.Find("MainPanel/MainChat/Btn/TeamBtn").gameObject;

        // These are only starting values. Start calls LoadConfig, which replaces the is* flags
        // with the stored preferences. The default* values are what OnDefaultSettingBtnClick puts
        // into the toggles.
        isWorldToggle = true;
        isGuildToggle = true;
        isCurrentToggle = true;
        isTeamToggle = true;
        isFormTeamToggle = true;
        isSystemToggle = true;
        isAPSWorldToggle = true;
        isAPSGuildToggle = true;
        isAPSCurrentToggle = true;
        isAPSTeamToggle = true;
        defaultWorld = true ;
        defaultGuild = true;
        defaultCurrent = true;
        defaultTeam = true;
        defaultFormTeam = true;
        defaultSystem = true;
        defaultSoundWorld = false;
        defaultSoundGuild = true;
        defaultSoundCurrent = false;
        defaultSoundTeam = true;
    }
    void InitButton()
    {
        // The handlers are bound by position in AttributeList.m_lstUIButton, so reordering that
        // list in the prefab silently rebinds buttons. At least 18 entries are needed, or indexing
        // throws.
        AttributeList objList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < objList.m_lstUIButton.Count; i++)
        {
            // Existing onClick delegates are cleared first, so a second InitButton call does not
            // make a click fire a handler twice.
            objList.m_lstUIButton[i].onClick.Clear();
        }
        EventDelegate.Add(objList.m_lstUIButton[0].onClick, OnOpenBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[1].onClick, OnCloseBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[2].onClick, OnGuildBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[3].onClick, OnTeamBtnClick);
        // Entries 4 to 6 share one handler through UIEventListener, whose onClick is assigned and
        // not added to. OnSoundBtnClick tells them apart by GameObject name.
        UIEventListener.Get(objList.m_lstUIButton[4].gameObject).onClick = OnSoundBtnClick;
        UIEventListener.Get(objList.m_lstUIButton[5].gameObject).onClick = OnSoundBtnClick;
        UIEventListener.Get(objList.m_lstUIButton[6].gameObject).onClick = OnSoundBtnClick;
        EventDelegate.Add(objList.m_lstUIButton[7].onClick, OnOpenSettingsBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[8].onClick, OnSaveSettingsBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[9].onClick, OnDefaultSettingBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[10].onClick, OnShowChatUIBtnOnClick);
        EventDelegate.Add(objList.m_lstUIButton[11].onClick, OnBagBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[12].onClick, OnTakePhotoBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[13].onClick, OnGuildLuckyPacketBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[14].onClick, OnJingXiXianGouBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[15].onClick, On3DBtnClick);
        EventDelegate.Add(objList.m_lstUIButton[16].onClick, ZhaoJiBtnOnClick);
        EventDelegate.Add(objList.m_lstUIButton[17].onClick, OpenFriendUI);
    }
    void InitFunctionOpen()
    {
        // FunctionOpen is given only the GuildZhaoJi button to hide. CheckFunctionOpen then
        // decides that button's visibility, and UpdateLevelLabel may later turn it on.
        FunctionOpen scp = this.CheckAndAddComp<FunctionOpen>(rootTransform.Find("MainPanel/MainChat/Btn").gameObject);
        scp.m_HideObjList = new List<GameObject>();
        scp.m_HideObjList.Add(this.rootTransform.Find("MainPanel/MainChat/Btn/GuildZhaoJiBtn").gameObject);
        scp.CheckFunctionOpen();
    }

    void Start()
    {
        LoadConfig();

        // The stored channel is 0, 1 or 2, matching the values OnSoundBtnClick writes. Any other
        // value leaves SoundChannal at its default and the label unchanged.
        int channal = PlayerPreferenceData.ChatSoundChannal;
        if (channal == 0)
        {
            SetSoundBtn(EChannalType.World);
        }
        else if (channal == 1)
        {
            SetSoundBtn(EChannalType.Guild);
        }
        else if (channal == 2)
        {
            SetSoundBtn(EChannalType.Team);
        }

        // Syncs the On/Off view icons with the camera mode at startup, since the mode may already
        // be 3D from a saved preference.
        Update3DBtn();
    }
    
    public override void Update()
    {
        // The voice hold check runs every frame so a hold longer than PressDuration starts
        // recording on time. Picker dismissal is also checked every frame.
        UpdateSoundBtnPress();
        CheckToClose();

        // FixedTime starts at -1, so the first Update drains the queue at once. After that the
        // queue is drained at most once per 0.2 seconds, however many messages come in.
        if (Time.time >= FixedTime)
        {
            UpdateMainChatMessage();
            FixedTime = Time.time + 0.2f;
        }
    }

    void OnEnable()
    {
        // State is refreshed before the listeners are registered, so the red points, team button
        // and JingXiXianGou button are correct even if no event fires.
        RefreshRedPoint();
        ResetRedPoint();
        ResetTeamChannal();
        CheckJingXiXianGouBtn();
        CEventManager.Instance.RegisterEvent(EEventType.ShowHaoYouRedPoint, SetRedPointActive);
        CEventManager.Instance.RegisterEvent(EEventType.ShowMailPoint, SetMailPointActive);
        CEventManager.Instance.RegisterEvent(EEventType.RefreshRedPoint, RefreshRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.CloseChatSettingsUI, OnCloseSettingsBtnClick);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateUseNewSceneObjShaderWhenFemale, Update3DBtn);
        CEventManager.Instance.RegisterEvent(EEventType.ShowGuildDinnerQuestionUI, ShowGuildDinnerQuestionUI);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowGuildLuckyPacketBtn, ShowGuildLuckyPacketBtn);
        CEventManager.Instance.RegisterEvent(EEventType.ResetRedPoint, ResetRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.CleanChat, OnCleanChat);
        CEventManager.Instance.RegisterEvent(EEventType.ResetTeamChannal, ResetTeamChannal);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowJingXiXianGouBtn, ShowJingXiXianGouBtn);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowJingXiXianGouAnimator, SetJingXiXianGouAnimator);
        CEventManager.Instance.RegisterEvent<bool, EMainChatBtnOpt>(EEventType.SyncMainChatBtnState, JingXiXianGouBtnOpt);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateUILevelLabel, UpdateLevelLabel);
        CEventManager.Instance.RegisterEvent(EEventType.QuitMarryScene, CheckMarryScene);
    }
    void OnDisable()
    {   
        // Each UnRegisterEvent must match its RegisterEvent in OnEnable by event type, generic
        // arguments and method, or the handler stays registered and can outlive Dispose.
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowHaoYouRedPoint, SetRedPointActive);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowMailPoint, SetMailPointActive);
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshRedPoint, RefreshRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseChatSettingsUI, OnCloseSettingsBtnClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateUseNewSceneObjShaderWhenFemale, Update3DBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowGuildDinnerQuestionUI, ShowGuildDinnerQuestionUI);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowGuildLuckyPacketBtn, ShowGuildLuckyPacketBtn);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetRedPoint, ResetRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.CleanChat, OnCleanChat);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetTeamChannal, ResetTeamChannal);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowJingXiXianGouBtn, ShowJingXiXianGouBtn);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowJingXiXianGouAnimator, SetJingXiXianGouAnimator);
        CEventManager.Instance.UnRegisterEvent<bool, EMainChatBtnOpt>(EEventType.SyncMainChatBtnState, JingXiXianGouBtnOpt);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateUILevelLabel, UpdateLevelLabel);
        CEventManager.Instance.UnRegisterEvent(EEventType.QuitMarryScene, CheckMarryScene);
    }
	
	//Update
    void UpdateMainChatMessage()
    {
        // An empty queue returns early, which skips both the filtering and the ResetPosition call.
        if (ChatManager.GetMainChatInfoCount() <= 0)
            return;

        // Filtering has to come before AddList so hidden channels never reach the view. The queue
        // is cleared after adding, so the same entries are not added again on the next tick.
        RemoveNotNeedShowChat();

        List<ChatInfo> listInfo = ChatManager.GetMainChatInfoLst();
        this.ListView.AddList(listInfo, ChatUIWindow);

        ResetPosition();
        ChatManager.ClearMainChatInfo();
    }
    void ResetPosition()
    {
        // When content fills or overflows the clip height, the scroll view is pinned to its bottom
        // so the newest line stays in view. Shorter content is pinned to the top.
        if (ListView.GetHeight() >= this.ScrollView.panel.baseClipRegion.w)
        {
            this.ScrollView.contentPivot = UIWidget.Pivot.Bottom;
        }
        else
        {
            this.ScrollView.contentPivot = UIWidget.Pivot.Top;
        }
        this.ScrollView.ResetPosition();
    }
    //Button
    public void OnOpenBtnClick()
    {
        // Hiding Open and showing Close keeps clicks alternating between the two, so the strip
        // grows by TransPosY once and shrinks by the same amount once.
        this.OpenBtn.SetActive(false);
        this.CloseBtn.SetActive(true);
        ChangePositionAndBgSize(TransPosY);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // True with Sync3DBtnState makes JingXiXianGouBtnOpt raise the JingXiXianGou button by
        // 120, matching the strip's growth.
        CEventManager.Instance.FireEvent(EEventType.SyncMainChatBtnState, true, EMainChatBtnOpt.Sync3DBtnState);
    }

    public void OnCloseBtnClick()
    {
        this.OpenBtn.SetActive(true);
        this.CloseBtn.SetActive(false);
        ChangePositionAndBgSize(-this.TransPosY);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        CEventManager.Instance.FireEvent(EEventType.SyncMainChatBtnState, false, EMainChatBtnOpt.Sync3DBtnState);
    }

    public void OnGuildBtnClick()
    {
        CEventManager.Instance.FireEvent(EEventType.SelectMainChatChannel, EChannalType.Guild);
    }

    public void OnTeamBtnClick()
    {
        CEventManager.Instance.FireEvent<EChannalType>(EEventType.SelectMainChatChannel, EChannalType.Team);
    }

    public void OnSoundBtnPress()
    {
        // During IsInOtherWorld the press is ignored and IsSoundBtnPress stays false, so the
        // release handler does nothing after its sound effect.
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
            return;
        IsSoundBtnPress = true;
        IsSpeech = false;
        PressStartTime = Time.time;
        // The touch is saved so that, once the hold passes PressDuration, UpdateSoundBtnPress can
        // pass this same touch to ChatWindow.AudioBtnOnPress.
        CurrentTouch = UICamera.currentTouch;
    }

    public void OnSoundBtnRelease()
    {
        // The effect plays before the press check, so it sounds even for presses that were
        // ignored.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (!IsSoundBtnPress)
            return;
        // A release under PressDuration counts as a tap and opens the channel picker. With
        // PressDuration 0.5, pressing at 10.0 and releasing at 10.3 opens the panel. A release at
        // exactly 0.5 seconds neither opens the panel nor has started speech.
        if (Time.time - PressStartTime < PressDuration)
        {
            SoundPanel.SetActive(true);
        }
        // Only a hold that UpdateSoundBtnPress has already turned into speech is ended on the
        // window. Both flags are then reset, ready for the next press.
        if (IsSpeech)
        {
            ChatUIWindow.AudioBtnRelease();
        }
        IsSoundBtnPress = false;
        IsSpeech = false;
    }

    public void UpdateSoundBtnPress()
    {
        if (!IsSoundBtnPress)
            return;
        if (IsSpeech)
            return;
        // Using a strict greater-than means that, for a press at 10.0, recording starts on the
        // first frame after 10.5. IsSpeech then makes later frames return early, so
        // AudioBtnOnPress is called once per hold.
        if (Time.time - PressStartTime > PressDuration)
        {
            IsSpeech = true;
            // The channel must be set on the window before AudioBtnOnPress, so the recording goes
            // to the currently selected SoundChannal.
            ChatUIWindow.SetAudioChannal(SoundChannal);
            ChatUIWindow.AudioBtnOnPress(CurrentTouch);
            // The touch is handed over once and then dropped, so this class keeps no reference to
            // it.
            CurrentTouch = null;
        }
    }

    public void OnSoundBtnClick(GameObject go)
    {

        // An unrecognised button name keeps the enum default and leaves the stored
        // ChatSoundChannal as it was.
        EChannalType channal = default(EChannalType);
        if (go.name == "WorldSoundBtn")
        {
            channal = EChannalType.World;
            // 0, 1 and 2 are the codes Start reads back from ChatSoundChannal. Both methods must
            // keep this mapping the same.
            PlayerPreferenceData.ChatSoundChannal = 0;
        }
        else if (go.name == "GuildSoundBtn")
        {
            channal = EChannalType.Guild;
            PlayerPreferenceData.ChatSoundChannal = 1;
        }
        else if (go.name == "TeamSoundBtn")
        {
            channal = EChannalType.Team;
            PlayerPreferenceData.ChatSoundChannal = 2;
        }
        SetSoundBtn(channal);
        SoundPanel.SetActive(false);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    void SetSoundBtn(EChannalType channal)
    {
        // The channel is stored even when the switch matches no case. In that case the label keeps
        // its previous text.
        this.SoundChannal = channal;
        switch (channal)
        {
            case EChannalType.World:
                UIManager.SetLabel(this.SoundLabel, StrDictionary.GetSimpleString(1672041));
                break;
            case EChannalType.Guild:
                UIManager.SetLabel(this.SoundLabel, StrDictionary.GetSimpleString(1672042));
                break;
            case EChannalType.Team:
                UIManager.SetLabel(this.SoundLabel, StrDictionary.GetSimpleString(1672043));
                break;
        }
    }

    void ChangePositionAndBgSize(int posy)
    {
        // The same signed amount is used to open (+TransPosY) and to close (-TransPosY), so an
        // open followed by a close returns every widget to where it started.
        BackGround.height += posy;
        var v = new Vector3(0, posy, 0);
        this.SoundPanel.transform.localPosition += v;
        this.OpenBtn.transform.parent.localPosition += v;
        this.ShiJiao.localPosition += v;
        this.TakePhoto.localPosition += v;
        this.GuildZhaoJi.localPosition += v;

        // Moving the panel up by half of posy while its clip height grows by posy keeps the clip's
        // bottom edge fixed. With posy 120 the centre rises 60 and the height grows 120, so the
        // bottom does not move.
        this.ScrollViewPanel.transform.localPosition += new Vector3(0, posy / 2f, 0);

        ScrollViewPanel.baseClipRegion += new Vector4(0, 0, 0, posy);
        // The visible area has changed, so the pivot choice is made again against the new clip
        // height.
        this.ResetPosition();
    }

    
    /// <summary>
    /// 打开设置界面
    /// </summary>
    public void OnOpenSettingsBtnClick()
    {
        // LoadConfig runs again so the toggles show the stored preferences and not changes left
        // from a panel closed without saving.
        Center.enabled = true;

        LoadConfig();
        WorldToggle.value = isWorldToggle;
        GuildToggle.value = isGuildToggle;
        CurrentToggle.value = isCurrentToggle;
        TeamToggle.value = isTeamToggle;
        FormTeamToggle.value = isFormTeamToggle;
        SystemToggle.value = isSystemToggle;
        APSWorldToggle.value = isAPSWorldToggle;
        APSGuildToggle.value = isAPSGuildToggle;
        APSCurrentToggle.value = isAPSCurrentToggle;
        APSTeamToggle.value = isAPSTeamToggle;
        ChatSettings.SetActive(true);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }


    /// <summary>
    /// 关闭设置界面
    /// </summary>
    public void OnCloseSettingsBtnClick()
    {
        // This is reached through the CloseChatSettingsUI event as well. When the panel is already
        // hidden it returns without saving, so nothing changes.
        Center.enabled = true;
        if (!this.ChatSettings.activeSelf)
            return;
        // Closing counts as saving. OnSaveSettingsBtnClick also hides the panel.
        OnSaveSettingsBtnClick();

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }


    /// <summary>
    /// 保存设置设置
    /// </summary>
    public void OnSaveSettingsBtnClick()
    {
        // The toggles are copied into the working fields first, because SaveConfig reads those
        // fields and not the widgets.
        isWorldToggle = WorldToggle.value;
        isGuildToggle = GuildToggle.value;
        isCurrentToggle = CurrentToggle.value;
        isTeamToggle = TeamToggle.value;
        isFormTeamToggle = FormTeamToggle.value;
        isSystemToggle = SystemToggle.value;

        isAPSWorldToggle = APSWorldToggle.value;
        isAPSGuildToggle = APSGuildToggle.value;
        isAPSCurrentToggle = APSCurrentToggle.value;
        isAPSTeamToggle = APSTeamToggle.value;
        SaveConfig();

        this.ChatSettings.SetActive(false);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }


    /// <summary>
    /// 恢复默认设置
    /// </summary>
    public void OnDefaultSettingBtnClick()
    {
        // Only the widgets change. The defaults are written to the working fields and preferences
        // only when the player saves.
        WorldToggle.value = defaultWorld;
        GuildToggle.value = defaultGuild;
        CurrentToggle.value = defaultCurrent;
        TeamToggle.value = defaultTeam;
        FormTeamToggle.value = defaultFormTeam;
        SystemToggle.value = defaultSystem;
        APSWorldToggle.value = defaultSoundWorld;
        APSGuildToggle.value = defaultSoundGuild;
        APSCurrentToggle.value = defaultSoundCurrent;
        APSTeamToggle.value = defaultSoundTeam;
    }

    /// <summary>
    /// 加载配置
    /// </summary>
    void LoadConfig()
    {
        isWorldToggle = PlayerPreferenceData.ChatSettingWorld;
        isGuildToggle = PlayerPreferenceData.ChatSettingGuild;
        isCurrentToggle = PlayerPreferenceData.ChatSettingCurrent;
        isTeamToggle = PlayerPreferenceData.ChatSettingTeam;
        isFormTeamToggle = PlayerPreferenceData.ChatSettingFormTeam;
        isSystemToggle = PlayerPreferenceData.ChatSettingSystem;

        isAPSWorldToggle = PlayerPreferenceData.ChatAPSoundWorld;
        isAPSGuildToggle = PlayerPreferenceData.ChatAPSoundGuild;
        isAPSCurrentToggle = PlayerPreferenceData.ChatAPSoundCurrent;
        isAPSTeamToggle = PlayerPreferenceData.ChatAPSoundTeam;
    }


    /// <summary>
    /// 保存配置
    /// </summary>
    void SaveConfig()
    {
        PlayerPreferenceData.ChatSettingWorld = isWorldToggle;
        PlayerPreferenceData.ChatSettingGuild = isGuildToggle;
        PlayerPreferenceData.ChatSettingCurrent = isCurrentToggle;
        PlayerPreferenceData.ChatSettingTeam = isTeamToggle;
        PlayerPreferenceData.ChatSettingFormTeam = isFormTeamToggle;
        PlayerPreferenceData.ChatSettingSystem = isSystemToggle;

        // The display flags are always written. Each auto-play flag is compared with its stored
        // value before being overwritten, so ChatManager rebuilds its auto-play data only when at
        // least one voice setting actually changed.
        bool bIsChanged = false;
        if (PlayerPreferenceData.ChatAPSoundWorld != isAPSWorldToggle)
            bIsChanged = true;
        PlayerPreferenceData.ChatAPSoundWorld = isAPSWorldToggle;
        if (PlayerPreferenceData.ChatAPSoundGuild != isAPSGuildToggle)
            bIsChanged = true;
        PlayerPreferenceData.ChatAPSoundGuild = isAPSGuildToggle;
        if (PlayerPreferenceData.ChatAPSoundCurrent != isAPSCurrentToggle)
            bIsChanged = true;
        PlayerPreferenceData.ChatAPSoundCurrent = isAPSCurrentToggle;
        if (PlayerPreferenceData.ChatAPSoundTeam != isAPSTeamToggle)
            bIsChanged = true;
        PlayerPreferenceData.ChatAPSoundTeam = isAPSTeamToggle;

        if (bIsChanged)
            ChatManager.UpdateAutoPlaySoundData();
    }

    /// <summary>
    /// 把不需要显示在聊天框中的消息移除
    /// </summary>
    void RemoveNotNeedShowChat()
    {
        List<ChatInfo> listInfo = ChatManager.GetMainChatInfoLst();
        // The loop runs backwards so removing index i does not shift the entries still to be
        // visited.
        for (int i = listInfo.Count - 1; i >= 0; i--)
        {
            if (!CheckIsNeedShowInRoll(listInfo[i].Channal))
            {
                ChatManager.RemoveMainChatInfo(i);
            }
        }
    }

    /// <summary>
    /// 检查是否要显示在聊天框中
    /// </summary>
    /// <param name="channel"></param>
    private bool CheckIsNeedShowInRoll(EChannalType channel)
    {
        if (channel == EChannalType.World)
        {
            return isWorldToggle;
        }
        if (channel == EChannalType.Guild)
        {
            return isGuildToggle;
        }
        if (channel == EChannalType.Current)
        {
            return isCurrentToggle;
        }
        if (channel == EChannalType.Team)
        {
            return isTeamToggle;
        }
        if (channel == EChannalType.FormTeam)
        {
            return isFormTeamToggle;
        }
        if (channel == EChannalType.System)
        {
            return isSystemToggle;
        }
        // Channels with no setting of their own always pass the filter.
        return true;
    }

    public void OpenFriendUI()
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
        {
            return;
        }
        // A friend sync request goes out before the UI opens. The show callback then fires
        // OpenFriendUI so the panel can act once it is loaded.
        GC_DispatchEventList.CG_SyncFriends msg1 = new GC_DispatchEventList.CG_SyncFriends();
        Shark.NetworkSystem.Instance.SendMessage(msg1);
        UIManager.ShowUI(158, OpenFriendUI_SyncRecnetList);
        this.SetRedPointInactive();
    }
    private void OpenFriendUI_SyncRecnetList(bool bSync, object[] vParam)
    {
        CEventManager.Instance.FireEvent(EEventType.OpenFriendUI);
    }

    public void SetRedPointActive()
    {
        // The unread figure is the number of entries in NoReadCountDict, capped for display: 150
        // entries shows "99".
        int num = GameManager.gameManager.FriendManager.NoReadCountDict.Count;
        if (num > 0)
        {
            if (num > 99)
                num = 99;
            if (RedPoint.activeSelf == false)
                RedPoint.SetActive(true);
            this.m_NoReadCount.gameObject.SetActive(true);
            this.m_NoReadCount.text = num.ToString();
        }
        else
        {
            // With no unread entries only the red point is hidden. The count label is left as it
            // was and is shown again the next time the count is positive.
            if(RedPoint.activeSelf)
                RedPoint.SetActive(false);
        }
    }
    public void SetRedPointInactive()
    {
    }
    public void SetMailPointActive()
    {
    }
    public void SetMailPointInactive()
    {
        this.MailPoint.SetActive(false);
    }
    public void SetRedPointSysMsg()
    {
    }

    public void RefreshRedPoint()
    {
        // The mail point starts hidden. On the first mail with MailState 1 or 2,
        // SetMailPointActive is called and the method returns. The mail list is copied before it
        // is scanned.
        MailPoint.SetActive(false);
        if (GameManager.gameManager.PlayerDataPool.Mails.Count > 0)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData> mailList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData>();
            mailList.AddRange(GameManager.gameManager.PlayerDataPool.Mails);
            for (int i = 0; i < mailList.Count; i++)
            {
                if (mailList[i].MailState == 2 || mailList[i].MailState == 1)
                {
                    this.SetMailPointActive();
                    return;
                }
            }
        }
        if (MailPoint.activeSelf)
            this.SetMailPointInactive();
    }

    public void OnSoundBtnDragStart()
    {
        // Dragging the voice button does nothing without a main player or when ChatManager does
        // not allow sending on the selected SoundChannal.
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
            return;
        if (!ChatManager.CanSendChatMessage(SoundChannal))
        {
            return;
        }
        ChatUIWindow.OnDragStart();
    }

    public void CheckToClose()
    {
        // The picker is dismissed only by touches. If any current touch ray hits the picker or the
        // voice button collider, the picker stays open.
        if (!SoundPanel || SoundPanel.activeSelf == false)
            return;
        if (Input.touchCount > 0)
        {
            bool bClose = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                // RaycastAll returns every collider on the ray through UICamera.mainCamera, not
                // only the nearest one, so a hit on the picker behind another widget still keeps
                // it open.
                RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                foreach (var hit in hits)
                {
                    if (hit.collider.gameObject == SoundPanel || hit.collider.gameObject == SoundBtn)
                    {
                        bClose = false;
                        break;
                    }
                }
                if (!bClose)
                    break;
            }
            if (bClose)
            {
                SoundPanel.SetActive(false);
            }
        }
    }

    public void OnShowChatUIBtnOnClick()
    {
        if (ChatUIWindow != null)
        {
            ChatUIWindow.OnShowChatUIBtnOnClick();
        }
    }
    public void OnBagBtnClick()
    {
        UIManager.ShowUI(77);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22001);
    }
    //自动战斗
    public void OnAutoCombatClick()
    {
    }
    //重置相机
    public void OnResetCameraClick()
    {
        CameraLogicHelper.Instance.ResetCameraPos();
    }

    public void OnTakePhotoBtnClick()
    {
        UIManager.ShowUI(30);
    }

    public void ShowGuildLuckyPacketBtn(bool show)
    {
        // Showing plays the slide-in tween, and OnTweenEnd then starts the animator. Hiding
        // rewinds the tween and stops the animator, so the next show plays from the start.
        GuildLuckyPacket.gameObject.SetActive(show);
        if (show)
        {
            this.m_GuildTweenPosition.PlayForward();
        }
        else
        {
            this.m_GuildTweenPosition.ResetToBeginning();
            this.m_GuildAnimator.enabled = false;
        }
    }

    public void ShowJingXiXianGouBtn(bool show)
    {
        // Returns early when the button is already in the requested state, so repeated events do
        // not call SetActive again.
        if (JingXiXianGouBtn.gameObject.activeSelf == show)
        {
            return;
        }
        JingXiXianGouBtn.gameObject.SetActive(show);
    }

    public void SetJingXiXianGouAnimator(bool shake)
    {
        if (null != JingXiXianGouAnimator)
        {
            // Before the animator is disabled the clip is put back to time 0 and Update(0) applies
            // that pose, so the button is not frozen mid-shake.
            if (!shake)
            {   //更改之前的Clip信息
                JingXiXianGouAnimator.Play("BG_ui_guwu_01", 0, 0);
                JingXiXianGouAnimator.Update(0f);
            }
            JingXiXianGouAnimator.enabled = shake;
        }
    }

    public void CheckMarryScene()
    {
        // In the marry scene the button is always hidden. Elsewhere the full data check decides.
        if (GameManager.gameManager.RunningScene == (int)ESpecScene.MarryScene)
        {
            ShowJingXiXianGouBtn(false);
        }
        else
        {
            CheckJingXiXianGouBtn();
        }
    }

    public void CheckJingXiXianGouBtn()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit> scriptData = GameManager.gameManager.PlayerDataPool.JingXiXianGouData;
        // A unit counts as finished when its mission flag is set or its DelTime is earlier than
        // the current server time. A unit whose Id has no table row sets bFailed.
        if (null != scriptData && scriptData.Count > 0)
        {
            int iCount = 0;
            bool bFailed = false;
            for (int i = 0; i < scriptData.Count; ++i)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit unit = scriptData[i];
                Shark.Tab_JingXiXianGouBase baseTable = Shark.DataInstance<Shark.Tab_JingXiXianGouBase>.Instance.GetDataById(unit.Id);
                if (null != baseTable)
                {
                    if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)baseTable.FlagId)
                        || unit.DelTime < ServerTimeHelper.CurServerTime)
                    {
                        ++iCount;
                        continue;
                    }
                }
                else
                {
                    bFailed = true;
                }
            }
            // The button shows only when at least one unit is still live and every unit has a
            // table row. With three units, one flagged and two live, iCount is 1 of 3 and the
            // button shows. If one Id is missing from the table it stays hidden.
            if (iCount == scriptData.Count)
            {
                ShowJingXiXianGouBtn(false);
            }
            else
            {
                if (bFailed)
                {
                    ShowJingXiXianGouBtn(false);
                }
                else
                {
                    ShowJingXiXianGouBtn(true);
                }
            }
        }
        else
        {
            ShowJingXiXianGouBtn(false);
        }
        // Every check ends with the shake stopped and reset. Only a ShowJingXiXianGouAnimator
        // event starts it again.
        SetJingXiXianGouAnimator(false);
    }

    private void JingXiXianGouBtnOpt(bool bIsOpen, EMainChatBtnOpt eType)
    {
        // Offsets add up with no bounds check, so each open must be followed by a matching close
        // or the button drifts. The chat strip case uses 120 and SyncJingXiXianGouBtnState uses
        // 100.
        switch (eType)
        {
            case EMainChatBtnOpt.Sync3DBtnState:
                {
                    if (bIsOpen)
                    {
                        JingXiXianGouBtn.localPosition += new Vector3(0, 120f, 0);
                    }
                    else
                    {
                        JingXiXianGouBtn.localPosition -= new Vector3(0, 120f, 0);
                    }
                    break;
                }
            case EMainChatBtnOpt.SyncJingXiXianGouBtnState:
                {
                    if (bIsOpen)
                    {
                        JingXiXianGouBtn.localPosition += new Vector3(0, 100f, 0);
                    }
                    else
                    {
                        JingXiXianGouBtn.localPosition -= new Vector3(0, 100f, 0);
                    }
                    break;
                }
        }
    }

    public void OnTweenEnd()
    {
        m_GuildAnimator.enabled = true;
    }

    public void OnGuildLuckyPacketBtnClick()
    {
        // The request is sent to the server and nothing changes locally. Any result comes back
        // through events such as ShowGuildLuckyPacketBtn.
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
        {
            return;
        }
        GC_DispatchEventList.CG_GetGuildLuckyPacket msg = new GC_DispatchEventList.CG_GetGuildLuckyPacket();
        Shark.NetworkSystem.Instance.SendMessage(msg);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    public void OnJingXiXianGouBtnClick()
    {
        UIManager.ShowUI(UIInfo.JingXiXianGouUI);
    }

    public void On3DBtnClick()
    {
        // The click effect plays before the checks, so it sounds even when the switch is refused.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        Obj_MainPlayer objMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (objMainPlayer == null)
            return;
        if (objMainPlayer.IsFlying)
        {
            MessageTipManager.ShowTips(11209);
            return;
        }

        // The mode is toggled first, then read back from CameraLogicHelper, so the stored
        // preference matches whatever mode the camera actually ended up in.
        bool flag = CameraLogicHelper.Instance.Is3DMode;
        CameraLogicHelper.Instance.Set3DMode(!flag);
        PlayerPreferenceData.IsSet3DView = CameraLogicHelper.Instance.Is3DMode;

        Update3DBtn();
    }

    void Update3DBtn()
    {
        bool flag = CameraLogicHelper.Instance.Is3DMode;
        // Expects children named On and Off under the view button. Only the one matching the
        // current mode is active.
        this.ShiJiao.Find("On").gameObject.SetActive(flag);
        this.ShiJiao.Find("Off").gameObject.SetActive(!flag);
    }

    public void ShowGuildDinnerQuestionUI()
    {
        if (ChatUIWindow != null)
        {
            // The full chat window is opened first, then switched to its guild channel.
            ChatUIWindow.OnShowChatUIBtnOnClick();
            ChatUIWindow.OnChannelBtnClick(ChatUIWindow.GuildBtn);
        }
    }

    public void ResetRedPoint()
    {
        // Both red points depend on the window's current channel and open state, so nothing is
        // done until ChatUIWindow is assigned.
        if (null == ChatUIWindow)
        {
            return;
        }
        if (ChatUIWindow.CurrentChannel == EChannalType.Guild
            && ChatUIWindow.IsUIOpen == true)
        {
            GuildRedPoint.SetActive(false);
        }
        else
        {
            // The guild point is hidden while the player is looking at the open guild channel.
            // Otherwise it shows whenever ChatManager holds cached guild messages.
            GuildRedPoint.SetActive(ChatManager.GetCacheChatInfoCount(EChannalType.Guild) > 0);
        }
        if (ChatUIWindow.CurrentChannel == EChannalType.Team
            && ChatUIWindow.IsUIOpen == true)
        {
            TeamRedPoint.SetActive(false);
        }
        else
        {
            bool bNewTeamChannal = false;
            List<ChatInfo> listTeamChat = ChatManager.GetChatInfoCacheLst(EChannalType.Team);
            if (null != listTeamChat)
            {
                for (int i = 0; i < listTeamChat.Count; ++i)
                {
                    ChatInfo csInfo = listTeamChat[i];
                    // Only cached team messages with a positive Guid and a non-empty Name light
                    // the team point. Other cached entries do not count.
                    if (csInfo.Guid > 0 && !string.IsNullOrEmpty(csInfo.Name))
                    {
                        bNewTeamChannal = true;
                        break;
                    }
                }
            }
            TeamRedPoint.SetActive(bNewTeamChannal);
        }
    }

    void ResetTeamChannal()
    {
        // The team channel button exists only while TeamManager reports a team id above zero.
        TeamChannalBtn.SetActive(GameManager.gameManager.TeamManager.TeamId > 0);
    }

    void OnCleanChat()
    {
        // The view is reset, with the same two sizing values passed to Init, and re-pivoted for
        // its now empty content.
        this.ListView.ResetView(10, 20);
        ResetPosition();
    }

    public void ZhaoJiBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
        {
            return;
        }
        // 飞行状态不让发此消息
        Obj_MainPlayer objPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (objPlayer == null)
            return;
        if (objPlayer.IsFlying && objPlayer.IsCanLand == false
            || ixlavo.hotfix.Utils.IsPrisonScene())
        {
            MessageTipManager.ShowTips(1126);
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.GuildId <= 0)
        {
            MessageTipManager.ShowTips(1127);
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.VipLvl < 4)
        {
            MessageTipManager.ShowTips(1128);
            return;
        }
        Tab_SceneClass runningScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (null != runningScene)
        {
            // The scene is blocked by its Type or by a fixed list of SceneIDs. If the scene has no
            // table row this check is skipped.
            if (runningScene.Type == 2 ||
                runningScene.SceneID == 97 ||
                runningScene.SceneID == 100 ||
                runningScene.SceneID == 101 ||
                runningScene.SceneID == 116)
            {
                MessageTipManager.ShowTips(1129);
                return;
            }
        }
        int tellNum = 0;
        // The mission value holds a day stamp above the thousands and a daily count in the last
        // three digits. If the stamp is not today's refresh value, the count is treated as 0.
        int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_GUILD_ZHAOJI_NUM);
        int date = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERT_Daily);
        if (missionData / 1000 != date)
        {
            tellNum = 0;
        }
        else
        {
            tellNum = missionData % 1000;
        }
        // Cost is 10 coupons per earlier use today, capped at 50. A count of 3 costs 30 and a
        // count of 7 costs 50. The first use of the day costs 0 and skips the money check.
        int needCount = (tellNum * 10);
        if (needCount > 50)
            needCount = 50;
        
        if (tellNum != 0)
        {
            if (GameManager.gameManager.PlayerDataPool.Money.CanDelMoney(MONEYTYPE.MONEY_COUPON, needCount))
            {
                string ok = StrDictionary.GetClientDictionaryString("#{1130}");
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1131}", needCount), ok, SendGuildZhaoJiMsg);
            }
            else
            {
                // When the player cannot afford the cost, another UI opens and no confirmation is
                // shown.
                UIManager.ShowUI(281);
            }
        }
        else
        {
            string ok = StrDictionary.GetClientDictionaryString("#{1130}");
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1131}", needCount), ok, SendGuildZhaoJiMsg);
        }
    }

    void SendGuildZhaoJiMsg()
    {
        // The server request is sent before the scene lookup, so it is still sent when the scene
        // table has no row. In that case the guild chat link is not posted.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuildZhaoJi_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuildZhaoJi_Ask();
        Shark.NetworkSystem.Instance.SendMessage(msg);
        Tab_SceneClass scene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        if (null == scene)
            return;
        // The parentheses make CurSceneInstId + 1 an integer sum before it is joined to the name.
        // Instance 0 of a scene displays as its name followed by 1.
        string msgSend = StrDictionary.GetClientDictionaryString("#{1123}", (scene.Name + (GameManager.gameManager.PlayerDataPool.CurSceneInstId + 1)));
        List<GC_DispatchEventList.UrlData> listUrlData = new List<GC_DispatchEventList.UrlData>();
        GC_DispatchEventList.UrlData urlData = new GC_DispatchEventList.UrlData();
        urlData.ShowStr = StrDictionary.GetClientDictionaryString("#{1124}", (scene.Name + (GameManager.gameManager.PlayerDataPool.CurSceneInstId + 1)));
        urlData.StartPos = 4;
        urlData.UrlType = (byte)EChatUrlType.EChatUrlType_ScenePoint;
        // The link carries the raw scene class id, instance id and the player's x and z position
        // as strings, in that order, for whatever reads the ScenePoint link.
        urlData.Params.Add(GameManager.gameManager.PlayerDataPool.CurSceneClassId.ToString());
        urlData.Params.Add(GameManager.gameManager.PlayerDataPool.CurSceneInstId.ToString());
        urlData.Params.Add(Singleton<ObjManager>.Instance.MainPlayer.ObjTransform.position.x.ToString());
        urlData.Params.Add(Singleton<ObjManager>.Instance.MainPlayer.ObjTransform.position.z.ToString());
        listUrlData.Add(urlData);
        GC_DispatchEventList.CG_ChatSendMsg ccr = new GC_DispatchEventList.CG_ChatSendMsg();
        ccr.Message = msgSend;
        ccr.MsgType = 3;
        ccr.UrlData.AddRange(listUrlData);
        Shark.NetworkSystem.Instance.SendMessage(ccr);
        // A local ChatInfo built from the sent link data goes into the send history on the guild
        // channel, so the player's own message is recorded without waiting for the server.
        ChatInfo tChatInfo = ChatTool.AllocChat();
        tChatInfo.Init(EChannalType.Guild
            , string.Empty
            , ccr.UrlData
            , Singleton<ObjManager>.Instance.MainPlayer.ServerID
            , Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName
            , GameManager.gameManager.PlayerDataPool.VipLvl
            , Singleton<ObjManager>.Instance.MainPlayer.MenPai
            , Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level
            , true
            , false);
        ChatManager.AddSendHistoryMessage(tChatInfo);

        MessageTipManager.ShowTips(1132);
    }

    void UpdateLevelLabel()
    {
        // Reaching level 90 turns the button on, and this method never turns it off.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 90 && !GuildZhaoJi.gameObject.activeSelf)
        {
            GuildZhaoJi.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Signed step used by the open and close buttons. InitAttr overwrites this initializer's 70
    /// with 120 during Awake.
    /// </summary>
    public int TransPosY = 70;

    //Data
    bool isWorldToggle = true;                          //istrue世界
    /// <summary>
    /// These display flags, with isWorldToggle above, are working copies of the stored preferences.
    /// CheckIsNeedShowInRoll reads them every time the queue is drained, so a change takes effect
    /// from the next tick after saving.
    /// </summary>
    bool isGuildToggle = true;                          //istrue帮派
    bool isCurrentToggle = true;                        //istrue当前
    bool isTeamToggle = true;                           //istrue队伍
    bool isFormTeamToggle = true;                       //istrue组队
    bool isSystemToggle = true;                         //istrue系统
    /// <summary>
    /// Voice auto-play flags. Unlike the display flags they are public, and SaveConfig tells
    /// ChatManager when any of them changes.
    /// </summary>
    [HideInInspector]
    public bool isAPSWorldToggle = true;                //istrue世界
    [HideInInspector]
    public bool isAPSGuildToggle = true;                //istrue帮派
    [HideInInspector]
    public bool isAPSCurrentToggle = true;              //istrue当前
    [HideInInspector]
    public bool isAPSTeamToggle = true;					//istrue队伍


	/// <summary>
	/// Values that OnDefaultSettingBtnClick puts into the toggles. InitAttr assigns the same values
	/// again.
	/// </summary>
	bool defaultWorld = true;                          //世界默认显示
    bool defaultGuild = true;                          //帮派默认显示
    bool defaultCurrent = true;                        //当前默认显示
    bool defaultTeam = true;                           //队伍默认显示
    bool defaultFormTeam = true;                       //组队默认显示
    bool defaultSystem = true;                         //系统默认显示
    bool defaultSoundWorld = false;                    //世界语音自动播放
    bool defaultSoundGuild = true;                     //帮派语音自动播放
    bool defaultSoundCurrent = false;                  //当前语音自动播放
    bool defaultSoundTeam = true;                      //队伍语音自动播放
    /// <summary>
    /// Seconds that separate a tap, which opens the channel picker, from a hold, which starts voice
    /// recording.
    /// </summary>
    float PressDuration = 0.5f;                        //按压时间
    float PressStartTime;

    /// <summary>
    /// Time of the next allowed queue drain. It is advanced by 0.2 seconds after each drain.
    /// </summary>
    float FixedTime = -1.0f;
    /// <summary>
    /// IsSoundBtnPress is true from an accepted press until release. IsSpeech becomes true once
    /// that press has passed PressDuration and recording has started.
    /// </summary>
    bool IsSoundBtnPress;
    bool IsSpeech;
    /// <summary>
    /// Channel used for voice recording and drag checks. It is set only through SetSoundBtn.
    /// </summary>
    Shark.EChannalType SoundChannal;
    /// <summary>
    /// Holds the touch from OnSoundBtnPress until UpdateSoundBtnPress passes it to the window, then
    /// cleared.
    /// </summary>
    UICamera.MouseOrTouch CurrentTouch;
}
