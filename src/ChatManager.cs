/*
 * Stores, routes and gates the client's chat messages. Server messages enter through
 * AddChatMessageToCache, are copied into pooled ChatInfo objects, and are placed in a per-channel
 * pending cache, the main chat strip, the shout queue, or handed to FriendManager. UpdateChatCache
 * later merges a channel's pending cache into its displayed buffer, and GetChatInfoListByStep
 * reads that buffer in pages of STEPCOUNT. Voice messages record their length and channel in the
 * sound container and may join an auto-play list; playPcmAudioWithData either starts native
 * playback or requests the missing data from the server, and IsPlayingSound polls for the end.
 * Send permission comes from GetSendResult and SendChatMessageTips, which use the cooldown timer
 * that CleanUpChatTimer must create first.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatManager
{
    /// <summary>
    /// Per-channel send cooldown timer. It stays null until CleanUpChatTimer creates it, and
    /// GetSendResult, SendChatMessageTips and AddChatMessageToCache (for the player's own messages)
    /// all dereference it.
    /// </summary>
    private Games.Chat.ChatTimer m_ChatLimitTime;
    //播放的语言guid
    private ulong m_PlayingSoundGuid;
    /// <summary>
    /// Set to true while sound data for m_PlayingSoundGuid has been requested from the server. It
    /// is cleared when playback starts, stops or is reset.
    /// </summary>
    private bool m_IsDownSoundData;
    /// <summary>
    /// Every ChatInfo held by the containers below is allocated from this pool. CleanUp
    /// re-initialises it with MaxCacheCount.
    /// </summary>
    private ixlavo.hotfix.ObjectPool<ChatInfo> m_ChatInfoPool = new ixlavo.hotfix.ObjectPool<ChatInfo>();
    /// <summary>
    /// Displayed history per channel. Keys are fixed by the constructor and shared with
    /// m_ChatCache, so both dictionaries cover the same channels.
    /// </summary>
    private Dictionary<EChannalType, ChatContainer> m_ChatBuffer = new Dictionary<EChannalType, ChatContainer>();
    /// <summary>
    /// Per-channel messages that have arrived but are not yet merged into m_ChatBuffer.
    /// UpdateChatCache does the merge.
    /// </summary>
    private Dictionary<EChannalType, ChatContainer> m_ChatCache = new Dictionary<EChannalType, ChatContainer>();
    /// <summary>
    /// Mixed-channel strip of recent messages. CleanUp caps it at 10 entries.
    /// </summary>
    private ChatContainer m_MainChatBuffer = new ChatContainer();
    /// <summary>
    /// FIFO queues filled by the Add...Message and Add...Cache methods and drained by the matching
    /// Get methods.
    /// </summary>
    private ChatContainer m_ShoutChatBuffer = new ChatContainer();
    private ChatContainer m_SystemShoutBuffer = new ChatContainer();
    private ChatContainer m_SystemNoticeBuffer = new ChatContainer();
    /// <summary>
    /// Lines the player has sent successfully. CleanUp caps this buffer at 15.
    /// </summary>
    private ChatContainer m_SendHistoryBuffer = new ChatContainer();
    /// <summary>
    /// Items shown in chat, keyed by guid. AddChatShowEquip clears the whole dictionary once it
    /// holds more than 20 entries.
    /// </summary>
    private Dictionary<ulong, ShowItem> m_dicChatShowEquip = new Dictionary<ulong, ShowItem>();
    /// <summary>
    /// Holds voice data, lengths and channels per guid, and also drives recording.
    /// </summary>
    private ChatSoundContainer m_ChatSoundContain = new ChatSoundContainer();
    /// <summary>
    /// Page size used by GetChatInfoListByStep.
    /// </summary>
    public const int STEPCOUNT = 20;
    /// <summary>
    /// Also the cap on the number of king messages kept per player in UpdateKingMessage.
    /// </summary>
    private const int MaxCacheCount = 20;

	public bool IsPlayerShout = false;
    public bool IsSystemShout = false;

    private List<ulong> m_AutoPlaySoundList = new List<ulong>();  //自动播放的语音列表
    /// <summary>
    /// Both values are -1 when nothing is playing. IsPlayingSound only reports playback when both
    /// are non-negative.
    /// </summary>
    private float m_PlaySoundStartTime = -1;  //语音播放时间
    private float m_PlaySoundDuration = -1;  //语音播放长度
    public float WaitStartTime = -1;

    //国王宣言信息
    private Dictionary<long, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit>> m_KingMessage = new Dictionary<long, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit>>();

    /// <summary>
    /// Zero means no sound is playing or pending download.
    /// </summary>
    public ulong PlayingSoundGuid { get { return m_PlayingSoundGuid; } }

    public bool IsDownSoundData { get { return m_IsDownSoundData; } set { m_IsDownSoundData = value; } }

    public Games.Chat.ChatTimer ChatLimitTime
    {
        get { return m_ChatLimitTime; }
    }

    public ChatManager()
    {
        // Creates a buffer and a cache for every channel value from CT_WORLD up to (but not
        // including) 12, except private talk and friend system. Lookups for those two channels
        // therefore fail, and their messages are routed to FriendManager instead.
        for (int i = (int)EChannalType.CT_WORLD; i < 12; i++)
        {
            if (i == (int)EChannalType.CT_TALKTO || i == (int)EChannalType.CT_FriendSystem)   //私聊和好友系统消息不保存
            {
                continue;
            }
            m_ChatBuffer.Add((EChannalType)i, new ChatContainer());
            m_ChatCache.Add((EChannalType)i, new ChatContainer());
        }
        // Reuses the reset path so that the capacities and the pool are set up the same way at
        // construction as after a later reset.
        CleanUp();
    }

    public void CleanUp()
    {
        // Re-initialising the pool happens before the containers are cleared.
        m_ChatInfoPool.Init(MaxCacheCount);
        m_MainChatBuffer.CleanUp();
        // The cap is applied again after every clear, so the main strip keeps at most 10 entries
        // after each reset.
        m_MainChatBuffer.SetMaxCount(10);
        m_ShoutChatBuffer.CleanUp();
        m_SystemShoutBuffer.CleanUp();
        m_SystemNoticeBuffer.CleanUp();
        m_SendHistoryBuffer.CleanUp();
        m_SendHistoryBuffer.SetMaxCount(15);
        m_dicChatShowEquip.Clear();
        m_ChatSoundContain.CleanUp();
        // This only resets the auto-play list and playback fields. It does not stop audio that is
        // already playing, nor resume the paused background music.
        ClearAutoPlaySound();
        m_KingMessage.Clear();

        // Every channel keeps its container, and only the contents are cleared. The keys set in
        // the constructor survive a reset.
        var iter = m_ChatBuffer.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.CleanUp();
        }

        iter = m_ChatCache.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.CleanUp();
        }
    }
    //清理聊天
    public void CleanChat()
    {
        // Only the world, shout, guild, current and team channels are cleared, in both the buffer
        // and the cache. Other channels keep their history.
        var iter = m_ChatBuffer.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Key == EChannalType.CT_WORLD
            || iter.Current.Key == EChannalType.CT_SHOUT
            || iter.Current.Key == EChannalType.CT_GUILD
            || iter.Current.Key == EChannalType.CT_CURRENT
            || iter.Current.Key == EChannalType.CT_TEAM)
            {
                iter.Current.Value.CleanUp();
            }
         }

        iter = m_ChatCache.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Key == EChannalType.CT_WORLD
            || iter.Current.Key == EChannalType.CT_SHOUT
            || iter.Current.Key == EChannalType.CT_GUILD
            || iter.Current.Key == EChannalType.CT_CURRENT
            || iter.Current.Key == EChannalType.CT_TEAM)
            {
                iter.Current.Value.CleanUp();
            }
        }
    }

    //清理聊天
    public void CleanChat(EChannalType channalType)
    {
        // Channels without containers (private talk, friend system) are ignored silently.
        if (m_ChatBuffer.ContainsKey(channalType))
        {
            m_ChatBuffer[channalType].CleanUp();
        }
        if (m_ChatCache.ContainsKey(channalType))
        {
            m_ChatCache[channalType].CleanUp();
        }
    }

    public ChatInfo AllocChatInfo()
    {
        return m_ChatInfoPool.Alloc();
    }

    /// <summary>
    /// Pages backwards from the newest message, with step 0 being the latest STEPCOUNT entries.
    /// With 45 messages: step 0 gives indices 25–44, step 1 gives 5–24, step 2 gives start -15
    /// clamped to 0 with count 45-40=5 (indices 0–4), and step 3 gives count 0 and returns null.
    /// GetRange returns a new list holding the same ChatInfo references.
    /// </summary>
    public List<ChatInfo> GetChatInfoListByStep(EChannalType type, int ChatStep)
    {
        ChatContainer container = null;
        if (!m_ChatBuffer.TryGetValue(type, out container))
        {
            return null;
        }
        if (container == null)
        {
            return null;
        }

        int nChatInfoCount = container.GetCount();
        // This is the start index of the requested page. It is negative when the page reaches past
        // the oldest message.
        int nFirstEndChatInfoIndex = nChatInfoCount - (ChatStep + 1) * STEPCOUNT;
        // A full page is returned when the start index is valid; otherwise only the remainder that
        // is left before this page.
        int nCount = nFirstEndChatInfoIndex >= 0 ? STEPCOUNT : Mathf.Max(0, nChatInfoCount - ChatStep * STEPCOUNT);
        if (nCount <= 0)
        {
            return null;
        }

        nFirstEndChatInfoIndex = Mathf.Max(0, nFirstEndChatInfoIndex);

        var ChatCacheList = container.ChatInfoList.GetRange(nFirstEndChatInfoIndex, nCount);

        return ChatCacheList;
    }

    /// <summary>
    /// Returns the channel buffer's capacity, or 0 for channels that have no buffer.
    /// </summary>
    public int GetChatInfoMaxCount(EChannalType type)
    {
        ChatContainer container = null;
        if (!m_ChatBuffer.TryGetValue(type, out container))
        {
            return 0;
        }
        if (container == null)
        {
            return 0;
        }
        return container.MaxCount;
    }

    /// <summary>
    /// Returns the cache container's own list, not a copy, so changes made by the caller alter the
    /// pending cache.
    /// </summary>
    public List<ChatInfo> GetChatInfoCacheLst(EChannalType type)
    {
        ChatContainer container = null;
        if (!m_ChatCache.TryGetValue(type, out container))
        {
            return null;
        }
        if (container == null)
        {
            return null;
        }
        return container.ChatInfoList;
    }

    /// <summary>
    /// The main strip's own list is returned, so callers see later additions.
    /// </summary>
    public List<ChatInfo> GetMainChatInfoLst()
    {
        return m_MainChatBuffer.ChatInfoList;
    }

    public void ClearMainChatInfo()
    {
        m_MainChatBuffer.CleanUp();
    }

    public int GetMainChatInfoCount()
    {        
        return m_MainChatBuffer.GetCount();
    }
    /// <summary>
    /// Removes by position in the main strip's list.
    /// </summary>
    public void RemoveMainChatInfo(int nIndex)
    {
        m_MainChatBuffer.RemoveChatInfo(nIndex);
    }
    public int GetChatInfoCount(EChannalType type)
    {
        ChatContainer container = null;
        if (!m_ChatBuffer.TryGetValue(type, out container))
        {
            return 0;
        }
        if (container == null)
        {
            return 0;
        }
        return container.GetCount();
    }

    public int GetCacheChatInfoCount(EChannalType type)
    {
        ChatContainer container = null;
        if (!m_ChatCache.TryGetValue(type, out container))
        {
            return 0;
        }
        if (container == null)
        {
            return 0;
        }
        return container.GetCount();
    }

    /// <summary>
    /// Picks the cache by the message's own channel. A message on a channel without a cache is
    /// dropped with no error.
    /// </summary>
    public void AddChatInfoToCache(ChatInfo vChatInfo)
    {
        ChatContainer container = null;
        if (!m_ChatCache.TryGetValue(vChatInfo.Channal, out container))
        {
            return;
        }
        if (container == null)
        {
            return;
        }

        container.AddChatInfo(vChatInfo);
    }

    /// <summary>
    /// URL positions are set against the raw contents before Init. Two separate pooled objects are
    /// filled so that the channel cache and the main strip never share one instance.
    /// </summary>
    public void AddLocalChat(EChannalType vType, string contents, string name = null, List<GC_DispatchEventList.UrlData> url = null)
    {
        ChatTool.SetUrlStartPosition(contents, url);
        ChatInfo msg = m_ChatInfoPool.Alloc();
        msg.Init(
            vType,
            contents,
            name,
            url
            );
        AddChatInfoToCache(msg);
        ChatInfo mainMsg = m_ChatInfoPool.Alloc();
        mainMsg.Init(
            vType,
            contents,
            name,
            url
            );
        m_MainChatBuffer.AddChatInfo(mainMsg);
    }

    /// <summary>
    /// Main entry point for messages from the server. It builds one ChatInfo, caches it by channel,
    /// fans copies out to the shout queue or FriendManager, adds a copy to the main strip, and
    /// restarts the channel cooldown when the player sent the message.
    /// </summary>
    public void AddChatMessageToCache(GC_DispatchEventList.GC_ChatGetMsg vMsg, bool vIsMainPlayerSend)
    {
        // -1 stands for "no RecId" when the server left the field unset.
        long recId = -1;
        if (vMsg.RecIdSpecified)
        {
            recId = vMsg.RecId;
        }
        ChatTool.SetUrlStartPosition(vMsg.Message, vMsg.url);
        EChannalType Channal = (EChannalType)vMsg.MsgType;
        // The message text is replaced with the shielded version before any Init reads it. The
        // final flag is true when the sender id is negative or the sender name is empty.
        vMsg.Message = ChatTool.CheckShieldString(vMsg.Message, vMsg.url, Channal, vMsg.SenderId < 0 || string.IsNullOrEmpty(vMsg.SenderName));
        ChatInfo msg = m_ChatInfoPool.Alloc();
        // Voice takes priority over emotion, and emotion over plain text. A message qualifies as
        // voice when it has a sound guid or carries inline sound data. Only the plain-text branch
        // passes vMsg.url to Init.
        if (vMsg.SoundDataGuid > 0 || vMsg.SoundDataSpecified)
        {
            // Null when only the guid arrived. The bytes must later come through AddChatSoundData
            // or a server request in playPcmAudioWithData. The sound length defaults to 1.0 when
            // it is unspecified.
            string soundDataToBase64Str = vMsg.SoundDataSpecified ? Convert.ToBase64String(vMsg.SoundData) : null;
            msg.Init(
               Channal,
               vMsg.Message,
               vMsg.SenderId,
               vMsg.SenderName,
               vMsg.Vip,
               vMsg.MenPai,
               vMsg.Level,
               vIsMainPlayerSend,
               vMsg.SendTime,
               vMsg.SoundDataGuid,
               vMsg.SoundDataLengthSpecified ? vMsg.SoundDataLength : 1.0f,
               soundDataToBase64Str,
               recId,
               vMsg.HeadPeiShiId,
               vMsg.ChatPeiShiId
               );
            // Records the length and channel for the guid and may queue the message for auto-play,
            // depending on channel preferences.
            AddSoundQueue(msg);
        }
        else if (vMsg.EmotionIdSpecified && vMsg.EmotionId > 0)
        {
            msg.Init(Channal,
               vMsg.Message,
               vMsg.SenderId,
               vMsg.SenderName,
               vMsg.Vip,
               vMsg.MenPai,
               vMsg.Level,
               vIsMainPlayerSend,
               recId,
               vMsg.SendTime,
               vMsg.WorldIdSpecified ? vMsg.WorldId : -1,
               vMsg.ServerNameSpecified ? vMsg.ServerName : null,
               vMsg.HeadPeiShiId,
               vMsg.ChatPeiShiId,
               vMsg.EmotionId);
        }
        else
        {
            msg.Init(
               Channal,
               vMsg.Message,
               vMsg.url,
               vMsg.SenderId,
               vMsg.SenderName,
               vMsg.Vip,
               vMsg.MenPai,
               vMsg.Level,
               vIsMainPlayerSend,
               false,
               recId,
               vMsg.SendTime,
               vMsg.WorldIdSpecified ? vMsg.WorldId : -1,
               vMsg.ServerNameSpecified ? vMsg.ServerName : null,
               vMsg.HeadPeiShiId,
               vMsg.ChatPeiShiId,
                -1
               );
        }
        // For private-talk and friend-system messages this call finds no cache and does nothing,
        // so those messages only reach FriendManager below.
        AddChatInfoToCache(msg);

        switch (Channal)
        {
            case EChannalType.CT_TALKTO:
                AddPrivateMessage(msg);
                break;
            case EChannalType.CT_SHOUT:
                // The shout queue receives its own pooled copy, so dequeuing it leaves the cached
                // original untouched.
                ChatInfo shoutMsgInfo = AllocChatInfo();
                shoutMsgInfo.Init(msg, false);
                AddShoutMessage(shoutMsgInfo);
                break;
            case EChannalType.CT_FriendSystem:
                AddFriendSysMessage(msg);  //好友往返系统消息
                break;
        }

        if (Channal != EChannalType.CT_FriendSystem && Channal != EChannalType.CT_TALKTO && !string.IsNullOrEmpty(msg.Contents))   //好友往来消息和空的内容不加入主内容栏
        {
            ChatInfo mainMsg = m_ChatInfoPool.Alloc();
            mainMsg.Init(msg, false);
            // The copy is made with Init(msg, false), which keeps the main strip independent of
            // the cached object.
            m_MainChatBuffer.AddChatInfo(mainMsg);
        }

        if (vIsMainPlayerSend)
        {
            // Restarts the cooldown for this channel at the current frame time. GetSendResult
            // reads the same timer through CanChatByTime.
            m_ChatLimitTime.ResetTimer(Channal, UnityEngine.Time.time);
        }
    }

    /// <summary>
    /// Hands the pending cache to buffer.AddChatInfo and returns true. It returns false when either
    /// container is missing or the cache is empty, so callers can tell whether anything was merged.
    /// </summary>
    public bool UpdateChatCache(EChannalType vType)
    {
        ChatContainer cache = null;
        if (!m_ChatCache.TryGetValue(vType, out cache))
        {
            return false;
        }
        if (cache == null)
        {
            return false;
        }
        ChatContainer buffer = null;
        if (!m_ChatBuffer.TryGetValue(vType, out buffer))
        {
            return false;
        }

        if (buffer == null)
        {
            return false;
        }

        if (cache.GetCount() <= 0)
        {
            return false;
        }
        buffer.AddChatInfo(cache);
        return true;
    }

    //添加好友往返系统消息到好友管理类
    private void AddFriendSysMessage(ChatInfo vChatInfo)
    {
        GameManager.gameManager.FriendManager.AddFriendSysMsg(vChatInfo);
    }

    /// <summary>
    /// Forwards private-talk messages to FriendManager, which stores them outside this class.
    /// </summary>
    public void AddPrivateMessage(ChatInfo vChatInfo)
    {
        GameManager.gameManager.FriendManager.AddPrivateMsg(vChatInfo);
    }

    /// <summary>
    /// Builds a local system line from a type and loosely typed parameters. Each case unboxes with
    /// direct casts, so each argument's boxed type must match the cast exactly or an
    /// InvalidCastException is thrown. A type with no case leaves beforeInfo empty, and an empty
    /// message is still posted.
    /// </summary>
    public void AddPersonMessage(ESystemMessageType nType, object nParam1 = null, object nParam2 = null, object nParam3 = null)
    {
        String beforeInfo = "";
        // Only ST_Revive adds entries here. An empty list is passed to Init as null.
        List<GC_DispatchEventList.UrlData> urlDataList = new List<GC_DispatchEventList.UrlData>();
        switch (nType)
        {
            case ESystemMessageType.ST_GetItemMessage:
                {
                    int ItemId = (int)nParam1;
                    int count = (int)nParam2;
                    string name = "";
                    // Defaults to quality 1 when GetItemNameAndQuality gives no other value. The
                    // result indexes ItemQualityColor.
                    int nQuality = 1;
                    Games.Item.ItemTool.GetItemNameAndQuality(ItemId, out name, out nQuality);
                    string colorName = ChatTool.SetTextColor(ColorManager.ItemQualityColor[nQuality], name);
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{2214}", count, colorName);
                }
                break;
            case ESystemMessageType.ST_GetMoneyMessage:
                {
                    long moneyNum = (long)nParam1;
                    int count = (int)nParam2;
                    long count2 = (long)nParam3;

                    string Money = StrDictionary.GetClientDictionaryString("#{1672003}");
                    // Chooses one of four templates depending on which extra amounts are positive.
                    // For example, count 0 and count2 5 selects the "#{2224}" form with count2.
                    if (count <= 0 && count2 <= 0)
                    {
                        beforeInfo = StrDictionary.GetClientDictionaryString("#{2215}", moneyNum, Money);
                    } 
                    else if (count > 0 && count2 <= 0)
                    {
                        beforeInfo = StrDictionary.GetClientDictionaryString("#{2216}", moneyNum, Money, count, Money);
                    } 
                    else if(count <= 0 && count2 > 0)
                    {
                        beforeInfo = StrDictionary.GetClientDictionaryString("#{2224}", moneyNum, Money, count2, Money);
                    } 
                    else
                    {
                        beforeInfo = StrDictionary.GetClientDictionaryString("#{2225}", moneyNum, Money, count2, Money, count, Money);
                    }
                }
                break;
            case ESystemMessageType.ST_GetMoneyMessageTable:
                {
                    // Returns before anything is posted when the money type has no name.
                    // Convert.ToInt64 below accepts any numeric boxed type, unlike the direct
                    // casts in other cases.
                    string moneyType = ixlavo.hotfix.Utils.GetMoneyName((MONEYTYPE)nParam1);
                    if (string.IsNullOrEmpty(moneyType))
                    {
                        return;
                    }
                    long moneyNum = System.Convert.ToInt64(nParam2);
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{2215}", moneyNum, moneyType);
                }
                break;
            case ESystemMessageType.ST_UpgradeMessage:
                {
                    int nLvl = (int)nParam1;
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{2217}", ixlavo.hotfix.Utils.GetLvlString(nLvl, true));
                }
                break;
            case ESystemMessageType.ST_SkillLoseEffect:
                {
                    string skillName = (string)nParam1;
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{2218}", skillName);
                }
                break;
            case ESystemMessageType.ST_Revive:
                {
                    int nType1 = System.Convert.ToInt32(nParam3);
                    // Multiplying by 10000 turns the server's millisecond time into DateTime
                    // ticks, which are 100 ns each, so only the time of day is formatted.
                    string strTime = new DateTime(ServerTimeHelper.CurServerTime * 10000).ToString("HH:mm:ss");
                    string strName = (string)nParam1;
                    long nID = (long)nParam2;
                    int nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_RevivePrice);
                    int nVal = 0;
                    string strUnit = "";
                    // The first three revives use the no-price template. After that the price
                    // comes from row 2 of Tab_RevivePrice.
                    if (nCount <= 3)
                    {
                        beforeInfo = StrDictionary.GetClientDictionaryString("#{2230}", strTime, strName);
                    }
                    else
                    {
                        Tab_RevivePrice _REVIVEPRICES = null;
                        _REVIVEPRICES = DataInstance<Tab_RevivePrice>.Instance.GetDataById(2);
                        if (_REVIVEPRICES != null)
                        {
                            // PriceRangeList holds ascending thresholds for the revives beyond
                            // three. With thresholds [1,5,10] and nCount 9, the excess is 6: at
                            // i=0, 6 is neither 1 nor below 5; at i=1, 6 > 5 and 6 < 10, so
                            // PriceList[1] is chosen. An excess past the last threshold takes the
                            // last price.
                            for (int i = 0; i < _REVIVEPRICES.PriceRangeList.Count; i++)
                            {
                                if (nCount - 3 == _REVIVEPRICES.PriceRangeList[i])
                                {
                                    nVal = _REVIVEPRICES.PriceList[i];
                                    strUnit = ixlavo.hotfix.Utils.GetMoneyName((MONEYTYPE)_REVIVEPRICES.PriceTypeList[i]);
                                    break;
                                }
                                if (nCount - 3 > _REVIVEPRICES.PriceRangeList[i] && (i + 1 >= _REVIVEPRICES.PriceRangeList.Count || nCount - 3 < _REVIVEPRICES.PriceRangeList[i + 1]))
                                {
                                    nVal = _REVIVEPRICES.PriceList[i];
                                    strUnit = ixlavo.hotfix.Utils.GetMoneyName((MONEYTYPE)_REVIVEPRICES.PriceTypeList[i]);
                                    break;
                                }
                            }
                        }
                    }
                    // These two type values replace the unit name from the table with fixed
                    // dictionary strings.
                    if (nType1 == 1)
                    {
                        strUnit = StrDictionary.GetClientDictionaryString("#{1672004}");
                    }
                    else if (nType1 == 21)
                    {
                        strUnit = StrDictionary.GetClientDictionaryString("#{1672005}");
                    }
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{2229}", strTime, strName, nVal.ToString(), strUnit);
                    // When no price was found, the line falls back to the same text used for the
                    // first three revives.
                    if (nVal == 0)
                    {
                        beforeInfo = StrDictionary.GetClientDictionaryString("#{2230}", strTime, strName);
                    }
                    // An id of -1 means no link. Otherwise the name's first occurrence in the
                    // final text becomes a revive-position URL that carries the id.
                    if (nID != -1)
                    {
                        GC_DispatchEventList.UrlData data = ChatTool.CreateUrlData(strName, beforeInfo.IndexOf(strName), EChatUrlType.CUT_RevivePosition, new string[] { nID.ToString() });
                        urlDataList.Add(data);
                    }
                }
                break;
			case ESystemMessageType.ST_InvaddingBreakPass:
			{
				string name = (string)nParam1;
				beforeInfo = StrDictionary.GetClientDictionaryString("#{12101}", name);
				break;
			}
            case ESystemMessageType.ST_HorseFrenzyStateChange:
                {
                    int state = (int)nParam1;
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{12102}", state);
                } break;
            case ESystemMessageType.ST_RequestStringDic:
                {
                    beforeInfo = StrDictionary.GetClientDictionaryString(nParam1.ToString());
                }
                break;
            case ESystemMessageType.ST_TemporaryNotice:
                {
                    // Goes through ToString and int.Parse, so either a boxed int or a numeric
                    // string is accepted.
                    int strDicIndex = int.Parse(nParam1.ToString());
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{" + strDicIndex + "}");
                }
                break;
            case ESystemMessageType.ST_NoMallRune:
                {
                    int id = (int)nParam1;
                    beforeInfo = StrDictionary.GetClientDictionaryString("#{11916}", id);
                }
                break;
        }

        // The line is posted the same way as other system lines: one pooled object goes to the
        // channel cache and a copy goes to the main strip.
        ChatInfo msg = m_ChatInfoPool.Alloc();
        msg.Init(
            beforeInfo,
            true,
            urlDataList.Count == 0 ? null : urlDataList
            );
        AddChatInfoToCache(msg);
        ChatInfo mainMsg = m_ChatInfoPool.Alloc();
        mainMsg.Init(
            msg,
            false
            );
        m_MainChatBuffer.AddChatInfo(mainMsg);
    }

    /// <summary>
    /// Wraps a sprite name with a leading ideographic space (U+3000) and a trailing ']'.
    /// </summary>
    private string SetSystemSprite(string strSpriteName)
    {
        return "\u3000" + strSpriteName + "]";
    }

    /// <summary>
    /// The line is not stored anywhere. It is only delivered to listeners of LV_FlushData with
    /// arguments 0 and -1.
    /// </summary>
    public void AddPlayMethodSystemMessage(string DicInfo)
    {
        ChatInfo item = m_ChatInfoPool.Alloc();
        item.Init(
            DicInfo,
            false);
        CEventManager.Instance.FireEvent<int, int, ChatInfo>(EEventType.LV_FlushData, 0, -1, item);
    }

    /// <summary>
    /// Uses DicInfo verbatim, unlike AddSystemShoutMessage, which resolves a dictionary key first.
    /// The notice or shout queue gets a URL-less copy, while the channel cache and main strip get
    /// copies with strUrl.
    /// </summary>
    public void AddSystemShoutMessageByString(string DicInfo, ESystemMessageType type, string[] strParam = null, List<GC_DispatchEventList.UrlData> strUrl = null)
    {
        String nowDic = null;
        nowDic = DicInfo;
        ChatTool.SetUrlStartPosition(nowDic, strUrl);
        if (IsSystemNotice(type))
        {
            AddSystemNoticeCache(nowDic);
        }
        else
        {
            AddSystemShoutCache(nowDic);
        }
        ChatInfo msg = m_ChatInfoPool.Alloc();
        msg.Init(
            nowDic,
            false,
            strUrl
            );
        AddChatInfoToCache(msg);
        ChatInfo mainMsg = m_ChatInfoPool.Alloc();
        mainMsg.Init(
            msg,
            false
            );
        m_MainChatBuffer.AddChatInfo(mainMsg);
    }

    public void AddSystemShoutMessage(string strDic, ESystemMessageType type, string[] strParam = null, List<GC_DispatchEventList.UrlData> strUrl = null)
    {
        String nowDic = null;
        if (strParam == null)
        {
            // Without parameters the key is resolved as-is. With parameters they are substituted
            // into the template.
            nowDic = StrDictionary.GetClientDictionaryString(strDic);
        }
        else
        {
            nowDic = StrDictionary.GetClientDictionaryString(strDic, strParam);
        }
        ChatTool.SetUrlStartPosition(nowDic, strUrl);
        // Notices and shouts go to separate queues, so each can be drained on its own.
        if (IsSystemNotice(type))
        {
            AddSystemNoticeCache(nowDic);
        }
        else
        {
            AddSystemShoutCache(nowDic);
        }
        ChatInfo msg = m_ChatInfoPool.Alloc();
        msg.Init(
            nowDic,
            false,
            strUrl
            );
        AddChatInfoToCache(msg);
        ChatInfo mainMsg = m_ChatInfoPool.Alloc();
        mainMsg.Init(
            msg,
            false
            );
        m_MainChatBuffer.AddChatInfo(mainMsg);
    }

    /// <summary>
    /// Places two independent copies of chatInfo: one in the channel cache chosen by chatInfo's
    /// channel, and one in the main strip.
    /// </summary>
    public void AddMianSystemMsgByPlayMothod(ChatInfo chatInfo)
    {
        ChatInfo mainMsg = m_ChatInfoPool.Alloc();
        mainMsg.Init(
            chatInfo,
            false
            );
        AddChatInfoToCache(mainMsg);
        ChatInfo msg = m_ChatInfoPool.Alloc();
        msg.Init(
            chatInfo,
            false
            );
        m_MainChatBuffer.AddChatInfo(msg);
    }

    public void AddSystemShoutMessage(int nStrDicId, ESystemMessageType type, string[] strParam = null, List<GC_DispatchEventList.UrlData> strUrl = null)
    {
        // Turns a numeric id into the "#{id}" key form expected by StrDictionary. For example,
        // 2203 becomes "#{2203}".
        string strDicName = "#{" + nStrDicId.ToString() + "}";
        AddSystemShoutMessage(strDicName, type, strParam, strUrl);
    }

    /// <summary>
    /// Only ST_NewServerOpen and ST_SystemNotice count as notices. Every other type is queued as a
    /// system shout.
    /// </summary>
    private bool IsSystemNotice(ESystemMessageType type)
    {
        if (type == ESystemMessageType.ST_NewServerOpen)
        {
            return true;
        }
        if (type == ESystemMessageType.ST_SystemNotice)
        {
            return true;
        }
        return false;
    }

    public void AddShoutMessage(ChatInfo vChatInfo)
    {
        // Messages from any other channel are ignored, so the shout queue only ever holds CT_SHOUT
        // entries.
        if (vChatInfo.Channal != EChannalType.CT_SHOUT)
        {
            return;
        }
        m_ShoutChatBuffer.Enqueue(vChatInfo);
    }

    public ChatInfo GetShoutMessage()
    {
        return m_ShoutChatBuffer.Dequeue();
    }

    public void AddSystemShoutCache(string message)
    {
        ChatInfo msg = AllocChatInfo();
        msg.Init(
            message,
            false,
            null);
        m_SystemShoutBuffer.Enqueue(msg);
    }

    public ChatInfo GetSystemShoutCache()
    {
        return m_SystemShoutBuffer.Dequeue();
    }

    /// <summary>
    /// True while at least one system shout is waiting to be dequeued.
    /// </summary>
    public bool SystemShoutContainCache()
    {
        return m_SystemShoutBuffer.ChatInfoList.Count > 0;
    }

    public void AddSystemNoticeCache(string message)
    {
        ChatInfo msg = AllocChatInfo();
        msg.Init(
            message,
            false,
            null);
        m_SystemNoticeBuffer.Enqueue(msg);
    }

    public ChatInfo GetSystemNoticeCache()
    {
        return m_SystemNoticeBuffer.Dequeue();
    }

    //记录发言成功记录
    public void AddSendHistoryMessage(ChatInfo vChatInfo)
    {
        m_SendHistoryBuffer.AddChatInfo(vChatInfo);
    }

    public int GetSendHistoryMsgCount()
    {
        return m_SendHistoryBuffer.GetCount();
    }

    public ChatInfo GetSendHistoryCharInfo(int nIndex)
    {
        return m_SendHistoryBuffer.GetChatInfoByIndex(nIndex);
    }

    public void AddChatShowEquip(ulong nGuid, ShowItem vEquip)
    {
        // Once more than 20 entries are held, everything is discarded at once, so the dictionary
        // holds at most 21 entries.
        if (m_dicChatShowEquip.Count > 20)
        {
            m_dicChatShowEquip.Clear();
        }
        // Removing first lets a repeated guid replace its entry instead of making Add throw.
        if (m_dicChatShowEquip.ContainsKey(nGuid))
        {
        m_dicChatShowEquip.Remove(nGuid);
        }
        m_dicChatShowEquip.Add(nGuid, vEquip);
    }

    public ShowItem GetChatShowEquip(ulong nGuid)
    {
        ShowItem ret = null;
        if (!m_dicChatShowEquip.TryGetValue(nGuid, out ret))
        {
            // Unknown guids give null.
            return null;
        }
        return ret;
    }

    /// <summary>
    /// Appends a received voice message to the auto-play list. Length and channel are recorded for
    /// every voice message before any filter, so manual playback can still look up its duration.
    /// </summary>
    public void AddSoundQueue(ChatInfo chatInfo)
    {
        if (!chatInfo.IsSoundChat)
        {
            return;
        }
        m_ChatSoundContain.AddChatSoundDataLength(chatInfo.SoundDataGuid, chatInfo.SoundDataLength, chatInfo.Channal);
        // Only world, guild, current and team voice can auto-play, and each needs its preference
        // switched on. Shout and every other channel return early.
        switch(chatInfo.Channal)
        {
            case EChannalType.CT_WORLD:
                {
                    if (!PlayerPreferenceData.ChatAPSoundWorld)
                    {
                        return;
                    }
                }
                break;
            case EChannalType.CT_GUILD:
                {
                    if (!PlayerPreferenceData.ChatAPSoundGuild)
                    {
                        return;
                    }
                }
                break;
            case EChannalType.CT_CURRENT:
                {
                    if (!PlayerPreferenceData.ChatAPSoundCurrent)
                    {
                        return;
                    }
                }
                break;
            case EChannalType.CT_TEAM:
                {
                    if (!PlayerPreferenceData.ChatAPSoundTeam)
                    {
                        return;
                    }
                }
                break;
            case EChannalType.CT_SHOUT:
                return;

            default:
                return;
        }
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
        {
            return;
        }
        // The player's own recordings are never auto-played.
        if (!chatInfo.IsMainPlayerSend)
        {
            m_AutoPlaySoundList.Add(chatInfo.SoundDataGuid);
        }
    }
    /// <summary>
    /// Handles a manual play request. It only acts when a length is known (at least 0), and it
    /// moves the guid to the front, removing any earlier copy so the list keeps no duplicates.
    /// </summary>
    public void AddSoundQueue(ulong guid)
    {
        if (m_ChatSoundContain.GetChatSoundDataLength(guid) >= 0)
        {
            if (m_AutoPlaySoundList.Contains(guid))
            {
                m_AutoPlaySoundList.Remove(guid);
            }
            m_AutoPlaySoundList.Insert(0, guid);
        }
    }

    public void RemoveSoundListFirst()
    {
        // Removal from an empty list does nothing.
        if (m_AutoPlaySoundList.Count > 0)
        {
            m_AutoPlaySoundList.RemoveAt(0);
        }
    }

    public ulong PeekSoundQueue()
    {
        if (m_AutoPlaySoundList.Count > 0)
        {
            // Returns 0 when the list is empty, the same sentinel PlayingSoundGuid uses for
            // "none".
            return m_AutoPlaySoundList[0];
        }
        return 0;
    }

    /// <summary>
    /// 更新列表的音频，如果设置不播放则删除该音频
    /// </summary>
    public void UpdateAutoPlaySoundData()
    {
        // Walks backwards so that RemoveAt does not skip the next element. The guid currently
        // playing is kept even if its channel has since been switched off.
        for (int i = m_AutoPlaySoundList.Count - 1; i >= 0; i--)
        {
            if (m_AutoPlaySoundList[i] == m_PlayingSoundGuid)
            {
                continue;
            }
            
			switch (m_ChatSoundContain.GetChatSoundDataChannal(m_AutoPlaySoundList[i]))
            {
                case EChannalType.CT_WORLD:
                    {
                        if (!PlayerPreferenceData.ChatAPSoundWorld)
                        {
                            m_AutoPlaySoundList.RemoveAt(i);
                        }
                    }
                    break;
                case EChannalType.CT_GUILD:
                    {
                        if (!PlayerPreferenceData.ChatAPSoundGuild)
                        {
                            m_AutoPlaySoundList.RemoveAt(i);
                        }
                    }
                    break;
                case EChannalType.CT_CURRENT:
                    {
                        if (!PlayerPreferenceData.ChatAPSoundCurrent)
                        {
                            m_AutoPlaySoundList.RemoveAt(i);
                        }
                    }
                    break;
                case EChannalType.CT_TEAM:
                    {
                        if (!PlayerPreferenceData.ChatAPSoundTeam)
                        {
                            m_AutoPlaySoundList.RemoveAt(i);
                        }
                    }
                    break;
                // Guids whose channel is anything other than the four auto-play channels are
                // always dropped.
                default:
                    {
                        m_AutoPlaySoundList.RemoveAt(i);
                    }
                    break;
            }
        }
    }

    public void ClearAutoPlaySound()
    {
        m_AutoPlaySoundList.Clear();
        m_PlaySoundStartTime = -1;
        m_PlaySoundDuration = -1;
        m_PlayingSoundGuid = 0;
        m_IsDownSoundData = false;
    }

    public void AddChatSoundData(UInt64 nGuid, byte[] vSoundData)
    {
        m_ChatSoundContain.AddChatSoundData(nGuid, vSoundData);
    }

    public byte[] GetChatSoundData(UInt64 nGuid)
    {
        return m_ChatSoundContain.GetChatSoundData(nGuid);
    }

	public void BeginSpeech(EChannalType channal, System.Int64 lTarget = -1)
    {
        // Without microphone permission the player sees tip 2303, and no recording starts.
        if (!m_ChatSoundContain.IsRecordPermission())
        {
            MessageTipManager.ShowTips(2303);
            return;
        }
        m_ChatSoundContain.BeginSpeech(channal, lTarget);
    }

    public bool EndSpeech()
    {
        return m_ChatSoundContain.EndSpeech();
    }

    public void CancleSpeech()
    {
        m_ChatSoundContain.CancleSpeech();
    }

    public float GetSpeechTime()
    {
        return m_ChatSoundContain.GetSpeechTime();
    }

    public void OnEndOfSpeech(string jsonStr)
    {
        m_ChatSoundContain.OnEndOfSpeech(jsonStr);
    }

    /// <summary>
    /// When the bytes are not held locally, the guid is marked as playing and CG_RequestSoundData
    /// is sent. The method then returns false, and playback needs another call once
    /// AddChatSoundData has stored the data.
    /// </summary>
    public bool playPcmAudioWithData(ulong guid)
    {
        byte[] pcmData = GetChatSoundData(guid);
        if (pcmData == null)
        {
            m_PlayingSoundGuid = guid;

            var request = new GC_DispatchEventList.CG_RequestSoundData();
			request.SoundDataGuid = guid;
            NetworkSystem.Instance.SendMessage(request);

            m_IsDownSoundData = true;
            return false;
        }
       return playPcmAudioWithData(pcmData, guid);
    }

    public bool playPcmAudioWithData(byte[] soundData, ulong guid)
    {
        // The byte overload only Base64-encodes and defers to the string overload.
        string soundDataToBase64Str = System.Convert.ToBase64String(soundData);
        return playPcmAudioWithData(soundDataToBase64Str, guid);
    }

    public bool playPcmAudioWithData(string pcmContentStr, ulong guid)
    {
        // Background music and effects are paused before native playback. They resume here only on
        // failure, and otherwise in stopPcmAudio.
        m_IsDownSoundData = false;
       
		GameManager.gameManager.SoundManager.BGMPause();
        GameManager.gameManager.SoundManager.SoundEffectPause();
        if (SpeechRecogConnector.Instence.playPcmAudioWithData(pcmContentStr))
        {
            m_PlayingSoundGuid = guid;
            m_PlaySoundStartTime = UnityEngine.Time.time;
            // The duration comes from the container. A negative value makes IsPlayingSound report
            // no playback.
            m_PlaySoundDuration = m_ChatSoundContain.GetChatSoundDataLength(guid);
            return true;
        }
		GameManager.gameManager.SoundManager.BGMGoesOn();
        GameManager.gameManager.SoundManager.SoundEffectGosOn();
        return false;
    }

    /// <summary>
    /// Polled to detect the end of playback. With start 100 and duration 3.5 it returns true up to
    /// 103.5; the first call after that runs stopPcmAudio, resets the state and returns false.
    /// </summary>
    public bool IsPlayingSound()
    {
        if (m_PlaySoundStartTime >= 0 && m_PlaySoundDuration >= 0)
        { 
            if (m_PlaySoundStartTime + m_PlaySoundDuration >= UnityEngine.Time.time)
            {
                return true;
            }
            stopPcmAudio();
        }
        return false;
    }

    /// <summary>
    /// 操作 播放声音-：
    /// </summary>
    /// <param name="filePath">声音文件路径</param>
    public bool playPcmAudioWithFilePath(string filePath)
    {     
        return SpeechRecogConnector.Instence.playPcmAudioWithFilePath(filePath);
    }
     
    public void stopPcmAudio()
    {
        // Removing the guid from the auto-play list keeps a finished clip from being picked up
        // again by PeekSoundQueue.
        SpeechRecogConnector.Instence.stopPcmAudio();
        if ( m_AutoPlaySoundList.Contains(m_PlayingSoundGuid) )
        {
            m_AutoPlaySoundList.Remove(m_PlayingSoundGuid);
        }
        m_PlaySoundStartTime = -1;
        m_PlaySoundDuration = -1;
        m_PlayingSoundGuid = 0;
        m_IsDownSoundData = false;

        GameManager.gameManager.SoundManager.BGMGoesOn();
        GameManager.gameManager.SoundManager.SoundEffectGosOn();
    }

    //获取一个玩家所有国王宣言信息
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit> GetKingMsgByGuid(long lGuid)
    {
        // Returns null for players without stored king messages.
        if (m_KingMessage.ContainsKey(lGuid))
        {
            return m_KingMessage[lGuid];
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, so callers can change the stored messages.
    /// </summary>
    public Dictionary<long, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit>> GetAllKingMsg()
    {
        return m_KingMessage;
    }

    //初始化国王宣言信息
    public void InitKingMessage(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgData> vList)
    {
        // Stores each received list itself, replacing any earlier list for that guid. Guids absent
        // from vList keep their old entries, and UpdateKingMessage appends later messages into
        // these stored lists.
        for (int i = 0; i < vList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgData NewKingMsgData = vList[i];
            if (m_KingMessage.ContainsKey(NewKingMsgData.Guid))
            {
                m_KingMessage[NewKingMsgData.Guid] = NewKingMsgData.KingMsgs;
            }
            else
            {
                m_KingMessage.Add(NewKingMsgData.Guid, NewKingMsgData.KingMsgs);
            }
        }
    }

    //增加国王宣言信息
    public void UpdateKingMessage(long lKingGuid, GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit vMessage)
    {
        // Messages for a guid that InitKingMessage has not loaded are dropped. Each list keeps the
        // newest MaxCacheCount entries, removing the oldest first.
        if (m_KingMessage.ContainsKey(lKingGuid))
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit> msgList = m_KingMessage[lKingGuid];
            msgList.Add(vMessage);
            if (msgList.Count > MaxCacheCount)
            {
                msgList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Shows the tip that matches a failed send result. Table values come from the Tab_ChatLimit
    /// row whose id equals the channel number.
    /// </summary>
    public void SendChatMessageTips(EChannalType nChannal, EChatSendResult nResult)
    {
        if (nResult == EChatSendResult.CSR_CanSend)
        {
            return;
        }

        var ChatLimitTableLst = DataInstance<Tab_ChatLimit>.Instance;
        var ChatLimitLst = ChatLimitTableLst.GetDataById((int)nChannal);

        switch (nResult)
        {
            case EChatSendResult.CSR_LockLevel:
                {
                    MessageTipManager.ShowTips(2204, ixlavo.hotfix.Utils.GetLvlString(ChatLimitLst.LevelLimit, true), ChatLimitLst.Name);
                }
                break;
            case EChatSendResult.CSR_LockVitality:
                {
                    MessageTipManager.ShowTips(2203);
                }
                break;
            case EChatSendResult.CSR_LockTime:
                {
                    // Remaining seconds are truncated and then shown plus one, so 0.4 s left
                    // displays as 1. A negative value shows no tip.
                    int ChatTime = (int)m_ChatLimitTime.GetLeftTime(UnityEngine.Time.time, nChannal);
                    if (ChatTime >= 0)
                    {
                        if (nChannal == EChannalType.CT_WORLD)
                        {
                            // World chat below the table's VIP level gets a different cooldown
                            // tip.
                            if (GameManager.gameManager.PlayerDataPool.VipLvl < ChatLimitLst.VIPLevel)
                            {
                                MessageTipManager.ShowTips(2232, ChatTime + 1);
                                return;
                            }
                        }

                        MessageTipManager.ShowTips(2205, ChatTime + 1);
                    }
                }
                break;
            case EChatSendResult.CSR_LockItemYes:
                {
                    var ChatItemfk = DataInstance<Tab_CommonItem>.Instance.GetDataById(ChatLimitLst.ItemLimit);
                    if (ChatItemfk != null)
                    {
                        // The OK button calls OpenShop with the required item id as its argument.
                        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{2206}", ChatItemfk.Name), null, OpenShop, null, ChatLimitLst.ItemLimit);
                    }
                }
                break;
            case EChatSendResult.CSR_LockGuild:
                {
                    MessageTipManager.ShowTips(2201);
                }
                break;
            case EChatSendResult.CSR_LockTeam:
                {
                    MessageTipManager.ShowTips(2202);
                }
                break;
            case EChatSendResult.CSR_LockSilence:
                {
                    // Converts the remaining mute time from milliseconds to whole minutes,
                    // rounding down, with 1 as the smallest value. For example, 150000 ms gives 2.
                    int silenceMinute = Mathf.Max((int)((GameManager.gameManager.PlayerDataPool.SilenceTime - ServerTimeHelper.CurServerTime) / (1000.0d * 60.0d)), 1);
                    MessageTipManager.ShowTips(2228, silenceMinute);
                }
                break;
            default:
                return;
        }
    }

    private void OpenShop(object param)
    {
        // The argument has to be a boxed int, which is the item id passed from
        // SendChatMessageTips.
        ShopHelper.OpenShopBuyItemById((int)param);
    }

    //服务器同步时间，判断是否跨天，跨天则清除发言次数
    public void CleanUpChatTimer(float nNowTime, int nOldVipLevel, int nNowVipLevel)
    {
        // The first call creates the timer, and later calls reset it. It must run before any send
        // check or before the player's own message is cached.
        if (m_ChatLimitTime == null)
        {
            m_ChatLimitTime = new Games.Chat.ChatTimer(nNowTime, nOldVipLevel, nNowVipLevel);
            return;
        }
        m_ChatLimitTime.CleanUpTimer(nNowTime, nOldVipLevel, nNowVipLevel);
    }

    /// <summary>
    /// Computes the result, shows any matching tip as a side effect, and reports whether sending is
    /// allowed.
    /// </summary>
    public bool CanSendChatMessage(EChannalType nChannal)
    {
        var Result = GetSendResult(nChannal);
        bool CanSend = Result == EChatSendResult.CSR_CanSend;

        SendChatMessageTips(nChannal, Result);

        return CanSend;
    }

    /// <summary>
    /// Checks run in a fixed order and only the first failure is reported: mute, level, cooldown,
    /// item, vitality, guild, then team. The chain is else-if, so a row with an item or vitality
    /// limit never reaches the guild or team checks.
    /// </summary>
    public EChatSendResult GetSendResult(EChannalType nChannal)
    {
        var PlayerDataPool = GameManager.gameManager.PlayerDataPool;
        // A mute time equal to the current server time still counts as muted. This check runs even
        // when the channel has no table row.
        if (PlayerDataPool.SilenceTime >= ServerTimeHelper.CurServerTime)   //被禁言
        {
            return EChatSendResult.CSR_LockSilence;
        }
        var Result = EChatSendResult.CSR_CanSend;

        var ChatLimitTableLst = DataInstance<Tab_ChatLimit>.Instance;
        var ChatLimitLst = ChatLimitTableLst.GetDataById((int)nChannal);
        if (ChatLimitLst == null)
        {
            // Channels without a limit row can always send, apart from the mute above.
            return Result;
        }

        if (PlayerDataPool.MainPlayerBaseAttr.Level < ChatLimitLst.LevelLimit)
        {
            Result = EChatSendResult.CSR_LockLevel;
        }
        else if (!m_ChatLimitTime.CanChatByTime(UnityEngine.Time.time, nChannal))
        {
            Result = EChatSendResult.CSR_LockTime;
        }
        else if (ChatLimitLst.ItemLimit > 0)
        {
            if (PlayerDataPool.BackPack.GetItemCountByDataId(ChatLimitLst.ItemLimit) < ChatLimitLst.UseItemNumber)
            {
                Result = EChatSendResult.CSR_LockItemYes;
            }
        }
        else if (ChatLimitLst.VitalityLimit > 0)
        {
            // Fails only when the replacement item is unavailable (no id set, or fewer than
            // ReplaceItemCount held) and vitality is also below the limit. Either one alone is
            // enough to send.
            if ((ChatLimitLst.ReplaceItemId < 0 || PlayerDataPool.BackPack.GetItemCountByDataId(ChatLimitLst.ReplaceItemId) < ChatLimitLst.ReplaceItemCount)
                && PlayerDataPool.Money.GetMoney_Vitality() < ChatLimitLst.VitalityLimit)
            {
                Result = EChatSendResult.CSR_LockVitality;
            }
        }
        else if (nChannal == EChannalType.CT_GUILD)     //帮派
        {
            // A negative guild id means the player has no guild.
            if (PlayerDataPool.GuildId < 0)
            {
                Result = EChatSendResult.CSR_LockGuild;
            }
        }
        else if (nChannal == EChannalType.CT_TEAM)      //队伍
        {
            // A negative team id means the player has no team.
            if (GameManager.gameManager.TeamManager.TeamId < 0)
            {
                Result = EChatSendResult.CSR_LockTeam;
            }
        }
        return Result;
    }

}
