using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Loads an animation's bundle (the clip is not instantiated) and hands its main object to the
    /// callback, with the clip name and action type that the caller asked it for and the owner. A
    /// bundle without a main object calls nothing.
    /// </summary>
    public class AnimationLoadTask : LoadTask
    {
        public delegate void OnAnimationLoad(Object animation, string clipName, int nActionType, GameObject owner);

        private OnAnimationLoad m_delFun = null;
        private string m_ClipName = null;
        private int m_nActionType = 0;

        public AnimationLoadTask CreateOne(string path, OnAnimationLoad delFun, string clipName, int nActionType, GameObject objOwner)
        {
            base.createOne(path, objOwner, false);
            m_delFun = delFun;
            m_ClipName = clipName;
            m_nActionType = nActionType;
            return this;
        }

        public override TaskType GetTaskType()
        {
            return TaskType.AnimationLoader;
        }

        public override void Execute()
        {
            if (m_delFun == null || ABLoader == null || ABLoader.bundleInfo == null || ABLoader.bundleInfo.mainObject == null)
            {
                return;
            }
            m_delFun(ABLoader.bundleInfo.mainObject, m_ClipName, m_nActionType, Owner);
        }
    }
}
