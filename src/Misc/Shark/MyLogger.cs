using System;

namespace Shark
{
    /// <summary>
    /// The logger Serialize makes with an output (the console); nothing logs through it.
    /// </summary>
    public class MyLogger
    {
        public MyLogger(Action<string> output)
        {
        }
    }
}
