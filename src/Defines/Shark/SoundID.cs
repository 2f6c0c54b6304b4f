/*
 * Sound ids SOUND_UICLIP02 and SOUND_COMFIRM, numbered 0 and 1.
 */
namespace Shark
{
    public enum SoundID
    {
        SOUND_UICLIP02 = 0,
        SOUND_COMFIRM = 1,
    }
}
