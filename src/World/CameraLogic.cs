/*
 * Stores three sets of camera values: the current angles and distance, the player's chosen ones,
 * and a pending turn. The pending turn is kept per axis as a total still to cover (Sum) and the
 * progress so far (Inc), and the two Set methods fill it in. Awake registers the component as
 * Instance; OnDestroy clears Instance only if it is still this component, so destroying an older
 * camera does not unregister a newer one.
 */
using UnityEngine;

/// <summary>
/// The camera's state (angles, distances, limits, shake settings) that CameraLogicHelper drives;
/// an engine component that BeginLoadResource adds to the game-manager object.
/// </summary>
public class CameraLogic : MonoBehaviour
{
    public static CameraLogic Instance = null;

    public enum CameraShakeMode
    {
        HORIZONTAL = 0,
        VERTICAL = 1,
        RANDOM = 2,
    }

    public Camera mCamera = null;
    public Transform mTarget = null;
    public ECameraState CurCameraState = ECameraState.RETURHOME;

    public bool m_bInited = false;
    public bool m_bIsLock = false;
    public bool m_b3DMode = false;
    public bool m_IsJumping = false;

    //当前角度和距离
    public float m_fCurXAngle = 30f;
    public float m_fCurYAngle = 90f;
    public float m_fDistance = 12f;
    public float m_fDesiredDistance = 12f;

    //玩家设定的角度和距离
    public float m_CustomXAngle = 30f;
    public float m_CustomDis = 12f;

    //自动回转的进度与目标
    public float m_fXAngleSum = 0f;
    public float m_fXAngleInc = 0f;
    public float m_fYAngleSum = 0f;
    public float m_fYAngleInc = 0f;
    public float m_fDisSum = 0f;
    public float m_fDisInc = 0f;

    public float m_RotateSpeedRatio = 1.0f;
    public float m_DistanceSpeedRatio = 1.0f;
    public float m_RotateOutValue = 1f;
    public float m_fAutoRegulationSpeed = 2f;
    public float cameraSmoothingFactor = 0.1f;
    public float camDistanceSpeed = 0.3f;
    public float camBottomDistance = 1f;
    public float FitDownValue = 0f;

    //角度限制
    public float OnLandMinXAngle = 5f;
    public float OnLandMaxXAngle = 60f;
    public float InSkyMinXAngle = -30f;
    public float InSkyMaxXAngle = 60f;

    //距离限制
    public float MIN_2D_DISTANCE = 6f;
    public float MAX_2D_DISTANCE = 16f;
    public float MIN_3D_DISTANCE = 3f;
    public float MAX_3D_DISTANCE = 20f;

    //注视点偏移
    public Vector3 lktLandOffset = new Vector3(0f, 1.5f, 0f);
    public Vector3 lktSkyOffset = new Vector3(0f, 1.9f, 0f);

    //战斗震屏配置
    public int m_nShakeCountConfig = 4;
    public float m_fShakeIntervalConfig = 0.1f;
    public float m_fShakePowerConfig = 0.1f;
    public CameraShakeMode m_eShakeModeConfig = CameraShakeMode.VERTICAL;
    public float m_fRateConfig = 0.3f;
    public float m_fDelayConfig = 0f;

    void Awake()
    {
        Instance = this;
        // Falls back to the scene's main camera when none was assigned; Camera.main can itself be
        // null, and GetToward handles that case.
        if (null == mCamera)
        {
            mCamera = Camera.main;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    //相机指向目标的水平方向
    public Vector3 GetToward()
    {
        if (null == mCamera || null == mTarget)
        {
            return Vector3.forward;
        }
        Vector3 vToward = mTarget.position - mCamera.transform.position;
        // Dropping the height keeps the result horizontal. For a camera at (0,5,-10) and a target
        // at the origin, (0,-5,10) becomes (0,0,10) and then (0,0,1).
        vToward.y = 0;
        // When the camera is straight above the target the flat vector is zero and cannot be
        // normalized, so forward is returned instead.
        if (vToward.sqrMagnitude <= 0f)
        {
            return Vector3.forward;
        }
        return vToward.normalized;
    }

    /// <summary>
    /// Turns the camera to the given angles and distance over the next frames (CameraLogicHelper
    /// moves the Inc values toward the Sum values).
    /// </summary>
    public void SetCameraAutoRoate(float fXAngle, float fYAngle, float fDis)
    {
        // Resetting the progress restarts the turn from the current pose and drops any turn
        // already under way.
        m_fXAngleInc = 0;
        m_fYAngleInc = 0;
        m_fDisInc = 0;
        // Stores the change still to make, not the target angle: from the default 30 degrees, a
        // request for 45 gives m_fXAngleSum 15.
        m_fXAngleSum = fXAngle - m_fCurXAngle;
        m_fYAngleSum = fYAngle - m_fCurYAngle;
        m_fDisSum = fDis - m_fDistance;
        m_fDesiredDistance = fDis;
        CurCameraState = ECameraState.AUTO_IN_PATH;
    }

    //回到玩家设定的角度和距离
    public void RecoverCamera()
    {
        m_fXAngleInc = 0;
        m_fYAngleInc = 0;
        m_fDisInc = 0;
        m_fXAngleSum = m_CustomXAngle - m_fCurXAngle;
        // No horizontal turn is set, because there is no stored player Y angle to return to.
        m_fYAngleSum = 0;
        // With m_CustomDis at 12 and a current distance of 8, the distance still to cover is 4.
        m_fDisSum = m_CustomDis - m_fDistance;
        m_fDesiredDistance = m_CustomDis;
        CurCameraState = ECameraState.RETURHOME;
    }
}
