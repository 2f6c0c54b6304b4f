/*
 * Keeps a player's star soul state: an overall level and experience, a list of units each with a
 * level and fly level, and two selection ids, all reset by InitStarSoulData. Unit setters update
 * matching entries or append a new one, and the getters return sentinels for absent units, which
 * the predicates rely on. The predicates combine config tables with the player's money, backpack
 * and owned skills to decide unlock, level-up, fly level-up, item decomposition and star sky skill
 * upgrades. The red-point methods return true at the first table entry that qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;
using Games.Item;

public class StarSoulData
{
    /// <summary>
    /// Units are matched by Id with linear scans; nothing here prevents two entries with the same
    /// Id.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit> m_lstStarSoul;
    private int m_Level;
    private long m_Exp;
    private int m_SelectId;
    private int m_FlySelectId;
    /// <summary>
    /// Index into both the player's MenPaiSkills and the Tab_OccupationBase SkillList, used to pick
    /// the base skill id in GetSkillExId.
    /// </summary>
    private const int GODSKILLINDEX = 5;

    public int Level { get { return m_Level; } }
    public long Exp { get { return m_Exp; } }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit> StarSoulList
    {
        get { return m_lstStarSoul; }
        // Replaces the list reference, so later setters and InitStarSoulData modify the assigned
        // list itself.
        set { m_lstStarSoul = value; }
    }

    public int SelectId
    {
        get { return m_SelectId; }
        set { m_SelectId = value; }
    }

    public int FlySelectId
    {
        get { return m_FlySelectId; }
        set { m_FlySelectId = value; }
    }

    public StarSoulData()
    {
        m_lstStarSoul = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit>();
        // -1 marks the level and both selections as not yet set.
        m_Level = -1;
        m_Exp = 0;
        m_SelectId = -1;
        m_FlySelectId = -1;
    }

    public void InitStarSoulData(int nLevel, long nExp, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit> lstStarSoul)
    {
        m_Level = nLevel;
        m_Exp = nExp;
        // The elements are copied into the existing list rather than keeping lstStarSoul, and both
        // selections go back to -1.
        m_lstStarSoul.Clear();
        m_lstStarSoul.AddRange(lstStarSoul);
        m_SelectId = -1;
        m_FlySelectId = -1;
    }

    public void SetStarSoulLevel(int nId, int nLevel)
    {
        bool bIsFind = false;
        // Every entry with a matching Id is updated, not just the first. If none exists, a new
        // unit is appended with only Id and Level set.
        for (int i = 0; i < m_lstStarSoul.Count; ++i)
        {
            if (m_lstStarSoul[i].Id == nId)
            {
                m_lstStarSoul[i].Level = nLevel;
                bIsFind = true;
            }
        }

        if (bIsFind == false)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit unit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit();
            unit.Id = nId;
            unit.Level = nLevel;
            m_lstStarSoul.Add(unit);
        }
    }

    /// <summary>
    /// Mirrors SetStarSoulLevel for FlyLevel; an appended unit gets only Id and FlyLevel.
    /// </summary>
    public void SetStarSoulFlyLevel(int nId, int nLevel)
    {
        bool bIsFind = false;
        for (int i = 0; i < m_lstStarSoul.Count; ++i)
        {
            if (m_lstStarSoul[i].Id == nId)
            {
                m_lstStarSoul[i].FlyLevel = nLevel;
                bIsFind = true;
            }
        }

        if (bIsFind == false)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit unit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit();
            unit.Id = nId;
            unit.FlyLevel = nLevel;
            m_lstStarSoul.Add(unit);
        }
    }

    public int GetStarSoulLevel(int nId)
    {
        for (int i = 0; i < m_lstStarSoul.Count; ++i)
        {
            if (m_lstStarSoul[i].Id == nId)
            {
                return m_lstStarSoul[i].Level;
            }
        }

        // -1 means the unit is absent. CanShowLevelRedPoint uses a value below 0 to choose the
        // unlock check and above 0 to choose the level-up check.
        return -1;
    }

    public int GetStarSoulFlyLevel(int nId)
    {
        for (int i = 0; i < m_lstStarSoul.Count; ++i)
        {
            if (m_lstStarSoul[i].Id == nId)
            {
                return m_lstStarSoul[i].FlyLevel;
            }
        }

        // Unlike GetStarSoulLevel, an absent unit reports fly level 0, which CanShowFlyRedPoint
        // passes on as the starting fly level.
        return 0;
    }

    public void SetLevelAnExp(int nLevel, long nExp)
    {
        // Only the overall level and experience change; the unit list is untouched.
        m_Level = nLevel;
        m_Exp = nExp;
    }

    public int GetStarSoulIdBySkillId(int nId)
    {
        // Returns the key of the first entry, in dictionary enumeration order, whose SkillList
        // holds the id, or -1 if none does.
        Dictionary<int, Tab_StarSoulUnitBase>.Enumerator iter = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            for (int i = 0; i < iter.Current.Value.SkillList.Count; ++i)
            {
                if (iter.Current.Value.SkillList[i] == nId)
                {
                    return iter.Current.Key;
                }
            }
        }
        return -1;
    }

    public int GetStarSoulIdByFlySkillId(int nId)
    {
        Dictionary<int, Tab_StarSoulUnitBase>.Enumerator iter = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            for (int i = 0; i < iter.Current.Value.FlySkillList.Count; ++i)
            {
                if (iter.Current.Value.FlySkillList[i] == nId)
                {
                    return iter.Current.Key;
                }
            }
        }
        return -1;
    }

    public bool CanStarSoulUnitLevelUp(int nId)
    {
        Tab_StarSoulUnitBase tab = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nId);
        if (tab == null)
            return false;

        int nLevel = GetStarSoulLevel(nId);
        // Absent (-1) and level-0 units cannot level up here; CanStarSoulUnLock covers them
        // instead.
        if (nLevel <= 0)
            return false;

        if (nLevel >= tab.MaxLevel)
            return false;

        // Level rows are keyed as Id * 100 + Level. For example, unit 3 at level 7 reads its cost
        // from row 307 and needs row 308 to exist.
        Tab_StarSoulUnitLevel tabLevel = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(nId * 100 + nLevel);
        if (tabLevel == null)
            return false;
        
        Tab_StarSoulUnitLevel nextTabLevel = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(nId * 100 + nLevel + 1);
        if (nextTabLevel == null)
            return false;

        // Only the money type and amount named in the current row are checked.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tabLevel.MoneyType) < tabLevel.MoneyCost)
            return false;

        return true;
    }

    public bool CanStarSoulFlyLevelUp(int nId, int Level)
    {
        // Fly rows are keyed as Id * 10000 + fly level. For example, unit 3 at fly level 2 reads
        // row 30002 and needs row 30003.
        int nLocalId = nId * 10000 + Level;
        Tab_StarSoulUnitBase unitbase = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nId);
        if (unitbase == null)
            return false;

        // Fly levels open only once the unit has reached its MaxLevel.
        if (GetStarSoulLevel(nId) < unitbase.MaxLevel)
            return false;

        Tab_StarSoulFlyBase tab = DataInstance<Tab_StarSoulFlyBase>.Instance.GetDataById(nLocalId);
        if (tab == null)
            return false;

        int Id = nLocalId + 1;
        Tab_StarSoulFlyBase nextTable = DataInstance<Tab_StarSoulFlyBase>.Instance.GetDataById(Id);
        if (nextTable == null)
            return false;
        // A next row with Cost -1 also ends the chain.
        if (nextTable.Cost == -1)
            return false;

        // The item and amount come from the current fly level's row.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.UseItem) < tab.Cost)
            return false;

        return true;
    }

    public bool CanStarSoulUnLock(int nId)
    {
        Tab_StarSoulUnitBase tab = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nId);
        if (tab == null)
            return false;

        // Only units with no positive level can unlock; absent ones report -1.
        if (GetStarSoulLevel(nId) > 0)
            return false;

        // UnLockType 1 needs unit UnLockParamList[0] at level UnLockParamList[1] or above. Type 2
        // needs that many of item UnLockParamList[0] in the backpack. Any other type never
        // unlocks, and both types read two list entries.
        if (tab.UnLockType == 1)
        {
            if (GetStarSoulLevel(tab.UnLockParamList[0]) < tab.UnLockParamList[1])
                return false;
        }
        else if (tab.UnLockType == 2)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.UnLockParamList[0]) < tab.UnLockParamList[1])
                return false;
        }
        else
        {
            return false;
        }

        return true;
    }

    public bool CanChangeModel(int nId)
    {
        Tab_StarSoulUnitBase tab = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nId);
        if (tab == null)
            return false;

        // An absent unit's -1 falls below any non-negative UnLockModel.
        if (GetStarSoulLevel(nId) < tab.UnLockModel)
            return false;

        return true;
    }

    public int GetSkillExId(int nId, int nMenPai)
    {
        int nSkillExId = -1;
        Tab_OccupationBase tabMenpai = DataInstance<Tab_OccupationBase>.Instance.GetDataById(nMenPai);
        if (tabMenpai == null)
            return nSkillExId;

        // The base id comes from the player's own skill list when it has more than GODSKILLINDEX
        // entries, otherwise from the occupation row's SkillList. nId is added as an offset. The
        // method returns -1 when the row is missing or neither list is long enough.
        if (GODSKILLINDEX < GameManager.Instance.PlayerDataPool.MenPaiSkills.Count)
            nSkillExId = GameManager.gameManager.PlayerDataPool.MenPaiSkills[GODSKILLINDEX] + nId;
        else if (GODSKILLINDEX < tabMenpai.SkillList.Count)
            nSkillExId = tabMenpai.SkillList[GODSKILLINDEX] + nId;

        return nSkillExId;
    }

    public int GetStarSkySkillMaxLevel(int nId, int nLevel, int nMenPai)
    {
        int nSkillLevel = -1;

        Tab_SkillEx tab = DataInstance<Tab_SkillEx>.Instance.GetDataById(GetSkillExId(nId, nMenPai));
        if (tab == null)
            return nSkillLevel;

        Tab_SkillLevel tabNextLevel = null;
        int nCurLevel = nLevel;
        // Walks Tab_SkillLevel upward from TheurgyUpID + nLevel until a row has NextLevel below 0
        // and returns that level; a missing row ends the walk with -1. Example: TheurgyUpID 5000
        // and nLevel 1, with rows 5001 to 5003 where only 5003 has NextLevel -1, gives 3.
        while (true)
        {
            tabNextLevel = DataInstance<Tab_SkillLevel>.Instance.GetDataById(tab.TheurgyUpID + nCurLevel);
            if (tabNextLevel == null)
                break;

            if (tabNextLevel.NextLevel < 0)
            {
                nSkillLevel = nCurLevel;
                break;
            }
            else
            {
                ++nCurLevel;
            }
        }

        return nSkillLevel;
    }

    public bool IsSkillMaxLevel(int nId, int nMenPai, int nLevel)
    {
        return IsSkillMaxLevel(GetSkillExId(nId, nMenPai), nLevel);
    }

    public bool IsSkillMaxLevel(int nSkillExId, int nLevel)
    {
        Tab_SkillEx tab = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillExId);
        // True only when the current level's row exists and has no next level; a missing row
        // counts as not maxed.
        if (tab != null)
        {
            int nSkillUpId = tab.TheurgyUpID + nLevel;
            Tab_SkillLevel tabSkillLevel = DataInstance<Tab_SkillLevel>.Instance.GetDataById(nSkillUpId);
            if (tabSkillLevel != null)
            {
                if (tabSkillLevel.NextLevel < 0)
                    return true;
            }
        }

        return false;
    }

    public int GetSkillLevel(int nId, int nMenPai)
    {
        return GetSkillLevel(GetSkillExId(nId, nMenPai));
    }

    public int GetSkillLevel(int nSkillExId)
    {
        Shark.OwnSkillData[] arrSkillData = GameManager.gameManager.PlayerDataPool.OwnSkillInfo;
        int nLevel = 0;
        // Returns the level of the first owned skill with this id, or 0 when the player lacks it.
        for (int i = 0; i < arrSkillData.Length; ++i)
        {
            if (arrSkillData[i].SkillId == nSkillExId)
            {
                nLevel = arrSkillData[i].SkillLevel;
                break;
            }
        }
        return nLevel;
    }

    public bool CanShowStarSoulRedPonit()
    {
        // Stops at the first true, so the later checks are skipped once one passes.
        return CanShowLevelRedPoint() || 
               GameManager.gameManager.PlayerDataPool.PetSoulStoneData.CanShowRedPoint(2) ||
               CanShowFlyRedPoint();
    }

    public bool CanShowLevelRedPoint()
    {
        Dictionary<int, Tab_StarSoulUnitBase>.Enumerator iter = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            int nLevel = GetStarSoulLevel(iter.Current.Key);
            // Owned units get the level-up check and absent ones (-1) the unlock check; units at
            // level 0 get neither here.
            if(nLevel > 0)
            {
                if(CanStarSoulUnitLevelUp(iter.Current.Key))
                    return true;
            }

            if(nLevel < 0)
            {
                if(CanStarSoulUnLock(iter.Current.Key))
                    return true;
            }
        }

        // When no unit qualifies, the result falls back to whether any backpack item can be
        // decomposed.
        return CanDecomposeStarSoulItem();
    }

    public bool CanShowFlyRedPoint()
    {
        Dictionary<int, Tab_StarSoulUnitBase>.Enumerator iter = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            // Only units exactly at MaxLevel are considered, using their current fly level, which
            // is 0 if unset.
            if (GetStarSoulLevel(iter.Current.Key) == iter.Current.Value.MaxLevel)
            {
                if (CanStarSoulFlyLevelUp(iter.Current.Key, GetStarSoulFlyLevel(iter.Current.Key)))
                    return true;
            }
        }
        return false;
    }

    public bool CanItemDecomposeByStarSoul(int nItemId)
    {
        // Items in the first table entry's ItemIdList are always decomposable. First throws on an
        // empty table, so the null check only covers a null entry.
        Tab_StarSoulUnitBase tabFirst = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().First().Value;
        if (tabFirst == null)
        {
            return false;
        }
        if (tabFirst.ItemIdList.Contains(nItemId))
        {
            return true;
        }
        Dictionary<int, Tab_StarSoulUnitBase>.Enumerator iter = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            // Otherwise the item must be the unlock item of an item-unlocked (type 2) unit that
            // allows decomposition and is already owned.
            if (iter.Current.Value.UnLockType == 2)
            {
                if (iter.Current.Value.CanDecompose)
                {
                    if (GetStarSoulLevel(iter.Current.Key) > 0)
                    {
                        if (nItemId == iter.Current.Value.UnLockParamList[0])
                            return true;
                    }
                }
            }
        }

        return false;
    }

    public bool CanDecomposeStarSoulItem()
    {
        List<CItem> list = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for (int i = 0; i < list.Count; ++i)
        {
            CItem item = list[i];
            // An item counts only if it is decomposable, has a common item table row and has a
            // positive count.
            if (CanItemDecomposeByStarSoul(item.ItemId) && item.GetCommonItemTab != null && item.ItemCount > 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool CanShowButtonStarSkyRedPoint(int nId, int nMenPai)
    {
        int nSkillExId = GetSkillExId(nId, nMenPai);
        Tab_SkillEx tabSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillExId);
        if (tabSkillEx == null)
            return false;

        int nCurLevel = GetSkillLevel(nSkillExId);
        // Maxed skills and missing level rows never show. Otherwise the player must have both the
        // item and the gold named in the current level's row.
        if (IsSkillMaxLevel(nSkillExId, nCurLevel))
            return false;

        int nLocalId = tabSkillEx.TheurgyUpID + nCurLevel;
        Tab_SkillLevel tabLevel = DataInstance<Tab_SkillLevel>.Instance.GetDataById(nLocalId);
        if (tabLevel == null)
            return false;

        int nPayItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabLevel.ItemID);
        long nPayGold = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tabLevel.GoldType);
        if (nPayItem >= tabLevel.PayItem && nPayGold >= tabLevel.PayGold)
        {
            return true;
        }

        return false;
    }

    public bool CanShowStarSkyRedPoint()
    {
        int nMenpai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        // Each Tab_SkillSkinBase key is passed as the offset nId with the player's MenPai, and the
        // first upgradable one returns true.
        Dictionary<int, Tab_SkillSkinBase>.Enumerator iter = DataInstance<Tab_SkillSkinBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            if (CanShowButtonStarSkyRedPoint(iter.Current.Key, nMenpai))
                return true;
        }

        return false;
    }
}
