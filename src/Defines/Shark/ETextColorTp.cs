/*
 * ETCS_MainUIContent is the only color member and equals zero.
 */
namespace Shark
{
    public enum ETextColorTp
    {
        ETCS_MainUIContent = 0,
    }
}
