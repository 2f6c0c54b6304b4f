/*
 * Drives the team prompt that asks each member to agree to enter a copy scene, with a countdown
 * that agrees on the player's behalf when it runs out. OnOpenUI fires an event carrying the copy
 * scene id, and InitPanel handles it to fill the labels, member slots and rates and to restart the
 * timer. Update ticks the countdown each frame, and team and scene events refresh slots or close
 * the panel. The shared AutoRefuseGotoCopyScene flag is set on Awake and cleared on every path
 * that closes with consent, so OnDisable sends a refusal only when the panel goes away any other
 * way.
 */
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;

class GoToCopySceneUILogic : ComponentBase
{
    public UILabel Target;
    public UILabel Limit;
    public Transform[] MemberList;
    public UILabel Desc;
    public UIProgressBar CoolDownSprite;
    public UILabel CoolDownLabel;
    public UIButton AgreeBtn;
    public UIButton RefuseBtn;
    public UILabel ExpAddRate;
    public UILabel MonsterHpRate;

    private float Duration = 30f;
    private bool bUpdate = true;
    private float StartTime;
    private int LastSecond;

    private string DianFengLvl = "DianFengLvl_00";
    private string NormalLvl = "DianFengLvl_01";

    TeamManager TeamManager { get { return GameManager.gameManager.TeamManager; } }
    Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    public override void Awake()
    {
        // Widgets are bound by position in the AttributeList, so entries 0 to 11 and the two
        // buttons must stay in this order; moving one in the prefab binds the wrong component.
        AttributeList mAttrList = this.rootObj.GetComponent<AttributeList>();
        Target = mAttrList.m_lstGameObj[0].GetComponent<UILabel>();
        Limit = mAttrList.m_lstGameObj[1].GetComponent<UILabel>();
        MemberList = new Transform[3];
        MemberList[0] = mAttrList.m_lstGameObj[2].transform;
        MemberList[1] = mAttrList.m_lstGameObj[3].transform;
        MemberList[2] = mAttrList.m_lstGameObj[4].transform;
        Desc = mAttrList.m_lstGameObj[5].GetComponent<UILabel>();
        CoolDownSprite = mAttrList.m_lstGameObj[6].GetComponent<UIProgressBar>();
        CoolDownLabel = mAttrList.m_lstGameObj[7].GetComponent<UILabel>();
        AgreeBtn = mAttrList.m_lstGameObj[8].GetComponent<UIButton>();
        RefuseBtn = mAttrList.m_lstGameObj[9].GetComponent<UIButton>();
        ExpAddRate = mAttrList.m_lstGameObj[10].GetComponent<UILabel>();
        MonsterHpRate = mAttrList.m_lstGameObj[11].GetComponent<UILabel>();

        EventDelegate.Add(mAttrList.m_lstUIButton[0].onClick, OnAgreeBtnClick);
        EventDelegate.Add(mAttrList.m_lstUIButton[1].onClick, OnRefuseBtnClick);

        Duration = 30f;
        StartTime = 0f;
        LastSecond = 0;
        bUpdate = true;

        DianFengLvl = "DianFengLvl_00";
        NormalLvl = "DianFengLvl_01";

        // Armed here so a later OnDisable refuses on the player's behalf; only the timeout and
        // all-accepted paths clear it.
        TeamManager.AutoRefuseGotoCopyScene = true;

        // Called by hand so the event handlers are registered and the team check runs as soon as
        // the panel is built.
        OnEnable();
        Start();
    }

    public override void Dispose()
    {
        // Runs OnDisable first so the handlers are removed and any pending refusal is sent while
        // TeamManager can still be reached.
        OnDisable();
        Target = null;
        Limit = null;
        if (MemberList != null)
        {
            MemberList[0] = null;
            MemberList[1] = null;
            MemberList[2] = null;
        }
        MemberList = null;
        Desc = null;
        CoolDownSprite = null;
        CoolDownLabel = null;
        AgreeBtn = null;
        RefuseBtn = null;
        ExpAddRate = null;
        MonsterHpRate = null;
        DianFengLvl = null;
        NormalLvl = null;
    }

    void Start()
    {
        OnTeamChange();
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_OnAskGoToCopyScene, InitPanel);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_UpdateMemberInfo, UpdateMemberInfo);
        CEventManager.Instance.RegisterEvent(EEventType.ET_OnChangeScene, OnChangeScene);
        CEventManager.Instance.RegisterEvent(EEventType.ET_OnTeamInfoChange, OnTeamChange);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_OnAskGoToCopyScene, InitPanel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_UpdateMemberInfo, UpdateMemberInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnChangeScene, OnChangeScene);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnTeamInfoChange, OnTeamChange);

        if (TeamManager.AutoRefuseGotoCopyScene)
        {
            TeamManager.ReturnGoToCopyScene(false);
        }
    }

    public override void Update()
    {
        UpdateCoolDown();
    }

    public void OnAgreeBtnClick()
    {
        // The leader takes no agree action, so a countdown timeout for the leader only closes the
        // panel.
        if (vMainPlayer.IsTeamLeader())
        {
            return;
        }

        TeamManager.ReturnGoToCopyScene(true);
        // Both buttons are locked after agreeing, so the answer cannot be changed to a refusal
        // from this panel.
        AgreeBtn.isEnabled = false;
        RefuseBtn.isEnabled = false;
    }

    public void OnRefuseBtnClick()
    {
        TeamManager.ReturnGoToCopyScene(false);
        UIManager.CloseUI(220);
    }

    void InitPanel(int nCopySceneId)
    {
        Tab_CopySceneLimit copySceneInfo = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(nCopySceneId);

        if (copySceneInfo != null)
        {
            UIManager.SetLabel(Target, copySceneInfo.Name);
            // Builds a range label of the form "(min unit - max unit)", using the same dictionary
            // suffix after each level.
            UIManager.SetLabel(Limit, "(" + ixlavo.hotfix.Utils.GetLvlString(copySceneInfo.MinLvl, true) +
                StrDictionary.GetClientDictionaryString("#{1669144}")
                + " - " + ixlavo.hotfix.Utils.GetLvlString(copySceneInfo.MaxLvl,true) + StrDictionary.GetClientDictionaryString("#{1669144}") + ")");
        }

        for (int i = 0; i < 3; ++i)
            UpdateMemberInfo(i);

        StartTime = Time.time;
        // Starting one above Duration makes the following UpdateCoolDown write the label straight
        // away: with Duration 30, LastSecond 31 and the first computed second is 30.
        LastSecond = (int)Duration + 1;
        bUpdate = true;
        UpdateCoolDown();

        if (vMainPlayer.IsTeamLeader())
        {
            AgreeBtn.isEnabled = false;
        }

        // Each member past the first adds 15 percent, so a team of three shows 30%.
        UIManager.SetLabel(ExpAddRate, ((TeamManager.MemberCount - 1) * 15) + "%");

        Tab_TeamPlatform teamPlatformData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TeamManager.AutoMatchTargetId);
        MonsterHpRate.gameObject.SetActive(teamPlatformData != null && teamPlatformData.IsShowAddHp);
        if (teamPlatformData != null && teamPlatformData.IsShowAddHp)
        {
            // The bonus grows with team size: one member shows 100%, two show 160%, three or more
            // show 220%.
            int addHpRate = 100;
            if (TeamManager.MemberCount > 2)
                addHpRate = 220;
            else if (TeamManager.MemberCount > 1)
                addHpRate = 160;
            UIManager.SetLabel(MonsterHpRate, addHpRate + "%");
        }
        
    }

    void UpdateMemberInfo(int nIndex)
    {
        // A missing member leaves the slot exactly as it was drawn before, since nothing is
        // cleared.
        TeamMemberUnit memberUnit = TeamManager.GetMemberByIndex(nIndex);
        if (memberUnit == null)
            return;

        if (nIndex < 0 || nIndex >= MemberList.Length)
        {
            return;
        }

        string headIcon = null;
        //获取门派信息
        Tab_OccupationBase occConfig = DataInstance<Tab_OccupationBase>.Instance.GetDataById(memberUnit.MenPai);
        // The head icon is found through the chain occupation, role base, character model; any
        // missing link or -1 id leaves it null.
        if (occConfig != null && occConfig.RoleBaseId != -1)
        {
            Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occConfig.RoleBaseId);
            if (roleBase != null && roleBase.CharModelID != -1)
            {
                Tab_CharModel model = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBase.CharModelID);
                if (model != null)
                {
                    headIcon = model.HeadPic;
                }
            }
        }

        // 玩家不在线Guid是-1（退出队伍和没有队友）
        bool bOnline = memberUnit.CharGuid > 0;

        //玩家头像
        Transform parent = MemberList[nIndex];
        Transform tf = parent.Find("HeadBg");
        if (tf != null)
        {
            Transform tfHeadIcon = tf.Find("HeadIcon");
            if (tfHeadIcon != null)
            {
                UIManager.SetSprite(tfHeadIcon.GetComponent<UISprite>(), headIcon);
            }           
        }

        //同意发光
        tf = parent.Find("Agree");
        if (tf != null)
        {
            UIManager.SetSprite(tf.GetComponent<UISprite>(), headIcon);
            // The leader's slot shows the agreed glow without accepting, as long as the leader is
            // online.
            tf.gameObject.SetActive(bOnline && (memberUnit.AcceptGoToCopyScene || memberUnit.CharGuid == TeamManager.GuidTeamLeader));
        }

        //未同意发光
        tf = parent.Find("UnAgree");
        if (tf != null)
        {
            UISprite spUnAgree = tf.GetComponent<UISprite>();
            spUnAgree.enabled = bOnline;
            // The grey variant is named by adding the "hui" suffix to the head icon name.
            UIManager.SetSprite(spUnAgree, headIcon + "hui");
            tf.gameObject.SetActive(!bOnline || !memberUnit.AcceptGoToCopyScene);
        }

        //渡劫标志
        tf = parent.Find("Realm");
        if (tf != null)
        {
            UIManager.SetSprite(tf.GetComponent<UISprite>(), UITool.GetJingJieSprite(memberUnit.Realm));
            tf.gameObject.SetActive(bOnline);
        }

        //玩家昵称
        tf = parent.Find("Name");
        if (tf != null)
        {
            UIManager.SetLabel(tf.GetComponent<UILabel>(), memberUnit.Name);
            tf.gameObject.SetActive(bOnline);
        }

        //等级
        tf = parent.Find("Level");
        if (tf != null)
        {
            // Levels above 370 are shown less 370 with the DianFengLvl sprite; for example level
            // 385 shows 15, while 370 shows 370 with the NormalLvl sprite.
            bool isDianfenLvl = memberUnit.Level > 370;
            UIManager.SetLabel(tf.GetComponent<UILabel>(), (isDianfenLvl ? memberUnit.Level - 370 : memberUnit.Level).ToString());
            tf.gameObject.SetActive(bOnline);

            Transform sprite = tf.Find("Sprite");
            if (sprite != null)
            {
                UIManager.SetSprite(sprite.GetComponent<UISprite>(), isDianfenLvl ? DianFengLvl : NormalLvl);
            }

        }

        //"我"
        tf = parent.Find("Mine");
        if (tf != null)
        {
            // Marks the slot that belongs to the local player, whether or not that member is
            // online.
            tf.gameObject.SetActive(memberUnit.CharGuid == vMainPlayer.GUID);
        }

        //"队长"
        tf = parent.Find("Title");
        if (tf != null)
        {
            tf.gameObject.SetActive(bOnline);
        }
    }

    void OnTeamChange()
    {
        // Leaving the team takes the refuse path, which answers no and closes the panel.
        if (!vMainPlayer.IsInTeam())
        {
            OnRefuseBtnClick();
        }
    }

    void UpdateCoolDown()
    {
        // Turned off after the timeout so the close and auto-agree run only once.
        if (!bUpdate)
            return;

        // The extra second holds the full count for the first second: at 0.5 s elapsed it gives
        // min(30, 30.5) = 30, at 1.5 s it gives 29.5 which shows 29, and it reaches 0 about 31
        // seconds after the start.
        float nCurTime = Mathf.Max(0, Mathf.Min(Duration, Duration - (Time.time - StartTime) + 1.0f));
        float nRate = nCurTime / Duration;
        int nSecond = (int)nCurTime;

        CoolDownSprite.Set(nRate, true);
        // The label is only rewritten when the whole second drops, while the bar is updated every
        // frame.
        if (LastSecond > nSecond)
        {
            UIManager.SetLabel(CoolDownLabel, nSecond + StrDictionary.GetSimpleString(1662039));
            LastSecond = nSecond;
        }

        if (nSecond <= 0)
        {
            // A timeout counts as agreement, not refusal, for members other than the leader.
            OnAgreeBtnClick();
            bUpdate = false;

            // Cleared before closing so OnDisable does not also send a refusal after the automatic
            // agreement.
            TeamManager.AutoRefuseGotoCopyScene = false;
            UIManager.CloseUI(220);
        }
    }

    void OnChangeScene()
    {
        // Stays true unless a present member with a non-negative guid has not accepted; empty
        // slots and negative guids count as done.
        bool bAll = true;
        for (int i = 0; i < 3; ++i)
        {
            TeamMemberUnit member = TeamManager.GetMemberByIndex(i);
            // 玩家都在且都已选择
            if (member != null && member.CharGuid >= 0 && !member.AcceptGoToCopyScene)
            {
                bAll = false;
                break;
            }
        }

        if (bAll)
        {
            // Cleared because every present member has agreed, so closing must not send a refusal.
            TeamManager.AutoRefuseGotoCopyScene = false;
            UIManager.CloseUI(220);
        }
    }

    public static void OnOpenUI(bool bSucc, object[] param)
    {
        // param[0] must be the copy scene id boxed as an int; the cast throws on any other type.
        CEventManager.Instance.FireEvent<int>(EEventType.ET_OnAskGoToCopyScene, (int)param[0]);
    }
}
