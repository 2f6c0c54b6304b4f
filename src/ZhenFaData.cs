/*
 * Holds the player's list of learned ZhenFa entries (Id, Level, Exp) and the selected one, which
 * is stored as a single number combining the id and the level. InitData replaces both, and the
 * other methods look up entries by Id with a linear scan, returning the first match. IsMaxLevel
 * checks Tab_FormationLevel for a row at id plus next level to decide whether a further level
 * exists.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class ZhenFaData
{
    // 列表
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa> m_ZhenFaList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa>();
    /// <summary>
    /// Encodes id and level together: the hundreds part is the id and the last two digits are the
    /// level.
    /// </summary>
    private int m_CurSelectZhenFa = (int)EZhenFaType.ZFT_NONE;

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa> ZhenFaList
    {
        get
        {
            return m_ZhenFaList;
        }
    }
    public int CurSelectZhenFaId
    {
        // Integer division drops the level digits. Example: 1203 / 100 * 100 = 1200, and 1203 %
        // 100 gives level 3.
        get { return m_CurSelectZhenFa / 100 * 100; }
    }
    public int CurSelectZhenFaLevel
    {
        get { return m_CurSelectZhenFa % 100; }
    }

    public void InitData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa> lstData, int nSelectId)
    {
        m_ZhenFaList.Clear();
        // The list object is kept and refilled, so references taken from ZhenFaList stay valid.
        m_ZhenFaList.AddRange(lstData);

        m_CurSelectZhenFa = nSelectId;
    }

    public void ChangeZhenFa(int nId)
    {
        m_CurSelectZhenFa = nId;
    }

    //学习新阵法
    public void LearnNewZhenFa(int nId)
    {
        // Appended with no duplicate check, so learning an Id twice adds a second entry that the
        // lookups never reach.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa zhenFa = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa();
        zhenFa.Id = nId;
        zhenFa.Level = 1;
        zhenFa.Exp = 0;

        m_ZhenFaList.Add(zhenFa);
    }

    public void ImproveZhenFa(GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa nZhenFa)
    {
        // Only the first entry with the same Id is updated, in place; an unknown Id changes
        // nothing.
        foreach (var zhenFa in m_ZhenFaList)
        {
            if (zhenFa.Id == nZhenFa.Id)
            {
                zhenFa.Level = nZhenFa.Level;
                zhenFa.Exp = nZhenFa.Exp;
                break;
            }
        }
    }

    //设置阵法等级
    public void SetLevel(int nId, int nLevel)
    {
        foreach (var zhenFa in m_ZhenFaList)
        {
            if (zhenFa.Id == nId)
            {
                zhenFa.Level = nLevel;
                break;
            }
        }
    }
	
    public int GetLevel(int nId)
    {
        foreach (var zhenFa in m_ZhenFaList)
        {
            if (zhenFa.Id == nId)
            {
                return zhenFa.Level;
            }
        }

        // An Id that was never learned gives level 0 and, in GetExp, exp 0.
        return 0;
    }

    //设置阵法经验
    public void SetExp(int nId, int nExp)
    {
        foreach (var zhenFa in m_ZhenFaList)
        {
            if (zhenFa.Id == nId)
            {
                zhenFa.Exp = nExp;
                break;
            }
        }
    }  

    public int GetExp(int nId)
    {
        foreach (var zhenFa in m_ZhenFaList)
        {
            if (zhenFa.Id == nId)
            {
                return zhenFa.Exp;
            }
        }

        return 0;
    }

    //查询是否激活
    public bool Active(int nId)
    {
        foreach (var zhenFa in m_ZhenFaList)
        {
            if (zhenFa.Id == nId)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsMaxLevel(int nId)
    {
        // Example: nId 1200 at level 3 looks up row 1204; a missing row means max level. An
        // unlearned Id checks nId + 1.
        int nNextLevel = GetLevel(nId) + 1;
        int nNextDataId = nId + nNextLevel;

        if (DataInstance<Tab_FormationLevel>.Instance.GetDataById(nNextDataId) == null)
        {
            return true;
        }
        return false;
    }
}
