/*
 * On a zero Result, looks up the target NPC in Tab_SceneNpc, closes UI 158 and starts an auto path
 * to the NPC's scene position. When the path completes, OnSelectNPC selects that NPC as the main
 * player's target.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using Games.LogicObj;
using UnityEngine;

public class GC_LeaveForMailNpc_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_LeaveForMailNpc_Ret vMsg = msg as GC_LeaveForMailNpc_Ret;
        if (vMsg == null)
        {
            return;
        }

        if (vMsg.Result == 0)
        {
            Tab_SceneNpc vTabNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(vMsg.NpcId);
            Tab_RoleBaseAttr vTabNpcData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vTabNpc.DataID);
            float mPosX = vTabNpc.PosX;
            // The table's PosZ becomes the second ground coordinate, because AutoSearchPoint takes
            // a scene id plus two floats.
            float mPosY = vTabNpc.PosZ;
            int mSceneId = vTabNpc.SceneID;
            if (null != vTabNpcData)
            {
                Debug.Log("GC_LeaveForMailNpc_RetHandler");
                UIManager.CloseUI(158);
                AutoSearchPoint mTargetPos = new AutoSearchPoint(mSceneId, mPosX, mPosY, -1);
                mTargetPos.ChangeSenceType = 2;
                // vTabNpc.DataID is passed through as the callback parameter and arrives as
                // vParams[0].
                GameManager.gameManager.AutoSearch.BuildPath(mTargetPos, true, true, 2, OnSelectNPC, vTabNpc.DataID);
            }
        }
    }

    /// <summary>
    /// Finds the scene character whose role base id matches the passed DataID; if none is found,
    /// nothing is selected.
    /// </summary>
    static private void OnSelectNPC(object[] vParams)
    {
        int mNpcID = (int)vParams[0];
        Obj_Character vo_Character = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(mNpcID, true);
        if (null != vo_Character)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(vo_Character);
        }
    }
}
