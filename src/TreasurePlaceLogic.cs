/*
 * Runs the treasure activity panel: the left side shows the boxes of the current layer, the right
 * side a mission list with unfinished missions first, and the bottom a countdown plus the
 * next-layer button. The current layer comes from the ActCang mission value, 0 to 3. It selects
 * one of four layer objects, a title sprite and the award rows from ActivityUtils.GetCutLayerGift.
 * Awake must run InitAttrbutes before Start, because every refresh uses the cached fields. After
 * that, three events trigger partial refreshes, and Update clamps the left scroll view and redraws
 * the countdown each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.Item;

public class TreasurePlaceLogic:ComponentBase
{
    private UISprite m_TitleIcon;        //标题图标
    private UIScrollView m_LeftScrollView;
    private GameObject m_Layer1;     //第一层
    private GameObject m_Layer2;     //第二层
    private GameObject m_Layer3;     //第三层
    private GameObject m_Layer4;     //第四层
    private UILabel m_TotalPoint;    //累计积分

    private UIScrollView m_RightScrollView;
    private UIGrid m_RightGrid;
    private GameObject m_MissionItemObj;

    private UILabel m_TimtLimit;     //剩余时间 
    private GameObject m_NextBtn;
    private GameObject m_NoOpenBtn;

    /// <summary>
    /// Title sprite for each layer, indexed by the ActCang value 0 to 3.
    /// </summary>
    private string[] m_TitleIcons;

    /// <summary>
    /// Read through GameManager on every access rather than cached.
    /// </summary>
    private ServerConfig m_ServerConfig
    {
        get { return GameManager.gameManager.ServerCfg; }
    }



    public override void Awake()
    {
        // Order matters: the fields must be cached before OnEnable resets the scroll view and
        // before Start fills the panel.
        InitAttrbutes();
        OnEnable();
        Start();
    }

    private void InitAttrbutes()
    {
        m_TitleIcons = new string[]
		{
			"TreasurePalce_14",
			"TreasurePalce_15",
            "TreasurePalce_16",
            "TreasurePalce_17",
		};

        // Attribute list slots: 0 title, 1 left scroll view, 2 to 5 layers, 6 score label, 7 and 8
        // right scroll view and grid, 9 mission row template, 10 countdown, 11 and 12 next and
        // locked buttons, 13 help, and 14 and 15 templates handed to each gift item.
        List<GameObject> vObjs = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        m_TitleIcon = vObjs[0].GetComponent<UISprite>();
        m_LeftScrollView = vObjs[1].GetComponent<UIScrollView>();

        m_Layer1 = vObjs[2];
        SetBoxItem(m_Layer1);

        m_Layer2 = vObjs[3];
        SetBoxItem(m_Layer2);

        m_Layer3 = vObjs[4];
        SetBoxItem(m_Layer3);

        m_Layer4 = vObjs[5];
        SetBoxItem(m_Layer4);

        m_TotalPoint = vObjs[6].GetComponent<UILabel>();

        m_RightScrollView = vObjs[7].GetComponent<UIScrollView>();
        m_RightGrid = vObjs[8].GetComponent<UIGrid>();
        m_MissionItemObj = vObjs[9];

        m_TimtLimit = vObjs[10].GetComponent<UILabel>();
        m_NextBtn = vObjs[11];
        m_NoOpenBtn = vObjs[12];
        m_NextBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(NextBtnOnClick));
        vObjs[13].GetComponent<UIButton>().onClick.Add(new EventDelegate(HelpBtnOnClick));

    }

    //给宝箱道具添加监听事件
    private void SetBoxItem(GameObject mLayer)
    {
        // Each child of a layer is one box, and both of its gift slots, at the fixed paths
        // Gift/Grid/Item and Gift/Grid/Item (1), get an item control.
        for (int i = 0; i < mLayer.transform.childCount; i++)
        {
            GameObject vItem = mLayer.transform.GetChild(i).gameObject;
            CheckAndAddComp<TreasurePlaceBoxItem>(vItem);
            SetItemCtrl(vItem.transform.Find("Gift/Grid/Item").gameObject);
            SetItemCtrl(vItem.transform.Find("Gift/Grid/Item (1)").gameObject);
        }
    }

    private void SetItemCtrl(GameObject vGo)
    {
        CheckAndAddComp<UIItemCtrl>(vGo);
        // Wires the slot's click to its item control's BtnOnClick and gives it the quality-effect
        // and title templates from slots 14 and 15.
        vGo.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(vGo).BtnOnClick));
        CheckAndAddComp<UIItemCtrl>(vGo).SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[14]);
        CheckAndAddComp<UIItemCtrl>(vGo).SetItemTitle(rootObj.GetComponent<AttributeList>().m_lstGameObj[15]);
    }

    void Start()
    {        
        // Full first-time fill: rebuilds the mission rows, then sets the score, title, button,
        // visible layer and box contents from the current mission values.
        UpdateMissionList();
        UpdateTotalPoint();        
        UpdateTitle();        
        UpdateBtnState();
        UpdateLayer();
        UpdetGift();
    }

    void OnEnable()
    {
        //重置滚动视图
        m_LeftScrollView.ResetPosition();
        // Each event maps to one partial refresh: next layer, box states, or mission order.
        // OnDisable removes the same three handlers.
        CEventManager.Instance.RegisterEvent(EEventType.CBBGet, UpdateTreasurePlaceNextLayer);
        CEventManager.Instance.RegisterEvent(EEventType.TreasurePlaceUpdateGift, UpdateTreasurePlaceGift);
        CEventManager.Instance.RegisterEvent(EEventType.TreasurePlaceUpdateMission, UpdateTreasurePlaceMission);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.CBBGet, UpdateTreasurePlaceNextLayer);
        CEventManager.Instance.UnRegisterEvent(EEventType.TreasurePlaceUpdateGift, UpdateTreasurePlaceGift);
        CEventManager.Instance.UnRegisterEvent(EEventType.TreasurePlaceUpdateMission, UpdateTreasurePlaceMission);
    }

    public override void Update()
    {
        if (m_LeftScrollView != null)
        {
            //限制滚动试图的移动范围
            UIPanel vPanel = m_LeftScrollView.GetComponent<UIPanel>();
            // Keeps x between -475 and -1. Pairing the position with the negated clipOffset keeps
            // the clipped view aligned, as a drag to that edge would.
            if (m_LeftScrollView.transform.localPosition.x >= -1f)
            {
                vPanel.clipOffset = new Vector2(1, 0);
                m_LeftScrollView.transform.localPosition = new Vector3(-1f, 0, 0);
            }
            if (m_LeftScrollView.transform.localPosition.x <= -475f)
            {
                vPanel.clipOffset = new Vector2(475f, 0);
                m_LeftScrollView.transform.localPosition = new Vector3(-475f, 0, 0);
            }
        }

        // FixedUpdate here is a plain private method, called once per Update to refresh the
        // countdown label.
        FixedUpdate();        
    }

    private void FixedUpdate()
    {
        System.DateTime curTime = Shark.TimeCheckHelp.GetCurServerDateTime();
        System.DateTime endTime = m_ServerConfig.TreasurePlaceEndTime;
        System.TimeSpan curTimeSpan = new System.TimeSpan(curTime.Ticks);
        System.TimeSpan endTimeSpan = new System.TimeSpan(endTime.Ticks);
        // Duration() makes the span non-negative, so the label shows the gap to the end time
        // whichever side of it the server time is on.
        System.TimeSpan costTimeSpan = endTimeSpan.Subtract(curTimeSpan).Duration();

        // Whole days are folded into the hours, so 1 day 2 h 5 m shows as 26 h 5 m 0 s.
        if ((int)costTimeSpan.TotalHours > 0)
        {
            m_TimtLimit.text = (int)costTimeSpan.TotalHours + StrDictionary.GetSimpleString(1662056)
                + costTimeSpan.Minutes + StrDictionary.GetSimpleString(1662057)
                + costTimeSpan.Seconds + StrDictionary.GetSimpleString(1662058);
        }
        else if (costTimeSpan.Minutes > 0)
        {
            // Example: with 1 min 30 s left, TotalHours is 0.025, which casts to 0, so this branch
            // shows 1 and 30. Under a minute, only seconds are shown.
            m_TimtLimit.text = costTimeSpan.Minutes + StrDictionary.GetSimpleString(1662057) + costTimeSpan.Seconds + StrDictionary.GetSimpleString(1662058);
        }
        else
        {
            m_TimtLimit.text = costTimeSpan.Seconds + StrDictionary.GetSimpleString(1662058);
        }
    }

    //更新藏宝阁活动的任务
    private void UpdateTreasurePlaceMission()
    {
        UpdateTotalPoint();
        // vTrueData gathers unfinished missions and vFalseData finished ones, read from the rows
        // already in the grid.
        List<Shark.Tab_CangBaoMission> vTrueData = new List<Tab_CangBaoMission>();
        List<Shark.Tab_CangBaoMission> vFalseData = new List<Tab_CangBaoMission>();
        for (int i = 0; i < m_RightGrid.transform.childCount; i++)
        {
            Tab_CangBaoMission vData = m_RightGrid.transform.GetChild(i).GetComponent<TreasurePlaceMissionItem>().MissionData;
            if (CheckMissionDone(vData))
                vFalseData.Add(vData);
            else
                vTrueData.Add(vData);
        }

        // The existing rows are reused in place: unfinished missions are written to the first
        // vTrueCount rows and finished ones after them. No rows are created or destroyed, so the
        // total stays the same.
        int vTrueCount = vTrueData.Count;
        int vFalseCount = vFalseData.Count;
        for (int i = 0; i < vTrueCount; i++)
        {
            m_RightGrid.transform.GetChild(i).GetComponent<TreasurePlaceMissionItem>().InitItem(vTrueData[i]);
        }
        for (int i = 0; i < vFalseCount; i++)
        {
            m_RightGrid.transform.GetChild(vTrueCount + i).GetComponent<TreasurePlaceMissionItem>().InitItem(vFalseData[i]);
        }

        // Mission progress can change the score, so the box states are redrawn too.
        UpdetGift();
    }

    //更新累计积分数量
    private void UpdateTotalPoint()
    {
        int vTotal = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CangbaohuiJiFen);
        m_TotalPoint.text = vTotal.ToString();
    }

    /// <summary>
    /// 第一次刷新打开界面的时候需要将所有未完成的任务放在最前面，已完成的任务放在之后
    /// </summary>
    private void UpdateMissionList()
    {
        // Rebuilds all rows from the mission table. Existing rows are destroyed, then unfinished
        // missions are added first and finished ones after, each group in the table's enumeration
        // order.
        NGUITools.DestroyChildren(m_RightGrid.transform);
        Dictionary<int, Tab_CangBaoMission>.Enumerator vData = DataInstance<Tab_CangBaoMission>.Instance.GetData().GetEnumerator();
        List<Tab_CangBaoMission> vTrueData = new List<Tab_CangBaoMission>();
        List<Tab_CangBaoMission> VfalseData = new List<Tab_CangBaoMission>();
        while (vData.MoveNext())
        {
            //任务积分            
            Tab_CangBaoMission vTCBM = vData.Current.Value;
            if (CheckMissionDone(vTCBM))
                VfalseData.Add(vTCBM);
            else
                vTrueData.Add(vTCBM);
        }

        for (int i = 0; i < vTrueData.Count; i++)
        {
            GameObject vItem = NGUITools.AddChild(m_RightGrid.gameObject, m_MissionItemObj);
            CheckAndAddComp<TreasurePlaceMissionItem>(vItem).InitItem(vTrueData[i]);
        }

        for (int i = 0; i < VfalseData.Count; i++)
        {
            GameObject vItem = NGUITools.AddChild(m_RightGrid.gameObject, m_MissionItemObj);
            CheckAndAddComp<TreasurePlaceMissionItem>(vItem).InitItem(VfalseData[i]);
        }

        // Reposition lays out the new rows, and ResetPosition scrolls the list back to its start.
        m_RightGrid.Reposition();

        m_RightScrollView.ResetPosition();
    }

    //更新藏宝阁活动任务
    private void UpdateMission()
    {
        // Refreshes each row in place without re-sorting, unlike UpdateTreasurePlaceMission.
        for (int i = 0; i < m_RightGrid.transform.childCount; i++)
        {
            CheckAndAddComp<TreasurePlaceMissionItem>(m_RightGrid.transform.GetChild(i).gameObject).UpdateItem();
        }
    }

    //检测任务完成情况
    private bool CheckMissionDone(Tab_CangBaoMission vData)
    {
        bool vResuletBool = false;        
        // Both sides are multiplied by Score. For example, progress 3, CountLimitList[3] = 5 and
        // Score 10 give 30 < 50, so not done; a Score of 0 makes both sides 0, so the mission
        // counts as done.
        int vNow = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.MDId) * vData.Score;
        int vGetNum = vData.CountLimitList[3] * vData.Score;
        if (vNow >= vGetNum)
        {
            vResuletBool = true;
        }        
        return vResuletBool;
    }

    /// <summary>
    /// 单个宝箱领取成功后，刷新可领取状态
    /// </summary>
    private void UpdateTreasurePlaceGift()
    {
        // Redraws the boxes of the current layer from their stored rows without loading new ones.
        // A layer outside 0 to 3 matches no object, so nothing is redrawn.
        int vLayer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang);
        GameObject vLayObj = null;
        switch(vLayer)
        {
            case 0:
            vLayObj = m_Layer1;
            break;

            case 1:
            vLayObj = m_Layer2;
            break;

            case 2:
            vLayObj = m_Layer3;
            break;

            case 3:
            vLayObj = m_Layer4;
            break;
        }
        if (vLayObj != null)
        {
            for (int i = 0; i < vLayObj.transform.childCount; i++)
            {
                CheckAndAddComp<TreasurePlaceBoxItem>(vLayObj.transform.GetChild(i).gameObject).UpdateItem();
            }            
        }
    }

    /// <summary>
    /// 根据策划需求需要，不能再活动开启的过程中修改宝箱内容，藏宝阁活动开启时分配
    /// 当前层，分配宝箱内容
    /// </summary>
    private void UpdetGift()
    {
        int vLayer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang);
        GameObject vLayObj = null;
        switch (vLayer)
        {
            case 0:
                vLayObj = m_Layer1;
                break;

            case 1:
                vLayObj = m_Layer2;
                break;

            case 2:
                vLayObj = m_Layer3;
                break;

            case 3:
                vLayObj = m_Layer4;
                break;
        }

        if (vLayObj != null)
        {
            // Rows are assigned only when their count matches the number of boxes in the layer,
            // row i to child i. On a mismatch the layer keeps its previous contents.
            List<Tab_CangBaoHuiAward> vLayData = ActivityUtils.GetCutLayerGift();
            if (vLayData.Count == vLayObj.transform.childCount)
            {
                for (int i = 0; i < vLayData.Count; i++)
                {
                    CheckAndAddComp<TreasurePlaceBoxItem>(vLayObj.transform.GetChild(i).gameObject).InitItem(vLayData[i]);
                }
            }
        }
    }

    //更新藏宝阁层数
    private void UpdateLayer()
    {
        int vLayer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang);

        // All four layers are hidden first so at most one shows; a value outside 0 to 3 leaves
        // them all hidden.
        m_Layer1.SetActive(false);
        m_Layer2.SetActive(false);
        m_Layer3.SetActive(false);
        m_Layer4.SetActive(false);

        switch (vLayer)
        {
            case 0:
                m_Layer1.SetActive(true); break;
            case 1:
                m_Layer2.SetActive(true); break;
            case 2:
                m_Layer3.SetActive(true); break;
            case 3:
                m_Layer4.SetActive(true); break;
        }
    }

    /// <summary>
    /// 领取了藏宝图奖励，并且通关了下一层
    /// </summary>
    private void UpdateTreasurePlaceNextLayer()
    {
        // Advancing a layer changes the title, button state, visible layer, box rows, mission rows
        // and score, so all are refreshed; only the mission rows keep their order.
        UpdateTitle();
        UpdateBtnState();
        UpdateLayer();
        //更新宝箱道具信息
        UpdetGift();
        //更新任务状态信息
        UpdateMission();
        //累计积分数量
        UpdateTotalPoint();
        // Springs the left scroll view toward x = 2.9 with strength 20; Update clamps x to -1 once
        // it reaches that edge.
        SpringPanel.Begin(m_LeftScrollView.gameObject, new Vector3(2.9f, 0, 0), 20f);
    }

    //更新标题图片
    public void UpdateTitle()
    {
        int vLayer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang);
        // vLayer must be 0 to 3, the length of m_TitleIcons.
        m_TitleIcon.spriteName = m_TitleIcons[vLayer];
    }

    /// <summary>
    /// 获取宝箱掉落标记
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {        
        // Same bit test as TreasurePlaceBoxItem.GetTreasureRecord: bit Index of the current
        // layer's flag word.
        int Layer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang);
        int vBoxFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(GetLayerState(Layer));
        int resuletFlag = 0x00;
        resuletFlag = vBoxFlag & (1 << Index);
        if (resuletFlag == 0x00)
        {
            return false;
        }
        return true;
    }

    //获取当前层的宝箱掉落情况
    public EMissionDataId GetLayerState(int nLayer)
    {
        // Layers outside 0 to 3 fall back to DiKey.
        EMissionDataId m_KeyId = EMissionDataId.DiKey;
        switch (nLayer)
        {
            //0-西荒，1-大漠，2-南疆，3-瀚海            
            case 0:
                {
                    m_KeyId = EMissionDataId.CangHuiQuU;
                }
                break;
            case 1:
                {
                    m_KeyId = EMissionDataId.CangHuiM;
                }
                break;
            case 2:
                {
                    m_KeyId = EMissionDataId.CangHuiNan;
                }
                break;
            case 3:
                {
                    m_KeyId = EMissionDataId.CangHuiHanhai;
                }
                break;
        }
        return m_KeyId;
    }

    /// <summary>
    /// 控制前往下一层的按钮状态
    /// </summary>
    private void UpdateBtnState()
    {
        // Layer 3 is the last one, so both buttons are hidden there.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang) == 3)
        {
            m_NextBtn.SetActive(false);
            m_NoOpenBtn.SetActive(false);
            return;
        }

        List<Tab_CangBaoHuiAward> vLayData = ActivityUtils.GetCutLayerGift();

        int vBoxPoint = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CangbaohuiJiFen);
        // The last row's target decides which button shows, so the list must be non-empty. For
        // example, 300 points against a last target of 300 shows the next button, and 299 shows
        // the locked one.
        if (vBoxPoint >= vLayData[vLayData.Count - 1].TargetPoint)
        {
            m_NextBtn.SetActive(true);
            m_NoOpenBtn.SetActive(false);
        }
        else
        {
            m_NextBtn.SetActive(false);
            m_NoOpenBtn.SetActive(true);
        }
    }

    //去下一层的按钮响应  必须要所有盒子领取了奖励才能领取
    public void NextBtnOnClick()
    {
        // Same last-layer guard as UpdateBtnState.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang) == 3)
        {
            return;
        }
        
        List<Tab_CangBaoHuiAward> vLayData = ActivityUtils.GetCutLayerGift();

        //下一层开始需要领取
        List<bool> vBoxIsGot = new List<bool>();
        //检查当前层所有宝箱是否领取
        for (int i = 0; i < vLayData.Count; i++)
        {
            Tab_CangBaoHuiAward vTCBHA = vLayData[i];
            bool TowGet = GetTreasureRecord(vTCBHA.GetIndex);
            bool ThreeGet = GetTreasureRecord(vTCBHA.GetIndex + 1);
            // As in TreasurePlaceBoxItem.IsHaveGot, a box counts as claimed if bit GetIndex or
            // GetIndex + 1 is set. For example, three boxes with results true, true and false
            // block the request.
            vBoxIsGot.Add(TowGet | ThreeGet);
        }

        bool vResult = true;
        for (int i = 0; i < vBoxIsGot.Count; i++)
        {
            if (vBoxIsGot[i] == false)
            {
                vResult = false;
            }
        }

        if (vResult)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasurePlace_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasurePlace_Ask();
            // OptType 1 asks for the next layer and, unlike the pop-up's OptType 0, sets no box id
            // or index.
            vData.OptType = 1;
            NetworkSystem.Instance.SendMessage(vData);
        }
        else
        {
            MessageTipManager.ShowTips(1662059);
        }
    }

    public void HelpBtnOnClick()
    {        
        string vHelpTitle = StrDictionary.GetClientDictionaryString("#{160000}");
        string vHelpMessage = StrDictionary.GetSimpleString(1662060);
        HelpTipsUI.OpenWaitBox(vHelpTitle, vHelpMessage, NGUIText.Alignment.Left);
    }

    public override void Dispose()
    {
        OnDisable();

        m_TitleIcons = new string[]
		{
			"TreasurePalce_14",
			"TreasurePalce_15",
            "TreasurePalce_16",
            "TreasurePalce_17",
		};
        // Removes the handlers that InitAttrbutes added to slots 11 and 13.
        m_NextBtn.GetComponent<UIButton>().onClick.Clear();
        rootObj.GetComponent<AttributeList>().m_lstGameObj[13].GetComponent<UIButton>().onClick.Clear();

        m_TitleIcon = null;
        m_LeftScrollView = null;
        m_Layer1 = null;
        m_Layer2 = null;
        m_Layer3 = null;
        m_Layer4 = null;
        m_TotalPoint = null;

        m_RightScrollView = null;
        m_RightGrid = null;
        m_MissionItemObj = null;

        m_TimtLimit = null;
        m_NextBtn = null;
        m_NoOpenBtn = null;
    }
}
