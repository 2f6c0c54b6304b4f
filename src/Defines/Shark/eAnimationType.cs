/*
 * Animation types; only EUI_ANIMATION_ZOOM_SCALE, value 2, is defined.
 */
namespace Shark
{
    public enum eAnimationType
    {
        EUI_ANIMATION_ZOOM_SCALE = 2,
    }
}
