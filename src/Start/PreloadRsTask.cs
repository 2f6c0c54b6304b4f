using UnityEngine;

/// <summary>
/// Loads a bundle ahead of its use and keeps it loaded for a while; nothing is made from it.
/// </summary>
public class PreloadRsTask : LoadTask
{
    /// <summary>
    /// nLifeTime: seconds the bundle stays loaded once nothing uses it; -1 keeps it for good.
    /// </summary>
    public PreloadRsTask CreateOne(string path, int nLifeTime)
    {
        base.createOne(path, null, false);
        LifeTime = nLifeTime;
        return this;
    }

    public override TaskType GetTaskType()
    {
        return TaskType.PreloadLoader;
    }

    public override void Execute()
    {
    }
}
