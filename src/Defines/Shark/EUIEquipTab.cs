/*
 * Equip_JuHun is the only tab member, with value zero.
 */
namespace Shark
{
    public enum EUIEquipTab
    {
        Equip_JuHun = 0,
    }
}
