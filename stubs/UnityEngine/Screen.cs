// Stands in for the Unity engine's screen: a fixed window size (the renderer writes text instead, see ScreenDump).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
