/*
 * Keeps the client's view of the single team the player belongs to and builds every outgoing team
 * request. Membership, leader and slot data live in a TeamContainer; server notifications arrive
 * through the On* methods, ChangeLeader and MemberPosChange, which update it and refresh the main
 * player. Join applicants are staged in a new-applicant list and merged, expired and sorted into
 * the shown list by UpdateApplicantList. Confirm boxes for invites, leader requests and ship
 * boarding set bits in m_Type so CheckTeamMessageType can close them later. A copy scene or world
 * boss entry requested while quitting is stored and sent once the leave or dismiss notification
 * arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.LogicObj;
using Games.GlobeDefine;
using Shark;
using Games.Item;

// 先简单点，只维护一个组队状态，因为一次只能加入一个队伍
public class TeamManager
{
    /// <summary>
    /// Each value is used as a bit index into m_Type, so Invite, BecomeLeader and TeamShip occupy
    /// bits 1, 2 and 3; Count bounds the loop in CheckTeamMessageTypeAll.
    /// </summary>
    public enum TeamMessageType
    {
        Invite = 1,//邀请
        BecomeLeader,//成为队长
        TeamShip,//组队船
        Count,
    }
    /// <summary>
    /// Holds the members, leader guid and team id; every member lookup below delegates to it.
    /// </summary>
    private TeamContainer m_TeamContainer = new TeamContainer();
    /// <summary>
    /// Applicants shown to the leader, sorted by BiggerThan and pruned by time in
    /// UpdateApplicantList.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> m_lstApplicant = new List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>();
    /// <summary>
    /// Staging list for applicants that arrived since the last UpdateApplicantList; AddApplicant
    /// only appends here, so they stay hidden from the shown list until that merge.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> m_lstNewApplicant = new List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>();
    /// <summary>
    /// Cached team target and level range, -1 and 0 when no team; RequestChangeTeamTarget compares
    /// against these to decide which fields to put in its message.
    /// </summary>
    private int m_nAutoMatchTargetId = -1;
    private int m_nMinLimit = 0;
    private int m_nMaxLimit = 0;
    private bool m_bAutoMatch = false;
    /// <summary>
    /// Target chosen for solo auto match, -1 when none; reset by CleanUp.
    /// </summary>
    private int m_nUserAutoMatchTargetId = -1;

    public int TeamId { get { return m_TeamContainer.TeamId; } }
    public long GuidTeamLeader { get { return m_TeamContainer.GuidTeamLeader; } }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> LstApplicant { get { return m_lstApplicant; } }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> LstNewApplicant { get { return m_lstNewApplicant; } }
    public int AutoMatchTargetId
    {
        set { m_nAutoMatchTargetId = value; }
        get { return m_nAutoMatchTargetId; }
    }

    public int MinLimit
    {
        set { m_nMinLimit = value; }
        get { return m_nMinLimit; }
    }

    public int MaxLimit
    {
        set { m_nMaxLimit = value; }
        get { return m_nMaxLimit; }
    }

    public bool AutoMatch
    {
        set { m_bAutoMatch = value; }
        get { return m_bAutoMatch; }
    }

    public int UserAutoMatchTargetId
    {
        set { m_nUserAutoMatchTargetId = value; }
        get { return m_nUserAutoMatchTargetId; }
    }

    public int MemberCount { get { return m_TeamContainer.GetMemberCount(); } }
    // A team holds three members, as TeamContainer's member array does.
    public const int MaxMemberCount = 3;

    /// <summary>
    /// -1 means no team ship; RequestJoinTeamShip refuses to board while this is negative.
    /// </summary>
    private int m_nTeamShipId = -1;
    private bool m_bInTeamShip = false;
    private int m_nAddExpRate = 0;
    /// <summary>
    /// Bit flags, indexed by TeamMessageType, marking which confirm box is currently open.
    /// </summary>
    private int m_Type = 0;
    /// <summary>
    /// Copy scene to enter after the quit completes, -1 when nothing is pending. CleanUp does not
    /// reset it, which is why OnTeamDismiss can still read it after calling CleanUp.
    /// </summary>
    private int m_nRequestCopySceneIdOnLeaveTeam = -1;
    /// <summary>
    /// Boss id passed to RequestGotoWorldBoss when the pending scene is 413; reset to -1 together
    /// with the pending scene.
    /// </summary>
    private int m_nWorldBossId = -1;

    #region 设置/获取spirit飞艇身份卡使用
    public int TeamShipId
    {
        set
        {
            m_nTeamShipId = value;
        }
        get
        {
            return m_nTeamShipId;
        }
    }

    public bool InTeamShip 
    {
        set
        {
            m_bInTeamShip = value;
        }
        get
        {
            return m_bInTeamShip;
        }
    }

    public int AddExpRate
    {
        get
        {
            return m_nAddExpRate;
        }

        set
        {
            m_nAddExpRate = value;
        }
    }

    /// <summary>
    /// Cleared by ReturnGoToCopyScene after every answer, so it only ever covers one copy scene
    /// prompt.
    /// </summary>
    bool m_bAutoRefuseGotoCopyScene = false;
    public bool AutoRefuseGotoCopyScene
    {
        get
        {
            return m_bAutoRefuseGotoCopyScene;
        }

        set
        {
            m_bAutoRefuseGotoCopyScene = value;
        }
    }
    #endregion

    public TeamManager()
    {
        // Starts from the same empty state a dismissed team leaves behind.
        CleanUp();
    }

    public bool IsTeamFull()
    {
        // Reads the container's MemberCount field, while the MemberCount property above calls
        // GetMemberCount.
        if (m_TeamContainer.MemberCount >= 3)
        {
            return true;
        }

        return false;
    }


    public void OnJoinTeam(int nTeamId, long nLeaderGuid, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> lstMember)
    {
        // The container is updated first; the main player refresh calls below run after the new
        // team id, leader and members are in place.
        m_TeamContainer.OnJoinTeam(nTeamId, nLeaderGuid, lstMember);
        var mainPlayer = ObjManager.Instance.MainPlayer;
        if (null != mainPlayer)
        {
            mainPlayer.OnJoinOrQuitTeam();
            mainPlayer.UpdatePlayerTeamInfo();
        }
    }

    /// <summary>
    /// Returns whatever the container's OnNewMemberAdd returns.
    /// </summary>
    public int OnNewMemberAdd(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vInfo)
    {
        // The joining player is dropped from both applicant lists first, so they are not shown as
        // an applicant and a member at once.
        RemoveApplicantList(vInfo.UserGuid);
        return m_TeamContainer.OnNewMemberAdd(vInfo);
    }

    public void OnUserLeaveTeam(long lUserGuid, List<long> lstMember)
    {
        var mainPlayer = ObjManager.Instance.MainPlayer;
        if (null != mainPlayer)
        {
            // The main player's own leave is handled as a full dismiss, which clears all team
            // state instead of removing one slot.
            if (lUserGuid == mainPlayer.GUID)
            {
                OnTeamDismiss();

                return;
            }
        }

        m_TeamContainer.OnUserLeaveTeam(lUserGuid, lstMember);
        // The pending entry is consumed on any leave notification that reaches this point,
        // including another member's, and then reset so it fires once.
        if(m_nRequestCopySceneIdOnLeaveTeam > 0)
        {
            //九级副本
            if(m_nRequestCopySceneIdOnLeaveTeam == 413)
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.RequestGotoWorldBoss(m_nWorldBossId, null);
            }
            else
            {
                RequestEnterCopyScene(m_nRequestCopySceneIdOnLeaveTeam);
            }
            m_nRequestCopySceneIdOnLeaveTeam = -1;
            m_nWorldBossId = -1;

        }
    }

    /// <summary>
    /// Resets all team state, fires the leave and copy scene button events, then stops team follow.
    /// A pending copy scene entry set by RequestQuitTeam or RequestQuitTeamGoToPersonBoss survives
    /// CleanUp and is sent here.
    /// </summary>
    public void OnTeamDismiss()
    {
        CleanUp();
        var mainPlayer = ObjManager.Instance.MainPlayer;
        CEventManager.Instance.FireEvent(EEventType.LeaveTeam);
        CEventManager.Instance.FireEvent(EEventType.UpdateCopySceneBtn);

        mainPlayer.OnJoinOrQuitTeam();
        mainPlayer.LeaveTeamFollow();
        // Same pending dispatch as in OnUserLeaveTeam: 413 routes to the world boss request with
        // m_nWorldBossId, any other positive id to RequestEnterCopyScene.
        if (m_nRequestCopySceneIdOnLeaveTeam > 0)
        {
            //九级副本
            if (m_nRequestCopySceneIdOnLeaveTeam == 413)
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.RequestGotoWorldBoss(m_nWorldBossId, null);
            }
            else
            {
                RequestEnterCopyScene(m_nRequestCopySceneIdOnLeaveTeam);
            }
            m_nRequestCopySceneIdOnLeaveTeam = -1;
            m_nWorldBossId = -1;
        }
    }

    /// <summary>
    /// Players already in either list are replaced in place and removed from the caller's list,
    /// which this method changes; the rest are appended to the staging list.
    /// </summary>
    public void AddApplicant(List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> lstApplicant)
    {
        // Walks backwards so RemoveAt does not shift entries that have not been checked yet. Two
        // entries with the same guid in one batch are both appended, because the lookup runs
        // before either is added.
        for (int i = lstApplicant.Count - 1; i >= 0; --i)
        {
            // 如已申请，则更新，申请队列里面有相同玩家则移出申请队列
            if (RenewApplicant(lstApplicant[i]))
            {
                lstApplicant.RemoveAt(i);
            }
        }

        m_lstNewApplicant.AddRange(lstApplicant);
    }

    /// <summary>
    /// Both applicant lists are emptied after the container takes the new leader, and the main
    /// player leaves team follow.
    /// </summary>
    public void ChangeLeader(long lNewLeaderGuid, List<long> lstMembers)
    {
        m_TeamContainer.OnLeaderChange(lNewLeaderGuid, lstMembers);
        CleanUpApplicant();
        var mainPlayer = ObjManager.Instance.MainPlayer;
        if (null != mainPlayer)
        {
            mainPlayer.LeaveTeamFollow();
        }
    }

    public void MemberPosChange(long lUserGuid, int nPos)
    {
        // The container method is named MenberPosChange; the call uses that name as it stands.
        m_TeamContainer.MenberPosChange(lUserGuid, nPos);
    }

    /// <summary>
    /// Drops shown applicants whose RequestTime is more than 300000 behind
    /// ServerTimeHelper.CurServerTime. Iterates backwards so removals do not skip entries.
    /// </summary>
    public void CheckApplicantTimeOut()
    {
        for (int i = m_lstApplicant.Count - 1; i >= 0; --i)
        {
            if (ServerTimeHelper.CurServerTime - m_lstApplicant[i].RequestTime > 300000)
            {
                m_lstApplicant.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// An index outside the shown list reports not timed out rather than throwing.
    /// </summary>
    public bool IsApplicantTimeOut(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_lstApplicant.Count)
        {
			return false;
        }
        if (ServerTimeHelper.CurServerTime - m_lstApplicant[nIndex].RequestTime > 300000)
        {
			return true;
		}
		return false;
    }

    /// <summary>
    /// 如已申请，则更新
    /// </summary>
    /// <param name="vApplicant"></param>
    /// <returns></returns>
    bool RenewApplicant(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vApplicant)
    {
        // The staging list is searched first, then the shown list; only the first match is
        // replaced and true stops the caller from adding the entry again.
        for (int i = 0; i < m_lstNewApplicant.Count; ++i)
        {
            if (m_lstNewApplicant[i].UserGuid == vApplicant.UserGuid)
            {
                m_lstNewApplicant[i] = vApplicant;
                return true;
            }
        }

        for (int i = 0; i < m_lstApplicant.Count; ++i)
        {
            if (m_lstApplicant[i].UserGuid == vApplicant.UserGuid)
            {
                m_lstApplicant[i] = vApplicant;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Merges staged applicants, then removes expired ones before sorting so the sort handles fewer
    /// entries. Call this before reading LstApplicant by index, since indexes change here.
    /// </summary>
    public void UpdateApplicantList()
    {
       m_lstApplicant.AddRange(m_lstNewApplicant);
       m_lstNewApplicant.Clear();
       CheckApplicantTimeOut();
       SortApplicantList();
    }

    /// <summary>
    /// Exchange sort into descending CombatPower + FriendPoint. With scores 10, 30, 20: i=0 swaps
    /// with 30 giving 30, 10, 20; i=1 swaps 10 with 20 giving 30, 20, 10. Equal scores never swap,
    /// but earlier swaps can still move them out of arrival order.
    /// </summary>
    public void SortApplicantList()
    {
        for (int i = 0; i < m_lstApplicant.Count; ++i)
        {
	        for (int j = i + 1; j < m_lstApplicant.Count; ++j)
	        {
	            if (BiggerThan(m_lstApplicant[j], m_lstApplicant[i]))
	            {
	                GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo  temp = m_lstApplicant[j];
	                m_lstApplicant[j] = m_lstApplicant[i];
	                m_lstApplicant[i] = temp;
	            }
	        }
        }
    }

    /// <summary>
    /// Index refers to the shown list only; out-of-range indexes are ignored.
    /// </summary>
    public void RemoveApplicantList(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_lstApplicant.Count)
        {
            return;
        }

        m_lstApplicant.RemoveAt(nIndex);
    }


    /// <summary>
    /// Removes at most one entry from each list, the first with the guid, since RemoveAt is
    /// followed by break.
    /// </summary>
    public void RemoveApplicantList(long lUserGuid)
    {
        for (int i = 0; i < m_lstApplicant.Count; ++i)
        {
            if (m_lstApplicant[i].UserGuid == lUserGuid)
            {
                m_lstApplicant.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < m_lstNewApplicant.Count; ++i)
        {
            if (m_lstNewApplicant[i].UserGuid == lUserGuid)
            {
                m_lstNewApplicant.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Returns -1 for an out-of-range index, matching the -1 used for empty member slots.
    /// </summary>
    public long GetApplicantUserGuid(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_lstApplicant.Count)
        {
            return -1;
        }

        return m_lstApplicant[nIndex].UserGuid;
    }

    public int GetApplicantModelId(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vInfo)
    {
        // -1 when the message carries no ModelId field.
        int nModelId = -1;
        if (vInfo.ModelIdSpecified)
        {
            nModelId = vInfo.ModelId;
        }

        return nModelId;
    }

    /// <summary>
    /// Clears the ship state here and in the container; CleanUp below resets the two local fields
    /// but leaves the container to its own CleanUp.
    /// </summary>
    public void CleanUpTeamShip() 
    {
        m_nTeamShipId = -1;
        m_bInTeamShip = false;
        m_TeamContainer.CleanUpTeamShip();
    }

	/// <summary>
	/// Does not reset AddExpRate, AutoRefuseGotoCopyScene, m_Type or the pending copy scene fields;
	/// those outlive a dismiss.
	/// </summary>
	public void CleanUp()
	{
        m_TeamContainer.CleanUp();
        CleanUpApplicant();
        m_nAutoMatchTargetId = -1;
        m_nMinLimit = 0;
        m_nMaxLimit = 0;
        m_bAutoMatch = false;
        m_nUserAutoMatchTargetId = -1;
        m_nTeamShipId = -1;
        m_bInTeamShip = false;
	}

	public void CleanUpApplicant()
	{
		m_lstApplicant.Clear();
		m_lstNewApplicant.Clear();
	}

    /// <summary>
    /// Each guid removes its first match from the shown list, and only when none is found there,
    /// its first match from the staging list.
    /// </summary>
    public void CleanUpNotMatchApplicant(List<long> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            bool bFind = false;
            for (int j = 0; j < m_lstApplicant.Count; ++j)
            {
                if (m_lstApplicant[j].UserGuid == list[i])
                {
                    m_lstApplicant.RemoveAt(j);
                    bFind = true;
                    break;
                }
            }

            if (!bFind)
            {
                for (int j = 0; j < m_lstNewApplicant.Count; ++j)
                {
                    if (m_lstNewApplicant[j].UserGuid == list[i])
                    {
                        m_lstNewApplicant.RemoveAt(j);
                        break;
                    }
                }
            }
        }
    }

    public void CleanUpTeamMemberAcceptGoToCopyScene()
    {
        m_TeamContainer.CleanAcceptGoToCopyScene();
    }

    /// <summary>
    /// Unknown guids are ignored.
    /// </summary>
    public void SetMemberAcceptGoToCopyScene(long lUserGuid, bool bAccept)
    {
        TeamMemberUnit tm = GetMemberByGuid(lUserGuid);
        if (tm != null)
        {
            tm.AcceptGoToCopyScene = bAccept;
        }
    }

    public bool HaveMember(int nIndex)
    {
        TeamMemberUnit tm = GetMemberByIndex(nIndex);
        // A slot with CharGuid -1 is an empty slot, so it counts as no member.
        if (tm != null && tm.CharGuid != -1)
        {
            return true;
        }

        return false;
    }

    public TeamMemberUnit GetMemberByIndex(int nIndex)
    {
        return m_TeamContainer.GetMemberByIndex(nIndex);
    }

    public TeamMemberUnit GetMemberByGuid(long nGuid)
    {
        return m_TeamContainer.GetMemberByGuid(nGuid);
    }

    public int GetMemberPosition(long nGuid)
    {
        return m_TeamContainer.GetMemberPosition(nGuid);
    }

    public long GetMemberGuidByName(string strName)
    {
        return m_TeamContainer.GetMemberGuidByName(strName);
    }
    public bool BiggerThan(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo lInfo, GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo rInfo)
    {
        // Ties return false, so equal scores never count as bigger.
        if (lInfo.CombatPower + lInfo.FriendPoint > rInfo.CombatPower + rInfo.FriendPoint)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns -1 for a null unit or an empty slot (CharGuid -1), otherwise the unit's ModelId.
    /// </summary>
    public static int GetModelId(TeamMemberUnit vUnit)
    {
        int nModelId = -1;
        if (null == vUnit)
        {
            return nModelId;
        }
        if (vUnit.CharGuid == -1)
        {
            return nModelId;
        }

        nModelId = vUnit.ModelId;

        return nModelId;
    }

   

    /// <summary>
    /// 创建队伍
    /// </summary>
    public void RequestBuildTeam(int nTargetId = -1)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuildTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuildTeam_Ask();
        // The default -1 leaves TargetId unset on the message.
        if (nTargetId >= 0)
        {
            vAsk.TargetId = nTargetId;
        }
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    /// <summary>
    /// Overload by type: an int argument selects the team id overload below, a long selects this
    /// guid one.
    /// </summary>
    public void RequestJoinTeam(long lUserGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask();
        vAsk.UserGuid = lUserGuid;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void RequestJoinTeamByGuid(object lGuid)
    {
        // Unboxing needs a boxed long; a boxed int throws InvalidCastException.
        long  longGuid = (long)lGuid;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask();
        vAsk.UserGuid = longGuid;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void RequestJoinTeam(int nTeamId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask();
        vAsk.TeamId = nTeamId;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void RequestJoinTeamByTeamId(object nId)
    {
        // Unboxing needs a boxed int, as passed from a callback parameter.
        int intNid = (int)nId;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask();
        vAsk.TeamId = intNid;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void ReturnRequestJoin(long lUserGuid, bool bIsRefuse = false)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ret vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ret();
        vMsg.UserGuid = lUserGuid;

        // IsRefuse is only set on refusal and stays unset when accepting.
        if (bIsRefuse)
        {
            vMsg.IsRefuse = true;
        }

        NetworkSystem.Instance.SendMessage(vMsg);
    }

    public void RequestQuitTeam(long lUserGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask();
        vAsk.UserGuid = lUserGuid;
        NetworkSystem.Instance.SendMessage(vAsk);
    }
    //0523,现obj存贮信息为副本进入的ID值.
    public void RequestQuitTeam(object param) 
    {
        // Quits as the main player; the boxed int is stored as the copy scene to request once the
        // leave notification arrives. It is stored even when there is no main player and no
        // message was sent.
        var mainPlayer = ObjManager.Instance.MainPlayer;
        if (null != mainPlayer)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask();
            vAsk.UserGuid = mainPlayer.GUID;
            NetworkSystem.Instance.SendMessage(vAsk);
        }
        m_nRequestCopySceneIdOnLeaveTeam = (int)param;
    }

    public void RequestQuitTeamGoToPersonBoss(object param)
    {
        var mainPlayer = ObjManager.Instance.MainPlayer;
        if (null != mainPlayer)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask();
            vAsk.UserGuid = mainPlayer.GUID;
            NetworkSystem.Instance.SendMessage(vAsk);
        }
        // Stores 413 so the leave or dismiss handler routes to RequestGotoWorldBoss with the boss
        // id from param instead of a copy scene entry.
        m_nRequestCopySceneIdOnLeaveTeam = 413;
        m_nWorldBossId = (int)param;
    }

    public void RequestDismissTeam()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_DismissTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DismissTeam_Ask();
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void RequestInvitePlayer(long lUserGuid, string strName)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteJoinTeam_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteJoinTeam_Ask();
        vAsk.InviteeGuid = lUserGuid;
        vAsk.InviteeName = strName;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void ReturnInvite(int nTeamId, bool bAgree, long lSendedGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteJoinTeam_Ret vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteJoinTeam_Ret();
        vMsg.TeamId = nTeamId;
        vMsg.SenderGuid = lSendedGuid;
        vMsg.InviteResult = bAgree;
        NetworkSystem.Instance.SendMessage(vMsg);
        // Answering an invite clears the Invite bit so CheckTeamMessageType will not close a box
        // that is already answered.
        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.Invite, false);
    }

    /// <summary>
    /// OK callback of the invite box. With SenderGuid set, the message is a member's proposal to
    /// invite another player, so accepting re-sends that invite from here; without it, it joins the
    /// team directly with -1 as sender.
    /// </summary>
    public void ReturnAcceptInvite(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite vMsg = param as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite;
        if (null == vMsg)
        {
            return;
        }

        if (vMsg.SenderGuidSpecified)
        {
            RequestInvitePlayer(vMsg.UserGuid, vMsg.UserName);
            m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.Invite, false);
            return;
        }

        ReturnInvite(vMsg.TeamId, true, -1);
    }

    public void ReturnRefuseInvite(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite vMsg = param as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite;
        if (null == vMsg)
        {
            return;
        }

        // Refusal reports the proposing member when there is one, otherwise the inviting user.
        long lSenderGuid = -1;
        if (vMsg.SenderGuidSpecified)
        {
            lSenderGuid = vMsg.SenderGuid;
        }
        else
        {
            lSenderGuid = vMsg.UserGuid;
        }

        ReturnInvite(vMsg.TeamId, false, lSenderGuid);
    }

    /// <summary>
    /// Same scene means equal SceneClassId and SceneInstId with the target online. False when the
    /// main player is not in the team, the slot is missing or the slot is empty (negative
    /// CharGuid).
    /// </summary>
    public bool IsTeamMemberInSameScene(int nIndex)
    {
        var mainPlayer = ObjManager.Instance.MainPlayer;
        var localMember = GetMemberByGuid(mainPlayer.GUID);
        if (null != localMember)
        {
            var targetMember = GetMemberByIndex(nIndex);
            if (null != targetMember)
            {
                if (targetMember.CharGuid < 0)
                {
                    return false;
                }

                if (targetMember.SceneClassId == localMember.SceneClassId &&
                    targetMember.SceneInstId == localMember.SceneInstId && targetMember.Online)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Guid variant of the check above, with the same rules.
    /// </summary>
    public bool IsTeamMemberInSameScene(long lGuid)
    {
        var mainPlayer = ObjManager.Instance.MainPlayer;
        var localMember = GetMemberByGuid(mainPlayer.GUID);
        if (null != localMember)
        {
            var targetMember = GetMemberByGuid(lGuid);
            if (null != targetMember)
            {
                if (targetMember.CharGuid < 0)
                {
                    return false;
                }
                
                if (targetMember.SceneClassId == localMember.SceneClassId &&
                    targetMember.SceneInstId == localMember.SceneInstId && targetMember.Online)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Variant for a unit the caller already holds; a null unit gives false.
    /// </summary>
    public bool IsTeamMemberInSameScene(TeamMemberUnit vMember)
    {
        var mainPlayer = ObjManager.Instance.MainPlayer;
        var localMember = GetMemberByGuid(mainPlayer.GUID);
        if (null != localMember && null != vMember)
        {
            if (vMember.CharGuid < 0)
            {
                return false;
            }

            if (vMember.SceneClassId == localMember.SceneClassId &&
                vMember.SceneInstId == localMember.SceneInstId && vMember.Online)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the other members sharing the main player's scene instance. Empty slots and the main
    /// player are skipped; a null slot falls through to IsTeamMemberInSameScene, which returns
    /// false for it.
    /// </summary>
    public int GetTeamMemberSameSceneCount()
    {
        int nCount = 0;
        for (int i = 0; i < 3; ++i)
        {
            TeamMemberUnit vMember = GetMemberByIndex(i);
            if (null != vMember)
            {
                if (vMember.CharGuid < 0)
                {
                    continue;
                }
                if (vMember.CharGuid == ObjManager.Instance.MainPlayer.GUID)
                {
                    continue;
                }
            }

            if (IsTeamMemberInSameScene(i))
            {
                nCount += 1;
            }
        }

        return nCount;
    }

    public void ShowInviteBoard(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite vMsg)
    {
        // With a sender, the text names the proposing member and the invitee; otherwise UserName
        // carries a copy scene id that Convert.ToInt32 must parse, and the text names that scene.
        // strContent stays null when the scene row is missing.
        string strContent = null;
        if (vMsg.SenderGuidSpecified)
        {
            string strShowName = "";
            TeamMemberUnit tmu = GetMemberByGuid(vMsg.SenderGuid);
            if (null != tmu)
            {
                strShowName = tmu.Name;
            }
            strContent = StrDictionary.GetClientDictionaryString("#{1010}", strShowName, vMsg.UserName);
        }
        else
        {
            Tab_CopySceneLimit vCopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(Convert.ToInt32(vMsg.UserName));
            if (null != vCopySceneData)
            {
                strContent = StrDictionary.GetClientDictionaryString("#{41011}", vCopySceneData.Name);
            }
        }
        // The message is passed as both the OK and the cancel parameter, so ReturnAcceptInvite and
        // ReturnRefuseInvite receive it back.
        MessageBoxLogic.OpenOKCancelBox(strContent, null, ReturnAcceptInvite, ReturnRefuseInvite, vMsg, vMsg, NGUIText.Alignment.Center, 30
            , -1, StrDictionary.GetClientDictionaryString("#{1672012}"), StrDictionary.GetClientDictionaryString("#{1672013}"));
        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.Invite, true);

    }

    public void RequestAppointLeader(long lNewLeaderGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AppointLeader_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AppointLeader_Ask();
        vAsk.NewLeaderGuid = lNewLeaderGuid;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void RequestChangeMemberPos(long lUserGuid, int nPos)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMemberPosition_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMemberPosition_Ask();
        vMsg.UserGuid = lUserGuid;
        vMsg.Position = nPos;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    public void RequestBecomeLeader()
    {
        var mainPlayer = ObjManager.Instance.MainPlayer;
        if (null != mainPlayer)
        {
            // Adds the local chat line before the request is sent.
            ChatTool.AddTeamInfoChat(1079, mainPlayer.BaseAttr.RoleName, mainPlayer.GUID);
        }
       
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestBecomeLeader_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestBecomeLeader_Ask();
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// Only fields that differ from the cached target, limits and auto match flag are set; the
    /// message is sent even when none differ. The cached values are not changed here.
    /// </summary>
    public void RequestChangeTeamTarget(int nTargetId, int nMinLimit, int nMaxLimit, bool bAutoMatch)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTeamTarget_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTeamTarget_Ask();
        if (nTargetId != m_nAutoMatchTargetId)
        {
            vAsk.TargetId = nTargetId;
        }

        if (nMinLimit != m_nMinLimit)
        {
            vAsk.MinLimit = nMinLimit;
        }
        
        if (nMaxLimit != m_nMaxLimit)
        {
            vAsk.MaxLimit = nMaxLimit;
        }

        if (bAutoMatch != m_bAutoMatch)
        {
            vAsk.AutoMatch = bAutoMatch;
        }
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    public void RequestUserAutoMatch(int nTargetId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_UserAutoMatch vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_UserAutoMatch();
        vMsg.TargetId = nTargetId;
        NetworkSystem.Instance.SendMessage(vMsg);
    }
    

    public void ReturnBecomeLeader(long lUserGuid, bool bResult)
    {
        // When the requester is already leader, only the tip is shown: nothing is sent and the
        // BecomeLeader bit stays set.
        if (lUserGuid == GuidTeamLeader)
        {
            //您已经是队长了
            MessageTipManager.ShowTips(1084);

            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestBecomeLeader_Ret vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestBecomeLeader_Ret();
        vMsg.UserGuid = lUserGuid;
        vMsg.Result = bResult;
        NetworkSystem.Instance.SendMessage(vMsg);
        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.BecomeLeader, false);
    }

    public void RequestSameSceneUserList()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestSameSceneUserInfo vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestSameSceneUserInfo();
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    public void ReturnGoToCopyScene(bool bAgree)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReturnGoToCopyScene vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReturnGoToCopyScene();
        vMsg.Result = bAgree;
        NetworkSystem.Instance.SendMessage(vMsg);

        AutoRefuseGotoCopyScene = false;
    }

    /// <summary>
    /// OK callback of the leader request box; ignores a parameter of any other type.
    /// </summary>
    public void ReturnAcceptBecomeLeader(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader vMsg = param as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader;
        if (null == vMsg)
        {
            return;
        }
        ReturnBecomeLeader(vMsg.UserGuid, true);
    }

    public void ReturnRefuseBecomeLeader(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader vMsg = param as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader;
        if (null == vMsg)
        {
            return;
        }
        ReturnBecomeLeader(vMsg.UserGuid, false);
    }

    public void ShowBecomeLeaderBoard(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader vMsg)
    {
        string strUserName = "";
        TeamMemberUnit tmu = GetMemberByGuid(vMsg.UserGuid);
        if (null != tmu)
        {
            strUserName = tmu.Name;
        }
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1024}", strUserName), null, ReturnAcceptBecomeLeader, ReturnRefuseBecomeLeader, vMsg, vMsg, NGUIText.Alignment.Center, 30
         , -1, StrDictionary.GetClientDictionaryString("#{1672012}"), StrDictionary.GetClientDictionaryString("#{1672013}"));
        // The bit lets CheckTeamMessageType close this box if it is still open later.
        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.BecomeLeader, true);
    }

    public void RequestTeamInfoList(int nTargetId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamPlatformData_Ask vType = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamPlatformData_Ask();
        vType.TargetId = nTargetId;
        NetworkSystem.Instance.SendMessage(vType);
    }

    public void RequestPlatformCountInfo(int nTargetId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamCountInfo_Ask vType = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamCountInfo_Ask();
        vType.TargetId = nTargetId;
        NetworkSystem.Instance.SendMessage(vType);
    }

    public void RequestEnterCopyScene(int nCopySceneId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene vType = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
        vType.CopySceneId = nCopySceneId;
        NetworkSystem.Instance.SendMessage(vType);
    }

    public void RequestUrgeTeamLeader()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_UrgeTeamLeader vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_UrgeTeamLeader();
        NetworkSystem.Instance.SendMessage(vMsg);
    }
    //点击按钮进入副本
    public void RequestSingleEnterCopyScene(object obj)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene vType = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
        vType.CopySceneId = (int)obj;
        vType.Accept = true;
        NetworkSystem.Instance.SendMessage(vType);
    }

    /// <summary>
    /// OK callback of the boarding box, also called directly for auto accept. Without a team ship
    /// id, only tip 1062 is shown and the bit is left as it was.
    /// </summary>
    public void RequestJoinTeamShip(object param)
    {
        if (m_nTeamShipId < 0)
        {
            MessageTipManager.ShowTips(1062);
            return;
        }

        if (!(param is GC_DispatchEventList.GC_SearchFriend_Ret.GC_AskBoardTeamShip))
        {
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BoardTeamShip_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BoardTeamShip_Ask();
        vMsg.Result = true;
        NetworkSystem.Instance.SendMessage(vMsg);
        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.TeamShip, false);
    }

    public void RequestRefuseJoinTeamShip(object param)
    {
        // Refusal does not require a ship id, only the right message type.
        if (!(param is GC_DispatchEventList.GC_SearchFriend_Ret.GC_AskBoardTeamShip))
        {
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BoardTeamShip_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BoardTeamShip_Ask();
        vMsg.Result = false;
        NetworkSystem.Instance.SendMessage(vMsg);
        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.TeamShip, false);
    }

    public void ShowJoinTeamShip(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AskBoardTeamShip vMsg)
    {
        // The player's own auto accept setting wins, then the message's IsAutoAccept flag; only
        // when neither applies is the bit set and the box opened.
        if (PlayerPreferenceData.AutoAcceptTeamShip)
        {
            RequestJoinTeamShip(vMsg);
            return;
        }

        if (vMsg.IsAutoAcceptSpecified && vMsg.IsAutoAccept)
        {
            RequestJoinTeamShip(vMsg);
            return;
        }

        m_Type = BitOperator.SetBitFlag(m_Type, (int)TeamMessageType.TeamShip, true);
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1039}"), null, RequestJoinTeamShip, RequestRefuseJoinTeamShip, vMsg, vMsg, NGUIText.Alignment.Center, 30,
                 -1, StrDictionary.GetClientDictionaryString("#{1672012}"), StrDictionary.GetClientDictionaryString("#{1672013}"));
    }

    /// <summary>
    /// Clears a set bit and closes UI 88; a bit that is not set does nothing.
    /// </summary>
    public void CheckTeamMessageType(TeamMessageType vType)
    {
        if (!BitOperator.GetBitFlag(m_Type, (int)vType))
        {
            return;
        }

        m_Type = BitOperator.SetBitFlag(m_Type, (int)vType, false);
        UIManager.CloseUI(88);
    }

    public void RequestTeamFollow()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeamFollow_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeamFollow_Ask();
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    public void CheckTeamMessageTypeAll()
    {
        // Checks bit indexes 0 up to Count - 1.
        for (int i = 0; i < (int)TeamMessageType.Count; ++i)
        {
            CheckTeamMessageType((TeamMessageType)i);
        }
    }

    /// <summary>
    /// The level range is checked for any row except a ClassID 0 row with ContainChild set. A
    /// negative MaxLevelLimit means no upper bound: level 30 passes with Min 20 and Max -1, fails
    /// with Max 25. A missing row skips the level check and passes IsCanOpen.
    /// </summary>
    public static bool CanAddTargetList(int nTargetId)
    {
        PlayerData dataPool = GameManager.gameManager.PlayerDataPool;
        Tab_TeamPlatform vData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nTargetId);
        if (null != vData)
        {
            if ((vData.ClassID == 0 && !vData.ContainChild) || vData.ClassID != 0)
            {
                int nLevel = dataPool.MainPlayerBaseAttr.Level;
                if (nLevel < vData.MinLevelLimit
                    || (vData.MaxLevelLimit < 0 ? false : nLevel > vData.MaxLevelLimit))
                {
                    return false;
                }
            }
        }

        if (!IsCanOpen(vData))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A missing row or a negative OpenType counts as always open.
    /// </summary>
    public static bool IsCanOpen(Tab_TeamPlatform vData)
    {
        if (null == vData)
        {
            return true;
        }

        if (vData.OpenType < 0)
        {
            return true;
        }

        ETriggerType vType = (ETriggerType)vData.OpenType;
        bool bOpen = true;
        // Entries with a negative open time are skipped and the loop stops at the first open time
        // without a matching end time. bOpen keeps the last window checked, stopping at the first
        // open one; with OpenTimeList [-1, 10, 20] and two end times, only index 1 is checked and
        // its result is returned. When no window is checked, true is returned.
        for (int i = 0; i < vData.OpenTimeList.Count; ++i)
        {
            if (vData.OpenTimeList[i] < 0)
            {
                continue;
            }

            if (i >= vData.EndTimeList.Count)
            {
                break;
            }

            bOpen = TimeCheckHelp.IsInOpenTime(vType, vData.OpenTimeList[i], vData.EndTimeList[i]);
            if (bOpen)
            {
                break;
            }
        }

        return bOpen;
    }
}
