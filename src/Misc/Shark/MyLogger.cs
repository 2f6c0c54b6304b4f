using System;

namespace Shark
{
    /// <summary>
    /// A logger that writes through the output it is made with (Serialize's writes to the console).
    /// </summary>
    public class MyLogger
    {
        private Action<string> m_Output;

        public MyLogger(Action<string> output)
        {
            m_Output = output;
        }
    }
}
