/*
 * Tracks the tutorial guides for the main player. InitGuide puts each guide-type table row that is
 * not yet completed, or that has the unsavable id, into groups by activation type.
 * OnGuideLimitChange then moves matching rows into a wait list. OnUIChange rebuilds the set of UI
 * layers a guide may attach to, then resumes the current guide or picks a waiting one whose target
 * UI is present. A guide is shown in this order: ActiveGuideNode, then the ShowGuideNextFrame
 * coroutine, then UIManager.ShowUI, then OnGuideLoad, which fires Guide_OpenUI with the target UI
 * object. NextGuide follows the NextID chain of guide-base rows, and SetGuideCompleted tells the
 * server a guide is done and drops its type from the groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Games.GlobeDefine;
using UnityEngine;


/*新手教练教程管理器*/
public class GuideManager
{
    /// <summary>
    /// GuideUnSave matches only this id. InitGuide therefore keeps it even when its mission flag is
    /// set, and OnUIChange skips the town and network gates while it is the current guide.
    /// </summary>
    public const int GuideBloodId = 33;   //不可保存的教学依赖id
    /// <summary>
    /// IsTriggerGuide counts this id as a trigger guide even when its GuideType field is -1.
    /// </summary>
    public const int GuideLookEquipId = 7;   //装备相关教学依赖id
    /// <summary>
    /// Bit index that OpenDepUI tests with BitOperator.GetBitFlag; OPEN_MAIN is fired only when
    /// that bit reports set.
    /// </summary>
    const int _openDepMainShortcuts = 1;   //主界面快捷栏的标志位

    /// <summary>
    /// Guide being shown or waiting to be shown. When it is null, OnUIChange picks from
    /// m_WaitGuides instead. DisposeCurrentGuide clears it, and DisposeMissionGuide clears it when
    /// the mission id matches.
    /// </summary>
    private ActiveGuide m_CurrentActiveGuide;
    public ActiveGuide ActiveGuide { get { return m_CurrentActiveGuide; } set { m_CurrentActiveGuide = value; } }

    //条件是解开该任务功能
    private List<int> m_WaitGuides = new List<int>();

    //以GuideType 触发类型进行分类
    private Dictionary<GameDefine_Globe.EGuideActiveType, List<Shark.Tab_GuideType>> m_dictGuideTypes =
        new Dictionary<GameDefine_Globe.EGuideActiveType, List<Shark.Tab_GuideType>>();

    /// <summary>
    /// Map from UI name to layer object, rebuilt by each OnUIChange that gets past the pending-load
    /// check. A guide only becomes State_Active when its GuideBase.UIName is a key here.
    /// </summary>
    private Dictionary<string, GameObject> m_CurrentActiveUILayer = new Dictionary<string, GameObject>();
    //教学UI上的指引按钮
    private Dictionary<string, GameObject> m_OtherUILayers = new Dictionary<string, GameObject>();

    /// <summary>
    /// 读取可用的教学分阶段内容
    /// </summary>
    public void InitGuide()
    {
        // Reads every guide-type row once. A row whose type already has a list is appended to it;
        // otherwise a new list is created and registered under that type.
        var ert = Shark.DataInstance<Shark.Tab_GuideType>.Instance.GetData().Values.GetEnumerator();
        while (ert.MoveNext())
        {
            Shark.Tab_GuideType current = ert.Current;
            if (current != null)
            {
                // The mission flag with the same numeric id as the guide type records completion.
                // A set flag excludes the row unless the id is GuideBloodId.
                if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((Shark.EMissionFlagId)current.Id) == false 
                    || GuideUnSave(current.Id))                     //如果没有完成该教学点 或者 是一个不可保存进度的教导点
                {
                    List<Shark.Tab_GuideType> temp;
                    // The row's GuideType number becomes the group key. For example, rows with
                    // GuideType 2 all end up in one list, which OnGuideLimitChange reads when type
                    // 2 changes.
                    GameDefine_Globe.EGuideActiveType eType = (GameDefine_Globe.EGuideActiveType)current.GuideType;
                    if (m_dictGuideTypes.ContainsKey(eType))
                    {
                        temp = m_dictGuideTypes[eType];
                    }
                    else
                    {
                        temp = new List<Shark.Tab_GuideType>();
                        m_dictGuideTypes.Add(eType, temp);
                    }
                    temp.Add(current);
                }
            }
        }
        // GuideUI is opened only when some guide remains. With no current guide yet, OnGuideLoad
        // falls to its closing branch.
        if(m_dictGuideTypes.Count > 0)
            UIManager.ShowUI( (int)UIInfo.GuideUI, OnGuideLoad, -1 );
    }

    /// <summary>
    /// Queues every grouped guide of the given activation type whose Param equals nParam and whose
    /// mission flag is unset. For example, with Params 3 and 5 in the list and nParam 5, only the
    /// second is queued.
    /// </summary>
    public void OnGuideLimitChange(GameDefine_Globe.EGuideActiveType eGuideActiveType, int nParam)
    {
        bool addAny = false;
        if(m_dictGuideTypes.ContainsKey(eGuideActiveType))
        {
            List<Shark.Tab_GuideType> gt = m_dictGuideTypes[eGuideActiveType];
            for(int i = 0; i < gt.Count; i ++)
            {
                Shark.Tab_GuideType temp = gt[i];
                if (IsCanActive(temp, nParam))
                {
                    AddWaitGuide(temp.Id);
                    addAny = true;
                }
            }
                //如果是单例go,
                //担心该活动, 取消该数据
            if(addAny && m_WaitGuides.Count > 0 
                && m_CurrentActiveGuide != null 
                && IsTriggerGuide(m_CurrentActiveGuide.GuideType) )
            {
                // Something new was queued while a trigger-type guide was current, so that guide
                // is dropped and GuideUI is closed. The OnUIChange call below can then choose from
                // the wait list.
                Debug.LogWarning("replace guide" + m_CurrentActiveGuide.GuideId);
                m_CurrentActiveGuide = null;
                UIManager.CloseUI((int)UIInfo.GuideUI);
            }
        }
        // Runs even when the type has no group, so the current or waiting guide is still
        // re-evaluated against the current UI.
        OnUIChange();
    }

    public void AddWaitGuide(int nGuideTypeId)
    {
        // Keeps ids unique, so the single Remove in OnGuideLoad takes an id fully out of the
        // queue.
        if (m_WaitGuides.Contains(nGuideTypeId) == false)
        {
            m_WaitGuides.Add(nGuideTypeId);
        }  
    }

    public bool IsTriggerGuide(Shark.Tab_GuideType vGuideType)
    {
        // Any row whose GuideType is not -1 counts as a trigger guide, and so does
        // GuideLookEquipId. OnGuideLimitChange only replaces guides that pass this test.
        return (vGuideType.GuideType != -1 || vGuideType.Id == GuideLookEquipId);
    }

    //游戏UI状态发生改变
    public void OnUIChange()
    {
        // While any UI is still waiting to load, nothing is rebuilt or shown.
        if(UIManager.Instance().DicWaitLoad.Count > 0)
        {
            //if UI changed ,UI.onopen will DOELSE
            return;
        }

        // With input filtering on, the candidate layers come from UIManager's active layers.
        // Otherwise the main UI scene is the only candidate, so guides for other UIs cannot start.
        if (UIManager.IsFilterInput())     //如果打开Install的情况下
        {
            //其他 UI会被锁
            m_CurrentActiveUILayer = UIManager.Instance().GetAcitiveUILayer(true);      //包含install ui
        }
        else
        {
            m_CurrentActiveUILayer = new Dictionary<string, GameObject>();
            m_CurrentActiveUILayer.Add(UIPathData.GetUIPathData((int)UIInfo.MainUIScene).name, UIManager.GetUIByUIInfo((int)UIInfo.MainUIScene));
        }
        
        //其他契机
        Games.LogicObj.Obj_MainPlayer mp = ObjManager.Instance.MainPlayer;
        if (mp == null)
        {
            return;
        }

        // Unless the current guide is the GuideBloodId one, no guide is shown in a COMMON_TOWN
        // scene or while the network cannot process messages.
        if (m_CurrentActiveGuide == null || m_CurrentActiveGuide.GuideType.Id != GuideBloodId)
        {
            Games.GlobeDefine.GameDefine_Globe.SCENE_TYPE sceneType = ObjManager.Instance.MainPlayer.GetCurrentSceneType();
            if (sceneType == Games.GlobeDefine.GameDefine_Globe.SCENE_TYPE.COMMON_TOWN)
            {
                return;
            }
            else if (Shark.NetworkSystem.Instance.CanProcessMsg == false)
                return;
        }
        

        // With no current guide, a waiting one is chosen; otherwise the current guide is re-shown
        // against the new layer set.
        if (m_CurrentActiveGuide == null)
            ExecWaitGuids();
        else
            ActiveGuideNode(m_CurrentActiveGuide);
    }

    //临时解决 当设计师策划方不需要时, 在该方法中弄清楚 优先级是否固定
    private void ExecWaitGuids()
    {
        if (m_WaitGuides.Count == 0)
            return;

        // Scans from the newest queued id back to the oldest, so the latest guide whose target UI
        // is present wins. Ids whose table rows are missing are skipped but stay queued.
        for (int i = m_WaitGuides.Count - 1; i >= 0; i--)
        {
            Shark.Tab_GuideType guideType = Shark.DataInstance<Shark.Tab_GuideType>.Instance.GetDataById(m_WaitGuides[i]);
            if (guideType == null)
                continue;

            Shark.Tab_GuideBase guideBase = Shark.DataInstance<Shark.Tab_GuideBase>.Instance.GetDataById(guideType.GuideID);
            if (guideBase == null)
                continue;
            
            if(m_CurrentActiveUILayer != null)
                if (m_CurrentActiveUILayer.ContainsKey(guideBase.UIName))
                {
                    // Stops after the first match. The id leaves m_WaitGuides only later, in
                    // OnGuideLoad, once the target UI is confirmed active.
                    ActiveGuideNode(new ActiveGuide(guideType, guideBase));
                    return;
                }
        }
    }

    /// <summary>
    /// Starts a guide for a mission directly, without the wait list. The mission id travels with
    /// the guide into Guide_OpenUI and lets DisposeMissionGuide clear it.
    /// </summary>
    public void ActiveMissionGuide(int nGuidTypeId, int nMissionId)
    {
        Shark.Tab_GuideType guideType = Shark.DataInstance<Shark.Tab_GuideType>.Instance.GetDataById(nGuidTypeId);
        if (guideType == null)
            return;

        Shark.Tab_GuideBase guideBase = Shark.DataInstance<Shark.Tab_GuideBase>.Instance.GetDataById(guideType.GuideID);
        if (guideBase == null)
            return;

        ActiveGuideNode(new ActiveGuide( guideType, guideBase, nMissionId));
    }


    //激活演示节点 -> 无论什么情况下 都会
    public void ActiveGuideNode(ActiveGuide vGuide)
    {
        if (vGuide == null)
            return;
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
            return;
        //If UIGuide is Open.门派加入UI-》》 none event
        if (vGuide.State != ActiveGuide.GuideState.State_WaitLoad)
        {
            // For guides not in State_WaitLoad, a missing or inactive target UI fires
            // Guide_NoneMaskEvent. A GuideUI that is already visible makes the call return, so a
            // guide on screen is not replaced here.
            if (m_CurrentActiveUILayer != null)
            {
                if (m_CurrentActiveUILayer.ContainsKey(vGuide.GuideBase.UIName) == false
                    || m_CurrentActiveUILayer[vGuide.GuideBase.UIName].activeInHierarchy == false)
                {
                    CEventManager.Instance.FireEvent(EEventType.Guide_NoneMaskEvent);
                }
            }
            
            if (UIManager.GetUIByUIInfo((int)UIInfo.GuideUI) != null && UIManager.GetUIByUIInfo((int)UIInfo.GuideUI).activeInHierarchy == true)
            {
                return;
            }
        }

        //记录下来 当前Actived
        //   如果没有被standby 就启用
        //方式: 1 教练调用  2 任务节点  都只调用一次, 无回调
        m_CurrentActiveGuide = vGuide;
        //调用教程点
        if (m_CurrentActiveUILayer != null && m_CurrentActiveUILayer.ContainsKey(m_CurrentActiveGuide.GuideBase.UIName) == true)
        {
            // The target layer exists, so the guide is marked active and GuideUI is opened from a
            // coroutine. When the layer is missing, the guide is still stored as current, and the
            // next OnUIChange retries it.
            m_CurrentActiveGuide.State = ActiveGuide.GuideState.State_Active;
            StartCoroutineManager.inst.StartCoroutine(ShowGuideNextFrame());
        }
        else    //没有对应的UI
        {
            UIManager.CloseUI((int)UIInfo.GuideUI);
        }
    }

    /*下一帧的原因: 
        *1.确保当前UI加载完毕,返回对应的UI节点
        *2.避免渲染顺序覆盖
     */
    IEnumerator ShowGuideNextFrame()
    {
        // Waits one frame only when the target is not the main UI scene, so the target UI can
        // finish loading first.
        if (m_CurrentActiveGuide != null && m_CurrentActiveGuide.GuideBase != null)
        {
            UIPathData upd = UIPathData.GetUIPathData((int)UIInfo.MainUIScene);   //防止出现不重名的状态
            if (m_CurrentActiveGuide.GuideBase.UIName.Equals(upd.name) == false)
            {
                yield return new WaitForEndOfFrame();
            }

            // Checks again after the wait, because OnUIChange may have replaced the layer map in
            // the meantime. When the target is gone, the guide is marked State_Inviald instead of
            // being shown.
            if (m_CurrentActiveUILayer != null && m_CurrentActiveUILayer.ContainsKey(m_CurrentActiveGuide.GuideBase.UIName) == true)
            {
                UIManager.ShowUI((int)UIInfo.GuideUI, OnGuideLoad);     //OnGuideLoad重复加载
            }
            else
            {
                m_CurrentActiveGuide.State = ActiveGuide.GuideState.State_Inviald;
            }
        }
        else
        {
            Debug.LogWarning("guide is null?" + m_CurrentActiveGuide + ":" + (m_CurrentActiveGuide == null  ? "-" : m_CurrentActiveGuide.GuideBase + ""));
        }
        
        yield return 0;
    }

    //UGUIGuideMaskUI  加载成功后, 
    //message: 0.当前没有可被引导的UI                =》关闭Guide
    //         1.点击引导or被触发                     =》   GUideNode 的状态发生改变  失效了或者被赋予
    //（如果没有）        2.有可用的UI(非mainUI)被触发      ？= 》关闭Guide
    //         3.Guide正常运行                       =》 
    //         4.Guide关闭状态标记改为失效
    void OnGuideLoad(bool bSuccessed, object[] param)
    {
        //有可用的触发UI
        if(m_CurrentActiveUILayer!= null)
            if (m_CurrentActiveGuide != null && m_CurrentActiveUILayer.ContainsKey(m_CurrentActiveGuide.GuideBase.UIName)
                && m_CurrentActiveUILayer[m_CurrentActiveGuide.GuideBase.UIName].activeInHierarchy)
            {
                // Reached only when the target UI exists and is active in the hierarchy. The
                // notice panel is closed before the guide opens.
                if (UIManager.GetUIByUIInfo((int)UIInfo.NoticeUIPanelUIInfo) != null)
                {
                    UIManager.CloseUI((int)UIInfo.NoticeUIPanelUIInfo);
                }
                //教程点名， 教程节点， 游戏ActiveGuide对象
                CEventManager.Instance.FireEvent(EEventType.Guide_OpenUI, m_CurrentActiveGuide.GuideType, m_CurrentActiveGuide.GuideBase, m_CurrentActiveGuide.MissionId, m_CurrentActiveUILayer[m_CurrentActiveGuide.GuideBase.UIName]);
                // The guide is now really shown, so its id leaves the wait list. OpenDepUI value 1
                // is passed to OpenDepUI, value 2 fires Mission_RefushGuide, and other values do
                // nothing extra.
                if (ActiveGuide != null && m_WaitGuides.Contains(ActiveGuide.GuideType.Id))
                {
                    m_WaitGuides.Remove(ActiveGuide.GuideType.Id);
                    switch(ActiveGuide.GuideType.OpenDepUI)
                    {
                        case 1:         //UI界面直接打开
                            OpenDepUI(ActiveGuide.GuideType.OpenDepUI);
                            break;
                        case 2:         //扔出引导信号
                            CEventManager.Instance.FireEvent(EEventType.Mission_RefushGuide);
                            break;
                        default:
                            break;
                    }
                }
                return;
            }

        //本次没有可用的触发UI
        //按照机制 特殊控制 (教学引导点本身为UI)
        //进入游戏后加载新手引导UI,引导图片异步加载后  会处理对应UI的范围和流程
        UIManager.CloseUI((int)UIInfo.GuideUI);
        // No usable target UI: GuideUI is closed and the current guide is marked invalid but kept
        // as current.
        if (m_CurrentActiveGuide != null)
        {
            m_CurrentActiveGuide.State = ActiveGuide.GuideState.State_Inviald;
        }
    }


    //打开教学所关闭的UI三 五 七 九，  0100 0101 0111教学用法至9位
    void OpenDepUI( int nId)
    {
        // Reads the flag bit from the guide type's OpenDepUI value.
        if (Shark.BitOperator.GetBitFlag(nId, _openDepMainShortcuts))
        {
            CEventManager.Instance.FireEvent(EEventType.OPEN_MAIN);
        }
    }

    //销毁当前任务
    public void DisposeCurrentGuide()
    {
        // Clears the current guide, gives the wait list a chance to start the next one, and then
        // closes GuideUI.
        Debug.LogWarning("dispose guide");

        m_CurrentActiveGuide = null;
        
        if (m_CurrentActiveGuide == null)
            ExecWaitGuids();
        UIManager.CloseUI((int)UIInfo.GuideUI);
    }


    //当前 是某个可被触发UI 的引导点->下一个引导点--->UI引导点包含 (上一个->下一个)
    public void NextGuide( Shark.Tab_GuideType vGuideType, Shark.Tab_GuideBase vGuideBase, int nMissionId)
    {
        if (vGuideBase == null)
            return;
        if (vGuideType == null)
            return;

        // A final step records completion but still goes on to the NextID lookup below.
        if (vGuideBase.FinishGuide == true)        //最后一步教程的调用的完成
        {
            SetGuideCompleted(vGuideType.Id);
        }

        // A non-final step with NextID -1 ends the guide at once: completion is sent and the
        // current guide is disposed.
        if (vGuideBase.NextID == -1 && vGuideBase.FinishGuide != true)            //如果初次就为-1
        {
            SetGuideCompleted(vGuideType.Id);
            DisposeCurrentGuide();
            return;
        }

        // The next step keeps the same guide type and mission id. When no row exists for NextID,
        // the guide is completed and disposed.
        Shark.Tab_GuideBase nextBase = Shark.DataInstance<Shark.Tab_GuideBase>.Instance.GetDataById(vGuideBase.NextID);
        if (nextBase != null)
            ActiveGuideNode(new ActiveGuide(vGuideType, nextBase, nMissionId));
        else
        {
            SetGuideCompleted(vGuideType.Id);
            DisposeCurrentGuide();
        }
    }



    //教程筛选 任务是否已经决定
    bool IsCanActive(Shark.Tab_GuideType vGuideType, int nParam)
    {
        //是否完成前置任务
        if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((Shark.EMissionFlagId)vGuideType.Id))
        {
            return false;
        }
        // Not yet completed and the trigger value matches exactly.
        return nParam == vGuideType.Param;
    }

    public void SetGuideCompleted( int nGuideId )
    {
        // -1 means no guide and is ignored.
        if (nGuideId == -1)
            return;
        // The server is told only while the local flag is unset. This method does not set the flag
        // itself.
        if (!GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((Shark.EMissionFlagId)nGuideId))                  //如果未完成 在设置-》行走了通知服务器部分
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuideCompleted CGM = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuideCompleted();
            CGM.nGuideId = nGuideId;

            Shark.NetworkSystem.Instance.SendMessage(CGM);
            
            //清除该任务
            Shark.Tab_GuideType currentType = Shark.DataInstance<Shark.Tab_GuideType>.Instance.GetDataById(nGuideId);
            if (currentType != null)
            {
                GameDefine_Globe.EGuideActiveType eType = (GameDefine_Globe.EGuideActiveType)currentType.GuideType;
                if (m_dictGuideTypes.ContainsKey(eType))
                {
                    List<Shark.Tab_GuideType> temp = m_dictGuideTypes[eType];
                    // Removing the row stops OnGuideLimitChange from queuing it again. A list left
                    // empty also removes its key.
                    temp.Remove(currentType);

                    if (temp.Count == 0)
                    {
                        m_dictGuideTypes.Remove(eType);
                    }
                }
            }
        }
    }

    //清除与教学相关的任务指引 
    public void DisposeMissionGuide( int nMissionId )
    {
        // Only a guide started for this mission is dropped. GuideUI is not closed here.
        if (m_CurrentActiveGuide != null)
        {
            if(m_CurrentActiveGuide.MissionId == nMissionId )
                m_CurrentActiveGuide = null;
        }
    }
    //不可保存的教导点
    bool GuideUnSave(int nId)
    {
        return nId == GuideBloodId;
    }

    public void CreateGuideBlood( int nMissionId )
    {
        
    }

    public void DisposeGuideBlood( int nMissionId )
    {
        
    }

    /// <summary>
    /// Queues the guide unless its flag is set. Nothing is shown until the next OnUIChange.
    /// </summary>
    public void CreateSpecialGuide(int nGuideId)
    {
        if(!GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((Shark.EMissionFlagId)nGuideId))
            AddWaitGuide(nGuideId);
    }
}
