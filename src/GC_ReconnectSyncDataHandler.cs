/*
 * Reconciles the main player with server state after a reconnect. It aligns dead or alive state,
 * mount, flying and position, and clears blood awakening when the message carries none. It then
 * replaces mission data and current HP and fires refresh events for the task list and head blood
 * bar. Nothing runs if the main player does not exist.
 */
using Shark;
using Lidgren.Network;
using Games;
using Games.GlobeDefine;
using Games.LogicObj;
using UnityEngine;
using ixlavo.hotfix;


public class GC_ReconnectSyncDataHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReconnectSyncData data = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReconnectSyncData;
        if (data == null)
            return;
        Games.LogicObj.Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
            return;

        // Corpse or relife is called only when the two states differ, so a matching state is not
        // played again.
        if (data.IsDie != player.IsDie())
        {
            if (data.IsDie)
                player.OnCorpse();
            else
                player.OnRelife();
        }
        if (data.MountId != player.MountID)
        {
            //如果是组队跳转过程中,什么都不要做,等跳转之后自动上马
            if (!(player.IsTeamLeader() && player.IsInTeamShip()))
                player.RideOrUnMount(data.MountId);
        }
        if (data.IsFlying)
        {
            // A flying player is put straight into fly idle at the server's full 3D position.
            player.GoToFlyIdle(new Vector3(data.PosX, data.PosY, data.PosZ), Vector3.zero, Vector3.zero, 0, -1, false);
        }
        else
        {

            // When the server says not flying but the client still is, the player lands at the
            // server position.
            if (player.IsFlying)
            {
                player.GoToLand(new Vector3(data.PosX, data.PosY, data.PosZ));
            }
            else if (data.isMovingSpecified == false || data.isMoving == false)
            {
                // Y is dropped and taken from the terrain instead. This snap happens only when the
                // server reports no movement or leaves isMoving unset.
                Vector3 pos = new Vector3(data.PosX, 0, data.PosZ);
                pos = Games.Scene.ActiveScene.GetTerrainPosition(pos);
                player.ObjTransform.position = pos;
                player.ObjTransform.rotation = Utils.DirServerToClient(data.FaceDir);
            }

        }

        // When the message has no blood-awake field, a positive local BloodAwakenId is ended by
        // passing -1.
        if (data.isBloodAwakeSpecified == false)
        {
            if (player.BloodAwakenId > 0)
                player.OnBloodAwaken(-1);
        }

        // Mission data is synced before MSG_REFLASH_TASK fires, so the task list redraws from the
        // new data.
        GameManager.gameManager.MissionManager.SyncMissionDict(data.MissionData);
        CEventManager.Instance.FireEvent(EEventType.MSG_REFLASH_TASK);
        GameManager.gameManager.PlayerDataPool.AttrData.CurHp = data.Hp;
        CEventManager.Instance.FireEvent(EEventType.MSG_REFLASH_HEAD_BLOOD);
    }
}
