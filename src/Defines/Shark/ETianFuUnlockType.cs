/*
 * Two unlock kinds: by TianFu type is 0 and by TianFu id is 1.
 */
namespace Shark
{
    public enum ETianFuUnlockType
    {
        ETianFuUnlockType_TianFuType = 0,
        ETianFuUnlockType_TianFuId = 1,
    }
}
