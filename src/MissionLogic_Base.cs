/*
 * Base for mission tab panels. It ties a panel's enable and disable to name-filtered events, and
 * while enabled it re-runs UpdateMissionLogic on every mission info change. Subclasses override
 * OnEnableExec and OnDisableExec for their own setup. They also override
 * UpdateCurrentMissionLogic, calling the base first so the tab state is stored. The chosen unit
 * and tab state are then pushed to the info panel through UpdateMissionInfos.
 */
using UnityEngine;
using UnityEditor;
using Shark;

public class MissionLogic_Base : ComponentBase
{
    public MissionLogic_Infos m_MissionInfos = null;
    protected MissionUnit m_CurrentMissionUnit = null;
    public EMissionTabState m_eMissionTabState;

    public override void Awake()
    {
        // Runs the enable path once at startup with the root object's own name, then listens for
        // later broadcasts.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_Mission_SetComponentActive, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_Mission_SetComponentDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        m_MissionInfos = null;
        m_CurrentMissionUnit = null;

        // Mirrors Awake: the disable path runs for the root name, so the info-change handler added
        // on enable is removed before the events are dropped.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_Mission_SetComponentActive, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_Mission_SetComponentDisable, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //更新的方式变更为实时刷新，任务状态变更为直接判断
        CEventManager.Instance.RegisterEvent(EEventType.ET_Mission_InfoChange, UpdateMissionLogic);
        OnEnableExec();
        UIManager.CloseAllTipUI();
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //更新的方式变更为实时刷新，任务状态变更为直接判断
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_Mission_InfoChange, UpdateMissionLogic);
        OnDisableExec();
    }

    public virtual void OnEnableExec()
    {
        
    }

    public virtual void OnDisableExec()
    {

    }

    public void UpdateMissionInfos() 
    {
        if (m_MissionInfos != null)
            m_MissionInfos.Init(m_eMissionTabState, m_CurrentMissionUnit);
    }

    public void SetCurrentMission(MissionUnit vMissionUnit)
    {
        m_CurrentMissionUnit = vMissionUnit;
    }

    public void UpdateMissionLogic()
    {
        UpdateCurrentMissionLogic( m_eMissionTabState, -1, true);
    }

    //nMissionId=-1, 表示主任务栏的None->正常更新, 非-1,表示选择了具体的任务
    public virtual void UpdateCurrentMissionLogic(EMissionTabState eMissionTabState, int nMissionId, bool bAccept)
    {
        m_eMissionTabState = eMissionTabState;
    }
}
