/*
 * Tracks which team ships are owned, with an expiry time where -1 means permanent, and which one
 * is selected. AddData merges entries by TeamShipId and refreshes the expiry. The queries compare
 * ExpireTime with ServerTimeHelper.CurServerTime, and HearBeat drops expired entries. Setting
 * SelectedId also passes the id to FittingManager.
 */
using Shark;
using System.Collections.Generic;

public class TeamShipData
{
	public int SelectedId
	{
		get
		{
			return this.m_nSelectedId;
		}
		set
		{
			// Every set, even with an unchanged value, calls SetEquipId.
			this.m_nSelectedId = value;
			Singleton<FittingManager>.Instance.SetEquipId(EFittingType.TeamShip, this.m_nSelectedId);
		}
	}

	public void SetSelectedIndex(int nId)
	{
		this.SelectedId = nId;
	}

	public void AddData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit> nList)
	{
		for (int i = 0; i < nList.Count; i++)
		{
			this.AddData(nList[i]);
		}
	}

	public bool HaveAny()
	{
		return this.m_lstTeamShip.Count > 0;
	}

	/// <summary>
	/// A known id only has its stored ExpireTime overwritten; vUnit itself is kept only when the id
	/// is new.
	/// </summary>
	public void AddData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit vUnit)
	{
		bool found = false;
		for (int i = 0; i < this.m_lstTeamShip.Count; i++)
		{
			if (vUnit.TeamShipId == this.m_lstTeamShip[i].TeamShipId)
			{
				this.m_lstTeamShip[i].ExpireTime = vUnit.ExpireTime;
				found = true;
				break;
			}
		}
		if (!found)
		{
			this.m_lstTeamShip.Add(vUnit);
		}
	}

	public bool ActiveById(int nId)
	{
		for (int i = 0; i < this.m_lstTeamShip.Count; i++)
		{
			if (this.m_lstTeamShip[i].TeamShipId == nId)
			{
				// Permanent ships are always active. A timed ship stays active up to and including
				// its expiry instant.
				if (this.m_lstTeamShip[i].ExpireTime == -1L)
				{
					return true;
				}
				if (this.m_lstTeamShip[i].ExpireTime >= ServerTimeHelper.CurServerTime)
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool HaveTimeLimit(int nId)
	{
		for (int i = 0; i < this.m_lstTeamShip.Count; i++)
		{
			if (this.m_lstTeamShip[i].TeamShipId == nId)
			{
				// Only a positive ExpireTime counts as a time limit, so -1 and 0 both return
				// false.
				if (this.m_lstTeamShip[i].ExpireTime > 0L)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns -1 for permanent ships and the remaining time for active ones, e.g. expiry 1000 at
	/// time 940 gives 60. Expired or unknown ids give 0.
	/// </summary>
	public long GetLeftTime(int nId)
	{
		for (int i = 0; i < this.m_lstTeamShip.Count; i++)
		{
			if (this.m_lstTeamShip[i].TeamShipId == nId)
			{
				if (this.m_lstTeamShip[i].ExpireTime == -1L)
				{
					return -1L;
				}
				if (this.m_lstTeamShip[i].ExpireTime >= ServerTimeHelper.CurServerTime)
				{
					return this.m_lstTeamShip[i].ExpireTime - ServerTimeHelper.CurServerTime;
				}
			}
		}
		return 0L;
	}

	public void HearBeat()
	{
		// Walks backwards so that removing an entry does not skip the next one.
		for (int i = this.m_lstTeamShip.Count - 1; i >= 0; i--)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit unit = this.m_lstTeamShip[i];
			if (unit.ExpireTime != -1L)
			{
				if (unit.ExpireTime < ServerTimeHelper.CurServerTime)
				{
					this.m_lstTeamShip.Remove(unit);
					// The event carries the removed id so listeners can refresh anything that used
					// it.
					CEventManager.Instance.FireEvent<int>(EEventType.UPDATE_TEAMSHIP_SELECTED_STATUS, unit.TeamShipId);
				}
			}
		}
	}

	private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit> m_lstTeamShip = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit>();

	/// <summary>
	/// Starts at -1 without going through the setter, so FittingManager is told nothing until the
	/// first assignment.
	/// </summary>
	private int m_nSelectedId = -1;
}
