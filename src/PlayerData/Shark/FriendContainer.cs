/*
 * Keeps the main player's related players in a guid-keyed dictionary, with one guid list per
 * relation group pointing into it, plus a separate recent-contact list. A recent contact is either
 * the same object as a dictionary unit or a standalone stranger unit. The constructor builds
 * everything from one server snapshot, and later pushes go through AddFriend, UpdateFriendUnit and
 * UpdateRecentList. These keep the group lists in step with each unit's Group and copy new data
 * onto any separate recent entry. Online flags are written to both views, and gift counts live in
 * their own guid-keyed map that is overwritten on each update.
 */
using System.Collections.Generic;

namespace Shark
{
    /// <summary>
    /// The main player's relations as the server syncs them: every related player by guid
    /// (friends, strangers, blacklist), the guids of each relation group, the recent contacts
    /// (newest first), the contacts with unread messages and today's gift counts.
    /// A unit's Group is its relation: 0 friends, 1 strangers, 5 blacklist.
    /// </summary>
    public class FriendContainer
    {
        public const int FriendGroupId = (int)EFriendGroup.Friend;
        public const int StrangerGroupId = (int)EFriendGroup.StranGer;
        public const int BlackNameGroupId = 5;

        /// <summary>
        /// The owner of all related units, dictionary and group entries both; AddFriend and
        /// DelFriend keep every guid in a group list present here.
        /// </summary>
        private Dictionary<long, FriendUnit> m_FriendDict = new Dictionary<long, FriendUnit>();
        /// <summary>
        /// Group id to guids. A guid sits in at most one list, because AddFriend removes it from
        /// all lists before filing it under its current Group.
        /// </summary>
        private Dictionary<int, List<long>> m_FriendGroup = new Dictionary<int, List<long>>();
        /// <summary>
        /// Index 0 is the newest contact. No guid appears twice, since the constructor and
        /// AddRecent skip guids already present.
        /// </summary>
        private List<FriendUnit> m_RecentList = new List<FriendUnit>();
        private List<long> m_NoReadMsgList = new List<long>();
        /// <summary>
        /// Latest gift record per guid; a later record for the same guid replaces the earlier one.
        /// </summary>
        private Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendSendItemRecord> m_SendItemRecord =
            new Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendSendItemRecord>();

        /// <summary>
        /// These getters hand out the live collections, so a caller's changes are seen here
        /// directly.
        /// </summary>
        public Dictionary<long, FriendUnit> FriendDict
        {
            get { return m_FriendDict; }
        }

        public Dictionary<int, List<long>> FriendGroup
        {
            get { return m_FriendGroup; }
        }

        public List<FriendUnit> RecentList
        {
            get { return m_RecentList; }
        }

        public List<long> NoReadMsgList
        {
            get { return m_NoReadMsgList; }
        }

        /// <summary>
        /// Friends are added before recents so that a recent contact who is also held as a friend
        /// shares the same FriendUnit object, and later updates show in both lists.
        /// </summary>
        public FriendContainer(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriend vFriends)
        {
            // The friend and blacklist groups are read by the friend screens even when empty.
            m_FriendGroup.Add(FriendGroupId, new List<long>());
            m_FriendGroup.Add(BlackNameGroupId, new List<long>());
            // A null snapshot leaves empty collections apart from the two default groups.
            if (vFriends == null)
            {
                return;
            }
            for (int i = 0; i < vFriends.Friends.Count; i++)
            {
                AddFriend(vFriends.Friends[i]);
            }
            for (int i = 0; i < vFriends.Recents.Count; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendMember vMember = vFriends.Recents[i];
                // Null or repeated recent entries are skipped, so the first occurrence keeps its
                // place.
                if (vMember == null || IsRecent(vMember.Guid))
                {
                    continue;
                }
                FriendUnit vFriendUnit = GetFriendUnit(vMember.Guid);
                if (vFriendUnit == null)
                {
                    // A recent contact with no relation gets its own stranger unit, which lives
                    // only in m_RecentList and not in m_FriendDict or any group.
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vUnit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit();
                    vUnit.Member = vMember;
                    vUnit.Group = StrangerGroupId;
                    vFriendUnit = new FriendUnit(vUnit);
                }
                m_RecentList.Add(vFriendUnit);
            }
            for (int i = 0; i < vFriends.SendItemRecord.Count; i++)
            {
                SetSendItemRecord(vFriends.SendItemRecord[i]);
            }
        }

        #region 关系
        public FriendUnit GetFriendUnit(long lGuid)
        {
            FriendUnit vFriendUnit = null;
            // Yields null for an unknown guid.
            m_FriendDict.TryGetValue(lGuid, out vFriendUnit);
            return vFriendUnit;
        }

        /// <summary>
        /// Adds a related player, or refreshes the one already held under that guid.
        /// </summary>
        public void AddFriend(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vSmdFriendUnit)
        {
            if (vSmdFriendUnit == null || vSmdFriendUnit.Member == null)
            {
                return;
            }
            long lGuid = vSmdFriendUnit.Member.Guid;
            FriendUnit vFriendUnit = GetFriendUnit(lGuid);
            // The refreshed data may carry a different Group, so the guid leaves every list before
            // InitData and is re-filed by AddToGroup. For example, a unit moving from the friend
            // group to 5 ends up only in the blacklist.
            if (vFriendUnit != null)
            {
                RemoveFromGroup(lGuid);
                vFriendUnit.InitData(vSmdFriendUnit);
            }
            else
            {
                vFriendUnit = new FriendUnit(vSmdFriendUnit);
                m_FriendDict.Add(lGuid, vFriendUnit);
            }
            AddToGroup(vFriendUnit);

            FriendUnit vRecent = GetRecentFriendUnit(lGuid);
            // A recent entry that is a separate object, such as a stranger unit from the
            // constructor or one passed to AddRecent, gets the same data so both views agree.
            if (vRecent != null && vRecent != vFriendUnit)
            {
                vRecent.InitData(vSmdFriendUnit);
            }
        }

        /// <summary>
        /// Leaves any recent entry in place, so a removed player can still be listed among the
        /// recent contacts.
        /// </summary>
        public void DelFriend(long lGuid)
        {
            RemoveFromGroup(lGuid);
            m_FriendDict.Remove(lGuid);
        }

        public void UpdateFriendUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vSmdFriendUnit)
        {
            if (vSmdFriendUnit == null || vSmdFriendUnit.Member == null)
            {
                return;
            }
            // Only players already held go through AddFriend. Anyone else is refreshed only if
            // they are a recent contact, so this method never adds a relation.
            if (m_FriendDict.ContainsKey(vSmdFriendUnit.Member.Guid))
            {
                AddFriend(vSmdFriendUnit);
                return;
            }
            FriendUnit vRecent = GetRecentFriendUnit(vSmdFriendUnit.Member.Guid);
            if (vRecent != null)
            {
                vRecent.InitData(vSmdFriendUnit);
            }
        }

        /// <summary>
        /// The list must not be null; null entries are skipped inside AddFriend.
        /// </summary>
        public void UpdateFriendList(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit> vSmdFriendUnitList)
        {
            for (int i = 0; i < vSmdFriendUnitList.Count; i++)
            {
                AddFriend(vSmdFriendUnitList[i]);
            }
        }

        public int GetFrienCount()
        {
            // Counts the friend group list rather than scanning units by Group; AddFriend keeps
            // the two equal.
            return GetGroupList(FriendGroupId).Count;
        }

        public bool IsFriend(long lGuid)
        {
            FriendUnit vFriendUnit = GetFriendUnit(lGuid);
            // Reads the unit's Group, whereas IsFriendByGroup reads the group list; AddFriend
            // keeps them consistent.
            return vFriendUnit != null && vFriendUnit.Group == FriendGroupId;
        }

        public bool IsBlackList(long lGuid)
        {
            FriendUnit vFriendUnit = GetFriendUnit(lGuid);
            return vFriendUnit != null && vFriendUnit.Group == BlackNameGroupId;
        }

        public bool IsFriendByGroup(long lGuid)
        {
            return GetGroupList(FriendGroupId).Contains(lGuid);
        }

        public bool IsBlackNameByGroup(long lGuid)
        {
            return GetGroupList(BlackNameGroupId).Contains(lGuid);
        }

        /// <summary>
        /// The units of one group, online ones first, each part by level from high to low.
        /// OnlyFriend is the friend group and OnlyBlackName the blacklist.
        /// </summary>
        public List<FriendUnit> GetSortFriendList(EFriendGroup vGroup)
        {
            int nGroupId;
            // Only OnlyBlackName and StranGer map elsewhere; every other value, Friend included,
            // reads the friend group.
            switch (vGroup)
            {
                case EFriendGroup.OnlyBlackName:
                    nGroupId = BlackNameGroupId;
                    break;
                case EFriendGroup.StranGer:
                    nGroupId = StrangerGroupId;
                    break;
                default:
                    nGroupId = FriendGroupId;
                    break;
            }
            List<FriendUnit> vOnline = new List<FriendUnit>();
            List<FriendUnit> vOffline = new List<FriendUnit>();
            // GetGroupList creates a missing group, so asking for strangers registers an empty
            // stranger list.
            List<long> vGuidList = GetGroupList(nGroupId);
            for (int i = 0; i < vGuidList.Count; i++)
            {
                FriendUnit vFriendUnit = GetFriendUnit(vGuidList[i]);
                // Guids without a unit are skipped rather than returned as null rows.
                if (vFriendUnit == null)
                {
                    continue;
                }
                if (vFriendUnit.IsOnline)
                {
                    vOnline.Add(vFriendUnit);
                }
                else
                {
                    vOffline.Add(vFriendUnit);
                }
            }
            // List.Sort is not stable, so units of equal level may come out in any order.
            vOnline.Sort(CompareByLevel);
            vOffline.Sort(CompareByLevel);
            // Example: online levels 50 and 80 with offline level 90 come out as 80, 50, 90.
            vOnline.AddRange(vOffline);
            return vOnline;
        }

        public void SetFriendIsOnLine(long lGuid)
        {
            SetOnline(lGuid, true);
        }

        public void SetFriendIsOutLine(long lGuid)
        {
            SetOnline(lGuid, false);
        }
        #endregion

        #region 最近联系人
        public FriendUnit GetRecentFriendUnit(long lGuid)
        {
            // A linear scan, kept short by the MAX_RECENT_COUNT cap in AddRecent.
            for (int i = 0; i < m_RecentList.Count; i++)
            {
                if (m_RecentList[i].Guid == lGuid)
                {
                    return m_RecentList[i];
                }
            }
            return null;
        }

        public bool IsRecent(long lGuid)
        {
            return GetRecentFriendUnit(lGuid) != null;
        }

        public bool IsRecentOnTop(long lGuid)
        {
            return m_RecentList.Count > 0 && m_RecentList[0].Guid == lGuid;
        }

        /// <summary>
        /// Puts a new contact at the top; the oldest ones past MAX_RECENT_COUNT drop off.
        /// </summary>
        public void AddRecent(FriendUnit vFriendUnit)
        {
            // A contact already present is neither moved nor replaced here; GetSortRecentList does
            // the moving.
            if (vFriendUnit == null || IsRecent(vFriendUnit.Guid))
            {
                return;
            }
            m_RecentList.Insert(0, vFriendUnit);
            // Trims from the end, so the oldest contacts drop first.
            while (m_RecentList.Count > FriendManager.MAX_RECENT_COUNT)
            {
                m_RecentList.RemoveAt(m_RecentList.Count - 1);
            }
        }

        public void DelRecent(FriendUnit vFriendUnit)
        {
            if (vFriendUnit == null)
            {
                return;
            }
            // Matches by guid, not by reference, so a separate unit for the same player is removed
            // as well.
            for (int i = 0; i < m_RecentList.Count; i++)
            {
                if (m_RecentList[i].Guid == vFriendUnit.Guid)
                {
                    m_RecentList.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Refreshes the recent contacts that the server sent again.
        /// </summary>
        public void UpdateRecentList(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit> vSmdFriendUnitList)
        {
            for (int i = 0; i < vSmdFriendUnitList.Count; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vUnit = vSmdFriendUnitList[i];
                if (vUnit == null || vUnit.Member == null)
                {
                    continue;
                }
                FriendUnit vRecent = GetRecentFriendUnit(vUnit.Member.Guid);
                if (vRecent != null)
                {
                    vRecent.InitData(vUnit);
                }
            }
        }

        /// <summary>
        /// Moves the contact lTopGuid (if it is one) to the top, keeping the others in order.
        /// </summary>
        public void GetSortRecentList(long lTopGuid = -1)
        {
            // Starts at 1 because index 0 is already on top. With the default -1 nothing moves
            // unless a unit has guid -1. Example: for [A, B, C] with lTopGuid C, the list becomes
            // [C, A, B].
            for (int i = 1; i < m_RecentList.Count; i++)
            {
                if (m_RecentList[i].Guid == lTopGuid)
                {
                    FriendUnit vTop = m_RecentList[i];
                    m_RecentList.RemoveAt(i);
                    m_RecentList.Insert(0, vTop);
                    return;
                }
            }
        }
        #endregion

        #region 赠送
        public void SetSendItemRecord(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendSendItemRecord vSendItemRecord)
        {
            if (vSendItemRecord == null)
            {
                return;
            }
            // Keyed by the record's own guid, so this both inserts and overwrites.
            m_SendItemRecord[vSendItemRecord.Guid] = vSendItemRecord;
        }

        /// <summary>
        /// How many gifts were sent to this player on the day the server last recorded.
        /// </summary>
        public int GetSendItemCount(long lGuid)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendSendItemRecord vRecord = null;
            // Players with no record count as zero gifts.
            if (m_SendItemRecord.TryGetValue(lGuid, out vRecord))
            {
                return vRecord.SendCount;
            }
            return 0;
        }
        #endregion

        private List<long> GetGroupList(int nGroupId)
        {
            List<long> vList = null;
            // A missing group is added on demand, so callers always get a live list they can keep.
            if (!m_FriendGroup.TryGetValue(nGroupId, out vList))
            {
                vList = new List<long>();
                m_FriendGroup.Add(nGroupId, vList);
            }
            return vList;
        }

        private void AddToGroup(FriendUnit vFriendUnit)
        {
            List<long> vList = GetGroupList(vFriendUnit.Group);
            // The Contains check keeps a guid from being listed twice in one group.
            if (!vList.Contains(vFriendUnit.Guid))
            {
                vList.Add(vFriendUnit.Guid);
            }
        }

        private void RemoveFromGroup(long lGuid)
        {
            // Clears every group, because the unit's old Group may already be overwritten when
            // this runs.
            foreach (List<long> vList in m_FriendGroup.Values)
            {
                vList.Remove(lGuid);
            }
        }

        private void SetOnline(long lGuid, bool bIsOnline)
        {
            // When the dictionary unit and the recent entry are the same object, the flag is
            // simply written twice with the same value.
            FriendUnit vFriendUnit = GetFriendUnit(lGuid);
            if (vFriendUnit != null)
            {
                vFriendUnit.IsOnline = bIsOnline;
            }
            FriendUnit vRecent = GetRecentFriendUnit(lGuid);
            if (vRecent != null)
            {
                vRecent.IsOnline = bIsOnline;
            }
        }

        private static int CompareByLevel(FriendUnit a, FriendUnit b)
        {
            // Comparing b to a gives descending order, highest level first.
            return b.Level.CompareTo(a.Level);
        }
    }
}
