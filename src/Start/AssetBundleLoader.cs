using UnityEngine;

/// <summary>
/// A loaded bundle: the bundle, its main object, and how long it stays once unused.
/// </summary>
public class BundleInfo
{
    public AssetBundle bundle;
    public Object mainObject;
    /// <summary>
    /// Seconds the bundle stays loaded after its last user lets it go; -1 keeps it for good.
    /// </summary>
    public float minLifeTime = LoadTask.DefaultLifeTime;
    public float lastUseTime = 0f;
}

/// <summary>
/// The loader of one bundle, shared by every task and instance that uses it. Each user retains it
/// and releases it when done; once none is left and its life time has passed, the bundle manager
/// unloads it.
/// </summary>
public class AssetBundleLoader
{
    public string path;
    public BundleInfo bundleInfo;
    public bool isComplete = false;
    private int m_nRefCount = 0;

    public AssetBundleLoader(string strPath)
    {
        path = strPath;
    }

    public int RefCount
    {
        get { return m_nRefCount; }
    }

    public void Retain()
    {
        m_nRefCount++;
    }

    public void Release()
    {
        if (m_nRefCount > 0)
        {
            m_nRefCount--;
        }
        if (bundleInfo != null)
        {
            bundleInfo.lastUseTime = Time.time;
        }
    }

    /// <summary>
    /// A longer life of a later user wins; -1 (for good) wins over any.
    /// </summary>
    public void KeepFor(float fLifeTime)
    {
        if (bundleInfo == null || bundleInfo.minLifeTime < 0)
        {
            return;
        }
        if (fLifeTime < 0 || fLifeTime > bundleInfo.minLifeTime)
        {
            bundleInfo.minLifeTime = fLifeTime;
        }
    }

    /// <summary>
    /// Unused for at least its life time.
    /// </summary>
    public bool IsExpired(float fNow)
    {
        if (m_nRefCount > 0 || bundleInfo == null || bundleInfo.minLifeTime < 0)
        {
            return false;
        }
        return fNow - bundleInfo.lastUseTime >= bundleInfo.minLifeTime;
    }

    public void Unload()
    {
        if (bundleInfo != null && bundleInfo.bundle != null)
        {
            bundleInfo.bundle.Unload(false);
        }
        bundleInfo = null;
        isComplete = false;
    }
}

/// <summary>
/// How far the queued loads are, for the update screen's progress bar.
/// </summary>
public class AssetBundleLoadProgress
{
    public int total;
    public int complete;
}
