using UnityEngine;

/// <summary>
/// Power saving state: the screen brightness saved on entering and restored on leaving, and the
/// camera pulled to a fixed low-cost view while it lasts.
/// </summary>
public class PowerSavingModel
{
    public bool IsInPowerSavingModel { get; set; }

    //进入省电前的屏幕亮度
    public float Brightness { get; set; }

    //省电挂机时是否有操作
    public bool IsAnyInput { get; set; }

    private float m_fScreenBrightness = 1f;

    //省电前的相机
    private bool m_bCameraSaved = false;
    private float m_fSavedXAngle;
    private float m_fSavedDistance;

    public PowerSavingModel()
    {
        IsInPowerSavingModel = false;
        Brightness = 1f;
        IsAnyInput = false;
    }

    public float GetScreenBrightness()
    {
        return m_fScreenBrightness;
    }

    public void SetScreenBrightness(float fBrightness)
    {
        m_fScreenBrightness = Mathf.Clamp01(fBrightness);
    }

    /// <summary>
    /// Saves the camera and looks straight down from far (flying) or near (on foot).
    /// </summary>
    public void SetCameraPowerSaving(bool bFlying)
    {
        CameraLogic camera = CameraLogic.Instance;
        if (null == camera)
        {
            return;
        }
        if (!m_bCameraSaved)
        {
            m_fSavedXAngle = camera.m_fCurXAngle;
            m_fSavedDistance = camera.m_fDesiredDistance;
            m_bCameraSaved = true;
        }
        camera.m_fCurXAngle = bFlying ? camera.InSkyMaxXAngle : camera.OnLandMaxXAngle;
        camera.m_fDesiredDistance = bFlying ? camera.MAX_3D_DISTANCE : camera.MAX_2D_DISTANCE;
    }

    public void ResetCamera()
    {
        CameraLogic camera = CameraLogic.Instance;
        if (null == camera || !m_bCameraSaved)
        {
            return;
        }
        camera.m_fCurXAngle = m_fSavedXAngle;
        camera.m_fDesiredDistance = m_fSavedDistance;
        m_bCameraSaved = false;
    }
}
