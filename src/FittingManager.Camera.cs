/*
 * Saves the camera's 3D mode and distance when the fitting view opens, forces 3D mode, and places
 * the camera from the Tab_FittingBase row of the current try-on. It also hides all entities, NPCs
 * and other players. SetFittingParams is the shared setter: it issues an auto-rotation only when
 * the requested angle pair differs from the cached pair, then applies distance and downward
 * offset. CloseFittingCamera is meant to follow ShowFittingCamera: it restores the saved distance
 * and 3D mode, clears the angle cache and lifts the hide masks.
 */
using Games.GlobeDefine;
using UnityEngine;
using Games.LogicObj;
using Shark;
using UnityEditor;

public partial class FittingManager
{
    /// <summary>
    /// 记录上一次界面的相机东西
    /// </summary>
    private float m_fCachedXAngle = 0;
    private float m_fCachedYAngle = 0;
    private bool m_Cached3D = false;                //是否为3d摄像机
    /// <summary>
    /// -1 until ShowFittingCamera captures a value while a camera logic instance exists;
    /// CloseFittingCamera passes it back to SetFittingParams.
    /// </summary>
    private float m_fCachedCameraDistance = -1;		//界面摄像机距离

    /// <summary>
    /// 显示幻化界面时调用，并进行镜头相关参数设置
    /// </summary>
    public void ShowFittingCamera(float fDistance = -1f)
    {
        if (null != CameraLogic.Instance)
        {
            m_Cached3D = CameraLogicHelper.Instance.Is3DMode;
            CameraLogicHelper.Instance.Is3DMode = true;

            // Captured before SetFittingCamera changes the distance, so the value restored on
            // close is the one from before the panel opened.
            m_fCachedCameraDistance = CameraLogic.Instance.m_fDistance;
            
            SetFittingCamera(fDistance);
        }

        CameraEffectManager.instance.HideBoxBlur();
        Singleton<ObjManager>.Instance.SetHideMask(Games.GlobeDefine.GameDefine_Globe.HideMask.HMask_AllEntity, true);
        Singleton<ObjManager>.Instance.SetHideMask(Games.GlobeDefine.GameDefine_Globe.HideMask.HMask_Npc, true);
        Singleton<ObjManager>.Instance.SetHideMask(Games.GlobeDefine.GameDefine_Globe.HideMask.HMask_AnotherPlayer, true);
    }

    public void SetFittingCamera(float fDistance = -1f)
    {
        // A non-positive argument, such as the default -1, keeps the current camera distance; a
        // matching table row below overrides either choice.
        float _fDistance = fDistance > 0 ? fDistance : CameraLogic.Instance.m_fDistance;
        float _fFitDown = 0f;
        // These defaults (10, -180, no downward offset) apply when nothing is being tried or the
        // id has no Tab_FittingBase row.
        float _fXAngle = 10;
        float _fYAngle = -180;
        int nFittingId = -1;

        //  外形换装
        if(Singleton<FittingManager>.Instance.TryMountModelId != -1)
        {
            // While a try mount model is set, the framing follows the tried mount or team ship
            // rather than the tried cloth.
            nFittingId = Singleton<FittingManager>.Instance.GetFittingIdByMount();
        }
        else
        {
            nFittingId = Singleton<FittingManager>.Instance.GetTryId( Shark.EFittingType.EFT_FITTING_CLOTH );   
        }

        if (nFittingId != -1)
        {
            Tab_FittingBase _fittingBase = DataInstance<Tab_FittingBase>.Instance.GetDataById(nFittingId);
            if (_fittingBase != null)
            {
                _fDistance = _fittingBase.Distance;
                _fFitDown = _fittingBase.Down;
                _fXAngle = _fittingBase.Xangle;
                _fYAngle = _fittingBase.Yangle;
            }
        }
        
        //设置摄像机的参数
        SetFittingParams(_fDistance, _fFitDown, _fXAngle, _fYAngle);
    }


    /// <summary>
    /// 设置摄像机参数
    /// </summary>
    /// <param name="fDistance">距离</param>
    /// <param name="fDown">下面间距</param>
    public void SetFittingParams(float fDistance, float fDown
                                    , float fXAngle = float.MinValue
                                    , float fYAngle = float.MinValue
                                    , float fRotateOut = 1f
                                    , float fRotateSeedRatio = 4f)
    {
        //旋转和速度
        float dis = CameraLogicHelper.Instance.GetDistance();
        CameraLogic.Instance.m_RotateOutValue = 1f;
        CameraLogic.Instance.m_RotateSpeedRatio = 2;
        // float.MinValue marks "leave the angle alone"; CloseFittingCamera passes no angles, so
        // closing never triggers a rotation.
        if(fXAngle != float.MinValue && fYAngle != float.MinValue)
        {
            // Reopening with the same pair, e.g. (10, -180) twice, skips the rotation unless
            // CloseFittingCamera has reset the cache to (0, 0).
            if(fXAngle != m_fCachedXAngle || fYAngle != m_fCachedYAngle)
            {
                // Uses the distance read at the top of this call, before the new distance is
                // applied below.
                CameraLogicHelper.Instance.SetCameraAutoRoate(fXAngle, fYAngle, dis);
                m_fCachedXAngle = fXAngle;
                m_fCachedYAngle = fYAngle;
            }
        }

        CameraLogicHelper.Instance.SetCameraDistance(fDistance);
        CameraLogic.Instance.FitDownValue = fDown;
        CameraLogic.Instance.m_DistanceSpeedRatio = 0.3f;
    }

    /// <summary>
    /// 关闭界面时设置镜头
    /// </summary>
    public void CloseFittingCamera()
    {
        CameraLogic.Instance.m_RotateOutValue = 25;      //镜头失去控制后旋转回来的了角度
        // A downward offset of 0 removes the fitting offset, and the distance goes back to the
        // value saved by ShowFittingCamera.
        SetFittingParams(m_fCachedCameraDistance, 0);

        // Clearing the cache makes the next opening see a different angle pair, so its rotation is
        // issued again.
        m_fCachedXAngle = 0;
        m_fCachedYAngle = 0;

        CameraLogicHelper.Instance.Is3DMode = m_Cached3D;

        Singleton<ObjManager>.Instance.SetHideMask(Games.GlobeDefine.GameDefine_Globe.HideMask.HMask_AllEntity, false);
        Singleton<ObjManager>.Instance.SetHideMask(Games.GlobeDefine.GameDefine_Globe.HideMask.HMask_Npc, false);
        Singleton<ObjManager>.Instance.SetHideMask(Games.GlobeDefine.GameDefine_Globe.HideMask.HMask_AnotherPlayer, false);
    }

}
