/*
 * System sound constant UI_CLOSE, value 0, the only one defined.
 */
namespace Shark
{
    public static class SystemSoundType
    {
        public const int UI_CLOSE = 0;
    }
}
