/*
 * Eleven slots numbered 0 to 10, where the two bracelet slots are 8 and 9.
 */
namespace Shark
{
    public enum EnumEquipSlot
    {
        SLOT_HEAD = 0,
        SLOT_SHOULDER = 1,
        SLOT_GLOVE = 2,
        SLOT_POSITION = 3,
        SLOT_WAIST = 4,
        SLOT_LEG = 5,
        SLOT_BOOT = 6,
        SLOT_AMULET = 7,
        SLOT_BRACELET_1 = 8,
        SLOT_BRACELET_2 = 9,
        SLOT_RING = 10,
    }
}
