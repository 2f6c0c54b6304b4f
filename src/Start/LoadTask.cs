using UnityEngine;

/// <summary>
/// One asset load queued on the bundle manager (ABManagerConvert.AddLoadTask). The manager loads
/// the bundle of Path, makes an instance of its main object when the task asks for one, marks the
/// task Finished and calls Execute.
/// </summary>
public abstract class LoadTask
{
    public enum TaskType
    {
        UILoader,
        PrefabLoader,
        EffectLaoder,
        ChairLoader,
        TextureLoader,
        SceneLoader,
        TablesLoader,
        StoryAnimationLoader,
        PreloadLoader,
        AnimationLoader,
    }

    /// <summary>
    /// Seconds a bundle stays loaded after its last user lets it go; -1 keeps it for good.
    /// </summary>
    public const float DefaultLifeTime = 5;

    public string Path;
    /// <summary>
    /// The object the loaded bundle is counted against (GetReferenceList); may be null.
    /// </summary>
    public GameObject Owner;
    /// <summary>
    /// Whether the bundle's main object is loaded before Execute; a scene bundle has none.
    /// </summary>
    public bool NeedPreLoad = true;
    public bool NeedInstantiate = true;
    public float LifeTime = DefaultLifeTime;
    public GameObject InstGO;
    public AssetBundleLoader ABLoader;
    public bool Finished = false;

    protected void createOne(string path, GameObject owner, bool bInstantiate = true)
    {
        Path = path;
        Owner = owner;
        NeedInstantiate = bInstantiate;
        NeedPreLoad = true;
        LifeTime = DefaultLifeTime;
        InstGO = null;
        ABLoader = null;
        Finished = false;
    }

    public abstract TaskType GetTaskType();

    public abstract void Execute();
}
