/*
 * Popup kinds, from Invalid and None to item and equipment boxes.
 */
namespace Shark
{
    public enum PopType
    {
        Invalid = 0,
        None = 1,
        ItemBox = 2,
        EquipmentBox = 3,
        LegendEquipBox = 4,
    }
}
