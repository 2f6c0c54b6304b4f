/*
 * Shows the player's ladder missions as rows cloned from a template under a grid. Awake binds the
 * widgets from the AttributeList by position. It then subscribes to ServerGetBack for as long as
 * this window is enabled and fills the grid from the ladder data in the player data pool. Later
 * server responses refresh the same rows in place and add rows when the list has grown. The close
 * button closes this UI by its id.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using static Shark.NetworkSystem;
using GameLogic;
using ixlavo.hotfix;

#region TipLadderMission
public class TipLadderMission : ComponentBase
{


    //--defined placeholder start--
    UIScrollView m_MissionScrillView;
    UIGrid m_MissionGrid;
    GameObject m_LadderMissionItemObj;
    //defined placeholder end--
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData LadderData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.LadderData;
        }
    }
    /// <summary>
    /// Widgets are taken from AttributeList by position. The prefab's m_lstGameObj must therefore
    /// hold the scroll view, grid and row template in that order, and m_lstUIButton[0] must be the
    /// close button.
    /// </summary>
    void InitInspector()
    {
        AttributeList kAttrList = rootObj.GetComponent<AttributeList>();
        List<GameObject> _rArrGameObject = kAttrList.m_lstGameObj;
        m_MissionScrillView = _rArrGameObject[0].GetComponent<UIScrollView>();
        m_MissionGrid = _rArrGameObject[1].GetComponent<UIGrid>();
        m_LadderMissionItemObj = _rArrGameObject[2];
        List<UIButton> _rArrUIButton = kAttrList.m_lstUIButton;
        _rArrUIButton[0].onClick.Add(new EventDelegate(this.CloseUIBtnOnClick));
    }



    public override void Awake()
    {

        InitInspector();
        // Called directly with the root's own name so the ServerGetBack handler is registered for
        // this first open, before any WindowEnable event arrives.
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.WindowEnable, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.WindowDisable, OnDisable);
        Start();
    }

    void Start()
    {
        UpdateMissioList();
    }

    /// <summary>
    /// Window events carry a window name, so IsEqualObjName limits this to this window's own
    /// enable.
    /// </summary>
    void OnEnable(string str)
    {
                if (!IsEqualObjName(str)) return;
            CEventManager.Instance.RegisterEvent(EEventType.ServerGetBack, UpdateMissinListAfterGet);
    }

    void OnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.ServerGetBack, UpdateMissinListAfterGet);
    }
    /// <summary>
    /// Undoes Awake's registrations: the server handler is removed through OnDisable, then the two
    /// window-event handlers.
    /// </summary>
    public override void Dispose()
    {
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.WindowEnable, OnEnable);
        
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.WindowDisable, OnDisable);
        

    }

    void UpdateMissioList()
    {

        if (LadderData != null)
        {

            List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit> missionList = LadderData.LadderMission;
            // With an empty mission list no rows are created and the grid and scroll view are left
            // untouched.
            if (missionList.Count > 0)
            {
                for (int i = 0; i < missionList.Count; i++)
                {
                    // Rows are created here at open; later server updates reuse these children by
                    // index and add rows for any missions beyond them.
                    GameObject nObj = NGUITools.AddChild(m_MissionGrid.gameObject, m_LadderMissionItemObj, true);

                    LadderMissionItem nMissionItem = CheckAndAddComp<LadderMissionItem>(nObj);
                    nMissionItem.InitItem(missionList[i], i);
                }
                m_MissionGrid.Reposition();
                // Lays out the new children, then scrolls the view back to its start.
                m_MissionScrillView.ResetPosition();


            }

    }
    }
    /// <summary>
    /// Example: the window opened with 3 rows and the server now returns 4 missions, so indexes 0
    /// to 2 reuse existing children and index 3 gets a new row. Unlike the first fill, this does
    /// not reset the scroll view, so the scroll offset is kept.
    /// </summary>
    void UpdateMissinListAfterGet()
    {
        

        if (LadderData != null)
        {
            List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit> missionList = LadderData.LadderMission;

                for (int i = 0; i < missionList.Count; i++)
                {

                    // Reuses the grid child created at open for this index, or adds a new row when
                    // the server list has grown beyond the existing children.
                    GameObject nObj = i < m_MissionGrid.transform.childCount ? m_MissionGrid.transform.GetChild(i).gameObject : NGUITools.AddChild(m_MissionGrid.gameObject, m_LadderMissionItemObj, true);
                    LadderMissionItem nMissionItem = CheckAndAddComp<LadderMissionItem>(nObj);
                    nMissionItem.InitItem(missionList[i], i);

            }
                m_MissionGrid.Reposition();



    }
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(EUIID.TipLadderMission);

    }
}
#endregion
