/*
 * Controls a small popup of actions on one team member; Show opens it at a given position with
 * that member's guid. Awake binds six AttributeList buttons to handlers. Most handlers look the
 * member up through TeamManager.GetMemberByGuid with the stored guid before acting. OnShow picks
 * the visible buttons from the main player's leader status and friendship with that member, then
 * sizes the background to the grid. Show must be called before any handler, because the handlers
 * act on m_PlayerGuid, which starts at -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class TeamButtonContral: ComponentBase
{
    // 界面元素
    public GameObject   MakeFriendBtn;
    public GameObject   DeleteFriendBtn;
    public GameObject BecomeLeaderBtn;
    public GameObject ChangePosBtn;
    public GameObject MemberLeaveBtn;
    public UISprite     Background;
    public UIGrid       List;

    // 属性
    private TeamManager TeamManager
    {
        get
        {
            return GameManager.gameManager.TeamManager;
        }
    }

    private Games.LogicObj.Obj_MainPlayer vMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    public long PlayerGuid{
        get {return m_PlayerGuid;}
    }

    /// <summary>
    /// -1 means no member is selected, and OnShow hides the popup in that case.
    /// </summary>
    private long m_PlayerGuid                   = -1;

    public override void Awake()
    {
        AttributeList Attr              = rootObj.GetComponent<AttributeList>();
        MakeFriendBtn                   = Attr.m_lstGameObj[0];
        DeleteFriendBtn                 = Attr.m_lstGameObj[1];
        BecomeLeaderBtn                 = Attr.m_lstGameObj[2];
        ChangePosBtn                    = Attr.m_lstGameObj[3];
        MemberLeaveBtn                  = Attr.m_lstGameObj[4];
        Background                      = Attr.m_lstGameObj[5].GetComponent<UISprite>();
        // Background and List are two components on the same object, entry 5.
        List                            = Attr.m_lstGameObj[5].GetComponent<UIGrid>();
        // The button order is fixed: 0 message, 1 add friend, 2 delete friend, 3 view info, 4 make
        // leader, 5 remove member.
        EventDelegate.Add(Attr.m_lstUIButton[0].onClick, OnSendMessageBtnClick);
        EventDelegate.Add(Attr.m_lstUIButton[1].onClick, OnAddFriendBtnClick);
        EventDelegate.Add(Attr.m_lstUIButton[2].onClick, OnDeleteFriendBtnClick);
        EventDelegate.Add(Attr.m_lstUIButton[3].onClick, OnLookOtherBtnClick);  
        EventDelegate.Add(Attr.m_lstUIButton[4].onClick, OnBecomeLeaderBtnClick);
        EventDelegate.Add(Attr.m_lstUIButton[5].onClick, OnKickMemberBtnClick);
    }

    public override void Dispose()
    {
        MakeFriendBtn                   = null;
        DeleteFriendBtn                 = null;
        BecomeLeaderBtn                 = null;
        ChangePosBtn                    = null;
        MemberLeaveBtn                  = null;
        Background                      = null;
        List                            = null;
    }

    public void Show(Vector3 nPosition, long lUserGuid)
    {
        m_PlayerGuid = lUserGuid;
        OnShow(nPosition);
    }

    public void OnSendMessageBtnClick()
    {
        TeamMemberUnit tmu = TeamManager.GetMemberByGuid(m_PlayerGuid);
        if (tmu == null)
            return;
        // Unlike the other handlers, this one leaves the popup open when a check fails and closes
        // it only after the message is sent; an offline member gets tip 2716.
        if (!tmu.Online)
        {
            MessageTipManager.ShowTips(2716);
            return;
        }

        // 跨服时无法发送消息
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
        {
            return;
        }

        GameManager.gameManager.FriendManager.SendMessage(m_PlayerGuid);
        rootObj.SetActive(false);
    }

    public void OnAddFriendBtnClick()
    {
        // Closing first means the popup shuts even when a check below returns early.
        rootObj.SetActive(false);
        if (TeamManager == null)
        {
            return;
        }
        TeamMemberUnit tmu = TeamManager.GetMemberByGuid(m_PlayerGuid);
        if (tmu == null)
        {
            return;
        }

        // 跨服时无法增加好友
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
        {
            return;
        }

        GameManager.gameManager.FriendManager.PreAddOrDelFriend(tmu.Name, tmu.MenPai, tmu.Level, tmu.CharGuid, true);
    }

    public void OnDeleteFriendBtnClick()
    {        
        rootObj.SetActive(false);
        if (TeamManager == null)
        {
            return;
        }
        TeamMemberUnit tmu = TeamManager.GetMemberByGuid(m_PlayerGuid);
        if (tmu == null)
        {
            return;
        }

        // 跨服时无法删除好友
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
        {
            return;
        }

        // Deletion goes ahead only for an online member; an offline one gets tip 2716.
        if (tmu.Online)
        {            
            GameManager.gameManager.FriendManager.PreAddOrDelFriend(tmu.Name, tmu.MenPai, tmu.Level, tmu.CharGuid, false);
        }
        else
        {
            MessageTipManager.ShowTips(2716);
        }
    }

    public void OnLookOtherBtnClick()
    {
        rootObj.SetActive(false);
        if (TeamManager == null)
        {
            return;
        }
        TeamMemberUnit tmu = TeamManager.GetMemberByGuid(m_PlayerGuid);
        if (tmu == null)
        {
            return;
        }
        if (tmu.Online)
        {
            // Sends a view-info request for the member's CharGuid with GuildRequest set to true.
            CG_CheckOtherPlayerInfo Info = new CG_CheckOtherPlayerInfo();
            Info.Guid                   = tmu.CharGuid;
            Info.GuildRequest           = true;
            NetworkSystem.Instance.SendMessage(Info);
        }
        else
        {
            MessageTipManager.ShowTips(2716);
        }
    }

    public void OnBecomeLeaderBtnClick()
    {
        rootObj.SetActive(false);
        if(TeamManager == null)
        {
            return;
        }
        // The checks run in this order: main player exists and is in a team, member found, member
        // online (tip 2716 if not), caller is leader, and not IsInTeamShip (tip 1045). Only after
        // all of them is the appointment requested.
        if (vMainPlayer == null)
        {
            return;
        }
        if (!vMainPlayer.IsInTeam())
        {
            return;
        }
        TeamMemberUnit tmu = TeamManager.GetMemberByGuid(m_PlayerGuid);
        if(tmu == null)
        {
            return;
        }
        if (!tmu.Online)
        {
            MessageTipManager.ShowTips(2716);
            return;
        }
        if (!vMainPlayer.IsTeamLeader())
        {
            return;
        }
        if (vMainPlayer.IsInTeamShip())
        {
            MessageTipManager.ShowTips(1045);
            return;
        }
        TeamManager.RequestAppointLeader(m_PlayerGuid);
    }

    public void OnKickMemberBtnClick()
    {
        rootObj.SetActive(false);
        if (TeamManager == null)
        {
            return;
        }
        // Sends RequestQuitTeam with the stored guid; this handler does no leader or member lookup
        // check of its own.
        TeamManager.RequestQuitTeam(m_PlayerGuid);
    }

    private void OnShow(Vector3 nPos)
    {
        // The position is applied even when the guid is -1, in which case the popup is then
        // hidden.
        rootObj.transform.localPosition             = nPos;
        if (m_PlayerGuid == -1)
        {
            rootObj.SetActive(false);
            return;
        }
        rootObj.SetActive(true);

        // The leader-only buttons follow IsTeamLeader, and ChangePosBtn is always hidden.
        bool bShow                                  = vMainPlayer.IsTeamLeader();
        BecomeLeaderBtn.SetActive(bShow);
        ChangePosBtn.SetActive(false);
        MemberLeaveBtn.SetActive(bShow);

        // Exactly one of the add-friend and delete-friend buttons is shown.
        bShow                                       = GameManager.gameManager.FriendManager.IsFriend(m_PlayerGuid);
        MakeFriendBtn.SetActive(!bShow);
        DeleteFriendBtn.SetActive(bShow);

        List.Reposition();
        // Each entry returned by GetChildList adds 48 to a base of 40, so 4 entries give 4*48+40 =
        // 232. Reposition runs first so the grid has laid out the current buttons.
        Background.height                           = (List.GetChildList().Count) * 48 + 40;
    }
}
