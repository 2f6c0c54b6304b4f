/*
 * Shows up to ten event items in a row under one parent transform, plus one pop-up panel for new
 * events. Update forwards to FixedUpdate, which takes at most one unit per call from the event
 * manager's cache queue. That unit either updates a waiting entry of the same type, fills the next
 * free slot through AddFuncEvent, or goes to the wait list when all ten slots are taken.
 * FindEventUint removes items by event type through FindMove, which packs the array forward, then
 * refills it from the wait queue or recycles the object into m_CacheList, and ends with StartMove.
 * While m_bIsDone is true, each FixedUpdate tries to move the next NewCacheEventQueue unit into
 * the pop-up, and CloseNewEventPanel frees the pop-up again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

/// <summary>
/// 右侧伸缩队列Logic脚本
/// </summary>
public class EventQueueUILogic : ComponentBase
{
    //事件块父对象
    private Transform m_EventParent;
    //当前SHOW出来的EventItem列表
    private EventItem[] m_CurArr;
    //缓存列表
    private List<GameObject> m_CacheList;
    private Vector3 m_FromPos;//开始点
    private Vector3 m_UnitPos;//距离
    /// <summary>
    /// Slot that StartMove animates next. FindMove sets it to the slot just removed, and StartMove
    /// moves it forward by one; it stays -1 until the first removal.
    /// </summary>
    private int m_Index;//顺序点

    /// <summary>
    /// Lazily builds an instance and runs Awake on it when none exists. Awake also assigns
    /// m_Instance, so any instance whose Awake has run becomes the one returned here.
    /// </summary>
    public static EventQueueUILogic Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new EventQueueUILogic();
                m_Instance.Awake();
            }

            return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
    }
    private static EventQueueUILogic m_Instance;

    /// <summary>
    /// Reassigned from FuncEventManager.CacheEventQueue on every FixedUpdate, so it refers to the
    /// manager's queue and a Dequeue here consumes the manager's entry.
    /// </summary>
    private Queue<EventUnit> m_CacheEventQueue;//缓存事件队列
    //新事件弹出面板
    private GameObject m_NewEvent;
    private UIItemCtrl m_EventItemCtrl;
    private UILabel m_TitleLabel;
    private UILabel m_BtnName;
    private GameObject m_Btn;
    private UILabel m_Title2Label;
    private GameObject m_Effect;
    /// <summary>
    /// True while the pop-up is free. InitNewEventPanel clears it when it shows a unit, and
    /// CloseNewEventPanel sets it again, so the pop-up holds one event at a time.
    /// </summary>
    bool m_bIsDone;

    /// <summary>
    /// Unit currently in the pop-up; button handlers read their data from it, and it becomes null
    /// once the pop-up is closed.
    /// </summary>
    public EventUnit m_EventData = null;

    private void InitAttr()
    {
        // Ten slots cap the visible items. AddFuncEvent compares the non-null count against the
        // same 10, so both values must change together.
        m_CurArr = new EventItem[10];
        m_CacheList = new List<GameObject>();
        m_FromPos = new Vector3(60f, 0f, 0f);
        m_UnitPos = new Vector3(60f, 0f, 0f);
        m_Index = -1;
        m_bIsDone = true;
    }

    /// <summary>
    /// Binds the view objects by their position in the attribute list (0 parent, 1 pop-up, 2 item
    /// control, 3 to 6 labels and button, 7 effect), so reordering that list breaks these
    /// assignments.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        m_Instance = this;
        AttributeList attrList = GetAttrList();
        m_EventParent = attrList.m_lstGameObj[0].transform;
        m_NewEvent = attrList.m_lstGameObj[1];
        m_EventItemCtrl = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[2]);
        m_TitleLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_BtnName = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_Btn = attrList.m_lstGameObj[5];
        m_Title2Label = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_Effect = attrList.m_lstGameObj[7];
        // Clearing first keeps only one CloseNewEventPanel handler even if Awake runs more than
        // once, for example through the Instance getter.
        attrList.m_lstUIButton[0].onClick.Clear();
        EventDelegate.Add(attrList.m_lstUIButton[0].onClick, new EventDelegate.Callback(CloseNewEventPanel));

        for (int i = 0; i < m_CurArr.Length; i++)
        {
            m_CurArr[i] = null;
        }
        // Items of type 0 are dropped while the main player is alive; HandleOnEnable and
        // FixedUpdate apply the same rule.
        if (!Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Die)
        {
            FindEventUint(0);
        }

        //检测未显示则开始显示
        GameManager.gameManager.FuncEventManager.CheckNewEventQueue(true);
        // Called with the panel's own name so the name check passes and the per-panel listeners
        // are registered at once, without waiting for an OnShowPanel event.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnShowPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnHidePanel, HandleOnDisable);

    }

    /// <summary>
    /// Queue processing and pop-up handling run on each Update call through FixedUpdate.
    /// </summary>
    public override void Update()
    {
        FixedUpdate();
    }

    public void FixedUpdate()
    {
        m_CacheEventQueue = GameManager.gameManager.FuncEventManager.CacheEventQueue;
        // Only one unit is taken per call; five cached units need five calls to be placed.
        if (m_CacheEventQueue != null && m_CacheEventQueue.Count > 0)
        {
            EventUnit unit = m_CacheEventQueue.Dequeue();
            // A unit whose type is already in the wait list updates that entry instead of adding a
            // second one.
            if (GameManager.gameManager.FuncEventManager.IsContainsWaitList(unit.EventType))
            {
                GameManager.gameManager.FuncEventManager.UpdateWaitListe(unit);
            }
            else
            {
                // A type 0 unit while alive is discarded, and the return also skips the pop-up
                // check for this call.
                if (!Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Die && unit.EventType == 0)
                {
                    GameManager.gameManager.FuncEventManager.RemoveCurList(0);
                    return;
                }
                AddFuncEvent(unit);
            }
        }
        if (m_bIsDone)
        {
            InitNewEventPanel();
        }
    }

    /// <summary>
    /// Show events for other panels are ignored by the name check. This registers the find,
    /// cooldown-timeout and PK-change listeners, then repeats the type 0 removal.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) { return; }
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnFindEvent, FindEventUint);
        CEventManager.Instance.RegisterEvent<EventUnit>(EEventType.OnCDTimeOut, UpdateCurEvent);
        CEventManager.Instance.RegisterEvent(EEventType.OnPKValueChange, CheckPkState);
        if (!Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Die)
        {
            FindEventUint(0);
        }
    }

    /// <summary>
    /// Mirror of HandleOnEnable: it removes the same three listeners, but only for this panel's own
    /// name.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) { return; }

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnFindEvent, FindEventUint);
        CEventManager.Instance.UnRegisterEvent<EventUnit>(EEventType.OnCDTimeOut, UpdateCurEvent);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnPKValueChange, CheckPkState);
    }

    /// <summary>
    /// 监测pk值
    /// </summary>
    void CheckPkState()
    {
        // Removes the LostKill item only when the PK value is 0 and the buff layer count is 0. For
        // example, PK 0 with an impact 9998 of 2 layers keeps the item, and PK 0 with no such
        // impact removes it.
        int nChangeVal = GameManager.gameManager.PlayerDataPool.PkValue;
        int nCount = 0;
        if (IsHaveTianQianBuff())
        {
            List<Games.ImpactModle.ClientImpactInfo> lstImpactInfo = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
            if (lstImpactInfo.Count > 0)
            {
                for (int i = 0; i < lstImpactInfo.Count; i++)
                {
                    Games.ImpactModle.ClientImpactInfo tInfo = lstImpactInfo[i];
                    // If several entries share this id, the count from the last one is kept.
                    if (tInfo.ImpactId == 9998)
                    {
                        nCount = tInfo.OverLayCount;
                    }
                }
            }
        }
        //PK值为零且天谴buff层数为零时移除事件
        if (nChangeVal == 0 && nCount == 0)
            FindEventUint((int)EventType.LostKill);

    }

    /// <summary>
    /// 是否拥有天谴buff
    /// </summary>
    /// <returns></returns>
    bool IsHaveTianQianBuff()
    {
        // Returns true at the first entry whose ImpactId is 9998.
        List<Games.ImpactModle.ClientImpactInfo> lstImpactInfo = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
        if (lstImpactInfo.Count > 0)
        {
            for (int i = 0; i < lstImpactInfo.Count; i++)
            {
                if (lstImpactInfo[i].ImpactId == 9998)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Scans only the first GetArrLength slots, which relies on FindMove keeping items packed at
    /// the front. The first item with a matching type gets the new data and keeps its slot index.
    /// </summary>
    void UpdateCurEvent(EventUnit vData)
    {
        int nArrLength = GetArrLength();
        for (int i = 0; i < nArrLength; i++)
        {
            GameObject go = m_CurArr[i].rootObj;
            EventItem item = CheckAndAddComp<EventItem>(go);
            if (item.EventData.EventType == vData.EventType)
            {
                item.InitItem(vData, i);
                return;
            }
        }
    }

    /// <summary>
    /// 创建EventItem并加入EventParent，显示出来
    /// </summary>
    /// <param name="vData"></param>
    void AddFuncEvent(EventUnit vData)
    {
        // The count doubles as the next free slot index, which holds only because removals pack
        // the array forward.
        int nArrLength = GetArrLength();

        if (nArrLength < 10)
        {
            //缓存
            GameObject vItemObj;
            // A recycled object from FindMove is reused first. Otherwise the parent's child at the
            // same index as the slot is used, so the parent needs a child at every index up to 9.
            if (m_CacheList != null && m_CacheList.Count > 0)
            {
                vItemObj = m_CacheList[0];
                m_CacheList.RemoveAt(0);
            }
            else
            {
                vItemObj = m_EventParent.GetChild(nArrLength).gameObject;
            }

            EventItem vItem = CheckAndAddComp<EventItem>(vItemObj);
            vItem.InitItem(vData, nArrLength);
            m_CurArr[nArrLength] = vItem;
            // Each shown unit is also recorded in the manager's current list, which FindMove later
            // removes from by type.
            GameManager.gameManager.FuncEventManager.CurEventList.Add(vData);
            vItem.StartMove();
        }
        else
        {
            // With all ten slots full, the unit waits, and FindMove pulls it in when a slot is
            // freed.
            GameManager.gameManager.FuncEventManager.AddWaitEventList(vData);
        }
    }

    /// <summary>
    /// 获取当前Item的个数
    /// </summary>
    /// <returns></returns>
    int GetArrLength()
    {
        // Counts non-null slots rather than finding the highest used index.
        int nCount = 0;
        for (int i = 0; i < m_CurArr.Length; i++)
        {
            if (m_CurArr[i] != null)
                nCount++;
        }
        return nCount;
    }

    /// <summary>
    /// 查找是否移除
    /// </summary>
    /// <param name="nType"></param>
    void FindEventUint(int nType)
    {
        // The bound is taken once before any removal, and FindMove is called for each slot whose
        // item type equals nType.
        int nArrLength = GetArrLength();
        if (nArrLength > 0)
        {
            for (int i = 0; i < nArrLength; i++)
            {
                EventItem item = m_CurArr[i];
                if (item != null && item.EventData != null && item.EventData.EventType == nType)
                {
                    FindMove(i);
                }
            }
        }
    }

    /// <summary>
    /// 移除指定位置的事件并前移后续事件
    /// </summary>
    /// <param name="nIndex"></param>
    void FindMove(int nIndex)
    {
        // Removes the item at nIndex and shifts the later items forward by one. For example, with
        // 4 items and slot 1 removed, slots 2 and 3 move to 1 and 2. Slot 3 then gets the removed
        // item's object with the next waiting unit, or null when nothing waits. m_Index is set to
        // the freed slot for StartMove.
        int nArrLength = GetArrLength();
        if (nIndex <= nArrLength)
        {
            m_Index = nIndex;

            if (GameManager.gameManager.FuncEventManager.WaitEventQueue.Count > 0)
            {
                // The removed item's object is reused for the waiting unit, so the item count
                // stays the same.
                EventItem inFindItem = m_CurArr[nIndex];
                GameManager.gameManager.FuncEventManager.RemoveCurList((int)m_CurArr[nIndex].EventData.EventType);
                // Index -1 is set before the shift so the reused item does not keep its old slot
                // while the others are renumbered.
                inFindItem.UpdateIndex(-1);
                inFindItem.m_Effect.EffectInactive();
                for (int i = nIndex; i < nArrLength - 1; i++)
                {
                    m_CurArr[i] = m_CurArr[i + 1];
                    m_CurArr[i].UpdateIndex(i);
                }
                EventUnit vUint = GameManager.gameManager.FuncEventManager.DequeueWaitEventList();
                GameManager.gameManager.FuncEventManager.CurEventList.Add(vUint);
                // The reused item goes to the last slot and is re-initialised there with the
                // dequeued unit.
                m_CurArr[nArrLength - 1] = inFindItem;
                inFindItem.InitItem(vUint, nArrLength - 1);

                StartMove();
            }
            else
            {
                // With nothing waiting, the object is cleared and kept in m_CacheList for
                // AddFuncEvent, and the last slot becomes empty.
                EventItem inFindItem = m_CurArr[nIndex];
                GameManager.gameManager.FuncEventManager.RemoveCurList((int)m_CurArr[nIndex].EventData.EventType);
                CheckAndAddComp<EventItem>(inFindItem.rootObj).ClearUp();
                m_CacheList.Add(inFindItem.rootObj);
                for (int i = nIndex; i < nArrLength - 1; i++)
                {
                    m_CurArr[i] = m_CurArr[i + 1];
                    m_CurArr[i].UpdateIndex(i);
                }
                m_CurArr[nArrLength - 1] = null;
                StartMove();
            }
        }
    }

    /// <summary>
    /// 开始查找并执行Move操作
    /// </summary>
    void StartMove()
    {
        // Starts the move of one item, the first one shifted into the freed slot, then advances
        // m_Index. Nothing moves once m_Index reaches the item count.
        int nArrLength = GetArrLength();
        if (m_Index < nArrLength)
        {
            CheckAndAddComp<EventItem>(m_CurArr[m_Index].rootObj).StartMove();
            m_Index++;
        }
    }

    /// <summary>
    /// 创建新事件面板
    /// </summary>
    void InitNewEventPanel()
    {
        // Takes one unit, fills the item icon, texts and button handler by event type, and sets
        // m_bIsDone to false so no further unit is taken until the pop-up is closed. A type not
        // listed in the switch, or type 6 without a table row, keeps the previous texts and
        // handler and shows an item with a default id.
        if (GameManager.gameManager.FuncEventManager.NewCacheEventQueue.Count > 0)
        {
            m_bIsDone = false;
            EventUnit obj = GameManager.gameManager.FuncEventManager.NewCacheEventQueue.Dequeue();
            if (!m_NewEvent.activeSelf)
                m_NewEvent.SetActive(true);
            m_EventData = obj;
            Games.Item.CItem vNewItem = new Games.Item.CItem();
            switch (obj.EventType)
            {
                case 8: //挂机药不足
                    vNewItem.ItemId = 103500006;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662234);
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662235);
                    m_Title2Label.text = StrDictionary.GetSimpleString(1662236);
                    UIEventListener.Get(m_Btn).onClick = GuaJiBtnOnClick;
                    break;
                case 9: //金创药不足
                    vNewItem.ItemId = 102000004;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662237);
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662238);
                    m_Title2Label.text = StrDictionary.GetSimpleString(1662239);
                    UIEventListener.Get(m_Btn).onClick = BuyMedicineBtnOnClick;
                    break;
                case 10: //守护续期失败 
                    // The pop-up item id comes from the unit, and RenewShouHuBtnOnClick reads it
                    // back from m_EventItemCtrl.
                    vNewItem.ItemId = obj.nIndexShouhu;
                    vNewItem.ActiveTime = 0;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662150);
                    m_Title2Label.text = "";
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662240);
                    UIEventListener.Get(m_Btn).onClick = RenewShouHuBtnOnClick;
                    break;
                case 6: //活动提醒_改
                    Tab_ActivityBase vActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(obj.AcitivityID);
                    if (vActivity != null)
                    {
                        vNewItem.ItemId = vActivity.icon;
                        m_BtnName.text = StrDictionary.GetSimpleString(1662025);
                        m_TitleLabel.text = vActivity.Name;
                        m_Title2Label.text = StrDictionary.GetSimpleString(1662241);
                        // Activity 43 uses a different second title line.
                        if (obj.AcitivityID == 43)
                        {
                            m_Title2Label.text = StrDictionary.GetSimpleString(1662242);
                        }
                        UIEventListener.Get(m_Btn).onClick = ActivityBtnOnClick;
                    }
                    break;
                case (int)EventType.TuMoTipsEvent://屠魔提醒
                    vNewItem.ItemId = 107001200;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662025);
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662243);
                    m_Title2Label.text = "";
                    UIEventListener.Get(m_Btn).onClick = OnClickActivityFind;
                    break;
                case (int)EventType.WenDaTipsEvent://问答提醒
                    vNewItem.ItemId = 150000007;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662025);
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662244);
                    m_Title2Label.text = StrDictionary.GetSimpleString(1662241);
                    UIEventListener.Get(m_Btn).onClick = WanYanDaTiBtnOnClick;
                    break;
                case 7://挂机吞噬事件
                    vNewItem.ItemId = 112001043;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662245);
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662246);
                    m_Title2Label.text = "";
                    UIEventListener.Get(m_Btn).onClick = AutoTunShiBtnOnClick;
                    break;
                case (int)EventType.VipExpires:  //Vip到期事件
                    vNewItem.ItemId = 103100004;
                    m_BtnName.text = StrDictionary.GetSimpleString(1662245);
                    m_TitleLabel.text = StrDictionary.GetSimpleString(1662247);
                    m_Title2Label.text = "";
                    UIEventListener.Get(m_Btn).onClick = ShowVipExpiresPanelOnClick;
                    break;
            }
            m_EventItemCtrl.ChangeItem(vNewItem);
        }
        else
        {
            // With no pending unit while the pop-up is free, the panel is hidden.
            if (m_NewEvent.activeSelf)
                m_NewEvent.SetActive(false);
        }
    }

    /// <summary>
    /// VIP到期提醒按钮
    /// </summary>
    /// <param name="go"></param>
    void ShowVipExpiresPanelOnClick(GameObject go)
    {
        UIManager.ShowUI(355);
        CloseNewEventPanel();
    }

    /// <summary>
    /// 关闭显示新事件面板
    /// </summary>
    public void CloseNewEventPanel()
    {
        // Resetting m_bIsDone lets the next FixedUpdate show the next new event or hide the panel.
        NGUITools.DestroyChildren(m_Effect.transform);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        m_bIsDone = true;
        m_EventData = null;
    }

    /// <summary>
    /// 自动吞噬按钮
    /// </summary>
    /// <param name="vObj"></param>
    void AutoTunShiBtnOnClick(GameObject vObj)
    {
        // Data is copied before CloseNewEventPanel nulls m_EventData, because the callback runs
        // only after UI 245 opens.
        EventUnit vUnit = new EventUnit();
        vUnit.GuaJiTunShiData = m_EventData.GuaJiTunShiData;
        UIManager.ShowUI(245, delegate(bool bSync, object[] vParams)
        {
            CEventManager.Instance.FireEvent(EEventType.AutoTunShiPanel, vUnit);
        });
        CloseNewEventPanel();
    }

    /// <summary>
    /// 活动提示，答题按钮
    /// </summary>
    /// <param name="vObj"></param>
    void WanYanDaTiBtnOnClick(GameObject vObj)
    {
        CEventManager.Instance.FireEvent(EEventType.OnClickGuildInviteBox);
        CloseNewEventPanel();
    }

    /// <summary>
    /// 挂机药不足按钮
    /// </summary>
    /// <param name="vObj"></param>
    void GuaJiBtnOnClick(GameObject vObj)
    {
        ShopHelper.OpenShopBuyItemById(103500006);
        CloseNewEventPanel();
    }

    /// <summary>
    /// 购买金疮药按钮
    /// </summary>
    /// <param name="vObj"></param>
    void BuyMedicineBtnOnClick(GameObject vObj)
    {
        // Sends a request with Type set to 6.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask();
        vMsg.Type = (byte)6;
        NetworkSystem.Instance.SendMessage(vMsg);
        CloseNewEventPanel();
    }

    /// <summary>
    /// 守护续期失败按钮
    /// </summary>
    /// <param name="vObj"></param>
    void RenewShouHuBtnOnClick(GameObject vObj)
    {
        // For type 10 this id is the unit's nIndexShouhu. It is passed to ShowUI and comes back as
        // param[0] in UpdateShouHuRenew.
        int curItemId = m_EventItemCtrl.Item.ItemId;
        UIManager.ShowUI(258, new UIManager.OnOpenUIDelegate(UpdateShouHuRenew), curItemId);
        CloseNewEventPanel();
    }

    /// <summary>
    /// Casts param[0] to int, builds an item with that id and fires OnSuccessUpdateNurtureDate with
    /// it.
    /// </summary>
    void UpdateShouHuRenew(bool bSuccess, object[] param)
    {
        Games.Item.CItem vShouhuItem = new Games.Item.CItem();
        vShouhuItem.ItemId = (int)param[0];
        CEventManager.Instance.FireEvent<Games.Item.CItem>(EEventType.OnSuccessUpdateNurtureDate, vShouhuItem);
    }

    /// <summary>
    /// 进入活动
    /// </summary>
    /// <param name="vObj"></param>
    void ActivityBtnOnClick(GameObject vObj)
    {
        // Copies the activity id before CloseNewEventPanel clears m_EventData. The guild totem
        // activity with a table row auto-paths to its target NPC on the guild map. The listed
        // guild activities need guild membership, otherwise UI 98 opens. Every other activity
        // opens UI 142.
        EventUnit vUnit = new EventUnit();
        vUnit.AcitivityID = m_EventData.AcitivityID;
        CloseNewEventPanel();

        Tab_ActivityBase vActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vUnit.AcitivityID);
        if (vActivity != null && vUnit.AcitivityID == (int)GuildActivityType.gatTotem)
        {
            AutoSearchPoint vPoint = new AutoSearchPoint(vActivity.TargetNpcSceneID,
                vActivity.TargetNpcPosX, vActivity.TargetNpcPosZ);
            // The path changes into the guild map, bound to the player's guild scene instance.
            vPoint.ChangeSenceType = (int)GameLogic.SceneChangeType.MapChangeToGuildMap;
            vPoint.ChangeBindId = GameManager.gameManager.PlayerDataPool.GuildSceneInstId;
            GameManager.gameManager.AutoSearch.BuildPath(vPoint);
        }
        else
        {
            List<int> vSpecialTypes = new List<int>
            {
                (int)ActivityType.atGuildActivityea,
                (int)ActivityType.atGuildActivityea2,
                (int)ActivityType.atGuildActivityea4,
                (int)ActivityType.atGuildActivityea5,
            };

            if (vSpecialTypes.Contains(vUnit.AcitivityID))
            {
                if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
                {
                    // This guild activity opens UI 100 on the daily-work tab and requests guild
                    // info; the other listed ones open UI 142 with the activity id.
                    if (vUnit.AcitivityID == (int)ActivityType.atGuildActivityea5)
                    {
                        UIManager.ShowUI(100, delegate(bool bSync, object[] vParam)
                        {
                            CEventManager.Instance.FireEvent<int>(EEventType.OpenGuildUI,
                                (int)GuildPanelTogIndex.TSD_DAILY_WORK);
                            CEventManager.Instance.FireEvent(EEventType.OnGetGuildInfo);
                        });
                    }
                    else
                    {
                        UIManager.ShowUI(142, delegate(bool bSynv, object[] vParam)
                        {
                            CEventManager.Instance.FireEvent(EEventType.OnTabActivityaStateEvent, vUnit.AcitivityID);
                        });
                    }
                }
                else
                {
                    UIManager.ShowUI(98, GameManager.gameManager.GuildManager.GetAllGuildDataMsg);
                }
            }
            else
            {
                UIManager.ShowUI(142, delegate(bool bSynv, object[] vParam)
                {
                    CEventManager.Instance.FireEvent(EEventType.OnTabActivityaStateEvent, vUnit.AcitivityID);
                });
            }
        }
    }

    /// <summary>
    /// 点击屠魔查找
    /// </summary>
    void OnClickActivityFind(GameObject vObj)
    {
        // Closes the pop-up first, then asks UI 142 to open its TuMo view once loaded.
        CloseNewEventPanel();
        UIManager.ShowUI(142, delegate(bool bSynv, object[] vParam)
        {
            CEventManager.Instance.FireEvent(EEventType.OnOpenTuMoMainUI);
        });
    }

    /// <summary>
    /// 销毁当前LOGIC
    /// </summary>
    public override void Dispose()
    {
        // HandleOnDisable is called with the own name so the check passes and the three listeners
        // are removed before the show/hide listeners.
        m_Instance = null;
        m_EventParent = null;
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnShowPanel, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnHidePanel, HandleOnDisable);
        m_EventParent = null;
        m_NewEvent = null;
        m_EventItemCtrl = null;
        m_TitleLabel = null;
        m_BtnName = null;
        m_Btn = null;
        m_Title2Label = null;
        m_Effect = null;
    }
}
