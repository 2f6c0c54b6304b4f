/*
 * Shows a flower effect, the item table's UseParamSec for the flower id, attached to the object
 * named Camera. While the running scene is 55 or 101, the message is ignored.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;
using Games.GlobeDefine;

public class GC_FlowerEffect_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_FlowerEffect_Ret ackMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_FlowerEffect_Ret;

        if( null == ackMsg )
            return;

        int runingscene = GameManager.gameManager.RunningScene;
        if( runingscene == 55 || runingscene == 101 )
            return;

        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById( ackMsg.FlowerId );

        // GameObject.Find returns null when no active object is named Camera.
        GameObject cameobject = GameObject.Find( "Camera" );
        EffectManager.Instance.CreateEffect( data.UseParamSec, cameobject );
    }        
}
