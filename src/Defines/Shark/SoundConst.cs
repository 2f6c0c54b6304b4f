/*
 * Sound constant SOUND_UIGETSKILL, value 0, the only one defined.
 */
namespace Shark
{
    public static class SoundConst
    {
        public const int SOUND_UIGETSKILL = 0;
    }
}
