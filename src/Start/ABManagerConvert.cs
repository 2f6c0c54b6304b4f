using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset loader the first scene's game-manager object holds: it takes load tasks, runs them a
/// frame later through its bundle manager (abManager), keeps count of which objects use which
/// bundle, and takes back the instances it made.
/// </summary>
public class ABManagerConvert : MonoBehaviour
{
    public static ABManagerConvert inst = null;

    private BundleManager m_abManager = new BundleManager();
    private List<LoadTask> m_lstTask = new List<LoadTask>();
    private Action m_onInitFinish = null;
    private Action<AssetBundleLoadProgress> m_onProcess = null;
    private AssetBundleLoadProgress m_Progress = new AssetBundleLoadProgress();
    /// <summary>
    /// The bundles each owner object uses.
    /// </summary>
    private Dictionary<GameObject, List<AssetBundleLoader>> m_dicReference = new Dictionary<GameObject, List<AssetBundleLoader>>();
    /// <summary>
    /// The bundle each instance was made from.
    /// </summary>
    private Dictionary<GameObject, AssetBundleLoader> m_dicInstance = new Dictionary<GameObject, AssetBundleLoader>();

    public BundleManager abManager
    {
        get { return m_abManager; }
    }

    /// <summary>
    /// Bundles are used everywhere but in the editor, which loads assets straight from its folder.
    /// </summary>
    public bool MIsAbMob
    {
        get { return m_abManager.IsAbMode; }
    }

    /// <summary>
    /// True while a task is queued or running.
    /// </summary>
    public bool IsCurrentLoading
    {
        get { return m_lstTask.Count > 0; }
    }

    void Awake()
    {
        inst = this;
    }

    void OnDestroy()
    {
        if (inst == this)
        {
            inst = null;
        }
    }

    /// <summary>
    /// strPath: the folder of the bundles. onFinish runs on the next frame, once the caller has set
    /// up the bundle manager (EditorNoneABLoadFun, RegistProcess).
    /// </summary>
    public void Init(string strPath, Action onFinish, bool bEncrypt)
    {
        m_abManager.Init(strPath, bEncrypt, !EnvHelper.instance.IsUnity_Editor());
        m_onInitFinish = onFinish;
    }

    public void RegistProcess(Action<AssetBundleLoadProgress> onProcess)
    {
        m_onProcess += onProcess;
    }

    public void AddLoadTask(LoadTask task)
    {
        if (task == null)
        {
            return;
        }
        m_lstTask.Add(task);
        m_Progress.total++;
    }

    public List<AssetBundleLoader> GetReferenceList(GameObject owner)
    {
        List<AssetBundleLoader> list;
        m_dicReference.TryGetValue(owner, out list);
        return list;
    }

    /// <summary>
    /// Lets go of a bundle that a task or owner held; bUnload unloads it at once when nothing else
    /// uses it.
    /// </summary>
    public void RemoveLoader(AssetBundleLoader loader, bool bUnload)
    {
        if (loader == null)
        {
            return;
        }
        loader.Release();
        foreach (List<AssetBundleLoader> list in m_dicReference.Values)
        {
            list.Remove(loader);
        }
        if (bUnload && loader.RefCount <= 0)
        {
            m_abManager.Unload(loader);
        }
    }

    /// <summary>
    /// Takes back an object: it is destroyed, and the bundles it was made from or used are let go.
    /// </summary>
    public void Recycle(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        AssetBundleLoader loader;
        if (m_dicInstance.TryGetValue(go, out loader))
        {
            m_dicInstance.Remove(go);
            loader.Release();
        }
        List<AssetBundleLoader> list;
        if (m_dicReference.TryGetValue(go, out list))
        {
            m_dicReference.Remove(go);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Release();
            }
        }
        Destroy(go);
    }

    void Update()
    {
        if (m_onInitFinish != null)
        {
            Action onFinish = m_onInitFinish;
            m_onInitFinish = null;
            onFinish();
        }

        // Tasks queued while these run wait for the next frame.
        int nCount = m_lstTask.Count;
        for (int i = 0; i < nCount && m_lstTask.Count > 0; i++)
        {
            LoadTask task = m_lstTask[0];
            m_lstTask.RemoveAt(0);
            RunTask(task);
        }
        if (m_lstTask.Count == 0)
        {
            m_Progress.total = 0;
            m_Progress.complete = 0;
        }

        m_abManager.UnloadUnused();
    }

    private void RunTask(LoadTask task)
    {
        AssetBundleLoader loader = m_abManager.GetLoader(task.Path, task.NeedPreLoad, task.LifeTime);
        task.ABLoader = loader;
        if (task.NeedInstantiate && loader.bundleInfo != null && loader.bundleInfo.mainObject != null)
        {
            GameObject instGo = Instantiate(loader.bundleInfo.mainObject) as GameObject;
            if (instGo != null)
            {
                // Instances keep the asset's name: windows and items are looked up by it.
                instGo.name = loader.bundleInfo.mainObject.name;
                loader.Retain();
                m_dicInstance[instGo] = loader;
            }
            task.InstGO = instGo;
        }
        if (task.Owner != null)
        {
            List<AssetBundleLoader> list;
            if (!m_dicReference.TryGetValue(task.Owner, out list))
            {
                list = new List<AssetBundleLoader>();
                m_dicReference[task.Owner] = list;
            }
            loader.Retain();
            list.Add(loader);
        }
        task.Finished = true;
        m_Progress.complete++;
        if (m_onProcess != null)
        {
            m_onProcess(m_Progress);
        }
        task.Execute();
    }
}
