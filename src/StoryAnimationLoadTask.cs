/*
 * Passes the loaded story animation to StoryManager only when the bundle info and its main object
 * exist; otherwise it logs an error with the path.
 */
using Games;
using Games.Events;
using Shark;
using UnityEngine;

class StoryAnimationLoadTask : LoadTask
{
    
    public override LoadTask.TaskType GetTaskType()
    {
        return TaskType.StoryAnimationLoader;
    }

    public StoryAnimationLoadTask CreateOne(string path)
    {
        base.createOne(path, null);
        Path = path;
        return this;
    }

    public override void Execute()
    {
        if (ABLoader.bundleInfo != null && ABLoader.bundleInfo.mainObject != null)
            Singleton<StoryManager>.Instance.OnStoryLoad(InstGO);
        else
        {
            Debug.LogErrorFormat("StoryAnimationLoadTask: load {0} fail", Path);
        }
    }
}
