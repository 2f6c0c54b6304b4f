/*
 * Holds one sound constant, COMMONCLICK, as integer 0.
 */
namespace Shark
{
    public static class EClientSoundConst
    {
        public const int COMMONCLICK = 0;
    }
}
