/*
 * Holds one player's missions: MissionUnit objects keyed by mission id, plus byte arrays for
 * numbered data slots, flag bits, per-mission commit bits and achievement flags. The message
 * constructor fills all of these from an SMDMission, while the default constructor leaves the byte
 * arrays null, so data reads then return -1. The param and state methods ignore unknown ids and
 * mark the unit dirty when they write. Data slots are packed big-endian into the data array, and
 * flag and commit bits go through BitOperator, each behind a range check on the id.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;

namespace Shark
{
    /// <summary>
    ///     任务容器
    /// </summary>
    public partial class MissionContainer
    {
        #region

        /// <summary>
        ///     构造函数
        /// </summary>
        public MissionContainer()
        {
            // MissionDict also creates the dictionary lazily, so both paths end with an empty,
            // non-null map.
            if (null == m_MissionDict)
            {
                m_MissionDict = new Dictionary<int, MissionUnit>();
            }
        }

        /// <summary>
        ///     构造函数
        /// </summary>
        public MissionContainer(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMission smdMission)
        {
            if (null == m_MissionDict)
            {
                m_MissionDict = new Dictionary<int, MissionUnit>();
            }

            // The byte arrays are taken from the message as given, and the units are built last
            // from its unit list.
            m_MissionCommitFlag = smdMission.MissionCommitFlag;
            m_MissionData = smdMission.MissionData;
            m_MissionFlag = smdMission.MissionFlag;
            m_AchievementFlag = smdMission.AchievementFlag;
            InitMissionDict(smdMission.MissionUnits);
        }

        private void InitMissionDict(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit> missionUnits)
        {
            foreach (var smdMissionUnit in missionUnits)
            {
                // An id of -1 is skipped; if an id repeats, the later unit overwrites the earlier
                // one.
                if (-1 == smdMissionUnit.MissionId)
                {
                    continue;
                }

                m_MissionDict[smdMissionUnit.MissionId] = new MissionUnit(smdMissionUnit);
            }
        }

        /// <summary>
        /// 清空任务选中标记
        /// </summary>
        public void ClearSelect()
        {
            // Entries holding null are skipped rather than failing.
            foreach (var paor in MissionDict)
            {
                MissionUnit missionUnit = paor.Value;
                if (missionUnit == null)
                {
                    continue;
                }

                missionUnit.Select = false;
            }
        }
        #endregion

        #region 任务容器操作

        /// <summary>
        ///     添加任务
        /// </summary>
        public void AddMissionUnit(int missionId)
        {
            // Replaces any existing unit for that id with a fresh one, dropping its earlier params
            // and state.
            m_MissionDict[missionId] = new MissionUnit(missionId);
        }

        /// <summary>
        /// Adds or replaces the unit built from the message, then marks that new unit dirty.
        /// </summary>
        public void AddMissionUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit vMissionUnit)
        {
            if (!m_MissionDict.ContainsKey(vMissionUnit.MissionId))
            {
                m_MissionDict.Add(vMissionUnit.MissionId, new MissionUnit(vMissionUnit));
            }
            else
            {
                this.m_MissionDict[vMissionUnit.MissionId] = new MissionUnit(vMissionUnit);
            }

            if (null != MissionDict)
            {
                if (MissionDict.ContainsKey(vMissionUnit.MissionId))
                {
                    MissionDict[vMissionUnit.MissionId].SetDirty();
                }
            }
        }

        /// <summary>
        ///     删除任务
        /// </summary>
        public void DelMissionUnit(int missionId)
        {
            // Removing an absent id does nothing.
            m_MissionDict.Remove(missionId);
        }

        /// <summary>
        ///     设置任务参数
        /// </summary>
        public void SetMissionParam(int nMissionId, int nParamIndex, int nParamValue)
        {
            // Unknown ids, null units and indexes outside the param list are silently ignored;
            // otherwise the unit is marked dirty and the slot is overwritten.
            if (!m_MissionDict.ContainsKey(nMissionId))
            {
                return;
            }

            MissionUnit smdMissionUnit = m_MissionDict[nMissionId];
            if (null == smdMissionUnit || nParamIndex < 0 || nParamIndex >= smdMissionUnit.Param.Count)
            {
                return;
            }

            smdMissionUnit.SetDirty();
            smdMissionUnit.Param[nParamIndex] = nParamValue;
        }

        /// <summary>
        ///     获取任务参数
        /// </summary>
        public int GetMissionParam(int nMissionId, int nParamIdx)
        {
            // Every failure case returns 0, so a result of 0 cannot tell a missing mission from a
            // stored zero.
            if (!m_MissionDict.ContainsKey(nMissionId))
            {
                return 0;
            }

            MissionUnit smdMissionUnit = m_MissionDict[nMissionId];
            if (null == smdMissionUnit || null == smdMissionUnit.Param || nParamIdx < 0 ||
                nParamIdx >= smdMissionUnit.Param.Count)
            {
                return 0;
            }

            return smdMissionUnit.Param[nParamIdx];
        }

        /// <summary>
        ///     设置任务状态
        /// </summary>
        public void SetMissionState(int missionId, int state)
        {
            if (!m_MissionDict.ContainsKey(missionId))
            {
                return;
            }

            MissionUnit smdMissionUnit = m_MissionDict[missionId];
            if (null != smdMissionUnit)
            {
                smdMissionUnit.State = state;
                smdMissionUnit.SetDirty();
            }
        }

        /// <summary>
        ///     获取任务状态
        /// </summary>
        public EMission_State GetMissionState(int missionId)
        {
            MissionUnit vMissionUnit = null;
            m_MissionDict.TryGetValue(missionId, out vMissionUnit);
            if (vMissionUnit != null)
            {
                // The stored int is cast straight to the enum; missing ids and null units read as
                // EMS_Empty.
                return (EMission_State)vMissionUnit.State;
            }
            return EMission_State.EMS_Empty;
        }

        #endregion

        #region 任务数据区域

        /// <summary>
        ///     根据类型获取数据段数据
        /// </summary>
        public int GetMissionDataById(EMissionDataId eMDId)
        {
            // Each data id owns four bytes starting at id * 4, read big-endian: for id 2 the bytes
            // at 8 to 11, say 00 00 01 2C, give 256 + 44 = 300. A null array, or an id outside the
            // open range between EMDID_INVALID and EMDID_MAXNUM, returns -1, which is also what
            // the bytes FF FF FF FF decode to.
            int iData = -1;
            if (m_MissionData != null && eMDId > EMissionDataId.EMDID_INVALID && eMDId < EMissionDataId.EMDID_MAXNUM)
            {
                iData = 0;
                iData += m_MissionData[(int)eMDId * 4] << 24;
                iData += m_MissionData[(int)eMDId * 4 + 1] << 16;
                iData += m_MissionData[(int)eMDId * 4 + 2] << 8;
                iData += m_MissionData[(int)eMDId * 4 + 3];
            }

            return iData;
        }

        /// <summary>
        ///     根据类型设置数据段数据
        /// </summary>
        public void SetMissionDataById(EMissionDataId eMDId, int nData)
        {
            if (m_MissionData != null && eMDId > EMissionDataId.EMDID_INVALID && eMDId < EMissionDataId.EMDID_MAXNUM)
            {
                // Writes the same big-endian layout that GetMissionDataById reads, highest byte
                // first; an out-of-range id or a null array leaves everything unchanged.
                m_MissionData[(int)eMDId * 4] = (byte)((nData >> 24) & 0xFF);
                m_MissionData[(int)eMDId * 4 + 1] = (byte)((nData >> 16) & 0xFF);
                m_MissionData[(int)eMDId * 4 + 2] = (byte)((nData >> 8) & 0xFF);
                m_MissionData[(int)eMDId * 4 + 3] = (byte)(nData & 0xFF);
            }
        }

        /// <summary>
        ///     根据类型获取标记位
        /// </summary>
        public bool GetMissionFlagById(EMissionFlagId eMFId)
        {
            bool bFlag = false;
            // Ids outside the enum's valid range read as false, and setting them is ignored.
            if (eMFId > EMissionFlagId.EMFID_IVALID && eMFId < EMissionFlagId.EMFID_MAXNUM)
            {
                bFlag = BitOperator.GetBitFlag(m_MissionFlag, (int)eMFId);
            }

            return bFlag;
        }

        /// <summary>
        ///     根据类型设置标记位
        /// </summary>
        public void SetMissionFlagById(EMissionFlagId eMFId, bool bFlag)
        {
            if (eMFId > EMissionFlagId.EMFID_IVALID && eMFId < EMissionFlagId.EMFID_MAXNUM)
            {
                BitOperator.SetBitFlag(m_MissionFlag, (int)eMFId, bFlag);
            }
        }

        /// <summary>
        /// Hands out the commit array itself, so callers read and change the same bytes that the
        /// commit methods use.
        /// </summary>
        public byte[] MissionCommitFlag
        {
            get
            {
                return m_MissionCommitFlag;
            }
            set
            {
                m_MissionCommitFlag = value;
            }
        }

        /// <summary>
        /// 任务是否已经完成提交了
        /// </summary>
        /// <param name="nMissionId">任务Id</param>
        public bool IsMissionCommit(int nMissionId)
        {
            bool bFlag = false;
            // The mission id is the bit index, valid from 0 up to but not including
            // EM_MAX_MISSION_COMMITED_FLAG_COUNT; ids outside that range read as not committed.
            int nBitId = nMissionId;
            if (nBitId > -1 && nBitId < (int)EMission.EM_MAX_MISSION_COMMITED_FLAG_COUNT)
            {
                bFlag = BitOperator.GetBitFlag(m_MissionCommitFlag, nBitId);
            }
            return bFlag;
        }

        /// <summary>
        ///     设置任务已经提交状态
        /// </summary>
        /// <param name="nMissionId">任务ID</param>
        /// <param name="commited">是否提交</param>
        /// <returns>成功失败</returns>
        public bool SetMissionCommit(int nMissionId, bool commited)
        {
            bool nret = false;
            int nBitId = nMissionId;
            // Out-of-range ids return false without touching the array; otherwise the result is
            // whatever BitOperator.SetBitFlag reports.
            if (nBitId > -1 && nBitId < (int)EMission.EM_MAX_MISSION_COMMITED_FLAG_COUNT)
            {
                nret = BitOperator.SetBitFlag(m_MissionCommitFlag, nBitId, commited);
            }

            return nret;
        }

        /// <summary>
        /// 任务是否满了
        /// </summary>
        public bool IsMissionFull()
        {
            // Counts every dictionary entry, including any holding null, against
            // EM_MAX_MISSION_COUNT.
            return MissionDict.Count >= (int)EMission.EM_MAX_MISSION_COUNT;
        }
        #endregion

        #region field

        private Dictionary<int, MissionUnit> m_MissionDict;

        public Dictionary<int, MissionUnit> MissionDict
        {
            get
            {
                // Creates the dictionary on first use so that readers never get null.
                if (null == m_MissionDict)
                {
                    m_MissionDict = new Dictionary<int, MissionUnit>();
                }

                return m_MissionDict;
            }
        }

        /// <summary>
        /// One bit per mission id, used by IsMissionCommit and SetMissionCommit.
        /// </summary>
        private byte[] m_MissionCommitFlag;
        /// <summary>
        /// Four-byte big-endian slots indexed by EMissionDataId.
        /// </summary>
        private byte[] m_MissionData;
        /// <summary>
        /// Flag bits indexed by EMissionFlagId.
        /// </summary>
        private byte[] m_MissionFlag;
        private byte[] m_AchievementFlag;

        #endregion
    }
}
