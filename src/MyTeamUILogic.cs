/*
 * Runs the team screen. It switches between a no-team panel and a three-slot team panel, and fills
 * each slot from TeamManager. Member models come from a TeamFakeObject and are shown through a
 * render texture. It also runs a target picker with level range controls. Awake binds widgets by
 * index from an AttributeList and registers team events whose handlers refresh parts of the
 * screen; Dispose removes the same handlers. Button handlers check leader and team state locally
 * before sending requests through TeamManager or the network. Update only ticks two cooldowns:
 * urging the leader and the team shout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.FakeObject;
using Games.Events;
using Games.Item;

using ixlavo.hotfix;
    public class MyTeamUILogic : ComponentBase
    {
        public GameObject BuildTeamPanel;
        public GameObject[] MemberListBg;
        public GameObject HaveTeamPanel;
        public UIButton DismissTeamBtn;
        public GameObject BecomeLeaderBtn;
        public Transform[] TeamMember;
        public GameObject NoMen;
        public GameObject CreateDesc;
        public GameObject ApplicantDesc;
        public UITexture ShowTexture;
        public TeamButtonContral ButtonContral;
        public GameObject ShoutBtn;
        public Transform TargetTrans;
        public GameObject AutoMatchBtn;
        public GameObject QuitAutoMatchBtn;
        public UIButton EnterCopySceneBtn;
        public UIButton UrgeTeamLeaderBtn;
        public UILabel UrgeTeamLeaderLabel;
        public UIButton QuickShoutBtn;
        public UILabel QuickShoutLabel;
        public Transform[] AddExpTeamMemberList;
        public UILabel AddExpRate;
        public GameObject InviteBtn;
        public TeamInvitePanelUILogic InvitePanel;
        public GameObject AutoMatchPanel;
        public GameObject TargetPrefab;
        public UITable TargetList;
        public UIScrollView TargetScrollView;
        public UILabel MaxLevelLabel;
        public UILabel MinLevelLabel;
        public TeamTargetKeyBoardUI MinKeyBoard;
        public TeamTargetKeyBoardUI MaxKeyBoard;
        public UILabel TimeDesc;
        public UILabel ExpRate;
        public UILabel MonsterHpRate;
        public UIToggle AutoMatchToggle;
        public GameObject TargetBtn;
        public GameObject LeaderMark;
        public GameObject DianFengLevelPrefab;
        public GameObject MaxLevelMinus;
        public GameObject MaxLevelPlus;
        public GameObject MinLevelMinus;
        public GameObject MinLevelPlus;

        /// <summary>
        /// True between choosing to move a member and clicking a destination mask; OnMaskClick
        /// ignores clicks while it is false, and ClearAllMask resets it.
        /// </summary>
        private bool ChangeingPos;
        /// <summary>
        /// Slot (0 to 2) of the member whose button list is open; -1 means none, and
        /// OnChangePosBtnClick treats 0 or less as nothing to move.
        /// </summary>
        private int CurIndex = -1;
        /// <summary>
        /// Scroll step per top-level target row: ResetTargetPanel and OnTargetItemBtnClick scroll
        /// by this times the number of active rows before the chosen one, so 3 rows give 186.
        /// </summary>
        private int OffsetY = 62;
        /// <summary>
        /// Height of one child row inside an open target group, used only in the overflow check of
        /// ResetTargetPanel.
        /// </summary>
        private int ChildOffsetY = 58;
        /// <summary>
        /// Visible height of the target list; when the chosen child row's computed bottom passes
        /// it, ResetTargetPanel scrolls by the excess.
        /// </summary>
        private int ScrollViewHeight = 360;
        /// <summary>
        /// Target chosen in the picker but not yet sent; -1 is the no-target entry, and
        /// ResetTargetPanel falls back to -1 for any id TeamManager will not list.
        /// </summary>
        private int CurTarget = -1;
        /// <summary>
        /// Level range being edited in the picker; the plus and minus step handlers keep the
        /// minimum at least one below the maximum.
        /// </summary>
        private int CurMinLevel = 1;
        private int CurMaxLevel = 600;
        /// <summary>
        /// Owns the member models shown in ShowTexture; it is created in Awake before OnEnable,
        /// because SetFakeObj and the slot updates call into it.
        /// </summary>
        private Games.FakeObject.TeamFakeObject TeamFakeObj;
        /// <summary>
        /// Top-level target rows keyed by target id; child targets live inside their parent row,
        /// not in this map.
        /// </summary>
        private Dictionary<int, TeamPlatformItemUILogic> TargetItemDic;
        /// <summary>
        /// Set by AutoGotoTarget so Start leaves the target panel open; OnDisable clears it.
        /// </summary>
        public bool IsOpenAutoMatch = false;
        /// <summary>
        /// Local cooldown for the become-leader request: OnBecomeLeaderBtnClick refuses clicks
        /// within this many seconds of BecomeLeaderStartTime.
        /// </summary>
        private float BecomeLeaderDuration = 5f;
        private float BecomeLeaderStartTime = 0f;
        /// <summary>
        /// Time.time at which the urge cooldown ends, or -1 when idle; UpdateUrgeClickTime counts
        /// it down and re-enables the button.
        /// </summary>
        private float UrgeClickTime = -1f;
        /// <summary>
        /// Team shout cooldown in seconds, read from chat limit row 6 in Awake; stays -1 if that
        /// row is missing.
        /// </summary>
        private float ShoutDuration = -1f;
        /// <summary>
        /// End time of the shout cooldown, or -1 when none runs; Awake seeds it from the chat
        /// manager so a cooldown already running is shown.
        /// </summary>
        private float ShoutTime = -1f;

        #region 属性
        /// <summary>
        /// Re-read from ObjManager on every access rather than cached; several handlers return
        /// early when it is null.
        /// </summary>
        private Obj_MainPlayer vMainPlayer
        {
            get
            {
                return ObjManager.Instance.MainPlayer;
            }
        }

        private TeamManager TeamManager
        {
            get
            {
                return GameManager.gameManager.TeamManager;
            }
        }
        #endregion

        #region Unity框架函数
        /// <summary>
        /// InitAttr must run first, since every later step uses the widgets and the dictionary it
        /// creates. The fake object is built before OnEnable because SetFakeObj calls into it.
        /// Awake then calls OnEnable and Start itself, so the first show refreshes the panel and
        /// closes the target panel.
        /// </summary>
        public override void Awake()
        {
            InitAttr();

            TeamFakeObj = new Games.FakeObject.TeamFakeObject();
            TeamFakeObj.InitTeamFakeObject(GameManager.gameManager.ActiveScene.TeamFakeObjTrans);
            // Shows the team camera's render target in the UI texture, so the member models appear
            // inside the panel.
            ShowTexture.mainTexture = GameManager.gameManager.ActiveScene.TeamFakeObjRoot.GetComponent<Camera>().targetTexture;

            // Needs TargetItemDic, which InitAttr creates.
            InitTargetList();
            MinKeyBoard.SetDel(OnCloseMinKeyBoard);
            MaxKeyBoard.SetDel(OnCloseMaxKeyBoard);

            var kShoutCdData = DataInstance<Tab_ChatLimit>.Instance.GetDataById(6);
            if (kShoutCdData != null)
            {
                // Converts the row's millisecond limit to seconds, minus one, plus 0.99: a
                // TimeLimit of 30000 gives 30 - 1 + 0.99 = 29.99 seconds.
                ShoutDuration = kShoutCdData.TimeLimit / 1000 - 1 + 0.99f;
            }
            // GetLeftTime reports the time left on the team shout channel; a positive value
            // becomes an absolute end time so UpdateShoutTime can compare it with Time.time.
            float fShoutTime = GameManager.gameManager.ChatManager.ChatLimitTime.GetLeftTime(Time.time, EChannalType.TeamShout);
            if (fShoutTime > 0)
            {
                ShoutTime = Time.time + fShoutTime;
            }

            // Each handler registered here is removed with the same signature in Dispose; adding
            // one here needs the matching removal there.
            CEventManager.Instance.RegisterEvent(EEventType.UpdateTeamUI, ResetPanel);
            CEventManager.Instance.RegisterEvent(EEventType.UpdateInviteUI, ResetPanel);
            CEventManager.Instance.RegisterEvent<int>(EEventType.AddNewTeamMember, AddNewTeamMember);
            CEventManager.Instance.RegisterEvent(EEventType.UpdateTeamZhenFa, UpdateZhenFaButton);
            CEventManager.Instance.RegisterEvent<long, bool>(EEventType.TeamMemberInfo, UpdateMemberInfo);
            CEventManager.Instance.RegisterEvent(EEventType.TeamTargetInfo, UpdateTargetInfo);
            CEventManager.Instance.RegisterEvent<int>(EEventType.AutoGotoTarget, AutoGotoTarget);

            // Calls the lifecycle methods directly; TeamFakeObj and the widgets must already exist
            // at this point.
            OnEnable();
            Start();
        }

        /// <summary>
        /// Undoes Awake. The event handlers go first, so no refresh runs against a panel being torn
        /// down. OnDisable and OnDestroy then hide and delete the member models, and the widget
        /// references are dropped last.
        /// </summary>
        public override void Dispose()
        {
            CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTeamUI, ResetPanel);
            CEventManager.Instance.UnRegisterEvent(EEventType.UpdateInviteUI, ResetPanel);
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.AddNewTeamMember, AddNewTeamMember);
            CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTeamZhenFa, UpdateZhenFaButton);
            CEventManager.Instance.UnRegisterEvent<long, bool>(EEventType.TeamMemberInfo, UpdateMemberInfo);
            CEventManager.Instance.UnRegisterEvent(EEventType.TeamTargetInfo, UpdateTargetInfo);
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.AutoGotoTarget, AutoGotoTarget);

            OnDisable();
            OnDestroy();

            BuildTeamPanel = null;
            MemberListBg = null;
            HaveTeamPanel = null;
            DismissTeamBtn = null;
            BecomeLeaderBtn = null;
            TeamMember = null;
            NoMen = null;
            CreateDesc = null;
            ApplicantDesc = null;
            ShowTexture = null;
            ButtonContral = null;
            ShoutBtn = null;
            TargetTrans = null;
            AutoMatchBtn = null;
            QuitAutoMatchBtn = null;
            EnterCopySceneBtn = null;
            UrgeTeamLeaderBtn = null;
            UrgeTeamLeaderLabel = null;
            QuickShoutBtn = null;
            QuickShoutLabel = null;
            AddExpTeamMemberList = null;
            AddExpRate = null;
            InviteBtn = null;
            InvitePanel = null;
            AutoMatchPanel = null;
            TargetPrefab = null;
            TargetList = null;
            TargetScrollView = null;
            MaxLevelLabel = null;
            MinLevelLabel = null;
            MinKeyBoard = null;
            MaxKeyBoard = null;
            TimeDesc = null;
            ExpRate = null;
            MonsterHpRate = null;
            AutoMatchToggle = null;
            TargetBtn = null;
            LeaderMark = null;
            DianFengLevelPrefab = null;
            MaxLevelMinus = null;
            MaxLevelPlus = null;
            MinLevelMinus = null;
            MinLevelPlus = null;
            TargetItemDic = null;
        }
        #endregion

        #region 初始化
        private void InitAttr()
        {
            // Binds each widget by its position in the root's AttributeList, so m_lstGameObj and
            // m_lstUIButton must keep the order assumed here; a shorter list fails at the first
            // missing index.
            var kAtts = rootObj.GetComponent<AttributeList>();
            BuildTeamPanel = kAtts.m_lstGameObj[0];
            MemberListBg = new GameObject[4];
            MemberListBg[0] = kAtts.m_lstGameObj[1];
            MemberListBg[1] = kAtts.m_lstGameObj[2];
            MemberListBg[2] = kAtts.m_lstGameObj[3];
            MemberListBg[3] = kAtts.m_lstGameObj[4];
            HaveTeamPanel = kAtts.m_lstGameObj[5];
            DismissTeamBtn = kAtts.m_lstGameObj[6].GetComponent<UIButton>();
            BecomeLeaderBtn = kAtts.m_lstGameObj[7];
            TeamMember = new Transform[3];
            TeamMember[0] = kAtts.m_lstGameObj[8].transform;
            TeamMember[1] = kAtts.m_lstGameObj[9].transform;
            TeamMember[2] = kAtts.m_lstGameObj[10].transform;
            NoMen = kAtts.m_lstGameObj[11];
            CreateDesc = kAtts.m_lstGameObj[12];
            ApplicantDesc = kAtts.m_lstGameObj[13];
            ShowTexture = kAtts.m_lstGameObj[14].GetComponent<UITexture>();
            ButtonContral = CheckAndAddComp<TeamButtonContral>(kAtts.m_lstGameObj[15], true);
            ShoutBtn = kAtts.m_lstGameObj[16];
            TargetTrans = kAtts.m_lstGameObj[17].transform;
            AutoMatchBtn = kAtts.m_lstGameObj[18];
            QuitAutoMatchBtn = kAtts.m_lstGameObj[19];
            EnterCopySceneBtn = kAtts.m_lstGameObj[20].GetComponent<UIButton>();
            UrgeTeamLeaderBtn = kAtts.m_lstGameObj[21].GetComponent<UIButton>();
            UrgeTeamLeaderLabel = kAtts.m_lstGameObj[22].GetComponent<UILabel>();
            QuickShoutBtn = kAtts.m_lstGameObj[23].GetComponent<UIButton>();
            QuickShoutLabel = kAtts.m_lstGameObj[24].GetComponent<UILabel>();
            AddExpTeamMemberList = new Transform[3];
            AddExpTeamMemberList[0] = kAtts.m_lstGameObj[25].transform;
            AddExpTeamMemberList[1] = kAtts.m_lstGameObj[26].transform;
            AddExpTeamMemberList[2] = kAtts.m_lstGameObj[27].transform;
            AddExpRate = kAtts.m_lstGameObj[28].GetComponent<UILabel>();
            InviteBtn = kAtts.m_lstGameObj[29];
            InvitePanel = CheckAndAddComp<TeamInvitePanelUILogic>(kAtts.m_lstGameObj[30], true);
            AutoMatchPanel = kAtts.m_lstGameObj[31];
            TargetPrefab = kAtts.m_lstGameObj[32];
            TargetList = kAtts.m_lstGameObj[33].GetComponent<UITable>();
            TargetScrollView = kAtts.m_lstGameObj[34].GetComponent<UIScrollView>();
            MaxLevelLabel = kAtts.m_lstGameObj[35].GetComponent<UILabel>();
            MinLevelLabel = kAtts.m_lstGameObj[36].GetComponent<UILabel>();
            MinKeyBoard = CheckAndAddComp<TeamTargetKeyBoardUI>(kAtts.m_lstGameObj[37], true);
            MaxKeyBoard = CheckAndAddComp<TeamTargetKeyBoardUI>(kAtts.m_lstGameObj[38], true);
            TimeDesc = kAtts.m_lstGameObj[39].GetComponent<UILabel>();
            ExpRate = kAtts.m_lstGameObj[40].GetComponent<UILabel>();
            MonsterHpRate = kAtts.m_lstGameObj[41].GetComponent<UILabel>();
            AutoMatchToggle = kAtts.m_lstGameObj[42].GetComponent<UIToggle>();
            TargetBtn = kAtts.m_lstGameObj[43];
            LeaderMark = kAtts.m_lstGameObj[44];
            DianFengLevelPrefab = kAtts.m_lstGameObj[45];
            MaxLevelMinus = kAtts.m_lstGameObj[46];
            // InitAddBtn adds the RepeatPressEventTrigger read on the next lines, so it has to run
            // first. The step handler is attached to both the click and the repeat press, so
            // holding the button keeps stepping.
            InitAddBtn(MaxLevelMinus);
            EventDelegate.Add(MaxLevelMinus.GetComponent<UIButton>().onClick, OnMaxMinusBtnClick);
            MaxLevelMinus.GetComponent<RepeatPressEventTrigger>().onPress.AddListener(OnMaxMinusBtnClick);
            MaxLevelPlus = kAtts.m_lstGameObj[47];
            InitAddBtn(MaxLevelPlus);
            EventDelegate.Add(MaxLevelPlus.GetComponent<UIButton>().onClick, OnMaxPlusBtnClick);
            MaxLevelPlus.GetComponent<RepeatPressEventTrigger>().onPress.AddListener(OnMaxPlusBtnClick);
            MinLevelMinus = kAtts.m_lstGameObj[48];
            InitAddBtn(MinLevelMinus);
            EventDelegate.Add(MinLevelMinus.GetComponent<UIButton>().onClick, OnMinMinusBtnClick);
            MinLevelMinus.GetComponent<RepeatPressEventTrigger>().onPress.AddListener(OnMinMinusBtnClick);
            MinLevelPlus = kAtts.m_lstGameObj[49];
            InitAddBtn(MinLevelPlus);
            EventDelegate.Add(MinLevelPlus.GetComponent<UIButton>().onClick, OnMinPlusBtnClick);
            MinLevelPlus.GetComponent<RepeatPressEventTrigger>().onPress.AddListener(OnMinPlusBtnClick);

            // Resets runtime state when the widgets are bound; CurMaxLevel starts at 1000 from
            // here.
            CurIndex = -1;
            ChangeingPos = false;
            TargetItemDic = new Dictionary<int, TeamPlatformItemUILogic>();
            OffsetY = 62;
            ChildOffsetY = 58;
            ScrollViewHeight = 360;
            CurTarget = -1;
            CurMinLevel = 1;
            CurMaxLevel = 1000;
            IsOpenAutoMatch = false;
            BecomeLeaderDuration = 5;
            BecomeLeaderStartTime = 0;
            UrgeClickTime = -1;
            ShoutDuration = -1;
            ShoutTime = -1;

            EventDelegate.Add(kAtts.m_lstUIButton[0].onClick, OnBuildTeamBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[1].onClick, OnQuickJoinTeamBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[2].onClick, OnAutoMatchBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[3].onClick, OnSetTargetBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[4].onClick, OnEnterCopySceneBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[5].onClick, OnUrgeTeamLeaderBtnClick);
            // Buttons 6 to 11 come in pairs per member slot, quit then kick: 6/7, 8/9, 10/11. Kick
            // uses UIEventListener so its handler receives the clicked GameObject, whose parent
            // name gives the slot.
            for (int nIndex = 6; nIndex < 12; nIndex += 2)
            {
                EventDelegate.Add(kAtts.m_lstUIButton[nIndex].onClick, OnQuitTeamBtnClick);
                UIEventListener.Get(kAtts.m_lstUIButton[nIndex + 1].gameObject).onClick = OnKickMemberBtnClick;
            }
            EventDelegate.Add(kAtts.m_lstUIButton[12].onClick, OnDismissBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[13].onClick, OnBecomeLeaderBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[14].onClick, OnTeamShipBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[15].onClick, OnOnceShoutBtnClick);
            // Three separate invite buttons all open the same invite panel.
            EventDelegate.Add(kAtts.m_lstUIButton[16].onClick, OnInviteBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[17].onClick, OnInviteBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[18].onClick, OnInviteBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[19].onClick, OnTargetOKBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[20].onClick, OnTargetCloseBtnClick);
            // A second auto-match button, sharing the handler of button 2.
            EventDelegate.Add(kAtts.m_lstUIButton[21].onClick, OnAutoMatchBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[22].onClick, OnCloseButtonListBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[23].onClick, OnMinKeyBoardBtnClick);
            EventDelegate.Add(kAtts.m_lstUIButton[24].onClick, OnMaxKeyBoardBtnClick);
        }

        public void OnEnable()
        {
            // SetFakeObj(true) is applied first, then ResetPanel may turn it off again: the
            // no-team panel hides it, and the team panel keeps it only when a slot holds a member.
            SetFakeObj(true);
            ResetPanel();
            InitButton();
        }

        public void OnDisable()
        {
            SetFakeObj(false);
            // Clears the flag so a later Start closes the target panel again.
            IsOpenAutoMatch = false;
        }

        private void Start()
        {
            // Closes the target panel unless AutoGotoTarget has already opened it.
            if (!IsOpenAutoMatch)
            {
                CloseAutoMatchPanel();
            }
        }

        private void OnDestroy()
        {
            DeleteFakeObj();
        }
        #endregion

        #region Update
        public override void Update()
        {
            // Only the two cooldowns tick per frame; every other refresh is driven by events or
            // clicks.
            UpdateUrgeClickTime();
            UpdateShoutTime();
        }
        #endregion

        #region 按键响应
        /// <summary>
        /// 点击创建队伍按钮相应函数
        /// </summary>
        public void OnBuildTeamBtnClick()
        {
            if (vMainPlayer == null)
            {
                return;
            }
            // Already in a team: plays a different sound and sends nothing. Otherwise it asks
            // TeamManager to build a team with target -1, the no-target entry.
            if (vMainPlayer.IsInTeam())
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);
                return;
            }
            GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1.0f);
            TeamManager.RequestBuildTeam(-1);
        }

        public void OnQuickJoinTeamBtnClick()
        {
            // Leaves the work to listeners of QuickJoinTeam.
            CEventManager.Instance.FireEvent(EEventType.QuickJoinTeam);
        }

        public void OnAutoMatchBtnClick()
        {
            // Toggles matching by resending the team's current target and range with the AutoMatch
            // flag negated; the start and stop buttons refresh when UpdateTargetInfo next runs.
            ClearAllMask();
            if (!CanAutoMatch())
            {
                return;
            }
            TeamManager.RequestChangeTeamTarget(TeamManager.AutoMatchTargetId, TeamManager.MinLimit, TeamManager.MaxLimit, !TeamManager.AutoMatch);
        }

        public void OnSetTargetBtnClick()
        {
            // The sound plays for everyone, but only the leader gets the target panel, opened on
            // the team's current target and limits.
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            if (!vMainPlayer.IsTeamLeader())
            {
                return;
            }
            UIAnimationUtil.AddPopUIAnimation(1, AutoMatchPanel);
            InitAutoMatchPanel();
        }

        public void AutoGotoTarget(int TargetId)
        {
            // Handler for AutoGotoTarget, which ShowTargetPanel fires. For the leader it opens the
            // target panel on the given target and marks IsOpenAutoMatch so Start will not close
            // it. It then calls InitLimitList with the requested id, which differs from CurTarget
            // when ResetTargetPanel fell back to -1.
            if (!vMainPlayer.IsTeamLeader())
            {
                return;
            }
            IsOpenAutoMatch = true;
            UIAnimationUtil.AddPopUIAnimation(1, AutoMatchPanel);
            TargetList.Reposition();
            TargetScrollView.ResetPosition();
            ResetTargetPanel(TargetId, true);
            InitLimitList(TargetId);
        }

        public void OnEnterCopySceneBtnClick()
        {
            // The team's target row must exist and name a copy scene (id 0 or more), and the scene
            // must be off cooldown. Only the leader may then send the enter request.
            Tab_TeamPlatform kTeamTargetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.AutoMatchTargetId);
            if (kTeamTargetData == null)
            {
                return;
            }
            if (kTeamTargetData.CopySceneID < 0)
            {
                return;
            }
            if (GameManager.gameManager.IsCopySceneCD(kTeamTargetData.CopySceneID, true))
            {
                return;
            }
            if (!vMainPlayer.IsTeamLeader())
            {
                return;
            }
            TeamManager.RequestEnterCopyScene(kTeamTargetData.CopySceneID);
        }

        public void OnUrgeTeamLeaderBtnClick()
        {
            // Non-leaders only, and only when the target has a copy scene. After sending, a
            // 10-second cooldown disables the button; UpdateUrgeClickTime re-enables it once
            // Time.time passes UrgeClickTime.
            if (UrgeClickTime > Time.time)
            {
                return;
            }
            Tab_TeamPlatform kTeamTargetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.AutoMatchTargetId);
            if (kTeamTargetData == null)
            {
                return;
            }
            if (kTeamTargetData.CopySceneID < 0)
            {
                return;
            }
            if (vMainPlayer.IsTeamLeader())
            {
                return;
            }
            TeamManager.RequestUrgeTeamLeader();
            MessageTipManager.ShowTips(1043);
            UrgeClickTime = Time.time + 10;
            UrgeTeamLeaderBtn.isEnabled = false;
        }

        public void OnQuitTeamBtnClick()
        {
            ClearAllMask();
            if (vMainPlayer == null)
            {
                return;
            }
            if (!vMainPlayer.IsInTeam())
            {
                return;
            }
            // Sends the player's own GUID; the kick handler uses the same request with another
            // member's GUID.
            TeamManager.RequestQuitTeam(vMainPlayer.GUID);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1.0f);
        }

        public void OnKickMemberBtnClick(GameObject go)
        {
            // The kick button sits under the slot object, whose name must parse as the slot index:
            // a parent named "2" kicks the member in slot 2. Only the leader may kick.
            go = go.transform.parent.gameObject;
            int nIndex = -1;
            if (!int.TryParse(go.name, out nIndex))
            {
                return;
            }
            if (!vMainPlayer.IsTeamLeader())
            {
                return;
            }
            TeamMemberUnit vMemnerInfo = TeamManager.GetMemberByIndex(nIndex);
            if (vMemnerInfo == null)
            {
                return;
            }
            TeamManager.RequestQuitTeam(vMemnerInfo.CharGuid);
        }

        public void OnDismissBtnClick()
        {
            ClearAllMask();
            if (vMainPlayer == null)
            {
                return;
            }
            if (!vMainPlayer.IsInTeam())
            {
                return;
            }
            if (!vMainPlayer.IsTeamLeader())
            {
                return;
            }
            // Only a leader inside a team may dismiss it; masks are cleared even when the request
            // is not sent.
            TeamManager.RequestDismissTeam();
            GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1.0f);
        }

        public void OnBecomeLeaderBtnClick()
        {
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
            // Example: 1.6 s after the last request, 5 - 1.6 = 3.4 rounds to 3 in the tip;
            // Mathf.Max keeps the shown wait at 1 or more when it rounds to 0.
            float fCurTime = Time.time - BecomeLeaderStartTime;
            if (fCurTime < BecomeLeaderDuration)
            {
                MessageTipManager.ShowTips(10312, Mathf.Max(1, Convert.ToInt32(BecomeLeaderDuration - fCurTime)));
                return;
            }
            // A team whose TeamShipId is above zero refuses the request with its own tip before
            // anything is sent.
            if (TeamManager.TeamShipId > 0)
            {
                MessageTipManager.ShowTips(1078);
                return;
            }
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);
            TeamManager.RequestBecomeLeader();
            MessageTipManager.ShowTips(1077);
            // The cooldown starts when the request is sent, not when a reply arrives.
            BecomeLeaderStartTime = Time.time;
        }

        public void OnTeamShipBtnClick()
        {
            ClearAllMask();
            // Checks only the first Tab_TeamShip entry: if that ship is not active, a tip shows
            // its UnlockParam.
            KeyValuePair<int, Tab_TeamShip> kTeamShip = DataInstance<Tab_TeamShip>.Instance.GetData().First();
            if (!GameManager.gameManager.PlayerDataPool.TeamShipData.ActiveById(kTeamShip.Key))
            {
                MessageTipManager.ShowTips(1073, kTeamShip.Value.UnlockParam);
                return;
            }
        }

        public void OnOnceShoutBtnClick()
        {
            // The order matters. The leader check comes first, then mask cleanup and the local
            // cooldown. CanShoutFormTeam runs the team-level checks, then the chat channel applies
            // its own limit. A valid target row is checked last.
            if (!vMainPlayer.IsTeamLeader())
            {
                return;
            }
            ClearAllMask();
            if (ShoutTime > Time.time)
            {
                return;
            }
            if (!CanShoutFormTeam())
            {
                return;
            }
            EChannalType eChannalType = EChannalType.TeamShout;
            if (!GameManager.gameManager.ChatManager.CanSendChatMessage(eChannalType))
            {
                return;
            }
            Tab_TeamPlatform kTeamPlatform = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.AutoMatchTargetId);
            if (kTeamPlatform == null)
            {
                return;
            }
            string minLvlStr = "";
            string maxLvlStr = "";
            minLvlStr = Utils.GetLvlString(TeamManager.MinLimit);
            maxLvlStr = Utils.GetLvlString(TeamManager.MaxLimit);
            // The message fills a dictionary template with target name, member count and level
            // strings. The link data carries target id, team id and limits as strings. Its display
            // text is appended right after the message, at the position given by
            // strShoutMsg.Length.
            string strShoutMsg = StrDictionary.GetClientDictionaryString("#{1032}", kTeamPlatform.Name, TeamManager.MemberCount, minLvlStr, maxLvlStr);
            GC_DispatchEventList.UrlData kUrlData = ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1672065}"), strShoutMsg.Length, EChatUrlType.TeamInvitation, TeamManager.AutoMatchTargetId.ToString(), TeamManager.TeamId.ToString(), TeamManager.MinLimit.ToString(), TeamManager.MaxLimit.ToString());
            GC_DispatchEventList.CG_QuickShoutFormTeam kQuickShout = new GC_DispatchEventList.CG_QuickShoutFormTeam();
            kQuickShout.Message = strShoutMsg + kUrlData.ShowStr;
            kQuickShout.UrlData.Add(kUrlData);
            NetworkSystem.Instance.SendMessage(kQuickShout);
            MessageTipManager.ShowTips(1083);
            // Starts the local cooldown. If ShoutDuration is still -1 because no chat limit row
            // was found, the end time is already past, so the next UpdateShoutTime re-enables the
            // button.
            ShoutTime = Time.time + ShoutDuration;
            QuickShoutBtn.isEnabled = false;
        }

        public void OnInviteBtnClick()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            ClearAllMask();
            // Closes any masks before the invite panel builds its list.
            InvitePanel.Init();
        }

        public void OnTeamMemberBtnClick(GameObject go)
        {
            if (TeamManager == null)
            {
                return;
            }
            // Opens the button list for another real member. The slot object's name gives the
            // index, GUID -1 marks an empty placeholder, and the player's own slot is skipped.
            int nIndex = -1;
            if (!int.TryParse(go.name, out nIndex))
            {
                return;
            }
            //CurIndex位置的玩家信息
            TeamMemberUnit vInfo = TeamManager.GetMemberByIndex(nIndex);
            if (vInfo == null)
            {
                return;
            }
            //点击的是空白占位玩家
            if (vInfo.CharGuid == -1)
            {
                return;
            }
            //点击自己
            if (vInfo.CharGuid == vMainPlayer.GUID)
            {
                return;
            }
            CurIndex = nIndex;
            // The list is placed at the slot's world position converted into HaveTeamPanel's local
            // space.
            Vector3 vInitPos = HaveTeamPanel.transform.InverseTransformPoint(TeamMember[CurIndex].position);
            ButtonContral.Show(vInitPos, vInfo.CharGuid);
        }

        public void OnChangePosBtnClick()
        {
            if (TeamManager == null)
            {
                return;
            }
            // Slot 0 cannot be moved (CurIndex of 0 or less clears the masks instead). Otherwise
            // the button list is hidden and the other filled slots are masked as destinations.
            if (CurIndex <= 0)
            {
                ClearAllMask();
                return;
            }
            ButtonContral.rootObj.SetActive(false);
            ChangeingPos = true;
            SetMaskTrueExIndex(CurIndex);
        }

        public void OnMaskClick(GameObject go)
        {
            if (TeamManager == null)
            {
                return;
            }
            // Second step of a position change: the clicked mask's object name is the destination
            // slot, and the member at CurIndex is asked to move there. Clicking the member's own
            // slot does nothing and keeps the masks up.
            if (!ChangeingPos)
            {
                return;
            }
            TeamMemberUnit vInfo = TeamManager.GetMemberByIndex(CurIndex);
            if (vInfo == null)
            {
                return;
            }
            int nIndex = -1;
            if (!int.TryParse(go.name, out nIndex))
            {
                return;
            }
            if (nIndex == CurIndex)
            {
                return;
            }
            TeamManager.RequestChangeMemberPos(vInfo.CharGuid, nIndex);
            ClearAllMask();
        }

        public void OnTargetItemBtnClick(GameObject go)
        {
            int targetId = -1;
            if (!int.TryParse(go.name, out targetId))
            {
                return;
            }
            TeamPlatformItemUILogic kLogic = null;
            if (!TargetItemDic.TryGetValue(targetId, out kLogic))
            {
                return;
            }
            // Opens one top-level row, collapses every other active row and counts active rows
            // enumerated before it. Example: two such rows give nMoveNum 2, so if the opened row
            // shows children the list scrolls by 62 * 2 = 124.
            int nMoveNum = 0;
            bool bMove = false;
            foreach (KeyValuePair<int, TeamPlatformItemUILogic> item in TargetItemDic)
            {
                if (item.Value.Active)
                {
                    if (item.Key == targetId)
                    {
                        bMove = true;
                    }
                    else
                    {
                        if (!bMove)
                        {
                            ++nMoveNum;
                        }
                        item.Value.SetChildList(false);
                    }
                }
            }
            kLogic.SetChildList(true);
            if (kLogic.ChildList.childCount > 0 && kLogic.ChildList.gameObject.activeSelf)
            {
                UIManager.SetScrollViewOffset(TargetScrollView, OffsetY * nMoveNum);
            }
            TargetList.Reposition();
        }

        public void OnTargetChildItemBtnClick(GameObject go)
        {
            int targetId = -1;
            if (!int.TryParse(go.name, out targetId))
            {
                return;
            }
            // Clears the child selection in every row, then makes the clicked child target current
            // without scrolling.
            foreach (KeyValuePair<int, TeamPlatformItemUILogic> item in TargetItemDic)
            {
                item.Value.SetChildFalse();
            }
            ResetTargetPanel(targetId, false);
        }

        public void OnTargetOKBtnClick()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            Tab_TeamPlatform kSetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTarget);
            // Asks for confirmation when the chosen minimum sits too far below the player's level.
            // With level 120, minimum 80 and LowLevelTips 30, the gap of 40 exceeds 30, so
            // ChangeTarget waits for the OK button. A negative LowLevelTips turns the check off.
            if (kSetData != null && kSetData.LowLevelTips >= 0 && (vMainPlayer.BaseAttr.Level - CurMinLevel) > kSetData.LowLevelTips)
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1116}"), null, ChangeTarget);
                return;
            }
            ChangeTarget();
        }

        private void ChangeTarget()
        {
            // Matching is requested only for a real target (id above 0) with the toggle on; the
            // no-target entry always sends false.
            TeamManager.RequestChangeTeamTarget(CurTarget, CurMinLevel, CurMaxLevel, CurTarget > 0 ? AutoMatchToggle.value : false);
            CloseAutoMatchPanel();
        }

        public void OnTargetCloseBtnClick()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            // Re-selects the team's current target before closing, discarding picks made in the
            // panel.
            ResetTargetPanel(TeamManager.AutoMatchTargetId, false);
            CloseAutoMatchPanel();
        }

        private void CloseAutoMatchPanel()
        {
            // The panel is deactivated by the callback passed to CommonCloseUI rather than at
            // once.
            UIAnimationUtil.CommonCloseUI(AutoMatchPanel, OnAutoMatchPanelClose);
        }

        private void OnAutoMatchPanelClose()
        {
            AutoMatchPanel.SetActive(false);
        }

        public void OnCloseButtonListBtnClick()
        {
            ButtonContral.rootObj.SetActive(false);
        }

        public void OnMaxPlusBtnClick()
        {
            // The ceiling is the target's MaxLevelLimit when above 0, otherwise the top level from
            // Tab_LevelExp. ++CurMaxLevel may overshoot, but SetLimitLabel writes the clamped
            // value back: at 100 with ceiling 100, 101 becomes 100.
            int nPlayerMaxLevel = GetPlayerMaxLevel();
            Tab_TeamPlatform kSetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTarget);
            if (kSetData != null && kSetData.MaxLevelLimit > 0)
            {
                nPlayerMaxLevel = kSetData.MaxLevelLimit;
            }
            int nMaxLevel = Math.Min(nPlayerMaxLevel, ++CurMaxLevel);
            SetLimitLabel(-1, nMaxLevel);
        }

        public void OnMaxMinusBtnClick()
        {
            // The floor is CurMinLevel + 1, so the range never collapses: with min 30 and max 31,
            // --CurMaxLevel gives 30 and the result stays 31.
            int nMinLevel = CurMinLevel + 1;
            int nMaxLevel = Math.Max(nMinLevel, --CurMaxLevel);
            SetLimitLabel(-1, nMaxLevel);
        }

        public void OnMinPlusBtnClick()
        {
            // The ceiling is CurMaxLevel - 1: with min 49 and max 50, the minimum stays at 49.
            int nMinLevel = Math.Min(++CurMinLevel, CurMaxLevel - 1);
            SetLimitLabel(nMinLevel, -1);
        }

        public void OnMinMinusBtnClick()
        {
            // The floor is the target's MinLevelLimit when above 0, otherwise 1.
            int nMinPlayerLevel = 1;
            Tab_TeamPlatform kSetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTarget);
            if (kSetData != null && kSetData.MinLevelLimit > 0)
            {
                nMinPlayerLevel = kSetData.MinLevelLimit;
            }
            int nMinLevel = Math.Max(nMinPlayerLevel, --CurMinLevel);
            SetLimitLabel(nMinLevel, -1);
        }

        public void OnMinKeyBoardBtnClick()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            // Opens the number pad with the same floor as the minus step, CurMaxLevel - 1 and the
            // current minimum; OnCloseMinKeyBoard receives the result.
            int nMinPlayerLevel = 1;
            Tab_TeamPlatform kSetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTarget);
            if (kSetData != null && kSetData.MinLevelLimit > 0)
            {
                nMinPlayerLevel = kSetData.MinLevelLimit;
            }
            MinKeyBoard.SetMaxMinNum(nMinPlayerLevel, CurMaxLevel - 1, CurMinLevel);
            MinKeyBoard.rootObj.SetActive(true);
        }

        public void OnMaxKeyBoardBtnClick()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
            // Opens the number pad with CurMinLevel + 1, the same ceiling as the plus step and the
            // current maximum; OnCloseMaxKeyBoard receives the result.
            int nPlayerMaxLevel = GetPlayerMaxLevel();
            Tab_TeamPlatform kSetData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTarget);
            if (kSetData != null && kSetData.MaxLevelLimit > 0)
            {
                nPlayerMaxLevel = kSetData.MaxLevelLimit;
            }
            MaxKeyBoard.SetMaxMinNum(CurMinLevel + 1, nPlayerMaxLevel, CurMaxLevel);
            MaxKeyBoard.rootObj.SetActive(true);
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 添加队伍里按钮的回掉
        /// </summary>
        private void InitButton()
        {
            // Replaces each slot's UIButton click list with a UIEventListener so
            // OnTeamMemberBtnClick receives the slot GameObject. Clearing onClick stops old
            // delegates from also firing, and the assignment overwrites rather than stacks on
            // repeated OnEnable calls.
            for (int i = 0; i < TeamMember.Length; i++)
            {
                UIButton kBtn = TeamMember[i].GetComponent<UIButton>();
                if (kBtn != null)
                {
                    kBtn.onClick.Clear();
                    UIEventListener.Get(TeamMember[i].gameObject).onClick = OnTeamMemberBtnClick;
                }
            }
        }
        #endregion

        #region 页面刷新
        /// <summary>
        /// 当队伍信息发生变化的回掉
        /// </summary>
        private void ResetPanel()
        {
            // Handler for UpdateTeamUI and UpdateInviteUI. It does nothing until both the main
            // player and TeamManager exist, then picks the panel by team membership.
            if (vMainPlayer == null)
            {
                return;
            }
            if (TeamManager == null)
            {
                return;
            }
            if (vMainPlayer.IsInTeam())
            {
                UpdateHaveTeamPanel();
            }
            else
            {
                UpdateBuildTeamPanel();
            }
        }

        private void UpdateBuildTeamPanel()
        {
            // No-team layout: hides the slots and models, and shows the empty-team hint and the
            // creation text.
            BuildTeamPanel.SetActive(true);
            SetListBg(false);
            HaveTeamPanel.SetActive(false);
            for (int i = 0; i < TeamMember.Length; i++)
            {
                if (TeamMember[i] != null)
                {
                    TeamMember[i].gameObject.SetActive(false);
                }
            }
            NoMen.SetActive(true);
            CreateDesc.SetActive(true);
            ApplicantDesc.SetActive(false);
            SetFakeObj(false);
        }

        private void UpdateHaveTeamPanel()
        {
            // Team layout: closes the invite panel, enables dismiss only for the leader, then
            // refreshes target info, members and the shout button. The shout label gets a
            // countdown suffix only while ShoutTime lies in the future.
            BuildTeamPanel.SetActive(false);
            SetListBg(true);
            HaveTeamPanel.SetActive(true);
            NoMen.SetActive(false);
            InvitePanel.OnCloseBtnClick();
            DismissTeamBtn.isEnabled = vMainPlayer.IsTeamLeader();
            BecomeLeaderBtn.SetActive(false);
            for (int i = 0; i < TeamMember.Length; i++)
            {
                if (TeamMember[i] != null)
                {
                    TeamMember[i].gameObject.SetActive(true);
                }
            }
            UpdateTargetInfo();
            UpdateZhenFaButton();
            UpdateTeamMamber();
            QuickShoutBtn.isEnabled = vMainPlayer.IsTeamLeader() && ShoutTime < Time.time;
            UIManager.SetLabel(QuickShoutLabel, StrDictionary.GetClientDictionaryString("#{1672064}") + GetLastTime(ShoutTime));
        }

        /// <summary>
        /// 更新队伍里的信息
        /// </summary>
        private void UpdateTeamMamber()
        {
            TeamMemberUnit vInfo = null;
            bool bMembers = false;
            LeaderMark.SetActive(true);
            // Fills the three slots in order. A null slot ends the method at once, skipping the
            // model, button list and bonus updates that follow.
            for (int i = 0; i < 3; i++)
            {
                vInfo = TeamManager.GetMemberByIndex(i);
                if (vInfo == null)
                {
                    return;
                }
                if (vInfo.CharGuid != -1)
                {
                    bMembers = true;
                }
                SetTeamMemberItem(i, vInfo);
            }
            // Member models show only when at least one slot holds a real member (GUID not -1).
            SetFakeObj(bMembers);
            if (ButtonContral.rootObj.activeSelf)
            {
                //处于显示的按钮列表中的玩家已经不在队伍里了
                if (TeamManager.GetMemberByGuid(ButtonContral.PlayerGuid) == null)
                {
                    // If the button list is open for a player no longer in the team, Show with
                    // GUID -1 resets it.
                    ButtonContral.Show(Vector3.zero, -1);
                }
            }

            UpdateAddExpLabel();
        }

        private void SetListBg(bool bActive)
        {
            for (int i = 0; i < MemberListBg.Length; i++)
            {
                MemberListBg[i].SetActive(bActive);
            }
        }

        private void UpdateMemberInfo(long lUserGuid, bool nNeedToChangeModel)
        {
            // Handler for TeamMemberInfo: refreshes only the slot holding lUserGuid, and passing
            // false keeps that slot's current model. A null slot before the match returns without
            // updating the bonus label.
            for (int i = 0; i < 3; i++)
            {
                var t = TeamManager.GetMemberByIndex(i);
                if (t == null)
                {
                    return;
                }
                if (t.CharGuid == lUserGuid)
                {
                    SetTeamMemberItem(i, t, nNeedToChangeModel);
                    break;
                }
            }
            UpdateAddExpLabel();
        }

        private void SetTransChildrenActive(Transform t, bool bActive)
        {
            // Shows or hides a slot's children as a group, with any child named "Add" set the
            // opposite way. It disables the slot button when hiding, so an empty slot cannot open
            // the member list.
            for (int i = 0; i < t.childCount; i++)
            {
                Transform tChild = t.GetChild(i);
                if (tChild.name.Equals("Add"))
                {
                    tChild.gameObject.SetActive(!bActive);
                }
                else
                {
                    tChild.gameObject.SetActive(bActive);
                }
            }
            UIButton kBtn = t.GetComponent<UIButton>();
            if (kBtn != null)
            {
                kBtn.isEnabled = bActive;
            }
        }

        private void UpdateZhenFaButton()
        {
        }

        private void UpdateTargetInfo()
        {
            // Handler for TeamTargetInfo. A missing target row shows a default name, and the level
            // text puts both limits, each with the same dictionary suffix, inside parentheses.
            TargetBtn.SetActive(vMainPlayer.IsTeamLeader());
            Tab_TeamPlatform kData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.AutoMatchTargetId);
            Transform tTrans = TargetTrans.Find("Desc");
            if (tTrans != null)
            {
                UIManager.SetLabel(tTrans.GetComponent<UILabel>(), kData == null ? StrDictionary.GetClientDictionaryString("#{1672066}") : kData.Name);
            }
            string minLvlStr = "";
            string maxLvlStr = "";
            minLvlStr = Utils.GetLvlString(TeamManager.MinLimit);
            maxLvlStr = Utils.GetLvlString(TeamManager.MaxLimit);
            string strLevelDesc = "(" + minLvlStr + StrDictionary.GetClientDictionaryString("#{1669144}") + "—" + maxLvlStr + StrDictionary.GetClientDictionaryString("#{1669144}") + ")";
            tTrans = TargetTrans.Find("Level");
            if (tTrans != null)
            {
                UIManager.SetLabel(tTrans.GetComponent<UILabel>(), strLevelDesc);
            }
            // Exactly one of the start and stop matching buttons is visible, following AutoMatch;
            // both are disabled for non-leaders.
            AutoMatchBtn.SetActive(!TeamManager.AutoMatch);
            SetButtonActive(AutoMatchBtn, vMainPlayer.IsTeamLeader());
            QuitAutoMatchBtn.SetActive(TeamManager.AutoMatch);
            SetButtonActive(QuitAutoMatchBtn, vMainPlayer.IsTeamLeader());

            // Leaders see the enter button, enabled when the target names a copy scene. Others see
            // the urge button, which also needs its cooldown to be over.
            EnterCopySceneBtn.gameObject.SetActive(vMainPlayer.IsTeamLeader());
            if (vMainPlayer.IsTeamLeader())
            {
                EnterCopySceneBtn.isEnabled = kData != null && kData.CopySceneID >= 0;
            }

            UrgeTeamLeaderBtn.gameObject.SetActive(!vMainPlayer.IsTeamLeader());
            if (!vMainPlayer.IsTeamLeader())
            {
                UrgeTeamLeaderBtn.isEnabled = kData != null && kData.CopySceneID >= 0 && UrgeClickTime < Time.time;
            }
            UIManager.SetLabel(UrgeTeamLeaderLabel, StrDictionary.GetClientDictionaryString("#{1672063}") + GetLastTime(UrgeClickTime));

            // Shows the matching marker only on empty slots (GUID below 0) while matching is on.
            Transform kAutoMatch = null;
            for (int i = 0; i < TeamMember.Length; i++)
            {
                kAutoMatch = TeamMember[i].Find("AutoMatch");
                if (kAutoMatch != null)
                {
                    kAutoMatch.gameObject.SetActive(TeamManager.AutoMatch && TeamManager.GetMemberByIndex(i).CharGuid < 0);
                }
            }
        }

        private void AddNewTeamMember(int nIndex)
        {
            // Refreshes only the slot that changed, then the bonus label, which depends on every
            // member.
            ClearAllMask();
            SetTeamMemberItem(nIndex, TeamManager.GetMemberByIndex(nIndex));
            UpdateAddExpLabel();
        }

        #endregion

        #region 更新单个队伍中人的信息
        /// <summary>
        /// 设置某个位置队伍成员的信息
        /// </summary>
        /// <param name="nIndex">0~2表示某个队伍成员 nIndex保证合法</param>
        /// <param name="vInfo">队伍成员的信息，保证合法</param>
        public void SetTeamMemberItem(int nIndex, TeamMemberUnit vInfo, bool nNeedToChangeModel = true)
        {
            Transform tPos = TeamMember[nIndex];
            if (tPos == null)
            {
                return;
            }
            // A negative GUID marks an empty slot. Its children are hidden except "Add", its model
            // is deleted and its bonus bar shows no member. The add and matching markers are then
            // shown, and nothing below runs.
            if (vInfo.CharGuid < 0)
            {
                SetTransChildrenActive(tPos, false);
                DeleteMemberModel(nIndex);
                if (nIndex < AddExpTeamMemberList.Length)
                {
                    UpdateAddExpMemberInfo(AddExpTeamMemberList[nIndex], GameDefine_Globe.MemberState.None);
                }
                Transform kAAdd = tPos.Find("AddMember");
                if (kAAdd != null)
                {
                    kAAdd.gameObject.SetActive(true);
                }
                kAAdd = tPos.Find("AutoMatch");
                if (kAAdd != null)
                {
                    kAAdd.gameObject.SetActive(TeamManager.AutoMatch);
                }
                return;
            }
            else
            {
                SetTransChildrenActive(tPos, true);
            }
            Transform t = null;
            //名字
            t = null;
            t = tPos.Find("Name");
            if (t != null)
            {
                UIManager.SetLabel(t.GetComponent<UILabel>(), vInfo.Name);
            }

            //等级
            t = tPos.Find("Level");
            if (t != null)
            {
                GameObject kDianFengLevelObj = null;
                // The level widget is created from DianFengLevelPrefab on the slot's first use and
                // reused from child 0 afterwards, so the Level node must hold no other first
                // child.
                if (t.childCount <= 0)
                {
                    kDianFengLevelObj = GameObject.Instantiate(DianFengLevelPrefab, t);
                }
                else
                {
                    kDianFengLevelObj = t.GetChild(0).gameObject;
                }
                var DianFengLevel = CheckAndAddComp<DianFengLevelLogic>(kDianFengLevelObj, true);
                DianFengLevel.SetLevel(vInfo.Level, true, 16, ColorManager.ItemQualityColor[2]);
            }

            //VIP
            t = tPos.Find("VIP");
            if (t != null)
            {
                UIManager.SetLabel(t.GetComponent<UILabel>(), "V" + vInfo.Viplvl);
                t.gameObject.SetActive(vInfo.Viplvl > 0);
            }

            //境界
            t = tPos.Find("Realm");
            if (t != null)
            {
                UIManager.SetSprite(t.GetComponent<UISprite>(), UITool.GetJingJieSprite(vInfo.Realm));
            }

            //门派图标
            t = tPos.Find("MenPai");
            if (t != null)
            {
                UIManager.SetSprite(t.GetComponent<UISprite>(), Utils.GetTeamMemPaiSprite(vInfo.MenPai));
            }

            //战力     
            t = tPos.Find("Combat");
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }

            //同意队员按钮
            t = tPos.Find("AgreeBtn");
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }

            //拒绝队员按钮
            t = tPos.Find("RefuseBtn");
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }

            //遮罩
            t = tPos.Find("Mask");
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }

            //退出
            t = tPos.Find("OutLine");
            if (t != null)
            {
                t.gameObject.SetActive(!vInfo.Online);
            }

            //是否同场景
            bool bSameScene = TeamManager.IsTeamMemberInSameScene(vInfo);

            // For an online member, exactly one of the same-scene and other-scene labels shows,
            // both filled with the member's scene; offline members show neither.
            t = tPos.Find("SameScene");
            if (t != null)
            {
                t.gameObject.SetActive(bSameScene && vInfo.Online);
                if (bSameScene && vInfo.Online)
                {
                    UITool.SetSceneLabel(t.GetComponent<UILabel>(), vInfo.SceneClassId, vInfo.SceneInstId);
                }
            }

            t = tPos.Find("OtherScene");
            if (t != null)
            {
                t.gameObject.SetActive(!bSameScene && vInfo.Online);
                if (!bSameScene && vInfo.Online)
                {
                    UITool.SetSceneLabel(t.GetComponent<UILabel>(), vInfo.SceneClassId, vInfo.SceneInstId);
                }
            }

            // Quit shows on the player's own row; kick shows on the other rows, and only when the
            // player leads.
            t = tPos.Find("Quit");
            if (t != null)
            {
                t.gameObject.SetActive(vInfo.CharGuid == vMainPlayer.GUID);
            }

            t = tPos.Find("Kick");
            if (t != null)
            {
                t.gameObject.SetActive(vInfo.CharGuid != vMainPlayer.GUID && vMainPlayer.IsTeamLeader());
            }

            t = tPos.Find("AddMember");
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }

            t = tPos.Find("AutoMatch");
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }

            if (nNeedToChangeModel)
            {
                // The model is rebuilt from TeamManager's current data for this slot, not from
                // vInfo.
                ShowMemberModel(nIndex, TeamManager.GetMemberByIndex(nIndex));
            }

            // Bonus bar state is same scene or other scene, or None when offline whatever the
            // scene.
            GameDefine_Globe.MemberState eMemberState = bSameScene ? GameDefine_Globe.MemberState.SameScene : GameDefine_Globe.MemberState.OtherScene;
            if (!vInfo.Online)
            {
                eMemberState = GameDefine_Globe.MemberState.None;
            }
            UpdateAddExpMemberInfo(AddExpTeamMemberList[nIndex], eMemberState);
        }
        #endregion

        #region Mask
        private void ClearAllMask()
        {
            Transform tMask = null;
            // Slot 0 is skipped because it never gets a mask; leaving position-change mode here
            // makes later mask clicks do nothing.
            for (int i = 1; i < TeamMember.Length; i++)
            {
                tMask = TeamMember[i].Find("Mask");
                if (tMask != null)
                {
                    tMask.gameObject.SetActive(false);
                }
            }
            ChangeingPos = false;
        }

        private void SetMaskTrueExIndex(int nIndex)
        {
            // Works only for slots 1 and up. Every filled slot from 1 gets a mask except nIndex,
            // and empty slots stay unmasked: moving slot 1 with slot 2 filled masks only slot 2.
            if (nIndex < 1 || nIndex >= TeamMember.Length)
            {
                return;
            }
            Transform tMask = null;
            for (int i = 1; i < TeamMember.Length; i++)
            {
                tMask = TeamMember[i].Find("Mask");
                if (tMask != null)
                {
                    var v = TeamManager.GetMemberByIndex(i);
                    if (v == null || v.CharGuid < 0)
                    {
                        tMask.gameObject.SetActive(false);
                    }
                    else
                    {
                        tMask.gameObject.SetActive(true);
                        if (i == nIndex)
                        {
                            tMask.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        #endregion

        #region 组队加成
        /// <summary>
        /// 更新经验队员进度条信息
        /// </summary>
        /// <param name="t">经验队员进度条</param>
        /// <param name="eState">更新经验队员状态</param>
        private void UpdateAddExpMemberInfo(Transform t, GameDefine_Globe.MemberState eState)
        {
            // Exactly one of the three children stays visible, chosen by eState.
            Transform kSameScene = t.Find("SameScene");
            if (kSameScene != null)
            {
                kSameScene.gameObject.SetActive(eState == GameDefine_Globe.MemberState.SameScene);
            }

            Transform kOtherScene = t.Find("OtherScene");
            if (kOtherScene != null)
            {
                kOtherScene.gameObject.SetActive(eState == GameDefine_Globe.MemberState.OtherScene);
            }

            Transform kNoMember = t.Find("NoMember");
            if (kNoMember != null)
            {
                kNoMember.gameObject.SetActive(eState == GameDefine_Globe.MemberState.None);
            }
        }

        private void UpdateAddExpLabel()
        {
            // Fifteen percent for each member TeamManager counts in the same scene: a count of 2
            // shows "+30%".
            int nAddExpRate = TeamManager.GetTeamMemberSameSceneCount() * 15;
            UIManager.SetLabel(AddExpRate, "+" + nAddExpRate + "%");
        }
        #endregion

        #region 队伍成员模型
        //显示某个位置队员的模型
        private void ShowMemberModel(int nPos, TeamMemberUnit vUnit)
        {
            if (vUnit == null)
            {
                return;
            }
            // The fake object builds the model for this slot from the member data.
            TeamFakeObj.InitTeamMemberModel(nPos, vUnit);
        }

        //删除某个位置队员的模型
        private void DeleteMemberModel(int nPos)
        {
            TeamFakeObj.DeleteTeamMemberModel(nPos);
        }
        #endregion

        #region 队伍相关物体
        private void SetFakeObj(bool nActive)
        {
            // Switches the scene's team camera object, the render texture widget and every member
            // model on or off together.
            if (nActive)
            {
                GameManager.gameManager.ActiveScene.ShowTeamFakeObj();
                ShowTexture.gameObject.SetActive(true);
                TeamFakeObj.SetAllModel(true);
            }
            else
            {
                GameManager.gameManager.ActiveScene.HideTeamFakeObj();
                ShowTexture.gameObject.SetActive(false);
                TeamFakeObj.SetAllModel(false);
            }
        }

        /// <summary>
        /// 界面关闭的时候删除场景里的队伍镜头 展示对象
        /// </summary>
        private void DeleteFakeObj()
        {
            // Hides before deleting, so the scene's team object is switched off as well.
            SetFakeObj(false);
            TeamFakeObj.DeleteAllModel();
        }
        #endregion

        #region 自动匹配目标界面
        private void InitAutoMatchPanel()
        {
            // Opens the picker on the team's saved target, scrolled to it. It then overwrites the
            // level fields with the team's saved limits, replacing the defaults InitLimitList set
            // during ResetTargetPanel.
            TargetList.Reposition();
            TargetScrollView.ResetPosition();
            ResetTargetPanel(TeamManager.AutoMatchTargetId, true);
            SetLimitLabel(TeamManager.MinLimit, TeamManager.MaxLimit);
        }

        private void InitTargetList()
        {
            // Rebuilds the target list: the -1 entry first, then every table target unless
            // Utils.IsInOtherWorld() is true. A child target attaches only if its ClassID row
            // already exists when it is reached.
            NGUITools.DestroyChildren(TargetList.transform);
            TargetItemDic.Clear();

            CreateTargetItem(-1);
            if (!Utils.IsInOtherWorld())
            {
                foreach (int id in DataInstance<Tab_TeamPlatform>.Instance.GetData().Keys)
                {
                    CreateTargetItem(id);
                }
            }

            // Init runs after every child has been added.
            foreach (var item in TargetItemDic)
            {
                item.Value.Init();
            }
        }

        private void ResetTargetPanel(int nTargetId, bool needResetPosition = false)
        {
            // Makes nTargetId current and expands its group. A child target's row is found by its
            // ClassID, a top-level one by its own id. With needResetPosition it also clicks the
            // row or child and scrolls toward it. Afterwards the level range and description are
            // reset for CurTarget.
            CurTarget = nTargetId;
            // Targets TeamManager will not list fall back to -1.
            if (!TeamManager.CanAddTargetList(nTargetId))
            {
                CurTarget = -1;
            }
            TeamPlatformItemUILogic kMovePlatform = null;
            int nResetID = CurTarget;
            bool bMainBtn = false;
            Tab_TeamPlatform kData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTarget);
            if (kData != null && kData.ClassID != 0)
            {
                nResetID = kData.ClassID;
            }
            else
            {
                bMainBtn = true;
            }

            int nMoveNum = 0;
            bool bMove = false;
            foreach (KeyValuePair<int, TeamPlatformItemUILogic> item in TargetItemDic)
            {
                //活动队伍目标
                if (item.Value.Active)
                {
                    if (item.Key == nResetID)
                    {
                        kMovePlatform = item.Value;
                        bMove = true;
                    }
                    if (!bMove)
                    {
                        ++nMoveNum;
                    }
                    item.Value.SetChildList(false);
                }
            }
            // No visible row for this target: nothing further is reset, including the level fields
            // and the description.
            if (kMovePlatform == null)
            {
                return;
            }
            kMovePlatform.SetChildList(true);
            TargetList.Reposition();
            if (needResetPosition)
            {
                UIManager.SetScrollViewOffset(TargetScrollView, TargetScrollView.panel.clipOffset.y);
                Transform kNowObj = kMovePlatform.rootTransform;
                int nIndex = 0;
                if (bMainBtn)
                {
                    kMovePlatform.OnMainBtnClick();
                }
                else if (kNowObj != null)
                {
                    kNowObj = kNowObj.Find("ChildList");
                    if (kNowObj != null)
                    {
                        for (int i = 0; i < kNowObj.childCount; i++)
                        {
                            ++nIndex;
                            Transform kChild = kNowObj.GetChild(i);
                            if (kChild.name.Equals(CurTarget.ToString()))
                            {
                                kMovePlatform.OnChildBtnClick(kChild.gameObject);
                                break;
                            }
                        }
                    }
                }
                // Example: the 4th child under a row with 3 active rows before it gives 4 * 58 + 4
                // * 62 = 480. That exceeds 360, so an offset of 120 is applied before the row
                // offset of 3 * 62 = 186.
                int nMinOffsetY = nIndex * ChildOffsetY + (nMoveNum + 1) * OffsetY;
                if (nMinOffsetY > ScrollViewHeight)
                {
                    UIManager.SetScrollViewOffset(TargetScrollView, nMinOffsetY - ScrollViewHeight);
                }
                UIManager.SetScrollViewOffset(TargetScrollView, nMoveNum * OffsetY);
            }
            InitLimitList(CurTarget);
            InitDescribePanel(CurTarget);
            // The matching toggle appears only for a target with a table row, so the -1 entry has
            // none.
            AutoMatchToggle.gameObject.SetActive(kData != null);
            TargetList.Reposition();
        }

        private void CreateTargetItem(int nTargetId)
        {
            // Ids rejected by CanAddTargetList are skipped. A missing row or ClassID 0 makes a
            // top-level row from TargetPrefab, named by its id for OnTargetItemBtnClick to parse,
            // and a duplicate id is not added to the map twice. Any other id becomes a child of
            // its ClassID row.
            if (!TeamManager.CanAddTargetList(nTargetId))
            {
                return;
            }
            GameObject go = null;
            Tab_TeamPlatform kData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nTargetId);
            if (kData == null || kData.ClassID == 0)
            {
                go = GameObject.Instantiate(TargetPrefab) as GameObject;
                if (go == null)
                {
                    return;
                }
                go.name = nTargetId.ToString();
                var kPlatItem = CheckAndAddComp<TeamPlatformItemUILogic>(go, true);
                if (!TargetItemDic.ContainsKey(nTargetId))
                {
                    TargetItemDic.Add(nTargetId, kPlatItem);
                }
                Transform t = go.transform;
                // The row is parented to the table before its local transform is reset, so it
                // starts at the table origin until Reposition lays it out.
                t.parent = TargetList.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                kPlatItem.Init(nTargetId, OnTargetItemBtnClick, OnTargetChildItemBtnClick, StrDictionary.GetClientDictionaryString("#{1672066}"));
            }
            else
            {
                if (TargetItemDic.ContainsKey(kData.ClassID))
                {
                    TargetItemDic[kData.ClassID].AddChild(nTargetId);
                }
            }
        }

        private void InitLimitList(int nTargetId)
        {
            // Sets the default range for a target. With no row it is 1 to the top level. With a
            // row, DefaultMin and DefaultMax above 0 place the range around the player's level,
            // clamped to the row's limits, and a negative MaxLevelLimit means the top level.
            // Example: level 100, DefaultMin 10, DefaultMax 20 and limits 50 and 110 give 90 to
            // 110.
            Tab_TeamPlatform kData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nTargetId);
            int nMin = 0;
            int nMax = 0;
            if (kData == null)
            {
                nMin = 1;
                nMax = GetPlayerMaxLevel();
                CurMinLevel = nMin;
                CurMaxLevel = nMax;
            }
            else
            {
                nMin = kData.MinLevelLimit;
                nMax = kData.MaxLevelLimit;
                if (nMax < 0)
                {
                    nMax = GetPlayerMaxLevel();
                }
                int playerLevel = vMainPlayer.BaseAttr.Level;
                CurMinLevel = kData.DefaultMin > 0 ? playerLevel - kData.DefaultMin : nMin;
                CurMaxLevel = kData.DefaultMax > 0 ? playerLevel + kData.DefaultMax : nMax;

                if (CurMinLevel < nMin)
                {
                    CurMinLevel = nMin;
                }

                if (CurMaxLevel > nMax)
                {
                    CurMaxLevel = nMax;
                }
            }

            SetLimitLabel(CurMinLevel, CurMaxLevel);
        }

        private void SetLimitLabel(int nMin = -1, int nMax = -1)
        {
            // A value of 0 or less leaves that side untouched, so -1 updates only the other side;
            // each accepted value updates both its label and its Cur field.
            if (nMin > 0)
            {
                UIManager.SetLabel(MinLevelLabel, StrDictionary.GetClientDictionaryString("#{1672035}", Utils.GetLvlString(nMin)));
                CurMinLevel = nMin;
            }
            if (nMax > 0)
            {
                UIManager.SetLabel(MaxLevelLabel, StrDictionary.GetClientDictionaryString("#{1672035}", Utils.GetLvlString(nMax)));
                CurMaxLevel = nMax;
            }
        }

        private void InitDescribePanel(int nTargetId)
        {
            var kData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nTargetId);
            // The time text comes from the dictionary key built from the row's TimeLimitID. The
            // experience text is 15 percent per member beyond the first, so 3 members show 30%.
            UIManager.SetLabel(TimeDesc, kData != null ? StrDictionary.GetClientDictionaryString("#{" + kData.TimeLimitID + "}") : StrDictionary.GetClientDictionaryString("#{1672067}"));
            UIManager.SetLabel(ExpRate, ((TeamManager.MemberCount - 1) * 15) + "%");
            MonsterHpRate.gameObject.SetActive(kData != null && kData.IsShowAddHp);
            if (kData != null && kData.IsShowAddHp)
            {
                // Monster health shows 100% solo, 160% with two members and 220% with three or
                // more.
                int nMonsterHPRate = 100; //获取怪物提升倍率
                if (TeamManager.MemberCount > 2)
                {
                    nMonsterHPRate = 220;
                }
                else if (TeamManager.MemberCount > 1)
                {
                    nMonsterHPRate = 160;
                }
                UIManager.SetLabel(MonsterHpRate, nMonsterHPRate + "%");
            }
        }
        #endregion

        /// <summary>
        /// 获取当前的最大等级值
        /// </summary>
        /// <returns></returns>
        public static int GetPlayerMaxLevel()
        {
            // Takes Level from the last entry of the level table, so that entry must hold the
            // highest level.
            return DataInstance<Tab_LevelExp>.Instance.GetData().Last().Value.Level;
        }

        private void OnCloseMinKeyBoard(int nLevel)
        {
            // A negative result counts as a cancel and re-applies CurMinLevel to the label;
            // otherwise the chosen level is stored.
            if (nLevel < 0)
            {
                SetLimitLabel(CurMinLevel);
                return;
            }
            SetLimitLabel(nLevel);
        }

        private void OnCloseMaxKeyBoard(int nLevel)
        {
            // Same cancel rule as the minimum pad, applied to CurMaxLevel.
            if (nLevel < 0)
            {
                SetLimitLabel(-1, CurMaxLevel);
                return;
            }
            SetLimitLabel(-1, nLevel);
        }

        private bool CanAutoMatch()
        {
            // Non-leaders get no message; a team without a target (id below 0) gets a tip.
            if (!vMainPlayer.IsTeamLeader())
            {
                return false;
            }
            if (TeamManager.AutoMatchTargetId < 0)
            {
                MessageTipManager.ShowTips(1033);
                return false;
            }
            return true;
        }


        private bool CanShoutFormTeam()
        {
            if (!vMainPlayer.IsTeamLeader())
            {
                return false;
            }
            if (TeamManager.AutoMatchTargetId < 0)
            {
                MessageTipManager.ShowTips(1033);
                return false;
            }
            // Adds a full-team check: a team of three is refused with a tip.
            if (TeamManager.MemberCount >= 3)
            {
                MessageTipManager.ShowTips(1035);
                return false;
            }
            return true;
        }

        private void SetButtonActive(GameObject go, bool bActive)
        {
            // Only enables or disables the button; the caller sets visibility separately.
            UIButton kAutoMatchBtn = go.GetComponent<UIButton>();
            if (kAutoMatchBtn != null)
            {
                kAutoMatchBtn.isEnabled = bActive;
            }
        }

        private string GetLastTime(float fTime)
        {
            // Seconds left, rounded up for display: 2.3 s left gives (int)3.3 = 3, shown as "(3)".
            // At exactly 0 left it shows "(1)", and after the end an empty string.
            if (fTime >= Time.time)
            {
                return "(" + ((int)(fTime - Time.time + 1)).ToString() + ")";
            }
            return "";
        }

        private void UpdateUrgeClickTime()
        {
            // -1 means no cooldown. While one runs, the label is refreshed every frame and the
            // button is re-enabled once the time passes.
            if (UrgeClickTime < 0)
            {
                return;
            }
            UIManager.SetLabel(UrgeTeamLeaderLabel, StrDictionary.GetClientDictionaryString("#{1672063}") + GetLastTime(UrgeClickTime));
            if (UrgeClickTime < Time.time)
            {
                UrgeClickTime = -1;
                UrgeTeamLeaderBtn.isEnabled = true;
            }
        }

        private void UpdateShoutTime()
        {
            if (ShoutTime < 0)
            {
                return;
            }
            UIManager.SetLabel(QuickShoutLabel, StrDictionary.GetClientDictionaryString("#{1672064}") + GetLastTime(ShoutTime));
            if (ShoutTime < Time.time)
            {
                ShoutTime = -1;
                // When the cooldown ends, the shout button comes back only for the leader.
                QuickShoutBtn.isEnabled = vMainPlayer.IsTeamLeader();
            }
        }

        private void InitAddBtn(GameObject go)
        {
            // Adds a repeat trigger and an event trigger, and forwards press and release to the
            // repeat trigger's pointer down and up.
            RepeatPressEventTrigger kReTrigger = go.AddComponent<RepeatPressEventTrigger>();
            UIEventTrigger kTrigger = go.AddComponent<UIEventTrigger>();
            EventDelegate.Add(kTrigger.onPress, kReTrigger.OnPointerDown);
            EventDelegate.Add(kTrigger.onRelease, kReTrigger.OnPointerUp);
        }

        public static void ShowTargetPanel(bool bSuccess, params object[] param)
        {
            // Static entry that fires AutoGotoTarget; param[0] must be a boxed int, since the cast
            // unboxes it.
            CEventManager.Instance.FireEvent(EEventType.AutoGotoTarget, (int)param[0]);
        }
    }
