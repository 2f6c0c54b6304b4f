/*
 * FindRewardTwice is the only member, fixed at 214.
 */
namespace Shark
{
    public enum EUIWindowId
    {
        FindRewardTwice = 214,
    }
}
