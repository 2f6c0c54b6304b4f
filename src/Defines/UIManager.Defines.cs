/// <summary>
/// UI ids that callers name inside UIManager, and the pop animation type of a window that opens
/// out of another (UIAnimationUtil.AddPopUIAnimation type 2).
/// </summary>
public partial class UIManager
{
    public static class PopType
    {
        public const int WindowPopExtend = 2;
    }

    public static class UIFunction
    {
        public const int UI_BLESSING = 692;
        public const int UI_SHENYI = 693;
    }

    public static class UIType
    {
        public const int GuildList = UIInfo.GuildListUI;
        public const int GuildInfo = UIInfo.GuildListUI;
    }
}
