/*
 * Drives a wing model's animation so it follows the character it is attached to. Init finds the
 * wing's dummy child, attaches an animation controller there, sets its resource path, then syncs
 * to the character's current animation. Play forwards an animation id only while the root object
 * is active and the character's fly-animation check allows it.
 */
using Games.Animation_Modle;
using Shark;
using Games.GlobeDefine;
using UnityEngine;

namespace Games.LogicObj
{
    public class Obj_Wing : Obj
    {
        private Tab_CharWing m_CharWing;
        private AnimationLogic m_AnimLogic;
        private Obj_Character m_ObjCahracter;

        public override void Awake()
        {
            base.Awake();

            m_CharWing = null;
            m_AnimLogic = null;
            m_ObjCahracter = null;
        }


        public override void Dispose()
        {
            base.Dispose();

            m_CharWing = null;
            m_AnimLogic = null;
            m_ObjCahracter = null;
        }

        public void Init(Tab_CharWing vCharWing, Obj_Character vCharacter)
        {
            m_CharWing = vCharWing;
            m_ObjCahracter = vCharacter;

            // The child named by Dummy in the wing table row is where the animation controller
            // lives.
            Transform wingTransform = rootTransform.Find(m_CharWing.Dummy);

            //动画控制器
            if (null == m_AnimLogic)
            {
                m_AnimLogic = CheckAndAddComp<AnimationLogic>(wingTransform.gameObject);
            }

            m_AnimLogic.InitState(wingTransform.gameObject);
            m_AnimLogic.AnimResFilePath = vCharWing.AnimPath;

            if (null != m_ObjCahracter)
            {
                Play(m_ObjCahracter.AnimLogic.CurAnimId);
            }
        }

        public void Play(int animId)
        {
            if (null == rootObj)
            {
                return;
            }

            if (!rootObj.activeSelf)
            {
                return;
            }

            //判断翅膀是否需要播放动画
            if (m_ObjCahracter.IsFlyAnimationLimit((CharacterDefine.CharacterAnimId)m_ObjCahracter.AnimLogic.CurAnimId))
            {
                m_AnimLogic.Play(animId);
            }
        }
    }
}
