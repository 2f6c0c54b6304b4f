/*
 * Keeps the guild defence event state on the client: open flag, phase, kills, gained experience,
 * next timers and flag positions and hp. Init loads a full state message after a reset, the Set
 * methods apply later changes and OnEnd resets to closed. Whenever the phase is above 0 the
 * check-begin flag is forced off, in Init, SetState and SetCheckBegin alike.
 */
using System.Collections.Generic;

using UnityEngine;

using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.GlobeDefine;

public class GuildDefenceData
{
    // 公会守卫战
    // 守卫数据
    private bool m_bIsOpen = false;
    /// <summary>
    /// -1 means no data; Init replaces it with 0 when the message leaves the field out.
    /// </summary>
    private int m_nState = -1;
    private int m_nKillCount = -1;
    private long m_lAddExp = -1;
    private long m_lNextTime = -1;

    // 特殊事件开始时间
    private long m_lSpecialNextTime = -1;
    public long SpecialNextTime
    {
        get { return m_lSpecialNextTime; }
    }

    private List<float> m_FlagPosX = new List<float>();
    private List<float> m_FlagPosZ = new List<float>();
    private List<int> m_FlagHp = new List<int>();
    private bool m_IsCheckBegin = false;

    public GuildDefenceData()
    {
        CleanUp();
    }

    public bool IsOpen
    {
        get { return m_bIsOpen; }
    }
    public int State
    {
        get { return m_nState; }
    }
    public int KillCount
    {
        get { return m_nKillCount; }
    }
    public long AddExp
    {
        get { return m_lAddExp; }
    }
    public long NextTime
    {
        get { return m_lNextTime; }
    }
    public List<float> FlagPosX
    {
        get { return m_FlagPosX; }
    }
    public List<float> FlagPosZ
    {
        get { return m_FlagPosZ; }
    }
    public List<int> FlagHp
    {
        get { return m_FlagHp; }
    }
    public bool IsCheckBegin
    {
        get { return m_IsCheckBegin; }
    }

    /// <summary>
    /// IsEnd is the negation of IsOpen, so it is true both before the first Init and after OnEnd.
    /// </summary>
    public bool IsEnd
    {
        get { return m_bIsOpen == false; }
    }

    /// <summary>
    /// m_IsCheckBegin is left as it is here; Init reassigns it from the message.
    /// </summary>
    private void CleanUp()
    {
        m_bIsOpen = false;
        m_nState = -1;
        m_nKillCount = -1;
        m_lAddExp = -1;
        m_lNextTime = -1;
        m_lSpecialNextTime = -1;
        m_FlagPosX.Clear();
        m_FlagPosZ.Clear();
        m_FlagHp.Clear();
    }

    public void Init(GC_GuildDefenceState vMsg)
    {
        CleanUp();
        m_bIsOpen = true;
        m_nState = (vMsg.StateSpecified ? vMsg.State : 0);
        m_nKillCount = (vMsg.KillCountSpecified ? vMsg.KillCount : 0);
        m_lAddExp = (vMsg.AddExpSpecified ? vMsg.AddExp : 0);
        // Unset timers stay -1 rather than 0, unlike the counters above.
        m_lNextTime = (vMsg.NextTimeSpecified ? vMsg.NextTime : -1);
        m_lSpecialNextTime = (vMsg.SpecialNextTimeSpecified ? vMsg.SpecialNextTime : -1);
        m_FlagPosX.AddRange(vMsg.FlagPosX);
        m_FlagPosZ.AddRange(vMsg.FlagPosZ);
        // With no hp in the message, three flags at 100 each are assumed.
        if (vMsg.FlagHp.Count > 0)
        {
            m_FlagHp.AddRange(vMsg.FlagHp);
        }
        else
        {
            for (int index = 0; index < 3; ++index)
            {
                m_FlagHp.Add(100);
            }
        }
        // Check-begin needs the field to be present and true; a phase above 0 then overrides it to
        // false.
        m_IsCheckBegin = vMsg.IsCheckBeginSpecified && vMsg.IsCheckBegin;

        if (m_nState > 0)
        {
            m_IsCheckBegin = false;
        }
    }

    public void SetState(int nState)
    {
        m_nState = nState;
        if (nState > 0)
        {
            m_IsCheckBegin = false;
        }
    }
    public void SetKillCount(int nKill)
    {
        m_nKillCount = nKill;
    }
    public void SetAddExp(long lExp)
    {
        m_lAddExp = lExp;
    }
    public void SetNextTime(long lTime)
    {
        m_lNextTime = lTime;
    }
    public void SetSpecialNextTime(long lTime)
    {
        m_lSpecialNextTime = lTime;
    }
    /// <summary>
    /// Replaces all flag hp values with a copy of the given list.
    /// </summary>
    public void SetFlagHp(List<int> lstHp)
    {
        m_FlagHp.Clear();
        m_FlagHp.AddRange(lstHp);
    }
    public void SetCheckBegin(bool bIsCheck)
    {
        m_IsCheckBegin = bIsCheck;

        if (m_nState > 0)
        {
            m_IsCheckBegin = false;
        }
    }

    public void OnEnd()
    {
        CleanUp();
    }
}
