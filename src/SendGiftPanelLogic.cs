/*
 * Runs a panel for giving items to a friend. Two grids list giftable items from the backpack: a
 * common grid and a special grid. A wrap content lists the recipients. Clicking an item icon adds
 * to a count kept per item id in one of two dictionaries, and the send button passes that
 * dictionary to FriendManager. On the common side each target has a cap of five items, shown by a
 * progress bar and an "n/5" label. Events registered in OnEnable let other panels set the target
 * guid, start a gift to a friend, rebuild the grids, clear the selections or refresh the count,
 * and OnDisable and Dispose remove those subscriptions. Every count lookup and send reads
 * m_CacheTargetGuid, so SetCacheGuid or DoSendGiftTroubleOperation must set it before the user
 * builds a selection.
 */
using System.Collections.Generic;
using System.Collections;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using UnityEngine;
    public class SendGiftPanelLogic : ComponentBase
    {
        /// <summary>
        /// Connects the widgets, resets the bar and both caches, and hooks up recipient rendering
        /// before calling OnEnable directly. The first grid rebuild and the event subscriptions
        /// therefore happen during Awake.
        /// </summary>
        public override void Awake()
        {
            InitAttrbutes();
            // This must come after InitAttrbutes, because m_Bar only exists once the attribute
            // list has been read.
            m_Bar.value = 0f;
            m_CacheCommonGiftDict.Clear();
            m_CacheSpecicalGiftDict.Clear();
            // The helper reuses the wrap content's child rows and calls OnRenderWrapContentPeople
            // with a row and its index whenever one needs content.
            m_PeopleWrapContentHelper = UIWrapContentHelper.Create(m_PeopleWrapContent);
            m_PeopleWrapContentHelper.OnRenderEvent = OnRenderWrapContentPeople;
            //註冊事件
            OnEnable();
        }
        #region 连接attribute并初始化
        /// <summary>
        /// Reads every widget from the AttributeList on rootObj by fixed position. Slots 0 to 18 of
        /// m_lstGameObj map to the fields below, and buttons 0 to 2 map to the two tab handlers and
        /// the send handler. Reordering either list in the prefab changes the mapping or throws an
        /// out-of-range error.
        /// </summary>
        private void InitAttrbutes()
        {
            AttributeList attriList = rootObj.GetComponent<AttributeList>();
            List<GameObject> lstObjs = attriList.m_lstGameObj;
            //-------------------------GameObj-----------------------------
            m_CommonGiftGrid = lstObjs[0].GetComponent<UIGrid>();
            m_SpecicalGiftGrid = lstObjs[1].GetComponent<UIGrid>();
            m_PeopleWrapContent = lstObjs[2].GetComponent<UICustomWrapContent>();
            m_CommonGiftScrollView = lstObjs[3].GetComponent<UIScrollView>();
            m_SpecialGiftSrcollView = lstObjs[4].GetComponent<UIScrollView>();
            m_SelectPeopleScrollView = lstObjs[5].GetComponent<UIScrollView>();
            m_Bar = lstObjs[6].GetComponent<UIProgressBar>();
            m_BarLabel = lstObjs[7].GetComponent<UILabel>();
            m_InputLabel = lstObjs[8].GetComponent<UILabel>();
            m_GiftObj = lstObjs[9];
            m_FriendPanel = lstObjs[10];
            m_AddFriendPanel = lstObjs[11];
            m_SendMessagePanel = lstObjs[12];
            m_SendGiftPanel = lstObjs[13];
            m_CloseBtn = lstObjs[14];
            m_CommonGiftBtn = lstObjs[15];
            m_SpecialGiftBtn = lstObjs[16];
            m_CommonGiftPanel = lstObjs[17];
            m_SpecialGiftPanel = lstObjs[18];
            //----------------------------Button----------------------------
            List<UIButton> listBtn = attriList.m_lstUIButton;
            listBtn[0].onClick.Add(new EventDelegate(CommomGiftBtnOnClick));
            listBtn[1].onClick.Add(new EventDelegate(SpecialGiftBtnOnClick));
            listBtn[2].onClick.Add(new EventDelegate(SendGiftBtnOnClick));

            // Makes sure each pooled recipient row carries a FriendItem before the wrap helper
            // renders into it. The call is there for the component it adds, and the local is not
            // used afterwards.
            for (int i = 0; i < m_PeopleWrapContent.transform.childCount; i++)
            {
                GameObject childObj = m_PeopleWrapContent.transform.GetChild(i).gameObject;
                FriendItem friendItem = CheckAndAddComp<FriendItem>(childObj) as FriendItem;
            }
        }
        #endregion
        #region 注册、反注册事件
        /// <summary>
        /// Rebuilds both item grids first and then subscribes. The events typed with long carry a
        /// friend guid.
        /// </summary>
        private void OnEnable()
        {
            UpdateAllGift();
            CEventManager.Instance.RegisterEvent<long>(EEventType.Panel_Send_Gift_Send_OnClick, DoSendGiftTroubleOperation);
            CEventManager.Instance.RegisterEvent(EEventType.Panel_Send_Gift_GiftInfo_Update, UpdateAllGift);
            CEventManager.Instance.RegisterEvent(EEventType.Panel_Send_Gift_Gift_List_Clear, ClearCacheGift);
            CEventManager.Instance.RegisterEvent(EEventType.Panel_Send_Gift_Update_Item_Count, UpdateSendItemCount);
            CEventManager.Instance.RegisterEvent(EEventType.Panel_Send_Gift_Jump_To_FriendPanel, JumoToFriendPanel);
            CEventManager.Instance.RegisterEvent<long>(EEventType.Panel_Send_Gift_Set_CacheGuid, SetCacheGuid);
            CEventManager.Instance.RegisterEvent(EEventType.Panel_Send_Gift_Set_UnSelect, SetNotSelect);
        }

        /// <summary>
        /// Clear resets the caches and sets the bar to 0/5 before the handlers are removed. Each
        /// UnRegisterEvent uses the same event type and handler as its RegisterEvent, so the
        /// matching subscription is the one removed.
        /// </summary>
        private void OnDisable()
        {
            Clear();
            CEventManager.Instance.UnRegisterEvent<long>(EEventType.Panel_Send_Gift_Send_OnClick, DoSendGiftTroubleOperation);
            CEventManager.Instance.UnRegisterEvent(EEventType.Panel_Send_Gift_GiftInfo_Update, UpdateAllGift);
            CEventManager.Instance.UnRegisterEvent(EEventType.Panel_Send_Gift_Gift_List_Clear, ClearCacheGift);
            CEventManager.Instance.UnRegisterEvent(EEventType.Panel_Send_Gift_Update_Item_Count, UpdateSendItemCount);
            CEventManager.Instance.UnRegisterEvent(EEventType.Panel_Send_Gift_Jump_To_FriendPanel, JumoToFriendPanel);
            CEventManager.Instance.UnRegisterEvent<long>(EEventType.Panel_Send_Gift_Set_CacheGuid, SetCacheGuid);
            CEventManager.Instance.UnRegisterEvent(EEventType.Panel_Send_Gift_Set_UnSelect, SetNotSelect);
        }
        #endregion
        #region 进行对象池释放
        /// <summary>
        /// Unsubscribes through OnDisable, strips the click handlers from every button in the
        /// attribute list, then drops the widget references. Methods that touch these widgets will
        /// meet null references until Awake runs again.
        /// </summary>
        public override void Dispose()
        {
            OnDisable();
            //取消所有button的ButtonClick事件
            List<UIButton> lstBtn = rootObj.GetComponent<AttributeList>().m_lstUIButton;
            for (int i = 0; i < lstBtn.Count; i++)
            {
                ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(lstBtn[i]);
            }

            m_GiftObj = null;
            m_FriendItemObj = null;
            m_FriendPanel = null;
            m_AddFriendPanel = null;
            m_SendMessagePanel = null;
            m_SendGiftPanel = null;
            m_CloseBtn = null;
            m_CommonGiftBtn = null;
            m_SpecialGiftBtn = null;
            m_CommonGiftPanel = null;
            m_SpecialGiftPanel = null;
            m_CountEffectObj = null;

            m_CommonGiftGrid = null;
            m_SpecicalGiftGrid = null;
            m_PeopleWrapContent = null;
            m_CommonGiftScrollView = null;
            m_SpecialGiftSrcollView = null;
            m_SelectPeopleScrollView = null;
            m_Bar = null;
            m_BarLabel = null;
            m_InputLabel = null;

        }
        #endregion
        #region 接收好友赠与或者赠送礼物的逻辑响应消息
        //缓存人物
        public void SetCacheGuid(long lGuid)
        {
            // Only stores the target. The bar keeps showing the previous target's count until
            // UpdateSendItemCount runs.
            m_CacheTargetGuid = lGuid;
        }
        //侍从集合
        public UIGrid m_CommonGiftGrid;
        //称赏的侍从集合
        public UIGrid m_SpecicalGiftGrid;
        //右边的赠送对象框
        public UICustomWrapContent m_PeopleWrapContent;
        //背包侍从滚动条
        public UIScrollView m_CommonGiftScrollView;
        //称赏侍从滚动条
        public UIScrollView m_SpecialGiftSrcollView;
        //选择好友滚动条
        public UIScrollView m_SelectPeopleScrollView;
        //绿色进度条
        public UIProgressBar m_Bar;
        //进度条数值
        public UILabel m_BarLabel;
        //输入赠与内容
        public UILabel m_InputLabel;
        //侍从Item预制件
        public GameObject m_GiftObj;
        //好友Item预制件
        public GameObject m_FriendItemObj;
        //好友面板
        public GameObject m_FriendPanel;
        //添加好友面板
        public GameObject m_AddFriendPanel;
        //赠与消息面板
        public GameObject m_SendMessagePanel;
        //赠送面板
        public GameObject m_SendGiftPanel;
        //关闭按钮
        public GameObject m_CloseBtn;
        //侍从分类按钮
        public GameObject m_CommonGiftBtn;
        //称赏侍从分类按钮
        public GameObject m_SpecialGiftBtn;
        //常规侍从的面板
        public GameObject m_CommonGiftPanel;
        //称赏侍从面板
        public GameObject m_SpecialGiftPanel;
        //绿色进度条缓冲效果
        public GameObject m_CountEffectObj;

        private UIWrapContentHelper m_PeopleWrapContentHelper;
        /// <summary>
        /// Guid of the friend receiving gifts. It stays 0 until set, and every sent-count lookup
        /// and every send call uses it.
        /// </summary>
        private long m_CacheTargetGuid = 0;

        //每次赠送,缓存的赠与对象
        private Dictionary<int, int> m_CacheCommonGiftDict = new Dictionary<int,int>();
        //每次赠送,缓存的可赠与对象
        private Dictionary<int, int> m_CacheSpecicalGiftDict = new Dictionary<int,int>();


        /// <summary>
        /// Scrolls the recipient list back to the start and sizes it to FriendManager.GiftList.
        /// With a null RecentList or an empty GiftList it renders zero rows.
        /// </summary>
        public void RefreshPeople()
        {
            m_PeopleWrapContentHelper.ResetScroll();
            if (GameManager.gameManager.FriendManager.RecentList == null || GameManager.gameManager.FriendManager.GiftList.Count == 0)
            {
                m_PeopleWrapContentHelper.Refresh(0);
                return;
            }

            m_PeopleWrapContentHelper.Refresh(GameManager.gameManager.FriendManager.GiftList.Count);
        }

        /// <summary>
        /// Renders rows newest first. With three entries, idx 0 shows GiftList[2] and idx 2 shows
        /// GiftList[0]. An entry whose Type is 1 leaves whatever the reused row already showed.
        /// </summary>
        private void OnRenderWrapContentPeople(GameObject gameObj, int idx)
        {
            List<FriendUnit> lstFriend = GameManager.gameManager.FriendManager.GiftList;
            if (lstFriend.Count > 0)
            {
                FriendUnit person = lstFriend[lstFriend.Count - 1 - idx];
                if (person.Type != 1)
                {
                    FriendItem friend = CheckAndAddComp<FriendItem>(gameObj) as FriendItem;
                    friend.SetFriendItem(person);
                }
            }
        }

        /// <summary>
        /// Clears the highlight on every pooled row object. The IsSelect flags on the FriendUnit
        /// data are not changed here.
        /// </summary>
        public void SetNotSelect()
        {
            for (int i = 0; i < m_PeopleWrapContent.transform.childCount; i++)
            {
                FriendItem frdItem = CheckAndAddComp<FriendItem>(m_PeopleWrapContent.transform.GetChild(i).gameObject);
                frdItem.IsSelect = false;
                frdItem.UpdateIsSelectStatus();
            }
        }

        /// <summary>
        /// Runs when a friend is picked for gifting. It deselects the friend in the friend panel,
        /// hides the message and friend panels, and makes lGuid the target. It then adds lGuid to
        /// GiftList marked as selected and sets the bar to what that friend has already been sent.
        /// </summary>
        public void DoSendGiftTroubleOperation(long lGuid)
        {
            CEventManager.Instance.FireEvent(EEventType.Panel_Friend_Set_UnSelectFriend);
            if (m_SendMessagePanel.activeSelf)
            {
                m_SendMessagePanel.SetActive(false);
            }

            if (m_FriendPanel.activeSelf)
            {
                m_FriendPanel.SetActive(false);
            }

            m_CacheTargetGuid = lGuid;
            GameManager.gameManager.FriendManager.AddGiftList(lGuid);
            GameManager.gameManager.FriendManager.SetGiftListSelectTrue(lGuid);
            // The row highlight is applied later by a coroutine, because that coroutine first
            // rebuilds the rows from the updated GiftList.
            AddAndProcessCoroutine(UpdateGiftPeople(lGuid));
            UpdateSendItemCount();
        }
        #endregion

        /// <summary>
        /// Waits 0.2 seconds, rebuilds the recipient rows, then highlights the first row whose Guid
        /// matches. If no pooled row holds that guid, nothing is highlighted.
        /// </summary>
        private IEnumerator UpdateGiftPeople(long lGuid)
        {
            yield return new WaitForSeconds(0.2f);
            RefreshPeople();
            for (int i = 0; i < m_PeopleWrapContent.transform.childCount; i++)
            {
                GameObject childObj = m_PeopleWrapContent.transform.GetChild(i).gameObject;
                FriendItem item = CheckAndAddComp<FriendItem>(childObj) as FriendItem;
                if (item.Guid == lGuid)
                {
                    item.IsSelect = true;
                    item.UpdateIsSelectStatus();
                    break;
                }
            }
        }

        #region 双面板逻辑切换,以及更新,清空界面
        /// <summary>
        /// 切换界面
        /// </summary>
        public void JumoToFriendPanel()
        {
            // Switches only when the gift panel is showing and the friend panel is not; in any
            // other state it does nothing.
            if (!m_FriendPanel.activeSelf && m_SendGiftPanel.activeSelf)
            {
                m_FriendPanel.SetActive(true);
                m_SendGiftPanel.SetActive(false);
            }
        }
        /// <summary>
        /// 更新界面所有内容
        /// </summary>
        public void UpdateAllGift()
        {
            // Both grids are destroyed and rebuilt, so the per-icon counts on the old icons are
            // lost. The cache dictionaries are left as they were.
            UpdateCommonGift();
            UpdateSpeciaGift();
        }
        /// <summary>
        /// 清空缓存,和设置赠送数为0
        /// </summary>
        public void Clear()
        {
            // Unlike ClearCacheGift, this also empties the bar and writes the label as 0/5.
            m_CacheCommonGiftDict.Clear();
            m_CacheSpecicalGiftDict.Clear();
            m_Bar.value = 0f;
            m_BarLabel.text = "0/5";
        }
        /// <summary>
        /// 清空缓存数据
        /// </summary>
        public void ClearCacheGift()
        {
            // Leaves the bar and label unchanged, so they can still show a count after the
            // selections are gone.
            m_CacheCommonGiftDict.Clear();
            m_CacheSpecicalGiftDict.Clear();
        }
        /// <summary>
        /// 按已赠送数量更新进度条
        /// </summary>
        public void UpdateSendItemCount()
        {
            // The count is what FriendManager records as already sent to the current target, not
            // the pending selection. For example, 3 gives a bar value of 0.6 and the label "3/5".
            int iCount = GameManager.gameManager.FriendManager.GetSendItemCount(m_CacheTargetGuid);
            m_Bar.value = (float)(iCount / 5f);
            m_BarLabel.text = iCount + "/5";
        }
        #endregion
        #region 显示侍从和称赏侍从的信息和逻辑
        /// <summary>
        /// 背包侍从图标
        /// </summary>
        public void UpdateCommonGift()
        {
            // Destroys the old icons and creates one m_GiftObj per entry. Each icon is bound to
            // the common scroll view so that dragging it scrolls the grid. The icon and its child
            // named SubBtn get the add and remove handlers, so the prefab must contain a SubBtn
            // child or Find returns null.
            List<GiftBase> lstCommonGift = GetCommonGiftList();
            NGUITools.DestroyChildren(m_CommonGiftGrid.transform);
            if (lstCommonGift.Count > 0)
            {
                for (int i = 0; i < lstCommonGift.Count; i++)
                {
                    GameObject obj = NGUITools.AddChild(m_CommonGiftGrid.gameObject, m_GiftObj);
                    GiftItem comItem = CheckAndAddComp<GiftItem>(obj) as GiftItem;
                    comItem.SetGiftInfo(lstCommonGift[i]);

                    UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView>();
                    if (dragScrollView == null)
                    {
                        dragScrollView = obj.AddComponent<UIDragScrollView>();
                    }
                    dragScrollView.scrollView = m_CommonGiftScrollView;
                    UIEventListener.Get(obj).onClick = CommonItemBtnOnClick;
                    UIEventListener.Get(obj.transform.Find("SubBtn").gameObject).onClick = CommonItemSubBtnOnClick;
                }
            }
            // Forces the grid to lay out the new children now rather than on a later frame.
            m_CommonGiftGrid.repositionNow = true;
            m_CommonGiftGrid.Reposition();
        }
        /// <summary>
        /// 称赏侍从图标
        /// </summary>
        public void UpdateSpeciaGift()
        {
            // Built the same way as the common grid but bound to the special scroll view and
            // handlers. Entries here may have no backpack item, and SpecialItemBtnOnClick handles
            // those by showing an item tip.
            List<GiftBase> lstSpecialGift = GetSpecialGiftList();
            NGUITools.DestroyChildren(m_SpecicalGiftGrid.transform);
            if (lstSpecialGift.Count > 0)
            {
                for (int i = 0; i < lstSpecialGift.Count; i++)
                {
                    GameObject obj = NGUITools.AddChild(m_SpecicalGiftGrid.gameObject, m_GiftObj);
                    GiftItem spectialItem = CheckAndAddComp<GiftItem>(obj) as GiftItem;
                    spectialItem.SetGiftInfo(lstSpecialGift[i]);

                    UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView>();
                    if (dragScrollView == null)
                    {
                        dragScrollView = obj.AddComponent<UIDragScrollView>();
                    }
                    dragScrollView.scrollView = m_SpecialGiftSrcollView;
                    UIEventListener.Get(obj.gameObject).onClick = SpecialItemBtnOnClick;
                    UIEventListener.Get(obj.transform.Find("SubBtn").gameObject).onClick = SpecialItemSubBtnOnClick;
                }
            }
            m_SpecicalGiftGrid.repositionNow = true;
            m_SpecicalGiftGrid.Reposition();
        }
        /// <summary>
        /// 获得最新的背包侍从列表
        /// </summary>
        private List<GiftBase> GetCommonGiftList()
        {
            // Walks every Tab_CommonItem row and keeps those marked CanGift that are in the
            // backpack. Rows whose id is also in Tab_ItemGiftBase are left out here, since those
            // items are listed by GetSpecialGiftList instead.
            List<GiftBase> lstGiftInfo = new List<GiftBase>();
            Dictionary<int, Tab_CommonItem> dictCommon = DataInstance<Tab_CommonItem>.Instance.GetData();
            Dictionary<int, Tab_ItemGiftBase> dictGift = DataInstance<Tab_ItemGiftBase>.Instance.GetData();
            IDictionaryEnumerator enumCommon = dictCommon.GetEnumerator();
            while (enumCommon.MoveNext())
            {
                Tab_CommonItem common = enumCommon.Value as Tab_CommonItem;
                if (common.CanGift && GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(common.Id) != null
                    && !dictGift.ContainsKey(common.Id))
                {
                    // The backpack lookup by item id is repeated to get the item that the GiftBase
                    // carries.
                    GiftBase giftInfo = new GiftBase(common.Icon, GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(common.Id), common.Id);
                    lstGiftInfo.Add(giftInfo);
                }
            }
            return lstGiftInfo;
            
        }
        /// <summary>
        /// 获取最新的赠送礼物信息列表
        /// </summary>
        private List<GiftBase> GetSpecialGiftList()
        {
            List<GiftBase> lstGift = new List<GiftBase>();
            // Lists every Tab_ItemGiftBase row whether the player owns it or not. Owned items
            // carry their backpack item, and unowned ones get a null item.
            IDictionaryEnumerator enumGift = DataInstance<Tab_ItemGiftBase>.Instance.GetData().GetEnumerator();
            while (enumGift.MoveNext())
            {
                GiftBase giftBase = null;
                Tab_ItemGiftBase tabGift = enumGift.Value as Tab_ItemGiftBase;
                if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(tabGift.Id) != null)
                {
                    // The icon comes from the Tab_CommonItem row that shares the gift row's id.
                    giftBase = new GiftBase(DataInstance<Tab_CommonItem>.Instance.GetDataById(tabGift.Id).Icon,
                                                     GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(tabGift.Id), tabGift.Id);

                }
                else
                {
                    Tab_CommonItem tabCommon = DataInstance<Tab_CommonItem>.Instance.GetDataById(tabGift.Id);
                    // An unowned gift row with no matching Tab_CommonItem has no icon to show and
                    // is skipped.
                    if(tabCommon == null)
                    {
                        continue;
                    }
                    giftBase = new GiftBase(tabCommon.Icon, null, tabGift.Id);
                }
                lstGift.Add(giftBase);
            }
            return lstGift;
        }
        /// <summary>
        /// 获取赠与赠送的侍从的数量
        /// </summary>
        private int GetCacheCommonGiftCount()
        {
            // Sums the pending quantities across item ids; for example {A:2, B:1} gives 3. Entries
            // that were decreased to 0 stay in the dictionary and add nothing to the sum.
            if (m_CacheCommonGiftDict.Count == 0)
                return 0;

            int count = 0;
            IDictionaryEnumerator enumGift = m_CacheCommonGiftDict.GetEnumerator();
            while (enumGift.MoveNext())
            {
                count += (int)enumGift.Value;
            }
            return count;
        }
        #endregion
        #region 赠送侍从和刷新界面
        /// <summary>
        /// 赠送礼物.
        /// </summary>
        public void SendGiftBtnOnClick()
        {
            // Sends from whichever grid panel is visible. The common path refuses when five have
            // already been sent to the target or the dictionary has no entries, then passes the
            // map of item id to quantity to SendItem.
            if (m_CommonGiftPanel.activeSelf)
            {
                // Only an exact match of 5 blocks here; the add handler keeps sent plus pending
                // below 5 while the target is unchanged.
                if (GameManager.gameManager.FriendManager.GetSendItemCount(m_CacheTargetGuid) == 5)
                {
                    MessageTipManager.ShowTips(2718);
                    return;
                }
                else if (m_CacheCommonGiftDict.Count == 0)
                {
                    MessageTipManager.ShowTips(2717);
                    return;
                }
                GameManager.gameManager.FriendManager.SendItem(m_CacheTargetGuid, m_CacheCommonGiftDict);

            }
            else if (m_SpecialGiftPanel.activeSelf)
            {
                // The special path has no five-item check. It sends the dictionary together with
                // the note typed into the input label.
                if (m_CacheSpecicalGiftDict.Count == 0)
                {
                    MessageTipManager.ShowTips(2721);
                    return;
                }
                else if (string.IsNullOrEmpty(m_InputLabel.text) || m_InputLabel.text.Equals(StrDictionary.GetClientDictionaryString("#{1669160}")))
                {
                    // Neither send path clears the caches. They are emptied through the clear
                    // event or on disable.
                    GameManager.gameManager.FriendManager.SendGift(m_CacheTargetGuid, m_CacheSpecicalGiftDict, "");
                }
                else
                {
                    GameManager.gameManager.FriendManager.SendGift(m_CacheTargetGuid, m_CacheSpecicalGiftDict, m_InputLabel.text);
                }
            }
        }
        #endregion
        #region 锁定UICHECKBOX的点击逻辑
        /// <summary>
        /// 常规赠送物品Icon点击事件
        /// </summary>
        public void CommonItemBtnOnClick(GameObject go)
        {
            // Counts the already-sent total plus the pending total for the target. A click adds
            // one only while this is below 5. For example, 2 sent and 1 pending gives 3, so the
            // click proceeds and the bar moves to 4/5.
            int cacheCount = GetCacheCommonGiftCount() + GameManager.gameManager.FriendManager.GetSendItemCount(m_CacheTargetGuid);
            if (cacheCount < 5)
            {
                GiftItem clickIcon = CheckAndAddComp<GiftItem>(go) as GiftItem;
                Games.Item.CItem item = clickIcon.m_CacheItem;

                //限制当前侍从按钮不能超过本身拥有的侍从数量
                if (clickIcon.Count == GetItemCount(item))
                {
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2713}", item.GetName()));
                    return;
                }
                if (!clickIcon.IsSelect)
                {
                    clickIcon.IsSelect = true;
                    clickIcon.m_SelecIcon.SetActive(true);
                    clickIcon.m_SubBtn.SetActive(true);
                }
                // The pre-increment changes the icon's Count before the label is built, so the
                // label shows the new value over the owned total.
                clickIcon.m_Count.text = ++clickIcon.Count + "/" + GetItemCount(item);

                if (!m_CacheCommonGiftDict.ContainsKey(item.ItemId))
                {
                    // The dictionary stores the icon's running total, not an increment, so later
                    // clicks overwrite the value for that item id.
                    m_CacheCommonGiftDict.Add(item.ItemId, clickIcon.Count);
                }
                else
                {
                    m_CacheCommonGiftDict[item.ItemId] = clickIcon.Count;
                }

                // The bar shows sent plus pending here, while UpdateSendItemCount shows only what
                // was sent.
                m_Bar.value = (cacheCount + 1) / 5f;
                m_BarLabel.text = (cacheCount + 1) + "/5";
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2715}"));
            }

        }

        /// <summary>
        /// 背包物品的获得
        /// </summary>
        private int GetItemCount(Games.Item.CItem vItem)
        {
            // Adds up ItemCount over every backpack stack with the same ItemId, so stacks of 10
            // and 5 give 15.
            List<Games.Item.CItem> lstItem = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
            int itemCount = 0;
            for (int i = 0; i < lstItem.Count; i++)
            {
                if (lstItem[i].ItemId == vItem.ItemId)
                {
                    itemCount += lstItem[i].ItemCount;
                }
            }
            return itemCount;
        }

        /// <summary>
        /// 减少按钮的点击事件.
        /// </summary>
        public void CommonItemSubBtnOnClick(GameObject go)
        {
            // The guard looks at the total of sent plus pending rather than this icon's count. The
            // bar drops by one from that total; for example 3 becomes 2/5.
            int cacheCount = GetCacheCommonGiftCount() + GameManager.gameManager.FriendManager.GetSendItemCount(m_CacheTargetGuid);
            if (cacheCount > 0)
            {
                GiftItem clickIcon = CheckAndAddComp<GiftItem>(go) as GiftItem;
                Games.Item.CItem item = clickIcon.m_CacheItem;
                int count = --clickIcon.Count;
                clickIcon.m_Count.text = count + "/" + GetItemCount(item);
                // At zero the icon is deselected, its minus button is hidden, and the label is
                // rewritten with a plain "0".
                if (count == 0)
                {
                    clickIcon.IsSelect = false;
                    clickIcon.m_SelecIcon.SetActive(false);
                    clickIcon.m_SubBtn.SetActive(false);
                    clickIcon.m_Count.text = "0/" + GetItemCount(item);
                }
                // Writes the new count back, keeping the key with a 0 value instead of removing
                // it.
                m_CacheCommonGiftDict[item.ItemId] = clickIcon.Count;
                m_Bar.value = (cacheCount - 1) / 5f;
                m_BarLabel.text = (cacheCount - 1) + "/5";
            }
        }
        /// <summary>
        /// 称赏Icon的点击和显示物品的Tips.
        /// </summary>
        public void SpecialItemBtnOnClick(GameObject go)
        {
            // Behaviour depends on whether the clicked icon has a backpack item.
            GiftItem clickIcon = CheckAndAddComp<GiftItem>(go) as GiftItem;
            Games.Item.CItem item = clickIcon.m_CacheItem;

            // An icon with no backpack item opens an item tip instead of being selected. It uses a
            // temporary CItem with guid -1 and the id read from the icon's ItemId child label.
            if (item == null)
            {
                //如果是没有拥有的物品,那么直接就会显示物品的详细信息
                Games.Item.CItem citem = new Games.Item.CItem();
                citem.ItemId = int.Parse(go.transform.Find("ItemId").GetComponent<UILabel>().text);
                citem.ItemGuid = -1;
                // Converts the icon position into the space of the first UIRoot, then moves it
                // half the width left and half the height up. A 100 by 80 widget at (200, 0) gives
                // (150, 40).
                Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
                pos.x -= (go.GetComponent<UIWidget>().width / 2);
                pos.y += (go.GetComponent<UIWidget>().height / 2);
                // The icon's UIItemCtrl is stored on the player data pool before the tip is shown.
                GameManager.gameManager.PlayerDataPool.ItemCtrl = CheckAndAddComp<UIItemCtrl>(go) as UIItemCtrl;
                PopTip.Instance.ToPopItemTips(citem, null, pos);
            }
            else
            {
                //如果存在于背包中的物品,则点击可以直接赠送
                if (clickIcon.Count == GetItemCount(item))
                {
                    // The tip id here is 2715, while the common handler's owned-count limit shows
                    // the string #{2713} with the item name.
                    MessageTipManager.ShowTips(2715);
                    return;
                }
                if (!clickIcon.IsSelect)
                {
                    clickIcon.IsSelect = true;
                    clickIcon.m_SelecIcon.SetActive(true);
                    clickIcon.m_SubBtn.SetActive(true);
                }
                clickIcon.m_Count.text = ++clickIcon.Count + "/" + GetItemCount(item);

                if (!m_CacheSpecicalGiftDict.ContainsKey(item.ItemId))
                {
                    // Like the common dictionary, this stores the icon's running total for the
                    // item id.
                    m_CacheSpecicalGiftDict.Add(item.ItemId, clickIcon.Count);
                }
                else
                {
                    m_CacheSpecicalGiftDict[item.ItemId] = clickIcon.Count;
                }            
            }

        }

        /// <summary>
        /// 称赏减按钮的点击事件.
        /// </summary>
        public void SpecialItemSubBtnOnClick(GameObject go)
        {
            GiftItem clickIcon = CheckAndAddComp<GiftItem>(go) as GiftItem;
            // Stops at zero so the count never goes negative. Unlike the common minus handler,
            // this checks the icon's own count.
            if (clickIcon.Count == 0)
                return;
            int count = --clickIcon.Count;
            if (count == 0)
            {
                clickIcon.IsSelect = false;
                clickIcon.m_SelecIcon.SetActive(false);
                clickIcon.m_SubBtn.SetActive(false);
            }
            Games.Item.CItem item = clickIcon.m_CacheItem;
            // Writes the remaining count back, keeping a 0 entry, and the label then shows count
            // over owned total.
            m_CacheSpecicalGiftDict[item.ItemId] = clickIcon.Count;
            clickIcon.m_Count.text = count + "/" + GetItemCount(item);
        }
        #endregion
        #region 关闭按钮和预留的添加面板按钮
        /// <summary>
        /// Clears the selection flags on every friend, switches back to the friend panel and fires
        /// Panel_Friend_Update_Panel so that panel refreshes.
        /// </summary>
        public void CloseBtnOnClick()
        {
            SetAllSelectFalse();
            m_SendGiftPanel.SetActive(false);
            m_FriendPanel.SetActive(true);
            CEventManager.Instance.FireEvent(EEventType.Panel_Friend_Update_Panel);
        }

        public void SetAllSelectFalse()
        {
            // Resets IsSelect on the FriendUnit data in both FriendDict and RecentList. GiftList
            // entries are not touched here.
            IDictionaryEnumerator enumFriend = GameManager.gameManager.FriendManager.FriendDict.GetEnumerator();
            while (enumFriend.MoveNext())
            {
                FriendUnit friend = enumFriend.Value as FriendUnit;
                friend.IsSelect = false;
            }

            List<FriendUnit> recentLsit = GameManager.gameManager.FriendManager.RecentList;
            for(int i = 0;i < recentLsit.Count;i++)
            {
                recentLsit[i].IsSelect = false;
            }
        }
        #endregion
        #region 常规和称赏界面的切换
        /// <summary>
        /// 常规侍从面板打开,常规侍从按钮和称赏侍从按钮置换
        /// </summary>
        public void CommomGiftBtnOnClick()
        {
            // Acts only when the common tab button is hidden and the special one is shown, so a
            // repeat click does nothing. It swaps both buttons and both panels together.
            if (!m_CommonGiftBtn.activeSelf && m_SpecialGiftBtn.activeSelf)
            {
                m_CommonGiftBtn.SetActive(true);
                m_SpecialGiftBtn.SetActive(false);
                m_CommonGiftPanel.SetActive(true);
                m_SpecialGiftPanel.SetActive(false);
            }
        }
        /// <summary>
        /// 称赏侍从面板打开,常规侍从按钮和称赏侍从按钮置换
        /// </summary>
        public void SpecialGiftBtnOnClick()
        {
            // This mirrors CommomGiftBtnOnClick. The visible panel decides which dictionary
            // SendGiftBtnOnClick sends.
            if (m_CommonGiftBtn.activeSelf && !m_SpecialGiftBtn.activeSelf)
            {
                m_CommonGiftBtn.SetActive(false);
                m_SpecialGiftBtn.SetActive(true);
                m_CommonGiftPanel.SetActive(false);
                m_SpecialGiftPanel.SetActive(true);
            }
        }

        #endregion
    }
