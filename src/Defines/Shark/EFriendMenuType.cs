/*
 * Declares one friend menu type, EFMT_ContestAsk, at value 0.
 */
namespace Shark
{
    public enum EFriendMenuType
    {
        EFMT_ContestAsk = 0,
    }
}
