/*
 * Item types in guild warehouse donation records; only ItemType_Equip is defined.
 */
namespace Shark
{
    public enum enGuildWarehouseDonationRecord_ItemType
    {
        ItemType_Equip = 0,
    }
}
