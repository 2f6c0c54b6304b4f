using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads and unloads the asset bundles under one folder, one loader per asset path. In bundle mode
/// an asset's bundle is its path in lower case with BundleExtension, and the asset inside it is
/// named by the last part of the path; without bundle mode (the editor) assets load straight
/// through EditorNoneABLoadFun.
/// </summary>
public class BundleManager
{
    public delegate void LoadSingleFinish(string path, GameObject instGo, object param1, object param2, object param3);

    public const string BundleExtension = ".ab";
    /// <summary>
    /// Where the editor keeps the assets that the bundles are built from.
    /// </summary>
    public const string EditorAssetFolder = "Assets/Res/";

    public Func<string, Type, UnityEngine.Object> EditorNoneABLoadFun = null;

    private string m_strRoot = "";
    private bool m_bEncrypt = false;
    private bool m_bIsAbMode = true;
    private Dictionary<string, AssetBundleLoader> m_dicLoader = new Dictionary<string, AssetBundleLoader>();

    public bool IsAbMode
    {
        get { return m_bIsAbMode; }
    }

    public void Init(string strRoot, bool bEncrypt, bool bIsAbMode)
    {
        m_strRoot = strRoot;
        m_bEncrypt = bEncrypt;
        m_bIsAbMode = bIsAbMode;
    }

    /// <summary>
    /// The loader of strPath, loading its bundle the first time. A loader whose bundle cannot be
    /// read is complete with no bundle info.
    /// </summary>
    public AssetBundleLoader GetLoader(string strPath, bool bLoadMainObject, float fLifeTime)
    {
        AssetBundleLoader loader;
        if (m_dicLoader.TryGetValue(strPath, out loader) && loader.isComplete)
        {
            if (bLoadMainObject && loader.bundleInfo != null && loader.bundleInfo.mainObject == null)
            {
                loader.bundleInfo.mainObject = LoadMainObject(strPath, loader.bundleInfo.bundle);
            }
            loader.KeepFor(fLifeTime);
            return loader;
        }

        loader = new AssetBundleLoader(strPath);
        BundleInfo info = null;
        if (m_bIsAbMode)
        {
            AssetBundle bundle = LoadBundle(m_strRoot + "/" + strPath.ToLower() + BundleExtension);
            if (bundle != null)
            {
                info = new BundleInfo();
                info.bundle = bundle;
                if (bLoadMainObject)
                {
                    info.mainObject = LoadMainObject(strPath, bundle);
                }
            }
        }
        else if (EditorNoneABLoadFun != null)
        {
            info = new BundleInfo();
            info.mainObject = EditorNoneABLoadFun(EditorAssetFolder + strPath + ".prefab", typeof(UnityEngine.Object));
        }
        else
        {
            Debug.LogError("BundleManager: no asset loader for " + strPath);
        }
        if (info != null)
        {
            info.minLifeTime = fLifeTime;
            info.lastUseTime = Time.time;
        }
        loader.bundleInfo = info;
        loader.isComplete = true;
        m_dicLoader[strPath] = loader;
        return loader;
    }

    /// <summary>
    /// Encrypted bundles are decrypted by the main side's decoder before loading; this build has
    /// none, so an encrypted bundle file is not read. A missing file is missing art, which the
    /// engine loads as a blank placeholder.
    /// </summary>
    private AssetBundle LoadBundle(string strFile)
    {
        if (m_bEncrypt && File.Exists(strFile))
        {
            Debug.LogError("BundleManager: " + strFile + " is encrypted and this build has no decoder");
            return null;
        }
        return AssetBundle.LoadFromFile(strFile);
    }

    private static UnityEngine.Object LoadMainObject(string strPath, AssetBundle bundle)
    {
        if (bundle == null)
        {
            return null;
        }
        return bundle.LoadAsset(Path.GetFileName(strPath));
    }

    /// <summary>
    /// Unloads the bundles that nothing uses and whose life time has passed.
    /// </summary>
    public void UnloadUnused()
    {
        float fNow = Time.time;
        List<string> lstRemove = new List<string>();
        foreach (KeyValuePair<string, AssetBundleLoader> kv in m_dicLoader)
        {
            if (kv.Value.IsExpired(fNow))
            {
                lstRemove.Add(kv.Key);
            }
        }
        for (int i = 0; i < lstRemove.Count; i++)
        {
            m_dicLoader[lstRemove[i]].Unload();
            m_dicLoader.Remove(lstRemove[i]);
        }
    }

    public void Unload(AssetBundleLoader loader)
    {
        AssetBundleLoader cur;
        if (m_dicLoader.TryGetValue(loader.path, out cur) && cur == loader)
        {
            m_dicLoader.Remove(loader.path);
        }
        loader.Unload();
    }

    /// <summary>
    /// The login screens share the folder of the login window; once its group closes, their
    /// bundles that nothing uses are unloaded.
    /// </summary>
    public static void ReleaseLoginBundle()
    {
        if (ABManagerConvert.inst == null)
        {
            return;
        }
        BundleManager manager = ABManagerConvert.inst.abManager;
        string strLoginPath = "UI/" + UIPathData.GetUIPathData(UIInfo.UILoginInfo).path;
        string strFolder = strLoginPath.Substring(0, strLoginPath.LastIndexOf('/') + 1);
        List<AssetBundleLoader> lstRelease = new List<AssetBundleLoader>();
        foreach (KeyValuePair<string, AssetBundleLoader> kv in manager.m_dicLoader)
        {
            if (kv.Key.StartsWith(strFolder) && kv.Value.RefCount <= 0)
            {
                lstRelease.Add(kv.Value);
            }
        }
        for (int i = 0; i < lstRelease.Count; i++)
        {
            manager.Unload(lstRelease[i]);
        }
    }
}
