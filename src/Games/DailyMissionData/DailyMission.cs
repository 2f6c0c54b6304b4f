/*
 * Holds one daily mission's id, type and quality as a small value type; CleanUp resets it to an
 * empty state.
 */
using Games.LogicObj;

namespace Games.DailyMissionData
{
    public struct DailyMission
    {
        private int m_nMissionID;
        private int m_nMissionType;

        /// <summary>
        /// 任务ID
        /// </summary>
        public int MissionID
        {
            get { return m_nMissionID; }
            set { m_nMissionID = value; }
        }
        /// <summary>
        /// 任务类型
        /// </summary>
        public int MissionType
        {
            get { return m_nMissionType; }
            set { m_nMissionType = value; }
        }
        private byte m_yQuality;
        public byte Quality
        {
            get { return m_yQuality; }
            set { m_yQuality = value; }
        }

        /// <summary>
        /// Sets the ids to -1 rather than 0. A default-constructed struct has all fields at 0, so a
        /// zeroed mission and a cleaned-up mission can be told apart.
        /// </summary>
        public void CleanUp()
        {
            m_nMissionID = -1;
            m_nMissionType = -1;
            m_yQuality = 0;
        }
    }
}
