namespace Shark
{
    public enum FriendType
    {
        OnlyBlackName = 0,
        OnlyFriend = 1,
        InBlackName = 2,
    }
}
