/*
 * Keeps the client-side copy of one player's XingZhang items in three places: a bag list, an
 * equipped list, and per-season showcase lists held inside the season data. FillXingZhangData
 * replaces all three from a snapshot, and later calls move single items between them by Guid:
 * OnEquipRefresh and DisCharge move items between bag and equipped list, while
 * EquipInShowcaseRefrash and DisChargeInShowcase move them between bag and a season's showcase.
 * Most queries resolve an item's Id through the Tab_XingZhangItemBase table to read its Component,
 * Quality, MaxLevel or attribute lists, so their results depend on that table having a row for the
 * Id. Combat power and the CompareTo display order come from those rows plus the season that is
 * active at the current server time.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class XingZhangData
{
    /// <summary>
    /// Unequipped items; the equip, showcase and decompose methods take items out of this list and
    /// put them back into it.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> m_BagItemList;
    /// <summary>
    /// Items currently worn, at most one per Component slot when filled through OnEquipRefresh,
    /// which swaps out the item already in the slot.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> m_EquipList;
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> m_CollectionList;
    /// <summary>
    /// One entry per season, each with its own showcase EquipList and AttrType;
    /// GetSeasonDataBySeasonId reads it by position, not by SeasonId.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData> m_SeasonData;
    private int m_SeasonAttrType;
    /// <summary>
    /// Set from outside through CurrentItemId; CleanUp resets it to -1.
    /// </summary>
    private int m_CurItemId;

    private int SeasonAttrType
    {
        get { return m_SeasonAttrType; }
    }

    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> CollectionList
    {
        get { return m_CollectionList; }
    }

    public int CurrentItemId
    {
        get { return m_CurItemId; }
        set { m_CurItemId = value; }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> BagItemList
    {
        get { return m_BagItemList; }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> EquipList
    {
        get { return m_EquipList; }
    }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData> SeasonData
    {
        get { return m_SeasonData; }
    }
    /// <summary>
    /// All three lists are created once here and only cleared or edited afterwards, so references
    /// handed out by the properties stay valid across refills.
    /// </summary>
    public XingZhangData()
    {
        m_BagItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        m_EquipList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        m_SeasonData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData>();
    }

    //初始化
    public void FillXingZhangData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangData vData)
    {
        // Clear plus AddRange keeps the same list objects, so callers holding BagItemList or
        // EquipList see the new contents; AddRange throws ArgumentNullException if the snapshot
        // list is null.
        m_BagItemList.Clear();
        m_BagItemList.AddRange(vData.BagList);

        m_EquipList.Clear();
        m_EquipList.AddRange(vData.EquipList);

        m_SeasonData.Clear();
        m_SeasonData.AddRange(vData.SeasonEquipData);
    }

    //增加背包物品
    public void AddXingZhangItem(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddXingZhangItem msg)
    {
        // Items are appended with no duplicate check, and listeners are notified only after the
        // bag already holds the new items.
        m_BagItemList.AddRange(msg.ItemList);
        CEventManager.Instance.FireEvent(EEventType.EET_XingZhangItemAdd);
    }
    
    public void DeleteXingZhangItem(List<long> guidList)
    {
        // A null or empty list is a no-op; each Guid removes only the first bag entry carrying it,
        // and Guids not in the bag are ignored.
        if (guidList == null || guidList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < guidList.Count; i++)
        {
            Delete(guidList[i]);
        }
    }

    void Delete(long guid)
    {
        for (int i = 0; i < BagItemList.Count; i++)
        {
            if (guid == BagItemList[i].Guid)
            {
                BagItemList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Counts entries by config Id, not Guid, across bag and equipped list together; showcase items
    /// are not counted and a negative id returns 0. Example: two bag copies of Id 5 plus one
    /// equipped copy gives 3.
    /// </summary>
    public int GetXingZhangItemCountById(int id)
    {
        int count = 0;
        if (id < 0)
        {
            return count;
        }
        for (int j = 0; j < BagItemList.Count; j++)
        {
            var item = BagItemList[j];
            if (item != null)
            {
                if (id == item.Id)
                {
                    count++;
                }
            }
        }

        for (int i = 0; i < EquipList.Count; i++)
        {
            var item = EquipList[i];
            if (item != null)
            {
                if (id == item.Id)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Equips the bag item with this Guid: it leaves the bag, the equipped item with the same
    /// Component goes back to the end of the bag, and the new item is appended to the equipped
    /// list.
    /// </summary>
    public void OnEquipRefresh(long guid)
    {
        for (int i = 0; i < BagItemList.Count; i++)
        {
            var item = BagItemList[i];
            if (item.Guid == guid)
            {
                var tabItem = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item.Id);
                // If the bag item has no config row the method returns before removing it, so both
                // lists stay unchanged.
                if (tabItem == null)
                    return;

                BagItemList.RemoveAt(i);

                //相同位置的物品替换掉
                for (int j = 0; j < EquipList.Count; j++)
                {
                    var i2 = EquipList[j];
                    var t2 = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(i2.Id);
                    if (t2 == null)
                        return;

                    if (t2.Component == tabItem.Component)
                    {
                        EquipList.RemoveAt(j);
                        BagItemList.Add(i2);
                        break;
                    }
                }

                EquipList.Add(item);
                return;
            }
        }
    }

    /// <summary>
    /// 唯一
    /// </summary>
    /// <param name="guid"></param>
    public void DisCharge(long guid)
    {
        // Removes only the first equipped match and appends it to the end of the bag; an unknown
        // Guid changes nothing.
        for (int i = 0; i < EquipList.Count; i++)
        {
            var item = EquipList[i];
            if (item.Guid == guid)
            {
                EquipList.RemoveAt(i);
                BagItemList.Add(item);
                return;
            }
        }
    }

    /// <summary>
    /// 在背包中根据Guid查找物品
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit GetXingZhangItemInBagByGuid(long lGuid)
    {
        // Returns the first bag entry with this Guid, or null when none matches.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit tagUnit = null;

        for (int index = 0; index < BagItemList.Count; index++)
        {
            if (lGuid == BagItemList[index].Guid)
            {
                tagUnit = BagItemList[index];
                break;
            }
        }

        return tagUnit;
    }

    /// <summary>
    /// 在装备中根据Guid查找物品
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit GetXingZhangItemInEquipByGuid(long lGuid)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit tagUnit = null;

        for (int index = 0; index < EquipList.Count; index++)
        {
            if (lGuid == EquipList[index].Guid && lGuid == EquipList[index].Guid)
            {
                tagUnit = EquipList[index];
                break;
            }
        }

        return tagUnit;
    }

    /// <summary>
    /// 当前玩家背包中根据赛季id和组件类型查找物品
    /// </summary>
    /// <param name="nSeasonId"></param>
    /// <param name="nComponent"></param>
    /// <returns></returns>
    public bool CheckItemInBagBySeasonAndComponent(int nSeasonId, int nComponent)
    {
        // Returns true at the first bag item whose season and config Component both match; bag
        // entries that are null or have no config row are skipped.
        bool retFlag = false;

        for (int index = 0; index < BagItemList.Count; index++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit tagUnit = BagItemList[index];
            if (tagUnit != null)
            {
                var cfgData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(tagUnit.Id);
                if (cfgData == null)
                {
                    continue;
                }

                // The Component must lie in [EQUIP, FAV); any nComponent outside that range makes
                // the method return false whatever the bag holds.
                if (nComponent >= (int)EXingZhangComponent.EQUIP && nComponent < (int)EXingZhangComponent.FAV && tagUnit.SeasonId == nSeasonId && cfgData.Component == nComponent)
                {
                    retFlag = true;
                    break;
                }
            }
        }

        return retFlag;
    }

    /// <summary>
    /// 当前玩家收藏Info中根据赛季id和组件类型查找物品
    /// </summary>
    /// <param name="vUnit"></param>
    /// <returns></returns>
    public bool CheckItemInSeasonEquipBySeasonAndComponent(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vUnit)
    {
        // Takes the season from the item itself and the Component from its config row, so a null
        // item or an item without a config row gives false.
        if (vUnit == null)
        {
            return false;
        }

        var xingzhangItemData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(vUnit.Id);
        if (xingzhangItemData == null)
        {
            return false;
        }

        return this.CheckItemInSeasonEquipBySeasonAndComponent(vUnit.SeasonId, xingzhangItemData.Component);
    }

    /// <summary>
    /// 当前玩家收藏Info中根据赛季id和组件类型查找物品
    /// </summary>
    /// <param name="nSeasonId"></param>
    /// <param name="nComponent"></param>
    /// <returns></returns>
    public bool CheckItemInSeasonEquipBySeasonAndComponent(int nSeasonId, int nComponent)
    {
        // The showcase list is found by position, so the items in it are not checked against
        // nSeasonId again; only their Component is compared, within the [EQUIP, FAV) range.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData tagData = GetSeasonDataBySeasonId(nSeasonId);
        if (tagData == null)
        {
            return false;
        }
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> tagList = tagData.EquipList;
        if (tagList == null || tagList.Count == 0)
        {
            return false;
        }

        for (int index = 0; index < tagList.Count; index++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit tagUnit = tagList[index];
            if (tagUnit != null)
            {
                var cfgData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(tagUnit.Id);
                if (cfgData == null)
                {
                    continue;
                }

                int curComponent = cfgData.Component;
                if (curComponent >= (int)EXingZhangComponent.EQUIP && curComponent < (int)EXingZhangComponent.FAV && curComponent == nComponent)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 当前玩家背包中根据赛季和组件类型查找收藏情况
    /// </summary>
    /// <param name="nSeasonId"></param>
    /// <param name="nComponent"></param>
    /// <returns></returns>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> GetXingZhangFavBagListBySeasonAndComponent(int nSeasonId, int nComponent)
    {
        // Always returns a new list, which is empty when nothing matches; its entries are the same
        // objects held in the bag, so changes to them show in BagItemList.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> favBagListInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        for (int index = 0; index < BagItemList.Count; index++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit tagUnit = BagItemList[index];
            if (tagUnit != null)
            {
                var cfgData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(tagUnit.Id);
                if (cfgData == null)
                {
                    continue;
                }

                int curComponent = cfgData.Component;
                if (curComponent >= (int)EXingZhangComponent.EQUIP && curComponent < (int)EXingZhangComponent.FAV && tagUnit.SeasonId == nSeasonId && curComponent == nComponent)
                {
                    //更新到Info列表
                    favBagListInfo.Add(tagUnit);
                }
            }
        }

        return favBagListInfo;
    }

    /// <summary>
    /// 根据赛季查找玩家收藏的该赛季装备
    /// </summary>
    /// <param name="nSeasonId"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData GetSeasonDataBySeasonId(int nSeasonId)
    {
        // Season ids start at 1 and map to positions, e.g. season 3 reads SeasonData[2]; season 0
        // or a season past the end of the list returns null, and the entry's own SeasonId is never
        // checked.
        int index = nSeasonId - 1;
        if (index < 0)
        {
            return null;
        }
        if (index >= SeasonData.Count)
        {
            return null;
        }

        if (SeasonData[index] != null)
        {
            return SeasonData[index];
        }

        return null;
    }

    /// <summary>
    /// 计算兴帐战斗力
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int GetCombatPower(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item)
    {
        // An item with no config row, or no active season (id 0), contributes nothing and the
        // result is 0.
        var xingZhangItemData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item.Id);

        float combatPower = 0;

        //当前赛季属性加成和传说属性加成

        if (xingZhangItemData != null)
        {
            int curSeasonId = GetCurrentXingZhangSeason();
            if (curSeasonId > 0)
            {
                var curSeasonData = DataInstance<Tab_XingZhangSeasonBase>.Instance.GetDataById(curSeasonId);
                if (curSeasonData != null)
                {
                    // BaseAttrValueList and the season's AttrRatioList are read at the same index
                    // as BaseAttrIdList, so both need at least as many entries; negative attribute
                    // ids are skipped.
                    for (int i = 0; i < xingZhangItemData.BaseAttrIdList.Count; i++)
                    {
                        int id = xingZhangItemData.BaseAttrIdList[i];
                        int nBaseValue = xingZhangItemData.BaseAttrValueList[i];
                        int nRatio = curSeasonData.AttrRatioList[i];
                        if (id >= 0)
                        {
                            var tagAttrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(id);
                            if (tagAttrPowerData != null)
                            {
                                // The season ratio is in units of 10000. Example: attribute Ratio
                                // 2, base value 50, season ratio 15000 gives 2 * 50 * 15000 /
                                // 10000 = 150.
                                combatPower += (tagAttrPowerData.Ratio * nBaseValue * nRatio / 10000f);
                            }
                        }
                    }

                    //传说属性
                    var tagLengData = DataInstance<Tab_XingZhangLegendBase>.Instance.GetDataById(item.Id);
                    if (tagLengData != null)
                    {
                        // Legend attributes are listed per season, so season 1 reads index 0, and
                        // their value is added at full weight with no season ratio.
                        int legendId = tagLengData.LegendAttrIdList[curSeasonId - 1];
                        int legendValue = tagLengData.LegendAttrValueList[curSeasonId - 1];
                        if (legendId >= 0)
                        {
                            var tagAttrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(legendId);
                            if (tagAttrPowerData != null)
                            {
                                combatPower += (tagAttrPowerData.Ratio * legendValue);
                            }
                        }
                    }
                }
            }
        }

        // The cast drops any fractional part, so 150.9 becomes 150.
        return (int)combatPower;
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> GetXingZhangExchangeList()
    {
        return null;
    }

	#region RedPointTips

    /// <summary>
    /// 兴帐界面红点判断
    /// </summary>
    /// <returns></returns>
    public bool CheckStepUpRedPoint()
    {
        // Returns true if any equipped item can still level up; the scan stops at the first null
        // entry in the list.
        bool ret = false;
        for (int i = 0; i < EquipList.Count; i++)
        {
            var item = EquipList[i];
            if (item == null)
            {
                break;
            }

            if (CanStarUpORJieUp(item))
            {
                ret = true;
            }
        }

        return ret;
    }

    public bool CanStarUpORJieUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item)
    {
        return CanStarUp(item) || CanJieUp(item);
    }

    public bool CheckCanEquip(int component)
    {
        bool result = false;
        // A full equipped list of 7 items gives false; otherwise the result is true when any bag
        // item's config Component equals the given slot.
        if (EquipList.Count == 7)
        {
            return result;
        }

        for (int i = 0; i < BagItemList.Count; i++)
        {
            var tab = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(BagItemList[i].Id);
            if (component == tab.Component)
            {
                result = true;
            }
        }

        return result;
    }

    public bool CanJieUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item)
    {
        bool result = false;
        if (item == null)
            return result;

        if (!IsMaxStar(item))
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// True only while the item's Level is below the MaxLevel in its config row; a null item or a
    /// missing row gives false.
    /// </summary>
    public bool CanStarUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item)
    {
        bool result = false;
        if (item == null)
            return result;

        var xingZhangItemData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item.Id);
        if (xingZhangItemData == null)
        {
            return result;
        }

        if (item.Level < xingZhangItemData.MaxLevel)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 判断兴帐是否已装备
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public bool IsEquiped(long guid)
    {
        // Scans the whole equipped list and returns true if any entry carries the Guid.
        bool result = false;
		for (int i = 0; i < EquipList.Count; i++)
		{
			if (guid == EquipList[i].Guid)
			{
                result = true;
			}
		}
        return result;
    }

    /// <summary>
    /// 判断兴帐是否已收藏
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public bool IsFaved(long lGuid)
	{
		// Searches every season's showcase list; bFlag carries a hit out of the inner loop so the
		// outer loop stops too. Null season entries are skipped.
		bool isFaved = false;

		for ( int index = 0; index < SeasonData.Count; index++ )
		{			
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData tagData = SeasonData[index];
			if ( tagData != null )
			{
				bool bFlag = false;
				for ( int index2 = 0; index2 < tagData.EquipList.Count; index2++ )
				{
					if ( tagData.EquipList[index2].Guid == lGuid )
					{
						isFaved = true;
						bFlag = true;

						break;
					}
				}
				if ( bFlag == true )
				{
					break;
				}
			}
		}

		return isFaved;
	}
	#endregion

    public void CleanUp()
    {
        // Only the current item id is reset; the bag, equipped and season lists keep their
        // contents.
        m_CurItemId = -1;
    }
    public bool IsMaxStar(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item)
    {
        bool result = false;
        if (item == null)
        {
            return result;
        }
        // Uses exact equality, so a Level above MaxLevel is not counted as max, and a null item or
        // missing config row gives false.
        var xingZhangItemData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item.Id);
        if (xingZhangItemData == null)
        {
            return result;
        }

        if (xingZhangItemData.MaxLevel == item.Level)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 分解物品弹出反馈
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public bool Decompose(long guid)
    {
        // Removes the bag entry whose Guid matches and returns true once something was removed;
        // equipped and showcase items are not touched.
        bool result = false;
        for (int i = 0; i < BagItemList.Count; i++)
        {
            if (guid == BagItemList[i].Guid)
            {
                BagItemList.RemoveAt(i);
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 判断17方是否显示战力箭头
    /// </summary>
    /// <param name="vUnit"></param>
    /// <returns></returns>
    public bool CanShowCombatArrow(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vUnit)
    {
        // An item whose Component lies outside [POS_MIN, POS_MAX) never shows the arrow. With no
        // equipped item in the slot the arrow always shows; otherwise the candidate's power must
        // be strictly higher, so 150 against an equipped 150 gives false.
        var cfgData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(vUnit.Id);
        if (cfgData == null)
        {
            return false;
        }

        EXingZhangComponent tagType = (EXingZhangComponent)cfgData.Component;
        if (tagType < EXingZhangComponent.POS_MIN || tagType >= EXingZhangComponent.POS_MAX)
        {
            return false;
        }

        var item = GetXingZhangEquipItem4Component(tagType);
        if (item == null)
        {
            return true;
        }

        int tagCombatPower = GetCombatPower(item);
        if (GetCombatPower(vUnit) > tagCombatPower)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 根据组件类型查找兴帐装备
    /// </summary>
    /// <param name="vComponent"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit GetXingZhangEquipItem4Component(EXingZhangComponent vComponent)
    {
        // Returns the first equipped item whose config Component equals the slot, or null for a
        // slot outside the valid range or an empty slot.
        if (vComponent < EXingZhangComponent.POS_MIN || vComponent >= EXingZhangComponent.POS_MAX)
        {
            return null;
        }

        for (int i = 0; i < EquipList.Count; i++ )
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vUnit = EquipList[i];
            var cfgData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(vUnit.Id);
            if (cfgData != null && cfgData.Component == (int)vComponent)
            {
                return vUnit;
            }
        }

        return null;
    }

	public override bool Equals( object obj )
	{
	    if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        // Reached only after the runtime types match, so the cast cannot fail.
        return Equals((XingZhangData) obj);
	}

    protected bool Equals(XingZhangData other)
    {
        // Static object.Equals on List<T> compares references, because List<T> does not override
        // Equals; the season data is not part of the comparison.
        return Equals(m_BagItemList, other.m_BagItemList) && Equals(m_EquipList, other.m_EquipList);
    }

    /// <summary>
    /// 刷新背包中的装备
    /// </summary>
    /// <param name="item"></param>
    public void RefreshXingZhangItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item)
    {
        if (item == null)
            return;

        // The bag is searched first; the equipped list is searched only when the Guid is not in
        // the bag. The new object replaces the old one at the same index, and an unknown Guid is
        // not added anywhere.
        bool isBagEquip = false;
        for (int i = 0; i < BagItemList.Count; i++)
        {
            var equip = BagItemList[i];
            if (item != null && item.Guid == equip.Guid)
            {
                BagItemList[i] = item;
                isBagEquip = true;
                break;
            }
        }

        if (!isBagEquip)
        {
            for (int i = 0; i < EquipList.Count; i++)
            {
                var equip = EquipList[i];
                if (item != null && item.Guid == equip.Guid)
                {
                    EquipList[i] = item;
                    break;
                }
            }
        }
    }

    //设置赛季时装备在展示匣
    public void EquipInShowcaseRefrash(long guid)
    {
        // Moves the bag item with this Guid into the showcase list whose SeasonId matches the
        // item's season, matched by field rather than by position, unless that list already holds
        // an item with the same config Component.
        for (int i = 0; i < BagItemList.Count; i++)
        {
            var item = BagItemList[i];
            if (item.Guid == guid)
            {
                var tabItem = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item.Id);
                if (tabItem == null)
                    return;


                //相同位置已有物品则不放入
                for (int index = 0; index < SeasonData.Count; index++)
                {
                    var tagData = SeasonData[index];
                    if (tagData != null && tagData.SeasonId == item.SeasonId)
                    {
                        for (int j = 0; j < tagData.EquipList.Count; j++)
                        {
                            var i2 = tagData.EquipList[j];
                            var t2 = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(i2.Id);
                            if (t2 != null && t2.Component == tabItem.Component)
                            {
                                // When the slot is already taken, or no showcase list exists for
                                // the item's season, the item stays in the bag.
                                return;
                            }
                        }

                        // The item leaves the bag only after the slot check finds no conflict, so
                        // an item is never in both lists.
                        BagItemList.RemoveAt(i);
                        tagData.EquipList.Add(item);
                        break;
                    }
                }
            }
        }
    }

    //卸下赛季装备
    public void DisChargeInShowcase(long lGuid)
    {
        // Finds the first showcase entry with this Guid across all seasons, appends it to the bag,
        // then removes it from the showcase; null entries are skipped.
        for (int i = 0; i < SeasonData.Count; i++)
        {
            var tagData = SeasonData[i];
            if (tagData != null)
            {
                bool bFlag = false;
                //删除
                for (int j = 0; j < tagData.EquipList.Count; j++)
                {
                    var item = tagData.EquipList[j];
                    if (item != null && item.Guid == lGuid)
                    {
                        BagItemList.Add(item);
                        tagData.EquipList.RemoveAt(j);
                        bFlag = true;
                        break;
                    }
                }

                if (bFlag == true)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 设置赛季属性方案
    /// </summary>
    /// <param name="msg"></param>
    public void OnChangeSeasonAttr(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangChangeSeasonAttrType_Ret msg)
    {
        if (msg == null)
        {
            return;
        }

        // The season is found by position through GetSeasonDataBySeasonId; a null message or an
        // unknown season leaves everything unchanged.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData tagData = GetSeasonDataBySeasonId(msg.SeasonId);
        if (tagData == null)
        {
            return;
        }

        tagData.AttrType = msg.AttrType;
        
    }

	public int GetCurrentXingZhangSeason()
	{
        // The season table is scanned in its enumeration order and the first season whose
        // inclusive [StartTime, EndTime] holds this time wins. Example: start 100, end 200 matches
        // at time 200. If no season matches, the result is 0.
        int iServerTime = TimeCheck.CheckRefreshTime(0, ERefreshType.ERT_Day);
		var kv = DataInstance<Tab_XingZhangSeasonBase>.Instance.GetData().GetEnumerator();
		int seasonId = 0;
		while(kv.MoveNext())
		{
			int startTime = kv.Current.Value.StartTime;
			int endTime = kv.Current.Value.EndTime;
			if ((iServerTime >= startTime) && (iServerTime <= endTime))
			{
				seasonId = kv.Current.Key;
				break;
			}
		}
        // The enumerator is used by hand, so it is disposed explicitly here.
        kv.Dispose();
        return seasonId;
	}

    public void RefreshSeasonData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData vSeasonData)
    {
        if (vSeasonData == null)
        {
            return;
        }

        // Adds season data only when no entry with the same SeasonId exists; an existing entry is
        // kept, not replaced. GetSeasonDataBySeasonId finds the new entry only if it lands at
        // index SeasonId - 1.
        int nSeasonId = vSeasonData.SeasonId;

        for ( int index = 0; index < SeasonData.Count; index++ )
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData tagData = SeasonData[index];
            if ( tagData != null )
            {
                if ( nSeasonId == tagData.SeasonId )
                {                     
                    return;
                }
            }
        }

        SeasonData.Add(vSeasonData);
    }

    public int GetEquipMaxJieInBag()
    {
        // Starts at 0, so an empty bag gives 0 and negative Step values never win.
        int step = 0;
        for (int i = 0; i < m_BagItemList.Count; i++) 
        {
            if (step < m_BagItemList[i].Step)
            {
                step = m_BagItemList[i].Step;
            }
        }

        return step;
    }

    /// <summary>
    /// -1:失败  0：前面有相同的  1:成功
    /// </summary>
    /// <param name="item1"></param>
    /// <param name="item2"></param>
    /// <returns></returns>
    public int CompareTo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item2)
    {
        // Sort order: nonzero seasons ascending with season 0 last; in the same season, items with
        // a config row come first, then higher Quality, then lower nonzero Component with
        // Component 0 last, then higher Step and higher Level from the config rows. Example:
        // seasons 2 and 0 give -1; qualities 5 and 3 give -1.
        int retIndex = 0;
        if (item1.SeasonId != item2.SeasonId)
        {
            if (item1.SeasonId != 0 && item2.SeasonId != 0)
            {
                retIndex = (item1.SeasonId < item2.SeasonId) ? -1 : 1;
            }
            else
            {
                retIndex = (item2.SeasonId == 0) ? -1 : 1;
            }
        }
        else
        {
            Tab_XingZhangItemBase currData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item1.Id);
            Tab_XingZhangItemBase targetData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(item2.Id);
            if (currData == null)
            {
                // An item without a config row sorts after one that has a row; two items without
                // rows compare as equal.
                return (targetData == null) ? 0 : 1;
            }

            if (targetData == null)
            {
                return -1;
            }

            if (currData.Quality != targetData.Quality)
            {
                retIndex = (currData.Quality > targetData.Quality) ? -1 : 1;
            }
            else
            {
                if (currData.Component != targetData.Component)
                {
                    if (currData.Component != 0 && targetData.Component != 0)
                    {
                        retIndex = (currData.Component < targetData.Component) ? -1 : 1;
                    }
                    else
                    {
                        retIndex = (currData.Component == 0) ? 1 : -1;
                    }
                }
                else
                {
                    if (currData.Component == 0 && targetData.Component == 0)
                    {
                        // Two component-0 items compare as equal.
                        retIndex = 0;
                    }
                    else
                    {
                        if (currData.Step != targetData.Step)
                        {
                            retIndex = (currData.Step > targetData.Step) ? -1: 1;
                        }
                        else
                        {
                            if (currData.Level != targetData.Level)
                            {
                                retIndex = (currData.Level > targetData.Level) ? -1 : 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
            }

        }

        return retIndex;
    }

    //获得赛季文本
    public string GetSeasonTxt(int SeasonId)
    {
        string seasonTxt = string.Empty;
        // A regular season joins two dictionary strings around the season number; the normal
        // season uses one fixed dictionary string.
        if (SeasonId != (int)EXingZhangSeason.XINGZHANGSEASON_NORMAL)
        {
            seasonTxt = StrDictionary.GetClientDictionaryString("#{1663089}") + SeasonId +StrDictionary.GetClientDictionaryString("#{1662290}");
        }
        else
        {
            seasonTxt = StrDictionary.GetClientDictionaryString("#{1662112}");
        }
        return seasonTxt;
    }

   
}
