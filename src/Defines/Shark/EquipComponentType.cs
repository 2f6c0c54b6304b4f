/*
 * Two weapon parts: driver is 0 and body is 1.
 */
namespace Shark
{
    public enum EquipComponentType
    {
        WeaponDriver = 0,
        WeaponBody = 1,
    }
}
