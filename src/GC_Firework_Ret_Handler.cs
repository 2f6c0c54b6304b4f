/*
 * Plays a firework effect, the item table's UseParamSec for the firework id, on a target object at
 * the server-given x and z. When the target is not in the scene, the effect id is added to that
 * id's showing-NPC init data instead and nothing plays now.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;
using Games.LogicObj;

public class GC_Firework_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_FireWork_Ret ackMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_FireWork_Ret;

        if( null == ackMsg )
            return;

        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById( ackMsg.FireworkId );

        Obj obj = ObjManager.Instance.FindObjInScene( ackMsg.targetId );
        if (obj == null)
        {
            Obj_Init_Data initData = ObjManager.Instance.GetInitDataFromShowingNpc(ackMsg.targetId);
            if (initData != null)
            {
                initData.EffectList.Add(data.UseParamSec);
            }
            return;
        }
            
        if(data.UseParamSec > 0)
            obj.PlayEffect( data.UseParamSec, SetPos , new Vector3( ackMsg.m_posx, 0, ackMsg.m_posz) );     
    }

    /// <summary>
    /// Callback given to PlayEffect: the boxed Vector3 built in Execute, such as (12, 0, 30), is
    /// unboxed and passed through GetTerrainPosition, and the result becomes the object's position;
    /// a null object or a non-Vector3 argument returns without any change.
    /// </summary>
    public static void SetPos( GameObject go , object pos )
    {
        if( go == null )
            return;

        if( pos is Vector3 == false )
            return;

        Vector3 position = (Vector3)pos;
        go.transform.position = Games.Scene.ActiveScene.GetTerrainPosition(position);
    }
}
