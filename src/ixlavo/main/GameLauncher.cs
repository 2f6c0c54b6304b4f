using UnityEngine;
using ixlavo.hotfix;

namespace ixlavo.main
{
    /// <summary>
    /// The component the first scene holds: it starts the hot-update layer once every object of
    /// the scene is awake, and hands it the engine's frames and the quit.
    /// </summary>
    public class GameLauncher : MonoBehaviour
    {
        void Start()
        {
            // The launcher, which hands out the frames, and the game-manager object live on
            // across scene loads, as the UI root does.
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(Game.NewUpdateuiLogic.GetGameManagerObj());
            // The object the channel SDK sends its answers to lives as long as the launcher.
            DontDestroyOnLoad(new GameObject(SDKCallBack.ObjectName).AddComponent<SDKCallBack>().gameObject);
            RunHotFix.Start(this);
        }

        void Update()
        {
            if (Game.Hotfix.Update != null)
            {
                Game.Hotfix.Update();
            }
            if (Game.Hotfix.Joystick_Update != null)
            {
                Game.Hotfix.Joystick_Update();
            }
        }

        void LateUpdate()
        {
            if (Game.Hotfix.LateUpdate != null)
            {
                Game.Hotfix.LateUpdate();
            }
        }

        void OnApplicationQuit()
        {
            if (Game.Hotfix.OnApplicationQuit != null)
            {
                Game.Hotfix.OnApplicationQuit();
            }
        }
    }
}
