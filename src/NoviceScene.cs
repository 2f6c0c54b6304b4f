/*
 * Each frame, for every mission in the mission dictionary that has a Tab_MissionCamera row, the
 * camera is moved to that row's angles and distance once the row's restore delay has passed since
 * the last reset. The camera can also be locked at those angles. StateTime is static, so every
 * instance and every mission share the same reset clock.
 */
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games;
/// <summary>
/// 用于在新手教程期间，相机的表现逻辑
/// </summary>
public class NoviceScene : ComponentBase
{

    /// <summary>
    /// Time of the last camera reset; any reset in any mission restarts the delay for all of them.
    /// </summary>
    public static float StateTime;

    public override void Awake()
    {
    }

    public override void Update()
    {
        foreach (var item in GameManager.gameManager.MissionManager.Missions.MissionDict)
        {
            Tab_MissionCamera tabMissionCamera = DataInstance<Tab_MissionCamera>.Instance.GetDataById(item.Key);
            if (tabMissionCamera != null)
            {
                // A reset happens only when the camera differs from the row, and it restarts the
                // delay, so there is at most one reset per delay.
                if (StateTime + tabMissionCamera.RestoreCameraTime / 1000 <= Time.time)  //因为存的是毫秒，所以要换算成秒
                {
                    if (CameraLogic.Instance.m_fCurYAngle != tabMissionCamera.FCurYAngle
                        || CameraLogic.Instance.m_fCurXAngle != tabMissionCamera.FCurXAngle
                        || CameraLogic.Instance.m_fDesiredDistance != tabMissionCamera.FDesiredDistance)
                    {
                        CameraLogicHelper.Instance.SetCameraPos(tabMissionCamera.FCurXAngle, tabMissionCamera.FCurYAngle, tabMissionCamera.FDesiredDistance);
                        StateTime = Time.time;
                    }
                }
                // The lock ignores the delay and snaps the angle again every frame while LockType
                // is 1.
                if (tabMissionCamera.LockType == 1)
                {
                    CameraLogicHelper.Instance.SetImmediateAngle(tabMissionCamera.FCurXAngle, tabMissionCamera.FCurYAngle);
                    CameraLogicHelper.Instance.IsLockCamera = true;
                }
            }
        }
    }
}
