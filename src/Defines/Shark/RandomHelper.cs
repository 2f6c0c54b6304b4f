using System;

namespace Shark
{
    /// <summary>
    /// The client's random numbers, from one generator.
    /// </summary>
    public class RandomHelper
    {
        private static RandomHelper m_Instance;

        public static RandomHelper Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new RandomHelper();
                }
                return m_Instance;
            }
        }

        private readonly Random m_Random = new Random();

        /// <summary>
        /// A number from nMin up to but not including nMax; nMin when the range is empty.
        /// </summary>
        public int Range(int nMin, int nMax)
        {
            if (nMax <= nMin)
            {
                return nMin;
            }
            return m_Random.Next(nMin, nMax);
        }

        /// <summary>
        /// A non-negative number.
        /// </summary>
        public int NextInt()
        {
            return m_Random.Next();
        }
    }
}
