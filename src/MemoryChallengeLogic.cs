/*
 * Runs a three-round card-matching memory challenge panel, switching between Start, Challenge and
 * End views through SetStatus. The server drives each step: the start button sends a request, and
 * the MemoryChallengeStart event opens the Challenge view, which builds a shuffled card grid and
 * counts down the round timer in Update. Card clicks arrive as MemoryChallengeCard events and are
 * paired in m_JudgeList; each match is reported to the server, and a full set of matches, a
 * timeout or a confirmed close reports the round's end. The MemoryChallengeEnd event then clears
 * the grid and returns to Start for the next round, or to End after round three. The reward
 * buttons are refreshed from ActivityUtils state whenever the view changes or a
 * MemoryChallengeRefreshRewards event arrives.
 */
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;
using ixlavo.hotfix;
/// <summary>
/// Desc: 记忆挑战
/// </summary>
public class MemoryChallengeLogic : ComponentBase
{
    #region Attributes

    static MemoryChallengeLogic m_MemoryChallengeLogic;

    /// <summary>
    /// Static access to the live instance, which InitAttrbutes assigns; the getter returns the
    /// stored field, or null when none is set.
    /// </summary>
    public static MemoryChallengeLogic Instance
    {
        get
        {
            if (m_MemoryChallengeLogic != null)
            {
                return m_MemoryChallengeLogic;
            }
            return null;
        }
        set { m_MemoryChallengeLogic = value; }
    }


    GameObject m_StartPanel;
    GameObject m_ChallengePanel;
    GameObject m_EndPanel;

    UILabel m_TimeLabel;
    UILabel m_TopLeftRound;
    UILabel m_CenterRound;
    UILabel m_CenterHelpDesc;
    UILabel m_BottomLeftHelpDesc;

    UIGrid m_CardGrid;
    GameObject m_CardItemObj;

    UILabel m_FingerCount;
    UILabel m_FindCount;

    UILabel m_Round1Result;
    UILabel m_Round2Result;
    UILabel m_Round3Result;
    GameObject m_JoinReward;
    GameObject m_JoinEffectRoot;
    GameObject m_JoinFinish;
    GameObject m_RoundReward;
    GameObject m_RoundEffectRoot;
    GameObject m_RoundFinish;

    UILabel m_RoundBtnName;

    /// <summary>
    /// Pairs matched in the current round; the round is won when this reaches half of QuestCount.
    /// </summary>
    int m_nCurFindCount = 0;
    /// <summary>
    /// Clicks made in the current round, compared against LimitFinger and sent with the round-end
    /// request.
    /// </summary>
    int m_nCurClikCount = 0;
    /// <summary>
    /// The round in play, 1-based: server round count plus one in InitStart. InitEnd sets it to 4,
    /// which is what lets UpdateRoundRewardBtn's "greater than 3" check offer the round reward.
    /// </summary>
    int m_nCurrentLevel = 0;
    /// <summary>
    /// Set once the round's end has been sent, so ChallengeUpdate stops counting down and cannot
    /// send a second timeout.
    /// </summary>
    bool m_bLevelFinish = false;
    /// <summary>
    /// Blocks repeated start requests from StartBtnOnClick until OnMemoryChallengeEnd clears it.
    /// </summary>
    bool IsEnter = false;

    /// <summary>
    /// Seconds left in the round. It is loaded in InitStart, not InitChallenge, so the Start view
    /// must run before each Challenge view.
    /// </summary>
    float m_fTimeRemaining;

    enum EStatus
    {
        Start,
        Challenge,
        End
    }
    EStatus m_CurrentStatus;

    Tab_JiYiBase m_JiYiBase;

    /// <summary>
    /// Holds at most two face-up cards while a pair is being judged.
    /// </summary>
    List<MemoryCard> m_JudgeList;

    #endregion

    #region Interface

    /// <summary>
    /// Resets round state and binds every widget by position in the root's AttributeList, so
    /// entries 0 to 23 must stay in this order in the prefab. It also wires the join, round-reward,
    /// close and start buttons.
    /// </summary>
    void InitAttrbutes()
    {
        m_nCurFindCount = 0;
        m_nCurClikCount = 0;
        m_nCurrentLevel = 0;
        m_bLevelFinish = false;
        IsEnter = false;
        m_JudgeList = new List<MemoryCard>();
        m_MemoryChallengeLogic = this;
        List<GameObject> activityList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_StartPanel = activityList[0];
        m_ChallengePanel = activityList[1];
        m_EndPanel = activityList[2];

        m_TimeLabel = activityList[3].GetComponent<UILabel>();
        m_TopLeftRound = activityList[4].GetComponent<UILabel>();
        m_CenterRound = activityList[5].GetComponent<UILabel>();
        m_CenterHelpDesc = activityList[6].GetComponent<UILabel>();
        m_BottomLeftHelpDesc = activityList[7].GetComponent<UILabel>();

        m_CardGrid = activityList[8].GetComponent<UIGrid>();
        m_CardItemObj = activityList[9];
        m_FingerCount = activityList[10].GetComponent<UILabel>();
        m_FindCount = activityList[11].GetComponent<UILabel>();

        m_Round1Result = activityList[12].GetComponent<UILabel>();
        m_Round2Result = activityList[13].GetComponent<UILabel>();
        m_Round3Result = activityList[14].GetComponent<UILabel>();
        m_JoinReward = activityList[15];
        m_JoinReward.GetComponent<UIButton>().onClick.Add(new EventDelegate(JoinBtnOnClick));
        m_JoinEffectRoot = activityList[16];
        m_JoinFinish = activityList[17];
        m_RoundReward = activityList[18];
        m_RoundReward.GetComponent<UIButton>().onClick.Add(new EventDelegate(RoundBtnOnClick));
        m_RoundEffectRoot = activityList[19];
        m_RoundFinish = activityList[20];
        m_RoundBtnName = activityList[21].GetComponent<UILabel>();

        activityList[22].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        activityList[23].GetComponent<UIButton>().onClick.Add(new EventDelegate(StartBtnOnClick));
    }

    /// <summary>
    /// Order matters: the widgets must be bound before Start shows a panel. HandleOnEnable is
    /// called directly with this root's name so the challenge events are registered right away, and
    /// is also subscribed so later enable and disable events register and unregister them again.
    /// </summary>
    public override void Awake()
    {
        InitAttrbutes();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
        Start();
    }
    /// <summary>
    /// Mirrors Awake. It drops the challenge events and enable/disable subscriptions, clears the
    /// button handlers added in InitAttrbutes, and nulls the widget references.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
        m_JoinReward.GetComponent<UIButton>().onClick.Clear();
        m_RoundReward.GetComponent<UIButton>().onClick.Clear();
        List<GameObject> activityList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        activityList[22].GetComponent<UIButton>().onClick.Clear();
        activityList[23].GetComponent<UIButton>().onClick.Clear();

        m_StartPanel = null;
        m_ChallengePanel = null;
        m_EndPanel = null;

        m_TimeLabel = null;
        m_TopLeftRound = null;
        m_CenterRound = null;
        m_CenterHelpDesc = null;
        m_BottomLeftHelpDesc = null;

        m_CardGrid = null;
        m_CardItemObj = null;

        m_FingerCount = null;
        m_FindCount = null;

        m_Round1Result = null;
        m_Round2Result = null;
        m_Round3Result = null;
        m_JoinReward = null;
        m_JoinEffectRoot = null;
        m_JoinFinish = null;
        m_RoundReward = null;
        m_RoundEffectRoot = null;
        m_RoundFinish = null;

        m_RoundBtnName = null;
    }

    /// <summary>
    /// Three or more recorded rounds means the challenge is over, so the End view opens directly;
    /// otherwise the next round's Start view opens.
    /// </summary>
    void Start()
    {
        if (ActivityUtils.GetMemoryChallengeRound() >= 3)
        {
            SetStatus(EStatus.End);
        }
        else
        {
            SetStatus(EStatus.Start);
        }
    }

    /// <summary>
    /// Ignores enable events for other objects. For this one it subscribes the four challenge
    /// handlers; HandleOnDisable removes exactly these.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.MemoryChallengeStart, OnMemoryChallengeStart);
        CEventManager.Instance.RegisterEvent(EEventType.MemoryChallengeEnd, OnMemoryChallengeEnd);
        CEventManager.Instance.RegisterEvent(EEventType.MemoryChallengeRefreshRewards, OnMemoryChallengeUpdateRewards);
        CEventManager.Instance.RegisterEvent<MemoryCard>(EEventType.MemoryChallengeCard, MemoryCardOnClick);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.MemoryChallengeStart, OnMemoryChallengeStart);
        CEventManager.Instance.UnRegisterEvent(EEventType.MemoryChallengeEnd, OnMemoryChallengeEnd);
        CEventManager.Instance.UnRegisterEvent(EEventType.MemoryChallengeRefreshRewards, OnMemoryChallengeUpdateRewards);
        CEventManager.Instance.UnRegisterEvent<MemoryCard>(EEventType.MemoryChallengeCard, MemoryCardOnClick);
    }

    /// <summary>
    /// Only the Challenge view has per-frame work: the countdown.
    /// </summary>
    public override void Update()
    {
        switch (m_CurrentStatus)
        {
            case EStatus.Challenge:
                ChallengeUpdate();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Records the status before calling the view's setup, so the setup and the close button see
    /// the new status.
    /// </summary>
    void SetStatus(EStatus eStatus)
    {
        m_CurrentStatus = eStatus;
        switch (eStatus)
        {
            case EStatus.Start:
                {
                    InitStart();
                }
                break;
            case EStatus.Challenge:
                {
                    InitChallenge();
                }
                break;
            case EStatus.End:
                {
                    InitEnd();
                }
                break;
        }
    }

    /// <summary>
    /// Example: with 0.4 s left and a 0.5 s frame, the remaining time becomes -0.1. The label shows
    /// zero, a lost round is sent once, and the flag stops further ticks. Above zero the value is
    /// truncated, so 29.9 shows as 29.
    /// </summary>
    void ChallengeUpdate()
    {
        if (!m_bLevelFinish)
        {
            m_fTimeRemaining -= Time.deltaTime;
            if (m_fTimeRemaining > 0)
            {
                m_TimeLabel.text = GetStringTime((int)m_fTimeRemaining);
            }
            else
            {
                m_TimeLabel.text = GetStringTime(0);
                SendRoundEnd(false);
                m_bLevelFinish = true;
            }
        }
    }

    /// <summary>
    /// Formats whole seconds as two-digit minutes and seconds: 75 gives "01:15", 600 gives "10:00",
    /// 5 gives "00:05". Values under 30 use a different dictionary entry for the final text than 30
    /// and above.
    /// </summary>
    string GetStringTime(int nTime)
    {
        string strTime = "";
        if ((nTime / 60) > 0)
        {
            if ((nTime / 60) < 10)
            {
                strTime += "0";
            }
            strTime += (nTime / 60) + ":";
        }
        else
        {
            strTime += "00:";
        }

        if ((nTime % 60) > 0)
        {
            if ((nTime % 60) < 10)
            {
                strTime += "0";
            }
            strTime += (nTime % 60);
        }
        else
        {
            strTime += "00";
        }

        if (nTime < 30)
        {
            strTime = Utils.GetClientDictionaryString_WithNameSex("#{91012}", strTime);
        }
        else
        {
            strTime = Utils.GetClientDictionaryString_WithNameSex("#{91011}", strTime);
        }
        return strTime;
    }

    /// <summary>
    /// Prepares the next round from the server's round count. If the table has no row for that
    /// round, it returns before touching the panels, and m_JiYiBase stays null, which also makes
    /// InitChallenge do nothing.
    /// </summary>
    void InitStart()
    {
        m_JudgeList.Clear();
        m_nCurrentLevel = ActivityUtils.GetMemoryChallengeRound() + 1;
        m_JiYiBase = Tab_JiYiBase.Instance.GetDataById(m_nCurrentLevel);
        if (m_JiYiBase == null)
        {
            return;
        }
        m_StartPanel.SetActive(true);
        m_ChallengePanel.SetActive(false);
        m_EndPanel.SetActive(false);
        m_TopLeftRound.text = Utils.GetClientDictionaryString_WithNameSex("#{91006}", m_nCurrentLevel, 3);
        m_CenterRound.text = StrDictionary.GetSimpleString(1662074, m_nCurrentLevel);
        m_TimeLabel.gameObject.SetActive(true);
        // Time is divided as an integer, since the same expression is passed to the int parameter
        // of GetStringTime; for example, 90500 gives 90 seconds.
        m_fTimeRemaining = m_JiYiBase.Time / 1000;
        m_TimeLabel.text = GetStringTime(m_JiYiBase.Time / 1000);

        m_CenterHelpDesc.text = StrDictionary.GetClientDictionaryString("#{91017}", m_JiYiBase.QuestCount);
        m_BottomLeftHelpDesc.text = StrDictionary.GetClientDictionaryString("#{91018}");

        m_nCurClikCount = 0;
        m_nCurFindCount = 0;
        // Closes any leave-confirmation box still open from the previous Challenge view.
        MessageBoxLogic.CloseBox();
        OnMemoryChallengeUpdateRewards();
    }

    void OnMemoryChallengeStart()
    {
        SetStatus(EStatus.Challenge);
    }

    /// <summary>
    /// Shows the summary view with the timer hidden and the round display fixed at 3 of 3.
    /// </summary>
    void InitEnd()
    {
        m_StartPanel.SetActive(false);
        m_ChallengePanel.SetActive(false);
        m_EndPanel.SetActive(true);
        // Pushes the level past 3 so the round reward can light up in UpdateRoundRewardBtn.
        m_nCurrentLevel = 4;
        m_TimeLabel.gameObject.SetActive(false);
        m_BottomLeftHelpDesc.text = StrDictionary.GetClientDictionaryString("#{91018}");

        m_TopLeftRound.text = Utils.GetClientDictionaryString_WithNameSex("#{91006}", 3, 3);
        // The stored find count is shown doubled.
        m_FindCount.text = "[007C14]" + ActivityUtils.GetMemoryChallengeFindCount() * 2;
        m_Round1Result.text = GetRoundResult(1);
        m_Round2Result.text = GetRoundResult(2);
        m_Round3Result.text = GetRoundResult(3);

        OnMemoryChallengeUpdateRewards();
    }

    /// <summary>
    /// Builds "count/limit" for a round with an NGUI color tag. The first tag is used only when the
    /// click count is above zero, within the limit, and the round's win flag is set. Example: 12/15
    /// with the flag set gets the first tag; 0/15 or 18/15 always gets the second.
    /// </summary>
    string GetRoundResult(int nRound)
    {
        int nFingerCount = ActivityUtils.GetRountFingerCout(nRound);
        int nFingerLimit = ActivityUtils.GetRoundFingerLimit(nRound);
        if (nFingerCount <= nFingerLimit)
        {
            if(nFingerCount == 0)
            {
                return "[BC0013]" + nFingerCount + "/" + nFingerLimit;
            }
            return GetRoundIsWin(nRound) ? "[007C14]" + nFingerCount + "/" + nFingerLimit : "[BC0013]" + nFingerCount + "/" + nFingerLimit;
        }
        else
        {
            return "[BC0013]" + nFingerCount + "/" + nFingerLimit;
        }
    }

    /// <summary>
    /// Reads the mission flag for rounds 1 to 3; any other round number counts as not won.
    /// </summary>
    bool GetRoundIsWin(int nRound)
    {
        bool bIsWin = false;
        switch (nRound)
        {
            case 1:
                {
                    bIsWin = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.JiYiRound1) == true;
                }
                break;
            case 2:
                {
                    bIsWin = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.JiYiRound2) == true;
                }
                break;
            case 3:
                {
                    bIsWin = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.JiYiRound3) == true;
                }
                break;
            default:
                break;
        }
        return bIsWin;
    }


    /// <summary>
    /// Ends the round on the client: it allows a new start request, removes all cards, and picks
    /// End after round three or Start otherwise. It decides from the local level, not the server's
    /// count.
    /// </summary>
    void OnMemoryChallengeEnd()
    {
        IsEnter = false;
        NGUITools.DestroyChildren(m_CardGrid.transform);
        if (m_nCurrentLevel >= 3)
        {
            SetStatus(EStatus.End);
        } 
        else
        {
            SetStatus(EStatus.Start);
        }
    }

    void OnMemoryChallengeUpdateRewards()
    {
        UpdateJoinRewardBtn();
        UpdateRoundRewardBtn();
    }

    /// <summary>
    /// Three states: reward unclaimed with at least one find shows the claimable effect; unclaimed
    /// with no finds shows neither marker; claimed shows the finished marker.
    /// </summary>
    void UpdateJoinRewardBtn()
    {
        if (ActivityUtils.IsJoinRewareDone() == false)
        {
            if (ActivityUtils.GetMemoryChallengeFindCount() >= 1)
            {
                m_JoinEffectRoot.SetActive(true);
                m_JoinFinish.SetActive(false);
            } else
            {
                m_JoinEffectRoot.SetActive(false);
                m_JoinFinish.SetActive(false);
            }
        } else
        {
            m_JoinEffectRoot.SetActive(false);
            m_JoinFinish.SetActive(true);
        }
    }

    /// <summary>
    /// The label always shows the won-round count out of 3, with a different prefix when the count
    /// is zero. The claimable effect appears only when the reward is unclaimed, the End view is
    /// active (level above 3), and at least one round was won. The finished marker appears once the
    /// reward is claimed and a round was won.
    /// </summary>
    void UpdateRoundRewardBtn()
    {
        int nWinRoundCount = ActivityUtils.GetDoneRounCout();
        if (nWinRoundCount == 0)
        {
            m_RoundBtnName.text = StrDictionary.GetSimpleString(1662075) + nWinRoundCount + "[-]/3";
        } else
        {
            m_RoundBtnName.text = StrDictionary.GetSimpleString(1662076) + nWinRoundCount + "[-]/3";
        }


        if (ActivityUtils.IsRoundRewardDone() == false)
        {
            if (m_nCurrentLevel > 3)
            {
                if (nWinRoundCount > 0)
                {
                    m_RoundEffectRoot.SetActive(true);
                    m_RoundFinish.SetActive(false);
                }
                else
                {
                    m_RoundEffectRoot.SetActive(false);
                    m_RoundFinish.SetActive(false);
                }
            } else
            {
                m_RoundEffectRoot.SetActive(false);
                m_RoundFinish.SetActive(false);
            }
        }
        else
        {
            if (nWinRoundCount > 0)
            {
                m_RoundEffectRoot.SetActive(false);
                m_RoundFinish.SetActive(true);
            }
            else
            {
                m_RoundEffectRoot.SetActive(false);
                m_RoundFinish.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds the grid before clearing m_bLevelFinish, so the countdown only starts once the cards
    /// exist. The time label shows the full round time, while the countdown itself uses the value
    /// set in InitStart.
    /// </summary>
    void InitChallenge()
    {
        if (m_JiYiBase == null)
        {
            return;
        }
        m_StartPanel.SetActive(false);
        m_ChallengePanel.SetActive(true);
        m_EndPanel.SetActive(false);
        m_TimeLabel.gameObject.SetActive(true);
        m_TimeLabel.text = GetStringTime(m_JiYiBase.Time / 1000);
        m_BottomLeftHelpDesc.text = StrDictionary.GetClientDictionaryString("#{91019}");
        m_FingerCount.text = StrDictionary.GetSimpleString(1662077) + m_nCurClikCount + "[-]/" + m_JiYiBase.LimitFinger;
        InitGame();
        m_bLevelFinish = false;
    }

    /// <summary>
    /// True while exactly two cards are waiting to be judged.
    /// </summary>
    public bool IsJudgeListFull()
    {
        return (m_JudgeList.Count == 2);
    }

    /// <summary>
    /// Every click counts toward the finger total. The first two cards fill the judge list; a
    /// matching pair plays its effect, is reported, and may end the round as a win once the found
    /// pairs equal QuestCount / 2 (for example, 12 cards means 6 pairs). A mismatch turns both
    /// cards back. In either case the list is emptied for the next pair.
    /// </summary>
    void MemoryCardOnClick(MemoryCard vCard)
    {
        
        AddFingerCount();
        if (m_JudgeList.Count < 2)
        {
            m_JudgeList.Add(vCard);
        }
        else
        {
            vCard.ResetCard();
        }
        if (m_JudgeList.Count == 2)
        {
            if (CheckMemoryCard())
            {
                m_JudgeList[0].PlayerEffect();
                m_JudgeList[1].PlayerEffect();
                m_nCurFindCount += 1;
                SendFindRight();
                if (m_nCurFindCount == (m_JiYiBase.QuestCount / 2))
                {
                    SendRoundEnd(true);
                }
            }
            else
            {
                m_JudgeList[0].ResetCard();
                m_JudgeList[1].ResetCard();
            }
            m_JudgeList.Clear();
        }
    }

    /// <summary>
    /// Increments the click count and redraws the label, switching its prefix once the count passes
    /// LimitFinger. With a limit of 20, clicks 1 to 20 use one prefix and click 21 uses the other.
    /// </summary>
    void AddFingerCount()
    {
        m_nCurClikCount++;
        if (m_nCurClikCount <= m_JiYiBase.LimitFinger)
        {
            m_FingerCount.text = StrDictionary.GetSimpleString(1662076) + m_nCurClikCount + "[-]/" + m_JiYiBase.LimitFinger;
        }
        else
        {
            m_FingerCount.text = StrDictionary.GetSimpleString(1662075) + m_nCurClikCount + "[-]/" + m_JiYiBase.LimitFinger;
        }
    }

    /// <summary>
    /// Requires two judged cards; a pair matches when their CardID values are equal.
    /// </summary>
    public bool CheckMemoryCard()
    {
        return (m_JudgeList[0].CardID == m_JudgeList[1].CardID);
    }

    /// <summary>
    /// Sends operation 1 with the click total and result, and marks the level finished so the timer
    /// stops.
    /// </summary>
    void SendRoundEnd(bool bIsWin)
    {
        m_bLevelFinish = true;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask vContext = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask();
        vContext.OptType = 1;
        vContext.FingerCount = m_nCurClikCount;
        vContext.IsWin = bIsWin;
        NetworkSystem.Instance.SendMessage(vContext);
    }

    /// <summary>
    /// Sends operation 2 once for each matched pair.
    /// </summary>
    void SendFindRight()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask vContext = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask();
        vContext.OptType = 2;
        NetworkSystem.Instance.SendMessage(vContext);
    }

    /// <summary>
    /// Replaces any previous cards with one instance of the card template per unit, makes sure each
    /// has a MemoryCard component, initialises it, and lays out the grid.
    /// </summary>
    void InitGame()
    {
        NGUITools.DestroyChildren(m_CardGrid.transform);
        List<CardUnit> vCardUnitList = GetRandomCardList(m_nCurrentLevel);
        for (int i = 0; i < vCardUnitList.Count; i++)
        {
            GameObject card = NGUITools.AddChild(m_CardGrid.gameObject, m_CardItemObj, true);
            MemoryCard vMemoryCard = this.CheckAndAddComp<MemoryCard>(card, true, null);
            vMemoryCard.InitItem(vCardUnitList[i]);
        }
        m_CardGrid.Reposition();
    }

    /// <summary>
    /// Collects the table rows for this round and draws one IconIndex for the whole round, so every
    /// card uses the same position in its row's IconList. Each row adds IconNum cards carrying the
    /// row's Id; for example, two rows with IconNum 2 give four units. The list is then reordered
    /// by the index array from PuzzleLogic.RandomArray over 0 to count-1.
    /// </summary>
    List<CardUnit> GetRandomCardList(int nRound)
    {
        List<CardUnit> vCardUnitList = new List<CardUnit>();
        List<Tab_JiYiCard> vDataJiYiCardList = new List<Tab_JiYiCard>();
        foreach (KeyValuePair<int, Tab_JiYiCard> kv in Tab_JiYiCard.Instance.GetData())
        {
            var JiYiCard = kv.Value;
            if (JiYiCard.Round == nRound) {
                vDataJiYiCardList.Add(JiYiCard);
            }
        }
        int IconIndex = RandomHelper.Instance.Range(0, 3);
        List<CardUnit> vTempCardUnitList = new List<CardUnit>();
        for (int i = 0; i < vDataJiYiCardList.Count; i++)
        {
            Tab_JiYiCard jiYiCard = vDataJiYiCardList[i];
            for (int j = 0; j < jiYiCard.IconNum; j++)
            {
                CardUnit card = new CardUnit();
                card.Id = jiYiCard.Id;
                card.CardName = jiYiCard.IconList[IconIndex];
                vTempCardUnitList.Add(card);
            }
        }
        int[] randomNum = PuzzleLogic.RandomArray(0, vTempCardUnitList.Count - 1, vTempCardUnitList.Count);
        for (int i = 0; i < randomNum.Length; i++)
        {
            vCardUnitList.Add(vTempCardUnitList[randomNum[i]]);
        }
        return vCardUnitList;
    }



    /// <summary>
    /// Sends operation 0 only once until the round ends, so repeated clicks do not send several
    /// start requests.
    /// </summary>
    public void StartBtnOnClick()
    {
        if (IsEnter == false)
        {
            IsEnter = true;
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask vContext = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask();
            vContext.OptType = 0;
            NetworkSystem.Instance.SendMessage(vContext);
        }
    }



    /// <summary>
    /// Plays the click sound, stops if the bag check fails, and requests reward type 0 only while
    /// the join reward is unclaimed.
    /// </summary>
    public void JoinBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (ActivityUtils.IsBagEnough() == false)
        {
            return;
        }
        if (ActivityUtils.IsJoinRewareDone() == false)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask vContext = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask();
            vContext.OptType = 3;
            vContext.RewardType = 0;
            NetworkSystem.Instance.SendMessage(vContext);
        }
    }

    /// <summary>
    /// Same flow as JoinBtnOnClick, but for the round reward (reward type 1).
    /// </summary>
    public void RoundBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (ActivityUtils.IsBagEnough() == false)
        {
            return;
        }
        if (ActivityUtils.IsRoundRewardDone() == false)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask vContext = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask();
            vContext.OptType = 3;
            vContext.RewardType = 1;
            NetworkSystem.Instance.SendMessage(vContext);
        }
    }

    /// <summary>
    /// Closing depends on the view: Start closes at once, Challenge asks for confirmation first,
    /// and End sends a type 2 reward request before closing.
    /// </summary>
    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        switch (m_CurrentStatus)
        {
            case EStatus.Start:
                UIManager.CloseUI(EUIINDEX.MemoryChallenge);
                break;
            case EStatus.Challenge:
                MessageBoxLogic.OpenOKCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{91003}"),
                     null, OnCloseEnsureClick, null, NGUIText.Alignment.Left);
                break;
            case EStatus.End:
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask vContext = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask();
                vContext.OptType = 3;
                vContext.RewardType = 2;
                NetworkSystem.Instance.SendMessage(vContext);

                UIManager.CloseUI(EUIINDEX.MemoryChallenge);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Confirmed leave during a round closes the panel and reports the round as lost with the
    /// clicks made so far.
    /// </summary>
    void OnCloseEnsureClick()
    {
        UIManager.CloseUI(EUIINDEX.MemoryChallenge);
        SendRoundEnd(false);
    }
    #endregion
}
