/*
 * Holds the client's view of the guild battle: the bracket of guild guids and names, round results
 * and phase, the live red-versus-blue scene figures, champion details and the end message.
 * InitGuildBattleInfo fills the bracket, InitGuildBattleSceneInfo fills the scene figures, and the
 * Set methods update them afterwards. InitGuildBattleSceneInfo begins with CleanUp, which also
 * empties the bracket, rounds and phase, so a bracket loaded before it is lost.
 * CanEnterGuildBattleScene combines the bracket, rounds and phase with a daily record kept in
 * mission data.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.GlobeDefine;

public class GuildBattleData
{
    private Dictionary<long, string> m_GuildBattleGuidDic = new Dictionary<long,string>();
    private List<SMDGuildBattleRound> m_RoundList = new List<SMDGuildBattleRound>();
    private EGuildBattleState m_State = EGuildBattleState.None;

    private SMDGuildBattleChampion m_Champion = new SMDGuildBattleChampion();
    private SMDKingAvatarData m_LeaderInfo = new SMDKingAvatarData();
    private SMDGuildData m_ChampionInfo = new SMDGuildData();

    private GC_GuildBattleEnd m_EndInfo = null;

    // 公会战场景
    private bool m_InGuildBattle = false;
    public bool InGuildBattle
    {
        get { return m_InGuildBattle; }
    }

    /// <summary>
    /// Guids and player counts use -1 for unknown, while points and hp start at 0.
    /// </summary>
    private long m_RedGuildGuid = -1;
    private long m_BlueGuildGuid = -1;
    private int m_RedPlayerCount = -1;
    private int m_BluePlayerCount = -1;
    private int m_RedPoint = 0;
    private int m_BluePoint = 0;
    private int m_MaxPoint = 0;
    /// <summary>
    /// One entry per flag holding its camp: 1 counts as red, 2 as blue, anything else as neither
    /// (see GetFlagCount).
    /// </summary>
    private List<int> m_FlagCamp = new List<int>();
    private int m_RedHp = 0;
    private int m_BlueHp = 0;
    private long m_EndTime = -1;
    private bool m_IsGuildBattleBegin = false;

    public long RedGuildGuid
    {
        get { return m_RedGuildGuid; }
    }
    public long BlueGuildGuid
    {
        get { return m_BlueGuildGuid; }
    }
    public int RedPlayerCount
    {
        get { return m_RedPlayerCount; }
    }
    public int BluePlayerCount
    {
        get { return m_BluePlayerCount; }
    }
    public int RedPoint
    {
        get { return m_RedPoint; }
    }
    public int BluePoint
    {
        get { return m_BluePoint; }
    }
    public int MaxPoint
    {
        get { return m_MaxPoint; }
    }
    /// <summary>
    /// These getters return the live collections, so callers that change them change this object's
    /// state.
    /// </summary>
    public List<int> FlagCamp
    {
        get { return m_FlagCamp; }
    }
    public int RedHp
    {
        get { return m_RedHp; }
    }
    public int BlueHp
    {
        get { return m_BlueHp; }
    }

    // 公会战数据
    public SMDGuildBattleChampion Champion
    {
        get { return m_Champion; }
    }
    public SMDGuildData ChampionInfo
    {
        get { return m_ChampionInfo; }
    }
    public SMDKingAvatarData LeaderInfo
    {
        get { return m_LeaderInfo; }
    }
    public Dictionary<long, string> GuildBattleGuidDic
    {
        get { return m_GuildBattleGuidDic; }
    }
    public List<SMDGuildBattleRound> RoundList
    {
        get { return m_RoundList; }
    }
    public EGuildBattleState State
    {
        get { return m_State; }
    }
    public long EndTime
    {
        get { return m_EndTime; }
    }
    public bool IsGuildBattleBegin
    {
        get { return m_IsGuildBattleBegin; }
    }

    //公会战结束
    public GC_GuildBattleEnd EndInfo
    {
        get { return m_EndInfo; }
    }

    public GuildBattleData()
    {
        CleanUp();
    }
    /// <summary>
    /// Every field returns to its default; the current champion object is changed in place, which
    /// also affects any instance passed earlier to SetChampion, while leader and champion info get
    /// fresh instances.
    /// </summary>
    public void CleanUp()
    {
        m_InGuildBattle = false;
        m_RedGuildGuid = -1;
        m_BlueGuildGuid = -1;
        m_RedPlayerCount = -1;
        m_BluePlayerCount = -1;
        m_RedPoint = 0;
        m_BluePoint = 0;
        m_MaxPoint = 0;
        FlagCamp.Clear();

        m_GuildBattleGuidDic.Clear();
        m_RoundList.Clear();
        m_State = EGuildBattleState.None;

        m_RedHp = 0;
        m_BlueHp = 0;

        m_Champion.GuildGuid = -1;
        m_Champion.WinCount = 0;
        m_Champion.LeaderAvatarData = new SMDKingAvatarData();

        m_LeaderInfo = new SMDKingAvatarData();
        m_IsGuildBattleBegin = false;
        m_ChampionInfo = new SMDGuildData();
        m_EndTime = -1;

        m_EndInfo = null;
    }

    public void InitGuildBattleSceneInfo(int nRedPoint,
                                        int nBluePoint,
                                        int nMaxPoint,
                                        long lRedGuild,
                                        long lBlueGuild,
                                        int nRedPlayerCount,
                                        int nBluePlayerCount,
                                        List<int> flag,
                                        int nRedHp,
                                        int nBlueHp,
                                        bool isBegin,
        
                                        long lEndTime)
    {
        // Wipes everything first, including bracket data from InitGuildBattleInfo, then marks the
        // player as inside the battle scene.
        CleanUp();
        m_InGuildBattle = true;
        m_RedGuildGuid = lRedGuild;
        m_BlueGuildGuid = lBlueGuild;
        m_RedPlayerCount = nRedPlayerCount;
        m_BluePlayerCount = nBluePlayerCount;
        m_RedPoint = nRedPoint;
        m_BluePoint = nBluePoint;
        m_MaxPoint = nMaxPoint;
        // The flag values are copied, so later changes to the caller's list are not seen here.
        FlagCamp.AddRange(flag);
        m_RedHp = nRedHp;
        m_BlueHp = nBlueHp;
        m_IsGuildBattleBegin = isBegin;
      
        m_EndTime = lEndTime;
        m_EndInfo = null;
    }

    public void InitGuildBattleInfo(List<long> lstGuid,
                                    List<string> lstName,
                                    List<SMDGuildBattleRound> lstRound,
                                    int nState)
    {
        m_GuildBattleGuidDic.Clear();
        m_State = (EGuildBattleState)nState;

        // In the Compete phase the entry at each index with index mod 4 equal to 3 swaps with the
        // next one, in both lists, which are changed in place. With eight guids a0..a7 only index
        // 3 swaps, giving a0 a1 a2 a4 a3 a5 a6 a7; index 7 has no next entry, and the loop then
        // moves to index 4, so no pair swaps twice.
        if (m_State == EGuildBattleState.Compete)
        {
            for (int index = 0; index < lstGuid.Count; ++index)
            {
                if (index % 4 == 3 && index < lstGuid.Count - 1)
                {
                    long nTempGuid = lstGuid[index];
                    lstGuid[index] = lstGuid[index + 1];
                    lstGuid[index + 1] = nTempGuid;

                    string sTempName = lstName[index];
                    lstName[index] = lstName[index + 1];
                    lstName[index + 1] = sTempName;
                }
            }
        }

        // Missing names become empty strings; guids must be unique because Dictionary.Add throws
        // on a repeated key.
        for (int i = 0; i < lstGuid.Count; ++i)
        {
            string sName = "";
            if (i < lstName.Count)
            {
                sName = lstName[i];
            }

            m_GuildBattleGuidDic.Add(lstGuid[i], sName);
        }

        m_RoundList.Clear();
        m_RoundList.AddRange(lstRound);
    }

    public void SetPoint(int nRedPoint, int nBluePoint)
    {
        // Zero or negative values leave the stored figure unchanged, so SetPoint(0, 15) keeps red
        // and sets blue to 15.
        if (nRedPoint > 0)
        {
            m_RedPoint = nRedPoint;
        }

        if (nBluePoint > 0)
        {
            m_BluePoint = nBluePoint;
        }
    }

    public void SetPlayerCount(int nRedCount, int nBlueCount)
    {
        // Same rule as SetPoint: only positive counts replace the stored ones.
        if (nRedCount > 0)
        {
            m_RedPlayerCount = nRedCount;
        }

        if (nBlueCount > 0)
        {
            m_BluePlayerCount = nBlueCount;
        }
    }

    public void SetRedHp(int nHp)
    {
        m_RedHp = nHp;
    }
    public void SetBlueHp(int nHp)
    {
        m_BlueHp = nHp;
    }

    public void SetGuildBattleTime(long lTime, bool isBegin)
    {
        m_IsGuildBattleBegin = isBegin;
        m_EndTime = lTime;
    }

    public void SetChampion(SMDGuildBattleChampion nChampion)
    {
        m_Champion = nChampion;
    }

    public void SetLeaderInfo(SMDKingAvatarData nLeaderInfo)
    {
        m_LeaderInfo = nLeaderInfo;
    }

    public void SetChampionInfo(SMDGuildData nChampionInfo)
    {
        m_ChampionInfo = nChampionInfo;
    }

    /// <summary>
    /// Counts flags by camp; for [1, 2, 1, 0] this gives red 2 and blue 1.
    /// </summary>
    public void GetFlagCount(out int nRed, out int nBlue)
    {
        nRed = 0;
        nBlue = 0;
        for (int index = 0; index < m_FlagCamp.Count; ++index)
        {
            int nFlagCamp = m_FlagCamp[index];
            if (nFlagCamp == 1)
            {
                nRed++;
            }
            else if (nFlagCamp == 2)
            {
                nBlue++;
            }
        }
    }

    public void SetGuildBattleEnd(GC_GuildBattleEnd vEnd)
    {
        m_EndInfo = vEnd;
    }

    //能否进入公会战场景
    public bool CanEnterGuildBattleScene(long lGuid)
    {
        // Only guilds listed in the bracket can enter.
        if (!GuildBattleGuidDic.ContainsKey(lGuid))
        {
            return false;
        }

        for (int index = 0; index < RoundList.Count; ++index)
        {
            SMDGuildBattleRound vRound = RoundList[index];

            // Any round with this guild on either side and a Win above 0 closes entry.
            if (vRound.RedGuild == lGuid || vRound.BlueGuild == lGuid)
            {
                if (vRound.Win > 0)
                {
                    return false;
                }
            }
        }

        // Entry is open only in the CheckBattle and CompeteBattle phases.
        if (State != EGuildBattleState.CheckBattle && State != EGuildBattleState.CompeteBattle)
        {
            return false;
        }

        // The stored record packs a day and a phase as (local year*10000 + month*100 + day) * 10 +
        // phase value; dividing by 10 and taking the remainder unpacks them.
        int oldValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_GuildBattleQualifyWin);
        int newValue = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        // A record made today in the current phase blocks a second entry.
        if (oldValue / 10 == newValue && oldValue % 10 == (int)State)
        {
            return false;
        }

        return true;
    }
}
