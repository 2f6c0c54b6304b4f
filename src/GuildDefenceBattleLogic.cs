/*
 * Displays the guild defence battle status: a state line, kill count, gained experience, a waiting
 * or target description, and an optional countdown warning. All values come from the
 * GuildDefenceBattle data on the guild manager. Init copies them into the widgets at startup and
 * again on every ReceiveGuildDefeceState event. ResetWarnPanel keeps the countdown end in EndTime,
 * and Update redraws it every frame.
 */
using Shark;
using Games.GlobeDefine;
using UnityEngine;

public class GuildDefenceBattleLogic : ComponentBase
{
    public UILabel State;
    public UILabel KillCount;
    public UILabel AddExp;

    public GameObject WaitPanel;
    public UILabel WaitLabel;
    public GameObject TargetPanel;
    public UILabel TargetLabel;

    public UILabel Warnning;
    public GameObject WarnPanel;

    private GuildDefenceData GuildDefence
    {
        get
        {
            return GameManager.gameManager.GuildManager.GuildDefenceBattle;
        }
    }


    public override void Awake()
    {
        // Widgets are taken by position from the game object list, indices 0 to 8, and the labels
        // are fetched as components of those objects.
        AttributeList attrList =  rootObj.GetComponent<AttributeList>();
        State = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        KillCount = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        AddExp = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        WaitPanel = attrList.m_lstGameObj[3];
        WaitLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        TargetPanel = attrList.m_lstGameObj[5];
        TargetLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        Warnning = attrList.m_lstGameObj[7].GetComponent<UILabel>();
        WarnPanel = attrList.m_lstGameObj[8];

        CEventManager.Instance.RegisterEvent(EEventType.ReceiveGuildDefeceState, Init);
        OnEnable();
    }
    
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ReceiveGuildDefeceState, Init);
    }
    public void OnEnable()
    {
        Init();
    }

    public override void Update()
    {
        UpdateSpecial();
    }


    public void Init()
    {
        ResetGuildDefenceState(GuildDefence.State);
        ResetKillCount(GuildDefence.KillCount);
        ResetAddExp(GuildDefence.AddExp);
        ResetWarnPanel(GuildDefence.SpecialNextTime);
    }
    private void ResetGuildDefenceState(int nState)
    {
        // The colour is reset to quality colour 0 first, so a highlight from an earlier state does
        // not stay on the label.
        UIManager.SetLabelColor(State, ColorManager.ItemQualityColor[0]);
        if (nState == 0)
        {
            // State 0 shows one of two waiting texts, and the IsCheckBegin one is highlighted with
            // quality colour 5. Any other state formats its number into the text.
            if (GuildDefence.IsCheckBegin == true)
            {
                UIManager.SetLabel(State, StrDictionary.GetClientDictionaryString("#{10437}"));
                UIManager.SetLabelColor(State, ColorManager.ItemQualityColor[5]);
            }
            else
            {
                UIManager.SetLabel(State, StrDictionary.GetClientDictionaryString("#{10416}"));
            }
        }
        else
        {
            UIManager.SetLabel(State, StrDictionary.GetClientDictionaryString("#{10415}", nState));
        }

        ResetDescPanel(nState);
    }
    private void ResetKillCount(int nCount)
    {
        UIManager.SetLabel(KillCount, nCount.ToString());
    }
    private void ResetAddExp(long lExp)
    {
        UIManager.SetLabel(AddExp, ixlavo.hotfix.Utils.GetBigValueString(lExp));
    }
    private void ResetDescPanel(int nState)
    {
        // Exactly one of the two panels is active: the wait panel for state 0, the target panel
        // otherwise.
        WaitPanel.SetActive(nState == 0);
        TargetPanel.SetActive(nState != 0);
        if (nState == 0)
        {
            UIManager.SetLabel(WaitLabel, StrDictionary.GetClientDictionaryString("#{10434}"));
        }
        else
        {
            UIManager.SetLabel(TargetLabel, StrDictionary.GetClientDictionaryString("#{10417}"));
        }
    }
    private void ResetWarnPanel(long lEndTime)
    {
        // A negative end time means no warning: the panel is hidden and UpdateSpecial stops
        // refreshing.
        EndTime = lEndTime;
        if (lEndTime < 0)
        {
            WarnPanel.SetActive(false);
        }
        else
        {
            WarnPanel.SetActive(true);
        }
        UpdateSpecial();
    }
    private void UpdateSpecial()
    {
        if (EndTime < 0)
        {
            return;
        }
        // Redrawn every frame, so the time left from UITool.GetLeftTime counts down without
        // needing a new state event.
        UIManager.SetLabel(Warnning, StrDictionary.GetClientDictionaryString("#{10404}", UITool.GetLeftTime(EndTime)));
        
    }

    /// <summary>
    /// Stays -1 until the first Init, so Update does nothing before data is applied.
    /// </summary>
    long EndTime = -1;
}
