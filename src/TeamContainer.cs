/*
 * Client-side copy of a three-slot team roster. Slots are reused objects: after CleanUp a slot has
 * CharGuid -1, and server events fill, clear, swap or reorder slots in place. SortMembers moves
 * members into the order of a guid list from the server and clears slots past the list's end;
 * leader changes and departures both go through it. Lookups scan the three slots in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shark;


class TeamContainer
{
    public int TeamId
    {
        get { return m_nTeamId; }
    }
    public long GuidTeamLeader
    {
        get { return m_GuidTeamLeader; }
    }
    public int MemberCount
    {
        get
        {
            // Counts slots with a positive guid, while GetMemberCount counts every guid other than
            // -1. The two agree only when each guid is positive or -1.
            int nCount = 0;
            for (int i = 0; i < m_Members.Length; i++)
            {
                if (m_Members[i].CharGuid > 0)
                {
                    ++nCount;
                }
            }
            return nCount;
        }
    }
    public TeamContainer()
    {
        // CleanUp also creates the slot objects, so it must have run before any other member
        // access.
        CleanUp();
    }
    public void OnJoinTeam(int nTeamId, long nLeaderGuid, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> lstMember)
    {
        m_nTeamId = nTeamId;
        m_GuidTeamLeader = nLeaderGuid;
        // Copies up to three members in list order; slots past the list's length keep their
        // earlier contents.
        for (int i = 0; i < m_Members.Length; i++)
        {
            if (i >= lstMember.Count)
            {
                break;
            }
            m_Members[i].InitInfo(lstMember[i]);
        }
    }

    // 成员加入队伍
    public int OnNewMemberAdd(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vInfo)
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            // The first slot that either holds this guid or is empty wins. An empty slot 0
            // therefore takes the member even when slot 2 already holds the same guid. Returns -1
            // when no slot qualifies.
            if (m_Members[i].CharGuid == vInfo.UserGuid || m_Members[i].CharGuid == -1)
            {
                m_Members[i].InitInfo(vInfo);
                return i;
            }
        }
        return -1;
    }

    // 成员离开队伍
    public void OnUserLeaveTeam(long lUserGuid, List<long> lstMember)
    {
        TeamMemberUnit vunit = GetMemberByGuid(lUserGuid);
        if (vunit != null)
        {
            vunit.CleanUp();
        }
        // The leaver's slot is cleared first, so it is left wherever the server list places no one
        // and is cleared again there.
        SortMembers(lstMember);
    }

    // 团队长变更
    public void OnLeaderChange(long lLeaderGuid, List<long> lstMember)
    {
        m_GuidTeamLeader = lLeaderGuid;
        SortMembers(lstMember);
    }

    // 成员位置交换
    public void MenberPosChange(long lUserGuid, int nPos)
    {
        // Swaps the user with whatever occupies nPos; an absent guid leaves the array unchanged.
        if (nPos < 0 || nPos >= m_Members.Length)
        {
            return;
        }

        for (int i = 0; i < m_Members.Length; i++)
        {
            if (m_Members[i].CharGuid == lUserGuid)
            {
                TeamMemberUnit _tmp = m_Members[i];
                m_Members[i] = m_Members[nPos];
                m_Members[nPos] = _tmp;
                break;
            }
        }
    }

    // 清除所有组队关系
    public void CleanUpTeamShip()
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            m_Members[i].InTeamShip = false;
        }
    }

    // 清除成员信息
    public void CleanUp()
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            if (m_Members[i] == null)
            {
                m_Members[i] = new TeamMemberUnit();
            }
            m_Members[i].CleanUp();
        }
        m_nTeamId = -1;
    }

    // 通过索引获取成员
    public TeamMemberUnit GetMemberByIndex(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_Members.Length)
        {
            return null;
        }
        return m_Members[nIndex];
    }

    // 通过ID查找成员
    public TeamMemberUnit GetMemberByGuid(long nGuid)
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            if (m_Members[i].CharGuid == nGuid)
            {
                return m_Members[i];
            }
        }
        return null;
    }

    // 通过ID查找成员的位置
    public int GetMemberPosition(long nGuid)
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            if (m_Members[i].CharGuid == nGuid)
            {
                return i;
            }
        }
        return -1;
    }

    // 根据成员姓名获取GUID
    public long GetMemberGuidByName(string strName)
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            if (m_Members[i].Name == strName)
            {
                return m_Members[i].CharGuid;
            }
        }
        return -1;
    }

    // 获取成员数量
    public int GetMemberCount()
    {
        int k = 0;
        for (int i = 0; i < m_Members.Length; i++)
        {
            if (m_Members[i].CharGuid != -1)
            {
                k++;
            }
        }
        return k;
    }

    // 重置进入副本确认状态, 队长默认确认
    public void CleanAcceptGoToCopyScene()
    {
        for (int i = 0; i < m_Members.Length; i++)
        {
            // The leader counts as accepted in advance.
            if (m_Members[i].CharGuid == m_GuidTeamLeader)
                m_Members[i].AcceptGoToCopyScene = true;
            else
                m_Members[i].AcceptGoToCopyScene = false;
        }
    }

    private void SortMembers(List<long> lstMember)
    {
        // 队伍存储在Array中，没有自动排序
        // 只是清空数组并赋值，需要手动清理
        for (int i = 0; i < m_Members.Length; i++)
        {
            // Slots past the end of the list are cleared.
            if (i >= lstMember.Count)
            {
                m_Members[i].CleanUp();
                continue;
            }

            // For position i, searches from i onward for lstMember[i] and swaps it into place.
            // Slots [B, A, C] with list [A, B] first become [A, B, C]; B then stays put and slot 2
            // is cleared. A guid that is not found leaves slot i as it is.
            for (int j = i; j < m_Members.Length; j++)
            {
                if (lstMember[i] == m_Members[j].CharGuid)
                {
                    if (i == j)
                        break;

                    TeamMemberUnit tmp = m_Members[j];
                    m_Members[j] = m_Members[i];
                    m_Members[i] = tmp;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fixed capacity of three; every loop bound follows this array's length.
    /// </summary>
    private TeamMemberUnit[] m_Members = new TeamMemberUnit[3];
    private int m_nTeamId = -1;                         // 队伍ID<0表示无队伍
    private long m_GuidTeamLeader = 0;                  // 队长GUID
}
