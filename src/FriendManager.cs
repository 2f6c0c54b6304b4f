/*
 * Keeps the client's friend, recent-contact, private-chat and friend-notice state, and turns
 * player actions into network requests and server replies into that state. Requests are built as
 * CG_ messages and sent through NetworkSystem, while the *Response and *Ret methods apply the
 * server's answers to m_FriendContainer and then fire CEventManager events so the UI can redraw.
 * m_FriendContainer is null until SyncFriendsResponse runs, so nearly every other member depends
 * on that call happening first. Private messages and system notices are held in ChatContainers,
 * with unread counts kept per guid and -1 used as the key for system notices. The recent list and
 * unread counts are written to PlayerPreferenceData as JSON, and Load reads them back after a
 * sync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using LitJson;

public class FriendManager
{
    /// <summary>
    /// Not read anywhere in this class; the recent list's size is not checked against it here.
    /// </summary>
    public const int MAX_RECENT_COUNT = 20;

    /// <summary>
    /// Chat history per conversation, keyed by the other player's guid, which AddPrivateMsg chooses
    /// whichever side sent the message.
    /// </summary>
    private Dictionary<long, ChatContainer> m_ChatInfoDict = new Dictionary<long, ChatContainer>();
    /// <summary>
    /// Unread message counts per guid. System notices are counted under the key -1, as
    /// SaveNoRead(-1) in AddFriendSysMsg shows.
    /// </summary>
    private Dictionary<long, int> m_NoReadCountDict = new Dictionary<long, int>();
    /// <summary>
    /// Rolling list of friend system notices, trimmed by CheckFriendSysMsg.
    /// </summary>
    private ChatContainer m_FriendSysMsg = new ChatContainer();
    /// <summary>
    /// Built from the server's snapshot in SyncFriendsResponse and replaced whole on every sync.
    /// The properties and query methods below dereference it without a null check.
    /// </summary>
    private FriendContainer m_FriendContainer = null;
    private ChatInfo m_LastChatInfo = null;
    private long m_lSysMsgRedPointTime;
    public List<FriendUnit> GiftList { get { return m_GiftList; } }
    /// <summary>
    /// Used only in AddPrivateMsg, where it is multiplied by 10000 before being compared with
    /// SendTime differences.
    /// </summary>
    private const long FiveMin = 300000L;   // 5分钟（毫秒）
    /// <summary>
    /// Set to true by the first non-empty notice that AddFriendSysMsg receives, whatever its kind,
    /// and never set back to false in this class.
    /// </summary>
    private bool m_IsGetSysMsg = false;
    private List<FriendUnit> m_GiftList = new List<FriendUnit>();
    public static long CacheTopGuid;
    public static long CacheSelectRecent;
    private bool m_IsOffLineSysMsg;
    public bool IsGetSysmsg { get { return m_IsGetSysMsg; } }
    /// <summary>
    /// Per-conversation SendTime of the most recent extra entry that AddPrivateMsg inserted. It is
    /// not the time of the last message.
    /// </summary>
    private Dictionary<long, long> m_ChatTimeDict = new Dictionary<long, long>();
    /// <summary>
    /// 通知图标红点持续时间
    /// </summary>
    public long SysMsgRedPointTime
    {
        get { return m_lSysMsgRedPointTime; }
        set { m_lSysMsgRedPointTime = value; }
    }

    #region 属性
    
    /// <summary>
    /// These properties hand out the container's own collections, not copies, so callers that add
    /// to or remove from them change the live state directly.
    /// </summary>
    public List<FriendUnit> RecentList
    {
        get { return m_FriendContainer.RecentList; }
    }

    public Dictionary<long, FriendUnit> FriendDict
    {
        get { return m_FriendContainer.FriendDict; }
    }
    public Dictionary<int, List<long>> FriendGroup
    {
        get { return m_FriendContainer.FriendGroup; }
    }
    public List<long> NoReadMsgList
    {
        get { return m_FriendContainer.NoReadMsgList; }
    }

    public Dictionary<long, int> NoReadCountDict
    {
        get { return m_NoReadCountDict; }
    }

    public List<ChatInfo> FriendSysMsgList
    {
        get { return m_FriendSysMsg.ChatInfoList; }
    }

    public long CacheFriendGuid { get; set; }
    public long CacheFriendMsgGuid { get; set; }
    
    #endregion

    #region 请求逻辑
    /// <summary>
    /// Builds the gift-target list with the chosen friend first, followed by the rest of the sorted
    /// Friend group in their sorted order. If lGuid is not a friend the list is left empty, because
    /// it is cleared before the lookup. For example, with friends A, B and C sorted, AddGiftList(B)
    /// gives [B, A, C].
    /// </summary>
    public void AddGiftList(long lGuid)
    {
        m_GiftList.Clear();
        FriendUnit vFriendUnit = m_FriendContainer.GetFriendUnit(lGuid);
        if (vFriendUnit != null)
        {
            m_GiftList.Add(vFriendUnit);
            List<FriendUnit> tFriendList = GetSortFriendList(EFriendGroup.Friend);
            for (int i = 0; i < tFriendList.Count; i++)
            {
                // Skips the chosen friend, who was already placed at index 0, so it does not
                // appear twice.
                if(tFriendList[i].Guid!=lGuid)
                    m_GiftList.Add(tFriendList[i]);
            }
        }
    }

    public void AddFriend(long lGuid)
    {
        // Adding yourself is refused on the client and no request is sent.
        if (lGuid == ObjManager.Instance.MainPlayer.GUID)
        {
            MessageTipManager.ShowTips(520001);
            return;
        }
        // Once the container reports 80 or more friends, a tip is shown and no request is sent.
        // The server's answer, when one comes, arrives in AddFriendResponse.
        if (m_FriendContainer.GetFrienCount() >= 80)
        {
            MessageTipManager.ShowTips(2704);
            return;
        }
        GC_DispatchEventList.CG_AddFriend tCG_AddFriend = new GC_DispatchEventList.CG_AddFriend();
        tCG_AddFriend.Guid = lGuid;
        tCG_AddFriend.FriendType = (int)EFriendType.Friend;
        NetworkSystem.Instance.SendMessage(tCG_AddFriend);
    }

	/// <summary>
	/// 加入黑名单，如果为null就不设置
	/// </summary>
	public void AddBlackName(long lGuid, int nLevel = 0, int nVipLvl = 0, string strName = null, string strContent = null)
	{
		// Uses the same CG_AddFriend message as AddFriend, told apart by FriendType. Optional
		// fields are left unset when a default is passed: Level is skipped when it is 0, and the
		// name and chat content are skipped when null or empty. VipLvl is always written, so it
		// becomes 0 when the caller omits it.
		GC_DispatchEventList.CG_AddFriend tCG_AddFriend = new GC_DispatchEventList.CG_AddFriend();
		tCG_AddFriend.Guid = lGuid;
		tCG_AddFriend.FriendType = (int)EFriendType.BlackName;
		if (nLevel != 0)
		{
			tCG_AddFriend.Level = nLevel;
		}
		tCG_AddFriend.VipLvl = nVipLvl;
		if (!string.IsNullOrEmpty(strName))
		{
			tCG_AddFriend.PlayerName = strName;
		}
		if(!string.IsNullOrEmpty(strContent))
		{
			tCG_AddFriend.ChatContent = strContent;
		}
		NetworkSystem.Instance.SendMessage(tCG_AddFriend);
	}

    public void DelFriend(int nFriendType, long lGuid)
    {
        GC_DispatchEventList.CG_DelFriend tCG_DelRecent = new GC_DispatchEventList.CG_DelFriend();
        tCG_DelRecent.Guid = lGuid;
        tCG_DelRecent.FriendType = nFriendType;
        NetworkSystem.Instance.SendMessage(tCG_DelRecent);
    }


    /// <summary>
    /// Sends the removal request first, then removes the first local entry with this guid at once
    /// instead of waiting for a reply. The update event and SaveRecent run whenever the list was
    /// non-empty, even if no match was found.
    /// </summary>
    public void DelRecentRequest(long lGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_DelRecent tCG_DelRecent = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DelRecent();
        tCG_DelRecent.Guid = lGuid;
        NetworkSystem.Instance.SendMessage(tCG_DelRecent);
        if (RecentList.Count > 0)
        {
            int index = -1;
            for (int i = 0; i < RecentList.Count; i++)
            {
                if (RecentList[i].Guid == lGuid)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
                RecentList.RemoveAt(index);

            CEventManager.Instance.FireEvent(EEventType.ER_Update_Recent_list);
            // Saves through the global GameManager instance rather than this one, so the JSON
            // written comes from that instance's RecentList.
            GameManager.gameManager.FriendManager.SaveRecent();
        }
    }

    /// <summary>
    /// 增加新的最近联系人
    /// </summary>
    /// <param name="lGuid"></param>
    public void AddRecent(long lGuid, bool InitiativeOrPassive = true)
    {
        // A contact already at the top of the recent list needs no work at all.
        if (m_FriendContainer.IsRecentOnTop(lGuid)) return;
        // A friend is added to the recent list locally at once. A non-friend needs its details
        // from the server first, so a CG_UpdateFriendList is sent instead and the entry is added
        // later in UpdateFriendListResponse.
        if (m_FriendContainer.GetRecentFriendUnit(lGuid) == null)
        {
            FriendUnit vFriendUnit = m_FriendContainer.GetFriendUnit(lGuid);
            if (vFriendUnit != null)
            {
                m_FriendContainer.AddRecent(vFriendUnit);
                OnRecentListUpdate();
            }
            else
            {
                GC_DispatchEventList.CG_UpdateFriendList tCG_UpdateFriendList = new GC_DispatchEventList.CG_UpdateFriendList();
                tCG_UpdateFriendList.Guid.Add(lGuid);
                // The type decides what the reply does. ChatAddRecent also selects the contact and
                // switches the chat panel; OtherAddRecent only adds the contact. AddPrivateMsg
                // passes IsMainPlayerSend here, so messages the player sent take the first path
                // and received ones take the second.
                if (InitiativeOrPassive)
                    tCG_UpdateFriendList.type = (int)EFriendUpdateOptType.ChatAddRecent;
                else
                    tCG_UpdateFriendList.type = (int)EFriendUpdateOptType.OtherAddRecent;
                NetworkSystem.Instance.SendMessage(tCG_UpdateFriendList);
            }
        }
    }

    /// <summary>
    /// 置顶
    /// </summary>
    public void MoveFirstRecent(long lGuid)
    {
        // Does nothing for guids that are not in the recent list. Otherwise it caches the guid and
        // re-sorts the list with that guid on top before raising the event.
        if (m_FriendContainer.GetRecentFriendUnit(lGuid) != null)
        {
            CacheFriendGuid = lGuid;
            GetSortRecentList(lGuid);
            CEventManager.Instance.FireEvent(EEventType.ER_MoveToFristRecent);
        }
    }

    public void ClearChatByGuid(long lGuid)
    {
        if (m_ChatInfoDict.ContainsKey(lGuid))
        {
            // Empties the conversation's container but keeps its dictionary entry, unlike
            // DelPrivateMsg, which drops the entry altogether.
            m_ChatInfoDict[lGuid].CleanUp();
        }
        else
        {
            Debug.LogError("m_ChatInfoDict is not have Guid : " + lGuid);
        }
    }

    /// <summary>
    /// Marks the contact as selected in the recent list and in the friend dictionary alike. After
    /// Load these may be the same FriendUnit object, since friends are put into RecentList by
    /// reference.
    /// </summary>
    public void SetSelectTure(long lGuid)
    {
        if (IsRecent(lGuid))
        {
            for (int i = 0; i < m_FriendContainer.RecentList.Count; i++)
            {
                FriendUnit tFriendUnit = m_FriendContainer.RecentList[i];
                if (lGuid == tFriendUnit.Guid)
                {
                    tFriendUnit.IsSelect = true;
                    break;
                }
            }
        }
        if (IsFriend(lGuid))
        {
            m_FriendContainer.FriendDict[lGuid].IsSelect = true;
        }
    }

    public void SetGiftListSelectTrue(long lGuid)
    {
        for (int i = 0; i < m_GiftList.Count; i++)
        {
            if (m_GiftList[i].Guid == lGuid)
            {
                m_GiftList[i].IsSelect = true;
                break;
            }
        }
    }
    /// <summary>
    /// Mirror of SetSelectTure: clears the flag in both collections.
    /// </summary>
    public void SetSelectFalse(long lGuid)
    {
        if (IsRecent(lGuid))
        {
            for (int i = 0; i < m_FriendContainer.RecentList.Count; i++)
            {
                FriendUnit tFriendUnit = m_FriendContainer.RecentList[i];
                if (lGuid == tFriendUnit.Guid)
                {
                    tFriendUnit.IsSelect = false;
                    break;
                }
            }
        }
        if (IsFriend(lGuid))
        {
            m_FriendContainer.FriendDict[lGuid].IsSelect = false;
        }
    }

    public FriendUnit GetRecentFriendUnit(long lGuid)
    {
        return m_FriendContainer.GetRecentFriendUnit(lGuid);
    }

    /// <summary>
    /// Removes the contact through the container first, then calls DelRecentRequest, which sends
    /// the server request, searches RecentList again, raises the recent-list event and saves.
    /// OnRecentListUpdate then raises the same event a second time.
    /// </summary>
    public void DelRecent(FriendUnit vFriendUnit)
    {
        m_FriendContainer.DelRecent(vFriendUnit);
        DelRecentRequest(vFriendUnit.Guid);
        OnRecentListUpdate();
    }

    public bool IsFriend(long lGuid)
    {
        return m_FriendContainer.IsFriend(lGuid);
    }

    public bool IsBlackList(long lGuid)
    {
        return m_FriendContainer.IsBlackList(lGuid);
    }

    /// <summary>
    /// Returns null rather than an empty list when no message has been stored for this guid, so
    /// callers must check for it.
    /// </summary>
    public List<ChatInfo> GetChatlistByGuid(long lGuid)
    {
        if (m_ChatInfoDict.ContainsKey(lGuid))
        {
            return m_ChatInfoDict[lGuid].ChatInfoList;
        }
        return null;
    }

    public bool IsFriendByGroup(long lGuid)
    {
        return m_FriendContainer.IsFriendByGroup(lGuid);
    }

    public bool IsBlackNameByGroup(long lGuid)
    {
        return m_FriendContainer.IsBlackNameByGroup(lGuid);
    }

    public bool IsRecent(long lGuid)
    {
        return m_FriendContainer.IsRecent(lGuid);
    }

    /// <summary>
    /// 获取排序列表
    /// </summary>
    public List<FriendUnit> GetSortFriendList(EFriendGroup vGroup)
    {
        return m_FriendContainer.GetSortFriendList(vGroup);
    }

    /// <summary>
    /// Re-sorts the container's recent list in place. A guid of -1 means no contact is forced to
    /// the top.
    /// </summary>
    public void GetSortRecentList(long lTopGuid = -1)
    {
        m_FriendContainer.GetSortRecentList(lTopGuid);
    }

    public void SetAllSelectFalse()
    {
        // Goes through the non-generic IDictionaryEnumerator, so each value comes back as an
        // object and is cast back to FriendUnit.
        IDictionaryEnumerator tIDictionaryEnumerator = FriendDict.GetEnumerator();
        while (tIDictionaryEnumerator.MoveNext())
        {
            FriendUnit tFriendUnit = tIDictionaryEnumerator.Value as FriendUnit;
            tFriendUnit.IsSelect = false;
        }

        for (int i = 0; i < RecentList.Count; i++)
        {
            FriendUnit tFriendUnit = RecentList[i];
            tFriendUnit.IsSelect = false;
        }
    }

    public bool IsOffLineSysMsg { get { return m_IsOffLineSysMsg; } set { m_IsOffLineSysMsg = value; } }
    
    
    /// <summary>
    /// Only changes the flags; no update event is raised, so the caller must refresh any UI that
    /// shows them.
    /// </summary>
    public void SetAllFriendOffLine()
    {
        {
            Dictionary<long, FriendUnit>.Enumerator enumerator = FriendDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.IsOnline = false;
            }
        }
    }

    #endregion

    #region 搜索

    /// <summary>
    /// 搜索
    /// </summary>
    public void SearchByName(string name)
    {
        // The three search requests share one message type and are told apart by SearchType. Their
        // results come back through SearchFriendRet.
        GC_DispatchEventList.CG_SearchFriend_Ask tCG_SearchFriend_Ask = new GC_DispatchEventList.CG_SearchFriend_Ask();
        tCG_SearchFriend_Ask.Name = name;
        tCG_SearchFriend_Ask.SearchType = (int)EFriendSearchType.ByName;
        NetworkSystem.Instance.SendMessage(tCG_SearchFriend_Ask);
    }

    public void SearchByGuid(long lGuid)
    {
        GC_DispatchEventList.CG_SearchFriend_Ask tCG_SearchFriend_Ask = new GC_DispatchEventList.CG_SearchFriend_Ask();
        tCG_SearchFriend_Ask.Guid = lGuid;
        tCG_SearchFriend_Ask.SearchType = (int)EFriendSearchType.ByGuid;
        NetworkSystem.Instance.SendMessage(tCG_SearchFriend_Ask);
    }

    public void SearchByRemmend()
    {
        GC_DispatchEventList.CG_SearchFriend_Ask tCG_SearchFriend_Ask = new GC_DispatchEventList.CG_SearchFriend_Ask();
        tCG_SearchFriend_Ask.SearchType = (int)EFriendSearchType.ByRemmend;
        NetworkSystem.Instance.SendMessage(tCG_SearchFriend_Ask);
    }
    #endregion

    #region 服务器响应
    /// <summary>
    /// 响应服务器的同步好友数据
    /// </summary>
    /// <param name="vFriends"></param>
    public void SyncFriendsResponse(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriend vFriends)
    {
        // Replaces the whole container with the server snapshot, then reloads the saved recent
        // list and unread counts on top of it. Load depends on the new container already being in
        // place.
        m_FriendContainer = new FriendContainer(vFriends);
        Load();
    }

    public void AddFriendResponse(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vSmdFriendUnit)
    {
        // When the server puts the new unit in the Stranger group, a tip naming the player is
        // shown and a recent-contact removal is sent. The unit is still added to the container
        // afterwards.
        if (vSmdFriendUnit.Group == (int)EFriendGroup.StranGer)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2729}", new object[] { vSmdFriendUnit.Member.Name }));
            DelRecentRequest(vSmdFriendUnit.Member.Guid);
        }
        m_FriendContainer.AddFriend(vSmdFriendUnit);
        OnFriendListUpdate();
    }

    public void DelFriendResponse(long lGuid)
    {
        m_FriendContainer.DelFriend(lGuid);
        OnFriendListUpdate();
    }

    public void UpdateFriendUnitResponse(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vSmdFriendUnit)
    {
        m_FriendContainer.UpdateFriendUnit(vSmdFriendUnit);
    }

    public void UpdateFriendListResponse(int nType, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit> vSmdFriendUnitList)
    {
        // The server's type value is cast straight to the enum. Values that match no case are
        // ignored.
        EFriendUpdateOptType EFriendUOT = (EFriendUpdateOptType)nType;
        switch (EFriendUOT)
        {
            case EFriendUpdateOptType.UpdateRecent:
                m_FriendContainer.UpdateRecentList(vSmdFriendUnitList);
                OnRecentListUpdate();
                break;
            case EFriendUpdateOptType.UpdateFriend:
                m_FriendContainer.UpdateFriendList(vSmdFriendUnitList);
                OnFriendListUpdate();
                break;
            case EFriendUpdateOptType.ChatAddRecent:
                // An empty list here means the requested player could not be resolved, so the
                // table tip with id 108 is shown, but only if that row exists and its text is not
                // empty.
                if (vSmdFriendUnitList.Count > 0)
                {
                    FriendUnit vFriendUnit = new FriendUnit(vSmdFriendUnitList[0]);
                    m_FriendContainer.AddRecent(vFriendUnit);
                    // The coroutine waits 0.1 seconds before selecting the contact and switching
                    // the chat panel. No OnRecentListUpdate is raised on this path.
                    StartCoroutineManager.inst.StartCoroutine(UpdateFriendList(vFriendUnit.Guid));
                }
                else
                {
                    Tab_OperateResultTips tip = Shark.DataInstance<Tab_OperateResultTips>.Instance.GetDataById(108);
                    if (tip != null && !string.IsNullOrEmpty(tip.Tips))
                    {
                        MessageTipManager.ShowTips(tip.Tips);
                    }
                }
                break;
            case EFriendUpdateOptType.OtherAddRecent:
                if (vSmdFriendUnitList.Count > 0)
                {
                    FriendUnit vFriendUnit = new FriendUnit(vSmdFriendUnitList[0]);
                    m_FriendContainer.AddRecent(vFriendUnit);
                    OnRecentListUpdate();
                }
                break;
        }
    }

    /// <summary>
    /// Runs on StartCoroutineManager because this class is not a MonoBehaviour and cannot start
    /// coroutines itself.
    /// </summary>
    private IEnumerator UpdateFriendList(long lGuid)
    {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        CEventManager.Instance.FireEvent<long>(EEventType.ER_SetSelectFriendUnit, lGuid);
        CEventManager.Instance.FireEvent<long>(EEventType.ER_SwitchChatPanel, lGuid);
    }

    /// <summary>
    /// Name and guid searches use only the first result. An empty list for those two does nothing
    /// at all, so OnSearchResponse and its not-found tip are only reached with a non-empty list.
    /// </summary>
    public void SearchFriendRet(int nType, List<GC_DispatchEventList.GC_SearchFriend_Ret.SearchUnit> vSearchUnits)
    {
        EFriendSearchType EFriendST = (EFriendSearchType)nType;
        switch (EFriendST)
        {
            case EFriendSearchType.ByName:
                if (vSearchUnits.Count > 0)
                {
                    OnSearchResponse(vSearchUnits[0]);
                }
                break;
            case EFriendSearchType.ByGuid:
                if (vSearchUnits.Count > 0)
                {
                    OnSearchResponse(vSearchUnits[0]);
                }
                break;
            case EFriendSearchType.ByRemmend:
                OnRemmendResponse(vSearchUnits);
                break;
        }
    }

    /// <summary>
    /// A contact can be both a friend and a recent contact, so both collections are updated and
    /// each one raises its own event.
    /// </summary>
    public void UpdateFriendOnlineState(long lGuid, bool bIsOnline)
    {
        if (IsFriend(lGuid))
        {
            m_FriendContainer.GetFriendUnit(lGuid).IsOnline = bIsOnline;
            OnFriendListUpdate();
        }
        if (IsRecent(lGuid))
        {
            m_FriendContainer.GetRecentFriendUnit(lGuid).IsOnline = bIsOnline;
            OnRecentListUpdate();
        }
    }

    /// <summary>
    /// Any change to the friend list also refreshes the gift list and the recent-list top position,
    /// which is why three events are raised.
    /// </summary>
    private void OnFriendListUpdate()
    {

        CEventManager.Instance.FireEvent(EEventType.ER_Update_FriendList);
        CEventManager.Instance.FireEvent(EEventType.ER_Update_GiftList);
        CEventManager.Instance.FireEvent(EEventType.ER_MoveToFristRecent);
    }

    private void OnRecentListUpdate()
    {
        CEventManager.Instance.FireEvent(EEventType.ER_Update_Recent_list);
    }

    /// <summary>
    /// Messages the player sent only refresh the view. Received ones add the guid to NoReadMsgList
    /// once, bump its count in SaveNoRead and raise the red-point event. Either way the
    /// conversation is cached and moved to the top of the recent list.
    /// </summary>
    private void OnMsgReceive(long lGuid,bool IsMainPlayerSend)
    {
        CEventManager.Instance.FireEvent(EEventType.ER_UpdateChatInfo);
        if (!IsMainPlayerSend)
        {
            if (!NoReadMsgList.Contains(lGuid)) NoReadMsgList.Add(lGuid);
            SaveNoRead(lGuid);
            CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
        }
        CacheFriendGuid = lGuid;
        GetSortRecentList(lGuid);
        CEventManager.Instance.FireEvent(EEventType.ER_MoveToFristRecent);
        CEventManager.Instance.FireEvent(EEventType.ER_Update_Recent_list);
    }

    /// <summary>
    /// Changes only the first recent entry with this guid. A guid that is not in the list is
    /// ignored.
    /// </summary>
    public void SetNoReadMsgStatus(long lGuid, bool vFlag)
    {
        for (int i = 0; i < m_FriendContainer.RecentList.Count; i++)
        {
            if (m_FriendContainer.RecentList[i].Guid == lGuid)
            {
                m_FriendContainer.RecentList[i].IsHaveNoReadMsg = vFlag;
                break;
            }
        }
    }

    private void OnSearchResponse(GC_DispatchEventList.GC_SearchFriend_Ret.SearchUnit vSearchUnit)
    {
        if (vSearchUnit != null)
        {
            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SearchUnit>(EEventType.ER_SearchResponse, vSearchUnit);
        }
        else
        {
            MessageTipManager.ShowTips(2703);
        }
    }

    private void OnRemmendResponse(List<GC_DispatchEventList.GC_SearchFriend_Ret.SearchUnit> vSearchUnits)
    {
        if (vSearchUnits.Count > 0)
        {
            CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SearchUnit>>(EEventType.ER_RemmendResponse, vSearchUnits);
        }
        else
        {
            MessageTipManager.ShowTips(2703);
        }
    }
    #endregion

    #region 聊天



    /// <summary>
    /// The conversation key is the other party: RecGuid when the main player sent the message,
    /// otherwise the sender's Guid. The first message to a guid creates its ChatContainer.
    /// </summary>
    public void AddPrivateMsg(ChatInfo vChatInfo)
    {
        ChatContainer tChatContainer = null;
        long lGuid = -1;
        if (vChatInfo.IsMainPlayerSend) lGuid = vChatInfo.RecGuid;
        else lGuid = vChatInfo.Guid;
        if (m_ChatInfoDict.ContainsKey(lGuid))
        {
            tChatContainer = m_ChatInfoDict[lGuid];
        }
        else
        {
            tChatContainer = new ChatContainer();
            m_ChatInfoDict.Add(lGuid, tChatContainer);
        }

        // An extra entry built with Init(vChatInfo, true) is put before the message when the
        // conversation is new. After that, one is added only when SendTime has moved on by at
        // least FiveMin * 10000 (3,000,000,000) since the last such entry. For example, with a
        // stored value of 0, a message at 2,999,999,999 gets no extra entry, while one at
        // 3,000,000,000 gets one and becomes the new stored value.
        if (m_ChatTimeDict.ContainsKey(lGuid))
        {
            long ltime = m_ChatTimeDict[lGuid];
            if (vChatInfo.SendTime - ltime >= FiveMin * 10000)
            {
                m_ChatTimeDict[lGuid] = vChatInfo.SendTime;
                ChatInfo vChatInfo2 = ChatTool.AllocChat();
                vChatInfo2.Init(vChatInfo, true);
                tChatContainer.AddChatInfo(vChatInfo2);
            }
        }
        else
        {
            m_ChatTimeDict.Add(lGuid, vChatInfo.SendTime);
            ChatInfo vChatInfo2 = ChatTool.AllocChat();
            vChatInfo2.Init(vChatInfo, true);
            tChatContainer.AddChatInfo(vChatInfo2);
        }
        // The real message is always appended after any extra entry. Then the unread state, the
        // sort order and the recent-contact membership are updated in that order.
        tChatContainer.AddChatInfo(vChatInfo);
        SaveFriendChat();
        OnMsgReceive(lGuid,vChatInfo.IsMainPlayerSend);
        AddRecent(lGuid, vChatInfo.IsMainPlayerSend);
    }

    public void DelPrivateMsg(long lGuid)
    {
        m_ChatInfoDict.Remove(lGuid);
    }


    #endregion

    #region 赠送世界
    /// <summary>
    /// Item ids and counts are copied as given and paired by index on the message. The caller must
    /// pass lists of matching length and order.
    /// </summary>
    public void SendItemToFriend(long lRecGuid, ESendItemType eSendItemType, List<int> vItemIdList, List<int> vItemCountList,string message)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend tCG_SendItemToFriend = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend();
        tCG_SendItemToFriend.Type = (int)eSendItemType;
        tCG_SendItemToFriend.Message = message;
        tCG_SendItemToFriend.RecGuid = lRecGuid;
        for (int i = 0; i < vItemIdList.Count; i++)
        {
            tCG_SendItemToFriend.ItemIdList.Add(vItemIdList[i]);
        }
        for (int i = 0; i < vItemCountList.Count; i++)
        {
            tCG_SendItemToFriend.ItemCountList.Add(vItemCountList[i]);
        }
        NetworkSystem.Instance.SendMessage(tCG_SendItemToFriend);
    }

    /// <summary>
    /// 发东西
    /// </summary>
    /// <param name="lGuid"></param>
    /// <param name="vGiftDict"></param>
    public void SendItem(long lGuid, Dictionary<int, int> vGiftDict)
    {
        // An empty dictionary sends nothing. Each key/value pair becomes the same index in
        // ItemIdList and ItemCountList, so the two lists stay in step whatever order the
        // dictionary enumerates in.
        if (vGiftDict.Count > 0)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend tCG_SendItemToFriend = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend();
            tCG_SendItemToFriend.Type = (int)ESendItemType.Send;
            tCG_SendItemToFriend.RecGuid = lGuid;
            IDictionaryEnumerator tIDictionaryEnumerator = vGiftDict.GetEnumerator();
            while (tIDictionaryEnumerator.MoveNext())
            {
                int itemid = (int)tIDictionaryEnumerator.Key;
                int itemCount = (int)tIDictionaryEnumerator.Value;
                tCG_SendItemToFriend.ItemIdList.Add((int)itemid);
                tCG_SendItemToFriend.ItemCountList.Add((int)itemCount);
            }
            NetworkSystem.Instance.SendMessage(tCG_SendItemToFriend);
        }
    }


    /// <summary>
    /// Same as SendItem but typed Gift and carrying a message. It likewise sends nothing when the
    /// dictionary is empty.
    /// </summary>
    public void SendGift(long lGuid, Dictionary<int, int> vGiftDict, string msg)
    {
        if (vGiftDict.Count > 0)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend tCG_SendItemToFriend = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend();
            tCG_SendItemToFriend.Type = (int)ESendItemType.Gift;
            tCG_SendItemToFriend.RecGuid = lGuid;
            IDictionaryEnumerator tIDictionaryEnumerator = vGiftDict.GetEnumerator();
            while (tIDictionaryEnumerator.MoveNext())
            {
                int itemid = (int)tIDictionaryEnumerator.Key;
                int itemCount = (int)tIDictionaryEnumerator.Value;
                tCG_SendItemToFriend.ItemIdList.Add(itemid);
                tCG_SendItemToFriend.ItemCountList.Add(itemCount);
            }
            tCG_SendItemToFriend.Message = msg;
            NetworkSystem.Instance.SendMessage(tCG_SendItemToFriend);
        }
    }

    public void SyncSendItemRecord(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendSendItemRecord vSendItemRecord)
    {
        m_FriendContainer.SetSendItemRecord(vSendItemRecord);
        CEventManager.Instance.FireEvent(EEventType.ER_GiftUpdate);
    }

    public int GetSendItemCount(long lGuid)
    {
        return m_FriendContainer.GetSendItemCount(lGuid);
    }
    #endregion

    #region 系统通知消息
    /// <summary>
    /// The notice Contents is a comma-separated record whose first field is an integer result code;
    /// the other fields depend on that code. int.Parse or long.Parse throw if a field is not
    /// numeric, and a missing field throws IndexOutOfRangeException.
    /// </summary>
    public void AddFriendSysMsg(ChatInfo vChatInfo)
    {
        if (vChatInfo.Contents != null && !string.Empty.Equals(vChatInfo.Contents))
        {
            m_IsGetSysMsg = true;

            string[] splits = vChatInfo.Contents.Split(',');
            EFriendSysResult vEResultEnum=(EFriendSysResult)(int.Parse(splits[0]));
            switch (vEResultEnum)
            {
                case EFriendSysResult.FriendOutLine:
                    m_FriendContainer.SetFriendIsOutLine(long.Parse(splits[1]));
                    OnFriendListUpdate();
                    break;
                case EFriendSysResult.FriendOnLine:
                    m_FriendContainer.SetFriendIsOnLine(long.Parse(splits[1]));
                    OnFriendListUpdate();
                    break;
				case EFriendSysResult.FriendAdd:
					AddAddFriendMsg(splits, vChatInfo);
					break;
                // Every case except online/offline changes and FriendAdd bumps the system-notice
                // unread count under key -1. This happens before the handler runs, so it still
                // counts even when a handler returns early because an item lookup failed.
                case EFriendSysResult.OtherAddFriend:
                    SaveNoRead(-1);
					AddOtherAddFriendMsg(splits, vChatInfo);
					break;
				case EFriendSysResult.OtherSendItem:
                    SaveNoRead(-1);
					AddSendItemMsg(splits, vChatInfo);
					break;
				case EFriendSysResult.OtherRecItem:
                    SaveNoRead(-1);
					AddRecItemMsg(splits, vChatInfo);
					break;
				case EFriendSysResult.OtherRecGift:
                    SaveNoRead(-1);
					AddRecGiftMsg(splits, vChatInfo);
					break;
				case EFriendSysResult.OfflineExp:
                    SaveNoRead(-1);
                    AddOfflineExpMsg(splits, vChatInfo);
					break;
                case EFriendSysResult.OnlineExp:
                    SaveNoRead(-1);
                    AddOnlineExpMsg(splits, vChatInfo);
                    break;
                case EFriendSysResult.AuctionManual:
                    SaveNoRead(-1);
                    AddAuctionManualMsg(splits, vChatInfo);
                    break;
                case EFriendSysResult.AuctionCommonItem:
                    SaveNoRead(-1);
                    AddAuctionCommonItemMsg(splits, vChatInfo);
                    break;
                case EFriendSysResult.AuctionReview:
                    SaveNoRead(-1);
                    AddAuctionReviewItem(splits, vChatInfo);
                    break;
                case EFriendSysResult.AuctionAppraisal:
                    SaveNoRead(-1);
                    AddAuctionRareItem(splits, vChatInfo);
                    break;
                case EFriendSysResult.AuctionSitting:
                    SaveNoRead(-1);
                    AddAuctionSoldOutItem(splits, vChatInfo);
                    break;
                case EFriendSysResult.FriendReName:
                    SaveNoRead(-1);
                    AddFriendChangeNameMsg(splits, vChatInfo);
                    break;
                case EFriendSysResult.GuildTipReName:
                    SaveNoRead(-1);
                    AddGuildTipChangeNameMsg(splits, vChatInfo);
                    break;
            }

        }
    }

    /// <summary>
    /// The splits array is not read. The text is the dictionary string with no arguments.
    /// </summary>
    private void AddAuctionManualMsg(string[] splits, ChatInfo vChatInfo)
    {
        string content = StrDictionary.GetClientDictionaryString("#{3336}", new object[0]);
        vChatInfo.Contents = content;
        vChatInfo.Channal = EChannalType.Sys;
        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    private void AddAuctionCommonItemMsg(string[] splits, ChatInfo vChatInfo)
    {
        int itemId = int.Parse(splits[1]);
        long ownerDBID = long.Parse(splits[2]);
        int price = int.Parse(splits[3]);
        int floodNum = int.Parse(splits[4]);
        // Shows only the last four digits of the owner id. For example, 1234567 becomes
        // "****4567", and 10005 becomes "****5" because leading zeros are lost by the modulo.
        string ownerName = "****" + ownerDBID % 10000;
        Tab_CommonItem commonItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
        // An unknown item id returns before the notice is stored or the red point is raised.
        if (commonItem == null)
            return;
        string content = StrDictionary.GetClientDictionaryString("#{3336}", new object[] { commonItem.Name, ownerName, price, floodNum });
        vChatInfo.Contents = content;
        vChatInfo.Channal = EChannalType.Sys;
        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    private void AddAuctionReviewItem(string[] splits, ChatInfo vChatInfo)
    {
        int itemId = int.Parse(splits[1]);
        long ownerDBID = long.Parse(splits[2]);
        int price = int.Parse(splits[3]);
        string ownerName = "****" + ownerDBID % 10000;
        // Converts ItemReviewTime from milliseconds to minutes. For example, 1800000 gives 30.
        float reviewTime = GameManager.gameManager.AuctionManager.ItemReviewTime / 1000f / 60f;
        Tab_CommonItem commonItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
        if (commonItem == null)
            return;
        string content = StrDictionary.GetClientDictionaryString("#{3335}", new object[] { commonItem.Name, ownerName, reviewTime, price });
        vChatInfo.Contents = content;
        vChatInfo.Channal = EChannalType.Sys;
        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    private void AddAuctionRareItem(string[] splits, ChatInfo vChatInfo)
    {
        int itemId = int.Parse(splits[1]);
        int price = int.Parse(splits[2]);
        Tab_CommonItem commonItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
        if (commonItem == null)
            return;
        string content = StrDictionary.GetClientDictionaryString("#{3334}", new object[] { commonItem.Name, price });
        vChatInfo.Contents = content;
        vChatInfo.Channal = EChannalType.Sys;
        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    private void AddAuctionSoldOutItem(string[] splits, ChatInfo vChatInfo)
    {
        int itemId = int.Parse(splits[1]);
        Tab_CommonItem commonItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
        if (commonItem == null)
            return;
        // Puts the quality colour prefix looked up by commonItem.Quality in front of the item
        // name, so the quality must be a valid key or index in ItemQualityColor.
        string item_name = ColorManager.ItemQualityColor[commonItem.Quality] + commonItem.Name;
        string content = StrDictionary.GetClientDictionaryString("#{3341}", new object[] { item_name });
        vChatInfo.Contents = content;
        vChatInfo.Channal = EChannalType.Sys;
        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    /// <summary>
    /// This handler and AddGoOnlineMsg are not reached from AddFriendSysMsg, which handles online
    /// and offline by changing container state instead.
    /// </summary>
    private void AddGoOfflineMsg(string[] splits, ChatInfo vChatInfo)
    {
        long lGuid = long.Parse(splits[1]);
        string lFridNname = splits[2];
        string strMsg = string.Format("{0}go offline", lFridNname);
        vChatInfo.Contents = strMsg;
        vChatInfo.Channal = EChannalType.System;
        MessageTipManager.ShowTips(strMsg);
    }

    private void AddGoOnlineMsg(string[] splits, ChatInfo vChatInfo)
    {
        long lGuid = long.Parse(splits[1]);
        string lFridNname = splits[2];
        string strMsg = string.Format("{0}go online", lFridNname);
        vChatInfo.Contents = strMsg;
        vChatInfo.Channal = EChannalType.System;
        MessageTipManager.ShowTips(strMsg);
    }

    private void AddAddFriendMsg(string[] splits, ChatInfo vChatInfo)
    {
        MessageTipManager.ShowTips(2701);
    }

    /// <summary>
    /// The fields are splits[1] the player's guid, splits[2] the new name and splits[3] the old
    /// name. The link's offset is 11 plus the old name's length, so it shifts with the old name and
    /// has to stay in step with the layout of the #{2715} text.
    /// </summary>
    private void AddFriendChangeNameMsg(string[] splits, ChatInfo vChatInfo)
    {
        List<GC_DispatchEventList.UrlData> tUrlDatas = new List<GC_DispatchEventList.UrlData>();
        string oldName = splits[3];
        // 改名的玩家
        GC_DispatchEventList.UrlData changename = ChatTool.CreateUrlData(splits[2], 11 + oldName.Length, EChatUrlType.Player, splits[1]);
        string content = StrDictionary.GetClientDictionaryString("#{2715}", new object[] { oldName, changename.ShowStr });

        vChatInfo.Contents = content;
        tUrlDatas.Add(changename);

        vChatInfo.UrlData = tUrlDatas;
        vChatInfo.Channal = EChannalType.Sys;
        vChatInfo.IsMainPlayerSend = false;

        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    /// <summary>
    /// The new name in splits[1] is wrapped in the [ef5400] … [-] markup pair and added after the
    /// old name in splits[2] and the dictionary text. No link data is attached.
    /// </summary>
    private void AddGuildTipChangeNameMsg(string[] splits, ChatInfo vChatInfo)
    {
        // 名字公告仅需要拼进来的名字
        string content = splits[2] + StrDictionary.GetClientDictionaryString("#{1669054}", new object[0]) + "[ef5400]" + splits[1] + "[-]";

        vChatInfo.Contents = content;
        vChatInfo.Channal = EChannalType.Sys;
        vChatInfo.IsMainPlayerSend = false;

        CheckFriendSysMsg(vChatInfo);
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    /// <summary>
    /// The fields are splits[1] the player's guid, splits[2] the name, splits[3] the level and
    /// splits[4], which is passed to the add-friend link. A player who is already a friend gets
    /// only a player link and text. Anyone else also gets an add-friend link, whose offset is the
    /// content length just before it is appended, so it points at the link text.
    /// </summary>
    private void AddOtherAddFriendMsg(string[] splits, ChatInfo vChatInfo)
    {
		List<GC_DispatchEventList.UrlData> tUrlDatas = new List<GC_DispatchEventList.UrlData>();
		if (IsFriend(Convert.ToInt64(splits[1])))
		{
			GC_DispatchEventList.UrlData tUrl = ChatTool.CreateUrlData(splits[2], 0, EChatUrlType.Player, splits[1]);
			vChatInfo.Contents = tUrl.ShowStr;
			vChatInfo.Contents += StrDictionary.GetClientDictionaryString("#{2702}", new object[] { "" });
            tUrlDatas.Add(tUrl);
            vChatInfo.UrlData = tUrlDatas;
		}
		else
		{
			GC_DispatchEventList.UrlData tUrl = ChatTool.CreateUrlData(splits[2], 0, EChatUrlType.Player, splits[1]);
			vChatInfo.Contents = tUrl.ShowStr;
			vChatInfo.Contents += StrDictionary.GetClientDictionaryString("#{2719}", new object[0]);
			GC_DispatchEventList.UrlData tUrl2 = ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1669055}", new object[0]), vChatInfo.Contents.Length, EChatUrlType.AddFriend, splits[1], splits[2], splits[3], splits[4]);
			vChatInfo.Contents += tUrl2.ShowStr;
            tUrlDatas.Add(tUrl);
            tUrlDatas.Add(tUrl2);
            vChatInfo.UrlData = tUrlDatas;
		}
		vChatInfo.Channal = EChannalType.Sys;
		vChatInfo.IsMainPlayerSend = false;
        CheckFriendSysMsg(vChatInfo);
		// splits[3] is parsed here as the level shown in the tip, so a non-numeric value throws
		// after the notice has already been stored.
		MessageTipManager.ShowTips(2702, (splits[2] + "(" + ixlavo.hotfix.Utils.GetLvlString(int.Parse(splits[3]), true) + StrDictionary.GetClientDictionaryString("#{1669056}", new object[0])));
		CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }

    /// <summary>
    /// 检擦系统消息方法
    /// </summary>
    /// <param name="vChatInfo"></param>
    private void CheckFriendSysMsg(ChatInfo vChatInfo)
    {
        // When the notice list holds exactly ten entries, the one at index 0 is removed before the
        // new one is appended, so a full list rolls forward by one.
        if (m_FriendSysMsg.GetCount() == 10)
        {
            m_FriendSysMsg.RemoveChatInfo(0);
        }
        m_FriendSysMsg.AddChatInfo(vChatInfo);
    }

    /// <summary>
    /// 有人赠送你东西
    /// </summary>
    /// <param name="splits"></param>
    /// <param name="vChatInfo"></param>
    private void AddSendItemMsg(string[] splits, ChatInfo vChatInfo)
    {
        // Uses the name of the friend with this guid in the tip. The notice is not stored in the
        // system list.
        long lGuid = long.Parse(splits[1]);
        string strMsg = StrDictionary.GetClientDictionaryString("#{2707}", new object[] { m_FriendContainer.GetFriendUnit(lGuid).Name });
        CEventManager.Instance.FireEvent(EEventType.RefreshGifInfoTime);
        MessageTipManager.ShowTips(strMsg);
    }

    /// <summary>
    /// 有人赠送你道具
    /// </summary>
    /// <param name="splits"></param>
    /// <param name="vChatInfo"></param>
    private void AddRecItemMsg(string[] splits, ChatInfo vChatInfo)
    {
        // The fields are splits[1] the guid, splits[2] the name, splits[3] the item id, splits[4]
        // the count and splits[5], which is read but not used. The item link's offset is taken
        // from Contents.Length before the item name is appended, so it points at the start of that
        // name.
        long lGuid = long.Parse(splits[1]);
        string lFridNname = splits[2];
        int itemid = int.Parse(splits[3]);
        int itemCount = int.Parse(splits[4]);
        string time = splits[5];
        List<GC_DispatchEventList.UrlData> tUrlDatas = new List<GC_DispatchEventList.UrlData>();
        GC_DispatchEventList.UrlData tChangeName1 = ChatTool.CreateUrlData(splits[2], 0, EChatUrlType.Player, splits[1]);
        vChatInfo.Contents = tChangeName1.ShowStr;
        vChatInfo.Contents += StrDictionary.GetClientDictionaryString("#{2708}", new object[] { "", itemCount, "" });
        // Here, unlike the auction handlers, the item row is not checked for null, so an item id
        // with no row throws at this point.
        GC_DispatchEventList.UrlData tItem = ChatTool.CreateUrlData(Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemid).Name, vChatInfo.Contents.Length, EChatUrlType.Item, splits[3]);
        vChatInfo.Contents += tItem.ShowStr;
        tUrlDatas.Add(tChangeName1);
        tUrlDatas.Add(tItem);
        vChatInfo.UrlData = tUrlDatas;
        vChatInfo.Channal = EChannalType.Sys;
        vChatInfo.IsMainPlayerSend = false;
        CheckFriendSysMsg(vChatInfo);
        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2708}", new object[] { lFridNname, itemCount, Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemid).Name }));
    }

    private void AddOfflineExpMsg(string[] splits, ChatInfo vChatInfo)
    {
        string strMsg=null;
        int min = int.Parse(splits[1]);
        int exp = int.Parse(splits[2]);
        // Any record with more than three fields uses the #{2727} text instead of #{2723}. Both
        // get minutes and exp, in that order.
        if (splits.Length > 3)
        {
            strMsg = StrDictionary.GetClientDictionaryString("#{2727}", new object[] { min, exp });
        }
        else
        {
            strMsg = StrDictionary.GetClientDictionaryString("#{2723}", new object[] { min, exp });
        }
        vChatInfo.Channal = EChannalType.Sys;
        vChatInfo.IsMainPlayerSend = false;
        vChatInfo.Contents = strMsg;
        CheckFriendSysMsg(vChatInfo);
    }

    private void AddOnlineExpMsg(string[] splits, ChatInfo vChatInfo)
    {
        string strMsg = null;
        int min = int.Parse(splits[1]);
        int exp = int.Parse(splits[2]);
        strMsg = StrDictionary.GetClientDictionaryString("#{2222}", new object[] { min, exp });
        vChatInfo.Channal = EChannalType.Sys;
        vChatInfo.IsMainPlayerSend = false;
        vChatInfo.Contents = strMsg;
        CheckFriendSysMsg(vChatInfo);
    }



    /// <summary>
    /// 有人赠送你礼物
    /// </summary>
    /// <param name="splits"></param>
    /// <param name="vChatInfo"></param>
    private void AddRecGiftMsg(string[] splits, ChatInfo vChatInfo)
    {
        // Built the same way as AddRecItemMsg. In addition, the optional message from splits[5] is
        // appended after the item link, inside the #{1669057} prefix and a closing quote, only
        // when it is not empty.
        long lGuid = long.Parse(splits[1]);
        string lFridNname = splits[2];
        int itemid = int.Parse(splits[3]);
        int itemCount = int.Parse(splits[4]);
        string lMsg = splits[5];
        List<GC_DispatchEventList.UrlData> tUrlDatas = new List<GC_DispatchEventList.UrlData>();
        GC_DispatchEventList.UrlData tChangeName1 = ChatTool.CreateUrlData(splits[2], 0, EChatUrlType.Player, splits[1]);
        vChatInfo.Contents = tChangeName1.ShowStr;
        vChatInfo.Contents += StrDictionary.GetClientDictionaryString("#{2708}", new object[] { "", itemCount, "" });
        GC_DispatchEventList.UrlData item = ChatTool.CreateUrlData(Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemid).Name, vChatInfo.Contents.Length, EChatUrlType.Item, splits[3]);
        vChatInfo.Contents += item.ShowStr;

        if (!string.IsNullOrEmpty(lMsg))
            vChatInfo.Contents += StrDictionary.GetClientDictionaryString("#{1669057}", new object[0]) + lMsg + "\"";
        tUrlDatas.Add(tChangeName1);
        tUrlDatas.Add(item);
        vChatInfo.UrlData = tUrlDatas;

        vChatInfo.Channal = EChannalType.Sys;
        vChatInfo.IsMainPlayerSend = false;
        CheckFriendSysMsg(vChatInfo);
        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2708}", new object[] { lFridNname, itemCount, Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemid).Name }));
        CEventManager.Instance.FireEvent(EEventType.FRIEND_RedPoint);
    }
    #endregion

    #region 发送消息

    /// <summary>
    /// Every call requests a full friend sync first, before the branch below runs. Its reply
    /// arrives through SyncFriendsResponse, which rebuilds the container.
    /// </summary>
    public void SendMessage(long lGuid)
    {
        // 重连之后需要请求最近联系人信息
        {
            GC_DispatchEventList.CG_SyncFriends tCG_SyncRecent = new GC_DispatchEventList.CG_SyncFriends();
            NetworkSystem.Instance.SendMessage(tCG_SyncRecent);
        }

        // Blacklisted targets get a sound and a tip and no UI. Targets that are not yet recent
        // open UI 158 and are added as recent in its callback. Existing recent contacts open UI
        // 158 and are selected after a short delay.
        if (IsBlackList(lGuid))
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
            MessageTipManager.ShowTips(2726);
        }
        else if (!IsRecent(lGuid))
        {
            UIManager.ShowUI(158, (bool bSync, object[] vParams) => { AddRecent(lGuid, true); });
        }
        else
        {
            UIManager.ShowUI(158, OpFriendUI_SendMessage, lGuid);
        }
    }

    private void OpFriendUI_SendMessage(bool bSync, object[] vParam)
    {
        // The guid arrives as an object, so it is turned into a string with string.Concat and
        // parsed back into a long.
        long lGuid = long.Parse(string.Concat(vParam[0]));
        
        StartCoroutineManager.inst.StartCoroutine(StartSendMessage(lGuid));
    }

    /// <summary>
    /// Waits 0.1 seconds after the UI opens before selecting the contact, in the same way as
    /// UpdateFriendList.
    /// </summary>
    private IEnumerator StartSendMessage(long lGuid)
    {
        yield return new WaitForSeconds(0.1f);
        DelayCallSendMessage(lGuid);
    }

    private void DelayCallSendMessage(long lGuid)
    {
        GameManager.gameManager.FriendManager.SetAllSelectFalse();
        CEventManager.Instance.FireEvent<long>(EEventType.ER_SetSelectFriendUnit, lGuid);
    }

    #endregion

    #region 最近联系人存储

    /// <summary>
    /// Writes one JSON object keyed by each guid's string. Vip is always saved as 0, and a RealmLvl
    /// of 0 is saved as 1. An empty recent list writes an empty JsonData.
    /// </summary>
    public void SaveRecent()
    {
        JsonData tRecentList = new JsonData();
        for (int i = 0; i < RecentList.Count; i++)
        {
            FriendUnit tFriendUnit = RecentList[i];
            JsonData tFriendData = new JsonData();
            tFriendData["Group"] = (int)tFriendUnit.Group;
            tFriendData["Type"] = tFriendUnit.Type;
            tFriendData["FriendPoint"] = tFriendUnit.FriendPoint;
            tFriendData["Guid"] = tFriendUnit.Guid;
            tFriendData["Level"] = tFriendUnit.Level;
            tFriendData["MenPai"] = tFriendUnit.Menpai;
            tFriendData["Name"] = tFriendUnit.Name;
            tFriendData["Portrait"] = tFriendUnit.Portrait;
            tFriendData["GulidId"] = tFriendUnit.GulidId;
            tFriendData["IsOnLine"] = tFriendUnit.IsOnline;
            tFriendData["ObjId"] = tFriendUnit.ObjId;
            tFriendData["IsVerrf"] = tFriendUnit.IsVerif;
            tFriendData["GuildName"] = tFriendUnit.GuildName;
            tFriendData["Vip"] = 0;
            if (tFriendUnit.RealmLvl == 0)
                tFriendData["RealmLvl"] = 1;
            else
                tFriendData["RealmLvl"] = tFriendUnit.RealmLvl;
            tRecentList[tFriendUnit.Guid.ToString()] = tFriendData;
        }
        PlayerPreferenceData.FriendRecentList = tRecentList.ToJson();
    }

    public void SaveFriendChat()
    {
    }

    public void SaveSysMsg()
    {
    }

    /// <summary>
    /// If the last saved player guid differs from the current player and IsLoadFriend is still 0,
    /// every friend-related preference is wiped, IsLoadFriend is set to 1 and nothing is restored.
    /// A later Load then reads whatever has been saved since, even for another player, because the
    /// flag stays 1.
    /// </summary>
    public void Load()
    {
        if (PlayerPreferenceData.LastGuid != ObjManager.Instance.MainPlayer.GUID  && PlayerPreferenceData.IsLoadFriend == 0)
        {
            PlayerPreferenceData.FriendRecentList = "";
            PlayerPreferenceData.ChatInfos = "";
            PlayerPreferenceData.SysChatInfos = "";
            PlayerPreferenceData.ChatInfosKey = "";
            PlayerPreferenceData.IsLoadFriend = 1;
            PlayerPreferenceData.NoReadCountDict = "";
            return;
        }

        RecentList.Clear();
        string tRecentList = PlayerPreferenceData.FriendRecentList;
        if (tRecentList != null && !tRecentList.Equals(string.Empty))
        {
            // Entries are read by position from the object SaveRecent wrote. A saved contact who
            // is now a friend is replaced by the live FriendUnit from the container, so the two
            // collections share one object. Duplicates are skipped with IsRecent.
            JsonData vRecentList = JsonMapper.ToObject(tRecentList);
            for (int i = 0; i < vRecentList.Count; i++)
            {
                FriendUnit vFriendUnit = new FriendUnit(vRecentList[i]);
                if (IsFriend(vFriendUnit.Guid))
                {
                    if (!IsRecent(vFriendUnit.Guid))
                    {
                        RecentList.Add(m_FriendContainer.GetFriendUnit(vFriendUnit.Guid));
                    }
                    continue;
                }
                if (!IsRecent(vFriendUnit.Guid)) RecentList.Add(vFriendUnit);
            }
        }

        LoadNoRead();
    }

    /// <summary>
    /// Received messages from the conversation cached in CacheFriendMsgGuid are not counted. Key -1
    /// is always counted even if that value is cached. For example, with 500 cached, a message from
    /// 500 is skipped, one from 600 makes 600's count 1, then 2. The counts are only persisted when
    /// ResetNoReadCount runs.
    /// </summary>
    private void SaveNoRead(long lTargetGuid)
    {
        if (CacheFriendMsgGuid == lTargetGuid && CacheFriendMsgGuid != -1) return;
        if (!m_NoReadCountDict.ContainsKey(lTargetGuid))
        {
            m_NoReadCountDict.Add(lTargetGuid, 1);
        }
        else
        {
            int nCount = m_NoReadCountDict[lTargetGuid];
            nCount++;
            m_NoReadCountDict[lTargetGuid] = nCount;
        }
    }

    private void LoadNoRead()
    { }

    /// <summary>
    /// 切换聊天对象时清除未读数
    /// </summary>
    public void ResetNoReadCount(long lGuid)
    {
        // Only when this guid had a count is it removed and the remaining counts re-saved. They
        // are saved as a JSON object keyed "0", "1", …, with each entry holding Guid and Count.
        if (m_NoReadCountDict.ContainsKey(lGuid))
        {
            m_NoReadCountDict.Remove(lGuid);
            JsonData noReadCount = new JsonData();
            int i = 0;
            Dictionary<long, int>.Enumerator enumerator = m_NoReadCountDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                JsonData person = new JsonData();
                person["Guid"] = enumerator.Current.Key;
                person["Count"] = enumerator.Current.Value;
                noReadCount[i.ToString()] = person;
                i++;
            }
            PlayerPreferenceData.NoReadCountDict = noReadCount.ToJson();
        }
    }

    /// <summary>
    /// A guid with no entry reads as 0, not as a missing value.
    /// </summary>
    public int GetNoReadCount(long lGuid)
    {
        if (m_NoReadCountDict.ContainsKey(lGuid)) return m_NoReadCountDict[lGuid];
        else return 0;
    }

    #endregion

    #region 添加陌生人
    /// <summary>
    /// 打开好友系统
    /// </summary>
    public void PreAddOrDelFriend(string vName, int nMenPai, int nLevel, long lGuid, bool bAddOrDel)
    {
        object[] param = { vName, nMenPai, nLevel, lGuid, bAddOrDel };

        // In a team, a teammate who is known to be offline is refused with a tip. Players who are
        // not teammates go through whatever their online state.
        if (ObjManager.Instance.MainPlayer.IsInTeam())
        {
            TeamMemberUnit memberUnit = GameManager.gameManager.TeamManager.GetMemberByGuid(lGuid);
            if (memberUnit != null && memberUnit.Online == false)
            {
                MessageTipManager.ShowTips(2716);
                return;
            }
        }
        // The parameters are packed into an array in a fixed order. OpenUIOnCall_AddFriend reads
        // them back by index after the UI opens.
        UIManager.ShowUI(96, OpenUIOnCall_AddFriend, param);
    }

    private void OpenUIOnCall_AddFriend(bool bSync, params object[] vParam)
    {
        // Each value is turned back into a string and parsed. bool.Parse accepts the
        // "True"/"False" strings that ToString produces, so the order must match the array built
        // in PreAddOrDelFriend.
        string vName = vParam[0].ToString();
        int nMenPai = int.Parse(vParam[1].ToString());
        int nLevel = int.Parse(vParam[2].ToString());
        long lGuid = long.Parse(vParam[3].ToString());
        bool bAddOrDel = bool.Parse(vParam[4].ToString());
        CEventManager.Instance.FireEvent<string, int, int, long, bool>(EEventType.AddFriend, vName, nMenPai, nLevel, lGuid, bAddOrDel);
    }
    #endregion
}
