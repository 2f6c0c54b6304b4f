namespace Shark
{
    /// <summary>
    /// One skill slot of the main player. A value type: the player's 50 slots live in an array and
    /// are changed in place; a slot with SkillId -1 is empty. Times are milliseconds.
    /// </summary>
    public struct OwnSkillData
    {
        private int m_nSkillId;
        private int m_nSkillLevel;
        private int m_nSkillCount;
        private int m_nCDTime;
        private int m_nDuration;
        private int m_nPriorityAutoCombat;

        public int SkillId
        {
            get { return m_nSkillId; }
            set { m_nSkillId = value; }
        }

        public int SkillLevel
        {
            get { return m_nSkillLevel; }
            set { m_nSkillLevel = value; }
        }

        /// <summary>
        /// Uses left for skills that need a count.
        /// </summary>
        public int SkillCount
        {
            get { return m_nSkillCount; }
            set { m_nSkillCount = value; }
        }

        /// <summary>
        /// Cooldown still to run; the skill can be used when it is 0 or less.
        /// </summary>
        public int CDTime
        {
            get { return m_nCDTime; }
            set { m_nCDTime = value; }
        }

        /// <summary>
        /// Full length of the current cooldown, against which CDTime is shown as a fraction.
        /// </summary>
        public int Duration
        {
            get { return m_nDuration; }
            set { m_nDuration = value; }
        }

        /// <summary>
        /// 1 when auto combat should prefer this skill, else 0.
        /// </summary>
        public int PriorityAutoCombat
        {
            get { return m_nPriorityAutoCombat; }
            set { m_nPriorityAutoCombat = value; }
        }

        public void CleanUp()
        {
            m_nSkillId = -1;
            m_nSkillLevel = 0;
            m_nSkillCount = 0;
            m_nCDTime = 0;
            m_nDuration = 0;
            m_nPriorityAutoCombat = 0;
        }
    }
}
