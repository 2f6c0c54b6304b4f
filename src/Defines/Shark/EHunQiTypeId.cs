/*
 * Numbers ten HunQi type slots contiguously from 0 to 9, from TypeSz_Weapon to TypeSz_XiaLu.
 */
namespace Shark
{
    public enum EHunQiTypeId
    {
        TypeSz_Weapon = 0,
        TypeSz_Armour = 1,
        TypeSz_Hardware = 2,
        TypeSz_Acc = 3,
        TypeSz_Crown = 4,
        TypeSz_Wing = 5,
        TypeSz_Radiance = 6,
        TypeSz_Vehicle = 7,
        TypeSz_SheShang = 8,
        TypeSz_XiaLu = 9,
    }
}
