/*
 * Diamond lock types; only LOCK, value 0, is defined.
 */
namespace Shark
{
    public enum eDiamondLockType
    {
        LOCK = 0,
    }
}
