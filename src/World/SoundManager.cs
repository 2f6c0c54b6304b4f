/// <summary>
/// Background music and sound effects by Tab_Sounds id, and the music and effect switches of the
/// player's settings. The host has no audio device, so nothing plays: the switches are the state
/// the game reads and sets, the play, stop, pause and volume calls have nothing to act on.
/// </summary>
public class SoundManager
{
    public bool EnableBGM { get; set; } = true;

    public bool EnableSFX { get; set; } = true;

    public void Init()
    {
        EnableBGM = PlayerPreferenceData.SystemMusic == 1;
        EnableSFX = PlayerPreferenceData.SystemSoundEffect == 1;
    }

    public void PlayBGMusic(int nSoundId, float fFadeOutTime, float fFadeInTime)
    {
    }

    public void StopBGM(float fFadeOutTime = 0f)
    {
    }

    public void BGMPause()
    {
    }

    public void BGMGoesOn()
    {
    }

    public void OnChaneVolume_BGM(float fVolume)
    {
    }

    public void PlaySoundEffect(int nSoundId, float fVolumeRate = 1f)
    {
    }

    //NPC说话
    public void PlayerNpcSound(int nSoundId)
    {
    }

    public void StopSoundEffect(int nSoundId)
    {
    }

    public void StopAllSoundEffect()
    {
    }

    public void SoundEffectPause()
    {
    }

    public void SoundEffectGosOn()
    {
    }

    public void OnChangeVolume_SFX(float fVolume)
    {
    }
}
