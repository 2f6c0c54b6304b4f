/*
 * Holds one character's JieYuan item state on the client: the bag list, the equipped list,
 * strengthen level and exp for each component, and the equipped units grouped by suit id.
 * FillJieYuanData loads a full snapshot. RefreshEquip, RefreshUnEquip, RefreshLevelUp,
 * AddJieYuanItem and DeleteJieYuanUnit then apply later changes in place. Every change to the
 * equip list has to be followed by UpdateJieYuanSuitDict, because the suit counts and suit combat
 * power read only that dictionary. Component, Quality and SuitId are looked up in Tab_JieYuanBase
 * by unit Id on each query, and components 1 to 10 index the per-component lists at Component - 1.
 */
using System;
using System.Collections.Generic;

using Shark;
using UnityEngine;

public class JieYuanData
{
	/// <summary>
	/// Last snapshot passed to FillJieYuanData; the methods below work from the copied lists, not
	/// from this object.
	/// </summary>
	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanData m_Data;
	private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> m_BagList;
	private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> m_EquipList;
	private List<int> m_StrengthenLevel;
	private List<int> m_StrengthenExp;
	/// <summary>
	/// Maps a SuitId to the equipped units that carry it. UpdateJieYuanSuitDict rebuilds it from
	/// m_EquipList, so it is stale between an equip-list edit and that call.
	/// </summary>
	private Dictionary<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>> m_JieYuanSuitDict;
	/// <summary>
	/// Starts at -1, meaning no item selected, and is only stored and returned here.
	/// </summary>
	private int m_CurrentItemId;

	public int CurrentItemId
	{
		get { return this.m_CurrentItemId; }
		set { this.m_CurrentItemId = value; }
	}

	public Dictionary<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>> JieYuanSuitDict
	{
		get { return this.m_JieYuanSuitDict; }
	}

	public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> BagList
	{
		get { return this.m_BagList; }
	}

	public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> EquipList
	{
		get { return this.m_EquipList; }
	}

	public List<int> StrengthenLevel
	{
		get { return this.m_StrengthenLevel; }
	}

	public List<int> StrengthenExp
	{
		get { return this.m_StrengthenExp; }
	}

	/// <summary>
	/// Starts at -1 in the constructor and is not read by any method of this class.
	/// </summary>
	public int LevelUpSelectComponent;
	/// <summary>
	/// Indexed by Component - 1 and compared with the player's level in CanEquip and
	/// FindItemByComponetInBag, so it needs one entry for each component from 1 to 10.
	/// </summary>
	public List<int> m_UnLockLevel = new List<int>(new int[]
	{
		510,
		490,
		488,
		486,
		484,
		482,
		480,
		480,
		480,
		480
	});

	public JieYuanData()
	{
		this.m_CurrentItemId = -1;
		LevelUpSelectComponent = -1;
		this.m_Data = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanData();
		this.m_BagList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
		this.m_EquipList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
		this.m_StrengthenLevel = new List<int>();
		this.m_StrengthenExp = new List<int>();
		this.m_JieYuanSuitDict = new Dictionary<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>>();
	}

	/// <summary>
	/// The lists are cleared and refilled rather than reassigned. Any reference obtained earlier
	/// through BagList, EquipList, StrengthenLevel or StrengthenExp therefore keeps seeing current
	/// data. The suit dictionary is rebuilt last because it is derived from the new equip list.
	/// </summary>
	public void FillJieYuanData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanData nData)
	{
		this.m_Data = nData;

		this.m_BagList.Clear();
		this.m_BagList.AddRange(nData.BagList);

		this.m_EquipList.Clear();
		this.m_EquipList.AddRange(nData.EquipList);

		this.m_StrengthenLevel.Clear();
		this.m_StrengthenLevel.AddRange(nData.JieYuanStrengthenLevel);

		this.m_StrengthenExp.Clear();
		this.m_StrengthenExp.AddRange(nData.JieYuanStrengthenExp);

		this.UpdateJieYuanSuitDict();
	}

	/// <summary>
	/// Clears the IsNew flag on every unit in both lists and skips null entries; no event is fired.
	/// </summary>
	public void RefreshNewState()
	{
		for (int i = 0; i < this.BagList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.BagList[i];
			if (unit != null)
			{
				unit.IsNew = false;
			}
		}

		for (int i = 0; i < this.EquipList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.EquipList[i];
			if (unit != null)
			{
				unit.IsNew = false;
			}
		}
	}

	/// <summary>
	/// Moves a bag unit into the equip list by Guid. If another equipped unit has the same
	/// Component, that unit goes back to the bag first, so each component holds at most one
	/// equipped unit. Only the first matching equipped unit is swapped, because of the break. An
	/// unknown Guid changes nothing.
	/// </summary>
	public void RefreshEquip(long vGuid)
	{
		for (var i = 0; i < m_BagList.Count; i++)
		{
			var unit = m_BagList[i];

			if (unit.Guid == vGuid)
			{
				m_BagList.RemoveAt(i);

				var nUnitData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);
				if (nUnitData == null)
				{
					return;
				}

				for (var j = 0; j < this.m_EquipList.Count; j++)
				{
					var vEquipUnit = m_EquipList[j];
					var nEquipUnitData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vEquipUnit.Id);
					if (nEquipUnitData == null)
					{
						return;
					}

					if (nEquipUnitData.Component == nUnitData.Component)
					{
						m_EquipList.RemoveAt(j);
						m_BagList.Add(vEquipUnit);
						break;
					}
				}

				// The new unit is appended after the displaced one is removed, and the suit
				// dictionary is rebuilt so suit counts include it.
				m_EquipList.Add(unit);
				UpdateJieYuanSuitDict();
				return;
			}
		}
	}

	/// <summary>
	/// Moves the first equipped unit with this Guid back to the bag and rebuilds the suit
	/// dictionary. An unknown Guid leaves both lists unchanged.
	/// </summary>
	public void RefreshUnEquip(long vGuid)
	{
		for (var i = 0; i < m_EquipList.Count; i++)
		{
			var vUnit = m_EquipList[i];
			if (vUnit != null)
			{
				if (vUnit.Guid == vGuid)
				{
					m_EquipList.RemoveAt(i);
					m_BagList.Add(vUnit);

					UpdateJieYuanSuitDict();
					return;
				}
			}
		}
	}

	/// <summary>
	/// vMsg.Component is 1-based. For example, Component 3 updates index 2 of both lists. A
	/// component outside the list range is ignored instead of growing the lists.
	/// </summary>
	public void RefreshLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret vMsg)
	{
		var vComponent = vMsg.Component - 1;
		if (vComponent < 0 || vComponent >= StrengthenLevel.Count)
		{
			return;
		}

		StrengthenLevel[vComponent] = vMsg.EquipLevel;
		StrengthenExp[vComponent] = vMsg.EquipExp;
	}

	/// <summary>
	/// Linear search through the bag; returns the first unit with the Guid, or null if none
	/// matches.
	/// </summary>
	public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit GetJieYuanItemInBagByGuid(long lGuid)
	{
		for (int i = 0; i < m_BagList.Count; i++)
		{
			if (m_BagList[i].Guid == lGuid)
			{
				return m_BagList[i];
			}
		}

		return null;
	}

	public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit GetJieYuanItemInEquipByGuid(long lGuid)
	{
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
	/// CheckEquip(nComponent) checks first, and the list is then scanned again to return the first
	/// equipped unit whose table row has this component. Null is returned when the slot is empty.
	/// </summary>
	public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit GetJieYuanItemInEquipByComponent(EJieYuanComponent nComponent)
	{
		if (this.CheckEquip(nComponent))
		{
			for (int i = 0; i < this.EquipList.Count; i++)
			{
				GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.EquipList[i];
				if (unit != null)
				{
					Tab_JieYuanBase nBaseData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);
					if (nBaseData != null && nBaseData.Component == (int) nComponent)
					{
						return unit;
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Valid components are 1 to 10. Anything outside that range, or beyond the list the server
	/// sent, reads as level 0. For example, component 4 returns m_StrengthenLevel[3].
	/// </summary>
	public int GetJieYuanStrengthenLevel(int nComponent)
	{
		if (nComponent < 1 || nComponent > 10)
		{
			return 0;
		}

		if (nComponent - 1 < m_StrengthenLevel.Count)
		{
			return m_StrengthenLevel[nComponent - 1];
		}
		return 0;
	}

	/// <summary>
	/// Same 1-to-10 guard as the level getter; returns 0 for an out-of-range component.
	/// </summary>
	public int GetJieYuanStrengthenExp(int nComponent)
	{
		if (nComponent < 1 || nComponent > 10)
		{
			return 0;
		}

		if (nComponent - 1 < m_StrengthenLevel.Count)
		{
			return m_StrengthenExp[nComponent - 1];
		}
		return 0;
	}

	/// <summary>
	/// Each active step needs two equipped units of the suit. For example, 5 equipped pieces give 5
	/// / 2 = 2 with integer division. An unknown suit gives 0.
	/// </summary>
	public int GetActiveSuitCount(int nSuitId)
	{
		var nActiveCount = 0;

		if (m_JieYuanSuitDict.ContainsKey(nSuitId))
		{
			nActiveCount = m_JieYuanSuitDict[nSuitId].Count / 2;
		}

		return nActiveCount;
	}

	/// <summary>
	/// Returns the number of equipped units in the suit, or 0 if the suit has none equipped.
	/// </summary>
	public int GetSuitEquipCount(int nSuitId)
	{
		var nActiveCount = 0;
		if (m_JieYuanSuitDict.ContainsKey(nSuitId))
		{
			nActiveCount = m_JieYuanSuitDict[nSuitId].Count;
		}

		return nActiveCount;
	}

	/// <summary>
	/// Returns the Component from the unit's table row, or -1 when the unit is null or its Id has
	/// no row.
	/// </summary>
	public int GetJieYuanComponent(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
	{
		if (vUnit == null)
		{
			return -1;
		}

		var nTabData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
		if (nTabData == null)
		{
			return -1;
		}

		return nTabData.Component;
	}

	/// <summary>
	/// Maps each component to its client dictionary string. An enum value without a case returns
	/// string.Empty.
	/// </summary>
	public static string GetJieYuanComponentName(EJieYuanComponent nComponent)
	{
		var nRetNameStr = string.Empty;
		switch (nComponent)
		{
			case EJieYuanComponent.eAgile:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25607}");
				break;
			case EJieYuanComponent.eMind:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25608}");
				break;
			case EJieYuanComponent.eStrength:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25609}");
				break;
			case EJieYuanComponent.eForce:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25610}");
				break;
			case EJieYuanComponent.eIntelligence:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25611}");
				break;
			case EJieYuanComponent.eHPEnhance:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25612}");
				break;
			case EJieYuanComponent.ePhyDamageEnhance:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25613}");
				break;
			case EJieYuanComponent.eMagDamageEnhance:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25614}");
				break;
			case EJieYuanComponent.ePhyDefEnhance:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25615}");
				break;
			case EJieYuanComponent.eMagDefEnhance:
				 nRetNameStr = StrDictionary.GetClientDictionaryString("#{25616}");
				break;
		}

		return nRetNameStr;
	}

	/// <summary>
	/// Sorts the ten components into three type groups, each with its own dictionary string. Values
	/// not listed return string.Empty.
	/// </summary>
	public static string GetJieYuanComponentTypeName(EJieYuanComponent nComponent)
	{
		var nRetNameStr = string.Empty;

		switch (nComponent)
		
		{
		case EJieYuanComponent.eAgile:
			nRetNameStr = StrDictionary.GetClientDictionaryString("#{25555}");
			break;
		case EJieYuanComponent.eMind:
		case EJieYuanComponent.eStrength:
		case EJieYuanComponent.eForce:
			nRetNameStr = StrDictionary.GetClientDictionaryString("#{25554}");
			break;
		case EJieYuanComponent.eIntelligence:
		case EJieYuanComponent.eHPEnhance:
		case EJieYuanComponent.ePhyDamageEnhance:
		case EJieYuanComponent.eMagDamageEnhance:
		case EJieYuanComponent.ePhyDefEnhance:
		case EJieYuanComponent.eMagDefEnhance:
			nRetNameStr = StrDictionary.GetClientDictionaryString("#{25553}");
			break;
		}

		return nRetNameStr;
	}

	/// <summary>
	/// Counts bag units with this table Id. Equipped units are not counted, so CanCompoundJieYuan
	/// sees only bag stock.
	/// </summary>
	public int GetJieYuanItemCountById(int nId)
	{
		var nCounts = 0;
		for (int i = 0; i < this.BagList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.BagList[i];
			if (unit != null && unit.Id == nId)
			{
				nCounts++;
			}
		}
		return nCounts;
	}

	/// <summary>
	/// Collects bag Guids with this Id, in bag order, until nNeedCount is reached. Later matches
	/// are then skipped, but the loop keeps running. If fewer matches exist, the list comes back
	/// shorter than nNeedCount. A count of 0 returns an empty list.
	/// </summary>
	public List<long> GetJieYuanCompoundMaterialsGuidById(int nId, int nNeedCount)
	{
		List<long> listGuid = new List<long>();
		for (int i = 0; i < this.BagList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.BagList[i];
			if (unit != null && listGuid.Count != nNeedCount)
			{
				if (unit.Id == nId)
				{
					listGuid.Add(unit.Guid);
				}
			}

		}
		return listGuid;
	}

	/// <summary>
	/// The range guard keeps the m_UnLockLevel index valid for the requested component. The result
	/// is true only when a bag unit of that component exists and the player's level meets that
	/// component's unlock entry.
	/// </summary>
	public bool FindItemByComponetInBag(EJieYuanComponent vComponent)
	{
		if (vComponent < EJieYuanComponent.eAgile || vComponent >= EJieYuanComponent.eMax)
		{
			return false;
		}

		for (int i = 0; i < this.BagList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.BagList[i];
			var vTaBJieYuan = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);

			// A bag unit without a table row stops the search with false, even if later units
			// would match.
			if (vTaBJieYuan == null)
			{
				return false;
			}

			if (vTaBJieYuan.Component == (int) vComponent && GameManager.gameManager.PlayerDataPool.AttrData.Level >= m_UnLockLevel[vTaBJieYuan.Component - 1])
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Bag-only additions fire JieYuan_SC_EquipItem but do not touch the suit dictionary, since
	/// suits are built from the equip list alone.
	/// </summary>
	public void AddJieYuanItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> itemList)
	{
		this.m_BagList.AddRange(itemList);
		CEventManager.Instance.FireEvent(EEventType.JieYuan_SC_EquipItem);
	}

	public void AddJieYuanItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit item)
	{
		this.m_BagList.Add(item);
		CEventManager.Instance.FireEvent(EEventType.JieYuan_SC_EquipItem);
	}

	/// <summary>
	/// Removes one bag unit for each Guid in the list. Guids that are not found are skipped. The
	/// event is fired once after all removals, and only when the list is non-empty.
	/// </summary>
	public void DeleteJieYuanUnit(List<long> list)
	{
		if (list == null || list.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < list.Count; i++)
		{
			long lGuid = list[i];
			for (int j = 0; j < this.m_BagList.Count; j++)
			{
				GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.m_BagList[j];
				if (unit != null && unit.Guid == lGuid)
				{
					this.m_BagList.RemoveAt(j);
					// Only the first unit with this Guid is removed, and the break also keeps
					// index j from moving past an element that shifted down after RemoveAt.
					break;
				}
			}
		}

		CEventManager.Instance.FireEvent(EEventType.JieYuan_SC_EquipItem);
	}

	/// <summary>
	/// Rebuilds the suit grouping from scratch. Equipped units whose Id has no Tab_JieYuanBase row
	/// are left out of every suit. Every method that changes m_EquipList in this class calls this
	/// afterwards.
	/// </summary>
	public void  UpdateJieYuanSuitDict()
	{
		this.m_JieYuanSuitDict.Clear();

		for (int i = 0; i < this.m_EquipList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.m_EquipList[i];
			Tab_JieYuanBase nBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);

			if (nBase != null)
			{
				if (m_JieYuanSuitDict.ContainsKey(nBase.SuitId))
				{
					m_JieYuanSuitDict[nBase.SuitId].Add(unit);
				}
				else
				{
					List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> list = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
					list.Add(unit);

					m_JieYuanSuitDict.Add(nBase.SuitId, list);
				}
			}
		}
	}

	/// <summary>
	/// Units with Component 0 can be decomposed; units whose Id has no table row cannot.
	/// </summary>
	public bool CanDecomposeUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
	{
		var nInfo = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
		if (nInfo == null)
		{
			return false;
		}

		if (nInfo.Component == 0)
		{
			return true;
		}

		if (nInfo.Component < 0 || nInfo.Component >= 11)
		{
			return false;
		}

		var nQuality = nInfo.Quality;
		return false;
	}

	/// <summary>
	/// Sort comparison, negative meaning vUnit1 goes first. A unit with no table row goes last.
	/// Then equippable units come before others. Then units whose component slot is already filled
	/// go after open ones. Among units with non-zero components, higher Quality comes first, then
	/// lower Component, then lower SuitId.
	/// </summary>
	public int CompareTo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit2)
	{
		var nInfo1 = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit1.Id);
		if (nInfo1 == null)
		{
			return 1;
		}

		var nInfo2 = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit2.Id);
		if (nInfo2 == null)
		{
			return -1;
		}

		var nCanEquip1 = this.CanEquip(vUnit1);
		var nCanEquip2 = this.CanEquip(vUnit2);

		if (nCanEquip1 != nCanEquip2)
		{
			if (nCanEquip1)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}

		var nIsEquip1 = this.CheckEquip(vUnit1);
		var nIsEquip2 = this.CheckEquip(vUnit2);

		if (nIsEquip1 != nIsEquip2)
		{
			if (nIsEquip1)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}

		// When both components are non-zero, the Quality, Component and SuitId tie-breakers apply
		// in that order, and 0 is returned only if all three match.
		if (nInfo1.Component != 0 && nInfo2.Component != 0)
		{
			if (nInfo1.Quality != nInfo2.Quality)
			{
				if (nInfo1.Quality > nInfo2.Quality)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}

			if (nInfo1.Component != nInfo2.Component)
			{
				if (nInfo1.Component < nInfo2.Component)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}

			if (nInfo1.SuitId != nInfo2.SuitId)
			{
				if (nInfo1.SuitId < nInfo2.SuitId)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}

			return 0;
		}
		else
		{
			// A Component 0 unit sorts after any unit with a non-zero component. When both are 0,
			// the higher Quality goes first.
			if (nInfo1.Component == 0 && nInfo2.Component != 0)
			{
				return 1;
			}
			else if (nInfo1.Component != 0 && nInfo2.Component == 0)
			{
				return -1;
			}

			if (nInfo1.Quality > nInfo2.Quality)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// Orders units by ascending Component. Units whose Id has no table row go to the end, and
	/// units in the same component compare as equal.
	/// </summary>
	public int CompareByComponent(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit2)
	{
		var nInfo1 = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit1.Id);
		if (nInfo1 == null)
		{
			return 1;
		}

		var nInfo2 = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit2.Id);
		if (nInfo2 == null)
		{
			return -1;
		}

		if (nInfo1.Component != nInfo2.Component)
		{
			if (nInfo1.Component < nInfo2.Component)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}

		return 0;
	}

	/// <summary>
	/// Component 0 units always count as equipped. Otherwise the result is true when some equipped
	/// unit shares the unit's component. The scan ends with false at a null entry or an entry
	/// without a table row.
	/// </summary>
	public bool CheckEquip(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
	{
		if (vUnit == null)
		{
			return false;
		}

		var nInfo1 = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
		if (nInfo1 == null)
		{
			return false;
		}

		if (nInfo1.Component == 0)
		{
			return true;
		}

		for (var i = 0; i < m_EquipList.Count; i++)
		{
			var vUnit1 = m_EquipList[i];
			if (vUnit1 == null)
			{
				return false;
			}

			var nInfo = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit1.Id);
			if (nInfo == null)
			{
				return false;
			}

			if (nInfo.Component == nInfo1.Component)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Checks whether any equipped unit occupies this component slot, skipping null entries and
	/// entries without a table row.
	/// </summary>
	public bool CheckEquip(EJieYuanComponent nComponent)
	{
		for (var i = 0; i < m_EquipList.Count; i++)
		{
			var vUnit1 = m_EquipList[i];
			if (vUnit1 != null)
			{
				var nInfo = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit1.Id);
				if (nInfo != null)
				{
					if (nInfo.Component == (int)nComponent)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Component 0 units are never equippable. Otherwise the player's level is compared with
	/// m_UnLockLevel[Component - 1]; for example, component 2 reads index 1 (490).
	/// </summary>
	private bool CanEquip(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
	{
		if (vUnit == null)
		{
			return false;
		}

		var nInfo1 = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
		if (nInfo1 == null)
		{
			return false;
		}

		if (nInfo1.Component == 0)
		{
			return false;
		}

		if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= m_UnLockLevel[nInfo1.Component - 1])
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Accepts only compound rows whose Type / 100 is 9; for example, Type 905 passes and 1005 does
	/// not. Slot 0 materials are counted in this class's bag list and slot 1 materials in the
	/// general backpack. Both slot ids must be non-negative, and each count must reach its
	/// RequireNumList entry.
	/// </summary>
	public bool CanCompoundJieYuan(int nId, bool bShowTips = false)
	{
		var nInfo = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(nId);
		if (nInfo == null)
		{
			return false;
		}

		if (nInfo.Type / 100 != 9)
		{
			return false;
		}

		if (nInfo.RequireIDList[0] < 0)
		{
			return false;
		}

		if (nInfo.RequireIDList[1] < 0)
		{
			return false;
		}

		if (GetJieYuanItemCountById(nInfo.RequireIDList[0]) < nInfo.RequireNumList[0])
		{
			if (bShowTips)
			{
				// The same tip id is shown for either missing material, and only when the caller
				// sets bShowTips.
				MessageTipManager.ShowTips(25550);
			}

			return false;
		}

		if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nInfo.RequireIDList[1]) < nInfo.RequireNumList[1])
		{
			if (bShowTips)
			{
				MessageTipManager.ShowTips(25550);
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true if any equipped unit has exactly this table Id.
	/// </summary>
	public bool FindEquipItemById(int nId)
	{
		for (int i = 0; i < this.EquipList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.EquipList[i];
			if (unit != null && unit.Id == nId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The level-up check runs first, and the equip scan runs only if it returns false.
	/// </summary>
	public bool CheckRedPoint()
	{
		if (this.CheckLevelUpBtnRedPoint() || this.CheckEquipRedPoint())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the level-up row key as Component * 1000 + current level. For example, component 3 at
	/// level 7 reads row 3007. The check is true only if row 3008 exists, so the next level is
	/// defined, and the player's JieYuan points cover row 3007's ExpByTime.
	/// </summary>
	public bool CheckLevelUpBtnRedPoint()
	{
		for (int i = 0; i < this.EquipList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.EquipList[i];
			if (unit != null)
			{
				Tab_JieYuanBase baseData = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);
				if (baseData != null)
				{
					Tab_JieYuanLevelUp srcData = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(baseData.Component * 1000 + this.StrengthenLevel[baseData.Component - 1]);
					if (srcData != null)
					{
						var bShow1 = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(baseData.Component * 1000 + this.StrengthenLevel[baseData.Component - 1] + 1) != null;
						int nHavePoints = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JieYuanPoint();
						int nNeedPoints = srcData.ExpByTime;
						bool bShow2 = nHavePoints >= nNeedPoints;
						if ( bShow1 && bShow2)
						{
							return true;
						}
							
					}
				}

			}

		}
		return false;
	}

	/// <summary>
	/// Returns true when some component from 1 to 10 has nothing equipped and the bag holds a unit
	/// for it that the player's level allows. This path uses the row's own UnLockLevel rather than
	/// m_UnLockLevel.
	/// </summary>
	public bool CheckEquipRedPoint()
	{
		List<EJieYuanComponent> equippedComponents = new List<EJieYuanComponent>();
		List<EJieYuanComponent> emptyComponents = new List<EJieYuanComponent>();

		for (int i = 0; i < this.EquipList.Count; i++)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.EquipList[i];
			if (unit != null)
			{
				Tab_JieYuanBase unitInfo = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);
				if (unitInfo != null)
				{
					equippedComponents.Add((EJieYuanComponent)unitInfo.Component);
				}
			}
		}

		for (int i = 1; i <= 10; i++)
		{
			EJieYuanComponent component = (EJieYuanComponent)i;
			if ((component >= EJieYuanComponent.eAgile && component < EJieYuanComponent.eMax) && !equippedComponents.Contains(component))
			{
				emptyComponents.Add((EJieYuanComponent)i);
			}
		}

		// When every slot is filled, the bag scan below is skipped.
		if (emptyComponents.Count == 0)
		{
			return false;
		}

		for (int i = 0; i < emptyComponents.Count; i++)
		{
			EJieYuanComponent nComponent = emptyComponents[i];

			for (int j = 0; j < this.BagList.Count; j++)
			{
				GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = this.BagList[j];

				if (unit != null)
				{
					Tab_JieYuanBase nInfo = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);
					if (nInfo != null && nInfo.Component == (int)nComponent && GameManager.gameManager.PlayerDataPool.AttrData.Level >= nInfo.UnLockLevel)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// The sum of each equipped unit's base attribute power plus the power of the suit tiers
	/// currently reached.
	/// </summary>
	public int GetTotalCombatPowerByEquip()
	{
		var nCombetPower = GetBasicCombatPowerByAllEquip() + GetSuitCombatPowerByAllEquip();
		return nCombetPower;
	}

	private int GetBasicCombatPowerByAllEquip()
	{
		var nCombatPower = 0;
		for (int i = 0; i < EquipList.Count; i++)
		{
			var unit = EquipList[i];
			if (unit != null)
			{
				nCombatPower += GetBasicCombatPowerByUnit(unit);
			}
		}

		return nCombatPower;
	}

	/// <summary>
	/// The per-suit piece count chooses how many SuitIDList tiers to add: 2 or 3 pieces add tier 0,
	/// 4 or 5 add tiers 0 and 1, and so on up to 10 pieces for five tiers. For example, 5 pieces in
	/// a suit with ActiveCount 3 pass the 5 &lt;= 6 cap and add tiers 0 and 1. Power is summed as a
	/// float and truncated once at the end.
	/// </summary>
	private int GetSuitCombatPowerByAllEquip()
	{
		var nCombatPower = (float)0;
		var nDicEnumerator = m_JieYuanSuitDict.GetEnumerator();
		while (nDicEnumerator.MoveNext())
		{
			var nSuitId = nDicEnumerator.Current.Key;
			var nSuit = DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(nSuitId);
			if (nSuit != null)
			{
				var nActiveCount = nSuit.ActiveCount * 2;
				var nEquipCount = nDicEnumerator.Current.Value.Count;
				// A suit with more equipped pieces than ActiveCount * 2 adds no suit power at all.
				if (nEquipCount > nActiveCount)
				{
					continue;
				}
				if (nEquipCount >= 2 && nEquipCount < 4)
				{
					var nSuitAttrId1 = nSuit.SuitIDList[0];
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId1);
				}
				else if (nEquipCount >= 4 && nEquipCount < 6)
				{
					var nSuitAttrId1 = nSuit.SuitIDList[0];
					var nSuitAttrId2 = nSuit.SuitIDList[1];
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId1);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId2);
				}
				else if (nEquipCount >= 6 && nEquipCount < 8)
				{
					var nSuitAttrId1 = nSuit.SuitIDList[0];
					var nSuitAttrId2 = nSuit.SuitIDList[1];
					var nSuitAttrId3 = nSuit.SuitIDList[2];
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId1);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId2);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId3);
				}
				else if (nEquipCount >= 8 && nEquipCount < 10)
				{
					var nSuitAttrId1 = nSuit.SuitIDList[0];
					var nSuitAttrId2 = nSuit.SuitIDList[1];
					var nSuitAttrId3 = nSuit.SuitIDList[2];
					var nSuitAttrId4 = nSuit.SuitIDList[3];
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId1);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId2);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId3);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId4);
				}
				else if (nEquipCount == 10)
				{
					var nSuitAttrId1 = nSuit.SuitIDList[0];
					var nSuitAttrId2 = nSuit.SuitIDList[1];
					var nSuitAttrId3 = nSuit.SuitIDList[2];
					var nSuitAttrId4 = nSuit.SuitIDList[3];
					var nSuitAttrId5 = nSuit.SuitIDList[4];
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId1);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId2);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId3);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId4);
					nCombatPower += this.GetSuitAttrCombatPower(nSuitAttrId5);
				}
			}
		}
		nDicEnumerator.Dispose();

		return (int)nCombatPower;
	}

	/// <summary>
	/// Adds value * Ratio from Tab_AttrPowerBase for each attribute whose id and value are both
	/// non-negative, truncating each term. For example, value 100 with ratio 1.5 adds 150.
	/// </summary>
	public int GetBasicCombatPowerByUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
	{
		var nInfo = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
		if (nInfo == null)
		{
			return 0;
		}

		var nCombatPower = 0;
		for (var i = 0; i < nInfo.BaseAttrIdList.Count; i++)
		{
			var nAttrId = nInfo.BaseAttrIdList[i];
			if (nAttrId >= 0)
			{
				var nValue = nInfo.BaseAttrValueList[i];
				if (nValue >= 0)
				{
					var nCombatRatio = (int)(nValue * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(nAttrId).Ratio);
					nCombatPower += nCombatRatio;
				}
			}
		}
		return nCombatPower;
	}

	/// <summary>
	/// Sums MyUtility.CalcCombatPowerByAdd over one suit tier's attributes, skipping negative ids.
	/// The float total is truncated only on return.
	/// </summary>
	private int GetSuitAttrCombatPower(int nSuitAttrId)
	{
		var nCombatPower = (float)0;
		var nInfo = DataInstance<Tab_JieYuanSuit>.Instance.GetDataById(nSuitAttrId);
		if (nInfo == null)
		{
			return 0;
		}

		for (int i = 0; i < nInfo.AttrIdList.Count; i++)
		{
			var nAttrId = nInfo.AttrIdList[i];
			var nAttrValue = nInfo.AttrValueList[i];
			if (nAttrId >= 0)
			{
				nCombatPower += MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrId);
			}
		}

		return (int)nCombatPower;
	}

	/// <summary>
	/// Sums the power of every tier listed for the suit, whatever is currently equipped. Negative
	/// tier ids and tiers without a Tab_JieYuanSuit row are skipped.
	/// </summary>
	public int GetCombatPowerBySuit(int nSuitId)
	{
		var nCombatPower = (float)0;

		var nInfo = DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(nSuitId);
		if (nInfo == null)
		{
			return 0;
		}

		for (int i = 0; i < nInfo.SuitIDList.Count; i++)
		{
			var nSuitAttrId = nInfo.SuitIDList[i];
			if (nSuitAttrId < 0)
			{
				continue;
			}
			var nSuitInfo = DataInstance<Tab_JieYuanSuit>.Instance.GetDataById(nSuitAttrId);
			if (nSuitInfo == null)
			{
				continue;
			}

			for (int j = 0; j < nSuitInfo.AttrIdList.Count; j++)
			{
				var nAttrId = nSuitInfo.AttrIdList[j];
				if (nAttrId >= 0)
				{
					nCombatPower += MyUtility.CalcCombatPowerByAdd(nSuitInfo.AttrValueList[j], nSuitInfo.AttrIdList[j]);
				}
			}
		}

		return (int)nCombatPower;
	}

	/// <summary>
	/// The bag counts as full at 240 units or more; AddJieYuanItem does not check this itself.
	/// </summary>
	public bool IsBagFull()
	{
		return m_BagList.Count >= 240;
	}
}
