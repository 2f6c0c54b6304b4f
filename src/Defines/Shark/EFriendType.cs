/*
 * Lists two friend list kinds: Friend 0 and BlackName 1.
 */
namespace Shark
{
    public enum EFriendType
    {
        Friend = 0,
        BlackName = 1,
    }
}
