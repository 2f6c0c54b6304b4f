/*
 * Lists three friend search modes: ByName 0, ByGuid 1 and ByRemmend 2.
 */
namespace Shark
{
    public enum EFriendSearchType
    {
        ByName = 0,
        ByGuid = 1,
        ByRemmend = 2,
    }
}
