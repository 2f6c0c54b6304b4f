/*
 * Runs the chat window. It connects the channel tabs, input boxes, voice button and scroll view to
 * a shared ChatManager, shows one of two ChatListViews depending on the channel, and sends typed
 * text, location links and voice clips to the server. Awake finds every UI object, binds the
 * buttons and registers global events. Update then does work only while the window is open: it
 * pulls cached messages into the view and keeps unread counts current, and at 10 Hz it drives
 * voice playback and the speech state machine. mUrlDataList holds the item, equipment and location
 * links embedded in the input text, and several methods keep each link's StartPos in line with the
 * text as it is edited, stripped or rewritten.
 */
using Shark;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Games.Item;
using Games.LogicObj;
using UnityEngine;

public class ChatWindow : ComponentBase
{
    /// <summary>
    /// Label width in UI units at which the input label switches to a right pivot so the newest
    /// typed characters stay visible.
    /// </summary>
    int WIDTH = 186;
    /// <summary>
    /// Half of WIDTH. The label sits at +RIGHTPOSX when right-pivoted and at -RIGHTPOSX when
    /// left-pivoted, so both anchors lie on the edges of a 186-wide strip.
    /// </summary>
    int RIGHTPOSX = 93;
    /// <summary>
    /// Extra length charged per recognised emotion in ChackMsgLength, on top of the text left after
    /// the emotion tags are removed.
    /// </summary>
    int EMOTIONLENGTH = 2;
    /// <summary>
    /// Length limit checked by ChackMsgLength; a message whose counted length exceeds it is
    /// rejected with a tip.
    /// </summary>
    int MSGMAXLENGTH = 50;
    /// <summary>
    /// Input text as it stood at the last OnInputFieldChange. The next change is compared against
    /// it to work out whether link positions need to shift.
    /// </summary>
    string mInputStr = "";
    /// <summary>
    /// Distance in touch units the finger must move upward, measured from its lowest point, before
    /// a voice recording switches to the cancel state.
    /// </summary>
    float TouchDelay = 40;
    /// <summary>
    /// Seconds the WaitRead state may last after a recording is handed to ChatManager before
    /// UpdateSpeechState gives up and cancels it.
    /// </summary>
    float SpeechOutTime = 5f;
    /// <summary>
    /// Recording length in seconds after which the End state releases the button on its own.
    /// AudioBtnOnPress replaces it with the channel's limit from Tab_ChatLimit when a row exists.
    /// </summary>
    float MaxSpeechDuration = 10.0f;
    /// <summary>
    /// Next Time.time at which Update runs FixedUpdate. Starting at -1 makes the first open frame
    /// run it at once.
    /// </summary>
    float FixedTime = -1;

    /// <summary>
    /// Voice-recording states. UpdateSpeechState moves them forward, the drag handlers move them to
    /// Cancle, and SetSpeechState shows the matching child of SpeechPanel.
    /// </summary>
    private enum SpeechState
    {
        Invalid = 0,
        Start,
        End,
        Cancle,
        WaitRead
    }

    public EChannalType CurrentChannel;
    public ChatListView NormalListView;
    public ChatListView SystemListView;
    public GameObject WorldBtn;
    public GameObject ShoutBtn;
    public GameObject GuildBtn;
    public GameObject CurrentBtn;
    public GameObject TeamBtn;
    public GameObject FormTeamBtn;
    public GameObject SystemBtn;
    public GameObject PersonBtn;
    public GameObject KuaFuBtn;
    public UIScrollView ScrollView;
    public GameObject PanelContainer;
    public GameObject ChatUnreadNotice;
    public UILabel ChatUnreadLabel;
    public ChatEmotionPanel EmotionPanel;
    public GameObject NospeakingNote;
    public GameObject InputContainer;
    public ChatUIInput NormalInput;
    public ChatUIInput ShoutInput;
    public UILabel NormalInputLabel;
    public UILabel ShoutInputLabel;
    public UILabel ShoutItemNum;
    public GameObject LockOpenBtn;
    public GameObject LockOffBtn;
    public GameObject NoGuildPanel;
    public GameObject NoTeamPanel;
    public GameObject GuildDinnerQuestion;
    public UILabel QuestionLabel;
    public GameObject GuildDinnerAnswer;
    public UILabel AnswerLabel;

    //sound
    public GameObject AudioBtn;
    public ChatMissionTipUILogic ChatMissionPanel;
    public GameObject SpeechPanel;
    public GameObject StartSpeech;
    public GameObject EndSpeech;
    public GameObject CancleSpeech;
    public GameObject WaitReadSpeech;

    public TweenPosition TweenShowUI;
    public TweenPosition TweenCloseUI;

    public TweenPosition TweenUp;
    public TweenPosition TweenReset;

    public GameObject GuildRedPoint;
    public GameObject ShoutRedPoint;
    public GameObject TeamRedPoint;
    public GameObject GoToPositionBtn;
    public GameObject GoToBtn;
    public AdaptiveChatWindow AdaptScript;

    /// <summary>
    /// Clip region of the scroll panel as captured by OnUIAdapt. ResetScrollView restores it to
    /// undo the shrinking done for the no-guild, no-team and guild-dinner panels.
    /// </summary>
    private Vector4 BaseVector = new Vector4(0, 0, 0, 0);
    /// <summary>
    /// Local position of the scroll view as captured by OnUIAdapt, restored together with
    /// BaseVector.
    /// </summary>
    private Vector3 ScrollViewPos = new Vector3(0, 0, 0);

    public bool IsUIOpen { get { return isUIOpen; } }

    /// <summary>
    /// Set when the show tween starts and cleared only by CloseChatUI, which the close tween calls
    /// when it finishes. Update does nothing while it is false.
    /// </summary>
    private bool isUIOpen;
    /// <summary>
    /// While true, UpdateChatMessage stops pulling cached messages into the list, so the user can
    /// read older messages without the view jumping.
    /// </summary>
    private bool isLockChat;

    /// <summary>
    /// Links embedded in the current input text. Each entry's StartPos and ShowStr must match a
    /// substring of InputWindow.value, because the list is sent alongside the text.
    /// </summary>
    private List<Shark.GC_DispatchEventList.UrlData> mUrlDataList;
    /// <summary>
    /// Whether the current InputLabel is right-pivoted. It is carried over to the other label when
    /// the input switches between normal and shout.
    /// </summary>
    private bool m_IsPosRight = false;
    /// <summary>
    /// True between the scroll view's drag-start and drag-finished callbacks. UpdateScrollView only
    /// runs paging and lock checks while it is set.
    /// </summary>
    private bool m_IsDragScrollView = false;
    /// <summary>
    /// Clip offset y at the start of the current drag. The lock and unlock tests compare the live
    /// offset against it to tell the drag direction.
    /// </summary>
    private float m_ScrollViewOffset = 0f;

    /// <summary>
    /// The input box currently in use, either NormalInput or ShoutInput. SetShoutInput swaps it and
    /// copies the text across.
    /// </summary>
    public UIInput InputWindow;
    public UILabel InputLabel;
    /// <summary>
    /// The list view for the current channel: SystemListView for system and buddy channels,
    /// NormalListView for all others. ChangeChannel sets it.
    /// </summary>
    private ChatListView ListView;

    private Games.LogicObj.Obj_MainPlayer objMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    bool m_IsPressSoundBtn = false;
    /// <summary>
    /// Number of 20-message pages beyond the first that are loaded into the list. ResetChatMessage
    /// sets it to 0 and AddChatMessage increments it.
    /// </summary>
    int ChatStep = 0;
    //Chat Manager
    private ChatManager ChatManager
    {
        get
        {
            return GameManager.gameManager.ChatManager;
        }
    }

    //speech

    float TouchPositionY = 0;
    bool IsDragSoundBtn = false;
    /// <summary>
    /// Channel used for voice when AudioBtnOnPress receives an explicit touch. ChangeChannel keeps
    /// it equal to the current channel, and SetAudioChannal can override it.
    /// </summary>
    public EChannalType SoundChannal;
    SpeechState m_SpeechState = SpeechState.Invalid;

    /// <summary>
    /// Order matters here. InitAttr must find and create every UI reference before
    /// InitFunctionOpen, InitButton, OnEnable and Start use them. OnEnable registers the global
    /// event handlers that Dispose later removes through OnDisable.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitFunctionOpen();
        InitButton();
        OnEnable();
        Start();
    }

    void InitFunctionOpen()
    {
        // Hides the position button's inner object through FunctionOpen. CheckFunctionOpen runs
        // right away so the button starts in the right state.
        FunctionOpen comp = this.CheckAndAddComp<FunctionOpen>(rootTransform.Find("ChatRoom/Bg/Bottom").gameObject);
        comp.m_HideObjList = new List<GameObject>();
        comp.m_HideObjList.Add(rootTransform.Find("ChatRoom/Bg/Bottom/PositionBtn/PositionBtn").gameObject);
        comp.CheckFunctionOpen();
    }

    /// <summary>
    /// Unregisters the global events first, so no handler runs against the references that are
    /// nulled below. Then it clears every onClick delegate list on the AttributeList buttons.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();

        NormalListView = null;
        SystemListView = null;
        WorldBtn = null;
        ShoutBtn = null;
        GuildBtn = null;
        CurrentBtn = null;
        TeamBtn = null;
        FormTeamBtn = null;
        SystemBtn = null;
        PersonBtn = null;
        KuaFuBtn = null;
        ScrollView = null;
        PanelContainer = null;
        ChatUnreadNotice = null;
        ChatUnreadLabel = null;
        NospeakingNote = null;
        InputContainer = null;
        NormalInput = null;
        ShoutInput = null;
        NormalInputLabel = null;
        ShoutInputLabel = null;
        ShoutItemNum = null;
        LockOpenBtn = null;
        LockOffBtn = null;
        NoGuildPanel = null;
        NoTeamPanel = null;
        GuildDinnerQuestion = null;
        QuestionLabel = null;
        GuildDinnerAnswer = null;
        AnswerLabel = null;
        AudioBtn = null;
        ChatMissionPanel = null;
        SpeechPanel = null;
        StartSpeech = null;
        EndSpeech = null;
        CancleSpeech = null;
        WaitReadSpeech = null;
        TweenShowUI = null;
        TweenCloseUI = null;
        TweenUp = null;
        TweenReset = null;
        GuildRedPoint = null;
        ShoutRedPoint = null;
        TeamRedPoint = null;
        GoToPositionBtn = null;
        GoToBtn = null;
        mUrlDataList = null;
        mInputStr = null;
        EmotionPanel = null;

        AttributeList tAL = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < tAL.m_lstUIButton.Count; i++)
        {
            tAL.m_lstUIButton[i].onClick.Clear();
        }
    }

    private void InitAttr()
    {
        CurrentChannel = EChannalType.Channal_Null;

        // Normal channels use a 200-entry list and the system and buddy channels a 50-entry list.
        // Both add new items at the front and move upward.
        NormalListView = CheckAndAddComp<ChatListView>(rootTransform.Find("ChatRoom/Bg/Talk/Scroll View/ListView").gameObject);
        NormalListView.Init(200, true, ChatListView.MoveDirection.UP, 10, 20, 0, ChatListView.InsertPosition.FRONT, new Vector2(0, 6));
  
        SystemListView = CheckAndAddComp<ChatListView>(rootTransform.Find("ChatRoom/Bg/Talk/Scroll View/System").gameObject);
        SystemListView.Init(50, true, ChatListView.MoveDirection.UP, 30, 20, 0, ChatListView.InsertPosition.FRONT, new Vector2(0, 20));

        CheckAndAddComp<AdaptiveChatWindow>(rootTransform.Find("ChatRoom").gameObject);

        WorldBtn = rootTransform.Find("ChatRoom/Bg/Btns/WorldBtn").gameObject;
        ShoutBtn = rootTransform.Find("ChatRoom/Bg/Btns/ShoutBtn").gameObject;
        GuildBtn = rootTransform.Find("ChatRoom/Bg/Btns/GuildBtn").gameObject;
        CurrentBtn = rootTransform.Find("ChatRoom/Bg/Btns/CurrentBtn").gameObject;
        TeamBtn = rootTransform.Find("ChatRoom/Bg/Btns/TeamBtn").gameObject;
        FormTeamBtn = rootTransform.Find("ChatRoom/Bg/Btns/FormTeamBtn").gameObject;
        SystemBtn = rootTransform.Find("ChatRoom/Bg/Btns/SystemBtn").gameObject;
        PersonBtn = rootTransform.Find("ChatRoom/Bg/Btns/PersonBtn").gameObject;
        KuaFuBtn = rootTransform.Find("ChatRoom/Bg/Btns/KuaFuBtn").gameObject;
        ScrollView = rootTransform.Find("ChatRoom/Bg/Talk/Scroll View").GetComponent<UIScrollView>();
        PanelContainer = rootTransform.Find("ChatRoom/Bg/Talk/Container").gameObject;
        ChatUnreadNotice = rootTransform.Find("ChatRoom/Bg/Talk/weidu").gameObject;
        ChatUnreadLabel = rootTransform.Find("ChatRoom/Bg/Talk/weidu/Sprite/Label").GetComponent<UILabel>();
        NospeakingNote = rootTransform.Find("ChatRoom/Bg/Bottom/NospeakingNote").gameObject;
        InputContainer = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer").gameObject;
        // onChange is cleared before the handler is added so repeated setup cannot bind
        // OnInputFieldChange twice to the same input.
        NormalInput = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer/NormalInput").gameObject.GetComponent<ChatUIInput>();
        (NormalInput as UIInput).onChange.Clear();
        EventDelegate.Add((NormalInput as UIInput).onChange, OnInputFieldChange);
        ShoutInput = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer/ShoutInput").gameObject.GetComponent<ChatUIInput>();
        (ShoutInput as UIInput).onChange.Clear();
        EventDelegate.Add((ShoutInput as UIInput).onChange, OnInputFieldChange);
        NormalInputLabel = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer/NormalInput/Panel/InputLabel").GetComponent<UILabel>();
        ShoutInputLabel = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer/ShoutInput/Panel/InputLabel").GetComponent<UILabel>();
        ShoutItemNum = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer/ShoutInput/ShoutBtn/ItemNum").GetComponent<UILabel>();
        LockOpenBtn = rootTransform.Find("ChatRoom/Bg/Bottom/LockBtn/Lock").gameObject;
        LockOffBtn = rootTransform.Find("ChatRoom/Bg/Bottom/LockBtn/UnLock").gameObject;
        NoGuildPanel = rootTransform.Find("ChatRoom/Bg/Bottom/Panel/NoGuild").gameObject;
        NoTeamPanel = rootTransform.Find("ChatRoom/Bg/Bottom/Panel/NoTeam").gameObject;
        GuildDinnerQuestion = rootTransform.Find("ChatRoom/Bg/Bottom/Panel/GuildDinnerQuestion/Question").gameObject;
        QuestionLabel = rootTransform.Find("ChatRoom/Bg/Bottom/Panel/GuildDinnerQuestion/Question/Label").GetComponent<UILabel>();
        GuildDinnerAnswer = rootTransform.Find("ChatRoom/Bg/Bottom/Panel/GuildDinnerQuestion/Answer").gameObject;
        AnswerLabel = rootTransform.Find("ChatRoom/Bg/Bottom/Panel/GuildDinnerQuestion/Answer/Label").GetComponent<UILabel>();

        //set sound Btn event
        AudioBtn = rootTransform.Find("ChatRoom/Bg/Bottom/InputContainer/NormalInput/AudioBtn").gameObject;
        // The voice button needs press, release and drag events separately: press starts
        // recording, an upward drag cancels it, and release ends or discards it.
        UIEventTrigger trigger = AudioBtn.AddComponent<UIEventTrigger>();
        
        EventDelegate.Add(trigger.onPress, AudioTouchBtnOnPress);
        EventDelegate.Add(trigger.onRelease, AudioBtnRelease);
        EventDelegate.Add(trigger.onDragStart, OnDragStart);
        EventDelegate.Add(trigger.onDragEnd, OnDragEnd);
        EventDelegate.Add(trigger.onDrag, OnDrag);

        ChatMissionPanel = this.CheckAndAddComp<ChatMissionTipUILogic>(rootTransform.Find("Center/ChatMissionPanel").gameObject);
        SpeechPanel = rootTransform.Find("Center/Speech").gameObject;
        StartSpeech = rootTransform.Find("Center/Speech/Start").gameObject;
        EndSpeech = rootTransform.Find("Center/Speech/End").gameObject;
        CancleSpeech = rootTransform.Find("Center/Speech/Cancle").gameObject;
        WaitReadSpeech = rootTransform.Find("Center/Speech/WaitRead").gameObject;
        // The tweens are taken by their component order on ChatRoom: index 0 shows the window, 1
        // closes it, 2 raises it and 3 lowers it back.
        TweenPosition[] tempTweens = rootTransform.Find("ChatRoom").GetComponents<TweenPosition>();
        TweenShowUI = tempTweens[0];
        TweenCloseUI = tempTweens[1];
        // CloseChatUI runs only when the close tween finishes, so isUIOpen stays true while the
        // window slides out.
        TweenCloseUI.AddOnFinished(CloseChatUI);

        TweenUp = tempTweens[2];
        TweenReset = tempTweens[3];

        GuildRedPoint = rootTransform.Find("ChatRoom/Bg/Btns/GuildBtn/RedPoint").gameObject;
        ShoutRedPoint = rootTransform.Find("ChatRoom/Bg/Btns/ShoutBtn/RedPoint").gameObject;
        TeamRedPoint = rootTransform.Find("ChatRoom/Bg/Btns/TeamBtn/RedPoint").gameObject;
        GoToPositionBtn = rootTransform.Find("ChatRoom/Bg/Bottom/PositionBtn").gameObject;
        GoToBtn = rootTransform.Find("ChatRoom/Bg/Bottom/PositionBtn/PositionBtn").gameObject;

        mUrlDataList = new List<Shark.GC_DispatchEventList.UrlData>();

        m_IsPosRight = false;

        // These assignments repeat the field initialisers, so InitAttr leaves the same starting
        // state each time it runs.
        WIDTH = 186;
        RIGHTPOSX = 93;
        EMOTIONLENGTH = 2;
        MSGMAXLENGTH = 50;
        mInputStr = "";

        m_IsDragScrollView = false;
        m_ScrollViewOffset = 0f;

        m_IsPressSoundBtn = false;
        ChatStep = 0;

        TouchDelay = 40f;

        TouchPositionY = 0f;
        SpeechOutTime = 5f;
        IsDragSoundBtn = false;
        MaxSpeechDuration = 10;

        SoundChannal = 0;

        BaseVector = new Vector4(0, 0, 0, 0);
        ScrollViewPos = new Vector3(0, 0, 0);

        // The emotion panel gets a reference back to this window through Init so it can work with
        // the current input.
        EmotionPanel = this.CheckAndAddComp<ChatEmotionPanel>(rootTransform.Find("Bottom/EmotionUI").gameObject, true);
        EmotionPanel.Init(this);
    }

    private void InitButton()
    {
        // Buttons 0 to 8 are the channel tabs. Their clicks go through OnChannalChildBtnClick,
        // which uses the clicked object's parent. Buttons 9 to 16 each map to one handler, so the
        // AttributeList order must match these indices.
        AttributeList tAL = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 9; i++)
        {
            UIEventListener.Get(tAL.m_lstUIButton[i].gameObject).onClick = OnChannalChildBtnClick;
        }

        EventDelegate.Add(tAL.m_lstUIButton[9].onClick, OnLockChatBtnClick);
        EventDelegate.Add(tAL.m_lstUIButton[10].onClick, OnUnReadMsgBtnClick);
        EventDelegate.Add(tAL.m_lstUIButton[11].onClick, OnCloseChatUIBtnOnClick);
        EventDelegate.Add(tAL.m_lstUIButton[12].onClick, OnEnterGuildBtnClick);
        EventDelegate.Add(tAL.m_lstUIButton[13].onClick, OnJoinTeamBtnCllick);
        EventDelegate.Add(tAL.m_lstUIButton[14].onClick, OnSendMsgBtnClick);
        EventDelegate.Add(tAL.m_lstUIButton[15].onClick, PositionBtnOnClick);
        EventDelegate.Add(tAL.m_lstUIButton[16].onClick, onEmotionBtnClick);
    }

    private void Start()
    {
        // OnUIAdapt must run before any method that shrinks the scroll view, because it captures
        // BaseVector and ScrollViewPos, which ResetScrollView needs.
        OnUIAdapt();
        SetSpeechState(SpeechState.Invalid);
        IsDragSoundBtn = false;

        ScrollView.onDragStarted = OnScrollViewDragStart;
        ScrollView.onDragFinished = OnScrollViewDragFinished;

        // Both inputs report keyboard height changes here, so the whole window tweens up while
        // typing and back down afterward.
        NormalInput.OnSetHeight = OnSetHeight;
        NormalInput.OnResetHeight = OnResetHeight;
        ShoutInput.OnSetHeight = OnSetHeight;
        ShoutInput.OnResetHeight = OnResetHeight;
        InputWindow = NormalInput;
        InputLabel = NormalInputLabel;

        if (NospeakingNote != null)
        {
            var tweenBg = NospeakingNote.GetComponent<UILabel>();

            if (tweenBg != null)
            {
                tweenBg.text = StrDictionary.GetClientDictionaryString("#{2213}");
            }
        }

        // Opens on the world channel. ChangeChannel inside this call picks the list view and loads
        // the first page.
        OnChannelBtnClick(WorldBtn);
    }

    void OnEnable()
    {
        // Refreshes the shout item count once at once, then again on each RefreshShoutItemNum
        // event.
        UpdateShoutItemNum();

        CEventManager.Instance.RegisterEvent(EEventType.RefreshShoutItemNum, UpdateShoutItemNum);
        CEventManager.Instance.RegisterEvent<long, string>(EEventType.ReceiveTooltipEquip, OnEquipTipsDisplay);
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.ReceiveTooltipItem, OnItemTipsDisplay);
        CEventManager.Instance.RegisterEvent(EEventType.ReceiveTooltipItemHoutai, SetSpeechStateInvalid);
        CEventManager.Instance.RegisterEvent(EEventType.JoinGuildEvent, OnJoinGuild);
        CEventManager.Instance.RegisterEvent(EEventType.ReceiveGuildDinner, OnRefreshGuildDinnerQuestion);
        CEventManager.Instance.RegisterEvent<string>(EEventType.RecvAnswerGuildDinner, AnswerGuildDinnerQuestion);
        CEventManager.Instance.RegisterEvent(EEventType.TeamChange, OnTeamChange);
        CEventManager.Instance.RegisterEvent<EChannalType>(EEventType.OpenChatWindow, OnOpenChatWindow);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OpenChatPanel, OpenMissionPanel);
        CEventManager.Instance.RegisterEvent(EEventType.ReRefreshRedPoint, ResetRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ReceiveCleanChatMsg, OnCleanChat);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateUserName, UpdateLevelLabel);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshShoutItemNum, UpdateShoutItemNum);
        CEventManager.Instance.UnRegisterEvent<long, string>(EEventType.ReceiveTooltipEquip, OnEquipTipsDisplay);
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.ReceiveTooltipItem, OnItemTipsDisplay);
        CEventManager.Instance.UnRegisterEvent(EEventType.ReceiveTooltipItemHoutai, SetSpeechStateInvalid);
        CEventManager.Instance.UnRegisterEvent(EEventType.JoinGuildEvent, OnJoinGuild);
        CEventManager.Instance.UnRegisterEvent(EEventType.ReceiveGuildDinner, OnRefreshGuildDinnerQuestion);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.RecvAnswerGuildDinner, AnswerGuildDinnerQuestion);
        CEventManager.Instance.UnRegisterEvent(EEventType.TeamChange, OnTeamChange);
        CEventManager.Instance.UnRegisterEvent<EChannalType>(EEventType.OpenChatWindow, OnOpenChatWindow);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OpenChatPanel, OpenMissionPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ReRefreshRedPoint, ResetRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ReceiveCleanChatMsg, OnCleanChat);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateUserName, UpdateLevelLabel);
    }

    //update
    public override void Update()
    {
        // Nothing updates during loading or while the window is closed. The unread count, list
        // contents, guild-dinner countdown, voice playback and speech timeouts are all frozen
        // until the window is shown again.
        if (LoadingWindow.IsLoading)
        {
            return;

        }

        if (!isUIOpen)
        {
            return;
        }

        // UpdateScrollView runs before UpdateChatMessage so that a drag which locks the chat this
        // frame also stops this frame's cache pull.
        UpdateScrollView();
        UpdateChatMessage();
        UpdateUnreadMsg();
        ChangeInputLabelPos();
        UpdateGuildDinnerQuestion();

        if (Time.time >= FixedTime)
        {
            FixedUpdate();

            FixedTime = Time.time + 0.1f;//FixedUpdate 10hz  
        }
    }

    /// <summary>
    /// Runs at about 10 Hz from Update rather than Unity's physics step, so it also stops when the
    /// window is closed or loading.
    /// </summary>
    void FixedUpdate()
    {
        UpdateAutoPlaySound();
        UpdateSpeechState();
    }
    
    public void OnChannalChildBtnClick(GameObject go)
    {
        // The listener sits on a child of the tab, and the tab's own name (for example "WorldBtn")
        // is what OnChannelBtnClick matches, so the parent is used.
        go = go.transform.parent.gameObject;
        OnChannelBtnClick(go);
    }

    /// <summary>
    /// Selects the channel from the button's name. It resets the input, the extra panels and the
    /// scroll view first, then applies any channel-specific panel or input mode. A name with no
    /// match leaves the channel unchanged but still highlights that button.
    /// </summary>
    public void OnChannelBtnClick(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        SetCanInput(true);
        SetShoutInput(false);
        NoGuildPanel.SetActive(false);
        GuildDinnerQuestion.SetActive(false);
        GuildDinnerAnswer.SetActive(false);
        NoTeamPanel.SetActive(false);
        // The scroll region is restored before the guild or team branches shrink it again, so the
        // shrinking never builds up across tab clicks.
        ResetScrollView();

        if (go.name == "WorldBtn")
        {
            ChangeChannel(EChannalType.EChannalType_World);
        }
        else if (go.name == "ShoutBtn")
        {
            ChangeChannel(EChannalType.EChannalType_Great);
            SetShoutInput(true);
        }
        else if (go.name == "GuildBtn")
        {
            // In a guild, the dinner question bar may take space. Without one, the no-guild panel
            // shows and the scroll region shrinks to make room for it.
            if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
            {
                SetGuildDinnerQuestionLabel();
            }
            else
            {
                NoGuildPanel.SetActive(true);
                OnNoPanelActive();
            }

            ChangeChannel(EChannalType.EChannalType_Faction);
        }
        else if (go.name == "CurrentBtn")
        {
            ChangeChannel(EChannalType.EChannalType_Current);
        }
        else if (go.name == "TeamBtn")
        {
            // A negative TeamId means the player has no team; the no-team panel then shows and the
            // scroll region shrinks.
            NoTeamPanel.SetActive(GameManager.gameManager.TeamManager.TeamId < 0);
            if (GameManager.gameManager.TeamManager.TeamId < 0)
            {
                OnNoPanelActive();
            }

            ChangeChannel(EChannalType.EChannalType_Team);
        }
        else if (go.name == "FormTeamBtn")
        {
            ChangeChannel(EChannalType.EChannalType_TeamNeed);
            // The team-finding, buddy and system channels are read-only, so the input container is
            // swapped for the no-speaking note.
            SetCanInput(false);
        } 
        else if (go.name == "PersonBtn")
        {
            ChangeChannel(EChannalType.EChannalType_Buddy);
            SetCanInput(false);
        }
        else if (go.name == "SystemBtn")
        {
            ChangeChannel(EChannalType.EChannalType_SystemNotice);
            SetCanInput(false);
        }
        else if (go.name == "KuaFuBtn")
        {
            ChangeChannel(EChannalType.EChannalType_CrossBattle);
        }

        ResetBtnColor(go);

        // The send-position button is shown only for the current, team and guild channels.
        if (CurrentChannel == EChannalType.EChannalType_Current || 
            CurrentChannel == EChannalType.EChannalType_Team ||
            CurrentChannel == EChannalType.EChannalType_Faction)
        {
            GoToPositionBtn.SetActive(true);
        }
        else
        {
            GoToPositionBtn.SetActive(false);
        }
        AudioBtn.gameObject.SetActive(CurrentChannel != EChannalType.EChannalType_CrossBattle); // 跨服不开放声音

        // Fired so ResetRedPoint hides the dot of the channel just opened and recomputes the
        // others.
        CEventManager.Instance.FireEvent(EEventType.ReRefreshRedPoint);
    }

    public void OnShowChatUIBtnOnClick()
    {
        if (isUIOpen)
        {
            return;
        }

        // Rewinding before playing makes the slide-in start from its first frame even if an
        // earlier tween stopped partway.
        TweenShowUI.ResetToBeginning();
        TweenShowUI.PlayForward();

        isUIOpen = true;
        SetSpeechState(SpeechState.Invalid);
        // Passing false tells listeners the window is open. CloseChatUI sends true when it closes.
        CEventManager.Instance.FireEvent<bool>(EEventType.RefreshChatEntry, false);


  
        // Reloads the first page, because messages that arrived while closed may not have been
        // shown.
        ResetChatMessage();
    }

    public void OnCloseChatUIBtnOnClick()
    {
        if (!isUIOpen)
        {
            return;
        }

        TweenCloseUI.ResetToBeginning();
        TweenCloseUI.PlayForward();

        // Any recording in progress is dropped when closing, though isUIOpen is cleared only when
        // the close tween ends.
        SetSpeechState(SpeechState.Invalid);
    }

    public void OnLockChatBtnClick()
    {
        SetLockChat(!isLockChat);
    }

    public void OnUnReadMsgBtnClick()
    {
        SetLockChat(false);
    }

    /// <summary>
    /// Opens guild UI. It shows the function's locked tip if the guild function bit is not set in
    /// the player's FunctionOpen bytes. A GuildId of -1 opens the guild list UI; otherwise it
    /// requests the player's own guild data.
    /// </summary>
    public void OnEnterGuildBtnClick()
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
        {
            return;
        }

        byte[] tFunction = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        int AttributeIndex = (int)FunctionOpen.FUNCTION_TYPE.FUNCTION_TYPE_GUILD;
        if (BitOperator.GetBitFlag(tFunction, AttributeIndex) == false)
        {
            Tab_FunctionBase tData = DataInstance<Tab_FunctionBase>.Instance.GetDataById(AttributeIndex);
            if (tData == null)
            {
                return;
            }
            MessageTipManager.ShowTips(tData.LockedTipsID);
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.GuildId == -1)
        {
            UIManager.ShowUI(98, GameManager.gameManager.GuildManager.GetAllGuildDataMsg);
            return;
        }

        GameManager.gameManager.GuildManager.GetCurGuildDataMsg(GameManager.gameManager.PlayerDataPool.GuildId);
    }

    public void OnJoinTeamBtnCllick()
    {
        UIManager.ShowUI(125, TeamRootUILogic.ShowPlatformUI);
    }

    /// <summary>
    /// Exactly one tab ends up highlighted: every tab is cleared first, then the given one is set.
    /// </summary>
    private void ResetBtnColor(GameObject go)
    {
        SetHighLight(WorldBtn, false);
        SetHighLight(ShoutBtn, false);
        SetHighLight(GuildBtn, false);
        SetHighLight(CurrentBtn, false);
        SetHighLight(TeamBtn, false);
        SetHighLight(FormTeamBtn, false);
        SetHighLight(SystemBtn, false);
        SetHighLight(PersonBtn, false);
        SetHighLight(KuaFuBtn, false);

        SetHighLight(go, true);
    }

    /// <summary>
    /// Each tab must have children named "highLight" and "normal"; they are toggled as a pair.
    /// </summary>
    private void SetHighLight(GameObject go, bool active)
    {
        go.transform.Find("highLight").gameObject.SetActive(active);
        go.transform.Find("normal").gameObject.SetActive(!active);
    }

    /// <summary>
    /// Returns early when the channel is unchanged. Callers that need a reload, such as
    /// OnOpenChatWindow and OnCleanChat, set CurrentChannel to 0 first to get past this check.
    /// </summary>
    public void ChangeChannel(EChannalType channel)
    {
        if (CurrentChannel == channel)
        {
            return;
        }

        CurrentChannel = channel;
        SoundChannal = channel;

        // Both list views are hidden before the chosen one is shown, so only one is visible at a
        // time.
        NormalListView.rootObj.SetActive(false);
        SystemListView.rootObj.SetActive(false);

        if (channel == EChannalType.EChannalType_SystemNotice || channel == EChannalType.EChannalType_Buddy)
        {
            ListView = SystemListView;
        }
        else
        {
            ListView = NormalListView;
        }

        ListView.rootObj.SetActive(true);

        ResetChatMessage();
        // Switching channels always unlocks, so the new channel's messages start flowing at once.
        SetLockChat(false);
    }

    /// <summary>
    /// Pulls newly cached messages for the current channel. It does nothing while locked or when
    /// the cache is empty. It rebuilds the view from the first page only when UpdateChatCache
    /// reports that it moved something.
    /// </summary>
    public void UpdateChatMessage()
    {
        if (isLockChat)
        {
            return;
        }

        if (ChatManager.GetCacheChatInfoCount(CurrentChannel) <= 0)
        {
            return;
        }

        if (!ChatManager.UpdateChatCache(CurrentChannel))
        {
            return;
        }

        ResetChatMessage();
    }

    public void UpdateUnreadMsg()
    {
        // The cache count is taken as the unread count; SetTotalUnreadCount decides whether the
        // notice shows.
        int unRead = ChatManager.GetCacheChatInfoCount(CurrentChannel);
        SetTotalUnreadCount(unRead);
    }

    /// <summary>
    /// While the user drags, loads an older page once they drag past the end. It then compares the
    /// panel's constraint offset with the clip offset from the drag start, locking the chat when
    /// the user scrolls away from the newest messages and unlocking when they come back.
    /// </summary>
    public void UpdateScrollView()
    {
        if (!m_IsDragScrollView)
        {
            return;
        }

        if (IsDragToBottom())
        {
            AddChatMessage();
        }

        Vector3 constraint = ScrollView.panel.CalculateConstrainOffset(ScrollView.bounds.min, ScrollView.bounds.max);
        if (CanUnLockChatMessage(constraint))
        {
            if (isLockChat)
            {
                OnLockChatBtnClick();
            }
        }
        else if (CanLockChatMessage(constraint))
        {
            if (!isLockChat)
            {
                OnLockChatBtnClick();
            }
        }
    }

    /// <summary>
    /// With FRONT insertion, unlock when the content is pulled past its bound (constraint.y &lt; 0)
    /// and the clip offset has dropped below its drag-start value. BACK insertion uses the mirrored
    /// signs.
    /// </summary>
    private bool CanUnLockChatMessage(Vector3 constraint)
    {
        bool result = false;

        if (ListView != null && ListView.Insert == ChatListView.InsertPosition.BACK)
        {
            if (constraint.y > 0 && m_ScrollViewOffset < ScrollView.panel.clipOffset.y)
            {
                result = true;
            }
        }
        else if (constraint.y < 0 && m_ScrollViewOffset > ScrollView.panel.clipOffset.y)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// With FRONT insertion, lock when constraint.y is positive, or zero with the clip offset above
    /// its drag-start value. BACK insertion mirrors this. UpdateScrollView tests unlock first, so
    /// when both hold, unlock wins.
    /// </summary>
    private bool CanLockChatMessage(Vector3 constraint)
    {
        bool result = false;

        if (ListView != null && ListView.Insert == ChatListView.InsertPosition.BACK)
        {
            if (constraint.y < 0
                || ((constraint.y == 0) && (m_ScrollViewOffset > ScrollView.panel.clipOffset.y)))
            {
                result = true;
            }
        }
        else if (constraint.y > 0
                || ((constraint.y == 0) && (m_ScrollViewOffset < ScrollView.panel.clipOffset.y)))
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// True only when the panel is pulled past its bound and the channel holds more messages than
    /// the loaded pages cover. With ChatStep 0 and 25 messages, 25 &gt; 20, so another page can
    /// load; with 20 messages it cannot.
    /// </summary>
    private bool IsDragToBottom()
    {
        bool isDragToBottom = true;

        if (ScrollView.panel.CalculateConstrainOffset(ScrollView.bounds.min, ScrollView.bounds.max).y <= 0)
        {
            isDragToBottom = false;
        }

        if (ChatManager.GetChatInfoCount(CurrentChannel) <= (ChatStep + 1) * 20)
        {
            isDragToBottom = false;
        }

        return isDragToBottom;
    }

    /// <summary>
    /// Rebuilds the view from page 0. ResetView runs even when the page is empty, so switching to
    /// an empty channel still clears the old messages. Max comes from ChatManager and Min differs
    /// between the two list views.
    /// </summary>
    private void ResetChatMessage()
    {
        ChatStep = 0;
        List<ChatInfo> tInfoList = ChatManager.GetChatInfoListByStep(CurrentChannel, ChatStep);
        int Max = ChatManager.GetChatInfoMaxCount(CurrentChannel);
        int Min = (ListView != SystemListView ? 20 : 30);
        ListView.ResetView(Max, Min);

        if (tInfoList == null || tInfoList.Count <= 0)
        {
            return;
        }

        ListView.AddList(tInfoList);
        // Repositions only after items are added, so the pivot choice in ResetPosition uses the
        // real content height.
        ResetPosition();
    }

    /// <summary>
    /// Loads the next older page. If ChatManager returns nothing, the step is rolled back so a
    /// later drag asks for the same page again.
    /// </summary>
    private void AddChatMessage()
    {
        ChatStep++;
        List<ChatInfo> tInfoList = ChatManager.GetChatInfoListByStep(CurrentChannel, ChatStep);
        if (tInfoList == null || tInfoList.Count <= 0)
        {
            ChatStep--;
            return;
        }

        // |value - 1| turns 0 into 1 and 1 into 0. Given those underlying values, older pages go
        // to the end opposite to where new messages are inserted.
        ListView.AddStepList(tInfoList, (ChatListView.InsertPosition)(Mathf.Abs((int)ListView.Insert - 1)));
    }

    /// <summary>
    /// Sends the typed message. ChackMsgLength checks the length and turns emotion names into ids
    /// in newStr. StripSymbols removes NGUI markup, and ResetUrlStartPositon moves the link
    /// positions to match the stripped text. The message then goes out with the links and is echoed
    /// locally.
    /// </summary>
    public void OnSendMsgBtnClick()
    {
        //判断是否可以发送，消息合法
        if (objMainPlayer == null)
        {
            return;
        }

        if (!ChatManager.CanSendChatMessage(CurrentChannel))
        {
            return;
        }


        if (InputWindow == null || String.IsNullOrEmpty(InputWindow.value))
        {
            return;
        }

        string chatMsg = InputWindow.value;
        string newStr = chatMsg;
        // newStr starts as a copy of chatMsg and comes back with each recognised "[:name]"
        // replaced by "[:id]". chatMsg itself is kept for the local echo.
        if (!ChackMsgLength(chatMsg, ref newStr))
        {
            MessageTipManager.ShowTips(2220);
            return;
        }

        string strMsg = NGUIText.StripSymbols(newStr);

        ResetUrlStartPositon(strMsg, newStr);

        // In the guild channel, every message is also checked as an answer to the current dinner
        // question.
        if (CurrentChannel == EChannalType.EChannalType_Faction)
        {
            AnswerGuildDinnerQuestion(strMsg);
        }

        //组装消息
        Shark.GC_DispatchEventList.CG_ChatSendMsg tSendMsg = new Shark.GC_DispatchEventList.CG_ChatSendMsg();
        tSendMsg.Message = strMsg;
        tSendMsg.MsgType = (int)CurrentChannel;
        tSendMsg.UrlData.AddRange(mUrlDataList);

        //发送消息  
        Shark.NetworkSystem.Instance.SendMessage(tSendMsg);

        //自己发送信息创建
        ChatInfo tChatInfo = ChatTool.AllocChat();
        // The local copy is built from the stripped original text, not newStr, so it keeps the
        // emotion names as typed. It is marked with true as sent by the player.
        tChatInfo.Init(CurrentChannel,
                        NGUIText.StripSymbols(chatMsg),
                        tSendMsg.UrlData,
                        (long)objMainPlayer.ServerID,
                        objMainPlayer.BaseAttr.RoleName,
                        GameManager.gameManager.PlayerDataPool.VipLvl,
                        objMainPlayer.MenPai,
                        objMainPlayer.BaseAttr.Level,
                        true);


        ChatManager.AddSendHistoryMessage(tChatInfo);
        // Links are cleared together with the input text so no stale link carries into the next
        // message.
        mUrlDataList.Clear();
        InputWindow.value = string.Empty;
    }

    /// <summary>
    /// Sends the player's current scene and position as a clickable link. It is refused when the
    /// channel cannot send, while flying where landing is not possible, in a prison scene, during
    /// the VIP cooldown, or in blocked scene types or ids. The message carries no text of its own
    /// beyond the dictionary string.
    /// </summary>
    public void PositionBtnOnClick()
    {
        if (!ChatManager.CanSendChatMessage(CurrentChannel))
        {
            return;
        }


        Games.LogicObj.Obj_MainPlayer tMP = Singleton<ObjManager>.Instance.MainPlayer;
        if (tMP == null)
        {
            return;
        }

        if (tMP.IsFlying && !tMP.IsCanLand || ixlavo.hotfix.Utils.IsPrisonScene())
        {
            MessageTipManager.ShowTips(1121);
            return;
        }

        int nTipsId = 70000;
        Tab_VIPLimit tData = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)EVIPFunction.EVIPFunction_ChatLink);
        if (tData != null)
        {
            // The VIP level indexes VIPList, and the value found is used as the cooldown id. The
            // cooldown is in milliseconds, and integer division makes 2500 ms into 2 s (blocked)
            // and 900 ms into 0 s (allowed).
            nTipsId = tData.VIPList[GameManager.gameManager.PlayerDataPool.VipLvl];

            int SecLeftTime = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(nTipsId) / 1000;

            if (SecLeftTime > 0)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1122}", SecLeftTime));
                return;
            }
        }

        Tab_SceneClass tTabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        if (tTabScene == null)
        {
            return;
        }
        if (tTabScene.Type == 2 
            || tTabScene.SceneID == 97
            || tTabScene.SceneID == 100
            || tTabScene.SceneID == 101
            || tTabScene.SceneID == 116
            )
        {
            MessageTipManager.ShowTips(1125);
            return;
        }


        // The instance id shown to players is one-based: instance 0 is shown as the scene name
        // followed by 1.
        string strMsg = StrDictionary.GetClientDictionaryString("#{1123}", tTabScene.Name + (GameManager.gameManager.PlayerDataPool.CurSceneInstId + 1));

        mUrlDataList.Clear();
        Shark.GC_DispatchEventList.UrlData tUrlData = new Shark.GC_DispatchEventList.UrlData();
        tUrlData.ShowStr = StrDictionary.GetClientDictionaryString("#{1124}", tTabScene.Name + (GameManager.gameManager.PlayerDataPool.CurSceneInstId + 1));
        // The link starts at fixed index 4 of the message text. The four Params are the scene
        // class id, the instance id, and the player's x and z positions as strings.
        tUrlData.StartPos = 4;
        tUrlData.UrlType = (int)EChatUrlType.EChatUrlType_ScenePoint;
        tUrlData.Params.Add(GameManager.gameManager.PlayerDataPool.CurSceneClassId.ToString());
        tUrlData.Params.Add(GameManager.gameManager.PlayerDataPool.CurSceneInstId.ToString());
        tUrlData.Params.Add(tMP.ObjTransform.position.x.ToString());
        tUrlData.Params.Add(tMP.ObjTransform.position.z.ToString());
        mUrlDataList.Add(tUrlData);

        Shark.GC_DispatchEventList.CG_ChatSendMsg tSendMsg = new Shark.GC_DispatchEventList.CG_ChatSendMsg();
        tSendMsg.Message = strMsg;
        tSendMsg.MsgType = (int)CurrentChannel;
        tSendMsg.UrlData.AddRange(mUrlDataList);

        //发送消息  
        Shark.NetworkSystem.Instance.SendMessage(tSendMsg);

        //自己发送信息创建
        ChatInfo tChatInfo = ChatTool.AllocChat();
        // The local echo has empty text and shows only the link.
        tChatInfo.Init(CurrentChannel,
                        string.Empty,
                        tSendMsg.UrlData,
                        (long)objMainPlayer.ServerID,
                        objMainPlayer.BaseAttr.RoleName,
                        GameManager.gameManager.PlayerDataPool.VipLvl,
                        objMainPlayer.MenPai,
                        objMainPlayer.BaseAttr.Level,
                        true);

        ChatManager.AddSendHistoryMessage(tChatInfo);
        mUrlDataList.Clear();
    }

    /// <summary>
    /// Opens the emotion panel once and lifts the window by the top edge of its background (height
    /// plus local y). These are already UI units, so no screen conversion is done.
    /// </summary>
    public void onEmotionBtnClick()
    {
        if (EmotionPanel == null)
        {
            return;
        }

        if (EmotionPanel.rootObj.activeSelf == true)
        {
            return;
        }

        EmotionPanel.rootObj.SetActive(true);

        float height = EmotionPanel.EmotionBg.height + EmotionPanel.EmotionBg.transform.localPosition.y;
        SetChatHeight(height,false);
    }

    /// <summary>
    /// Keeps mUrlDataList aligned with manual edits. Pure appends keep every link. An empty box
    /// drops them all. Otherwise each link is dropped if it was cut or altered, or shifted left if
    /// the edit happened before it. Example: old "ab[Sword]" with StartPos 2 becomes "b[Sword]";
    /// the prefixes "b[" and "ab" differ, so StartPos becomes 2 - (9 - 8) = 1.
    /// </summary>
    public void OnInputFieldChange()
    {
        string tInputStr = InputWindow.value;
        if(InputWindow.value.Contains("\n"))
        {
            // Newlines are removed from the box. The rest of this call still works on tInputStr,
            // which was read before the removal.
            InputWindow.value = InputWindow.value.Replace("\n", "");
        }

        if (tInputStr.Equals (mInputStr) )
        {
            return;
        }

        // When the new text contains the old text, nothing existing was removed (for example, text
        // was typed at the end), so all links are kept.
        if(tInputStr.Contains(mInputStr))
        {
            mInputStr = tInputStr;
            return;
        }
        if(string.IsNullOrEmpty(tInputStr))
        {
            mInputStr = tInputStr;
            mUrlDataList.Clear();
            return;
        }
        for(int i = 0; i<mUrlDataList.Count; i++)
        {
            Shark.GC_DispatchEventList.UrlData nUrlData = mUrlDataList[i];
   
            // The text is now shorter than the link's start, so the link cannot still be there.
            if(tInputStr.Length<nUrlData.StartPos)
            {
                mUrlDataList.RemoveAt(i);
                i--;
                continue;
            }
            // Same prefix up to the link means the edit was at or after the link, so the link text
            // must still match at StartPos exactly or it is dropped.
            if(tInputStr.Substring(0, nUrlData.StartPos).Equals(mInputStr.Substring(0,nUrlData.StartPos) ))
            {
                if ( nUrlData.StartPos + nUrlData.ShowStr.Length > tInputStr.Length)
                {
                    mUrlDataList.RemoveAt(i);
                    i--;
                    continue;
                }
                if(!tInputStr.Substring(nUrlData.StartPos, nUrlData.ShowStr.Length).Equals(nUrlData.ShowStr))
                {
                    mUrlDataList.RemoveAt(i);
                    i--;
                    continue;
                }
            }
            else
            {
                // The edit happened before the link, so it moves by the change in length. This
                // assumes the edit removed text, since an insertion with the old text intact
                // returned earlier.
                nUrlData.StartPos -= (mInputStr.Length - tInputStr.Length);
            }
        }

        mInputStr = tInputStr;

    }

    private void OnScrollViewDragStart()
    {
        m_IsDragScrollView = true;
        // Records the clip offset at drag start as the reference for the lock and unlock tests.
        m_ScrollViewOffset = ScrollView.panel.clipOffset.y;
    }

    private void OnScrollViewDragFinished()
    {
        m_IsDragScrollView = false;
    }

    /// <summary>
    /// While unlocked, the notice is hidden whatever the count. While locked, a positive count
    /// shows it with that number; a zero count leaves it as it was.
    /// </summary>
    private void SetTotalUnreadCount(int count)
    {
        if (ChatUnreadNotice == null)
        {
            return;
        }
        if (ChatUnreadLabel == null)
        {
            return;
        }
        if (count > 0)
        {
            ChatUnreadNotice.SetActive(true);
            ChatUnreadLabel.text = StrDictionary.GetClientDictionaryString("#{2219}", count);
        }

        if (!isLockChat)
        {
            ChatUnreadNotice.SetActive(false);
        }
    }

    /// <summary>
    /// Called by the close tween when it finishes. It clears isUIOpen, which stops Update, and
    /// tells listeners with true that the window is closed.
    /// </summary>
    public void CloseChatUI()
    {
        isUIOpen = false;

        CEventManager.Instance.FireEvent<bool>(EEventType.RefreshChatEntry, true);
    }

    /// <summary>
    /// The two lock icons are kept opposite to each other, and only the one matching the state is
    /// shown.
    /// </summary>
    private void SetLockChat(bool nLock)
    {
        isLockChat = nLock;
        LockOpenBtn.SetActive(isLockChat);
        LockOffBtn.SetActive(!isLockChat);
    }

    /// <summary>
    /// Switches the pivot only when the label width crosses WIDTH, so ChangePos runs once per
    /// crossing rather than every frame.
    /// </summary>
    void ChangeInputLabelPos()
    {
        if (m_IsPosRight == false)
        {
            if (InputLabel.width >= WIDTH)
            {
                m_IsPosRight = true;
                ChangePos(m_IsPosRight);
            }
        }
        else
        {
            if (InputLabel.width < WIDTH)
            {
                m_IsPosRight = false;
                ChangePos(m_IsPosRight);
            }
        }
    }

    void ChangePos(bool right)
    {
        if (right == true)
        {
            InputLabel.pivot = UIWidget.Pivot.Right;
            InputLabel.transform.localPosition = new Vector3(RIGHTPOSX, 0, 0);
        }
        else
        {
            InputLabel.pivot = UIWidget.Pivot.Left;
            InputLabel.transform.localPosition = new Vector3(-RIGHTPOSX, 0, 0);
        }
    }

    /// <summary>
    /// Returns false when the message would be too long, counting each valid "[:name]" emotion as
    /// EMOTIONLENGTH characters, and rewrites newStr to use emotion ids. It first collects every
    /// "[:" start, then pairs them with "]" from right to left, checking each name against
    /// Tab_ChatExpression. Example: "hi[:smile]" with a match gives tShowStr "hi" and 2 + 2*1 = 4,
    /// which is within 50.
    /// </summary>
    bool ChackMsgLength(string msg,ref string newStr)
    {
        bool tResult = true;
        int Num = 0;

        Stack<int> ListPos = new Stack<int>();

        Dictionary<int, Tab_ChatExpression> tEmotionDic = DataInstance<Tab_ChatExpression>.Instance.GetData();

        string tShowStr = msg;
        string tSubStr = msg;
        string tSubStr2 = msg;
        int EmotionPosOfNewStr = 0;

        // Each "[:" index is pushed as an index into the full message, so the last one found is on
        // top of the stack and is paired first.
        while (tSubStr.Contains("[:"))
        {
            int tPos = tSubStr.IndexOf("[:");
            EmotionPosOfNewStr += tPos;
            ListPos.Push(EmotionPosOfNewStr);
            tSubStr = tSubStr.Substring(tPos + 2);
            EmotionPosOfNewStr += 2;
        }

        // Pairs the rightmost remaining "]" with the latest "[:". Working right to left means
        // removing a match from tShowStr never moves the indices of earlier "[:" marks.
        while (tSubStr2.Contains("]") && ListPos.Count > 0)
        {
            int nRightPos = tSubStr2.LastIndexOf("]");
            int nLeftPos = ListPos.Peek();
            // A "]" that comes before the "[:" or directly after it leaves no room for a name, so
            // that "[:" is dropped and the next earlier one is tried.
            if (nRightPos < nLeftPos + 3)
            {
                ListPos.Pop();
            }
            else
            {
                // With "[:" at 2 and "]" at 9, the name is Substring(4, 5), for example "smile",
                // and nStr is the whole "[:smile]".
                string nNameStr = tSubStr2.Substring(nLeftPos + 2, nRightPos - nLeftPos - 2);
                string nStr = tSubStr2.Substring(nLeftPos, nRightPos - nLeftPos + 1);
                bool tSearch = false;
                int nIndex = -1;
                foreach (int nKey in tEmotionDic.Keys)
                {
                    if (nNameStr.Equals(tEmotionDic[nKey].Name))
                    {
                        tSearch = true;
                        nIndex = nKey;
                        break;
                    }
                }
                if (tSearch)
                {
                    tShowStr = tShowStr.Remove(nLeftPos, nRightPos - nLeftPos + 1);

                    int nPos = -1;
                    while (true)
                    {
                        // Replaces every copy of this tag in newStr. Each replacement shifts the
                        // links after it by the change in length, so their StartPos still points
                        // at the right text.
                        nPos = newStr.IndexOf(nStr);
                        if (nPos < 0)
                        {
                            break;
                        }
                        int tOldLength = newStr.Length;
                        newStr = newStr.Remove(nPos, nStr.Length);
                        newStr = newStr.Insert(nPos, "[:" + nIndex.ToString() + "]");

                        ChatTool.ResetUrlDataStartPosition(mUrlDataList, 0, nPos, (newStr.Length - tOldLength));
                    }

                    // Cutting tSubStr2 at this "]" makes the next LastIndexOf find the next "]" to
                    // the left.
                    tSubStr2 = tSubStr2.Remove(nRightPos);
                    ListPos.Pop();
                    Num++;
                }
                else
                {
                    // For an unknown name, only the "]" is used up. The same "[:" stays on the
                    // stack to pair with an earlier "]".
                    tSubStr2 = tSubStr2.Remove(nRightPos);
                    continue;
                }
            }
        }

        if (tShowStr.Length + EMOTIONLENGTH * Num > MSGMAXLENGTH)
        {
            tResult = false;
        }

        return tResult;
    }

    /// <summary>
    /// After StripSymbols, nStr is nOldStr with some characters removed. It walks both strings; at
    /// each mismatch it deletes the extra character from nOldStr and moves every later link left by
    /// one. Example: old "x[b]y" against new "xy" removes '[', 'b' and ']' at index 1, so a link at
    /// 4 ends at 1.
    /// </summary>
    private void ResetUrlStartPositon(string nStr, string nOldStr)
    {
        for (int i = 0; i < nStr.Length; i++)
        {
            if (!nStr[i].Equals(nOldStr[i]))
            {
                nOldStr = nOldStr.Remove(i, 1);
                for (int j = 0; j < mUrlDataList.Count; j++)
                {
                    if (i < mUrlDataList[j].StartPos)
                    {
                        mUrlDataList[j].StartPos--;
                    }
                }

                // Compares the same index again, because the next character of nOldStr may also be
                // one that was stripped.
                i--;
            }
        }
    }

    /// <summary>
    /// Content taller than the visible clip height is anchored at the bottom so the newest end
    /// shows; shorter content is anchored at the top.
    /// </summary>
    private void ResetPosition()
    {
        if (ListView.GetHeight() >= ScrollView.panel.baseClipRegion.w)
        {
            ScrollView.contentPivot = UIWidget.Pivot.Bottom;
        }
        else
        {
            ScrollView.contentPivot = UIWidget.Pivot.Top;
        }

        ScrollView.ResetPosition();
    }

    /// <summary>
    /// Shows how many of the Great channel's required item the backpack holds, and hides the number
    /// when there are none.
    /// </summary>
    private void UpdateShoutItemNum()
    {
        Tab_ChatLimit tabChat = DataInstance<Tab_ChatLimit>.Instance.GetDataById((int)EChannalType.EChannalType_Great);
        if (tabChat == null)
        {
            return;
        }

        int i = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabChat.ItemLimit);
        if (i > 0)
        {
            ShoutItemNum.gameObject.SetActive(true);
            ShoutItemNum.text = i.ToString();
        }
        else
        {
            ShoutItemNum.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The input container and the no-speaking note are kept opposite to each other.
    /// </summary>
    private void SetCanInput(bool isCanSend)
    {
        if (NospeakingNote != null)
        {
            NospeakingNote.SetActive(!isCanSend);
        }

        if (InputContainer != null)
        {
            InputContainer.SetActive(isCanSend);
        }
    }

    /// <summary>
    /// Swaps between the shout and normal input and copies the current text into the one being
    /// shown, so typed text is kept. The old label is set back to left pivot before InputLabel
    /// moves, then the current right or left state is applied to the new label.
    /// </summary>
    private void SetShoutInput(bool isShout)
    {
        if (ShoutInput != null)
        {
            ShoutInput.gameObject.SetActive(isShout);
        }
        if (NormalInput != null)
        {
            NormalInput.gameObject.SetActive(!isShout);
        }

        if (isShout)
        {
            if (InputWindow != null)
            {
                (ShoutInput as UIInput).value = InputWindow.value;
            }

            InputWindow = ShoutInput;
            ChangePos(false);

            InputLabel = ShoutInputLabel;
            ChangePos(m_IsPosRight);
        }
        else
        {
            if (InputWindow != null)
            {
                (NormalInput as UIInput).value = InputWindow.value;
            }

            InputWindow = NormalInput;
            ChangePos(false);

            InputLabel = NormalInputLabel;
            ChangePos(m_IsPosRight);
        }
    }

    /// <summary>
    /// Returns the live link list itself, so changes made by the caller affect what the next send
    /// uses.
    /// </summary>
    public List<Shark.GC_DispatchEventList.UrlData> GetUrlDataDic()
    {
        return mUrlDataList;
    }

    /// <summary>
    /// Opens the world channel and appends an equipment link to the input. A new link is added
    /// while fewer than three exist. Once there are three, the third is replaced in place: its old
    /// text is cut out of the input and the new text is inserted at its start.
    /// </summary>
    private void OnEquipTipsDisplay(long lGuid, string strName)
    {
        OnChannelBtnClick(WorldBtn);
        OnShowChatUIBtnOnClick();

        if (!ChatTool.CanAddUrlData(mUrlDataList,strName, (int)EChatUrlType.EChatUrlType_Equip, lGuid.ToString()))
        {
            return;
        }

        Shark.GC_DispatchEventList.UrlData tData = null;
        if (mUrlDataList.Count >= 3)
        {
            tData = mUrlDataList[3 - 1];
        }
        if (tData == null)
        {
            tData = ChatTool.CreateUrlData(strName, InputWindow.value.Length, EChatUrlType.EChatUrlType_Equip, lGuid.ToString());

            mUrlDataList.Add(tData);
            InputWindow.value += tData.ShowStr;
        }
        else
        {
            string tStr = InputWindow.value;
            tStr = tStr.Remove(tData.StartPos, tData.ShowStr.Length);
            tData = ChatTool.ResetUrlData(tData, strName, InputWindow.value.Length, EChatUrlType.EChatUrlType_Equip, lGuid.ToString());
            tStr = tStr.Insert(tData.StartPos, tData.ShowStr);
            InputWindow.value = tStr;
        }
    }

    /// <summary>
    /// Works like OnEquipTipsDisplay but for items. Token-class items get the token link type; all
    /// others get the None type.
    /// </summary>
    private void OnItemTipsDisplay(int nItemId, string strName)
    {
        OnChannelBtnClick(WorldBtn);
        OnShowChatUIBtnOnClick();
        var urlType = EChatUrlType.EChatUrlType_None;
        if(ItemTool.GetItemClass(nItemId) == EItemClass.EItemClass_Token)
        {
            urlType = EChatUrlType.EChatUrlType_Token;
        }
        if (!ChatTool.CanAddUrlData(mUrlDataList, strName, (int)urlType, nItemId.ToString()))
        {
            return;
        }

        Shark.GC_DispatchEventList.UrlData tData = null;
        if (mUrlDataList.Count >= 3)
        {
            tData = mUrlDataList[3 - 1];
        }
        if (tData == null)
        {
            tData = ChatTool.CreateUrlData(strName, InputWindow.value.Length, urlType, nItemId.ToString());

            mUrlDataList.Add(tData);
            InputWindow.value += tData.ShowStr;
        }
        else
        {
            string tStr = InputWindow.value;
            tStr = tStr.Remove(tData.StartPos, tData.ShowStr.Length);
            tData = ChatTool.ResetUrlData(tData, strName, InputWindow.value.Length, urlType, nItemId.ToString());
            tStr = tStr.Insert(tData.StartPos, tData.ShowStr);
            InputWindow.value = tStr;
        }
    }

    public void SetAudioChannal(EChannalType channal)
    {
        SoundChannal = channal;
    }
    /// <summary>
    /// A null touch means the press came from this window's own button. AudioBtnOnPress then uses
    /// CurrentChannel and the current touch.
    /// </summary>
    public void AudioTouchBtnOnPress()
    {
        AudioBtnOnPress(null);
    }

    /// <summary>
    /// Starts a recording. It is rejected in another world, while WaitRead is still pending, with
    /// no main player, or when the channel cannot send. Otherwise it pauses background music and
    /// effects, enters Start, and records the touch y as the cancel baseline.
    /// </summary>
    public void AudioBtnOnPress(UICamera.MouseOrTouch touch)
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
        {
            return;
        }

        EChannalType tChannal = CurrentChannel;
        // A caller that passes its own touch records on SoundChannal rather than the visible
        // channel.
        if (touch != null) { tChannal = SoundChannal; }
        if (touch == null) { touch = UICamera.currentTouch; }

        if (m_SpeechState == SpeechState.WaitRead)
        {
            return;
        }

        if (objMainPlayer == null)
        {
            return;
        }

       // Clears any leftover state and flags before the checks below, so a rejected press leaves
       // no half-started recording.
       SetSpeechStateInvalid();

        //chat condition check
        if (!ChatManager.CanSendChatMessage(tChannal))
        {
            return;
        }

        GameManager.gameManager.SoundManager.BGMPause();
        GameManager.gameManager.SoundManager.SoundEffectPause();

        m_IsPressSoundBtn = true;
        SetSpeechState(SpeechState.Start);
        ChatManager.BeginSpeech(tChannal);

        TouchPositionY = touch.pos.y;

        Shark.Tab_ChatLimit tData = Shark.DataInstance<Shark.Tab_ChatLimit>.Instance.GetDataById((int)tChannal);
        if (tData != null)
        {
            MaxSpeechDuration = tData.MaxSpeechDuration;
        }
    }

    /// <summary>
    /// Resumes audio on every release, even when no recording started. Then a cancelled recording
    /// is discarded, and any other one is handed to ChatManager.EndSpeech and waits in WaitRead; a
    /// failed end resets the state and shows a tip.
    /// </summary>
    public void AudioBtnRelease()
    {
        GameManager.gameManager.SoundManager.BGMGoesOn();
        GameManager.gameManager.SoundManager.SoundEffectGosOn();

        if (!m_IsPressSoundBtn)
        {
            return;
        }
        if (m_SpeechState == SpeechState.Invalid || m_SpeechState == SpeechState.WaitRead)
        {
            return;
        }

        m_IsPressSoundBtn = false;

        if (m_SpeechState == SpeechState.Cancle)
        {
            ChatManager.CancleSpeech();
            SetSpeechStateInvalid();
            MessageTipManager.ShowTips(2221);
            return;
        }

        if (!ChatManager.EndSpeech())
        {
            SetSpeechStateInvalid();
            MessageTipManager.ShowTips(2212);
            return;
        }

        // WaitStartTime marks when WaitRead began; UpdateSpeechState cancels the recording once
        // SpeechOutTime has passed since then.
        ChatManager.WaitStartTime = Time.time;
        SetSpeechState(SpeechState.WaitRead);
    }

    /// <summary>
    /// Start becomes End after one second of recording. End releases the button by itself after
    /// MaxSpeechDuration. WaitRead is cancelled after SpeechOutTime. Cancle only ends when the user
    /// releases.
    /// </summary>
    void UpdateSpeechState()
    {
        if (m_SpeechState == SpeechState.Invalid)
        {
            return;
        }
        if (m_SpeechState == SpeechState.Start && ChatManager.GetSpeechTime() > 1) //1 second
        {
            SetSpeechState(SpeechState.End);
        }

        if (m_SpeechState == SpeechState.End && ChatManager.GetSpeechTime() > MaxSpeechDuration)
        {
            AudioBtnRelease();
        }

        if (m_SpeechState == SpeechState.WaitRead && Time.time - ChatManager.WaitStartTime > SpeechOutTime)
        {
            SetSpeechStateInvalid();
            ChatManager.CancleSpeech();
        }
    }

    /// <summary>
    /// Plays the next queued voice clip, but only when nothing is downloading or playing. A guid of
    /// 0 means the queue is empty.
    /// </summary>
    public void UpdateAutoPlaySound()
    {
        if (ChatManager.IsDownSoundData)
        {
            return;
        }
        if (ChatManager.IsPlayingSound())
        {
            return;
        }
        ulong guid = ChatManager.PeekSoundQueue();
        if (guid <= 0)
        {
            return;
        }
        PlaySound(guid);
    }

    /// <summary>
    /// SoundItemPlay is fired only when playback actually started, so listeners can mark that item
    /// as playing.
    /// </summary>
    public void PlaySound(ulong guid)
    {
        if (ChatManager.playPcmAudioWithData(guid))
        {
            CEventManager.Instance.FireEvent<ulong>(EEventType.SoundItemPlay, guid);
        }
    }

    public void OnDragStart()
    {

        IsDragSoundBtn = true;
        TouchPositionY = UICamera.currentTouch.pos.y;
    }

    /// <summary>
    /// Tracks the lowest y during the drag. A later rise of more than TouchDelay above it cancels.
    /// Example: press at 100, drag down to 80, then up to 121, which is above 80 + 40, so the
    /// recording switches to Cancle.
    /// </summary>
    public void OnDrag()
    {
        if (!IsDragSoundBtn)
        {
            return;
        }

        if (m_SpeechState == SpeechState.Invalid || m_SpeechState == SpeechState.WaitRead)
        {
            return;
        }
        if (m_SpeechState == SpeechState.Cancle)
        {
            return;
        }
        if (TouchPositionY > UICamera.currentTouch.pos.y)
        {
            TouchPositionY = UICamera.currentTouch.pos.y;
        }
        if (UICamera.currentTouch.pos.y > TouchPositionY + TouchDelay)
        {
            SetSpeechState(SpeechState.Cancle);
        }
    }

    public void OnDragEnd()
    {
        IsDragSoundBtn = false;
    }

    /// <summary>
    /// Resets the state and both flags together, so a stray drag or release after this is ignored.
    /// </summary>
    public void SetSpeechStateInvalid()
    {
        SetSpeechState(SpeechState.Invalid);
        IsDragSoundBtn = false;
        m_IsPressSoundBtn = false;
    }

    /// <summary>
    /// Does nothing when the state is unchanged. Otherwise it hides all four indicators and shows
    /// the one for the new state; Invalid hides the whole speech panel instead.
    /// </summary>
    private void SetSpeechState(SpeechState state)
    {
        if (m_SpeechState == state)
        {
            return;
        }
        m_SpeechState = state;

        SpeechPanel.SetActive(true);

        StartSpeech.SetActive(false);
        EndSpeech.SetActive(false);
        CancleSpeech.SetActive(false);
        WaitReadSpeech.SetActive(false);

        switch (state)
        {
            case SpeechState.Start:
                StartSpeech.SetActive(true);
                break;
            case SpeechState.End:
                EndSpeech.SetActive(true);
                break;
            case SpeechState.Cancle:
                CancleSpeech.SetActive(true);
                break;
            case SpeechState.WaitRead:
                WaitReadSpeech.SetActive(true);
                break;
            case SpeechState.Invalid:
                SpeechPanel.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Refreshes the guild tab after a guild change. The no-guild panel is updated only while the
    /// guild channel is shown; then either its shrunken layout or the dinner-question layout is
    /// applied over a freshly restored scroll view.
    /// </summary>
    private void OnJoinGuild()
    {

        if (CurrentChannel == EChannalType.EChannalType_Faction)
        {
            NoGuildPanel.SetActive(GameManager.gameManager.PlayerDataPool.GuildId < 0);
        }

        ResetScrollView();

        if (NoGuildPanel.activeSelf)
        {
            OnNoPanelActive();
        }
        else
        {
            SetGuildDinnerQuestionLabel();
        }

        ResetPosition();
    }

    /// <summary>
    /// Works like OnJoinGuild for teams: a negative TeamId shows the no-team panel and shrinks the
    /// scroll view.
    /// </summary>
    private void OnTeamChange()
    {
        if (CurrentChannel == EChannalType.EChannalType_Team)
        {
            NoTeamPanel.SetActive(GameManager.gameManager.TeamManager.TeamId < 0);
        }

        ResetScrollView();

        if (NoTeamPanel.activeSelf)
        {
            OnNoPanelActive();
        }

        ResetPosition();
    }

    /// <summary>
    /// Closes every popup, shows the window and selects the tab for the given channel.
    /// CurrentChannel is set to 0 first so ChangeChannel reloads even if that channel is already
    /// current. A type with no case leaves channelBtn null, and OnChannelBtnClick then returns at
    /// once.
    /// </summary>
    private void OnOpenChatWindow(EChannalType type)
    {
        UIManager.Instance().CloseAllPopUI();

        GameObject channelBtn = null;
        switch (type)
        {
            case EChannalType.EChannalType_World:
                channelBtn = WorldBtn;
                break;

            case EChannalType.EChannalType_Great:
                channelBtn = ShoutBtn;
                break;

            case EChannalType.EChannalType_Faction:
                channelBtn = GuildBtn;
                break;

            case EChannalType.EChannalType_Current:
                channelBtn = CurrentBtn;
                break;

            case EChannalType.EChannalType_Team:
                channelBtn = TeamBtn;
                break;

            case EChannalType.EChannalType_TeamNeed:
                channelBtn = FormTeamBtn;
                break;

            case EChannalType.EChannalType_SystemNotice:
                channelBtn = SystemBtn;
                break;

            case EChannalType.EChannalType_Buddy:
                channelBtn = PersonBtn;
                break;
             case EChannalType.EChannalType_CrossBattle:
                channelBtn = KuaFuBtn;
                break;
        }

        CurrentChannel = 0;
        OnShowChatUIBtnOnClick();
        OnChannelBtnClick(channelBtn);
    }

    public void OpenMissionPanel(int nMissionId)
    {
        if (ChatMissionPanel != null)
        {
            ChatMissionPanel.ShowChatMissionPanel(nMissionId);
        }
    }

    /// <summary>
    /// With bCharge, height is in screen pixels and is converted to UIRoot units. For example, 300
    /// px on a 1920-pixel-high screen with activeHeight 720 becomes 112.5. The tween starts from
    /// the current position, so it can interrupt a tween that is still running.
    /// </summary>
    public void SetChatHeight(float height, bool bCharge = true)
    {
        if (bCharge)
        {
            UIRoot MainUIRoot = UIRoot.list[0];
            height = height * MainUIRoot.activeHeight / Screen.height;
        }

        Vector3 vTo = rootTransform.localPosition;
        vTo.y = height;
        TweenUp.to = vTo;
        TweenUp.from = rootTransform.localPosition;
        TweenUp.ResetToBeginning();
        TweenUp.PlayForward();
    }

    /// <summary>
    /// Tweens the window's y back to 0 from wherever it is now, undoing SetChatHeight.
    /// </summary>
    public void ResetChatHeight()
    {
        Vector3 vTo = rootTransform.localPosition;
        vTo.y = 0;
        TweenReset.to = vTo;
        TweenReset.from = rootTransform.localPosition;
        TweenReset.ResetToBeginning();
        TweenReset.PlayForward();
    }

    public void OnSetHeight(GameObject go, float height)
    {
        SetChatHeight(height);
    }

    public void OnResetHeight(GameObject go)
    {
        ResetChatHeight();
    }

    /// <summary>
    /// Captures the scroll panel's base clip region and local position for later restores. It
    /// places both no-panels 2 units below the top edge of the clip region, in world space.
    /// </summary>
    public void OnUIAdapt()
    {
        BaseVector = ScrollView.panel.baseClipRegion;
        ScrollViewPos = ScrollView.transform.localPosition;

        Vector3 NoPanelPos = ScrollView.transform.TransformPoint(new Vector3(0, BaseVector.w / 2 - 2, 0));
        NoTeamPanel.transform.position = NoPanelPos;
        NoGuildPanel.transform.position = NoPanelPos;
    }

    /// <summary>
    /// Refreshes the dinner question countdown each frame while the question bar is shown.
    /// GuildDinnerQuestionTime is read as DateTime ticks, and the server time in milliseconds is
    /// converted to ticks for the subtraction. The label shows the seconds left, or the expired
    /// text once none remain.
    /// </summary>
    public void UpdateGuildDinnerQuestion()
    {
        if (GuildDinnerQuestion.activeSelf && GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionTime > 0)
        {
            TimeSpan left = new DateTime(GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionTime)
                - new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            int index = GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionId;
            Tab_MissionPuzzle tData = DataInstance<Tab_MissionPuzzle>.Instance.GetDataById(index);
            if (tData != null)
            {
                if ((int)left.TotalSeconds > 0)
                {
                    QuestionLabel.text = "[1c2832]"
                                            + tData.PuzzleID
                                            + "\n"
                                            + StrDictionary.GetClientDictionaryString("#{10270}", "[00c200]" + (int)left.TotalSeconds + "[-]")
                                            + "[-]";
                }
                else
                {
                    QuestionLabel.text = "[1c2832]"
                                            + tData.PuzzleID
                                            + "\n"
                                            + StrDictionary.GetClientDictionaryString("#{10269}")
                                            + "[-]";
                }
            }
        }
    }

    /// <summary>
    /// Resets the scroll region and hides both dinner bars. On the guild channel, the bars are
    /// shown again from the new data.
    /// </summary>
    private void OnRefreshGuildDinnerQuestion()
    {
        if (BaseVector != new Vector4(0, 0, 0, 0))
        {
            ScrollView.panel.baseClipRegion = BaseVector;
        }

        GuildDinnerQuestion.SetActive(false);
        GuildDinnerAnswer.SetActive(false);

        if (CurrentChannel == EChannalType.EChannalType_Faction)
        {
            if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
            {
                SetGuildDinnerQuestionLabel();
            }

            ChangeChannel(EChannalType.EChannalType_Faction);
        }
    }

    //回答烤肉有奖题目
    public void AnswerGuildDinnerQuestion(string msg)
    {
        // An answer is sent only while the player is in a guild, a question is active and fewer
        // than three right answers have been recorded. The message must appear in the question's
        // RightList, and only the question id is sent.
        long guildId = GameManager.gameManager.PlayerDataPool.GuildId;
        int index = GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionId;
        string playerName = GameManager.gameManager.PlayerDataPool.GuildDinnerAnswerPlayerName;
        int rightNum = GameManager.gameManager.PlayerDataPool.GuildDinnerAnswerPlayerNum;
        if (guildId > 0 && index > 0 && rightNum < 3)
        {
            Tab_MissionPuzzle tData = DataInstance<Tab_MissionPuzzle>.Instance.GetDataById(index);
            if (tData != null)
            {
                if (tData.RightList.Contains(msg))
                {
                    Shark.GC_DispatchEventList.CG_AnswerGuildDinnerQuestion send = new Shark.GC_DispatchEventList.CG_AnswerGuildDinnerQuestion();
                    send.QuestionId = index;

                    Shark.NetworkSystem.Instance.SendMessage(send);
                }
            }
        }
    }

    /// <summary>
    /// Shows the dinner question bar above the chat. The clip height shrinks by the bar height and
    /// the centre drops by half of it, so the top edge moves down. Example: y 0, height 400, bar 60
    /// gives y -30, height 340. The answer bar then raises the bottom edge the same way. Callers
    /// must restore BaseVector first or the shrinking builds up.
    /// </summary>
    public void SetGuildDinnerQuestionLabel()
    {
        int index = GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionId;
        Tab_MissionPuzzle tData = DataInstance<Tab_MissionPuzzle>.Instance.GetDataById(index);
        if (tData != null)
        {
            // This local copy hides the BaseVector field; it holds the current region, not the one
            // captured by OnUIAdapt.
            Vector4 BaseVector = ScrollView.panel.baseClipRegion;
            ScrollView.panel.baseClipRegion = new Vector4(BaseVector.x, BaseVector.y - (GuildDinnerQuestion.GetComponent<UISprite>().height / 2), BaseVector.z, BaseVector.w - GuildDinnerQuestion.GetComponent<UISprite>().height);
            GuildDinnerQuestion.SetActive(true);
            GuildDinnerQuestion.transform.localPosition = new Vector3(GuildDinnerQuestion.transform.localPosition.x, BaseVector.w, GuildDinnerQuestion.transform.localPosition.z);

            if (GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionTime > 0)
            {
                TimeSpan left = new DateTime(GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionTime)
                    - new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);

                QuestionLabel.text = "[1c2832]"
                                    + tData.PuzzleID
                                    + "\n"
                                    + StrDictionary.GetClientDictionaryString("#{10270}", "[00c200]" + (int)left.TotalSeconds + "[-]")
                                    + "[-]";
            }
            else
            {
                QuestionLabel.text = "[1c2832]"
                                    + tData.PuzzleID
                                    + "\n"
                                    + StrDictionary.GetClientDictionaryString("#{10269}")
                                    + "[-]";
            }

            string playerName = GameManager.gameManager.PlayerDataPool.GuildDinnerAnswerPlayerName;
            if (playerName != null)
            {
                BaseVector = ScrollView.panel.baseClipRegion;
                ScrollView.panel.baseClipRegion = new Vector4(BaseVector.x, BaseVector.y + (GuildDinnerAnswer.GetComponent<UISprite>().height / 2), BaseVector.z, BaseVector.w - GuildDinnerAnswer.GetComponent<UISprite>().height);
                GuildDinnerAnswer.SetActive(true);
                AnswerLabel.text = StrDictionary.GetClientDictionaryString("#{10263}", playerName);
            }
        }
    }

    /// <summary>
    /// Each tab's red dot is hidden while that tab is open. Otherwise the guild and shout dots show
    /// when their cache has messages. The team dot shows only when a cached entry has a positive
    /// Guid and a non-empty name.
    /// </summary>
    public void ResetRedPoint()
    {
        //公会
        if (CurrentChannel == EChannalType.EChannalType_Faction)
        {
            GuildRedPoint.SetActive(false);
        }
        else
        {
            GuildRedPoint.SetActive(ChatManager.GetCacheChatInfoCount(EChannalType.EChannalType_Faction) > 0);
        }

        //队伍
        if (CurrentChannel == EChannalType.EChannalType_Team)
        {
            TeamRedPoint.SetActive(false);
        }
        else
        {
            bool isShow = false;
            List<ChatInfo> unreadLst = ChatManager.GetChatInfoCacheLst(EChannalType.EChannalType_Team);
            if (unreadLst != null)
            {
                for (int i = 0; i < unreadLst.Count; i++)
                {
                    ChatInfo tInfo = unreadLst[i];
                    if (tInfo.Guid > 0 && !String.IsNullOrEmpty(tInfo.Name))
                    {
                        isShow = true;
                        break;
                    }
                }
            }
            TeamRedPoint.SetActive(isShow);
        }

        //大喇叭
        if (CurrentChannel == EChannalType.EChannalType_Great)
        {
            ShoutRedPoint.SetActive(false);
        }
        else
        {
            ShoutRedPoint.SetActive(ChatManager.GetCacheChatInfoCount(EChannalType.EChannalType_Great) > 0);
        }
    }

    /// <summary>
    /// Reloads the current channel when the chat is cleaned. The system, buddy and team-finding
    /// channels are skipped. CurrentChannel is set to 0 so ChangeChannel does not return early.
    /// </summary>
    private void OnCleanChat()
    {
        if (CurrentChannel == EChannalType.EChannalType_SystemNotice
            || CurrentChannel == EChannalType.EChannalType_Buddy
            || CurrentChannel == EChannalType.EChannalType_TeamNeed)
        {
            return;
        }

        EChannalType tCur = CurrentChannel;
        CurrentChannel = 0;
        ChangeChannel(tCur);
    }

    /// <summary>
    /// Restores the clip offset, clip region and position captured by OnUIAdapt. It is skipped
    /// until OnUIAdapt has stored a non-zero region.
    /// </summary>
    void ResetScrollView()
    {
        if (BaseVector != new Vector4(0, 0, 0, 0))
        {
            ScrollView.panel.clipOffset = Vector2.zero;
            ScrollView.panel.baseClipRegion = BaseVector;
            ScrollView.transform.localPosition = ScrollViewPos;
        }
    }

    /// <summary>
    /// Cuts 70 from the clip height and moves the view down 35, which keeps the bottom edge and
    /// lowers the top by 70 to make room for a no-guild or no-team panel.
    /// </summary>
    void OnNoPanelActive()
    {
        Vector4 tVector = BaseVector - new Vector4(0, 0, 0, 70);
        ScrollView.panel.baseClipRegion = tVector;
        Vector3 tPos = ScrollViewPos - new Vector3(0, 35, 0);
        ScrollView.transform.localPosition = tPos;
    }
    /// <summary>
    /// Runs on the user-name update event and shows the go-to button once the player's level is 90
    /// or higher. It never hides the button again.
    /// </summary>
    void UpdateLevelLabel()
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 90 && !GoToBtn.activeSelf)
        {
            GoToBtn.SetActive(true);
        }
    }
} //end class 
