/*
 * GuideTips_UI is 644, and TaskUI copies the number of UIInfo.MissionWindow.
 */
namespace Shark
{
    public enum EUIHotfixID
    {
        GuideTips_UI = 644,
        TaskUI = UIInfo.MissionWindow,
    }
}
