/*
 * Drives a pet panel with a left-hand list of ShengLing entries and a right side that switches
 * between a QiangHua tab and a Jie tab. Awake binds widgets from fixed AttributeList slots, fills
 * the list and subscribes to CEventManager events. A list selection arrives as ShowShengLingPanel,
 * which stores the table row in m_Data and the player's unit in m_Item (null until activated),
 * then redraws the current tab. Button handlers check backpack counts and send requests, and reply
 * events replace m_Item, refresh the list child, redraw and play effects. m_IsJump lets guide
 * steps block the automatic selection made on opening.
 */
using Games;
using Games.GlobeDefine;
using Games.Item;
using Games.Pet;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selected entry lives in m_Data and m_Item, and every redraw, combat power calculation and
/// request reads those two fields rather than taking parameters. Upgrade rows come from
/// Tab_ShengLingLevelUp by id: 100000 + Id * 1000 + Level for QiangHua and 200000 + Id * 1000 +
/// Step for Jie, so Id 3 at Level 12 is row 103012 and Id 9 at Step 6 is row 209006. The scheme
/// keeps entries apart only while Level and Step stay below 1000.
/// </summary>
public class PetShengLingUILogic : ComponentBase
{
    /// <summary>
    /// Parent of the left-hand list, where child i stands for table Id i + 1; UpdateLeftList,
    /// OnOpenUI, the guide steps and the three reply handlers all turn an Id into a child index
    /// with this rule.
    /// </summary>
    GameObject m_ShengLingRoot;
    /// <summary>
    /// The four tab objects form a two-way switch set by QianHuaBtnOnClick and JieBtnOnClick;
    /// m_QHUnBtn being active is how ShowShengLingPanel later knows the QiangHua tab is the current
    /// one.
    /// </summary>
    GameObject m_QHBtn;
    GameObject m_QHUnBtn;
    GameObject m_JieBtn;
    GameObject m_JieUnBtn;
    UIGrid m_CombatGrid;
    //强化面板
    GameObject m_QiangHuaPanel;
    /// <summary>
    /// Each QiangHua row list ends up with four entries: row 0 shows the level and rows 1 to 3 show
    /// attribute i at row i + 1, so a level row's AttrIdList may hold at most three entries.
    /// </summary>
    List<UILabel> m_QHAttrNameList;
    List<UILabel> m_QHAttrValueList;
    List<GameObject> m_QHArrowList;
    List<UILabel> m_QHNextValueList;
    List<GameObject> m_QHEffectRoots;
    GameObject m_TopRightQHRedPoint;
    GameObject m_TopRightJieRedPoint;
    GameObject m_JiHuoRoot;
    UILabel m_JiHuoLimit;
    GameObject m_JiHuhoBtn;
    GameObject m_JiHuoUnBtn;
    GameObject m_JiHuoRedPoint;
    GameObject m_FullLevelObj;
    GameObject m_QiangHuaRoot;
    /// <summary>
    /// Cost control for one QiangHua step; its count label gets the have/need text built in
    /// UpdateQiangHuaPanel.
    /// </summary>
    UIItemCtrl m_QHNeedItemCrtl;
    GameObject m_QHRedPoint;
    //突破面板
    GameObject m_JiePanel;
    /// <summary>
    /// Five star objects with a matching effect anchor each in m_JieStarEffectRoots;
    /// InitJieStarCount lights the first N and AddJieStarEffect plays on anchor N - 1.
    /// </summary>
    List<GameObject> m_JieStarList;
    List<GameObject> m_JieStarEffectRoots;
    GameObject m_JieRoot;
    /// <summary>
    /// The Jie row lists hold three entries: row 0 for the Jie level text and rows 1 and 2 for the
    /// first two attributes of a step row.
    /// </summary>
    List<UILabel> m_JieAttrNameList;
    List<UILabel> m_JieAttrValueList;
    List<GameObject> m_JieArrowList;
    List<UILabel> m_JieNextValueList;
    List<GameObject> m_JieEffectRoots;
    UIItemCtrl m_JieNeedItemCtrl;
    GameObject m_StepUpBtn;
    GameObject m_StepRedPoint;
    GameObject m_StepUnBtn;
    GameObject m_TuPoBtn;
    GameObject m_TuPoRedPoint;
    GameObject m_SkillRoot;
    //Item为null,表示未激活
    GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit m_Item = null;
    /// <summary>
    /// Base table row of the selected entry, set by ShowShengLingPanel and by each reply handler;
    /// both panel redraws dereference it without a null check, so it must be set before either
    /// runs.
    /// </summary>
    Tab_ShengLingBase m_Data = null;
    GameObject m_JiHuoTitle;
    UIItemCtrl m_JHNeedItemCtrl;
    UILabel m_TotalTitle;
    UILabel m_TotalLevel;
    UILabel m_QiangHuaTitle;
    GameObject m_PoLingBtn;
    GameObject m_PoLingRedPoint;
    GameObject m_QiangHuaBtn;
    /// <summary>
    /// Set by the guide steps so the coroutine started on panel opening leaves their selection
    /// alone; cleared again whenever a request is sent.
    /// </summary>
    bool m_IsJump = false;

    /// <summary>
    /// Chooses which row family UpdateCombatPower reads: the Level row for QiangHua or the Step row
    /// for Jie.
    /// </summary>
    private enum ECombatPowerType
    {
        Type_QiangHua = 0,
        Type_ShengJie = 1,
    }
    #region 继承方法
    /// <summary>
    /// Unbinds the nine buttons wired in InitInspector, removes the OnInitPanel subscription that
    /// only this method drops, runs OnDisable and OnDestroy to remove the rest of Awake's
    /// subscriptions, then nulls the widget references and the selection.
    /// </summary>
    public override void Dispose()
    {
        var comp = rootTransform.GetComponent<AttributeList>();
        // The bound matches the m_lstUIButton slots 0 to 8 that InitInspector hooks up.
        for (int i = 0; i < 9; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(comp.m_lstUIButton[i]);
        }

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_OnInitPanel, HandleOnEnable);
        OnDisable();
        OnDestroy();
        this.m_ShengLingRoot = null;
        this.m_QHBtn = null;
        this.m_QHUnBtn = null;
        this.m_JieBtn = null;
        this.m_JieUnBtn = null;
        this.m_CombatGrid = null;
        //强化面板
        this.m_QiangHuaPanel = null;
        this.m_QHAttrNameList = null;
        this.m_QHAttrValueList = null;
        this.m_QHArrowList = null;
        this.m_QHNextValueList = null;
        this.m_QHEffectRoots = null;
        this.m_TopRightQHRedPoint = null;
        this.m_TopRightJieRedPoint = null;
        this.m_JiHuoRoot = null;
        this.m_JiHuoLimit = null;
        this.m_JiHuhoBtn = null;
        this.m_JiHuoUnBtn = null;
        this.m_JiHuoRedPoint = null;
        this.m_FullLevelObj = null;
        this.m_QiangHuaRoot = null;
        this.m_QHNeedItemCrtl = null;
        this.m_QHRedPoint = null;
        //突破面板
        this.m_JiePanel = null;
        this.m_JieStarList = null;
        this.m_JieStarEffectRoots = null;
        this.m_JieRoot = null;
        this.m_JieAttrNameList = null;
        this.m_JieAttrValueList = null;
        this.m_JieArrowList = null;
        this.m_JieNextValueList = null;
        this.m_JieEffectRoots = null;
        this.m_JieNeedItemCtrl = null;
        this.m_StepUpBtn = null;
        this.m_StepRedPoint = null;
        this.m_StepUnBtn = null;
        this.m_TuPoBtn = null;
        this.m_TuPoRedPoint = null;
        this.m_SkillRoot = null;
        //Item为null,表示未激活
        this.m_Item = null;
        this.m_Data = null;
        m_JiHuoTitle = null;
        m_JHNeedItemCtrl = null;
        m_TotalTitle = null;
        m_TotalLevel = null;
        m_QiangHuaTitle = null;
        m_PoLingBtn = null;
        m_PoLingRedPoint = null;
        m_QiangHuaBtn = null;
    }
    /// <summary>
    /// Maps fixed slots of the root's AttributeList.m_lstGameObj onto fields, so the prefab's list
    /// order is part of the contract: slots 0 to 79 are read one by one and slot 80 is shared as
    /// the quality effect of all three cost controls. Reordering that list without changing these
    /// indices binds the wrong widgets, and a shorter list throws here.
    /// </summary>
    void InitInspector()
    {
        var comp = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectList = comp.m_lstGameObj;
        m_ShengLingRoot = gameObjectList[0];
        // Every left-hand child gets a ShengLingItem now, so later CheckAndAddComp calls in the
        // list loops and handlers find one already attached.
        for (int i = 0; i < m_ShengLingRoot.transform.childCount; ++i)
        {
            GameObject root = m_ShengLingRoot.transform.GetChild(i).gameObject;
            //添加组件
            this.CheckAndAddComp<ShengLingItem>(root);
        }
        m_QHBtn = gameObjectList[1];
        m_QHUnBtn = gameObjectList[2];
        m_JieBtn = gameObjectList[3];
        m_JieUnBtn = gameObjectList[4];
        m_CombatGrid = gameObjectList[5].GetComponent<UIGrid>();
        //强化面板
        m_QiangHuaPanel = gameObjectList[6];
        // Only the first three QiangHua rows come from slots 7 to 21; the fourth entry of each
        // QiangHua list is appended from slots 69 to 73 further down.
        m_QHAttrNameList = new List<UILabel>();
        m_QHAttrNameList.Add(gameObjectList[7].GetComponent<UILabel>());
        m_QHAttrNameList.Add(gameObjectList[8].GetComponent<UILabel>());
        m_QHAttrNameList.Add(gameObjectList[9].GetComponent<UILabel>());
        m_QHAttrValueList = new List<UILabel>();
        m_QHAttrValueList.Add(gameObjectList[10].GetComponent<UILabel>());
        m_QHAttrValueList.Add(gameObjectList[11].GetComponent<UILabel>());
        m_QHAttrValueList.Add(gameObjectList[12].GetComponent<UILabel>());
        m_QHArrowList = new List<GameObject>();
        m_QHArrowList.Add(gameObjectList[13]);
        m_QHArrowList.Add(gameObjectList[14]);
        m_QHArrowList.Add(gameObjectList[15]);
        m_QHNextValueList = new List<UILabel>();
        m_QHNextValueList.Add(gameObjectList[16].GetComponent<UILabel>());
        m_QHNextValueList.Add(gameObjectList[17].GetComponent<UILabel>());
        m_QHNextValueList.Add(gameObjectList[18].GetComponent<UILabel>());
        m_QHEffectRoots = new List<GameObject>();
        m_QHEffectRoots.Add(gameObjectList[19]);
        m_QHEffectRoots.Add(gameObjectList[20]);
        m_QHEffectRoots.Add(gameObjectList[21]);
        m_TopRightQHRedPoint = gameObjectList[22];
        m_TopRightJieRedPoint = gameObjectList[23];
        m_JiHuoRoot = gameObjectList[24];
        m_JiHuoLimit = gameObjectList[25].GetComponent<UILabel>();
        m_JiHuhoBtn = gameObjectList[26];
        m_JiHuoUnBtn = gameObjectList[27];
        m_JiHuoRedPoint = gameObjectList[28];
        m_FullLevelObj = gameObjectList[29];
        m_QiangHuaRoot = gameObjectList[30];
        m_QHNeedItemCrtl = this.CheckAndAddComp<UIItemCtrl>(gameObjectList[31]);
        // Each cost control's BtnOnClick is attached to the UIButton on its root, so tapping the
        // cost icon reaches the control itself.
        m_QHNeedItemCrtl.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_QHNeedItemCrtl.BtnOnClick));
        m_QHNeedItemCrtl.SetQualityEffect(gameObjectList[80]);
        m_QHRedPoint = gameObjectList[32];
        //突破面板
        m_JiePanel = gameObjectList[33];
        m_JieStarList = new List<GameObject>();
        m_JieStarList.Add(gameObjectList[34]);
        m_JieStarList.Add(gameObjectList[35]);
        m_JieStarList.Add(gameObjectList[36]);
        m_JieStarList.Add(gameObjectList[37]);
        m_JieStarList.Add(gameObjectList[38]);
        m_JieStarEffectRoots = new List<GameObject>();
        m_JieStarEffectRoots.Add(gameObjectList[39]);
        m_JieStarEffectRoots.Add(gameObjectList[40]);
        m_JieStarEffectRoots.Add(gameObjectList[41]);
        m_JieStarEffectRoots.Add(gameObjectList[42]);
        m_JieStarEffectRoots.Add(gameObjectList[43]);
        m_JieRoot = gameObjectList[44];
        m_JieAttrNameList = new List<UILabel>();
        m_JieAttrNameList.Add(gameObjectList[45].GetComponent<UILabel>());
        m_JieAttrNameList.Add(gameObjectList[46].GetComponent<UILabel>());
        m_JieAttrNameList.Add(gameObjectList[47].GetComponent<UILabel>());
        m_JieAttrValueList = new List<UILabel>();
        m_JieAttrValueList.Add(gameObjectList[48].GetComponent<UILabel>());
        m_JieAttrValueList.Add(gameObjectList[49].GetComponent<UILabel>());
        m_JieAttrValueList.Add(gameObjectList[50].GetComponent<UILabel>());
        m_JieArrowList = new List<GameObject>();
        m_JieArrowList.Add(gameObjectList[51]);
        m_JieArrowList.Add(gameObjectList[52]);
        m_JieArrowList.Add(gameObjectList[53]);
        m_JieNextValueList = new List<UILabel>();
        m_JieNextValueList.Add(gameObjectList[54].GetComponent<UILabel>());
        m_JieNextValueList.Add(gameObjectList[55].GetComponent<UILabel>());
        m_JieNextValueList.Add(gameObjectList[56].GetComponent<UILabel>());
        m_JieEffectRoots = new List<GameObject>();
        m_JieEffectRoots.Add(gameObjectList[57]);
        m_JieEffectRoots.Add(gameObjectList[58]);
        m_JieEffectRoots.Add(gameObjectList[59]);
        m_JieNeedItemCtrl = this.CheckAndAddComp<UIItemCtrl>(gameObjectList[60]);
        m_JieNeedItemCtrl.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_JieNeedItemCtrl.BtnOnClick));
        m_JieNeedItemCtrl.SetQualityEffect(gameObjectList[80]);
        m_StepUpBtn = gameObjectList[61];
        m_StepRedPoint = gameObjectList[62];
        m_StepUnBtn = gameObjectList[63];
        m_TuPoBtn = gameObjectList[64];
        m_TuPoRedPoint = gameObjectList[65];
        m_SkillRoot = gameObjectList[66];
        m_JiHuoTitle = gameObjectList[67];
        m_JHNeedItemCtrl = this.CheckAndAddComp<UIItemCtrl>(gameObjectList[68]);
        m_JHNeedItemCtrl.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_JHNeedItemCtrl.BtnOnClick));
        m_JHNeedItemCtrl.SetQualityEffect(gameObjectList[80]);
        // These five appends add the fourth QiangHua row, completing the mapping of attribute
        // index 0 to 2 onto rows 1 to 3.
        m_QHAttrNameList.Add(gameObjectList[69].GetComponent<UILabel>());
        m_QHAttrValueList.Add(gameObjectList[70].GetComponent<UILabel>());
        m_QHArrowList.Add(gameObjectList[71]);
        m_QHNextValueList.Add(gameObjectList[72].GetComponent<UILabel>());
        m_QHEffectRoots.Add(gameObjectList[73]);
        m_TotalTitle = gameObjectList[74].GetComponent<UILabel>();
        m_TotalLevel = gameObjectList[75].GetComponent<UILabel>();
        m_QiangHuaTitle = gameObjectList[76].GetComponent<UILabel>();
        m_PoLingBtn = gameObjectList[77];
        m_PoLingRedPoint = gameObjectList[78];
        m_QiangHuaBtn = gameObjectList[79];

        // Slots 5 and 6 both send the QiangHua request and slots 7 and 8 both send the Jie
        // request; Dispose clears slots 0 to 8.
        comp.m_lstUIButton[0].GetComponent<UIButton>().onClick.Add(new EventDelegate(ShuoMingBtnOnClick));
        comp.m_lstUIButton[1].GetComponent<UIButton>().onClick.Add(new EventDelegate(QianHuaBtnOnClick));
        comp.m_lstUIButton[2].GetComponent<UIButton>().onClick.Add(new EventDelegate(JieBtnOnClick));
        comp.m_lstUIButton[3].GetComponent<UIButton>().onClick.Add(new EventDelegate(HelpBtnOnClick));
        comp.m_lstUIButton[4].GetComponent<UIButton>().onClick.Add(new EventDelegate(JiHuoBtnOnClick));
        comp.m_lstUIButton[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(QHBtnOnClick));
        comp.m_lstUIButton[6].GetComponent<UIButton>().onClick.Add(new EventDelegate(QHBtnOnClick));
        comp.m_lstUIButton[7].GetComponent<UIButton>().onClick.Add(new EventDelegate(StepUpBtnOnClick));
        comp.m_lstUIButton[8].GetComponent<UIButton>().onClick.Add(new EventDelegate(StepUpBtnOnClick));
    }
    /// <summary>
    /// InitInspector must run first because UpdateLeftList reads m_ShengLingRoot and m_TotalTitle.
    /// The guide step events are removed only in OnDestroy and OnInitPanel only in Dispose, while
    /// the others are removed in OnDisable.
    /// </summary>
    public override void Awake()
    {
        m_IsJump = false;
        InitInspector();
        UpdateLeftList();
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_OnInitPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent(EEventType.Event_ShengLingQH_Step_1, QiLingQH_Step_1);
        CEventManager.Instance.RegisterEvent(EEventType.Event_ShengLingSanShengQH_Step_1, SanShengQH_Step_1);
        CEventManager.Instance.RegisterEvent<int>(EEventType.Event_ShengLingJie_Step_1, ShengLingJie_Step_1);
        CEventManager.Instance.RegisterEvent(EEventType.Event_SetSelectAllFalse, SetSelectAllFalse);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>(EEventType.Event_ShengLingUnLock_Back, OnShengLingUnLock);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>(EEventType.Event_ShengLingLevelUp_Back, OnShengLingLevelUp);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>(EEventType.Event_ShengLingJieLvlUp_Back, OnShengLingJieLvlUp);
        CEventManager.Instance.RegisterEvent<EShengLingPanelType, int>(EEventType.Event_Click_ShengLingItem_OpenPanel, ShowShengLingPanel);
        CEventManager.Instance.RegisterEvent(EEventType.Event_PetShengLingPage_UpdateRedPoint, UpdateShengLingRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.Event_Update_RoleLevel, UpdateShengLingRedPoint);
    }

    /// <summary>
    /// OnInitPanel is shared by many panels, so the name check filters it to this one; the
    /// auto-selection coroutine starts only when no guide step has set m_IsJump.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        if (!m_IsJump)
        {
            // The coroutine runs on StartCoroutineManager.inst, not on this object, and OnOpenUI
            // tests m_IsJump again after its wait, so a guide step arriving within that frame
            // still keeps its selection.
            StartCoroutineManager.inst.StartCoroutine(OnOpenUI());
        }
    }

    /// <summary>
    /// Removes the selection, reply and red-point subscriptions made in Awake; Dispose also calls
    /// it directly.
    /// </summary>
    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_SetSelectAllFalse, SetSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>(EEventType.Event_ShengLingUnLock_Back, OnShengLingUnLock);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>(EEventType.Event_ShengLingLevelUp_Back, OnShengLingLevelUp);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>(EEventType.Event_ShengLingJieLvlUp_Back, OnShengLingJieLvlUp);
        CEventManager.Instance.UnRegisterEvent<EShengLingPanelType, int>(EEventType.Event_Click_ShengLingItem_OpenPanel, ShowShengLingPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_PetShengLingPage_UpdateRedPoint, UpdateShengLingRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_Update_RoleLevel, UpdateShengLingRedPoint);
    }

    /// <summary>
    /// Removes the three guide step subscriptions, which outlive OnDisable.
    /// </summary>
    void OnDestroy()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_ShengLingQH_Step_1, QiLingQH_Step_1);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_ShengLingSanShengQH_Step_1, SanShengQH_Step_1);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.Event_ShengLingJie_Step_1, ShengLingJie_Step_1);
    }
    #endregion
    #region 新手引导
    /// <summary>
    /// Guide step: sets m_IsJump first so OnOpenUI skips its own pick, clicks list child 0 (table
    /// Id 1) and then switches to the QiangHua tab.
    /// </summary>
    void QiLingQH_Step_1()
    {
        m_IsJump = true;
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(0).gameObject).ItemBtnOnClick();
        //QH
        QianHuaBtnOnClick();
    }

    /// <summary>
    /// Same as QiLingQH_Step_1 but clicks child 7, which stands for table Id 8.
    /// </summary>
    void SanShengQH_Step_1()
    {
        m_IsJump = true;
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(7).gameObject).ItemBtnOnClick();
        //QH
        QianHuaBtnOnClick();
    }

    /// <summary>
    /// nIndex is a child position, so the entry clicked has table Id nIndex + 1, and the Jie tab is
    /// opened afterwards.
    /// </summary>
    void ShengLingJie_Step_1(int nIndex)
    {
        m_IsJump = true;
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(nIndex).gameObject).ItemBtnOnClick();
        JieBtnOnClick();
    }
    #endregion

    //更新左侧列表
    private void UpdateLeftList()
    {
        // Fills the list in two passes. First each child i is reset to its locked look from table
        // Id i + 1, with a null unit; then each unit the player owns overwrites child Id - 1 with
        // live data. For example, with units for Ids 2 and 5, children 1 and 4 show unit data and
        // the rest show table data only. A child with no table row is left as it was.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit> shengLingList = GameManager.gameManager.PlayerDataPool.PetData.ShengLingList;

        for (int i = 0; i < m_ShengLingRoot.transform.childCount; ++i)
        {
            int nId = (i + 1);
            Tab_ShengLingBase pData = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(nId);
            if (pData != null)
            {
                this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(i).gameObject).InitShengLingItem(null, pData);
            }
        }

        for (int i = 0; i < shengLingList.Count; ++i)
        {
            var item = shengLingList[i];
            var pData = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(item.Id);
            if (pData != null)
            {
                // A unit's Id is used directly as a child index, so it must lie between 1 and the
                // child count.
                this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(item.Id - 1).gameObject).InitShengLingItem(item, pData);
            }
        }

        // The total covers all owned units, read from PetData, not only the one selected.
        m_TotalTitle.text = StrDictionary.GetClientDictionaryString("#{16025}", string.Empty);
        UpdateTotalLevel();
    }

    /// <summary>
    /// Waits until the end of the frame, then, unless a guide step took over, selects the lowest-Id
    /// entry that CanShengLingJH, CanShengLingQH or CanShengLingJie reports true for, and falls
    /// back to child 0.
    /// </summary>
    private IEnumerator OnOpenUI()
    {
        yield return new WaitForEndOfFrame();
        if (!m_IsJump)
        {
            List<Tab_ShengLingBase> shengLingDataList = new List<Tab_ShengLingBase>();
            var dataEnumerator = DataInstance<Tab_ShengLingBase>.Instance.GetData().GetEnumerator();
            while (dataEnumerator.MoveNext())
            {
                shengLingDataList.Add(dataEnumerator.Current.Value);
            }
            dataEnumerator.Dispose();
            // Ascending Id order lets list position i stand for child i, which matches the list
            // layout only when table Ids run 1, 2, 3 without gaps.
            shengLingDataList.Sort((left, right) =>
            {
                return (left.Id - right.Id);
            });
            // bFlag stays true when no entry reports a pending action, for example when nothing
            // can be activated or afforded, and child 0 is then selected.
            bool bFlag = true;
            for (int i = 0; i < shengLingDataList.Count; ++i)
            {
                if (GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(shengLingDataList[i].Id) || GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(shengLingDataList[i].Id) || GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(shengLingDataList[i].Id))
                {
                    this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(i).gameObject).ItemBtnOnClick2();
                    bFlag = false;
                    break;
                }
            }
            if (bFlag)
            {
                this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(0).gameObject).ItemBtnOnClick2();
            }
        }
    }
    //说明
    public void ShuoMingBtnOnClick()
    {
        // Plays the shared click sound and opens a left-aligned help box whose title and body come
        // from the client string dictionary.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        string contentStr = StrDictionary.GetClientDictionaryString("#{16004}");
        string titleStr = StrDictionary.GetClientDictionaryString("#{16005}");

        HelpTipsUI.OpenWaitBox(titleStr, contentStr, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Each list child recomputes its own red point; bound to the page red-point event and to role
    /// level changes, since UnlockLevel is compared with role level in UpdateQiangHuaPanel.
    /// </summary>
    void UpdateShengLingRedPoint()
    {
        for (int i = 0; i < m_ShengLingRoot.transform.childCount; ++i)
        {
            this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(i).gameObject).UpdateRedPoint();
        }
    }

    /// <summary>
    /// Clears the selected look on every list child, for example before a new one is marked.
    /// </summary>
    void SetSelectAllFalse()
    {
        for (int i = 0; i < m_ShengLingRoot.transform.childCount; ++i)
        {
            this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(i).gameObject).SetSelect(false);
        }
    }

    //更新战斗力
    void UpdateCombatPower(ECombatPowerType eType)
    {
        // Sums attribute value times its Tab_AttrPowerBase ratio over the current row, skipping
        // ids of -1. For example, values 120 and 40 with ratios 0.5 and 1.5 give 60 + 60 = 120. A
        // missing row returns before SetCombat, so the grid keeps its previous number.
        float fCombatPower = 0.0f;
        switch (eType)
        {
            case ECombatPowerType.Type_QiangHua:
                Tab_ShengLingLevelUp pQHShengLingLevelUp = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Data.Id * 1000 + (m_Item.Level));
                if (pQHShengLingLevelUp == null)
                {
                    return;
                }
                for (int i = 0; i < pQHShengLingLevelUp.AttrIdList.Count; ++i)
                {
                    if (pQHShengLingLevelUp.AttrIdList[i] != -1)
                    {
                        fCombatPower += (pQHShengLingLevelUp.AttrValueList[i] * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(pQHShengLingLevelUp.AttrIdList[i]).Ratio);
                    }
                }
                break;
            case ECombatPowerType.Type_ShengJie:
                Tab_ShengLingLevelUp pSJShengLingLevelUp = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (m_Item.Step));
                if (pSJShengLingLevelUp == null)
                {
                    return;
                }
                for (int i = 0; i < pSJShengLingLevelUp.AttrIdList.Count; ++i)
                {
                    if (pSJShengLingLevelUp.AttrIdList[i] != -1)
                    {
                        fCombatPower += pSJShengLingLevelUp.AttrValueList[i] * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(pSJShengLingLevelUp.AttrIdList[i]).Ratio;
                    }
                }
                break;
        }

        // The cast drops the fraction, so 99.9 shows as 99.
        UITool.SetCombat((int)fCombatPower, m_CombatGrid);
    }

    #region 强化
    /// <summary>
    /// Marks the QiangHua tab as selected by showing m_QHUnBtn and the Jie tab as idle, then
    /// redraws; the guide steps also call this to open the tab.
    /// </summary>
    public void QianHuaBtnOnClick()
    {
        m_QHBtn.SetActive(false);
        m_QHUnBtn.SetActive(true);
        m_JieBtn.SetActive(true);
        m_JieUnBtn.SetActive(false);
        UpdateQiangHuaPanel();
    }

    /// <summary>
    /// Mirror of QianHuaBtnOnClick: the Jie tab becomes selected and m_QHUnBtn is hidden, which
    /// ShowShengLingPanel later reads as the Jie tab being current.
    /// </summary>
    public void JieBtnOnClick()
    {
        m_QHBtn.SetActive(true);
        m_QHUnBtn.SetActive(false);
        m_JieBtn.SetActive(false);
        m_JieUnBtn.SetActive(true);
        UpdateJiePanel();
    }



    //设置右侧状态显示
    public void ShowShengLingPanel(EShengLingPanelType eType, int nItemId)
    {
        // Entry point for a list selection. An unknown Id leaves m_Data null and returns without
        // touching the panel; otherwise the two tab red points are refreshed and the player's unit
        // is fetched, null when not activated, before the chosen tab is redrawn.
        m_Data = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(nItemId);
        if (m_Data == null)
        {
            return;
        }
        // The QiangHua tab's red point also covers activation, since activation is offered on that
        // tab.
        m_TopRightQHRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(nItemId) || GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(nItemId));
        m_TopRightJieRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(nItemId));

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit shengLingItemData = GameManager.gameManager.PlayerDataPool.PetData.GetShengLingItem(nItemId);
        // m_Item must be replaced before any redraw, because both panels branch on whether it is
        // null.
        m_Item = shengLingItemData;

        switch (eType)
        {
            // None keeps whichever tab is current, read back from m_QHUnBtn, so switching list
            // entries does not change tabs.
            case EShengLingPanelType.EShengLingPanelType_None:
                if (m_QHUnBtn.activeSelf)
                {
                    UpdateQiangHuaPanel();
                }
                else
                {
                    UpdateJiePanel();
                }
                break;
            case EShengLingPanelType.EShengLingPanelType_QiangHua:
                QianHuaBtnOnClick();
                break;
            // SanShengQianghua opens the same QiangHua tab as QiangHua.
            case EShengLingPanelType.EShengLingPanelType_SanShengQianghua:
                QianHuaBtnOnClick();
                break;
            case EShengLingPanelType.EShengLingPanelType_ShengJie:
                JieBtnOnClick();
                break;
        }
    }
    //激活的圣令
    private void OnShengLingUnLock(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem)
    {
        // Activation reply: adopts the returned unit as the selection, reinitialises its list
        // child and plays its activation effect, redraws the QiangHua tab, flashes all four
        // QiangHua rows and refreshes the total.
        m_Data = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(vItem.Id);
        if (m_Data == null)
        {
            return;
        }
        m_TopRightQHRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(vItem.Id) || GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(vItem.Id));
        m_TopRightJieRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(vItem.Id));
        m_Item = vItem;
        // Child Id - 1 is the same child UpdateLeftList filled for this Id.
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(vItem.Id - 1).gameObject).InitShengLingItem(vItem, m_Data);
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(vItem.Id - 1).gameObject).PlayJHEffect();
        UpdateQiangHuaPanel();
        for (int i = 0; i < m_QHEffectRoots.Count; ++i)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_QHEffectRoots[i],
                 0, "BG_UI_SB_shuxingtisheng_01", 2000);
        }
        UpdateTotalLevel();
    }

    /// <summary>
    /// Refuses with a tip when the backpack holds fewer than m_Data.ItemCount of m_Data.ItemId;
    /// otherwise sends an unlock request for m_Data.Id. Nothing on the panel changes here, and
    /// OnShengLingUnLock redraws when a reply event arrives. Clearing m_IsJump lets the next
    /// opening auto-select again.
    /// </summary>
    public void JiHuoBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_Data != null)
        {
            int nHaveItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_Data.ItemId);
            if (nHaveItemCount < m_Data.ItemCount)
            {
                MessageTipManager.ShowTips(1410);
                return;
            }
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingUnLock sLUL = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingUnLock();
            sLUL.Id = m_Data.Id;
            NetworkSystem.Instance.SendMessage(sLUL);
            m_IsJump = false;
        }
    }

    private void UpdateTotalLevel()
    {
        // Overwrites the total label with the sum PetData computes across all units.
        m_TotalLevel.text = GameManager.gameManager.PlayerDataPool.PetData.GetAllShengLingEquipLvl().ToString();
    }

    /// <summary>
    /// QiangHua reply: same refresh steps as activation, then the level row always flashes and
    /// attribute row i + 1 flashes only when attribute i differs between the rows for Level - 1 and
    /// Level. For example, at Level 5 of Id 2 rows 102004 and 102005 are compared; if only the
    /// second attribute changed, rows 0 and 2 flash. Without either row, such as no row for Level -
    /// 1, nothing flashes.
    /// </summary>
    private void OnShengLingLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem)
    {
        m_Data = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(vItem.Id);
        if (m_Data == null)
        {
            return;
        }
        m_TopRightQHRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(vItem.Id) || GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(vItem.Id));
        m_TopRightJieRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(vItem.Id));
        m_Item = vItem;
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(vItem.Id - 1).gameObject).InitShengLingItem(vItem, m_Data);
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(vItem.Id - 1).gameObject).PlayQHEffect();
        UpdateQiangHuaPanel();

        Tab_ShengLingLevelUp pData = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Data.Id * 1000 + (m_Item.Level));
        Tab_ShengLingLevelUp pDataSub = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Data.Id * 1000 + (m_Item.Level - 1));
        if (pDataSub != null && pData != null)
        {
            for (int i = 0; i < m_QHEffectRoots.Count; ++i)
            {
                if (i == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_QHEffectRoots[i],
                        0, "BG_UI_SB_shuxingtisheng_01", 2000);
                }
                else if (pDataSub.AttrValueList[i - 1] != pData.AttrValueList[i - 1])
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_QHEffectRoots[i],
                        0, "BG_UI_SB_shuxingtisheng_01", 2000);
                }
            }
        }
        UpdateTotalLevel();
    }

    //更新强化面板
    private void UpdateQiangHuaPanel()
    {
        // Shows the QiangHua tab in one of three states: not activated previews Level 1 with the
        // activation block, activated with a next row shows current and next values with the cost,
        // and activated without a next row shows current values as full level. The three roots are
        // hidden first so only the chosen one remains visible.
        m_JiePanel.SetActive(false);

        m_QiangHuaPanel.SetActive(true);
        m_JiHuoRoot.SetActive(false);
        m_QiangHuaRoot.SetActive(false);
        m_FullLevelObj.SetActive(false);
        if (m_Item == null)
        {
            m_JiHuoRoot.SetActive(true);
            // The Level 1 row is the preview before activation; if it is missing the method
            // returns with m_JiHuoRoot shown but the labels not refreshed.
            Tab_ShengLingLevelUp pQHShengLingLevelUp = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Data.Id * 1000 + (1));
            if (pQHShengLingLevelUp == null)
            {
                return;
            }
            UITool.SetCombat(0, m_CombatGrid);
            m_QHAttrNameList[0].gameObject.SetActive(true);
            // Row 0 shows level 1 with no arrow and no next value.
            m_QHAttrNameList[0].text = StrDictionary.GetSimpleString(1662347);
            m_QHAttrValueList[0].text = "1";
            m_QHArrowList[0].SetActive(false);
            m_QHNextValueList[0].text = string.Empty;
            // Attribute i fills row i + 1; an id of -1 hides that row's name label.
            for (int i = 0; i < pQHShengLingLevelUp.AttrIdList.Count; ++i)
            {
                int nIndex = i + 1;
                int nAttrID = pQHShengLingLevelUp.AttrIdList[i];
                int nAttrValue = pQHShengLingLevelUp.AttrValueList[i];
                if (nAttrID != -1)
                {
                    m_QHAttrNameList[nIndex].gameObject.SetActive(true);
                    m_QHAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                    m_QHAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrID);
                    m_QHArrowList[nIndex].SetActive(false);
                    m_QHNextValueList[nIndex].text = string.Empty;
                }
                else
                {
                    m_QHAttrNameList[nIndex].gameObject.SetActive(false);
                }
            }
            m_JiHuoUnBtn.SetActive(false);
            m_JiHuhoBtn.SetActive(false);
            m_JiHuoRedPoint.SetActive(false);
            // Role level below UnlockLevel puts the requirement in the red colour tag beside the
            // disabled button; otherwise it appears in the green tag, or as a fixed string when
            // UnlockLevel is 0, beside the enabled button with its red point.
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level < m_Data.UnlockLevel)
            {
                m_JiHuoLimit.text = "[ff0a0a]" + ixlavo.hotfix.Utils.GetLvlString(m_Data.UnlockLevel, true) + StrDictionary.GetSimpleString(1662348);
                m_JiHuoUnBtn.SetActive(true);
            }
            else
            {
                if (m_Data.UnlockLevel == 0)
                {
                    m_JiHuoLimit.text = StrDictionary.GetSimpleString(1662349);
                }
                else
                {
                    m_JiHuoLimit.text = "[00c200]" + ixlavo.hotfix.Utils.GetLvlString(m_Data.UnlockLevel, true) + StrDictionary.GetSimpleString(1662348);
                }
                m_JiHuhoBtn.SetActive(true);
                m_JiHuoRedPoint.SetActive(true);
            }
            // An ItemId of -1 means activation shows no item cost, so the title and cost control
            // are hidden. With a cost, the red point set above is overwritten by whether the
            // backpack holds enough.
            if (m_Data.ItemId != -1)
            {
                m_JiHuoTitle.SetActive(true);
                m_JHNeedItemCtrl.rootObj.SetActive(true);
                int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_Data.ItemId);
                CItem item = new CItem();
                item.ItemId = m_Data.ItemId;
                item.ItemCount = nCount;
                item.ItemShowGetPath = true;
                m_JHNeedItemCtrl.SetNeedCount(m_Data.ItemCount, true);
                m_JHNeedItemCtrl.ChangeItem(item);
                m_JHNeedItemCtrl.m_ShowGetPath = true;
                m_JHNeedItemCtrl.SetShowGetWay(true);
                string strItemCount = string.Empty;
                // Count text: have 3 of 5 gives "[ff0a0a]3[-]/5" in red through the NGUI colour
                // tag closed by [-]; have 7 of 5 gives "7[-]/5".
                if ((nCount) < (m_Data.ItemCount))
                {
                    strItemCount = "[ff0a0a]" + (nCount) + "[-]/" + (m_Data.ItemCount);
                    m_JiHuoRedPoint.SetActive(false);
                }
                else
                {
                    strItemCount = (nCount) + "[-]/" + (m_Data.ItemCount);
                    m_JiHuoRedPoint.SetActive(true);
                }
                m_JHNeedItemCtrl.SetCountLabel(strItemCount);
            }
            else
            {
                m_JiHuoTitle.SetActive(false);
                m_JHNeedItemCtrl.rootObj.SetActive(false);
            }
        }
        else
        {
            m_QiangHuaRoot.SetActive(true);
            m_QiangHuaBtn.SetActive(false);
            m_PoLingBtn.SetActive(false);
            // This id is the row for the current Level: Id 4 at Level 9 gives 104009, while the
            // Level + 1 row is read further down.
            int nNextLevelId = 100000 + m_Data.Id * 1000 + (m_Item.Level);
            Tab_ShengLingLevelUp pQHShengLingLevelUp = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(nNextLevelId);
            if (pQHShengLingLevelUp == null)
            {
                return;
            }
            bool bFlag = false;
            // SpecialLevelList holds full row ids with -1 as filler; when the current row is
            // listed, a different title is shown and m_PoLingBtn takes the place of m_QiangHuaBtn.
            // Both buttons were hidden above, so exactly one ends up visible.
            for (int i = 0; i < m_Data.SpecialLevelList.Count; ++i)
            {
                if (m_Data.SpecialLevelList[i] != -1 && m_Data.SpecialLevelList[i] == nNextLevelId)
                {
                    bFlag = true;
                    break;
                }
            }
            if (bFlag)
            {
                m_QiangHuaTitle.text = StrDictionary.GetSimpleString(1662350);
                m_PoLingBtn.SetActive(true);
            }
            else
            {
                m_QiangHuaTitle.text = StrDictionary.GetSimpleString(1662351);
                m_QiangHuaBtn.SetActive(true);
            }
            // A missing Level + 1 row is what marks full level in this branch.
            Tab_ShengLingLevelUp pQHShengLingLevelUpNext = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Data.Id * 1000 + (m_Item.Level + 1));
            if (pQHShengLingLevelUpNext != null)
            {
                m_QHAttrNameList[0].gameObject.SetActive(true);
                m_QHAttrNameList[0].text = StrDictionary.GetSimpleString(1662347);
                m_QHAttrValueList[0].text = (m_Item.Level).ToString();
                m_QHArrowList[0].SetActive(true);
                // Row 0 shows the step from Level to Level + 1, for example 9 with an arrow to 10.
                m_QHNextValueList[0].text = (m_Item.Level + 1).ToString();
                for (int i = 0; i < pQHShengLingLevelUp.AttrIdList.Count; ++i)
                {
                    int nIndex = i + 1;
                    int nAttrID = pQHShengLingLevelUp.AttrIdList[i];
                    int nAttrValue1 = pQHShengLingLevelUp.AttrValueList[i];
                    int nAttrValue2 = pQHShengLingLevelUpNext.AttrValueList[i];
                    if (nAttrID != -1)
                    {
                        m_QHAttrNameList[nIndex].gameObject.SetActive(true);
                        m_QHAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                        m_QHAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue1, (EPropertyType)nAttrID);
                        // The arrow and next value appear only on attributes whose value changes
                        // between the two rows.
                        if (nAttrValue1 == nAttrValue2)
                        {
                            m_QHArrowList[nIndex].SetActive(false);
                            m_QHNextValueList[nIndex].text = string.Empty;
                        }
                        else
                        {
                            m_QHArrowList[nIndex].SetActive(true);
                            m_QHNextValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue2, (EPropertyType)nAttrID);
                        }
                    }
                    else
                    {
                        m_QHAttrNameList[nIndex].gameObject.SetActive(false);
                    }
                }
                // Combat power uses the current Level row, not the next one.
                UpdateCombatPower(ECombatPowerType.Type_QiangHua);

                // The cost comes from the current Level row, the same row QHBtnOnClick checks
                // before sending.
                int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(pQHShengLingLevelUp.ItemId);
                CItem item = new CItem();
                item.ItemId = pQHShengLingLevelUp.ItemId;
                item.ItemCount = nCount;
                item.ItemShowGetPath = true;
                m_QHNeedItemCrtl.SetNeedCount(pQHShengLingLevelUp.ItemCount, true);
                m_QHNeedItemCrtl.ChangeItem(item);
                m_QHNeedItemCrtl.m_ShowGetPath = true;
                m_QHNeedItemCrtl.SetShowGetWay(true);

                string strItemCount = string.Empty;
                // The QiangHua and PoLing red points follow the same have/need test, since only
                // one of their buttons is visible.
                if ((nCount) < (pQHShengLingLevelUp.ItemCount))
                {
                    strItemCount = "[ff0a0a]" + (nCount) + "[-]/" + (pQHShengLingLevelUp.ItemCount);
                    m_QHRedPoint.SetActive(false);
                    m_PoLingRedPoint.SetActive(false);
                }
                else
                {
                    strItemCount = (nCount) + "[-]/" + (pQHShengLingLevelUp.ItemCount);
                    m_QHRedPoint.SetActive(true);
                    m_PoLingRedPoint.SetActive(true);
                }
                m_QHNeedItemCrtl.SetCountLabel(strItemCount);
            }
            else
            {
                // Full level: combat power and stats of the current row with no arrows, then the
                // cost root is swapped for m_FullLevelObj.
                UpdateCombatPower(ECombatPowerType.Type_QiangHua);
                m_QHAttrNameList[0].gameObject.SetActive(true);
                m_QHAttrNameList[0].text = StrDictionary.GetSimpleString(1662347);
                m_QHAttrValueList[0].text = (m_Item.Level).ToString();
                m_QHArrowList[0].SetActive(false);
                m_QHNextValueList[0].text = string.Empty;
                for (int i = 0; i < pQHShengLingLevelUp.AttrIdList.Count; ++i)
                {
                    int nIndex = i + 1;
                    int nAttrID = pQHShengLingLevelUp.AttrIdList[i];
                    int nAttrValue = pQHShengLingLevelUp.AttrValueList[i];
                    if (nAttrID != -1)
                    {
                        m_QHAttrNameList[nIndex].gameObject.SetActive(true);
                        m_QHAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                        m_QHAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrID);
                        m_QHArrowList[nIndex].SetActive(false);
                        m_QHNextValueList[nIndex].text = string.Empty;
                    }
                    else
                    {
                        m_QHAttrNameList[nIndex].gameObject.SetActive(false);
                    }
                }
                m_QiangHuaRoot.SetActive(false);
                m_FullLevelObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refuses with a tip when the current Level row's ItemCount of its ItemId is not in the
    /// backpack, otherwise sends a level-up request of Type 1 for m_Data.Id; StepUpBtnOnClick sends
    /// Type 2 for Jie. When no row exists for the current Level nothing is sent. The redraw happens
    /// in a reply handler, not here.
    /// </summary>
    public void QHBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_Data != null)
        {
            Tab_ShengLingLevelUp pData = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Data.Id * 1000 + (m_Item.Level));
            if (pData == null)
            {
                return;
            }
            int nNeedItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(pData.ItemId);
            if (nNeedItemCount < pData.ItemCount)
            {
                MessageTipManager.ShowTips(11647);
                return;
            }
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingLevelUp_Ask sLSL = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingLevelUp_Ask();
            sLSL.Type = 1;
            sLSL.Id = m_Data.Id;
            NetworkSystem.Instance.SendMessage(sLSL);
            m_IsJump = false;
        }
    }
    #endregion
    #region 突破
    /// <summary>
    /// Needs a selection; opens UI 416 and, once its callback runs, passes the selected entry's
    /// SpecialLevelList to it through Event_UpdateShengXingDialog.
    /// </summary>
    public void HelpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_Data == null)
        {
            return;
        }
        UIManager.ShowUI(416, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent(EEventType.Event_UpdateShengXingDialog, m_Data.SpecialLevelList);
        });
    }

    /// <summary>
    /// Jie reply: same refresh as the other replies, then flashes rows whose values changed between
    /// Step - 1 and Step and plays a star effect on the newest lit star.
    /// </summary>
    private void OnShengLingJieLvlUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem)
    {
        m_Data = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(vItem.Id);
        if (m_Data == null)
        {
            return;
        }
        m_TopRightQHRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(vItem.Id) || GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(vItem.Id));
        m_TopRightJieRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(vItem.Id));
        m_Item = vItem;
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(vItem.Id - 1).gameObject).InitShengLingItem(vItem, m_Data);
        this.CheckAndAddComp<ShengLingItem>(m_ShengLingRoot.transform.GetChild(vItem.Id - 1).gameObject).PlayJieEffect();
        UpdateJiePanel();

        Tab_ShengLingLevelUp pData = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (m_Item.Step));
        Tab_ShengLingLevelUp pDataSub = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (m_Item.Step - 1));
        if (pDataSub != null && pData != null)
        {
            for (int i = 0; i < m_JieEffectRoots.Count; ++i)
            {
                if (i == 0)
                {
                    // The Jie level row flashes only when Step is above 1 and
                    // GetShengLingStarCount returns 1, so the first step never flashes it.
                    if (vItem.Step > 1 && PetData.GetShengLingStarCount(vItem) == 1)
                    {
                        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_JieEffectRoots[i],
                         0, "BG_UI_SB_shuxingtisheng_01", 2000);
                    }
                }
                else if (pDataSub.AttrValueList[i - 1] != pData.AttrValueList[i - 1])
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_JieEffectRoots[i],
                        0, "BG_UI_SB_shuxingtisheng_01", 2000);
                }
            }
        }

        // A star count of N plays on anchor N - 1, the star just lit; 3 stars plays on anchor 2
        // and 0 stars plays nothing.
        int nItemCount = PetData.GetShengLingStarCount(m_Item);
        if (nItemCount > 0)
        {
            AddJieStarEffect(nItemCount - 1);
        }
    }

    //更新突破面板
    private void UpdateJiePanel()
    {
        // Shows the Jie tab in four states: not activated, activated at Step 0, a Step with a next
        // row, and a Step without one (full). Every step button and red point is hidden first and
        // each branch turns on the ones it needs. The first two states preview row Step 1 with no
        // stars and zero combat power.
        m_JiePanel.SetActive(true);
        m_QiangHuaPanel.SetActive(false);

        m_FullLevelObj.SetActive(false);
        m_StepUpBtn.SetActive(false);
        m_StepUnBtn.SetActive(false);
        m_StepRedPoint.SetActive(false);
        m_TuPoBtn.SetActive(false);
        m_TuPoRedPoint.SetActive(false);

        m_JieRoot.SetActive(true);

        if (m_Item == null)
        {  //未激活
            // Before activation the Step 1 row is previewed, for example row 206001 for Id 6.
            Tab_ShengLingLevelUp pJieShengLingLevelUp = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (1));
            if (pJieShengLingLevelUp == null)
            {
                return;
            }
            UITool.SetCombat(0, m_CombatGrid);
            InitJieStarCount(0);
            m_JieAttrNameList[0].gameObject.SetActive(true);
            m_JieAttrNameList[0].text = StrDictionary.GetSimpleString(1662352);
            m_JieAttrValueList[0].text = StrDictionary.GetSimpleString(1662353);
            m_JieArrowList[0].SetActive(false);
            m_JieNextValueList[0].text = string.Empty;
            // The Jie lists have only two attribute rows, so the step row's AttrIdList must hold
            // at least two entries.
            for (int i = 0; i < 2; ++i)
            {
                //越区制裁不到突破属性 后2个为0
                int nIndex = i + 1;
                int nAttrID = pJieShengLingLevelUp.AttrIdList[i];
                int nAttrValue = pJieShengLingLevelUp.AttrValueList[i];
                if (nAttrID != -1)
                {
                    m_JieAttrNameList[nIndex].gameObject.SetActive(true);
                    m_JieAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                    m_JieAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrID);
                    m_JieArrowList[nIndex].SetActive(false);
                    m_JieNextValueList[nIndex].text = string.Empty;
                }
                else
                {
                    m_JieAttrNameList[nIndex].gameObject.SetActive(false);
                }
            }
            // Entries with Id above 7 show a skill block fed from the same step row; the others
            // hide it.
            if (m_Data.Id > 7)
            {
                m_SkillRoot.SetActive(true);
                UpdateShengLingSkill(pJieShengLingLevelUp);
            }
            else
            {
                m_SkillRoot.SetActive(false);
            }
            int nNeedItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(pJieShengLingLevelUp.ItemId);
            CItem item = new CItem();
            item.ItemId = pJieShengLingLevelUp.ItemId;
            item.ItemCount = nNeedItemCount;
            item.ItemShowGetPath = true;
            m_JieNeedItemCtrl.SetNeedCount(pJieShengLingLevelUp.ItemCount, true);
            m_JieNeedItemCtrl.ChangeItem(item);
            m_JieNeedItemCtrl.m_ShowGetPath = true;
            m_JieNeedItemCtrl.SetShowGetWay(true);
            m_StepUpBtn.SetActive(true);
            string strItemCount = string.Empty;
            // The TuPo red point is switched on only when the cost is covered; it was cleared at
            // the top of the method.
            if ((nNeedItemCount) < (pJieShengLingLevelUp.ItemCount))
            {
                strItemCount = "[ff0a0a]" + (nNeedItemCount) + "[-]/" + (pJieShengLingLevelUp.ItemCount);
            }
            else
            {
                strItemCount = (nNeedItemCount) + "[-]/" + (pJieShengLingLevelUp.ItemCount);
                m_TuPoRedPoint.SetActive(true);
            }
            // The step red point comes from PetData.CanShengLingJie rather than from the count
            // comparison above.
            m_StepRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(m_Data.Id));
            m_JieNeedItemCtrl.SetCountLabel(strItemCount);
        }
        else if (m_Item.Step == 0)
        {
            // An activated unit at Step 0 also previews row Step 1; this branch differs from the
            // locked one only in the title string of row 0 and in clearing the TuPo red point
            // explicitly.
            Tab_ShengLingLevelUp pJieShengLingLevelUp = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (1));
            if (pJieShengLingLevelUp == null)
            {
                return;
            }
            UITool.SetCombat(0, m_CombatGrid);
            InitJieStarCount(0);
            m_JieAttrNameList[0].gameObject.SetActive(true);
            m_JieAttrNameList[0].text = StrDictionary.GetSimpleString(1662354);
            m_JieAttrValueList[0].text = StrDictionary.GetSimpleString(1662353);
            m_JieArrowList[0].SetActive(false);
            m_JieNextValueList[0].text = string.Empty;
            for (int i = 0; i < 2; ++i)
            {
                //越区制裁不到突破属性 后2个为0
                int nIndex = i + 1;
                int nAttrID = pJieShengLingLevelUp.AttrIdList[i];
                int nAttrValue = pJieShengLingLevelUp.AttrValueList[i];
                if (nAttrID != -1)
                {
                    m_JieAttrNameList[nIndex].gameObject.SetActive(true);
                    m_JieAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                    m_JieAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrID);
                    m_JieArrowList[nIndex].SetActive(false);
                    m_JieNextValueList[nIndex].text = string.Empty;
                }
                else
                {
                    m_JieAttrNameList[nIndex].gameObject.SetActive(false);
                }
            }
            if (m_Data.Id > 7)
            {
                m_SkillRoot.SetActive(true);
                UpdateShengLingSkill(pJieShengLingLevelUp);
            }
            else
            {
                m_SkillRoot.SetActive(false);
            }
            int nNeedItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(pJieShengLingLevelUp.ItemId);
            CItem item = new CItem();
            item.ItemId = pJieShengLingLevelUp.ItemId;
            item.ItemCount = nNeedItemCount;
            item.ItemShowGetPath = true;
            m_JieNeedItemCtrl.SetNeedCount(pJieShengLingLevelUp.ItemCount, true);
            m_JieNeedItemCtrl.ChangeItem(item);
            m_JieNeedItemCtrl.m_ShowGetPath = true;
            m_JieNeedItemCtrl.SetShowGetWay(true);
            m_StepUpBtn.SetActive(true);
            string strItemCount = string.Empty;
            if ((nNeedItemCount) < (pJieShengLingLevelUp.ItemCount))
            {
                strItemCount = "[ff0a0a]" + (nNeedItemCount) + "[-]/" + (pJieShengLingLevelUp.ItemCount);
                m_TuPoRedPoint.SetActive(false);
            }
            else
            {
                strItemCount = (nNeedItemCount) + "[-]/" + (pJieShengLingLevelUp.ItemCount);
                m_TuPoRedPoint.SetActive(true);
            }
            m_StepRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(m_Data.Id));
            m_JieNeedItemCtrl.SetCountLabel(strItemCount);
        }
        else
        {
            // Past Step 0, row Step gives the current values and row Step + 1 decides whether more
            // steps remain; Id 9 at Step 6 reads rows 209006 and 209007.
            int nCurStep = m_Item.Step;
            Tab_ShengLingLevelUp pData = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (m_Item.Step));
            if (pData == null)
            {
                return;
            }
            Tab_ShengLingLevelUp pNextData = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (m_Item.Step + 1));
            if (pNextData != null)
            {
                m_JieAttrNameList[0].gameObject.SetActive(true);
                m_JieAttrNameList[0].text = StrDictionary.GetSimpleString(1662354);
                // Row 0 shows the Jie level that PetData.GetShengLingJieLvl derives from Step.
                m_JieAttrValueList[0].text = PetData.GetShengLingJieLvl(m_Item.Step) + StrDictionary.GetSimpleString(1662355);
                int nStarCount = PetData.GetShengLingStarCount(m_Item);
                // At five stars the arrow shows the Jie level rising by one and m_TuPoBtn replaces
                // m_StepUpBtn further down; below five the level row has no arrow and the step
                // button shows.
                if (nStarCount == 5)
                {
                    m_JieArrowList[0].SetActive(true);
                    m_JieNextValueList[0].text = (PetData.GetShengLingJieLvl(m_Item.Step) + 1) + StrDictionary.GetSimpleString(1662355);
                }
                else
                {
                    m_JieArrowList[0].SetActive(false);
                    m_JieNextValueList[0].text = string.Empty;
                }
                for (int i = 0; i < 2; ++i)
                {
                    //越区制裁不到突破属性 后2个为0
                    int nIndex = i + 1;
                    int nAttrID = pData.AttrIdList[i];
                    int nAttrValue1 = pData.AttrValueList[i];
                    int nAttrValue2 = pNextData.AttrValueList[i];
                    if (nAttrID != -1)
                    {
                        m_JieAttrNameList[nIndex].gameObject.SetActive(true);
                        m_JieAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                        m_JieAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue1, (EPropertyType)nAttrID);
                        if (nAttrValue1 == nAttrValue2)
                        {
                            m_JieArrowList[nIndex].SetActive(false);
                            m_JieNextValueList[nIndex].text = string.Empty;
                        }
                        else
                        {
                            m_JieArrowList[nIndex].SetActive(true);
                            m_JieNextValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue2, (EPropertyType)nAttrID);
                        }
                    }
                    else
                    {
                        m_JieAttrNameList[nIndex].gameObject.SetActive(false);
                    }
                }
                // Combat power uses the current Step row.
                UpdateCombatPower(ECombatPowerType.Type_ShengJie);

                int nCurStarCount = PetData.GetShengLingStarCount(m_Item);
                // Stars reflect the unit's current star count, from 0 to the five objects bound.
                InitJieStarCount(nCurStarCount);
                if (m_Data.Id > 7)
                {
                    m_SkillRoot.SetActive(true);
                    UpdateShengLingSkill(pData);
                }
                else
                {
                    m_SkillRoot.SetActive(false);
                }
                int nNeedItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(pData.ItemId);
                CItem item = new CItem();
                item.ItemId = pData.ItemId;
                item.ItemCount = nNeedItemCount;
                item.ItemShowGetPath = true;
                m_JieNeedItemCtrl.SetNeedCount(pData.ItemCount, true);
                m_JieNeedItemCtrl.ChangeItem(item);
                m_JieNeedItemCtrl.m_ShowGetPath = true;
                m_JieNeedItemCtrl.SetShowGetWay(true);
                if (nStarCount == 5)
                {
                    m_TuPoBtn.SetActive(true);
                }
                else
                {
                    m_StepUpBtn.SetActive(true);
                }
                string strItemCount = string.Empty;
                // The TuPo red point follows the count test here, whichever of the two buttons is
                // visible.
                if ((nNeedItemCount) < (pData.ItemCount))
                {
                    strItemCount = "[ff0a0a]" + (nNeedItemCount) + "[-]/" + (pData.ItemCount);
                    m_TuPoRedPoint.SetActive(false);
                }
                else
                {
                    strItemCount = (nNeedItemCount) + "[-]/" + (pData.ItemCount);
                    m_TuPoRedPoint.SetActive(true);
                }
                m_JieNeedItemCtrl.SetCountLabel(strItemCount);
                m_StepRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(m_Data.Id));
            }
            else
            {
                // No row for Step + 1 means full: stars, skills and current stats are still drawn,
                // and m_JieRoot is swapped for m_FullLevelObj.
                UpdateCombatPower(ECombatPowerType.Type_ShengJie);

                int nCurStarCount = PetData.GetShengLingStarCount(m_Item);
                InitJieStarCount(nCurStarCount);

                if (m_Data.Id > 7)
                {
                    m_SkillRoot.SetActive(true);
                    UpdateShengLingSkill(pData);
                }
                else
                {
                    m_SkillRoot.SetActive(false);
                }

                m_JieAttrNameList[0].gameObject.SetActive(true);
                m_JieAttrNameList[0].text = StrDictionary.GetSimpleString(1662354);
                m_JieAttrValueList[0].text = PetData.GetShengLingJieLvl(m_Item.Step) + StrDictionary.GetSimpleString(1662355);
                m_JieArrowList[0].SetActive(false);
                m_JieNextValueList[0].text = string.Empty;
                for (int i = 0; i < 2; ++i)
                {
                    //越区制裁不到突破属性 后2个为0
                    int nIndex = i + 1;
                    int nAttrID = pData.AttrIdList[i];
                    int nAttrValue = pData.AttrValueList[i];
                    if (nAttrID != -1)
                    {
                        m_JieAttrNameList[nIndex].gameObject.SetActive(true);
                        m_JieAttrNameList[nIndex].text = UITool.GetFormatAttrName(nAttrID) + ":";
                        m_JieAttrValueList[nIndex].text = UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrID);
                        m_JieArrowList[nIndex].SetActive(false);
                        m_JieNextValueList[nIndex].text = string.Empty;
                    }
                    else
                    {
                        m_JieAttrNameList[nIndex].gameObject.SetActive(false);
                    }
                }
                m_JieRoot.SetActive(false);
                m_FullLevelObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refuses with a tip when the entry is not activated, then checks the backpack against the
    /// cost in row 200000 + Id * 1000 + Step and sends a request of Type 2 for m_Data.Id. A missing
    /// row sends nothing, and the redraw comes from OnShengLingJieLvlUp.
    /// </summary>
    public void StepUpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_Data != null)
        {
            if (m_Item == null)
            {
                MessageTipManager.ShowTips(16017);
                return;
            }
            Tab_ShengLingLevelUp pData = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(200000 + m_Data.Id * 1000 + (m_Item.Step));
            if (pData == null)
            {
                return;
            }
            int nNeedItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(pData.ItemId);
            if (nNeedItemCount < pData.ItemCount)
            {
                MessageTipManager.ShowTips(11647);
                return;
            }
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingLevelUp_Ask sLSL = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingLevelUp_Ask();
            sLSL.Type = 2;
            sLSL.Id = m_Data.Id;
            NetworkSystem.Instance.SendMessage(sLSL);
            m_IsJump = false;
        }
    }

    /// <summary>
    /// Each child of m_SkillRoot gets the step row plus its own child index, so every skill item
    /// picks its own slot from the same row.
    /// </summary>
    private void UpdateShengLingSkill(Tab_ShengLingLevelUp vData)
    {
        for (int i = 0; i < m_SkillRoot.transform.childCount; ++i)
        {
            this.CheckAndAddComp<ShengLingSkillItem>(m_SkillRoot.transform.GetChild(i).gameObject).InitShengLingSkill(vData, i);
        }
    }

    /// <summary>
    /// Lights the first nStartCount stars and hides the rest: 3 lights stars 0 to 2 and hides 3 and
    /// 4, 0 hides all five, and any value of 5 or more lights all.
    /// </summary>
    private void InitJieStarCount(int nStartCount)
    {
        for (int i = 0; i < m_JieStarList.Count; ++i)
        {
            if (i < nStartCount)
            {
                m_JieStarList[i].SetActive(true);
            }
            else
            {
                m_JieStarList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// nIndex must be 0 to 4, one of the five anchors bound in InitInspector; OnShengLingJieLvlUp
    /// passes star count minus one.
    /// </summary>
    void AddJieStarEffect(int nIndex)
    {
        EffectManager.Instance.CreateEffect("UIEffect/UI_shengxing", m_JieStarEffectRoots[nIndex],
                     0, "UI_shengxing", 2000);
    }
    #endregion
}
