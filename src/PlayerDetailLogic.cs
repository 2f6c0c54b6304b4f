/*
 * Shows a detail panel for another player and routes its buttons to friend, block, team, guild,
 * chat, gift and flower actions. Awake wires seventeen objects from AttributeList, hooks clicks
 * and subscribes to three events. SetUpdateInfo (online) or SetOutLineInfo (offline) then store
 * the player's name, level, object id and guid in the n_ fields and fill the labels. Start, called
 * from Awake and from both info handlers, matches the paired buttons to friend, block and team
 * state. The click handlers read the stored fields, so they act on whichever player was stored
 * last, and most of them close UI 67. Dispose unsubscribes, clears the click lists and drops every
 * widget reference.
 */
using System;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

public class PlayerDetailLogic : ComponentBase
{
    /// <summary>
    /// Read from GameManager.gameManager on each access, so the panel works with whatever
    /// OtherPlayerData the manager holds at that moment.
    /// </summary>
    private OtherPlayerData otherPlayerData
    {
        get
        {
            return GameManager.gameManager.OtherPlayerData;
        }
    }

    /// <summary>
    /// Looked up through ObjManager on each access and may be null, which Start guards against
    /// before calling IsInTeam.
    /// </summary>
    private Obj_MainPlayer vMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    private TeamManager TeamManager
    {
        get
        {
            return GameManager.gameManager.TeamManager;
        }
    }

    /// <summary>
    /// Widget references filled by InitInspector from AttributeList.m_lstGameObj in fixed index
    /// order, from 0 (name label) through 16 (level background), and set back to null by Dispose.
    /// </summary>
    private UILabel m_PlayerName;
    private UILabel m_PlayerLevel;
    private UILabel m_PlayerId;
    private UISprite m_HeadIcon;
    private UISprite m_HeadPeiShi;
    private GameObject m_AddFriendBtn;
    private GameObject m_DelFriendBtn;
    private GameObject m_AddScreenBtn;
    private GameObject m_CancelScreenBtn;
    private GameObject m_InviteTeamBtn;
    private GameObject m_RequestJoinTeamBtn;
    private GameObject m_TalkBtn;
    private GameObject m_NoTalkBtn;
    private GameObject m_FlowerBtn;
    private GameObject m_BG;
    UILabel m_GuildName;
    UISprite m_DianFengLvlBg;

    /// <summary>
    /// The player currently shown. Both info handlers overwrite all four fields, and until one of
    /// those events arrives they keep their defaults of null or 0, which is what Awake's call to
    /// Start sees.
    /// </summary>
    private string n_PlayerName;
    private int n_PlayerLevel;
    private int n_PlayerId;
    private long n_PlayerGuid;

    /// <summary>
    /// Set only by the PlayerIsOutLine event. While true, the info and team-invite buttons show tip
    /// 2716 instead of acting.
    /// </summary>
    private bool m_IsOutLine = false;

    /// <summary>
    /// Profession value of the shown player, taken from OtherPlayerData or FriendUnit.Menpai. It
    /// keys the Tab_OccupationBase lookup for the head icon and is passed to the friend add and
    /// remove requests.
    /// </summary>
    private int m_MenPai = 0;
    private string[] m_professionIcons;

    /// <summary>
    /// InitInspector must run first because every later step uses the widget fields it fills.
    /// Exactly one of the talk and no-talk buttons ends up active: no-talk when UI 158 is already
    /// open, talk otherwise.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        m_NoTalkBtn.SetActive(false);
        m_TalkBtn.SetActive(false);
        if (UIManager.GetUIByUIInfo(158) != null)
        {
            m_NoTalkBtn.SetActive(true);
        }
        else
        {
            m_TalkBtn.SetActive(true);
        }

        UpdateFlowerBtn();

        // These three handlers are the only way player data enters the panel. OnDestroy removes
        // them with matching type arguments.
        CEventManager.Instance.RegisterEvent<string, int, int, long,int>(EEventType.SetPlayerDetailInfo, SetUpdateInfo);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.PlayerIsOutLine, SetOutLine);
        CEventManager.Instance.RegisterEvent<FriendUnit>(EEventType.SetPlayerDetailOutLineInfo, SetOutLineInfo);
        // Start is called directly, so the button state is built from n_PlayerGuid before
        // SetUpdateInfo has stored a player; both info handlers call it again once one is stored.
        Start();
    }

    /// <summary>
    /// Builds button state from n_PlayerGuid. Each pair is switched only when it is in the opposite
    /// one-on, one-off state, so a pair with both buttons on or both off is left as it is. The
    /// invite button shows when the local player is in a team or the shown player's TeamId is below
    /// zero, and request-join shows otherwise. When MainPlayer is null, isInTeam stays false and
    /// request-join shows.
    /// </summary>
    private void Start()
    {
        if (GameManager.gameManager.FriendManager.IsFriendByGroup(n_PlayerGuid))
        {
            if (m_AddFriendBtn.activeSelf && !m_DelFriendBtn.activeSelf)
            {
                m_AddFriendBtn.SetActive(false);
                m_DelFriendBtn.SetActive(true);
            }
        }
        else
        {
            if (!m_AddFriendBtn.activeSelf && m_DelFriendBtn.activeSelf)
            {
                m_AddFriendBtn.SetActive(true);
                m_DelFriendBtn.SetActive(false);
            }
        }

        if (GameManager.gameManager.FriendManager.IsBlackNameByGroup(n_PlayerGuid))
        {
            if (m_AddScreenBtn.activeSelf && !m_CancelScreenBtn.activeSelf)
            {
                m_AddScreenBtn.SetActive(false);
                m_CancelScreenBtn.SetActive(true);
            }
        }
        else
        {
            if (!m_AddScreenBtn.activeSelf && m_CancelScreenBtn.activeSelf)
            {
                m_AddScreenBtn.SetActive(true);
                m_CancelScreenBtn.SetActive(false);
            }
        }

        bool isInTeam = false;
        if (vMainPlayer != null)
        {
            // Example: with the local player not in a team and the shown player at TeamId 5, the
            // result is false, so only request-join is visible. At TeamId -1 the result is true
            // and only invite is visible.
            isInTeam = vMainPlayer.IsInTeam() || otherPlayerData.TeamId < 0;
        }

        m_RequestJoinTeamBtn.SetActive(!isInTeam);
        m_InviteTeamBtn.SetActive(isInTeam);
    }

    /// <summary>
    /// Also called from Dispose. It undoes the three subscriptions made in Awake.
    /// </summary>
    private void OnDestroy()
    {
        CEventManager.Instance.UnRegisterEvent<string, int, int, long,int>(EEventType.SetPlayerDetailInfo, SetUpdateInfo);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.PlayerIsOutLine, SetOutLine);
        CEventManager.Instance.UnRegisterEvent<FriendUnit>(EEventType.SetPlayerDetailOutLineInfo, SetOutLineInfo);
    }

    /// <summary>
    /// Bit 186 of PlayerDataPool.FunctionOpen decides whether the flower button is shown. The
    /// background sprite and its BoxCollider are resized together, to 268 by 275 without the button
    /// and 268 by 329 with it, so the clickable area matches the visible frame.
    /// </summary>
    private void UpdateFlowerBtn()
    {
        if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 186))
        {
            m_FlowerBtn.SetActive(false);
            m_BG.GetComponent<BoxCollider>().size = new Vector3(268f, 275f, 0f);
            m_BG.GetComponent<UISprite>().width = 268;
            m_BG.GetComponent<UISprite>().height = 275;
        }
        else
        {
            m_FlowerBtn.SetActive(true);
            m_BG.GetComponent<BoxCollider>().size = new Vector3(268f, 329f, 0f);
            m_BG.GetComponent<UISprite>().width = 268;
            m_BG.GetComponent<UISprite>().height = 329;
        }
    }

    /// <summary>
    /// Relies on m_lstGameObj holding at least seventeen entries and m_lstUIButton at least four,
    /// in the order assigned here. The four buttons open guild invite, gift, player info and close,
    /// in that order. Eight of the game objects have their UIButton onClick hooked here, and
    /// Dispose clears them again.
    /// </summary>
    private void InitInspector()
    {
        m_professionIcons = new string[4] { "Create-role_icon_occupation_10_on", "Create-role_icon_occupation_20_on", "Create-role_icon_occupation_30_on", "Create-role_icon_occupation_40_on"};
        
        AttributeList attList = rootTransform.GetComponent<AttributeList>();
        var labelList = attList.m_lstGameObj;
        m_PlayerName = labelList[0].GetComponent<UILabel>();
        m_PlayerLevel = labelList[1].GetComponent<UILabel>();
        m_PlayerId = labelList[2].GetComponent<UILabel>();
        m_HeadIcon = labelList[3].GetComponent<UISprite>();
        m_HeadPeiShi = labelList[4].GetComponent<UISprite>();
        m_AddFriendBtn = labelList[5];
        m_DelFriendBtn = labelList[6];
        m_AddScreenBtn = labelList[7];
        m_CancelScreenBtn = labelList[8];
        m_InviteTeamBtn = labelList[9];
        m_RequestJoinTeamBtn = labelList[10];
        m_TalkBtn = labelList[11];
        m_NoTalkBtn = labelList[12];
        m_FlowerBtn = labelList[13];
        m_BG = labelList[14];
        m_GuildName = labelList[15].GetComponent<UILabel>();
        m_DianFengLvlBg = labelList[16].GetComponent<UISprite>();
        var buttons = attList.m_lstUIButton;
        m_AddFriendBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickAddFriend));
        m_DelFriendBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickDelFriend));
        m_AddScreenBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickScreenPlayer));
        m_CancelScreenBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickCancelScreen));
        m_InviteTeamBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickInviteJoin));
        m_RequestJoinTeamBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickRequestJoin));
        m_TalkBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClickSendMessage));
        m_FlowerBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickSendFlowerBtn));
        buttons[0].onClick.Add(new EventDelegate(BtnOnClickInviteJoinToGuild));
        buttons[1].onClick.Add(new EventDelegate(BtnOnClickSendGift));
        buttons[2].onClick.Add(new EventDelegate(BtnOnClickCheckOtherPlayerInfo));
        buttons[3].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    /// <summary>
    /// Fills the panel for an online player.
    /// </summary>
    void SetUpdateInfo(string vName, int vLevel, int vId, long vGuid,int nChangeJobLevel)
    {
        // Guild name, profession and head accessory are read from OtherPlayerData rather than from
        // the arguments, so they show whatever that object holds when the event fires.
        n_PlayerName = vName;
        n_PlayerLevel = vLevel;
        n_PlayerId = vId;

        // 查看玩家时Name和Level显示问题
        m_PlayerName.text = vName;
        // Levels above 370 are shown relative to it with the DianFengLvl_00 background. For
        // example, level 375 shows "5", while level 370 shows "370" with DianFengLvl_01.
        int baseLevel = 370;
        if (vLevel > baseLevel)
        {
            m_PlayerLevel.text = (vLevel - baseLevel).ToString();
            m_DianFengLvlBg.spriteName = "DianFengLvl_00";
        }
        else
        {
            m_PlayerLevel.text = vLevel.ToString();
            m_DianFengLvlBg.spriteName = "DianFengLvl_01";
        }
        // The guid is shown in hexadecimal without a prefix, so 255 becomes "FF". The offline
        // handler adds "ID : " in front.
        m_PlayerId.text = String.Format("{0:X}", vGuid);
        // n_PlayerGuid must be stored before Start runs, because Start looks up friend and block
        // state by that guid.
        n_PlayerGuid = vGuid;
        Start();
        // A null or empty guild name falls back to dictionary string 1662218.
        if (String.IsNullOrEmpty(GameManager.gameManager.OtherPlayerData.GuildName))
        {
            m_GuildName.text = StrDictionary.GetSimpleString(1662218);
        }
        else
        {
            m_GuildName.text = GameManager.gameManager.OtherPlayerData.GuildName;
        }
        m_MenPai = GameManager.gameManager.OtherPlayerData.MenPai;

        // Three table lookups lead from profession to role base to character model. A missing row
        // or an id of -1 at either of the first two steps leaves the previous head icon in place.
        Shark.Tab_OccupationBase toccupation = Shark.DataInstance<Shark.Tab_OccupationBase>.Instance.GetDataById(m_MenPai);
        if (toccupation != null && toccupation.RoleBaseId != -1)
        {
            Shark.Tab_RoleBaseAttr tbaseattr = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(toccupation.RoleBaseId);

            if (tbaseattr != null && tbaseattr.CharModelID != -1)
            {
                Shark.Tab_CharModel tmodel = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(tbaseattr.CharModelID);

                m_HeadIcon.spriteName = tmodel.HeadPic;    
            }
        }

        // Only the online handler sets the head accessory. It uses HeadPeiShiId from
        // OtherPlayerData and is skipped when the sprite is missing.
        if (m_HeadPeiShi != null)
        {
            PeiShiDatacs.SetPeiShi_Head(m_HeadPeiShi, GameManager.gameManager.OtherPlayerData.HeadPeiShiId);
        }
    }

    /// <summary>
    /// Offline counterpart of SetUpdateInfo. All values come from the FriendUnit, the level and
    /// head icon follow the same 370 split and table chain, and the head accessory sprite is not
    /// touched.
    /// </summary>
    void SetOutLineInfo(FriendUnit vData)
    {

        n_PlayerName = vData.Name;
        n_PlayerLevel = vData.Level;
        n_PlayerId = vData.ObjId;

        m_PlayerName.text = n_PlayerName;
        int baseLevel = 370;
        if (n_PlayerLevel > baseLevel)
        {
            m_PlayerLevel.text = (n_PlayerLevel - baseLevel).ToString();
            m_DianFengLvlBg.spriteName = "DianFengLvl_00";
        }
        else
        {
            m_PlayerLevel.text = n_PlayerLevel.ToString();
            m_DianFengLvlBg.spriteName = "DianFengLvl_01";
        }
        
        m_PlayerId.text = "ID : " + String.Format("{0:X}", vData.Guid);
        n_PlayerGuid = vData.Guid;
        // Start runs before m_MenPai is updated here, which does not matter because Start reads
        // only the guid and team state.
        Start();
        m_MenPai = vData.Menpai;
        if (String.IsNullOrEmpty(vData.GuildName))
        {
            m_GuildName.text = StrDictionary.GetSimpleString(1662218);
        }
        else
        {
            m_GuildName.text = vData.GuildName;
        }
        
        Shark.Tab_OccupationBase toccupation = Shark.DataInstance<Shark.Tab_OccupationBase>.Instance.GetDataById(m_MenPai);
        if (toccupation != null && toccupation.RoleBaseId != -1)
        {
            Shark.Tab_RoleBaseAttr tbaseattr = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(toccupation.RoleBaseId);

            if (tbaseattr != null && tbaseattr.CharModelID != -1)
            {
                Shark.Tab_CharModel tmodel = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(tbaseattr.CharModelID);

                m_HeadIcon.spriteName = tmodel.HeadPic;
            }
        }
    }

    public void SetOutLine(bool flag)
    {
        m_IsOutLine = flag;
    }
    #region 基本操作
    /// <summary>
    /// For a blocked player this plays a sound, shows tip 2726 and returns before UI 67 is closed.
    /// Otherwise UI 68 opens for an online player or tip 2716 shows for an offline one, and UI 67
    /// closes in both cases.
    /// </summary>
    public void BtnOnClickCheckOtherPlayerInfo()
    {
        if (GameManager.gameManager.FriendManager.IsBlackList(n_PlayerGuid))
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            MessageTipManager.ShowTips(2726);
            return;
        }
        else
        {
            if (!m_IsOutLine)
            {
                UIManager.ShowUI(68);
            }
            else
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
                MessageTipManager.ShowTips(2716);
            }
        }
        UIManager.CloseUI(67);
    }

    /// <summary>
    /// Checks run in order: IsInOtherWorld, then CanClick (showing tip 1662219 when it fails), then
    /// whether UI 158 is open. Any failed check returns without sending or closing, and only a full
    /// pass sends the chat request for n_PlayerGuid and closes UI 67.
    /// </summary>
    public void BtnOnClickSendMessage()
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true))
        {
            return;
        }
        if (!CanClick())
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662219));
            return;
        }

        if (UIManager.GetUIByUIInfo(158) != null)
        {
            return;
        }
        GameManager.gameManager.FriendManager.SendMessage(n_PlayerGuid);
        UIManager.CloseUI(67);
    }

    /// <summary>
    /// For a guid not yet in the recent list, UI 158 opens, the guid is added as recent, and the
    /// callback only clears unread messages, so no gift event is fired. For a recent guid the gift
    /// is sent through StartSendGift, after opening UI 158 if it is closed or at once if it is
    /// open. UI 67 closes on every path except the blocked one.
    /// </summary>
    public void BtnOnClickSendGift()
    {
        if (GameManager.gameManager.FriendManager.IsBlackList(n_PlayerGuid))
        {
            MessageTipManager.ShowTips(2726);
            return;
        }
        else
        {
            if (!GameManager.gameManager.FriendManager.IsRecent(n_PlayerGuid))
            {
                UIManager.ShowUI(158, OpenFirendUI_SendGift2);
                GameManager.gameManager.FriendManager.AddRecent(n_PlayerGuid, true);
            }
            else
            {
                if (UIManager.GetUIByUIInfo(158) == null)
                {
                    UIManager.ShowUI(158, OpenFirendUI_SendGift);
                }
                else
                {
                    CEventManager.Instance.FireEvent(EEventType.FriendMessageClearUnreadMessage);
                    StartCoroutineManager.inst.StartCoroutine(StartSendGift());
                }
            }                
        }
        UIManager.CloseUI(67);
    }

    void OpenFirendUI_SendGift2(bool bSync, object[] vParam)
    {
        StartCoroutineManager.inst.StartCoroutine(StartSendGift2());
    }

    /// <summary>
    /// Waits 0.05 seconds before clearing unread messages. It is started through
    /// StartCoroutineManager.inst rather than by this component.
    /// </summary>
    System.Collections.IEnumerator StartSendGift2()
    {
        yield return new WaitForSeconds(0.05f);
        CEventManager.Instance.FireEvent(EEventType.FriendMessageClearUnreadMessage);
    }

    void OpenFirendUI_SendGift(bool bSync, object[] vParam)
    {
        CEventManager.Instance.FireEvent(EEventType.FriendMessageClearUnreadMessage);
        StartCoroutineManager.inst.StartCoroutine(StartSendGift());
    }

    /// <summary>
    /// After the same 0.05-second wait it runs DelayedCallSendGift, which reads n_PlayerGuid at
    /// that moment rather than when the button was pressed.
    /// </summary>
    System.Collections.IEnumerator StartSendGift()
    {
        yield return new WaitForSeconds(0.05f);
        DelayedCallSendGift();
    }

    /// <summary>
    /// Clears unread messages, deselects every friend entry, and then fires FriendSendGift with
    /// n_PlayerGuid, in that order.
    /// </summary>
    void DelayedCallSendGift()
    {
        CEventManager.Instance.FireEvent(EEventType.FriendMessageClearUnreadMessage);
        GameManager.gameManager.FriendManager.SetAllSelectFalse();
        CEventManager.Instance.FireEvent(EEventType.FriendSendGift, n_PlayerGuid);
    }


    /// <summary>
    /// Unlike the other friend actions, the invite uses otherPlayerData's guid and name rather than
    /// the n_ fields. An online player who already has a team (TeamId 0 or more) gets tip 1008
    /// instead of an invite. A blocked player returns early after its own sound, and every other
    /// path plays sound 22003 at the end without closing UI 67.
    /// </summary>
    public void BtnOnClickInviteJoin()
    {
        if (GameManager.gameManager.FriendManager.IsBlackList(n_PlayerGuid))
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            MessageTipManager.ShowTips(2726);
            return;
        }
        else
        {
            if (!m_IsOutLine)
            {
                if (otherPlayerData.TeamId >= 0)
                {
                    MessageTipManager.ShowTips(1008);
                }
                else
                {
                    TeamManager.RequestInvitePlayer(otherPlayerData.Guid, otherPlayerData.Name);
                    MessageTipManager.ShowTips(1046);
                }
            }
            else
            {
                MessageTipManager.ShowTips(2716);
            }
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// The sound plays before any check, so a refused invite still clicks. The request carries the
    /// local player's GuildId and the shown player's guid from otherPlayerData.
    /// </summary>
    public void BtnOnClickInviteJoinToGuild()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true))
        {
            return;
        }
        if (!CanInvitePlayerToGuild())
        {
            return;
        }
        GC_DispatchEventList.CG_InvitePlayerGuild tguild = new GC_DispatchEventList.CG_InvitePlayerGuild();
        tguild.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
        tguild.PlayerId = otherPlayerData.Guid;
        Shark.NetworkSystem.Instance.SendMessage(tguild);
    }

    /// <summary>
    /// Fails with tip 520004 when the local GuildId is below zero, then with tip 520005 when
    /// GuildFuncOpen rejects the shown player.
    /// </summary>
    bool CanInvitePlayerToGuild()
    {
        bool flag = false;
        if (GameManager.gameManager.PlayerDataPool.GuildId < 0)
        {
            MessageTipManager.ShowTips(520004);
            return flag;
        }
        if (!GuildFuncOpen())
        {
            MessageTipManager.ShowTips(520005);
            return flag;
        }
        return true;
    }

    /// <summary>
    /// Tests the guild unlock against the shown player, not the local one. Normal compares Level
    /// and MiniLevel compares SmallLevel with UnlockParam, so UnlockParam 20 and Level 25 gives
    /// true. A missing table row logs an error and returns true, and any other unlock type returns
    /// false.
    /// </summary>
    bool GuildFuncOpen()
    {
        bool flag = false;
        Shark.Tab_FunctionBase tfunction = Shark.DataInstance<Shark.Tab_FunctionBase>.Instance.GetDataById((int)FunctionOpen.FUNCTION_TYPE.FUNCTION_TYPE_GUILD);
        if (tfunction == null)
        {
            UnityEngine.Debug.LogError("Can Not Get FunctionBase Table");
            return true;
        }
        switch (tfunction.UnlockType)
        {
            case (int)Shark.FunctionLevelType.Normal:
                if (otherPlayerData.Level >= tfunction.UnlockParam)
                {
                    return true;
                }
                break;
            case (int)Shark.FunctionLevelType.MiniLevel:
                if (otherPlayerData.SmallLevel >= tfunction.UnlockParam)
                {
                    return true;
                }
                break;
        }
        return flag;
    }

    /// <summary>
    /// Acts only when the shown player has a team (TeamId 0 or more). Three or more members gives
    /// tip 1003. A local player already in a team gets an OK/Cancel box whose OK calls
    /// RequestJoinTeamByGuid with the guid, and otherwise the join request goes out at once. UI 67
    /// closes and the sound plays on every path.
    /// </summary>
    public void BtnOnClickRequestJoin()
    {
        if (otherPlayerData.TeamId >= 0)
        {
            if (otherPlayerData.TeamMemberCount >= 3)
            {
                MessageTipManager.ShowTips(1003);
            }
            else if (vMainPlayer.IsInTeam())
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1052}"), null, TeamManager.RequestJoinTeamByGuid, null, otherPlayerData.Guid);
            }
            else
            {
                TeamManager.RequestJoinTeam(otherPlayerData.Guid);
            }
        }
        UIManager.CloseUI(67);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// Uses the same check order as BtnOnClickSendMessage, plus a block check. On success the
    /// request uses the n_ fields and m_MenPai, and the add and remove buttons are swapped locally
    /// before UI 67 closes.
    /// </summary>
    public void BtnOnClickAddFriend()
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true))
        {
            return;
        }
        if (!CanClick())
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662219));
            return;
        }
        if (GameManager.gameManager.FriendManager.IsBlackList(n_PlayerGuid))
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            MessageTipManager.ShowTips(2726);
            return;
        }
        
        GameManager.gameManager.FriendManager.PreAddOrDelFriend(n_PlayerName, m_MenPai, n_PlayerLevel, n_PlayerGuid, true);
        m_AddFriendBtn.SetActive(false);
        m_DelFriendBtn.SetActive(true);
        UIManager.CloseUI(67);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// Unlike adding, removal runs no checks and leaves the buttons as they are before closing UI
    /// 67.
    /// </summary>
    public void BtnOnClickDelFriend()
    {
        GameManager.gameManager.FriendManager.PreAddOrDelFriend(n_PlayerName, m_MenPai, n_PlayerLevel, n_PlayerGuid, false);
        UIManager.CloseUI(67);
    }

    /// <summary>
    /// The block happens only if the OK/Cancel box is confirmed. The box text formats dictionary
    /// entry 2714 with n_PlayerName, and UI 67 closes right away.
    /// </summary>
    public void BtnOnClickScreenPlayer()
    {
        string addBlackTips = StrDictionary.GetSimpleString(1662221);
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{2714}", n_PlayerName), addBlackTips, ConfigScreenPlayer);
        UIManager.CloseUI(67);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }
    /// <summary>
    /// Passes the cached chat entry's level, VIP, name and contents when
    /// PlayerDataPool.CacheChatInfo is set, or zeros and nulls otherwise. It then clears the cache
    /// so a later block does not reuse it.
    /// </summary>
    void ConfigScreenPlayer()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (GameManager.gameManager.PlayerDataPool.CacheChatInfo != null)
        {
            GameManager.gameManager.FriendManager.AddBlackName(n_PlayerGuid, GameManager.gameManager.PlayerDataPool.CacheChatInfo.Level, GameManager.gameManager.PlayerDataPool.CacheChatInfo.Vip, GameManager.gameManager.PlayerDataPool.CacheChatInfo.Name, GameManager.gameManager.PlayerDataPool.CacheChatInfo.Contents);
        }
        else
        {
            GameManager.gameManager.FriendManager.AddBlackName(n_PlayerGuid, 0, 0, null, null);
        }
        GameManager.gameManager.PlayerDataPool.CacheChatInfo = null;

    }

    /// <summary>
    /// Removes the guid under the InBlackName friend type and swaps the block buttons back locally.
    /// </summary>
    public void BtnOnClickCancelScreen()
    {
        GameManager.gameManager.FriendManager.DelFriend((int)FriendType.InBlackName, n_PlayerGuid);
        m_AddScreenBtn.SetActive(true);
        m_CancelScreenBtn.SetActive(false);
        UIManager.CloseUI(67);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// Fires OnShowPlayerInfo with null after closing UI 67.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(67);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        CEventManager.Instance.FireEvent<GameObject>(EEventType.OnShowPlayerInfo, null);
    }
    #endregion
    /// <summary>
    /// Places the panel beside ChatUrlPosition, using the size of the root's first child sprite.
    /// With width 268, the right side moves x by 268/2 + 30 = 164, and the left side moves it 268/2
    /// - 30 = 104 to the left.
    /// </summary>
    public void UpdatePosition(bool nIsRight)
    {

        // 记录的位置为聊天面板中的Icon位置 因此聊天框的位置可以当成图标位置进行扣面

        Vector3 position = GameManager.gameManager.PlayerDataPool.ChatUrlPosition;

        float LogW = this.rootTransform.GetChild(0).GetComponent<UISprite>().width;
        float LogH = this.rootTransform.GetChild(0).GetComponent<UISprite>().height;


        if (nIsRight)
        {
            //  小与要留给图片一部分间隙  
            float space = 30;
            position.x += LogW / 2 + space;
        }
        else
        {
            float space = 30;

            position.x -= LogW / 2 - space;

        }
       // 判断是否超出屏幕
       UIRoot root = UIRoot.list[0];

       if (root == null)
       {
           Debug.LogError("UIRoot is null !");
       }

       // Clamps the bottom edge. With manualHeight 720 (half 360), LogH 275 and y -300, -300 + 360
       // = 60 is under 275, so y becomes 275 - 360 = -85.
       float mManualHeight = root.manualHeight / 2;  //获取屏幕的高度 之后的address坐标
       // 向上
           if(position.y+mManualHeight < LogH)
           {
               position.y = LogH - mManualHeight;
           }    
       
        float mManualWidth = root.manualWidth / 2;

        // Only right-side placement is clamped horizontally. With manualWidth 1280 (half 640),
        // LogW 268 and x 600, 600 + 134 = 734 exceeds 640, so x becomes 506.
        if (nIsRight && (position.x + LogW / 2 > mManualWidth))
        {
            position.x = mManualWidth - LogW / 2;
            
        }

        this.rootTransform.localPosition = position;
    }

    #region 送花

    /// <summary>
    /// UI 399 opens with the name and object id as parameters. Its callback, InitFlower, then sends
    /// the name, the guid and a fixed value through InitFlower_Ref.
    /// </summary>
    public void OnClickSendFlowerBtn()
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true))
        {
            return;
        }
        UIManager.ShowUI(399, InitFlower, new object[] { n_PlayerName, n_PlayerId });
        UIManager.CloseUI(67);
    }

    void InitFlower(bool a, object[] vparm)
    {
        CEventManager.Instance.FireEvent(EEventType.InitFlower_Ref, n_PlayerName, n_PlayerGuid, 103050001);
    }

    /// <summary>
    ///     是否可以密聊，加好友
    /// </summary>
    /// <returns></returns>
    private bool CanClick()
    {
        // Either condition is enough: level 100 or more, or VIP level 4 or more. Level 99 with VIP
        // 3 fails.
        return GameManager.gameManager.PlayerDataPool.AttrData.Level >= 100 || GameManager.gameManager.PlayerDataPool.VipLvl >= 4;
    }

    #endregion 送花


    /// <summary>
    /// Calls OnDestroy to drop the event subscriptions, clears the onClick lists hooked in
    /// InitInspector, and removes handlers from every entry of m_lstUIButton. It then nulls each
    /// widget field, while the n_ fields and m_MenPai are kept.
    /// </summary>
    public override void Dispose()
    {
        OnDestroy();
        var attList = rootTransform.GetComponent<AttributeList>();
        var buttons = attList.m_lstUIButton;

        m_AddFriendBtn.GetComponent<UIButton>().onClick.Clear();
        m_DelFriendBtn.GetComponent<UIButton>().onClick.Clear();
        m_AddScreenBtn.GetComponent<UIButton>().onClick.Clear();
        m_CancelScreenBtn.GetComponent<UIButton>().onClick.Clear();
        m_InviteTeamBtn.GetComponent<UIButton>().onClick.Clear();
        m_RequestJoinTeamBtn.GetComponent<UIButton>().onClick.Clear();
        m_TalkBtn.GetComponent<UIButton>().onClick.Clear();
        m_FlowerBtn.GetComponent<UIButton>().onClick.Clear();
        for (int i = 0; i < buttons.Count; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(buttons[i]);
        }
        m_PlayerName = null;
        m_PlayerLevel = null;
        m_PlayerId = null;
        m_HeadIcon = null;
        m_HeadPeiShi = null;
        m_AddFriendBtn = null;
        m_DelFriendBtn = null;
        m_AddScreenBtn = null;
        m_CancelScreenBtn = null;
        m_InviteTeamBtn = null;
        m_RequestJoinTeamBtn = null;
        m_TalkBtn = null;
        m_NoTalkBtn = null;
        m_FlowerBtn = null;
        m_BG = null;
        m_GuildName = null;
        m_DianFengLvlBg = null;
    }
}
