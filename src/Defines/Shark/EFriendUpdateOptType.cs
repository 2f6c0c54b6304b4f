/*
 * Lists four friend update operations valued 0 to 3, the recent-list ones first.
 */
namespace Shark
{
    public enum EFriendUpdateOptType
    {
        ChatAddRecent = 0,
        OtherAddRecent = 1,
        UpdateRecent = 2,
        UpdateFriend = 3,
    }
}
