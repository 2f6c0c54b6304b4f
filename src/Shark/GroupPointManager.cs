/*
 * Tracks the collectable points of the running scene, creating client-only point objects from
 * scene and mission tables, and moves the player from choosing a point to finishing its
 * collection. A direct pick (PickUpGroupPoint) or a batch request (AutoSearchByCollectItemId) sets
 * m_CurrentGroupPoint and its id and builds an auto-search path. On arrival the code either shows
 * a collect icon that waits for a click, or starts the progress bar through ExecGroupPoint and
 * ShowCollectProgressBar. Progress callbacks then start and stop effects keyed by the current
 * point id and by m_SkillId, which the static ShowCollectProgressBar writes into the scene's
 * manager instance. A batch uses up m_cacheFindObjList one point per finished collection and
 * continues at the end of the frame, while mission code adds, activates, deactivates and destroys
 * points through the mission-keyed dictionaries.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Shark
{
	public class GroupPointManager
	{
		/// <summary>
		/// Point the player is heading to or collecting. It is set on a direct pick and on each
		/// batch step, and the finish and effect handlers read it.
		/// </summary>
		public Obj_GroupPoint m_CurrentGroupPoint;

		/// <summary>
		/// Kept beside m_CurrentGroupPoint so StartEffect, StopEffect and OnSingleFinish can look
		/// up the table row by id; those handlers test the object itself separately before using
		/// it.
		/// </summary>
		public int m_CurrentGroupPointId;

		/// <summary>
		/// Skill id last started by ShowCollectProgressBar. StopEffect uses it to find the start
		/// animation effect to stop.
		/// </summary>
		private int m_SkillId;

		/// <summary>
		/// Maps a group point table id to every object InitGroupPoint created for it, mission
		/// points included. Batch searches and mission activation look points up here.
		/// </summary>
		private Dictionary<int, List<Obj_GroupPoint>> m_GroupDict = new Dictionary<int, List<Obj_GroupPoint>>();

		/// <summary>
		/// Queue for batch collection. GenerateOrderObj fills it nearest-first, and each
		/// FindNextGroupPoint call takes and removes its head.
		/// </summary>
		private List<Obj_GroupPoint> m_cacheFindObjList = new List<Obj_GroupPoint>();

		/// <summary>
		/// Maps a mission id to the point AddRandomGroupPoint spawned for that mission, at most one
		/// per mission.
		/// </summary>
		private Dictionary<int, Obj_GroupPoint> m_RandomGroupDict = new Dictionary<int, Obj_GroupPoint>();

		/// <summary>
		/// Maps a mission id to the group point id registered by AddActiveMissionGroupPointDict;
		/// DeAvctiveMissionGroupPoint uses up the entry.
		/// </summary>
		private Dictionary<int, int> m_SceneGroupDict = new Dictionary<int, int>();

		/// <summary>
		/// Does nothing while the player has a skill in progress. Otherwise it marks the point as
		/// current and routes by the type in its table row. Plain collect types path with both
		/// flags true, mission types take their flags from the mission row, and flag and TuTeng
		/// points first ask the point whether it can be picked. A type not listed stops after the
		/// effect and the current-point update.
		/// </summary>
		public void PickUpGroupPoint(GameObject go)
		{
			if (Singleton<ObjManager>.Instance.MainPlayer.IsSkillProgressing)
			{
				return;
			}
			// The highlight effect plays before the component and row checks, so it shows even
			// when the pick goes no further.
			EffectManager.Instance.CreateEffect("Scene/7_public_points_02", go.transform.Find("EffectPoint").gameObject, 0, string.Empty, 2000, null);
			Obj_GroupPoint obj_GroupPoint = ComponetFactory.Inst.GetComponent<Obj_GroupPoint>(go, null);
			if (obj_GroupPoint != null)
			{
				this.m_CurrentGroupPoint = obj_GroupPoint;
				this.m_CurrentGroupPointId = obj_GroupPoint.GroupPointId;
				Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(obj_GroupPoint.GroupPointId);
				if (dataById != null)
				{
					// The path target keeps only the x and z of the point's position, in the
					// running scene.
					AutoSearchPoint endPoint = new AutoSearchPoint(GameManager.gameManager.RunningScene, go.transform.position.x, go.transform.position.z, -1);
					switch ((ELifeSkillType)dataById.Type)
					{
					case ELifeSkillType.ELST_GetItem:
					case ELifeSkillType.ELST_Drill:
					case ELifeSkillType.ELST_SearchWood:
					case ELifeSkillType.ELST_CollectItem:
						this.GotoPickupGroupPoint(endPoint, true, true, obj_GroupPoint);
						break;
					case ELifeSkillType.ELST_Collect:
					case ELifeSkillType.ELST_MissionItem:
						this.GotoPickUpMissionPoint(endPoint, obj_GroupPoint);
						break;
					case ELifeSkillType.ELST_GuildBattleFlag:
						this.GotoPickUpGuildBattleFlag(endPoint, obj_GroupPoint);
						break;
					case ELifeSkillType.ELST_TuTengPoint:
						this.GotoPickUpTuTeng(endPoint, obj_GroupPoint);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Maps a life-skill type to the skill to activate and to the id that skill targets.
		/// Collect targets the scene point row id, MissionItem targets the mission id, and every
		/// other listed type targets the server object id. An unlisted type returns without a
		/// progress bar. OnProgressStart is passed as the init callback, so the effects start
		/// together with the bar.
		/// </summary>
		private void ExecGroupPoint(ELifeSkillType eLifeSkillType, Obj_GroupPoint vObjGroupPoint, ProgressBarLogic.ProgressDelegate breakDelegate, ProgressBarLogic.ProgressDelegate finishDelegate)
		{
			int nTargetId;
			ELifeSkillId skillId;
			switch (eLifeSkillType)
			{
			case ELifeSkillType.ELST_GetItem:
				nTargetId = vObjGroupPoint.ServerID;
				skillId = ELifeSkillId.ELS_GetItem;
				break;
			case ELifeSkillType.ELST_Collect:
				nTargetId = vObjGroupPoint.SceneGroupPointId;
				skillId = ELifeSkillId.ELS_Collect;
				break;
			case ELifeSkillType.ELST_MissionItem:
				nTargetId = vObjGroupPoint.MissionId;
				skillId = ELifeSkillId.ELS_CollectMission;
				break;
			case ELifeSkillType.ELST_GuildBattleFlag:
				nTargetId = vObjGroupPoint.ServerID;
				skillId = ELifeSkillId.ELS_CollectGuildBattle;
				break;
			case ELifeSkillType.ELST_Drill:
				nTargetId = vObjGroupPoint.ServerID;
				skillId = ELifeSkillId.ELS_Drill;
				break;
			case ELifeSkillType.ELST_SearchWood:
				nTargetId = vObjGroupPoint.ServerID;
				skillId = ELifeSkillId.ELS_SearchWood;
				break;
			case ELifeSkillType.ELST_TuTengPoint:
				nTargetId = vObjGroupPoint.ServerID;
				skillId = ELifeSkillId.ELS_CollectSuperEquip;
				break;
			case ELifeSkillType.ELST_CollectItem:
				nTargetId = vObjGroupPoint.ServerID;
				skillId = ELifeSkillId.ELS_CollectItem;
				break;
			default:
				return;
			}
			GroupPointManager.ShowCollectProgressBar(skillId, nTargetId, breakDelegate, finishDelegate, new ProgressBarLogic.ProgressDelegate(this.OnProgressStart));
		}

		/// <summary>
		/// A mission id of -1 or a missing mission row means no path is built.
		/// </summary>
		private void GotoPickUpMissionPoint(AutoSearchPoint endPoint, Obj_GroupPoint vObjGroupPoint)
		{
			int missionId = vObjGroupPoint.MissionId;
			if (missionId != -1)
			{
				Tab_MissionBase dataById = DataInstance<Tab_MissionBase>.Instance.GetDataById(missionId);
				if (dataById != null)
				{
					this.GotoPickupGroupPoint(endPoint, dataById.IsUseMount, dataById.IsUseFlyPath, vObjGroupPoint);
				}
			}
		}

		private void GotoPickUpGuildBattleFlag(AutoSearchPoint endPoint, Obj_GroupPoint vObjGroupPoint)
		{
			if (!vObjGroupPoint.CanPickUpGuildBattleFlag())
			{
				return;
			}
			this.GotoPickupGroupPoint(endPoint, true, true, vObjGroupPoint);
		}

		private void GotoPickUpTuTeng(AutoSearchPoint endPoint, Obj_GroupPoint vObjGroupPoint)
		{
			if (!vObjGroupPoint.CanPickUpTuTeng())
			{
				return;
			}
			this.GotoPickupGroupPoint(endPoint, true, true, vObjGroupPoint);
		}

		/// <summary>
		/// Builds a path unless the player is in a team ship. If the row's IconPath is not "Nil",
		/// arrival shows the collect icon, and that route goes through ShowIconUI, which hands over
		/// OnFinish; finishing there therefore also continues any queued batch. Otherwise arrival
		/// starts collecting at once with OnSingleFinish, which does not advance the queue.
		/// </summary>
		private void GotoPickupGroupPoint(AutoSearchPoint endPoint, bool bIsUseFly, bool bIsUseMount, Obj_GroupPoint vGroupPoint)
		{
			if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeamShip())
			{
				return;
			}
			Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vGroupPoint.GroupPointId);
			if (dataById != null && vGroupPoint)
			{
				if (!"Nil".Equals(dataById.IconPath))
				{
					GameManager.gameManager.AutoSearch.BuildPath(endPoint, bIsUseMount, bIsUseFly, 2f, new AutoSearch.PathSearchDelegate(this.ShowCollectItemIcon), new object[]
					{
						vGroupPoint
					});
				}
				else
				{
					GameManager.gameManager.AutoSearch.BuildPath(endPoint, bIsUseMount, bIsUseFly, 2f, new AutoSearch.PathSearchDelegate(this.OnAutoSearchFinish_CollectItem_Single), new object[]
					{
						vGroupPoint,
						vGroupPoint.GroupPointId,
						new ProgressBarLogic.ProgressDelegate(this.OnBreak),
						new ProgressBarLogic.ProgressDelegate(this.OnSingleFinish)
					});
				}
			}
		}

		/// <summary>
		/// Starts a batch of count points of one group type: it orders the queue and heads to the
		/// first point. A count of 0 or less does nothing, and OnFinish walks the rest of the
		/// queue.
		/// </summary>
		public void AutoSearchByCollectItemId(bool isUseFlyPath, bool isUseMount, int nGroupPointId, int count)
		{
			if (count <= 0)
			{
				return;
			}
			this.GenerateOrderObj(nGroupPointId, count);
			this.FindNextGroupPoint(isUseFlyPath, isUseMount);
		}

		/// <summary>
		/// Called on path arrival and on a click on the collect icon. The args are the point, its
		/// group id and two delegates. Index 2 is read into finishDelegate and index 3 into
		/// breakDelegate, and ExecGroupPoint takes them in that order as its break and finish
		/// parameters. So the OnBreak placed at index 2 ends up as the break handler.
		/// </summary>
		private void OnAutoSearchFinish_CollectItem_Single(params object[] objects)
		{
			Obj_GroupPoint obj_GroupPoint = objects[0] as Obj_GroupPoint;
			ProgressBarLogic.ProgressDelegate breakDelegate = null;
			ProgressBarLogic.ProgressDelegate finishDelegate = null;
			int num = Convert.ToInt32(objects[1]);
			// The delegates are read only when both slots exist. With fewer args the bar gets null
			// callbacks.
			if (objects.Length > 3)
			{
				if (objects[2] != null)
				{
					finishDelegate = (objects[2] as ProgressBarLogic.ProgressDelegate);
				}
				if (objects[3] != null)
				{
					breakDelegate = (objects[3] as ProgressBarLogic.ProgressDelegate);
				}
			}
			if (obj_GroupPoint)
			{
				Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
				if (mainPlayer)
				{
					// Turns the player toward the point before the skill starts.
					mainPlayer.FaceTo(obj_GroupPoint.Position);
					Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(obj_GroupPoint.GroupPointId);
					if (obj_GroupPoint)
					{
						this.ExecGroupPoint((ELifeSkillType)dataById.Type, obj_GroupPoint, finishDelegate, breakDelegate);
					}
				}
			}
			else if (num != -1)
			{
				// Reached when the point object no longer exists but its group id is known. It
				// shows the row's DelDict tip unless that is -1, and refreshes the skill shortcut
				// button either way.
				Tab_GroupPoint dataById2 = DataInstance<Tab_GroupPoint>.Instance.GetDataById(num);
				if (dataById2 != null && dataById2.DelDict != -1)
				{
					MessageTipManager.ShowTips(dataById2.DelDict, new object[0]);
				}
				CEventManager.Instance.FireEvent(EEventType.UI_RefreshSkillShortBtn);
			}
		}

		/// <summary>
		/// Rebuilds the queue from every point of the group, sorted by 2D distance from the player,
		/// then resized to exactly nCount. Example: points at 5, 2 and 9 units with nCount 5 give
		/// [2, 5, 9, 9, 9], repeating the farthest; nCount 2 gives [2, 5]. An unknown id or an
		/// empty list leaves the queue empty, so the following FindNextGroupPoint does nothing.
		/// </summary>
		private void GenerateOrderObj(int nGroupPointId, int nCount)
		{
			this.m_cacheFindObjList = new List<Obj_GroupPoint>();
			if (!this.m_GroupDict.ContainsKey(nGroupPointId))
			{
				return;
			}
			List<Obj_GroupPoint> list = this.m_GroupDict[nGroupPointId];
			if (list.Count > 0)
			{
				this.m_cacheFindObjList.AddRange(list);
				Vector3 vPos = Singleton<ObjManager>.Instance.MainPlayer.Position;
				// The comparator truncates the distance difference to int, so two distances less
				// than one unit apart compare equal and have no set order between them.
				this.m_cacheFindObjList.Sort((Obj_GroupPoint g1, Obj_GroupPoint g2) => (int)(MyUtility.GetDistance2D(vPos, g1.rootTransform.position) - MyUtility.GetDistance2D(vPos, g2.rootTransform.position)));
				if (nCount > this.m_cacheFindObjList.Count)
				{
					for (int i = this.m_cacheFindObjList.Count; i < nCount; i++)
					{
						this.m_cacheFindObjList.Add(this.m_cacheFindObjList[this.m_cacheFindObjList.Count - 1]);
					}
				}
				else if (nCount < this.m_cacheFindObjList.Count)
				{
					this.m_cacheFindObjList.RemoveRange(nCount, this.m_cacheFindObjList.Count - nCount);
				}
			}
		}

		/// <summary>
		/// Takes the queue head, marks it current and sends the player there. Icon points within
		/// 3.5 units show the icon at once and farther ones path first. Non-icon points always path
		/// and collect with OnFinish, so the queue continues after them.
		/// </summary>
		private void FindNextGroupPoint(bool isUseMount, bool isUseFlyPath)
		{
			if (this.m_cacheFindObjList.Count > 0)
			{
				Obj_GroupPoint obj_GroupPoint = this.m_cacheFindObjList[0];
				if (obj_GroupPoint)
				{
					EffectManager.Instance.CreateEffect("Scene/7_public_points_02", obj_GroupPoint.rootTransform.Find("EffectPoint").gameObject, 0, string.Empty, 2000, null);
					this.m_CurrentGroupPoint = obj_GroupPoint;
					this.m_CurrentGroupPointId = obj_GroupPoint.GroupPointId;
					Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(obj_GroupPoint.GroupPointId);
					if (dataById != null)
					{
						bool flag = !"Nil".Equals(dataById.IconPath);
						AutoSearchPoint endPoint = new AutoSearchPoint(GameManager.gameManager.RunningScene, obj_GroupPoint.rootTransform.position.x, obj_GroupPoint.rootTransform.position.z, -1);
						if (flag)
						{
							if (MyUtility.GetDistance2D(Singleton<ObjManager>.Instance.MainPlayer.Position, endPoint.Position) > 3.5)
							{
								GameManager.gameManager.AutoSearch.BuildPath(endPoint, isUseMount, isUseFlyPath, 2f, new AutoSearch.PathSearchDelegate(this.ShowCollectItemIcon), new object[]
								{
									obj_GroupPoint
								});
							}
							else
							{
								this.ShowCollectItemIcon(new object[]
								{
									obj_GroupPoint
								});
							}
						}
						else
						{
							GameManager.gameManager.AutoSearch.BuildPath(endPoint, isUseMount, isUseFlyPath, 2f, new AutoSearch.PathSearchDelegate(this.OnAutoSearchFinish_CollectItem_Single), new object[]
							{
								obj_GroupPoint,
								obj_GroupPoint.GroupPointId,
								new ProgressBarLogic.ProgressDelegate(this.OnBreak),
								new ProgressBarLogic.ProgressDelegate(this.OnFinish)
							});
						}
					}
				}
				// Each call removes the head whether or not it was usable. A stale entry therefore
				// ends the chain, because no collection finishes to call OnFinish.
				this.m_cacheFindObjList.RemoveAt(0);
			}
		}

		/// <summary>
		/// Path callback for icon points. It passes false as the disable-by-click flag.
		/// </summary>
		private void ShowCollectItemIcon(params object[] objects)
		{
			Obj_GroupPoint obj_GroupPoint = objects[0] as Obj_GroupPoint;
			if (obj_GroupPoint)
			{
				this.ShowIconUI(obj_GroupPoint, false);
			}
		}

		/// <summary>
		/// The first arg must be a boxed int object id, or the unboxing cast throws. The method
		/// finds that point in the scene and runs the normal pick on its root object.
		/// </summary>
		public void ShowGoldServerBox(params object[] objects)
		{
			int vObjID = (int)objects[0];
			Obj_GroupPoint obj_GroupPoint = Singleton<ObjManager>.Instance.FindObjInScene(vObjID) as Obj_GroupPoint;
			if (obj_GroupPoint)
			{
				this.PickUpGroupPoint(obj_GroupPoint.rootObj);
			}
		}

		/// <summary>
		/// Shows the collect UI with the point's progress icon and a click callback that starts
		/// collection with OnBreak and OnFinish. A missing point only refreshes the skill shortcut
		/// button.
		/// </summary>
		private void ShowIconUI(Obj_GroupPoint vObjGroupPoint, bool m_bDisableByClick)
		{
			if (vObjGroupPoint)
			{
				object[] array = new object[]
				{
					vObjGroupPoint,
					vObjGroupPoint.GroupPointId,
					new ProgressBarLogic.ProgressDelegate(this.OnBreak),
					new ProgressBarLogic.ProgressDelegate(this.OnFinish)
				};
				Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vObjGroupPoint.GroupPointId);
				string iconPath = string.Empty;
				if (vObjGroupPoint.GroupPointId == 503 && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataID_LoveTelephoneCall) % 1000 <= 0)
				{
					MessageTipManager.ShowTips(3607, new object[0]);
					return;
				}
				// When the progress row is missing, the icon path stays empty and the UI is still
				// shown.
				Tab_ProgressBase dataById2 = DataInstance<Tab_ProgressBase>.Instance.GetDataById(dataById.ProgressBase);
				if (dataById2 != null)
				{
					iconPath = dataById2.Icon;
				}
				CEventManager.Instance.FireEvent<bool, string, GroupPointCollectLogic.CollectItemClickDelegate, object[]>(EEventType.UI_ShowCollectUI, m_bDisableByClick, iconPath, new GroupPointCollectLogic.CollectItemClickDelegate(this.OnAutoSearchFinish_CollectItem_Single), array);
			}
			else
			{
				CEventManager.Instance.FireEvent(EEventType.UI_RefreshSkillShortBtn);
			}
		}

		public void OnProgressStart()
		{
			this.StartEffect();
		}

		/// <summary>
		/// Break callback: stops effects and animation but does not advance the queue, so a broken
		/// collection ends the batch.
		/// </summary>
		public void OnBreak()
		{
			this.StopEffect();
		}

		/// <summary>
		/// Finish callback for batch steps. It runs the single-finish effects, then starts a
		/// coroutine that runs the next FindNextGroupPoint at the end of the frame.
		/// </summary>
		public void OnFinish()
		{
			this.OnSingleFinish();
			StartCoroutineManager.inst.StartCoroutine(this.FindOnNextFrame());
		}

		/// <summary>
		/// Continues with both path flags false, whatever flags the batch started with.
		/// </summary>
		private IEnumerator FindOnNextFrame()
		{
			yield return new WaitForEndOfFrame();
			if (this.m_cacheFindObjList.Count > 0)
			{
				this.FindNextGroupPoint(false, false);
			}
			yield break;
		}

		/// <summary>
		/// Stops the collection effects, then plays the row's finish animation, finish effect and
		/// speech bubble on the current point. Each is skipped when its id is -1, and all of them
		/// are skipped when the current point is gone.
		/// </summary>
		public void OnSingleFinish()
		{
			this.StopEffect();
			Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(this.m_CurrentGroupPointId);
			if (dataById != null && this.m_CurrentGroupPoint)
			{
				if (dataById.FinishAnimId != -1)
				{
					this.m_CurrentGroupPoint.Play(dataById.FinishAnimId);
				}
				if (dataById.FinishedEffectID != -1)
				{
					this.m_CurrentGroupPoint.PlayEffect(dataById.FinishedEffectID, null, null, null);
				}
				if (dataById.PStrId != -1)
				{
					this.m_CurrentGroupPoint.ShowPaoPao(dataById.PStrId, dataById.PLifeTime, dataById.PShowInChat);
				}
			}
		}

		/// <summary>
		/// Plays the player effect and the point's own effect named in the current point's row.
		/// Each is skipped on a -1 id, and the point effect also when the point is gone.
		/// </summary>
		private void StartEffect()
		{
			Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
			if (mainPlayer == null)
			{
				return;
			}
			Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(this.m_CurrentGroupPointId);
			if (dataById != null)
			{
				if (dataById.PlayerEffectId != -1)
				{
					mainPlayer.PlayEffect(dataById.PlayerEffectId, null, null, null);
				}
				if (this.m_CurrentGroupPoint && dataById.SelfEffectId != -1)
				{
					this.m_CurrentGroupPoint.PlayEffect(dataById.SelfEffectId, null, null, null);
				}
			}
		}

		/// <summary>
		/// Stops the skill's start animation effect, found through m_SkillId, and the effects
		/// StartEffect played. It returns the player to idle unless the player is in the skill or
		/// dead animation state.
		/// </summary>
		private void StopEffect()
		{
			Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
			if (mainPlayer == null)
			{
				return;
			}
			Tab_SkillEx dataById = DataInstance<Tab_SkillEx>.Instance.GetDataById(this.m_SkillId);
			if (dataById != null)
			{
				Tab_Animation dataById2 = DataInstance<Tab_Animation>.Instance.GetDataById(dataById.SatrtMotionId);
				if (dataById2 != null)
				{
					mainPlayer.AnimLogic.StopAnimEffect(dataById2);
				}
			}
			if (mainPlayer.CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMAL_SKILL && mainPlayer.CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMAL_DEAD)
			{
				mainPlayer.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_STATE_IDLE, -1, true);
			}
			Tab_GroupPoint dataById3 = DataInstance<Tab_GroupPoint>.Instance.GetDataById(this.m_CurrentGroupPointId);
			if (dataById3 != null)
			{
				if (dataById3.PlayerEffectId != -1)
				{
					mainPlayer.StopEffect(dataById3.PlayerEffectId, true);
				}
				if (this.m_CurrentGroupPoint && dataById3.SelfEffectId != -1)
				{
					this.m_CurrentGroupPoint.StopEffect(dataById3.SelfEffectId, true);
				}
			}
		}

		/// <summary>
		/// Activates the skill on the target, stores its id in the scene's manager instance for
		/// StopEffect, then asks the UI to show the progress bar with the three callbacks. Does
		/// nothing without a main player.
		/// </summary>
		public static void ShowCollectProgressBar(ELifeSkillId skillId, int targetId, ProgressBarLogic.ProgressDelegate breakDelegate = null, ProgressBarLogic.ProgressDelegate finishDelegate = null, ProgressBarLogic.ProgressDelegate initDelegate = null)
		{
			Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
			if (mainPlayer)
			{
				mainPlayer.ActiveSkill((int)skillId, targetId);
				GameManager.gameManager.SceneLogic.GroupPointsManager.m_SkillId = (int)skillId;
				CEventManager.Instance.FireEvent(EEventType.UI_ShowCollectProgress, initDelegate, breakDelegate, finishDelegate);
			}
		}

		/// <summary>
		/// Creates a point for each scene point row of the running scene, passing the row id so the
		/// position comes from that row, then adds mission points for active missions.
		/// </summary>
		public void InitSceneGroupPoints()
		{
			int runningScene = GameManager.gameManager.RunningScene;
			foreach (Tab_SceneGroupPoint current in DataInstance<Tab_SceneGroupPoint>.Instance.GetData().Values)
			{
				if (current != null && current.SceneID == runningScene)
				{
					this.InitGroupPoint(current.GroupPointID, current.Id, 0f, 0f, -1);
				}
			}
			this.AddRandomGroupPoint();
		}

		/// <summary>
		/// Destroys the component and root object of every tracked point and empties both point
		/// dictionaries. Mission points are also in m_GroupDict, so they are destroyed here too.
		/// m_SceneGroupDict and the current point fields stay unchanged.
		/// </summary>
		public void ClearSceneGroupPoint()
		{
			using (Dictionary<int, List<Obj_GroupPoint>>.Enumerator enumerator = this.m_GroupDict.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int i = 0;
					while (i < enumerator.Current.Value.Count)
					{
						Obj_GroupPoint obj_GroupPoint = enumerator.Current.Value[i];
						GameObject rootObj = obj_GroupPoint.rootObj;
						ComponetFactory.Inst.RemoveComponent(obj_GroupPoint);
						UnityEngine.Object.Destroy(rootObj);
						i++;
					}
				}
			}
			this.m_GroupDict.Clear();
			this.m_RandomGroupDict.Clear();
		}

		/// <summary>
		/// Spawns a client-only point for a table row and files it under the row id. Unknown ids
		/// and rows not marked IsOnlyClient return null and create nothing. With nSceneGroupPointId
		/// -1 the given x and z are used; otherwise position and facing come from the scene point
		/// row, and stay at their defaults if that row is missing.
		/// </summary>
		public Obj_GroupPoint InitGroupPoint(int nGroupPointId, int nSceneGroupPointId, float fPosX = 0f, float fPosZ = 0f, int nMissionId = -1)
		{
			Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(nGroupPointId);
			if (dataById == null)
			{
				return null;
			}
			if (dataById.IsOnlyClient)
			{
				Obj_Group_InitData obj_Group_InitData = new Obj_Group_InitData();
				obj_Group_InitData.IsClient = true;
				obj_Group_InitData.m_nGroupPointId = nGroupPointId;
				obj_Group_InitData.m_nSceneGroupId = nSceneGroupPointId;
				obj_Group_InitData.m_nMissionId = nMissionId;
				obj_Group_InitData.m_nServerId = -1;
				obj_Group_InitData.m_nModelId = dataById.CharModelID;
				if (nSceneGroupPointId == -1)
				{
					obj_Group_InitData.m_fPosX = fPosX;
					obj_Group_InitData.m_fPosZ = fPosZ;
				}
				else
				{
					Tab_SceneGroupPoint dataById2 = DataInstance<Tab_SceneGroupPoint>.Instance.GetDataById(nSceneGroupPointId);
					if (dataById2 != null)
					{
						obj_Group_InitData.m_fPosX = dataById2.PosX;
						obj_Group_InitData.m_fPosZ = dataById2.PosZ;
						obj_Group_InitData.m_fFaceDir = dataById2.FaceDirection;
					}
				}
				// Several objects can share one group id, so each is appended to a per-id list.
				Obj_GroupPoint obj_GroupPoint = Singleton<ObjManager>.Instance.CreateGroupPointObj(obj_Group_InitData);
				List<Obj_GroupPoint> list;
				if (this.m_GroupDict.ContainsKey(dataById.Id))
				{
					list = this.m_GroupDict[dataById.Id];
				}
				else
				{
					list = new List<Obj_GroupPoint>();
					this.m_GroupDict.Add(dataById.Id, list);
				}
				list.Add(obj_GroupPoint);
				return obj_GroupPoint;
			}
			return null;
		}

		/// <summary>
		/// Spawns the point for one mission only once; later calls for the same mission id do
		/// nothing. Only missions with logic type 3, or with type 14 and Param[11] equal to 109,
		/// qualify.
		/// </summary>
		public void AddRandomGroupPoint(MissionUnit vMissionUnit)
		{
			if (!this.m_RandomGroupDict.ContainsKey(vMissionUnit.MissionId))
			{
				Tab_MissionBase dataById = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMissionUnit.MissionId);
				if (dataById == null)
				{
					return;
				}
				if (dataById.LogicType != 3)
				{
					if (dataById.LogicType != 14 || vMissionUnit.Param[11] != 109)
					{
						return;
					}
				}
				int groupPointId = GameManager.gameManager.MissionManager.GetGroupPointId(vMissionUnit.MissionId);
				// Param[4] packs scene, x and z as decimal digits: 2045123 gives scene 2, x 45 and
				// z 123. A value of 0 or less adds nothing, and a scene other than the running one
				// is skipped.
				if (vMissionUnit.Param[4] > 0)
				{
					int num = vMissionUnit.Param[4] / 1000000;
					int nPosX = vMissionUnit.Param[4] % 1000000 / 1000;
					int nPosZ = vMissionUnit.Param[4] % 1000;
					if (num != GameManager.gameManager.RunningScene)
					{
						return;
					}
					Obj_GroupPoint obj_GroupPoint = this.InitGroupPoint(groupPointId, -1, (float)nPosX, (float)nPosZ, vMissionUnit.MissionId);
					// Only a created point is recorded, so after a null result a later call can
					// try again.
					if (obj_GroupPoint)
					{
						this.m_RandomGroupDict.Add(vMissionUnit.MissionId, obj_GroupPoint);
					}
				}
			}
		}

		/// <summary>
		/// Runs the single-mission overload for each mission whose State is 1.
		/// </summary>
		public void AddRandomGroupPoint()
		{
			foreach (MissionUnit current in GameManager.gameManager.MissionManager.Missions.MissionDict.Values)
			{
				if (current.State == 1)
				{
					this.AddRandomGroupPoint(current);
				}
			}
		}

		/// <summary>
		/// Removes the mission's point from both dictionaries and destroys it, but destroys it only
		/// while its group id is still in m_GroupDict. The list is walked backwards so a removal
		/// does not shift entries not yet visited. If the object is already gone, the mission entry
		/// stays in m_RandomGroupDict.
		/// </summary>
		public void DestoryRandomGroupPoint(int nMissionId)
		{
			if (this.m_RandomGroupDict.ContainsKey(nMissionId))
			{
				Obj_GroupPoint obj_GroupPoint = this.m_RandomGroupDict[nMissionId];
				if (obj_GroupPoint)
				{
					this.m_RandomGroupDict.Remove(nMissionId);
					if (this.m_GroupDict.ContainsKey(obj_GroupPoint.GroupPointId))
					{
						List<Obj_GroupPoint> list = this.m_GroupDict[obj_GroupPoint.GroupPointId];
						for (int i = list.Count - 1; i >= 0; i--)
						{
							if (list[i] == obj_GroupPoint)
							{
								list.RemoveAt(i);
							}
						}
						GameObject rootObj = obj_GroupPoint.rootObj;
						ComponetFactory.Inst.RemoveComponent(obj_GroupPoint);
						UnityEngine.Object.Destroy(rootObj);
					}
				}
			}
		}

		/// <summary>
		/// Tells every live point of the mission's group id to activate for that mission.
		/// </summary>
		public void ActiveMissionGroupPoint(int nMissionId)
		{
			int groupPointId = GameManager.gameManager.MissionManager.GetGroupPointId(nMissionId);
			if (this.m_GroupDict.ContainsKey(groupPointId))
			{
				List<Obj_GroupPoint> list = this.m_GroupDict[groupPointId];
				for (int i = 0; i < list.Count; i++)
				{
					Obj_GroupPoint obj_GroupPoint = list[i];
					if (obj_GroupPoint)
					{
						obj_GroupPoint.ActiveMissionGroupPoint(nMissionId);
					}
				}
			}
		}

		/// <summary>
		/// The first registration for a mission is kept and later ones are ignored.
		/// </summary>
		public void AddActiveMissionGroupPointDict(int nMissionId, int nGroupPointId)
		{
			if (!this.m_SceneGroupDict.ContainsKey(nMissionId))
			{
				this.m_SceneGroupDict.Add(nMissionId, nGroupPointId);
			}
		}

		/// <summary>
		/// Removes the mission's registration and deactivates every live point of its group id. A
		/// mission that was never registered leaves everything unchanged.
		/// </summary>
		public void DeAvctiveMissionGroupPoint(int nMissionId)
		{
			if (this.m_SceneGroupDict.ContainsKey(nMissionId))
			{
				int key = this.m_SceneGroupDict[nMissionId];
				this.m_SceneGroupDict.Remove(nMissionId);
				if (this.m_GroupDict.ContainsKey(key))
				{
					List<Obj_GroupPoint> list = this.m_GroupDict[key];
					for (int i = 0; i < list.Count; i++)
					{
						Obj_GroupPoint obj_GroupPoint = list[i];
						if (obj_GroupPoint)
						{
							obj_GroupPoint.DeActiveMissionGroupPoint();
						}
					}
				}
			}
		}
	}
}
