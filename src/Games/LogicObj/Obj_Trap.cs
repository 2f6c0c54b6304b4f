/*
 * Places a trap on the terrain from server init data, sizes its capsule collider from a model
 * table row, and decides whether its model and effects are shown. Model and effect visibility
 * depend on player preference flags and on whether the main player's ServerID matches the stored
 * owner id, with a local hide flag that also overrides the model.
 */
using UnityEngine;
using Shark;

namespace Games.LogicObj
{
    public class Obj_Trap : Obj
    {
        private bool IsHideModel;
        /// <summary>
        /// Stays -1 until Init copies the owner's server id, which is compared with the main
        /// player's ServerID to tell the owner's trap from other players' traps.
        /// </summary>
        private int m_OwnerObjId = -1;

        public override void Awake()
        {
            base.Awake();

            IsHideModel = false;
            m_OwnerObjId = -1;
        }

        public bool Init(Obj_Trap_Init_Data initData)
        {
            if (null == m_ObjTransform)
            {
                m_ObjTransform = rootTransform;
            }

            ServerID = initData.m_ServerID;
            ModelID = initData.ModelId;
            m_OwnerObjId = initData.m_OwnerObjId;

            // Only X and Z come from the init data; the height is taken from the terrain at that
            // point.
            m_ObjTransform.position = Games.Scene.ActiveScene.GetTerrainPosition(new Vector3(initData.m_fX, 0, initData.m_fZ));

            //模型修改碰撞盒
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(ModelID);
            CapsuleCollider collider = m_ObjTransform.GetComponent<CapsuleCollider>();
            if (null != collider && null != charModel)
            {
                // Table sizes are divided by Scale, so ModelHeight 2 with Scale 2 gives height 1;
                // a center at half height makes the capsule span local Y 0 to height.
                collider.height = charModel.ModelHeight / charModel.Scale;
                collider.radius = charModel.ModelRadius / charModel.Scale;
                collider.center = new Vector3(0f, collider.height / 2, 0f);

                //特效
                ObjEffectLogic = CheckAndAddComp<EffectLogic>(rootObj);
                InitEffect();
            }

            return true;
        }
        public void HideModel()
        {
            IsHideModel = true;
            ModelNode.SetActive(!IsHideModel);
        }
        //仅隐藏模型，不隐藏特效
        public void ResetModelActive()
        {
            // A HideModel call wins over preferences; otherwise the model hides only when the
            // preference is on and a main player exists whose id differs from the owner.
            bool Result = true;
            if (true == IsHideModel)
            {
                Result = false;
            }
            else
            {
                if (PlayerPreferenceData.SystemHidePlayerModel)
                {
                    Obj_MainPlayer curMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                    if (curMainPlayer != null && curMainPlayer.ServerID != m_OwnerObjId)
                    {
                        Result = false;
                    }
                }
            }

            ModelNode.SetActive(Result);
        }
        public void ResetEffect()
        {
            // Uses the same owner test as the model but ignores the HideModel flag; nothing
            // happens if Init never created the effect logic.
            bool Result = true;
            if (PlayerPreferenceData.SystemPlayerEffect)
            {
                Obj_MainPlayer curMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (curMainPlayer != null && curMainPlayer.ServerID != m_OwnerObjId)
                {
                    Result = false;
                }
            }

            if (null != ObjEffectLogic)
            {
                ObjEffectLogic.SetShowEffect(Result);
            }
        }
    }
}
