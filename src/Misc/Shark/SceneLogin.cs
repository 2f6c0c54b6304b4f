namespace Shark
{
    /// <summary>
    /// The login scene: its screen is the login window (UIInfo.UILoginInfo) or, once the server
    /// has listed the characters, the role-select window (90); that one is closed when another
    /// scene starts loading.
    /// </summary>
    public class SceneLogin : Singleton<SceneLogin>
    {
        public int UIID
        {
            get { return UIManager.GetUIByUIInfo(90) != null ? 90 : UIInfo.UILoginInfo; }
        }
    }
}
