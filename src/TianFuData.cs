/*
 * Holds the player's talent state: unspent points and a list of talent units, each an id and a
 * level. Init, LevelUpTianFu, SetUnusePoint and ResetTianFu write the values they are given. The
 * Can* methods read this state against the Tab_TianFuBase table to decide whether a talent may be
 * unlocked or raised, and they can show a tip for the first check that fails. GetTypePoint, which
 * sums levels per talent type, feeds the type-based unlock rule.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class TianFuData
{
    private int m_UnusePoint;
    
    public int UnusePoint
    {
        get { return m_UnusePoint; }
    }
    
    /// <summary>
    /// Live list returned by TianFuList, so callers that change it change this object's state.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit> m_TianFuList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit>();
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit> TianFuList
    {
        get { return m_TianFuList;}
    }

    public TianFuData()
    {
        CleanUp();
    }

    private void CleanUp() 
    {
        m_UnusePoint = 0;
        m_TianFuList.Clear();
    }

    /// <summary>
    /// CleanUp runs first, so the given list replaces the old units and is not merged with them.
    /// </summary>
    public void Init(int nUnuse, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit> list)
    {
        CleanUp();

        m_UnusePoint = nUnuse;
        m_TianFuList.AddRange(list);
    }

    public void SetUnusePoint(int nPoint)
    {
        m_UnusePoint = nPoint;
    }

    /// <summary>
    /// nPoint is stored as the new unspent count as it is given; nothing is subtracted here. A
    /// missing id is added as a new unit, otherwise only its level changes.
    /// </summary>
    public void LevelUpTianFu(int nId, int nLevel, int nPoint)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit unit = GetTianFuUnit(nId);

        if (unit == null)
        {
            unit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit();
            unit.Id = nId;
            unit.Level = nLevel;

            m_TianFuList.Add(unit);
        }
        else
        {
            unit.Level = nLevel;
        }

        m_UnusePoint = nPoint;
    }

    /// <summary>
    /// Linear search that returns the first unit with a matching id, or null when none matches.
    /// </summary>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit GetTianFuUnit(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit unit = null;
        for (int i = 0; i < m_TianFuList.Count; ++i)
        {
            if (m_TianFuList[i].Id == nId)
            {
                unit = m_TianFuList[i];
                break;
            }
        }

        return unit;
    }

    /// <summary>
    /// Drops every talent unit and keeps only the new point count.
    /// </summary>
    public void ResetTianFu(int nPoint)
    {
        CleanUp();
        m_UnusePoint = nPoint;
    }

    /// <summary>
    /// Adds up the levels of owned units whose table row has the given Type; a unit with no table
    /// row is skipped. For example, units of type 1 at levels 2 and 3 give 5.
    /// </summary>
    public int GetTypePoint(int nType)
    {
        int nPoint = 0;
        for (int i = 0; i < m_TianFuList.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit unit = m_TianFuList[i];
            Tab_TianFuBase data = DataInstance<Tab_TianFuBase>.Instance.GetDataById(unit.Id);

            if (data != null && data.Type == nType)
            {
                nPoint += unit.Level;
            }
        }

        return nPoint;
    }

    /// <summary>
    /// Checks in order: spare points, the table row, the MenPai match, then each unlock condition.
    /// Only the first failure returns, and only it shows a tip.
    /// </summary>
    public bool CanUnlock(int nId, bool isShowTips = false)
    {
        if (m_UnusePoint <= 0)
        {
            if (isShowTips)
            {
                MessageTipManager.ShowTips(4108);
            }

            return false;
        }

        Tab_TianFuBase data = DataInstance<Tab_TianFuBase>.Instance.GetDataById(nId);
        if (null == data)
        {
            return false;
        }

        // A MenPai of 0 or less means any player may unlock the talent.
        if (data.MenPai > 0 && data.MenPai != GameManager.gameManager.PlayerDataPool.AttrData.MenPai)
        {
            return false;
        }

        // The three unlock lists are read as parallel entries, so the loop stops at the shortest
        // one. Entries with type 0 or less are skipped, as are enum values with no case, so they
        // never block.
        for (int i = 0; i < data.UnLockTypeList.Count; ++i)
        {
            if (i >= data.UnLockIdList.Count || i >= data.UnLockValueList.Count)
            {
                break;
            }

            if (data.UnLockTypeList[i] > 0)
            {
                ETianFuUnlockType eUnlockType = (ETianFuUnlockType)data.UnLockTypeList[i];
                switch (eUnlockType)
                {
                    case ETianFuUnlockType.ETianFuUnlockType_TianFuType:
                        {
                            int type = data.UnLockIdList[i];
                            // Needs the summed levels of talent type UnLockIdList[i] to reach
                            // UnLockValueList[i].
                            if (GetTypePoint(type) < data.UnLockValueList[i])
                            {
                                if (isShowTips)
                                {
                                    // Type 1 picks one dictionary string and every other type
                                    // picks the second.
                                    string typeStr = type == 1 ? StrDictionary.GetClientDictionaryString("#{1672018}") : StrDictionary.GetClientDictionaryString("#{1672019}");
                                    MessageTipManager.ShowTips(4107, typeStr);
                                }

                                return false;
                            }
                        }
                        break;
                    case ETianFuUnlockType.ETianFuUnlockType_TianFuId:
                        {
                            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit unit = GetTianFuUnit(data.UnLockIdList[i]);
                            // Needs the talent UnLockIdList[i] to be owned at level
                            // UnLockValueList[i] or higher.
                            if (null == unit || unit.Level < data.UnLockValueList[i])
                            {
                                if (isShowTips)
                                {
                                    MessageTipManager.ShowTips(4106);
                                }

                                return false;
                            }
                        }
                        break;
                }
            }
        }

        return true;
    }

    public bool CanLevelUp(int nId, bool isShowTips = false)
    {
        if (m_UnusePoint <= 0)
        {
            if (isShowTips)
            {
                MessageTipManager.ShowTips(4108);
            }

            return false;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit unit = GetTianFuUnit(nId);
        if (null == unit)
        {
            // A talent that is not owned yet can only be raised by unlocking it, so the unlock
            // rules decide.
            return CanUnlock(nId, isShowTips);
        }

        Tab_TianFuBase data = DataInstance<Tab_TianFuBase>.Instance.GetDataById(nId);
        if (null == data)
        {
            return false;
        }

        if (unit.Level >= data.MaxLevel)
        {
            if (isShowTips)
            {
                MessageTipManager.ShowTips(4105);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Tries every table key with tips turned off and stops at the first one that can be raised.
    /// </summary>
    public bool CanAnyLevelUp()
    {
        bool bRet =  false;
        foreach (var item in DataInstance<Tab_TianFuBase>.Instance.GetData())        
        {
            if (CanLevelUp(item.Key, false))
            {
                bRet = true;
                break;
            }
        }

        return bRet;
    }

    public bool CanShowCombatUpBtn()
    {
        bool bHave = false;
        foreach (var item in DataInstance<Tab_TianFuBase>.Instance.GetData())
        {
            if (CanLevelUp(item.Key, false))
            {
                bHave = true;
                break;
            }
        }

        // Same scan as CanAnyLevelUp, and it also needs at least 5 unspent points.
        return bHave && UnusePoint >= 5;
    }
}
