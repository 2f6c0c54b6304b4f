/*
 * Keeps a list of loaded effect instances, places each under a target object, and destroys each
 * one when its lifetime ends. A CreateEffect overload queues an asset load with timing data in
 * milliseconds, and OnEffectLoad turns the loaded instance into a UIEffectUnit that is stored in
 * the list. Update must be called every frame. It ticks each unit, and a unit can remove itself
 * through RemoveEffect while being ticked. Changing to a new active scene clears the list without
 * destroying the units.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Shark;

internal class EffectManager
{
    private List<UIEffectUnit> m_lstEffects = new List<UIEffectUnit>();
    private static EffectManager m_sInstance = new EffectManager();
    public static EffectManager Instance
    {
        get { return m_sInstance; }
    }

    /// <summary>
    /// Build index of the scene seen on the last Update; -1 makes the first Update treat the
    /// current scene as new.
    /// </summary>
    private Int32 m_nLastLoadedLevel = -1;
    public static Int64 MissionCompleteTime = -1;

    public void CreateEffect(Int32 nEffectId, GameObject vObjToAttach)
    {
        // Timing comes from the effect table in seconds and is converted to milliseconds, so a
        // DelayTime of 0.5 becomes 500. No group name is set here, so these effects are not
        // matched by RemoveByGroupName.
        Tab_Effect vEffectData = DataInstance<Tab_Effect>.Instance.GetDataById(nEffectId);
        if (null == vEffectData)
            return;

        EffectLogic.AddEffectData vData = new EffectLogic.AddEffectData(vObjToAttach, null, null, null, (int)(vEffectData.DelayTime * 1000), (int)(vEffectData.Duration * 1000));
        GameManager.gameManager.ABManager.AddLoadTask(new EffectLoadTask().CreateOne(vEffectData.Path, vData, OnEffectLoad, vObjToAttach, null));
    }

    public void CreateEffect(string strEffectPath, GameObject vObjToAttach, Int32 nDelayTime, string strGroupName, int nDeleteTime = 5000, EffectLogic.PlayEffectDelegate delPlayEffect = null)
    {
        EffectLogic.AddEffectData vData = new EffectLogic.AddEffectData(vObjToAttach, null, delPlayEffect, null, nDelayTime, nDeleteTime);
        vData._param = strGroupName;

        // Paths are relative to the effect prefab folder. The group name is passed on as the
        // load parameter, so effects made here can be removed by group.
        GameManager.gameManager.ABManager.AddLoadTask(new EffectLoadTask().CreateOne("Prefab/Effect/" + strEffectPath, vData, OnEffectLoad, vObjToAttach, null));
    }

    private void OnEffectLoad(string path, GameObject instGo, EffectLogic.AddEffectData paramData, object scaleParam)
    {
        if (instGo == null)
            return;

        // The callback runs before the instance is parented or activated.
        if (paramData._delPlayEffect != null)
            paramData._delPlayEffect.Invoke(instGo, path);

        UIEffectUnit vEffectUnit = new UIEffectUnit();

        // With no delay, the instance is attached at once under the parent with a reset local
        // transform and starts right away. Otherwise the unit holds it unparented until its delay
        // passes.
        if (0 >= paramData.DelayTime)
        {
            instGo.SetActive(false);
            instGo.transform.parent = paramData._parentObj.transform;
            instGo.transform.localScale = Vector3.one;
            instGo.transform.localPosition = Vector3.zero;
            instGo.transform.localRotation = Quaternion.identity;
            // Milliseconds become seconds here, so 5000 gives 5.0; a negative DeleteTime makes the
            // effect play until removed.
            vEffectUnit.Init(instGo, paramData.DeleteTime / 1000.0f);
        }
        else
        {
            vEffectUnit.Init(instGo, paramData._parentObj, paramData.DelayTime / 1000.0f, paramData.DeleteTime / 1000.0f);
        }
        vEffectUnit.GroupName = paramData._param as string;
        m_lstEffects.Add(vEffectUnit);
    }

    public void Update()
    {
        if (m_nLastLoadedLevel != SceneManager.GetActiveScene().buildIndex)
        {
            m_nLastLoadedLevel = SceneManager.GetActiveScene().buildIndex;
            // Units are dropped without OnDestroy, so their GameObjects are not destroyed here.
            m_lstEffects.Clear();
        }

        float fTimeNow = Time.time;

        // The loop runs backwards because EffectUpdate may call RemoveEffect on the current unit,
        // which shrinks the list. Later indices are already visited.
        for (int i = m_lstEffects.Count - 1; i >= 0; --i)
        {
            m_lstEffects[i].EffectUpdate(this, fTimeNow);
        }
    }

    public void RemoveByGroupName(string strGroupName)
    {
        for (int i = m_lstEffects.Count - 1; i >= 0; --i)
        {
            // Units whose GroupName is null never match.
            if (strGroupName.Equals(m_lstEffects[i].GroupName))
                RemoveEffect(m_lstEffects[i]);
        }
    }

    public void RemoveEffect(UIEffectUnit vEffect)
    {
        vEffect.OnDestroy();
        m_lstEffects.Remove(vEffect);
    }
}
