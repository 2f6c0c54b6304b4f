/*
 * Drives a compact team panel. When the main player has no team, it shows either a create-team
 * entry or the player's own auto-match target. When the player is in a team, it shows member rows
 * with captain mark, MenPai icon, level, realm, HP and scene; a leader who is auto-matching sees a
 * match summary instead. Awake wires widgets from an AttributeList by fixed index and registers
 * for team and auto-match events, which all funnel into UpdatePanel or UpdateMemberInfo. Clicking
 * a member row opens a positioned pop-up of actions; ShowIndex records which row owns it, every
 * action reads that member, and HideButtonList resets it to -1. Update polls touches each frame so
 * a touch outside the pop-up closes it.
 */
using System;
using System.Linq;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using UnityEngine;

/// <summary>
/// The public widget fields can be set from outside, but InitAttr overwrites every one of them from
/// rootObj's AttributeList when Awake runs.
/// </summary>
public class TeamShortCut : ComponentBase
{
    //组队模块
    public Transform[] TeamMember;
    public GameObject HaveTeamPanel;

    //制作队伍
    public GameObject CreateTeamPanel;
    public GameObject AutoMatchPanel;
    public UIGrid Grid;
    public UILabel TargetLabel;

    /// <summary>
    /// Per-slot scene indicators. Both the auto-match summary and the member-row pass switch them
    /// through UpdateAddExpMemberInfo.
    /// </summary>
    public Transform[] AddExpTeamMemberList;
    /// <summary>
    /// Shows the bonus text built in UpdateAddExpLabel.
    /// </summary>
    public UILabel AddExpRate;

    /// <summary>
    /// Container for the member action pop-up; ShowButtonList moves it vertically to line up with
    /// the clicked row.
    /// </summary>
    public GameObject ButtonList;
    public GameObject SendMsgBtn;
    public GameObject ShowPlayerBtn;
    public GameObject AddFriendBtn;
    public GameObject DeleteFriendBtn;

    public GameObject BecomeLeaderBtn;
    public GameObject ReqBecomeLeaderBtn;
    public GameObject QuitTeamBtn;
    public GameObject KickPlayerBtn;
    public UISprite ButtonListBg;

    public GameObject AutoMatch;
    public GameObject MemberAutoMatch;
    public UILabel TeamTarget;
    public UILabel MemberCount;

    /// <summary>
    /// Instantiated under a row's "Level" child only when that child has no children yet, then
    /// reused on later redraws.
    /// </summary>
    public GameObject DianFengLevelPrefab;

    /// <summary>
    /// Indexed with MenPai / 10 - 1 in SetTeamMemberItem, so only four MenPai bands have an icon.
    /// </summary>
    private string[] MenPaiSprite = new string[] { "Roleicon_01_2", "Roleicon_02_2", "Roleicon_03_2", "Roleicon_04_2" };

    private TeamManager TeamManager
    {
        get { return GameManager.gameManager.TeamManager; }
    }

    private TeamShipData TeamShipData
    {
        get { return GameManager.gameManager.PlayerDataPool.TeamShipData; }
    }

    private Obj_MainPlayer vMainPlayer
    {
        get { return Singleton<ObjManager>.Instance.MainPlayer; }
    }

    /// <summary>
    /// Pop-up layout: the first button sits OffsetY below the container, each next one ButtonHeight
    /// further down, and the background grows by the same amounts.
    /// </summary>
    float ButtonHeight = 48;
    float OffsetY = 50;

    /// <summary>
    /// lstX and lstY place the pop-up for row 0; each later row moves it down by lstOffsetY.
    /// </summary>
    float lstX = 190;
    float lstY = 105;
    float lstOffsetY = 50;

    /// <summary>
    /// Slot whose pop-up is open, or -1 when none is; CheckToClose and SetHeighLight both treat -1
    /// as nothing to do.
    /// </summary>
    int ShowIndex = -1;
    /// <summary>
    /// Cooldown in seconds shared by the board, get-off and request-leader buttons, each with its
    /// own timestamp.
    /// </summary>
    float ButtonDuration = 5;

    /// <summary>
    /// InitAttr must run first because the registered handlers and the first UpdatePanel both read
    /// the fields it fills; OnEnable is then called directly so the panel is drawn as soon as setup
    /// finishes.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        CEventManager.Instance.RegisterEvent(EEventType.UpdateTeamInfo, UpdatePanel);
        // UpdateMemberInfo gets the member's guid, so a single-member change redraws one row
        // rather than the whole panel.
        CEventManager.Instance.RegisterEvent<long, bool>(EEventType.UpdateMemberInfo, UpdateMemberInfo);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateAutoMatch, UpdatePanel);
        OnEnable();
    }

    /// <summary>
    /// Removes the same three handlers Awake added, so the event manager no longer calls into this
    /// object, and then drops the widget references.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTeamInfo, UpdatePanel);
        CEventManager.Instance.UnRegisterEvent<long, bool>(EEventType.UpdateMemberInfo, UpdateMemberInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAutoMatch, UpdatePanel);

        TeamMember = null;
        HaveTeamPanel = null;

        CreateTeamPanel = null;
        AutoMatchPanel = null;
        Grid = null;
        TargetLabel = null;

        AddExpTeamMemberList = null;
        AddExpRate = null;

        ButtonList = null;
        SendMsgBtn = null;
        ShowPlayerBtn = null;
        AddFriendBtn = null;
        DeleteFriendBtn = null;
        BecomeLeaderBtn = null;
        ReqBecomeLeaderBtn = null;
        QuitTeamBtn = null;
        KickPlayerBtn = null;
        ButtonListBg = null;


        AutoMatch = null;
        MemberAutoMatch = null;
        TeamTarget = null;
        MemberCount = null;
        DianFengLevelPrefab = null;

        MenPaiSprite = null;
        MemberBtn = null;
    }

    /// <summary>
    /// The AttributeList order is a contract with the prefab: game objects 0–2 are rows, 3–7 the
    /// panels, grid and target label, 8–11 the bonus slots and label, 12–21 the pop-up, 22–25
    /// auto-match widgets and 26 the level prefab. Reordering the prefab lists shifts every index
    /// below.
    /// </summary>
    private void InitAttr()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        // The array length follows TeamManager.MaxMemberCount, while the next three lines fill
        // slots 0, 1 and 2 from the list.
        TeamMember = new Transform[TeamManager.MaxMemberCount];
        TeamMember[0] = attrList.m_lstGameObj[0].transform;
        TeamMember[1] = attrList.m_lstGameObj[1].transform;
        TeamMember[2] = attrList.m_lstGameObj[2].transform;

        HaveTeamPanel = attrList.m_lstGameObj[3];

        CreateTeamPanel = attrList.m_lstGameObj[4];
        AutoMatchPanel = attrList.m_lstGameObj[5];
        Grid = attrList.m_lstGameObj[6].GetComponent<UIGrid>();
        TargetLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();

        AddExpTeamMemberList = new Transform[TeamManager.MaxMemberCount];
        AddExpTeamMemberList[0] = attrList.m_lstGameObj[8].transform;
        AddExpTeamMemberList[1] = attrList.m_lstGameObj[9].transform;
        AddExpTeamMemberList[2] = attrList.m_lstGameObj[10].transform;
        AddExpRate = attrList.m_lstGameObj[11].GetComponent<UILabel>();

        ButtonList = attrList.m_lstGameObj[12];
        SendMsgBtn = attrList.m_lstGameObj[13];
        ShowPlayerBtn = attrList.m_lstGameObj[14];
        AddFriendBtn = attrList.m_lstGameObj[15];
        DeleteFriendBtn = attrList.m_lstGameObj[16];
        BecomeLeaderBtn = attrList.m_lstGameObj[17];
        ReqBecomeLeaderBtn = attrList.m_lstGameObj[18];
        QuitTeamBtn = attrList.m_lstGameObj[19];
        KickPlayerBtn = attrList.m_lstGameObj[20];
        ButtonListBg = attrList.m_lstGameObj[21].GetComponent<UISprite>();

        AutoMatch = attrList.m_lstGameObj[22];
        MemberAutoMatch = attrList.m_lstGameObj[23];
        TeamTarget = attrList.m_lstGameObj[24].GetComponent<UILabel>();
        MemberCount = attrList.m_lstGameObj[25].GetComponent<UILabel>();

        DianFengLevelPrefab = attrList.m_lstGameObj[26];
        // Same four sprite names as the field initializer; Dispose sets the field to null, so
        // values come back whenever InitAttr runs again.
        MenPaiSprite = new string[4];
        MenPaiSprite[0] = "Roleicon_01_2";
        MenPaiSprite[1] = "Roleicon_02_2";
        MenPaiSprite[2] = "Roleicon_03_2";
        MenPaiSprite[3] = "Roleicon_04_2";

        // Resets layout and timing state to the field defaults. Timestamps of 0 mean the first
        // click on a throttled button passes once Time.time reaches 5.
        ButtonHeight = 48;
        OffsetY = 50;

        lstX = 190;
        lstY = 105;
        lstOffsetY = 50;

        ShowIndex = -1;

        MemberBtn = null;
        ButtonDuration = 5;
        BecomeLeaderStartTime = 0;

        BoardTeamShipClickTime = 0;
        GetOffTeamShipClickTime = 0;

        // Clears each button's onClick list so every button ends up with only the handlers added
        // below.
        for (int n = 0; n < attrList.m_lstUIButton.Count; n++)
        {
            UIButton tagButton = attrList.m_lstUIButton[n];
            if (tagButton != null)
            {
                tagButton.onClick.Clear();
            }
        }

        EventDelegate.Add(attrList.m_lstUIButton[0].onClick, OnCreateTeamBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[1].onClick, OnCancleAutoMatchBtnClick);

        // Buttons 2–4 are the member rows. They use UIEventListener rather than EventDelegate
        // because OnTeamMemberBtnClick needs the clicked GameObject to work out the slot.
        for (int n = 2; n < 5; n++)
        {
            UIEventListener.Get(attrList.m_lstUIButton[n].gameObject).onClick = OnTeamMemberBtnClick;
        }

        //成员短菜单
        EventDelegate.Add(attrList.m_lstUIButton[5].onClick, OnSendMessageBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[6].onClick, OnLookPlayerBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[7].onClick, OnAddFriendBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[8].onClick, OnDeleteFriendBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[9].onClick, OnBecomeLeaderBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[10].onClick, OnReqBecomeLeaderBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[11].onClick, OnQuitTeamBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[12].onClick, OnKickPlayerBtnClick);

        // Button 13 toggles team auto-match, and button 14 is a second quit button outside the
        // pop-up.
        EventDelegate.Add(attrList.m_lstUIButton[13].onClick, OnLeaveAutoMatchBtnClick);

        EventDelegate.Add(attrList.m_lstUIButton[14].onClick, OnQuitTeamBtnClick);
    }

    public void OnEnable()
    {
        UpdatePanel();
    }

    /// <summary>
    /// Runs every frame, so the touch test in CheckToClose happens each frame while a pop-up is
    /// open.
    /// </summary>
    public override void Update()
    {
        CheckToClose();
    }

    public void OnCreateTeamBtnClick()
    {
        UIManager.ShowUI(UIInfo.TeamRootUI);
    }

    public void OnInvateBtnClick()
    {
        UIManager.ShowUI(UIInfo.TeamRootUI, TeamRootUILogic.ShowPlatformUI);
    }

    /// <summary>
    /// Redraws straight after cancelling instead of waiting for an UpdateAutoMatch event.
    /// </summary>
    public void OnCancleAutoMatchBtnClick()
    {
        vMainPlayer.OnUserCancleAutoMatch();

        UpdatePanel();
    }

    /// <summary>
    /// Leader-only boarding request. The checks run in order and stop at the first one that fails,
    /// with a tip: the first TeamShip table entry must be active, a ship must be selected,
    /// DimensionId must be 0, the player must not be combat-limited, BloodAwakenId must be
    /// negative, and the cooldown must have passed.
    /// </summary>
    public void OnBoardTeamShipBtnClick()
    {
        if (!vMainPlayer.IsTeamLeader())
        {
            return;
        }

        // The first entry in table order is the unlock gate, and tip 1072 shows its UnlockParam;
        // Linq First throws on an empty table.
        var first = DataInstance<Tab_TeamShip>.Instance.GetData().First();
        if (!GameManager.gameManager.PlayerDataPool.TeamShipData.ActiveById(first.Key))
        {
            MessageTipManager.ShowTips(1072, first.Value.UnlockParam);
            return;
        }

        if (TeamShipData.SelectedId <= 0)
        {
            MessageTipManager.ShowTips(1060);
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.DimensionId != 0)
        {
            MessageTipManager.ShowTips(1066);
            return;
        }

        if (vMainPlayer.IsCombatLimit)
        {
            MessageTipManager.ShowTips(1055);
            return;
        }

        if (vMainPlayer.BloodAwakenId >= 0)
        {
            MessageTipManager.ShowTips(3423);
            return;
        }

        // Example: last click at 10.0 and now 12.3 gives a diff of 2.3, below 5, so the tip shows
        // Convert.ToInt32(2.7) = 3 seconds. A diff of 4.8 leaves 0.2, which rounds to 0, and
        // Mathf.Max raises it to 1.
        float fDiffTime = Time.time - BoardTeamShipClickTime;
        if (fDiffTime < ButtonDuration)
        {
            MessageTipManager.ShowTips(10312, Mathf.Max(1, Convert.ToInt32(ButtonDuration - fDiffTime)));
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask tagMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask();
        tagMsg.IsBoard = true;
        NetworkSystem.Instance.SendMessage(tagMsg);

        // The timestamp is set only after a message is actually sent, so rejected clicks do not
        // restart the cooldown.
        BoardTeamShipClickTime = Time.time;
    }

    /// <summary>
    /// Leader-only request to leave, skipped silently when TeamShipId is negative. It keeps its own
    /// timestamp, so boarding and leaving are throttled independently.
    /// </summary>
    public void OnGetOffTeamShipBtnClick()
    {
        if (!vMainPlayer.IsTeamLeader())
        {
            return;
        }

        if (TeamManager.TeamShipId < 0)
        {
            return;
        }

        float fDiffTime = Time.time - GetOffTeamShipClickTime;
        if (fDiffTime < ButtonDuration)
        {
            MessageTipManager.ShowTips(10312, Mathf.Max(1, Convert.ToInt32(ButtonDuration - fDiffTime)));
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask tagMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask();
        tagMsg.IsBoard = false;
        NetworkSystem.Instance.SendMessage(tagMsg);

        GetOffTeamShipClickTime = Time.time;
    }

    public void OnFollowBtnClick()
    {
        if (!vMainPlayer.CanFollowLeader())
        {
            return;
        }

        // Sends the follow request only when CanFollowLeader allows it; otherwise the click does
        // nothing.
        TeamManager.RequestTeamFollow();
    }

    /// <summary>
    /// For non-leaders only. If the player is on the team ship it asks the server to get off;
    /// otherwise it leaves follow locally and resets movement.
    /// </summary>
    public void OnOutFollowBtnClick()
    {
        if (vMainPlayer.IsTeamLeader())
        {
            return;
        }

        if (vMainPlayer.IsInTeamShip())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGetOffTeamShip msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGetOffTeamShip();
            NetworkSystem.Instance.SendMessage(msg);
        }
        else
        {
            //内部请求脱离战宠跟随
            vMainPlayer.LeaveTeamFollow(true);

            // 当处于飞行状态下则复位飞行动画（不销毁武器）
            if (vMainPlayer.IsFlyMoving)
            {
                vMainPlayer.ResetToFlyIdle(true);
            }
            else
            {
                //离开寄售找人状态 下次点击移动才会再被设置寄售找人
                vMainPlayer.RequestStopMove(true);
            }
        }
    }

    /// <summary>
    /// 点击队伍行
    /// </summary>
    public void OnTeamItemBtnClick()
    {
    }

    /// <summary>
    /// 点击队伍成员
    /// </summary>
    /// <param name="go"></param>
    public void OnTeamMemberBtnClick(GameObject go)
    {
        // The slot index is parsed from the parent object's name, so row parents must be named
        // "0", "1", "2"; a non-numeric name makes the click do nothing.
        GameObject goParent = go.transform.parent.gameObject;
        int nIndex = -1;

        if (!int.TryParse(goParent.name, out nIndex))
            return; 
        
        // Clicking the row whose pop-up is already open leaves it as it is.
        if (ShowIndex == nIndex)
        {
            return;
        }
        // Stored in MemberBtn so a touch on this row's "Select" child counts as inside the pop-up
        // in CheckToClose.
        Transform tagTL = goParent.transform.Find("Select");
        if (tagTL != null)
        {
            MemberBtn = tagTL.gameObject;
        }
        ShowButtonList(nIndex);
    }

    /// <summary>
    /// 点击私聊按钮
    /// </summary>
    public void OnSendMessageBtnClick()
    {
        // Every pop-up action starts from the member at ShowIndex; a null member ends the action
        // without hiding the pop-up.
        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(ShowIndex);
        if (tagM == null)
        {
            return;
        }
		// Returns silently when ixlavo.hotfix.Utils.IsInOtherWorld(true, 0) is true, before the
		// online check, and leaves the pop-up open.
		if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
		   return;
        if (!tagM.Online)
        {
            MessageTipManager.ShowTips(2716);
            return;
        }

        GameManager.gameManager.FriendManager.SendMessage(tagM.CharGuid);

        HideButtonList();
    }

    /// <summary>
    /// 查看玩家信息
    /// </summary>
    public void OnLookPlayerBtnClick()
    {
        if (TeamManager == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(ShowIndex);
        if (tagM == null)
        {
            return;
        }

        if (!tagM.Online)
        {
            MessageTipManager.ShowTips(2716);
            return;
        }

        // MemberRequest is set to true on this request; the reply is handled elsewhere.
        GC_DispatchEventList.CG_ChatUserInfo_Ask tagMsg = new GC_DispatchEventList.CG_ChatUserInfo_Ask();
        tagMsg.Guid = tagM.CharGuid;
        tagMsg.MemberRequest = true;
        NetworkSystem.Instance.SendMessage(tagMsg);

        HideButtonList();
    }

    /// <summary>
    /// 添加好友
    /// </summary>
    public void OnAddFriendBtnClick()
    {
        if (TeamManager == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(ShowIndex);
        if (tagM == null)
        {
            return;
        }
		if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
		   return;
        // The same PreAddOrDelFriend call serves both actions: true here adds the friend, and
        // false in OnDeleteFriendBtnClick deletes.
        GameManager.gameManager.FriendManager.PreAddOrDelFriend(tagM.Name, tagM.MenPai,
                                                                tagM.Level, tagM.CharGuid, true);
        HideButtonList();
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    public void OnDeleteFriendBtnClick()
    {
        if (TeamManager == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(ShowIndex);
        if (tagM == null)
        {
            return;
        }
		if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
		   return;
        // Deletion goes ahead only for online members, but the pop-up closes whether or not it
        // did.
        if (tagM.Online)
        {
            GameManager.gameManager.FriendManager.PreAddOrDelFriend(tagM.Name, tagM.MenPai,
                                                                    tagM.Level, tagM.CharGuid, false);   
        }
        else
        {
            MessageTipManager.ShowTips(2716);
        }
        HideButtonList();
    }

    /// <summary>
    /// 任命队长
    /// </summary>
    public void OnBecomeLeaderBtnClick()
    {
        // Hands leadership to the selected member. The checks stop at the first failure: the
        // member exists, the main player exists and is in a team, the target is online (tip 2716),
        // the main player is leader (silent), and the team is not on the ship (tip 1045).
        if (TeamManager == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(ShowIndex);
        if (tagM == null)
        {
            return;
        }

        if (vMainPlayer == null)
        {
            return;
        }

        if (!vMainPlayer.IsInTeam())
        {
            return;
        }

        if (!tagM.Online)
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

        TeamManager.RequestAppointLeader(tagM.CharGuid);

        HideButtonList();
    }

    /// <summary>
    /// Cooldown timestamp for OnReqBecomeLeaderBtnClick.
    /// </summary>
    private float BecomeLeaderStartTime = 0;

    float BoardTeamShipClickTime = 0;//登上战宠的点击时间
    float GetOffTeamShipClickTime = 0;//离开战宠的点击时间

    /// <summary>
    /// 请求任命队长
    /// </summary>
    public void OnReqBecomeLeaderBtnClick()
    {
        // A non-leader asks to become leader. The cooldown is checked before the ship id, so
        // during cooldown the wait tip wins over tip 1078.
        if (vMainPlayer == null)
        {
            return;
        }

        if (!vMainPlayer.IsInTeam())
        {
            return;
        }

        if (vMainPlayer.IsTeamLeader())
        {
            return;
        }

        float fDiffTime = Time.time - BecomeLeaderStartTime;
        if (fDiffTime < ButtonDuration)
        {
            MessageTipManager.ShowTips(10312, Mathf.Max(1, Convert.ToInt32(ButtonDuration - fDiffTime)));
            return;
        }

        if (TeamManager.TeamShipId > 0)
        {
            MessageTipManager.ShowTips(1078);
            return;
        }

        TeamManager.RequestBecomeLeader();

        // Tip 1077 is shown as soon as the request is sent, and the cooldown starts only on this
        // path.
        MessageTipManager.ShowTips(1077);

        BecomeLeaderStartTime = Time.time;

        HideButtonList();
    }

    /// <summary>
    /// 退出队伍
    /// </summary>
    public void OnQuitTeamBtnClick()
    {
        if (TeamManager == null)
        {
            return;
        }

        // Quitting and kicking both call RequestQuitTeam; only the guid differs, the main player's
        // here and the selected member's in OnKickPlayerBtnClick.
        TeamManager.RequestQuitTeam(vMainPlayer.GUID);

        HideButtonList();
    }

    /// <summary>
    /// 踢出队伍
    /// </summary>
    public void OnKickPlayerBtnClick()
    {
        if (TeamManager == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(ShowIndex);
        if (tagM == null)
        {
            return;
        }

        TeamManager.RequestQuitTeam(tagM.CharGuid);

        HideButtonList();
    }

    public void OnLeaveAutoMatchBtnClick()
    {
        // Re-sends the current target and level limits with the AutoMatch flag inverted, so each
        // click toggles team matching.
        TeamManager.RequestChangeTeamTarget(TeamManager.AutoMatchTargetId, TeamManager.MinLimit, TeamManager.MaxLimit, !TeamManager.AutoMatch);
    }

    /// <summary>
    /// 更新界面，包括创建队伍的界面，自动匹配界面(包括队长发起的和队员自己发起的)，队伍界面
    /// </summary>
    private void UpdatePanel()
    {
        // Without a main player nothing is redrawn and the panel keeps its previous state.
        if (vMainPlayer == null)
            return;

        if (!vMainPlayer.IsInTeam())
        {
            UpdateBuildPanel();
        }
        else
        {
            UpdateHaveTeamPanel();
        }
    }

    private void UpdateBuildPanel()
    {
        if (HaveTeamPanel == null)
        {
            return;
        }

        HaveTeamPanel.SetActive(false);

        // A positive UserAutoMatchTargetId means the player is matching alone, and the auto-match
        // panel then replaces the create panel.
        bool bInCrossService = TeamManager.UserAutoMatchTargetId > 0;
        CreateTeamPanel.SetActive(!bInCrossService);
        AutoMatchPanel.SetActive(bInCrossService);
        if (bInCrossService)
        {
            UpdateAutoMatch();
        }
    }

    /// <summary>
    /// Any redraw of the team view closes the pop-up, because the members it referred to may have
    /// changed.
    /// </summary>
    private void UpdateHaveTeamPanel()
    {
        CreateTeamPanel.SetActive(false);
        AutoMatchPanel.SetActive(false);
        HaveTeamPanel.SetActive(true);

        HideButtonList();

        // Only a leader whose team is auto-matching gets the summary view; everyone else gets
        // member rows.
        if (TeamManager.AutoMatch && vMainPlayer.IsTeamLeader())
        {
            UpdateTeamAutoMatch();
        }
        else
        {
            UpdateTeamMemberInfo();
        }
    }

    private void UpdateTeamMemberInfo()
    {
        AutoMatch.SetActive(false);
        Grid.gameObject.SetActive(true);

        UpdateTeamMamber();
    }

    private void UpdateTeamAutoMatch()
    {
        AutoMatch.SetActive(true);
        MemberAutoMatch.SetActive(false);
        Grid.gameObject.SetActive(false);

        // Uses the team's AutoMatchTargetId, while UpdateAutoMatch uses the player's own
        // UserAutoMatchTargetId. A missing table row leaves the old label text.
        Tab_TeamPlatform tagT = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.AutoMatchTargetId);
        if (tagT != null)
        {
            UIManager.SetLabel(TeamTarget, tagT.Name);
        }
        // Example: 2 members with a maximum of 3 shows "2/3".
        UIManager.SetLabel(MemberCount, string.Format("{0}/{1}", TeamManager.MemberCount, TeamManager.MaxMemberCount));

        for (int n = 0; n < AddExpTeamMemberList.Length; n++)
        {
            TeamMemberUnit tagM = TeamManager.GetMemberByIndex(n);
            // A negative CharGuid marks an empty slot.
            if (tagM.CharGuid < 0)
            {
                UpdateAddExpMemberInfo(AddExpTeamMemberList[n], GameDefine_Globe.MemberState.NoTeamMember);
            }
            else
            {
                // Online members count as SameScene or Online, the latter meaning another scene;
                // offline members reuse NoTeamMember, so they look like empty slots.
                var eState = TeamManager.IsTeamMemberInSameScene(n) ? GameDefine_Globe.MemberState.SameScene : GameDefine_Globe.MemberState.Online;
                if (!tagM.Online)
                {
                    eState = GameDefine_Globe.MemberState.NoTeamMember;
                }
                UpdateAddExpMemberInfo(AddExpTeamMemberList[n], eState);
            }
        }
        UpdateAddExpLabel();
    }

    public void UpdateAutoMatch()
    {
        Tab_TeamPlatform tagT = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.UserAutoMatchTargetId);
        if (tagT != null)
        {
            UIManager.SetLabel(TargetLabel, tagT.Name);
        }
    }

    /// <summary>
    /// Draws every slot and then repositions the grid, because rows for empty slots are deactivated
    /// and the grid has to close the gaps.
    /// </summary>
    public void UpdateTeamMamber()
    {
        for (int b = 0; b < TeamManager.MaxMemberCount; b++)
        {
            SetTeamMemberItem(b);
        }

        Grid.Reposition();

        UpdateAddExpLabel();

        MemberAutoMatch.SetActive(false);

        // Non-leaders see the matching indicator while there is a free slot and team auto-match is
        // on. For example, with a maximum of 3 and 2 members it shows; with 3 it stays hidden.
        if (TeamManager.MemberCount <= (TeamManager.MaxMemberCount - 1)
            && TeamManager.AutoMatch
            && !vMainPlayer.IsTeamLeader())
        {
            MemberAutoMatch.SetActive(true);
        }
    }

    /// <summary>
    /// Draws one row. Each child widget is looked up by name and skipped when absent, so a row
    /// prefab may leave some of them out.
    /// </summary>
    public void SetTeamMemberItem(int nIndex)
    {
        Transform tagT = TeamMember[nIndex];
        if (tagT == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(nIndex);
        if (tagM == null)
        {
            return;
        }

        // An empty slot hides the whole row and marks its bonus slot as having no member.
        if (tagM.CharGuid < 0)
        {
            tagT.gameObject.SetActive(false);
            if (nIndex < AddExpTeamMemberList.Length)
            {
                UpdateAddExpMemberInfo(AddExpTeamMemberList[nIndex], GameDefine_Globe.MemberState.NoTeamMember);
            }

            return;
        }

        tagT.gameObject.SetActive(true);

        Transform tagChild = null;
        UILabel tagLabel = null;
        tagChild = tagT.Find("Captain");
        if (tagChild != null)
        {
            tagChild.gameObject.SetActive(tagM.CharGuid == TeamManager.GuidTeamLeader);
        }

        tagChild = tagT.Find("MenPai");
        if (tagChild != null)
        {
            // Example: MenPai 30 gives 30 / 10 - 1 = 2, which is "Roleicon_03_2". Values under 10,
            // or 50 and above, give an index outside the four entries.
            UIManager.SetSprite(tagChild.GetComponent<UISprite>(), MenPaiSprite[tagM.MenPai / 10 - 1]);
        }

        tagChild = tagT.Find("Name");
        if (tagChild != null)
        {
            tagLabel = tagChild.GetComponent<UILabel>();

            UIManager.SetLabel(tagLabel, tagM.Name);
        }

        tagChild = tagT.Find("Level");
        if (tagChild != null)
        {
            GameObject goDFlv = null;
            if (tagChild.childCount <= 0)
            {
                goDFlv = UnityEngine.Object.Instantiate(DianFengLevelPrefab, tagChild) as GameObject;
            }
            else
            {
                goDFlv = tagChild.GetChild(0).gameObject;
            }
            // The level widget is drawn with the member's Level and
            // ColorManager.ItemQualityColor[1].
            CheckAndAddComp<DianFengLevelLogic>(goDFlv).SetLevel(tagM.Level, strColor: ColorManager.ItemQualityColor[1]);
        }

        tagChild = tagT.Find("Realm");
        if (tagChild != null)
        {
            tagLabel = tagChild.GetComponent<UILabel>();
            Tab_AdvancedBase tagAB = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(tagM.Realm);
            if (tagAB != null)
            {
                UIManager.SetLabel(tagLabel, tagAB.Name);
            }
        }

        tagChild = tagT.Find("Die");
        if (tagChild != null)
        {
            // "Die" is on only when the member is offline and CurHp is 0 or less. For rows that
            // reach UpdateMemberHp below, it is switched off again.
            tagChild.gameObject.SetActive(!(tagM.Online == true || tagM.CurHp > 0));
        }

        tagChild = tagT.Find("OffLine");
        if (tagChild != null)
        {
            tagChild.gameObject.SetActive(!tagM.Online);
        }

        // If the main player is not found among the members, the row stops here and its scene
        // markers, bonus slot and HP are left as they were.
        if (TeamManager.GetMemberByGuid(vMainPlayer.GUID) == null)
        {
            return;
        }

        bool bInSameScene = TeamManager.IsTeamMemberInSameScene(nIndex);

        tagChild = tagT.Find("SameScene");
        if (tagChild != null)
        {
            // Scene text is written only when the marker is visible, so hidden markers keep stale
            // text.
            tagChild.gameObject.SetActive(bInSameScene && tagM.Online);

            if (bInSameScene && tagM.Online)
            {
                UITool.SetSceneLabel(tagChild.GetComponent<UILabel>(), tagM.SceneClassId, tagM.SceneInstId);
            }
        }

        tagChild = tagT.Find("OtherScene");
        if (tagChild != null)
        {
            tagChild.gameObject.SetActive(!bInSameScene && tagM.Online);

            if (!bInSameScene && tagM.Online)
            {
                UITool.SetSceneLabel(tagChild.GetComponent<UILabel>(), tagM.SceneClassId, tagM.SceneInstId);
            }
        }

        // Uses the same state mapping as UpdateTeamAutoMatch, so both views agree for a given
        // member.
        GameDefine_Globe.MemberState eState = bInSameScene ? GameDefine_Globe.MemberState.SameScene : GameDefine_Globe.MemberState.Online;

        if (!tagM.Online)
        {
            eState = GameDefine_Globe.MemberState.NoTeamMember;
        }
        UpdateAddExpMemberInfo(AddExpTeamMemberList[nIndex], eState);

        UpdateMemberHp(nIndex);
    }

    /// <summary>
    /// Exactly one of the three children is active for any state. Online means in another scene,
    /// and NoTeamMember covers both empty slots and offline members.
    /// </summary>
    private void UpdateAddExpMemberInfo(Transform t, GameDefine_Globe.MemberState eState)
    {
        Transform tagTm = t.Find("SameScene");
        if (tagTm != null)
        {
            tagTm.gameObject.SetActive(eState == GameDefine_Globe.MemberState.SameScene);
        }

        tagTm = t.Find("OtherScene");
        if (tagTm != null)
        {
            tagTm.gameObject.SetActive(eState == GameDefine_Globe.MemberState.Online);
        }

        tagTm = t.Find("NoMember");
        if (tagTm != null)
        {
            tagTm.gameObject.SetActive(eState == GameDefine_Globe.MemberState.NoTeamMember);
        }
    }

    private void UpdateAddExpLabel()
    {
        // 15 percent for each member GetTeamMemberSameSceneCount reports; for example, 2 gives
        // "+30%".
        int nRete = TeamManager.GetTeamMemberSameSceneCount() * 15;
        UIManager.SetLabel(AddExpRate, "+" + nRete + "%");
    }

    /// <summary>
    /// Sets the row's HP bar and percent text, and colours the main player's own bar yellow.
    /// </summary>
    private void UpdateMemberHp(int nIndex)
    {
        Transform tagT = TeamMember[nIndex];
        if (tagT == null)
        {
            return;
        }

        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(nIndex);
        if (tagM == null)
        {
            return;
        }

        UISprite tagHpSprite = null;
        Transform tagChild = tagT.Find("Hp");
        if (tagChild != null)
        {
            //更新HP百分比
            UIProgressBar tagHpBar = tagChild.GetComponent<UIProgressBar>();
            if (tagHpBar != null)
            {
                long nCurHp = tagM.CurHp;
                long nMaxHp = tagM.MaxHp;
                // A MaxHp of 0 or less shows a full bar instead of dividing by zero.
                float fHpPercent = tagM.MaxHp <= 0 ? 1f : (float)nCurHp / nMaxHp;
                tagHpBar.Set(fHpPercent, true);

                tagHpSprite = tagChild.GetComponent<UISprite>();
                if (tagHpSprite != null)
                {
                    if (tagM.CharGuid == vMainPlayer.GUID)
                    {
                        tagHpSprite.color = Color.yellow;
                    }
                    else
                    {
                        tagHpSprite.color = Color.white;
                    }
                }

                // Assumes a "Percent" child under "Hp"; unlike the other lookups, this one has no
                // null check.
                UILabel tagHpLabel = tagChild.Find("Percent").GetComponent<UILabel>();
                // Example: 3 of 1000 HP gives 0.3, which Convert.ToInt32 rounds to 0, and
                // Mathf.Max raises to 1, so it shows "1%". Exactly 0 HP skips the branch and shows
                // "0%".
                fHpPercent *= 100;
                if (fHpPercent > 0)
                {
                    fHpPercent = Mathf.Max(1, Convert.ToInt32(fHpPercent));
                }
                UIManager.SetLabel(tagHpLabel, fHpPercent.ToString() + "%");
            }
        }

        tagChild = tagT.Find("Die");
        if (tagChild != null)
        {
            tagChild.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws only the row whose CharGuid matches; if none matches, the grid, bonus label and
    /// matching indicator are still refreshed. In leader auto-match mode it redraws the summary
    /// instead.
    /// </summary>
    private void UpdateMemberInfo(long lUserGuid, bool nNeedToChangeModel)
    {
        if (TeamManager.AutoMatch && vMainPlayer.IsTeamLeader())
        {
            UpdateTeamAutoMatch();
            return;
        }

        for (int b = 0; b < TeamManager.MaxMemberCount; b++)
        {
            TeamMemberUnit tagM = TeamManager.GetMemberByIndex(b);
            if (tagM != null && tagM.CharGuid == lUserGuid)
            {
                SetTeamMemberItem(b);
                break;
            }
        }

        Grid.Reposition();

        UpdateAddExpLabel();

        MemberAutoMatch.SetActive(false);

        if (TeamManager.MemberCount <= (TeamManager.MaxMemberCount - 1)
            && TeamManager.AutoMatch
            && !vMainPlayer.IsTeamLeader())
        {
            MemberAutoMatch.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the action pop-up for a slot. Buttons are stacked top to bottom as they become
    /// visible, and nAddOffset counts them for both placement and background height.
    /// </summary>
    public void ShowButtonList(int nIndex)
    {
        TeamMemberUnit tagM = TeamManager.GetMemberByIndex(nIndex);
        if (tagM == null)
        {
            return;
        }

        ShowIndex = nIndex;

        // When the main player's slot comes before the clicked one, the pop-up moves up one row.
        // Example: self in slot 0 and slot 2 clicked gives y = 105 - 1 * 50 = 55. The highlight
        // still uses the unadjusted ShowIndex.
        int nSelfPos = TeamManager.GetMemberPosition(vMainPlayer.GUID);
        if (nSelfPos >= 0 && nIndex > nSelfPos)
        {
            nIndex--;
        }
        SetHeighLight(ShowIndex, true);

        ButtonList.SetActive(true);
        ButtonList.transform.localPosition = new Vector3(lstX, lstY - nIndex * lstOffsetY, 0);

        int nAddOffset = 0;
        bool bIsLeader = vMainPlayer.IsTeamLeader();
        bool bIsMain = tagM.CharGuid == vMainPlayer.GUID;

        bool bIsFriend = GameManager.gameManager.FriendManager.IsFriend(tagM.CharGuid);

        if (bIsMain)
        {
            SendMsgBtn.SetActive(false);
            ShowPlayerBtn.SetActive(false);
            AddFriendBtn.SetActive(false);
            DeleteFriendBtn.SetActive(false);
        }
        else
        {
            SendMsgBtn.SetActive(true);
            SendMsgBtn.transform.localPosition = GetButtonPosition(nAddOffset);
            ++nAddOffset;
            ShowPlayerBtn.SetActive(true);
            ShowPlayerBtn.transform.localPosition = GetButtonPosition(nAddOffset);
            ++nAddOffset;
            // Add and delete friend share one position, and only one of them is shown, depending
            // on IsFriend.
            AddFriendBtn.transform.localPosition = GetButtonPosition(nAddOffset);
            DeleteFriendBtn.transform.localPosition = GetButtonPosition(nAddOffset);
            AddFriendBtn.SetActive(!bIsFriend);
            DeleteFriendBtn.SetActive(bIsFriend);
            ++nAddOffset;
        }

        BecomeLeaderBtn.SetActive(false);
        // The request-leader button is never shown from this pop-up.
        ReqBecomeLeaderBtn.SetActive(false);
        if (bIsLeader && !bIsMain)
        {
            BecomeLeaderBtn.SetActive(true);
            BecomeLeaderBtn.transform.localPosition = GetButtonPosition(nAddOffset);
            ++nAddOffset;
        }

        if (!bIsLeader || bIsMain)
        {
            KickPlayerBtn.SetActive(false);
        }
        else
        {
            KickPlayerBtn.SetActive(true);
            KickPlayerBtn.transform.localPosition = GetButtonPosition(nAddOffset);
            ++nAddOffset;
        }

        QuitTeamBtn.SetActive(true);
        QuitTeamBtn.transform.localPosition = GetButtonPosition(nAddOffset);
        nAddOffset++;

        // Examples: a non-leader clicking another member gets 4 buttons, so the height is 50 + 4 *
        // 48 = 242. A leader gets 6 buttons (338). Clicking your own row leaves only Quit (98).
        ButtonListBg.height = (int)(OffsetY + nAddOffset * ButtonHeight);
    }

    /// <summary>
    /// Button y is -50 - 48 * index: index 0 gives -50, and index 3 gives -194.
    /// </summary>
    private Vector3 GetButtonPosition(int nIndex)
    {
        return new Vector3(0, -OffsetY - ButtonHeight * nIndex, 0);
    }

    private void SetHeighLight(int nIndex, bool nActive)
    {
        // The bounds check makes -1 from a closed pop-up harmless.
        if (nIndex < 0 || nIndex >= TeamMember.Length)
        {
            return;
        }

        Transform tagTm = TeamMember[nIndex].Find("Select");
        if (tagTm != null)
        {
            tagTm = tagTm.Find("HeighLight");
            if (tagTm != null)
            {
                tagTm.gameObject.SetActive(nActive);
            }
        }
    }

    public void HideButtonList()
    {
        ButtonList.SetActive(false);
        // The highlight must be cleared before ShowIndex is reset, because SetHeighLight reads the
        // index.
        SetHeighLight(ShowIndex, false);
        ShowIndex = -1;
    }

    /// <summary>
    /// The last clicked row's "Select" object, which counts as part of the pop-up for touch hits.
    /// </summary>
    private GameObject MemberBtn = null;
    /// <summary>
    /// Returns true when the hit object is one of the pop-up buttons or the clicked row, which
    /// keeps the pop-up open.
    /// </summary>
    private bool IsCollided(GameObject go)
    {
        if (go == SendMsgBtn)
        {
            return true;
        }
        if (go == ShowPlayerBtn)
        {
            return true;
        }
        if (go == AddFriendBtn)
        {
            return true;
        }
        if (go == DeleteFriendBtn)
        {
            return true;
        }
        if (go == BecomeLeaderBtn)
        {
            return true;
        }
        if (go == ReqBecomeLeaderBtn)
        {
            return true;
        }
        if (go == QuitTeamBtn)
        {
            return true;
        }
        if (go == KickPlayerBtn)
        {
            return true;
        }
        if (go == MemberBtn)
        {
            return true;
        }

        return false;
    }

    private void CheckToClose()
    {
        if (ShowIndex < 0)
            return;

        // Only touches are tested; with no touches nothing closes. Each frame a touch is held, the
        // test runs again.
        if (Input.touchCount > 0)
        {
            bool bClose = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch theTouch = Input.GetTouch(i);
                // RaycastAll returns every collider along the ray, so a pop-up button anywhere
                // along it keeps the pop-up open, even behind other widgets.
                foreach (var hit in Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(theTouch.position)))
                {
                    if (IsCollided(hit.collider.gameObject))
                    {
                        bClose = false;
                        break;
                    }

                }

                if (!bClose)
                {
                    break;
                }
            }

            // The pop-up closes only when no current touch hit any of the objects IsCollided
            // accepts.
            if (bClose)
            {
                HideButtonList();
            }
        }
    }
}
