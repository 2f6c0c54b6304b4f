using UnityEngine;
using UnityEngine.Video;
using ixlavo.main;

namespace GameHost
{
    /// <summary>
    /// The objects the game's first scene holds, as the player would load them: the UI root with
    /// its camera and the update screen (UIManager makes the layer roots under it), the game-manager object with the asset loader, and
    /// the launcher that starts the hot-update layer on the first frame.
    /// </summary>
    public static class FirstScene
    {
        // the UI layer
        private const int UILayer = 5;

        public static void Load()
        {
            GameObject uiRoot = new GameObject("UI Root");
            uiRoot.layer = UILayer;
            uiRoot.AddComponent<UIRoot>();
            // the UI camera under it, which NGUI's input and screen-size code look up
            GameObject uiCamera = AddChild(uiRoot, "Camera");
            uiCamera.AddComponent<Camera>();
            uiCamera.AddComponent<UICamera>();

            // the scene's main camera, which Camera.main finds
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();

            GameObject gameManager = new GameObject("GameManager");
            gameManager.AddComponent<ABManagerConvert>();

            GameObject updateUI = AddChild(uiRoot, "UpdateUI");
            VideoPlayer video = updateUI.AddComponent<VideoPlayer>();
            UILabel tips = AddChild(updateUI, "Tips").AddComponent<UILabel>();
            UILabel progress = AddChild(updateUI, "Progress").AddComponent<UILabel>();
            GameObject hide = AddChild(updateUI, "Hide");
            hide.SetActive(false);
            UpdateUILogic updateLogic = updateUI.AddComponent<UpdateUILogic>();
            updateLogic.mPlayer = video;
            updateLogic.m_LblTips = tips;
            updateLogic.m_LblProgress = progress;
            updateLogic.m_HideGo = hide;
            updateLogic.m_GameManagerObj = gameManager;

            GameObject launcher = new GameObject("Launcher");
            launcher.AddComponent<GameLauncher>();
        }

        private static GameObject AddChild(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.layer = parent.layer;
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
