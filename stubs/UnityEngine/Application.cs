// Stands in for the Unity engine's application: a desktop player (not the editor, not a phone) whose
// folders lie under the working directory, or under the folder named by GAME_PLAYER_DIR.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        private static string s_Base;

        // the player's folder: GAME_PLAYER_DIR, else the working directory
        private static string PlayerDir
        {
            get
            {
                if (s_Base == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_PLAYER_DIR");
                    s_Base = Path.GetFullPath(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir).Replace('\\', '/').TrimEnd('/');
                }
                return s_Base;
            }
        }

        // a folder the player writes to, made when first asked for
        private static string Folder(string name)
        {
            string path = PlayerDir + "/" + name;
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// These values are fixed. The platform is always LinuxPlayer and internetReachability
        /// always reports a local network, while Unity reports the platform it runs on and the
        /// device's actual network state.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static string unityVersion { get { return "stand-in"; } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string dataPath { get { return PlayerDir + "/Player_Data"; } }
        public static string streamingAssetsPath { get { return PlayerDir + "/StreamingAssets"; } }
        /// <summary>
        /// Both folders lie under the player's folder and are created on each read, while Unity
        /// places them in locations chosen by the platform.
        /// </summary>
        public static string persistentDataPath { get { return Folder("PersistentData"); } }
        public static string temporaryCachePath { get { return Folder("TemporaryCache"); } }

        // ends the run after this frame
        public static void Quit()
        {
            PlayerLoop.RequestQuit();
        }
    }

    public static class SystemInfo
    {
        // a stable id for this machine and user
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }

        public static string deviceModel { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }

        // megabytes
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public enum BlendWeights
    {
        TwoBones = 2,
        FourBones = 4,
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static int masterTextureLimit { get; set; }
        public static BlendWeights blendWeights { get; set; } = BlendWeights.FourBones;
    }
}
