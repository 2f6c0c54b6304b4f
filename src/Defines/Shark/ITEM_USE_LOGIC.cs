/*
 * Five item use kinds numbered 0 to 4 in declared order.
 */
namespace Shark
{
    public enum ITEM_USE_LOGIC
    {
        ITEM_USE_AVATAR = 0,
        ITEM_USE_MOUNT = 1,
        ITEM_USE_GOD_WING = 2,
        ITEM_USE_EMOTION = 3,
        ITEM_USE_PEI_SHI = 4,
    }
}
