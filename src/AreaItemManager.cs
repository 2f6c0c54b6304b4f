/*
 * Creates and tracks one AreaItem per mission whose enter-area target lies in the running scene,
 * keyed by mission id. Items are built under the active scene's AreaItem node, and removal hands
 * each component back to the factory before destroying its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class AreaItemManager
{
    Dictionary<int, AreaItem> m_dictAreaItem = new Dictionary<int, AreaItem>();

    public void InitSceneAreaItem()
    {
        // Each id returned here is looked up as a Tab_MissionBase key and passed on as a mission
        // id; ids with no row are skipped.
        List<int> vAreaIds = GameManager.gameManager.MissionManager.GetMissionsEnterArea();
        for (int index = 0; index < vAreaIds.Count; ++index)
        {
            int nAreaId = vAreaIds[index];
            if (DataInstance<Tab_MissionBase>.Instance.GetDataById(nAreaId) == null)
            {
                continue;
            }

            AddAreaItem(nAreaId);
        }
    }

    public void AddAreaItem(int nMissionId)
    {
        Tab_MissionBase vData1 = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
        if (vData1 != null)
        {
            Tab_MissionEnterArea vData = DataInstance<Tab_MissionEnterArea>.Instance.GetDataById(vData1.LogicID);
            // Rows for other scenes and missions that already have an item are skipped, so
            // repeated calls add nothing.
            if (vData != null && vData.TargetSceneID == GameManager.gameManager.RunningScene && !m_dictAreaItem.ContainsKey(nMissionId))
            {
                // The object is named by area id while the dictionary key is the mission id.
                GameObject vGameObj = new GameObject(string.Format("AreaItem_{0}", vData.TargetAreaId));
                {
                    GameObject vNumberRootObj = new GameObject("EffectPoint");
                    vNumberRootObj.transform.parent = vGameObj.transform;
                }

                // 添加组件
                vGameObj.transform.parent = GameManager.gameManager.ActiveScene.AreaItem.transform;
                AreaItem vAreaItem = ComponetFactory.Inst.CheckAndCreateComponent<AreaItem>(vGameObj);
                vAreaItem.Init(vData);

                m_dictAreaItem.Add(nMissionId, vAreaItem);
            }
        }
    }

    public void RemoveAreaItem(int nId)
    {
        if (m_dictAreaItem.ContainsKey(nId))
        {
            AreaItem vItem = m_dictAreaItem[nId];
            m_dictAreaItem.Remove(nId);

            // The GameObject reference is taken first so it can still be destroyed after the
            // factory removes the component.
            GameObject vObj = vItem.rootObj;
            ComponetFactory.Inst.RemoveComponent(vItem);
            GameObject.Destroy(vObj);
        }
    }

    public void ClearAreaItem()
    {
        //全清掉
        var vEnumerator = m_dictAreaItem.GetEnumerator();
        while (vEnumerator.MoveNext())
        {
            GameObject vObj = vEnumerator.Current.Value.rootObj;
            ComponetFactory.Inst.RemoveComponent(vEnumerator.Current.Value);
            GameObject.Destroy(vObj);
        }
        // Clearing happens after the loop because changing a Dictionary while enumerating it
        // throws InvalidOperationException.
        vEnumerator.Dispose();
        m_dictAreaItem.Clear();
    }
}
