/*
 * ESD_COMMON_BUTTON_CLICK is the sole member and equals zero.
 */
namespace Shark
{
    public enum ESoundDefine
    {
        ESD_COMMON_BUTTON_CLICK = 0,
    }
}
