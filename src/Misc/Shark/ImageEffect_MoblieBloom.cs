using UnityEngine;

namespace Shark
{
    /// <summary>
    /// The camera's bloom, turned on and off by enabling the component (the bloom setting). The
    /// stand-in engine renders nothing, so only that switch is kept.
    /// </summary>
    public class ImageEffect_MoblieBloom : MonoBehaviour
    {
    }
}
