/*
 * Two send kinds: Send is 0 and Gift is 1.
 */
namespace Shark
{
    public enum ESendItemType
    {
        Send = 0,
        Gift = 1,
    }
}
