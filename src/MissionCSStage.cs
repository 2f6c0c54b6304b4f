/*
 * Drives the mission and team panel of a copy scene. Awake finds child objects by fixed paths,
 * adds the mission/team switch logic, and gets the prison-stage logic. While a button-down event
 * carries this object's name, it listens for events that show, hide or move the evaluation panel.
 * Each frame it ticks the prison countdown, but only while that panel is active. Dispose removes
 * every registration.
 */
using System;
using UnityEngine;
using Games.LogicObj;
using DataCenter;
using Shark;
using Games.GlobeDefine;


public class MissionCSStage : ComponentBase
{
    public GameObject RightMissionPanel;
    public GameObject CSEvaluetionPanel;
    public GameObject m_CopySceneHeight;
    public PrisonSceneStageLogic m_Prison;
    public override void Awake()
    {
        this.InitAttr();
        // Passing its own name satisfies IsEqualObjName, so the evaluation listeners are in place
        // before any click event arrives.
        this.HandleOnEnable(rootTransform.name);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonDown, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonUp, HandleOnDisable);
    }

    public override void Update()
    {
        UpatePri();
    }

	void InitAttr()
    {
        RightMissionPanel = rootTransform.Find("MissionAndTeam").gameObject;
        CheckAndAddComp<SwitchMissionTeamUILogic>(RightMissionPanel, true);
        this.CSEvaluetionPanel = rootTransform.Find("CSEvaluetion").gameObject;
        this.m_CopySceneHeight = rootTransform.Find("MissionAndTeam/Panel/CopySceneBtn/HighLight").gameObject;
        // These paths are relative to the root. If a child is missing, Find returns null and the
        // .gameObject access throws during Awake.
        this.m_Prison = ComponetFactory.Inst.GetComponent<PrisonSceneStageLogic>(rootTransform.Find("MissionAndTeam/Panel/PrisonStagePanel").gameObject);
    }

    void HandleOnEnable(System.String str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<bool>(EEventType.Event_SetCSEvaluetionState, OpenCSEvaluetion);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.Event_MoveCSEvaluetion, MoveCSEvaluetion);
        
    }

    void HandleOnDisable(System.String str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.Event_SetCSEvaluetionState, OpenCSEvaluetion);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.Event_MoveCSEvaluetion, MoveCSEvaluetion);
    }

    public void OpenCSEvaluetion(bool bShow)
    {
        CSEvaluetionPanel.SetActive(bShow);
        if (bShow)
        {
            // Each time the panel is shown, it goes back to its on-screen position.
            MoveCSEvaluetion(false);
        }
    }

    public void MoveCSEvaluetion(bool bMove)
    {
        if (bMove == true)
        {
            // Moving parks the panel at x = -1000 but leaves it active. Not moving places it at
            // (515, -15).
            CSEvaluetionPanel.transform.localPosition = new Vector3(-1000, 0, 0);
        }
        else
        {
            CSEvaluetionPanel.transform.localPosition = new Vector3(515, -15, 0);
        }
        
    }

    public void UpatePri()
    {
        // Checks the component, its root and the active state, so a hidden or absent prison panel
        // never counts down.
        if (m_Prison != null && m_Prison.rootObj != null && m_Prison.rootObj.activeSelf)
        {
            m_Prison.CountDown();
        }
    }

    public override void Dispose()
    {
        this.HandleOnDisable(rootTransform.name);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonDown, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonUp, HandleOnDisable);
    }
}
