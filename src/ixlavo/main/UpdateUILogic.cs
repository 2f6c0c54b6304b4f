using UnityEngine;
using UnityEngine.Video;

namespace ixlavo.main
{
    /// <summary>
    /// The update screen of the first scene: the opening video, the tip and progress labels, and the
    /// object shown once the video is skipped. It also knows the scene's game-manager object.
    /// </summary>
    public class UpdateUILogic : MonoBehaviour
    {
        public VideoPlayer mPlayer;
        public UILabel m_LblTips;
        public UILabel m_LblProgress;
        public GameObject m_HideGo;
        public GameObject m_GameManagerObj;

        void Awake()
        {
            Game.NewUpdateuiLogic = this;
        }

        public GameObject GetGameManagerObj()
        {
            return m_GameManagerObj;
        }
    }
}
