/*
 * Builds, at construction, a per-mission record of minimum level, loop flag and type from the
 * mission tables, and groups mission ids by that level so that missions the main player can accept
 * are found by scanning level buckets. Committed non-loop missions are later taken out of the
 * buckets, while their records stay. The query methods walk the sorted cached types and call
 * GetMissionCanAccept for each one, either filling one shared quota or giving every type its own.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;

namespace Shark
{
    /// <summary>
    /// 可见任务列表缓存，按等级分组任务Id，加快查询可接任务
    /// </summary>
    public class MissionCache
    {
        private const int MAX_CHECK_COUNT = 10;

        public struct MissionCacheLimit
        {
            public int level;
            public bool isLoop;
            public int missionType;
        }

        /// <summary>
        /// Entries are only ever added, in the constructor, so every id still in a level bucket
        /// resolves here.
        /// </summary>
        private Dictionary<int, MissionCacheLimit> m_IdDict = new Dictionary<int, MissionCacheLimit>();

        /// <summary>
        /// Mission ids keyed by the limit row's LowLevel; a bucket is dropped once its last id is
        /// removed.
        /// </summary>
        private Dictionary<int, List<int>> m_LevelDict = new Dictionary<int, List<int>>();

        /// <summary>
        /// Ascending, duplicate-free list of the types 0, 1 and 4 that occur; it decides which
        /// types the Sum and Every queries cover and in what order.
        /// </summary>
        private List<int> m_MissionTypeList = new List<int>();

        public MissionCache()
        {
            foreach (var pair in DataInstance<Tab_MissionDictionary>.Instance.GetData())
            {
                int missionId = pair.Key;
                Tab_MissionBase missionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(missionId);
                // Missions lacking a base row or a limit row are left out of both dictionaries, so
                // no query can return them.
                if (missionBase == null) continue;
                {
                    Tab_MissionLimit missionLimit = DataInstance<Tab_MissionLimit>.Instance.GetDataById(missionBase.LimitID);
                    if (missionLimit == null) continue;
                    MissionCacheLimit cl = new MissionCacheLimit();
                    cl.level = missionLimit.LowLevel;
                    cl.isLoop = missionLimit.IsLoop;
                    cl.missionType = missionBase.MissionType;

                    // 建立 missionId 映射 level 等级
                    m_IdDict.Add(missionId, cl);
                    // 建立等级排序的任务Id字典
                    if (missionBase.MissionType == 0 || missionBase.MissionType == 1 || missionBase.MissionType == 4)
                    {
                        // Missions of other types still enter both dictionaries and can be
                        // returned when GetMissionCanAccept is asked for that type directly.
                        if (!m_MissionTypeList.Contains(missionBase.MissionType))
                        {
                            m_MissionTypeList.Add(missionBase.MissionType);
                        }
                    }
                    m_MissionTypeList.Sort();

                    List<int> idList;
                    if (m_LevelDict.ContainsKey(cl.level))
                    {
                        idList = m_LevelDict[cl.level];
                        idList.Add(missionId);
                    }
                    else
                    {
                        idList = new List<int>();
                        idList.Add(missionId);
                        m_LevelDict.Add(cl.level, idList);
                    }
                }
            }
        }

		public void SyncServerMissionCommit(byte[] commits)
		{
			List<int> removeList = new List<int>();
			// Ids are gathered first and removed afterwards; loop missions are kept so they can
			// still be offered.
			foreach (var missionId in m_IdDict.Keys)
			{
				if(global::GameManager.gameManager.MissionManager.IsMissionHaveDone(missionId) && !m_IdDict[missionId].isLoop)
				{
					removeList.Add(missionId);
				}
			}
			foreach (var removeId in removeList)
			{
				RemoveCommitMission(removeId);
			}
		}

		public void RemoveCommitMission(int nMissionId)
        {
            if (m_IdDict.ContainsKey(nMissionId))
            {
                MissionCacheLimit cl = m_IdDict[nMissionId];
                // Loop missions are never taken out of their bucket, and unknown ids are ignored.
                if (!m_IdDict[nMissionId].isLoop && m_LevelDict.ContainsKey(cl.level))
                {
                    if (m_LevelDict[cl.level].Contains(nMissionId))
                    {
                        List<int> idList = m_LevelDict[cl.level];
                        idList.Remove(nMissionId);
                        if (idList.Count == 0)
                            m_LevelDict.Remove(cl.level);
                    }
                }
            }
        }

        /// <summary>
        /// Shares one quota across types in list order: with count 5, if type 0 yields 3, then type
        /// 1 is asked for 2, and reaching 5 ends the loop. With count -1 the first call is uncapped
        /// and the loop stops after the first type.
        /// </summary>
        public List<int> GetMissionCanAcceptSum(int count)
        {
            List<int> retList = new List<int>();
            int retCount = 0;
            foreach (var missionType in m_MissionTypeList)
            {
                retList.AddRange(GetMissionCanAccept(missionType, count - retCount));
                retCount = retList.Count;
                if (retCount >= count)
                    break;
            }
            return retList;
        }

        /// <summary>
        /// Each type gets the full quota, so with count 3 and three types up to 9 ids can come
        /// back.
        /// </summary>
        public List<int> GetMissionCanAcceptEvery(int count)
        {
            List<int> retList = new List<int>();
            foreach (var missionType in m_MissionTypeList)
            {
                retList.AddRange(GetMissionCanAccept(missionType, count));
            }
            return retList;
        }

        public List<int> GetMissionCanAccept(int missionType, int count = -1)
        {
            List<int> retList = new List<int>();

            // Returns an empty list while there is no main player.
            if (Singleton<ObjManager>.GetInstance().MainPlayer != null)
            {
                var mainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
                if (mainPlayer != null)
                {
                    int level = mainPlayer.BaseAttr.Level;
                    foreach (var pair in m_LevelDict)
                    {
                        // Buckets above the player's level are skipped, except for type 0, which
                        // scans every bucket.
                        if (pair.Key <= level || missionType == 0)
                        {
                            foreach (var missionId in pair.Value)
                            {
                                // An id is kept only when its cached type matches and the mission
                                // manager reports it unfiltered, acceptable and not already held.
                                if (m_IdDict[missionId].missionType == missionType && !MissionManager.IsMissionNeedFilter(missionId) &&
                                    global::GameManager.gameManager.MissionManager.CanAcceptMission(missionId) && !global::GameManager.gameManager.MissionManager.IsHaveMission(missionId))
                                {
                                    retList.Add(missionId);
                                    // Stops once the quota is met; -1 means no cap.
                                    if (count != -1 && retList.Count >= count)
                                        return retList;
                                }
                            }
                        }
                    }
                }
            }
            return retList;
        }
    }
}
