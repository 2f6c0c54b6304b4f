using UnityEngine;

/// <summary>
/// The screen effects of the main camera, shown and hidden by index (the camera's children named
/// CameraEffect{index} are switched with them), and the box blur behind full-screen views (the
/// stand-in engine renders no blur).
/// </summary>
public class CameraEffectManager
{
    public static CameraEffectManager instance = null;

    private const string EFFECT_NAME = "CameraEffect";

    public CameraEffectManager()
    {
        instance = this;
    }

    public void Show(int nIndex)
    {
        SetEffectActive(nIndex, true);
    }

    public void Hide(int nIndex)
    {
        SetEffectActive(nIndex, false);
    }

    public void ShowBoxBlur()
    {
    }

    public void HideBoxBlur()
    {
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
