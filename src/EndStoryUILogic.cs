/*
 * Shows a chapter title and text for a short time, then closes itself and carries on the mission
 * chain. OpenEndStoryUI, listened to only while this part is open, supplies the string IDs, the
 * mission ID and the NPC. Update counts elapsed time and, past m_DisplayTime, closes the UI with
 * MissionAceepetDel as its callback and selects the NPC. The callback either hands the next
 * mission's story to the mission accept event or brings back the main UI.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.LogicObj;

/// <summary>
/// 系统讲故事界面
/// </summary>
public class EndStoryUILogic : ComponentBase
{
    public UILabel m_Title;             //标题
    public UILabel m_Contect;           //内容 
    public float m_DisplayTime = 3f;    //时间

    private Obj_NPC m_SelectNpc;        //选择的NPC
    private int m_MissionID;            //任务ID
    private float m_TotalTime;          //总计时间

    public override void Awake()
    {
        InitAttrbutes();
        // Passes the root's own name so the story listener is registered straight away.
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OpenUIWithPart, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CloseUIWithPart, OnDisable);
    }

    //初始化控件
    private void InitAttrbutes()
    {
        List<UILabel> labelList = GetAttrList().m_lstLabel;
        m_Title = labelList[0];
        m_Contect = labelList[1];
    }

    private void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int, int, int, Obj_NPC>(EEventType.OpenEndStoryUI, InitEndStoryUI);
    }

    private void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int, int, int, Obj_NPC>(EEventType.OpenEndStoryUI, InitEndStoryUI);
    }

    void OnDestroy()
    {
        // The pop UI root is shown in both branches; the main UI comes back only when no pop-up UI
        // is open.
        if (UIManager.IsHavePopUI())
        {
            UIManager.ShowPopUIRoot();
        }
        else
        {
            UIManager.ShowMainUI();
            UIManager.ShowPopUIRoot();
        }
    }

    public override void Dispose()
    {
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OpenUIWithPart, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CloseUIWithPart, OnDisable);
        // Restores the main and pop UI after the listeners are removed.
        OnDestroy();
    }

    //更换UI的回调
    private void InitEndStoryUI(int nChapterStringID, int nChapterNameStringID, int nMissionId, Obj_NPC vSelectNpc)
    {
        m_MissionID = nMissionId;
        m_SelectNpc = vSelectNpc;
        // Resetting the timer gives each new story the full display time.
        m_TotalTime = 0;
        UIManager.ClearAllCacheUI();
        Vector3 vP = rootTransform.localPosition;
        vP.y = UIRoot.list[0].manualHeight / 4;
        // Dictionary keys are built from the IDs, e.g. 1234 becomes "#{1234}".
        m_Contect.text = StrDictionary.GetClientDictionaryString("#{" + nChapterStringID + "}");
        m_Title.text = StrDictionary.GetClientDictionaryString("#{" + nChapterNameStringID + "}");
    }

    //显示时间到后关闭界面
    public override void Update()
    {
        m_TotalTime += Time.deltaTime;
        // With the default of 3 seconds, the close happens on the first frame after more than 3
        // seconds of accumulated frame time.
        if (m_TotalTime > m_DisplayTime)
        {
            // The NPC and the mission ID are passed to CloseUI, and the callback reads mpram[0] as
            // the NPC and mpram[1] as the mission ID.
            UIManager.CloseUI(72, false, false, MissionAceepetDel, m_SelectNpc, m_MissionID);
            if (m_SelectNpc != null)
            {
                Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(m_SelectNpc);
            }
        }
    }

    //任务接收委托事件
    private void MissionAceepetDel(bool mSync, object[] mpram)
    {
        // An unknown mission ID ends here without restoring the main UI.
        Tab_MissionBase missionData = DataInstance<Tab_MissionBase>.Instance.GetDataById(Convert.ToInt32(mpram[1]));
        if(missionData != null)
        {
            int nextID = missionData.NextMissionID;
            if (nextID != -1)
            {
                if (missionData.IsAutoAptMission)
                {
                    Tab_MissionBase nextMissionData = DataInstance<Tab_MissionBase>.Instance.GetDataById(nextID);
                    if (nextMissionData != null)
                    {
                        // A next mission with a pre-story fires the accept event with that story
                        // ID, the auto accept action and the next mission ID, and leaves the main
                        // UI hidden. Every other path shows the main UI, except a missing next
                        // mission row, which does nothing.
                        if (nextMissionData.PreMissionStoryID != -1)
                        {
                            CEventManager.Instance.FireEvent<Obj_NPC, int, Action<object>, object>(EEventType.Event_MissionAccept,mpram[0] as Obj_NPC, nextMissionData.PreMissionStoryID, GameManager.gameManager.MissionManager.Mission_Accept_Auto, nextID);
                            return;
                        }
                        else
                        {
                            UIManager.ShowMainUI();
                        }
                    }
                }
                else
                {
                    UIManager.ShowMainUI();
                }
            }
            else
            {
                UIManager.ShowMainUI();
            }
        }
    }
}
