/*
 * Holds one owned mission slot, in which a mission id of -1 marks the slot as empty and there are
 * eight integer parameters.
 */
namespace Games.Mission
{
    public class CurOwnMission
    {
        public const byte MAX_MISSION_PARAM_NUM = 8;

        public int m_nMissionID;
        public byte m_yStatus;
        public byte m_yFlags;
        public byte m_yQuality;
        public int[] m_nParam;

        public CurOwnMission()
        {
            CleanUp();
        }

        public void CleanUp()
        {
            // The array is allocated only once and is zeroed in place on later calls.
            if (m_nParam == null)
            {
                m_nParam = new int[MAX_MISSION_PARAM_NUM];
            }
            m_nMissionID = -1;
            m_yStatus = 0;
            m_yFlags = 0;
            m_yQuality = 0;

            for (int i = 0; i < MAX_MISSION_PARAM_NUM; i++)
            {
                m_nParam[i] = 0;
            }
        }

        public void SetStatus(byte status)
        {
            m_yStatus = status;
        }
    }
}
