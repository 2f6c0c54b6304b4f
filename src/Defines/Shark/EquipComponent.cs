/*
 * EquipComponentRing is the single member, with value zero.
 */
namespace Shark
{
    public enum EquipComponent
    {
        EquipComponentRing = 0,
    }
}
