/*
 * Lists four friend groups, numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EFriendGroup
    {
        Friend = 0,
        StranGer = 1,
        OnlyBlackName = 2,
        OnlyFriend = 3,
    }
}
