/*
 * The constant class EUIName and the enum eUIName differ only in case.
 */
namespace Shark
{
    public static class EUIName
    {
        public const int RuneUI = 0;
    }

    public enum eUIName
    {
        ZhuanJingResetUI = 440,
        ZhuanJingFenJieUI = 444,
    }
}
