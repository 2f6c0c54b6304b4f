/*
 * CreateOne stores the scene name and callback with no owner, no preload and a LifeTime of 0.
 * Execute then exposes the bundle loader through m_ABLoader and calls the callback with the scene
 * name.
 */
using UnityEngine;

public class SceneLoadTask : LoadTask
{
    public delegate void OnSceneLoad(string sceneName);

    OnSceneLoad OnLoadDel = null;
    public AssetBundleLoader m_ABLoader = null; //AB包加载器

    string m_SceneName = null;

    string m_Path = null;

    public override TaskType GetTaskType()
    {
        return TaskType.SceneLoader;
    }

    public SceneLoadTask CreateOne(string path, OnSceneLoad delFun, string strName)
    {
        base.createOne(path, null, false);
        Path = path;
        NeedPreLoad = false;
        m_Path = path;
        OnLoadDel = delFun;
        m_SceneName = strName;
        LifeTime = 0;
        return this;
    }

    public override void Execute()
    {
        // Set before the callback runs, so the callback can already read the loader.
        m_ABLoader = ABLoader;

        if (null != OnLoadDel)
        {
            OnLoadDel(m_SceneName);
        }
    }
}
