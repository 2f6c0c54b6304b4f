/*
 * Holds client-side guild data in one of two shapes, chosen by the constructor. One shape is a
 * list of guilds keyed by guild id and ranked by combat value. The other is one current guild
 * wrapped in a GuildMemberUnit, plus a member dictionary keyed by character id. Current-guild
 * methods do nothing or return null for a list-built container, but a few setters and the dividend
 * helpers dereference it directly and need the single-guild constructor. GuildSortCompare orders
 * member records for display, and GuildMemberUnit copies a guild record field by field, sharing
 * its member, proposer, group and announcement lists by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shark
{
    public class GuildContainer
    {
        /// <summary>
        /// Character ids already put into m_GuildMemberDict by the single-guild constructor, used
        /// there to skip repeated ids. AddGuildMember and DelGuildMember do not update it.
        /// </summary>
        private List<long> haveAddMember = new List<long>();
        /// <summary>
        /// Filled only by the guild-list constructor and keyed by guild Guid. Records with id -1
        /// are skipped, and when an id repeats the first record is kept.
        /// </summary>
        private Dictionary<long, GuildMemberUnit> m_GuildDict = new Dictionary<long, GuildMemberUnit>();
        /// <summary>
        /// Filled only by the single-guild constructor. Its values are the same member objects as
        /// in CurGuild.GuildMemberDataList, so field changes made through this dictionary show in
        /// that list. Adding or removing keys here leaves the list unchanged.
        /// </summary>
        private Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> m_GuildMemberDict = new Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
        /// <summary>
        /// Reused buffer returned by GetGuildsList; its contents are replaced on every call.
        /// </summary>
        private List<GuildMemberUnit> m_GuildsList = new List<GuildMemberUnit>();
        /// <summary>
        /// Sorted copy of the current guild's members, cleared and refilled by
        /// SortGuildMemberByType.
        /// </summary>
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> m_GuildMemberList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
        /// <summary>
        /// Set only by the single-guild constructor; stays null for a container built from a guild
        /// list.
        /// </summary>
        private GuildMemberUnit m_CurGuild;

        /// <summary>
        /// Exposes the list itself, so callers that keep it see it cleared and refilled by each
        /// SortGuildMemberByType call. A list assigned through the setter is the one refilled next.
        /// </summary>
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMembers
        {
            get { return m_GuildMemberList; }
            set { m_GuildMemberList = value; }
        }


        // 公会字典
        public Dictionary<long, GuildMemberUnit> GuildDict
        {
            // Empty for a container built from a single guild.
            get { return m_GuildDict; }
        }
        // 公会成员字典
        public Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMemberDict
        {
            // Empty for a container built from a guild list.
            get { return m_GuildMemberDict; }
        }

        /// <summary>
        /// 当前所在的公会
        /// </summary>
        public GuildMemberUnit CurGuild
        {
            get { return m_CurGuild; }
        }

        // 初始化公会字典
        public GuildContainer(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData> list)
        {
            if (m_GuildDict.Count > 0)
            {
                m_GuildDict.Clear();
            }
            // Each record with a Guid other than -1 becomes a GuildMemberUnit, and an empty list
            // leaves the dictionary empty. A null list throws when Count is read.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Guid != -1L)
                {
                    GuildMemberUnit gmd = new GuildMemberUnit(list[i]);
                    // When an id repeats, the first record wins and later ones are dropped without
                    // error.
                    if (!m_GuildDict.ContainsKey(list[i].Guid))
                    {
                        m_GuildDict.Add(list[i].Guid, gmd);
                    }
                }
            }
            // 排公会ID
            int rankKey = 1;
            // Ranks start at 1 and follow descending CombatValue: values 500, 800 and 300 give
            // ranks 2, 1 and 3. OrderByDescending is stable, so equal values get consecutive ranks
            // in the dictionary's enumeration order rather than a shared rank.
            foreach (var x in m_GuildDict.Values.OrderByDescending(x => x.CombatValue))
            {
                m_GuildDict[x.GuildGuidId].RankId = rankKey++;
            }
        }
        /// <summary>
        /// 初始化当前所在公会的成员字典
        /// </summary>
        /// <param name="curGuildData">当前公会数据</param>
        public GuildContainer(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData curGuildData)
        {
            // The wrapper keeps a reference to curGuildData.Members, the same list the loop below
            // reads, so the dictionary and CurGuild.GuildMemberDataList start with the same
            // objects.
            m_CurGuild = new GuildMemberUnit(curGuildData);
            if (m_GuildMemberDict.Count > 0)
            {
                m_GuildMemberDict.Clear();
                haveAddMember.Clear();
            }
            // Members with CharGuid -1 are skipped, and a repeated CharGuid keeps its first
            // record. Checking haveAddMember first keeps Dictionary.Add from throwing on the
            // repeat.
            for (int i = 0; i < curGuildData.Members.Count; i++)
            {
                if (curGuildData.Members[i].CharGuid != -1L && !haveAddMember.Contains(curGuildData.Members[i].CharGuid))
                {
                    m_GuildMemberDict.Add(curGuildData.Members[i].CharGuid, curGuildData.Members[i]);
                    haveAddMember.Add(curGuildData.Members[i].CharGuid);
                }
            }
        }
        // 获取公会列表
        public List<GuildMemberUnit> GetGuildsList()
        {
            // Copies the dictionary values into the shared m_GuildsList in enumeration order, not
            // RankId order. A reference returned by an earlier call sees the new contents.
            m_GuildsList.Clear();
            foreach (var v in m_GuildDict.Values)
            {
                m_GuildsList.Add(v);
            }
            return m_GuildsList;
        }
        /// <summary>
        /// 增加公会成员
        /// </summary>
        /// <param name="guildMemberId">增加的公会成员ID</param>
        /// <param name="guildMemberData">增加的公会成员data</param>
        /// <returns>成功或失败</returns>
        public bool AddGuildMember(long guildMemberId, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMemberData)
        {
            // Returns false without changing anything when the id is already present. Only the
            // member dictionary changes; CurGuild.GuildMemberDataList and GuildMemberCount are not
            // updated, so list-based lookups below do not see the new member.
            if (m_GuildMemberDict.ContainsKey(guildMemberId))
            {
                return false;
            }
            m_GuildMemberDict.Add(guildMemberId, guildMemberData);
            return true;
        }
        /// <summary>
        /// 删除公会成员
        /// </summary>
        /// <param name="delGuildMemId">删除的公会成员ID</param>
        /// <returns>成功或失败</returns>
        public bool DelGuildMember(long delGuildMemId)
        {
            // Removes the id from the member dictionary only and returns false when it is absent.
            // The member stays in CurGuild.GuildMemberDataList and is still found by the
            // list-based lookups.
            if (m_GuildMemberDict.ContainsKey(delGuildMemId))
            {
                m_GuildMemberDict.Remove(delGuildMemId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 公会成员调职
        /// </summary>
        /// <param name="guildPosition">即将担任的职位</param>
        /// <param name="upPlayerId">调职的公会成员id</param>
        /// <param name="downPlayerId">安置的公会成员id</param>
        public bool ChangeGuildMemPosition(int guildPosition, long upPlayerId, long downPlayerId)
        {
            // upPlayerId gets the new position as soon as it is found, even when the method then
            // returns false because downPlayerId is 0 or not in the dictionary. Only when both ids
            // are present does downPlayerId get position value 6 and the chief name change; true
            // is returned only in that case.
            if (m_GuildMemberDict.ContainsKey(upPlayerId))
            {
                m_GuildMemberDict[upPlayerId].GuildPosition = guildPosition;
                if (downPlayerId != 0L && m_GuildMemberDict.ContainsKey(downPlayerId))
                {
                    m_GuildMemberDict[downPlayerId].GuildPosition = 6;
                    // m_CurGuild is set here, because member keys exist only in containers built
                    // by the single-guild constructor. The chief name is taken from upPlayerId's
                    // record.
                    m_CurGuild.GuildChiefName = m_GuildMemberDict[upPlayerId].CharName;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取公会成员职位
        /// </summary>
        /// <param name="PlayerId">成员ID</param>
        /// <returns>职位</returns>
        public int GetGuildMemberPosition(long PlayerId)
        {
            // Returns -1 when the player is not in the member dictionary, so callers can tell a
            // missing member from any stored position.
            if (m_GuildMemberDict.ContainsKey(PlayerId))
            {
                return m_GuildMemberDict[PlayerId].GuildPosition;
            }
            return -1;
        }

        /// <summary>
        /// 设置公会成员的职位和所属小队ID
        /// </summary>
        /// <param name="PlayerId">公会成员ID</param>
        /// <param name="guildPosition">职位</param>
        public void SetGuildMemberPositionAndGroup(long PlayerId, int groupId, int guildPosition)
        {
            // Unknown player ids are ignored without any result to check.
            if (m_GuildMemberDict.ContainsKey(PlayerId))
            {
                m_GuildMemberDict[PlayerId].GuildPosition = guildPosition;
                m_GuildMemberDict[PlayerId].GroupId = groupId;
            }
        }

        /// <summary>
        /// 设置公会申请人列表
        /// </summary>
        /// <param name="list">申请人列表</param>
        public void SetGuildProposers(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> list)
        {
            // The list is stored by reference, so a later SetGuildProposerClear also empties the
            // caller's list.
            if(m_CurGuild!=null)
            {
                m_CurGuild.GuildProposersList = list;
            }
        }

        /// <summary>
        /// 清空公会申请者列表
        /// </summary>
        public void SetGuildProposerClear()
        {
            if (m_CurGuild != null)
            {
                // Clears the stored list in place, so any list passed to SetGuildProposers or
                // returned by GetGuildProposers becomes empty as well. A null stored list throws
                // here.
                m_CurGuild.GuildProposersList.Clear();
            }
        }

        /// <summary>
        /// 设置公会的是否自动同意操作
        /// </summary>
        /// <param name="result">同意or不同意</param>
        public void SetAutoAccept(bool result)
        {
            if(m_CurGuild!=null)
            {
                m_CurGuild.IsAutoAccept = result;
            }
        }
        
        /// <summary>
        /// 获取公会的所有申请者列表
        /// </summary>
        /// <returns>公会的所有申请者列表</returns>
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> GetGuildProposers()
        {
            // Returns the stored list itself, not a copy; null means there is no current guild.
            if (m_CurGuild != null)
                return m_CurGuild.GuildProposersList;

            return null;
        }

        /// <summary>
        /// 设置公会公告
        /// </summary>
        /// <param name="list">公会公告列表</param>
        public void SetGuildAnnouncement(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> list)
        {
            if (m_CurGuild != null)
            {
                // Stored by reference; GetGuildAnnouncement returns this same list.
                m_CurGuild.Announcement = list;
            }
        }
        
        /// <summary>
        /// SetGuildDesc and SetGuildWX do nothing when there is no current guild.
        /// </summary>
        public void SetGuildDesc(string desc)
        {
            if (m_CurGuild != null)
            {
                m_CurGuild.GuildDesc = desc;
            }
        }
        public void SetGuildWX(string WX)
        {
            if (m_CurGuild != null)
            {
                m_CurGuild.Weixin = WX;
            }
        }

        /// <summary>
        /// This setter and the three below dereference m_CurGuild without a check. They need the
        /// single-guild constructor and throw NullReferenceException on a list-built container.
        /// </summary>
        public void SetGuildFormationLevel(int level)
        {
            m_CurGuild.FormationLevel = level;
        }

        public void SetGuildFormationExp(int exp)
        {
            m_CurGuild.FormationExp = exp;
        }

        public void SetGuildFormationResearchTime(long time)
        {
            m_CurGuild.FormationResearchTime = time;
        }

        public void SetGuildCapital(int capital)
        {
            m_CurGuild.Capital = capital;
        }

        /// <summary>
        /// 获取公会公告
        /// </summary>
        /// <returns>公会公告列表</returns>
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> GetGuildAnnouncement()
        {
            if (m_CurGuild != null)
                return m_CurGuild.Announcement;
            return null;
        }
        
        /// <summary>
        /// 按职位获取成员名称
        /// </summary>
        /// <param name="position">职位</param>
        /// <returns>成员列表</returns>
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GetNamesByPosition(int position)
        {
            // Builds a fresh list on each call, which is empty when no member holds the position;
            // null is returned only when there is no current guild. Members are read from
            // CurGuild.GuildMemberDataList, so ones added through AddGuildMember are not seen.
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> nameList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
            if (m_CurGuild != null)
            {
                for (int i = 0; i < m_CurGuild.GuildMemberDataList.Count; i++)
                {
                    if (m_CurGuild.GuildMemberDataList[i].GuildPosition == position)
                    {
                        nameList.Add(m_CurGuild.GuildMemberDataList[i]);
                    }
                }
                return nameList;
            }
            return null;
        }

        /// <summary>
        /// 按成员ID获取成员名称
        /// </summary>
        /// <param name="memberId">成员ID</param>
        /// <returns>成员名称</returns>
        public string GetNameByPlayerId(long memberId)
        {
            if (m_CurGuild != null)
            {
                // Linear search of the current guild's member list in which the first matching
                // CharGuid wins. Null means there is no current guild or no match.
                for (int i = 0; i < m_CurGuild.GuildMemberDataList.Count; i++)
                {
                    if (m_CurGuild.GuildMemberDataList[i].CharGuid == memberId)
                    {
                        return m_CurGuild.GuildMemberDataList[i].CharName;
                    }
                }
            }
            return null;
        }

        #region 分红算法
        /// <summary>
        /// 获取个人贡献系数
        /// </summary>
        /// <param name="mLastWeekContribution"></param>
        /// <returns></returns>
        private float GetPersonalGuildContributionCoefficient(int mLastWeekContribution)
        {
            // Walks the table rows by id from 0 to Count - 1 and takes the DividendRate of the
            // first row whose HistoryMax is at least the contribution. Missing ids are skipped,
            // and 0 is returned when no row fits. With rows of HistoryMax 100, 500 and 1000, a
            // contribution of 300 passes row 0 and stops at row 1.
            float mCoefficient = 0;
            int TGuildMemberDividendRateCount = DataInstance<Tab_GuildDividendRate>.Instance.GetData().Count;
            for (int i = 0; i < TGuildMemberDividendRateCount; i++)
            {
                Tab_GuildDividendRate TGuildMemberDividendData = DataInstance<Tab_GuildDividendRate>.Instance.GetDataById(i);
                if (TGuildMemberDividendData != null && mLastWeekContribution <= TGuildMemberDividendData.HistoryMax)
                {
                    mCoefficient = TGuildMemberDividendData.DividendRate;
                    break;
                }
            }
            return mCoefficient;
        }

        /// <summary>
        /// 获取公会职位系数
        /// </summary>
        /// <param name="guildPosition"></param>
        /// <returns></returns>
        private float GetGuildPositionCoefficient(int guildPosition)
        {
            float mCoefficient = 0;
            // The position value is used directly as the permission table id. A position with no
            // row gives 0, which zeroes that member's weight in the total below.
            Tab_GuildPermission mGuildPermissionData = DataInstance<Tab_GuildPermission>.Instance.GetDataById(guildPosition);
            if (mGuildPermissionData != null)
            {
                mCoefficient = mGuildPermissionData.DividendRate;
            }
            return mCoefficient;
        }

        /// <summary>
        /// 最近一周次数总计权重值
        /// </summary>
        /// <returns></returns>
        private float GetTotalGuildContributionsPower()
        {
            float mTotalContributionsPower = 0;
            // Loops to GuildMemberCount, the count copied from the guild record, not the list's
            // Count, so the member list must hold at least that many entries. Each member adds
            // CurContribute × personal coefficient (looked up with TotalContribute) × position
            // coefficient; for example 50 × 1.2 × 0.5 adds 30.
            for(int i = 0; i < m_CurGuild.GuildMemberCount; i++)
            {
                int mCurWeekContribution = m_CurGuild.GuildMemberDataList[i].CurContribute;
                float mPersonalCoefficient = GetPersonalGuildContributionCoefficient(m_CurGuild.GuildMemberDataList[i].TotalContribute);
                float mPositionCoefficient = GetGuildPositionCoefficient(m_CurGuild.GuildMemberDataList[i].GuildPosition);
                mTotalContributionsPower += (mCurWeekContribution * mPersonalCoefficient * mPositionCoefficient);
            }
            return mTotalContributionsPower;
        }

        /// <summary>
        /// 获取公会的红利对象
        /// </summary>
        /// <returns></returns>
        public int GetGuildSharedRedNum()
        {
            int mSharedRedNum = 0;
            // Reads the main player's GUID from ObjManager. The loop does not stop at a match, so
            // if the GUID appeared twice the last entry's CharDividend would be returned. 0 is
            // returned when the player is not among the first GuildMemberCount entries.
            long mPlayerGuid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
            for (int i = 0; i < m_CurGuild.GuildMemberCount; i++)
            {
                if (m_CurGuild.GuildMemberDataList[i].CharGuid == mPlayerGuid)
                {
                    mSharedRedNum = m_CurGuild.GuildMemberDataList[i].CharDividend;
                }
            }
            return mSharedRedNum;
        }

        /// <summary>
        /// 公会红利分配情况
        /// </summary>
        /// <param name="num"></param>
        public void SetGuildSharedRedNum(int num)
        {
            // Writes the value to every entry matching the main player's GUID within the first
            // GuildMemberCount members; nothing changes when there is no match. Like the other
            // dividend helpers it needs a current guild.
            long mPlayerGuid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
            for (int i = 0; i < m_CurGuild.GuildMemberCount; i++)
            {
                if (m_CurGuild.GuildMemberDataList[i].CharGuid == mPlayerGuid)
                {
                    m_CurGuild.GuildMemberDataList[i].CharDividend = num;
                }
            }
        }
        #endregion

        /// <summary>
        /// 按公会ID获取不同公会的会长ID
        /// </summary>
        public long GetChiefGuidByPosition(long mGuildId)
        {
            long restId = 0;
            // The indexer throws KeyNotFoundException for a guild id not in GuildDict, so the id
            // must come from that dictionary. 0 is returned when the stored entry is null.
            if (m_GuildDict[mGuildId] != null)
            {
                restId = m_GuildDict[mGuildId].GuildChiefGuidId;
            }
            return restId;
        }

        /// <summary>
        /// 根据id获取小队在线成员
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public int GetGuildGroupOnlineMemberCount(int groupId)
        {
            int onlineCount = 0;
            // groupId is used as an index into GuildGroupDataList, not matched against a group id
            // field, so it must lie between 0 and the list's Count - 1. A groupId of -1 or a
            // missing current guild returns 0 before any indexing.
            if (m_CurGuild != null && groupId != -1 && m_CurGuild.GuildGroupDataList[groupId] != null)
            {
                // Each group member is looked up by CharGuid in the full member list and counted
                // once if that record is online. Group members absent from the member list count
                // as offline. The cost is group size times member count.
                for (int i = 0; i < m_CurGuild.GuildGroupDataList[groupId].GroupMembers.Count; i++)
                {
                    long id = m_CurGuild.GuildGroupDataList[groupId].GroupMembers[i].CharGuid;
                    for (int j = 0; j < m_CurGuild.GuildMemberDataList.Count; j++)
                    {
                        if (m_CurGuild.GuildMemberDataList[j].CharGuid == id && m_CurGuild.GuildMemberDataList[j].IsOnline)
                        {
                            onlineCount++;
                            break;
                        }
                    }
                }
            }
            return onlineCount;
        }

        /// <summary>
        /// 将公会成员排序
        /// </summary>
        /// <param name="type"></param>
        public void SortGuildMemberByType(GuildSortCompare.GuildSortType type)
        {
            // GuildMembers is rebuilt from CurGuild.GuildMemberDataList and sorted in place; with
            // no current guild it keeps its previous contents. List.Sort is not stable, so members
            // that compare equal may change order between calls.
            GuildSortCompare sortComparer = new GuildSortCompare(type);
            if (m_CurGuild != null)
            {
                GuildMembers.Clear();
                for (int i = 0; i < m_CurGuild.GuildMemberDataList.Count; i++)
                {

                    GuildMembers.Add(m_CurGuild.GuildMemberDataList[i]);
                }
                GuildMembers.Sort(sortComparer);
            }
        }
        /// <summary>
        /// 获取成员在线状态
        /// </summary>
        /// <param name="memberId"></param>
        /// <returns></returns>
        public bool GetOnlineStateByGuid(long memberId)
        {
            bool result = false;
            // Returns false when the member is offline, when the id is not found, and when there
            // is no current guild or member list.
            if (m_CurGuild != null && m_CurGuild.GuildMemberDataList != null)
            {
                for (int i = 0; i < m_CurGuild.GuildMemberDataList.Count; i++)
                {
                    if (m_CurGuild.GuildMemberDataList[i].CharGuid == memberId)
                    {
                        return m_CurGuild.GuildMemberDataList[i].IsOnline;
                    }
                }
            }
            return result;
        }

    }
    /// <summary>
    /// Orders guild member records by one field chosen at construction, for use with List.Sort.
    /// Most keys sort ascending, while MenPai and Position sort descending. Invalid, or any value
    /// without a case, compares every pair as equal.
    /// </summary>
    public class GuildSortCompare : IComparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>
    {
        public enum GuildSortType : int
        {
            Invalid = -1,
            Name = 0,
            Realm = 1,
            Level = 2,
            MenPai = 3,
            Position = 4,
            CurWeekContribute = 5,
            NowContribute = 6,
            TotalContribute = 11,       // 历史贡献
            MonthDonation = 12,         // 本月捐献
            MonthGet = 13,              // 本月领取
            HistoryDonation = 14,       // 历史捐献次数
            JoinGuildTime = 15,         // 入会时间
            LeaveTime = 16,             // 离线时间            
        }
        private GuildSortType guildSortType;

        public GuildSortCompare(GuildSortType sortType)
        {
            guildSortType = sortType;
        }
        /// <summary>
        /// A null record counts as smaller than any non-null one and two nulls are equal, so only
        /// non-null pairs reach Sort.
        /// </summary>
        public int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember2)
        {
            if (guildMember1 == null && guildMember2 == null)
            {
                return (0);
            }
            else if (guildMember1 != null && guildMember2 == null)
            {
                return (1);
            }
            else if (guildMember1 == null && guildMember2 != null)
            {
                return (-1);
            }
            else
            {
                return Sort(guildSortType, guildMember1, guildMember2);
            }
        }
        /// <summary>
        /// Compares names character by character by UTF-16 code value, with no culture rules. "ab"
        /// against "abc" matches at index 1, where only the first name ends, giving -1. "abc"
        /// against "ab" reaches index 2 past the second name's end, giving 1. "ab" against "ab"
        /// gives 0 at the last index.
        /// </summary>
        private int SortName(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember2)
        {
            int compareResult = 0;
            for (int index = 0; index < guildMember1.CharName.Length; index++)
            {
                if (index >= guildMember2.CharName.Length)
                {
                    compareResult = 1;
                    break;
                }
                if (guildMember1.CharName[index] > guildMember2.CharName[index])
                {
                    compareResult = 1;
                    break;
                }
                else if (guildMember1.CharName[index] == guildMember2.CharName[index])
                {
                    if ((index == (guildMember1.CharName.Length - 1)) && (index == (guildMember2.CharName.Length - 1)))
                    {
                        compareResult = 0;
                        break;
                    }
                    else if ((index == (guildMember1.CharName.Length - 1)) && (index < (guildMember2.CharName.Length - 1)))
                    {
                        compareResult = -1;
                        break;
                    }
                }
                else
                {
                    compareResult = -1;
                    break;
                }
            }
            return compareResult;
        }
        private int Sort(GuildSortType guildSortType, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember2)
        {
            int compareResult = 0;
            switch (guildSortType)
            {
                case GuildSortType.Name:
                    {
                        compareResult = SortName(guildMember1, guildMember2);
                    }
                    break;

                // Combines the levels as big × 10 + small: big 3 and small 5 give 35, big 4 and
                // small 0 give 40, so the first record sorts before the second.
                case GuildSortType.Realm:
                    {
                        if ((guildMember1.RealmBigLevel * 10 + guildMember1.RealmSmallLevel) > (guildMember2.RealmBigLevel * 10 + guildMember2.RealmSmallLevel))
                        {
                            compareResult = 1;
                        }
                        else if ((guildMember1.RealmBigLevel * 10 + guildMember1.RealmSmallLevel) < (guildMember2.RealmBigLevel * 10 + guildMember2.RealmSmallLevel))
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.Level:
                    {
                        if (guildMember1.CharLevel > guildMember2.CharLevel)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.CharLevel < guildMember2.CharLevel)
                        {
                            compareResult = -1;
                        }

                    }
                    break;

                // The comparison is reversed: a higher MenPai returns -1, so an ascending sort
                // puts higher values first. Position below works the same way.
                case GuildSortType.MenPai:
                    {
                        if (guildMember1.MenPai > guildMember2.MenPai)
                        {
                            compareResult = -1;
                        }
                        else if (guildMember1.MenPai < guildMember2.MenPai)
                        {
                            compareResult = 1;
                        }
                    }
                    break;

                case GuildSortType.Position:
                    {
                        if (guildMember1.GuildPosition > guildMember2.GuildPosition)
                        {
                            compareResult = -1;
                        }
                        else if (guildMember1.GuildPosition < guildMember2.GuildPosition)
                        {
                            compareResult = 1;
                        }
                    }
                    break;

                // CurWeekContribute compares ThisWeekContribute, while NowContribute below
                // compares CurContribute.
                case GuildSortType.CurWeekContribute:
                    {
                        if (guildMember1.ThisWeekContribute > guildMember2.ThisWeekContribute)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.ThisWeekContribute < guildMember2.ThisWeekContribute)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.TotalContribute:
                    {
                        if (guildMember1.TotalContribute > guildMember2.TotalContribute)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.TotalContribute < guildMember2.TotalContribute)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.NowContribute:
                    {
                        if (guildMember1.CurContribute > guildMember2.CurContribute)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.CurContribute < guildMember2.CurContribute)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.MonthDonation:
                    {
                        if (guildMember1.NowDonationNum > guildMember2.NowDonationNum)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.NowDonationNum < guildMember2.NowDonationNum)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.MonthGet:
                    {
                        if (guildMember1.NowRequestNum > guildMember2.NowRequestNum)
                        {
                            compareResult = 1;

                        }
                        else if (guildMember1.NowRequestNum < guildMember2.NowRequestNum)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.HistoryDonation:
                    {
                        if (guildMember1.AllDonationNum > guildMember2.AllDonationNum)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.AllDonationNum < guildMember2.AllDonationNum)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                case GuildSortType.JoinGuildTime:
                    {
                        if (guildMember1.JoinTime > guildMember2.JoinTime)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.JoinTime < guildMember2.JoinTime)
                        {
                            compareResult = -1;
                        }
                    }
                    break;

                // Offline members compare lower than online ones, so they come first. Two online
                // members are equal, and two offline members are ordered by LastLoginTime,
                // earliest first.
                case GuildSortType.LeaveTime:
                    {
                        if (guildMember1.IsOnline && !guildMember2.IsOnline)
                        {
                            compareResult = 1;
                        }
                        else if (!guildMember1.IsOnline && guildMember2.IsOnline)
                        {
                            compareResult = -1;
                        }
                        else if (guildMember1.IsOnline && guildMember2.IsOnline)
                        {
                            return 0;
                        }
                        else if (guildMember1.LastLoginTime > guildMember2.LastLoginTime)
                        {
                            compareResult = 1;
                        }
                        else if (guildMember1.LastLoginTime < guildMember2.LastLoginTime)
                        {
                            compareResult = -1;
                        }
                    }
                    break;
            }

            // Invalid, or any value without a case above, leaves 0 here, so every pair is equal.
            return compareResult;
        }
    }

    /// <summary>
    /// Snapshot of one guild's record, used both for entries in the guild list and for the current
    /// guild. InitData copies scalar fields and keeps the record's member, proposer, group and
    /// announcement lists by reference, so changes to those lists through this object show in the
    /// record too. RankId, CreatorGuidId and MaxCapital are not filled by InitData and keep their
    /// defaults until set.
    /// </summary>
    public class GuildMemberUnit
    {
        private long m_GuildGuid;
        private string m_GuildName;
        private string m_GuildDesc;
        private string m_GuildCreatorName;
        private long m_GuildCreatorGuidId;
        private int m_GuildLevel;
        private int m_GuildMembersCount;            // 公会成员数量
        private int m_GuildMembersMax;              // 公会成员可容纳上限
        private long m_GuildChiefGuid;
        private string m_GuildChiefName;
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> m_GuildMembers;
        private int m_GuildContribute;
        private int m_CityId;
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> m_GuildProposers;
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildGroup> m_GuildGroups;
        private bool m_IsAutoAccept;
        private int m_OnlineMemberCount;
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> m_Announcement; // 公会公告
        private string m_Weixin;
        private int m_Capital;      // 公会资金:记录当前拥有的资金量
        private int m_MaxCapital;   // 公会资金峰值
        private int m_Dividend;     // 公会红利
        private int m_Prosperity;   // 公会繁荣度
        private int m_FormationLevel;//研究院等级
        private int m_FormationExp; //研究院经验
        private long m_FormationResearchTime;//研究院结算发起时间戳
        private int m_Dinner;//每日用餐参加人数
 

        public long GuildGuidId
        {
            get { return m_GuildGuid; }
            set { m_GuildGuid = value; }
        }

        /// <summary>
        /// Assigned by the guild-list constructor, with 1 for the highest CombatValue; stays 0 for
        /// the current-guild wrapper.
        /// </summary>
        public int RankId { get; set; }

        public string GuildName
        {
            get { return m_GuildName; }
            set { m_GuildName = value; }
        }
        public string GuildDesc
        {
            get { return m_GuildDesc; }
            set { m_GuildDesc = value; }
        }
        public string CreatorName
        {
            get { return m_GuildCreatorName; }
            set { m_GuildCreatorName = value; }
        }
        public long CreatorGuidId
        {
            get { return m_GuildCreatorGuidId; }
            set { m_GuildCreatorGuidId = value; }
        }
        public int GuildLevel
        {
            get { return m_GuildLevel; }
            set { m_GuildLevel = value; }
        }
        /// <summary>
        /// Comes from the record's MemberCount and is not kept in step with GuildMemberDataList;
        /// the dividend helpers loop up to this value.
        /// </summary>
        public int GuildMemberCount
        {
            get { return m_GuildMembersCount; }
            set { m_GuildMembersCount = value; }
        }
        public int GuildMaxMemberCount
        {
            get { return m_GuildMembersMax; }
            set { m_GuildMembersMax = value; }
        }
        public long GuildChiefGuidId
        {
            get { return m_GuildChiefGuid; }
            set { m_GuildChiefGuid = value; }
        }
        public string GuildChiefName
        {
            get { return m_GuildChiefName; }
            set { m_GuildChiefName = value; }
        }

        public int GuildContribute
        {
            get { return m_GuildContribute; }
            set { m_GuildContribute = value; }
        }
        public int GuildCityId
        {
            get { return m_CityId;}
            set{m_CityId = value; }
        }

        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMemberDataList
        {
            get { return m_GuildMembers; }
            set { m_GuildMembers = value; }
        }

        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> GuildProposersList
        {
            get { return m_GuildProposers; }
            set { m_GuildProposers = value; }
        }
        /// <summary>
        /// 公会小队信息表
        /// </summary>
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildGroup> GuildGroupDataList
        {
            get { return m_GuildGroups; }
            set { m_GuildGroups = value; }
        }
        public bool IsAutoAccept
        {
            get { return m_IsAutoAccept; }
            set { m_IsAutoAccept = value; }
        }
        public int OnlineMemberCount
        {
            get { return m_OnlineMemberCount; }
            set { m_OnlineMemberCount = value; }
        }
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> Announcement
        {
            get { return m_Announcement; }
            set { m_Announcement = value; }
        }
        public string Weixin
        {
            get { return m_Weixin; }
            set { m_Weixin = value; }
        }

        #region Guild sync data
        public int Capital
        {
            get { return m_Capital; }
            set { m_Capital = value; }
        }
        public int MaxCapital
        {
            get { return m_MaxCapital; }
            set { m_MaxCapital = value; }
        }
        public int Dividend
        {
            get { return m_Dividend; }
            set { m_Dividend = value; }
        }
        public int Prosperity
        {
            get { return m_Prosperity; }
            set { m_Prosperity = value; }
        }
        public int FormationLevel
        {
            get { return m_FormationLevel; }
            set { m_FormationLevel = value; }
        }
        public int FormationExp
        {
            get { return m_FormationExp; }
            set { m_FormationExp = value; }
        }

        public long FormationResearchTime
        {
            get { return m_FormationResearchTime; }
            set { m_FormationResearchTime = value; }
        }
        public int Dinner
        {
            get { return m_Dinner; }
            set { m_Dinner = value; }
        }
        /// <summary>
        /// 公会综合战力
        /// </summary>
        public long CombatValue{get;set;}
        #endregion
        public GuildMemberUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData guildData)
        {
            InitData(guildData);
        }

        /// <summary>
        /// Can be called again on an existing object to refresh it from a newer record; every field
        /// it copies is overwritten.
        /// </summary>
        public void InitData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData guildData)
        {
            m_GuildGuid = guildData.Guid;
            m_GuildName = guildData.Name;
            m_GuildDesc = guildData.Desc;
            m_GuildCreatorName = guildData.CreatorName;
            m_GuildLevel = guildData.Level;
            m_GuildMembersCount = guildData.MemberCount;
            m_GuildMembersMax = guildData.MaxMemberCount;
            m_GuildChiefGuid = guildData.ChiefGuid;
            m_GuildChiefName = guildData.ChiefName;
            m_GuildMembers = guildData.Members;
            m_GuildContribute = guildData.Contribute;
            m_CityId = guildData.CityId;
            m_GuildProposers = guildData.Proposers;
            m_GuildGroups = guildData.Groups;
            m_IsAutoAccept = guildData.IsAutoAccept;
            m_OnlineMemberCount = guildData.OnlineMemberCount;
            m_Announcement = guildData.Announcement;
            m_Weixin = guildData.Weixing;
            m_Capital = guildData.Capital;
            m_Dividend = guildData.Dividend;
            m_Prosperity = guildData.Prosperity;
            m_FormationLevel = guildData.FormationLevel;
            m_FormationExp = guildData.FormationExp;
            m_FormationResearchTime = guildData.FormationResearchTime;
            m_Dinner = guildData.Dinner;
            CombatValue = guildData.CombatValue;

        }
    }

}
