/*
 * Builds the recharge shop: each Tab_RMB row with ShopId 0 takes the grid child at the next
 * position, and becomes either a gold pack bought straight away or a god box that opens a detail
 * panel first. Awake fills the fields through SetAttributes and then runs Init, which builds the
 * items once and later only refreshes balances and replays the slide-in tween. Purchases go to
 * ChanConnector.Pay. God-box buys are limited by a daily record in mission data, a per-index
 * TodayBuyFlags entry and a three-minute cooldown stored on PlayerData. Events come in two layers:
 * Awake registers open and close tag events, and those add or remove the balance, first-buy and
 * red-point handlers. Dispose removes both layers.
 */
using UnityEngine;
using System.Collections;
using Games;
using System.Collections.Generic;
using Shark;
using ixlavo;

public class RechargePanel : ComponentBase
{
    public UILabel m_yuanBaoLabel;
    public UILabel m_bindYuanBaoLabel;
    public GameObject m_godBoxDetailPanel;
    public UILabel m_godBoxDetailTitleLabel;
    public UIGrid m_godBoxGrid;
    public GameObject m_prfbComItem;
    public UIGrid m_grid;
    /// <summary>
    /// Target slot for each product, worked out from its index, four to a row; tweens move items
    /// onto these slots.
    /// </summary>
    List<Vector3> m_lstOrgPos;                // 每行(4个）位置
    List<ProductItem> m_lstLineOne; // 第一行的列表（4个）
    List<ProductItem> m_lstLineTwo; // 第二行的列表
    /// <summary>
    /// Makes the grid build in Init run only once, while later Init calls only refresh balances and
    /// replay the tween.
    /// </summary>
    private bool m_bInited = false;
    /// <summary>
    /// Set on each product click; FillGodBoxItem and BuyBtnOnClick read it, so the detail panel's
    /// buy button acts on the last clicked box.
    /// </summary>
    private ProductItem m_currentSelectItem;

    public VIPMainPanel m_parentPanel;

    /// <summary>
    /// Minimum gap of 180 seconds between two god-box purchases, checked in BuyBtnOnClick.
    /// </summary>
    const int BUY_DAILY_PRODUCT_DELAY = 3 * 60; //秒。
    static PlayerData PlayerData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool;
        }
    }
    public void Init()
    {
        // The UIGrid component is turned off so it does not re-lay out its children; Init places
        // each product itself.
        m_grid.enabled = false; // 为了优化下面grid.GetChild(), 所以把自已的脚本选掉。
        if (!m_bInited)
        {
            m_bInited = true;
            m_lstOrgPos = new List<Vector3>();
            m_lstLineOne = new List<ProductItem>();
            m_lstLineTwo = new List<ProductItem>();

            Dictionary<int, Tab_RMB> dictRmb = DataInstance<Tab_RMB>.Instance.GetData();

            // index counts only the rows that are kept, so it picks both the grid child and the
            // slot, and the grid needs at least as many children as there are ShopId-0 rows.
            var index = 0;
            foreach (var kv in dictRmb)
            {
                if (kv.Value.ShopId != 0)
                {
                    continue;
                }
                GameObject productGo = m_grid.transform.GetChild(index).gameObject;
                // Starts invisible; SetTweenInfo fades it in.
                productGo.GetComponent<UIWidget>().alpha = 0f;

                var tabRmb = kv.Value;

                UIEventListener.Get(productGo).onClick = ProductItemOnClick;

                // Column is index % 4 and row is index / 4: index 5 gives x = 1 × cellWidth and y
                // = -1 × cellHeight.
                m_lstOrgPos.Add(new Vector3((index % 4) * m_grid.cellWidth, -(index / 4) * m_grid.cellHeight, 0f));
                ProductItem productItem = CheckAndAddComp<ProductItem>(productGo);
                productItem.m_rmbData = tabRmb;
                // The row ID divided by 100 is the shown price, so ID 600 shows 6 before the
                // localized suffix.
                productItem.m_priceLabel.text = (tabRmb.ID / 100) + StrDictionary.GetClientDictionaryString("#{1669287}");
                //物品
                if (tabRmb.YuanBao == 0)
                {
                    productItem.m_godBoxContainer.SetActive(true);
                    productItem.m_moneyContainer.SetActive(false);
                }
                //元宝
                else
                {
                    productItem.m_godBoxContainer.SetActive(false);
                    productItem.m_moneyContainer.SetActive(true);
                    // The icon sprite follows the product's position, so index 0 uses "YuanBao1".
                    productItem.m_moneyIcon.spriteName = "YuanBao" + (index + 1);
                   
                    productItem.m_yuanBaoLabel.text = tabRmb.YuanBao.ToString();
                    productItem.m_bindYuanBaoLabel.text = tabRmb.BindYuanBao.ToString();

                    // The daily-present badge stays visible only until this row's first-purchase
                    // mission flag is set.
                    if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tabRmb.FirstFlagId))
                    {
                        productItem.m_dailyPresentContainer.SetActive(false);
                    }
                    else
                    {
                        productItem.m_dailyPresentContainer.SetActive(true);
                    }
                }

                productItem.Index = index;
                // The background's starting depth is recorded on the item.
                productItem.OrgDepth = productItem.m_bg.depth;

                //初始化时每一行第一个位置
                if (index < 4)
                {
                    productGo.transform.localPosition = m_lstOrgPos[0];
                    m_lstLineOne.Add(productItem);
                }
                else
                {
                    // Slot 4 already exists here, because the index-4 item added it to m_lstOrgPos
                    // before this line runs.
                    productGo.transform.localPosition = m_lstOrgPos[4];
                    m_lstLineTwo.Add(productItem);
                }
                ++index;
            }
        }

        SetYuanBao();
        SetBindYuanBao();
        HandleOnEnable(rootObj.name);
        Start();
    }
    static int GetMissionMD(EMissionDataId eMissionDataId)
    {
        return GameManager.gameManager.MissionManager.Missions.GetMissionDataById(eMissionDataId);
    }
    public static bool IsFirstRecharge()
    {
        // Counts as a first recharge only when nothing has been recharged today and the
        // Active_Recharged flag is still unset.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MD_Recharged_Amount_Per_Day) == 0
           && !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.Active_Recharged))
        {
            return true;
        }

        return false;
    }
    private void ProductItemOnClick(GameObject vGo)
    {
        ProductItem productItem = CheckAndAddComp<ProductItem>(vGo);

        if (productItem == null)
        {
            return;
        }
        m_currentSelectItem = productItem;
        // Uses which container Init turned on to tell the two product kinds apart.
        if (productItem.m_godBoxContainer.activeSelf)//神灵宝箱
        {
            UIAnimationUtil.AddPopUIAnimation(2, m_godBoxDetailPanel);
            FillGodBoxItem(m_currentSelectItem);

            // The red point is cleared only when this is not a first recharge.
            if (!IsFirstRecharge()) //首冲的时候，不能消除红点。
            {
                PlayerData.ShowTodayRechargeRedPoint = false;
                CEventManager.Instance.FireEvent<bool>(EEventType.ShowRechargeRedPoint, false);
            }
        }
        else//元宝为开头
        {
            BuyProduct(productItem);
        }
    }
    bool CheckSmallBuyTimes(ProductItem productItem, int id1, int id2)
    {
        // Only the two given ids are limited; any other product returns true with no tip.
        if (productItem.m_rmbData.ID == id1 || productItem.m_rmbData.ID == id2)
        {
            EMissionDataId eMissionDataId = EMissionDataId.MD_CIM_41_BUYSMALLPROG;
            if (productItem.m_rmbData.ID == id1)
            {
                eMissionDataId = EMissionDataId.MD_CIM_41_SMALLPROG1;
            }
            if (productItem.m_rmbData.ID == id2)
            {
                eMissionDataId = EMissionDataId.MD_CIM_41_SMALLPROG2;
            }

            int nSmallBuyTimeValue = GetMissionMD(eMissionDataId);
            // The mission value holds date × 100 + count, so 12303 splits into count 3 and date
            // 123.
            int nBuyNum = nSmallBuyTimeValue % 100;
            int nDate = nSmallBuyTimeValue / 100;

            int nToday = TimeCheckHelp.CheckRefreshTime(nDate, ERefreshType.TimeRefreshType_Today);
            // The stored count counts as today's only when CheckRefreshTime returns the stored
            // date unchanged; otherwise the count starts again from zero.
            if (nDate == nToday)
            {
                // With five or more purchases counted for today, the tip shows 0 remaining and the
                // purchase is refused.
                if (nBuyNum >= 5)
                {
                    MessageTipManager.ShowTips(590013, new object [] { 0 });
                    return false;
                }
            }
            else
            {
                nBuyNum = 0;
            }
            // Shows the purchases left today, out of five, and lets the purchase go ahead.
            MessageTipManager.ShowTips(590013, new object [] { 5 - nBuyNum});
        }
        return true;
    }

    private void FillGodBoxItem(ProductItem productItem)
    {
        // Clears the previous box's items first, so opening another box does not add to the old
        // list.
        NGUITools.DestroyChildren(m_godBoxGrid.transform);
        // Reads m_currentSelectItem, not the parameter, so the caller must set it first.
        Tab_RMB tabRmb = m_currentSelectItem.m_rmbData;
        for (int i = 0; i < tabRmb.ItemIdList.Count; i++)
        {
            // -1 marks an empty slot; ItemCountList is read at the same index, so the two lists
            // must line up.
            if (tabRmb.ItemIdList[i] != -1)
            {
                GameObject itemGO = NGUITools.AddChild(m_godBoxGrid.gameObject, m_prfbComItem, true);
                itemGO.SetActive(true);
                UIItemCtrl itemCtrl = CheckAndAddComp<UIItemCtrl>(itemGO);

                Games.Item.CItem item = new Games.Item.CItem();
                item.ItemId = tabRmb.ItemIdList[i];
                item.ItemCount = tabRmb.ItemCountList[i];
                item.ItemShowGetPath = false;
                itemCtrl.ChangeItem(item);
                itemCtrl.SetShowGetWay(false);
            }
        }

        // Lays out the newly added children once they are all in place.
        m_godBoxGrid.Reposition();
    }

    private void BuyProduct(ProductItem vProductItem)
    {
        PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
        LoginData loginInfo = GameManager.gameManager.LoginInfo;
        Tab_RMB tabRmb = vProductItem.m_rmbData;

        // The price reaches the payment call as a whole number: ID 600 gives 6.
        int tab_PriceMoney = tabRmb.ID / 100;
        ChanConnector.Pay(
            tabRmb.Name,                        //goodsName 
            tabRmb.ID,                          //goodsId                  // 1
            1,                              //quantity(数量)               // 2
            tab_PriceMoney,    //serverSubId   充值数值。      // 3        
            tabRmb.Name,                     //goodsAttachInfo            // 4
            playerDataPool.Money.GetMoney_YuanBao(),                              //gameUserMoney(游戏币余额)     // 5
            Singleton<ObjManager>.Instance.MainPlayer.GUID.ToString(),    //gameRoleId                              // 6
            playerDataPool.MainPlayerBaseAttr.Level,        //gameRoleLevel                                         // 7
            playerDataPool.MainPlayerBaseAttr.RoleName,     //gameRoleName(角色名)                                  // 8
            loginInfo.AccData.m_nServerId.ToString(),                              //partition(服务器ID)                // 9
            loginInfo.AccData.m_strServerName,                 //partitionName(服务器名称)                       // 10
            "Vip" + playerDataPool.VipLvl                                   //gamePublicRoleInfo(VIP等级)           // 11
            );
    }
    private void SetTweenInfo(ProductItem vProductItem)
    {
        // Fading and moving start together, and the move goes from the row's first slot (set in
        // Init) to this item's own slot.
        vProductItem.rootObj.GetComponent<UIWidget>().alpha = 0;
        vProductItem.m_tweenAlpha.enabled = true;
        vProductItem.m_tweenAlpha.PlayForward();
        vProductItem.m_tweenPos.from = vProductItem.rootTransform.localPosition;
        vProductItem.m_tweenPos.to = m_lstOrgPos[vProductItem.Index];
        vProductItem.m_tweenPos.enabled = true;
        vProductItem.m_tweenPos.PlayForward();
    }
    // Awake is called when the script instance is being loaded.
    public override void Awake()
    {
        // Must come before Init, because Init reads m_grid and the other widgets set here.
        SetAttributes();
        Init();
        HandleOnEnable(rootObj.name);
        Start();

        // These string events switch the inner layer of handlers on and off, and only Dispose
        // removes them.
        CEventManager.Instance.RegisterEvent<string>(EEventType.OpenRechangeTag, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CloseRechangeTag, HandleOnDisable);
    }

    void SetAttributes()
    {
        AttributeList vTag = rootObj.GetComponent<AttributeList>();
        // Slots 0 to 9 are read by position; the attribute list's order in the prefab must match.
        m_yuanBaoLabel = vTag.m_lstGameObj[0].GetComponent<UILabel>();
        m_bindYuanBaoLabel = vTag.m_lstGameObj[1].GetComponent<UILabel>();
        m_godBoxDetailPanel = vTag.m_lstGameObj[2];
        m_godBoxDetailTitleLabel = vTag.m_lstGameObj[3].GetComponent<UILabel>();
        m_godBoxGrid = vTag.m_lstGameObj[4].GetComponent<UIGrid>();
        m_prfbComItem = vTag.m_lstGameObj[5];
        UIItemCtrl vItemCtrl = CheckAndAddComp<UIItemCtrl>(m_prfbComItem);
        UIButton vBt = m_prfbComItem.GetComponent<UIButton>();
        // Clicks on the item prefab go to its own UIItemCtrl, so every copy made in FillGodBoxItem
        // keeps the handler.
        vBt.onClick.Add(new EventDelegate(vItemCtrl.BtnOnClick));

        m_grid = vTag.m_lstGameObj[6].GetComponent<UIGrid>();
        UIButton vUIBt = vTag.m_lstGameObj[7].GetComponent<UIButton>();
        vUIBt.onClick.Add(new EventDelegate(GodBoxCloesBtnOnClick));
        UIButton vBuyBt = vTag.m_lstGameObj[8].GetComponent<UIButton>();
        vBuyBt.onClick.Add(new EventDelegate(BuyBtnOnClick));

        vItemCtrl.SetQualityEffect(vTag.m_lstGameObj[9]);
    }

    IEnumerator DelayToShow()
    {
        // Waits one frame at a time until the parent panel is assigned.
        while (m_parentPanel == null)
        {
            yield return null;
        }
        int i;
        // The parent's first-load flag is cleared here, so only the first showing yields 5; later
        // showings yield 0.
        if (m_parentPanel.m_bIsFirstLoad)
        {
            m_parentPanel.m_bIsFirstLoad = false;
            i = 5;
        }
        else
        {
            i = 0;
        }
        yield return i;
        for (i = 0; i < m_lstLineOne.Count; i++)
        {
            // Sets the pressed scale to 1.05 only now, just before the tween starts.
            m_lstLineOne[i].m_buttonScale.pressed = new Vector3(1.05f, 1.05f, 1.05f);
        }
        for (i = 0; i < m_lstLineTwo.Count; i++)
        {
            m_lstLineTwo[i].m_buttonScale.pressed = new Vector3(1.05f, 1.05f, 1.05f);
        }
        StartTween();
    }

    /// <summary>
    /// Starts the tween.
    /// </summary>
    void StartTween()
    {
        for (int i = 0; i < m_lstLineOne.Count; ++i)
        {
            SetTweenInfo(m_lstLineOne[i]);
        }
        for (int i = 0; i < m_lstLineTwo.Count; ++i)
        {
            SetTweenInfo(m_lstLineTwo[i]);
        }

        // At the end of the tween, asks for the red point when this is not a first recharge and
        // the daily god-box conditions hold.
        if (!IsFirstRecharge() && IsShowDailyGodBoxRedPoint())
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.ShowRechargeRedPoint, true);
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        AddAndProcessCoroutine(DelayToShow());
    }
    void SetYuanBao()
    {
        int yuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        // Formats the balance through GetHpString rather than showing the raw number.
        m_yuanBaoLabel.text = ixlavo.hotfix.Utils.GetHpString(yuanBao, true);
    }

    void SetBindYuanBao()
    {
        int bindYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao();
        m_bindYuanBaoLabel.text = ixlavo.hotfix.Utils.GetHpString(bindYuanBao, true);
    }

    /// <summary>
    /// Updates the first buy flag.
    /// </summary>
    /// <param name="nProductId">N product identifier.</param>
    void UpdateFirstBuyFlag(int nProductId)
    {
        // Returns early when either line is empty, so nothing is hidden unless both rows have
        // products.
        if (m_lstLineOne == null || m_lstLineOne.Count == 0)
        {
            return;
        }

        if (m_lstLineTwo == null || m_lstLineTwo.Count == 0)
        {
            return;
        }

        for (int i = 0; i < m_lstLineOne.Count; i++)
        {
            // Hides the daily-present badge on every product whose ID matches the bought one.
            if (m_lstLineOne[i].m_rmbData.ID == nProductId)
            {
                m_lstLineOne[i].m_dailyPresentContainer.SetActive(false);
            }
        }
        for (int i = 0; i < m_lstLineTwo.Count; i++)
        {
            if (m_lstLineTwo[i].m_rmbData.ID == nProductId)
            {
                m_lstLineTwo[i].m_dailyPresentContainer.SetActive(false);
            }
        }

        // The red point is asked for here only while IsFirstRecharge still holds.
        if(IsFirstRecharge())
        {
            if (IsShowDailyGodBoxRedPoint())
            {
                CEventManager.Instance.FireEvent<bool>(EEventType.ShowRechargeRedPoint, true);
            }
        }
    }
    #region 购买商品

    // 神灵宝箱关闭按钮
    public void GodBoxCloesBtnOnClick()
    {
        // Runs the common close animation; OnCloseFinished deactivates the panel once it ends.
        UIAnimationUtil.CommonCloseUI(m_godBoxDetailPanel, OnCloseFinished);
    }

    void OnCloseFinished()
    {
        m_godBoxDetailPanel.SetActive(false);
    }
    public static bool IsShowDailyGodBoxRedPoint()
    {
        // The player-level switch overrides everything else: once a click has cleared it, the
        // point stays off.
        if (!PlayerData.ShowTodayRechargeRedPoint)
        {
            return false;
        }

        var i = GetMissionMD(EMissionDataId.MD_BuyHighQualityGodBox);
        // Hidden once today's high-quality box purchase is recorded, or when the first product's
        // entry in TodayBuyFlags is set.
        if (TimeCheckHelp.CheckRefreshTime(i, ERefreshType.TimeRefreshType_Today) == i || PlayerData.TodayBuyFlags[0])
            return false;

        return true;
    }

    // 神灵宝箱购买按钮
    public void BuyBtnOnClick()
    {
        int lastClickTime = GetMissionMD(EMissionDataId.MD_BuyHighQualityGodBox);
        // Blocks a second buy on the same day, either from the daily mission record or from this
        // index's entry in TodayBuyFlags.
        if (TimeCheckHelp.CheckRefreshTime(lastClickTime, ERefreshType.TimeRefreshType_Today) == lastClickTime
           || PlayerData.TodayBuyFlags[m_currentSelectItem.Index])
        {
            MessageTipManager.ShowTips(590009);
            return;
        }

        if (PlayerData.BuyDailyProductStartTime != 0)
        {
            // Both times are milliseconds turned into DateTime ticks: a start of 1,000,000 and a
            // current time of 1,060,000 give a 60-second gap, and the tip shows 120 seconds left.
            var startTime = new System.DateTime(PlayerData.BuyDailyProductStartTime * System.TimeSpan.TicksPerMillisecond);
            var endTime = new System.DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
            var diff = (long)(endTime - startTime).TotalSeconds;
            if (diff < BUY_DAILY_PRODUCT_DELAY)
            {
                MessageTipManager.ShowTips(3123, BUY_DAILY_PRODUCT_DELAY - diff);
                return;
            }
        }

        // The cooldown begins as soon as the payment call is made.
        PlayerData.BuyDailyProductStartTime = ServerTimeHelper.CurServerTime;
        BuyProduct(m_currentSelectItem);

        GodBoxCloesBtnOnClick();
    }

    #endregion

    #region 红点还有特效
    void ShowRechargeRedPoint(bool bShow)
    {
        if (m_lstLineOne == null || m_lstLineOne.Count == 0)
        {
            return;
        }

        // Only the first product in the first row carries the red point, and only when it is a god
        // box.
        ProductItem firstProductItem = m_lstLineOne[0];
        if (!firstProductItem.m_godBoxContainer.activeSelf)
        {
            return;
        }
        firstProductItem.m_redPoint.SetActive(bShow);
    }
    #endregion

    #region 状态转换执行函数
    /// <summary>
    /// Handles the on enable.
    /// </summary>
    /// <param name="str">String.</param>
    void HandleOnEnable(string str)
    {
        // Only proceeds when IsEqualObjName accepts str; Init and Awake pass rootObj.name.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.UpdateYuanBao, SetYuanBao);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateBindYuanBao, SetBindYuanBao);
        CEventManager.Instance.RegisterEvent<int>(EEventType.FirstBuy, UpdateFirstBuyFlag);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowRechargeRedPoint, ShowRechargeRedPoint);
    }
    /// <summary>
    /// Handles the on disable.
    /// </summary>
    /// <param name="str">String.</param>
    void HandleOnDisable(string str)
    {
        // Uses the same name filter as HandleOnEnable, so a close event for another object leaves
        // these handlers in place.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateYuanBao, SetYuanBao);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateBindYuanBao, SetBindYuanBao);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.FirstBuy, UpdateFirstBuyFlag);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowRechargeRedPoint, ShowRechargeRedPoint);
	}
	/// <summary>
	/// Releases the runtime resources created by this instance.
	/// </summary>
	public override void Dispose()
	{
		// Removes the inner handlers first and then the open and close handlers that Awake
		// registered.
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OpenRechangeTag, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.CloseRechangeTag, HandleOnDisable);
	}
	#endregion
}            // class RechargePanel
