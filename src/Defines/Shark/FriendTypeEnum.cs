/*
 * Two kinds: Add is 0 and HighIntimacy is 1.
 */
namespace Shark
{
    public enum FriendTypeEnum
    {
        Add = 0,
        HighIntimacy = 1,
    }
}
