/*
 * Moves the main player to a spot given by the server. A posY of 0 means a ground move: the height
 * comes from the terrain, the facing is converted by DirServerToClient, and movement stops. A
 * nonzero posY is applied only while the player is flying and ends the flight. Both paths restart
 * the camera's auto-pathing when a CameraLogicHelper exists.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;
using Games.LogicObj;

public class GCTransmitHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_TRANSMIT rec = msg as Shark.GC_DispatchEventList.GC_TRANSMIT;

        if (rec == null)
            return;

        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        // Bails out when rootObj converts to false, as well as when there is no main player.
        if (mainPlayer == null || !(bool)mainPlayer.rootObj)
            return;
        if (mainPlayer.IsDie() == true)
            return;

        if (rec.posY == 0)
        {
            // The nav agent is off during the position write and is re-enabled afterwards, so the
            // position is set directly rather than through the agent.
            mainPlayer.NavAgent.enabled = false;
            mainPlayer.Position = Games.Scene.ActiveScene.GetTerrainPosition(new Vector3(rec.posX, 0, rec.posZ));
            mainPlayer.ObjTransform.rotation = ixlavo.hotfix.Utils.DirServerToClient(rec.faceDir);
            mainPlayer.NavAgent.enabled = true;
            mainPlayer.StopMove();
            if (CameraLogicHelper.Instance != null)
                CameraLogicHelper.Instance.StartAutoPathingCamera();
        }
        else if (mainPlayer.IsFlying)
        {
            mainPlayer.Position = new Vector3(rec.posX, rec.posY, rec.posZ);
            mainPlayer.ObjTransform.rotation = ixlavo.hotfix.Utils.DirServerToClient(rec.faceDir);
            mainPlayer.StopFly();
            if (CameraLogicHelper.Instance != null)
                CameraLogicHelper.Instance.StartAutoPathingCamera();
        }

    }
}
