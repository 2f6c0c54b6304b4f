/*
 * Keeps a list of JieSoulStone units, each an id with a level, and answers level-up questions
 * about them. Init replaces the list, AddJieSoulStoneUnit updates or appends by id, and
 * GetJieSoulStoneLevel reads by id with 0 when absent. CanLevelUp combines the table's level cap,
 * the backpack count of the table's item and that item's minimum player level. CanShowRedPoint
 * asks this for every table id.
 */
using System;
using System.Collections.Generic;
using Shark;

public class JieSoulStoneData
{
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit> JieSoulStoneList
    {
        get
        {
            return m_lstJieSoulStoneList;
        }
    }

    public Int32 JieSoulSelectIndex = -1;

    /// <summary>
    /// Holds the unit objects themselves, so updates through AddJieSoulStoneUnit also change units
    /// that were passed into Init.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit> m_lstJieSoulStoneList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit>();

    public JieSoulStoneData()
    {
        m_lstJieSoulStoneList.Clear();
    }

    /// <summary>
    /// Copies the entries, not the list, so later changes to the caller's list are not seen. A null
    /// list makes AddRange throw.
    /// </summary>
    public void Init(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit> list)
    {
        m_lstJieSoulStoneList.Clear();
        m_lstJieSoulStoneList.AddRange(list);
    }

    /// <summary>
    /// Updates the first unit with a matching id in place; only when none matches is a new unit
    /// appended. This keeps one entry per id.
    /// </summary>
    public void AddJieSoulStoneUnit(Int32 nId, Int32 nLevel)
    {
        for (int i = 0; i < m_lstJieSoulStoneList.Count; ++i)
        {
            if (m_lstJieSoulStoneList[i].Id == nId)
            {
                m_lstJieSoulStoneList[i].Level = nLevel;
                return;
            }
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit newUnit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit();
        newUnit.Id = nId;
        newUnit.Level = nLevel;
        m_lstJieSoulStoneList.Add(newUnit);
    }

    public Int32 GetJieSoulStoneLevel(Int32 nId)
    {
        for (int i = 0; i < m_lstJieSoulStoneList.Count; ++i)
        {
            if (m_lstJieSoulStoneList[i].Id == nId)
            {
                return m_lstJieSoulStoneList[i].Level;
            }
        }

        // Unknown ids read as level 0.
        return 0;
    }

    /// <summary>
    /// Stops at the first table id that can level up.
    /// </summary>
    public bool CanShowRedPoint()
    {
        foreach (var kv in Shark.DataInstance<Tab_JieSoulStone>.Instance.GetData())
        {
            if (CanLevelUp(kv.Key))
            {
                return true;
            }
        }

        return false;
    }

    public bool CanLevelUp(Int32 nId)
    {
        Tab_JieSoulStone tabDataById = DataInstance<Tab_JieSoulStone>.Instance.GetDataById(nId);
        if (null == tabDataById)
        {
            return false;
        }

        // The table row's Level is the cap; at or above it, no further level is possible.
        if (GetJieSoulStoneLevel(nId) >= tabDataById.Level)
        {
            return false;
        }

        // At least one of the row's item must be in the backpack, and the player's level must
        // reach that item's MinLevelRequire.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabDataById.ItemID) <= 0)
        {
            return false;
        }

        Tab_CommonItem tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(tabDataById.ItemID);
        if (null == tabCommonItem)
        {
            return false;
        }

        Int32 nNeedLevel = tabCommonItem.MinLevelRequire;

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nNeedLevel)
        {
            return false;
        }

        return true;
    }
}
