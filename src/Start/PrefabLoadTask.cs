using UnityEngine;

/// <summary>
/// Loads a prefab, makes an instance of it and hands the instance to the callback with up to three
/// parameters of the caller.
/// </summary>
public class PrefabLoadTask : LoadTask
{
    public delegate void OnPrefabLoad(GameObject instGo, object param1, object param2, object param3);

    private OnPrefabLoad m_delFun = null;
    private object m_Param1 = null;
    private object m_Param2 = null;
    private object m_Param3 = null;

    public PrefabLoadTask CreateOne(string path, OnPrefabLoad delFun, GameObject objOwner, object param1 = null, object param2 = null, object param3 = null)
    {
        base.createOne(path, objOwner);
        m_delFun = delFun;
        m_Param1 = param1;
        m_Param2 = param2;
        m_Param3 = param3;
        return this;
    }

    public override TaskType GetTaskType()
    {
        return TaskType.PrefabLoader;
    }

    /// <summary>
    /// Without an instance (the bundle did not load) the callback is not called.
    /// </summary>
    public override void Execute()
    {
        if (InstGO == null || m_delFun == null)
        {
            return;
        }
        m_delFun(InstGO, m_Param1, m_Param2, m_Param3);
    }
}
