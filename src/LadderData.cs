/*
 * Stores a ladder opponent's profile, all set at construction and editable through public setters.
 * It also collects per-round results in call order. The result list starts empty in the
 * constructor, and RoundResultList returns that same list, not a copy, so callers see later
 * additions and can change it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LadderData 
{
    //挑战对手的数据
    public string TargetServerName
    {
        get;
        set;
    }

    public string TargetName
    {
        get;
        set;
    }

    public int TargetProfession
    {
        get;
        set;
    }

    public long TargetHp
    {
        get;
        set;
    }

    public int TargetLvl
    {
        get;
        set;
    }

    public long TargetCombatPower
    {
        get;
        set;
    }

    public string TargetPlatformName
    {
        get;
        set;
    }

    public int TargetHeadPeiShiId
    {
        get;
        set;
    }
    List<int> m_RoundResultList;
    public List<int> RoundResultList
    {
        get 
        {
            return m_RoundResultList;
        }
    }

    public LadderData(string strTargetServerName, string strTargetName, int nTargetProfession, long lTargetHp, string strTargetPlatformName, int nTargetLvl, long lTargetCombatPower, int nTargetHeadPeiShiId)
    {
        TargetServerName = strTargetServerName;
        TargetName = strTargetName;
        TargetProfession = nTargetProfession;
        TargetHp = lTargetHp;
        TargetPlatformName = strTargetPlatformName;
        TargetLvl = nTargetLvl;
        TargetCombatPower = lTargetCombatPower;
        m_RoundResultList = new List<int>();
        TargetHeadPeiShiId = nTargetHeadPeiShiId;
    }


    #region 阵容循环结果
    /// <summary>
    /// Appends without checks, so duplicates and any int value are kept in arrival order.
    /// </summary>
    public void AddLadderRoundResult(int nRet)
    {
        m_RoundResultList.Add(nRet);
    }
    #endregion
}
