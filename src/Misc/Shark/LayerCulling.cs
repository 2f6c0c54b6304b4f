using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Culls the scene's layers on the camera by the scene quality the player chose
    /// (PlayerPreferenceData.SettingScene: 1 low, 2 middle, 3 high). UpdateCullDistances reads the
    /// saved level again after it changes. The stand-in engine renders nothing, so the level in force
    /// is what is kept.
    /// </summary>
    public class LayerCulling : MonoBehaviour
    {
        private int m_SceneQuality;

        void Start()
        {
            UpdateCullDistances();
        }

        public void UpdateCullDistances()
        {
            m_SceneQuality = PlayerPreferenceData.SettingScene;
        }
    }
}
