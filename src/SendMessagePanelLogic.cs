/*
 * Runs a one-to-one friend chat panel: text messages with emotion tags and URL data, plus
 * hold-to-talk voice messages. Awake binds widgets by index from the AttributeList and subscribes
 * open/close events. Those events register or drop the chat-list and friend-binding handlers only
 * when the name passed matches this panel. A bound FriendItem is cached as a guid, name, menpai
 * and level. The send, clear and add-friend actions all use that cache, with CacheGuid -1 meaning
 * no target. Voice input runs as a small state machine. Press and release handlers change the
 * state, drag handlers can switch it to cancel, and FixedUpdate advances it on elapsed speech
 * time.
 */
using Games.LogicObj;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SendMessagePanelLogic : ComponentBase
{
    private GameObject m_SpeakBtn;
    private GameObject m_RelationObj;
    private GameObject m_WarmmingObj;
    private GameObject m_AddFriendBtn;

    private UILabel m_FriendType;
    private UILabel m_FriendRelationValue;
    private UIInput m_ChatMessage;

    private GameObject m_ChatTable;
    private ChatListView m_ListView;
    private UIScrollView m_ChatScrollView;
    public ChatEmotionForFriend EmotionPanel;

    //语音功能
    private GameObject SpeechPanel;
    private GameObject StartSpeech;
    private GameObject EndSpeech;
    private GameObject CancleSpeech;
    private GameObject WaitReadSpeech;
    /// <summary>
    /// Upward drag distance, in UICamera touch position units, past the lowest point reached that
    /// switches a recording to Cancle.
    /// </summary>
    private float TouchDelay = 40f;
    /// <summary>
    /// Seconds, as reported by GetSpeechTime, after which WaitRead falls back to Invalid and
    /// another recording may start.
    /// </summary>
    private float SpeechOutTime = 3f;
    /// <summary>
    /// Seconds before a recording in the End state is released automatically. AudioBtnOnPress
    /// replaces it with the Tab_ChatLimit value for the person channel when that row exists.
    /// </summary>
    private float MaxSpeechDuration = 10f;
    private bool m_IsPressSoundBtn = false;
    /// <summary>
    /// The voice states. Start is the first second of a recording, End is recording beyond one
    /// second, Cancle means the drag-up release will discard the recording, and WaitRead means sent
    /// and blocking new recordings. Invalid means idle, with the speech panel hidden.
    /// </summary>
    private enum SpeechState
    {
        Invalid = 0,
        Start,
        End,
        Cancle,
        WaitRead
    }
    private TweenPosition m_TweenPosition;
    /// <summary>
    /// URL entries attached to the message being typed. Their StartPos values are shifted as
    /// emotion tags are rewritten and symbols stripped. The list is cleared after each send.
    /// </summary>
    private List<GC_DispatchEventList.UrlData> mUrlDataList;
    /// <summary>
    /// Every ChatInfo this panel has sent, also handed to ChatManager's send history.
    /// </summary>
    private List<ChatInfo> mChatInfoList;
    private const int WIDTH = 194;
    private const int RIGHTPOSX = 97;
    private const int EMOTIONLENGTH = 2;
    /// <summary>
    /// Maximum message length. Each recognised emotion tag counts as EMOTIONLENGTH characters
    /// instead of its written length.
    /// </summary>
    private const int MSGMAXLENGTH = 50;
    private int ChatStep = 0;

    public List<GC_DispatchEventList.UrlData> GetUrlDataDic()
    { return mUrlDataList; }

    public List<ChatInfo> GetSendedChatList()
    { return mChatInfoList; }

    public UIInput mChatMessage
    {
        get { return m_ChatMessage; }
    }

    [HideInInspector]
    public FriendItem m_FriendItem;

    /// <summary>
    /// Guid of the friend currently bound, -1 when none. MessageBtnOnClick and ClearChatBtnOnClick
    /// return early while it is -1.
    /// </summary>
    [HideInInspector]
    public Int64 CacheGuid = -1;

    [HideInInspector]
    public string CacheName = string.Empty;

    [HideInInspector]
    public int CacheMenPai = 0;

    [HideInInspector]
    public int CacheLevel = 0;

    /// <summary>
    /// Lowest touch Y seen during the current press or drag. OnDrag cancels when the touch rises
    /// more than TouchDelay above it.
    /// </summary>
    private float TouchPositionY;
    //是否按下说话按钮
    private bool IsDragSoundBtn;
    private SpeechState m_SpeechState = SpeechState.Invalid;

    private Obj_MainPlayer objMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    //-------------------------------Init-------------------------------------
    public override void Awake()
    {
        InitInspector();

        // Calls OnEnable with the panel's own name, so the chat handlers are registered
        // immediately, without waiting for the open event.
        OnEnable(((UnityEngine.Object)rootObj).name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.BAG_OPEN_FRIEND_PANEL, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.BAG_CLOSE_FRIEND_PANEL, OnDisable);
    }

    public override void Dispose()
    {
        // Drops the chat handlers first, then the open/close subscriptions, so no event reaches
        // the cleared fields below.
        OnDisable(((UnityEngine.Object)rootObj).name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.BAG_OPEN_FRIEND_PANEL, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.BAG_CLOSE_FRIEND_PANEL, OnDisable);
        m_SpeakBtn = null;
        m_RelationObj = null;
        m_WarmmingObj = null;
        m_AddFriendBtn = null;
        m_FriendType = null;
        m_FriendRelationValue = null;
        m_ChatMessage = null;
        m_ChatTable = null;
        m_ListView = null;
        m_ChatScrollView = null;
        EmotionPanel = null;
        SpeechPanel = null;
        StartSpeech = null;
        EndSpeech = null;
        CancleSpeech = null;
        WaitReadSpeech = null;
        m_TweenPosition = null;
        AttributeList AttList = rootTransform.GetComponent<AttributeList>();
        for (int i = 0; i < AttList.m_lstUIButton.Count; i++)
        {
            AttList.m_lstUIButton[i].onClick.Clear();
        }
    }

    private void InitInspector()
    {
        mUrlDataList = new List<GC_DispatchEventList.UrlData>();
        mChatInfoList = new List<ChatInfo>();

        AttributeList AttList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> Objs = AttList.m_lstGameObj;
        List<UIButton> Buts = AttList.m_lstUIButton;

        m_SpeakBtn = Objs[0];
        // The speak button gets its own UIEventTrigger for press, release and drag. These
        // delegates are not in m_lstUIButton.
        UIEventTrigger MessageUp = m_SpeakBtn.AddComponent<UIEventTrigger>();
        MessageUp.onPress.Add(new EventDelegate(AudioBtnOnPress));
        MessageUp.onRelease.Add(new EventDelegate(AudioBtnRelease));
        MessageUp.onDragStart.Add(new EventDelegate(OnDragStart));
        MessageUp.onDragEnd.Add(new EventDelegate(OnDragEnd));
        MessageUp.onDrag.Add(new EventDelegate(OnDrag));

        m_RelationObj = Objs[1];
        m_WarmmingObj = Objs[2];
        m_AddFriendBtn = Objs[3];
        m_FriendType = Objs[4].GetComponent<UILabel>();
        m_FriendRelationValue = Objs[5].GetComponent<UILabel>();
        m_ChatMessage = Objs[6].GetComponent<UIInput>();
        // Clearing first leaves OnInputChange as the only change handler on the input.
        m_ChatMessage.onChange.Clear();
        m_ChatMessage.onChange.Add(new EventDelegate(OnInputChange));
        m_ChatTable = Objs[7];
        m_ListView = CheckAndAddComp<ChatListView>(Objs[8].gameObject);
        m_ListView.Init(100, true, ChatListView.MoveDirection.DOWN, 100, 20, 80, ChatListView.InsertPosition.BACK, new UnityEngine.Vector2(0, 6));
        m_ChatScrollView = Objs[9].GetComponent<UIScrollView>();

        SpeechPanel = Objs[11];
        StartSpeech = Objs[12];
        EndSpeech = Objs[13];
        CancleSpeech = Objs[14];
        WaitReadSpeech = Objs[15];

        m_TweenPosition = Objs[16].GetComponent<TweenPosition>();


        Buts[0].onClick.Add(new EventDelegate(MessageBtnOnClick));
        Buts[1].onClick.Add(new EventDelegate(AddFriendBtnOnClick));
        Buts[2].onClick.Add(new EventDelegate(OpenEmotionClick));
        Buts[3].onClick.Add(new EventDelegate(ClearChatBtnOnClick));
    }

    public void OnEnable(string str)
    {
        // Ignores open/close events meant for other panels. Registration happens only for a name
        // that IsEqualObjName accepts.
        if (!IsEqualObjName(str))
        { return; }
        SetSpeechState(SpeechState.Invalid);
        CEventManager.Instance.RegisterEvent(EEventType.BAG_UPDATE_CHAT_LIST, UpdateChatMessage);
        CEventManager.Instance.RegisterEvent<FriendItem, string, string, string>(EEventType.BAG_BIND_OBJ_FRIENDITEM, SetBaseInfoToSendMessagePanel);
    }

    public void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        { return; }
        SetSpeechState(SpeechState.Invalid);
        CEventManager.Instance.UnRegisterEvent(EEventType.BAG_UPDATE_CHAT_LIST, UpdateChatMessage);
        CEventManager.Instance.UnRegisterEvent<FriendItem, string, string, string>(EEventType.BAG_BIND_OBJ_FRIENDITEM, SetBaseInfoToSendMessagePanel);
    }

    void FixedUpdate()
    {
        UpdateSpeechState();
    }

    private void SetBaseInfoToSendMessagePanel(FriendItem vItem, string vType0, string vType1, string vType2)
    {
        // Add shows the warning and add-friend button and hides the relation block. HighIntimacy
        // does the reverse. The toggles run only when both objects are in the opposite state, and
        // any other type changes only the cached fields below.
        switch (vItem.FriendType)
        {
            case (int)FriendTypeEnum.Add:
                m_FriendType.text = vType0;
                if (!m_WarmmingObj.activeSelf && !m_AddFriendBtn.activeSelf)
                {
                    m_RelationObj.SetActive(false);
                    m_WarmmingObj.SetActive(true);
                    m_AddFriendBtn.SetActive(true);
                }
                break;
            case (int)FriendTypeEnum.HighIntimacy:
                // A friend point of 1000 or more selects vType2, and anything lower selects
                // vType1.
                if (vItem.FriendPoint >= 1000)
                {
                    m_FriendType.text = vType2;
                }
                else
                {
                    m_FriendType.text = vType1;
                }
                if (m_WarmmingObj.activeSelf && m_AddFriendBtn.activeSelf)
                {
                    m_RelationObj.SetActive(true);
                    m_WarmmingObj.SetActive(false);
                    m_AddFriendBtn.SetActive(false);
                }
                m_FriendRelationValue.text = vItem.FriendPoint.ToString();
                break;
        }

        m_FriendItem = vItem;
        CacheGuid = vItem.Guid;
        CacheName = m_FriendItem.Name;
        CacheMenPai = m_FriendItem.MenPai;
        CacheLevel = m_FriendItem.Level;
    }

    public void UpdateChatMessage()
    {
        // Rebuilds from scratch: destroys the child widgets and item list, then re-adds the stored
        // chat for CacheGuid. With no friend bound or an empty chat, the table stays empty.
        NGUITools.DestroyChildren(m_ChatTable.transform);
        m_ListView.lstItems.Clear();
        if (m_FriendItem != null)
        {
            var chatlist = GameManager.gameManager.FriendManager.GetChatlistByGuid(CacheGuid);
            if (chatlist != null && chatlist.Count > 0)
            {
                m_ListView.AddList(chatlist);
                // Anchors the content at the bottom once it fills or overflows the clip height,
                // and at the top otherwise, before ResetPosition applies the pivot.
                if (m_ListView.GetHeight() >= m_ChatScrollView.panel.baseClipRegion.w)
                {
                    m_ChatScrollView.contentPivot = UIWidget.Pivot.Bottom;
                }
                else
                {
                    m_ChatScrollView.contentPivot = UIWidget.Pivot.Top;
                }

                m_ChatScrollView.ResetPosition();
            }
        }
    }

    public void HelpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{2725}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{2724}"));
    }

    public void MessageBtnOnClick()
    {
        // Sending is skipped with no bound friend, an empty input, or input equal to dictionary
        // string #{1669159}.
        if (CacheGuid == -1 || string.IsNullOrEmpty(m_ChatMessage.value) || m_ChatMessage.value.Equals(StrDictionary.GetClientDictionaryString("#{1669159}")))
        { return; }

        //检测文字长度
        string value = m_ChatMessage.value;
        string newStr = value;
        // Besides checking length, ChackMsgLength rewrites emotion tags in newStr to "[:id]" form
        // and shifts URL positions to match.
        if (!ChackMsgLength(value, ref newStr))
        {
            MessageTipManager.ShowTips(2220);
            return;
        }

        string chatStr = NGUIText.StripSymbols(newStr);
        // StripSymbols can remove characters, so URL start positions are realigned to the stripped
        // text before sending.
        ResetUrlStartPositon(chatStr, newStr);

        //发送
        GC_DispatchEventList.CG_ChatSendMsg chatSendMsg = new GC_DispatchEventList.CG_ChatSendMsg();
        chatSendMsg.Message = chatStr;
        chatSendMsg.TargetId = CacheGuid;
        chatSendMsg.MsgType = (int)EChannalType.EChannalType_Person;
        // The entries are copied into the message's own list, so the Clear below leaves the sent
        // UrlData intact.
        chatSendMsg.UrlData.AddRange(mUrlDataList);
        Shark.NetworkSystem.Instance.SendMessage(chatSendMsg);

        ChatInfo chatInfo = ChatTool.AllocChat();
        // The local history entry uses the stripped raw input, not the id-rewritten text that was
        // sent.
        chatInfo.Init(EChannalType.EChannalType_Person, NGUIText.StripSymbols(m_ChatMessage.value),
           chatSendMsg.UrlData, objMainPlayer.ServerID, objMainPlayer.BaseAttr.RoleName, GameManager.gameManager.PlayerDataPool.VipLvl,
           objMainPlayer.MenPai, objMainPlayer.BaseAttr.Level, true, false);
        mChatInfoList.Add(chatInfo);
        GameManager.gameManager.ChatManager.AddSendHistoryMessage(chatInfo);

        mUrlDataList.Clear();
        m_ChatMessage.value = string.Empty;
    }

    /// <summary>
    /// Walks both strings together. Wherever they differ, the extra character is dropped from
    /// nOldStr and every URL starting after that index moves back one, then the same index is
    /// compared again. For example, nStr "ab" and nOldStr "a#b" differ at 1: "#" is removed, a URL
    /// at StartPos 2 becomes 1, and index 1 then matches.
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
                    { mUrlDataList[j].StartPos--; }
                }
                i--;
            }
        }
    }

    /// <summary>
    /// Returns false when the message is too long. Tags not found in Tab_ChatExpression are counted
    /// as plain text.
    /// </summary>
    private bool ChackMsgLength(string msg, ref string newStr)
    {
        bool ret = true;

        int emotionNum = 0;
        Stack<int> signSt = new Stack<int>();
        Dictionary<int, Shark.Tab_ChatExpression> emotionDic = Shark.DataInstance<Shark.Tab_ChatExpression>.Instance.GetData();

        //筛选出每一个[:
        string chatStr = msg;
        string tempMsg = msg;
        string tempMsg2 = msg;
        int signTempPos = 0;
        // Pushes the absolute index of each "[:" in msg. For "x[:a]y[:b]" it pushes 1, then 6: the
        // substring search continues after each match, and signTempPos adds the skipped offset
        // plus 2.
        while (true)
        {
            if (!tempMsg.Contains("[:"))
            { break; }
            int curIndex = tempMsg.IndexOf("[:");
            signTempPos += curIndex;
            signSt.Push(signTempPos);
            tempMsg = tempMsg.Substring(curIndex + 2);
            signTempPos += EMOTIONLENGTH;
        }

        //筛选有没有已经退出的表情
        while (true)
        {
            if (!tempMsg2.Contains("]") || signSt.Count == 0)
            { break; }

            int curIndex2 = tempMsg2.LastIndexOf("]");
            int signIndex = signSt.Peek();

            // A "]" fewer than 3 characters after the "[:" (as in "[:]") encloses no name, so that
            // opener is discarded.
            if (curIndex2 - signIndex < (EMOTIONLENGTH + 1))
            {
                signSt.Pop();
            }
            else
            {
                // For the example above, "]" at 9 and "[:" at 6 give the name "b" and the tag
                // "[:b]".
                string emotionName = tempMsg2.Substring(signIndex + 2, curIndex2 - signIndex - 2);
                string emotionTag = tempMsg2.Substring(signIndex, curIndex2 - signIndex + 1);
                bool isFind = false;
                int findId = -1;
                foreach (var item in emotionDic.Keys)
                {
                    if (emotionName.Equals(emotionDic[item].Name))
                    {
                        isFind = true;
                        findId = item;
                        break;
                    }
                }

                if (isFind)
                {
                    chatStr = chatStr.Remove(signIndex, curIndex2 - signIndex + 1);
                    int startIndex = -1;
                    // Replaces every occurrence of the tag in newStr with "[:" + row id + "]". The
                    // length change (new minus old) is passed so URL start positions can follow.
                    while (true)
                    {
                        startIndex = newStr.IndexOf(emotionTag);
                        if (startIndex < 0)
                        { break; }
                        int oldLen = newStr.Length;
                        newStr = newStr.Remove(startIndex, emotionTag.Length);
                        newStr = newStr.Insert(startIndex, "[:" + findId.ToString() + "]");
                        ChatTool.ResetUrlDataStartPosition(mUrlDataList, 0, startIndex, newStr.Length - oldLen);
                    }
                    tempMsg2 = tempMsg2.Remove(curIndex2);
                    signSt.Pop();
                    ++emotionNum;
                }
                else
                {
                    // An unknown name only cuts the string at this "]". The same "[:" then pairs
                    // with the next "]" further left.
                    tempMsg2 = tempMsg2.Remove(curIndex2);
                }
            }
        }

        // For example, 40 characters of text plus 3 emotions count as 40 + 2 × 3 = 46, which
        // passes. 45 characters with 3 emotions count as 51, which fails.
        if (chatStr.Length + EMOTIONLENGTH * emotionNum > MSGMAXLENGTH)
        { ret = false; }

        return ret;
    }
    public void AddFriendBtnOnClick()
    {
        GameManager.gameManager.FriendManager.PreAddOrDelFriend(this.CacheName, this.CacheMenPai, this.CacheLevel, this.CacheGuid, true);
    }

    public void OpenEmotionClick()
    {
        // The tween plays on every click. The panel is activated only when it is assigned and
        // currently inactive.
        m_TweenPosition.PlayForward();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);
        if (EmotionPanel == null)
        { return; }
        if (EmotionPanel.rootObj.activeSelf)
        { return; }
        EmotionPanel.rootObj.SetActive(true);
    }

    public void ClearChatBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        if (CacheGuid == -1)
        { return; }
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{2712}", CacheName), StrDictionary.GetClientDictionaryString("#{1669161}"),
           new MessageBoxLogic.OnOKClick(OkBtnOnClick), new MessageBoxLogic.OnCancelClick(CloseMsgBtnOnClick));
    }

    public void OkBtnOnClick()
    {
        GameManager.gameManager.FriendManager.ClearChatByGuid(CacheGuid);

        UpdateChatMessage();
    }

    public void CloseMsgBtnOnClick()
    {
        MessageBoxLogic.CloseBox();
    }


    public void AudioBtnOnPress()
    { 
        // A recording still in WaitRead blocks new presses until UpdateSpeechState times it out.
        if (m_SpeechState == SpeechState.WaitRead)    //当上一条消息没有阅读时不能发送
        { return; }

        //暂停背景音
        GameManager.gameManager.SoundManager.BGMPause();
        GameManager.gameManager.SoundManager.SoundEffectPause();

        //状态重置
        SetSpeechStateInvalid();

        m_IsPressSoundBtn = true;

        SetSpeechState(SpeechState.Start);
        GameManager.gameManager.ChatManager.BeginSpeech(EChannalType.EChannalType_Person, CacheGuid);
        // The press position becomes the baseline for the drag-up cancel check.
        TouchPositionY = UICamera.currentTouch.pos.y;
        Shark.Tab_ChatLimit con = Shark.DataInstance<Shark.Tab_ChatLimit>.Instance.GetDataById((int)EChannalType.EChannalType_Person);
        if (con != null)
        {
            MaxSpeechDuration = con.MaxSpeechDuration;
        }
    }

    public void AudioBtnRelease()
    {
        //背景音继续
        GameManager.gameManager.SoundManager.BGMGoesOn();
        GameManager.gameManager.SoundManager.SoundEffectGosOn();

        if (!m_IsPressSoundBtn)
        { return; }

        if (m_SpeechState == SpeechState.Invalid || m_SpeechState == SpeechState.WaitRead)
        { return; }

        m_IsPressSoundBtn = false;

        // A Cancle release discards the recording. A failed EndSpeech shows tip 2212 and resets.
        // Only a successful end moves to WaitRead.
        if (m_SpeechState == SpeechState.Cancle)
        {
           
            GameManager.gameManager.ChatManager.CancleSpeech();
            SetSpeechStateInvalid();
            MessageTipManager.ShowTips(2221);
            return;
        }
        else
        {
            if (!GameManager.gameManager.ChatManager.EndSpeech())
            {
                SetSpeechStateInvalid();
                MessageTipManager.ShowTips(2212);
                return;
            }
        }

        SetSpeechState(SpeechState.WaitRead);
    }

    private void UpdateSpeechState()
    {
        if (m_SpeechState == SpeechState.Invalid)
        { return; }

        // The checks run in sequence on one tick. Start becomes End after 1 second. End
        // auto-releases past MaxSpeechDuration, as if the finger were lifted. WaitRead returns to
        // Invalid past SpeechOutTime.
        if (m_SpeechState == SpeechState.Start && GameManager.gameManager.ChatManager.GetSpeechTime() > 1f)
        {
            SetSpeechState(SpeechState.End);
        }

        if (m_SpeechState == SpeechState.End && GameManager.gameManager.ChatManager.GetSpeechTime() > MaxSpeechDuration)
        {
            AudioBtnRelease();
        }

        if (m_SpeechState == SpeechState.WaitRead && GameManager.gameManager.ChatManager.GetSpeechTime() > SpeechOutTime)
        {
            SetSpeechStateInvalid();
        }
    }

    public void OnDragStart()
    {
        IsDragSoundBtn = true;
        TouchPositionY = UICamera.currentTouch.pos.y;
    }

    public void OnDrag()
    {
        if (!IsDragSoundBtn)
        { return; }

        if (m_SpeechState == SpeechState.Invalid || m_SpeechState == SpeechState.WaitRead)
        { return; }

        if (m_SpeechState != SpeechState.Cancle)
        {
            // Tracks the lowest Y reached. For example, starting at y 100 and dropping to 80, a
            // touch at 121 exceeds 80 + 40 and cancels. Once canceled, the state stays Cancle
            // until release.
            if (TouchPositionY > UICamera.currentTouch.pos.y)
            {
                TouchPositionY = UICamera.currentTouch.pos.y;
            }

            if ((UICamera.currentTouch.pos.y) > (TouchPositionY + TouchDelay))
            {
                SetSpeechState(SpeechState.Cancle);
            }
        }
    }

    public void OnDragEnd()
    {
        IsDragSoundBtn = false;
    }

    public void SetSpeechStateInvalid()
    {
        SetSpeechState(SpeechState.Invalid);
        IsDragSoundBtn = false;
        m_IsPressSoundBtn = false;
    }

    private void SetSpeechState(SpeechState state)
    {
        // Setting the current state again does nothing. Otherwise all four children are hidden,
        // and only the child for the new state is shown. Invalid hides the whole panel.
        if (m_SpeechState == state)
        { return; }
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

    public void OnInputChange()
    {
        // Strips line breaks so the input stays a single line.
        if (m_ChatMessage.value.Contains("\n"))
            m_ChatMessage.value = m_ChatMessage.value.Replace("\n", "");
    }
}
