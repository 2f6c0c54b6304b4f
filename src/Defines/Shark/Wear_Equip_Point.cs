/*
 * Equip point values; only ERRO_EQUIP_POINT, value 0, is defined.
 */
namespace Shark
{
    public enum Wear_Equip_Point
    {
        ERRO_EQUIP_POINT = 0,
    }
}
