/*
 * Drives the PvP contest panel: it shows activity info, the player's own standing, a sorted
 * leaderboard, a battle-report list, a countdown and the two reward claims, and it sends match,
 * cancel and reward requests. Awake binds the widget fields from the attribute lists and fills
 * static info from the data tables and the cached PvPContestData. It then subscribes to attach and
 * detach events so that the server events and the timer are only hooked while this panel is
 * attached. A GC_GetPvpRankData_Ret event feeds UpdatePanelByRequestMsg, which sets the countdown
 * and matching state and refills both lists. m_isCanCountDown keeps the timer and the report list
 * idle until that first response.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;
using Games.GlobeDefine;

public class PvPContestPanel : ComponentBase
{
    #region Inspector

    /// <summary>
    /// Every field in this region is reassigned by index in InitInspector during Awake, so any
    /// value set on the component is replaced.
    /// </summary>
    public GameObject m_EnableBtn;
    public GameObject m_DisableBtn;
    public GameObject m_battalInfoContainer;
    public GameObject m_FirstWinEffect;
    public GameObject m_FiveBattleEffect;
    public UIScrollView m_rankScrollView;
    public UIScrollView m_rewardTipsScrollView;

    public UICustomWrapContent m_rankWrapContent;
    public UICustomWrapContent m_rewardTipsWrapContent;

    public UIToggle m_toggleBtn;
    public UIItemCtrl m_firstItemCtrl;
    public UIItemCtrl m_fiveItemCtrl;
    public UIItemCtrl m_itemCtrl1;
    public UIItemCtrl m_itemCtrl2;
    public UIItemCtrl m_itemCtrl3;
    public UILabel m_myOrderLabel;
    public UILabel m_myRoleNameLabel;
    public UILabel m_mySuccRateLabel;
    public UILabel m_myScoreLabel;
    public UILabel m_leftTimeLabel;
    public UILabel m_successRateLabel;
    public UILabel m_scoreLabel;
    public UILabel m_comboSuccessLabel;
    public UILabel m_btnLabel;
    public UILabel m_isOnMatchingLabel;
    public UILabel m_tipsLabel;
    public UILabel m_TimeLabel;
    public UILabel m_CountLabel;
    public UILabel m_TypeLabel;
    public UILabel m_LevelLabel;
    public UILabel m_DescLabel;
    public UILabel m_SelfRank;
    public UILabel m_SelfName;
    public UILabel m_SelfScore;
    public UILabel m_SelfRate;

    public UISprite m_Reward1;
    public UISprite m_Reward2;
    public UISprite m_Reward3;
    public UISprite m_myRankIcon;

    #endregion

    private Tab_CommonItem m_firstComItem;
    private Tab_CommonItem m_fiveComItem;
    /// <summary>
    /// Inclusive-or-exclusive bounds of the random tip dictionary IDs are decided by
    /// RandomHelper.Range; InitAttr sets both values.
    /// </summary>
    private int RAND_STR_DICT_ID_STA;
    private int RAND_STR_DICT_ID_END;
    /// <summary>
    /// Created in Awake around the two wrap contents; their OnRenderEvent callbacks fill one row
    /// per visible index.
    /// </summary>
    private UIWrapContentHelper m_rankWrapContentHelper;
    private UIWrapContentHelper m_rewardTipsWrapContentHelper;
    //  竞技排行数据
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer> m_pvpTopPlayers;
    private PvPContestData m_pvpContestData;
    /// <summary>
    /// Remaining seconds from the last rank-data response; UpdateTime shows it, then decrements it
    /// by one per call.
    /// </summary>
    private int m_seconds;
    /// <summary>
    /// Only assigned in SetPrizeIcon; OnRenderRewardTipsWrapContent uses it to pick 1v1 or team
    /// wording.
    /// </summary>
    EPvpType m_pvpType;
    //  竞技中显示的战报
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak> m_allRewardTipsList;
    /// <summary>
    /// Either the same list object as m_allRewardTipsList or a filtered copy from GetOnlyMe,
    /// depending on the "only mine" toggle.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak> m_currentRewardTipsList;
    /// <summary>
    /// The first OnFilterValueChange call pushes the stored preference into the toggle instead of
    /// reading the toggle.
    /// </summary>
    private bool m_isOnStartSet = true;
    /// <summary>
    /// The left hide position is a far off-screen point, so the rank list stays invisible until
    /// FillLeftScrollView restores m_leftShowPosit.
    /// </summary>
    private Vector3 m_leftHidePosit;
    private Vector3 m_leftShowPosit;
    private Vector3 m_rightHidePosit;
    private Vector3 m_rightShowPosit;

    /// <summary>
    /// Orders leaderboard entries by ascending Rank; for example, ranks 3 and 1 give 3 - 1 = 2, so
    /// rank 1 sorts first.
    /// </summary>
    private class SortedByRank : Comparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer>
    {
        public override int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer x, GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer y)
        {
            return x.Rank - y.Rank;
        }
    }

    /// <summary>
    /// Entries 0 to 2 belong to places 1 to 3, and both arrays are indexed with rank - 1 or with
    /// the row index.
    /// </summary>
    private string[] m_rankIconName = { "paiming_01", "paiming_02", "paiming_03" };
    private string[] m_rankBgName = { "bg4", "bg5", "bg6" };

    //  标志位， 通报按钮状态是否改变
    private bool m_isNotifiedBtnShowFlag;
    /// <summary>
    /// False until UpdatePanelByRequestMsg runs; UpdateTime and FillRightScrollView both return
    /// early while it is false.
    /// </summary>
    private bool m_isCanCountDown;

    /// <summary>
    /// Set once SetPrizeIcon sees a type other than EPT_0, so later responses no longer reset the
    /// pvp type or the prize icons.
    /// </summary>
    bool m_isSetPrizeIocn;

    // 首胜奖励领取状态
    private int m_FirstWinReward;

    // 五场对战奖励领取状态
    private int m_FiveBattleReward;

    /// <summary>
    /// Used both as the resource name after "UIEffect/" and as the effect group name, so
    /// HandleOnDisable's one RemoveByGroupName call clears both reward effects.
    /// </summary>
    private string RewardEffectName;


    private void InitAttr()
    {
        RAND_STR_DICT_ID_STA = 12002;
        RAND_STR_DICT_ID_END = 12011;
        RewardEffectName = "BG_ui_1v1_jiangli_01";
    }

    /// <summary>
    /// The indices must match the order of the prefab's attribute lists: 17 game objects, 20
    /// labels, 4 sprites and 4 buttons are read.
    /// </summary>
    private void InitInspector()
    {
        var attrList = GetAttrList();
        var gos = attrList.m_lstGameObj;
        var labels = attrList.m_lstLabel;
        var sprites = attrList.m_lstSprite;
        var btns = attrList.m_lstUIButton;

        m_EnableBtn = gos[0];
        m_DisableBtn = gos[1];
        m_battalInfoContainer = gos[2];
        m_FirstWinEffect = gos[3];
        m_FiveBattleEffect = gos[4];

        m_rankScrollView = gos[5].GetComponent<UIScrollView>();
        m_rewardTipsScrollView = gos[6].GetComponent<UIScrollView>();

        m_rankWrapContent = gos[7].GetComponent<UICustomWrapContent>();
        m_rewardTipsWrapContent = gos[8].GetComponent<UICustomWrapContent>();

        m_toggleBtn = gos[9].GetComponent<UIToggle>();
        
        m_firstItemCtrl = CheckAndAddComp<UIItemCtrl>(gos[10]);
        m_fiveItemCtrl = CheckAndAddComp<UIItemCtrl>(gos[11]);
        m_itemCtrl1 = CheckAndAddComp<UIItemCtrl>(gos[12]);
        m_itemCtrl2 = CheckAndAddComp<UIItemCtrl>(gos[13]);
        m_itemCtrl3 = CheckAndAddComp<UIItemCtrl>(gos[14]);
        // All three reward controls receive the same quality-effect and title objects, gos[15] and
        // gos[16].
        m_itemCtrl1.SetQualityEffect(gos[15]);
        m_itemCtrl1.SetItemTitle(gos[16]);
        // Clearing first leaves each reward button with just its own control's BtnOnClick, with no
        // handler carried over from the prefab.
        m_itemCtrl1.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_itemCtrl1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl1.BtnOnClick));
        m_itemCtrl2.SetQualityEffect(gos[15]);
        m_itemCtrl2.SetItemTitle(gos[16]);
        m_itemCtrl2.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_itemCtrl2.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl2.BtnOnClick));
        m_itemCtrl3.SetQualityEffect(gos[15]);
        m_itemCtrl3.SetItemTitle(gos[16]);
        m_itemCtrl3.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_itemCtrl3.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl3.BtnOnClick));

        m_myOrderLabel = labels[0];
        m_myRoleNameLabel = labels[1];
        m_mySuccRateLabel = labels[2];
        m_myScoreLabel = labels[3];

        m_leftTimeLabel = labels[4];
        m_successRateLabel = labels[5];
        m_scoreLabel = labels[6];
        m_comboSuccessLabel = labels[7];
        m_btnLabel = labels[8];

        m_isOnMatchingLabel = labels[9];
        m_tipsLabel = labels[10];
        m_TimeLabel = labels[11];
        m_CountLabel = labels[12];
        m_TypeLabel = labels[13];
        m_LevelLabel = labels[14];
        m_DescLabel = labels[15];
        m_SelfRank = labels[16];
        m_SelfName = labels[17];
        m_SelfScore = labels[18];
        m_SelfRate = labels[19];

        m_Reward1 = sprites[0];
        m_Reward2 = sprites[1];
        m_Reward3 = sprites[2];

        m_myRankIcon = sprites[3];

        // Button order is close, match, first-win reward, then five-battle reward.
        btns[0].onClick.Add(new EventDelegate(CloseBtnOnClick));
        btns[1].onClick.Add(new EventDelegate(MatchBtnOnClick));
        btns[2].onClick.Add(new EventDelegate(OnClickFirstWinRewardBtn));
        btns[3].onClick.Add(new EventDelegate(OnClickFiveBattleRewardBtn));
    }

    /// <summary>
    /// InitInspector must run before anything below, because every widget reference used here comes
    /// from it.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        m_pvpContestData = GameManager.gameManager.PlayerDataPool.PvPContestData;

        this.m_rankWrapContentHelper = UIWrapContentHelper.Create(m_rankWrapContent);
        m_rankWrapContentHelper.OnRenderEvent = OnRenderRankWrapContent;
        m_leftHidePosit = new Vector3(-10000f, -10000f, 0);
        // The show position is read before the list is moved away; swapping these two lines would
        // store the hidden position as the show position.
        m_leftShowPosit = m_rankWrapContent.transform.localPosition;
        m_rankWrapContent.transform.localPosition = m_leftHidePosit;
        m_rewardTipsWrapContentHelper = UIWrapContentHelper.Create(m_rewardTipsWrapContent);
        m_rewardTipsWrapContentHelper.OnRenderEvent = OnRenderRewardTipsWrapContent;
        // Only the show position is recorded for the report list; that list is not moved
        // off-screen here.
        m_rightShowPosit = m_rewardTipsWrapContent.transform.localPosition;

        Tab_ActivityBase dataRow = DataInstance<Tab_ActivityBase>.Instance.GetDataById(8);
        if (dataRow != null)
        {
            m_TimeLabel.text = dataRow.TxtTips;
            m_TypeLabel.text = dataRow.OpenTimeType == 0 ? StrDictionary.GetClientDictionaryString("#{1667046}") : StrDictionary.GetClientDictionaryString("#{1667047}");
            // The mission value packs two numbers: the used count is value % 100 and the refresh
            // stamp is value / 1000. For example, 5003 gives a count of 3 and a stamp of 5.
            int joincount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataRow.JoinCountId) % 100;
            int refreshTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataRow.JoinCountId) / 1000;
            // When the stored stamp is not the current daily refresh point, the old count no
            // longer applies and all Rounds remain; otherwise the remaining count is Rounds -
            // used, so Rounds 5 with 3 used gives 2.
            if (TimeCheckHelp.CheckRefreshTime(refreshTime, ERefreshType.RT_DAY) != refreshTime)
            {
                joincount = dataRow.Rounds;
            }
            else
            {
                joincount = dataRow.Rounds - joincount;
            }
            // A remaining count of zero or less paints the count red and swaps in the disabled
            // button; MatchBtnOnClick later tests m_DisableBtn.activeSelf.
            if (joincount > 0)
            {
                // The square-bracket hex codes are NGUI colour tags, and [-] ends the colour.
                m_CountLabel.text = "[1851A6]" + joincount + "/" + dataRow.Rounds + "[-]";
                m_EnableBtn.SetActive(true);
                m_DisableBtn.SetActive(false);
            }
            else
            {
                m_CountLabel.text = "[FF0A0A]" + joincount + "[-][1851A6]/" + dataRow.Rounds + "[-]";
                m_EnableBtn.SetActive(false);
                m_DisableBtn.SetActive(true);
            }

            // Reward list entries 0, 1 and 2 feed m_itemCtrl1, m_itemCtrl2 and m_itemCtrl3 in that
            // order.
            Tab_CommonItem rewardItem0 = DataInstance<Tab_CommonItem>.Instance.GetDataById(dataRow.RewardIDList[0]);
            if (rewardItem0 != null)
            {
                CItem FirstItem = new CItem();
                FirstItem.ItemId = rewardItem0.Id;
                m_itemCtrl1.ChangeItem(FirstItem);
                m_itemCtrl1.SetShowGetWay(false);
            }

            Tab_CommonItem rewardItem1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(dataRow.RewardIDList[1]);
            if (rewardItem1 != null)
            {
                CItem FiveItem = new CItem();
                FiveItem.ItemId = rewardItem1.Id;
                m_itemCtrl2.ChangeItem(FiveItem);
                m_itemCtrl2.SetShowGetWay(false);
            }

            Tab_CommonItem rewardItem2 = DataInstance<Tab_CommonItem>.Instance.GetDataById(dataRow.RewardIDList[2]);
            if (rewardItem2 != null)
            {
                CItem ContestItem = new CItem();
                ContestItem.ItemId = rewardItem2.Id;
                m_itemCtrl3.ChangeItem(ContestItem);
                m_itemCtrl3.SetShowGetWay(false);
            }
        }

        Tab_CopySceneLimit copymapdata = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(50);
        if (copymapdata != null)
        {
            m_LevelLabel.text = copymapdata.MinLvl.ToString();
            // Removes every bracketed run without nested brackets, such as colour tags, so
            // "[FF0000]Rules[-]" becomes "Rules".
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\[[^\[\]]+\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            m_DescLabel.text = reg.Replace(StrDictionary.GetClientDictionaryString("#{" + copymapdata.IntroduceId + "}"), "");
        }

        // A state of 1 starts the effect here without changing the effect object's active state,
        // unlike SetPvpRewardState.
        m_FirstWinReward = GameManager.gameManager.PlayerDataPool.PvPContestData.FirstWinReward;
        if (m_FirstWinReward == 1)
        {
            PlayRewardEffect(0);
        }

        m_FiveBattleReward = GameManager.gameManager.PlayerDataPool.PvPContestData.FiveBattleReward;
        if (m_FiveBattleReward == 1)
        {
            PlayRewardEffect(1);
        }

        // The self summary comes from cached rank data, not from a server response.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpRankData data = GameManager.gameManager.PlayerDataPool.PvPContestData.RankData;
        m_SelfName.text = data.PlayerName;
        m_SelfScore.text = data.Score.ToString();
        // The games count is capped at Rounds: WinNum 4, LoseNum 3 and Rounds 5 give "4/5".
        m_SelfRate.text = data.WinNum + "/" + System.Math.Min(data.WinNum + data.LoseNum, dataRow.Rounds);
        // A number is shown only with a positive score and a rank of 50 or better; otherwise the
        // placeholder string is used.
        if (data.Score > 0 && data.Rank <= 50)
        {
            m_SelfRank.text = data.Rank.ToString();
        }
        else
        {
            m_SelfRank.text = StrDictionary.GetClientDictionaryString("#{1667048}");
        }

        // An empty response object is passed. FillLeftScrollView returns at once if its
        // PvpTopPlayers is null; otherwise it shows the cached TopRankData.
        GC_DispatchEventList.GC_GetPvpRankData_Ret msg = new GC_DispatchEventList.GC_GetPvpRankData_Ret();

        FillLeftScrollView(msg);

        // Passing the panel's own name satisfies IsEqualObjName, so the subscriptions and the
        // timer start now; later attach and detach events then toggle them.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_AttachUIObject, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_DetachUIObject, HandleOnDisable);
    }

    /// <summary>
    /// Attach events carry an object name; names other than this panel's are ignored.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_GetPvpRankData_Ret>(EEventType.GE_GET_PVPRANKDATA, UpdatePanelByRequestMsg);
        CEventManager.Instance.RegisterEvent(EEventType.RESET_MATCHING_BTN, ResetMatchBtn);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UPDATE_PVPMONEY, UpdatePvpMoney);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SET_MATCHING_STATE, SetMatchState);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.SET_PVP_REWARD_STATE, SetPvpRewardState);
        // UpdateTime runs under this timer name, which HandleOnDisable uses to remove it.
        CreateAndAddTimer(0, 1, -1, false, "PvPContest_UpdateTime", UpdateTime);
    }

    /// <summary>
    /// Undoes everything HandleOnEnable added, and also removes the reward effects by their shared
    /// group name.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_GetPvpRankData_Ret>(EEventType.GE_GET_PVPRANKDATA, UpdatePanelByRequestMsg);
        CEventManager.Instance.UnRegisterEvent(EEventType.RESET_MATCHING_BTN, ResetMatchBtn);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UPDATE_PVPMONEY, UpdatePvpMoney);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SET_MATCHING_STATE, SetMatchState);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.SET_PVP_REWARD_STATE, SetPvpRewardState);
        RemoveTimer("PvPContest_UpdateTime");

        EffectManager.Instance.RemoveByGroupName(RewardEffectName);
    }    

    /// <summary>
    /// Calls HandleOnDisable before removing the attach and detach listeners, so the server events
    /// and the timer are released even if no detach event arrives.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_AttachUIObject, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_DetachUIObject, HandleOnDisable);
    }

    /// <summary>
    /// Only sends the claim; the panel changes only when a SET_PVP_REWARD_STATE event reaches
    /// SetPvpRewardState.
    /// </summary>
    public void OnClickFirstWinRewardBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundID.eSound_UIBtn, 1.0f);
        GC_DispatchEventList.CG_GetPvpReward msg = new GC_DispatchEventList.CG_GetPvpReward();
        msg.ClickRewardType = 0;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnClickFiveBattleRewardBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundID.eSound_UIBtn, 1.0f);
        GC_DispatchEventList.CG_GetPvpReward msg = new GC_DispatchEventList.CG_GetPvpReward();
        msg.ClickRewardType = 1;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Type 0 is first-win and 1 is five-battle, matching ClickRewardType. State 1 shows the effect
    /// object and plays the effect, any other state hides it, and other types are ignored.
    /// </summary>
    public void SetPvpRewardState(int Type, int State)
    {
        if (Type == 0)
        {
            m_FirstWinReward = State;
            if(State == 1)
            {
                m_FirstWinEffect.SetActive(true);
                PlayRewardEffect(Type);
            }
            else
            {
                m_FirstWinEffect.SetActive(false);
            }
        }

        else if (Type == 1)
        {
            m_FiveBattleReward = State;
            if (State == 1)
            {
                m_FiveBattleEffect.SetActive(true);
                PlayRewardEffect(Type);
            }
            else
            {
                m_FiveBattleEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Attaches the effect under the matching effect object; other Type values create nothing.
    /// </summary>
    public void PlayRewardEffect(int Type)
    {
        if (Type == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/" + RewardEffectName, m_FirstWinEffect, 0, RewardEffectName, -1, null);
        }
        else if (Type == 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/" + RewardEffectName, m_FiveBattleEffect, 0, RewardEffectName, -1, null);
        }
    }

    /// <summary>
    /// Does nothing before the first response. At zero or below it shows the end text and, once
    /// only, closes the panel, hides the entry button flag and shows a tip. Otherwise it renders
    /// mm:ss and then decrements, so 125 shows "02:05" and leaves 124.
    /// </summary>
    void UpdateTime(object o)
    {
        if(m_isCanCountDown)
        {
            if (m_seconds <= 0)
            {
                m_leftTimeLabel.text = StrDictionary.GetClientDictionaryString("#{1667049}");
                if (!m_isNotifiedBtnShowFlag)
                {
                    m_isNotifiedBtnShowFlag = true;
                    UIManager.CloseUI(EUIID.UI_PvPContest, true);
                    GameManager.gameManager.PlayerDataPool.PvPContestData.IsShowPvpEntryBtn = false;
                    MessageTipManager.ShowTips(12019);
                }
            }
            else
            {
                int minute = m_seconds / 60;
                int second = m_seconds % 60;

                string t = minute < 10 ? "0" + minute : "" + minute;
                t += ":";
                t += second < 10 ? "0" + second : "" + second;
                m_leftTimeLabel.text = t;
                // The label colour depends on whether more than 60 seconds remain.
                UIManager.SetLabelColorByEnough(m_leftTimeLabel, m_seconds > 60);
                --m_seconds;
            }

            // While the matching label is visible, each tick shows a new random tip from the
            // dictionary ID range.
            if (m_isOnMatchingLabel.gameObject.activeSelf)
            {
                int index = Shark.RandomHelper.Instance.Range(RAND_STR_DICT_ID_STA, RAND_STR_DICT_ID_END);
                m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{" + index + "}");
            }
        }
    }

    /// <summary>
    /// Looks up MainPlayer on every access, so callers always see the current main player object.
    /// </summary>
    Games.LogicObj.Obj_MainPlayer m_ObjMP
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    void RequestPvpData()
    {
        Shark.GC_DispatchEventList.CG_GetPvpRankData msg = new Shark.GC_DispatchEventList.CG_GetPvpRankData();
        msg.PlayerId = m_ObjMP.GUID;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(EUIID.UI_PvPContest, true);
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundID.eSound_CloseUI, 1.0f);
    }

    /// <summary>
    /// Always sends the player's own ID, name and TeamId. When TeamId is not -1, it also sets the
    /// leader GUID to the player's own GUID and adds every team member's GUID.
    /// </summary>
    private void CancelMatch()
    {
        GC_DispatchEventList.CG_PvpMatchCancel netmsg = new GC_DispatchEventList.CG_PvpMatchCancel();
        netmsg.PvpMatchData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpMatchData();
        netmsg.PvpMatchData.PlayerId = m_ObjMP.GUID;
        netmsg.PvpMatchData.PlayerName = m_ObjMP.BaseAttr.RoleName;
        netmsg.PvpMatchData.TeamId = m_ObjMP.TeamManager.TeamId;
        if (m_ObjMP.TeamManager.TeamId != -1)
        {
            netmsg.PvpMatchData.LeaderGuid = m_ObjMP.GUID;
            for (int i = 0; i < m_ObjMP.TeamManager.MemberCount; i++)
            {
                TeamMemberUnit unit = m_ObjMP.TeamManager.GetMemberByIndex(i);
                netmsg.PvpMatchData.PlayerGuidList.Add(unit.CharGuid);
            }
        }

        Shark.NetworkSystem.Instance.SendMessage(netmsg);
    }

    public void MatchBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundID.eSound_SearchBattle, 1.0f);
        // While matching, the same button (its label then reads cancel, SetMatchState) cancels.
        if (m_pvpContestData.IsOnMatching)
        {
            CancelMatch();
            return;
        }

        // The disabled button is shown when no rounds remain, so this blocks a match request with
        // a tip.
        if (m_DisableBtn.activeSelf)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{42004}"));
            return;
        }

        // A match request is refused with a tip while the running scene is 53.
        if(GameManager.gameManager.RunningScene == 53)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{24021}"));
            return;
        }

        Games.LogicObj.Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        // A player in a team gets an OK/Cancel box whose OK requests leaving the team; no match
        // request is sent on this click either way.
        if (mainPlayer != null && mainPlayer.IsInTeam())
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1062}"), null,
                new MessageBoxLogic.OnOKClickParam(GameManager.gameManager.TeamManager.RequestQuitTeam), null);
            return;
        }

        // The request carries no fields. IsOnMatching is not set here; it changes only on a later
        // rank-data response or RESET_MATCHING_BTN.
        Shark.GC_DispatchEventList.CG_PvpMatch req = new Shark.GC_DispatchEventList.CG_PvpMatch();

        Shark.NetworkSystem.Instance.SendMessage(req);
    }

    /// <summary>
    /// Updates only the visuals; m_pvpContestData.IsOnMatching is not touched. While matching, it
    /// shows the tip labels, changes the button label and lifts the battle info container by 22.
    /// </summary>
    void SetMatchState(bool isOnMatching)
    {
        m_isOnMatchingLabel.gameObject.SetActive(isOnMatching);
        m_tipsLabel.gameObject.SetActive(isOnMatching);
        if (!isOnMatching)
        {
            m_btnLabel.text = StrDictionary.GetClientDictionaryString("#{1667050}");
            m_battalInfoContainer.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            m_btnLabel.text = StrDictionary.GetClientDictionaryString("#{1667051}");
            int index = Shark.RandomHelper.Instance.Range(RAND_STR_DICT_ID_STA, RAND_STR_DICT_ID_END);
            m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{" + index + "}");
            m_battalInfoContainer.transform.localPosition = new Vector3(0, 22, 0);
        }
    }    

    /// <summary>
    /// Both paths refill the report list, which does nothing before the first rank-data response.
    /// </summary>
    public void OnFilterValueChange()
    {
        if(m_isOnStartSet)
        {
            m_isOnStartSet = false;
            m_toggleBtn.value = m_pvpContestData.IsOnlyShowMine;
        }
        else
        {
            m_pvpContestData.IsOnlyShowMine = m_toggleBtn.value;
        }
        FillRightScrollView(m_pvpContestData.IsOnlyShowMine);
    }

    /// <summary>
    /// Maps each known pvp type to a fixed pair of prize item IDs. An unknown type logs an error
    /// and leaves both prize controls as they were.
    /// </summary>
    void SetPrizeIcon(EPvpType pvpType)
    {
        CItem firstItem = new CItem();
        CItem fiveItem = new CItem();

        m_pvpType = pvpType;
        switch (m_pvpType)
        {
            case EPvpType.EPT_1X1:
                firstItem.ItemId = 107000071;
                fiveItem.ItemId = 107000072;
                break;
            case EPvpType.EPT_2X2:
                firstItem.ItemId = 107000073;
                fiveItem.ItemId = 107000074;
                break;
            case EPvpType.EPT_5X5:
                firstItem.ItemId = 107000075;
                fiveItem.ItemId = 107000076;
                break;
            default:
                firstItem.ItemId = 0;
                fiveItem.ItemId = 0;
                Debug.LogError("SetPrizeIcon base id =" + PvPContestData.PVP_ACTIVITY_BASE_ID + " pvpType=" + m_pvpType);
                break;
        }
        if (firstItem.ItemId != 0)
        {
            m_firstItemCtrl.ChangeItem(firstItem);
            m_firstItemCtrl.SetShowGetWay(false);
        }
        if (fiveItem.ItemId != 0)
        {
            m_fiveItemCtrl.ChangeItem(fiveItem);
            m_fiveItemCtrl.SetShowGetWay(false);
        }
        // EPT_0 leaves the flag false, so the next response tries SetPrizeIcon again.
        m_isSetPrizeIocn = m_pvpType != EPvpType.EPT_0;
    }

    /// <summary>
    /// The order matters: m_isCanCountDown must be true before FillRightScrollView, which returns
    /// otherwise. The final UpdateTime(null) replaces the placeholder time text from
    /// FillLabelTextInfos and takes one second off the count.
    /// </summary>
    private void UpdatePanelByRequestMsg(GC_DispatchEventList.GC_GetPvpRankData_Ret msg)
    {
        m_seconds = msg.Time;
        m_isCanCountDown = true;
        m_allRewardTipsList = msg.PvpWinningStreak;
        // Reverse works in place on the message's own list, so the reports show in the opposite
        // order from how they arrived.
        m_allRewardTipsList.Reverse();
        m_pvpContestData.IsOnMatching = msg.IsPvpMatch;
        if(!m_isSetPrizeIocn){
            m_pvpContestData.PvpType = (EPvpType)msg.PvpType;
            if (m_pvpContestData.PvpType == EPvpType.EPT_0)
            {
                Debug.LogError("UpdatePanelByRequestMsg SetPrizeIcon="+m_pvpContestData.PvpType);
            }
            else
            {
                Debug.Log("UpdatePanelByRequestMsg SetPrizeIcon=" + m_pvpContestData.PvpType);
            }
            SetPrizeIcon(m_pvpContestData.PvpType);
        }
        SetMatchState(m_pvpContestData.IsOnMatching);
        FillLeftScrollView(msg);
        FillLabelTextInfos(msg);
        FillRightScrollView(m_pvpContestData.IsOnlyShowMine);
        UpdateTime(null);
    }

    /// <summary>
    /// Here the success rate is wins over all games with no cap, unlike the Rounds-capped rate in
    /// Awake.
    /// </summary>
    void FillLabelTextInfos(GC_DispatchEventList.GC_GetPvpRankData_Ret msg)
    {
        m_toggleBtn.value = m_pvpContestData.IsOnlyShowMine;
        m_leftTimeLabel.text = StrDictionary.GetClientDictionaryString("#{1667052}");
        m_successRateLabel.text = msg.PvpRankData.WinNum + "/" + (msg.PvpRankData.LoseNum + msg.PvpRankData.WinNum);
        m_comboSuccessLabel.text = msg.PvpRankData.WinningStreak + "";
    }

    /// <summary>
    /// The message is used only as a null gate and for the player's own row; the leaderboard rows
    /// come from PvPContestData.TopRankData.
    /// </summary>
    void FillLeftScrollView(GC_DispatchEventList.GC_GetPvpRankData_Ret msg)
    {
        if (msg.PvpTopPlayers == null) return;
        m_pvpTopPlayers = GameManager.gameManager.PlayerDataPool.PvPContestData.TopRankData;
        if (m_pvpTopPlayers.Count > 1)
        {
            m_pvpTopPlayers.Sort(new SortedByRank());
        }
        m_rankWrapContent.transform.localPosition = m_leftShowPosit;
        m_rankWrapContentHelper.ResetScroll();
        m_rankWrapContentHelper.Refresh(m_pvpTopPlayers.Count);

        if (msg.PvpRankData != null)
        {
            // With 20 entries, rank 25 shows the placeholder text, rank 2 shows the second icon
            // and rank 7 shows "7".
            if (msg.PvpRankData.Rank > m_pvpTopPlayers.Count)
            {
                m_myOrderLabel.text = StrDictionary.GetClientDictionaryString("#{1667048}");
            }
            else if (msg.PvpRankData.Rank <= 3)
            {
                m_myRankIcon.spriteName = m_rankIconName[msg.PvpRankData.Rank - 1];
                m_myRankIcon.gameObject.SetActive(true);
                m_myOrderLabel.gameObject.SetActive(false);
            }
            else
            {
                m_myOrderLabel.text = msg.PvpRankData.Rank + "";
                m_myRankIcon.gameObject.SetActive(false);
                m_myOrderLabel.gameObject.SetActive(true);
            }
            m_myRoleNameLabel.text = msg.PvpRankData.PlayerName;
            m_mySuccRateLabel.text = msg.PvpRankData.WinNum + "/" + (msg.PvpRankData.WinNum + msg.PvpRankData.LoseNum);
            m_myScoreLabel.text = msg.PvpRankData.Score + "";
        }
    }

    /// <summary>
    /// The top styling depends on the row index, not on the Rank value. Rows 0 to 2 get a medal
    /// background and icon; later rows alternate backgrounds, so index 4 uses m_bg2 and index 5
    /// uses m_bg1.
    /// </summary>
    void OnRenderRankWrapContent(GameObject gameObj, int idx)
    {
        if (gameObj.transform == null) return;
        if (m_pvpTopPlayers != null && m_pvpTopPlayers.Count > 0)
        {
            var script = CheckAndAddComp<PvPRankTableItem>(gameObj);
            var pvpTopPlayer = m_pvpTopPlayers[idx];
            script.m_orderNoLabel.text = pvpTopPlayer.Rank + "";
            script.m_roleNameLabel.text = pvpTopPlayer.PlayerName;
            script.m_succRateLabel.text = pvpTopPlayer.WinNum + "/" + (pvpTopPlayer.LoseNum + pvpTopPlayer.WinNum);
            script.m_scoreLabel.text = pvpTopPlayer.Score + "";
            if (idx < 3)
            {
                script.m_rankBg.spriteName = m_rankBgName[idx];
                script.m_rankIcon.spriteName = m_rankIconName[idx];
                script.m_rankBg.gameObject.SetActive(true);
                script.m_rankIcon.gameObject.SetActive(true);
                script.m_orderNoLabel.gameObject.SetActive(false);
                script.m_bg2.SetActive(false);
                script.m_bg1.SetActive(false);
            }
            else
            {
                script.m_rankBg.gameObject.SetActive(false);
                script.m_rankIcon.gameObject.SetActive(false);
                script.m_orderNoLabel.gameObject.SetActive(true);
                script.m_bg2.SetActive(idx % 2 == 0);
                script.m_bg1.SetActive(!script.m_bg2.activeSelf);
            }
        }
    }

    /// <summary>
    /// A WinningStreak of -1 marks a match result that concerns the player. The index found in the
    /// GUID list selects the matching entry in the PlayerMatchNum list. If the player's GUID is in
    /// both lists, the lose text wins because it is written last. Other entries are streak
    /// announcements, worded with or without a loser's name.
    /// </summary>
    void OnRenderRewardTipsWrapContent(GameObject gameObj, int idx)
    {
        if (gameObj.transform == null) return;
        if (m_currentRewardTipsList == null) return;
        if (idx < 0 || idx >= m_currentRewardTipsList.Count) return;
        var script = CheckAndAddComp<PvPRewardTipsTableItem>(gameObj);
        var SMDPvpWinningStreak = m_currentRewardTipsList[idx];
        //  注意在1对1下 胜利的 lose的都是自己都要显示
        if (SMDPvpWinningStreak.WinningStreak == -1)
        {
            if (SMDPvpWinningStreak.PlayerGuidWin.Contains(m_ObjMP.GUID))
            {
                int index = SMDPvpWinningStreak.PlayerGuidWin.IndexOf(m_ObjMP.GUID);
                if (m_pvpType == EPvpType.EPT_1X1)
                {
                    script.m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{12024}", SMDPvpWinningStreak.PlayerNameLose, SMDPvpWinningStreak.PlayerMatchNumWin[index]);
                }
                else
                {
                    script.m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{12043}", SMDPvpWinningStreak.PlayerNameLose, SMDPvpWinningStreak.PlayerMatchNumWin[index]);
                }
            }
            if (SMDPvpWinningStreak.PlayerGuidLose.Contains(m_ObjMP.GUID))
            {
                int index = SMDPvpWinningStreak.PlayerGuidLose.IndexOf(m_ObjMP.GUID);
                if (m_pvpType == EPvpType.EPT_1X1)
                {
                    script.m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{12025}", SMDPvpWinningStreak.PlayerNameWin, SMDPvpWinningStreak.PlayerMatchNumLose[index]);
                }
                else
                {
                    script.m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{12044}", SMDPvpWinningStreak.PlayerNameWin, SMDPvpWinningStreak.PlayerMatchNumLose[index]);
                }
            }
        }
        else
        {
            if (SMDPvpWinningStreak.PlayerNameLose == null || SMDPvpWinningStreak.PlayerNameLose == "")
            {
                script.m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{12000}", SMDPvpWinningStreak.PlayerNameWin, SMDPvpWinningStreak.WinningStreak);
            }
            else
            {
                script.m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{12001}", SMDPvpWinningStreak.PlayerNameWin, SMDPvpWinningStreak.PlayerNameLose, SMDPvpWinningStreak.WinningStreak);
            }
        }
    }

    /// <summary>
    /// Builds a new list in the original order with the entries where the player's GUID is on
    /// either side; the input list is not changed.
    /// </summary>
    List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak> GetOnlyMe(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak> all)
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak> result = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak>();
        for (int i = 0; i < all.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak item = all[i];

            if (item.PlayerGuidWin.Contains(m_ObjMP.GUID) || item.PlayerGuidLose.Contains(m_ObjMP.GUID))
            {
                result.Add(item);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns before the first rank-data response. It then resets the scroll, refreshes the helper
    /// with the row count, and moves the report list to its show position.
    /// </summary>
    void FillRightScrollView(bool isOnlyShowMe)
    {
        if (!m_isCanCountDown) return;
        if (isOnlyShowMe)
        {
            m_currentRewardTipsList = GetOnlyMe(m_allRewardTipsList);
        }
        else
        {
            m_currentRewardTipsList = m_allRewardTipsList;
        }
        if (m_currentRewardTipsList == null) return;
        m_rewardTipsWrapContentHelper.ResetScroll();
        m_rewardTipsWrapContentHelper.Refresh(m_currentRewardTipsList.Count);
        m_rewardTipsWrapContent.transform.localPosition = m_rightShowPosit;
    }

    /// <summary>
    /// Clears the stored matching flag as well as the button visuals, unlike calling SetMatchState
    /// alone.
    /// </summary>
    void ResetMatchBtn()
    {
        m_pvpContestData.IsOnMatching = false;
        SetMatchState(m_pvpContestData.IsOnMatching);
    }

    /// <summary>
    /// The pvp money value is written into m_scoreLabel.
    /// </summary>
    void UpdatePvpMoney(int pvpMoney)
    {
        m_scoreLabel.text = pvpMoney + "";
    }
}
