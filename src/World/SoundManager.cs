using System.Collections.Generic;
using UnityEngine;
using Shark;

/// <summary>
/// Background music and sound effects by Tab_Sounds id: which music plays and at what volume
/// (fading out the old and in the new over the row's fade times), which effects play, and the
/// switches and volumes of the player's settings. The host has no audio device, so nothing is
/// heard; the state is what the game reads and sets.
/// </summary>
public class SoundManager
{
    private bool m_bEnableBGM = true;
    public bool EnableBGM
    {
        get { return m_bEnableBGM; }
        set
        {
            m_bEnableBGM = value;
            if (!value)
            {
                m_fCurBGMVolume = 0f;
            }
        }
    }

    private bool m_bEnableSFX = true;
    public bool EnableSFX
    {
        get { return m_bEnableSFX; }
        set
        {
            m_bEnableSFX = value;
            if (!value)
            {
                StopAllSoundEffect();
            }
        }
    }

    //背景音乐
    private int m_nCurBGMId = -1;
    private float m_fBGMVolume = 1f;
    private float m_fCurBGMVolume = 0f;
    private float m_fFadeInTime = 0f;
    private bool m_bBGMPause = false;

    //音效
    private float m_fSFXVolume = 1f;
    private bool m_bSFXPause = false;
    private Dictionary<int, float> m_PlayingEffects = new Dictionary<int, float>();

    public void Init()
    {
        m_bEnableBGM = PlayerPreferenceData.SystemMusic == 1;
        m_bEnableSFX = PlayerPreferenceData.SystemSoundEffect == 1;
        m_fBGMVolume = PlayerPreferenceData.BGMVolume;
        m_fSFXVolume = PlayerPreferenceData.SFXVolume;
    }

    //每帧: 背景音乐淡入
    public void Update()
    {
        float fTarget = (m_nCurBGMId >= 0 && m_bEnableBGM && !m_bBGMPause) ? m_fBGMVolume : 0f;
        if (m_fCurBGMVolume == fTarget)
        {
            return;
        }
        if (m_fFadeInTime <= 0f || fTarget < m_fCurBGMVolume)
        {
            m_fCurBGMVolume = fTarget;
            return;
        }
        m_fCurBGMVolume = Mathf.Min(fTarget, m_fCurBGMVolume + m_fBGMVolume * Time.deltaTime / m_fFadeInTime);
    }

    /// <summary>
    /// Switches the music: the old piece fades out (at once here) and the new one fades in.
    /// </summary>
    public void PlayBGMusic(int nSoundId, float fFadeOutTime, float fFadeInTime)
    {
        if (nSoundId == m_nCurBGMId)
        {
            return;
        }
        Tab_Sounds tabSound = DataInstance<Tab_Sounds>.Instance.GetDataById(nSoundId);
        if (null == tabSound)
        {
            return;
        }
        m_nCurBGMId = nSoundId;
        m_fCurBGMVolume = 0f;
        m_fFadeInTime = fFadeInTime;
    }

    public void StopBGM(float fFadeOutTime = 0f)
    {
        m_nCurBGMId = -1;
        m_fCurBGMVolume = 0f;
    }

    public void BGMPause()
    {
        m_bBGMPause = true;
    }

    public void BGMGoesOn()
    {
        m_bBGMPause = false;
    }

    public void OnChaneVolume_BGM(float fVolume)
    {
        m_fBGMVolume = Mathf.Clamp01(fVolume);
        if (m_fCurBGMVolume > m_fBGMVolume)
        {
            m_fCurBGMVolume = m_fBGMVolume;
        }
    }

    /// <summary>
    /// Plays the effect at the effect volume times the rate, unless effects are off or paused.
    /// </summary>
    public void PlaySoundEffect(int nSoundId, float fVolumeRate = 1f)
    {
        if (!m_bEnableSFX || m_bSFXPause)
        {
            return;
        }
        Tab_Sounds tabSound = DataInstance<Tab_Sounds>.Instance.GetDataById(nSoundId);
        if (null == tabSound)
        {
            return;
        }
        m_PlayingEffects[nSoundId] = m_fSFXVolume * fVolumeRate;
    }

    //NPC说话
    public void PlayerNpcSound(int nSoundId)
    {
        PlaySoundEffect(nSoundId);
    }

    public void StopSoundEffect(int nSoundId)
    {
        m_PlayingEffects.Remove(nSoundId);
    }

    public void StopAllSoundEffect()
    {
        m_PlayingEffects.Clear();
    }

    public void SoundEffectPause()
    {
        m_bSFXPause = true;
    }

    public void SoundEffectGosOn()
    {
        m_bSFXPause = false;
    }

    public void OnChangeVolume_SFX(float fVolume)
    {
        m_fSFXVolume = Mathf.Clamp01(fVolume);
    }
}
