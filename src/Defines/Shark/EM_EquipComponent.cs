/*
 * Lists two equip component values: Invalid at 0, the default, and ShouHu_ON at 1.
 */
namespace Shark
{
    public enum EM_EquipComponent
    {
        Invalid = 0,
        ShouHu_ON = 1,
    }
}
