/*
 * Places an invisible trigger box for a mission enter-area row and sends an enter-area request to
 * the server when the main player touches it. Init must run first: it positions the object, builds
 * the trigger and stores the area id that the trigger handler checks, which stays -1 until then.
 */
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using static Shark.GC_DispatchEventList;

/// <summary>
/// 任务区域
/// </summary>
public class AreaItem : ComponentBase
{
    private int m_nId = -1;

    private EffectLogic m_EffectLogic;

    //处理碰撞进入事件
    private void HandleOnTriggerEnter(Collider other)
    {
        if (m_nId != -1)
        {
            Obj_MainPlayer objMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            // Only the main player's root object counts; other colliders and a missing main player
            // are ignored.
            if (objMainPlayer && objMainPlayer.rootObj.Equals(other.gameObject))
            {
                int nMissionId = GameManager.gameManager.MissionManager.GetMissionByArea(GameManager.gameManager.RunningScene, m_nId);
                if (nMissionId != -1)
                {
                    var mission = GameManager.gameManager.MissionManager.GetMissionUnit(nMissionId);
                    // The request goes out only while the mission is in the Doing state, so
                    // entering the area in any other state sends nothing.
                    if (mission != null && (int)MissionState.MissionState_Doing == mission.State)
                    {
                        CG_EnterArea_Ask vMsg = new CG_EnterArea_Ask();
                        vMsg.missionId = nMissionId;
                        vMsg.areaId = m_nId;
                        NetworkSystem.Instance.SendMessage(vMsg);
                    }
                }
            }
        }
    }

	///初始化逻辑
	public void Init(Tab_MissionEnterArea vArea)
    {
        m_nId = vArea.TargetAreaId;

        Vector3 vPos = new Vector3(vArea.TargetPosX, 0, vArea.TargetPosZ);

        // A Y of 0 means snap to terrain height; otherwise lifting by 0.5 puts the bottom of the
        // unit box at the given Y.
        if (vArea.TargetPosY == 0)
        {
            rootTransform.localPosition = Games.Scene.ActiveScene.GetTerrainPosition(vPos);
        }
        else
        {
            rootTransform.transform.localPosition = new Vector3(vArea.TargetPosX, vArea.TargetPosY+0.5f, vArea.TargetPosZ);
        }

        // Layer 2 is Unity's built-in Ignore Raycast layer.
        rootObj.layer = 2;
        BoxCollider vCollider = rootObj.AddComponent<BoxCollider>();
        vCollider.size = Vector3.one;
        vCollider.isTrigger = true;

        //碰撞事件
        rootObj.AddComponent<ColliderEventHandle>().RegistOnTriggerEnterEvent(HandleOnTriggerEnter);
        
        // Unity sends trigger messages only when one of the two colliders has a rigidbody;
        // kinematic with no gravity keeps the box where it was placed.
        Rigidbody vRigidBody = rootObj.AddComponent<Rigidbody>();
        vRigidBody.useGravity = false;
        vRigidBody.isKinematic = true;
        
        if (vArea.EffectID != -1 && m_EffectLogic == null)
        {
            m_EffectLogic = CheckAndAddComp<EffectLogic>(rootObj);
            if (m_EffectLogic != null)
            {
                m_EffectLogic.InitEffect(rootObj, null);
                m_EffectLogic.PlayEffect(vArea.EffectID);
            }
        }
    }
}
