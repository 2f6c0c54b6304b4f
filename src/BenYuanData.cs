/*
 * Keeps one player's BenYuan items in two lists, bag and equipped. FillBenYuanData loads both
 * lists in full, and later updates patch them by Guid when items are equipped, unequipped,
 * refreshed, added or deleted. Traits such as Component, Quality, Step, attributes and sell price
 * are read from Tab_BenYuanItemBase by Id each time they are needed, and these lookups drive the
 * sort comparers, combat power, the sell list and the red-point checks. Compound checks combine
 * counts from these lists with counts from the shared player backpack. Only adding and deleting
 * fire BenYuanChange. Static helpers turn numeric keys into StrDictionary strings and build
 * level-up table keys.
 */
using Shark;
using System;
using System.Collections.Generic;
using ixlavo;

public class BenYuanData
{
    /// <summary>
    /// Holds the items that are not equipped. This list and m_EquipList are created once in the
    /// constructor and are never reassigned, only cleared, refilled or edited in place. References
    /// returned by the BagList and EquipList properties therefore always show the current contents.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_BagList;
    /// <summary>
    /// 已装备列表
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_EquipList;

    /// <summary>
    /// Written only through CurrentItemId and by CleanUp, which sets it to -1. It holds the int
    /// default of 0 until one of those runs, and no other code in this class reads it.
    /// </summary>
    private int m_CurrentItemId;
    #region 
    /// <summary>
    /// Returns the live list, not a snapshot, so a caller that adds or removes entries changes this
    /// object's equipped state directly and bypasses the Guid-based update methods.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> EquipList
    {
        get
        {
            return m_EquipList;
        }
    }

    /// <summary>
    /// The bag is exposed the same way as the equipped list: callers get the live list that all the
    /// update methods edit.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> BagList
    {
        get
        {
            return m_BagList;
        }
    }

    public int CurrentItemId
    {
        get
        {
            return m_CurrentItemId;
        }
        set
        {
            m_CurrentItemId = value;
        }
    }
    #endregion

    public BenYuanData()
    {
        m_BagList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        m_EquipList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
    }

    /// <summary>
    /// Replaces the contents in place. Each list is cleared and then refilled, so the list objects
    /// keep their identity for anyone holding them. A null argument makes AddRange throw after that
    /// list has already been cleared. This method fires no change event.
    /// </summary>
    public void FillBenYuanData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> vBagList, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> vEquipList)
    {
        m_BagList.Clear();
        m_BagList.AddRange(vBagList);
        m_EquipList.Clear();
        m_EquipList.AddRange(vEquipList);
    }

    /// <summary>
    /// Comparison usable with List.Sort, where a positive result puts unit1 after unit2. Items with
    /// no table entry sort last. The unit1 lookup is checked first, so when both entries are
    /// missing the result is 1.
    /// </summary>
    public int CompareTo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit2)
    {
        Tab_BenYuanItemBase instance1 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit1.Id);
        if (instance1 == null)
            return 1;

        Tab_BenYuanItemBase instance2 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit2.Id);
        if (instance2 == null)
            return -1;

        // When the components differ and both are nonzero, they sort ascending: components 3 and 5
        // give -1, so 3 comes first. When one of them is 0, that item goes after the nonzero one:
        // components 0 and 5 give 1.
        if (instance1.Component != instance2.Component)
        {
            if (instance1.Component != 0 &&
                 instance2.Component != 0)
            {
                if (instance1.Component >= instance2.Component)
                    return 1;
                else
                    return -1;
            }

            if (instance1.Component == 0)
                return 1;
            else
                return -1;
        }

        // This branch only runs when both components are equal, so both are 0 here. Equal quality
        // returns 0.
        if (instance1.Component == 0 && instance2.Component == 0)
        {
            if (instance1.Quality == instance2.Quality)
                return 0;
            if (instance1.Quality <= instance2.Quality)
                return 1;
            else
                return -1;
        }

        // Reached with equal nonzero components. Ties are broken by higher Quality first, then
        // higher Step, then more StarCount, and the method returns 0 only when all three match.
        if (instance1.Quality != instance2.Quality)
        {
            if (instance1.Quality < instance2.Quality)
                return 1;
            else
                return -1;
        }

        if (instance1.Step != instance2.Step)
        {
            if (instance1.Step < instance2.Step)
                return 1;
            else
                return -1;
        }

        if (unit1.StarCount != unit2.StarCount)
        {
            if (unit1.StarCount < unit2.StarCount)
                return 1;
            else
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// Orders the same way as CompareTo except when exactly one component is 0. Here the
    /// zero-component item sorts before the nonzero one instead of after it: components 0 and 5
    /// give -1.
    /// </summary>
    public int CompareTo1(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit2)
    {
        Tab_BenYuanItemBase instance1 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit1.Id);
        if (instance1 == null)
            return 1;

        Tab_BenYuanItemBase instance2 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit2.Id);
        if (instance2 == null)
            return -1;

        if (instance1.Component != instance2.Component)
        {
            if (instance1.Component != 0 &&
                 instance2.Component != 0)
            {
                if (instance1.Component >= instance2.Component)
                    return 1;
                else
                    return -1;
            }

            if (instance1.Component == 0)
                return -1;
            else
                return 1;
        }

        if (instance1.Component == 0 && instance2.Component == 0)
        {
            if (instance1.Quality == instance2.Quality)
                return 0;
            if (instance1.Quality <= instance2.Quality)
                return 1;
            else
                return -1;
        }

        if (instance1.Quality != instance2.Quality)
        {
            if (instance1.Quality < instance2.Quality)
                return 1;
            else
                return -1;
        }

        if (instance1.Step != instance2.Step)
        {
            if (instance1.Step < instance2.Step)
                return 1;
            else
                return -1;
        }

        if (unit1.StarCount != unit2.StarCount)
        {
            if (unit1.StarCount < unit2.StarCount)
                return 1;
            else
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// Orders by Step only, highest first. Equal steps return 0. Items with no table entry go last.
    /// </summary>
    public int CompareTo2(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit2)
    {
        Tab_BenYuanItemBase instance1 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit1.Id);
        if (instance1 == null)
            return 1;

        Tab_BenYuanItemBase instance2 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit2.Id);
        if (instance2 == null)
            return -1;

        if (instance1.Step == instance2.Step)
            return 0;

        if (instance1.Step < instance2.Step)
            return 1;
        else
            return -1;
    }

    /// <summary>
    /// Equips the bag item with this Guid. The item leaves the bag, the first equipped item with
    /// the same Component goes to the end of the bag, and the new item is appended to the equipped
    /// list. An unknown Guid changes nothing, and no event is fired.
    /// </summary>
    public void EquipRefresh(long vGuid)
    {
        for (int i = 0; i < BagList.Count; i++)
        {
            // The unit is read into a local before RemoveAt, so it is still available to be
            // appended to the equipped list after leaving the bag.
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = BagList[i];

            if (unit.Guid == vGuid)
            {
                BagList.RemoveAt(i);
                Tab_BenYuanItemBase instance1 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
                if (instance1 == null)
                    return;

                for (int j = 0; j < EquipList.Count; j++)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit1 = EquipList[j];
                    Tab_BenYuanItemBase instance2 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit1.Id);
                    if (instance2 == null)
                        return;

                    if (instance2.Component == instance1.Component)
                    {
                        EquipList.RemoveAt(j);
                        BagList.Add(unit1);
                        // Only one equipped item per component is swapped out. The break also
                        // stops the loop right after RemoveAt has shifted the remaining indices.
                        break;
                    }
                }

                // Appended whether or not a same-component item was swapped out, so an empty slot
                // simply gains the item. The outer break then ends the bag scan.
                EquipList.Add(unit);
                break;
            }
        }
    }

    /// <summary>
    /// Moves the first equipped item with this Guid to the end of the bag. Unknown Guids are
    /// ignored, and unlike add and delete this fires no event.
    /// </summary>
    public void UnEquipRefresh(long vGuid)
    {
        for (int i = 0; i < EquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = EquipList[i];

            if (unit.Guid == vGuid)
            {
                EquipList.RemoveAt(i);
                BagList.Add(unit);
                break;
            }
        }
    }

    /// <summary>
    /// 刷新本源
    /// </summary>
    /// <param name="vUnit"></param>
    public void RefreshBenYuanItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        if (vUnit == null)
        {
            return;
        }

        // Replaces the matching entry in place, so the item keeps its position in its list. The
        // bag is searched first, and the equipped list only when the bag has no match. A Guid
        // found in neither list is not added.
        bool bIsFind = false;
        for (int i = 0; i < BagList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = BagList[i];

            if (unit != null && unit.Guid == vUnit.Guid)
            {
                BagList[i] = vUnit;
                bIsFind = true;
                break;
            }
        }

        if (!bIsFind)
        {
            for (int i = 0; i < EquipList.Count; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = EquipList[i];

                if (unit != null && unit.Guid == vUnit.Guid)
                {
                    EquipList[i] = vUnit;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 新增本源
    /// </summary>
    /// <param name="vMsg"></param>
    public void AddBenYuanItem(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddBenYuanItem vMsg)
    {
        // Appends every unit in the message's EquipList to the bag without checking for Guids
        // already present, then notifies listeners once.
        m_BagList.AddRange(vMsg.EquipList);

        CEventManager.Instance.FireEvent(EEventType.BenYuanChange);
    }

    /// <summary>
    /// 删除本源列表
    /// </summary>
    /// <param name="vGuidList"></param>
    public void DeleteBenYuanItem(List<long> vGuidList)
    {
        // Null or empty input returns before the event fires. Any non-empty list notifies
        // listeners once, even if none of its Guids matched.
        if (vGuidList == null || vGuidList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < vGuidList.Count; i++)
        {
            DeleteItem(vGuidList[i]);
        }

        //刷新界面
        CEventManager.Instance.FireEvent(EEventType.BenYuanChange);
    }

    /// <summary>
    /// 删除本源
    /// </summary>
    private void DeleteItem(long lGuid)
    {
        // Searches only the bag, scanning from the end, and removes only the last entry with this
        // Guid. Equipped items with that Guid stay where they are.
        for (int i = m_BagList.Count - 1; i >= 0; i--)
        {
            if (m_BagList[i].Guid == lGuid)
            {
                m_BagList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 合成：获取本源物品的数量
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public int GetBenYuanItemCountById(int nId)
    {
        int nCount = 0;

        // A negative id counts as zero items without scanning either list.
        if (nId < 0)
        {
            return nCount;
        }

        // Both lists are counted, so equipped items count as available compound material just like
        // bag items.
        for (int i = 0; i < BagList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = BagList[i];
            // Ids are grouped by dropping their tens and hundreds digits. 123456 becomes 123000 +
            // 6 = 123006, so 123416 matches it while 123457 (giving 123007) does not.
            if (unit != null && unit.Id / 1000 * 1000 + unit.Id % 10 == nId / 1000 * 1000 + nId % 10)
            {
                nCount++;
            }
        }

        for (int i = 0; i < EquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = EquipList[i];
            if (unit != null && unit.Id / 1000 * 1000 + unit.Id % 10 == nId / 1000 * 1000 + nId % 10)
            {
                nCount++;
            }
        }

        return nCount;
    }

    /// <summary>
    /// 合成：优先拿星级最低的
    /// </summary>
    /// <param name="nId"></param>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit GetBenYuanCompoundItem(int nId)
    {
        // Collects bag and equipped items with a matching grouped id, then sorts them with
        // CompareTo2 and takes the last one with a table entry, which has the lowest Step.
        // Returns null when nothing matches.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit targetUnit = null;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> tempList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();

        for (int i = 0; i < BagList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = BagList[i];
            if (unit != null && unit.Id / 1000 * 1000 + unit.Id % 10 == nId / 1000 * 1000 + nId % 10)
            {
                tempList.Add(unit);
            }
        }

        for (int i = 0; i < EquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = EquipList[i];
            if (unit != null && unit.Id / 1000 * 1000 + unit.Id % 10 == nId / 1000 * 1000 + nId % 10)
            {
                tempList.Add(unit);
            }
        }

        // tempList[0] is returned when no candidate has a table entry. Otherwise the reverse scan
        // skips the entries without one, which CompareTo2 has sorted to the end.
        if (tempList.Count > 0)
        {
            tempList.Sort(this.CompareTo2);
            targetUnit = tempList[0];
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                if (DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(tempList[i].Id) != null)
                {
                    targetUnit = tempList[i];
                    break;
                }
            }
        }

        return targetUnit;
    }

    /// <summary>
    /// 从背包里拿本源信息
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit GetBenYuanItemInBagByGuid(long lGuid)
    {
        // Returns the first bag entry with this Guid, or null if there is none. Equipped items are
        // not searched.
        for (int i = 0; i < m_BagList.Count; i++)
        {
            if (m_BagList[i].Guid == lGuid)
            {
                return m_BagList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 从已装备拿本源信息
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit GetBenYuanItemInEquipByGuid(long lGuid)
    {
        // Returns the first equipped entry with this Guid, or null if there is none. Bag items are
        // not searched.
        for (int i = 0; i < m_EquipList.Count; i++)
        {
            if (m_EquipList[i].Guid == lGuid)
            {
                return m_EquipList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 已装备区，同类型部件
    /// </summary>
    /// <param name="vComponent"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit GetBenYuanItemInEquipByComponent(EBenYuanComponent vComponent)
    {
        // Only values strictly between EBYC_None and EBYC_Max are searched. Anything else returns
        // null at once.
        if (vComponent <= EBenYuanComponent.EBYC_None || vComponent >= EBenYuanComponent.EBYC_Max)
        {
            return null;
        }

        for (int i = 0; i < EquipList.Count; i++)
        {
            var unit = EquipList[i];
            var instance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
            if (instance == null)
                return null;

            // The enum is compared by its int value against the table's Component field, and the
            // first equipped match is returned.
            if (instance.Component == (int)vComponent)
            {
                return unit;
            }
        }

        return null;
    }

    /// <summary>
    /// 计算战力
    /// </summary>
    /// <param name="vItem"></param>
    /// <returns></returns>
    public static int GetCombatPower(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vItem)
    {
        // Accumulates in float and truncates toward zero on return, so 12.9 becomes 12. An Id with
        // no table entry yields 0 and skips the extra attributes as well.
        float cCombatPower = 0f;

        Tab_BenYuanItemBase cBenYuanItemBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vItem.Id);
        if (cBenYuanItemBase != null)
        {
            // Base attributes: each id in AttrIdList is weighted by its Ratio and multiplied by
            // the value at the same index of AttrValueList, so the two lists are read in parallel.
            // Ids with no Tab_AttrPowerBase row add nothing.
            for (int i = 0; i < cBenYuanItemBase.AttrIdList.Count; i++)
            {
                Tab_AttrPowerBase instance = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(cBenYuanItemBase.AttrIdList[i]);
                if (instance != null)
                {
                    cCombatPower += instance.Ratio * cBenYuanItemBase.AttrValueList[i];
                }
            }

            if (vItem.AttrAndValue != null && vItem.AttrAndValue.Count > 0)
            {
                for (int i = 0; i < vItem.AttrAndValue.Count; i++)
                {
                    // Each extra entry packs the attribute id in its last two decimal digits and
                    // the value in the digits above them. For example, 1503 gives id 3 and value
                    // 15, adding Ratio * 15. Ids from 0 to 99 fit this scheme.
                    int nAttrId = vItem.AttrAndValue[i] % 100;
                    Tab_AttrPowerBase instance = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(nAttrId);
                    if (instance != null)
                    {
                        cCombatPower += instance.Ratio * (vItem.AttrAndValue[i] / 100);
                    }
                }
            }
        }

        return (int)cCombatPower;
    }

    /// <summary>
    /// 获取可出售本源列表
    /// </summary>
    /// <returns></returns>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> GetSellItemList()
    {
        // Starts from a copy of the bag only, so equipped items are never offered and the returned
        // list is a new list the caller may change freely.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> tempProductionList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        tempProductionList.AddRange(BagList);
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> cSellList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();

        for (int i = 0; i < tempProductionList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = tempProductionList[i];
            if (unit == null)
            {
                continue;
            }

            Tab_BenYuanItemBase instance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
            if (instance == null)
            {
                continue;
            }

            // An item is kept only when its component lies from EBYC_Hp up to but not including
            // EBYC_Max, its quality is Blue, and its SellPrice is positive. The empty branch falls
            // through to the Add below; every other item is skipped.
            if (instance.Component >= (int)EBenYuanComponent.EBYC_Hp &&
                  instance.Component < (int)EBenYuanComponent.EBYC_Max &&
                  instance.Quality == (int)EProductionQuality.Blue &&
                  instance.SellPrice > 0)
            {
            }
            else
            {
                continue;
            }

            cSellList.Add(unit);
        }

        return cSellList;
    }

    /// <summary>
    /// 升级检测: 通过物品数量提升等级显示
    /// </summary>
    /// <returns></returns>
    public bool CheckLevelUpByItemCount()
    {
        bool bIsComplete = false;

        // Returns false outright when the bag holds fewer than 10 items. Otherwise the mission
        // value is cut to its last three digits, and at least 5 must remain below 50. For example,
        // 2040 gives 40 and 50 - 40 = 10, so true; 1047 gives 47 and 3, so false.
        if (BagList.Count >= 10)
        {
            int nLeftBagListCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_CanUseBenYuanItemCount);
            bIsComplete = (50 - (nLeftBagListCount % 1000)) >= 5;
        }

        return bIsComplete;
    }

    /// <summary>
    /// 升级界面红点检测: 装备界面每个部件都有装备时没红点，否则有红点(以免玩家不知道往哪装)
    /// </summary>
    /// <returns></returns>
    public bool CheckEquipRedPoint()
    {
        // True only when some component from EBYC_Hp to EBYC_DefenceEffect has no equipped item
        // and the bag holds an item of that component. A null entry or a missing table row in
        // either list ends the whole check with false.
        List<EBenYuanComponent> cNeedList = new List<EBenYuanComponent>();
        List<EBenYuanComponent> cEmptyList = new List<EBenYuanComponent>();

        //装备界面所需部件
        for (int i = 0; i < EquipList.Count; i++)
        {
            var unit = EquipList[i];
            if (unit == null)
            {
                return false;
            }

            Tab_BenYuanItemBase instance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
            if (instance == null)
            {
                return false;
            }

            cNeedList.Add((EBenYuanComponent)instance.Component);
        }

        //查找装备界面需要的部件中，装备界面没有对应装备
        for (int i = (int)EBenYuanComponent.EBYC_Hp; i <= (int)EBenYuanComponent.EBYC_DefenceEffect; i++)
        {
            // Walks the components by integer value, so every int from EBYC_Hp to
            // EBYC_DefenceEffect is treated as a component. A value outside None..Max ends the
            // check with false.
            EBenYuanComponent component = (EBenYuanComponent)i;
            if (component <= EBenYuanComponent.EBYC_None || component >= EBenYuanComponent.EBYC_Max)
            {
                return false;
            }

            if (!cNeedList.Contains(component))
            {
                cEmptyList.Add(component);
            }
        }

        // Every listed component already has an equipped item, so there is nothing to suggest.
        if (cEmptyList.Count == 0)
        {
            return false;
        }

        //对比背包中是否有对应部件
        for (int i = 0; i < cEmptyList.Count; i++)
        {
            EBenYuanComponent component = cEmptyList[i];

            for (int j = 0; j < BagList.Count; j++)
            {
                var unit = BagList[j];
                if (unit == null)
                {
                    return false;
                }

                Tab_BenYuanItemBase instance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
                if (instance == null)
                {
                    return false;
                }

                if (instance.Component == (int)component)
                {

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 本源界面红点检测
    /// </summary>
    /// <returns></returns>
    public bool CheckStepUpRedPoint()
    {
        // Shows a red point when any equipped item passes IsItemMaxLevel, which also requires
        // enough upgrade material in the backpack. A null equipped entry stops the scan with
        // false.
        for (int i = 0; i < EquipList.Count; i++)
        {
            var unit = EquipList[i];
            if (unit == null)
            {
                return false;
            }

            if (IsItemMaxLevel(unit))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 主界面本源按钮红点显示检测
    /// </summary>
    /// <returns></returns>
    public bool CheckRedPoint()
    {
        // Both checks run every time, as separate statements, before their results are combined.
        bool b1 = CheckEquipRedPoint();
        bool b2 = CheckStepUpRedPoint();

        return b1 || b2;
    }

    /// <summary>
    /// 检测是否能合成
    /// </summary>
    /// <param name="nId"></param>
    /// <param name="bShowTips"></param>
    /// <returns></returns>
    public bool CanCompoundBenYuan(int nId, bool bShowTips = false)
    {
        // Checks a Tab_ItemCompoundBase recipe in order: it must exist, be of BenYuan type, be
        // visible at the player's level, and have three non-negative requirement ids with enough
        // of each. Tips appear only for the level and count failures, and only when bShowTips is
        // set.
        Tab_ItemCompoundBase instance = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(nId);
        if (instance == null)
        {
            return false;
        }

        // The hundreds and higher digits of Type hold the item type: a Type of 1203 gives 12,
        // which must equal EItemType.BenYuan.
        if (instance.Type / 100 != (int)EItemType.BenYuan)
        {
            return false;
        }

        if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < instance.LevelVisible)
        {
            if (bShowTips)
            {
                MessageTipManager.ShowTips(25113, new object[] { ixlavo.hotfix.Utils.GetLvlString(instance.LevelVisible, true) });
            }

            return false;
        }

        // The first three entries of RequireIDList and RequireNumList are read here and below, so
        // both lists need at least three elements.
        if (instance.RequireIDList[0] < 0)
        {
            return false;
        }

        if (instance.RequireIDList[1] < 0)
        {
            return false;
        }

        if (instance.RequireIDList[2] < 0)
        {
            return false;
        }

        // The first requirement is counted with GetBenYuanItemCountById, so grouped ids and
        // equipped items both count. The other two are counted by exact id in the general
        // backpack.
        if (GetBenYuanItemCountById(instance.RequireIDList[0]) < instance.RequireNumList[0])
        {
            if (bShowTips)
            {
                MessageTipManager.ShowTips(25114);
            }

            return false;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(instance.RequireIDList[1]) < instance.RequireNumList[1])
        {
            if (bShowTips)
            {
                MessageTipManager.ShowTips(25114);
            }

            return false;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(instance.RequireIDList[2]) < instance.RequireNumList[2])
        {
            if (bShowTips)
            {
                MessageTipManager.ShowTips(25114);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// 计算背包里面的本原战力是否大于对应位置上的战力
    /// </summary>
    /// <param name="vUnit"></param>
    /// <returns></returns>
    public bool CanShowCombatArrow(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        // The arrow shows when the item's component slot is empty, or when the item's combat power
        // is strictly higher than the equipped one. Equal power, an unknown Id or an out-of-range
        // component all give false.
        Tab_BenYuanItemBase vInstance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
        if (vInstance == null)
        {
            return false;
        }

        var component = (EBenYuanComponent)vInstance.Component;
        if (component <= EBenYuanComponent.EBYC_None || component >= EBenYuanComponent.EBYC_Max)
        {
            return false;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unitInEquip = GetBenYuanItemInEquipByComponent(component);
        if (unitInEquip == null)
        {
            //已装备界面为空显示箭头
            return true;
        }

        // Both powers come from GetCombatPower, so the extra AttrAndValue bonuses on each unit are
        // part of the comparison.
        int nPowerInEquip = GetCombatPower(unitInEquip);
        if (GetCombatPower(vUnit) > nPowerInEquip)
        {
            //战力高于已装备界面的对应列
            return true;
        }

        return false;
    }

    public bool FindItemByComponetInBag(EBenYuanComponent vComponent)
    {
        // Invalid components give false. Otherwise the method returns true as soon as any bag
        // item's table component equals vComponent.
        if(vComponent <= EBenYuanComponent.EBYC_None ||  vComponent >= EBenYuanComponent.EBYC_Max)
        {
            return false;
        }

        for(int i = 0; i < BagList.Count; i++)
        {
            var unit = BagList[i];
            Tab_BenYuanItemBase vInstance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
            if (vInstance == null)
            {
                return false;
            }

            if(vInstance.Component == (int)vComponent)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 本源是否达到最大等级
    /// </summary>
    /// <param name="vUnit"></param>
    /// <returns></returns>
    public bool IsItemMaxLevel(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        // True only when all of these hold: the item's Level equals the table MaxLevel, its Step
        // is not 12, a level-up row exists for its key, that row's ItemId is non-negative, and the
        // backpack holds at least ItemCount of that item. Below max level the result is false.
        if (vUnit == null)
        {
            return false;
        }

        Tab_BenYuanItemBase vInstance = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
        if (vInstance == null)
        {
            return false;
        }

        if (vUnit.Level == vInstance.MaxLevel)
        {
            if (vInstance.Step == 12)
            {
                return false;
            }

            // Step is passed in the nJie slot of the key. For example, component 2, quality 3,
            // step 5 and level 40 give key 2305040.
            int nItemUpId = GetLevelUpId(vInstance.Component, vInstance.Quality, vInstance.Step, vUnit.Level);
            Tab_BenYuanItemLevelUp instanceUp = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(nItemUpId);
            if (instanceUp == null)
            {
                return false;
            }

            int nItemId = instanceUp.ItemId;
            int nItemCount = instanceUp.ItemCount;
            if (nItemId < 0)
            {
                return false;
            }

            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId) < nItemCount)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 检测是否已装备
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public bool IsEquiped(long lGuid)
    {
        // Looks in the equipped list only, so a Guid that is present only in the bag gives false.
        for (int i = 0; i < m_EquipList.Count; i++)
        {
            if (m_EquipList[i].Guid == lGuid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Maps an EBenYuanJie value to its StrDictionary string. Any unmatched value gives an empty
    /// string.
    /// </summary>
    public static string GetJieLvl(int nJie)
    {
        switch (nJie)
        {
            case (int)EBenYuanJie.EBYJ_One:
                return StrDictionary.GetSimpleString(1662091);//"引子";
            case (int)EBenYuanJie.EBYJ_Two:
                return StrDictionary.GetSimpleString(1662092);//"筑基";
            case (int)EBenYuanJie.EBYJ_Three:
                return StrDictionary.GetSimpleString(1662093);//"聚气";
            case (int)EBenYuanJie.EBYJ_Four:
                return StrDictionary.GetSimpleString(1662094);//"葬血";
            case (int)EBenYuanJie.EBYJ_Five:
                return StrDictionary.GetSimpleString(1662095);//"化魔";
            case (int)EBenYuanJie.EBYJ_Six:
                return StrDictionary.GetSimpleString(1662096);//"圣光";
            case (int)EBenYuanJie.EBYJ_Seven:
                return StrDictionary.GetSimpleString(1662097);//"幻魂";
            case (int)EBenYuanJie.EBYJ_Eight:
                return StrDictionary.GetSimpleString(1662098);//"魂印";
            case (int)EBenYuanJie.EBYJ_Nine:
                return StrDictionary.GetSimpleString(1662099);//"御神";
            case (int)EBenYuanJie.EBYJ_Ten:
                return StrDictionary.GetSimpleString(1662100);//"炼狱";
            case (int)EBenYuanJie.EBYJ_Eleven:
                return StrDictionary.GetSimpleString(1662101);//"怒火";
            case (int)EBenYuanJie.EBYJ_Twelve:
                return StrDictionary.GetSimpleString(1662102);//"吞噬";
            case (int)EBenYuanJie.EBYJ_Thirteen:
                return StrDictionary.GetSimpleString(1662103);//"元素";
            case (int)EBenYuanJie.EBYJ_Fourteen:
                return StrDictionary.GetSimpleString(1662104);//"镜像";
            case (int)EBenYuanJie.EBYJ_Fifteen:
                return StrDictionary.GetSimpleString(1662105);//"惩戒";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Same EBenYuanJie cases as GetJieLvl, but with a second, consecutive run of string ids.
    /// Unmatched values also give an empty string.
    /// </summary>
    public static string GetJieLvl2(int nJie)
    {
        switch (nJie)
        {
            case (int)EBenYuanJie.EBYJ_One:
                return StrDictionary.GetSimpleString(1663314);
            case (int)EBenYuanJie.EBYJ_Two:
                return StrDictionary.GetSimpleString(1663315);//"筑基";
            case (int)EBenYuanJie.EBYJ_Three:
                return StrDictionary.GetSimpleString(1663316);//"聚气";
            case (int)EBenYuanJie.EBYJ_Four:
                return StrDictionary.GetSimpleString(1663317);//"葬血";
            case (int)EBenYuanJie.EBYJ_Five:
                return StrDictionary.GetSimpleString(1663318);//"化魔";
            case (int)EBenYuanJie.EBYJ_Six:
                return StrDictionary.GetSimpleString(1663319);//"圣光";
            case (int)EBenYuanJie.EBYJ_Seven:
                return StrDictionary.GetSimpleString(1663320);//"幻魂";
            case (int)EBenYuanJie.EBYJ_Eight:
                return StrDictionary.GetSimpleString(1663321);//"魂印";
            case (int)EBenYuanJie.EBYJ_Nine:
                return StrDictionary.GetSimpleString(1663322);//"御神";
            case (int)EBenYuanJie.EBYJ_Ten:
                return StrDictionary.GetSimpleString(1663323);//"炼狱";
            case (int)EBenYuanJie.EBYJ_Eleven:
                return StrDictionary.GetSimpleString(1663324);//"怒火";
            case (int)EBenYuanJie.EBYJ_Twelve:
                return StrDictionary.GetSimpleString(1663325);//"吞噬";
            case (int)EBenYuanJie.EBYJ_Thirteen:
                return StrDictionary.GetSimpleString(1663326);//"元素";
            case (int)EBenYuanJie.EBYJ_Fourteen:
                return StrDictionary.GetSimpleString(1663327);//"镜像";
            case (int)EBenYuanJie.EBYJ_Fifteen:
                return StrDictionary.GetSimpleString(1663328);//"惩戒";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Same cases again, but the string ids run in reverse order of the enum. Unmatched values
    /// return their own dictionary string instead of an empty one.
    /// </summary>
    public static string GetJieLvl3(int nJie)
    {
        switch (nJie)
        {
            case (int)EBenYuanJie.EBYJ_One:
                return StrDictionary.GetSimpleString(1663343);
            case (int)EBenYuanJie.EBYJ_Two:
                return StrDictionary.GetSimpleString(1663342);
            case (int)EBenYuanJie.EBYJ_Three:
                return StrDictionary.GetSimpleString(1663341);
            case (int)EBenYuanJie.EBYJ_Four:
                return StrDictionary.GetSimpleString(1663340);
            case (int)EBenYuanJie.EBYJ_Five:
                return StrDictionary.GetSimpleString(1663339);
            case (int)EBenYuanJie.EBYJ_Six:
                return StrDictionary.GetSimpleString(1663338);
            case (int)EBenYuanJie.EBYJ_Seven:
                return StrDictionary.GetSimpleString(1663337);
            case (int)EBenYuanJie.EBYJ_Eight:
                return StrDictionary.GetSimpleString(1663336);
            case (int)EBenYuanJie.EBYJ_Nine:
                return StrDictionary.GetSimpleString(1663335);
            case (int)EBenYuanJie.EBYJ_Ten:
                return StrDictionary.GetSimpleString(1663334);
            case (int)EBenYuanJie.EBYJ_Eleven:
                return StrDictionary.GetSimpleString(1663333);
            case (int)EBenYuanJie.EBYJ_Twelve:
                return StrDictionary.GetSimpleString(1663332);
            case (int)EBenYuanJie.EBYJ_Thirteen:
                return StrDictionary.GetSimpleString(1663331);
            case (int)EBenYuanJie.EBYJ_Fourteen:
                return StrDictionary.GetSimpleString(1663330);
            case (int)EBenYuanJie.EBYJ_Fifteen:
                return StrDictionary.GetSimpleString(1663329);
            default:
                return StrDictionary.GetSimpleString(1663344);
        }
    }


    /// <summary>
    /// Only types 1, 2 and 3 have their own string. Every other value, including 0 and negatives,
    /// returns the default string.
    /// </summary>
    public static string GetTypeName(int type)
    {
        switch (type)
        {
            case 1: return StrDictionary.GetSimpleString(1663345);
            case 2: return StrDictionary.GetSimpleString(1663346);
            case 3: return StrDictionary.GetSimpleString(1663347);
            default: return StrDictionary.GetSimpleString(1663348);
        }
    }

    /// <summary>
    /// 获取本源部件(详细名字)
    /// </summary>
    /// <param name="nComponent"></param>
    /// <returns></returns>
    public static string GetComponentName(int nComponent)
    {
        // Covers the seven components from EBYC_Hp to EBYC_DefenceEffect. Anything else, including
        // EBYC_None and EBYC_Max, gives an empty string.
        switch (nComponent)
        {
            case (int)EBenYuanComponent.EBYC_Hp:
                return StrDictionary.GetSimpleString(1663349);//"血";
            case (int)EBenYuanComponent.EBYC_AP:
                return StrDictionary.GetSimpleString(1663350);//"攻击";
            case (int)EBenYuanComponent.EBYC_Jump:
                return StrDictionary.GetSimpleString(1663351);//"跳跃";
            case (int)EBenYuanComponent.EBYC_Critical:
                return StrDictionary.GetSimpleString(1663352);//"暴击";
            case (int)EBenYuanComponent.EBYC_CriticalEffect:
                return StrDictionary.GetSimpleString(1663353);//"暴伤";
            case (int)EBenYuanComponent.EBYC_Defence:
                return StrDictionary.GetSimpleString(1663354);//"防";
            case (int)EBenYuanComponent.EBYC_DefenceEffect:
                return StrDictionary.GetSimpleString(1663355);//"守护";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Has the same cases and strings as GetComponentName. Only the fallback differs: it returns a
    /// dictionary string instead of an empty one.
    /// </summary>
    public static string GetComponentName1(int nComponent)
    {
        switch (nComponent)
        {
            case (int)EBenYuanComponent.EBYC_Hp:
                return StrDictionary.GetSimpleString(1663349);//"血";
            case (int)EBenYuanComponent.EBYC_AP:
                return StrDictionary.GetSimpleString(1663350);//"攻击";
            case (int)EBenYuanComponent.EBYC_Jump:
                return StrDictionary.GetSimpleString(1663351);//"跳跃";
            case (int)EBenYuanComponent.EBYC_Critical:
                return StrDictionary.GetSimpleString(1663352);//"暴击";
            case (int)EBenYuanComponent.EBYC_CriticalEffect:
                return StrDictionary.GetSimpleString(1663353);//"暴伤";
            case (int)EBenYuanComponent.EBYC_Defence:
                return StrDictionary.GetSimpleString(1663354);//"防";
            case (int)EBenYuanComponent.EBYC_DefenceEffect:
                return StrDictionary.GetSimpleString(1663355);//"守护";
            default:
                return StrDictionary.GetSimpleString(1663356);
        }
    }

    /// <summary>
    /// 升级材料主键=部件*100W+品质*10W+重数*1000+ 阶
    /// </summary>
    /// <param name="nComponent"></param>
    /// <param name="nQuality"></param>
    /// <param name="nJie"></param>
    /// <param name="nLevel"></param>
    /// <returns></returns>
    public static int GetLevelUpId(int nComponent, int nQuality, int nJie, int nLevel)
    {
        // Packs the fields into decimal slots: 2, 3, 5, 40 give 2,000,000 + 300,000 + 5,000 + 40 =
        // 2305040. Keys stay distinct only while quality is 0 to 9, nJie 0 to 99 and level 0 to
        // 999; larger values spill into the next slot.
        return nComponent * 1000000 + nQuality * 100000 + nJie * 1000 + nLevel;
    }

    public void CleanUp()
    {
        // Resets only the current item id to -1. Both item lists keep their contents.
        m_CurrentItemId = -1;
    }
}
