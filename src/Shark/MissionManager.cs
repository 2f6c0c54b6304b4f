/*
 * Keeps the client's copy of the player's missions and turns mission updates and player clicks
 * into server requests, UI refreshes and auto-pathing. Callers feed updates into AddMission,
 * DelMission, SetMissionState, SetMissionParam, SetMissionCommitFlag and SyncMissionDict. Each one
 * changes the MissionContainer in m_Missions, rebuilds the NPC mission boards and then runs the
 * matching On... handler, which fires CEventManager events, plays stories or scene effects and may
 * start pathing. Mission_Accept, Mission_Submit and Mission_Abandon send a request and park an
 * optional callback, which the later On... handler fires once and removes. Click handlers read a
 * destination from the mission tables and pass it to AutoSearch.BuildPath with a finish callback.
 * The static text helpers expand placeholders in mission follow text and color its counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using UnityEngine;

namespace Shark
{
    using ixlavo.hotfix;

    /// <summary>
    /// Other code reaches it through GameManager.gameManager.MissionManager and
    /// GameManager.Instance.MissionManager, so its container, callback dictionaries and public
    /// flags act as shared mission state for the client.
    /// </summary>
    public class MissionManager
    {
        private const int MISSION_FIRST = 1;
        /// <summary>
        /// Bracketed hex color tags put in front of mission text. m_DoneMissionColor starts the
        /// follow text of completed missions, and m_ParamColor wraps counts in RegexParamColor,
        /// where [-] closes the tag.
        /// </summary>
        public const string m_MainMissionColor = "[f5de98]";
        public const string m_DicMissionColor = "[ffffff]";
        public const string m_DoneMissionColor = "[00FF00]";
        public const string m_ParamColor = "[1C8CE9]";
        /// <summary>
        /// The unit is stored before OnMissionAccepted runs because that handler looks it up
        /// through GetMissionUnit to build group points and area items. Reversing the two calls
        /// would skip that setup.
        /// </summary>
        public void AddMission(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit vMissionUnit)
        {
            m_Missions.AddMissionUnit(vMissionUnit);

            OnMissionAccepted(vMissionUnit.MissionId);
            OnMissionChanged();
        }

        /// <summary>
        /// Removes a mission without the abandon path, so no abandon callback fires. The four list
        /// events still fire so the panels drop the entry, and the guide blood tied to the mission
        /// is disposed.
        /// </summary>
        public void DelMission(int nMissionId)
        {
            m_Missions.DelMissionUnit(nMissionId);
            OnMissionChanged();

            // When the table LogicType of the removed mission is 7, the tip text of the round
            // mission found by SetRichangDirty is rewritten.
            if (DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId) != null && DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId).LogicType == 7)
                GameManager.Instance.MissionManager.SetRichangDirty();
            

            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);
            
            GameManager.gameManager.GuideManager.DisposeGuideBlood(nMissionId);
        }

        /// <summary>
        /// Stores the new state, then lets OnMissionStateChange react. A change to EMS_Completed
        /// runs OnMissionCanCompleted, which can play a story and path to the submit NPC.
        /// </summary>
        public void SetMissionState(int nMissionId, int nMissionState)
        {
            m_Missions.SetMissionState(nMissionId, nMissionState);

            OnMissionChanged();

            OnMissionStateChange(nMissionId, nMissionState);
        }

        public EMission_State GetMissionState(int nMissionId)
        {
            return m_Missions.GetMissionState(nMissionId);
        }

        /// <summary>
        /// Param slots hold progress counters and script data; for example,
        /// GetMissionCompletedNpcId reads slot 14 as a scene NPC id. After a write,
        /// OnMissionParamChange may start auto combat or show a progress tip.
        /// </summary>
        public void SetMissionParam(int nMissionId, int nParamIndex, int nParamValue)
        {
            m_Missions.SetMissionParam(nMissionId, nParamIndex, nParamValue);

            OnMissionChanged();

            OnMissionParamChange(nMissionId);
        }

        /// <summary>
        /// Full resync: the whole container is replaced rather than merged, so MissionUnit objects
        /// taken from the old container are no longer the ones in m_Missions. The cache is created
        /// on the first call. It must exist before SetMissionCommitFlag runs, because that method
        /// uses it without a null check.
        /// </summary>
        public void SyncMissionDict(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMission smdMissions)
        {
            if(MissionCache == null)
                MissionCache = new MissionCache();

            m_Missions = new MissionContainer(smdMissions);

            // The commit flags that just arrived in the new container are handed to the cache.
            MissionCache.SyncServerMissionCommit(m_Missions.MissionCommitFlag);

            OnMissionChanged();
        }

        /// <summary>
        /// Callback for a story dialog. Param must be a boxed int, or the cast throws. A mission
        /// that is already committed is not requested again.
        /// </summary>
        public void AcceptFirstMission(object Param)
        {
            // 剧情播完之后，前端接任务
            int nMissionId = (int)Param;
            if (!IsMissionHaveDone(nMissionId)) Mission_Accept(nMissionId);
        }

        //! nMissionId应该先检查，是否真正提交该任务，这个方法直接提交该任务，不作检测
        public void SetMissionCommitFlag(int nMissionId, bool bCommited, bool showDialogue)
        {
            // Only a true flag removes the mission from the cache and runs OnMissionSumbit.
            // Clearing the flag only updates the container and the NPC boards.
            m_Missions.SetMissionCommit(nMissionId, bCommited);

            OnMissionChanged();

            if (bCommited)
            {
                MissionCache.RemoveCommitMission(nMissionId);

                OnMissionSumbit(nMissionId, showDialogue);
            }
        }

        /// <summary>
        /// Action&lt;object&gt; adapter for story dialog callbacks. Convert.ToInt32 accepts the id
        /// whether it arrives as a boxed int or as a numeric string.
        /// </summary>
        public void Mission_Accept_Auto(object nMissionId)
        {
            Mission_Accept(Convert.ToInt32(nMissionId));
        }

        /// <summary>
        /// Sends the accept request at once and does not wait for a reply. The optional delegate
        /// runs later in OnMissionAccepted, after the accepted unit has been added.
        /// </summary>
        public void Mission_Accept(int nMissionId, MissionDelegate acceptDelegate = null, int nRoundConfigId = -1)
        {
            GC_DispatchEventList.CG_MissionAccept vCmd = new GC_DispatchEventList.CG_MissionAccept();
            vCmd.missionId = nMissionId;
            vCmd.roundId = nRoundConfigId;

            NetworkSystem.Instance.SendMessage(vCmd);

            // -1 means the id was not given, for both the mission and the round config. It is
            // mapped to 0 so it adds nothing to the packed key.
            int nId = nMissionId == -1 ? 0 : nMissionId;
            int nSub = nRoundConfigId == -1 ? 0 : nRoundConfigId;

            // Packs the mission id and round config id into one key. Mission 2001 with round 3
            // gives 2001 + 3 * 10000000 = 30002001. A round-only accept (mission -1, round 3)
            // gives 30000000. OnMissionAccepted zeroes the mission part whenever the mission's
            // SubId is positive, so for round missions it finds only the round-only form of the
            // key.
            int nAcceptKey = nId + nSub * 10000000;

            if (acceptDelegate != null)
            {
                // Only the first callback per key is kept. A second accept with the same key
                // before the reply leaves the earlier delegate in place and drops the new one.
                if (!m_MissionAcceptDelegates.ContainsKey(nAcceptKey))
                {
                    m_MissionAcceptDelegates.Add(nAcceptKey, acceptDelegate);
                }
            }
        }

        /// <summary>
        /// Action&lt;object&gt; adapter that AutoSubmitMission passes to the story dialog, so the
        /// submit is sent when the pre-submit story ends.
        /// </summary>
        private void Mission_Sumbit_Auto(object nMissionId)
        {
            Mission_Submit(Convert.ToInt32(nMissionId));
        }

        /// <summary>
        /// Arrival callback of the fly bus started in AutoPathFindToAccept. The first argument is
        /// the mission id, and an empty call does nothing.
        /// </summary>
        private void Mission_Submit_Bus(params object[] objs)
        {
            if (objs.Length == 0) return;
            Mission_Submit(Convert.ToInt32(objs[0]));
        }

        /// <summary>
        /// nBindId and bDoubleExp are sent unchanged. The delegate is keyed by the plain mission id
        /// and fires once from OnMissionSumbit, which runs when SetMissionCommitFlag receives true.
        /// </summary>
        public void Mission_Submit(int nMissionId, MissionDelegate submitDelegate = null, long nBindId = -1, bool bDoubleExp = false)
        {
            GC_DispatchEventList.CG_MissionComplete vCmd = new GC_DispatchEventList.CG_MissionComplete();
            vCmd.missionId = nMissionId;
            vCmd.bindId = nBindId;
            vCmd.doubleExp = bDoubleExp;

            NetworkSystem.Instance.SendMessage(vCmd);

            if (submitDelegate != null)
            {
                if (!m_MissionSubmitDelegates.ContainsKey(nMissionId))
                {
                    m_MissionSubmitDelegates.Add(nMissionId, submitDelegate);
                }
            }
        }

        /// <summary>
        /// 放弃任务
        /// </summary>
        public void Mission_Abandon(int nMissionId, MissionDelegate abandonDelegate = null)
        {
            // The callback is keyed by mission id, and OnMissionAbandon fires it once and then
            // removes it. A second abandon sent before that keeps the first callback.
            GC_DispatchEventList.CG_MissionAbandon vCmd = new GC_DispatchEventList.CG_MissionAbandon();
            vCmd.missionId = nMissionId;

            NetworkSystem.Instance.SendMessage(vCmd);

            if (abandonDelegate != null)
            {
                if (!m_MissionAbandonDelegates.ContainsKey(nMissionId))
                {
                    m_MissionAbandonDelegates.Add(nMissionId, abandonDelegate);
                }
            }
        }

        /// <summary>
        /// IsStopAutoOnAccept is raised before the request is sent, so the ESLT_GoToTarget branch
        /// of OnMissionScriptAcceptedClick stays idle until AutoPathFindToAccept clears the flag.
        /// nIndex is forwarded unchanged; MissionSkip always passes 0.
        /// </summary>
        public void Mission_Skip(int nMissionId, int nIndex)
        {
            IsStopAutoOnAccept = true;

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MissionSkip vCmd = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MissionSkip();
            vCmd.MissionId = nMissionId;
            vCmd.Index = nIndex;
            NetworkSystem.Instance.SendMessage(vCmd);
        }
        /// <summary>
        /// Client copy of mission units keyed by mission id. SyncMissionDict replaces it as a
        /// whole, and the other setters change it in place.
        /// </summary>
        private MissionContainer m_Missions = new MissionContainer();

        /// <summary>
        /// Pending one-shot callbacks. Accept callbacks use the packed key built in Mission_Accept,
        /// while submit and abandon callbacks use the plain mission id. Each entry is removed right
        /// after it is invoked.
        /// </summary>
        private Dictionary<int, MissionDelegate> m_MissionAcceptDelegates = new Dictionary<int, MissionDelegate>();
        private Dictionary<int, MissionDelegate> m_MissionSubmitDelegates = new Dictionary<int, MissionDelegate>();
        private Dictionary<int, MissionDelegate> m_MissionAbandonDelegates = new Dictionary<int, MissionDelegate>();

        /// <summary>
        /// Role base id of the NPC that a ReSelectNpc coroutine is polling for, or -1 when no poll
        /// is running. OnAutoSearchFinish_SelectNpc checks it so it does not start a second poll
        /// for the same NPC.
        /// </summary>
        private int m_nIsSelectingId = -1;

        /// <summary>
        /// Callback type stored in the accept, submit and abandon dictionaries. It receives the id
        /// of the mission the reply was about.
        /// </summary>
        public delegate void MissionDelegate(int nMissionId);

        public MissionContainer Missions
        {
            get { return m_Missions; }
        }

        /// <summary>
        /// Cache of missions the player may accept. SyncMissionDict creates it lazily,
        /// GetMissionList uses it to pad the list, and SetMissionCommitFlag removes committed ids
        /// from it.
        /// </summary>
        private MissionCache m_MissionCache;
        public MissionCache MissionCache
        {
            get { return this.m_MissionCache; }
            set { this.m_MissionCache = value; }
        }

        /// <summary>
        /// A level change can make missions acceptable, since CanAcceptMission checks LowLevel. NPC
        /// boards are rebuilt and the mission list panel is refreshed.
        /// </summary>
        public void OnLevelUp()
        {
            Singleton<ObjManager>.Instance.UpdateNpcMissionBoard();

            // 统一处理升级或AddMission后的界面刷新
            CEventManager.Instance.FireEvent(EEventType.MissionList);
        }

        /// <summary>
        /// Backpack counts are one of the CanAcceptMission conditions (ItemNeed and ItemCount), so
        /// NPC boards are rebuilt after an item change.
        /// </summary>
        public void OnItemChange()
        {
            Singleton<ObjManager>.Instance.UpdateNpcMissionBoard();
        }

        /// <summary>
        /// Every container setter in this class calls this. Only NPC boards are rebuilt here; the
        /// list panels are refreshed by the event calls in each handler.
        /// </summary>
        public void OnMissionChanged()
        {
            Singleton<ObjManager>.Instance.UpdateNpcMissionBoard();
        }

        /// <summary>
        /// After a scene load, refires the four list and group-point events, plus
        /// UI_StartMissionListUpdate, which no other handler here fires.
        /// </summary>
        public void OnChangeScene()
        {
            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);

            CEventManager.Instance.FireEvent(EEventType.UI_StartMissionListUpdate);
        }

        /// <summary>
        /// Runs once the unit has been added. It fires the pending accept callback, refreshes the
        /// lists, applies the table's scene effect and bottom item move, creates group points or
        /// area triggers, then auto-paths. A mission with no Tab_MissionBase row stops before any
        /// event fires. One with no Tab_MissionDictionary row fires the list events and stops
        /// there.
        /// </summary>
        public void OnMissionAccepted(int nMissionId)
        {
            Tab_MissionBase missionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (missionBase == null) return;
            int nId = nMissionId == -1 ? 0 : nMissionId;
            // Same key as in Mission_Accept, except that a positive SubId zeroes the mission part.
            // For example, SubId 3 gives 30000000 for any mission id.
            int nSub = missionBase.SubId == -1 ? 0 : missionBase.SubId;
            if (nSub > 0) nId = 0;
            int nAcceptKey = nId + nSub * 10000000;

            if (m_MissionAcceptDelegates != null && m_MissionAcceptDelegates.ContainsKey(nAcceptKey))
            {
                m_MissionAcceptDelegates[nAcceptKey](nMissionId);
                m_MissionAcceptDelegates.Remove(nAcceptKey);
            }

            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);
            Tab_MissionDictionary missionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
            if (missionDict == null) return;

            if (missionDict.BottomDict != -1)
            {
                CEventManager.Instance.FireEvent(EEventType.ParticularMissionItemMove, nMissionId);
            }

            if (missionDict.SceneEffectIdApt != -1)
            {
                MissionSceneEffectOpt(missionDict.SceneEffectIdApt, missionDict.EftTypeApt);
            }

            // If the container holds no unit for this id, group point and area item setup is
            // skipped, while the story and pathing steps below still run.
            MissionUnit vUnit = GetMissionUnit(nMissionId);

            if (vUnit != null)
            {
                GenGroupPoint(vUnit, missionBase);
                if (missionBase.LogicType == (int)EMission_Logic_Type.EMLT_EnterArea)
                {
                    GameManager.gameManager.SceneLogic.AreaItemManager.AddAreaItem(nMissionId);
                }
            }


            // With a mid story, AutoPathFindToAccept becomes the dialog callback with the mission
            // id, so pathing starts only after the story. objNPC is null when the accept NPC is
            // not found in the scene or is not an Obj_NPC.
            if (missionBase.MidMissionStoryID != -1)
            {
                Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(missionBase.AcceptDataID);
                if (roleBaseAttr != null)
                {
                    Obj_NPC objNPC = ObjManager.GetInstance().FindObjCharacterInSceneByRoleBaseId(roleBaseAttr.Id, true) as Obj_NPC;
                    Singleton<DialogCore>.Instance.SetStoryDialog(objNPC, missionBase.MidMissionStoryID, new Action<object>(AutoPathFindToAccept), nMissionId);
                }
            }
            else
            {
                AutoPathFindToAccept(nMissionId);
            }

            // Guide triggers bound to mission acceptance are rechecked last, after the unit and
            // its points exist. Mission id 158 also plays a camera effect on the main player.
            GameManager.gameManager.GuideManager.OnGuideLimitChange(GameDefine_Globe.EGuideActiveType.EGAT_Mission_Accpet, nMissionId);

            if (nMissionId == 158) Singleton<ObjManager>.Instance.MainPlayer.ShowShouHuFittingCameraEffect();
        }

        /// <summary>
        /// Runs when a commit flag becomes true. It fires the submit callback and refreshes the
        /// lists, then chains into the next mission: either the next mission's pre-story plays with
        /// auto accept, or the completing NPC's dialog opens. Last, it shows the completion or
        /// chapter screen and the per-mission tips, and clears guides.
        /// </summary>
        public void OnMissionSumbit(int nMissionId, bool showDialogue)
        {
            if (m_MissionSubmitDelegates != null && m_MissionSubmitDelegates.ContainsKey(nMissionId))
            {
                m_MissionSubmitDelegates[nMissionId](nMissionId);
                m_MissionSubmitDelegates.Remove(nMissionId);
            }

            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);

            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);

            if (vMissionBase != null)
            {
                int nNextMissionId = vMissionBase.NextMissionID;
                int nNextBranchMissionId = vMissionBase.NextBranchMissionID;
                Obj_NPC selectNpc = null;
                // Auto accept happens only when the next mission has a PreMissionStoryID. Without
                // one, this branch sends no request.
                if (nNextMissionId != -1)
                {
                    if (vMissionBase.IsAutoAptMission)
                    {
                        Tab_MissionBase Mission = DataInstance<Tab_MissionBase>.Instance.GetDataById(nNextMissionId);
                        if (Mission != null && Mission.PreMissionStoryID != -1)
                            Singleton<DialogCore>.Instance.SetStoryDialog(null, Mission.PreMissionStoryID, new Action<object>(Mission_Accept_Auto), nNextMissionId, showDialogue);
                    }
                    else
                    {
                        // Otherwise the next mission is offered through the NPC that completed
                        // this one. That happens only if the NPC is in the scene and
                        // IsNpcMissionCanAccepted passes; selectNpc then records it for the
                        // completion or chapter screen.
                        Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vMissionBase.CompleteDataID);
                        if (roleBaseAttr != null)
                        {
                            ObjManager objManager = ObjManager.GetInstance();
                            Obj_NPC objNPC = objManager.FindObjCharacterInSceneByRoleBaseId(roleBaseAttr.Id, true) as Obj_NPC;
                            if (objNPC != null && GameManager.gameManager.MissionManager.IsNpcMissionCanAccepted(objNPC, nNextMissionId))
                            {
                                Singleton<DialogCore>.Instance.CurMissionUnit = new MissionUnit(nNextMissionId);
                                Singleton<DialogCore>.Instance.ShowNpcDialog(objNPC);
                                selectNpc = objNPC;
                            }
                        }
                    }
                }

                // IsMissionComplete takes priority over a chapter screen. The chapter branch first
                // clears cached UI and closes the main and popup roots. The four arguments after
                // the callback reach OpenUIOnCall_MissionChap as its param array, in that order.
                if (vMissionBase.IsMissionComplete)
                {
                    UIManager.ShowUI(EUIID.UI_MissionComplete, (bSucc, param) =>
                    {
                        GameObject obj = UIManager.GetUIByUIInfo(EUIID.UI_MissionComplete);
                        MissionCompleteLogic logic = ComponetFactory.Inst.CheckAndCreateComponent<MissionCompleteLogic>(obj, true);
                        logic.InitMissionComplete(vMissionBase, showDialogue, selectNpc);
                    });
                }
                else if (vMissionBase.ChapterStringID != -1)
                {
                    UIManager.ClearAllCacheUI();
                    UIManager.CloseMainUI();
                    UIManager.ClosePopUIRoot();
                    UIManager.ShowUI(EUIID.UI_MissionChap, OpenUIOnCall_MissionChap, vMissionBase.ChapterStringID, selectNpc, nMissionId, vMissionBase.ChapterNameStringID);
                }
            }

            //manage the guide  
            GameManager.gameManager.GuideManager.DisposeMissionGuide(nMissionId);

            GameManager.gameManager.GuideManager.OnGuideLimitChange(GameDefine_Globe.EGuideActiveType.EGAT_Mission_Submit, nMissionId);

            // Per-mission UI hooks on the fixed ids 3, 102 and 152. The two recharge tips appear
            // only while the EMDI_RechargeTipsFlag mission data value is 0.
            if (3 == nMissionId)
            {
                UIManager.ShowUI(EUIID.UI_KernelTip);
            }

            if (102 == nMissionId && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_RechargeTipsFlag) == 0)
                UIManager.ShowUI(EUIID.UI_FirstLeveRechargeTip);

            if (152 == nMissionId && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_RechargeTipsFlag) == 0)
            {
                UIManager.ShowUI(EUIID.UI_RechargeTip, (a, b) =>
                {
                    CEventManager.Instance.FireEvent(EEventType.OnEntryPointChange_585);
                });
            }


            // A dictionary row with BottomDict set fired ParticularMissionItemMove on accept; here
            // the matching dispose event is fired for the same mission.
            Tab_MissionDictionary missionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
            if (missionDict != null && missionDict.BottomDict != -1)
            {
                CEventManager.Instance.FireEvent(EEventType.ParticularMissionItemDispose, nMissionId);
            }
        }

        /// <summary>
        /// ShowUI callback of the chapter screen. The values are unboxed with direct casts, so
        /// param must hold the boxed types passed in OnMissionSumbit. It closes the completion tip,
        /// fires UI_MissionChap with the unpacked values, then closes the main UI again.
        /// </summary>
        private void OpenUIOnCall_MissionChap(bool bSucc, object[] param)
        {
            UIManager.CloseUI(EUIID.UI_MissionCompleteTip);
            int nId = (int)param[0];
            int nMessionId = (int)param[3];
            int nChapterNameStringID = (int)param[2];
            Obj_NPC objNpc = param[1] as Obj_NPC;
            CEventManager.Instance.FireEvent(EEventType.UI_MissionChap, nId, nMessionId, nChapterNameStringID, objNpc);

            UIManager.CloseMainUI();
        }

        /// <summary>
        /// Coroutine that waits 0.2 seconds and then requests the accept through the shared manager
        /// instance.
        /// </summary>
        private IEnumerator NextBrachMissionAccpet(int nMissionId)
        {
            yield return new WaitForSeconds(0.2f);
            GameManager.gameManager.MissionManager.Mission_Accept(nMissionId);
        }

        /// <summary>
        /// Expects the mission id at index 0. When the mission has a pre-story, it also expects a
        /// boxed bool at index 1, which becomes the dialog's show flag; a one-element array in that
        /// case makes the cast throw.
        /// </summary>
        private void NextMissionAccepet(params object[] paramsObjects)
        {
            if (paramsObjects.Length < 1) return;
            int nMissionId = Convert.ToInt32(paramsObjects[0]);
            Tab_MissionBase Mission = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (Mission != null)
            {
                if (Mission.PreMissionStoryID != -1)
                    Singleton<DialogCore>.Instance.SetStoryDialog(null, Mission.PreMissionStoryID, new Action<object>(Mission_Accept_Auto), nMissionId, (bool)paramsObjects[1]);
                else
                    GameManager.gameManager.MissionManager.Mission_Accept(nMissionId);
            }
        }

        /// <summary>
        /// Closes the chapter screen 2.5 seconds after the coroutine starts, passing the NPC and
        /// mission id to MissionAceepetDel, then makes the main player target the NPC if there is
        /// one.
        /// </summary>
        private IEnumerator CloseMissionChapUI(Obj_NPC vSelectNpc, int nMissionId)
        {
            yield return new WaitForSeconds(2.5f);
            UIManager.CloseUI(EUIID.UI_MissionChap, false, false, MissionAceepetDel, vSelectNpc, nMissionId);
            if (vSelectNpc != null)
            {
                Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(vSelectNpc, true);
            }
        }

        /// <summary>
        /// Close callback of the chapter screen, where mpram[0] is the NPC and mpram[1] the
        /// finished mission id. An auto-accepted next mission with a pre-story plays it through a
        /// StoryDialog event, with Mission_Accept_Auto as callback. With no next mission, no auto
        /// accept, or no pre-story, the main UI is shown again.
        /// </summary>
        private void MissionAceepetDel(bool mSync, object[] mpram)
        {
            Tab_MissionBase vMissionbase = DataInstance<Tab_MissionBase>.Instance.GetDataById(Convert.ToInt32(mpram[1]));
            if (vMissionbase != null)
            {
                int nNextMissionId = vMissionbase.NextMissionID;
                if (nNextMissionId != -1)
                {
                    if (vMissionbase.IsAutoAptMission)
                    {
                        Tab_MissionBase Mission = DataInstance<Tab_MissionBase>.Instance.GetDataById(nNextMissionId);
                        if (Mission != null)
                        {
                            if (Mission.PreMissionStoryID != -1)
                            {
                                Obj_NPC missionObjNpc = mpram[0] as Obj_NPC;
                                int nStoryId = Mission.PreMissionStoryID;
                                Action<object> callBackParam = new Action<object>(Mission_Accept_Auto);
                                CEventManager.Instance.FireEvent(EEventType.StoryDialog, missionObjNpc, nStoryId, callBackParam, nNextMissionId);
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

        /// <summary>
        /// Undoes what OnMissionAccepted set up. It fires the abandon callback, refreshes the
        /// lists, removes group points and area triggers, stops auto search and drops the mission's
        /// guide. Auto search stops only when the table row exists.
        /// </summary>
        public void OnMissionAbandon(int nMissionId)
        {
            if (m_MissionAbandonDelegates != null && m_MissionAbandonDelegates.ContainsKey(nMissionId))
            {
                m_MissionAbandonDelegates[nMissionId](nMissionId);
                m_MissionAbandonDelegates.Remove(nMissionId);
            }

            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);
            //移除激活中图表
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vMissionBase != null)
            {
                DelGroupPoint(vMissionBase);
                if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_EnterArea)
                {
                    GameManager.gameManager.SceneLogic.AreaItemManager.RemoveAreaItem(nMissionId);
                }
                GameManager.gameManager.AutoSearch.Stop();
            }
            GameManager.gameManager.GuideManager.DisposeMissionGuide(nMissionId);
        }

        /// <summary>
        /// Runs when a mission turns EMS_Completed. It applies the completion scene effect and
        /// removes collect points and area triggers. Then it paths to the submit NPC, first playing
        /// StoryMovId's story when one is set. Both table rows must exist, or nothing happens.
        /// </summary>
        public void OnMissionCanCompleted(int nMissionId)
        {
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            Tab_MissionDictionary vUnit = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);

            if (vUnit == null)
                return;

            if (vMissionBase == null)
                return;

            if (vUnit.SceneEffectIdCpt != -1)
            {
                MissionSceneEffectOpt(vUnit.SceneEffectIdCpt, vUnit.EftTypeCpt);
            }

            DelGroupPoint(vMissionBase);

            if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_EnterArea
                && GameManager.gameManager.SceneLogic != null
                && GameManager.gameManager.SceneLogic.AreaItemManager != null)
            {
                GameManager.gameManager.SceneLogic.AreaItemManager.RemoveAreaItem(nMissionId);
            }

            int nStoryId = vMissionBase.StoryMovId;

            if (nStoryId != -1)
            {
                Singleton<StoryManager>.Instance.Play(nStoryId, new StoryManager.StoryStopDelegate(AutoPathFindToSumbit), nMissionId);
            }
            else
            {
                AutoPathFindToSumbit(nMissionId);
            }

            // For this one branch mission, network message handling is switched off while story
            // 1006 plays, and the player is sent to another scene. ResetMsgState is the story's
            // stop callback and switches handling back on.
            if (nMissionId == (int)EBranchMissionId.DigUpVilgYingHan)
            {
                NetworkSystem.Instance.CanProcessMsg = false;
                Singleton<StoryManager>.Instance.Play(1006, new StoryManager.StoryStopDelegate(ResetMsgState));
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans vCmdTown = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans();
                vCmdTown.SceneId = (int)EDisplaySceneId.Edmr_VillageInKarma;
                Singleton<ObjManager>.Instance.MainPlayer.ChangeScene(vCmdTown);
            }
        }

        private void ResetMsgState(object obj)
        {
            NetworkSystem.Instance.CanProcessMsg = true;
        }

        /// <summary>
        /// 接受任务后寻路
        /// </summary>
        private void AutoPathFindToAccept(object missionIdObj)
        {
            // The id can arrive as a boxed int or a string. ToString followed by int.Parse handles
            // both, and a non-numeric value throws.
            int nMissionId = int.Parse(missionIdObj.ToString());
            Tab_MissionDictionary vUnit = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
            if (vUnit == null)
                return;
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vMissionBase == null)
                return;

            // While IsMainMissionLimitAutoSearch holds, round missions of config
            // Role3LvUpMissionIndex only get the main mission tip updated and are not auto-pathed.
            // IsStopAutoOnAccept stays as it was on this return.
            if (IsMainMissionLimitAutoSearch() && vMissionBase.SubId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex)
            {
                SetMainMissionDirty();
                return;
            }

            // Pathing needs IsAutoFindPath and no IsNeedTransmit. The normal exit and the
            // missing-unit return clear IsStopAutoOnAccept; the earlier returns leave it
            // unchanged.
            if (vUnit.IsAutoFindPath && !vMissionBase.IsNeedTransmit)
            {
                MissionUnit vTmsUnit = GameManager.gameManager.MissionManager.GetMissionUnit(nMissionId);
                if (vTmsUnit == null)
                {
                    IsStopAutoOnAccept = false;
                    return;
                }
                // State 0 or 3 on the local unit is rewritten to 1 before pathing. No message is
                // sent to the server for this change.
                if (vTmsUnit.State == 0 || vTmsUnit.State == 3)
                {
                    vTmsUnit.State = 1;
                }
                // Missions listed in BusConst.MissionIds take a fly bus. The last point of that
                // bus path is the target, and on arrival Mission_Submit_Bus submits the mission.
                // Auto-complete missions skip the bus and use the accepted-click pathing with
                // bOnClick false.
                int nBusIndex = GetFlyBusIndex(nMissionId);
                if (nBusIndex == -1 || IsMissionAutoComplete(vTmsUnit))
                {
                    GameManager.gameManager.MissionManager.OnMissionAcceptedClick(vTmsUnit, false, false);
                }
                else
                {
                    Vector3 busPos = BusConst.BusPos[nBusIndex][BusConst.BusPos[nBusIndex].Length - 1];
                    float nposx = busPos.x;
                    float nposz = busPos.y;
                    float nposy = busPos.z;
                    AutoSearchPoint vSPoint =
                        new AutoSearchPoint(GameManager.gameManager.RunningScene, nposx, nposz, 0, vTmsUnit.MissionId, nposy);
                    GameManager.gameManager.AutoSearch.BuildFlyBus(nBusIndex, vSPoint, Mission_Submit_Bus, nMissionId);
                }
            }
            IsStopAutoOnAccept = false;
        }

        /// <summary>
        /// 寻路提交任务
        /// </summary>
        private void AutoPathFindToSumbit(object nMissionIdObj)
        {
            // Parses the id the same way as AutoPathFindToAccept. This method is also the
            // StoryManager stop callback, so it receives whatever object was given to Play.
            int nMissionId = int.Parse(nMissionIdObj.ToString());
            Tab_MissionDictionary vUnit = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
            if (vUnit == null)
                return;
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vMissionBase == null)
                return;

            // On the last round (param slot 0 equal to 10), nothing is auto-submitted. If the
            // script type is Pt_GuaJi, it paths to the point from GetPerfectGuaJiMiniMapData with
            // monster auto-select, and ShowRoundRewardUI runs with the mission id on arrival.
            if (IsLastRoundMission(nMissionId))
            {
                if (IsMainMissionLimitAutoSearch() && vMissionBase.SubId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex)
                {
                    SetMainMissionDirty();
                }

                if (Missions.GetMissionParam(nMissionId, (int)EMission_Param.EMP_ScriptMissionLogicType) == (int)EMissionPuzzle_Type.Pt_GuaJi)
                {
                    Tab_MiniMap miniMap = MiniMapData.GetPerfectGuaJiMiniMapData();
                    if (miniMap != null)
                    {
                        AutoSearchPoint vSPoint = new AutoSearchPoint(miniMap.Scene, miniMap.PosX, miniMap.PosZ, -1);
                        GameManager.gameManager.AutoSearch.BuildPath(vSPoint, true, true, 0, TargetItemData.AutoSelectMonsterOnEnd, miniMap.NpcID);
                        GameManager.gameManager.AutoSearch.SceneDelegateParam = nMissionId;
                        GameManager.gameManager.AutoSearch.OnArriveScene = ShowRoundRewardUI;
                    }
                }
                return;
            }

            // Auto-complete missions are submitted immediately, after BeforeMissionStoryID's
            // dialog when one is set.
            if (IsMissionAutoComplete(GetMissionUnit(nMissionId)))
            {
                AutoSubmitMission(vMissionBase);
                return;
            }

            if (IsMainMissionLimitAutoSearch() && vMissionBase.SubId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex)
            {
                SetMainMissionDirty();
                return;
            }

            // Pathing to the submit NPC is deferred to a coroutine so it can wait for dimension
            // changes. It needs IsCAutoFindPath and a live main player.
            Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;
            if (vUnit.IsCAutoFindPath && vMainPlayer)
            {
                StartCoroutineManager.inst.StartCoroutine(AutoPathFindToSumbitIEnumerator(nMissionId));
            }
        }

        /// <summary>
        /// Linear search. The returned index is used for both BusConst.MissionIds and
        /// BusConst.BusPos, and -1 means the mission has no bus.
        /// </summary>
        private int GetFlyBusIndex(int nMissionId)
        {
            for (int i = 0; i < BusConst.MissionIds.Length; i++)
            {
                if (BusConst.MissionIds[i] == nMissionId)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A round mission is on its last round when param slot 0 equals 10.
        /// OnMissionScriptCompeletedClick checks the same value directly on the unit.
        /// </summary>
        public bool IsLastRoundMission(int nMissionId)
        {
            return Missions.GetMissionParam(nMissionId, (int)EMission_Param.EMP_MissionParam_0) == 10;
        }

        /// <summary>
        /// True only when a main player exists, its level is 110 or below, and the first main
        /// mission met in the container is not level-limited, meaning it is not an accepted
        /// EMLT_CopyMission. Later main missions are not checked, and having no main mission gives
        /// false.
        /// </summary>
        public bool IsMainMissionLimitAutoSearch()
        {
            if (!(bool)ObjManager.Instance.MainPlayer)
            {
                return false;
            }

            if (ObjManager.Instance.MainPlayer.BaseAttr.Level > 110)
            {
                return false;
            }

            foreach (MissionUnit vUnit in m_Missions.MissionDict.Values)
            {
                if (vUnit == null)
                {
                    continue;
                }

                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
                if (vMissionBase == null || vMissionBase.MissionType != (int)MissionConst.MissionType.Main)
                {
                    continue;
                }

                return !IsLevelLimitMainMission(vUnit);
            }

            return false;
        }

        /// <summary>
        /// Returns the first held unit whose table SubId equals the round config id, or null. If
        /// several match, dictionary order decides.
        /// </summary>
        public MissionUnit GetRoundMission(int nMissionRoundConfigId)
        {
            foreach (MissionUnit vUnit in m_Missions.MissionDict.Values)
            {
                if (vUnit == null)
                {
                    continue;
                }
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
                if (vMissionBase != null && vMissionBase.SubId == nMissionRoundConfigId)
                {
                    return vUnit;
                }
            }
            return null;
        }

        /// <summary>
        /// Submits at once, or plays BeforeMissionStoryID first and submits from its callback.
        /// vMissionBase must not be null.
        /// </summary>
        private void AutoSubmitMission(Tab_MissionBase vMissionBase)
        {
            if (vMissionBase.BeforeMissionStoryID != -1)
            {
                Singleton<DialogCore>.Instance.SetStoryDialog(null, vMissionBase.BeforeMissionStoryID, new Action<object>(Mission_Sumbit_Auto), vMissionBase.Id, true);
            }
            else
            {
                Mission_Submit(vMissionBase.Id);
            }
        }

        /// <summary>
        /// Waits one frame. Inside a dimension (DimensionId not 0) with DelayAffterCommit set, it
        /// then waits that many milliseconds plus one second; 2000 gives 3 seconds. Next it polls
        /// each frame until DimensionId is 0, and only then runs the completed-click pathing, if
        /// the unit is still held.
        /// </summary>
        private IEnumerator AutoPathFindToSumbitIEnumerator(int nMissionId)
        {
            yield return new WaitForEndOfFrame();
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (GameManager.gameManager.PlayerDataPool.DimensionId != 0 && vMissionBase != null && vMissionBase.DelayAffterCommit != -1)
            {
                yield return new WaitForSeconds(vMissionBase.DelayAffterCommit / 1000.0f + 1);
            }
            while (GameManager.gameManager.PlayerDataPool.DimensionId != 0)
            {
                yield return new WaitForEndOfFrame();
            }
            MissionUnit vUnit = GameManager.gameManager.MissionManager.GetMissionUnit(nMissionId);
            if (vUnit != null)
            {
                GameManager.gameManager.MissionManager.OnMissionCompletedClick(vUnit, false);
            }
        }

        /// <summary>
        /// nOpt equal to EMSEO_ISShow calls RemoveEffect, and any other value calls AddEffect. The
        /// accept and completion handlers pass the table's effect type here.
        /// </summary>
        public void MissionSceneEffectOpt(int nEffectId, int nOpt)
        {
            if (nOpt == (int)EMissionSceneEffectOpt.EMSEO_ISShow)
            {
                GameManager.gameManager.SceneLogic.MissionSceneEffectManager.RemoveEffect(nEffectId);
            }
            else
            {
                GameManager.gameManager.SceneLogic.MissionSceneEffectManager.AddEffect(nEffectId);
            }
        }

        /// <summary>
        /// Refreshes the lists on every state change, and only EMS_Completed runs
        /// OnMissionCanCompleted. Afterwards the main mission tip and the round mission tip are
        /// re-evaluated for the changed mission.
        /// </summary>
        public void OnMissionStateChange(int nMissionId, int nMissionState)
        {
            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);

            if (nMissionState == (int)EMission_State.EMS_Completed)
            {
                Debug.Log("fire mission complete missionid:" + nMissionId);
                CEventManager.Instance.FireEvent(EEventType.UI_MissionCompleted, nMissionId);
                OnMissionCanCompleted(nMissionId);
                Debug.Log("completed finish");
            }

            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vMissionBase != null)
            {
                if (IsMainMissionLimitAutoSearch() && vMissionBase.SubId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex)
                {
                    SetMainMissionDirty();
                }

                // An accepted EMLT_CopyMission main mission updates the tip of the Role3 round
                // mission through SetRichangDirty.
                if (IsLevelLimitMainMission(GetMissionUnit(nMissionId)))
                {
                    SetRichangDirty();
                }
            }
        }

        /// <summary>
        /// Refreshes the lists, then reacts to progress values of a held mission with a table row.
        /// Missing rows or units stop after the events.
        /// </summary>
        public void OnMissionParamChange(int nMissionId)
        {
            CEventManager.Instance.FireEvent(EEventType.MissionList);
            CEventManager.Instance.FireEvent(EEventType.MissionGroupPoints);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionListUpdate);
            CEventManager.Instance.FireEvent(EEventType.UI_TopLeftMissionGroupPoints);

            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);

            if (vMissionBase != null)
            {
                MissionUnit vUnit = GetMissionUnit(nMissionId);

                if (vUnit != null)
                {
                    // Param slot 0 equal to 1 on a collect mission, or on a script mission of type
                    // ESLT_FindMonster, starts auto combat and deactivates the mission's group
                    // points.
                    if (vUnit.Param[(int)EMission_Param.EMP_MissionParam_0] == 1)
                    {
                        if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_CollectItem ||
                            (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission && vUnit != null && vUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType] == (int)EScript_Logic_Type.ESLT_FindMonster))
                        {
                            if (ObjManager.GetInstance().MainPlayer)
                            {
                                ObjManager.GetInstance().MainPlayer.EnterAutoCombat();
                                GameManager.gameManager.SceneLogic.GroupPointsManager.DeAvctiveMissionGroupPoint(nMissionId);
                            }
                        }
                    }

                    // Slot 1 above 0 on a non-daily mission of the kill, loot or script kinds
                    // shows a progress tip, but only if the follow text has #F or #P placeholders
                    // to expand. Because && binds tighter than ||, the SubmitItem test in the last
                    // clause holds for any logic type.
                    if (vUnit.Param[(int)EMission_Param.EMP_MissionParam_1] > 0
                        && vMissionBase.MissionType != (int)MissionConst.MissionType.Daily)
                    {
                        if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_KillMonster ||
                            vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_GetItemByLootID ||
                            (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission && vUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType] == (int)EScript_Logic_Type.ESLT_FindNPC || vUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType] == (int)EScript_Logic_Type.ESLT_SubmitItem))
                        {
                            Tab_MissionDictionary vUnit2 = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
                            if (vUnit2 != null)
                            {
                                if (vUnit2.FollowText.Contains("#F") || vUnit2.FollowText.Contains("#P"))
                                {
                                    CEventManager.Instance.FireEvent(EEventType.SpecialMessageTip, ESpecialMessageTipType.MissionParamChanged, GetParamString(nMissionId));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the NPC's list in two passes. First come held units in EMS_Accepted or
        /// EMS_Completed whose completion NPC is this NPC. Then come new MissionUnit objects for
        /// missions this NPC offers as accept NPC that pass CanAcceptMission; these are not added
        /// to the container. The result is sorted with CompleteMissionItemCompare.
        /// </summary>
        public List<MissionUnit> GetNpcMissionList(Obj_NPC objNpc)
        {
            List<MissionUnit> vMissionList = new List<MissionUnit>();

            Dictionary<int, MissionUnit>.Enumerator enumerator = m_Missions.MissionDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int nMissionId = enumerator.Current.Key;
                MissionUnit vUnit = enumerator.Current.Value;
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);

                if (vMissionBase != null)
                {
                    int nCompleteNpcId = GetMissionCompletedNpcId(vUnit, vMissionBase);

                    if (objNpc.BaseAttr.RoleBaseID == nCompleteNpcId)
                    {
                        EMission_State eMissionState = GetMissionState(nMissionId);

                        if (eMissionState == EMission_State.EMS_Accepted || eMissionState == EMission_State.EMS_Completed)
                        {
                            vMissionList.Add(m_Missions.MissionDict[nMissionId]);

                        }
                    }
                }


            }

            //通过Npc获取可接的任务列表
            List<int>.Enumerator is2 = objNpc.MissionList.GetEnumerator();
            while (is2.MoveNext())
            {
                int nMissionId = is2.Current;

                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);

                if (vMissionBase != null)
                {
                    if (objNpc.BaseAttr.RoleBaseID == vMissionBase.AcceptDataID)
                    {
                        if (CanAcceptMission(nMissionId))
                        {

                            vMissionList.Add(new MissionUnit(nMissionId));
                        }
                    }

                }
            }

            vMissionList.Sort(new CompleteMissionItemCompare());

            return vMissionList;
        }

        /// <summary>
        /// Returns the first held unit that is completed, is handed in at this NPC and has a
        /// BeforeMissionStoryID; otherwise null.
        /// </summary>
        public MissionUnit GetMissionCompletedAndHasStoryDialog(Obj_NPC vNpc)
        {
            IEnumerator vEnumrate = m_Missions.MissionDict.Keys.GetEnumerator();
            while (vEnumrate.MoveNext())
            {
                int nMissionId = Convert.ToInt32(vEnumrate.Current);
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
                if (vMissionBase != null)
                {
                    MissionUnit vUnit = GetMissionUnit(nMissionId);
                    if (vUnit != null)
                    {
                        int nCompleteNpcId = GetMissionCompletedNpcId(vUnit, vMissionBase);
                        if (vNpc.BaseAttr.RoleBaseID == nCompleteNpcId)
                        {
                            if (vUnit.State == (int)EMission_State.EMS_Completed && vMissionBase.BeforeMissionStoryID != -1)
                                return vUnit;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a new, unstored unit for the first mission this NPC offers that can be accepted
        /// and has a PreMissionStoryID; otherwise null.
        /// </summary>
        public MissionUnit GetMissionCanAcceptAndHasStoryDialog(Obj_NPC oNpc)
        {
            IEnumerator vEnumrate2 = oNpc.MissionList.GetEnumerator();
            while (vEnumrate2.MoveNext())
            {
                int nMissionId = Convert.ToInt32(vEnumrate2.Current);
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
                if (vMissionBase != null)
                {
                    if (vMissionBase.AcceptDataID == oNpc.BaseAttr.RoleBaseID)
                    {
                        if (CanAcceptMission(nMissionId))
                        {
                            if (vMissionBase.PreMissionStoryID != -1)
                                return new MissionUnit(nMissionId);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Last-round missions are skipped, so a finished final round does not count as a hand-in
        /// at the NPC.
        /// </summary>
        public bool IsHaveMissionCompleted(Obj_NPC oNpc)
        {
            Dictionary<int, MissionUnit>.Enumerator enumerator = m_Missions.MissionDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int nMissionId = enumerator.Current.Key;
                MissionUnit vUnit = enumerator.Current.Value;
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
                if (vMissionBase != null && vUnit != null)
                {
                    EMission_State eMissionState = GetMissionState(nMissionId);

                    if (!IsLastRoundMission(nMissionId))
                    {
                        int nCompleteNpcId = GetMissionCompletedNpcId(vUnit, vMissionBase);

                        if (oNpc.BaseAttr.RoleBaseID == nCompleteNpcId)
                        {
                            if (eMissionState == EMission_State.EMS_Completed)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any held mission handed in at this NPC is still EMS_Accepted, not yet
        /// completed.
        /// </summary>
        public bool IsHaveMissionDosing(Obj_NPC oNpc)
        {
            Dictionary<int, MissionUnit>.Enumerator enumerator = m_Missions.MissionDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int nMissionId = enumerator.Current.Key;
                MissionUnit vUnit = enumerator.Current.Value;
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
                if (vMissionBase != null)
                {
                    EMission_State eMissionState = GetMissionState(nMissionId);
                    int nCompleteNpcId = GetMissionCompletedNpcId(vUnit, vMissionBase);

                    if (oNpc.BaseAttr.RoleBaseID == nCompleteNpcId)
                    {
                        if (eMissionState == EMission_State.EMS_Accepted)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Script missions carry their completion NPC in param slot 14 as a Tab_SceneNpc id, which
        /// is turned into its role base DataID here. Other missions use CompleteDataID. A missing
        /// scene NPC row gives -1, which matches no NPC.
        /// </summary>
        public int GetMissionCompletedNpcId(MissionUnit vUnit, Tab_MissionBase vMissionBase)
        {
            if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission)
            {
                Tab_SceneNpc vNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(vUnit.Param[14]);
                if (vNpc != null)
                {
                    return vNpc.DataID;
                }
            }
            else
            {
                return vMissionBase.CompleteDataID;
            }
            return -1;
        }

        /// <summary>
        /// Same lookup as GetMissionCompletedNpcId, but for the target NPC, using the
        /// EMP_ScriptNpcReferenceId slot or TargetDataID.
        /// </summary>
        public int GetMissionTargetNpcId(MissionUnit vUnit, Tab_MissionBase vMissionBase)
        {
            if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission)
            {
                Tab_SceneNpc vReferenceId = DataInstance<Tab_SceneNpc>.Instance.GetDataById(vUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId]);
                if (vReferenceId != null)
                {
                    return vReferenceId.DataID;
                }
            }
            else
            {
                return vMissionBase.TargetDataID;
            }
            return -1;
        }

        /// <summary>
        /// True when the NPC is the accept NPC of at least one mission in its MissionList that
        /// passes CanAcceptMission.
        /// </summary>
        public bool IsHaveMissionAccepted(Obj_NPC oNpc)
        {
            IEnumerator vEnumrate2 = oNpc.MissionList.GetEnumerator();
            while (vEnumrate2.MoveNext())
            {
                int nMissionId = Convert.ToInt32(vEnumrate2.Current);
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
                if (vMissionBase != null)
                {
                    if (vMissionBase.AcceptDataID == oNpc.BaseAttr.RoleBaseID)
                    {
                        if (CanAcceptMission(nMissionId))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same as IsHaveMissionAccepted, but only for nMissionId, and only if that id appears in
        /// the NPC's own MissionList.
        /// </summary>
        public bool IsNpcMissionCanAccepted(Obj_NPC oNpc, int nMissionId)
        {

            IEnumerator vEnumrate2 = oNpc.MissionList.GetEnumerator();
            while (vEnumrate2.MoveNext())
            {
                int nValue = Convert.ToInt32(vEnumrate2.Current);
                if (nValue == nMissionId)
                {
                    Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nValue);
                    if (vMissionBase != null)
                    {
                        if (vMissionBase.AcceptDataID == oNpc.BaseAttr.RoleBaseID)
                        {
                            if (CanAcceptMission(nValue))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Negative ids are rejected before the lookup, so a -1 placeholder is never reported as
        /// held.
        /// </summary>
        public bool IsHaveMission(int nMissionID)
        {
            return (nMissionID >= 0) && m_Missions.MissionDict.ContainsKey(nMissionID);
        }

        /// <summary>
        /// Reads the container's commit flag. CanAcceptMission uses it to block non-loop repeats
        /// and to check PreMission.
        /// </summary>
        public bool IsMissionHaveDone(int nMissionId)
        {
            return m_Missions.IsMissionCommit(nMissionId);
        }

        /// <summary>
        /// Checks in order: a main player exists, the table row exists, and the mission is not held
        /// unless it is cancelled. Then the Tab_MissionLimit row is checked, and a missing row
        /// gives true. Example: LowLevel 30 and player level 25 fail a branch mission but pass a
        /// main mission, because main missions ignore LowLevel.
        /// </summary>
        public bool CanAcceptMission(int nMissionID)
        {
            if (ObjManager.Instance.MainPlayer == null)
                return false;
            Tab_MissionBase vMissionbase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionID);
            if (vMissionbase == null)
                return false;

            if (IsHaveMission(nMissionID) && GetMissionState(nMissionID) != EMission_State.EMS_Cancel)
                return false;

            Tab_MissionLimit vLimit = DataInstance<Tab_MissionLimit>.Instance.GetDataById(vMissionbase.LimitID);

            int nlevel = ObjManager.Instance.MainPlayer.BaseAttr.Level;

            if (vLimit == null)
            {
                return true;
            }

            if (vLimit.LowLevel > nlevel && vMissionbase.MissionType != (int)MissionConst.MissionType.Main)
                return false;

            // Non-loop missions fail once committed. PreMission, when not -1, must be committed.
            // ItemNeed requires at least ItemCount of that item in the backpack.
            if (!vLimit.IsLoop && IsMissionHaveDone(nMissionID))
                return false;

            if (-1 != vLimit.PreMission && !IsMissionHaveDone(vLimit.PreMission))
                return false;

            if (-1 != vLimit.ItemNeed && GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vLimit.ItemNeed) < vLimit.ItemCount)
                return false;

            return true;
        }

        /// <summary>
        /// Returns null when the id is not held. Callers in this class check for that before using
        /// the unit.
        /// </summary>
        public MissionUnit GetMissionUnit(int nMissionId)
        {
            if (m_Missions.MissionDict.ContainsKey(nMissionId))
            {
                return m_Missions.MissionDict[nMissionId];
            }
            return null;
        }

        /// <summary>
        /// Returns the first held enter-area mission whose target scene and area match. It returns
        /// -1 at once if an enter-area mission lacks its Tab_MissionEnterArea row, even when a
        /// later mission would match.
        /// </summary>
        public int GetMissionByArea(int sceneId, int areaId)
        {
            IEnumerator vEnumerateKey = m_Missions.MissionDict.Keys.GetEnumerator();
            while (vEnumerateKey.MoveNext())
            {
                int nKey = (int)vEnumerateKey.Current;
                Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nKey);
                if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_EnterArea)
                {
                    Tab_MissionEnterArea vMissionEnterArea = DataInstance<Tab_MissionEnterArea>.Instance.GetDataById(vMissionBase.LogicID);
                    if (vMissionEnterArea == null)
                    {
                        return -1;
                    }
                    if (areaId == vMissionEnterArea.TargetAreaId && vMissionEnterArea.TargetSceneID == sceneId)
                    {
                        return nKey;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Collects accepted enter-area missions whose target scene is the running scene. Completed
        /// ones are left out.
        /// </summary>
        public List<int> GetMissionsEnterArea()
        {
            List<int> nList = new List<int>();
            IEnumerator enumerator = m_Missions.MissionDict.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MissionUnit vUnit = (MissionUnit)enumerator.Current;
                if (vUnit != null)
                {
                    if (vUnit.State == (int)EMission_State.EMS_Accepted)
                    {
                        Tab_MissionBase vMissionbase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
                        if (vMissionbase != null && vMissionbase.LogicType == (int)EMission_Logic_Type.EMLT_EnterArea)
                        {
                            Tab_MissionEnterArea vMissionEnterArea = DataInstance<Tab_MissionEnterArea>.Instance.GetDataById(vMissionbase.LogicID);
                            if (vMissionEnterArea != null && vMissionEnterArea.TargetSceneID == (int)GameManager.gameManager.RunningScene)
                            {
                                nList.Add(vUnit.MissionId);
                            }
                        }
                    }
                }
            }
            return nList;
        }

        public int GetMissionType(int missionId)
        {
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(missionId);
            if (vMissionBase != null)
            {
                return vMissionBase.MissionType;
            }
            return -1;
        }

        /// <summary>
        /// Filters held units by table MissionType; units without a row are skipped.
        /// </summary>
        public List<MissionUnit> GetMissionsByType(EMission_Type eMissionType)
        {
            List<MissionUnit> vList = new List<MissionUnit>();
            IEnumerator enumerator = m_Missions.MissionDict.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MissionUnit vUnit = (MissionUnit)enumerator.Current;
                if (vUnit != null)
                {
                    Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
                    if (vMissionBase != null)
                    {
                        if (vMissionBase.MissionType == (int)eMissionType)
                            vList.Add(vUnit);
                    }
                }
            }
            return vList;
        }

        /// <summary>
        /// Appends a state suffix from the client string table to the mission name. States outside
        /// the four cases get no suffix, and a missing dictionary row gives an empty string.
        /// </summary>
        public static string GetMissionNameFormatTxt(MissionUnit unit)
        {
            Tab_MissionDictionary vMissinDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(unit.MissionId);
            if (vMissinDict == null)
            {
                return string.Empty;
            }
            String name = vMissinDict.MissionName;

            switch ((EMission_State)unit.State)
            {
                case EMission_State.EMS_CanAccept:
                    name += StrDictionary.GetClientDictionaryString("#{1669058}");
                    break;
                case EMission_State.EMS_Accepted:
                    name += StrDictionary.GetClientDictionaryString("#{1669059}");
                    break;
                case EMission_State.EMS_Completed:
                    name += StrDictionary.GetClientDictionaryString("#{1669060}");
                    break;
                case EMission_State.EMS_Cancel:
                    name += StrDictionary.GetClientDictionaryString("#{1669061}");
                    break;
            }
            return name;
        }

        /// <summary>
        /// Only accepted and completed missions have follow text; other states return an empty
        /// string. Completed text starts with m_DoneMissionColor, and on the last round it is the
        /// fixed string #{11430} instead of the expanded parameters.
        /// </summary>
        public string GetMissionFollowFormatTxt(MissionUnit unit)
        {
            String Content = "";
            Tab_MissionDictionary vMissinDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(unit.MissionId);
            if (vMissinDict == null)
            {
                return string.Empty;
            }

            EMission_State enState = (EMission_State)unit.State;

            switch (enState)
            {
                case EMission_State.EMS_Accepted:
                    Content = RegexParamColor(GetParamString (unit.MissionId));
                    break;
                case EMission_State.EMS_Completed:
                    {
                        string strFollow;
                        if (IsLastRoundMission(unit.MissionId))
                        {
                            strFollow = Utils.GetClientDictionaryString_WithNameSex("#{11430}");
                        }
                        else
                        {
                            strFollow = RegexParamColor(GetParamString(unit.MissionId));
                        }

                        Content = m_DoneMissionColor + strFollow;
                    }
                    break;
            }

            return Content;
        }

        /// <summary>
        /// Chat variant that returns the expanded follow text with colored counts, with no state
        /// handling.
        /// </summary>
        public string GetChatMissionFollowFormatTxt(int nMissionId)
        {
            Tab_MissionDictionary vMissinDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
            if (vMissinDict == null)
            {
                return string.Empty;
            }

            return RegexParamColor(GetParamString(nMissionId));
        }

        public string GetParamString(int nMissionId)
        {
            return RegexMissionString(nMissionId);
        }

        public int GetCurrentMissionCount()
        {
            return m_Missions.MissionDict.Count;
        }

        /// <summary>
        /// Caps the list at 20. Held missions that IsMissionNeedFilter does not hide come first,
        /// then the cache fills the free slots in the order branch, story, main. All acceptable
        /// branch ids form one MissionUnit built from the sorted list, while each story and main id
        /// gets its own unit. Example: 18 held missions leave 2 slots, so the branch group takes
        /// one and at most one story mission follows.
        /// </summary>
        public List<MissionUnit> GetMissionList()
        {
            List<MissionUnit> commitListMissionUnit = new List<MissionUnit>();

            int nCount = 0;
            IEnumerator enumerator = Missions.MissionDict.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MissionUnit vUnit = (MissionUnit)enumerator.Current;
                if (vUnit != null)
                {
                    if (!IsMissionNeedFilter(vUnit.MissionId))
                    {
                        if (nCount >= 20)
                        {
                            break;
                        }
                        commitListMissionUnit.Add(vUnit);
                        nCount++;
                    }
                }
            }

            if (GameManager.gameManager.MissionManager.MissionCache != null)
            {
                if (commitListMissionUnit.Count < 20)
                {
                    List<int> vMissonIdList = GameManager.gameManager.MissionManager.MissionCache.GetMissionCanAccept((int)MissionConst.MissionType.Branch, 20 - commitListMissionUnit.Count);
                    if (vMissonIdList.Count > 0)
                    {
                        vMissonIdList.Sort(new MissionBranchCompare());
                        MissionUnit vCacheUnit = new MissionUnit(vMissonIdList);
                        commitListMissionUnit.Add(vCacheUnit);
                    }
                }

                if (commitListMissionUnit.Count < 20)
                {
                    List<int> vMissonIdList = GameManager.gameManager.MissionManager.MissionCache.GetMissionCanAccept((int)MissionConst.MissionType.Story, 20 - commitListMissionUnit.Count);
                    for (int i = 0; i < vMissonIdList.Count; i++)
                    {
                        MissionUnit vCacheUnit = new MissionUnit(vMissonIdList[i]);
                        commitListMissionUnit.Add(vCacheUnit);
                    }
                }

                if (commitListMissionUnit.Count < 20)
                {
                    List<int> vMissonIdList = GameManager.gameManager.MissionManager.MissionCache.GetMissionCanAccept((int)MissionConst.MissionType.Main, 20 - commitListMissionUnit.Count);
                    for (int i = 0; i < vMissonIdList.Count; i++)
                    {
                        MissionUnit vCacheUnit = new MissionUnit(vMissonIdList[i]);
                        commitListMissionUnit.Add(vCacheUnit);
                    }
                }
            }
            // The whole list, held and cached units alike, is sorted with MissionItemCompare
            // before it is returned.
            commitListMissionUnit.Sort(new MissionItemCompare());

            return commitListMissionUnit;
        }

        /// <summary>
        /// Entry point for a click on a mission entry. The click is rejected while another accepted
        /// mission changes dimension, or for a guild round without a guild; otherwise it is routed
        /// by the unit's state. bClickByUI only decides whether the rejection tip is shown.
        /// </summary>
        public void OnMissionPathSearch(MissionUnit unit, bool bUseShoe = false, bool bClickByUI = false)
        {
            if (!IsMissionCanClick(unit.MissionId, bClickByUI))
            {
                return;
            }

            if (!CheckGuildMission(unit.MissionId))
            {
                return;
            }

            EMission_State enState = (EMission_State)unit.State;
            switch (enState)
            {
                case EMission_State.EMS_CanAccept:
                    OnMissionCanAcceptClick(unit, bUseShoe);
                    break;
                case EMission_State.EMS_Accepted:
                    OnMissionAcceptedClick(unit, bUseShoe);
                    break;
                case EMission_State.EMS_Completed:
                    OnMissionCompletedClick(unit, bUseShoe);
                    break;
                case EMission_State.EMS_Cancel:
                    OnMissionFailedClick(unit, bUseShoe);
                    break;
            }
        }


        /// <summary>
        /// Round config 11 missions need a guild. A negative GuildId shows tip #{1669062} and
        /// blocks the click.
        /// </summary>
        private bool CheckGuildMission(int MissionId)
        {
            var data = Tab_MissionBase.Instance.GetDataById(MissionId);
            if (data != null && data.SubId == 11 && GameManager.gameManager.PlayerDataPool.GuildId < 0)
            {
                CEventManager.Instance.FireEvent(EEventType.SpecialMessageTip, StrDictionary.GetClientDictionaryString("#{1669062}"));
                return false;
            }
            return true;
        }

        /**
         * 可接任务寻路
         */
        private void OnMissionCanAcceptClick(MissionUnit unit, bool bUseShoe)
        {
            // Paths to the accept NPC's table position. On arrival, OnAutoSearchFinish_SelectNpc
            // gets the NPC's role base id and the unit. A missing role base row means no pathing.
            Tab_MissionDictionary missionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(unit.MissionId);
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(unit.MissionId);

            if (missionDict.IsCanFindPath)
            {
                float nposx = vMissionBase.AccepteNpcPosX;
                float nposz = vMissionBase.AccepteNpcPosZ;
                float nposy = vMissionBase.AccepteNpcPosY;
                int nscene = vMissionBase.AccepteNpcSceneID;
                int nNpcid = vMissionBase.AcceptDataID;
                Tab_RoleBaseAttr pRoleBase = null;
                pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nNpcid);
                if (pRoleBase != null)
                {
                    AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                    GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, unit);
                }
            }
        }

        /**
     * 失败任务寻路
     */
        private void OnMissionFailedClick(MissionUnit vUnit, bool bUseShoe)
        {
            // Round missions (SubId not -1) are requested again at once with their round config id
            // instead of pathing. Other failed missions path back to the accept NPC, like a new
            // mission.
            Tab_MissionDictionary pMissionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(vUnit.MissionId);
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
            if (vMissionBase == null || pMissionDict == null)
            {
                return;
            }

            if (vMissionBase.SubId != -1)
            {
                Mission_Accept(vMissionBase.Id, null, (int)vMissionBase.SubId);
                return;
            }

            if (pMissionDict.IsCanFindPath)
            {
                float nposx = vMissionBase.AccepteNpcPosX;
                float nposz = vMissionBase.AccepteNpcPosZ;
                float nposy = vMissionBase.AccepteNpcPosY;
                int nscene = vMissionBase.AccepteNpcSceneID;
                int nNpcid = vMissionBase.AcceptDataID;
                Tab_RoleBaseAttr pRoleBase = null;
                pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nNpcid);
                if (pRoleBase != null)
                {
                    AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, vUnit.MissionId, nposy, bUseShoe);
                    GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, vUnit);
                }
            }
        }


        /// <summary>
        /// A table OpenUIID takes precedence: the matching window opens, some with extra setup from
        /// UIParam, and no pathing happens. Otherwise, when IsCanFindPath is set, the logic type
        /// decides the action. It may path to an NPC, monster, area or collect point, open a shop
        /// or auction, use an item, start a guide or request a copy scene. bOnClick only reaches
        /// script missions.
        /// </summary>
        public void OnMissionAcceptedClick(MissionUnit unit, bool bUseShoe = false, bool bOnClick = true)
        {
            Tab_MissionDictionary missionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(unit.MissionId);
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(unit.MissionId);

            if (missionDict == null || vMissionBase == null)
            {
                return;
            }
            int nOpenUIId = vMissionBase.OpenUIID;
            if (nOpenUIId != -1)
            {
                //打开界面进入制定页签
                if (nOpenUIId == (int)EUIID.UI_ArtifactMaterials)
                {
                    GameManager.gameManager.PlayerDataPool.ArtifactData.ShowArtifactId = -1;
                    UIManager.ShowUI(EUIID.UI_ArtifactMaterials, ArtifactUILogic.OnOpenUI, vMissionBase.UIParam);
                }

                else if (nOpenUIId == (int)EUIID.UI_Enchat)
                {
                    UIManager.ShowUI(EUIID.UI_Enchat, (bSync, vParam) =>
                    {
                        GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = vMissionBase.UIParam;
                        CEventManager.Instance.FireEvent(EEventType.UI_EnchatShowType, 0);
                    });
                }
                else if (nOpenUIId == (int)EUIID.UI_EquipZF)
                {
                    //遗迹装备强化相关UI
                    UIManager.ShowUI(EUIID.UI_EquipZF, (bSync, vParam) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.GodEquipEnhanceUiNumber, 1);
                    });
                }
                //神器觉醒与令牌摧毁界面打开需要赋值
                else if (nOpenUIId == (int)EUIID.UI_AwakenGod)
                {
                    // UIParam 3 or 4 picks which cached sub-window follows UI_AwakenGod; any other
                    // value opens nothing.
                    if (vMissionBase.UIParam == 3)
                    {
                        GameManager.gameManager.PlayerDataPool.CurGodEngineryId = 2;
                        UIManager.ShowUI(EUIID.UI_AwakenGod, (bSyn, bSuccess) =>
                        {
                            UIManager.AddCacheUIInfo(EUIID.UI_AwakenGod_Fsh);
                        });
                    }
                    else if (vMissionBase.UIParam == 4)
                    {
                        UIManager.ShowUI(EUIID.UI_AwakenGod, (bSyn, bSuccess) =>
                        {
                            UIManager.AddCacheUIInfo(EUIID.UI_AwakenGod_Emts);
                        });
                    }

                }
                else if (nOpenUIId == (int)EUIID.UI_GainSourece)
                {
                    UIManager.ShowUI(EUIID.UI_GainSourece,(bSyn,bSuccess)=> 
                    {
                        UIManager.AddCacheUIInfo(vMissionBase.UIParam);
                    });
                }
                else if (nOpenUIId == (int)EUIID.UI_Guild3)
                {
                    UIManager.ShowUI(EUIID.UI_Guild3, GameManager.gameManager.GuildManager.GetAllGuildDataMsg);
                }

                else if (nOpenUIId == (int)EUIID.UI_WolrdBoss)
                {
                    UIManager.ShowUI(EUIID.UI_WolrdBoss, WorldBossUILogic.OnItemBtnClick, vMissionBase.UIParam);
                }

                else
                {
                    UIManager.ShowUI(nOpenUIId);
                }
                return;
            }

            if (missionDict.IsCanFindPath)
            {
                float nposx = vMissionBase.TargetNpcPosX;
                float nposz = vMissionBase.TargetNpcPosZ;
                float nposy = vMissionBase.TargetNpcPosY;
                int nscene = vMissionBase.TargetNpcSceneID;
                int nNpcid = vMissionBase.TargetDataID;

                AutoSearchPoint point = null;
                Tab_RoleBaseAttr pRoleBase = null;


                if (nNpcid != -1)
                    pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nNpcid);

                EMission_Logic_Type vLogicType = (EMission_Logic_Type)vMissionBase.LogicType;

                switch (vLogicType)
                {
                    // Copy missions open the newbie panel at the last clicked mission item,
                    // converted into the first UIRoot's local space, but only if there are level
                    // missions; otherwise tip 11427 is shown.
                    case EMission_Logic_Type.EMLT_CopyMission:
                        {
                            if (GameManager.gameManager.UpAndRedPointManager.GetLevelMissionList().Count > 0)
                            {
                                GameManager.gameManager.PlayerDataPool.ChatUrlPosition = UIRoot.list[0].transform.InverseTransformPoint(LastMissionItemPos);
                                GameManager.gameManager.UpAndRedPointManager.SelectType = UpAndRedPointManager.ESelectType.LevelMission;
                                UIManager.ShowUI(EUIID.UI_NewBie, null);
                            }
                            else
                            {
                                MessageTipManager.ShowTips(11427);
                            }
                        }
                        break;
                    case EMission_Logic_Type.EMLT_EnterCopyScene:
                        {
                            Tab_MissionCopyScene vCopyScene = DataInstance<Tab_MissionCopyScene>.Instance.GetDataById(vMissionBase.LogicID);
                            // With IsEnterCSOnAccept, the copy scene is requested directly unless
                            // the player is flying. Without it, the player paths to the target
                            // NPC.
                            if (vCopyScene != null && vCopyScene.IsEnterCSOnAccept)
                            {
                                Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;
                                if (!(bool)vMainPlayer)
                                {
                                    break;
                                }
                                if (vMainPlayer.IsFlying)
                                {
                                    MessageTipManager.ShowTips(99001);
                                    break;
                                }
                                GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene vCmd = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
                                vCmd.Accept = true;
                                vCmd.CopySceneId = vCopyScene.CopySceneID;
                                NetworkSystem.Instance.SendMessage(vCmd);
                                break;
                            }
                            if (pRoleBase == null)
                            {
                                break;
                            }
                            point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                            GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, unit);
                        }
                        break;
                    case EMission_Logic_Type.EMLT_TalkToNpc:
                        {
                            pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nNpcid);
                            if (pRoleBase != null)
                            {
                                point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                                GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, unit);
                            }
                        }
                        break;
                    case EMission_Logic_Type.EMLT_EnterArea:
                        {
                            if (nposy > 0)
                            {
                                nposy += 0.5f;
                            }
                            point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                            GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath);
                        }
                        break;
                    // Monster missions limit the search to the table's monster list. On arrival,
                    // OnAutoSearchFinish_SelectMonster gets the mission id and may start auto
                    // combat.
                    case EMission_Logic_Type.EMLT_KillMonster:
                        {
                            if (pRoleBase == null)
                            {
                                break;
                            }
                            Tab_MissionKillMonster aMission = DataInstance<Tab_MissionKillMonster>.Instance.GetDataById(vMissionBase.LogicID);
                            if (aMission == null)
                            {
                                break;
                            }
                            point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                            point.InitMonsterSearch(aMission.MonsterDataIDList);
                            GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectMonster, unit.MissionId);
                            break;
                        }
                    case EMission_Logic_Type.EMLT_GetItemByLootID:
                        {
                            if (pRoleBase == null)
                            {
                                break;
                            }
                            Tab_MissionLootItem tmpMissionLootItem = DataInstance<Tab_MissionLootItem>.Instance.GetDataById(vMissionBase.LogicID);
                            // A missing loot row returns from the whole method instead of only
                            // leaving the switch; nothing follows the switch, so the outcome is
                            // the same.
                            if (tmpMissionLootItem == null)
                            {
                                return;
                            }
                            switch ((EMission_LootItem_Type)tmpMissionLootItem.TYPE)
                            {
                                case EMission_LootItem_Type.EMILT_Monster:
                                    {
                                        point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                                        point.InitMonsterSearch(tmpMissionLootItem.NpcDateID);
                                        GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectMonster, unit.MissionId);
                                        break;
                                    }
                                case EMission_LootItem_Type.EMILT_Shop:
                                    {
                                        ShowMissionItemInShop(tmpMissionLootItem.ItemDataID, tmpMissionLootItem.ItemCount);
                                        break;
                                    }
                                case EMission_LootItem_Type.EMILT_Auction:
                                    {
                                        ShowMissionItemInAuction(tmpMissionLootItem.ItemDataID, tmpMissionLootItem.ItemCount);
                                        break;
                                    }
                            }


                            break;
                        }
                    case EMission_Logic_Type.EMLT_CollectItem:
                        {
                            Tab_MissionCollectItem aCollectItem = DataInstance<Tab_MissionCollectItem>.Instance.GetDataById(vMissionBase.LogicID);
                            if (aCollectItem == null)
                            {
                                break;
                            }
                            // A random collect position is packed into one param as scene *
                            // 1000000 + x * 1000 + z. For example, 12345678 gives scene 12, x 345
                            // and z 678, and the height is reset to 0.
                            if (aCollectItem.RandomPosID != -1)
                            {
                                nscene = unit.Param[(int)EMission_Param.EMP_MissionCollectItemRadomPos] / 1000000;
                                nposx = unit.Param[(int)EMission_Param.EMP_MissionCollectItemRadomPos] % 1000000 / 1000;
                                nposz = unit.Param[(int)EMission_Param.EMP_MissionCollectItemRadomPos] % 1000;
                                nposy = 0;
                            }
                            point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                            // Collect type 1 paths to the table's MonsterID and targets it.
                            // Otherwise the player goes to the group points.
                            // OnAutoSearchFinish_CollectItem then gets the fly and mount flags,
                            // the group point id and the count still missing, for example
                            // GroupPointCount 5 minus 2 collected gives 3.
                            if (unit.Param[(int)EMission_Param.EMP_MissionCollectItemType] == 1)
                            {
                                point.InitMonsterSearch(aCollectItem.MonsterID);
                                GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectMonster, unit.MissionId, aCollectItem.MonsterID);
                            }
                            else
                            {
                                if (ObjManager.Instance.MainPlayer.IsSkillProgressing)
                                    break;
                                GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_CollectItem, vMissionBase.IsUseFlyPath, vMissionBase.IsUseMount, aCollectItem.GroupPointID, aCollectItem.GroupPointCount - Missions.GetMissionParam(unit.MissionId, (int)EMission_Param.EMP_MissionCollectItemNum));
                            }
                            break;
                        }
                    case EMission_Logic_Type.EMLT_UseItem:
                        {
                            Tab_MissionUseItem aUseItem = DataInstance<Tab_MissionUseItem>.Instance.GetDataById(vMissionBase.LogicID);
                            if (aUseItem == null)
                            {
                                break;
                            }
                            CItem vItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(aUseItem.ItemID);
                            if (vItem == null)
                            {
                                break;
                            }
                            // An item still on cooldown is not used, and nothing else happens.
                            if (vItem.GetItemCDTimeLeft() > 0)
                            {
                                break;
                            }
                            ObjManager.Instance.MainPlayer.UseItem(vItem);
                            break;
                        }
                    case EMission_Logic_Type.EMLT_Guide:
                        {
                            Tab_MissionGuide aMissionGuide = DataInstance<Tab_MissionGuide>.Instance.GetDataById(vMissionBase.LogicID);
                            if (aMissionGuide == null)
                            {
                                break;
                            }
                            // A GuideTypeID starts that guide instead of pathing. Without one, the
                            // player paths to the completion NPC and targets it.
                            if (aMissionGuide.GuideTypeID != -1)
                            {
                                GameManager.gameManager.GuideManager.ActiveMissionGuide(aMissionGuide.GuideTypeID, unit.MissionId);
                                break;
                            }
                            nposx = vMissionBase.CompleteNpcPosX;
                            nposz = vMissionBase.CompleteNpcPosZ;
                            nposy = vMissionBase.CompleteNpcPosY;
                            nscene = vMissionBase.CompleteNpcSceneID;
                            nNpcid = vMissionBase.CompleteDataID;
                            pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nNpcid);
                            if (pRoleBase == null)
                            {
                                break;
                            }
                            point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                            GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, unit);
                        }
                        break;
                    case EMission_Logic_Type.EMLT_ScriptMission:
                        {
                            OnMissionScriptAcceptedClick(unit, bUseShoe, bOnClick);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The auction opens only while the backpack holds fewer than the required count.
        /// OpenUIOnCall_Auction then points the auction at the item.
        /// </summary>
        private void ShowMissionItemInAuction(int nItemId, int nItemCount)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId) < nItemCount)
            {
                UIManager.ShowUI(EUIID.UI_Auction, OpenUIOnCall_Auction, nItemId);
            }
        }

        /// <summary>
        /// Same shortage check. The first path of the item's get-path info picks the window.
        /// ParamList[3] other than EGP_Shop_Game and EGP_NPCShop opens the mall. An NPC shop that
        /// needs a higher guild level does nothing, and the remaining cases open the shop.
        /// IsGoToShop is set before either window opens.
        /// </summary>
        private void ShowMissionItemInShop(int nItemId, int nItemCount)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId) < nItemCount)
            {
                Tab_CommonItem aItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
                if (aItem == null)
                {
                    Debug.LogError("Get commonItem error");
                    return;
                }

                Tab_GetPathInfo pathInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(aItem.GetPathID);
                if (pathInfo == null)
                {
                    Debug.LogError("Get getPathInfo error");
                    return;
                }
                Tab_GetPathBase pathBase = DataInstance<Tab_GetPathBase>.Instance.GetDataById(pathInfo.GetPathInfoIDList[0]);
                if (pathBase == null)
                {
                    Debug.LogError("Get getPathBase error");
                    return;
                }


                if (pathBase.ParamList[3] != (int)EGetPath.EGP_Shop_Game && pathBase.ParamList[3] != (int)EGetPath.EGP_NPCShop)
                {
                    GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
                    UIManager.ShowUI(EUIID.UI_Mall, OpenUIOnCall_Shop, nItemId);
                }
                else if (pathBase.ParamList[3] == (int)EGetPath.EGP_NPCShop && !ShopHelper.HaveEnoughGuildLevel(pathBase))
                {
                    return;
                }
                else
                {
                    GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
                    UIManager.ShowUI(EUIID.UI_Shop, OpenUIOnCall_Shop, nItemId);

                }
            }
        }

        private void OpenUIOnCall_Auction(bool bSucc, object[] param)
        {
            int nItemId = System.Convert.ToInt32(param[0]);
            CEventManager.Instance.FireEvent(EEventType.OpenItemInAuction, nItemId);
        }


        /// <summary>
        /// The mall list event gets the item id times 10; for example, 1234 becomes 12340.
        /// </summary>
        private void OpenUIOnCall_Shop(bool bSucc, object[] param)
        {
            int nItemId = System.Convert.ToInt32(param[0]);
            CEventManager.Instance.FireEvent(EEventType.UpdateMallList, nItemId * 10);
        }

        /**
         * 提交任务寻路
         */
        public void OnMissionCompletedClick(MissionUnit unit, bool bUseShoe)
        {
            // Click handler for a completed mission. Both table rows must exist, or the click is
            // ignored.
            Tab_MissionDictionary missionDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(unit.MissionId);
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(unit.MissionId);

            if (missionDict == null)
            {
                return;
            }
            if (vMissionBase == null)
            {
                return;
            }

            // While the player rides a fly bus and this mission has one, the click is ignored,
            // because the bus arrival submits through Mission_Submit_Bus.
            if (GameManager.gameManager.AutoSearch.IsInBus && GetFlyBusIndex(unit.MissionId) != -1)
            {
                return;
            }
            if (IsMissionAutoComplete(unit))
            {
                AutoSubmitMission(vMissionBase);
                return;
            }
             
            if (missionDict.IsCanFindPath )
            {
                // Script missions keep their hand-in NPC in the unit params rather than the table,
                // so they use their own handler.
                if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission)
                {
                    OnMissionScriptCompeletedClick(unit, vMissionBase, bUseShoe);

                    return;
                }
                  
                float nposx = vMissionBase.CompleteNpcPosX;
                float nposz = vMissionBase.CompleteNpcPosZ;
                float nposy = vMissionBase.CompleteNpcPosY;
                int nscene = vMissionBase.CompleteNpcSceneID;
                int nNpcid = vMissionBase.CompleteDataID;
                if (nNpcid != -1)
                {
                    Tab_RoleBaseAttr pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nNpcid);
                    if (pRoleBase != null)
                    {
                        AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, unit.MissionId, nposy, bUseShoe);
                        GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, unit);
                    }
                }

                else
                {
                    // With no completion NPC, main (type 0) and branch (type 1) missions open the
                    // mission panel on their tab. Other types are submitted directly.
                    EMissionTabState nTabIndex = EMissionTabState.Table_Invaild;
                    if (vMissionBase.MissionType == 0)
                    {
                        nTabIndex = EMissionTabState.Table_Main;
                    }
                    else if (vMissionBase.MissionType == 1)
                    {
                        nTabIndex = EMissionTabState.Table_Branch;
                    }

                    if (nTabIndex != EMissionTabState.Table_Invaild)
                    {
                        UIManager.ShowUI(EUIID.UI_MissionLogic, (bSuc, obj) =>
                        {
                            CEventManager.Instance.FireEvent(EEventType.MissionLogicTab, nTabIndex, unit.MissionId, true);
                        });

                        return;
                    }

                    AutoSubmitMission(vMissionBase);


                }
            }
        }

        /// <summary>
        /// objects[0] is the role base id, parsed from its text. objects[1] is an optional
        /// MissionUnit, set as DialogCore's current unit before the player targets the NPC. If the
        /// NPC is not in the scene yet, a ReSelectNpc poll starts, unless one is already running
        /// for that NPC.
        /// </summary>
        private void OnAutoSearchFinish_SelectNpc(params object[] objects)
        {
            Int32 nRoleBaseId = Int32.Parse(objects[0].ToString());

            MissionUnit vUnit = null;
            if (objects.Length > 1)
            {
                vUnit = objects[1] as MissionUnit;
            }

            Obj_Character objChar = ObjManager.GetInstance().FindObjCharacterInSceneByRoleBaseId(nRoleBaseId, true);

            if (objChar != null)
            {
                Singleton<DialogCore>.Instance.CurMissionUnit = vUnit;

                ObjManager.GetInstance().MainPlayer.OnSelectTarget(objChar, true);
            }
            else if (ObjManager.Instance.MainPlayer && m_nIsSelectingId != nRoleBaseId)
            {
                StartCoroutineManager.inst.StartCoroutine(ReSelectNpc(nRoleBaseId, vUnit));
            }
        }

        /// <summary>
        /// Polls every 0.5 seconds, at most six times. It stops early when there is no unit to hand
        /// over, when the NPC appears (it then targets it), or when the player is moving or flying.
        /// m_nIsSelectingId holds the NPC id for the whole run and is reset to -1 at the end.
        /// </summary>
        private IEnumerator ReSelectNpc(int nNPCId, MissionUnit vUnit)
        {
            int nCount = 0;
            bool bReSelect = true;
            m_nIsSelectingId = nNPCId;
            while (bReSelect)
            {
                yield return new WaitForSeconds(0.5f);

                if (vUnit == null)
                {
                    bReSelect = false;
                }
                else
                {
                    Obj_Character objChar = ObjManager.GetInstance().FindObjCharacterInSceneByRoleBaseId(nNPCId, true);
                    if (objChar != null)
                    {
                        Singleton<DialogCore>.Instance.CurMissionUnit = vUnit;
                        ObjManager.GetInstance().MainPlayer.OnSelectTarget(objChar, true);
                        bReSelect = false;
                    }
                }
                ++nCount;
                if (nCount > 5)
                {
                    bReSelect = false;
                }
                if (ObjManager.Instance.MainPlayer.IsMoving || ObjManager.Instance.MainPlayer.IsFlying)
                {
                    bReSelect = false;
                }
            }
            m_nIsSelectingId = -1;
        }

        /// <summary>
        /// objects[0] is the mission id. objects[1], when present, is a monster role base id, which
        /// is targeted if found in the scene.
        /// </summary>
        private void OnAutoSearchFinish_SelectMonster(params object[] objects)
        {
            Obj_MainPlayer vMainPlayer = ObjManager.GetInstance().MainPlayer;
            if (vMainPlayer == null)
            {
                return;
            }
            if (objects.Length > 1)
            {
                System.Int32 nMonsterbaseID = System.Convert.ToInt32(objects[1]);
                Obj_Character objChar = ObjManager.GetInstance().FindMonsterInSceneByRoleBaseId(nMonsterbaseID, true);
                if (objChar != null)
                {
                    vMainPlayer.OnSelectTarget(objChar, true);
                }
            }

            if (objects.Length > 1 && System.Convert.ToBoolean(objects[1]) && vMainPlayer.IsInTeamShip() && vMainPlayer.IsTeamLeader())
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask cmd = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask();
                cmd.IsBoard = false;
                NetworkSystem.Instance.SendMessage(cmd);
            }

            // Auto combat starts only when the UI_ZhanDou function row exists and its UnlockParam
            // differs from this mission id.
            Int32 nMissionId = Convert.ToInt32(objects[0]);
            Tab_FunctionBase funUnlock = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EUIID.UI_ZhanDou);
            if (funUnlock != null && funUnlock.UnlockParam != nMissionId)
            {
                vMainPlayer.EnterAutoCombat();
            }
        }

        /// <summary>
        /// Arguments arrive in the order they were given to BuildPath: fly-path flag, mount flag,
        /// group point id, remaining count. Each is parsed from its text.
        /// </summary>
        private void OnAutoSearchFinish_CollectItem(params object[] objects)
        {
            bool bIsFlyPath = bool.Parse(objects[0].ToString());
            bool bIsMount = bool.Parse(objects[1].ToString());
            int nGroupPointID = int.Parse(objects[2].ToString());
            int nGroupPointCount = int.Parse(objects[3].ToString());

            GameManager.gameManager.SceneLogic.GroupPointsManager.AutoSearchByCollectItemId(bIsFlyPath, bIsMount, nGroupPointID, nGroupPointCount);
        }

        /**
         * 检测其他任务，其他任务会影响该任我务的点击跳转，评估是否开放
         */
        public bool IsMissionCanClick(int nMissionId, bool bClickByUI)
        {
            // Walks the held units in dictionary order. Reaching the clicked mission first allows
            // the click, while reaching a different accepted mission with DimChangeOnAccept set
            // first blocks it. An id that is not held is blocked by any such mission.
            IEnumerator enumerator = m_Missions.MissionDict.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MissionUnit vUnit = (MissionUnit)enumerator.Current;
                if (vUnit != null)
                {
                    if (vUnit.MissionId == nMissionId)
                    {
                        return true;
                    }

                    if (vUnit.State == (int)EMission_State.EMS_Accepted)
                    {
                        Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
                        if (vMissionBase != null && vMissionBase.DimChangeOnAccept != -1 && vUnit.MissionId != nMissionId)
                        {
                            if (bClickByUI)
                            {
                                MessageTipManager.ShowTips((int)EStaticText.EST_CantChangeMiMission);
                            }
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /**
         * 查看是否存在需要传送的任务
         */
        public bool IsInDimesionMission()
        {
            // True if any accepted mission changes dimension on accept.
            IEnumerator enumerator = m_Missions.MissionDict.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MissionUnit vUnit = (MissionUnit)enumerator.Current;
                if (vUnit != null)
                {
                    if (vUnit.State == (int)EMission_State.EMS_Accepted)
                    {
                        Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
                        if (vMissionBase != null && vMissionBase.DimChangeOnAccept != -1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /**
         * 是否为拼图玩法类型的环任务
         */
        private static bool IsPuzzeRoundMission(int nMissionId)
        {
            // True only for round missions whose round config is Role10LvUpMissionIndex or
            // Role11LvUpMissionIndex. A missing row at any step counts as not filtered.
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vBase == null)
            {
                // 不需要过滤
                return false;
            }

            if (vBase.SubId == -1)
            {
                //  不需要过滤
                return false;
            }

            Tab_MissionRoundConfig vCfg = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(vBase.SubId);
            if (vCfg == null)
            {
                //  不需要过滤
                return false;
            }
            return vCfg.Id == (int)EMissionRoundConfigId.Role10LvUpMissionIndex
                ||
                vCfg.Id == (int)EMissionRoundConfigId.Role11LvUpMissionIndex;
        }

        /**
            * 是否为副本类型的任务
            */
        private static bool IsCopyMission(int nMissionId)
        {
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vBase == null)
            {
                // 不需要过滤
                return false;
            }
            if (vBase.MissionType == (int)MissionConst.MissionType.Copy)
            {
                return true;
            }
            return false;
        }

        /**
         * 该任务是否需要过滤
         */
        public static bool IsMissionNeedFilter(int nMissionId)
        {
            // Without a main player, nothing is filtered. Puzzle round missions are always hidden.
            // Inside a single-player copy scene, every non-copy mission is hidden as well; outside
            // one, only the puzzle rule applies.
            if (!(bool)ObjManager.Instance.MainPlayer)
            {
                return false;
            }

            //  拼图玩法类型的环任务不显示
            if (IsPuzzeRoundMission(nMissionId))
            {
                return true;
            }

            //  副本是否需要过滤的标志，当前场景为副本
            bool bFilterFlag = ObjManager.Instance.MainPlayer.GetCurrentSceneType() == Games.GlobeDefine.GameDefine_Globe.SCENE_TYPE.SCENE_TYPE_SINGLECOPY;
            if (!bFilterFlag)
            {
                return false;
            }

            // bFilterFlag is true at this point, so the mission is hidden exactly when it is not a
            // copy mission.
            if (IsCopyMission(nMissionId) != bFilterFlag)
            {
                return true;
            }

            return false;
        }

        /**
         * 如果存在副本任务，则选择副本任务前往。
         */
        public bool FindCopyMissionAndAutoSearch()
        {
            // Paths to the first held copy mission in dictionary order and reports whether one was
            // found.
            IEnumerator enumerator = m_Missions.MissionDict.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MissionUnit vUnit = (MissionUnit)enumerator.Current;
                if (vUnit != null)
                {
                    if (IsCopyMission(vUnit.MissionId))
                    {
                        GameManager.gameManager.MissionManager.OnMissionPathSearch(vUnit);
                        return true;
                    }
                }
            }
            return false;
        }

        /**
         * 获取单个任务的副本进度
         */
        public int GetMissionSectionProcess(int nMissionId)
        {
            // A per-mission SectionProcess in the bonus table overrides the player's current
            // section progress.
            Tab_MissionBonus vBase = DataInstance<Tab_MissionBonus>.Instance.GetDataById(nMissionId);
            if (vBase != null && vBase.SectionProcess != -1)
            {
                return vBase.SectionProcess;
            }
            return GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionProc;
        }

        #region 奖励
        /// <summary>
        /// Money grows linearly with level and round: level * 300 * (0.056 + 0.008 * round), then
        /// rounded up. For level 50 and round 1, 15000 * 0.064 comes to about 960.
        /// </summary>
        public long GetRiChangMoney(int nLevel, int nRound)
        {
            return Convert.ToInt64(Math.Ceiling(nLevel * 12 * 2.5f * 10 * (0.056f + 0.008f * nRound)));
        }

        /// <summary>
        /// Exp is (level * 120 + 240) * 25 * (0.056 + 0.008 * round), rounded up. For level 50 and
        /// round 1, 6240 * 25 = 156000, which times 0.064 comes to about 9984.
        /// </summary>
        public long GetRiChangExp(int nLevel, int nRound)
        {
            return Convert.ToInt64(Math.Ceiling((nLevel * 120 + 240) * 2.5f * 10 * (0.056f + 0.008f * nRound)));
        }

        /// <summary>
        /// Builds the reward list shown for a mission. Non-round missions read Tab_MissionBonus.
        /// SubId 5 gets a fixed item pair and fixed money. Other round missions scale the player's
        /// level row by the rates of the next round. Money and exp are inserted at the front, which
        /// leaves exp first; boss-card and level items are appended.
        /// </summary>
        public List<IdAndCount> GetMissionBonus(Tab_MissionBase vMissionbase)
        {
            List<IdAndCount> vList = new List<IdAndCount>();

            long expCnt = -1;
            long moneyCnt = -1;
            int bossCardItemCnt = 0;
            int itemCnt = 0;
            int nItemId = 0;
            if (vMissionbase.SubId == -1)
            {
                Tab_MissionBonus vBonus = DataInstance<Tab_MissionBonus>.Instance.GetDataById(vMissionbase.BonusID);
                if (vBonus != null)
                {
                    expCnt = vBonus.Exp;
                    moneyCnt = vBonus.BindMoney;
                    FillItemList(vBonus, vList);
                }
            }
            else
            {
                if (vMissionbase.SubId == 5)//meirigonggao
                {
                    vList.Add(new IdAndCount(105700033, 2));
                    moneyCnt = 1000000;
                }
                else
                {
                    Obj_MainPlayer vObjMainPlayer = ObjManager.Instance.MainPlayer;
                    if ((bool)vObjMainPlayer)
                    {
                        int nLevel = vObjMainPlayer.BaseAttr.Level;

                        // The next round is the current round in this section plus one, and it
                        // selects the Tab_MissionRoundBonus row.
                        int nRound = MissionRoundManager.Instance.GetRoundInSection(vMissionbase.SubId) + 1;
                        MissionRoundManager.Instance.GetRoundInCDTime(vMissionbase.SubId);
                        Tab_MissionRoundLevel levelTab = DataInstance<Tab_MissionRoundLevel>.Instance.GetDataById(nLevel);
                        if (levelTab == null)
                        {
                            return vList;
                        }

                        Tab_MissionRoundBonus bonusTab = DataInstance<Tab_MissionRoundBonus>.Instance.GetDataById(nRound);
                        if (bonusTab == null)
                        {
                            return vList;
                        }

                        int nBonusIndex = GetBounsIndex(vMissionbase.SubId);

                        // Only the Role3 and Role9 round configs have a bonus column, so other
                        // round missions get no money, exp or items from this branch.
                        if (nBonusIndex != -1)
                        {
                            long nMoneyCntRate = bonusTab.BindMoneyRateList[nBonusIndex];
                            long nExpCntRate = bonusTab.ExpRateList[nBonusIndex];
                            int nBossCardCnt = bonusTab.BossItemCountList[nBonusIndex];
                            int nItemCnt = bonusTab.ItemCountList[nBonusIndex];
                            // Rates are in millionths. BindMoney 20000 with rate 500000 gives
                            // Ceiling(20000 * 0.5) = 10000.
                            moneyCnt = (long)Math.Ceiling(levelTab.BindMoney * (nMoneyCntRate / 1000000.0f));
                            expCnt = (long)Math.Ceiling(levelTab.Exp * (nExpCntRate / 1000000.0f));
                            bossCardItemCnt = (int)Math.Ceiling(levelTab.BossItemCount * (nBossCardCnt / 1000000.0f));
                            itemCnt = (int)Math.Ceiling(levelTab.ItemCount * (nItemCnt / 1000000.0f));
                            nItemId = levelTab.ItemId;

                            // Role3 round money goes up by 30% while artifact 212 is active, so
                            // 10000 becomes 13000.
                            if (vMissionbase.SubId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex && (GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(212)))
                            {
                                moneyCnt = (long)Math.Ceiling(moneyCnt * 1.3);
                            }
                        }
                    }
                }
            }

            // Values of 0 or below, including the -1 starting value, add no entry.
            if(moneyCnt >0)
            {
                IdAndCount moneyUnit = new IdAndCount(150000010, moneyCnt);
                vList.Insert(0, moneyUnit);
            }

            if (expCnt > 0)
            {
                IdAndCount moneyUnit = new IdAndCount(150000003, expCnt);
                vList.Insert(0, moneyUnit);
            }

            if (bossCardItemCnt > 0)
            {
                vList.Add(new IdAndCount(105600001, bossCardItemCnt));
            }

            if (itemCnt > 0)
            {
                vList.Add(new IdAndCount(nItemId, itemCnt));
            }

            return vList;
        }

        /// <summary>
        /// Maps a round config to its column in the round bonus lists, or -1 for configs without
        /// one.
        /// </summary>
        private int GetBounsIndex(int nConfigId)
        {
            if (nConfigId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex)
            {
                return (int)EBounsType.OwlAir;
            }
            if (nConfigId == (int)EMissionRoundConfigId.Role9LvUpMissionIndex)
            {
                return (int)EBounsType.OutRound;
            }

            return -1;
        }
        #endregion

        /// <summary>
        /// The MenPai item uses index MenPai / 10 - 1, so MenPai 30 gives index 2, and an index out
        /// of range adds nothing. Then every pair whose count is above 0 and whose id is not -1 is
        /// appended.
        /// </summary>
        private void FillItemList(Tab_MissionBonus vMissionBonus, List<IdAndCount> vList)
        {
            int nMenpai = Singleton<ObjManager>.GetInstance().MainPlayer.MenPai / 10 - 1;
            if (nMenpai >= 0 && nMenpai < vMissionBonus.MenPaiItemIDList.Count)
            {
                int nMenpaiId = vMissionBonus.MenPaiItemIDList[nMenpai];
                int nMenpaiCnt = vMissionBonus.MenPaiNumList[nMenpai];
                if (nMenpaiId != -1 && nMenpaiCnt > 0)
                {
                    vList.Add(new IdAndCount(nMenpaiId, nMenpaiCnt));
                }
            }

            for (int i = 0; i < vMissionBonus.ItemIDList.Count; i++)
            {
                if ((vMissionBonus.ItemNumList[i] > 0) && (vMissionBonus.ItemIDList[i] != -1))
                {
                    vList.Add(new IdAndCount(vMissionBonus.ItemIDList[i], vMissionBonus.ItemNumList[i]));
                }
            }
        }

        /// <summary>
        /// Comparison for branch ids: higher LowLevel first, then higher id first. For left
        /// LowLevel 10 and right LowLevel 20 it returns 10, so left sorts after right. Missing rows
        /// compare as equal.
        /// </summary>
        public static int GetMissionBranchSort(int idLeft, int idRight)
        {
            Tab_MissionBase ml = DataInstance<Tab_MissionBase>.Instance.GetDataById(idLeft);
            Tab_MissionBase mr = DataInstance<Tab_MissionBase>.Instance.GetDataById(idRight);

            if (mr == null || ml == null)
                return 0;

            Tab_MissionLimit tabml = DataInstance<Tab_MissionLimit>.Instance.GetDataById(ml.LimitID);
            Tab_MissionLimit tabmr = DataInstance<Tab_MissionLimit>.Instance.GetDataById(mr.LimitID);

            if (tabml == null || tabmr == null)
                return 0;

            if (tabmr.LowLevel == tabml.LowLevel)
                return idRight - idLeft;

            return tabmr.LowLevel - tabml.LowLevel;

        }

        /// <summary>
        /// Sort weight for a mission type, read from client config id 1000 + type. Types without a
        /// config row get int.MaxValue.
        /// </summary>
        public static int GetMissionTypeSort(int nType)
        {
            const int MISSION_TYPE_BASE = 1000;
            Tab_ClientConfig vCfg = DataInstance<Tab_ClientConfig>.Instance.GetDataById(MISSION_TYPE_BASE + nType);
            if (vCfg != null)
            {
                return vCfg.Param;
            }
            return int.MaxValue;
        }


        #region 文字处理
        /// <summary>
        /// Expands a mission's follow text after name and sex substitution, in two passes.
        /// #F&lt;func&gt;P&lt;two chars&gt; becomes the function's result for that param slot, and
        /// #P&lt;two chars&gt; becomes the raw value of the slot. Replace swaps every copy of the
        /// matched text, so repeated placeholders are filled in one go.
        /// </summary>
        public static string RegexMissionString(int nMissionId)
        {
            Tab_MissionDictionary vMissinDict = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
            if (vMissinDict == null)
            {
                return string.Empty;
            }
            string str = vMissinDict.FollowText;

            str = Utils.GetClientString_WithNameSex(str);

            //001
            if (Regex.IsMatch(str, ("#F(.+?)P(..)")))
            {
                IEnumerator enumerator = Regex.Matches(str, ("#F(.+?)P(..)")).GetEnumerator();
                {
                    while (enumerator.MoveNext())
                    {
                        Match match = enumerator.Current as Match;
                        if (match != null && match.Groups.Count > 2)
                        {
                            // For example, #FITEMP03 gives fName ITEM and slot 3. An index that
                            // fails to parse ends up 0, because TryParse sets its out value to 0
                            // on failure.
                            String fName = (match.Groups[1]).ToString();
                            int paraIdx = -1;
                            int.TryParse((match.Groups[2]).ToString(), out paraIdx);
                            String fValue = GetStrWithFunc(nMissionId, fName, paraIdx);
                            str = str.Replace((match.Groups[0]).ToString(), fValue);
                        }
                    }
                }
            }

            //002
            if (Regex.IsMatch(str, ("#P(..)")))
            {
                IEnumerator enumerator = Regex.Matches(str, ("#P(..)")).GetEnumerator();
                {
                    int mIdx = 0;
                    while (enumerator.MoveNext())
                    {
                        mIdx++;
                        Match match = enumerator.Current as Match;

                        if (match != null && match.Groups.Count > 1)
                        {
                            int paraIdx = -1;
                            int.TryParse((match.Groups[1]).ToString(), out paraIdx);
                            int paravalue = GameManager.gameManager.MissionManager.Missions.GetMissionParam(nMissionId, paraIdx);
                            // A zero counter on a completed mission is shown as 1, so #P01 with
                            // value 0 reads 1 once the mission is EMS_Completed.
                            if (paravalue == 0 && GameManager.gameManager.MissionManager.Missions.GetMissionState(nMissionId) == EMission_State.EMS_Completed) paravalue = 1;
                            string paraString = paravalue.ToString();
                            str = str.Replace((match.Groups[0]).ToString(), paraString);
                        }
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Wraps every digits/digits count in m_ParamColor and the [-] closer, so 3/5 becomes
        /// [1C8CE9]3/5[-].
        /// </summary>
        public static string RegexParamColor(String str)
        {
            //003
            if (Regex.IsMatch(str, ("[0-9]+/[0-9]+")))
            {
                IEnumerator enumerator = Regex.Matches(str, ("[0-9]+/[0-9]+")).GetEnumerator();
                {
                    while (enumerator.MoveNext())
                    {
                        Match match = enumerator.Current as Match;
                        if (match != null && match.Groups.Count > 0)
                        {
                            String strValue = m_ParamColor + (match.Groups[0]).ToString() + "[-]";
                            str = str.Replace((match.Groups[0]).ToString(), strValue);
                        }
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Deletes every digits/digits count and leaves the surrounding text, including spaces, in
        /// place.
        /// </summary>
        public static string RegexStringClearParam(String str)
        {
            //003
            if (Regex.IsMatch(str, ("[0-9]+/[0-9]+")))
            {
                IEnumerator enumerator = Regex.Matches(str, ("[0-9]+/[0-9]+")).GetEnumerator();
                {
                    while (enumerator.MoveNext())
                    {
                        Match match = enumerator.Current as Match;
                        if (match != null && match.Groups.Count > 0)
                        {
                            String strValue = string.Empty;
                            str = str.Replace((match.Groups[0]).ToString(), strValue);
                        }
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Removes every bracket tag with exactly six characters inside, such as [ffffff]. Shorter
        /// tags such as [-] stay.
        /// </summary>
        public static string RegexStringWithoutColor(String str)
        {
            //003
            if (Regex.IsMatch(str, ("\\[......\\]")))
            {
                IEnumerator enumerator = Regex.Matches(str, ("\\[......\\]")).GetEnumerator();
                {
                    while (enumerator.MoveNext())
                    {
                        Match match = enumerator.Current as Match;
                        if (match != null && match.Groups.Count > 0)
                        {
                            String strValue = string.Empty;
                            str = str.Replace((match.Groups[0]).ToString(), strValue);
                        }
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// ROLE reads the param as a Tab_SceneNpc id and returns the role name, ITEM reads it as a
        /// common item id, and DICT as a client string id. Names containing KM pick a three-digit
        /// group instead: the last two characters give n, and the result is param % 1000^(n+1) /
        /// 1000^n. KM01 with param 123456789 gives 456789 / 1000 = 456. Unknown names give an empty
        /// string.
        /// </summary>
        private static string GetStrWithFunc(int nMissionId, string funcName, int nParamIndex)
        {
            string funcResultString = String.Empty;
            int nParam = GameManager.gameManager.MissionManager.Missions.GetMissionParam(nMissionId, nParamIndex);

            switch (funcName)
            {
                case "ROLE":
                    funcResultString = GetRoleBaseName(nParam);
                    break;
                case "ITEM":
                    funcResultString = GetCommonItemName(nParam);
                    break;
                case "DICT":
                    funcResultString = Utils.GetClientDictionaryString_WithNameSex("#{" + nParam + "}");
                    break;
                default:
                    break;
            }

            if (funcName.Contains("KM"))
            {
                int nMemory = 0;
                int.TryParse(funcName.Substring(funcName.Length - 2), out nMemory);
                funcResultString = Convert.ToString(nParam % (int)Math.Pow(1000, nMemory + 1) / (int)Math.Pow(1000, nMemory));
            }

            return funcResultString;
        }

        /// <summary>
        /// Two-step lookup, first the scene NPC row and then its role base row. The result is empty
        /// when either row is missing.
        /// </summary>
        private static string GetRoleBaseName(int nParam)
        {
            Tab_SceneNpc tmpSceneNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(nParam);
            if (tmpSceneNpc != null)
            {
                Tab_RoleBaseAttr tmpRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tmpSceneNpc.DataID);
                if (tmpRoleBase != null)
                {
                    return tmpRoleBase.Name;
                }
            }
            return string.Empty;
        }

        private static string GetCommonItemName(int nParam)
        {
            Tab_CommonItem tmpCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nParam);
            if (tmpCommonItem != null)
            {
                return tmpCommonItem.Name;
            }
            return string.Empty;
        }
        #endregion

        #region 主线任务界面图标渐变处理

        public Vector3 LastMissionItemPos { get; set; } = Vector3.zero; //点击主线点击时跳转任务选择完成后定为图片的位置
        public int LastItemMissionId { get; set; }
        /// <summary>
        /// Uses the first main mission in list order. If it is not level-limited, it gets
        /// EST_MissionLevelLimitUpNotify as its tip, is marked dirty and the list is refreshed.
        /// </summary>
        public void SetMainMissionDirty()
        {
            List<MissionUnit> units = GetMissionsByType(EMission_Type.EMT_Main);
            if (units.Count > 0)
            {
                MissionUnit unit = units[0];
                if (unit != null && !IsLevelLimitMainMission(unit))
                {
                    unit.CommonTipStrId = (int)EStaticText.EST_MissionLevelLimitUpNotify;
                    unit.SetDirty();
                    CEventManager.Instance.FireEvent(EEventType.MissionList);
                }
            }
        }

        /// <summary>
        /// 设置日常任务显示文字
        /// </summary>
        public void SetRichangDirty()
        {
            // Applies only to the held round mission of config Role3LvUpMissionIndex; without one,
            // nothing happens.
            MissionUnit vUnit = GetRoundMission((int)EMissionRoundConfigId.Role3LvUpMissionIndex);
            if (vUnit != null)
            {
                vUnit.CommonTipStrId = (int)EStaticText.EST_MissionLevelLimitDailyNotify_5;
                vUnit.SetDirty();

                CEventManager.Instance.FireEvent(EEventType.MissionList);
            }
        }

        /// <summary>
        /// A main-type mission that IsLevelLimitMission also accepts.
        /// </summary>
        public bool IsLevelLimitMainMission(MissionUnit vMissionUnit)
        {
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMissionUnit.MissionId);
            if (vBase == null)
            {
                return false;
            }
            return vBase.MissionType == (int)EMission_Type.EMT_Main && IsLevelLimitMission(vMissionUnit);
        }

        /// <summary>
        /// A mission counts as level-limited while it is an accepted EMLT_CopyMission.
        /// </summary>
        public bool IsLevelLimitMission(MissionUnit vMissionUnit)
        {
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMissionUnit.MissionId);
            if (vBase == null)
            {
                return false;
            }

            if (vBase.LogicType == (int)EMission_Logic_Type.EMLT_CopyMission && vMissionUnit.State == (int)EMission_State.EMS_Accepted)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否能自动杀怪76lv以后等级限制解除
        /// </summary>
        public bool IsCanAutoMissionGJ()
        {
            // False once the Role6LvUpMissionIndex main mission is committed, true before that.
            if (IsMissionHaveDone((int)EMainMissionId.Role6LvUpMissionIndex))
                return false;
            return true;
        }
        #endregion
        #region ScriptMission 类型14特殊处理
        /// <summary>
        /// Script missions keep their sub-type in EMP_ScriptMissionLogicType and their target in
        /// EMP_ScriptNpcReferenceId, which is a scene NPC, group point or random point depending on
        /// the sub-type. This switch turns those into a path or a UI action; sub-types not listed
        /// do nothing.
        /// </summary>
        public void OnMissionScriptAcceptedClick(MissionUnit vUnit, bool bUseShoe, bool bOnClick)
        {
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);
            if (vMissionBase == null)
            {
                return;
            }

            float nposx = 0;
            float nposz = 0;
            float nposy = 0;
            int nscene = 0;

            EScript_Logic_Type vMissionTypeT14 = (EScript_Logic_Type)vUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType];
            switch (vMissionTypeT14)
            {
                case EScript_Logic_Type.ESLT_FindNPC:
                // Find-NPC and submit-item path to the scene NPC. They finish with
                // OnAutoSearchFinish_SelectMonster, which gets the mission id and the role base
                // id.
                case EScript_Logic_Type.ESLT_SubmitItem:
                    {
                        int nMissionParam = vUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId];
                        if (nMissionParam == -1)
                        {
                            break;
                        }
                        Tab_SceneNpc vSceneNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(nMissionParam);
                        if (vSceneNpc == null)
                        {
                            break;
                        }
                        nscene = vSceneNpc.SceneID;
                        nposx = vSceneNpc.PosX;
                        nposz = vSceneNpc.PosZ;
                        nposy = vSceneNpc.PosY;
                        int nRoleBaseAttr = vSceneNpc.DataID;
                        Tab_RoleBaseAttr pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nRoleBaseAttr);
                        if (pRoleBase == null)
                        {
                            break;
                        }
                        AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, vUnit.MissionId, nposy, bUseShoe);
                        GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectMonster, vUnit.MissionId, pRoleBase.Id);
                    }
                    break;
                case EScript_Logic_Type.ESLT_CollectitemInTimesLimit:
                    {
                        // The count still to collect is the allowed times minus the items already
                        // collected; for example, 5 - 2 = 3.
                        int nMissionParam = vUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId];
                        int nTime = vUnit.Param[(int)EMission_Param.EMP_ScriptMissionTimes];
                        if (nMissionParam == -1)
                        {
                            break;
                        }
                        Tab_SceneGroupPoint vMessageGroupPoint = DataInstance<Tab_SceneGroupPoint>.Instance.GetDataById(nMissionParam);
                        if (vMessageGroupPoint == null)
                        {
                            break;
                        }
                        nscene = vMessageGroupPoint.SceneID;
                        nposx = vMessageGroupPoint.PosX;
                        nposz = vMessageGroupPoint.PosZ;
                        nposy = (float)0.0;
                        AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, vUnit.MissionId, nposy, bUseShoe);
                        int nGroupPoint = vMessageGroupPoint.GroupPointID;
                        if (ObjManager.Instance.MainPlayer.IsSkillProgressing)
                            break;
                        GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_CollectItem, vMissionBase.IsUseFlyPath, vMissionBase.IsUseMount, nGroupPoint, nTime - Missions.GetMissionParam(vUnit.MissionId, (int)EMission_Param.EMP_MissionCollectItemNum));
                    }
                    break;
                case EScript_Logic_Type.ESLT_BackToBase:
                case EScript_Logic_Type.ESLT_GetTributes:
                // These sub-types open the item panel through ShowInShop instead of pathing.
                case EScript_Logic_Type.ESLT_GetMesgAndCollect:
                    {
                        ShowInShop(vUnit.MissionId);
                    }
                    break;
                case EScript_Logic_Type.ESLT_FindMonster:
                    {
                        // The random target is unpacked from the param as in the collect case.
                        // Type 1 targets the monster in EMP_MissionTransportID; otherwise one item
                        // is collected from the group point in EMP_ScriptNpcReferenceId.
                        nscene = vUnit.Param[(int)EMission_Param.EMP_MissionCollectItemRadomPos] / 1000000;
                        nposx = vUnit.Param[(int)EMission_Param.EMP_MissionCollectItemRadomPos] % 1000000 / 1000;
                        nposz = vUnit.Param[(int)EMission_Param.EMP_MissionCollectItemRadomPos] % 1000;
                        nposy = (float)0.0;
                        AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, vUnit.MissionId, nposy, bUseShoe);
                        if (vUnit.Param[(int)EMission_Param.EMP_MissionCollectItemType] == 1)
                        {
                            int monsterbaseid = vUnit.Param[(int)EMission_Param.EMP_MissionTransportID];
                            point.InitMonsterSearch(monsterbaseid);
                            GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectMonster, vUnit.MissionId, monsterbaseid);
                        }
                        else
                        {
                            if (ObjManager.Instance.MainPlayer.IsSkillProgressing)
                                break;
                            int nGroupPoint = vUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId];
                            GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2f, OnAutoSearchFinish_CollectItem, vMissionBase.IsUseFlyPath, vMissionBase.IsUseMount, nGroupPoint, 1 - Missions.GetMissionParam(vUnit.MissionId, (int)EMission_Param.EMP_MissionCollectItemNum));
                        }
                    }
                    break;
                case EScript_Logic_Type.ESLT_GoToTarget:
                    {
                        // Stays idle after Mission_Skip until AutoPathFindToAccept clears the
                        // flag.
                        if (GameManager.Instance.MissionManager.IsStopAutoOnAccept)
                        {
                            return;
                        }

                        int nScriptNpcReferenceId = vUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId];
                        int nTargetReferenceId = vUnit.Param[(int)EMission_Param.EMP_MissionTransportID];
                        // A scene NPC reference paths to that NPC. A reference of -1 sends a
                        // copy-scene request with EMP_MissionTransportID as the copy scene id.
                        if (nScriptNpcReferenceId != -1)
                        {
                            Tab_SceneNpc vSceneNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(nScriptNpcReferenceId);
                            if (vSceneNpc != null)
                            {
                                nscene = vSceneNpc.SceneID;
                                nposx = vSceneNpc.PosX;
                                nposz = vSceneNpc.PosZ;
                                nposy = vSceneNpc.PosY;
                                int nRoleBaseAttr = vSceneNpc.DataID;
                                Tab_RoleBaseAttr pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nRoleBaseAttr);
                                if (pRoleBase != null)
                                {
                                    AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, vUnit.MissionId, nposy, bUseShoe);
                                    GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id);
                                }
                            }
                        }
                        else
                        {
                            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene vCmd = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
                            vCmd.Accept = true;
                            vCmd.CopySceneId = nTargetReferenceId;
                            NetworkSystem.Instance.SendMessage(vCmd);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Needs a recorded click position. It opens the newbie panel in item mode at that position
        /// and then clears it, so a second call without a new click does nothing.
        /// </summary>
        private void ShowInShop(int nMissionId)
        {
            if (LastMissionItemPos == Vector3.zero)
            {
                return;
            }
            LastItemMissionId = nMissionId;
            GameManager.gameManager.PlayerDataPool.ChatUrlPosition = UIRoot.list[0].transform.InverseTransformPoint(LastMissionItemPos);
            GameManager.gameManager.UpAndRedPointManager.SelectType = UpAndRedPointManager.ESelectType.ItemMission;
            UIManager.ShowUI(EUIID.UI_NewBie, null);
            LastMissionItemPos = Vector3.zero;
            MessageTipManager.ShowTips(11438);
        }

        /**
     * 提交任务寻路(剧情任务)
     */
        public void OnMissionScriptCompeletedClick(MissionUnit vUnit, Tab_MissionBase vMissionBase, bool bUseShoe)
        {
            // On the last round (slot 0 equal to 10), the round reward tab opens instead of
            // pathing.
            if (vUnit.Param[(int)EMission_Param.EMP_MissionParam_0] == 10)
            {
                ShowRoundRewardUI(vUnit.MissionId);
                return;
            }
            // Get-tributes and get-message sub-types hand in items through the submit dialog; the
            // other sub-types go to an NPC.
            EScript_Logic_Type vMissionType = (EScript_Logic_Type)vUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType];
            switch (vMissionType)
            {
                case EScript_Logic_Type.ESLT_GetTributes:
                case EScript_Logic_Type.ESLT_GetMesgAndCollect:
                    Singleton<DialogCore>.Instance.ShowItemSumbitDialog(vUnit);
                    break;
                default:
                    {
                        // Slot 14 holds the completion scene NPC, and a positive id paths there.
                        // Otherwise round config 5 opens the branch tab, and any other mission is
                        // submitted directly.
                        int nNpcId = vUnit.Param[14];
                        if (nNpcId > 0)
                        {
                            Tab_SceneNpc vSceneNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(nNpcId);
                            if (vSceneNpc != null)
                            {
                                int nscene = vSceneNpc.SceneID;
                                int nRoleBaseAttr = vSceneNpc.DataID;
                                float nposx = (float)vSceneNpc.PosX;
                                float nposz = (float)vSceneNpc.PosZ;
                                float nposy = (float)vSceneNpc.PosY;
                                Tab_RoleBaseAttr pRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nRoleBaseAttr);
                                if (pRoleBase != null)
                                {
                                    AutoSearchPoint point = new AutoSearchPoint(nscene, nposx, nposz, 0, vUnit.MissionId, nposy, bUseShoe);
                                    GameManager.gameManager.AutoSearch.BuildPath(point, vMissionBase.IsUseMount, vMissionBase.IsUseFlyPath, 2.0f, OnAutoSearchFinish_SelectNpc, pRoleBase.Id, vUnit);
                                }
                            }
                        }
                        else
                        {
                            if (vMissionBase.SubId == 5)
                            {
                                UIManager.ShowUI(EUIID.UI_MissionLogic, (bSuc, obj) =>
                                {
                                    CEventManager.Instance.FireEvent(EEventType.MissionLogicTab, EMissionTabState.Table_Branch, vUnit.MissionId, true);
                                });
                            }
                            else
                            {
                                AutoSubmitMission(vMissionBase);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Script missions that are not on their last round auto-complete when they have no
        /// completion NPC (slot 14 equal to -1). All other missions follow the table's
        /// IsAutoComplete.
        /// </summary>
        public bool IsMissionAutoComplete(MissionUnit vMissionUnit)
        {
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMissionUnit.MissionId);
            if (vBase == null)
            {
                return false;
            }

            if (vBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission && !IsLastRoundMission(vMissionUnit.MissionId))
            {
                return vMissionUnit.Param[14] == -1;
            }
            else
            {
                return vBase.IsAutoComplete;
            }
        }
        #endregion

        #region 点击显示标识点
        /// <summary>
        /// Gives the group point to highlight for a held mission. Collect missions of collect type
        /// 0 use the table's point, script find-monster missions of type 0 use the point stored in
        /// EMP_ScriptNpcReferenceId, and timed collects use the group point of the referenced
        /// Tab_SceneGroupPoint. Anything else gives -1.
        /// </summary>
        public int GetGroupPointId(int nMissionId)
        {
            Tab_MissionBase vMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vMissionBase != null)
            {
                MissionUnit vMissionUnit = GetMissionUnit(nMissionId);
                if (vMissionUnit != null)
                {
                    if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_CollectItem)
                    {
                        Tab_MissionCollectItem vCollect = DataInstance<Tab_MissionCollectItem>.Instance.GetDataById(vMissionBase.LogicID);
                        if (vCollect != null && vMissionUnit.Param[(int)EMission_Param.EMP_MissionCollectItemType] == 0)
                        {
                            return vCollect.GroupPointID;
                        }
                    }
                    else if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission)
                    {
                        if (vMissionUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType] == (int)EScript_Logic_Type.ESLT_FindMonster)
                        {
                            if (vMissionUnit.Param[(int)EMission_Param.EMP_MissionCollectItemType] == 0)
                            {
                                return vMissionUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId];
                            }
                        }
                        else if (vMissionUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType] == (int)EScript_Logic_Type.ESLT_CollectitemInTimesLimit)
                        {
                            int nRefurenceId = vMissionUnit.Param[(int)EMission_Param.EMP_ScriptNpcReferenceId];
                            Tab_SceneGroupPoint vMissionGroupPoint = DataInstance<Tab_SceneGroupPoint>.Instance.GetDataById(nRefurenceId);
                            if (vMissionGroupPoint != null)
                            {
                                return vMissionGroupPoint.GroupPointID;
                            }
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Collect missions with a RandomPosID get a random point built from the unit, and others
        /// activate their fixed points. Script find-monster missions always use a random point.
        /// DelGroupPoint removes what this adds.
        /// </summary>
        public void GenGroupPoint(MissionUnit vUnit, Tab_MissionBase vMissionBase)
        {
            if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_CollectItem)
            {
                Tab_MissionCollectItem vCollectItem = DataInstance<Tab_MissionCollectItem>.Instance.GetDataById(vMissionBase.LogicID);
                if (vCollectItem != null)
                {
                    if (vCollectItem.RandomPosID != -1)
                    {
                        GameManager.gameManager.SceneLogic.GroupPointsManager.AddRandomGroupPoint(vUnit);
                    }
                    else
                    {
                        GameManager.gameManager.SceneLogic.GroupPointsManager.ActiveMissionGroupPoint(vMissionBase.Id);
                    }
                }
            }
            else if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission)
            {
                if (vUnit.Param[(int)EMission_Param.EMP_ScriptMissionLogicType] == (int)EScript_Logic_Type.ESLT_FindMonster)
                {
                    GameManager.gameManager.SceneLogic.GroupPointsManager.AddRandomGroupPoint(vUnit);
                }
            }
        }

        /// <summary>
        /// Mirror of GenGroupPoint, keyed by mission id. Script missions destroy a random point
        /// whatever their sub-type.
        /// </summary>
        public void DelGroupPoint(Tab_MissionBase vMissionBase)
        {
            if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_CollectItem)
            {
                Tab_MissionCollectItem vCollectItem = DataInstance<Tab_MissionCollectItem>.Instance.GetDataById(vMissionBase.LogicID);
                if (vCollectItem != null)
                {
                    if (vCollectItem.RandomPosID != -1)
                    {
                        GameManager.gameManager.SceneLogic.GroupPointsManager.DestoryRandomGroupPoint(vMissionBase.Id);
                    }
                    else
                    {
                        GameManager.gameManager.SceneLogic.GroupPointsManager.DeAvctiveMissionGroupPoint(vMissionBase.Id);
                    }
                }
            }
            else if (vMissionBase.LogicType == (int)EMission_Logic_Type.EMLT_ScriptMission)
            {
                GameManager.gameManager.SceneLogic.GroupPointsManager.DestoryRandomGroupPoint(vMissionBase.Id);
            }
        }

        #endregion

        /// <summary>
        /// Opens the guild tab of the mission panel. Inside a single-player copy scene it shows tip
        /// 11448 instead.
        /// </summary>
        public void ShowGuildRoundReward()
        {
            Obj_MainPlayer vObjMainPlayer = ObjManager.Instance.MainPlayer;
            if (!(bool)vObjMainPlayer)
            {
                return;
            }


            if (vObjMainPlayer.GetCurrentSceneType() ==
                GameDefine_Globe.SCENE_TYPE.SCENE_TYPE_SINGLECOPY)
            {
                MessageTipManager.ShowTips(11448);
                
                return;
            }


            UIManager.ShowUI(EUIID.UI_MissionLogic, (bSuc, obj) =>
            {
                CEventManager.Instance.FireEvent(EEventType.MissionLogicTab, EMissionTabState.Table_Guild, -1, true);
            });

        }

        private void ShowGuildRoundUIAfterMissionAccept(int nMissionId)
        {
            UIManager.ShowUI(EUIID.UI_MissionLogic, (bSuc, obj) =>
            {
                CEventManager.Instance.FireEvent(EEventType.MissionLogicTab, EMissionTabState.Table_Guild, -1, true);
            });
        }

        /**
         * 显示跳转轮次的显示界面
         */
        private void ShowRoundRewardUI(int nMissionId)
        {
            // Round config Role3 opens the daily tab and Role9 the guild tab; other missions open
            // nothing.
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vBase != null)
            {
                if (vBase.SubId == (int)EMissionRoundConfigId.Role3LvUpMissionIndex)
                {
                    UIManager.ShowUI(EUIID.UI_MissionLogic, (bSuc, obj) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.MissionLogicTab, EMissionTabState.Table_Daily, -1, true);
                    });
                }

                if (vBase.SubId == (int)EMissionRoundConfigId.Role9LvUpMissionIndex)
                {
                    UIManager.ShowUI(EUIID.UI_MissionLogic, (bSuc, obj) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.MissionLogicTab, EMissionTabState.Table_Guild, -1, true);
                    });
                }
            }
        }


        /// <summary>
        /// 跳过任务
        /// </summary>
        public void MissionSkip(int nMissionId)
        {
            // The cost is the first entry of PassMissionCostList, and 0 or less means the mission
            // is not skipped here. The player is short only when the cost exceeds both the bound
            // balance and the normal balance.
            Tab_MissionBase vBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
            if (vBase != null)
            {
                int nSkipCost = vBase.PassMissionCostList[0];

                if (nSkipCost <= 0)
                    return;

                if (nSkipCost > GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao() && nSkipCost > GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao())
                {
                    MessageTipManager.ShowTips((int)EStaticText.EST_RoleLackOfMoney);
                    return;
                }

                Obj_MainPlayer vObjMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if ((bool)vObjMainPlayer)
                {
                    // Until the option is ticked, each skip asks for confirmation with the cost
                    // filled in. The callback sends the skip. If its argument converts to true,
                    // MissionSkipOption is set, so later skips are sent at once.
                    if (!MissionSkipOption)
                    {
                        string strOption = Utils.GetClientDictionaryString_WithNameSex("#{11437}");
                        MessageBoxLogic.OpenOptionOkCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{11436}", nSkipCost), null, obj =>
                        {
                            if ((bool)vObjMainPlayer)
                            {
                                if (System.Convert.ToBoolean(obj))
                                {
                                    MissionSkipOption = true;
                                }
                                GameManager.gameManager.MissionManager.Mission_Skip(nMissionId, 0);
                            }
                        }, null, strOption);
                    }
                    else
                    {
                        GameManager.gameManager.MissionManager.Mission_Skip(nMissionId, 0);
                    }
                }
            }
        }
        public bool DoubleExpOption;
        /// <summary>
        /// Set from the skip confirmation box; once true, MissionSkip sends requests without
        /// asking.
        /// </summary>
        public bool MissionSkipOption;
        /// <summary>
        /// Raised by Mission_Skip and cleared by AutoPathFindToAccept. While it is set,
        /// ESLT_GoToTarget script clicks do nothing.
        /// </summary>
        public bool IsStopAutoOnAccept;
    }
}
