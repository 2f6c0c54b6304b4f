/*
 * Holds one character's state for three related systems: a level, experience and activated-unit
 * list; a set of leveled units with a point balance; and bag and equipped items with per-component
 * strengthen levels and their own point balance. The Fill methods replace whole blocks of state,
 * and the Update, Add, Del and UpateTeZhiEquip methods apply single changes; only some of them
 * fire UI events. The request methods only build a CG_ message and send it through NetworkSystem,
 * leaving local state untouched. The Check methods combine these lists with static tables read
 * through DataInstance to return booleans, and several read through GameManager's PlayerDataPool
 * instance rather than through this object. The attribute methods merge table attribute pairs into
 * lists sorted by attribute id.
 */
using Shark;
using System;
using System.Collections.Generic;

public class XingHunData
{
    private int m_XingHunLvl;
    private int m_XingHunExp;
    /// <summary>
    /// Item id counted in the backpack by JudgeLevelUpRedPoint; holding one or more is enough for
    /// that method to return true.
    /// </summary>
    private const int ExpItemId = 103053000;
    /// <summary>
    /// Ids of activated units, replaced by FillXingHunData and scanned linearly by
    /// IsActivityStarSoul.
    /// </summary>
    private List<int> m_XingHunUnitList;
    /// <summary>
    /// Starts at -1 before any fill or selection has set it.
    /// </summary>
    private int m_XingHunSelectId;
    /// <summary>
    /// Leveled units matched by Id. UpdateZhuanJingUnit edits a matching entry in place or appends
    /// one, so it never adds a second entry for an Id already present.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData> m_ZhuanJingList;
    /// <summary>
    /// Balance compared against the cost in the level-up row for the current total level.
    /// </summary>
    private int m_ZhuanJingPoint;
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> m_TeZhiBagList;
    /// <summary>
    /// Equipped items; the lookups by component return the first entry whose table row has that
    /// component.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> m_TeZhiEquipList;
    /// <summary>
    /// Strengthen levels keyed by component rather than by item, so the level found for a component
    /// does not depend on which item sits in it.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData> m_TeZhiStrengthenList;
    /// <summary>
    /// Balance compared against the strengthen cost in CheckTeZhiStrengthRedPoint.
    /// </summary>
    private int m_TeZhiPoint;

    /// <summary>
    /// All lists start empty and non-null, so every method can iterate them before the first fill
    /// without null checks.
    /// </summary>
    public XingHunData()
    {
        this.m_XingHunLvl = 0;
        this.m_XingHunExp = 0;
        this.m_XingHunUnitList = new List<int>();
        this.m_XingHunSelectId = -1;
        this.m_ZhuanJingList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData>();
        this.m_ZhuanJingPoint = 0;
        this.m_TeZhiBagList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();
        this.m_TeZhiEquipList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();
        this.m_TeZhiStrengthenList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData>();
        this.m_TeZhiPoint = 0;
    }

    public bool CheckHuanHuaRedPoint()
    {
        // Level and unit lists are read from the global player data pool, not from this instance.
        int xingHunLvl = GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
        // Returns true at the first table row that belongs to the player's group, is not yet
        // activated, and passes every unlock condition in its list; a row with an empty condition
        // list passes at once.
        Dictionary<int, Tab_XingHunUnitBase>.Enumerator enumerator = DataInstance<Tab_XingHunUnitBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_XingHunUnitBase unitBase = enumerator.Current.Value;
            XingHunData xingHunData = GameManager.gameManager.PlayerDataPool.XingHunData;
            // Groups compare by integer division by 10, so MenPai values 31 and 35 both fall into
            // group 3 and match each other.
            if (((GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10) != (unitBase.MenPai / 10)) || xingHunData.IsActivityStarSoul(unitBase.ID))
            {
                continue;
            }
            bool canUnlock = true;
            for (int index = 0; index < unitBase.UnLockTypeList.Count; index++)
            {
                int unlockType = unitBase.UnLockTypeList[index];
                // Negative condition entries are skipped, and a type not handled below leaves
                // canUnlock true, so neither kind blocks a row.
                if (unlockType >= 0)
                {
                    switch (unlockType)
                    {
                        case 1:
                            // Type 1 is a level threshold: with a parameter of 15 and a current
                            // level of 12, the row fails.
                            if (xingHunLvl < unitBase.UnLockParamList[index])
                            {
                                canUnlock = false;
                            }
                            break;

                        case 2:
                            // Type 2 requires a leveled unit whose Id equals the parameter.
                            if (GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnit(unitBase.UnLockParamList[index]) == null)
                            {
                                canUnlock = false;
                            }
                            break;

                        case 3:
                            // Type 3 always reads the first two parameters, the item id and then
                            // the required count, whatever the current index.
                            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(unitBase.UnLockParamList[0]) < unitBase.UnLockParamList[1])
                            {
                                canUnlock = false;
                            }
                            break;
                    }
                    // Stops checking a row at its first failed condition.
                    if (!canUnlock)
                    {
                        break;
                    }
                }
            }
            if (canUnlock)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when some bag item shares a component with an equipped item and has strictly
    /// higher Quality. Components with nothing equipped play no part here;
    /// CheckTeZhiComponeRedPoint covers those.
    /// </summary>
    public bool CheckTeZhiBagRedPoint()
    {
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiEquipList[i];
            Tab_XingHunItemBase equipItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            for (int j = 0; j < this.m_TeZhiBagList.Count; j++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem bagItem = this.m_TeZhiBagList[j];
                Tab_XingHunItemBase bagItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(bagItem.Id);
                // Bag items with no table row are skipped; equal quality does not count.
                if (((bagItemBase != null) && (equipItemBase.Component == bagItemBase.Component)) && (bagItemBase.Quality > equipItemBase.Quality))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Compares combat values within one component. Only the first equipped item of that component
    /// is used, and false comes back when nothing is equipped there. With equipped value 120, a bag
    /// item worth 150 gives true, while one worth exactly 120 does not.
    /// </summary>
    public bool CheckTeZhiBetterRedPoint(int nComponent)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = null;
        int equipCombatValue = 0;
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem equipItem = this.m_TeZhiEquipList[i];
            Tab_XingHunItemBase equipItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(equipItem.Id);
            if ((equipItemBase != null) && (equipItemBase.Component == nComponent))
            {
                item = equipItem;
                equipCombatValue = GetCombatValue(equipItemBase);
                break;
            }
        }
        if (item == null)
        {
            return false;
        }
        for (int j = 0; j < this.m_TeZhiBagList.Count; j++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem bagItem = this.m_TeZhiBagList[j];
            Tab_XingHunItemBase bagItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(bagItem.Id);
            if ((bagItemBase != null) && (bagItemBase.Component == nComponent))
            {
                int combatValue = GetCombatValue(bagItemBase);
                if (equipCombatValue < combatValue)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True only when nothing of this component is equipped and the bag holds at least one item
    /// with a table row of that component. Components below 1 are rejected up front, so component 0
    /// never counts as an empty slot.
    /// </summary>
    public bool CheckTeZhiComponeRedPoint(int nComponent)
    {
        if (nComponent < 1)
        {
            return false;
        }
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiEquipList[i];
            Tab_XingHunItemBase equipItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            if ((equipItemBase != null) && (equipItemBase.Component == nComponent))
            {
                return false;
            }
        }
        for (int j = 0; j < this.m_TeZhiBagList.Count; j++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem bagItem = this.m_TeZhiBagList[j];
            Tab_XingHunItemBase bagItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(bagItem.Id);
            if ((bagItemBase != null) && (bagItemBase.Component == nComponent))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when some bag item could be broken down without loss: either its component is 0, or an
    /// item of the same component is equipped with equal or higher Quality. For example, a bag item
    /// of quality 3 against an equipped item of quality 4 gives true. A bag item whose component
    /// has nothing equipped does not count.
    /// </summary>
    public bool CheckTeZhiFenJieRedPoint()
    {
        for (int i = 0; i < this.m_TeZhiBagList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiBagList[i];
            Tab_XingHunItemBase itemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            if (itemBase != null)
            {
                if (itemBase.Component == 0)
                {
                    return true;
                }
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem equipedItem = this.GetEquipedTeZhiBuComponent(itemBase.Component);
                if (equipedItem != null)
                {
                    Tab_XingHunItemBase equipedItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(equipedItem.Id);
                    if ((equipedItemBase != null) && (itemBase.Quality <= equipedItemBase.Quality))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Runs every check, one per component 1 to 4 for filling and for better items, plus
    /// strengthen, decompose and bag comparison, and returns true if any of them holds. All calls
    /// run before the OR, so none is skipped even after one is already true.
    /// </summary>
    public bool CheckTeZhiRedPoint()
    {
        bool canFill1 = this.CheckTeZhiComponeRedPoint(1);
        bool canFill2 = this.CheckTeZhiComponeRedPoint(2);
        bool canFill3 = this.CheckTeZhiComponeRedPoint(3);
        bool canFill4 = this.CheckTeZhiComponeRedPoint(4);
        bool canStrengthen = this.CheckTeZhiStrengthRedPoint();
        bool hasBetter1 = this.CheckTeZhiBetterRedPoint(1);
        bool hasBetter2 = this.CheckTeZhiBetterRedPoint(2);
        bool hasBetter3 = this.CheckTeZhiBetterRedPoint(3);
        bool hasBetter4 = this.CheckTeZhiBetterRedPoint(4);
        bool canDecompose = this.CheckTeZhiFenJieRedPoint();
        bool hasBetterInBag = this.CheckTeZhiBagRedPoint();
        return ((((canFill1 || canFill2) || canFill3) || canFill4) || canStrengthen) || ((((hasBetter1 || hasBetter2) || hasBetter3) || hasBetter4) || canDecompose) || hasBetterInBag;
    }

    /// <summary>
    /// For each equipped item, finds the strengthen level of its component, with 0 when no data
    /// exists, and reads the cost row at component * 1000 + level. For component 3 at level 7 the
    /// row is 3007. Returns true if that row exists, the level is below the item's MaxLevel, and
    /// the point balance covers MoneyCost.
    /// </summary>
    public bool CheckTeZhiStrengthRedPoint()
    {
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiEquipList[i];
            Tab_XingHunItemBase itemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            if (itemBase != null)
            {
                int level = 0;
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData data = this.GetTeZhiStrengthenDataByComponent(itemBase.Component);
                if (data == null)
                {
                    level = 0;
                }
                else
                {
                    level = data.Level;
                }
                Tab_XingHunTeZhiLevelUp up = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById((itemBase.Component * 0x3e8) + level);
                if (((up != null) && (level < itemBase.MaxLevel)) && (this.m_TeZhiPoint >= up.MoneyCost))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same message as EquipTeZhiItem and UnEquipTeZhiItem, differing only in Type; local lists are
    /// left unchanged.
    /// </summary>
    public void TeZhiStrengthen(long lGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask();
        request.Type = 2;
        request.ItemGuid = lGuid;
        NetworkSystem.Instance.SendMessage(request);
    }

    /// <summary>
    /// Replaces the balance and fires an update event so listeners can refresh.
    /// </summary>
    public void UpdateTeZhiPoint(int nPoint)
    {
        this.m_TeZhiPoint = nPoint;
        CEventManager.Instance.FireEvent(EEventType.UI_TeZhi_Update);
    }

    /// <summary>
    /// Sends the unit id with Type 0; ResetZhuaning sends the same message with Type 1 and no id.
    /// </summary>
    public void ZhuanJingLevelUp(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingOpt_Ask request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingOpt_Ask();
        request.Type = 0;
        request.ZhuanJingId = nId;
        NetworkSystem.Instance.SendMessage(request);
    }

    /// <summary>
    /// Appends to the bag without checking for guids already present, and fires no event, unlike
    /// DelTeZhiEquip.
    /// </summary>
    public void AddTeZhiEquip(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> vList)
    {
        this.m_TeZhiBagList.AddRange(vList);
    }

    /// <summary>
    /// Looks up the table row for nNextSkillId and scans its UnLockIdList for nPosition. At a
    /// match, the unit currently at that position, read through the global player data, must have a
    /// level of at least the paired UnLockValueList entry. For example, with ids [2,3], values
    /// [5,10] and position 3, a unit of level 10 at position 3 gives true. Returns false if the row
    /// is missing, the position is not listed, or no unit occupies it.
    /// </summary>
    public static bool CheckNextSkillLimit(int nPosition, int nNextSkillId)
    {
        Tab_XingHunZhuanJingBase zhuanJingBase = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetDataById(nNextSkillId);
        if (zhuanJingBase == null)
        {
            return false;
        }
        for (int i = 0; i < zhuanJingBase.UnLockIdList.Count; i++)
        {
            if (zhuanJingBase.UnLockIdList[i] == nPosition)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData zhuanJingUnitByPosition = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnitByPosition(nPosition);
                if (zhuanJingUnitByPosition == null)
                {
                    return false;
                }
                if (zhuanJingUnitByPosition.Level >= zhuanJingBase.UnLockValueList[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Position 1 passes unconditionally. With UnLockType 2, every non-negative listed position
    /// needs a unit of at least the paired level, and the first failure returns false. For example,
    /// positions [1,2] needing [3,4] against levels 3 and 2 fail. For any other type, one satisfied
    /// position is enough. If every listed id is negative, the result stays false.
    /// </summary>
    public static bool CheckLastSkillLimit(Tab_XingHunZhuanJingBase vData)
    {
        bool isUnlocked = false;
        if (vData.Position == 1)
        {
            return true;
        }
        for (int i = 0; i < vData.UnLockIdList.Count; i++)
        {
            int nPosition = vData.UnLockIdList[i];
            if (nPosition >= 0)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData zhuanJingUnitByPosition = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnitByPosition(nPosition);
                if (vData.UnLockType == 2)
                {
                    if (zhuanJingUnitByPosition == null)
                    {
                        isUnlocked = false;
                        break;
                    }
                    if (zhuanJingUnitByPosition.Level < vData.UnLockValueList[i])
                    {
                        isUnlocked = false;
                        break;
                    }
                    isUnlocked = true;
                }
                else if ((zhuanJingUnitByPosition != null) && (zhuanJingUnitByPosition.Level >= vData.UnLockValueList[i]))
                {
                    isUnlocked = true;
                    break;
                }
            }
        }
        return isUnlocked;
    }

    public bool CheckZhuanJingFenJieRedPoint()
    {
        // True when any backpack item's common table row has a fixed use-logic id.
        List<Games.Item.CItem> list = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetCommonItemTab.UseLogicId == 0x35)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares the sum of all unit levels with the summed table maximum for the player's job
    /// group. Below the maximum, the level-up row at that sum gives the cost. For example, a total
    /// of 12 against a maximum of 40, with row 12 costing 300 and a balance of 350, gives true. A
    /// missing row gives false.
    /// </summary>
    public bool CheckZhuanJingLevelUpRedPoint()
    {
        int totalZhuanJingLevel = this.GetTotalZhuanJingLevel();
        int zhuanJingMaxLvl = this.GetZhuanJingMaxLvl();
        if (totalZhuanJingLevel >= zhuanJingMaxLvl)
        {
            return false;
        }
        Tab_XingHunZhuanJingLevelUp levelUp = DataInstance<Tab_XingHunZhuanJingLevelUp>.Instance.GetDataById(totalZhuanJingLevel);
        if (levelUp == null)
        {
            return false;
        }
        return (this.ZhuanJingPoint >= levelUp.MoneyCost);
    }

    /// <summary>
    /// Both checks always run before they are combined.
    /// </summary>
    public bool CheckZhuanJingRedPoint()
    {
        bool canDecompose = this.CheckZhuanJingFenJieRedPoint();
        bool canLevelUp = this.CheckZhuanJingLevelUpRedPoint();
        return (canDecompose || canLevelUp);
    }

    /// <summary>
    /// Sends whatever list it is given, even an empty one; DecomposeZhuanJingItem instead skips
    /// empty input.
    /// </summary>
    public void DecomposeTeZhiItem(List<long> vList)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiFenJie request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiFenJie();
        request.ItemGuids.AddRange(vList);
        NetworkSystem.Instance.SendMessage(request);
    }

    public void DecomposeZhuanJingItem(List<long> vList)
    {
        // A null or empty list sends nothing.
        if ((vList != null) && (vList.Count > 0))
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingFenJie request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingFenJie();
            request.ItemGuids.AddRange(vList);
            NetworkSystem.Instance.SendMessage(request);
        }
    }

    /// <summary>
    /// For each guid, removes only the first matching bag entry, and ignores guids not found. The
    /// three events fire once after all removals, even when nothing was removed.
    /// </summary>
    public void DelTeZhiEquip(List<long> vList)
    {
        for (int i = 0; i < vList.Count; i++)
        {
            long guid = vList[i];
            int index = 0;
            while (index < this.m_TeZhiBagList.Count)
            {
                if (this.m_TeZhiBagList[index].Guid != guid)
                {
                    index++;
                    continue;
                }
                this.m_TeZhiBagList.RemoveAt(index);
                break;
            }
        }
        CEventManager.Instance.FireEvent(EEventType.UI_TeZhi_UpdateBag);
        CEventManager.Instance.FireEvent(EEventType.UI_TeZhi_UpdateStarSoul);
        CEventManager.Instance.FireEvent(EEventType.UI_TeZhi_UpdateOneCanvas);
    }

    public void EquipTeZhiItem(long lGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask();
        request.Type = 0;
        request.ItemGuid = lGuid;
        NetworkSystem.Instance.SendMessage(request);
    }

    /// <summary>
    /// Clears and refills all three lists and the point balance before a single update event, so
    /// listeners never see a partly filled state. The passed lists are not kept, but their element
    /// objects are shared.
    /// </summary>
    public void FillTeZhiData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> vBagList, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> vEquipList, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData> vStrengthList, int nTeZhiPoint)
    {
        this.m_TeZhiBagList.Clear();
        this.m_TeZhiEquipList.Clear();
        this.m_TeZhiStrengthenList.Clear();
        this.m_TeZhiBagList.AddRange(vBagList);
        this.m_TeZhiEquipList.AddRange(vEquipList);
        this.m_TeZhiStrengthenList.AddRange(vStrengthList);
        this.m_TeZhiPoint = nTeZhiPoint;
        CEventManager.Instance.FireEvent(EEventType.UI_TeZhi_Update);
    }

    /// <summary>
    /// Replaces level, experience, unit list and selection without firing any event.
    /// </summary>
    public void FillXingHunData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingHunData vXingHunData)
    {
        this.m_XingHunLvl = vXingHunData.Level;
        this.m_XingHunExp = vXingHunData.Exp;
        this.XingHunUnitList.Clear();
        this.XingHunUnitList.AddRange(vXingHunData.XingHunUnitList);
        this.m_XingHunSelectId = vXingHunData.SelectId;
    }

    /// <summary>
    /// Replaces units and balance without firing any event.
    /// </summary>
    public void FillZhuanJingData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData> vList, int nZhuanJingPoint)
    {
        this.m_ZhuanJingList.Clear();
        this.m_ZhuanJingList.AddRange(vList);
        this.m_ZhuanJingPoint = nZhuanJingPoint;
    }

    /// <summary>
    /// Sums raw strengthen levels across components, without the MaxLevel clamp that
    /// GetTeZhiAllAttr applies.
    /// </summary>
    public int GetAllTeZhiStrengthLvl()
    {
        int totalLevel = 0;
        for (int i = 0; i < this.m_TeZhiStrengthenList.Count; i++)
        {
            totalLevel += this.m_TeZhiStrengthenList[i].Level;
        }
        return totalLevel;
    }

    /// <summary>
    /// Adds the unit's attribute pairs and then the level row's pairs, summing values that share an
    /// id and skipping id -1. For example, unit pairs (5,10),(7,3) and level pair (5,2) give
    /// (5,12),(7,3). Each AttrValueList must be at least as long as its AttrIdList.
    /// </summary>
    public List<TeZhiAttr> GetXingHunAllAttr(Tab_XingHunUnitBase vData, Tab_XingHunLevelUp vLevelData)
    {
        List<TeZhiAttr> list = new List<TeZhiAttr>();
        Dictionary<int, int> dictionary = new Dictionary<int, int>();
        int key = -1;
        int value = -1;
        for (int i = 0; i < vData.AttrIdList.Count; i++)
        {
            key = vData.AttrIdList[i];
            value = vData.AttrValueList[i];
            if (key != -1)
            {
                if (dictionary.ContainsKey(key))
                {
                    dictionary[key] += value;
                }
                else
                {
                    dictionary.Add(key, value);
                }
            }
        }
        for (int j = 0; j < vLevelData.AttrIdList.Count; j++)
        {
            key = vLevelData.AttrIdList[j];
            value = vLevelData.AttrValueList[j];
            if (key != -1)
            {
                if (dictionary.ContainsKey(key))
                {
                    dictionary[key] += value;
                }
                else
                {
                    dictionary.Add(key, value);
                }
            }
        }
        Dictionary<int, int>.Enumerator enumerator = dictionary.GetEnumerator();
        while (enumerator.MoveNext())
        {
            key = enumerator.Current.Key;
            value = enumerator.Current.Value;
            TeZhiAttr item = new TeZhiAttr();
            item.AttrId = key;
            item.AttrValue = value;
            list.Add(item);
        }
        enumerator.Dispose();
        // Sorts by ascending attribute id, because dictionary order is not defined.
        list.Sort(delegate (TeZhiAttr left, TeZhiAttr right) {
            return (left.AttrId - right.AttrId);
        });
        return list;
    }

    /// <summary>
    /// For each equipped item that has a table row, adds its base attributes and then its
    /// component's strengthen attributes into one total per attribute id. The strengthen level is
    /// clamped to the item's MaxLevel before the row lookup, so level 12 with MaxLevel 10 on
    /// component 4 reads row 4010.
    /// </summary>
    public List<TeZhiAttr> GetTeZhiAllAttr()
    {
        List<TeZhiAttr> list = new List<TeZhiAttr>();
        Dictionary<int, int> dictionary = new Dictionary<int, int>();
        int key = -1;
        int value = -1;
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiEquipList[i];
            Tab_XingHunItemBase itemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            if (itemBase == null)
            {
                continue;
            }
            for (int j = 0; j < itemBase.AttrIdList.Count; j++)
            {
                key = itemBase.AttrIdList[j];
                value = itemBase.AttrValueList[j];
                if (key != -1)
                {
                    if (dictionary.ContainsKey(key))
                    {
                        dictionary[key] += value;
                    }
                    else
                    {
                        dictionary.Add(key, value);
                    }
                }
            }
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData data = this.GetTeZhiStrengthenDataByComponent(itemBase.Component);
            if (data != null)
            {
                int level = 0;
                if (data.Level > itemBase.MaxLevel)
                {
                    level = itemBase.MaxLevel;
                }
                else
                {
                    level = data.Level;
                }
                Tab_XingHunTeZhiLevelUp up = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById((itemBase.Component * 0x3e8) + level);
                if (up != null)
                {
                    for (int k = 0; k < up.AttrIdList.Count; k++)
                    {
                        key = up.AttrIdList[k];
                        value = up.AttrValueList[k];
                        if (key != -1)
                        {
                            if (dictionary.ContainsKey(key))
                            {
                                dictionary[key] += value;
                            }
                            else
                            {
                                dictionary.Add(key, value);
                            }
                        }
                    }
                }
            }
        }
        Dictionary<int, int>.Enumerator enumerator = dictionary.GetEnumerator();
        while (enumerator.MoveNext())
        {
            key = enumerator.Current.Key;
            value = enumerator.Current.Value;
            TeZhiAttr attr = new TeZhiAttr();
            attr.AttrId = key;
            attr.AttrValue = value;
            list.Add(attr);
        }
        enumerator.Dispose();
        list.Sort(delegate (TeZhiAttr left, TeZhiAttr right) {
            return (left.AttrId - right.AttrId);
        });
        return list;
    }

    /// <summary>
    /// Sums value times the attribute's Ratio as a float and truncates once at the end. For
    /// example, (100, ratio 0.5) plus (3, ratio 1.5) gives 50 + 4.5 = 54.5, which returns 54. Every
    /// attribute id other than -1 needs a Tab_AttrPowerBase row.
    /// </summary>
    public static int GetCombatValue(Tab_XingHunItemBase vData)
    {
        float attrValue = 0f;
        for (int i = 0; i < vData.AttrIdList.Count; i++)
        {
            int attrId = vData.AttrIdList[i];
            int value = vData.AttrValueList[i];
            if (attrId != -1)
            {
                attrValue += value * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(attrId).Ratio;
            }
        }
        return (int) attrValue;
    }

    /// <summary>
    /// Returns the first equipped item whose table row has the component; a component of 0 or less
    /// returns null even if such items are equipped.
    /// </summary>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem GetEquipedTeZhiBuComponent(int nComponent)
    {
        if (nComponent > 0)
        {
            for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiEquipList[i];
                Tab_XingHunItemBase itemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
                if ((itemBase != null) && (itemBase.Component == nComponent))
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Component 0 or less returns null even if such entries exist.
    /// </summary>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData GetTeZhiStrengthenDataByComponent(int nCompoonent)
    {
        if (nCompoonent > 0)
        {
            for (int i = 0; i < this.m_TeZhiStrengthenList.Count; i++)
            {
                if (this.m_TeZhiStrengthenList[i].Component == nCompoonent)
                {
                    return this.m_TeZhiStrengthenList[i];
                }
            }
        }
        return null;
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData GetZhuanJingUnit(int nId)
    {
        for (int i = 0; i < this.m_ZhuanJingList.Count; i++)
        {
            if (this.m_ZhuanJingList[i].Id == nId)
            {
                return this.m_ZhuanJingList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Maps each unit to its table row's Position and returns the first match; units with no row
    /// are skipped.
    /// </summary>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData GetZhuanJingUnitByPosition(int nPosition)
    {
        for (int i = 0; i < this.m_ZhuanJingList.Count; i++)
        {
            Tab_XingHunZhuanJingBase zhuanJingBase = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetDataById(this.m_ZhuanJingList[i].Id);
            if ((zhuanJingBase != null) && (zhuanJingBase.Position == nPosition))
            {
                return this.m_ZhuanJingList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for an unknown id, the same value a unit at level 0 gives.
    /// </summary>
    public int GetZhuanJingLvl(int nId)
    {
        int level = 0;
        for (int i = 0; i < this.m_ZhuanJingList.Count; i++)
        {
            if (this.m_ZhuanJingList[i].Id == nId)
            {
                level = this.m_ZhuanJingList[i].Level;
                break;
            }
        }
        return level;
    }

    public int GetTotalZhuanJingLevel()
    {
        int totalLevel = 0;
        for (int i = 0; i < this.m_ZhuanJingList.Count; i++)
        {
            totalLevel += this.m_ZhuanJingList[i].Level;
        }
        return totalLevel;
    }

    private int GetZhuanJingMaxLvl()
    {
        int maxLevel = 0;
        // Rounds the job id down to a multiple of 10, so 37 becomes 30, and sums MaxLevel over
        // table rows with that MenPai.
        int menPai = (GameManager.gameManager.PlayerDataPool.ChangeJobId / 10) * 10;
        Dictionary<int, Tab_XingHunZhuanJingBase>.Enumerator enumerator = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_XingHunZhuanJingBase zhuanJingBase = enumerator.Current.Value;
            if (zhuanJingBase.MenPai == menPai)
            {
                maxLevel += zhuanJingBase.MaxLevel;
            }
        }
        enumerator.Dispose();
        return maxLevel;
    }

    public bool IsEquiped(long lGuid)
    {
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            if (this.m_TeZhiEquipList[i].Guid == lGuid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike GetEquipedTeZhiBuComponent, this overload has no guard for components of 0 or less.
    /// </summary>
    public bool IsEquiped(int nComponent)
    {
        for (int i = 0; i < this.m_TeZhiEquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem item = this.m_TeZhiEquipList[i];
            Tab_XingHunItemBase itemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            if ((itemBase != null) && (itemBase.Component == nComponent))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsStarSoulSkillLearn()
    {
        // Requires a fixed function-open bit, an occupation row for MenPai, and a skill row for
        // its StarSoulSkillId.
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 0xc5))
        {
            int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
            Tab_OccupationBase occupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(menPai);
            if (occupation == null)
            {
                return false;
            }
            int starSoulSkillId = occupation.StarSoulSkillId;
            if (DataInstance<Tab_SkillEx>.Instance.GetDataById(starSoulSkillId) == null)
            {
                return false;
            }
            if (this.ZhuanJingList != null)
            {
                for (int i = 0; i < this.ZhuanJingList.Count; i++)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData unitData = this.ZhuanJingList[i];
                    // The required unit id is MenPai / 10 * 100 + 1, so MenPai 23 needs unit 201.
                    // UpdateZhuanJingUnit uses the same formula.
                    if ((unitData != null) && (unitData.Id == ((menPai / 10) * 100) + 1))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsActivityStarSoul(int nId)
    {
        for (int i = 0; i < this.m_XingHunUnitList.Count; i++)
        {
            if (this.m_XingHunUnitList[i] == nId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An item id with no table row gives false, and an empty slot for its component gives true.
    /// Otherwise the item must have a strictly higher combat value than the equipped one.
    /// </summary>
    public bool IsBetter(int nItemId)
    {
        Tab_XingHunItemBase itemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(nItemId);
        if (itemBase == null)
        {
            return false;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem equipedTeZhiBuComponent = this.GetEquipedTeZhiBuComponent(itemBase.Component);
        if (equipedTeZhiBuComponent == null)
        {
            return true;
        }
        int combatValue = GetCombatValue(DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(equipedTeZhiBuComponent.Id));
        return (GetCombatValue(itemBase) > combatValue);
    }

    public bool JudgeLevelUpRedPoint()
    {
        bool attackTimes = false;
        bool hasItem = false;
        int xingHunLvl = GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
        Tab_XingHunLevelUp levelUp = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(xingHunLvl);
        if (levelUp == null)
        {
            return false;
        }
        // For this one level row, the method returns false whatever the kills or items.
        if ((levelUp.Step == 20) && (levelUp.SubLevel == 9))
        {
            return false;
        }
        int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_XingHun_LvlUp_Killed_Monster);
        // The mission value packs a count in its last two digits and a time value above them, so
        // 1234567 splits into time 12345 and count 67. When the refresh helper returns something
        // other than the stored time, the count is reset to 0.
        int levelUpKills = missionDataById % 100;
        if (TimeCheckHelp.CheckRefreshTime(missionDataById / 100, ERefreshType.Refresh_Day) != (missionDataById / 100))
        {
            levelUpKills = 0;
        }
        int dayMissionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_XingHun_Day_Killed_Monster);
        int dayKills = dayMissionData % 100;
        if (TimeCheckHelp.CheckRefreshTime(dayMissionData / 100, ERefreshType.Refresh_Day) != (dayMissionData / 100))
        {
            dayKills = 0;
        }
        // Attempts remain while 3 plus the day count exceeds the level-up count. Day 2 with
        // level-up 4 gives 1, which is true; day 0 with level-up 3 gives 0, which is false.
        if ((3 + (dayKills - levelUpKills)) > 0)
        {
            attackTimes = true;
        }
        else
        {
            attackTimes = false;
        }
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ExpItemId) >= 1)
        {
            hasItem = true;
        }
        else
        {
            hasItem = false;
        }
        return (attackTimes || hasItem);
    }

    public void ResetZhuaning()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingOpt_Ask request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingOpt_Ask();
        request.Type = 1;
        NetworkSystem.Instance.SendMessage(request);
    }

    /// <summary>
    /// Same effect as the XingHunSelectId setter.
    /// </summary>
    public void SetXingHunSelectId(int nId)
    {
        this.m_XingHunSelectId = nId;
    }

    public void UnEquipTeZhiItem(long lGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask();
        request.Type = 1;
        request.ItemGuid = lGuid;
        NetworkSystem.Instance.SendMessage(request);
    }

    /// <summary>
    /// Moves an item between the lists by guid without firing events. When equipping, nothing
    /// happens if the guid is already equipped. Otherwise vEquip is appended to the equipped list
    /// and its first bag copy is removed. If vEquip2 is given, it is moved the opposite way, which
    /// swaps the two items. When unequipping, vEquip2 is ignored, and vEquip moves to the bag
    /// unless it is already there.
    /// </summary>
    public void UpateTeZhiEquip(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vEquip, bool bIsEquip, GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vEquip2 = null)
    {
        bool needsMove = true;
        if (bIsEquip)
        {
            int index = 0;
            while (index < this.m_TeZhiEquipList.Count)
            {
                if (this.m_TeZhiEquipList[index].Guid != vEquip.Guid)
                {
                    index++;
                    continue;
                }
                needsMove = false;
                break;
            }
            if (needsMove)
            {
                this.m_TeZhiEquipList.Add(vEquip);
                int bagIndex = 0;
                while (bagIndex < this.m_TeZhiBagList.Count)
                {
                    if (this.m_TeZhiBagList[bagIndex].Guid != vEquip.Guid)
                    {
                        bagIndex++;
                        continue;
                    }
                    this.m_TeZhiBagList.RemoveAt(bagIndex);
                    break;
                }
                if (vEquip2 != null)
                {
                    // vEquip2 is appended to the bag without checking whether its guid is already
                    // there.
                    this.m_TeZhiBagList.Add(vEquip2);
                    int equipIndex = 0;
                    while (equipIndex < this.m_TeZhiEquipList.Count)
                    {
                        if (this.m_TeZhiEquipList[equipIndex].Guid != vEquip2.Guid)
                        {
                            equipIndex++;
                            continue;
                        }
                        this.m_TeZhiEquipList.RemoveAt(equipIndex);
                        break;
                    }
                }
            }
        }
        else
        {
            int bagIndex = 0;
            while (bagIndex < this.m_TeZhiBagList.Count)
            {
                if (this.m_TeZhiBagList[bagIndex].Guid != vEquip.Guid)
                {
                    bagIndex++;
                    continue;
                }
                needsMove = false;
                break;
            }
            if (needsMove)
            {
                this.m_TeZhiBagList.Add(vEquip);
                int equipIndex = 0;
                while (equipIndex < this.m_TeZhiEquipList.Count)
                {
                    if (this.m_TeZhiEquipList[equipIndex].Guid != vEquip.Guid)
                    {
                        equipIndex++;
                        continue;
                    }
                    this.m_TeZhiEquipList.RemoveAt(equipIndex);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A matching component gets only its Level copied into the existing object. Otherwise the
    /// passed object itself is appended and kept.
    /// </summary>
    public void UpdateTeZhiStrengthData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData vData)
    {
        bool isNew = true;
        for (int i = 0; i < this.m_TeZhiStrengthenList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData data = this.m_TeZhiStrengthenList[i];
            if (data.Component == vData.Component)
            {
                data.Level = vData.Level;
                isNew = false;
                break;
            }
        }
        if (isNew)
        {
            this.m_TeZhiStrengthenList.Add(vData);
        }
    }

    /// <summary>
    /// Unlike UpdateTeZhiPoint, this fires no event.
    /// </summary>
    public void UpdateZhuanJingPoint(int nPoint)
    {
        this.m_ZhuanJingPoint = nPoint;
    }

    /// <summary>
    /// An existing unit gets only its Level updated. A new unit is appended, and the tab event
    /// fires only when its Id equals MenPai / 10 * 100 + 1, the unit IsStarSoulSkillLearn looks
    /// for.
    /// </summary>
    public void UpdateZhuanJingUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData vData)
    {
        bool found = false;
        for (int i = 0; i < this.m_ZhuanJingList.Count; i++)
        {
            if (this.m_ZhuanJingList[i].Id == vData.Id)
            {
                this.m_ZhuanJingList[i].Level = vData.Level;
                found = true;
                break;
            }
        }
        if (!found)
        {
            this.m_ZhuanJingList.Add(vData);
            if (((GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10) * 100) + 1 == vData.Id)
            {
                CEventManager.Instance.FireEvent(EEventType.UI_ZhuanJing_UpdateTab);
            }
        }
    }

    public int XingHunExp
    {
        get
        {
            return this.m_XingHunExp;
        }
    }

    public int XingHunLvl
    {
        get
        {
            return this.m_XingHunLvl;
        }
    }

    public int XingHunSelectId
    {
        get
        {
            return this.m_XingHunSelectId;
        }
        set
        {
            this.m_XingHunSelectId = value;
        }
    }

    /// <summary>
    /// The list properties return the live lists, so changing them changes this state directly
    /// without any event.
    /// </summary>
    public List<int> XingHunUnitList
    {
        get
        {
            return this.m_XingHunUnitList;
        }
    }

    public int ZhuanJingPoint
    {
        get
        {
            return this.m_ZhuanJingPoint;
        }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData> ZhuanJingList
    {
        get
        {
            return this.m_ZhuanJingList;
        }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TeZhiBagList
    {
        get
        {
            return this.m_TeZhiBagList;
        }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TeZhiEquipList
    {
        get
        {
            return this.m_TeZhiEquipList;
        }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData> TeZhiStrengthenList
    {
        get
        {
            return this.m_TeZhiStrengthenList;
        }
    }

    public int TeZhiPoint
    {
        get
        {
            return this.m_TeZhiPoint;
        }
    }

    /// <summary>
    /// One merged attribute total, built by GetXingHunAllAttr and GetTeZhiAllAttr.
    /// </summary>
    public class TeZhiAttr
    {
        public int AttrId { get; set; }

        public int AttrValue { get; set; }
    }
}
