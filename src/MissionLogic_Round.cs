/*
 * Drives a round-mission tab: it shows whether the round reward can be claimed and sends the claim
 * request for the current mission. When a reward arrives, it counts the amount up digit by digit
 * on a label, then shows an effect, a money tip and a chat message. Completion is judged by
 * comparing the rounds done in the cooldown period with Rounds × Sessions from the config row at
 * m_nRoundConfigId. Awake and Dispose override the base without calling it, so this class does not
 * subscribe to the enable, disable or info-change events itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ixlavo.hotfix;
using Shark;

  /// <summary>
/// The logic of maney tab.
/// </summary>
public class MissionLogic_Round : MissionLogic_Base
{
    public UILabel m_TipLabel;

    // reward group on unacceptable
    public GameObject m_RewardGroup;

    // reward group on has get
    public GameObject m_RewardGet;

    // reward number label
    public UILabel m_NumLabel;


    public UILabel m_TimesLabel;

    /// <summary>
    /// Digit width of the number label; the counting coroutine sets it to 6 or 8.
    /// </summary>
    protected int m_nNumCount;

    protected int m_nRoundConfigId; 

    // dict sting of todays mission accepted
    protected string m_timesDict;

    // dict string of today round missions
    protected string m_RoundsDict;

    public GameObject m_Effect;
    public GameObject m_EffectRoot;

    public override void Awake()
    {

    }

    public override void Dispose()
    {

        m_MissionInfos = null;
        m_CurrentMissionUnit = null;
    }

    protected void UpdateRoundInfos()
    {
        Tab_MissionRoundConfig tab_MissionRoundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(m_nRoundConfigId);
        if (tab_MissionRoundConfig == null)
        {
            return;
        }

        // With no current unit, the claim button is shown disabled and the times label hidden. If
        // Rounds is 10 and Sessions 2, reaching 20 finished rounds swaps the group for the
        // already-claimed marker.
        if (m_CurrentMissionUnit == null)
        {
            // last mission;            
            m_RewardGroup.SetActive(true);            
            SetBtnActive(m_RewardGroup, false);
            m_TimesLabel.gameObject.SetActive(false);

            int RoundInCDTime = MissionRoundManager.Instance.GetRoundInCDTime(m_nRoundConfigId);
            int totalTimes = tab_MissionRoundConfig.Rounds * tab_MissionRoundConfig.Sessions;

            if (RoundInCDTime >= totalTimes)
            {
                m_RewardGet.SetActive(true);
                m_RewardGroup.SetActive(false);
            }

            return;
        }

        // The button is enabled only while the current mission is the last of its round.
        bool bLast = GameManager.gameManager.MissionManager.IsLastRoundMission(m_CurrentMissionUnit.MissionId);        
        m_RewardGroup.SetActive(true);       
        SetBtnActive(m_RewardGroup, bLast);
    }

    public virtual void RefreshReward(int nRoundCofingId, int nReward)
    {
        OnRefreshReward(nRoundCofingId, nReward);

        // The animation is keyed by m_nRoundConfigId rather than the id passed in.
        UpdateNum(m_nRoundConfigId, nReward);

        Tab_MissionRoundConfig tab_MissionRoundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(m_nRoundConfigId);
        if (tab_MissionRoundConfig == null)
        {
            return;
        }
        int nRoundInCDTime = MissionRoundManager.Instance.GetRoundInCDTime(m_nRoundConfigId);
        int totalTimes = tab_MissionRoundConfig.Rounds * tab_MissionRoundConfig.Sessions;

        if (nRoundInCDTime >= totalTimes)
        {
            m_RewardGet.SetActive(true);
            m_RewardGroup.SetActive(false);
        }

        UpdateMissionInfos();
    }

    public virtual void OnRefreshReward(int nRoundCofingId, int nReward)
    {
    }

    /// <summary>
    /// Plays the summary of mission with number animation
    /// </summary>
    /// <param name="nMissionId"></param>
    /// <param name="nReward"></param>
    protected void UpdateNum(int nMissionId, int nReward)
    {
        if (m_NumLabel)
        {
            AddAndProcessCoroutine(UpdateNumPerFrame(nMissionId, nReward));
        }    
    }

    private string GetNumStr(int nReward, int nLength)
    {
        string strReward = nReward.ToString();

        if (strReward.Length > nLength)
        {
            // Keeps the last nLength digits or pads with zeros: 42 with length 8 shows 00000042,
            // and 123456789 shows 23456789.
            strReward = strReward.Substring(strReward.Length - nLength, nLength);
        }
        else
        {
            strReward = strReward.PadLeft(nLength, '0');
        }
        return strReward;
    
    }

    private IEnumerator UpdateNumPerFrame(int nMissionId, int nReward)
    {
        int nCur = 0;
        int nPow = 0;
        // The first frame uses the width left from the previous run, since the width is only set
        // inside the loop. A reward of zero or less skips the loop and goes straight to the
        // effects.
        m_NumLabel.text = GetNumStr(nCur, m_nNumCount);
        while (nCur < nReward)
        {
            if (nMissionId == 11)
                m_nNumCount = 6;
            else
                m_nNumCount = 8;

            yield return new WaitForEndOfFrame();
            // Counts one digit place per step: each frame adds the current power of ten until nCur
            // matches nReward's lower digits, then moves to the next place. For 305, five frames
            // add 1, the tens place is already done, and three frames add 100, ending at 305.
            if (nCur < nReward % (int)Mathf.Pow(10, nPow + 1))
            {
                nCur += (int)Mathf.Pow(10, nPow);
            }
            else
            {
                nPow += 1;
            }
            m_NumLabel.text = GetNumStr(nCur, m_nNumCount);
        }

        // The id 11 case shows the TCOIN effect, tip and chat message; any other id uses COIN.
        if (nMissionId == 11)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_richang_02", m_NumLabel.gameObject, 0, "BG_ui_richang_01", 1000);
            MessageTipManager.ShowMoneyTips(HotUtils.GetMoneyName(Shark.MONEYTYPE.MONEY_TCOIN),
                HotUtils.GetMoneyIcon(Shark.MONEYTYPE.MONEY_TCOIN), 7, nReward);
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ESystemMessageType_MissionRew,
                                                                    Shark.MONEYTYPE.MONEY_TCOIN, nReward);
        }            
        else
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_richang_01", m_NumLabel.gameObject, 0, "BG_ui_richang_01", 1000);
            MessageTipManager.ShowMoneyTips(HotUtils.GetMoneyName(Shark.MONEYTYPE.MONEY_COIN),
                HotUtils.GetMoneyIcon(Shark.MONEYTYPE.MONEY_COIN), 7, nReward);
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ESystemMessageType_MissionRew,
                                                                    Shark.MONEYTYPE.MONEY_COIN, nReward);
        }

    }

    private void SetBtnActive(GameObject vParent, bool bActive)
    {
        Transform tran = vParent.transform.Find("Active");
        if (tran)
        {
            tran.gameObject.SetActive(bActive);
        }

        tran = vParent.transform.Find("DeActive");
        if (tran)
        {
            tran.gameObject.SetActive(!bActive);
        }

        // The button effect is created only while m_EffectRoot has exactly one child.
        if (m_EffectRoot.transform.childCount == 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_richangrnewulingqu_anniu_01", m_EffectRoot, 0, "BG_FirstEffect");
        }
        
       
    }


    #region Ongetreward on

    public void OnGetRewardClick(GameObject m_Go)
    {   if (m_CurrentMissionUnit != null)
        {
            // Does nothing without a current mission; otherwise the claim request carries only its
            // id.
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetRoundMissionReward_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetRoundMissionReward_Ask();
            vAsk.MissionId = m_CurrentMissionUnit.MissionId;
            Shark.NetworkSystem.Instance.SendMessage(vAsk);

        }
    }
    #endregion
}
