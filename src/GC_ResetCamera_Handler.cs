/*
 * Starts the auto-pathing camera when a reset-camera message arrives with its Type field present.
 * The value of Type is not examined.
 */
using UnityEngine;
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_ResetCamera_Handler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_ResetCamera resetCamera = msg as GC_SearchFriend_Ret.GC_ResetCamera;
        
        // Unlike the other handlers, there is no null check after the as-cast.
        if (resetCamera.TypeSpecified)
            CameraLogicHelper.Instance.StartAutoPathingCamera();
    }
}
