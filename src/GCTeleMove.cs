/*
 * Teleports a character to the X/Z position in a GC_TELEMOVE message, taking Y from the terrain at
 * that point. If the character is not in the scene, it only updates the cached init data of a
 * showing NPC, so the NPC appears at the new place when built. For characters in the scene, it
 * sets facing and rotation, moves the transform with the NavAgent off, and stops movement. The
 * main player also gets auto-search stopped, an optional delayed minimap move and an optional
 * camera recovery.
 */
using System;
using System.Collections.Generic;
using Shark;
using Lidgren.Network;
using Games.LogicObj;
using UnityEngine;
using Games.Scene;
using System.Collections;
using Games.GlobeDefine;

public class GCTeleMove
{
    public static void Execute(object msg, NetConnection conn)
    {
        
        GC_TELEMOVE gc = msg as GC_TELEMOVE;
        if (gc == null)
        {
            return;
        }

        // The message carries no height, so Y starts at 0 and GetTerrainPosition supplies the
        // ground position.
        Vector3 pos = new Vector3(gc.targetPosX, 0, gc.targetPosZ);
        pos = ActiveScene.GetTerrainPosition(pos);

        Obj_Character targetObj = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(gc.objId);
        // Returns whether or not the init data was found, so an object missing from the scene
        // never reaches the movement code below.
        if (targetObj == null)
        {
            Obj_Init_Data initData = Singleton<ObjManager>.GetInstance().GetInitDataFromShowingNpc(gc.objId);
            if (initData != null)
            {
                initData.m_fX = pos.x;
                initData.m_fY = pos.y;
                initData.m_fZ = pos.z;
                if (gc.angleSpecified)
                {
                    initData.m_fDir = gc.angle;
                }
            }
            else
            {
                Debug.LogError("TeleMove Field!");
            }
            return;
        }

        if (targetObj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_OTHERPLAYER || targetObj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_MAINPLAYER)
        {
            // The as-cast yields null for an object that is not an Obj_OtherPlayer, and the flying
            // and follower adjustments are then skipped.
            Obj_OtherPlayer otherPlayer = targetObj as Obj_OtherPlayer;
            if (otherPlayer != null)
            {
                if (otherPlayer.IsFlying)
                {
                    // Flying players are placed 10 units above the terrain point.
                    pos.y = pos.y + 10;
                }
                if (otherPlayer.ShouHuLogic != null)
                {
                    otherPlayer.ShouHuLogic.ResetPosition();
                }
                if (otherPlayer.XingHunObj != null)
                {
                    otherPlayer.XingHunObj.ResetXingHunPos();
                }
                
            }
        }

       

        if (targetObj.IsLightState)
        {
            targetObj.BeginTeleMoveInLight(pos);
        }

        // Only the value 1 turns the character toward the destination; any other value sets
        // IsMoveToNoFaceTo instead.
        if (gc.needChangeFaceto == 1)
        {
            targetObj.FaceTo(pos);
        }
        else
        {
            targetObj.IsMoveToNoFaceTo = true;
        }

        // When an angle is sent, it sets the rotation directly after any FaceTo above, so the
        // angle is the rotation that stays.
        if (gc.angleSpecified)
        {
            targetObj.rootTransform.rotation = ixlavo.hotfix.Utils.DirServerToClient(gc.angle);
        }
      
        //传送位置
        targetObj.NavAgent.enabled = false;
        // The NavAgent is off while the position is written and back on afterwards, so the agent
        // does not drive the character from its old spot during the jump.
        targetObj.ObjTransform.position = pos;
        targetObj.NavAgent.enabled = true;
        if (targetObj.StarSoulObj != null)
        {
            targetObj.StarSoulObj.ResetStarSoulPos();
        }
        targetObj.StopMove(false);

        // The steps below apply only to the main player.
        if (targetObj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_MAINPLAYER)
        {
            if (GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                GameManager.gameManager.AutoSearch.Stop();
            }
            Tab_SceneClass tableScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if (tableScene != null && tableScene.Type == (int)SCENE_DEFINE_TYPE.SDT_SHILIANDUIHUAN)
            {
                // In SDT_SHILIANDUIHUAN scenes, the minimap move continues 0.1 seconds later
                // through DelayToContinue.
                StartCoroutineManager.inst.StartCoroutine(DelayToContinue());
            }

            // The camera is recovered only when the flag is both specified and true. It uses the
            // character's new yaw, with 25 degrees subtracted in SD_NORMAL_FUBEN_QIANLONGDONG.
            if (gc.resetCameraSpecified && gc.resetCamera)
            {
                if ((GameDefine_Globe.SCENE_DEFINE)(GameManager.gameManager.RunningScene) == GameDefine_Globe.SCENE_DEFINE.SD_NORMAL_FUBEN_QIANLONGDONG)
                {
                    CameraLogicHelper.Instance.FastRecoverCamera(targetObj.rootTransform.rotation.eulerAngles.y - 25.0f);
                }
                else
                {
                    CameraLogicHelper.Instance.FastRecoverCamera(targetObj.rootTransform.rotation.eulerAngles.y);
                }
            }

        }
    }

    static IEnumerator DelayToContinue()
    {
        yield return new WaitForSeconds(0.1f);
        GameManager.gameManager.PlayerDataPool.MiniMapData.ContinueShiLiPregmentMove();
    }
}
