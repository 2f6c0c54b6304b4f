/*
 * Three equip kinds numbered 0 to 2 in declaration order.
 */
namespace Shark
{
    public enum EquipConent
    {
        EQUIP_MAGICWEAPON = 0,
        EQUIP_TALISMAN = 1,
        EQUIP_SHOUHU = 2,
    }
}
