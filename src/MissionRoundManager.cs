/*
 * Reads round-mission values packed into MissionManager's mission data and offers a confirm box
 * for accepting a round mission. Each round config id c owns data id 2c and data id 2c+1. Data id
 * 2c splits into the part above and below one million. Data id 2c+1 splits into the part above and
 * below ten thousand. Puzzle values sit in a separate block starting at
 * eMDD_RoundPuzzleCorrectStart. Negative stored values read as 0 throughout. Other helpers map
 * between mission ids and round config ids through the SubId column of Tab_MissionBase.
 */
using System.Collections.Generic;
using Shark;
using ProtoBuf;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Mission;

public class MissionRoundManager
{

    public static MissionRoundManager Instance
    {
        get
        {
            return m_Instance;
        }
    }
    private static readonly MissionRoundManager m_Instance = new MissionRoundManager();

   

    /// <summary>
    /// -1 until ShowRoundDoubleBox stores an id. The id is kept afterwards, so OK always uses the
    /// latest one shown.
    /// </summary>
    private int m_nRoundConfigId = -1;

    public void ShowRoundDoubleBox(int nRoundConfigId)
    {
        m_nRoundConfigId = nRoundConfigId;
        string strNotice = StrDictionary.GetClientDictionaryString("#{11406}", new object[]{
        });
        // OK calls ContinueAcceptRoundMission; Cancel closes the box.
        MessageBoxLogic.OpenOKCancelBox(strNotice, string.Empty, ContinueAcceptRoundMission, CancelBox);
    }

    void ContinueAcceptRoundMission()
    {
        if (m_nRoundConfigId != -1)
        {           
            GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_nRoundConfigId);
        }
    }

    void CancelBox()
    {
        UIManager.CloseUI(UIInfo.MessageBoxDouble);
    }

    public int GetRoundInSection(int nRoundConfigId)
    {
        // Example: config 5 reads data id 11. A stored 30007 gives 3 here and 7 from GetSection.
        int nDataId = nRoundConfigId * 2 + 1;
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            nRealValue = 0;
        }
        int nKey = 10000;
        return nRealValue / nKey;
    }

    public int GetSection(int nRoundConfigId)
    {
        int nDataId = nRoundConfigId * 2 + 1;
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            nRealValue = 0;
        }
        int nKey = 10000;
        return nRealValue % nKey;
    }

    public int GetRoundInCDTime(int nRoundConfigId)
    {
        int nDataId = nRoundConfigId * 2;
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            nRealValue = 0;
        }
        // Example: config 5 reads data id 10. A stored 2000450 gives 2 here and 450 from
        // GetCoolDownTime.
        int nKey = 10000 * 100;
        int nValue = nRealValue / nKey;
        return nValue;
    }

    public int GetCoolDownTime(int nRoundConfigId)
    {
        int nDataId = nRoundConfigId * 2;
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            nRealValue = 0;
        }
        int nKey = 10000 * 100;
        return nRealValue % nKey;
    }

    public int GetPuzzleCorrect(int nRoundConfigId)
    {
        int nDataId = GetPuzzleDataId(nRoundConfigId);
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            return 0;
        }
        return nRealValue;
    }

    public int GetPuzzleMoney(int nRoundConfigId)
    {
        int nDataId = GetPuzzleDataId(nRoundConfigId) + 1;
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            return 0;
        }
        return nRealValue;
    }

    public int GetPuzzleExp(int nRoundConfigId)
    {
        int nDataId = GetPuzzleDataId(nRoundConfigId) + 2;
        int nRealValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)nDataId);
        if (nRealValue < 0)
        {
            return 0;
        }
        return nRealValue;
    }

    int GetPuzzleDataId(int nRoundConfigId)
    {
        // Configs from 20 upward each own five consecutive ids; GetPuzzleCorrect, GetPuzzleMoney
        // and GetPuzzleExp read offsets 0, 1 and 2. Example: config 22 gives start + 10, so money
        // comes from start + 11.
        return (nRoundConfigId - 20) * 5 + (int)EMissionDataId.eMDD_RoundPuzzleCorrectStart;
    }

    /// <summary>
    /// Puzzle missions take the id from parameter 12 of their mission unit and round missions from
    /// the table's LogicID. The result is -1 for other types, or for a puzzle mission with no unit.
    /// </summary>
    public static int GetPuzzleId(Tab_MissionBase vMissionBase)
    {
        if (vMissionBase.LogicType == (int)EMission_Type.eMT_Puzzle)
        {
            Shark.MissionUnit missionUnit = GameManager.gameManager.MissionManager.GetMissionUnit(vMissionBase.Id);
            if (missionUnit != null)
            {
                return missionUnit.Param[12];
            }
        }
        else if (vMissionBase.LogicType == (int)EMission_Type.eMT_Round)
        {
            return vMissionBase.LogicID;
        }

        return -1;
    }

    /// <summary>
    /// Returns the first accepted mission, in dictionary order, whose table row has this SubId, or
    /// -1 when none matches.
    /// </summary>
    public int GetMissionIdByRoundConfigId(int nRoundConfigId)
    {
        Dictionary<int, MissionUnit>.ValueCollection values = GameManager.gameManager.MissionManager.Missions.MissionDict.Values;
        foreach (MissionUnit unit in values)
        {
            if (unit.MissionId != -1 &&unit.State == (int)EMission_State.eMState_Accepted)
            {
                Tab_MissionBase missionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(unit.MissionId);
                if (missionBase != null)
                {
                    if (missionBase.SubId == nRoundConfigId)
                    {
                        return unit.MissionId;
                    }
                }
            }
        }
        return -1;
    }

    public static int GetMissionRoundConfigId(int nMissionId)
    {
        Tab_MissionBase missionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
        if (missionBase != null)
        {
            return missionBase.SubId;
        }
        return -1;
    }


    /// <summary>
    /// General and MVP types ask TimeCheckHelp with the day and MVP refresh types; any other type
    /// returns -1.
    /// </summary>
    public int NowCoolDown(int type)
    {
        switch ((EMission_RoundCooldownType)type)
        {
            case EMission_RoundCooldownType.eMRCT_General:
                return TimeCheckHelp.CheckRefreshTime(0, ERefreshType.REFRESH_DAY);

            case EMission_RoundCooldownType.eMRCT_MVP:
                return TimeCheckHelp.CheckRefreshTime(0, ERefreshType.REFRESH_MVP);

            default:
                return -1;
        }
    }
}
