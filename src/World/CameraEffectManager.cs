using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen effects of the main camera, shown and hidden by index (the camera's children named
/// CameraEffect{index} are switched with them), and the box blur behind full-screen views.
/// </summary>
public class CameraEffectManager
{
    public static CameraEffectManager instance = null;

    private const string EFFECT_NAME = "CameraEffect";

    private HashSet<int> m_ShowEffects = new HashSet<int>();
    private bool m_bBoxBlur = false;

    public CameraEffectManager()
    {
        instance = this;
    }

    public void Show(int nIndex)
    {
        m_ShowEffects.Add(nIndex);
        SetEffectActive(nIndex, true);
    }

    public void Hide(int nIndex)
    {
        m_ShowEffects.Remove(nIndex);
        SetEffectActive(nIndex, false);
    }

    public void ShowBoxBlur()
    {
        m_bBoxBlur = true;
    }

    public void HideBoxBlur()
    {
        m_bBoxBlur = false;
    }

    private static void SetEffectActive(int nIndex, bool bActive)
    {
        if (null == Camera.main)
        {
            return;
        }
        Transform effect = Camera.main.transform.Find(EFFECT_NAME + nIndex);
        if (null != effect)
        {
            effect.gameObject.SetActive(bActive);
        }
    }
}
