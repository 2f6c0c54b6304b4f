/*
 * Once the table bundle loads, a coroutine loads all of its assets asynchronously and indexes them
 * by name plus ".txt". It then hands ReadTxtTable as the reader and OnReadFinish as the completion
 * call to DataProviderConver. When reading ends, GameManager is flagged and the loader is removed.
 */
using Games;
using UnityEngine;
using Shark;
using System.IO;
using System.Collections.Generic;

class TablesLoadTask : LoadTask {

    long time1 = 0;
    AssetBundleLoader m_abLoader; //AB包加载器


    public TablesLoadTask CreateOne(string ResPath)
    {
        base.createOne(ResPath, null, false);
        Path = ResPath;
        time1 = System.DateTime.Now.Ticks;
        LifeTime = 10;

        return this;
    }

    public override LoadTask.TaskType GetTaskType()
    {
        return TaskType.TablesLoader;
    }

    public override void Execute()
    {
        //加载完成
        m_abLoader = ABLoader;
        StartCoroutineManager.inst.StartCoroutine(ReadAllTables());

    }

    Dictionary<string, TextAsset> m_dicTxt = new Dictionary<string, TextAsset>();

    public System.Collections.IEnumerator ReadAllTables()
    {
        time1 = System.DateTime.Now.Ticks;
        AssetBundleRequest req = m_abLoader.bundleInfo.bundle.LoadAllAssetsAsync();
        // Yields once per frame until the async load is done.
        while (!req.isDone)
            yield return 0;
        Object[] assets = req.allAssets;
        for (int i = 0; i < assets.Length; i++)
        {
            // An asset named Item becomes the key "Item.txt"; Add throws if two assets share a
            // name.
            m_dicTxt.Add(assets[i].name + ".txt", assets[i] as TextAsset);
        }

        DataProviderConver.inst.ClientInit(ReadTxtTable, OnReadFinish);
    }

    private void OnReadFinish()
    {
        GameManager.gameManager.IsFinishReadTables = true;

        GameManager.gameManager.ABManager.RemoveLoader(m_abLoader, true);
    }

    public string ReadTxtTable(string path)
    {
        TextAsset txt = null;
        // The path is cut after its first slash, so "Tables/Item.txt" looks up "Item.txt", and a
        // path with no slash is used whole; an unknown table returns null.
        if (m_dicTxt.TryGetValue(path.Substring(path.IndexOf("/") + 1), out txt))
        {
            return txt.text;
        }
        return null;
    }

}
