/*
 * EquipQuality_Max is the only member and is 7.
 */
namespace Shark
{
    public enum EquipQuality
    {
        EquipQuality_Max = 7,
    }
}
