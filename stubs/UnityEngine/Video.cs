// Stands in for the Unity engine's video player: no video ships with the project, so nothing plays.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public void Stop()
        {
        }
    }
}
