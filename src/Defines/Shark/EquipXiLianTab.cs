/*
 * Two tabs: EquipQianHua is 0 and EquipXiLianXiangQian is 1.
 */
namespace Shark
{
    public enum EquipXiLianTab
    {
        EquipQianHua = 0,
        EquipXiLianXiangQian = 1,
    }
}
