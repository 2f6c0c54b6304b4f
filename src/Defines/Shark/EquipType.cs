/*
 * Fourteen equip types numbered 0 to 13 without gaps, and Shouzhuo, at 11, lacks the EquipType_
 * prefix.
 */
namespace Shark
{
    public enum EquipType
    {
        EquipType_WuQi = 0,
        EquipType_XinWu = 1,
        EquipType_FaQi = 2,
        EquipType_Hat = 3,
        EquipType_Yizhuang = 4,
        EquipType_Yaodai = 5,
        EquipType_Huwan = 6,
        EquipType_XueXie = 7,
        EquipType_Mount = 8,
        EquipType_AirVehicle = 9,
        EquipType_WomenHeart = 10,
        Shouzhuo = 11,
        EquipType_ShouHu = 12,
        EquipType_XingHun = 13,
    }
}
