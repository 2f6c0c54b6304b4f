/*
 * Numbers sixteen friend system notices 0 to 15, covering online status, items, experience,
 * auction and rename notices.
 */
namespace Shark
{
    public enum EFriendSysResult
    {
        FriendOutLine = 0,
        FriendOnLine = 1,
        FriendAdd = 2,
        OtherAddFriend = 3,
        OtherSendItem = 4,
        OtherRecItem = 5,
        OtherRecGift = 6,
        OfflineExp = 7,
        OnlineExp = 8,
        /// <summary>
        /// The auction notices occupy the values 9 to 13.
        /// </summary>
        AuctionManual = 9,
        AuctionCommonItem = 10,
        AuctionReview = 11,
        AuctionAppraisal = 12,
        AuctionSitting = 13,
        FriendReName = 14,
        GuildTipReName = 15,
    }
}
