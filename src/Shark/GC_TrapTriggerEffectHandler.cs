/*
 * Switches a trap's effect when the server reports that it was triggered. The end effect is
 * stopped, the start effect is played, and the model is hidden if the reply asks for it.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_TrapTriggerEffectHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_TrapTriggerEffect _msg = msg as GC_DispatchEventList.GC_TrapTriggerEffect;
            if (_msg == null) return;

            // The as-cast returns null both for a missing object and for one that is not an
            // Obj_Trap, and both cases stop here.
            Obj_Trap _trap = Singleton<ObjManager>.Instance.FindObjInScene(_msg.TrapObjId) as Obj_Trap;
            if (_trap == null)
                return;

            _trap.StopEffect(_msg.EndEffectId, true);
            _trap.PlayEffect(_msg.StartEffectId);
            if(_msg.IsHideModel)
            {
                _trap.HideModel();
            }
        }
    }
}
