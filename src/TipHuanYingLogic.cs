/*
 * Shows a tip with a ten-second countdown and sends behaviour-log messages when it opens and when
 * it closes. It closes when the countdown runs out or when either of its two buttons is pressed.
 * Both paths restart path search for the first main-line mission, and the LogId sent tells them
 * apart.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class TipHuanYingLogic : ComponentBase
{
    private UILabel m_TimeLabel;
    private float m_TotalTime;
    private bool m_bIsSend;

    private void InitAttr()
    {
        m_TotalTime = 10;
    }

    private void InitInspector()
    {
        AttributeList att = GetAttrList();
        m_TimeLabel = att.m_lstLabel[0];
        att.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        att.m_lstUIButton[1].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();

        // LogId 3 marks the tip opening and is sent once from Awake.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog sendMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
        sendMsg.LogId = 3;
        NetworkSystem.Instance.SendMessage(sendMsg);
    }

    public override void Update()
    {
        // The label shows whole seconds by truncation, so 9.7 seconds left shows as 9. At zero or
        // below, CloseUI runs.
        m_TotalTime -= Time.deltaTime;
        if (m_TotalTime > 0f)
        {
            int time = (int)m_TotalTime;
            m_TimeLabel.text = time + StrDictionary.GetClientDictionaryString("#{1669202}");
        }
        else
        {
            CloseUI();
        }
    }

    #region
    /// <summary>
    /// This is the timeout path. It sends LogId 4, and m_bIsSend ensures that log goes out at most
    /// once even if this branch runs again.
    /// </summary>
    private void CloseUI()
    {
        UIManager.CloseUI(UINameConst.tip_huanying);
        List<MissionUnit> inProgressMissionList = GameManager.gameManager.MissionManager.GetMissionsByType(EMission_Type.EMT_MainLine);
        if (inProgressMissionList.Count > 0)
        {
            MissionUnit mainMission = inProgressMissionList[0];
            GameManager.gameManager.MissionManager.OnMissionPathSearch(mainMission, false);
        }

        if (!m_bIsSend)
        {
            m_bIsSend = true;
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog sendMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
            sendMsg.LogId = 4;
            NetworkSystem.Instance.SendMessage(sendMsg);
        }
    }
    #endregion

    #region
    /// <summary>
    /// Both buttons land here. LogId 5 is sent with no guard, so it goes out each time this runs.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(UINameConst.tip_huanying);
        List<MissionUnit> inProgressMissionList = GameManager.gameManager.MissionManager.GetMissionsByType(EMission_Type.EMT_MainLine);
        if (inProgressMissionList.Count > 0)
        {
            MissionUnit mainMission = inProgressMissionList[0];
            GameManager.gameManager.MissionManager.OnMissionPathSearch(mainMission, false);
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog sendMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
        sendMsg.LogId = 5;
        NetworkSystem.Instance.SendMessage(sendMsg);
    }
    #endregion
}
