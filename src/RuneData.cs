/*
 * Keeps the client copy of the player's runes in two ordered lists: equipped slots and the rune
 * bag. In the slot list a Guid below zero marks an empty slot, and the list length is the number
 * of unlocked slots, at most 8 when added through AddRuneHole. Init loads both lists from a server
 * message, and EquipRuneUnit, AddRuneHole and the remove methods then edit them locally. The query
 * methods combine the lists with the Tab_RuneAttr, Tab_RuneLevelExp and item tables to decide
 * equip legality, level-up cost, experience totals and red points.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;

public class RuneData
{
    /// <summary>
    /// An index into this list is the slot position used by every index-based method.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> m_lstEquipedRuneUnit = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit>();
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> m_lstRuneDataBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit>();

    public RuneData()
    {
        CleanUp();
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> EquipedRuneList
    {
        get
        {
            return m_lstEquipedRuneUnit;
        }
    }

    public void CleanUp()
    {
        m_lstEquipedRuneUnit.Clear();
        m_lstRuneDataBag.Clear();
    }

    public void Init(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneData vData)
    {
        // Clearing first makes a repeated Init replace the lists instead of appending to them.
        CleanUp();

        //要保持原有的布局，所以不能转换到字典。
        m_lstEquipedRuneUnit.AddRange(vData.EquipedRuneList);
        m_lstRuneDataBag.AddRange(vData.RuneBagList);
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> RuneDataBag
    {
        get
        {
            return m_lstRuneDataBag;
        }
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit GetRuneUnitInBagByGuid(long lGuid)
    {
        for (int i = 0; i < m_lstRuneDataBag.Count; ++i)
        {
            var unit = m_lstRuneDataBag[i];
            if (unit.Guid == lGuid)
            {
                return unit;
            }
        }

        return null;
    }

    public bool IsEquipedRuneLock(int nIndex)
    {
        // With 3 unlocked slots, index 3 or -1 counts as locked.
        if (nIndex < 0 || nIndex >= m_lstEquipedRuneUnit.Count)
            return true;
        return false;
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit GetEquipedRuneUnitByIndex(int nIndex)
    {
        // Null covers out-of-range indexes, null entries and empty slots (Guid below zero), so
        // callers can treat null as "no rune here".
        if (nIndex < 0 || nIndex >= m_lstEquipedRuneUnit.Count)
            return null;
        var rune = m_lstEquipedRuneUnit[nIndex];
        if (rune == null)
            return null;

        if (rune.Guid < 0)
            return null;

        return rune;
    }

    public void EquipRuneUnit(long lGuid, int nIndex)
    {
        //拿到背包中的对应符文。
        var unitBag = GetRuneUnitInBagByGuid(lGuid);
        if (unitBag == null)
            return;

        if (nIndex < 0 || nIndex >= m_lstEquipedRuneUnit.Count)
            return;

        // Fields are copied instead of moving objects: the slot entry keeps its identity and takes
        // the bag rune's Guid, Id and Level.
        var unit = m_lstEquipedRuneUnit[nIndex];
        if (unit == null)
            return;

        //临时存起来。
        int nId = unit.Id;
        int nLevel = unit.Level;
        long lGuidTemp = unit.Guid;

        //直接操作
        unit.Guid = unitBag.Guid;
        unit.Id = unitBag.Id;
        unit.Level = unitBag.Level;

        // The same bag entry object is overwritten with the removed rune, so the bag keeps its
        // size; an empty slot (Guid -1) just consumes the bag entry.
        if (lGuidTemp > 0)//已经镶嵌了，则在背包中放置刚刚脱下的符文。
        {
            unitBag.Id = nId;
            unitBag.Level = nLevel;
            unitBag.Guid = lGuidTemp;
        }
        else//未镶嵌则移除。
        {
            m_lstRuneDataBag.Remove(unitBag);
        }
    }

    public bool IsAllUnLock()
    {
        return m_lstEquipedRuneUnit.Count >= 8;
    }

    public void AddRuneHole()
    {
        if (m_lstEquipedRuneUnit.Count >= 8)
            return;
        // New slots start empty, with Guid, Id and Level all -1; the cap of 8 matches IsAllUnLock.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit unit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit();
        unit.Guid = -1;
        unit.Id = -1;
        unit.Level = -1;
        m_lstEquipedRuneUnit.Add(unit);
    }

    public void RemoveRuneUnit(List<long> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            RemoveRuneUnitInBagByGuid(list[i]);
        }
    }

    public void RemoveRuneUnitInBagByGuid(long lGuid)
    {
        for (int i = 0; i < m_lstRuneDataBag.Count; ++i)
        {
            var unit = m_lstRuneDataBag[i];
            if (unit.Guid == lGuid)
            {
                m_lstRuneDataBag.RemoveAt(i);
            }
        }
    }

    public void SetRuneUnitLevel(int nIndex, int nLevel)
    {
        // Only occupied slots change, since the lookup returns null for empty or invalid ones.
        var unit = GetEquipedRuneUnitByIndex(nIndex);
        if (unit != null)
            unit.Level = nLevel;
    }

    //查询当前已镶嵌的符文中，是否存在属性相同的。
    public bool EquipedRuneContainAttr(int nId, int nExcept)
    {
        // nExcept is a slot index to skip; -1 matches no index, so every slot is checked. An
        // unknown nId returns false, negative attribute ids on either side are ignored, and any
        // shared non-negative id returns true.
        var dataInsert = DataInstance<Tab_RuneAttr>.Instance.GetDataById(nId);
        if (dataInsert == null)
            return false;

        for (int i = 0; i < m_lstEquipedRuneUnit.Count; ++i)
        {
            if (i == nExcept)
                continue;
            var unit = GetEquipedRuneUnitByIndex(i);
            if (unit == null)
                continue;
            var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(unit.Id);
            if (data == null)
                continue;

            for (int j = 0; j < data.AttrIDList.Count; ++j)
            {
                if (data.AttrIDList[j] < 0)
                    continue;
                for (int t = 0; t < dataInsert.AttrIDList.Count; ++t)
                {
                    if (dataInsert.AttrIDList[t] < 0)
                        continue;
                    if (dataInsert.AttrIDList[t] == data.AttrIDList[j])
                        return true;
                }
            }
        }
        return false;
    }

    public bool CanLevelUp(int nIndex)
    {
        var unitRune = GetEquipedRuneUnitByIndex(nIndex);
        if (unitRune == null)
            return false;

        //拿到本次符文
        var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(unitRune.Id);
        if (data == null)
            return false;
        // The cost comes from the Tab_RuneLevelExp row keyed by the current level, column
        // LevelupType-1; e.g. a LevelupType 2 rune at level 5 needs row 5's QualityList[1] in
        // rune-exp currency. A LevelupType below 1 gives an out-of-range column and returns false.
        var dataEXP = DataInstance<Tab_RuneLevelExp>.Instance.GetDataById(unitRune.Level);
        if (dataEXP == null)
            return false;

        int qualityIndex = data.LevelupType - 1;
        if (qualityIndex < 0 || qualityIndex >= dataEXP.QualityList.Count)
            return false;

        return GameManager.gameManager.PlayerDataPool.Money.GetMoney_RuneExp() >= dataEXP.QualityList[qualityIndex];
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit GetHighestLevelRuneUnit(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit unit = null;
        for (int i = 0; i < m_lstRuneDataBag.Count; ++i)
        {
            var unitTemp = m_lstRuneDataBag[i];
            if (unitTemp.Id == nId)
            {
                // The strict comparison keeps the first bag entry among equal levels; null is
                // returned when the bag has no rune with that id.
                if (unit == null || unit.Level < unitTemp.Level)
                    unit = unitTemp;
            }
        }
        return unit;
    }

    public int GetRuneCountById(int nId)
    {
        int n = 0;
        for (int i = 0; i < m_lstRuneDataBag.Count; ++i)
        {
            var unit = m_lstRuneDataBag[i];
            if (unit.Id == nId)
                ++n;
        }
        return n;
    }

    //分解精华显示，如果使用的是已经强化的材料，显示属性没变。
    public int GetRuneDecomposeSpar(int nId)
    {
        int nNumberSpar = 0;
        var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(nId);
        if (data == null)
            return 0;
        var dataCommon = DataInstance<Tab_CommonItem>.Instance.GetDataById(nId);
        if (dataCommon == null)
            return 0;

        // When a compound row exists for this id, its CostValue is the whole answer and the
        // attribute and quality checks below are skipped.
        var dataUpgrade = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(nId);
        if (dataUpgrade != null)
        {
            nNumberSpar += dataUpgrade.CostValue;
            return nNumberSpar;
        }

        // Any negative attribute id yields 0; otherwise the amount comes from a client config
        // entry per quality, and qualities other than purple, orange and red yield 0.
        for (int i = 0; i < data.AttrIDList.Count; ++i)
        {
            if (data.AttrIDList[i] < 0)
                return 0;
        }

        if (dataCommon.Quality == (int)EItemQuality.EQUALITY_PURPLE)
        {
            nNumberSpar += DataInstance<Tab_ClientConfig>.Instance.GetDataById((int)ETabClientConfigKey.SPAR_PURPLE).Param;
        }
        else if (dataCommon.Quality == (int)EItemQuality.EQUALITY_ORANGE)
        {
            nNumberSpar += DataInstance<Tab_ClientConfig>.Instance.GetDataById((int)ETabClientConfigKey.SPAR_ORANGE).Param;
        }
        else if (dataCommon.Quality == (int)EItemQuality.EQUALITY_RED)
        {
            nNumberSpar += DataInstance<Tab_ClientConfig>.Instance.GetDataById((int)ETabClientConfigKey.SPAR_RED).Param;
        }

        return nNumberSpar;
    }

    //拿总得经验，包含当前等级的一定比例的经验。
    public int GetRuneExp(long lGuid)
    {
        // Only the bag is searched, so an equipped rune's Guid returns 0 here; the unit overload
        // accepts any unit.
        var unit = GetRuneUnitInBagByGuid(lGuid);
        if (unit == null)
        {
            return 0;
        }
        return GetRuneExp(unit);
    }

    public int GetRuneExp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit vUnit)
    {
        //获取符文id对应属性的信息
        var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);
        if (data == null)
            return 0;
        // Base Exp plus everything spent on levelling; e.g. base 50 at level 3 with level costs 10
        // and 20 gives 80.
        return GetRuneComposeExp(vUnit) + data.Exp;
    }

    //镶嵌升级返回的经验
    public int GetRuneComposeExp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit vUnit)
    {
        if (vUnit == null)
            return 0;
        var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);
        if (data == null)
            return 0;
        int nExp = 0;
        // Sums the cost of each level already passed, rows 1 to Level-1: a level 3 rune adds rows
        // 1 and 2 of its quality column, and a level 1 rune adds nothing. Missing rows are
        // skipped, but an out-of-range column stops the sum.
        for (int n = 1; n < vUnit.Level; ++n)
        {
            var dataRuneLevelExp = DataInstance<Tab_RuneLevelExp>.Instance.GetDataById(n);
            if (dataRuneLevelExp == null)
                continue;
            int nQualityIndex = data.LevelupType - 1;
            if (nQualityIndex < 0 || nQualityIndex >= dataRuneLevelExp.QualityList.Count)
                break;
            nExp += dataRuneLevelExp.QualityList[nQualityIndex];
        }
        return nExp;
    }

    public bool CanShowRedPoint()
    {
        // An empty slot counts when some bag rune could go into it; an occupied slot counts when
        // it can be levelled.
        for (int i = 0; i < m_lstEquipedRuneUnit.Count; ++i)
        {
            var unit = m_lstEquipedRuneUnit[i];
            if (unit.Guid < 0)
            {
                if (CanEquip(i))
                    return true;
            }
            else
            {
                if (CanLevelUp(i))
                    return true;
            }
        }
        return false;
    }

    public bool CanEquip(int nPos)
    {
        // Only empty slots proceed; each bag rune is tested with -1 as the excluded slot, so
        // attribute conflicts are checked against every equipped rune.
        if (GetEquipedRuneUnitByIndex(nPos) != null)
            return false;

        for (int i = 0; i < m_lstRuneDataBag.Count; ++i)
        {
            if (CanEquip(m_lstRuneDataBag[i], nPos, -1))
                return true;
        }
        return false;
    }

    /// <summary>
    /// nPos itself is excluded from the conflict check, so a rune replacing the one in that slot is
    /// not blocked by the attributes it replaces. Runes with a negative LevelupType are never
    /// equippable.
    /// </summary>
    public bool CanEquip(long lGuid, int nPos)
    {
        if (nPos < 0 || nPos >= m_lstEquipedRuneUnit.Count)
            return false;

        var unitInsert = GetRuneUnitInBagByGuid(lGuid);
        if (unitInsert == null)
            return false;

        if (DataInstance<Tab_RuneAttr>.Instance.GetDataById(unitInsert.Id).LevelupType < 0)
            return false;

        //查询当前已镶嵌的符文中，是否存在属性相同的。
        if (EquipedRuneContainAttr(unitInsert.Id, nPos))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same rules as the Guid overload, but for a unit already in hand and with a separately chosen
    /// slot to exclude, which may differ from nPos.
    /// </summary>
    public bool CanEquip(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit vUnit, int nPos, int nExceptId)
    {
        if (nPos < 0 || nPos >= m_lstEquipedRuneUnit.Count)
            return false;

        if (vUnit == null)
            return false;

        if (DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id).LevelupType < 0)
            return false;

        //查询当前已镶嵌的符文中，是否存在属性相同的。
        if (EquipedRuneContainAttr(vUnit.Id, nExceptId))
        {
            return false;
        }
        return true;
    }

    //根据镶嵌经验计算级别。
    public int GetRuneLevelByExp(int nId, int nExp)
    {
        // Reverses GetRuneComposeExp: starting at level 1, each row's cost is subtracted while the
        // remaining exp covers it. With costs 10, 20, 40 and 35 exp: 25 left at level 2, 5 left at
        // level 3, then 5 < 40 stops, giving 3. The loop also ends at the first missing row or bad
        // column.
        int nLevel = 1;
        var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(nId);
        if (data == null)
            return nLevel;
        int nQualityIndex = data.LevelupType - 1;
        for (int n = 1; ; ++n)
        {
            var dataRuneLevelExp = DataInstance<Tab_RuneLevelExp>.Instance.GetDataById(n);
            if (dataRuneLevelExp == null)
                break;
            if (nQualityIndex < 0 || nQualityIndex >= dataRuneLevelExp.QualityList.Count)
                break;
            if (nExp < dataRuneLevelExp.QualityList[nQualityIndex])
                break;
            nExp -= dataRuneLevelExp.QualityList[nQualityIndex];
            ++nLevel;
        }
        return nLevel;
    }

    public bool CampareRune(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit vInsert, GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit vUnit)
    {

        // True when vInsert should rank ahead of vUnit: levelable runes first, then higher
        // quality, then higher id, then higher level; a full tie or any missing table row gives
        // false.
        var dataInsertCommon = DataInstance<Tab_CommonItem>.Instance.GetDataById(vInsert.Id);
        if (dataInsertCommon == null)
            return false;
        var dataInsert = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vInsert.Id);
        if (dataInsert == null)
            return false;

        var dataUnitCommon = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);
        if (dataUnitCommon == null)
            return false;
        var data = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vUnit.Id);
        if (data == null)
            return false;

        if (dataInsert.LevelupType >= 0 && data.LevelupType < 0)//优先选择可升级的。
            return true;
        if (dataInsert.LevelupType < 0 && data.LevelupType >= 0)//优先选择可升级的。
            return false;

        if (dataInsertCommon.Quality > dataUnitCommon.Quality)//优先选择品阶高的。
            return true;
        if (dataInsertCommon.Quality < dataUnitCommon.Quality)//优先选择品阶高的。
            return false;

        if (dataInsertCommon.Id > dataUnitCommon.Id)//优先选择id大的，存放品阶，品阶相同的符文。
            return true;
        if (dataInsertCommon.Id < dataUnitCommon.Id)//优先选择id大的，存放品阶，品阶相同的符文。
            return false;

        if (vInsert.Level > vUnit.Level)//优先选择高等级的, 对应品阶品级的符文。
            return true;
        return false;
    }
}
