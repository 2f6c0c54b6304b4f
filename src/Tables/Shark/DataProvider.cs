namespace Shark
{
    /// <summary>
    /// The table side's link to the program's log: start-up sets logHandler (Debug.LogFormat), and
    /// the tables report what they could not read through it.
    /// </summary>
    public class DataProvider
    {
        public delegate void LogHandler(string format, params object[] args);

        private static DataProvider m_Instance = null;

        public static DataProvider Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new DataProvider();
                }
                return m_Instance;
            }
        }

        public LogHandler logHandler = null;

        public void Log(string format, params object[] args)
        {
            if (logHandler != null)
            {
                logHandler(format, args);
            }
        }
    }
}
