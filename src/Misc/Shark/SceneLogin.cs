namespace Shark
{
    /// <summary>
    /// The login scene: its screen is the login window (UIInfo.UILoginInfo), which is closed when
    /// another scene starts loading.
    /// </summary>
    public class SceneLogin : Singleton<SceneLogin>
    {
        public int UIID
        {
            get { return UIInfo.UILoginInfo; }
        }
    }
}
