using System.Collections.Generic;
using Shark;

namespace Games.ImpactModle
{
    /// <summary>
    /// One buff (impact) on a player as the client keeps it: filled from the server's buff
    /// messages and read by the buff icons and panels. Times are server milliseconds; a negative
    /// Duration means the buff has no end.
    /// </summary>
    public class ClientImpactInfo
    {
        private int m_nImpactId;
        private int m_nImpactLogicId;
        private long m_lStartTime;
        private long m_lDuration;
        private int m_nOverLayCount;
        private List<int> m_Attrs;
        private bool m_bIsServerLevel;

        public int ImpactId
        {
            get { return m_nImpactId; }
            set { m_nImpactId = value; }
        }

        public int ImpactLogicId
        {
            get { return m_nImpactLogicId; }
            set { m_nImpactLogicId = value; }
        }

        public long StartTime
        {
            get { return m_lStartTime; }
            set { m_lStartTime = value; }
        }

        public long Duration
        {
            get { return m_lDuration; }
            set { m_lDuration = value; }
        }

        public int OverLayCount
        {
            get { return m_nOverLayCount; }
            set { m_nOverLayCount = value; }
        }

        /// <summary>
        /// Each entry packs an attribute id and an amount as amount * 100 + id.
        /// </summary>
        public List<int> Attrs
        {
            get { return m_Attrs; }
            set { m_Attrs = value; }
        }

        /// <summary>
        /// The server-level exp bonus entry, whose text is built from the server level.
        /// </summary>
        public bool IsServerLevel
        {
            get { return m_bIsServerLevel; }
        }

        public ClientImpactInfo()
        {
            m_nImpactId = -1;
            m_nImpactLogicId = -1;
            m_lStartTime = 0;
            m_lDuration = 0;
            m_nOverLayCount = 0;
            m_Attrs = new List<int>();
            m_bIsServerLevel = false;
        }

        public ClientImpactInfo(int nImpactId, int nLogicId, long lStartTime, long lDuration, int nOverLayCount, List<int> attrs)
        {
            m_nImpactId = nImpactId;
            m_nImpactLogicId = nLogicId;
            m_lStartTime = lStartTime;
            m_lDuration = lDuration;
            m_nOverLayCount = nOverLayCount;
            m_Attrs = attrs;
            m_bIsServerLevel = false;
        }

        /// <summary>
        /// A client-made entry without an end time of its own (for example the server-level bonus).
        /// </summary>
        public ClientImpactInfo(int nImpactId, long lDuration, bool bIsServerLevel)
        {
            m_nImpactId = nImpactId;
            m_nImpactLogicId = -1;
            m_lStartTime = 0;
            m_lDuration = lDuration;
            m_nOverLayCount = 0;
            m_Attrs = new List<int>();
            m_bIsServerLevel = bIsServerLevel;
        }

        public ClientImpactInfo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData vData)
        {
            m_nImpactLogicId = -1;
            m_bIsServerLevel = false;
            ResetImpactInfo(vData);
        }

        /// <summary>
        /// Refreshes the entry from a newer copy of the same buff.
        /// </summary>
        public void ResetImpactInfo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData vData)
        {
            m_nImpactId = vData.ImpactId;
            m_lStartTime = vData.StartTime;
            m_lDuration = vData.Duration;
            m_nOverLayCount = vData.OverLayCount;
            m_Attrs = vData.Attrs;
        }

        public bool IsVaild()
        {
            return m_nImpactId >= 0;
        }

        /// <summary>
        /// Milliseconds left until the buff ends, never below 0.
        /// </summary>
        public long GetLeftTime()
        {
            long lLeft = m_lStartTime + m_lDuration - ServerTimeHelper.CurServerTime;
            return lLeft > 0 ? lLeft : 0;
        }

        /// <summary>
        /// A buff without an end time never runs out.
        /// </summary>
        public bool IsTimeOut()
        {
            if (m_lDuration < 0)
            {
                return false;
            }
            return GetLeftTime() <= 0;
        }
    }
}
