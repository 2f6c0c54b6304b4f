/*
 * Builds and refreshes a festival panel with two lists: reward packets in m_RedPacketGrid and
 * tasks in m_MissionItemGrid, both filled from static tables and per-player mission data counters.
 * Awake binds the inspector references, hooks the panel's events and calls InitInfo, which
 * rebuilds the packet list and then the task list; RefreshMissionPanel repeats that full rebuild.
 * Per-packet state is read as bits of mission data values through the GetTreasureRecord overloads,
 * where a clear bit returns true. The level-up, claim and cancel handlers act on the RedPacketItem
 * children already in the grid rather than rebuilding, and CountDown writes the remaining time
 * into m_timeLable.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;


public class SpringFestivalRedPacketPanel : ComponentBase
{
    UIGrid m_RedPacketGrid;                   
    GameObject m_RedPacketObj;
    UIScrollView m_RedPacketList;
    UIScrollView m_MissionList;
    UIGrid m_MissionItemGrid;                 
    GameObject m_MissionItemObj;              
    UILabel m_Jifen;
    UILabel m_RemainTime;
    UILabel m_timeLable;
    UILabel m_DailyJiFen;

    /// <summary>
    /// Binds fields by fixed positions in the root AttributeList: six GameObjects, four labels and
    /// the first button, which opens help; reordering those lists in the prefab changes which
    /// object each field gets.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> objList = attrList.m_lstGameObj;
        m_RedPacketGrid = objList[0].GetComponent<UIGrid>();
        m_RedPacketObj = objList[1];
        m_RedPacketList = objList[2].GetComponent<UIScrollView>();
        m_MissionList = objList[3].GetComponent<UIScrollView>();
        m_MissionItemGrid = objList[4].GetComponent<UIGrid>();
        m_MissionItemObj = objList[5];
        List<UILabel> labelList = attrList.m_lstLabel;
        m_Jifen = labelList[0];
        m_RemainTime = labelList[1];
        m_timeLable = labelList[2];
        m_DailyJiFen = labelList[3];
        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickHelp));
    }

    /// <summary>
    /// The event carries a UI object name; IsEqualObjName filters it so only this panel's own awake
    /// adds the handlers, and HandleOnDisable removes the same five so registrations stay paired.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.SET_RedPacket_RESULT_BOttom_UI, InitButtomInfo);
        CEventManager.Instance.RegisterEvent(EEventType.REFRESH_RedPacket_MissionPanel, RefreshMissionPanel);
        CEventManager.Instance.RegisterEvent(EEventType.CANCEL_LINGQU, CancelBtn);

        CEventManager.Instance.RegisterEvent<int>(EEventType.LEVEL_UP_RedPacket, OnLevelUpRedPacket);
        CEventManager.Instance.RegisterEvent<int>(EEventType.LING_QU_RedPacket, OnLingQuRedPacket);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.SET_RedPacket_RESULT_BOttom_UI, InitButtomInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.REFRESH_RedPacket_MissionPanel, RefreshMissionPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.CANCEL_LINGQU, CancelBtn);

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.LEVEL_UP_RedPacket, OnLevelUpRedPacket);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.LING_QU_RedPacket, OnLingQuRedPacket);
    }

    /// <summary>
    /// Forwards the cancel event to every packet item currently in the grid; CheckAndAddComp
    /// supplies the RedPacketItem component on each child.
    /// </summary>
    public void CancelBtn()
    {
        if (m_RedPacketGrid == null)
            return;

        for (int i = 0; i < m_RedPacketGrid.transform.childCount; i++)
        {
            RedPacketItem tmpItem = CheckAndAddComp<RedPacketItem>(m_RedPacketGrid.GetChildList()[i].gameObject);
            tmpItem.OnClickCancelBtn();
        }

    }
    /// <summary>
    /// The incoming id is looked up only to get its AwardIdex; every grid child whose own record
    /// has that AwardIdex plays the level-up effect, so several rows can match.
    /// </summary>
    public void OnLevelUpRedPacket(int nId)
    {
        if (m_RedPacketGrid == null)
            return;
        Tab_SpringFestivalRedPacket info = DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetDataById(nId);
        if (info == null)
            return;
        for (int i = 0; i < m_RedPacketGrid.transform.childCount; i++)
        {
            if (CheckAndAddComp<RedPacketItem>(m_RedPacketGrid.GetChildList()[i].gameObject).vInfo.AwardIdex == info.AwardIdex)
            {
                CheckAndAddComp<RedPacketItem>(m_RedPacketGrid.GetChildList()[i].gameObject).PlayLevelUpEff();
            }

        }
    }
    /// <summary>
    /// Matches grid children by AwardIdex exactly as OnLevelUpRedPacket does, but plays the claim
    /// effect instead.
    /// </summary>
    public void OnLingQuRedPacket(int nId)
    {
        if (m_RedPacketGrid == null)
            return;
        Tab_SpringFestivalRedPacket info = DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetDataById(nId);
        if (info == null)
            return;
        for (int i = 0; i < m_RedPacketGrid.transform.childCount; i++)
        {
            if (CheckAndAddComp<RedPacketItem>(m_RedPacketGrid.GetChildList()[i].gameObject).vInfo.AwardIdex == info.AwardIdex)
            {
                CheckAndAddComp<RedPacketItem>(m_RedPacketGrid.GetChildList()[i].gameObject).PlayLingQuEff();
            }

        }
    }

    /// <summary>
    /// Tests bit Index of the packet record value and returns true when the bit is clear. Example:
    /// a value of 5 (binary 101) gives false for Index 0 and 2, true for Index 1.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalRedPacketRecord) & (1 << Index)) == 0)
            return true;
        else return false;
    }

    public void CountDown()
    {
        if (m_timeLable == null)
            return;
        DateTime et = GameManager.gameManager.ServerCfg.SpringFestivalRedPacketET;
        // Multiplying by 10000 turns a millisecond count into 100-nanosecond DateTime ticks, so
        // CurServerTime is read as milliseconds from DateTime's own zero point.
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime < et)
        {
            TimeSpan remaintime = et - curtime;
            // The day part is shown only when at least one whole day remains. Example: 1 day 2 h 3
            // min 4 s shows all four parts; with 0 days the text starts at hours.
            if (remaintime.Days != 0)
                m_timeLable.text = remaintime.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + remaintime.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + remaintime.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + remaintime.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            else
                m_timeLable.text = remaintime.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + remaintime.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + remaintime.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
        }
        else
        {
            // At or after the end time a fixed dictionary string replaces the countdown.
            m_timeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
            return;
        }

    }


    public override void Awake()
    {
        InitInspector();
        // The panel is already awake when this runs, so the handlers are registered directly; the
        // ET_UIAwake and ET_UIDispose subscriptions cover later awake and dispose broadcasts.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIAwake, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIDispose, HandleOnDisable);
        InitInfo();


    }

    /// <summary>
    /// Undoes Awake: drops the data event handlers first, then the awake and dispose subscriptions.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIAwake, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIDispose, HandleOnDisable);
    }
    public void InitRedPacketList()
    {
        if (m_RedPacketGrid == null)
            return;

        // Children are destroyed first so every rebuild starts from an empty grid.
        NGUITools.DestroyChildren(m_RedPacketGrid.transform);
        Tab_XianYuShengHuiBase speciallevelinfo = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(23);
        if (speciallevelinfo == null)
            return;

        // OpenRemainTimeLayIndex ends as the LevelLimit of the last row, in table enumeration
        // order, whose limit is at or below the level counter; the break stops at the first row
        // above it. It stays -1 if the first considered row is already too high, and then no row
        // matches in the passes below.
        int OpenRemainTimeLayIndex = -1;
        int treasureCnt = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalRedPacket);
        int cropLvMD = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)speciallevelinfo.StartWordLevelMd);
        foreach (Tab_SpringFestivalRedPacket vpInfo in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
        {
            // Rows with AwardIdex above 16 are skipped in all three passes.
            if (vpInfo.AwardIdex > 16)
                continue;
            if (vpInfo.LevelLimit <= cropLvMD)
            {
                OpenRemainTimeLayIndex = (int)(vpInfo.LevelLimit);
            }
            else
                break;
        }

        foreach (Tab_SpringFestivalRedPacket vpInfo in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
        {
            if (vpInfo.AwardIdex > 16)
                continue;
            if (vpInfo.LevelLimit != OpenRemainTimeLayIndex)
                continue;
            // A set bit for this AwardIdex in the turntable claim counter selects rows with Parm
            // 2; a clear bit selects rows with Parm 1, so each AwardIdex shows at most one
            // variant.
            bool LingquRecord = !GetTreasureRecord(vpInfo.AwardIdex, (int)EMissionDataId.EMDI_SpringWelfareTurntableLingQu);
            if (LingquRecord && vpInfo.Parm != 2)
                continue;
            if (!LingquRecord && vpInfo.Parm != 1)
                continue;

            // This pass adds rows whose packet record bit is clear and the next pass adds rows
            // whose bit is set, so clear-bit rows are placed first in the grid.
            if (!GetTreasureRecord(vpInfo.AwardIdex))
                continue;
            GameObject vRewardObject = NGUITools.AddChild(m_RedPacketGrid.gameObject, m_RedPacketObj, true);
            RedPacketItem vRewardItem = CheckAndAddComp<RedPacketItem>(vRewardObject);
            vRewardItem.InitReward(vpInfo, true, true);
            m_RedPacketGrid.Reposition();
        }

        foreach (Tab_SpringFestivalRedPacket vpInfo in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
        {
            if (vpInfo.AwardIdex > 16)
                continue;
            if (vpInfo.LevelLimit != OpenRemainTimeLayIndex)
                continue;
            bool LingquRecord = !GetTreasureRecord(vpInfo.AwardIdex, (int)EMissionDataId.EMDI_SpringWelfareTurntableLingQu);
            if (LingquRecord && vpInfo.Parm != 2)
                continue;
            if (!LingquRecord && vpInfo.Parm != 1)
                continue;

            if (GetTreasureRecord(vpInfo.AwardIdex))
                continue;
            GameObject vRewardObject = NGUITools.AddChild(m_RedPacketGrid.gameObject, m_RedPacketObj, true);
            RedPacketItem vRewardItem = CheckAndAddComp<RedPacketItem>(vRewardObject);
            vRewardItem.InitReward(vpInfo, true, true);
            m_RedPacketGrid.Reposition();
        }
        // Final layout pass and scroll reset after all rows are added.
        m_RedPacketGrid.Reposition();
        m_RedPacketList.ResetPosition();
    }

    public void InitButtomInfo()
    {
        if (m_MissionItemGrid == null)
            return;
        int TotalScore = 0;
        // The two score labels are written before the table lookup, so they update even if the
        // base row is missing.
        m_Jifen.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalRedPacket).ToString();
        m_DailyJiFen.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalRedPacketDaily).ToString();

        NGUITools.DestroyChildren(m_MissionItemGrid.transform);
        Tab_XianYuShengHuiBase speciallevelinfo = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(23);
        if (speciallevelinfo == null)
            return;
        // Picks the tier the same way as InitRedPacketList, but from the task table's WorldLimit
        // against the counter named by StartWordLevelMd; only tasks of that tier are listed.
        int OpenRemainTimeLayIndex = -1;
        int liziNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)speciallevelinfo.StartWordLevelMd);
        foreach (Tab_SpringFestivalMission vData in DataInstance<Tab_SpringFestivalMission>.Instance.GetData().Values)
        {
            if (vData.WorldLimit > liziNum)
                break;
            OpenRemainTimeLayIndex = (int)(vData.WorldLimit);
        }

        // Both passes walk the same list from GetAwardList2 and read each task's progress afresh.
        List<Tab_SpringFestivalMission> reList = GetAwardList2();
        for (int i = 0; i < reList.Count; i++)//未完成的先
        {
            if (reList[i].WorldLimit != OpenRemainTimeLayIndex)
                continue;
            // Progress is read from the mission data id stored in MDId; a value at or above
            // CountLimit places the task in the second pass instead of this one.
            int m_NeedNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(reList[i].MDId));
            if (m_NeedNum >= reList[i].CountLimit)
                continue;
            GameObject vRewardObject = NGUITools.AddChild(m_MissionItemGrid.gameObject, m_MissionItemObj, true);
            TotalScore += reList[i].CountLimit * reList[i].Score;
            RedPacketMissionItem vRewardItem = CheckAndAddComp<RedPacketMissionItem>(vRewardObject);
            vRewardItem.InitItem(reList[i]);
            m_MissionItemGrid.Reposition();
        }

        for (int i = 0; i < reList.Count; i++)//完成的后
        {
            if (reList[i].WorldLimit != OpenRemainTimeLayIndex)
                continue;
            int m_NeedNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(reList[i].MDId));
            if (m_NeedNum < reList[i].CountLimit)
                continue;
            GameObject vRewardObject = NGUITools.AddChild(m_MissionItemGrid.gameObject, m_MissionItemObj, true);
            TotalScore += reList[i].CountLimit * reList[i].Score;
            RedPacketMissionItem vRewardItem = CheckAndAddComp<RedPacketMissionItem>(vRewardObject);
            vRewardItem.InitItem(reList[i]);
            m_MissionItemGrid.Reposition();
        }
        Tab_ClientConfig record5 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(3102);
        if (record5 == null)
            return;
        // The remaining-time label shows the Param of a client config row as plain text; if that
        // row is missing the method returns before the final Reposition and ResetPosition.
        m_RemainTime.text = record5.Param.ToString();
        m_MissionItemGrid.Reposition();
        m_MissionList.ResetPosition();
    }

    public void RefreshMissionPanel()
    {
        InitInfo();
    }

    /// <summary>
    /// Packets are rebuilt before tasks; the two parts share no fields beyond the labels and grids
    /// each one writes.
    /// </summary>
    public void InitInfo()
    {
        InitRedPacketList();
        InitButtomInfo();
    }
    List<Tab_FestivalCarnivalMission> GetAwardList()
    {
        List<Tab_FestivalCarnivalMission> awList = new List<Tab_FestivalCarnivalMission>();
        foreach (KeyValuePair<int, Tab_FestivalCarnivalMission> pair in DataInstance<Tab_FestivalCarnivalMission>.Instance.GetData())
        {
            Tab_FestivalCarnivalMission info = pair.Value;
            awList.Add(info);
        }
        return awList;
    }
    public void OnClickHelp()
    {
        // Dictionary strings hold literal backslash-n sequences, which are turned into real line
        // breaks before the left-aligned help box opens.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{138101}").Replace(@"\n", "\n"), StrDictionary.GetClientDictionaryString("#{138100}"), NGUIText.Alignment.Left);
    }
    /// <summary>
    /// Copies every task row into a new list in the table's enumeration order, so callers can index
    /// it.
    /// </summary>
    List<Tab_SpringFestivalMission> GetAwardList2()
    {
        List<Tab_SpringFestivalMission> awList = new List<Tab_SpringFestivalMission>();
        foreach (KeyValuePair<int, Tab_SpringFestivalMission> pair in DataInstance<Tab_SpringFestivalMission>.Instance.GetData())
        {
            Tab_SpringFestivalMission info = pair.Value;
            awList.Add(info);
        }
        return awList;
    }
    /// <summary>
    /// Same bit test as the one-argument overload, against the mission data value named by md.
    /// </summary>
    public bool GetTreasureRecord(int Index, int md)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)md) & (1 << Index)) == 0)
            return true;
        else return false;
    }
}
