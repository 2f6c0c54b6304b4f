/*
 * Tracks pending notification events in several collections: a cache queue of incoming events, a
 * wait list, a current list whose units are pushed to the friend message box through refresh
 * events, and a separate queue of locally detected reminders that holds one unit per type.
 * Incoming payloads are wrapped into an EventUnit by AddCacheEventQueue, and callers move units
 * between collections through the exposed queue and list properties. The UpdateCurList methods
 * merge or drop payloads of an existing current unit and fire refresh and close events.
 * CheckNewEventQueue inspects player, backpack, equipment and mission data to queue reminders. One
 * deferred activity action is stored for ExcetueLeaveEvent, and FuncPerManager scans a
 * function-prepare table to pick which prepare notice to show.
 */
using System;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using Games.Item;
using Games.Mission;

/// <summary>
/// One pending event; which payload it carries depends on EventType: Team uses TeamDataList, Guild
/// uses GuildDataList, Activity uses AcitivityID and GuaJiTunshi uses GuaJiTunShiData.
/// </summary>
public class EventUnit
{
    /// <summary>
    /// Both payload lists are created here and their properties have no setter, so callers add to
    /// or clear these same list instances rather than replacing them.
    /// </summary>
    public EventUnit()
    {
        m_TeamDataList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite>();
        m_GuildDataList = new List<Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret>();
    }

    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite> TeamDataList
    {
        get
        {
            return m_TeamDataList;
        }
    }

    public List<Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret> GuildDataList
    {
        get
        {
            return m_GuildDataList;
        }
    }

    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret GuaJiTunShiData { get; set; }

    public int EventType
    {
        set
        {
            m_EventType = value;
        }
        get
        {
            return m_EventType;
        }
    }

    public int AcitivityID
    {
        get;
        set;
    }

    /// <summary>
    /// The reminder checks set this to -1, except CheckShouHu, which stores the item id that
    /// triggered its reminder.
    /// </summary>
    public int nIndexShouhu
    {
        set;
        get;
    }

    int m_EventType;
    List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite> m_TeamDataList;
    List<Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret> m_GuildDataList;
}

public class FuncEventManager
{
    public FuncEventManager()
    {
        m_CacheEventQueue = new Queue<EventUnit>();
        m_WaitEventList = new List<EventUnit>();
        m_CurEventList = new List<EventUnit>();
        m_NewCacheEventQueue = new Queue<EventUnit>();
        // No leave action is pending until SetLeaveCopySceneEvent stores one.
        m_LeaveCopySceneEventUnit = null;
    }

    public List<EventUnit> CurEventList
    {
        get
        {
            return m_CurEventList;
        }
    }

    public Queue<EventUnit> CacheEventQueue
    {
        get
        {
            return m_CacheEventQueue;
        }
    }

    public List<EventUnit> WaitEventQueue
    {
        get
        {
            return m_WaitEventList;
        }
    }

    public EventUnit CacheEventUnitData
    {
        get
        {
            return m_CacheEventUnitData;
        }
        set
        {
            m_CacheEventUnitData = value;
        }
    }

    public int CacheActivityID
    {
        get;
        set;
    }

    public Queue<EventUnit> NewCacheEventQueue
    {
        get
        {
            return m_NewCacheEventQueue;
        }
    }

    /// <summary>
    /// Looks in the cache queue first and then the current list, and returns true on the first unit
    /// of the type; the wait list and the new queue are not searched here.
    /// </summary>
    public bool IsContainsCurList(int nType)
    {
        IEnumerator<EventUnit> it = m_CacheEventQueue.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.EventType == nType)
            {
                return true;
            }
        }

        for (int i = 0; i < m_CurEventList.Count; i++)
        {
            if (m_CurEventList[i].EventType == nType)
            {
                return true;
            }
        }
        return false;

    }

    public bool IsContainsWaitList(int nType)
    {
        for (int i = 0; i < m_WaitEventList.Count; i++)
        {
            if (m_WaitEventList[i].EventType == nType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans from the end and removes only the last unit with the given type, so earlier units of
    /// that type remain; an empty list or an absent type changes nothing.
    /// </summary>
    public void RemoveCurList(int nType)
    {
        if (m_CurEventList.Count > 0)
        {
            for (int i = m_CurEventList.Count - 1; i >= 0; i--)
            {
                if (m_CurEventList[i].EventType == nType)
                {
                    m_CurEventList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Merges a new payload into each current unit of the type. vParam[0] must hold the payload
    /// object for Team, Guild and GuaJiTunshi, or a value whose text parses as an int for Activity.
    /// If no current unit has the type, nothing is added.
    /// </summary>
    public void UpdateCurList_Common(int nType, params object[] vParam)
    {
        for (int i = 0; i < m_CurEventList.Count; i++)
        {
            EventUnit temp = m_CurEventList[i];
            if (temp.EventType == nType)
            {
                switch (nType)
                {
                    case (int)EUIEventType.Team:
                         Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite msg_T = vParam[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite;
                        // Walks backwards so RemoveAt does not shift entries not yet visited. An
                        // older invite is dropped when it has the same sender guid (both
                        // specified), the same UserGuid or the same TeamId. Example: stored
                        // invites with TeamId 5 and 7 and a new invite for team 7 from other
                        // users: the team 7 entry is removed and the new one appended, leaving 5
                        // and the new 7.
                        for(int j = temp.TeamDataList.Count - 1;j >= 0;j--)
                        {
                            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite tepcMsg = temp.TeamDataList[j];
                            if(tepcMsg.SenderGuidSpecified && msg_T.SenderGuidSpecified && tepcMsg.SenderGuid == msg_T.SenderGuid)
                            {
                                temp.TeamDataList.RemoveAt(j);
                            }
						else  if(tepcMsg.UserGuid == msg_T.UserGuid)
						{
							temp.TeamDataList.RemoveAt(j);
						}
						else if(tepcMsg.TeamId == msg_T.TeamId)
						{
							temp.TeamDataList.RemoveAt(j);
						}
                         }
                        // Appended after the removals, so the newest invite is last; the refresh
                        // event carries the unit, and a second event updates the red tag.
                        m_CurEventList[i].TeamDataList.Add(vParam[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite);
                        CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);
                        CEventManager.Instance.FireEvent(EEventType.RefreshFriendMsgBoxRedTag);
                        break;
                    case (int)EUIEventType.Guild:
                        Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret msg_G = vParam[0] as Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret;
                        // Only the first stored invite with the same PlayerId and GuildId is
                        // removed before the new one is appended; forward iteration is fine
                        // because the loop breaks right after RemoveAt.
                        for (int j = 0; j < m_CurEventList[i].GuildDataList.Count; j++)
                        {
                            Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret tepcMsg = m_CurEventList[i].GuildDataList[j];
                            if (msg_G.PlayerId == tepcMsg.PlayerId && msg_G.GuildId == tepcMsg.GuildId)
                            {
                                m_CurEventList[i].GuildDataList.RemoveAt(j);
                                break;
                            }
                        }
                        m_CurEventList[i].GuildDataList.Add(vParam[0] as Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret);
                        CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);
                        CEventManager.Instance.FireEvent(EEventType.RefreshFriendMsgBoxRedTag);
                        break;
                    case (int)EUIEventType.Activity:

                        // The parsed value replaces the unit's AcitivityID; int.Parse throws when
                        // the text is not an integer. The Activity and GuaJiTunshi branches fire
                        // no red-tag event.
                        int nGetFriendPoint = int.Parse(vParam[0].ToString());
                        m_CurEventList[i].AcitivityID = nGetFriendPoint;
                        CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);
                        break;
                    case (int)EUIEventType.GuaJiTunshi:
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret msg_guaji = vParam[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret;
                        m_CurEventList[i].GuaJiTunShiData = msg_guaji;
                        CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the given invite by reference, not by field values, so vMsg must be the same object
    /// that was stored. Only the first current Team unit is touched. The refresh event fires even
    /// when nothing was removed, and CloseFriendMsgBox follows once that unit's invite list is
    /// empty.
    /// </summary>
    public void UpdateCurList_Team(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite vMsg)
    {
        for (int i = 0; i < m_CurEventList.Count; i++)
        {
            if (m_CurEventList[i].EventType == (int)EUIEventType.Team)
            {
                List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite> tempList = m_CurEventList[i].TeamDataList;
                for (int j = 0; j < tempList.Count; j++)
                {
                    if ((object)tempList[j] == (object)vMsg)
                    {
                        tempList.RemoveAt(j);
                        break;
                    }
                }
                CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);

                if (tempList.Count == 0)
                {
                    CEventManager.Instance.FireEvent<int>(EEventType.CloseFriendMsgBox, (int)EUIEventType.Team);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Matches by GuildId alone and removes only the last stored invite for that guild, scanning
    /// from the end, so one invite goes per call even when several share the GuildId.
    /// </summary>
    public void UpdateCurList_Guild(Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret vMsg)
    {
        for (int i = 0; i < m_CurEventList.Count; i++)
        {
            if (m_CurEventList[i].EventType == (int)EUIEventType.Guild)
            {
                List<Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret> tempList = m_CurEventList[i].GuildDataList;
                for (int j = tempList.Count - 1; j >= 0; j--)
                {
                    if (tempList[j].GuildId == vMsg.GuildId)
                    {
                        tempList.RemoveAt(j);
                        break;
                    }
                }
                CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);
                if (tempList.Count == 0)
                {
                    CEventManager.Instance.FireEvent<int>(EEventType.CloseFriendMsgBox, (int)EUIEventType.Guild);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Empties the first current Team unit's invites and fires refresh, then close; the unit itself
    /// stays in the current list.
    /// </summary>
    public void CleanUpListTeamInvite()
    {
        for (int i = 0; i < m_CurEventList.Count; i++)
        {
            if (m_CurEventList[i].EventType == (int)EUIEventType.Team)
            {
                List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite> tempList = m_CurEventList[i].TeamDataList;
                if (tempList != null)
                {
                    tempList.Clear();
                }
                
                CEventManager.Instance.FireEvent<EventUnit>(EEventType.RefreshFriendMsgBox, m_CurEventList[i]);
                CEventManager.Instance.FireEvent<int>(EEventType.CloseFriendMsgBox, (int)EUIEventType.Team);
                break;
            }
        }
    }

    /// <summary>
    /// Appends vData's team or guild payloads to every wait unit of the same type. FriendPoint and
    /// other types change nothing, and vData's activity id and GuaJiTunShiData are not copied. If
    /// no wait unit has the type, nothing is added.
    /// </summary>
    public void UpdateWaitListe(EventUnit vData)
    {
        for (int i = 0; i < m_WaitEventList.Count; i++)
        {
            if (m_WaitEventList[i].EventType == vData.EventType)
            {
                int nType = vData.EventType;
                switch (nType)
                {
                    case (int)EUIEventType.FriendPoint:

                        break;
                    case (int)EUIEventType.Team:
                        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite> tempTeam = vData.TeamDataList;
                        for (int j = 0; j < tempTeam.Count; j++)
                        {
                            m_WaitEventList[i].TeamDataList.Add(tempTeam[j]);
                        }
                        break;
                    case (int)EUIEventType.Guild:
                        List<Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret> tempGuild = vData.GuildDataList;
                        for (int j = 0; j < tempGuild.Count; j++)
                        {
                            m_WaitEventList[i].GuildDataList.Add(tempGuild[j]);
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Enqueues a new unit without checking for one of the same type, so the cache queue can hold
    /// several units of a type. When vParam is null, the unit carries only its type. Team and Guild
    /// payloads are cast with 'as', so a payload of another type is added as null.
    /// </summary>
    public void AddCacheEventQueue(int nType, params object[] vParam)
    {

        EventUnit vUnit = new EventUnit();
        vUnit.EventType = nType;
        if (vParam != null)
        {
            switch (nType)
            {
                case (int)EUIEventType.FriendPoint:
                    break;
                case (int)EUIEventType.Team:
                    vUnit.TeamDataList.Add(vParam[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite);
                    break;
                case (int)EUIEventType.Guild:
                    vUnit.GuildDataList.Add(vParam[0] as Shark.GC_DispatchEventList.GC_InviteGuildToPlayer_Ret);
                    break;
                case (int)EUIEventType.Activity:
                    int activityID= int.Parse(vParam[0].ToString());
                    vUnit.AcitivityID = activityID;
                    break;
                case (int)EUIEventType.GuaJiTunshi:
                    vUnit.GuaJiTunShiData = vParam[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret;
                    break;
            }
        }
        m_CacheEventQueue.Enqueue(vUnit);
    }

    #region WaitEventList
    public void AddWaitEventList(EventUnit vData)
    {
        m_WaitEventList.Add(vData);
    }
    /// <summary>
    /// Removes and returns the oldest wait unit; on an empty list the index throws
    /// ArgumentOutOfRangeException, so check WaitEventQueue.Count or IsContainsWaitList first.
    /// </summary>
    public EventUnit DequeueWaitEventList()
    {
        EventUnit vData = m_WaitEventList[0];
        m_WaitEventList.RemoveAt(0);

        return vData;
    }

    #endregion
    #region New
    /// <summary>
    /// De-duplicates by EventType only: if the new queue already holds a unit of the type, vData is
    /// ignored even when its nIndexShouhu differs. For example, a second 补充药水 reminder is dropped
    /// while the first is still queued.
    /// </summary>
    public void AddNewEventQueue(EventUnit vData)
    {
        bool bContain = false;
        IEnumerator<EventUnit> it = m_NewCacheEventQueue.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.EventType == vData.EventType)
            {
                bContain = true;
                break;
            }
        }
        if (!bContain)
        {
            m_NewCacheEventQueue.Enqueue(vData);

        }

    }
    public bool IsContainsNewQueue(int nType)
    {
        IEnumerator<EventUnit> it = m_NewCacheEventQueue.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.EventType == nType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Updates the first unit of the type and then returns. Only GuaJiTunshi has a payload to
    /// replace; other types are found but left unchanged.
    /// </summary>
    public void UpdateNewQueue(int nType, params object[] vParam)
    {
        IEnumerator<EventUnit> it = m_NewCacheEventQueue.GetEnumerator();
        while (it.MoveNext())
        {
            EventUnit vData = it.Current;
            if (vData.EventType == nType)
            {
                switch (nType)
                {
                    case (int)EUIEventType.GuaJiTunshi:
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret msg_guaji = vParam[0] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret;
                        vData.GuaJiTunShiData = msg_guaji;
                        break;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Runs the checks in a fixed order, and AddNewEventQueue appends, so reminders are queued in
    /// that order; IsInit only affects the VIP check.
    /// </summary>
    public void CheckNewEventQueue(bool IsInit = false)
    {
        CheckGuJiEvene();
        CheckMedicne();
        CheckShouHu();
        CheckFindReward();
        CheckVIPExpires(IsInit);
    }
   
    /// <summary>
    /// Queues a GuaJiEquipJianding reminder when OCMinutes is below 60 and the player level is
    /// above 60. For example, 45 minutes at level 61 queues it, while level 60 does not.
    /// </summary>
    public void CheckGuJiEvene()
    {
        //挂机结束未领取
        if (GameManager.gameManager.PlayerDataPool.OCMinutes < 60 && GameManager.gameManager.PlayerDataPool.AttrData.Level > 60)
        {
            EventUnit vData = new EventUnit();
            vData.EventType = (int)EUIEventType.GuaJiEquipJianding;
            vData.nIndexShouhu = -1;
            AddNewEventQueue(vData);
        }
    }

    /// <summary>
    /// All five conditions must hold: VIP level 0, a nonzero VipTime, a nonzero OldVipLvl, the
    /// EMFlag_ChongzhiAwardToday mission flag set, and the caller's flag. The mission flag is then
    /// cleared, so the reminder is not queued again until that flag is set anew.
    /// </summary>
    public void CheckVIPExpires(bool IsShowVIPExpires)
    {
        if(GameManager.gameManager.PlayerDataPool.VipLvl == 0
            && GameManager.gameManager.PlayerDataPool.VipTime != 0
            && GameManager.gameManager.PlayerDataPool.OldVipLvl != 0
            && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFlag_ChongzhiAwardToday)
            && IsShowVIPExpires)
        {
            EventUnit game = new EventUnit();
            game.EventType = (int)EUIEventType.  Vip到期;
            game.nIndexShouhu = -1;
            AddNewEventQueue(game);

 GameManager.gameManager.MissionManager.Missions.SetMissionFlagById(EMissionFlagId.EMFlag_ChongzhiAwardToday,false);
        }
    }

    /// <summary>
    /// Skips players below level 20 and players with the EGuaJiGST_AutoMedicine setting on.
    /// Otherwise it queues 补充药水 when the backpack holds fewer than 10 of item 102000001; for
    /// example, 9 queues it and 10 does not.
    /// </summary>
    public void CheckMedicne()
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 20)
        {
            return;
        }
        if (GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGuaJiGST_AutoMedicine))
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(102000001) < 10)
        {
            EventUnit vData = new EventUnit();
            vData.EventType = (int)EUIEventType.补充药水;
            vData.nIndexShouhu = -1;
            AddNewEventQueue(vData);
        }
    }

    /// <summary>
    /// Counts mission data ids 751 through 779 whose value modulo 100 is positive, and queues 钻石寻宝
    /// when three or more qualify. For example, values 205, 300 and 1 give remainders 5, 0 and 1,
    /// which counts two.
    /// </summary>
    public void CheckFindReward()
    {
        int nCount = 0;
        for(int i = 751;i < 780;i++)
        {
            if(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i) % 100 > 0)
            {
                nCount++;
            }
        }
        if(nCount >= 3)
        {
            EventUnit vData = new EventUnit();
            vData.EventType = (int)EUIEventType.钻石寻宝;
            vData.nIndexShouhu = -1;
            AddNewEventQueue(vData);
        }
    }

    /// <summary>
    /// Tracks one weapon and one armor candidate. A value of 0 means none found; -1 blocks that
    /// pair because one of its items has an ActiveTime not before the current server time; any
    /// other value is the triggering item id.
    /// </summary>
    public void CheckShouHu()
    {
        int nWeaponShouhuId = 0;
        int nArmorShouhuId = 0;
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.BackPack.GetList().Count; i++)
        {
            CItem vItem = GameManager.gameManager.PlayerDataPool.BackPack.GetList()[i];
            // Only backpack equipment whose ActiveTime is not -1 is considered. An item past its
            // ActiveTime becomes the candidate unless the pair is blocked: 110010043 and 110010063
            // only fill an empty slot, while 110010053 and 110010073 overwrite a filled one. An
            // item not yet past its ActiveTime blocks its pair with -1.
            if (vItem.ActiveTime != -1 && vItem.IsEquipMent())
            {
                if (vItem.ActiveTime < ServerTimeHelper.CurServerTime)
                {
                    if (110010043 == vItem.ItemId && nWeaponShouhuId == 0 && nWeaponShouhuId != -1)
                    {
                        nWeaponShouhuId = vItem.ItemId;
                    }
                    else if (110010053 == vItem.ItemId  && nWeaponShouhuId != -1)
                    {
                        nWeaponShouhuId = vItem.ItemId;
                    }
                    else if (110010063 == vItem.ItemId  && nArmorShouhuId == 0 && nArmorShouhuId != -1)
                    {
                        nArmorShouhuId = vItem.ItemId;
                    }
                   else  if (110010073 == vItem.ItemId && nArmorShouhuId != -1)
                    {
                        nArmorShouhuId = vItem.ItemId;
                    }
                }
                else
                {
                    if (110010043 == vItem.ItemId  || 110010053 == vItem.ItemId)
                    {
                        nWeaponShouhuId = -1;
                    }

                    if (110010063 == vItem.ItemId || 110010073 == vItem.ItemId)
                    {
                        nArmorShouhuId = -1;
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipPack.GetList().Count; i++)
        {
            CItem vItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetList()[i];
            // An equipped item of either pair whose ActiveTime is not before the current server
            // time blocks that pair, even when the backpack already produced a candidate. The
            // continue only skips the armor test, which a weapon id cannot match.
            if (vItem.ActiveTime >= ServerTimeHelper.CurServerTime)
            {
                if (vItem.ItemId == 110010053 || vItem.ItemId == 110010043)
                {
                    nWeaponShouhuId = -1;
                    continue;
                }
            }

            if (vItem.ActiveTime >= ServerTimeHelper.CurServerTime)
            {
                if (vItem.ItemId == 110010063 || vItem.ItemId == 110010073)
                {
                    nArmorShouhuId = -1;
                }
            }
        }

        // A reminder is queued only for a positive candidate id, and that id is stored in
        // nIndexShouhu.
        if (nWeaponShouhuId != 0 && nWeaponShouhuId != -1)
        {
            if (nWeaponShouhuId == 110010043 || nWeaponShouhuId == 110010053)
            {
                EventUnit vData = new EventUnit();
                vData.EventType = (int)EUIEventType.武器守护;
                vData.nIndexShouhu = nWeaponShouhuId;
                AddNewEventQueue(vData);
            }
        }

        if (nArmorShouhuId != 0 && nArmorShouhuId != -1)
        {
            if (nArmorShouhuId == 110010063 || nArmorShouhuId == 110010073)
            {
                EventUnit vData = new EventUnit();
                vData.EventType = (int)EUIEventType.武器守护;
                vData.nIndexShouhu = nArmorShouhuId;
                AddNewEventQueue(vData);
            }
        }
    }
    #endregion

    #region 离开副本场景事件
    /// <summary>
    /// Only ECEType_Activity is stored, with vParams[0] parsed as the activity id. A new activity
    /// replaces any earlier stored unit, while other types leave the stored unit in place.
    /// </summary>
    public void SetLeaveCopySceneEvent(ELeaveCopySceneEventType eType, params object[] vParams)
    {
        if (eType == ELeaveCopySceneEventType.ECEType_Activity)
        {
            LeaveCopySceneEventUnit vUnit = new LeaveCopySceneEventUnit();
            vUnit.LeaveType = eType;
            vUnit.ActivityID = int.Parse(vParams[0].ToString());
            m_LeaveCopySceneEventUnit = vUnit;
        }
    }

    /// <summary>
    /// Runs the stored action at most once: the unit is cleared after the switch whether or not the
    /// activity row was found.
    /// </summary>
    public void ExcetueLeaveEvent()
    {
        if (m_LeaveCopySceneEventUnit != null)
        {
            ELeaveCopySceneEventType vEventType = m_LeaveCopySceneEventUnit.LeaveType;
            switch (vEventType)
            {
                case ELeaveCopySceneEventType.ECEType_Activity:
                    Tab_ActivityBase vActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_LeaveCopySceneEventUnit.ActivityID);
                    if (vActivity != null)
                    {
                        ActivityUtils.ActivityOnClick(vActivity);
                    }
                    break;

            }
            m_LeaveCopySceneEventUnit = null;
        }
    }
    #endregion

    Queue<EventUnit> m_NewCacheEventQueue;
    EventUnit m_CacheEventUnitData;
    Queue<EventUnit> m_CacheEventQueue;
    List<EventUnit> m_WaitEventList;
    List<EventUnit> m_CurEventList;

    LeaveCopySceneEventUnit m_LeaveCopySceneEventUnit;
}

public class LeaveCopySceneEventUnit
{
    public Games.GlobeDefine.ELeaveCopySceneEventType LeaveType { get; set; }
    public int ActivityID { get; set; }
    public int CopySceneID { get; set; }
}

/// <summary>
/// InitFuncPerManager must run first; until then m_SortList is null and CheckFuncPerpare returns
/// without firing any event.
/// </summary>
public class FuncPerManager
{
    public void InitFuncPerManager()
    {

        // Rows are copied in the order the dictionary enumerates them and are not sorted, so the
        // first-match rule in CheckFuncPerpare follows that order.
        m_SortList = new List<Tab_FunctionPrepare>();
        Dictionary<int, Tab_FunctionPrepare> data = DataInstance<Tab_FunctionPrepare>.Instance.GetData();
        if (data != null && data.Count > 0)
        {
            Dictionary<int, Tab_FunctionPrepare>.Enumerator it = data.GetEnumerator();
            while (it.MoveNext())
            {
                m_SortList.Add(it.Current.Value);
            }
        }
    }

    /// <summary>
    /// Stops at the first row, skipping UnlockType 2, whose PassIndex mission data is not 1: a
    /// value of -1 closes the prepare UI, and any other value shows that row. If every checked row
    /// has the value 1, or every row has UnlockType 2, the close event fires after the loop.
    /// Example: values 1 then 0 show the second row; values 1 then -1 close.
    /// </summary>
    public void CheckFuncPerpare()
    {
        if (m_SortList != null && m_SortList.Count > 0)
        {
            for (int i = 0; i < m_SortList.Count; i++)
            {
                Tab_FunctionPrepare tepcUnit = m_SortList[i];
                if (m_SortList[i].UnlockType != 2)
                {
                    int itest = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tepcUnit.PassIndex);
                    if (itest == -1)
                    {
                        CEventManager.Instance.FireEvent(EEventType.FunctionPreparyClose);
                        return;
                    }
                    else if (itest != 1)
                    {
                        CEventManager.Instance.FireEvent<Tab_FunctionPrepare>(EEventType.ShowFunctionPrepare, tepcUnit);
                        Tab_SceneClass tepcScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
                        // The extra NoFlyShow event is skipped in PK scenes, in scenes 101 and
                        // 100, and when the running scene has no table row.
                        if (tepcScene != null && tepcScene.Type != (int)ESceneType.ESceneType_PkScene && tepcScene.SceneID != 101 && tepcScene.SceneID != 100)
                        {
                            CEventManager.Instance.FireEvent(EEventType.UIFunctionPrepare_NoFlyShow);
                        }
                        return;
                    }
                }
               
            }
            CEventManager.Instance.FireEvent(EEventType.FunctionPreparyClose);
        }
    }

    protected List<Tab_FunctionPrepare> m_SortList;
}
