/*
 * A static class that holds one compile-time constant equal to zero.
 */
namespace Shark
{
    public static class EMusicSoundName
    {
        public const int EM_SOUND__UI_WINDOW_OPEN = 0;
    }
}
