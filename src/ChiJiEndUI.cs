/*
 * Shows the end-of-match result panel (rank, player count, kills, elapsed time, a rank judgment
 * text, the main player's head icon and a stack of judge badges) and closes it after a countdown.
 * Awake binds widgets by list position and subscribes to the broadcast UI enable and disable
 * events, so the OnChiJiEnd subscription follows this panel's own root object. ShowContent is the
 * entry point fired with the match result. It fills the labels, lays out the badges and starts a
 * one-second repeating timer. When the countdown reaches zero, or the exit button is pressed, UI
 * 442 is closed and an end message is sent to the server.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using ixlavo.hotfix;

//吃鸡结束界面
public class ChiJiEndUI : ComponentBase
{
    private UILabel m_RankLabel;
    private UILabel m_PeopleCountLabel;
    private UILabel m_InfoLabel;
    private UILabel m_NameLabel;
    private UILabel m_KillLabel;
    private UILabel m_TimeLabel;
    private UILabel m_TipLabel;
    private UILabel m_CountDownLabel;

    private UISprite m_HeadIcon;
    private GameObject m_No1Sprite;
    private GameObject[] m_Judge;
    private GameObject m_HelpTipGo;
    private GameObject[] m_Labels;

    /// <summary>
    /// Vertical step between stacked judge badges. At -40, each further visible badge sits 40 units
    /// below the previous one.
    /// </summary>
    private float m_PositionDelta;
    private int m_Counter;
    /// <summary>
    /// Set once the countdown has closed the panel, so later exit clicks and timer ticks return
    /// early.
    /// </summary>
    private bool bCountDownEnd;

    private ChiJiData ChiJiData
    {
        get { return GameManager.gameManager.PlayerDataPool.ChiJiData; }
    }

    private void InitAttr()
    {
        // Eight badge slots. Indices 0–4 follow the stage bits and 5–7 the rank brackets in
        // SetJudge, so this length must match both.
        m_Judge = new GameObject[8];
        m_Labels = new GameObject[2];
        m_PositionDelta = -40f;
    }

    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstGo = attrList.m_lstGameObj;
        List<UILabel> lstLabel = attrList.m_lstLabel;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UITexture> lstTexture = attrList.m_lstTexture;
        List<UIButton> lstBtn = attrList.m_lstUIButton;

        // Widgets are taken by fixed position in the attribute lists, so reordering entries on the
        // object breaks these bindings.
        m_RankLabel = lstLabel[0];
        m_PeopleCountLabel = lstLabel[1];
        m_InfoLabel = lstLabel[2];
        m_NameLabel = lstLabel[3];
        m_KillLabel = lstLabel[4];
        m_TimeLabel = lstLabel[5];
        m_TipLabel = lstLabel[6];
        m_CountDownLabel = lstLabel[7];

        m_HeadIcon = lstSprite[0];

        m_No1Sprite = lstGo[0];

        for (int i = 0; i < m_Judge.Length; i++)
        {
            // The game-object list holds the first-place sprite at 0, the eight badges at 1–8 and
            // the help tip and two labels at 9–11, so it needs at least 12 entries.
            // OnJudgeBtnClick tells the badges apart by object name.
            m_Judge[i] = lstGo[1 + i];
            UIEventListener.Get(lstGo[1 + i]).onClick = OnJudgeBtnClick;
        }

        m_HelpTipGo = lstGo[9];
        m_Labels[0] = lstGo[10];
        m_Labels[1] = lstGo[11];

        lstBtn[0].onClick.Add(new EventDelegate(OnExitBtnClick));
        lstBtn[1].onClick.Add(new EventDelegate(OnJudgeCloseClick));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();

        // Calling the enable handler directly subscribes OnChiJiEnd at once, without waiting for
        // an OnUIEnable event naming this panel.
        HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIDisable, HandleOnDisable);
    }

    void Start()
    {
        Init();
    }

    private void HandleOnEnable(string str)
    {
        // Enable events are broadcast for every UI; only the one carrying this panel's root name
        // adds the subscription.
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int, long, int, int, int>(EEventType.OnChiJiEnd, ShowContent);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<int, long, int, int, int>(EEventType.OnChiJiEnd, ShowContent);
    }

    public override void Dispose()
    {
        // Drops the result subscription first, then the two broadcast listeners that could add it
        // back.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIDisable, HandleOnDisable);
    }

    private void Init()
    {
        m_HelpTipGo.SetActive(false);
    }

    private void ShowContent(int nStage, long lGameStartTime, int KillNum, int AllPlayerCount, int RankId)
    {
        int nMyRank = RankId;
        // First place shows the dedicated sprite and hides the numeric rank and its two
        // surrounding labels; any other rank does the reverse.
        if (nMyRank == 1)
        {
            m_No1Sprite.SetActive(true);
            m_RankLabel.gameObject.SetActive(false);
            m_Labels[0].SetActive(false);
            m_Labels[1].SetActive(false);
        }
        else
        {
            m_No1Sprite.SetActive(false);
            m_RankLabel.gameObject.SetActive(true);
            m_RankLabel.text = nMyRank.ToString();
            m_Labels[0].SetActive(true);
            m_Labels[1].SetActive(true);
        }

        // Multiplying by 10000 turns milliseconds into DateTime ticks, so both times are
        // milliseconds counted from DateTime's zero. Example: a start of 1,000 and a current time
        // of 126,000 give 2 minutes 5 seconds, shown as "02:05".
        DateTime endTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        DateTime startTime = new DateTime(lGameStartTime * 10000);
        TimeSpan deltaTime = endTime - startTime;

        m_NameLabel.text = ObjManager.Instance.MainPlayer.BaseAttr.RoleName;
        m_PeopleCountLabel.text = AllPlayerCount.ToString();
        m_KillLabel.text = KillNum.ToString();
        // Only the Minutes and Seconds components are printed, so a 65-minute match shows as "05:"
        // plus its seconds.
        m_TimeLabel.text = deltaTime.Minutes.ToString("00") + ":" + deltaTime.Seconds.ToString("00");

        SetRankInfo(RankId);
        SetHeadIcon();
        SetJudge(nStage, nMyRank);
        // Every result restarts a 15-second countdown.
        BeginCountDown(15);
    }

    private void BeginCountDown(int nTime)
    {
        m_Counter = nTime;
        bCountDownEnd = false;
        m_CountDownLabel.text = string.Format("({0})", m_Counter);
        // Each tick calls UpdateTime. The label reads (15), then (14), and so on; the fifteenth
        // tick reaches (0) and ends the countdown.
        CreateAndAddTimer(1f, 1f, -1, false, "ChiJiEndUpdateTime", UpdateTime);
    }

    private void UpdateTime(object o)
    {
        m_Counter--;
        m_CountDownLabel.text = string.Format("({0})", m_Counter);
        if (m_Counter <= 0)
        {
            EndCountDown();
        }
    }

    private void EndCountDown()
    {
        // The close runs before the flag is set, so the guard in OnExitBtnClick does not block
        // this final close. After that, further ticks that drive the counter negative reach
        // OnExitBtnClick and return early.
        OnExitBtnClick();
        bCountDownEnd = true;
    }

    private void SetRankInfo(int nRank)
    {
        // The first reward row whose MinRank–MaxRank range contains the rank supplies the text. If
        // no row matches, the label keeps its old text. The struct enumerator is disposed by hand.
        Dictionary<int, Tab_ChiJiRewardBase>.Enumerator rewardEnum = DataInstance<Tab_ChiJiRewardBase>.Instance.GetData().GetEnumerator();
        while (rewardEnum.MoveNext())
        {
            Tab_ChiJiRewardBase data = rewardEnum.Current.Value;
            if (nRank >= data.MinRank && nRank <= data.MaxRank)
            {
                m_InfoLabel.text = StrDictionary.GetSimpleString(data.Judge);
                break;
            }
        }

        rewardEnum.Dispose();
    }

    private void SetHeadIcon()
    {
        // Resolves occupation, then role base, then character model. A missing row or a -1 id at
        // any step leaves the current head sprite unchanged.
        Tab_OccupationBase data = DataInstance<Tab_OccupationBase>.Instance.GetDataById(ObjManager.Instance.MainPlayer.MenPai);
        if (data == null)
        {
            return;
        }
        if (data.RoleBaseId == -1)
        {
            return;
        }

        Tab_RoleBaseAttr roleAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(data.RoleBaseId);
        if (roleAttr == null)
        {
            return;
        }
        if (roleAttr.CharModelID == -1)
        {
            return;
        }

        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleAttr.CharModelID);
        m_HeadIcon.spriteName = charModel.HeadPic;
    }

    private void SetJudge(int nStage, int nRank)
    {
        // Every badge is hidden first so that results from an earlier match do not linger.
        for (int i = 0; i < m_Judge.Length; i++)
        {
            m_Judge[i].SetActive(false);
        }
        int nActiveId = 0;
        for (int i = 0; i < 5; i++)
        {
            // Bits 0–4 of nStage each show one badge, stacked in bit order. Example: nStage 21
            // (binary 10101) shows badges 0, 2 and 4 at y 0, -40 and -80.
            if (BitOperator.GetBitFlag(nStage, i))
            {
                m_Judge[i].SetActive(true);
                m_Judge[i].transform.localPosition = new Vector3(0, m_PositionDelta*nActiveId, 0);
                nActiveId++;
            }
        }

        // One rank-bracket badge takes the next free slot. Continuing the example, rank 7 places
        // badge 6 at y -120. Rank 1 and ranks above 30 add none.
        if (nRank >= 2 && nRank <= 4)
        {
            m_Judge[5].SetActive(true);
            m_Judge[5].transform.localPosition = new Vector3(0, m_PositionDelta * nActiveId, 0);
        }
        else if (nRank >= 5 && nRank <= 10)
        {
            m_Judge[6].SetActive(true);
            m_Judge[6].transform.localPosition = new Vector3(0, m_PositionDelta * nActiveId, 0);
        }
        else if (nRank >= 11 && nRank <= 30)
        {
            m_Judge[7].SetActive(true);
            m_Judge[7].transform.localPosition = new Vector3(0, m_PositionDelta * nActiveId, 0);
        }
    }

    private void OnExitBtnClick()
    {
        if (bCountDownEnd)
        {
            return;
        }
        // Closes the panel, plays the click sound and notifies the server that the player is done
        // with the result screen.
        UIManager.CloseUI(442);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd SendMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        NetworkSystem.Instance.SendMessage(SendMsg);

    }

    //规则
    private void OnJudgeBtnClick(GameObject go)
    {
        // The badge is identified by parsing its object name. Names "0" to "7" pick the matching
        // tip text. Non-numeric or negative names do nothing, and larger numbers open the tip with
        // empty text.
        int nId = -1;
        if (int.TryParse(go.name, out nId))
        {
            if (nId >= 0)
            {
                string sValue = "";
                switch (nId)
                {
                    case 0:
                        sValue = StrDictionary.GetSimpleString(1663193);
                        break;
                    case 1:
                        sValue = StrDictionary.GetSimpleString(1663194);
                        break;
                    case 2:
                        sValue = StrDictionary.GetSimpleString(1663195);
                        break;
                    case 3:
                        sValue = StrDictionary.GetSimpleString(1663196);
                        break;
                    case 4:
                        sValue = StrDictionary.GetSimpleString(1663197);
                        break;
                    case 5:
                        sValue = StrDictionary.GetSimpleString(1663308);
                        break;
                    case 6:
                        sValue = StrDictionary.GetSimpleString(1663309);
                        break;
                    case 7:
                        sValue = StrDictionary.GetSimpleString(1663310);
                        break;
                    default:
                        break;
                }
                UIAnimationUtil.AddPopUIAnimation(2, m_HelpTipGo);
                m_TipLabel.text = sValue;
            }
        }
    }

    public void OnJudgeCloseClick()
    {
        // Plays the close animation and hides the tip only when the animation reports it has
        // finished.
        UIAnimationUtil.CommonCloseUI(m_HelpTipGo, OnCloseFinished);
    }

    private void OnCloseFinished()
    {
        m_HelpTipGo.SetActive(false);
    }
}
