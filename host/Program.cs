using System;
using UnityEngine;

namespace GameHost
{
    /// <summary>
    /// Loads the first scene and runs the engine's frame loop until the run ends: a 'quit' of the
    /// input script (GAME_INPUT_SCRIPT), or the frame limit of the setting GAME_MAX_FRAMES.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int maxFrames = 0;
            string setting = Environment.GetEnvironmentVariable("GAME_MAX_FRAMES");
            if (!string.IsNullOrEmpty(setting) && !int.TryParse(setting, out maxFrames))
            {
                Console.Error.WriteLine("GAME_MAX_FRAMES is not a number: " + setting);
                return 2;
            }
            FirstScene.Load();
            Run(maxFrames);
            return 0;
        }

        /// <summary>
        /// Runs frames until the run ends; at the frame limit (if above 0) the application is asked
        /// to quit, which takes one more frame.
        /// </summary>
        public static void Run(int maxFrames)
        {
            int frames = 0;
            while (PlayerLoop.RunFrame())
            {
                frames++;
                if (maxFrames > 0 && frames == maxFrames)
                {
                    Application.Quit();
                }
            }
        }
    }
}
