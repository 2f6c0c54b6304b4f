/*
 * Holds one player's JuHun units in three places (ordered equip slots, one core slot, and a bag)
 * and answers equip, level-up, compose, decompose and split questions against the Shark config
 * tables. Every change goes through the Init, Add, Equip, UnEquip, Remove and Compose methods,
 * which edit slot units in place and re-sort the bag with CampareTo. An empty slot is a unit with
 * Guid -1, Id 0 and Level 0, and a null core means its hole is still locked. The bag order depends
 * on the current slot state, because the sort key puts equippable units first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JuHunData 
{
    /// <summary>
    /// Slots are never removed, only reset to the empty marker (Guid -1, Id 0, Level 0), so a
    /// unit's index stays its hole position.
    /// </summary>
    List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> m_EquipedJuHunList;   //装备上的魂印  按孔位排序，有空的为112233..解锁
    /// <summary>
    /// Null until UnLockCoreHole or InitJuHunData gives it a unit; a Guid of -1 means unlocked but
    /// empty.
    /// </summary>
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit m_JuHunCoreUnit;            //装备上的核心魂印
    List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> m_JuHunBagList;        //魂印背包  按排序规则排序
	public JuHunData()
    {
        m_EquipedJuHunList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit>();
        m_JuHunCoreUnit = null;
        m_JuHunBagList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit>();
    }


    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> EquipedJuHunList 
    { 
        get
        {
            return m_EquipedJuHunList;
        }
    }

    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit JuHunCoreUnit
    { 
        get
        {
            return m_JuHunCoreUnit;
        }
    }

    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> JuHunBagList
    { 
        get
        {
            return m_JuHunBagList;
        }
    }

    //初始化魂印数据
    public void InitJuHunData(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> equip, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit core, List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> baglist)
    {
        // The equipped list and core are assigned before the bag is sorted, because CampareTo
        // calls CanEquipJuHunData, which reads both.
        m_EquipedJuHunList.Clear();
        // AddRange copies the references into the list, so later in-place edits to slot units also
        // change the objects the caller passed in.
        m_EquipedJuHunList.AddRange(equip); //装备上的魂印
        m_JuHunCoreUnit = core;
        m_JuHunBagList.Clear();
        m_JuHunBagList.AddRange(baglist);   //没有装备的魂印
        m_JuHunBagList.Sort(CampareTo);
    }

    //增加魂印
    public void AddNewJuHun(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> list)
    {
        // Adds the new units to the bag only; the whole bag is re-sorted so they take their place
        // by the equip-first ordering.
        m_JuHunBagList.AddRange(list);
        m_JuHunBagList.Sort(CampareTo);
    }

    //解锁装备魂印孔位
    public void UnlockJuHunHole()
    {
        // Appends an empty slot at the end, so newly unlocked holes keep the order in which they
        // were unlocked.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit();
        vUnit.Guid = -1;
        vUnit.Id = 0;
        vUnit.Level = 0;
        m_EquipedJuHunList.Add(vUnit);
    }

    //解锁核心魂印孔位
    public void UnLockCoreHole()
    {
        // Runs only when the core hole is still locked, so a repeat call cannot wipe an equipped
        // core unit.
        if (m_JuHunCoreUnit == null)
        {
            m_JuHunCoreUnit = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit();
            m_JuHunCoreUnit.Guid = -1;
            m_JuHunCoreUnit.Id = 0;
            m_JuHunCoreUnit.Level = 0;
        }
    }

    //魂印升级   改变魂印等级
    public void OnJuHunUnitLevelUp(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit)
    {
        // Only the core slot or an equip slot can be updated; a Guid that exists only in the bag
        // is ignored.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vJuHunUnit = GetEquipedJuHunByGuid(vUnit.Guid);
        if (vJuHunUnit == null)
        {
            return;
        }

        vJuHunUnit.Level = vUnit.Level;
    }

    //卸下魂印
    public void UnEquipJuHun(long lGuid)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = GetEquipedJuHunByGuid(lGuid);
        if (vUnit == null)
        {
            return;
        }
        // A new unit goes to the bag because the slot object itself must stay in place as an
        // emptied hole; moving the slot object would shift the indexes of the holes after it.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vJuHunUnit = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit();
        vJuHunUnit.Guid = vUnit.Guid;
        vJuHunUnit.Id = vUnit.Id;
        vJuHunUnit.Level = vUnit.Level;
        vUnit.Guid = -1;
        vUnit.Id = 0;
        vUnit.Level = 0;

        m_JuHunBagList.Add(vJuHunUnit);
        m_JuHunBagList.Sort(CampareTo);
    }

    //装备魂印
    public void EquipJuHun(long lGuid)
    {
        // The unit must already be in the bag, and GetCanEquipJuHunUnit picks the target slot: the
        // core slot for core types, otherwise the first empty equip slot.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = GetJuHunInBagByGuid(lGuid);
        if (vUnit == null)
        {
            return;
        }

        // The duplicate-attribute rule is not checked here; that check is in CanEquipJuHunData.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vCanEquipUnit = GetCanEquipJuHunUnit(vUnit.Id);
        if (vCanEquipUnit == null)
        {
            return;
        }

        // The bag unit's values are copied into the existing slot object, and then the bag unit is
        // dropped, so the slot keeps its position.
        vCanEquipUnit.Guid = vUnit.Guid;
        vCanEquipUnit.Level = vUnit.Level;
        vCanEquipUnit.Id = vUnit.Id;
        m_JuHunBagList.Remove(vUnit);
        m_JuHunBagList.Sort(CampareTo);
    }

    //删除魂印
    public void RemoveJuHunUnit(List<long> list)
    {
        for (int i = 0;i < list.Count; ++i)
        {
            // A core match resets the core and skips the other searches for that Guid.
            if (m_JuHunCoreUnit != null && m_JuHunCoreUnit.Guid == list[i])
            {
                m_JuHunCoreUnit.Guid = -1;
                m_JuHunCoreUnit.Id = 0;
                m_JuHunCoreUnit.Level = 0;
                continue;
            }

            // A matching equip slot is reset rather than removed, so the hole count stays the
            // same. Only the first match is cleared, because Guids are unique.
            for (int j = 0; j < m_EquipedJuHunList.Count; ++j)
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = m_EquipedJuHunList[j];
                if (vUnit.Guid == list[i])
                {
                    vUnit.Guid = -1;
                    vUnit.Id = 0;
                    vUnit.Level = 0;
                    break;
                }
            }

            // The bag is searched even after a slot match, and only the first matching entry is
            // removed.
            for (int j = 0; j < m_JuHunBagList.Count; ++j)
            {
                if (m_JuHunBagList[j].Guid == list[i])
                {
                    m_JuHunBagList.RemoveAt(j);
                    break;
                }
            }
        }
        // The bag is sorted once after all removals, not once per Guid.
        m_JuHunBagList.Sort(CampareTo);
    }

    //合成
    public void OnComposeJuHunUnit(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit, List<long> list, List<long> equipList)
    {
        //吞噬消耗魂印
        RemoveJuHunUnit(list);


        //合成替换更换装备
        for (int i = 0; i < equipList.Count; ++i)
        {
            // The core is reset only when it holds a real unit (Guid > 0). Equip slots use Guid >=
            // 0, so already empty slots (-1) never match.
            if (m_JuHunCoreUnit != null && m_JuHunCoreUnit.Guid > 0 && m_JuHunCoreUnit.Guid == equipList[i])
            {
                m_JuHunCoreUnit.Guid = -1;
                m_JuHunCoreUnit.Id = 0;
                m_JuHunCoreUnit.Level = 0;
                continue;
            }

            for (int j = 0; j < m_EquipedJuHunList.Count; ++j)
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit oUnit = m_EquipedJuHunList[j];
                if(oUnit.Guid >= 0 && equipList[i] == oUnit.Guid)
                {
                    oUnit.Guid = -1;
                    oUnit.Id = 0;
                    oUnit.Level = 0;
                    break;
                }
            }
        }

        //吞噬升级魂印
        if (m_JuHunCoreUnit != null && m_JuHunCoreUnit.Guid == vUnit.Guid)
        {
            m_JuHunCoreUnit.Id = vUnit.Id;
            m_JuHunCoreUnit.Level = vUnit.Level; 
            return;
        }
        // If the result Guid is in no slot, the unit is treated as a bag unit and added to the bag
        // as a new entry.
        for (int j = 0; j < m_EquipedJuHunList.Count; ++j)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit ounit = m_EquipedJuHunList[j];
            if (ounit.Guid == vUnit.Guid)
            {
                ounit.Id = vUnit.Id;
                ounit.Guid = vUnit.Guid;
                ounit.Level = vUnit.Level;
                return;
            }
        }
        m_JuHunBagList.Add(vUnit);
        m_JuHunBagList.Sort(CampareTo);
    }

    //通过guid查找装备的魂印
    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit GetEquipedJuHunByGuid(long lGuid)
    {
        // Negative Guids are rejected first, so a -1 lookup can never return an empty slot.
        if (lGuid < 0)
        {
            return null;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = null;
        // The core is checked first and must hold a real unit (Guid > 0); the equip slots are
        // searched only if the core does not match.
        if (m_JuHunCoreUnit != null && m_JuHunCoreUnit.Guid>0 && m_JuHunCoreUnit.Guid == lGuid)
        {
            vUnit = m_JuHunCoreUnit;
        }
        if (vUnit == null)
        {
            for (int i = 0; i < m_EquipedJuHunList.Count; ++i)
            {
                if (m_EquipedJuHunList[i].Guid == lGuid)
                {
                    vUnit = m_EquipedJuHunList[i];
                    break;
                }
            }
        }
        return vUnit;
    }

    //通过guid查找背包中的魂印
    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit GetJuHunInBagByGuid(long lGuid)
    {
        // A negative Guid returns null. Otherwise this is a linear scan that returns the first bag
        // entry with that Guid.
        if (lGuid < 0)
        {
            return null;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = null;
        for (int i = 0; i < m_JuHunBagList.Count; ++i)
        {
            if (m_JuHunBagList[i].Guid == lGuid)
            {
                vUnit = m_JuHunBagList[i];
                break;
            }
        }
        return vUnit;
    }

    //查找可以装备的孔位
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit GetCanEquipJuHunUnit(int nId)
    {
        Shark.Tab_JuHunAttr vJuHunAttr = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (vJuHunAttr == null)
        {
            return null;
        }

        if (IsCore(vJuHunAttr))   
        {
            //判断核心孔位
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vCoreUnit = m_JuHunCoreUnit;
            if (vCoreUnit == null)
            {
                return null;
            }
            // A core slot that holds a real unit is not free, so null is returned and EquipJuHun
            // does nothing.
            if (vCoreUnit.Guid >0)
            {
                return null;
            }
            return vCoreUnit;
        }
        
        //装备孔位
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> lst = m_EquipedJuHunList;
        for (int i = 0; i < lst.Count; ++i)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = lst[i];
            if (vUnit == null)
            {
                continue;
            }
            // The first slot with a negative Guid wins, so units fill the holes from the lowest
            // index.
            if (vUnit.Guid<0)
            {
                return vUnit;
            }
        }
        return null;
    }

    //魂印分解
    public int GetJuHunDecomposeExp(long lGuid)
    {
        // Only bag units are considered; an equipped Guid gives 0 exp.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = GetJuHunInBagByGuid(lGuid);
        if (vUnit == null)
        {
            return 0;
        }
        return GetJuHunDecomposeExp(vUnit);
    }

    //参数为 ID    
    //返回 核心孔位或装备孔位中该ID的魂印，否则返回背包中该ID等级最高的魂印
    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit GetHighestLevelJuHunUnit(int nId)
    {
        if (nId<0)
        {
            return null;
        }

        // An equipped match is returned before the bag is searched, whatever its level. In the
        // bag, the strict < keeps the first of several units with the same top level.
        if (m_JuHunCoreUnit!=null && m_JuHunCoreUnit.Id == nId)
        {
            return m_JuHunCoreUnit;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = null;
        for (int i = 0;i < m_EquipedJuHunList.Count; ++i)
        {
            vUnit = m_EquipedJuHunList[i];
            if (vUnit.Id == nId)
            {
                return vUnit;
            }
        }
        
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit v = null;
        for (int i = 0; i < m_JuHunBagList.Count; ++i)
        {
            vUnit = m_JuHunBagList[i];
            if (vUnit.Id == nId)
            {
                if (v == null || v.Level < vUnit.Level)
                {
                    v = vUnit;
                }
            }
        }
        return v;
    }

    //根据当前经验计算当前魂印  获取魂印等级
    //参数为 ID   Exp
    //return Level  
    public int GetJuHunLevelByExp(int nId, int nExp)
    {
        // Level starts at 1, and each level-up table row i holds, per quality column, the exp
        // needed to go from level i to i+1.
        int nLevel = 1;
        Shark.Tab_JuHunAttr vJuHunAttr = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (vJuHunAttr == null)
        {
            return nLevel;
        }

        // The column is LevelupType - 1. For example, with LevelupType 2, rows 1 and 2 needing 100
        // and 200, and nExp 250: 100 is taken (level 2, 150 left), then 150 < 200 stops the loop,
        // so the result is level 2.
        int nType = vJuHunAttr.LevelupType - 1;
        int nIndex = nLevel;
        for (;;)
        {
            Shark.Tab_JuHunLevelUp vLevelUp = Shark.DataInstance<Shark.Tab_JuHunLevelUp>.Instance.GetDataById(nIndex);
            if (vLevelUp == null)
            {
                break;
            }
            // The loop also stops at the first missing row or an out-of-range column, so the level
            // is capped by the table length.
            if (nType < 0 || nType >= vLevelUp.QualityList.Count)
            {
                break;
            }
            if (nExp < vLevelUp.QualityList[nType])
            {
                break;
            }
            nExp -= vLevelUp.QualityList[nType];
            nLevel += 1;
            nIndex += 1;
        }
        return nLevel;
    }



    //传入 id， level
    //返回 魂印分解可以获得的经验   分解的经验包括升至此级别所需的经验 和 单个魂印的经验
    public int GetJuHunDecomposeExp(int nId, int nLevel)
    {
        Shark.Tab_JuHunAttr lvlup = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (lvlup == null) {
            return 0;
        }

        // The exp spent to reach nLevel plus the unit's own base Exp. For example, reaching level
        // 3 with row costs 100 and 200, plus a base Exp of 50, gives 350.
        return GetJuHunComposeExp(nId, nLevel) + lvlup.Exp;
    }

    //传入 JuHunUnit
    //返回 魂印分解可以获得的经验   分解的经验包括升至此级别所需的经验 和 单个魂印的经验
    public int GetJuHunDecomposeExp(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit)
    {
        Shark.Tab_JuHunAttr vTab = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(vUnit.Id);
        if (vTab == null)
        {
            return 0;
        }

        // Same sum as the (id, level) overload, but read from the unit's Id and Level.
        return GetJuHunComposeExp(vUnit.Id, vUnit.Level) + vTab.Exp;
    }

    //传入 id， level
    //返回 魂印合成吞噬可以获得的经验   
    public int GetJuHunComposeExp(int nId, int nLevel)
    {
        Shark.Tab_JuHunAttr vTab = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return 0;
        }

        int nExp = 0;
        // Adds the costs of rows 1 to nLevel - 1, so level 1 (or lower) gives 0. A missing row is
        // skipped, while a bad column ends the sum early.
        for (int i = 1; i < nLevel; i++)
        {
            Shark.Tab_JuHunLevelUp vLevelUp = Shark.DataInstance<Shark.Tab_JuHunLevelUp>.Instance.GetDataById(i);
            if (vLevelUp == null)
            {
                continue;
            }

            int index = vTab.LevelupType - 1;
            if(index < 0 || index >= vLevelUp.QualityList.Count)
            {
                break;
            }
            nExp += vLevelUp.QualityList[index];
        }

        return nExp;
    }

    //背包中的魂印是否满足装备条件
    public bool CanEquipJuHunData(long lGuid, bool isShowTips = false)
    {
        // A Guid that is not in the bag gives a null unit, so the result is false.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = GetJuHunInBagByGuid(lGuid);
        return CanEquipJuHunData(vUnit, isShowTips);
    }

    //魂印是否满足装备条件
    public bool CanEquipJuHunData(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit, bool isShowTips = false)
    {
        if (vUnit == null)
        {
            return false;
        }

        Shark.Tab_JuHunAttr vTab = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(vUnit.Id);
        if (vTab == null)
        {
            return false;
        }

        // A negative LevelupType marks a material-only unit, which can never be equipped.
        if (vTab.LevelupType < 0)
        {
            if(isShowTips)
            {
                MessageTipManager.ShowTips(85008);
            }
            //作为材料的物品
            return false;
        }

        //“魂印核心”只能装备在“魂印核心的孔位上”
        if (IsCore(vTab))
        {
            // Core types go only in the core slot, which must be unlocked (not null) and empty
            // (Guid not > 0).
            if (JuHunCoreUnit == null)
            {
                if(isShowTips)
                {
                    MessageTipManager.ShowTips(85012);
                }
                //核心孔位未解锁
                return false;
            }

            if (JuHunCoreUnit.Guid > 0)
            {
                //已经装备了核心魂印，不能再放进去
                if (isShowTips)
                {
                    MessageTipManager.ShowTips(85003);
                }
                return false;
            }
        }
        else
        {
            bool isLock = true;
            // The loop visits every equip slot, including empty ones, for the duplicate-attribute
            // check. It also records whether any hole is free (Guid < 0).
            for (int i = 0; i < m_EquipedJuHunList.Count; i++)
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vEquipedUnit = m_EquipedJuHunList[i];
                // Any equipped unit sharing a non-negative attribute Id blocks the equip, even if
                // a hole is free.
                if (ContainSameAttr(vUnit.Id, vEquipedUnit.Id))
                {
                    //不能装载重复的“属性id”相同的魂印
                    if (isShowTips)
                    {
                        MessageTipManager.ShowTips(85009);
                    }
                    return false;
                }
                if (vEquipedUnit.Guid < 0)
                {
                    isLock = false;
                }
            }
            if (isLock)
            {
                //没有空余的孔位
                if (isShowTips)
                {
                    MessageTipManager.ShowTips(85003);
                }
                return false;
            }
        }

	    return true;
    }

    //判断魂印是否含有相同的属性
    public bool ContainSameAttr(int nId, int nEquipedId)
    {

        //参数nID是背包中的  参数nEquipedId已经被装备了
        //属性id小于0的不参与比较

        Shark.Tab_JuHunAttr vUnit = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (vUnit == null)
        {
            return false;
        }

        Shark.Tab_JuHunAttr vEquiped = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nEquipedId);
        if (vEquiped == null)
        {
            return false;
        }

        // Compares every pair of attribute Ids and ignores negative entries on both sides. The
        // first equal pair returns true.
        for (int i = 0; i < vUnit.AttrIDList.Count; ++i)
        {
            if (vUnit.AttrIDList[i] >= 0)
            {
                for (int j = 0; j < vEquiped.AttrIDList.Count; ++j)
                {
                    if (vEquiped.AttrIDList[j] >= 0)
                    {
                        if (vUnit.AttrIDList[i] == vEquiped.AttrIDList[j])
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    //判断是否满足卸下条件
    //满背包，不让卸下
    //已在背包中，不让卸下
    public bool CanUnEquipJuHun(long lGuid)
    {
        if (lGuid < 0)
        {
            return false;
        }

        // Unequipping is refused once the bag holds 440 or more entries.
        if(JuHunBagList.Count >= 440)
        {
            return false;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vCoreUnit = m_JuHunCoreUnit;
        // The core Guid returns true at once. Any other Guid gives true unless it is already in
        // the bag.
        if (vCoreUnit != null && vCoreUnit.Guid == lGuid)
        {
            return true;
        }

        for(int i = 0; i < m_JuHunBagList.Count; ++i)
        {
            if (m_JuHunBagList[i].Guid == lGuid)
            {
                return false;
            }
        }

        return true;
    }

    //判断是否满足分解魂印的条件
    public bool CanDecomposeJuHun(int nId)
    {
        Shark.Tab_JuHunAttr vTab = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return false;
        }
        // Only the Normal and Core types can be decomposed.
        if (vTab.Type == (int)Shark.EJuHunType.JuHunType_Normal || vTab.Type == (int)Shark.EJuHunType.JuHunType_Core)
        {
            return true;
        }
        return false;
    }

    //判断是否满足拆分条件
    public bool CanSplitJuHun(int nId)
    {
        Shark.Tab_JuHunAttr vTab = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return false;
        }
        Shark.Tab_ItemCompoundBase vComposeTab = Shark.DataInstance<Shark.Tab_ItemCompoundBase>.Instance.GetDataById(nId);
        if (vComposeTab == null)
        {
            return false;
        }
        // Besides the compound-table check, splitting needs a type other than Normal and Core, the
        // reverse of CanDecomposeJuHun.
        if (vComposeTab.Type / 100 != 4)  //合成类型，查看Tab_ItemCompoundBase
        {
            return false;
        }

        if (vTab.Type == (int)Shark.EJuHunType.JuHunType_Normal || vTab.Type == (int)Shark.EJuHunType.JuHunType_Core)
        {
            return false;
        }
        return true;
    }

    //判断是否满足合成的条件
    public bool CanComposeJuHun(int nId, bool bShowTips = false)
    {
        //合成限制基础等级
        Shark.Tab_ItemCompoundBase vComposeTab = Shark.DataInstance<Shark.Tab_ItemCompoundBase>.Instance.GetDataById(nId);
        if (vComposeTab == null)
        {
            return false;
        }
        if (vComposeTab.Type / 100 != 4)  //合成类型，查看Tab_ItemCompoundBase
        {
            return false;
        }
        // The checks run in order (player level, materials, money), and the first failure stops
        // the rest, so only one tip is shown.
        if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < vComposeTab.LevelVisible)
        {
            //魂印合成限制基础等级 级
            if (bShowTips)
            {
                MessageTipManager.ShowTips(85006, vComposeTab.LevelVisible);
            }
            return false;
        }
        //进阶材料消耗
        for (int i = 0; i < vComposeTab.RequireIDList.Count; i++)
        {
            // RequireIDList and RequireNumList are read by the same index, and negative Ids are
            // skipped. Counts come from GetJuHunCount, so equipped units count as materials too.
            if (vComposeTab.RequireIDList[i] >= 0
                && GetJuHunCount(vComposeTab.RequireIDList[i]) < vComposeTab.RequireNumList[i])
            {
                //材料不足
                if (bShowTips)
                {
                    MessageTipManager.ShowTips(85011);
                }
                return false;
            }
        }
        //金币消耗
        if ((int)GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(vComposeTab.CostType) < vComposeTab.CostValue)
        {
            //魂币，金币不足
            if (bShowTips)
            {
                MessageTipManager.ShowTips(85011);
            }
            return false;
        }

        return true;
    }

    //返回拥有魂印的固定ID 对应的数量  魂印包括 装备上的 和 背包中的
    public int GetJuHunCount(int nId)
    {
        int j = 0;
        if (nId < 0)
        {
            return j;
        }
        // Counts the core, every equip slot and every bag entry with this Id, so equipped units
        // are included.
        if (m_JuHunCoreUnit != null && m_JuHunCoreUnit.Id == nId)
        {
            j++;
        }
        for (int i = 0; i < m_EquipedJuHunList.Count; ++i)
        {
            if (m_EquipedJuHunList[i].Id == nId)
            {
                j++;
            }
        }
        for (int i = 0; i < m_JuHunBagList.Count; ++i)
        {
            if (m_JuHunBagList[i].Id == nId)
            {
                j++;
            }
        }
        return j;
    }

    //孔位中的魂印是否满足升级条件
    //满等级，不能升级
    //升级经验不足，不能升级
    public bool CanLevelUp(long lGuid)
    {
        if(lGuid < 0)
        {
            return false;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit = GetEquipedJuHunByGuid(lGuid);
        if (vUnit == null)
        {
            return false;
        }

        Shark.Tab_JuHunAttr vTabAttr = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(vUnit.Id);
        if (vTabAttr == null)
        {
            return false;
        }

        if (vTabAttr.LevelupType < 0)
        {
            return false;
        }

        // Row vUnit.Level holds the cost of the next level, matching the row-per-level layout used
        // in GetJuHunLevelByExp.
        if (vUnit.Level >= vTabAttr.MaxLevel)
        {
            return false;
        }

        Shark.Tab_JuHunLevelUp vTabLevelUp = Shark.DataInstance<Shark.Tab_JuHunLevelUp>.Instance.GetDataById(vUnit.Level);
        if (vTabLevelUp == null)
        {
            return false;
        }

        int nType = vTabAttr.LevelupType - 1;
        if (nType < 0 || nType >= vTabLevelUp.QualityList.Count)
        {
            return false;
        }

        if (vTabLevelUp.QualityList[nType] < 0)
        {
            return false;
        }
        // Level-up is paid from the player's JuHun exp balance, compared against that single
        // next-level cost.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_JuHunExp() < vTabLevelUp.QualityList[nType])
        {
            return false;
        }

        return true;
    }

    //判断是否为只能装备在核心孔位上的魂印
    public bool IsCore(Shark.Tab_JuHunAttr data)
    {
        if (data == null)
        {
            return false;
        }
        // Core, Legend, Core2 and Core4 types count as core; any other type goes in the equip
        // slots.
        return data.Type == (int)Shark.EJuHunType.JuHunType_Core || data.Type == (int)Shark.EJuHunType.JuHunType_Legend || data.Type == (int)Shark.EJuHunType.JuHunType_Core2 || data.Type == (int)Shark.EJuHunType.JuHunType_Core4;
    }

    //魂印排序：可装备的在前，其次按类型、品质、id、等级从高到低
    private int CampareTo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit unit1, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit unit2)
    {
        // Returning -1 puts unit1 first. Equippability is checked against the current slots, so
        // the order changes whenever the slots change.
        bool b1 = CanEquipJuHunData(unit1);
        bool b2 = CanEquipJuHunData(unit2);
        //第0项：凡可以装备的魂印在前，不可装备的魂印在后
        if (b1 != b2)
        {
            if (!b1)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        Shark.Tab_JuHunAttr vJuHunAttr1 = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(unit1.Id);
        // A unit missing from either table sorts after one that has both entries.
        if (vJuHunAttr1 == null)
        {
            return 1;
        }

        Shark.Tab_CommonItem vTabItem1 = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(unit1.Id);
        if (vTabItem1 == null)
        {
            return 1;
        }

        Shark.Tab_JuHunAttr vJuHunAttr2 = Shark.DataInstance<Shark.Tab_JuHunAttr>.Instance.GetDataById(unit2.Id);
        if (vJuHunAttr2 == null)
        {
            return -1;
        }

        Shark.Tab_CommonItem vTabItem2 = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(unit2.Id);
        if (vTabItem2 == null)
        {
            return -1;
        }

        //先判断类型
        int nSortId1 = GetSortId(vJuHunAttr1.Type);
        int nSortId2 = GetSortId(vJuHunAttr2.Type);

        // A higher GetSortId comes first; for example, Core4 (8) comes before Core (2). Ties fall
        // through to quality, then Id, then level, each highest first.
        if (nSortId1 != nSortId2)
        {
            //先按照类型排序
            if (nSortId1 <= nSortId2)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        //第二项：魂印品质，品质高的排前面
        if (vTabItem1.Quality != vTabItem2.Quality)
        {
            if (vTabItem1.Quality <= vTabItem2.Quality)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        //魂印的id，id值大的排序在前
        if (unit1.Id != unit2.Id)
        {
            if (unit1.Id <= unit2.Id)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        //同级魂印，等级高的排前面
        if (unit1.Level != unit2.Level)
        {
            if (unit1.Level <= unit2.Level)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Turns a type into a sort rank: a larger number comes earlier in the bag, and unlisted types
    /// get the lowest rank, 1.
    /// </summary>
    private int GetSortId(int nType)
    {
        switch((Shark.EJuHunType)nType)
        {
            case Shark.EJuHunType.JuHunType_Core4:
                return 8;
            case Shark.EJuHunType.JuHunType_Core3:
                return 7;
            case Shark.EJuHunType.JuHunType_Core2:
                return 6;
            case Shark.EJuHunType.JuHunType_Exp:
                return 5;
            case Shark.EJuHunType.JuHunType_Legend:
                return 4;
            case Shark.EJuHunType.JuHunType_Boss:
                return 3;
            case Shark.EJuHunType.JuHunType_Core:
                return 2;
            default:
                return 1;
        }
    }


    public bool CanShowRedPoint()  
    {
        // Empty slots have Guid -1, which CanLevelUp rejects, so only real units can turn the red
        // point on.
        for(int i =0;i<m_EquipedJuHunList.Count;++i)
        {
            if (CanLevelUp(m_EquipedJuHunList[i].Guid))
            {
                return true;
            }
        }

        if (m_JuHunCoreUnit != null && CanLevelUp(m_JuHunCoreUnit.Guid))
        {
            return true;
        }

        // If nothing can level up, the red point falls back to whether any bag unit can be
        // equipped right now.
        return CanEquipJuHunAny();
    }

    public bool CanEquipJuHunAny()
    {
        for(int i = 0; i < m_JuHunBagList.Count; ++i)
        {
            // The Guid overload looks the unit up in the bag again, so each entry costs a second
            // scan of the bag.
            if (CanEquipJuHunData(m_JuHunBagList[i].Guid))
            {
                return true;
            }
        }

        return false;
    }
}
