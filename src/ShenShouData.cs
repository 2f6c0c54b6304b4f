/// <summary>
/// Keeps a client-side copy of shen shou state: a bag of loose items, a list of units that each
/// hold equipped items, the ids of selected units, and a cap on how many may be selected. Init
/// replaces all of it from one server data object. The equip, unequip, strengthen and delete
/// methods then edit the lists in place, moving the same item objects between the bag and a unit's
/// Equipment. DataInstance table lookups supply each item's component, quality, experience and
/// attributes, which drive the levelling, combat and red-point checks. CanShowRedPoint sits on top
/// of a chain of these checks, and each check reads only the current lists.
/// </summary>
public class ShenShouData
{
	public ShenShouData()
	{
		// Field initializers run before this body, so the lists already exist; the call leaves
		// them empty and the cap at zero.
		this.CleanUp();
	}

	/// <summary>
	/// Returns the live list rather than a copy, so anything a caller adds or removes changes this
	/// object's bag.
	/// </summary>
	public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> ShenShouBagList
	{
		get
		{
			return this.m_ShenShouBagList;
		}
	}

	public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit> ShenShouEquipList
	{
		get
		{
			return this.m_ShenShouEquipList;
		}
	}

	public System.Collections.Generic.List<int> ShenShouSelectList
	{
		get
		{
			return this.m_ShenShouSelectList;
		}
	}

	/// <summary>
	/// Cap on the number of selected units; CanShowShenShouUnitRedPoint compares the select list's
	/// size against it, and Init sets it from MaxSelectCount.
	/// </summary>
	public int ShenShouSelectCount
	{
		get
		{
			return this.m_ShenShouSelectCount;
		}
		set
		{
			this.m_ShenShouSelectCount = value;
		}
	}

	public void CleanUp()
	{
		// Init relies on this clearing so that a second Init replaces the old data instead of
		// appending to it.
		this.m_ShenShouBagList.Clear();
		this.m_ShenShouEquipList.Clear();
		this.m_ShenShouSelectList.Clear();
		this.m_ShenShouSelectCount = 0;
	}

	/// <summary>
	/// Linear search of the bag only, returning the first item with that Guid; equipped items are
	/// never found here, and a miss returns null.
	/// </summary>
	public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem GetShenShouItemByGuid(long lGuid)
	{
		for (int i = 0; i < this.m_ShenShouBagList.Count; i++)
		{
			if (this.m_ShenShouBagList[i].Guid == lGuid)
			{
				return this.m_ShenShouBagList[i];
			}
		}
		return null;
	}

	public bool IsInBag(long lGuid)
	{
		for (int i = 0; i < this.m_ShenShouBagList.Count; i++)
		{
			if (this.m_ShenShouBagList[i].Guid == lGuid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns null for any id that has no unit yet, which is the normal case before anything has
	/// been equipped to it.
	/// </summary>
	public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit GetShenShouUnitById(int nId)
	{
		for (int i = 0; i < this.m_ShenShouEquipList.Count; i++)
		{
			if (this.m_ShenShouEquipList[i].Id == nId)
			{
				return this.m_ShenShouEquipList[i];
			}
		}
		return null;
	}

	public void Init(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouData vData)
	{
		this.CleanUp();
		// Item and unit types are reference types, so AddRange stores the same objects that vData
		// holds.
		this.m_ShenShouBagList.AddRange(vData.BagList);
		this.m_ShenShouEquipList.AddRange(vData.EquipedList);
		this.m_ShenShouSelectList.AddRange(vData.SelectList);
		this.m_ShenShouSelectCount = (int)vData.MaxSelectCount;
	}

	public void AddShenShouItem(System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> list)
	{
		// Appends without a Guid check, so the same item can be listed twice.
		this.m_ShenShouBagList.AddRange(list);
	}

	/// <summary>
	/// Moves a bag item onto unit nId. It does nothing if nId is missing from Tab_ShenShouBase, the
	/// Guid is not in the bag, or the item has no equip table row. A missing unit is created;
	/// otherwise the first equipped item with the same Component is sent back to the bag. Quality
	/// is not checked here.
	/// </summary>
	public void EquipShenShouItem(long lGuid, int nId)
	{
		if (Shark.DataInstance<Shark.Tab_ShenShouBase>.Instance.GetDataById(nId) == null)
		{
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = this.GetShenShouItemByGuid(lGuid);
		if (item == null)
		{
			return;
		}
		Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
		if (equipBase == null)
		{
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		if (unit == null)
		{
			unit = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit();
			unit.Id = nId;
			this.ShenShouEquipList.Add(unit);
		}
		else
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem replaced = null;
			// The loop breaks on the first match, so at most one item per component is swapped
			// out.
			for (int i = 0; i < unit.Equipment.Count; i++)
			{
				Shark.Tab_ShenShouEquipBase equippedBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(unit.Equipment[i].Id);
				if (equippedBase != null && equippedBase.Component == equipBase.Component)
				{
					replaced = unit.Equipment[i];
					break;
				}
			}
			if (replaced != null)
			{
				// Example: the unit holds A (component 2) and B (component 2) is equipped from the
				// bag; A goes to the end of the bag, then B leaves the bag and is appended to
				// Equipment.
				unit.Equipment.Remove(replaced);
				this.m_ShenShouBagList.Add(replaced);
			}
		}
		this.m_ShenShouBagList.Remove(item);
		unit.Equipment.Add(item);
	}

	/// <summary>
	/// Moves one equipped item, found by Guid, back to the bag. It does nothing if the unit or the
	/// Guid is missing.
	/// </summary>
	public void UnEquipShenShouItem(long lGuid, int nId)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		if (unit == null)
		{
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem removed = null;
		for (int i = 0; i < unit.Equipment.Count; i++)
		{
			if (unit.Equipment[i].Guid == lGuid)
			{
				removed = unit.Equipment[i];
				unit.Equipment.RemoveAt(i);
				break;
			}
		}
		if (removed == null)
		{
			return;
		}
		this.ShenShouBagList.Add(removed);
		// Deselects only after an item was actually removed; a unit below five items no longer
		// meets CanSelect.
		this.UnSelectShenShou(nId);
	}

	/// <summary>
	/// Returns every item on the unit to the bag at once. An empty unit returns early and keeps its
	/// selection.
	/// </summary>
	public void QuickUnEquipShenShouItem(int nId)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		if (unit == null)
		{
			return;
		}
		if (unit.Equipment.Count <= 0)
		{
			return;
		}
		// Items must be copied to the bag before Clear; in the reverse order nothing would be
		// moved.
		this.ShenShouBagList.AddRange(unit.Equipment);
		unit.Equipment.Clear();
		this.UnSelectShenShou(nId);
	}

	/// <summary>
	/// Adds the id once. Neither the selection cap nor CanSelect is checked here.
	/// </summary>
	public void SelectShenShou(int nId)
	{
		if (!this.m_ShenShouSelectList.Contains(nId))
		{
			this.m_ShenShouSelectList.Add(nId);
		}
	}

	public void UnSelectShenShou(int nId)
	{
		if (this.m_ShenShouSelectList.Contains(nId))
		{
			this.m_ShenShouSelectList.Remove(nId);
		}
	}

	/// <summary>
	/// Removes the consumed Guids from the bag first. It then copies Level and Exp from vItem into
	/// the equipped item with the same Guid and stops at the first match. A matching item that is
	/// still in the bag is not updated.
	/// </summary>
	public void StrengthenShenShouItem(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem, System.Collections.Generic.List<long> list)
	{
		this.DeleteShenShouItem(list);
		for (int i = 0; i < this.ShenShouEquipList.Count; i++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.ShenShouEquipList[i];
			for (int j = 0; j < unit.Equipment.Count; j++)
			{
				Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = unit.Equipment[j];
				if (item.Guid == vItem.Guid)
				{
					item.Level = vItem.Level;
					item.Exp = vItem.Exp;
					return;
				}
			}
		}
	}

	/// <summary>
	/// For each Guid, removes the first bag item that has it. Guids not in the bag are ignored,
	/// equipped items are untouched, and a Guid listed twice removes two bag entries if two exist.
	/// </summary>
	public void DeleteShenShouItem(System.Collections.Generic.List<long> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < this.m_ShenShouBagList.Count; j++)
			{
				if (this.m_ShenShouBagList[j].Guid == list[i])
				{
					this.m_ShenShouBagList.RemoveAt(j);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the total experience held by an item. This is the level-up requirement of each level
	/// it has passed, plus its table base Exp, plus its current Exp. Example: component 3 at Level
	/// 2 adds rows 3001 and 3000, then both Exp values. Missing rows add nothing, and an unknown
	/// item gives 0.
	/// </summary>
	public int GetDecomposeExp(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem)
	{
		Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
		if (equipBase == null)
		{
			return 0;
		}
		int exp = 0;
		for (int i = 0; i < vItem.Level; i++)
		{
			// Row key is Component*1000 + level, counting down from Level-1 to 0; the order does
			// not change the sum.
			Shark.Tab_ShenShouEquipLevelUp levelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById((int)(equipBase.Component * 1000 + vItem.Level - 1 - i));
			if (levelUp != null)
			{
				exp += levelUp.Exp;
			}
		}
		return exp + equipBase.Exp + vItem.Exp;
	}

	/// <summary>
	/// Simulates adding nExp and returns the level reached. Each step reads the row for the current
	/// level and stops if that row is missing, its Quality exceeds the item's, its Exp exceeds what
	/// is left, or the next level has no row. Otherwise it pays that Exp and moves up one level.
	/// Example: level 5, Exp 30, nExp 100, row 2005 needs 80 and row 2006 needs 100: 130 becomes 50
	/// at level 6, then 50 &lt; 100 and the result is 6.
	/// </summary>
	public int GetLevelGainExp(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem, int nExp)
	{
		int level = vItem.Level;
		Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
		if (equipBase == null)
		{
			return level;
		}
		int exp = vItem.Exp + nExp;
		// Loop is limited to 100 level-ups even if the table chain is longer.
		for (int i = 0; i < 100; i++)
		{
			Shark.Tab_ShenShouEquipLevelUp levelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipBase.Component * 1000 + level);
			if (levelUp == null)
			{
				break;
			}
			if (levelUp.Quality > equipBase.Quality)
			{
				break;
			}
			if (levelUp.Exp > exp)
			{
				break;
			}
			Shark.Tab_ShenShouEquipLevelUp nextLevelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipBase.Component * 1000 + level + 1);
			if (nextLevelUp == null)
			{
				break;
			}
			exp -= levelUp.Exp;
			level++;
		}
		return level;
	}

	/// <summary>
	/// Combat value is the sum of attribute value × Tab_AttrPowerBase Ratio. It covers the unit's
	/// base attributes, then each equipped item's equip row and level-up row. Negative attribute
	/// ids are skipped, and AttrValueList is read at the same index as AttrIdList.
	/// </summary>
	public long GetCombatValue(int nId)
	{
		Shark.Tab_ShenShouBase shenShouBase = Shark.DataInstance<Shark.Tab_ShenShouBase>.Instance.GetDataById(nId);
		if (shenShouBase == null)
		{
			return 0L;
		}
		double combat = 0.0;
		for (int i = 0; i < shenShouBase.AttrIdList.Count; i++)
		{
			int attrId = shenShouBase.AttrIdList[i];
			if (attrId >= 0)
			{
				combat += shenShouBase.AttrValueList[i] * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(attrId).Ratio;
			}
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		if (unit == null)
		{
			// Convert.ToInt64 rounds the double to the nearest integer, with ties going to even,
			// rather than truncating.
			return System.Convert.ToInt64(combat);
		}
		for (int j = 0; j < unit.Equipment.Count; j++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = unit.Equipment[j];
			Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
			if (equipBase != null)
			{
				for (int k = 0; k < equipBase.AttrIdList.Count; k++)
				{
					int equipAttrId = equipBase.AttrIdList[k];
					if (equipAttrId >= 0)
					{
						combat += equipBase.AttrValueList[k] * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(equipAttrId).Ratio;
					}
				}
				// This level-up row is fetched with the item's table Id, not with the
				// Component*1000 + Level key used by the levelling methods.
				Shark.Tab_ShenShouEquipLevelUp levelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(item.Id);
				if (levelUp != null)
				{
					for (int l = 0; l < levelUp.AttrIdList.Count; l++)
					{
						int levelAttrId = levelUp.AttrIdList[l];
						if (levelAttrId >= 0)
						{
							combat += levelUp.AttrValueList[l] * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(levelAttrId).Ratio;
						}
					}
				}
			}
		}
		return System.Convert.ToInt64(combat);
	}

	public bool IsSelect(int nId)
	{
		return this.m_ShenShouSelectList.Contains(nId);
	}

	/// <summary>
	/// Counts items only: five or more on an existing unit is enough, whatever their components.
	/// </summary>
	public bool CanSelect(int nId)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		return unit != null && 5 <= unit.Equipment.Count;
	}

	/// <summary>
	/// Sums the raw values of one attribute id across the unit's equipped items, from both the
	/// equip row and the Id-keyed level-up row. A null unit gives 0, and a negative nId never
	/// matches because of the -1 &lt; test.
	/// </summary>
	public int GetEquipmentAttr(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit vUnit, int nId)
	{
		if (vUnit == null)
		{
			return 0;
		}
		int total = 0;
		for (int i = 0; i < vUnit.Equipment.Count; i++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = vUnit.Equipment[i];
			Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
			if (equipBase != null)
			{
				for (int j = 0; j < equipBase.AttrIdList.Count; j++)
				{
					int equipAttrId = equipBase.AttrIdList[j];
					if (-1 < equipAttrId && equipAttrId == nId)
					{
						total += equipBase.AttrValueList[j];
					}
				}
				Shark.Tab_ShenShouEquipLevelUp levelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(item.Id);
				if (levelUp != null)
				{
					for (int k = 0; k < levelUp.AttrIdList.Count; k++)
					{
						int levelAttrId = levelUp.AttrIdList[k];
						if (-1 < levelAttrId && levelAttrId == nId)
						{
							total += levelUp.AttrValueList[k];
						}
					}
				}
			}
		}
		return total;
	}

	public bool CanShowRedPoint()
	{
		return this.CanShowShenShouUnitRedPoint() || this.CanShowStrengthenRedPoint();
	}

	/// <summary>
	/// Walks every Tab_ShenShouBase row and stops at the first unit that needs a red point.
	/// </summary>
	public bool CanShowShenShouUnitRedPoint()
	{
		bool result = false;
		System.Collections.Generic.Dictionary<int, Shark.Tab_ShenShouBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ShenShouBase>.Instance.GetData().GetEnumerator();
		while (enumerator.MoveNext())
		{
			System.Collections.Generic.KeyValuePair<int, Shark.Tab_ShenShouBase> current = enumerator.Current;
			if (this.CanShowShenShouUnitRedPoint(current.Key))
			{
				result = true;
				break;
			}
		}
		enumerator.Dispose();
		return result;
	}

	public bool CanShowStrengthenRedPoint()
	{
		// Bag experience available as feed; with none, no equipped item can show the strengthen
		// mark.
		int allItemDecomposeExp = this.GetAllItemDecomposeExp();
		if (allItemDecomposeExp <= 0)
		{
			return false;
		}
		for (int i = 0; i < this.m_ShenShouEquipList.Count; i++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.m_ShenShouEquipList[i];
			// Only items on selected units are considered.
			if (this.m_ShenShouSelectList.Contains(unit.Id))
			{
				for (int j = 0; j < unit.Equipment.Count; j++)
				{
					Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = unit.Equipment[j];
					if (this.CanShowStrengthenRedPoint(item, allItemDecomposeExp))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when the item can still level and its Exp plus nExp reaches the current level's
	/// requirement. Example: component 1 at level 4, row 1004 needs 200, item Exp 50, nExp 150: 200
	/// ≥ 200 gives true.
	/// </summary>
	public bool CanShowStrengthenRedPoint(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem, int nExp)
	{
		if (nExp <= 0)
		{
			return false;
		}
		if (vItem == null)
		{
			return false;
		}
		if (!this.CanStrengthenItem(vItem))
		{
			return false;
		}
		Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
		if (equipBase == null)
		{
			return false;
		}
		Shark.Tab_ShenShouEquipLevelUp levelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipBase.Component * 1000 + vItem.Level);
		return levelUp != null && vItem.Exp + nExp >= levelUp.Exp;
	}

	/// <summary>
	/// Counts only bag items whose Component is negative. CanStrengthenItem rejects these items and
	/// GetHighestCombatInBagByComponent skips them, so they serve only as feed.
	/// </summary>
	public int GetAllItemDecomposeExp()
	{
		int exp = 0;
		for (int i = 0; i < this.m_ShenShouBagList.Count; i++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = this.m_ShenShouBagList[i];
			Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
			if (equipBase != null)
			{
				if (0 > equipBase.Component)
				{
					exp += this.GetDecomposeExp(item);
				}
			}
		}
		return exp;
	}

	/// <summary>
	/// An unselected unit that can be activated shows a mark only while free selection slots
	/// remain. Every other case falls to CanUpdateEquip, which is false for any unselected unit.
	/// </summary>
	public bool CanShowShenShouUnitRedPoint(int nId)
	{
		bool isAll = false;
		if (this.CanActiveShenShou(nId, out isAll) && !this.IsSelect(nId))
		{
			return this.m_ShenShouSelectList.Count < this.m_ShenShouSelectCount;
		}
		return this.CanUpdateEquip(nId);
	}

	/// <summary>
	/// Checks components 1 to 5. isAll stays true only if all five are already equipped. The method
	/// returns false at the first missing component that no bag item can fill, and a null unit is
	/// allowed. An unknown nId returns false with isAll still true.
	/// </summary>
	public bool CanActiveShenShou(int nId, out bool isAll)
	{
		isAll = true;
		if (Shark.DataInstance<Shark.Tab_ShenShouBase>.Instance.GetDataById(nId) == null)
		{
			return false;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		for (int i = 0; i < 5; i++)
		{
			int nComponend = i + 1;
			if (!this.IsHaveEquipByComponend(unit, nComponend))
			{
				isAll = false;
				if (!this.CanEquipItemByComponend(unit, nId, nComponend))
				{
					return false;
				}
			}
		}
		return true;
	}

	public bool IsHaveEquipByComponend(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit vUnit, int nComponend)
	{
		if (vUnit == null)
		{
			return false;
		}
		for (int i = 0; i < vUnit.Equipment.Count; i++)
		{
			Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vUnit.Equipment[i].Id);
			if (equipBase != null && equipBase.Component == nComponend)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if the unit already has this component, or the bag holds an item of this component
	/// whose Quality is at least EquipQualityList[nComponend - 1]. Components 1 to 5 map to indices
	/// 0 to 4.
	/// </summary>
	public bool CanEquipItemByComponend(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit vUnit, int nId, int nComponend)
	{
		Shark.Tab_ShenShouBase shenShouBase = Shark.DataInstance<Shark.Tab_ShenShouBase>.Instance.GetDataById(nId);
		if (shenShouBase == null)
		{
			return false;
		}
		if (vUnit != null)
		{
			for (int i = 0; i < vUnit.Equipment.Count; i++)
			{
				Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vUnit.Equipment[i].Id);
				if (equipBase != null && equipBase.Component == nComponend)
				{
					return true;
				}
			}
		}
		for (int j = 0; j < this.m_ShenShouBagList.Count; j++)
		{
			Shark.Tab_ShenShouEquipBase bagBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(this.m_ShenShouBagList[j].Id);
			if (bagBase.Component == nComponend && bagBase.Quality >= shenShouBase.EquipQualityList[nComponend - 1])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when a selected unit has an equipped item that some bag item of the same component
	/// beats in combat. The bag item must meet the unit's minimum quality, and it must score
	/// strictly higher.
	/// </summary>
	public bool CanUpdateEquip(int nId)
	{
		if (!this.IsSelect(nId))
		{
			return false;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = this.GetShenShouUnitById(nId);
		if (unit == null)
		{
			return false;
		}
		Shark.Tab_ShenShouBase shenShouBase = Shark.DataInstance<Shark.Tab_ShenShouBase>.Instance.GetDataById(nId);
		if (shenShouBase == null)
		{
			return false;
		}
		for (int i = 0; i < unit.Equipment.Count; i++)
		{
			Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(unit.Equipment[i].Id);
			if (equipBase != null)
			{
				int equipCombat = this.GetEquipCombat(unit.Equipment[i]);
				int highestCombatInBagByComponent = this.GetHighestCombatInBagByComponent(equipBase.Component, shenShouBase.EquipQualityList[equipBase.Component - 1]);
				if (equipCombat < highestCombatInBagByComponent)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Adds the weighted equip-row attributes, then each AttrAndValue entry. An entry packs value ×
	/// 100 + attribute id, so 1503 yields value 15 for attribute 3. The integer division happens
	/// before the float cast, and Convert.ToInt32 rounds to the nearest integer.
	/// </summary>
	public int GetEquipCombat(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem)
	{
		Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
		if (equipBase == null)
		{
			return 0;
		}
		float combat = 0f;
		for (int i = 0; i < equipBase.AttrIdList.Count; i++)
		{
			int attrId = equipBase.AttrIdList[i];
			if (attrId >= 0)
			{
				combat += (float)equipBase.AttrValueList[i] * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(attrId).Ratio;
			}
		}
		for (int j = 0; j < vItem.AttrAndValue.Count; j++)
		{
			int attrAndValue = vItem.AttrAndValue[j];
			combat += (float)(attrAndValue / 100) * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(attrAndValue % 100).Ratio;
		}
		return System.Convert.ToInt32(combat);
	}

	/// <summary>
	/// Returns 0 when no bag item matches the component and quality, so an equipped item with
	/// positive combat is never beaten then.
	/// </summary>
	public int GetHighestCombatInBagByComponent(int nComponent, int nMinQuality)
	{
		int highest = 0;
		for (int i = 0; i < this.m_ShenShouBagList.Count; i++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = this.m_ShenShouBagList[i];
			Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
			if (equipBase != null)
			{
				if (0 <= equipBase.Component)
				{
					if (equipBase.Quality >= nMinQuality)
					{
						if (equipBase.Component == nComponent)
						{
							int equipCombat = this.GetEquipCombat(item);
							if (equipCombat > highest)
							{
								highest = equipCombat;
							}
						}
					}
				}
			}
		}
		return highest;
	}

	/// <summary>
	/// An item can level when its component is non-negative, a row exists for its current level,
	/// that row's Quality does not exceed the item's, and a row for the next level exists. Example:
	/// component 2 at level 9 needs row 2009 and row 2010.
	/// </summary>
	public bool CanStrengthenItem(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem)
	{
		if (vItem == null)
		{
			return false;
		}
		Shark.Tab_ShenShouEquipBase equipBase = Shark.DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
		if (equipBase == null)
		{
			return false;
		}
		if (0 > equipBase.Component)
		{
			return false;
		}
		Shark.Tab_ShenShouEquipLevelUp levelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipBase.Component * 1000 + vItem.Level);
		if (levelUp == null)
		{
			return false;
		}
		if (levelUp.Quality > equipBase.Quality)
		{
			return false;
		}
		Shark.Tab_ShenShouEquipLevelUp nextLevelUp = Shark.DataInstance<Shark.Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipBase.Component * 1000 + vItem.Level + 1);
		return nextLevelUp != null;
	}

	public bool IsBagFull()
	{
		// Counts every bag entry, duplicates included; 80 or more is full.
		return this.m_ShenShouBagList.Count >= 80;
	}

	private int m_ShenShouSelectCount;

	private readonly System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> m_ShenShouBagList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();

	private readonly System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit> m_ShenShouEquipList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit>();

	private readonly System.Collections.Generic.List<int> m_ShenShouSelectList = new System.Collections.Generic.List<int>();
}
