/*
 * Flower and Bomb appear twice: the EKingType_ names are 0 and 1, the plain names 2 and 3.
 */
namespace Shark
{
    public enum EKingMoBaiType
    {
        EKingType_Flower = 0,
        EKingType_Bomb = 1,
        Flower = 2,
        Bomb = 3,
        All = 4,
    }
}
