/*
 * Declares one friend tab, FT_Friend, at value 0.
 */
namespace Shark
{
    public enum EFriendTabType
    {
        FT_Friend = 0,
    }
}
