/*
 * Handles a server message carrying a new dimension id. It stores the id in the player data pool,
 * and when the id is 0 it clears the main player's combat state and reapplies the normal animation
 * state. It then shows the camera effect, whatever the id.
 */
using Shark;
using static PlayerData;
using ProtoBuf;
using Games.GlobeDefine;
using Games.LogicObj;
using UnityEngine;
using Games.Item;


public class GCDimensionIdChangeHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_DimensionIdChange gC_DimensionIdChange = msg as GC_DispatchEventList.GC_DimensionIdChange;
        // A null message, or one of another type, returns here and leaves the pool and the camera
        // untouched.
        if (gC_DimensionIdChange == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.DimensionId = gC_DimensionIdChange.DimensionId;
        if (gC_DimensionIdChange.DimensionId == 0)
        {
            // The main player may be absent when the dimension id is 0, so it is null-checked
            // here, as in the coin handler.
            Obj_Character mainPlayer = ObjManager.Instance.MainPlayer;
            if (mainPlayer != null)
            {
                mainPlayer.CombatState = ECombatState.None;
            }
            if (mainPlayer != null && mainPlayer.CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.STATE_NORMAL)
            {
                mainPlayer.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.STATE_NORMAL, -1, true);
            }
        }
        GameManager.gameManager.CameraEffectManager.Show(3);
        return;
    }
}
