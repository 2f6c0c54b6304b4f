/*
 * Static helpers that decide which activity-table rows the current player may see or join, and
 * route a click on a row to a UI panel, a network request, mission acceptance or auto-pathing.
 * Eligibility combines CanInsertActivity (world-server and level gating), CanJoinAfterSomeDayOpen
 * (days since the server opened), an open-time-slot check through TimeCheckHelp, a join-limit
 * check on level, realm or job, and a count decoded from per-activity mission data. Most mission
 * data values pack a refresh stamp and a count into one int, with stamp = value / 1000 and count =
 * value % 1000. A count is only used when its stamp matches the current day or week refresh. All
 * state read here comes from GameManager singletons and data tables; the class keeps no fields.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;
using ixlavo.hotfix;
public class ActivityUtils
{
	/// <summary>
	/// The JoinLimitType values switched on below follow this order: 0 level, 1 realm, 2 job
	/// change.
	/// </summary>
	private enum EActivityJoinType
	{
		Type_Level,
		Type_Realm,
		Type_ChangeJob
	}

	public static bool IsOpenOtherWorldFunc()
	{
		if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 371)
		{
			return false;
		}
		if (string.IsNullOrEmpty(GameManager.gameManager.ServerCfg.WorldServerHost) || GameManager.gameManager.ServerCfg.WorldServerHost.Equals("127.0.0.1"))
		{
			return false;
		}
		return true;
	}

	public static bool IsOpenOtherWorld()
	{
		if (string.IsNullOrEmpty(GameManager.gameManager.ServerCfg.WorldServerHost) || GameManager.gameManager.ServerCfg.WorldServerHost.Equals("127.0.0.1"))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// OpenType sets the world-server gate: -1 ignores it, 0 keeps the row only while
	/// IsOpenOtherWorld is false, and 1 keeps it only while that is true. Any other OpenType leaves
	/// the result false. The level bounds run afterwards and can only clear the flag; -1 means no
	/// bound. Example: OpenType -1, MinLvlLimit 50 and player level 40 give true from the switch,
	/// then false from the minimum check.
	/// </summary>
	public static bool CanInsertActivity(Tab_ActivityBase vData)
	{
		bool canInsert = false;
		switch (vData.OpenType)
		{
		case -1:
			canInsert = true;
			break;
		case 0:
			if (!ActivityUtils.IsOpenOtherWorld())
			{
				canInsert = true;
			}
			break;
		case 1:
			if (ActivityUtils.IsOpenOtherWorld())
			{
				canInsert = true;
			}
			break;
		}
		if (vData.MinLvlLimit != -1 && GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.MinLvlLimit)
		{
			canInsert = false;
		}
		if (vData.MaxLvlLimit != -1 && GameManager.gameManager.PlayerDataPool.AttrData.Level > vData.MaxLvlLimit)
		{
			canInsert = false;
		}
		return canInsert;
	}

	/// <summary>
	/// Appends each currently joinable row of vDataList to vCanJoinList. The list is only added to
	/// and never cleared, so callers pass it in the state they want extended. Compared with
	/// GetCanJoinList, this skips row 49, does not call CanJoinAfterSomeDayOpen, does not require a
	/// non-empty FuLiDaTing list for row 56, has no InitLogic 7 fallback and has the extra row 40
	/// case.
	/// </summary>
	public static void CheckCanJoinList(List<Tab_ActivityBase> vDataList, ref List<Tab_ActivityBase> vCanJoinList)
	{
		for (int i = 0; i < vDataList.Count; i++)
		{
			Tab_ActivityBase tab_ActivityBase = vDataList[i];
			if (ActivityUtils.CanInsertActivity(tab_ActivityBase) && tab_ActivityBase.ID != 49)
			{
				// Row 56 bypasses the time, join-limit and count checks and stays listed only
				// while IsFuLiDaTingActivityDone reports false.
				if (tab_ActivityBase.ID == 56)
				{
					if (!ActivityUtils.IsFuLiDaTingActivityDone() && !vCanJoinList.Contains(tab_ActivityBase))
					{
						vCanJoinList.Add(tab_ActivityBase);
					}
				}
				else if (tab_ActivityBase.OpenTimeType != 6)
				{
					// Row 40 is added whenever CheckCopySceneShop is true, independently of the
					// open-slot and count checks that follow.
					if (tab_ActivityBase.ID == 40 && GameManager.gameManager.UpAndRedPointManager.CheckCopySceneShop())
					{
						vCanJoinList.Add(tab_ActivityBase);
					}
					// The stored value holds the refresh stamp above the thousands and the join
					// count below them. For example, 1234005 gives joinCount 5 and recordStamp
					// 1234.
					int joinCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) % 1000;
					int recordStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) / 1000;
					// RefreshType 1 compares against the weekly refresh and any other value
					// against the daily refresh. When CheckRefreshTime returns a stamp different
					// from the stored one, the record belongs to an earlier period and joinCount
					// becomes -1. That is below any non-negative Rounds, so the row counts as not
					// yet joined.
					if (tab_ActivityBase.RefreshType == 1)
					{
						int weekStamp = TimeCheckHelp.CheckRefreshTime(recordStamp, ERefreshType.ERefreshType_Week);
						if (recordStamp != weekStamp)
						{
							joinCount = -1;
						}
					}
					else
					{
						int dayStamp = TimeCheckHelp.CheckRefreshTime(recordStamp, ERefreshType.ERefreshType_Day);
						if (recordStamp != dayStamp)
						{
							joinCount = -1;
						}
					}
					// Each time slot with both open and end values set (not -1) adds one entry,
					// which is true when IsTrigger_BeginTime and IsTrigger_EndTime both hold for
					// the row's OpenTimeType. EndTimeList is read with the same index, so it needs
					// at least as many entries as OpenTimeList.
					List<bool> slotOpenStates = new List<bool>();
					for (int j = 0; j < tab_ActivityBase.OpenTimeList.Count; j++)
					{
						if (tab_ActivityBase.OpenTimeList[j] != -1 && tab_ActivityBase.EndTimeList[j] != -1)
						{
							if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.OpenTimeList[j]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.EndTimeList[j]))
							{
								slotOpenStates.Add(true);
							}
							else
							{
								slotOpenStates.Add(false);
							}
						}
					}
					// isOpenNow is true if any slot is open. With no usable slots it stays false
					// and the row is not added.
					bool isOpenNow = false;
					for (int k = 0; k < slotOpenStates.Count; k++)
					{
						if (slotOpenStates[k])
						{
							isOpenNow = true;
							break;
						}
						isOpenNow = false;
					}
					// An unknown JoinLimitType leaves meetsJoinLimit false, so the activity is never added.
					bool meetsJoinLimit = false;
					// Type 0 compares player level, type 1 the realm advanced-data ID, and type 2
					// the last decimal digit of ChangeJobId, each against JoinLimit. Example:
					// ChangeJobId 23 gives 3, which passes JoinLimit 3.
					switch (tab_ActivityBase.JoinLimitType)
					{
					case 0:
						meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tab_ActivityBase.JoinLimit);
						break;
					case 1:
						meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tab_ActivityBase.JoinLimit);
						break;
					case 2:
						meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= tab_ActivityBase.JoinLimit);
						break;
					}
					if (isOpenNow && meetsJoinLimit)
					{
						// The first passing test adds the row. When TotalPoint is set, the test is
						// points spent: joinCount 2 with ActivityPoint 10 against TotalPoint 50
						// gives 20 < 50. Next comes rounds left, where joinCount 2 with Rounds 3
						// passes. Last, Rounds 0 adds the row whatever joinCount is.
						if (tab_ActivityBase.TotalPoint != 0 && joinCount * tab_ActivityBase.ActivityPoint < tab_ActivityBase.TotalPoint)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
						else if (joinCount < tab_ActivityBase.Rounds)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
						else if (((tab_ActivityBase.TotalPoint == 0 && tab_ActivityBase.Rounds == 0) || tab_ActivityBase.Rounds == 0) && !vCanJoinList.Contains(tab_ActivityBase))
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the same kind of list as CheckCanJoinList, without the row 49 and row 40 cases. Each
	/// row must also pass CanJoinAfterSomeDayOpen. After CanInsertActivity, the checks for rows
	/// other than 56 match IsCanJoinActivity, so both methods agree on such rows.
	/// </summary>
	public static void GetCanJoinList(List<Tab_ActivityBase> vDataList, ref List<Tab_ActivityBase> vCanJoinList)
	{
		for (int i = 0; i < vDataList.Count; i++)
		{
			Tab_ActivityBase tab_ActivityBase = vDataList[i];
			if (ActivityUtils.CanInsertActivity(tab_ActivityBase))
			{
				if (tab_ActivityBase.ID == 56)
				{
					// Row 56 needs at least one FuLiDaTing entry as well as unfinished progress.
					if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList.Count > 0 && !ActivityUtils.IsFuLiDaTingActivityDone() && !vCanJoinList.Contains(tab_ActivityBase))
					{
						vCanJoinList.Add(tab_ActivityBase);
					}
				}
				else if (ActivityUtils.CanJoinAfterSomeDayOpen(tab_ActivityBase.ID) && tab_ActivityBase.OpenTimeType != 6)
				{
					// The value is split into stamp and count as in CheckCanJoinList, and a stamp
					// from an earlier period resets the count to -1.
					int joinCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) % 1000;
					int recordStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) / 1000;
					if (tab_ActivityBase.RefreshType == 1)
					{
						int weekStamp = TimeCheckHelp.CheckRefreshTime(recordStamp, ERefreshType.ERefreshType_Week);
						if (recordStamp != weekStamp)
						{
							joinCount = -1;
						}
					}
					else
					{
						int dayStamp = TimeCheckHelp.CheckRefreshTime(recordStamp, ERefreshType.ERefreshType_Day);
						if (recordStamp != dayStamp)
						{
							joinCount = -1;
						}
					}
					List<bool> slotOpenStates = new List<bool>();
					for (int j = 0; j < tab_ActivityBase.OpenTimeList.Count; j++)
					{
						if (tab_ActivityBase.OpenTimeList[j] != -1 && tab_ActivityBase.EndTimeList[j] != -1)
						{
							if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.OpenTimeList[j]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.EndTimeList[j]))
							{
								slotOpenStates.Add(true);
							}
							else
							{
								slotOpenStates.Add(false);
							}
						}
					}
					bool isOpenNow = false;
					for (int k = 0; k < slotOpenStates.Count; k++)
					{
						if (slotOpenStates[k])
						{
							isOpenNow = true;
							break;
						}
						isOpenNow = false;
					}
					bool meetsJoinLimit = false;
					switch (tab_ActivityBase.JoinLimitType)
					{
					case 0:
						meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tab_ActivityBase.JoinLimit);
						break;
					case 1:
						meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tab_ActivityBase.JoinLimit);
						break;
					case 2:
						meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= tab_ActivityBase.JoinLimit);
						break;
					}
					if (isOpenNow && meetsJoinLimit)
					{
						if (tab_ActivityBase.TotalPoint != 0 && joinCount * tab_ActivityBase.ActivityPoint < tab_ActivityBase.TotalPoint)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
						else if (joinCount < tab_ActivityBase.Rounds)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
						else if ((tab_ActivityBase.TotalPoint == 0 && tab_ActivityBase.Rounds == 0) || tab_ActivityBase.Rounds == 0)
						{
							if (!vCanJoinList.Contains(tab_ActivityBase))
							{
								vCanJoinList.Add(tab_ActivityBase);
							}
						}
						else if (tab_ActivityBase.InitLogic == 7)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns false while function-open bit 183 is clear. Otherwise it sums TotalPoint over the
	/// activities named in the FuLiDaTing list. It also sums the points earned, count times
	/// ActivityPoint, and reports done once the earned points reach the total. Rows whose activity
	/// id has no table entry are skipped. Example: two rows with TotalPoint 30 each, current counts
	/// 3 and 2 and ActivityPoint 10 give 50 &lt; 60, so the activity is not done.
	/// </summary>
	public static bool IsFuLiDaTingActivityDone()
	{
		if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 183))
		{
			bool hasStaleRow = false;
			// CheckRefreshTime with 0 yields the current daily stamp, which every row's stored
			// stamp is compared with.
			int today = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
			int totalPoint = 0;
			int gainedPoint = 0;
			List<Tab_FuLiDaTing> fuLiDataList = GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList;
			for (int i = 0; i < fuLiDataList.Count; i++)
			{
				Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(fuLiDataList[i].ActivityId);
				if (activity != null)
				{
					totalPoint += activity.TotalPoint;
					// Once any row's stamp is not today, hasStaleRow stays true and no later rows add
					// progress, although their TotalPoint is still summed.
					int rowStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)activity.AddActivityId) / 1000;
					if (rowStamp != today)
					{
						hasStaleRow = true;
					}
					int rowCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)activity.AddActivityId) % 100;
					if (!hasStaleRow)
					{
						gainedPoint += rowCount * activity.ActivityPoint;
					}
				}
			}
			// An empty list, or one whose activities are all missing, gives 0 >= 0 and so counts
			// as done.
			return gainedPoint >= totalPoint;
		}
		return false;
	}

	/// <summary>
	/// True inside any of three fixed weekly windows. Each window is an EEveryWeek begin value and
	/// end value passed to TimeCheckHelp.
	/// </summary>
	public static bool IsLadderActivityTime()
	{
		return (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, 12100) && TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, 12200)) || (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, 32100) && TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, 32200)) || (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, 52100) && TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, 52200));
	}

	/// <summary>
	/// Checks only activity row 63. Unlike IsActivityTime, it skips slots with any negative value,
	/// not only -1, and returns at the first open slot.
	/// </summary>
	public static bool IsChiJiActivityTime()
	{
		Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(63);
		if (activity == null)
		{
			return false;
		}
		for (int i = 0; i < activity.OpenTimeList.Count; i++)
		{
			int openTime = activity.OpenTimeList[i];
			int endTime = activity.EndTimeList[i];
			if (openTime >= 0 && endTime >= 0 && TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)activity.OpenTimeType, openTime) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)activity.OpenTimeType, endTime))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the row exists and at least one slot with both times set is open. A missing row or
	/// no usable slot gives false. Level, join limit and counts are not considered.
	/// </summary>
	public static bool IsActivityTime(int nActivityID)
	{
		Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityID);
		if (activity != null)
		{
			List<bool> slotOpenStates = new List<bool>();
			for (int i = 0; i < activity.OpenTimeList.Count; i++)
			{
				if (activity.OpenTimeList[i] != -1 && activity.EndTimeList[i] != -1)
				{
					if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)activity.OpenTimeType, activity.OpenTimeList[i]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)activity.OpenTimeType, activity.EndTimeList[i]))
					{
						slotOpenStates.Add(true);
					}
					else
					{
						slotOpenStates.Add(false);
					}
				}
			}
			bool result = false;
			for (int j = 0; j < slotOpenStates.Count; j++)
			{
				if (slotOpenStates[j])
				{
					result = true;
					break;
				}
				result = false;
			}
			return result;
		}
		return false;
	}

	/// <summary>
	/// Single-activity form of the GetCanJoinList checks that returns false at the first failing
	/// gate. The gates are a missing row, the server-open delay not yet passed, OpenTimeType 6, no
	/// open slot, or an unmet join limit. CanInsertActivity is not called, so OpenType and the
	/// level bounds are not checked here.
	/// </summary>
	public static bool IsCanJoinActivity(int nActivityId)
	{
		Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityId);
		if (activity == null)
		{
			return false;
		}
		if (!ActivityUtils.CanJoinAfterSomeDayOpen(nActivityId))
		{
			return false;
		}
		if (activity.OpenTimeType == 6)
		{
			return false;
		}
		// The stamp/count split matches the list builders, and a stale period resets joinCount to
		// -1.
		int joinCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)activity.AddActivityId) % 1000;
		int recordStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)activity.AddActivityId) / 1000;
		if (activity.RefreshType == 1)
		{
			int weekStamp = TimeCheckHelp.CheckRefreshTime(recordStamp, ERefreshType.ERefreshType_Week);
			if (recordStamp != weekStamp)
			{
				joinCount = -1;
			}
		}
		else
		{
			int dayStamp = TimeCheckHelp.CheckRefreshTime(recordStamp, ERefreshType.ERefreshType_Day);
			if (recordStamp != dayStamp)
			{
				joinCount = -1;
			}
		}
		List<bool> slotOpenStates = new List<bool>();
		for (int i = 0; i < activity.OpenTimeList.Count; i++)
		{
			if (activity.OpenTimeList[i] != -1 && activity.EndTimeList[i] != -1)
			{
				if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)activity.OpenTimeType, activity.OpenTimeList[i]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)activity.OpenTimeType, activity.EndTimeList[i]))
				{
					slotOpenStates.Add(true);
				}
				else
				{
					slotOpenStates.Add(false);
				}
			}
		}
		bool isOpenNow = false;
		for (int j = 0; j < slotOpenStates.Count; j++)
		{
			if (slotOpenStates[j])
			{
				isOpenNow = true;
				break;
			}
			isOpenNow = false;
		}
		bool meetsJoinLimit = false;
		switch (activity.JoinLimitType)
		{
		case 0:
			meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= activity.JoinLimit);
			break;
		case 1:
			meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= activity.JoinLimit);
			break;
		case 2:
			meetsJoinLimit = (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= activity.JoinLimit);
			break;
		}
		if (isOpenNow && meetsJoinLimit)
		{
			// The same three tests run in order as in GetCanJoinList. The last test also accepts
			// InitLogic 7 rows whose points and rounds are used up.
			if (activity.TotalPoint != 0 && joinCount * activity.ActivityPoint < activity.TotalPoint)
			{
				return true;
			}
			if (joinCount < activity.Rounds)
			{
				return true;
			}
			if (((activity.TotalPoint == 0 && activity.Rounds == 0) || activity.Rounds == 0) || activity.InitLogic == 7)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Plays the click sound first, even when the click then does nothing. It stops if the row does
	/// not support the other world and Utils.IsInOtherWorld reports true. SearchType picks the
	/// action: 0 opens the row's UI with per-UIID special cases, 1 paths to the target NPC, 2
	/// accepts the row's mission, and 3 opens a UI or requests PVP rank data. 4 requests guild boss
	/// data, 5 and 6 accept the round mission or path to it, and other values do nothing.
	/// </summary>
	public static void ActivityOnClick(Tab_ActivityBase m_Data)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
		if (!m_Data.IsSupportOtherWorld && Utils.IsInOtherWorld(true, 0))
		{
			return;
		}
		int searchType = m_Data.SearchType;
		if (searchType != 0)
		{
			if (searchType != 1)
			{
				if (searchType != 5)
				{
					if (searchType != 6)
					{
						if (searchType != 2)
						{
							if (searchType != 3)
							{
								if (searchType != 4)
								{
									return;
								}
								// SearchType 4 needs a guild id of at least 1. Only UIID 270 sends
								// a request; any other UIID does nothing.
								if (GameManager.gameManager.PlayerDataPool.GuildId < 1L)
								{
									MessageTipManager.ShowTips(2201, new object[0]);
									return;
								}
								if (m_Data.UIID == 270)
								{
									GC_DispatchEventList.CG_GetGuildBossData cG_GetGuildBossData = new GC_DispatchEventList.CG_GetGuildBossData();
									NetworkSystem.Instance.SendMessage(cG_GetGuildBossData);
									return;
								}
								return;
							}
							else
							{
								// SearchType 3 with UIID 135 sends a PVP rank data request instead
								// of opening a panel.
								if (m_Data.UIID == 135)
								{
									GC_DispatchEventList.CG_GetPvpRankData cG_GetPvpRankData = new GC_DispatchEventList.CG_GetPvpRankData();
									NetworkSystem.Instance.SendMessage(cG_GetPvpRankData);
									return;
								}
								UIManager.ShowUI(m_Data.UIID, null, new object[0]);
								return;
							}
						}
						else
						{
							// Panel 142 is closed first in the branches that accept a mission or
							// start pathing. With MissionID -1 this branch does nothing more, and
							// an already held round mission shows tip 8710 instead of a second
							// accept.
							UIManager.CloseUI(142, true, false, null, new object[0]);
							if (m_Data.MissionID != -1)
							{
								if (GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID) != null)
								{
									MessageTipManager.ShowTips(8710, new object[0]);
									return;
								}
								GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
								return;
							}
						}
					}
					else
					{
						if (GameManager.gameManager.PlayerDataPool.GuildId < 0L)
						{
							MessageTipManager.ShowTips(2201, new object[0]);
							return;
						}
						UIManager.CloseUI(142, true, false, null, new object[0]);
						// If the round mission is already held, OnMissionPathSearch is called for
						// it instead of accepting it again.
						Shark.MissionUnit roundMission = GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID);
						if (roundMission == null)
						{
							GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
							return;
						}
						GameManager.gameManager.MissionManager.OnMissionPathSearch(roundMission, false, false);
						return;
					}
				}
				else
				{
					UIManager.CloseUI(142, true, false, null, new object[0]);
					Shark.MissionUnit roundMission = GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID);
					if (roundMission == null)
					{
						GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
						return;
					}
					GameManager.gameManager.MissionManager.OnMissionPathSearch(roundMission, false, false);
					return;
				}
			}
			else
			{
				UIManager.CloseUI(142, true, false, null, new object[0]);
				// The auto-search target is the NPC's scene and X/Z position, with ChangeSenceType
				// 2, or 3 when the scene is 100. BuildPath gets OnSelectNPC as its callback with
				// TargetNpcDataID as the single parameter.
				AutoSearchPoint autoSearchPoint = new AutoSearchPoint(m_Data.TargetNpcSceneID, m_Data.TargetNpcPosX, m_Data.TargetNpcPosZ, -1);
				autoSearchPoint.ChangeSenceType = 2;
				if (m_Data.TargetNpcSceneID == 100)
				{
					autoSearchPoint.ChangeSenceType = 3;
				}
				GameManager.gameManager.AutoSearch.BuildPath(autoSearchPoint, true, true, 2f, new AutoSearch.PathSearchDelegate(ActivityUtils.OnSelectNPC), new object[]
				{
					m_Data.TargetNpcDataID
				});
			}
		}
		else
		{
			switch (m_Data.UIID)
			{
			case 41:
				UIManager.CloseUI(142, true, false, null, new object[0]);
				// Before opening UI 41, the mini-map scene is set to GetPerfectGuaJiSceneId, or to
				// the running scene when that returns -1.
				if (MiniMapData.GetPerfectGuaJiSceneId() == -1)
				{
					GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = GameManager.gameManager.RunningScene;
				}
				else
				{
					GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = MiniMapData.GetPerfectGuaJiSceneId();
				}
				UIManager.ShowUI(41, null, new object[0]);
				break;
			case 73:
				UIManager.ShowUI(73, delegate(bool bSync, object[] vParam)
				{
					CEventManager.Instance.FireEvent(EEventType.UIEvent_EliteReFlesh);
				}, new object[0]);
				break;
			case 223:
				// Opens only while QuestionNum + 1 is below 10. For example, QuestionNum 9 gives
				// 10, so tip 610000 is shown instead.
				if (GameManager.gameManager.QuestionManagers.QuestionNum + 1 >= 10)
				{
					MessageTipManager.ShowTips(610000, new object[0]);
				}
				else
				{
					UIManager.ShowUI(223, null, new object[0]);
				}
				break;
			default:
				UIManager.ShowUI(m_Data.UIID, null, new object[0]);
				break;
			}
		}
	}

	/// <summary>
	/// Callback for the path search built in ActivityOnClick. vParams[0] must be the boxed int NPC
	/// data id passed there. If no character with that role base id is found in the scene, nothing
	/// is selected.
	/// </summary>
	private static void OnSelectNPC(object[] vParams)
	{
		int nDataId = (int)vParams[0];
		Games.LogicObj.Obj_Character obj_Character = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(nDataId, true);
		if (obj_Character != null)
		{
			Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(obj_Character, true);
		}
	}

	/// <summary>
	/// Does nothing unless the row's CopySceneID has a Tab_CopySceneLimit entry. Each handled
	/// InitLogic opens UI 314, and that UI's callback fires ActivityEvent_ClearAllLvl with an enter
	/// type and the row. InitLogic 6 or 7 acts only for row 37 (TEAM_CHALLENGE) and row 39
	/// (TEAM_DEVIL). 8 uses COPYSCENE and 9 uses WORLDBOSS.
	/// </summary>
	public static void CopySceneOnClick(Tab_ActivityBase m_Data)
	{
		if (!m_Data.IsSupportOtherWorld && Utils.IsInOtherWorld(true, 0))
		{
			return;
		}
		if (DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(m_Data.CopySceneID) != null)
		{
			switch (m_Data.InitLogic)
			{
			case 6:
			case 7:
				if (m_Data.ID == 37)
				{
					UIManager.ShowUI(314, delegate(bool bSync, object[] vParam)
					{
						CEventManager.Instance.FireEvent<ECopySceneEnterType, Tab_ActivityBase>(EEventType.ActivityEvent_ClearAllLvl, ECopySceneEnterType.ECOPYSCENEENTERTYPE_TEAM_CHALLENGE, m_Data);
					}, new object[0]);
					return;
				}
				if (m_Data.ID != 39)
				{
					return;
				}
				UIManager.ShowUI(314, delegate(bool bSync, object[] vParam)
				{
					CEventManager.Instance.FireEvent<ECopySceneEnterType, Tab_ActivityBase>(EEventType.ActivityEvent_ClearAllLvl, ECopySceneEnterType.ECOPYSCENEENTERTYPE_TEAM_DEVIL, m_Data);
				}, new object[0]);
				return;
			case 8:
				UIManager.ShowUI(314, delegate(bool bSync, object[] vParam)
				{
					CEventManager.Instance.FireEvent<ECopySceneEnterType, Tab_ActivityBase>(EEventType.ActivityEvent_ClearAllLvl, ECopySceneEnterType.ECOPYSCENEENTERTYPE_COPYSCENE, m_Data);
				}, new object[0]);
				return;
			case 9:
				UIManager.ShowUI(314, delegate(bool bSync, object[] vParam)
				{
					CEventManager.Instance.FireEvent<ECopySceneEnterType, Tab_ActivityBase>(EEventType.ActivityEvent_ClearAllLvl, ECopySceneEnterType.ECOPYSCENEENTERTYPE_WORLDBOSS, m_Data);
				}, new object[0]);
				return;
			default:
				return;
			}
		}
	}

	/// <summary>
	/// A missing row returns false, and AfterSomeDayOpen -1 means no delay. Otherwise CurServerTime
	/// times 10000, the number of DateTime ticks per millisecond, must be strictly greater than the
	/// ticks of ServerOpenDate plus that many days. Example: with a delay of 3, the row opens just
	/// after the opening instant plus three days.
	/// </summary>
	public static bool CanJoinAfterSomeDayOpen(int nActivityId)
	{
		bool result = false;
		Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityId);
		if (activity != null)
		{
			if (activity.AfterSomeDayOpen != -1)
			{
				long ticks = ServerTimeHelper.CurServerTime * (long)10000;
				DateTime serverOpenDate = GameManager.gameManager.ServerCfg.ServerOpenDate;
				DateTime dateTime = serverOpenDate.AddDays((double)activity.AfterSomeDayOpen);
				long openTicks = dateTime.Ticks;
				if (ticks > openTicks)
				{
					result = true;
				}
			}
			else
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Collects the award rows that match the player's current treasure layer and the server's
	/// TreasurePlaceNumOfIndex. Each row's inclusive MinLevel to MaxLevel range must also contain
	/// the server's TreasurePlaceWorldLvl. The rows are sorted by ascending TargetPoint, and the
	/// list is empty when nothing matches.
	/// </summary>
	public static List<Tab_CangBaoHuiAward> GetCutLayerGift()
	{
		List<Tab_CangBaoHuiAward> awards = new List<Tab_CangBaoHuiAward>();
		int layerId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_TreasureOfLayerId);
		int treasurePlaceNumOfIndex = GameManager.gameManager.ServerCfg.TreasurePlaceNumOfIndex;
		int treasurePlaceWorldLvl = GameManager.gameManager.ServerCfg.TreasurePlaceWorldLvl;
		using (Dictionary<int, Tab_CangBaoHuiAward>.Enumerator enumerator = DataInstance<Tab_CangBaoHuiAward>.Instance.GetData().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, Tab_CangBaoHuiAward> entry = enumerator.Current;
				if (entry.Value.LayerId == layerId && entry.Value.AwardIndex == treasurePlaceNumOfIndex && entry.Value.MinLevel <= treasurePlaceWorldLvl && entry.Value.MaxLevel >= treasurePlaceWorldLvl)
				{
					awards.Add(entry.Value);
				}
			}
		}
		awards.Sort((Tab_CangBaoHuiAward left, Tab_CangBaoHuiAward right) => left.TargetPoint - right.TargetPoint);
		return awards;
	}

	/// <summary>
	/// True only when the stamp (value / 1000) equals the current daily stamp and the count (value
	/// % 1000) is non-zero. A record from an earlier day counts as not received.
	/// </summary>
	public static bool IsJoinRewareDone()
	{
		int record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ActivitySearchRewardReceiveTimes);
		int today = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (record / 1000 != today)
		{
			return false;
		}
		if (record % 1000 == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the current day's count, or 0 when the stored stamp belongs to another day.
	/// </summary>
	public static int GetMemoryChallengeFindCount()
	{
		int record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum);
		int today = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (record / 1000 != today)
		{
			return 0;
		}
		return record % 1000;
	}

	/// <summary>
	/// Round numbers other than 1 to 3 leave record at -1, which is treated as a stale stamp and
	/// yields 0.
	/// </summary>
	public static int GetRountFingerCout(int nRound)
	{
		int record = -1;
		int today = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		switch (nRound)
		{
		case 1:
			record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum_Round1);
			break;
		case 2:
			record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum_Round2);
			break;
		case 3:
			record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum_Round3);
			break;
		}
		if (record / 1000 != today)
		{
			return 0;
		}
		return record % 1000;
	}

	/// <summary>
	/// Returns the LimitFinger of the Tab_JiYiBase row keyed by the round number, or 0 when the row
	/// is missing.
	/// </summary>
	public static int GetRoundFingerLimit(int nRound)
	{
		Tab_JiYiBase jiYi = DataInstance<Tab_JiYiBase>.Instance.GetDataById(nRound);
		if (jiYi != null)
		{
			return jiYi.LimitFinger;
		}
		return 0;
	}

	/// <summary>
	/// Counts the rounds from 1 to 3 whose count today is non-zero, no greater than that round's
	/// limit, and whose keep-finger mission flag is set. Example: counts 4, 0 and 6 with limits 5,
	/// 5 and 5 and all flags set give 1.
	/// </summary>
	public static int GetDoneRounCout()
	{
		int doneRounds = 0;
		if (ActivityUtils.GetRountFingerCout(1) != 0 && ActivityUtils.GetRountFingerCout(1) <= ActivityUtils.GetRoundFingerLimit(1) && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFI_KeepFingerRound_1))
		{
			doneRounds++;
		}
		if (ActivityUtils.GetRountFingerCout(2) != 0 && ActivityUtils.GetRountFingerCout(2) <= ActivityUtils.GetRoundFingerLimit(2) && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFI_KeepFingerRound_2))
		{
			doneRounds++;
		}
		if (ActivityUtils.GetRountFingerCout(3) != 0 && ActivityUtils.GetRountFingerCout(3) <= ActivityUtils.GetRoundFingerLimit(3) && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFI_KeepFingerRound_3))
		{
			doneRounds++;
		}
		return doneRounds;
	}

	/// <summary>
	/// Uses the same stamp and count rule as IsJoinRewareDone, applied to the round-reward record.
	/// </summary>
	public static bool IsRoundRewardDone()
	{
		int record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_RewardRoundCountLevel);
		int today = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (record / 1000 != today)
		{
			return false;
		}
		if (record % 1000 == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// This record uses a factor of 100: stamp = value / 100 and round = value % 100. For example,
	/// 12307 gives stamp 123 and round 7.
	/// </summary>
	public static int GetMemoryChallengeRound()
	{
		int record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindRoundNum);
		int today = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (record / 100 != today)
		{
			return 0;
		}
		return record % 100;
	}

	/// <summary>
	/// Needs at least two free backpack slots. Otherwise it shows the string-dictionary tip and
	/// returns false, so callers only need to test the result.
	/// </summary>
	public static bool IsBagEnough()
	{
		bool hasSpace = GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() >= 2;
		if (!hasSpace)
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662032, new object[0]));
		}
		return hasSpace;
	}
}
