using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;
using ixlavo.hotfix;
public class ActivityUtils
{
	private enum EActivityJoinType
	{
		Type_Level,
		Type_Realm,
		Type_ChangeJob
	}

	/// <summary>
	/// Same world-server check as IsOpenOtherWorld, plus a minimum player level.
	/// </summary>
	public static bool IsOpenOtherWorldFunc()
	{
		if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 371)
		{
			return false;
		}
		// An empty host or the loopback address means no world server is configured.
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
	/// OpenType -1 shows the row everywhere, 0 only without a world server, 1 only with one; any
	/// other value never shows it. A limit of -1 disables that level bound.
	/// </summary>
	public static bool CanInsertActivity(Tab_ActivityBase vData)
	{
		bool flag = false;
		switch (vData.OpenType)
		{
		case -1:
			flag = true;
			break;
		case 0:
			if (!ActivityUtils.IsOpenOtherWorld())
			{
				flag = true;
			}
			break;
		case 1:
			if (ActivityUtils.IsOpenOtherWorld())
			{
				flag = true;
			}
			break;
		}
		if (vData.MinLvlLimit != -1 && GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.MinLvlLimit)
		{
			flag = false;
		}
		if (vData.MaxLvlLimit != -1 && GameManager.gameManager.PlayerDataPool.AttrData.Level > vData.MaxLvlLimit)
		{
			flag = false;
		}
		return flag;
	}

	/// <summary>
	/// Appends into the caller's list without clearing it, so repeated calls on the same list can
	/// accumulate entries.
	/// </summary>
	public static void CheckCanJoinList(List<Tab_ActivityBase> vDataList, ref List<Tab_ActivityBase> vCanJoinList)
	{
		for (int i = 0; i < vDataList.Count; i++)
		{
			Tab_ActivityBase tab_ActivityBase = vDataList[i];
			// CanInsertActivity applies the world-server and level gates first; ID 49 is excluded
			// from this list.
			if (ActivityUtils.CanInsertActivity(tab_ActivityBase) && tab_ActivityBase.ID != 49)
			{
				if (tab_ActivityBase.ID == 56)
				{
					// Activity 56 bypasses the time window and join limits and depends only on the
					// aggregate progress check.
					if (!ActivityUtils.IsFuLiDaTingActivityDone() && !vCanJoinList.Contains(tab_ActivityBase))
					{
						vCanJoinList.Add(tab_ActivityBase);
					}
				}
				else if (tab_ActivityBase.OpenTimeType != 6)
				{
					// This can add ID 40 a second time further down, because the branches below do
					// not check for duplicates.
					if (tab_ActivityBase.ID == 40 && GameManager.gameManager.UpAndRedPointManager.CheckCopySceneShop())
					{
						vCanJoinList.Add(tab_ActivityBase);
					}
					// Mission data packs two values: count in the low three digits, a day or week
					// stamp above them. Example: 4512003 gives count 3 and stamp 4512.
					int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) % 1000;
					int num2 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) / 1000;
					// If the stored stamp is not the current refresh period, the count is stale,
					// so -1 marks no progress. RefreshType 1 resets weekly, any other value daily.
					if (tab_ActivityBase.RefreshType == 1)
					{
						int num3 = TimeCheckHelp.CheckRefreshTime(num2, ERefreshType.ERefreshType_Week);
						if (num2 != num3)
						{
							num = -1;
						}
					}
					else
					{
						int num4 = TimeCheckHelp.CheckRefreshTime(num2, ERefreshType.ERefreshType_Day);
						if (num2 != num4)
						{
							num = -1;
						}
					}
					// One entry per time slot whose open and end are both set; a slot with either
					// value at -1 is skipped entirely.
					List<bool> list = new List<bool>();
					for (int j = 0; j < tab_ActivityBase.OpenTimeList.Count; j++)
					{
						if (tab_ActivityBase.OpenTimeList[j] != -1 && tab_ActivityBase.EndTimeList[j] != -1)
						{
							if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.OpenTimeList[j]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.EndTimeList[j]))
							{
								list.Add(true);
							}
							else
							{
								list.Add(false);
							}
						}
					}
					// True if any listed slot is open now. With no usable slots the activity
					// counts as closed.
					bool flag = false;
					for (int k = 0; k < list.Count; k++)
					{
						if (list[k])
						{
							flag = true;
							break;
						}
						flag = false;
					}
					// An unknown JoinLimitType leaves flag2 false, so the activity is never added.
					bool flag2 = false;
					switch (tab_ActivityBase.JoinLimitType)
					{
					case 0:
						flag2 = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tab_ActivityBase.JoinLimit);
						break;
					case 1:
						flag2 = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tab_ActivityBase.JoinLimit);
						break;
					case 2:
						// Only the last decimal digit of ChangeJobId is compared, e.g. 1023
						// compares 3 against JoinLimit.
						flag2 = (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= tab_ActivityBase.JoinLimit);
						break;
					}
					if (flag && flag2)
					{
						// Point-capped activities stay joinable while count times points per round
						// is below the cap. Example: 2 rounds at 10 points under a cap of 50 still
						// qualifies.
						if (tab_ActivityBase.TotalPoint != 0 && num * tab_ActivityBase.ActivityPoint < tab_ActivityBase.TotalPoint)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
						else if (num < tab_ActivityBase.Rounds)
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
	/// Same rules as CheckCanJoinList, plus a server-open-day gate, a nonempty welfare list for 56,
	/// and InitLogic 7 rows that stay listed after their rounds are used up. ID 49 is not excluded
	/// here.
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
					if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList.Count > 0 && !ActivityUtils.IsFuLiDaTingActivityDone() && !vCanJoinList.Contains(tab_ActivityBase))
					{
						vCanJoinList.Add(tab_ActivityBase);
					}
				}
				else if (ActivityUtils.CanJoinAfterSomeDayOpen(tab_ActivityBase.ID) && tab_ActivityBase.OpenTimeType != 6)
				{
					int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) % 1000;
					int num2 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tab_ActivityBase.AddActivityId) / 1000;
					if (tab_ActivityBase.RefreshType == 1)
					{
						int num3 = TimeCheckHelp.CheckRefreshTime(num2, ERefreshType.ERefreshType_Week);
						if (num2 != num3)
						{
							num = -1;
						}
					}
					else
					{
						int num4 = TimeCheckHelp.CheckRefreshTime(num2, ERefreshType.ERefreshType_Day);
						if (num2 != num4)
						{
							num = -1;
						}
					}
					List<bool> list = new List<bool>();
					for (int j = 0; j < tab_ActivityBase.OpenTimeList.Count; j++)
					{
						if (tab_ActivityBase.OpenTimeList[j] != -1 && tab_ActivityBase.EndTimeList[j] != -1)
						{
							if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.OpenTimeList[j]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)tab_ActivityBase.OpenTimeType, tab_ActivityBase.EndTimeList[j]))
							{
								list.Add(true);
							}
							else
							{
								list.Add(false);
							}
						}
					}
					bool flag = false;
					for (int k = 0; k < list.Count; k++)
					{
						if (list[k])
						{
							flag = true;
							break;
						}
						flag = false;
					}
					bool flag2 = false;
					switch (tab_ActivityBase.JoinLimitType)
					{
					case 0:
						flag2 = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tab_ActivityBase.JoinLimit);
						break;
					case 1:
						flag2 = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= tab_ActivityBase.JoinLimit);
						break;
					case 2:
						flag2 = (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= tab_ActivityBase.JoinLimit);
						break;
					}
					if (flag && flag2)
					{
						if (tab_ActivityBase.TotalPoint != 0 && num * tab_ActivityBase.ActivityPoint < tab_ActivityBase.TotalPoint)
						{
							vCanJoinList.Add(tab_ActivityBase);
						}
						else if (num < tab_ActivityBase.Rounds)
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
	/// Returns false whenever function bit 183 is off, so the activity is treated as not done.
	/// </summary>
	public static bool IsFuLiDaTingActivityDone()
	{
		if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 183))
		{
			bool flag = false;
			int num = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
			int num2 = 0;
			int num3 = 0;
			List<Tab_FuLiDaTing> fuLiDataList = GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList;
			for (int i = 0; i < fuLiDataList.Count; i++)
			{
				Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(fuLiDataList[i].ActivityId);
				if (dataById != null)
				{
					num2 += dataById.TotalPoint;
					// Once any row's stamp is not today, flag stays true and no later rows add
					// progress, although their TotalPoint is still summed.
					int num4 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.AddActivityId) / 1000;
					if (num4 != num)
					{
						flag = true;
					}
					// Unlike the other readers here, this takes the count modulo 100 rather than
					// 1000.
					int num5 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.AddActivityId) % 100;
					if (!flag)
					{
						num3 += num5 * dataById.ActivityPoint;
					}
				}
			}
			// An empty list gives 0 >= 0, which counts as done.
			return num3 >= num2;
		}
		return false;
	}

	public static bool IsLadderActivityTime()
	{
		// Weekly windows are encoded as integers passed straight to TimeCheckHelp; the three pairs
		// give three separate weekly windows.
		return (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, 12100) && TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, 12200)) || (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, 32100) && TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, 32200)) || (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, 52100) && TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, 52200));
	}

	public static bool IsChiJiActivityTime()
	{
		Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(63);
		if (dataById == null)
		{
			return false;
		}
		for (int i = 0; i < dataById.OpenTimeList.Count; i++)
		{
			int num = dataById.OpenTimeList[i];
			int num2 = dataById.EndTimeList[i];
			// Negative slot values are skipped here, while the other checks skip only -1.
			if (num >= 0 && num2 >= 0 && TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)dataById.OpenTimeType, num) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)dataById.OpenTimeType, num2))
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsActivityTime(int nActivityID)
	{
		Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityID);
		if (dataById != null)
		{
			List<bool> list = new List<bool>();
			for (int i = 0; i < dataById.OpenTimeList.Count; i++)
			{
				if (dataById.OpenTimeList[i] != -1 && dataById.EndTimeList[i] != -1)
				{
					if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)dataById.OpenTimeType, dataById.OpenTimeList[i]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)dataById.OpenTimeType, dataById.EndTimeList[i]))
					{
						list.Add(true);
					}
					else
					{
						list.Add(false);
					}
				}
			}
			bool result = false;
			for (int j = 0; j < list.Count; j++)
			{
				if (list[j])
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
	/// Single-activity form of the list rules, including the server-open-day gate and the InitLogic
	/// 7 exception. Unknown ids return false.
	/// </summary>
	public static bool IsCanJoinActivity(int nActivityId)
	{
		Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityId);
		if (dataById == null)
		{
			return false;
		}
		if (!ActivityUtils.CanJoinAfterSomeDayOpen(nActivityId))
		{
			return false;
		}
		// OpenTimeType 6 is never joinable through this path.
		if (dataById.OpenTimeType == 6)
		{
			return false;
		}
		int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.AddActivityId) % 1000;
		int num2 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.AddActivityId) / 1000;
		if (dataById.RefreshType == 1)
		{
			int num3 = TimeCheckHelp.CheckRefreshTime(num2, ERefreshType.ERefreshType_Week);
			if (num2 != num3)
			{
				num = -1;
			}
		}
		else
		{
			int num4 = TimeCheckHelp.CheckRefreshTime(num2, ERefreshType.ERefreshType_Day);
			if (num2 != num4)
			{
				num = -1;
			}
		}
		List<bool> list = new List<bool>();
		for (int i = 0; i < dataById.OpenTimeList.Count; i++)
		{
			if (dataById.OpenTimeList[i] != -1 && dataById.EndTimeList[i] != -1)
			{
				if (TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)dataById.OpenTimeType, dataById.OpenTimeList[i]) && TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)dataById.OpenTimeType, dataById.EndTimeList[i]))
				{
					list.Add(true);
				}
				else
				{
					list.Add(false);
				}
			}
		}
		bool flag = false;
		for (int j = 0; j < list.Count; j++)
		{
			if (list[j])
			{
				flag = true;
				break;
			}
			flag = false;
		}
		bool flag2 = false;
		switch (dataById.JoinLimitType)
		{
		case 0:
			flag2 = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= dataById.JoinLimit);
			break;
		case 1:
			flag2 = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= dataById.JoinLimit);
			break;
		case 2:
			flag2 = (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= dataById.JoinLimit);
			break;
		}
		if (flag && flag2)
		{
			if (dataById.TotalPoint != 0 && num * dataById.ActivityPoint < dataById.TotalPoint)
			{
				return true;
			}
			if (num < dataById.Rounds)
			{
				return true;
			}
			if (((dataById.TotalPoint == 0 && dataById.Rounds == 0) || dataById.Rounds == 0) || dataById.InitLogic == 7)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Dispatches on SearchType: 0 opens a UI, 1 walks to an NPC, 2 accepts a mission, 3 opens a UI
	/// or requests PVP rank data, 4 is guild-only, 5 and 6 accept or path to the round mission.
	/// Other values only play the click sound.
	/// </summary>
	public static void ActivityOnClick(Tab_ActivityBase m_Data)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
		// Rows not flagged for the other world do nothing while the player is in it.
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
								// Guild checks differ: type 4 rejects ids below 1, type 6 only
								// negative ids.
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
							UIManager.CloseUI(142, true, false, null, new object[0]);
							// With MissionID -1 the UI is closed and nothing else happens.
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
					Shark.MissionUnit roundMission2 = GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID);
					if (roundMission2 == null)
					{
						GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
						return;
					}
					GameManager.gameManager.MissionManager.OnMissionPathSearch(roundMission2, false, false);
					return;
				}
			}
			else
			{
				UIManager.CloseUI(142, true, false, null, new object[0]);
				AutoSearchPoint autoSearchPoint = new AutoSearchPoint(m_Data.TargetNpcSceneID, m_Data.TargetNpcPosX, m_Data.TargetNpcPosZ, -1);
				autoSearchPoint.ChangeSenceType = 2;
				// Scene 100 uses a different scene-change mode for the path.
				if (m_Data.TargetNpcSceneID == 100)
				{
					autoSearchPoint.ChangeSenceType = 3;
				}
				// The NPC data id is passed through to OnSelectNPC so the target is selected on
				// arrival.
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
				// Blocks opening once the next question would be the tenth or later.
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
	/// vParams[0] must be the boxed int NPC data id supplied by BuildPath above.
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

	public static void CopySceneOnClick(Tab_ActivityBase m_Data)
	{
		if (!m_Data.IsSupportOtherWorld && Utils.IsInOtherWorld(true, 0))
		{
			return;
		}
		// Rows without a matching copy-scene limit entry do nothing.
		if (DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(m_Data.CopySceneID) != null)
		{
			switch (m_Data.InitLogic)
			{
			case 6:
			case 7:
				// For InitLogic 6 and 7, only IDs 37 and 39 open the entry UI.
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
	/// Server time is taken as milliseconds and converted to ticks at 10,000 per millisecond.
	/// Joinable only strictly after open date plus AfterSomeDayOpen days; -1 means no delay.
	/// Unknown ids return false.
	/// </summary>
	public static bool CanJoinAfterSomeDayOpen(int nActivityId)
	{
		bool result = false;
		Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(nActivityId);
		if (dataById != null)
		{
			if (dataById.AfterSomeDayOpen != -1)
			{
				long ticks = ServerTimeHelper.CurServerTime * (long)10000;
				DateTime serverOpenDate = GameManager.gameManager.ServerCfg.ServerOpenDate;
				DateTime dateTime = serverOpenDate.AddDays((double)dataById.AfterSomeDayOpen);
				long ticks2 = dateTime.Ticks;
				if (ticks > ticks2)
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

	public static List<Tab_CangBaoHuiAward> GetCutLayerGift()
	{
		List<Tab_CangBaoHuiAward> list = new List<Tab_CangBaoHuiAward>();
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_TreasureOfLayerId);
		int treasurePlaceNumOfIndex = GameManager.gameManager.ServerCfg.TreasurePlaceNumOfIndex;
		int treasurePlaceWorldLvl = GameManager.gameManager.ServerCfg.TreasurePlaceWorldLvl;
		using (Dictionary<int, Tab_CangBaoHuiAward>.Enumerator enumerator = DataInstance<Tab_CangBaoHuiAward>.Instance.GetData().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, Tab_CangBaoHuiAward> current = enumerator.Current;
				if (current.Value.LayerId == missionDataById && current.Value.AwardIndex == treasurePlaceNumOfIndex && current.Value.MinLevel <= treasurePlaceWorldLvl && current.Value.MaxLevel >= treasurePlaceWorldLvl)
				{
					list.Add(current.Value);
				}
			}
		}
		// Ordered by ascending TargetPoint. Subtraction is used as the comparer, so the values are
		// assumed small.
		list.Sort((Tab_CangBaoHuiAward left, Tab_CangBaoHuiAward right) => left.TargetPoint - right.TargetPoint);
		return list;
	}

	/// <summary>
	/// True only when today's stamped counter is nonzero.
	/// </summary>
	public static bool IsJoinRewareDone()
	{
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ActivitySearchRewardReceiveTimes);
		int num = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (missionDataById / 1000 != num)
		{
			return false;
		}
		if (missionDataById % 1000 == 0)
		{
			return false;
		}
		return true;
	}

	public static int GetMemoryChallengeFindCount()
	{
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum);
		int num = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (missionDataById / 1000 != num)
		{
			return 0;
		}
		return missionDataById % 1000;
	}

	/// <summary>
	/// Round numbers other than 1 to 3 leave num at -1, which is treated as a stale stamp and
	/// yields 0.
	/// </summary>
	public static int GetRountFingerCout(int nRound)
	{
		int num = -1;
		int num2 = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		switch (nRound)
		{
		case 1:
			num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum_Round1);
			break;
		case 2:
			num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum_Round2);
			break;
		case 3:
			num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindFingerNum_Round3);
			break;
		}
		if (num / 1000 != num2)
		{
			return 0;
		}
		return num % 1000;
	}

	public static int GetRoundFingerLimit(int nRound)
	{
		Tab_JiYiBase dataById = DataInstance<Tab_JiYiBase>.Instance.GetDataById(nRound);
		if (dataById != null)
		{
			return dataById.LimitFinger;
		}
		return 0;
	}

	/// <summary>
	/// A round counts when it has a nonzero count within its limit and the matching keep flag is
	/// set.
	/// </summary>
	public static int GetDoneRounCout()
	{
		int num = 0;
		if (ActivityUtils.GetRountFingerCout(1) != 0 && ActivityUtils.GetRountFingerCout(1) <= ActivityUtils.GetRoundFingerLimit(1) && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFI_KeepFingerRound_1))
		{
			num++;
		}
		if (ActivityUtils.GetRountFingerCout(2) != 0 && ActivityUtils.GetRountFingerCout(2) <= ActivityUtils.GetRoundFingerLimit(2) && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFI_KeepFingerRound_2))
		{
			num++;
		}
		if (ActivityUtils.GetRountFingerCout(3) != 0 && ActivityUtils.GetRountFingerCout(3) <= ActivityUtils.GetRoundFingerLimit(3) && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMFI_KeepFingerRound_3))
		{
			num++;
		}
		return num;
	}

	public static bool IsRoundRewardDone()
	{
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_RewardRoundCountLevel);
		int num = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		if (missionDataById / 1000 != num)
		{
			return false;
		}
		if (missionDataById % 1000 == 0)
		{
			return false;
		}
		return true;
	}

	public static int GetMemoryChallengeRound()
	{
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MemoryChallengeFindRoundNum);
		int num = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshType_Day);
		// This counter uses a two-digit count field, so the stamp is divided by 100.
		if (missionDataById / 100 != num)
		{
			return 0;
		}
		return missionDataById % 100;
	}

	public static bool IsBagEnough()
	{
		// At least two free bag slots are required; otherwise a tip is shown.
		bool flag = GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() >= 2;
		if (!flag)
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662032, new object[0]));
		}
		return flag;
	}
}
