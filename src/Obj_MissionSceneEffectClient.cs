/*
 * Places a standalone scene effect described by a Tab_MissionSceneEffect row. Init looks up that
 * row and its Tab_Effect entry, moves the object to the row's position and sets up the effect
 * component. After that, Play and Stop start and halt the effect by its stored id.
 */
using Games;
using Games.LogicObj;
using Games.Animation_Modle;
using Shark;
using UnityEngine;


public class Obj_MissionSceneEffectClient : Obj
{
    private int m_EffectId;                                      //特效Id
    private int m_MissionSceneEffectId;                          //场景副本表格Id
    public int EffectId { get { return m_EffectId; } }
    public int MissionSceneEffectId { get { return m_MissionSceneEffectId; } }

    public bool Init(int nMissionSceneEffectId)
    {
        // Falls back to rootTransform when no transform is assigned yet, so the position set below
        // has a target.
        if (null == m_ObjTransform)
        {
            m_ObjTransform = rootTransform;
        }

        m_MissionSceneEffectId = nMissionSceneEffectId;

        Tab_MissionSceneEffect tData = DataInstance<Tab_MissionSceneEffect>.Instance.GetDataById(nMissionSceneEffectId);
        if (null == tData)
        {
            // On a false return m_MissionSceneEffectId is already set, and m_EffectId too if only
            // the effect row is absent.
            return false;
        }
        m_EffectId = tData.EffectId;
        Tab_Effect effectData = DataInstance<Tab_Effect>.Instance.GetDataById(m_EffectId);
        if (null == effectData)
        {
            return false;
        }

        // Adds an empty EffectPoint child only when none exists, so calling Init again adds no
        // second one.
        if (false == rootTransform.Find("EffectPoint") )
        {
            GameObject effectPoint = new GameObject("EffectPoint");
            effectPoint.transform.parent = rootTransform;
        }
        m_ObjTransform.position = new Vector3(tData.PosX, tData.PosY, tData.PosZ);
        ObjEffectLogic = this.CheckAndAddComp<EffectLogic>(rootObj);
        InitEffect();

        return true;
    }

    /// <summary>
    /// Uses the id read in Init, so it only plays something once Init has found both table rows.
    /// </summary>
    public void Play()
    {
        PlayEffect(m_EffectId);
    }

    public void Stop()
    {
        StopEffect(m_EffectId);
    }
}
