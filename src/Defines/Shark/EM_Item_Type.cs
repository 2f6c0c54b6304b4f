/*
 * Lists item types 1 to 4 with explicit values; none of them is 0.
 */
namespace Shark
{
    public enum EM_Item_Type
    {
        item_type_equip = 4,
        item_type_diamond = 1,
        item_type_mount_equip = 2,
        ItemType_ZhenFa = 3,
    }
}
