/*
 * Stops an effect on a scene object when the server reports that a buff effect has ended.
 */
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_EndBuff_Effect_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_EndBuff_Effect _msg = msg as GC_DispatchEventList.GC_EndBuff_Effect;
            if (_msg == null) return;

            // Nothing happens when the target object is not found in the scene, or when effectId
            // is zero or negative. StopEffect receives true as its second argument.
            Obj _obj = Singleton<ObjManager>.Instance.FindObjInScene(_msg.targetId);
            if(_obj == null)
                return;
            
            if (_msg.effectId > 0)
                _obj.StopEffect(_msg.effectId,true);
        }
    }
}
