/*
 * Applies the loaded texture only when this task's loader is the newest entry in the target's
 * reference list, then releases older loaders that have finished. A slower, older load therefore
 * never overwrites a newer texture. The callback runs either way.
 */
using Games;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 纹理加载任务（包括上层方法回调）
/// </summary>
class TexutrueLoadTask : LoadTask
{
    public delegate void OnTexutrueLoad();

    OnTexutrueLoad OnLoadDel = null;

    UITexture m_targetTex;

    public override LoadTask.TaskType GetTaskType()
    {
        return TaskType.TextureLoader;
    }

    public TexutrueLoadTask CreateOne(string path, UITexture tarTex, OnTexutrueLoad delFun = null)
    {
        base.createOne(path, tarTex.gameObject);
        Path = path;
        m_targetTex = tarTex;
        Owner = tarTex.gameObject;
        OnLoadDel = delFun;

        return this;
    }

    public override void Execute()
    {
        List<AssetBundleLoader> list = GameManager.gameManager.ABManager.GetReferenceList(m_targetTex.gameObject);
        if (list != null && list.Count > 0)
        {
            // For a list [A, B, C] where C is this loader, the texture is set and A and B are
            // released if complete.
            if (list[list.Count - 1] == ABLoader)
                (m_targetTex as UIWidget).mainTexture = ABLoader.bundleInfo.mainObject as Texture;
            // Walking backward keeps RemoveAt from shifting entries not yet visited, and the
            // newest entry is never released.
            for (int i = list.Count - 2; i >= 0; i--)
            {
                if (list[i].isComplete)
                {
                    list[i].Release();
                    list.RemoveAt(i);
                }
            }
        }

        if (null != OnLoadDel)
            OnLoadDel();

    }
}
