/*
 * Three relations: only friend is 0, only black name is 1 and in black name is 2.
 */
namespace Shark
{
    public enum FriendType
    {
        OnlyFriend = 0,
        OnlyBlackName = 1,
        InBlackName = 2,
    }
}
