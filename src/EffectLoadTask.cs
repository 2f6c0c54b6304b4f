/*
 * Carries an effect path, its AddEffectData and one extra value from CreateOne to Execute, which
 * hands them, along with the loaded instance, to the stored callback.
 */
using Games;
using Games.GlobeDefine;
using Games.LogicObj;
using UnityEngine;

class EffectLoadTask : LoadTask
{

    /// <summary>
    /// The callback receives the effect data and the extra value exactly as they were given to
    /// CreateOne.
    /// </summary>
    public delegate void OnEffectLoad(string path, GameObject instGo, EffectLogic.AddEffectData paramData, object param);
    EffectLogic.AddEffectData m_paramData;
    EffectLoadTask.OnEffectLoad m_delFun = null;

    object m_Param = null;

    public EffectLoadTask CreateOne(string path, EffectLogic.AddEffectData paramData, EffectLoadTask.OnEffectLoad delFun, GameObject objOwner, object Param = null)
    {
        base.createOne(path, objOwner);
        Path = path;
        Owner = objOwner;
        m_paramData = paramData;
        m_delFun = delFun;
        m_Param = Param;

        return this;
    }

    public override LoadTask.TaskType GetTaskType()
    {
        return TaskType.EffectLaoder;
    }

    public override void Execute()
    {
        // The instance is passed on as it is, so the callback must handle a missing instance
        // itself.
        m_delFun(Path, InstGO, m_paramData, m_Param);
    }
}
