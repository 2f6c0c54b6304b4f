/*
 * Popup animation constants; only FadeIn, value 0, is defined.
 */
namespace Shark
{
    public static class ePopAnimation
    {
        public const int FadeIn = 0;
    }
}
