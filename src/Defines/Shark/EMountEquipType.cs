/*
 * EquipType_GanLan, the only member, equals zero.
 */
namespace Shark
{
    public enum EMountEquipType
    {
        EquipType_GanLan = 0,
    }
}
