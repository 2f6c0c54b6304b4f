/*
 * Decides which dialog opens when the player interacts with an NPC. ShowNpcDialog checks in turn
 * that the NPC has a role row, is not static, is within 3 units, has a dialog id and that the main
 * UI is free. It then turns the NPC toward the player and opens either a story dialog for a
 * mission that can be accepted or submitted, or the plain NPC dialog through SetNpcDialog.
 * CurMissionUnit is shared state: the story checks fill it when it is null, SetNpcDialog may pick
 * one, and the NPC, mission and item UI callbacks fire their events and then reset it. vTmpObj
 * carries one extra argument from SetStoryDialog to the story event.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using Games.LogicObj;
using Games.Mission;
using Shark;

public class DialogCore : Singleton<DialogCore>
{
    private Obj_NPC m_objNpc;

    /// <summary>
    /// Mission the current interaction is about. The story checks or SetNpcDialog's scan set it,
    /// and the NPC, mission and item UI open callbacks reset it to null after firing.
    /// </summary>
    private MissionUnit m_curMissionUnit;

    /// <summary>
    /// Holds SetStoryDialog's param1 until the story event fires, which passes it as the last
    /// argument and then clears it. Only one pending value exists at a time.
    /// </summary>
    private object vTmpObj;

    public MissionUnit CurMissionUnit
    {
        get { return this.m_curMissionUnit; }
        set { this.m_curMissionUnit = value; }
    }

    public void ShowNpcDialog(Obj_NPC objNpc)
    {
        if (objNpc == null) return;

        // Each gate below returns without doing anything: no attribute row, a static NPC, a player
        // out of range, or a DialogID of -1.
        Tab_RoleBaseAttr mRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(objNpc.BaseAttr.RoleBaseID);
        if (mRoleBaseAttr == null)
            return;

        if (mRoleBaseAttr.IsStatic)
        {
            return;
        }

        if (!IsInDialogArea(objNpc))
        {
            return;
        }

        if (mRoleBaseAttr.DialogID == -1)
        {
            return;
        }

        // While the main UI is busy, the NPC is handed to the mission robot's dialog cache instead
        // of opening anything now.
        if (!CheckIsMainUIOpen())
        {
            GameManager.gameManager.MissionRobot.AddNpcDialogCache(objNpc);
            return;
        }

        UIManager.CloseAllTipUI();

        // The target takes the player's x and z but the NPC's own y, so the point is level with
        // the NPC. For example, a player at (10, 5, 4) and an NPC root at y 2 give (10, 2, 4).
        Vector3 newObjPos = new Vector3(ObjManager.GetInstance().MainPlayer.Position.x
            , objNpc.rootTransform.position.y
            , ObjManager.GetInstance().MainPlayer.Position.z);

        objNpc.FaceTo(newObjPos);

        // Order matters. If CurMissionUnit was null, the accept check runs first and stores
        // whatever mission it found, so the submit check then receives a non-null mission and
        // reuses it instead of searching. Both story branches pass SetNpcDialog and the NPC along
        // with the story event.
        if (IsNeedShowStoryDialogAcceptMission(objNpc, this.CurMissionUnit))
        {
            Tab_MissionBase tab = DataInstance<Tab_MissionBase>.Instance.GetDataById(CurMissionUnit.MissionId);
            SetStoryDialog(objNpc, tab.PreMissionStoryID, SetNpcDialog, objNpc);
        }
        else if (IsNeedShowStoryDialogSumbitMission(objNpc, this.CurMissionUnit))
        {
            Tab_MissionBase tab = DataInstance<Tab_MissionBase>.Instance.GetDataById(CurMissionUnit.MissionId);
            SetStoryDialog(objNpc, tab.BeforeMissionStoryID, SetNpcDialog, objNpc);
        }
        else
        {
            SetNpcDialog(objNpc);
        }
    }
    /// <summary>
    /// 判断主ui界面是否打开
    /// </summary>
    private bool CheckIsMainUIOpen()
    {
        // 如果有窗口在加载中的状态则不显示对话
        if (UIManager.Instance().DicWaitLoad.Count > 0)
        {
            return false;
        }
        // A battle UI that is active in the hierarchy blocks NPC dialogs; an inactive parent makes
        // it count as hidden.
        int mDesactiveUI = UIInfo.BattleUI;
        GameObject go = UIManager.GetUIByUIInfo(mDesactiveUI);

        if (go != null && go.activeInHierarchy)
        {
            return false;
        }
        if (UIManager.IsFilterInput())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否需要显示提交对话
    /// </summary>
    /// <param name="objNpc">Obj_NPC</param>
    private bool IsNeedShowStoryDialogSumbitMission(Obj_NPC objNpc, MissionUnit curMission)
    {
        // A null argument triggers a search for a completed mission with a story dialog for this
        // NPC. The result, null included, overwrites CurMissionUnit.
        if (curMission == null)
        {
            curMission = GameManager.gameManager.MissionManager.GetMissionCompletedAndHasStoryDialog(objNpc);
            CurMissionUnit = curMission;
        }

        if (curMission == null)
            return false;

        // The mission qualifies only in MS_REWARD state and only if its table row has a
        // BeforeMissionStoryID other than -1.
        if (CurMissionUnit.State != (int)MissionState.MS_REWARD)
            return false;

        Tab_MissionBase tab = DataInstance<Tab_MissionBase>.Instance.GetDataById(CurMissionUnit.MissionId);
        if (tab == null)
            return false;

        if (tab.BeforeMissionStoryID == -1)
            return false;

        return true;
    }

    /// <summary>
    /// 是否需要显示接受对话
    /// </summary>
    /// <param name="objNpc">Obj_NPC</param>
    public bool IsNeedShowStoryDialogAcceptMission(Obj_NPC objNpc, MissionUnit vMissionUnit)
    {
        if (vMissionUnit == null)
        {
            // Same pattern as the submit check: search, store the result, then require MS_AVAIL or
            // MS_UNDONE and a PreMissionStoryID other than -1.
            vMissionUnit = GameManager.gameManager.MissionManager.GetMissionCanAcceptAndHasStoryDialog(objNpc);
            CurMissionUnit = vMissionUnit;
        }

        if (vMissionUnit == null)
        {
            return false;
        }

        if (CurMissionUnit.State != (int)MissionState.MS_AVAIL && CurMissionUnit.State != (int)MissionState.MS_UNDONE)
        {
            return false;
        }

        Tab_MissionBase tab = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMissionUnit.MissionId);
        if (tab == null)
        {
            return false;
        }

        if (tab.PreMissionStoryID == -1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 显示剧情对话
    /// </summary>
    /// <param name="objNpc">Obj_NPC</param>
    /// <param name="nStoryId">剧情ID</param>
    /// <param name="del">逻辑回调</param>
    /// <param name="showDialogue">是否打开剧情对话界面</param>
    public void SetStoryDialog(Obj_NPC objNpc, int nStoryId, System.Action<object> del = null, object param1 = null, bool showDialogue = true)
    {
        // param1 is parked here because the ShowUI call below passes only objNpc, nStoryId and del
        // to its open callback.
        vTmpObj = param1;

        // There are three cases. A missing story UI with showDialogue true is opened, and the
        // event fires from its callback. showDialogue false fires the event at once. An existing
        // story UI with showDialogue true does nothing, and vTmpObj keeps param1 until a later
        // fire.
        if (UIManager.GetUIByUIInfo(UIInfo.StoryDialogue) == null && showDialogue)
        {
            UIManager.ShowUI(UIInfo.StoryDialogue, OpenUIOnCall_StroryDialogue, objNpc, nStoryId, del);
        }
        else if (!showDialogue)
        {
            OpenUIOnCall_StroryDialogue2(objNpc, nStoryId, del);
        }
    }

    private void OpenUIOnCall_StroryDialogue(bool bSync, params object[] param)
    {
        // Unpacks the arguments in the order SetStoryDialog passed them: NPC, story id, callback.
        Obj_NPC mobjNpc = param[0] as Obj_NPC;
        int nStoryId = Convert.ToInt32(param[1]);
        System.Action<object> mdel = param[2] as System.Action<object>;

        CEventManager.Instance.FireEvent<Obj_NPC, int, System.Action<object>, object>(EEventType.Event_StoryDialog, mobjNpc, nStoryId, mdel, vTmpObj);

        // Cleared after firing so the next story dialog starts without this value.
        vTmpObj = null;
    }

    private void OpenUIOnCall_StroryDialogue2(Obj_NPC mobjNpc, int nStoryId, System.Action<object> mdel = null)
    {
        CEventManager.Instance.FireEvent<Obj_NPC, int, System.Action<object>, object>(EEventType.Event_StoryDialog, mobjNpc, nStoryId, mdel, vTmpObj);

        vTmpObj = null;
    }

    private System.Collections.IEnumerator AutoCamera()
    {
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// 显示Npc对话
    /// </summary>
    /// <param name="objNpc">Obj_NPC</param>
    public void SetNpcDialog(object objNpc)
    {
        Obj_NPC obj = objNpc as Obj_NPC;

        // With no mission preselected, the NPC's list is scanned in order, skipping last-round
        // missions, and the first mission in MS_REWARD or MS_AVAIL state is taken. For example,
        // states [UNDONE, AVAIL, REWARD] pick the AVAIL one.
        if (CurMissionUnit == null)
        {
            List<MissionUnit> mMissions = GameManager.gameManager.MissionManager.GetNpcMissionList((Obj_NPC)objNpc);
            for (int i = 0; i < mMissions.Count; ++i)
            {
                MissionUnit mission = mMissions[i];

                if (GameManager.gameManager.MissionManager.IsLastRoundMission(mission.MissionId))
                {
                    continue;
                }
                if (mission.State == (byte)MissionState.MS_REWARD)
                {
                    CurMissionUnit = mission;
                    break;
                }
                else if (mission.State == (byte)MissionState.MS_AVAIL)
                {
                    CurMissionUnit = mission;
                    break;
                }
            }
        }

        // Both role-id checks clear the mission and return before any NPC window opens or the
        // sound plays. This first one opens the class-change UI instead.
        if (obj.RoleBaseId == 1008037)
        {
            CurMissionUnit = null;
            UIManager.ShowUI(UIInfo.ClassChange);
            return;
        }

        if (obj.RoleBaseId == 710000) // 主线任务龙潭虎穴
        {
            CurMissionUnit = null;
            return;
        }

        // A chosen mission that is not yet committed opens the window through the mission-dialog
        // callback; otherwise the NPC-info callback is used.
        if (this.CurMissionUnit != null && this.CurMissionUnit.State != (int)MissionState.MS_COMMITED && !IsActivityMission(CurMissionUnit))
        {
            UIManager.ShowUI(UIInfo.NpcDialogWindow, OpenUIOnCall_OpenMissionDialog, obj);              //非活动任务
        }
        else
        {
            UIManager.ShowUI(UIInfo.NpcDialogWindow, OpenUIOnCall_SetNpcData, obj);
        }
        // The sound plays right after the ShowUI request, not from its callback.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22008);
    }

    private void OpenUIOnCall_SetNpcData(bool bSync, params object[] param)
    {
        Obj_NPC objNpc = param[0] as Obj_NPC;
        CEventManager.Instance.FireEvent<Obj_NPC>(EEventType.Event_NPCInfo, objNpc);
        // Cleared after the event so the next NPC click starts its own mission search.
        CurMissionUnit = null;
    }

    private void OpenUIOnCall_OpenMissionDialog(bool bSync, params object[] param)
    {
        Obj_NPC objNpc = param[0] as Obj_NPC;
        // The event reads CurMissionUnit before it is cleared; swapping these two lines would send
        // null.
        CEventManager.Instance.FireEvent<Obj_NPC, MissionUnit>(EEventType.Event_MisinfoDialog, objNpc, CurMissionUnit);
        CurMissionUnit = null;
    }
	
	/// <summary>
    /// 显示物品提交界面
    /// </summary>
    /// <param name="vMissionUnit">提交任务数据ID</param>
    public void ShowItemSumbitDialog(MissionUnit vMissionUnit)
    {
        int nClass = 0;
        int nSubClass = 0;
        int nItemId = 0;
        //判断是否是物品采集任务
        if (IsItemMission(vMissionUnit, out nClass, out nSubClass, out nItemId))
        {
            // An item id of -1 means the mission matches items by class and subclass; otherwise a
            // single item id is used. The argument order here must match the unpacking in the two
            // callbacks below.
            if (nItemId == -1)
            {
                UIManager.ShowUI(UIInfo.ItemMissionSumbit, OpenUIOnCall_ItemMissionByClass, nClass, nSubClass, vMissionUnit);
            }
            else
            {
                UIManager.ShowUI(UIInfo.ItemMissionSumbit, OpenUIOnCall_ItemMissionById, nItemId, vMissionUnit);
            }
        }
    }

    private void OpenUIOnCall_ItemMissionByClass(bool bSync, params object[] param)
    {
        // The (int) casts unbox, so these arguments must arrive as boxed ints, as
        // ShowItemSumbitDialog passes them.
        int mnClass = (int)param[0];
        int mnSubClass = (int)param[1];
        MissionUnit mmissionUnit = param[2] as MissionUnit;

        CEventManager.Instance.FireEvent<MissionUnit, int, int>(EEventType.Event_GetItemsByClass, mmissionUnit, mnClass, mnSubClass);
        CurMissionUnit = null;
    }

    private void OpenUIOnCall_ItemMissionById(bool bSync, params object[] param)
    {
        int mnItemId = (int)param[0];
        MissionUnit mmissionUnit = param[1] as MissionUnit;

        CEventManager.Instance.FireEvent<MissionUnit, int>(EEventType.Event_GetItemsById, mmissionUnit, mnItemId);
        CurMissionUnit = null;
    }

    private bool IsActivityMission(MissionUnit missionUnit)
    {
        return false;
    }

    public bool IsInDialogArea(Vector3 vPos)
    {
        // With no main player, nobody is in range.
        if (ObjManager.GetInstance().MainPlayer == null)
            return false;

        return Vector3.Distance(ObjManager.GetInstance().MainPlayer.Position, vPos) <= 3.0f;
    }

    public bool IsInDialogArea(Obj_NPC objNpc)
    {
        return IsInDialogArea(objNpc.Position);
    }

    /// <summary>
    /// 是否是物品提交(Item and ItemClass)
    /// </summary>
    /// <param name="unit">任务数据结构</param>
    /// <param name="nClass">大类ID</param>
    /// <param name="nSubClass">子类ID</param>
    /// <returns></returns>
    private bool IsItemMission(MissionUnit unit, out int nClass, out int nSubClass, out int nItemId)
    {
        // All outputs start at -1 so callers can tell which were filled. Only a mission in
        // MS_REWARD state can be an item mission.
        nClass = -1;
        nSubClass = -1;
        nItemId = -1;

        if (unit.State == (int)MissionState.MS_REWARD)
        {
            Tab_MissionBase tabMission = DataInstance<Tab_MissionBase>.Instance.GetDataById(unit.MissionId);
            if (tabMission != null)
            {
                if (tabMission.LogicType == (int)EMissionType.MT_LootItem)
                {
                    // LootItem missions count only when their loot row searches by class. The item
                    // id stays -1, which sends ShowItemSumbitDialog down the class path.
                    Tab_MissionLootItem tabItem = DataInstance<Tab_MissionLootItem>.Instance.GetDataById(tabMission.LogicID);

                    if (tabItem != null && tabItem.IsSearchClass)
                    {
                        nClass = tabItem.ClassID;
                        nSubClass = tabItem.SubClassID;
                        return true;
                    }
                }
                else if (tabMission.LogicType == (int)EMissionType.MT_TARGETIDFLAG)
                {
                    // For target-flag missions the flag sits in Param[11]. The MINIGAME3 flag
                    // packs class data into Param[15], and the SpecialItem flag puts an item id in
                    // Param[0].
                    if(unit.Param[11] == (int)EMissionFlage.MFF_MINIGAME3)
                    {
                        // The part of Param[15] above SUB_CLASS_BASE_VALUE becomes nSubClass, and
                        // the remainder divided by ITEM_CLASS_BASE_VALUE becomes nClass. Both are
                        // integer divisions, so lower digits are dropped.
                        nSubClass = unit.Param[15] / (int)ClassDefine.SUB_CLASS_BASE_VALUE;//级别
                        nClass = (unit.Param[15] % (int)ClassDefine.SUB_CLASS_BASE_VALUE) / (int)ClassDefine.ITEM_CLASS_BASE_VALUE;//大类型
                        return true;
                    }
                    else if (unit.Param[11] == (int)EMissionFlage.MFF_SpecialItem)
                    {
                        nItemId = unit.Param[0];
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
