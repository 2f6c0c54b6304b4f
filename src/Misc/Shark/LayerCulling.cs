using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Culls the scene's layers on the camera by the scene quality the player chose
    /// (PlayerPreferenceData.SettingScene: 1 low, 2 middle, 3 high). UpdateCullDistances reads the
    /// saved level again after it changes. The stand-in engine renders nothing, so there is nothing
    /// to cull.
    /// </summary>
    public class LayerCulling : MonoBehaviour
    {
        public void UpdateCullDistances()
        {
        }
    }
}
