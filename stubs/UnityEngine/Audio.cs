// Stands in for the Unity engine's audio listener: there is no sound device, so a listener only
// holds whether it is enabled.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
    }
}
