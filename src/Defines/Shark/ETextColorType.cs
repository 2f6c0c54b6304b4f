/*
 * TCT_Attrorange is the sole member and holds zero.
 */
namespace Shark
{
    public enum ETextColorType
    {
        TCT_Attrorange = 0,
    }
}
