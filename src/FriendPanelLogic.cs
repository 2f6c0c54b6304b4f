/*
 * Drives the friend window: a friends list, a blacklist, a recent-contacts list, a system-message
 * view, and the message and gift sub-panels. Widgets are pulled by index from an AttributeList in
 * InitInspector. Awake then binds the three scrolling lists to render callbacks and subscribes to
 * CEventManager events, and Dispose removes every one of those subscriptions. Lists are redrawn by
 * asking a UIWrapContentHelper to refresh with a row count; the render callbacks then read rows
 * straight from GameManager.gameManager.FriendManager, which holds the shared data and selection
 * state. Tab buttons switch which scroll view is shown and send CG_UpdateFriendList requests to
 * the server.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;

// 好友系统
public class FriendPanelLogic : ComponentBase
{
    // 好友滑动区域
    private UIScrollView m_FriendScrollView;
    // 最近联系人滑动区域
    private UIScrollView m_RecentScrollView;
    // 黑名单滑动区域
    private UIScrollView m_BlackScrollView;
    // 系统信息滑动区域
    private UIScrollView m_SystemChatScrollView;
    // 切换组合框
    private GameObject m_SwitchItem;
    // 切换面板
    private GameObject m_SwitchPanel;
    // 好友面板
    private GameObject m_FriendPanel;
    // 添加好友面板
    private GameObject m_AddFriendPanel;
    // 赠会面板
    private GameObject m_SendMessagePanel;
    // 赠礼面板
    private GameObject m_SendGiftPanel;
    // 系统通知面板
    private GameObject m_SystemChatPanel;
    // 系统通知滑动框
    private GameObject m_SystenChatTable;
    // 系统按钮
    private GameObject m_SystemItemObj;
    // 系统投题
    private UILabel m_SystemTitle;
    // 信息列表
    private ChatListView m_ListView;
    // 好友好友包裹内容
    private UICustomWrapContent m_FriendWrapContent;
    // 好友黑名单包裹内容
    private UICustomWrapContent m_BlackNameWrapContent;
    // 最近联系人包裹内容
    private UICustomWrapContent m_RecentWrapContent;
    // 最近联系人选择控件
    private GameObject m_RecentSelect;
    // 好友选择控件
    private GameObject m_FriendSelect;
    // 好友编辑提示控件
    private GameObject m_SelectNotice;
    // 赠会面板逻辑
    public SendMessagePanelLogic m_SendMessageLogic;
    // 切换选项
    private string[] m_SelectItems;
    // 缓存Guid
    private long m_CacheGuid;
    // 7个字
    private const int SEVEN_COUNT = 7;

    /// <summary>
    /// Each helper is created in Awake over its UICustomWrapContent. It calls the matching
    /// OnRenderWrapContent* method once for each visible row index after Refresh(count).
    /// </summary>
    private UIWrapContentHelper m_FriendWrapContentHelper;
    private UIWrapContentHelper m_BlackNameWrapContentHelper;
    private UIWrapContentHelper m_RecentWrapContentHelper;



    // 缓存原始位置
    private Vector3 m_OrignPos;
    // 缓存便宜位置
    private Vector3 m_ClosPos;


    /// <summary>
    /// 好友聊天页面跳线程，不改变最近联系人
    /// </summary>    
    public bool IsFriendChannel
    {
        // FriendBtnOnClick sets this to true and RecentBtnOnClick sets it to false; Awake starts
        // it at false.
        get;
        set;
    }

    /// <summary>
    /// 初始化界面组件
    /// </summary>
    private void InitInspector()
    {
        // The order of these two entries defines the indices handled in SwitchItemBtnOnClick:
        // index 0 shows the friends list and index 1 shows the blacklist. FriendBtnOnClick writes
        // the same string key as entry 0 back onto the switch label.
        m_SelectItems = new string[] {StrDictionary.GetSimpleString(1662254), StrDictionary.GetSimpleString(1662255)};
        // 偏移位置值
        m_OrignPos = new Vector3(-303, -36, 0);
        // FriendBtnOnClick parks the friends scroll view's parent at this far-off position. It
        // stays out of view until RefreshFriend moves it back to m_OrignPos.
        m_ClosPos = new Vector3(5000, 5000, 0);
        // Every widget below is taken by fixed position from the root's AttributeList, so the
        // slots in the prefab must match these indices exactly. Reordering either list binds the
        // wrong objects or throws an index error.
        AttributeList list = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = list.m_lstGameObj;
        List<UIButton> lstUIButton = list.m_lstUIButton;
        // 获取对象列表
        m_FriendScrollView = lstGameObj[0].GetComponent<UIScrollView>();
        m_RecentScrollView = lstGameObj[1].GetComponent<UIScrollView>();
        m_BlackScrollView = lstGameObj[2].GetComponent<UIScrollView>();
        m_SystemChatScrollView = lstGameObj[3].GetComponent<UIScrollView>();
        m_SwitchItem = lstGameObj[4];
        m_SwitchPanel = lstGameObj[5];
        m_FriendPanel = lstGameObj[6];
        m_AddFriendPanel = lstGameObj[7];
        m_SendMessagePanel = lstGameObj[8];
        // The message panel's logic component is attached here and kept public so other code can
        // reach it through this panel.
        m_SendMessageLogic = CheckAndAddComp<SendMessagePanelLogic>(m_SendMessagePanel);
        m_SendGiftPanel = lstGameObj[9];
        m_SystemChatPanel = lstGameObj[10];
        m_SystenChatTable = lstGameObj[11];
        m_SystemItemObj = lstGameObj[12];
        m_SystemTitle = lstGameObj[13].GetComponent<UILabel>();
        // The system-message list view is set up once with these parameters. UpdateSystemChat
        // later only clears it and appends to it.
        m_ListView = CheckAndAddComp<ChatListView>(lstGameObj[14]);
        // Init runs only here, during Awake, so later calls reuse this configuration.
        m_ListView.Init(100, false, ChatListView.MoveDirection.DOWN, 100, 20, 0, ChatListView.InsertPosition.BACK, new Vector2(0, 6));
        m_FriendWrapContent = lstGameObj[15].GetComponent<UICustomWrapContent>();
        m_BlackNameWrapContent = lstGameObj[16].GetComponent<UICustomWrapContent>();
        m_RecentWrapContent = lstGameObj[17].GetComponent<UICustomWrapContent>();
        m_RecentSelect = lstGameObj[18];
        m_FriendSelect = lstGameObj[19];
        m_SelectNotice = lstGameObj[20];
        // 获取按钮列表
        EventDelegate.Add(lstUIButton[0].onClick, FriendBtnOnClick);
        EventDelegate.Add(lstUIButton[1].onClick, RecentBtnOnClick);
        EventDelegate.Add(lstUIButton[2].onClick, JumpToBtnOnClick);
        EventDelegate.Add(lstUIButton[4].onClick, SwitchBtnOnClick);
        UIEventListener.Get(lstUIButton[5].gameObject).onClick = SwitchItemBtnOnClick;
        UIEventListener.Get(lstUIButton[6].gameObject).onClick = SwitchItemBtnOnClick;
        EventDelegate.Add(lstUIButton[7].onClick, SwitchBtnOnClick);
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public override void Awake()
    {
        // 初始化内部控件
        InitInspector();
        // 默认非好友发送
        IsFriendChannel = false;

        // 初始化滑动列表
        m_FriendWrapContentHelper = UIWrapContentHelper.Create(m_FriendWrapContent);
        // Each render callback is assigned right after its helper is created, because the helper
        // reports row indices only through OnRenderEvent.
        m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentFriend;

        m_BlackNameWrapContentHelper = UIWrapContentHelper.Create(m_BlackNameWrapContent);
        m_BlackNameWrapContentHelper.OnRenderEvent = OnRenderWrapContentBlackName;

        m_RecentWrapContentHelper = UIWrapContentHelper.Create(m_RecentWrapContent);
        m_RecentWrapContentHelper.OnRenderEvent = OnRenderWrapContentRecent;

        //----------------添加监听-------------------------------//
        CEventManager.Instance.RegisterEvent(EEventType.FriendUpdateList, UpdateFriendList);
        CEventManager.Instance.RegisterEvent(EEventType.FriendUpdateLastMsgList, UpdateRecentList);
        CEventManager.Instance.RegisterEvent(EEventType.FriendUpdateBlackNameList, UpdateBlackList);
        CEventManager.Instance.RegisterEvent<long>(EEventType.FriendDoSendMessageTroubleOperation, DoSendMessageTroubleOperation);
        CEventManager.Instance.RegisterEvent(EEventType.FriendShowGiftPanel, JumoToSendGiftPanel);
        CEventManager.Instance.RegisterEvent(EEventType.FriendSetListNotSelect, SetNotSelect);
        CEventManager.Instance.RegisterEvent(EEventType.FriendShowSendMessagePanel, ShowSendMessagePanel);
        CEventManager.Instance.RegisterEvent<FriendItem>(EEventType.FriendSendBaseInfoToSendMessPanel, SetBaseInfoToSendMessagePanel);
        CEventManager.Instance.RegisterEvent<long>(EEventType.FriendSelectGuid, SetSelectGuid);
        CEventManager.Instance.RegisterEvent(EEventType.FriendSysMsgSetNotSelect, SetSysMsgNotSelect);
        CEventManager.Instance.RegisterEvent(EEventType.FriendSyncRecent, SyncRecent);

        CEventManager.Instance.RegisterEvent(EEventType.FriendCloseSendMessagePanel, CloseSendMessagePanel);
        CEventManager.Instance.RegisterEvent(EEventType.FriendShowNotice, ShowFriendNotice);
        CEventManager.Instance.RegisterEvent(EEventType.FriendCloseNotice, CloseFriendNotice);
        // Awake runs the activation logic once directly for the root object, then subscribes so
        // later ActiveObj and InActiveObj events for the same name repeat it. The name filter sits
        // in OnEnable and OnDisable themselves.
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ActiveObj, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.InActiveObj, OnDisable);
        // Start is private and is called only from here, so the system button click handler is
        // attached during Awake.
        Start();
    }

    /// <summary>
    /// 释放回收控件
    /// </summary>
    public override void Dispose()
    {
        //--------------------解除监听-------------------------//
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendUpdateList, UpdateFriendList);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendUpdateLastMsgList, UpdateRecentList);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendUpdateBlackNameList, UpdateBlackList);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.FriendDoSendMessageTroubleOperation, DoSendMessageTroubleOperation);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendShowGiftPanel, JumoToSendGiftPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendSetListNotSelect, SetNotSelect);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendShowSendMessagePanel, ShowSendMessagePanel);
        CEventManager.Instance.UnRegisterEvent<FriendItem>(EEventType.FriendSendBaseInfoToSendMessPanel, SetBaseInfoToSendMessagePanel);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.FriendSelectGuid, SetSelectGuid);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendSysMsgSetNotSelect, SetSysMsgNotSelect);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendSyncRecent, SyncRecent);

        CEventManager.Instance.UnRegisterEvent(EEventType.FriendCloseSendMessagePanel, CloseSendMessagePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendShowNotice, ShowFriendNotice);
        CEventManager.Instance.UnRegisterEvent(EEventType.FriendCloseNotice, CloseFriendNotice);
        // The disable logic runs before the subscriptions are removed so selection caches in
        // FriendManager are cleared even if no InActiveObj event arrives.
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ActiveObj, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.InActiveObj, OnDisable);
        // OnDestroy is called here directly, not by Unity, so disposal clears the shared selection
        // cache a second time along with OnDisable.
        OnDestroy();

        //------------------资源回收---------------------------//
        m_FriendScrollView = null;
        m_RecentScrollView = null;
        m_BlackScrollView = null;
        m_SystemChatScrollView = null;
        m_SwitchItem = null;
        m_SwitchPanel = null;
        m_FriendPanel = null;
        m_AddFriendPanel = null;
        m_SendMessagePanel = null;
        m_SendGiftPanel = null;
        m_SystemChatPanel = null;
        m_SystenChatTable = null;
        m_SystemItemObj = null;
        m_SystemTitle = null;
        m_ListView = null;
        m_FriendWrapContent = null;
        m_BlackNameWrapContent = null;
        m_RecentWrapContent = null;
        m_RecentSelect = null;
        m_FriendSelect = null;
        m_SelectNotice = null;
        m_SendMessageLogic = null;
        // Button listeners added with EventDelegate.Add in InitInspector are cleared here. The
        // null check skips empty slots in the list.
        AttributeList list = rootObj.GetComponent<AttributeList>();

        for (int i = 0; i < list.m_lstUIButton.Count; i++)
        {
            UIButton btn = list.m_lstUIButton[i];
            if (btn != null)
            {
                btn.onClick.Clear();
            }
        }
        
    }

    /// <summary>
    /// 初始加载好友界面
    /// </summary>
    private void Start()
    {
        //----------------- 事件添加 ---------------------//
        UIEventListener.Get(m_SystemItemObj).onClick = SystemItemBtnOnClick;
    }

    /// <summary>
    /// 激活界面,请求好友列表
    /// </summary>
    public void OnEnable(string str)
    {
        // Both ActiveObj and InActiveObj are broadcast for many objects, so only events naming
        // this panel's root pass.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Opening the panel redraws the friends list and the blacklist, asks the server for the
        // recent contacts, and refreshes the system-message badge. The recent list is redrawn one
        // frame later by ResetRecent.
        UpdateFriendList();
        UpdateBlackList();
        SyncRecent();
        // fix i80044 重新进游戏不显示系统消息红点
        SetRedPointSysMsg();
        StartCoroutineManager.inst.StartCoroutine(ResetRecent());
    }

    /// <summary>
    /// 非激活状态
    /// </summary>
    public void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // A value of 0 means no row is cached; SystemItemBtnOnClick skips clearing a previous
        // selection when it sees 0.
        m_CacheGuid = 0;
        GameManager.gameManager.FriendManager.SetAllSelectFalse();
        // Unread messages that are still queued are dropped, and both recent-selection caches go
        // back to -1, the same value OnDestroy writes.
        GameManager.gameManager.FriendManager.NoReadMsgList.Clear();
        GameManager.gameManager.FriendManager.CacheFriendMsgGuid = -1;
        FriendManager.CacheSelectRecent = -1;
    }

    private void OnDestroy()
    {
        GameManager.gameManager.FriendManager.SetAllSelectFalse();
        GameManager.gameManager.FriendManager.CacheFriendMsgGuid = -1;
        FriendManager.CacheSelectRecent = -1;
    }

    /// <summary>
    /// 刷新最近联系人列表
    /// </summary>
    public void RefreshRecent()
    {
        // The list's parent is put back at the normal position before the helper redraws, undoing
        // any off-screen parking.
        m_RecentScrollView.transform.parent.localPosition = m_OrignPos;
        m_RecentWrapContentHelper.ResetScroll();
        // A null or empty RecentList still calls Refresh(0) so stale rows are cleared.
        if (GameManager.gameManager.FriendManager.RecentList == null || GameManager.gameManager.FriendManager.RecentList.Count == 0)
        {
            m_RecentWrapContentHelper.Refresh(0);
            return;
        }
        m_RecentWrapContentHelper.Refresh(GameManager.gameManager.FriendManager.RecentList.Count);
    }

    /// <summary>
    /// 最近联系人渲染回调
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="idx"></param>
    private void OnRenderWrapContentRecent(GameObject gameObj, int idx)
    {
        // idx comes from the helper, which was refreshed with RecentList.Count, so idx stays in
        // range only while the list keeps that length until rendering.
        List<FriendUnit> recentsList = GameManager.gameManager.FriendManager.RecentList;

        // When the list is empty, the row is left as it is.
        if (recentsList.Count > 0)
        {
            FriendUnit friend = recentsList[idx];
            FriendItem friendItem = CheckAndAddComp<FriendItem>(gameObj);
            friendItem.SetFriendItem(friend);
        }
    }

    /// <summary>
    /// 向服务器发送消息，更新最近联系人(附带系统消息)
    /// 每次打开FriendPanel 界面 更新列表
    /// </summary>
    private void SyncRecent()
    {
        // Every current recent-contact guid is sent with type 0. FriendBtnOnClick sends the friend
        // group with type 1 through the same message. An empty list still sends a message with no
        // guids.
        List<FriendUnit> recents = GameManager.gameManager.FriendManager.RecentList;
        GC_DispatchEventList.CG_UpdateFriendList cgMsg = new GC_DispatchEventList.CG_UpdateFriendList();
        for (int i = 0; i < recents.Count; i++)
        {
            cgMsg.Guid.Add(recents[i].Guid);
        }
        cgMsg.type = 0;
        NetworkSystem.Instance.SendMessage(cgMsg);
    }

    /// <summary>
    /// 更新最近联系人消息列表
    /// </summary>
    private void UpdateRecentList()
    {
        // The sorted recent list is rebuilt and redrawn only while the panel is visible; OnEnable
        // covers the case where it was hidden.
        if (rootObj.activeSelf)
        {
            // The recent list is re-sorted around CacheFriendGuid, the guid stored by
            // SetSelectGuid.
            GameManager.gameManager.FriendManager.GetSortRecentList(GameManager.gameManager.FriendManager.CacheFriendGuid);
            StartCoroutineManager.inst.StartCoroutine(UpdateRecent());
        }
    }

    private IEnumerator UpdateRecent()
    {
        // The redraw waits until the end of the frame, so several update events in one frame each
        // start a coroutine and the list is drawn after the frame's changes.
        yield return new WaitForEndOfFrame();
        RefreshRecent();
    }

    private IEnumerator ResetRecent()
    {
        // ResetRecent waits only one frame; OnEnable uses it so the recent list is drawn after the
        // other refreshes started on activation.
        yield return null;
        RefreshRecent();
    }

    /// <summary>
    /// 更新黑名单列表
    /// </summary>
    private void UpdateBlackList()
    {
        // Unlike UpdateRecentList, this has no visibility check, so the blacklist is redrawn
        // whenever the event fires.
        StartCoroutineManager.inst.StartCoroutine(UpdateBlack());
    }

    private IEnumerator UpdateBlack()
    {
        yield return new WaitForEndOfFrame();
        // The scroll view is reset to its local origin and then its parent to m_OrignPos inside
        // RefreshBlackName.
        m_BlackScrollView.transform.localPosition = Vector3.zero;
        RefreshBlackName();
    }

    /// <summary>
    /// 刷新黑名单
    /// </summary>
    public void RefreshBlackName()
    {
        m_BlackScrollView.transform.parent.localPosition = m_OrignPos;
        m_BlackNameWrapContentHelper.ResetScroll();

        // The row count comes from guid group 5. The render callback reads the sorted
        // OnlyBlackName list from FriendManager, so that list must have at least as many entries
        // as this count, or indexing by idx fails.
        List<long> onlyBlackList = GameManager.gameManager.FriendManager.FriendGroup[5];

        if (onlyBlackList == null || onlyBlackList.Count == 0)
        {
            m_BlackNameWrapContentHelper.Refresh(0);
            return;
        }

        m_BlackNameWrapContentHelper.Refresh(onlyBlackList.Count);
    }

    /// <summary>
    /// 黑名单渲染回调
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="idx"></param>
    private void OnRenderWrapContentBlackName(GameObject gameObj, int idx)
    {
        // The sorted list is fetched again for every rendered row rather than once per refresh.
        List<FriendUnit> onlyBlackNameList = GameManager.gameManager.FriendManager.GetSortFriendList(EFriendGroup.OnlyBlackName);

        if (onlyBlackNameList.Count > 0)
        {
            // With exactly one blacklisted entry, the row is moved to the local origin so it sits
            // at the top.
            if (onlyBlackNameList.Count == 1) // 单一
            {
                // 单一显示
                gameObj.transform.localPosition = Vector3.zero;
            }
            var friend = onlyBlackNameList[idx];

            // Rows whose unit is not typed OnlyBlackName are left unchanged, keeping the previous
            // contents of a reused row.
            if (friend.Type == (int)FriendType.OnlyBlackName)
            {
                FriendItem friendItem = CheckAndAddComp<FriendItem>(gameObj);
                friendItem.SetFriendItem(friend);
            }
        }
    }

    #region 好友
    /// <summary>
    /// 更新好友列表
    /// </summary>
    private void UpdateFriendList()
    {
        StartCoroutineManager.inst.StartCoroutine(UpdateFriend());
    }

    private IEnumerator UpdateFriend()
    {
        // The redraw happens at the end of the frame; the FriendUpdateList event, OnEnable,
        // UpdateFriendAllList and SwitchItemBtnOnClick all come through here.
        yield return new WaitForEndOfFrame();
        RefreshFriend();
    }


    /// <summary>
    /// 刷新好友列表
    /// </summary>
    public void RefreshFriend()
    {
        // The scroll is reset first, and the parent is moved back to m_OrignPos only after the
        // refresh. This is what brings the list back from m_ClosPos after FriendBtnOnClick.
        m_FriendWrapContentHelper.ResetScroll();

        // Group 0 is the friend guid group; the same index is used for EFriendGroup.OnlyFriend in
        // GetSortFriendList and for the request in FriendBtnOnClick.
        List<long> groupList = GameManager.gameManager.FriendManager.FriendGroup[0];

        if (groupList == null || groupList.Count == 0)
        {
            m_FriendWrapContentHelper.Refresh(0);
        }
        else
        {
            m_FriendWrapContentHelper.Refresh(groupList.Count);
        }
        m_FriendScrollView.transform.parent.localPosition = m_OrignPos;
    }
    #endregion

    /// <summary>
    /// 更新所有的列表会话
    /// </summary>
    public void UpdateFriendAllList()
    {
        // The blacklist is not part of this combined update.
        UpdateFriendList();
        UpdateRecentList();
    }

    /// <summary>
    /// 设置系统通知未读消息数目红点
    /// </summary>
    public void SetRedPointSysMsg()
    {
        // The system-message unread count is read with -1, the same argument SystemItemBtnOnClick
        // passes to ResetNoReadCount.
        int noReadCount = GameManager.gameManager.FriendManager.GetNoReadCount(-1);
        // 设置系统通知病名点
        if (noReadCount > 0)
        {
            // The badge shows at most 99: for example, 150 unread shows "99" and 42 shows "42".
            if (noReadCount > 99)
                noReadCount = 99;
            
            // The badge object is activated only while the system button is not selected, but its
            // label text is updated either way.
            if (!m_SystemItemObj.transform.Find("IsSelect").gameObject.activeSelf)
            {
                m_SystemItemObj.transform.Find("NoReadMsg").gameObject.SetActive(true);
            }
            m_SystemItemObj.transform.Find("NoReadMsg").Find("Label").GetComponent<UILabel>().text = noReadCount.ToString();
        }
        else
        {
            m_SystemItemObj.transform.Find("NoReadMsg").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新系统会话
    /// </summary>
    public void UpdateSystemChat()
    {
        // All existing message rows are destroyed and the list view's item list is emptied, so the
        // view is rebuilt from FriendSysMsgList every time.
        NGUITools.DestroyChildren(m_SystenChatTable.transform);
        m_ListView.lstItems.Clear();
        List<ChatInfo> chatList = GameManager.gameManager.FriendManager.FriendSysMsgList;
        // With no messages the table stays empty and the scroll position is left unchanged.
        if (chatList.Count > 0)
        {
            m_ListView.AddList(chatList);
            m_SystemChatScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 好友渲染回调
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="idx"></param>
    private void OnRenderWrapContentFriend(GameObject gameObj, int idx)
    {
        // As with the blacklist, the friend rows are indexed into FriendManager's sorted
        // OnlyFriend list while the count came from guid group 0. Rows whose unit type is not
        // OnlyFriend are skipped.
        List<FriendUnit> friendList = GameManager.gameManager.FriendManager.GetSortFriendList(EFriendGroup.OnlyFriend);

        if (friendList.Count > 0)
        {
            var friend = friendList[idx];
            if (friend.Type == (int)FriendType.OnlyFriend)
            {
                FriendItem friendItem = CheckAndAddComp<FriendItem>(gameObj);
                friendItem.SetFriendItem(friend);
            }
        }
    }

    /// <summary>
    /// The result is the online list followed by the offline list built from the chosen guid group.
    /// Any other group value leaves friendGuidList null.
    /// </summary>
    private List<FriendUnit> GetSortFriendList(EFriendGroup vGroup)
    {
        List<FriendUnit> sortList = new List<FriendUnit>();
        List<FriendUnit> OnLineFriendDict = null;
        List<FriendUnit> OutLineFriendDict = null;
        List<long> friendGuidList = null;

        switch (vGroup)
        {
            case EFriendGroup.OnlyFriend:
                friendGuidList = GameManager.gameManager.FriendManager.FriendGroup[0];
                break;
            case EFriendGroup.OnlyBlackName:
                friendGuidList = GameManager.gameManager.FriendManager.FriendGroup[5];
                break;
        }
        
        GetOnLineOrOutLineList(true, friendGuidList, out OnLineFriendDict);
        GetOnLineOrOutLineList(false, friendGuidList, out OutLineFriendDict);

        if (OnLineFriendDict.Count > 0)
        {
            for (int i = 0; i < OnLineFriendDict.Count; i++)
            {
                sortList.Add(OnLineFriendDict[i]);
            }
        }
        if (OutLineFriendDict.Count > 0)
        {
            for (int i = 0; i < OutLineFriendDict.Count; i++)
            {
                sortList.Add(OutLineFriendDict[i]);
            }
        }
        return sortList;
    }

    /// <summary>
    /// 分别取出在线和离线的好友(4.19) 
    /// </summary>
    /// <param name="vIsOnLine"></param>
    /// <param name="vGuidList"></param>
    /// <param name="vList"></param>
    private void GetOnLineOrOutLineList(bool vIsOnLine, List<long> vGuidList, out List<FriendUnit> vList)
    {
        // FriendDict is walked with a non-generic dictionary enumerator. Each FriendUnit whose
        // guid appears in vGuidList is added when vIsOnLine is true.
        vList = new List<FriendUnit>();

        System.Collections.IDictionaryEnumerator ie = GameManager.gameManager.FriendManager.FriendDict.GetEnumerator();
        while (ie.MoveNext())
        {
            FriendUnit friends = ie.Value as FriendUnit;
            for (int i = 0; i < vGuidList.Count; i++)
            {
                if (vGuidList[i] == friends.Guid && vIsOnLine)
                {
                    vList.Add(friends);
                }
            }
        }

        // A bubble sort that orders by Level from highest to lowest. For example, levels [10, 30,
        // 20] become [30, 20, 10]. Because the comparison is <=, units with equal levels are
        // swapped on each pass.
        for (int k = vList.Count; k > 0; k--)
        {
            for (int j = 0; j < k - 1; j++)
            {
                if (vList[j].Level <= vList[j + 1].Level)
                {
                    FriendUnit currentInfo = vList[j];
                    vList[j] = vList[j + 1];
                    vList[j + 1] = currentInfo;
                }
            }
        }
    }

    /// <summary>
    /// 打开对话界面
    /// </summary>
    public void ShowSendMessagePanel()
    {
        // Opening the message panel also hides the selection notice, but only when the panel was
        // closed before.
        if (!m_SendMessagePanel.activeSelf)
        {
            m_SendMessagePanel.SetActive(true);
            m_SelectNotice.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭对话界面
    /// </summary>
    private void CloseSendMessagePanel()
    {
        if (m_SendMessagePanel.activeSelf)
        {
            m_SendMessagePanel.SetActive(false);
        }
    }
    /// <summary>
    /// The three strings are passed in this order with FriendRefreshSendMessagePanel by
    /// SetBaseInfoToSendMessagePanel.
    /// </summary>
    private string[] m_FriendTypes = new string[] { StrDictionary.GetSimpleString(1662256), StrDictionary.GetSimpleString(1662254), StrDictionary.GetSimpleString(1662254) };

    /// <summary>
    /// 将基本信息设置到对话界面
    /// </summary>
    /// <param name="vItem"></param>
    private void SetBaseInfoToSendMessagePanel(FriendItem vItem)
    {
        // The panel is not updated directly. The item and the three strings are broadcast, and
        // whatever handles FriendRefreshSendMessagePanel fills it in.
        CEventManager.Instance.FireEvent<FriendItem, string, string, string>(EEventType.FriendRefreshSendMessagePanel, vItem, m_FriendTypes[0], m_FriendTypes[1], m_FriendTypes[2]);
    }

    /// <summary>
    /// 发送短信界面进行乱七八糟的操作(恢复好友假删除,添加好友)
    /// </summary>
    /// <param name="lGuid"></param>
    public void DoSendMessageTroubleOperation(long lGuid)
    {
        // 不是最近联系人界面或者正在发送礼物过滤
        if (m_FriendWrapContent.transform.parent.gameObject.activeSelf == true)
            return;
        //关闭系统会话
        m_SystemChatPanel.SetActive(false);
        // The system button is deselected before the gift check, so the system view is closed even
        // when the method returns because the gift panel is open.
        m_SystemItemObj.transform.Find("IsSelect").gameObject.SetActive(false);
        if (m_SendGiftPanel.activeSelf)
            return;

        if (!m_FriendPanel.activeSelf)
        {
            m_FriendPanel.SetActive(true);
        }
        // The guid is moved to the front of the recent list and marked selected. CacheSelectRecent
        // is also set so a failed send can report in this contact's message box.
        GameManager.gameManager.FriendManager.MoveFirstRecent(lGuid);
        GameManager.gameManager.FriendManager.SetSelectTure(lGuid);
        // fix i79244 在最近联系人发送消息，如果失败则在发送框中显示失败原因
        FriendManager.CacheSelectRecent = lGuid;
        m_SelectNotice.SetActive(false);//右下角红色的感叹号
        // The rest runs after 0.1 seconds, through the coroutine helper, so the recent list is
        // redrawn with the moved entry before its row is searched for.
        AddAndProcessCoroutine(UpdateRecentByOpt(lGuid));
    }

    /// <summary>
    /// 对最近联系人的一系列操作做出更改
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    private IEnumerator UpdateRecentByOpt(long lGuid)
    {
        // After the delay the recent list is redrawn. The first rendered row whose FriendItem has
        // this guid opens the message panel, sends its info, and schedules a message-list update.
        // If no row matches, for example because the row is off-screen, nothing opens.
        yield return new WaitForSeconds(0.1f);
        RefreshRecent();
        // 设置展现信息
        // 并且设置展现
        for (int i = 0; i < m_RecentWrapContent.transform.childCount; i++)
        {
            GameObject child = m_RecentWrapContent.transform.GetChild(i).gameObject;
            FriendItem friend = CheckAndAddComp<FriendItem>(child);
            if (friend != null && friend.Guid == lGuid)
            {
                this.ShowSendMessagePanel();
                this.SetBaseInfoToSendMessagePanel(friend);
                AddAndProcessCoroutine(StartUpdateMessage());
                break;
            }
        }
    }

    /// <summary>
    /// 开始进行更新
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartUpdateMessage()
    {
        // A second 0.1 second delay lets the message panel receive its base info before
        // FriendUpdateMessageList is fired.
        yield return new WaitForSeconds(0.1f);
        UpdateMessage();

    }

    /// <summary>
    /// 更新消息
    /// </summary>
    private void UpdateMessage()
    {
        CEventManager.Instance.FireEvent(EEventType.FriendUpdateMessageList);
    }

    /// <summary>
    /// 跳转到赠礼界面
    /// </summary>
    public void JumoToSendGiftPanel()
    {
        // The switch happens only from the visible friend panel into a closed gift panel, so
        // repeated events while the gift panel is open do nothing.
        if (m_FriendPanel.activeSelf && m_SendGiftPanel.activeSelf == false)
        {
            m_FriendPanel.SetActive(false);
            m_SendMessagePanel.SetActive(false);
            m_SendGiftPanel.SetActive(true);

            CEventManager.Instance.FireEvent(EEventType.FriendShowGiftMessage);
        }
    }

    /// <summary>
    /// The one guid is stored in three places: m_CacheGuid here, read by SystemItemBtnOnClick, and
    /// CacheFriendGuid and CacheFriendMsgGuid in FriendManager, read when the recent list is
    /// sorted.
    /// </summary>
    public void SetSelectGuid(long lGuid)
    {
        m_CacheGuid = lGuid;
        GameManager.gameManager.FriendManager.CacheFriendGuid = lGuid;
        GameManager.gameManager.FriendManager.CacheFriendMsgGuid = lGuid;
    }

    /// <summary>
    /// Only the visible row widgets of all three lists are reset here. The IsSelect flags on the
    /// FriendUnit data are cleared separately by SetAllSelectFalse and
    /// FriendManager.SetAllSelectFalse.
    /// </summary>
    public void SetNotSelect()
    {
        // 把好友里面全部选中false,不做是否选中验证
        for (int i = 0; i < m_FriendWrapContent.transform.childCount; i++)
        {
            GameObject child = m_FriendWrapContent.transform.GetChild(i).gameObject;
            FriendItem friend = CheckAndAddComp<FriendItem>(child);
            if (friend != null)
            {
                friend.IsSelect = false;
                friend.UpdateIsSelectStatus();
            }
        }
        // 把最近联系人里面全部选中false,不做是否选中验证
        for (int i = 0; i < m_RecentWrapContent.transform.childCount; i++)
        {
            GameObject child = m_RecentWrapContent.transform.GetChild(i).gameObject;
            FriendItem friend = CheckAndAddComp<FriendItem>(child);
            if (friend != null)
            {
                friend.IsSelect = false;
                friend.UpdateIsSelectStatus();
            }
        }
        // 把黑名单里面全部选中false,不做是否选中验证
        for (int i = 0; i < m_BlackNameWrapContent.transform.childCount; i++)
        {
            GameObject child = m_BlackNameWrapContent.transform.GetChild(i).gameObject;
            FriendItem friend = CheckAndAddComp<FriendItem>(child);
            if (friend != null)
            {
                friend.IsSelect = false;
                friend.UpdateIsSelectStatus();
            }
        }
        
    }

    /// <summary>
    /// The badge logic repeats SetRedPointSysMsg. After it, the system button is deselected, its
    /// title color reset, and the system chat panel closed.
    /// </summary>
    public void SetSysMsgNotSelect()
    {
        // 设置系统通知病名点
        int noReadCount = GameManager.gameManager.FriendManager.GetNoReadCount(-1);
        if (noReadCount > 0)
        {
            if (noReadCount > 99)
                noReadCount = 99;
            
            if (!m_SystemItemObj.transform.Find("IsSelect").gameObject.activeSelf)
            {
                m_SystemItemObj.transform.Find("NoReadMsg").gameObject.SetActive(true);
            }
            m_SystemItemObj.transform.Find("NoReadMsg").Find("Label").GetComponent<UILabel>().text = noReadCount.ToString();
        }
        else
        {
            m_SystemItemObj.transform.Find("NoReadMsg").gameObject.SetActive(false);
        }
        // 系统按钮
        if (m_SystemItemObj.transform.Find("IsSelect").gameObject.activeSelf)
        {
            m_SystemItemObj.transform.Find("IsSelect").gameObject.SetActive(false);
            // 改变颜色
            m_SystemTitle.color = ixlavo.hotfix.Utils.GetColorByString("43596b");//(67,89,107)
        }
        // 关掉系统对话
        m_SystemChatPanel.SetActive(false);
    }

    /// <summary>
    /// 系统按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    public void SystemItemBtnOnClick(GameObject go)
    {
        // Opening system messages first zeroes their unread count and fires FriendCloseNotice,
        // which this panel handles through CloseFriendNotice.
        GameManager.gameManager.FriendManager.ResetNoReadCount(-1);
        CEventManager.Instance.FireEvent(EEventType.FriendCloseNotice);
        if (m_SendMessagePanel.activeSelf)
        {
            m_SendMessagePanel.SetActive(false);
        }
        GameManager.gameManager.FriendManager.SetAllSelectFalse();

        // When a friend row was cached through SetSelectGuid, that unit is deselected in
        // FriendManager and every visible row widget is reset.
        if (m_CacheGuid != 0)
        {
            GameManager.gameManager.FriendManager.SetSelectFalse(m_CacheGuid);
            this.SetNotSelect();
        }

        GameObject goIsSelect = go.transform.Find("IsSelect").gameObject;
        // The selection block runs only when the button is not already selected, so a second click
        // leaves the open system view as it is. FriendUpdateSysMsgList is fired on every click.
        if (goIsSelect != null && !goIsSelect.activeSelf)
        {
            goIsSelect.SetActive(true);
            m_SystemTitle.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
            m_SystemChatPanel.SetActive(true);

            m_SelectNotice.SetActive(false);
            CloseRecentSelectItem();
            m_SystemItemObj.transform.Find("NoReadMsg").gameObject.SetActive(false);
            // The system chat is rebuilt 0.1 seconds later through StartUpdateSystemChat.
            StartCoroutineManager.inst.StartCoroutine(StartUpdateSystemChat());
        }

        CEventManager.Instance.FireEvent(EEventType.FriendUpdateSysMsgList);
    }

    /// <summary>
    /// 开始更新系统信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartUpdateSystemChat()
    {
        yield return new WaitForSeconds(0.1f);
        UpdateSystemChat();
    }

    /// <summary>
    /// 关闭最近联系人选中状态
    /// </summary>
    private void CloseRecentSelectItem()
    {
        // Only active rows are checked, and the loop stops at the first selected one, so at most
        // one recent row is cleared.
        for (int i = 0; i < m_RecentWrapContent.transform.childCount; i++)
        {
            GameObject child = m_RecentWrapContent.transform.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                FriendItem friend = CheckAndAddComp<FriendItem>(child);
                if (friend.IsSelect)
                {
                    friend.IsSelect = false;
                    friend.UpdateIsSelectStatus();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 返回下拉菜单的索引
    /// </summary>
    /// <param name="content">下拉菜单当前显示的内容信息</param>
    private int GetPopListIndex(string[] names, string content)
    {
        // The match is an exact, case-sensitive string comparison. Text that matches no entry
        // returns -1, which SwitchItemBtnOnClick reports as an error.
        for (int i = 0; i < names.Length; i++)
        {
            if (content.Equals(names[i]))
            {
                return i;
            }
        }
        return -1;
    }


    #region 按钮回调

    /// <summary>
    /// 添加好友按钮回调
    /// </summary>
    public void JumpToBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.FriendMusic);
        // The add-friend panel is shown with the pop-up animation, and any open message panel is
        // closed.
        UIAnimationUtil.AddPopUIAnimation(1, m_AddFriendPanel); 
        CloseSendMessagePanel();
    }

    /// <summary>
    /// 好友按钮回调
    /// </summary>
    public void FriendBtnOnClick()
    {
        // The notice is shown, and selection flags are cleared both locally and in FriendManager
        // before the tab changes.
        ShowFriendNotice();
        // 把最近联系人所有的ID都变成false
        SetAllSelectFalse();
		// The tab indicator swaps only when the recent tab's indicator was the active one.
		if(!m_FriendSelect.activeSelf && m_RecentSelect.activeSelf)
		{
			m_FriendSelect.SetActive(true);
			m_RecentSelect.SetActive(false);
		}
        GameManager.gameManager.FriendManager.SetAllSelectFalse();
        // 发送到的用户群是好友线程
        IsFriendChannel = true;
        // 展示好友panel
        m_FriendScrollView.gameObject.SetActive(true);
        // The list's parent is moved to m_ClosPos here and stays there until RefreshFriend runs,
        // for example when FriendUpdateList arrives.
        m_FriendScrollView.transform.parent.localPosition = m_ClosPos;
        m_BlackScrollView.gameObject.SetActive(false);
        m_RecentScrollView.gameObject.SetActive(false);

        m_SwitchItem.gameObject.SetActive(true);

        // 隐藏系统通知面板
        if (m_SystemChatPanel.activeSelf)
        {
            m_SystemChatPanel.SetActive(false);
        }
        if (m_SystemItemObj.activeSelf)
        {
            m_SystemItemObj.SetActive(false);
        }
        // The friend wrap content is re-enabled only if the blacklist content is the one showing.
        if (!m_FriendWrapContent.gameObject.activeSelf && m_BlackNameWrapContent.gameObject.activeSelf)
        {
            m_FriendWrapContent.gameObject.SetActive(true);
        }

        m_SwitchItem.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662254);
        // The switch drop-down is closed while the gift panel is open.
        if (m_SendGiftPanel.activeSelf)
        {
            this.m_SwitchPanel.SetActive(false);
        }
        CloseSendMessagePanel();
        // 好友请求一定要求属性
        GameManager.gameManager.FriendManager.SetAllFriendOffLine();

        List<long> friendGuidList = GameManager.gameManager.FriendManager.FriendGroup[0];
        GC_DispatchEventList.CG_UpdateFriendList cgMsg = new GC_DispatchEventList.CG_UpdateFriendList();
        for (int i = 0; i < friendGuidList.Count; i++)
        {
            cgMsg.Guid.Add(friendGuidList[i]);
        }
        cgMsg.type = 1;
        NetworkSystem.Instance.SendMessage(cgMsg);
    }

    /// <summary>
    /// 最近按钮回调
    /// </summary>
    public void RecentBtnOnClick()
    {
        // Unlike the friend tab, the indicator swap here is unconditional, and the system button
        // is both shown and deselected, with its title color reset.
        ShowFriendNotice();
        // 把最近联系人所有的ID都变成false
        SetAllSelectFalse();
		
		m_FriendSelect.SetActive(false);
		m_RecentSelect.SetActive(true);
        // 系统按钮的状态交给自己处理
        m_SystemItemObj.transform.Find("IsSelect").gameObject.SetActive(false);
        m_SystemTitle.color = ixlavo.hotfix.Utils.GetColorByString("43596b");//(67,89,107)
        GameManager.gameManager.FriendManager.SetAllSelectFalse();
        // 发送的是最近信息线程
        IsFriendChannel = false;
        // 展示最近信息线程
        m_FriendScrollView.gameObject.SetActive(false);
        m_BlackScrollView.gameObject.SetActive(false);
        m_RecentScrollView.gameObject.SetActive(true);

        m_SwitchItem.gameObject.SetActive(false);

        // 隐藏系统通知面板
        if (m_SystemChatPanel.activeSelf)
        {
            m_SystemChatPanel.SetActive(false);
        }
        if (!m_SystemItemObj.activeSelf)
        {
            m_SystemItemObj.SetActive(true);
        }
        CloseSendMessagePanel();
        // The recent list is requested from the server again each time this tab is chosen.
        SyncRecent();
    }

    /// <summary>
    /// 将最近联系人全部字符重置
    /// </summary>    
    public void SetAllSelectFalse()
    {
        // These flags are on the FriendUnit data in FriendDict and RecentList, not on the row
        // widgets, so rows show the change only when they are rendered again or SetNotSelect runs.
        System.Collections.IDictionaryEnumerator ie = GameManager.gameManager.FriendManager.FriendDict.GetEnumerator();
        while (ie.MoveNext())
        {
            FriendUnit friend = ie.Value as FriendUnit;
            friend.IsSelect = false;
        }
        List<FriendUnit> recentList = GameManager.gameManager.FriendManager.RecentList;
        for (int i = 0; i < recentList.Count; i++)
        {
            recentList[i].IsSelect = false;
        }
    }


    /// <summary>
    /// 切换目录按钮回调
    /// </summary>
    public void SwitchBtnOnClick()
    {
        // The drop-down toggles open and closed; the sound plays in both cases.
        if (this.m_SwitchPanel.activeSelf)
        {
            this.m_SwitchPanel.SetActive(false);
        }
        else
        {
            m_SwitchPanel.SetActive(true);
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.FriendMusic);
    }

    /// <summary>
    /// 切换子目录回调
    /// </summary>
    /// <param name="vObj1"></param>
    public void SwitchItemBtnOnClick(GameObject vObj1)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.FriendMusic);
        // The clicked option's first child label is copied onto the switch button before the index
        // lookup, so the button shows the chosen text even when the index is not recognized.
        UILabel containLabel = vObj1.transform.GetChild(0).GetComponent<UILabel>();
        m_SwitchItem.transform.GetChild(0).GetComponent<UILabel>().text = containLabel.text;
        switch (GetPopListIndex(m_SelectItems, containLabel.text))
        {
            case 0:
                // The friends view is swapped in only when the blacklist view is the one showing,
                // then the friend rows are redrawn at the end of the frame.
                if (!m_FriendScrollView.gameObject.activeSelf && m_BlackScrollView.gameObject.activeSelf)
                {
                    m_FriendScrollView.gameObject.SetActive(true);
                    m_BlackScrollView.gameObject.SetActive(false);
                }
                this.ShowFriendNotice();
                SetAllSelectFalse();
                UpdateFriendList();
                break;
            case 1:
                // The blacklist view is swapped in only when the friends view is showing. The
                // notice is hidden here, while option 0 shows it.
                if (m_FriendScrollView.gameObject.activeSelf && !m_BlackScrollView.gameObject.activeSelf)
                {
                    m_FriendScrollView.gameObject.SetActive(false);
                    m_BlackScrollView.gameObject.SetActive(true);
                }
                this.CloseFriendNotice();
                UpdateBlackList();
                break;
            default:
                Debug.LogError("FriendPanelLogic.SelectItemOnChange : n_Index is Error");
                break;
        }
        // For every option, including an unrecognized one, the drop-down and the message panel are
        // closed.
        this.m_SwitchPanel.SetActive(false);
        this.CloseSendMessagePanel();
    }

    /// <summary>
    /// 打开好友通知
    /// </summary>
    public void ShowFriendNotice()
    {
        // Both notice methods act only when the state differs. They are also reached through the
        // FriendShowNotice and FriendCloseNotice events.
        if (!this.m_SelectNotice.activeSelf)
        {
            this.m_SelectNotice.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭好友通知
    /// </summary>
    public void CloseFriendNotice()
    {
        if (m_SelectNotice.activeSelf)
        {
            this.m_SelectNotice.SetActive(false);
        }
    }
    #endregion
}
