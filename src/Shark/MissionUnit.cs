/*
 * A client-side mission record holding an id, state, flag, parameter list, branch list and a
 * selection flag. It is built from a server SMDMissionUnit, a bare id or a branch list. SetDirty
 * stamps the current server time, which GetTime returns and MissionItemCompare uses for recency
 * ordering.
 */
using System.Collections.Generic;

namespace Shark
{
    public class MissionUnit
    {
        int m_nMissionId = -1;
        int m_nState;
        int m_nFlag;
        /// <summary>
        /// Only the SMDMissionUnit constructor assigns this; the other constructors leave Param
        /// null.
        /// </summary>
        List<int>   m_nParam;
        List<int> m_BranchList = new List<int>();
        public int CommonTipStrId = -1;
        public int MissionId { get { return m_nMissionId; } set { m_nMissionId = value; } }
        public int State { get { return m_nState; } set { m_nState = value; } }
        public int Flag { get { return m_nFlag; } set { m_nFlag = value; } }
        public List<int> Param { get { return m_nParam; } set { m_nParam = value; } }
        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool Select { get; set; }

        public List<int> BranchList { get { return m_BranchList; } }

        public MissionUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit smdUnit)
        {
            m_nMissionId = smdUnit.MissionId;
            m_nState = smdUnit.State;
            m_nFlag = smdUnit.Flag;
            // List<int> is a reference type, so this shares the server unit's list instead of
            // copying it.
            m_nParam = smdUnit.Param;
            Select = false;
        }

        public MissionUnit(int missionId)
        {
            m_nMissionId = missionId;
        }

        /// <summary>
        /// Uses the last id in the list as MissionId and keeps the list itself. For example, [10,
        /// 12, 15] gives MissionId 15. An empty list throws ArgumentOutOfRangeException at index
        /// -1.
        /// </summary>
        public MissionUnit(List<int> branchList)
        {
            m_nMissionId = branchList[branchList.Count - 1];
            m_BranchList = branchList;
        }

        /// <summary>
        /// Stays 0 until SetDirty runs, which places such a unit as the oldest in recency
        /// comparisons.
        /// </summary>
        long m_lTime;
        public void SetDirty()
        {
            m_lTime = ServerTimeHelper.CurServerTime;
        }

        public long GetTime()
        {
            return m_lTime;
        }
    }
}
