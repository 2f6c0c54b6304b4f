/*
 * Runs an NPC conversation panel. An NPC arrives through the dialog events, and the panel loads
 * the NPC's name and dialog row. It then either shows local dialog text or asks the server for
 * script options, which come back through SetEventRequesetData. SwitchDialog picks between the
 * options board and the mission board, and a mission the NPC offers wins when the dialog is the
 * top layer. Shared fields (m_ObjNpc, currentMissionUnit, sectionItemList, m_DialogState) link
 * board setup to the click handlers, the auto-click countdowns and the per-frame distance check
 * that closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo;
using Games.LogicObj;
using ixlavo.hotfix;
using Games.GlobeDefine;
using System;
using Games.Item;
using System.Collections;
using Games.FakeObject;

/// <summary>
/// 描述： NPC对话框
/// </summary>
public class NpcDialogLogic : ComponentBase
{
    private const int SECTION_MAX_COUNT = 4;

    /// <summary>
    /// NpcName
    /// </summary>
    public UILabel npcName = null;

    /// <summary>
    /// NPCDefaultText
    /// </summary>
    public UILabel npcDefaultText = null;

    /// <summary>
    /// CloseButton
    /// </summary>
    public UIButton closeButton = null;

    /// <summary>
    /// SectionBoard
    /// </summary>
    public GameObject sectionBoard = null;

    /// <summary>
    /// MissionBoard
    /// </summary>
    public GameObject missionBoard = null;

    /// <summary>
    /// SectionContainer
    /// </summary>
    public GameObject sectionContainer = null;

    /// <summary>
    /// SectionItem
    /// </summary>
    public GameObject sectionItem = null;

    /// <summary>
    /// ButtonContainer
    /// </summary>
    public GameObject btnContainer = null;

    /// <summary>
    /// MissionSubmitButton
    /// </summary>
    public UIButton submitButton = null;

    /// <summary>
    /// Shown on the mission board only for a completed mission whose bonus row has a
    /// DoubleBonusCost other than -1. Awake wires its click to OnDoubleExpClick.
    /// </summary>
    public GameObject doubleExpButton=null;

    /// <summary>
    /// BONUS根节点
    /// </summary>
    public GameObject bouns = null;

    /// <summary>
    /// ItemContainer
    /// </summary>
    public GameObject itemContainer = null;

    /// <summary>
    /// SetNpc points this texture at the render target of the active scene's fake-object camera, so
    /// the NPC avatar appears inside the panel.
    /// </summary>
    public UITexture m_TexFakeObj = null;
    /// <summary>
    /// Toggled from the mission dictionary's DialogGuide flag in InitMissionUI.
    /// </summary>
    public GameObject m_SelectIcon = null;
    /// <summary>
    /// Toggled from the mission dictionary's DialogArrow flag in InitMissionUI.
    /// </summary>
    public GameObject m_Arrow = null;
    /// <summary>
    /// Hidden in Awake and shown at the end of SetBoardActive, so it only appears once a board has
    /// been filled.
    /// </summary>
    public GameObject m_AnimRoot = null;
    /// <summary>
    /// Its click is bound to OnCloseClick only when the options list is empty.
    /// </summary>
    public GameObject m_Bg = null;
    /// <summary>
    /// Each board rebinds its click: OnFuncBtnClick when there is something to act on, OnCloseClick
    /// for an empty options list.
    /// </summary>
    public GameObject m_AutoBtn = null;
    /// <summary>
    /// Countdown text for the auto-click coroutines. SetBoardActive hides it on every switch and
    /// does nothing at all if it is null.
    /// </summary>
    public UILabel m_TimeLabel = null;

    /// <summary>
    /// 当前Npc.
    /// </summary>
    Obj_NPC m_ObjNpc = null;

    /// <summary>
    /// 对话内容
    /// </summary>
    List<SectionItem> sectionItemList = new List<SectionItem>();

    /// <summary>
    /// 角色静态数据
    /// </summary>
    Tab_RoleBaseAttr m_RoleBaseAttr = null;

    /// <summary>
    /// 对话静态数据
    /// </summary>
    Tab_NpcDialog m_NpcDialog = null;

    /// <summary>
    /// 当前NpcID
    /// </summary>
    private int m_nCurNpcId;

    /// <summary>
    /// 对话脚本ID
    /// </summary>
    private int m_nScriptId;
    private int m_CurTextIndex;

    /// <summary>
    /// A delegate for list click events.
    /// </summary>
    private UIList.ListClickDelegate clickDelegate;

    /// <summary>
    /// 列表项目变更委托.
    /// </summary>
    private UIList.ItemChangeDelegate itemChangeDelegate;

    /// <summary>
    /// currentMissionUnit is the mission the mission board shows. OpenMissionDialog,
    /// CheckDialogState and OnMissionSectionClick set it; the submit, double-bonus and auto-click
    /// paths read it.
    /// </summary>
    private DialogState currentDialogState;
    private MissionUnit currentMissionUnit;
    /// <summary>
    /// Created once in Awake, shown when the panel opens, hidden when it closes, and hidden with
    /// true in OnDestroy.
    /// </summary>
    private Games.FakeObject.FakeObject m_FakeObject = null;
    /// <summary>
    /// The board SetBoardActive last chose; OnFuncBtnClick branches on it.
    /// </summary>
    private DialogState m_DialogState;
    /// <summary>
    /// Seconds Update adds up while the cooldown on script option 20005 runs; reset to 0 once it
    /// reaches 5.
    /// </summary>
    private float m_FixedTime;
    /// <summary>
    /// True while that 5 second cooldown blocks a repeat request in OnScriptSectionClick.
    /// </summary>
    private bool m_bIsTime;
    /// <summary>
    /// Makes Update advance m_FixedTime; cleared together with m_bIsTime when the cooldown ends.
    /// </summary>
    private bool m_bIsUpdate;

    /// <summary>
    /// AwakeEX
    /// </summary>
    public override void Awake()
    {
        sectionItemList = new List<SectionItem>();
        // The attribute list is positional: indexes 0 to 18 must match the order of objects set up
        // on the prefab, or every widget below binds to the wrong object.
        List<GameObject> pList = GetAttrList().m_lstGameObj;
        npcName = pList[0].GetComponent<UILabel>();
        npcDefaultText = pList[1].GetComponent<UILabel>();
        closeButton = pList[2].GetComponent<UIButton>();
        sectionBoard = pList[3];
        missionBoard = pList[4];
        sectionContainer = pList[5];
        sectionItem = pList[6];
        btnContainer = pList[7];
        submitButton = pList[8].GetComponent<UIButton>();
        doubleExpButton = pList[9];
        bouns = pList[10];
        itemContainer = pList[11];
        m_TexFakeObj = pList[12].GetComponent<UITexture>();
        m_SelectIcon = pList[13];
        m_Arrow = pList[14];
        m_AnimRoot = pList[15];
        m_Bg = pList[16];
        m_AutoBtn = pList[17];
        m_TimeLabel = pList[18].GetComponent<UILabel>();
        UIEventListener.Get(doubleExpButton).onClick = OnDoubleExpClick;
        m_FakeObject = new FakeObject();
        CEventManager.Instance.FireEvent(EEventType.ET_DATA_ANALYSIS);
        UIEventListener.Get(closeButton.gameObject).onClick = OnCloseClick;
        // Both boards and the animation root stay hidden until SetBoardActive fills one board.
        sectionBoard.SetActive(false);
        missionBoard.SetActive(false);
        m_AnimRoot.SetActive(false);
        // Called directly with this panel's own root name so the first showing registers the
        // content handlers. Later showings arrive through the ET_OnDlgShown event registered next.
        HandleOnEnable(rootObj.name);
        // The shown and closed events are broadcast with a dialog name, so both handlers filter on
        // IsEqualObjName.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnDlgShown, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnDlgClosed, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // Reacts only when the event names this panel's root object.
        if (!IsEqualObjName(str))
            return;

        UIManager.CloseAllTipUI();
        UIManager.CloseMainUIByMove();
        // The content events are registered only while shown, so NPC, script-reply and
        // mission-open events sent while closed do not reach this component.
        CEventManager.Instance.RegisterEvent<Games.LogicObj.Obj_NPC>(EEventType.ET_GetDialog, SetData);
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.Struct_ScriptEventItem>, bool>(EEventType.ET_OpenNPCScriptDialog, SetEventRequesetData);
        CEventManager.Instance.RegisterEvent<Games.LogicObj.Obj_NPC, MissionUnit>(EEventType.ET_OpenMissionDialog, OpenMissionDialog);
        if (m_FakeObject != null)
        {
            m_FakeObject.ShowFakeObj();
        }
    }

    /// <summary>
    /// Mirrors HandleOnEnable: it removes the content handlers, tells the NPC the dialog closed,
    /// clears state through CleanUp and hides the avatar.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        UIManager.CloseAllTipUI();
        UIManager.ResetMainUIBySpecial();
        CEventManager.Instance.UnRegisterEvent<Obj_NPC>(EEventType.ET_GetDialog, SetData);
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.Struct_ScriptEventItem>, bool>(EEventType.ET_OpenNPCScriptDialog, SetEventRequesetData);
        CEventManager.Instance.UnRegisterEvent<Obj_NPC, MissionUnit>(EEventType.ET_OpenMissionDialog, OpenMissionDialog);
        sectionContainer.SetActive(false);
        // Must run before CleanUp, which nulls m_ObjNpc; in the other order the NPC would never
        // get OnCloseDialog.
        if (m_ObjNpc != null)
            m_ObjNpc.OnCloseDialog();
        CleanUp();

        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj();
        }
    }

    /// <summary>
    /// Nulling m_ObjNpc matters to SetData: its different-NPC test would otherwise ignore a reopen
    /// for the same NPC. Update2 also closes the panel while no NPC is held.
    /// </summary>
    private void CleanUp()
    {
        sectionBoard.SetActive(false);
        missionBoard.SetActive(false);
        m_ObjNpc = null;
        npcDefaultText.text = "";
    }

    /// <summary>
    /// 每一帧回调一次.
    /// </summary>
    public override void Update()
    {
        // Cooldown clock: m_FixedTime grows by each frame's deltaTime. At about 60 fps it passes
        // 5.0 after roughly 300 frames, which clears both flags and resets the clock so the next
        // click starts a new window.
        if (m_bIsUpdate)
        {
            m_FixedTime = m_FixedTime + Time.deltaTime;
            if (m_FixedTime >= 5.0f)
            {
                m_bIsTime = false;
                m_bIsUpdate = false;
                m_FixedTime = 0.0f;
            }
        }
        // The distance check runs every frame, before the avatar update.
        Update2();

        if (m_FakeObject != null)
        {
            m_FakeObject.Update();
        }
    }

    /// <summary>
    /// Closes the panel when the main player is more than 3 units from the NPC in the 2D distance,
    /// or when the camera lock flag is set. It also closes the panel on any frame with no NPC, so
    /// SetData or OpenMissionDialog must supply one before the first Update after opening.
    /// </summary>
    private void Update2()
    {
        if (m_ObjNpc != null)
        {
            // With no main player the whole check is skipped and the panel stays open.
            if (ObjManager.Instance.MainPlayer != null
                && (MyUtility.GetDistance2D(m_ObjNpc.Position, ObjManager.Instance.MainPlayer.Position) > 3
                || CameraLogic.Instance.m_bIsLock))
            {
                UIManager.CloseUI(EUIID.UI_NpcDialog);
                return;
            }
        }
        else
        {
            UIManager.CloseUI(EUIID.UI_NpcDialog);
        }
    }

    /// <summary>
    /// Passes true to HideFakeObj, unlike the plain hide on close. Dispose also ends by calling
    /// this.
    /// </summary>
    void OnDestroy()
    {
        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Stores the state for OnFuncBtnClick, shows one board, fills it and starts its auto-click
    /// check. With no m_TimeLabel bound it returns before changing anything.
    /// </summary>
    private void SetBoardActive(DialogState state)
    {
        if (m_TimeLabel == null)
        {
            return;
        }

        m_TimeLabel.gameObject.SetActive(false);
        m_DialogState = state;
        // Only the two DialogState values exist, so one branch always runs when the label is
        // bound.
        switch (state)
        {
            case DialogState.State_Sections:
                sectionBoard.SetActive(true);
                missionBoard.SetActive(false);
                InitSectionUI();
                AutoClickSection();
                break;
            case DialogState.State_Mission:
                sectionBoard.SetActive(false);
                missionBoard.SetActive(true);
                InitMissionUI(currentMissionUnit);
                AutoClickMission();
                break;
        }

        // Shown after the board content is filled, so the panel animates in with its final
        // content.
        m_AnimRoot.SetActive(true);
    }

    /// <summary>
    /// Stores the NPC and, when its model row has a fake-object id other than -1, builds the avatar
    /// and shows its texture. A null NPC only clears m_ObjNpc.
    /// </summary>
    private void SetNpc(Games.LogicObj.Obj_NPC vNpc)
    {
        m_ObjNpc = vNpc;
        if (m_ObjNpc != null)
        {
            Tab_CharModel pCharModelDB = DataInstance<Tab_CharModel>.Instance.GetDataById(vNpc.ModelID);
            if (pCharModelDB != null && m_FakeObject != null)
            {
                int nFakeObjID = pCharModelDB.FakeObjId;
                if (nFakeObjID != -1)
                {
                    m_FakeObject.initFakeObject(nFakeObjID , GameManager.gameManager.ActiveScene.FakeObjTrans , Games.GlobeDefine.GameDefine_Globe.EFakeObjType.EFakeObj_Avatar
                        , -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.EFOAAT_ActivityNpcDialog);
                    m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
                    Tab_NPCSounds pNpcSoundsDB = DataInstance<Tab_NPCSounds>.Instance.GetDataById(vNpc.BaseAttr.RoleBaseID);
                    if (pNpcSoundsDB != null)
                    {
                        if (pNpcSoundsDB.SoundID != -1)
                        {
                            // The voice plays at most once per 10 seconds per NPC, using
                            // LastTimePlaySound. Example: last played at Time.time 100; opening
                            // again at 108 gives 8, so it stays silent; at 111 it plays and stamps
                            // 111.
                            if (Time.time - vNpc.LastTimePlaySound > 10.0f)
                            {
                                vNpc.LastTimePlaySound = Time.time;
                                GameManager.gameManager.SoundManager.PlayerNpcSound(pNpcSoundsDB.SoundID);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the mission board for the given unit directly, without any script request to the
    /// server. If the role row is missing, the name and board are left as they were.
    /// </summary>
    public void OpenMissionDialog(Games.LogicObj.Obj_NPC objNpc, MissionUnit missionUnit)
    {
        SetNpc(objNpc);
        m_RoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(objNpc.BaseAttr.RoleBaseID);
        if (m_RoleBaseAttr != null)
        {
            m_nCurNpcId = objNpc.BaseAttr.RoleBaseID;
            npcName.text = m_RoleBaseAttr.Name;
            currentMissionUnit = missionUnit;
            SetBoardActive(DialogState.State_Mission);
        }
        // For mission id 1 a behaviour log with LogId 6 is sent. The auto-submit and manual submit
        // paths send 7 and 8 for the same mission.
        if (missionUnit.MissionId == 1)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog info = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
            info.LogId = 6;
            NetworkSystem.Instance.SendMessage(info);
        }
    }

    /// <summary>
    /// Reloads only when the NPC differs from the one held; the same NPC again is ignored until
    /// CleanUp nulls m_ObjNpc.
    /// </summary>
    public void SetData(Games.LogicObj.Obj_NPC objNpc)
    {
        if (m_ObjNpc != objNpc)
        {
            SetNpc(objNpc);
            m_RoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(objNpc.BaseAttr.RoleBaseID);
            m_NpcDialog = DataInstance<Tab_NpcDialog>.Instance.GetDataById(m_RoleBaseAttr.DialogID);

            m_nScriptId = m_NpcDialog.ScriptId;
            m_nCurNpcId = objNpc.BaseAttr.RoleBaseID;
            npcName.text = m_RoleBaseAttr.Name;
            if (m_ObjNpc != null)
                m_ObjNpc.OnShowDialog();

            // ScriptId -1 means local dialog text only. Any other id sends CG_ScriptDefaultEvent
            // with the NPC's server id, and the reply comes back through ET_OpenNPCScriptDialog
            // into SetEventRequesetData.
            if (m_nScriptId == -1)
            {
                sectionContainer.SetActive(false);
                SetNativeData(objNpc);
                return;          
            }
            else
            {
                CG_ScriptDefaultEvent send = new CG_ScriptDefaultEvent();
                send.npcId = objNpc.ServerID;
                NetworkSystem.Instance.SendMessage(send);
            }
        }
    }

    /// <summary>
    /// The local path has no script options: it clears the list, shows the dialog row's text, and
    /// lets SwitchDialog's default isMain true check the NPC's missions.
    /// </summary>
    public void SetNativeData(Games.LogicObj.Obj_NPC objNpc)
    {
        sectionItemList.Clear();

        npcDefaultText.text = m_NpcDialog.Dialog;

        SwitchDialog();
    }

    /// <summary>
    /// Rebuilds the option list from the server items. Option entries become SectionItems; the
    /// default-message entry sets the NPC text, and if several arrive the last one wins. Other
    /// types are skipped. isMain decides whether missions are considered.
    /// </summary>
    public void SetEventRequesetData(List<GC_DispatchEventList.Struct_ScriptEventItem> itemList, bool isMain)
    {
        sectionContainer.SetActive(true);
        sectionItemList.Clear();
        for (int i = 0; i < itemList.Count; i++)
        {
            GC_DispatchEventList.Struct_ScriptEventItem itemInfo = itemList[i];
            switch ((ENUM_EVENT_ITEM_TYPE)itemInfo.type)
            {
                case ENUM_EVENT_ITEM_TYPE.ENUM_EVENT_ITEM_TYPE_SECTION://选项
                    sectionItemList.Add(DataToSectionItem(itemInfo));
                    break;
                case ENUM_EVENT_ITEM_TYPE.ENUM_EVENT_ITEM_TYPE_DEFAULT_MESSAGE://NPC文本
                    {
                        string strContent = StrDictionary.GetServerDictionaryFormatString(itemInfo.strString);
                        npcDefaultText.text = strContent;
                        break;
                    }
                default:
                    break;
            }
        }
        SwitchDialog(isMain);
    }

    private void SwitchDialog(bool isMain = true)
    {
        // Must be set before CheckDialogState, which reads it.
        this.isTopLayer = isMain;
        DialogState state = CheckDialogState();
        SetBoardActive(state);
    }

    /// <summary>
    /// Returns the mission board for the first NPC mission that is not a last-round mission and is
    /// unaccepted, failed or completed, and stores that mission as currentMissionUnit. Example:
    /// list [A in progress, B completed] picks B. When not the top layer it returns the options
    /// board.
    /// </summary>
    private DialogState CheckDialogState()
    {
        if (isTopLayer && m_ObjNpc != null)
        {
            List<MissionUnit> missionList = GameManager.gameManager.MissionManager.GetNpcMissionList(m_ObjNpc);

            for (int i = 0; i < missionList.Count; i++)
            {
                MissionUnit unit = missionList[i];

                if (!GameManager.gameManager.MissionManager.IsLastRoundMission(unit.MissionId))
                {
                    if (unit.State == (int)EMission_State.EMission_UnAccept
                        || unit.State == (int)EMission_State.EMission_Failed
                        || unit.State == (int)EMission_State.EMission_Completed)
                    {
                        currentMissionUnit = unit;
                        return DialogState.State_Mission;
                    }
                }
            }
        }

        return DialogState.State_Sections;
    }

    private void InitSectionUI()
    {
        InitSectionList();
    }

    /// <summary>
    /// Appends one mission-type entry per NPC mission, carrying its id, state and formatted name. A
    /// real missionId makes the comparer sort these ahead of script entries.
    /// </summary>
    private void InitMissionSections()
    {
        List<MissionUnit> missionList = GameManager.gameManager.MissionManager.GetNpcMissionList(m_ObjNpc);
        for (int i = 0; i < missionList.Count; i++)
        {
            MissionUnit unit = missionList[i];

            SectionItem item = new SectionItem();
            item.missionId = unit.MissionId;
            item.state = unit.State;
            item.type = (int)SectionItem.Type.SectionItem_Mission;
            item.text = MissionManager.GetMissionNameFormatTxt(unit);

            sectionItemList.Add(item);
        }
    }

    /// <summary>
    /// Sorts the options, then fills the pooled child rows: row i shows item i and spare rows are
    /// hidden. Example: 3 items and 4 rows gives rows 0 to 2 shown and row 3 hidden. Items beyond
    /// the row count are not shown.
    /// </summary>
    private void InitSectionList()
    {

        this.sectionItemList.Sort(new SectionItemCompare());

        if (sectionItemList.Count > 0)
        {
            sectionContainer.SetActive(true);

            UIEventListener.Get(m_AutoBtn).onClick = OnFuncBtnClick;
        }
        else
        {
            // With nothing to choose, both the background and the auto button just close the
            // panel.
            UIEventListener.Get(m_Bg).onClick = OnCloseClick;
            UIEventListener.Get(m_AutoBtn).onClick = OnCloseClick;
        }

        for (int i = 0; i < sectionContainer.transform.childCount; i++)
        {
            GameObject go = sectionContainer.transform.GetChild(i).gameObject;
            if (i < sectionItemList.Count)
            {               
                UIEventListener.Get(go).onClick = OnSectionClick;
                go.SetActive(true);
                // The row's NpcSectionItem keeps its SectionItem so OnSectionClick can read it
                // back from the clicked row.
                NpcSectionItem pNpcSectionItem = this.CheckAndAddComp<NpcSectionItem>(go);
                if (pNpcSectionItem !=null)
                {                   
                    SectionItem pItem = sectionItemList[i];
                    pNpcSectionItem.Init(pItem);
                    go.GetComponentInChildren<UILabel>().text = pItem.text;
                }
            }
            else
            {
                go.SetActive(false);
            }
        }

        // Repositioned after the rows are toggled so hidden rows leave no gaps in the grid.
        sectionContainer.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Converts one server option. missionId -1 marks it as a non-mission entry for sorting and for
    /// OnMissionSectionClick. platformId is later read by the custom functions as a team target or
    /// a round-mission config id.
    /// </summary>
    private SectionItem DataToSectionItem(GC_DispatchEventList.Struct_ScriptEventItem data)
    {
        SectionItem item = new SectionItem();
        item.index = data.index;
        item.scriptId = data.scriptId;
        item.state = data.state;
        item.text = StrDictionary.GetServerDictionaryFormatString(data.strString);
        item.missionId = -1;

        if (data.uiIdSpecified && data.uiId != -1)           // 有ui的，是功能菜单
        {
            item.type = (int)SectionItem.Type.SectionItem_Custom;
            item.uiId = data.uiId;
        }
        else
        {
            // Script entries go back to the server as a CG_ScriptEventRequest when clicked.
            item.type = (int)SectionItem.Type.SectionItem_Script;
            item.uiId = -1;
        }

        item.platformId = data.platformId;
        return item;
    }

    /// <summary>
    /// While TipFrameCount is not -1, a click only resets it to -1 and leaves the panel open; the
    /// next click closes it.
    /// </summary>
    public void OnCloseClick(GameObject go)
    {
        if (GameManager.TipFrameCount != -1)//与NPC对话的同时，触发了新手引导提示
        {
            GameManager.TipFrameCount = -1;
            return;
        }
        UIManager.CloseUI(EUIID.UI_NpcDialog);
    }

    /// <summary>
    /// Reads back the SectionItem that InitSectionList stored on the clicked row.
    /// </summary>
    public void OnSectionClick(GameObject go)
    {
        NpcSectionItem pNpcSectionItem = this.CheckAndAddComp<NpcSectionItem>(go);
        if (pNpcSectionItem != null)
        {
            SectionItem item = pNpcSectionItem.SectionItem;
            OnSectionItemClick(item);
        }
    }

    /// <summary>
    /// Dispatches on the entry type; any other type value does nothing.
    /// </summary>
    private void OnSectionItemClick(SectionItem item)
    {
        switch (item.type)
        {
            case (int)SectionItem.Type.SectionItem_Mission:
                OnMissionSectionClick(item);
                break;
            case (int)SectionItem.Type.SectionItem_Script:
                OnScriptSectionClick(item);
                break;
            case (int)SectionItem.Type.SectionItem_Custom:
                OnCustomFuncClick(item);
                break;
        }
    }

    /// <summary>
    /// uiId is cast to the custom function type. Team opens UI 125 with a different callback
    /// depending on whether the player is in a team, passing platformId. Round mission looks up
    /// platformId as a config row. Other values do nothing.
    /// </summary>
    private void OnCustomFuncClick(SectionItem item)
    {
        EDialogCustomFunc funcType = (EDialogCustomFunc)item.uiId;
        switch (funcType)
        {
            case EDialogCustomFunc.eDCF_Team:
                Games.LogicObj.Obj_MainPlayer pMainPlayer = ObjManager.Instance.MainPlayer;
                if (pMainPlayer != null)
                {
                    if (pMainPlayer.IsInTeam())
                    {
                        UIManager.ShowUI(125, MyTeamUILogic.ShowTargetPanel, new object[] { item.platformId });
                    }
                    else
                    {
                        UIManager.ShowUI(125, TeamRootUILogic.SetTargetId, new object[] { item.platformId });
                    }
                }


                break;
            case EDialogCustomFunc.eDCF_Card_Draw:
                UIManager.ShowUI(EUIID.UI_CardDraw);
                break;
            case EDialogCustomFunc.eDCF_RoundMission:
                int nRoundMissionId = item.platformId;
                Tab_MissionRoundConfig pTab_MissionRoundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(nRoundMissionId);
                if (pTab_MissionRoundConfig != null)
                {
                    List<CItem> pShowItemList = new List<CItem>();
                    for (int i = 0; i < pTab_MissionRoundConfig.ShowItemIDList.Count; i++)
                    {
                        int nItemID = pTab_MissionRoundConfig.ShowItemIDList[i];
                        // Item ids of -1 are skipped, so the box shows only real reward items.
                        if (nItemID != -1)
                        {
                            CItem pItem = new CItem();
                            pItem.ItemId = nItemID;
                            pShowItemList.Add(pItem);
                        }
                    }

                    string strTitle = Utils.GetClientDictionaryString_WithNameSex("#{39980}", new object[] { pTab_MissionRoundConfig.Name });
                    // The config row is passed as the parameter for both callbacks, which is how
                    // OnRoundMissionEnsureClick receives it.
                    MessageBoxLogic.OpenOKCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{39981}", new object[] { pTab_MissionRoundConfig.Name, pTab_MissionRoundConfig.GetMissionCost, Utils.GetMoneyName((MONEYTYPE)pTab_MissionRoundConfig.GetMissionCostType) }),
                         strTitle, OnRoundMissionEnsureClick, OnRoundMissionCancelClick, pTab_MissionRoundConfig, pTab_MissionRoundConfig, NGUIText.Alignment.Center, -1, -1, "确定",StrDictionary.GetClientDictionaryString("#{1672002}"), null, StrDictionary.GetClientDictionaryString("#{39982}"), pShowItemList);
                }

                break;
        }
    }

    /// <summary>
    /// Checks the money of the configured type before accepting. A cost of 0 or less skips the
    /// check. Example: cost 500 with 300 owned shows a message and keeps the panel open; with 500
    /// owned it accepts by config Id and closes.
    /// </summary>
    private void OnRoundMissionEnsureClick(System.Object param)
    {
        Tab_MissionRoundConfig pItem = param as Tab_MissionRoundConfig;
        if (pItem != null)
        {
            long nOwnMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(pItem.GetMissionCostType);

            if (pItem.GetMissionCost > 0 && nOwnMoney < pItem.GetMissionCost)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.ET_ShowSystemMsg, Utils.GetClientDictionaryString_WithNameSex("#{39983}", new object[] { Utils.GetMoneyName((MONEYTYPE)pItem.GetMissionCostType) }));
            }
            else
            {
                GameManager.gameManager.MissionManager.Mission_Accept(-1, null, pItem.Id);
                UIManager.CloseUI(EUIID.UI_NpcDialog);
            }
        }
    }

    /// <summary>
    /// Cancelling takes no action and leaves the dialog as it is.
    /// </summary>
    private void OnRoundMissionCancelClick(System.Object param)
    {

    }

    /// <summary>
    /// Script 20005 has a 5 second cooldown. A repeat within it shows the seconds left as 5 minus
    /// the truncated m_FixedTime, e.g. 1.7 elapsed gives 4. The first click starts the clock; other
    /// scripts have no limit.
    /// </summary>
    private void OnScriptSectionClick(SectionItem item)
    {
        if (item.scriptId == 20005 && m_bIsTime == true)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ET_ShowSystemMsg, StrDictionary.GetClientDictionaryString("#{10312}", new object[] { 5 - (int)m_FixedTime }));
            return;
        }
        if (item.scriptId == 20005 && m_bIsTime == false)
        {
            m_bIsUpdate = true;
            m_bIsTime = true;
        }

        CG_ScriptEventRequest request = new CG_ScriptEventRequest();
        // -1 is sent as the NPC id when no NPC is held.
        request.npcId = m_ObjNpc == null ? -1 : m_ObjNpc.ServerID;
        request.scriptId = item.scriptId;
        request.exIndex = item.index;
        NetworkSystem.Instance.SendMessage(request);
        // A no-next-item state closes the panel after sending. Otherwise it stays open so a later
        // ET_OpenNPCScriptDialog reply can refill the options.
        if (item.state == (int)ENUM_EVENT_STATE.ENUM_EVENT_STATE_NONEXTITEM)
        {
            UIManager.CloseUI(EUIID.UI_NpcDialog);
        }
    }

    /// <summary>
    /// Only entries with a real mission id that are unaccepted, failed or completed open the
    /// mission board. They open it with a fresh MissionUnit that carries just the id and state.
    /// </summary>
    private void OnMissionSectionClick(SectionItem item)
    {
        if (item.missionId != -1)
        {
            if (item.state == (int)EMission_State.EMission_UnAccept ||
                item.state == (int)EMission_State.EMission_Failed ||
                item.state == (int)EMission_State.EMission_Completed)
            {
                currentMissionUnit = new MissionUnit(item.missionId);
                currentMissionUnit.State = item.state;

                SetBoardActive(DialogState.State_Mission);
            }
        }
    }
    /// <summary>
    /// 初始化任务UI.
    /// </summary>
    /// <param name="missionUnit"></param>
    private void InitMissionUI(MissionUnit missionUnit)
    {
        // Bound before the table checks, so the auto button acts on the mission even if the early
        // returns below leave the texts unchanged.
        UIEventListener.Get(m_AutoBtn).onClick = OnFuncBtnClick;

        Tab_MissionDictionary tabMissionDic = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(missionUnit.MissionId);
        if (tabMissionDic == null)
        {
            return;
        }

        Tab_MissionBase tabMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(missionUnit.MissionId);
        if (tabMissionBase == null)
        {
            return;
        }

        // The guide icon and arrow follow per-mission flags in the mission dictionary.
        m_SelectIcon.SetActive(tabMissionDic.DialogGuide);
        m_Arrow.SetActive(tabMissionDic.DialogArrow);

        UIEventListener.Get(submitButton.gameObject).onClick = OnMissionButtonClick;

        // Unaccepted and failed missions show the accept text; completed missions show the done
        // text. Any other state leaves the text and buttons as they were.
        switch ((EMission_State)missionUnit.State)
        {
            case EMission_State.EMission_UnAccept:
            case EMission_State.EMission_Failed:
                npcDefaultText.text = Utils.GetClientString_WithNameSex(tabMissionDic.MissionAcceptDesc);
                doubleExpButton.gameObject.SetActive(false);
                btnContainer.GetComponent<UIGrid>().Reposition();
                break;
            case EMission_State.EMission_Completed:
                {
                    npcDefaultText.text = GetMissionDoneDesc(missionUnit);
                    Tab_MissionBonus tabMissionBonus = DataInstance<Tab_MissionBonus>.Instance.GetDataById(tabMissionBase.BonusID);
                    // The double bonus button appears only when a bonus row exists and its
                    // DoubleBonusCost is not -1; OnDoubleExpClick repeats this check.
                    if (tabMissionBonus == null || tabMissionBonus.DoubleBonusCost == -1)
                    {
                        doubleExpButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        doubleExpButton.gameObject.SetActive(true);
                        doubleExpButton.GetComponentInChildren<UILabel>().text = Utils.GetClientDictionaryString_WithNameSex("#{11428}");
                    }

                    btnContainer.GetComponent<UIGrid>().Reposition();

                    break;
                }
        }

        // The reward slots are filled for every state that got past the table checks.
        InitBonus(missionUnit.MissionId);
    }

    /// <summary>
    /// Number-question missions whose student state is complete use a dictionary key taken from
    /// Param. Example: key 123 formats as "#{123}" and is looked up. Other missions use
    /// MissionDoneDesc; a null unit or missing rows give an empty string.
    /// </summary>
    private string GetMissionDoneDesc(MissionUnit vMissionUnit)
    {
        if (vMissionUnit != null)
        {
            Tab_MissionBase pBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMissionUnit.MissionId);
            Tab_MissionDictionary pDic = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(vMissionUnit.MissionId);
            if (pBase != null && pDic != null)
            {
                if (pBase.LogicType == (int)EMissionLogic_Type.MissionLogic_NumQustion)
                {
                    if (vMissionUnit.Param[(int)EMission_ParamIndex.ParamIndex_Student_State] == (int)EMission_Student_State.EMission_Student_State_Complete)
                    {
                        return Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", vMissionUnit.Param[(int)EMission_ParamIndex.ParamIndex_Student_Key]));
                    }
                }
                return Utils.GetClientString_WithNameSex(pDic.MissionDoneDesc);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 初始化任务奖励.
    /// </summary>
    private void InitBonus(int nMissionId)
    {
        Tab_MissionBase pBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
        if (pBase != null)
        {
            List<IdAndCount> pIdAndCountList = null;
            pIdAndCountList = GameManager.gameManager.MissionManager.GetMissionBonus(pBase);
            if (pIdAndCountList != null && pIdAndCountList.Count > 0)
            {
                bouns.SetActive(true);
                for (int i = 0; i < itemContainer.transform.childCount; i++)
                {
                    GameObject go = itemContainer.transform.GetChild(i).gameObject;
                    if (i < pIdAndCountList.Count)
                    {
                        go.gameObject.SetActive(true);

                        IdAndCount pIdAndCount = pIdAndCountList[i];
                        int nID = pIdAndCount.m_Id;
                        long nCount = pIdAndCount.m_Count;
                  
                        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
                        UIItemCtrl pItemCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
                        // Dispose later clears these per-slot button handlers with
                        // RemoveButtonOnClickEnvent.
                        pItemCtrl.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(pItemCtrl.BtnOnClick));
                        if (pItemCtrl != null)
                        {
                            CItem pItem = new CItem();
                            pItem.ItemId = nID;
                            pItem.ItemCount = (int)nCount;
                            pItemCtrl.ChangeItem(pItem);
                            pItemCtrl.SetShowGetWay(false);

                            // For these two item ids the count label is rewritten from the full
                            // long count through GetBigValueString.
                            if (pItem.ItemId == 150000010 || pItem.ItemId == 150000003)
                            {
                                pItemCtrl.SetCountLabel(Utils.GetBigValueString(nCount));
                            }
                        }
                    }
                    else
                    {
                        go.gameObject.SetActive(false);
                    }
                }

                itemContainer.GetComponent<UIGrid>().Reposition();
            }
            else
            {
                bouns.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Manual submit from the mission board: sends the LogId 8 log for mission 1, then runs the
    /// shared accept or submit step.
    /// </summary>
    public void OnMissionButtonClick(GameObject go)
    {
        if (currentMissionUnit.MissionId == 1)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog info = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
            info.LogId = 8;
            info.Param = currentMissionUnit.MissionId;
            NetworkSystem.Instance.SendMessage(info);
        }
        OnMissionUnitClick(currentMissionUnit);
    }

    /// <summary>
    /// Branches on currentMissionUnit's state. Unaccepted or failed accepts the mission unless 20
    /// or more are already held, in which case it shows a message and the panel stays open; the
    /// sound plays either way. Completed submits and closes. Other states do nothing.
    /// </summary>
    private void OnMissionUnitClick(MissionUnit vUnit)
    {
        switch ((EMission_State)currentMissionUnit.State)
        {
            default:
                break;
            case EMission_State.EMission_UnAccept:
            case EMission_State.EMission_Failed:
                if (GameManager.gameManager.MissionManager.GetCurrentMissionCount() >= 20)
                {
                    CEventManager.Instance.FireEvent<string>(EEventType.ET_ShowSystemMsg, StrDictionary.GetClientDictionaryString("#{11401}"));
                }
                else
                {
                    GameManager.gameManager.MissionManager.Mission_Accept(currentMissionUnit.MissionId, OnMissionAccept);
                    UIManager.CloseUI(EUIID.UI_NpcDialog);
                }
                GameManager.gameManager.SoundManager.PlaySoundEffect(21042);
                break;
            case EMission_State.EMission_Completed:
                GameManager.gameManager.MissionManager.Mission_Submit(currentMissionUnit.MissionId, OnMissionCompleted);
                UIManager.CloseUI(EUIID.UI_NpcDialog);
                GameManager.gameManager.SoundManager.PlaySoundEffect(22000);
                break;
        }
    }

    /// <summary>
    /// Checks the mission, bonus row and double cost, then money. It is blocked only when both
    /// bound and unbound balances are below the cost. Example: cost 50, bound 30, unbound 60 goes
    /// ahead.
    /// </summary>
    public void OnDoubleExpClick(GameObject m_Go)
    {
        if (currentMissionUnit == null)
        {
            return;
        }

        Tab_MissionBase tabMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(currentMissionUnit.MissionId);
        if (tabMissionBase == null)
        {
            return;
        }

        Tab_MissionBonus tabMissionBonus = DataInstance<Tab_MissionBonus>.Instance.GetDataById(tabMissionBase.BonusID);
        if (tabMissionBonus == null)
        {
            return;
        }

        if (tabMissionBonus.DoubleBonusCost == -1)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao() < tabMissionBonus.DoubleBonusCost &&
            GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tabMissionBonus.DoubleBonusCost)
        {
            MessageTipManager.ShowTips(11413);
            return;
        }

        OnDoubleExpMissionSubmit();
    }

    /// <summary>
    /// The box's option value, converted to bool, sets DoubleExpOption when true so later double
    /// submits skip the box. The submit goes ahead whether it is true or false.
    /// </summary>
    private void OnOptionOkClick(System.Object obj)
    {
        if (currentMissionUnit == null)
        {
            return;
        }

        if (ObjManager.Instance.MainPlayer)
        {
            if (Convert.ToBoolean(obj))
            {
                GameManager.gameManager.MissionManager.DoubleExpOption = true;
            }

            OnDoubleExpMissionSubmitEnsure();
        }
    }

    /// <summary>
    /// 双倍经验奖励提交处理.
    /// </summary>
    private void OnDoubleExpMissionSubmit(int mType = -1, int baseMoneyType = -1)
    {
        if (currentMissionUnit == null)
        {
            return;
        }

        Tab_MissionBase tabMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(currentMissionUnit.MissionId);
        if (tabMissionBase == null)
        {
            return;
        }

        Tab_MissionBonus tabMissionBonus = DataInstance<Tab_MissionBonus>.Instance.GetDataById(tabMissionBase.BonusID);
        if (tabMissionBonus == null)
        {
            return;
        }

        if (ObjManager.Instance.MainPlayer)
        {
            if (!GameManager.gameManager.MissionManager.DoubleExpOption)
            {
                string buttonLabel = Utils.GetClientDictionaryString_WithNameSex("#{11415}");
                MessageBoxLogic.OpenOptionOkCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{11414}", new object[] { tabMissionBonus.DoubleBonusCost }), null,
                    OnOptionOkClick, null, buttonLabel, NGUIText.Alignment.Left, -1, -1);
            }
            else
            {
                OnDoubleExpMissionSubmitEnsure();
            }
        }
    }

    /// <summary>
    /// Final double-bonus step: re-checks the rows, submits with the trailing true argument, and
    /// closes the panel.
    /// </summary>
    private void OnDoubleExpMissionSubmitEnsure()
    {
        if (currentMissionUnit == null)
        {
            return;
        }

        Tab_MissionBase tabMissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(currentMissionUnit.MissionId);
        if (tabMissionBase == null)
        {
            return;
        }

        Tab_MissionBonus pMissionBonus = DataInstance<Tab_MissionBonus>.Instance.GetDataById(tabMissionBase.BonusID);
        if (pMissionBonus == null)
        {
            return;
        }

        GameManager.gameManager.MissionManager.Mission_Submit(currentMissionUnit.MissionId, OnMissionCompleted, -1, true);
        UIManager.CloseUI(EUIID.UI_NpcDialog);
    }

    /// <summary>
    /// Callback handed to Mission_Accept; it takes no action here.
    /// </summary>
    private void OnMissionAccept(int missionId)
    {

    }

    /// <summary>
    /// Callback handed to Mission_Submit; it takes no action here.
    /// </summary>
    private void OnMissionCompleted(int missionId)
    {

    }

    /// <summary>
    /// Looks through all the player's missions for one that is unsubmitted and whose target NPC is
    /// this NPC. A round mission the player's VIP level allows gives a 2 second countdown; a round
    /// mission that fails the VIP test is passed over. A plain mission gives 10 seconds. The first
    /// match in dictionary order sets the delay, and the first sorted option is the one clicked.
    /// </summary>
    private void AutoClickSection()
    {
        if (sectionItemList == null || sectionItemList.Count <= 0)
        {
            return;
        }

        var it = GameManager.gameManager.MissionManager.Missions.MissionDict.GetEnumerator();
        while (it.MoveNext())
        {
            int nMissionId = it.Current.Key;
            MissionUnit pMissionUnit = it.Current.Value;
            if (pMissionUnit != null && m_ObjNpc != null)
            {
                Tab_MissionBase pBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
                if (pBase != null && pMissionUnit.State == (int)EMission_State.EMission_UnSubmit)
                {
                    if (pBase.SubId != -1)
                    {
                        Tab_MissionRoundConfig pRoundMission = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(pBase.SubId);
                        if (pRoundMission != null && pRoundMission.VipNeed != -1 &&
                            GameManager.gameManager.PlayerDataPool.VipLvl >= pRoundMission.VipNeed &&
                            m_ObjNpc.RoleBaseId == GameManager.gameManager.MissionManager.GetMissionTargetNpcId(pMissionUnit, pBase))
                        {
                            AddAndProcessCoroutine(AutoClickSectionAfterWait(sectionItemList[0], 2));
                            return;
                        }
                    }
                    else if (m_ObjNpc.RoleBaseId == GameManager.gameManager.MissionManager.GetMissionTargetNpcId(pMissionUnit, pBase))
                    {
                        AddAndProcessCoroutine(AutoClickSectionAfterWait(sectionItemList[0], 10));
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the wait, then counts down once a second before clicking. Example: 2 shows 2, then 1,
    /// then 0, and then clicks the entry.
    /// </summary>
    private IEnumerator AutoClickSectionAfterWait(SectionItem vSectionItem,int nWaitTime)
    {
        m_TimeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11441}", new object[] { nWaitTime });
        int nLeftTime = nWaitTime;
        for (int i = 0; i < nWaitTime; ++i)
        {
            yield return new WaitForSeconds(1);
            nLeftTime -= 1;
            m_TimeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11441}", new object[] { nLeftTime });
        }
        OnSectionItemClick(vSectionItem);
    }

    /// <summary>
    /// Same countdown rule as AutoClickSection, applied to the current mission without a target-NPC
    /// test. A round mission that fails the VIP test gets no auto-click.
    /// </summary>
    private void AutoClickMission()
    {
        MissionUnit pMissionUnit = currentMissionUnit;
        if (pMissionUnit != null && m_ObjNpc != null)
        {
            Tab_MissionBase pBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(pMissionUnit.MissionId);
            if (pBase != null)
            {
                if (pBase.SubId != -1)
                {
                    Tab_MissionRoundConfig pRoundMission = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(pBase.SubId);
                    if (pRoundMission != null && pRoundMission.VipNeed != -1 &&
                        GameManager.gameManager.PlayerDataPool.VipLvl >= pRoundMission.VipNeed)
                    {
                        AddAndProcessCoroutine(AutoClicMissionAfterWait(pMissionUnit, 2));
                        return;
                    }
                }
                else
                {
                    AddAndProcessCoroutine(AutoClicMissionAfterWait(pMissionUnit, 10));
                }
            }
        }
    }

    private IEnumerator AutoClicMissionAfterWait(MissionUnit vMissionUnit, int nWaitTime)
    {
        m_TimeLabel.gameObject.SetActive(false);
        // The submit button label carries the count in brackets, going from "(10)" down to "(0)"
        // for a plain mission.
        submitButton.GetComponentInChildren<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669240}") + "(" + nWaitTime + ")";
        m_TimeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11441}", new object[] { nWaitTime });
        int nLeftTime = nWaitTime;
        for (int i = 0; i < nWaitTime; ++i)
        {
            yield return new WaitForSeconds(1);
            nLeftTime -= 1;
            submitButton.GetComponentInChildren<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669240}") + "(" + nLeftTime + ")";
            m_TimeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11441}", new object[] { nLeftTime });
        }

        // The auto path sends LogId 7 for mission 1 before acting, while the manual paths send 8.
        if (currentMissionUnit.MissionId == 1)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog info = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
            info.LogId = 7;
            info.Param = currentMissionUnit.MissionId;
            NetworkSystem.Instance.SendMessage(info);
        }

        OnMissionUnitClick(vMissionUnit);
    }

    /// <summary>
    /// The auto button acts on the current board: the first sorted option on the options board, or
    /// the accept or submit step on the mission board.
    /// </summary>
    public void OnFuncBtnClick(GameObject go)
    {
        switch(this.m_DialogState)
        {
            case DialogState.State_Sections:
                {
                    if( sectionItemList.Count > 0 )
                    {
                        SectionItem pSectionItem = sectionItemList[0];
                        if( pSectionItem != null )
                        {
                            OnSectionItemClick(pSectionItem);
                        }
                    }
                }
                break;
            case DialogState.State_Mission:
                {
                    if (currentMissionUnit.MissionId == 1)
                    {
                        GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog info = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
                        info.LogId = 8;
                        info.Param = currentMissionUnit.MissionId;
                        NetworkSystem.Instance.SendMessage(info);
                    }
                    OnMissionUnitClick(currentMissionUnit);
                }
                break;
        }
    }

    /// <summary>
    /// Clears the reward slot click handlers and runs the close path with its own name. That
    /// removes the content events even if no closed event arrived. It then drops the shown and
    /// closed handlers and hides the avatar.
    /// </summary>
    public override void Dispose()
    {
        for (int i = 0; i < itemContainer.transform.childCount; i++)
        {
            Utils.RemoveButtonOnClickEnvent(itemContainer.transform.GetChild(i).GetComponent<UIButton>());
        }
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnDlgShown, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnDlgClosed, HandleOnDisable);
        OnDestroy();
    }

    /// <summary>
    /// Entries with a mission id come before script entries, for mission ids of 0 or more. Missions
    /// sort by higher state first, then by lower id; script entries sort by ascending index.
    /// Example: A(id 5, state 2), B(id 3, state 2), C(id 9, state 3) sorts as C, B, A.
    /// </summary>
    private class SectionItemCompare : IComparer<SectionItem>
    {
        public int Compare(SectionItem x, SectionItem y)
        {
            if(x.missionId != -1 && y.missionId != -1)
            {
                if(x.state == y.state)
                {
                    return x.missionId - y.missionId;
                }
                else
                {
                    return y.state - x.state;
                }
            }
            else if(x.missionId == -1 && y.missionId == -1)
            {
                return x.index - y.index;
            }
            else
            {
                return  y.missionId - x.missionId;
            }
        }
    }

    /// <summary>
    /// The two boards the panel can show; SetBoardActive switches between them.
    /// </summary>
    enum DialogState
    {
        State_Sections,
        State_Mission
    }
    /// <summary>
    /// Starts true and is rewritten by every SwitchDialog call; CheckDialogState offers missions
    /// only while it is true.
    /// </summary>
    private bool isTopLayer = true;
}
