/*
 * Plays a buff effect on a scene object, optionally at a ground position. If the object is not yet
 * in the scene, the effect id is added to the init data of a showing npc instead.
 */
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_ShowBuff_Effect_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_ShowBuff_Effect _msg = msg as GC_DispatchEventList.GC_ShowBuff_Effect;
            if (_msg == null) return;
			
            Obj _obj = Singleton<ObjManager>.Instance.FindObjInScene(_msg.targetId);
            if (_obj == null)
            {
                // If no such init data exists, the effect is dropped. This path adds the id
                // without the positive-id check used below.
                Obj_Init_Data _initData = Singleton<ObjManager>.Instance.GetInitDataFromShowingNpc(_msg.targetId);
                if (_initData != null)
                {
                    _initData.EffectList.Add(_msg.effectId);
                }
                return;
            }
            if (_msg.effectId > 0)
            {
                // The positioned form needs both posX and posZ. The y value starts at 0 and is
                // handed to SetEffectPos.
                if (_msg.posXSpecified && _msg.posZSpecified)
                {
                    _obj.PlayEffect(_msg.effectId, SetEffectPos, new Vector3(_msg.posX, 0, _msg.posZ));
                }
                else
                {
                    _obj.PlayEffect(_msg.effectId);
                }
            }
        }

        /// <summary>
        /// This is the callback for PlayEffect. It ignores a null object or a pos that is not a
        /// Vector3; otherwise it moves the object to the position ActiveScene.GetTerrainPosition
        /// returns for pos.
        /// </summary>
        public static void SetEffectPos(GameObject go, object pos)
        {
            if (go == null)
            {
                return;
            }
            if (!(pos is Vector3))
            {
                return;
            }

            Vector3 targetPos = (Vector3)pos;
            go.transform.position = ActiveScene.GetTerrainPosition(targetPos);
        }
    }
}
