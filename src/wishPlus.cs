/// <summary>
/// 从原来的UI_Wish转为MonoBehaviour热更新代码，仅是UI相关的处理用热更新
/// </summary>
public class wishPlus : ComponentBase
{
    // 当前金钱 修为 label
    UILabel m_WishMoneyLabel;                // 当前金钱 label
    UILabel m_WishExpLabel;                  // 当前修为 label
    UILabel m_ExpWishCostLabel;              // 消耗银两
    UILabel m_MoneyWishCostLabel;            // 消耗绿票
    UILabel m_ExpWishCountLabel;             // 次数
    UILabel m_MoneyWishCountLabel;           // 次数
    UILabel m_MoneyWishFreeLabel;            // 免费次数
    UILabel m_NextVipTipsExp;                // 当前vip显示达到下一个vip级别还需要几名
    UILabel m_NextVipTipsMoney;              // 当前vip显示达到下一个vip级别还需要几名
    UILabel m_WishLabel;                     // 绿票 label
    /// <summary>
    /// XH counterparts of the money labels, filled from label slots 10 to 15 in InitInspector.
    /// </summary>
    UILabel m_XHMoneyLable;
    UILabel m_NextVipTipsXHMoney;
    UILabel m_XHMoneyWishCountLabel;
    UILabel m_XHMoneyWishFreeLabel;
    UILabel m_XHWishLabel;
    UILabel m_XHMoneyWishCostLabel;

    UnityEngine.GameObject m_LeftCostPanel;  // 左边按钮消耗界面
    UnityEngine.GameObject m_Tips;           // 免费tips
    UnityEngine.GameObject m_ExpBtn;         // 按钮
    UnityEngine.GameObject m_MoneyBtn;       // 按钮
    UnityEngine.GameObject m_ExpCostPanel;   // 按钮消耗界面
    UnityEngine.GameObject m_MoneyCostPanel; // 按钮消耗界面
    UnityEngine.GameObject m_RightEffect;    // 右边
    UnityEngine.GameObject m_LeftEffect;     // 左边
    /// <summary>
    /// Parent of the free-wish tip effect created in WishCountDown. Its children are destroyed
    /// while the free countdown is still running.
    /// </summary>
    UnityEngine.GameObject m_FreeEff;
    UnityEngine.GameObject m_XHCost;
    UnityEngine.GameObject m_XHTip;
    UnityEngine.GameObject m_XHMoneyCostPanel;
    UnityEngine.GameObject m_XHMoneyBtn;
    UnityEngine.GameObject m_XHEffect;
    UnityEngine.GameObject m_FreeXHEff;

    int ExpMdId;
    /// <summary>
    /// Effect group names to release in DeleteEffectByGroupName. AddEffectByGroupName keeps each
    /// name only once, so the three wish effects share a single entry.
    /// </summary>
    System.Collections.Generic.List<string> effectList = new System.Collections.Generic.List<string>();
    int MoneyMdId;
    int XHMoneyMdId;

    /// <summary>
    /// Once set to true, it stays true until Dispose resets it, so the free tip effect is created
    /// at most once rather than on every frame.
    /// </summary>
    bool NoFree;    // 用于判断是不是刚刚还有免费次数，如果是，则显示特效
    bool NoXhFree;
    private void InitVariables()
    {
        // ExpMdId, MoneyMdId and XHMoneyMdId are mission data ids passed to GetMissionDataById for
        // the three wish kinds. Each stored value packs a day and a count as day * 1000 + count,
        // which UpdateWish and the click handlers unpack.
        ExpMdId = 984;
        XHMoneyMdId = 1264;
        MoneyMdId = 983; 
        NoFree = false;
        NoXhFree = false;
    }

    /// <summary>
    /// MonoBehaviour的awake方法
    /// </summary>
    public override void Awake()
    {
        // InitInspector must run before UpdateWish, because UpdateWish returns at once while
        // m_LeftCostPanel is null. Passing the root's own name to HandleOnEnable registers the
        // mission-data refresh listener right away, without waiting for an enable event.
        InitVariables();
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UEE_WISHUIENABLECHECK, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UEE_WISHUIDISABLECHECK, HandleOnDisable);
        UpdateWish();
    }

    /// <summary>
    /// 对象释放时回调方法
    /// </summary>
    public override void Dispose()
    {
        // Calling HandleOnDisable with the root's own name removes the refresh listener and
        // releases the tracked effects before the enable and disable listeners themselves are
        // unregistered.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UEE_WISHUIENABLECHECK, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UEE_WISHUIDISABLECHECK, HandleOnDisable);

        AttributeList attrs = rootObj.GetComponent<AttributeList>();
        // The count of 4 matches the four buttons bound in InitInspector, at indexes 0 to 3 of
        // m_lstUIButton.
        for (int i = 0; i < 4; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrs.m_lstUIButton[i]);
        }

        // gameobject清空
        m_LeftCostPanel = null;
        // After these fields are nulled, a late UpdateWish call stops at its m_LeftCostPanel null
        // check instead of touching released objects.
        m_Tips = null;
        m_ExpBtn = null;
        m_MoneyBtn = null;
        m_ExpCostPanel = null;
        m_MoneyCostPanel = null;
        m_RightEffect = null;
        m_LeftEffect = null;
        m_FreeEff = null;
        m_XHCost = null;
        m_XHTip = null;
        m_XHMoneyCostPanel = null;
        m_XHMoneyBtn = null;
        m_XHEffect = null;
        m_FreeXHEff = null;

        // label清空
        m_WishMoneyLabel = null;
        m_WishExpLabel = null;
        m_ExpWishCostLabel = null;
        m_MoneyWishCostLabel = null;
        m_ExpWishCountLabel = null;
        m_MoneyWishCountLabel = null;
        m_MoneyWishFreeLabel = null;
        m_NextVipTipsExp = null;
        m_NextVipTipsMoney = null;
        m_WishLabel = null;
        m_XHMoneyLable = null;
        m_NextVipTipsXHMoney = null;
        m_XHMoneyWishCountLabel = null;
        m_XHMoneyWishFreeLabel = null;
        m_XHWishLabel = null;
        m_XHMoneyWishCostLabel = null;

        //其他变量
        ExpMdId = -1;
        MoneyMdId = -1;
        NoFree = false;
    }

    void HandleOnEnable(string str)
    {
        // Enable and disable events are broadcast with a name, and the handler acts only when
        // IsEqualObjName accepts it for this instance.
        if (!IsEqualObjName(str)) { return; }

        // While registered, every UEE_REFRESH_MISSIONDATA event reruns UpdateWish, so the counts
        // and costs follow changes to the mission data.
        CEventManager.Instance.RegisterEvent(EEventType.UEE_REFRESH_MISSIONDATA, UpdateWish);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) { return; }

        // Unregistering here means a hidden panel no longer refreshes. DeleteEffectByGroupName
        // then removes the wish effects tracked in effectList.
        CEventManager.Instance.UnRegisterEvent(EEventType.UEE_REFRESH_MISSIONDATA, UpdateWish);

        // 释放特效
        DeleteEffectByGroupName();
    }

    // 初始化界面
    private void InitInspector()
    {
        // The slots are positional. AttributeList must hold at least 15 game objects, 16 labels
        // and 4 buttons in exactly this order, or the indexing below throws or wires the wrong
        // widgets.
        AttributeList attrs = rootTransform.GetComponent<AttributeList>();
        System.Collections.Generic.List<UnityEngine.GameObject> lstGo = attrs.m_lstGameObj;
        m_LeftCostPanel = lstGo[0];
        m_Tips = lstGo[1];
        m_ExpBtn = lstGo[2];
        m_MoneyBtn = lstGo[3];
        m_ExpCostPanel = lstGo[4];
        m_MoneyCostPanel = lstGo[5];
        m_RightEffect = lstGo[6];
        m_LeftEffect = lstGo[7];
        m_FreeEff = lstGo[8];
        m_XHCost = lstGo[9];
        m_XHTip = lstGo[10];
        m_XHMoneyCostPanel = lstGo[11];
        m_XHMoneyBtn = lstGo[12];
        m_XHEffect = lstGo[13];
        m_FreeXHEff = lstGo[14];

        System.Collections.Generic.List<UILabel> lstLable = attrs .m_lstLabel;
        m_WishMoneyLabel = lstLable[0];
        m_WishExpLabel = lstLable[1];
        m_ExpWishCostLabel = lstLable[2];
        m_MoneyWishCostLabel = lstLable[3];
        m_ExpWishCountLabel = lstLable[4];
        m_MoneyWishCountLabel = lstLable[5];
        m_MoneyWishFreeLabel = lstLable[6];
        m_NextVipTipsExp = lstLable[7];
        m_NextVipTipsMoney = lstLable[8];
        m_WishLabel = lstLable[9];
        m_XHMoneyLable = lstLable[10];
        m_NextVipTipsXHMoney = lstLable[11];
        m_XHMoneyWishCountLabel = lstLable[12];
        m_XHMoneyWishFreeLabel = lstLable[13];
        m_XHWishLabel = lstLable[14];
        m_XHMoneyWishCostLabel = lstLable[15];

        System.Collections.Generic.List<UISprite> lstSprite = attrs.m_lstSprite;
        System.Collections.Generic.List<UIButton> lstButton = attrs.m_lstUIButton;
        // Button 0 closes the window. Buttons 1 to 3 send exp, money and XH wish requests, which
        // match RetType 1, 2 and 3 in the click handlers.
        lstButton[0].onClick.Add(new EventDelegate(OnClickCloseBtn));
        lstButton[1].onClick.Add(new EventDelegate(OnClickWishExp));      // 用修为许愿
        lstButton[2].onClick.Add(new EventDelegate(OnClickWishMoney));    // 用金钱许愿
        lstButton[3].onClick.Add(new EventDelegate(OnClickWishXHMoney));  // 用金钱许愿
    }

    /// <summary>
    /// Effect group names are only recorded here; the effect itself is created by the caller
    /// through EffectManager.
    /// </summary>
    public void AddEffectByGroupName(string name)
    {
        if (!effectList.Contains(name))
        {
            effectList.Add(name);
        }
    }

    public void DeleteEffectByGroupName()
    {
        // Each recorded group is removed through EffectManager, and the list is then cleared, so a
        // second call does nothing until new effects are added.
        for (int i = 0; i < effectList.Count; ++i)
        {
            // 移除 EffectLogic
            EffectManager.Instance.RemoveByGroupName(effectList[i]);
        }
        effectList.Clear();
    }

    public override void Update()
    {
        // Both countdowns run every frame, so the timer labels are rewritten once per frame while
        // the panel is alive.
        WishCountDown();
        XHWishCountDown();
    }

    public void XHWishCountDown()
    {
        // A tick of zero or less leaves the XH labels and panels untouched. Otherwise it is a
        // DateTime tick count for the next free XH wish.
        long lTick = GameManager.gameManager.PlayerDataPool.NextFreeXHWishTick;
        if (lTick > 0)
        {
            System.DateTime dt = new System.DateTime(lTick);
            // CurServerTime is in milliseconds and is scaled to ticks so the two DateTimes can be
            // compared. For example, 1000 ms becomes 10,000,000 ticks.
            System.DateTime dtNow = new System.DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
            if (dtNow < dt)
            {
                System.TimeSpan ts = dt - dtNow;
                m_XHWishLabel.text = StrDictionary.GetClientDictionaryString("#{1669291}");
                // Before the free time, the label shows the remaining time as hours, minutes and
                // seconds formatted by the dictionary string. Any tip effect under m_FreeXHEff is
                // destroyed.
                m_XHMoneyWishFreeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93116}", ts.Hours, ts.Minutes, ts.Seconds);

                // 移除特效
                NGUITools.DestroyChildren(m_FreeXHEff.transform);

                return;
            }
            else
            {
                m_XHMoneyWishFreeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93117}");
                // Once the free time is reached, the cost panel is hidden and the free tip is
                // shown in its place. UpdateWish reverses this when IshasFreeXHTime returns false.
                m_XHCost.SetActive(false);
                m_XHTip.gameObject.SetActive(true);
                m_XHWishLabel.text = StrDictionary.GetClientDictionaryString("#{1669289}");

                // This free tip effect is not added to effectList. It is removed by the
                // DestroyChildren call in the countdown branch, not by DeleteEffectByGroupName.
                if (!NoXhFree)
                {
                    NoXhFree = true;

                    // 播放特效
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_tip_01",
                        m_FreeXHEff, 0, "BG_UI_lingqu_01", -1, null);
                } 
            }
        }
    }

    public void WishCountDown()
    {
        // Same flow as XHWishCountDown, but for the money wish. It uses NextFreeWishTick,
        // m_LeftCostPanel, m_Tips, m_FreeEff and the NoFree flag.
        long lTick = GameManager.gameManager.PlayerDataPool.NextFreeWishTick;
        if (lTick > 0)
        {
            System.DateTime dt = new System.DateTime(lTick);
            System.DateTime dtNow = new System.DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
            if (dtNow < dt)
            {
                System.TimeSpan ts = dt - dtNow;
                m_WishLabel.text = StrDictionary.GetClientDictionaryString("#{1669288}");
                // The remaining time is dt minus the server time. For example, 1h 2m 3s left is
                // passed as 1, 2, 3.
                m_MoneyWishFreeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93116}", ts.Hours, ts.Minutes, ts.Seconds);

                // 移除特效
                NGUITools.DestroyChildren(m_FreeEff.transform);

                return;
            }
            else
            {
                m_MoneyWishFreeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93117}");
                // The money cost panel is swapped for the free tip. UpdateWish restores it
                // whenever IshasFreeTime is false.
                m_LeftCostPanel.SetActive(false);
                m_Tips.gameObject.SetActive(true);
                m_WishLabel.text = StrDictionary.GetClientDictionaryString("#{1669289}");

                if (NoFree == false)
                {
                    NoFree = true;

                    // 播放特效
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_tip_01",
                        m_FreeEff, 0, "BG_UI_lingqu_01", -1, null);
                } 
            }
        }
    }

    public bool IshasFreeTime()
    {
        // WishCountDown runs first, so asking this question also refreshes the money countdown
        // labels and may start the free tip effect. It returns true only when a positive tick has
        // been reached by server time; a tick of zero or less means no free wish.
        WishCountDown();

        long lTick = GameManager.gameManager.PlayerDataPool.NextFreeWishTick;
        if (lTick > 0)
        {
            System.DateTime dt = new System.DateTime(lTick);
            System.DateTime dtNow = new System.DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
            if (dtNow >= dt)
            {
                return true;
            }
        }
        return false;
    }

    public bool IshasFreeXHTime()
    {
        // Same as IshasFreeTime, but for the XH wish. XHWishCountDown runs first for its side
        // effects on the XH labels and effect.
        XHWishCountDown();

        long lTick = GameManager.gameManager.PlayerDataPool.NextFreeXHWishTick;
        if (lTick > 0)
        {
            System.DateTime dt = new System.DateTime(lTick);
            System.DateTime dtNow = new System.DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
            if (dtNow >= dt)
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateWish()
    {
        // m_LeftCostPanel is null both before InitInspector and after Dispose, so events in either
        // state are ignored.
        if (m_LeftCostPanel == null)
        {
            return;
        }

        // UEE_WISHPLUSCHECK is fired on every refresh, even when a missing table later stops the
        // method.
        CEventManager.Instance.FireEvent(EEventType.UEE_WISHPLUSCHECK);

        // Without free time the cost panel comes back and the free tip hides, undoing what
        // WishCountDown set when the time was reached.
        if (!IshasFreeTime())
        {
            m_LeftCostPanel.SetActive(true);
            m_Tips.gameObject.SetActive(false);
        }

        if (!IshasFreeXHTime())
        {
            m_XHCost.SetActive(true);
            m_XHTip.SetActive(false);
        }

        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        int lvl = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        Shark.Tab_ActivityBonus tBonus = Shark.DataInstance<Shark.Tab_ActivityBonus>.Instance.GetDataById(lvl);
        Shark.Tab_VIPLimit tVip3 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.Face);
        Shark.Tab_VIPLimit tVip4 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.Wish);
        Shark.Tab_VIPLimit tVip17 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.XHWish);
        Shark.Tab_WishBase tBase1 = Shark.DataInstance<Shark.Tab_WishBase>.Instance.GetDataById((int)Shark.EWishBase.Exp);
        Shark.Tab_WishBase tBase2 = Shark.DataInstance<Shark.Tab_WishBase>.Instance.GetDataById((int)Shark.EWishBase.Money);
        Shark.Tab_WishBase tBase3 = Shark.DataInstance<Shark.Tab_WishBase>.Instance.GetDataById((int)Shark.EWishBase.XHMoney);
        // If any table row is missing, nothing below is updated and the labels keep their previous
        // text.
        if (tVip3 == null || tBase1 == null || tBase2 == null || tVip4 == null || tBonus == null || tBase3 == null || tVip17 == null) { return; }

        // NGUI color tags wrap the award amount and the dictionary suffix. tBonus is looked up by
        // the player's level, and its ParamList[4] gives the exp amount.
        m_WishMoneyLabel.text = "[46FF3CFF]" + tBase2.AwardMoney.ToString() + "[E3D589FF]" + StrDictionary.GetClientDictionaryString("#{1669290}");
        m_WishExpLabel.text = "[46FF3CFF]" + ixlavo.hotfix.Utils.GetExpString(tBonus.ParamList[4]) + "[E3D589FF]" + StrDictionary.GetClientDictionaryString("#{1672003}");
        m_XHMoneyLable.text = "[46FF3CFF]" + tBase3.AwardMoney.ToString() + "[E3D589FF]" + StrDictionary.GetClientDictionaryString("#{1669292}");

        // Each mission value packs day * 1000 + count. For example, 19523004 gives refresh day
        // 19523 and a count of 4 wishes used.
        int nExp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)ExpMdId);     // 次数
        int nMoney = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)MoneyMdId);
        int nXHMoney = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)XHMoneyMdId);
        int nRefreshDayExp = nExp / 1000;
        int nRefreshDayMoney = nMoney / 1000;
        int nRefreshDayXHMoney = nXHMoney / 1000;
        // When CheckRefreshTime returns the stored day unchanged, the stored count is taken as
        // today's. Any other result treats the count as 0, so yesterday's uses don't reduce
        // today's quota.
        int nTempExp = Shark.TimeCheckHelp.CheckRefreshTime(nRefreshDayExp, Shark.ERefreshType.RefreshType_Day);
        int nExpNum;
        int nTempMoney = Shark.TimeCheckHelp.CheckRefreshTime(nRefreshDayMoney, Shark.ERefreshType.RefreshType_Day);
        int nTempXHMoney = Shark.TimeCheckHelp.CheckRefreshTime(nRefreshDayXHMoney, Shark.ERefreshType.RefreshType_Day);
        int nMoneyNum;
        int nXHMoneyNum;
        if (nTempExp == nRefreshDayExp)     // 今日的数据
        {
            nExpNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)ExpMdId) % 1000;
        }
        else
        {
            nExpNum = 0;
        }

        if(nTempMoney == nRefreshDayMoney)     // 今日的数据
        {
            nMoneyNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)MoneyMdId) % 1000;
        }
        else
        {
            nMoneyNum = 0;
        }

        if(nTempXHMoney == nRefreshDayXHMoney)
        {
            nXHMoneyNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)XHMoneyMdId) % 1000;
        }
        else
        {
            nXHMoneyNum = 0;
        }

        // VIPList is indexed by VIP level, so VipLvl must be below each list's Count. The
        // remaining count is the quota minus today's uses. For example, a quota of 5 with 2 used
        // leaves 3.
        int nTotalExp = tVip3.VIPList[vipLevel];
        int nTotalMoney = tVip4.VIPList[vipLevel];
        int nTotalXHMoney = tVip17.VIPList[vipLevel]; // vip配置
        int nOperationTimesExp = nTotalExp - nExpNum;
        int nOperationTimesMoney = nTotalMoney - nMoneyNum;
        int nTotalOperationTimesXHMoney = nTotalXHMoney - nXHMoneyNum;

        // The exp wish has no free path, so it is marked as exhausted as soon as no uses remain.
        // The button swaps its "have" sprite for "no", the cost panel hides, and the next-VIP tip
        // appears.
        if (nOperationTimesExp <= 0)
        {
            UpdateNextTips(1);
            m_ExpCostPanel.SetActive(false);
            m_ExpBtn.transform.Find("no").GetComponent<UISprite>().gameObject.SetActive(true);
            m_ExpBtn.transform.Find("have").GetComponent<UISprite>().gameObject.SetActive(false);
            m_NextVipTipsExp.gameObject.SetActive(true);
        }

        // The money wish is marked exhausted only when no uses remain and no free wish is
        // available. IshasFreeTime is called again here, which reruns WishCountDown.
        if (nOperationTimesMoney <= 0 && !IshasFreeTime())
        {
            UpdateNextTips(2);
            m_MoneyCostPanel.SetActive(false);
            m_MoneyBtn.transform.Find("no").GetComponent<UISprite>().gameObject.SetActive(true);
            m_MoneyBtn.transform.Find("have").GetComponent<UISprite>().gameObject.SetActive(false);
            m_NextVipTipsMoney.gameObject.SetActive(true);
        }

        // Same rule for the XH wish, using its own free time check.
        if (nTotalOperationTimesXHMoney <= 0 && !IshasFreeXHTime())
        {
            UpdateNextTips(3);
            m_XHMoneyCostPanel.SetActive(false);
            m_XHMoneyBtn.transform.Find("no").GetComponent<UISprite>().gameObject.SetActive(true);
            m_XHMoneyBtn.transform.Find("have").GetComponent<UISprite>().gameObject.SetActive(false);
            m_NextVipTipsXHMoney.gameObject.SetActive(true);
        }

        // 更新可操作的次数
        if (nOperationTimesExp == 0)
        {
            // A remaining count of exactly 0 gets a separate color tag before the number, while
            // the total keeps the normal tag. Negative counts fall into the else branch.
            m_ExpWishCountLabel.text = "[FF0A0AFF]" + nOperationTimesExp.ToString() + "[1851A6FF]/" + nTotalExp.ToString();
        }
        else
        {
            m_ExpWishCountLabel.text = "[1851A6FF]" + nOperationTimesExp.ToString() + "/" + nTotalExp.ToString();
        }
        if (nOperationTimesMoney == 0)
        {
            m_MoneyWishCountLabel.text = "[FF0A0AFF]" + nOperationTimesMoney.ToString() + "[1851A6FF]/" + nTotalMoney.ToString();
        }
        else
        {
            m_MoneyWishCountLabel.text = "[1851A6FF]" + nOperationTimesMoney.ToString() + "/" + nTotalMoney.ToString();
        }
        if (nTotalOperationTimesXHMoney == 0)
        {
            m_XHMoneyWishCountLabel.text = "[FF0A0AFF]" + nTotalOperationTimesXHMoney.ToString() + "[1851A6FF]/" + nTotalXHMoney.ToString();
        }
        else
        {
            m_XHMoneyWishCountLabel.text = "[1851A6FF]" + nTotalOperationTimesXHMoney.ToString() + "/" + nTotalXHMoney.ToString();
        }
        
        // 更新消耗
        if (nExpNum < tBase1.ConsumMoneyList.Count)
        {
            // The cost is the ConsumMoneyList entry at today's use count. It is colored by whether
            // GetMoney_YuanBao can pay it; all three wish kinds check that same balance.
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tBase1.ConsumMoneyList[nExpNum])
                m_ExpWishCostLabel.text = "[FF0A0AFF]" + tBase1.ConsumMoneyList[nExpNum].ToString();
            else
                m_ExpWishCostLabel.text = "[1851A6FF]" + tBase1.ConsumMoneyList[nExpNum].ToString();
        }
        else
        {
            // Past the end of the list, the last entry is used. For example, with costs [10, 20,
            // 50] and 5 uses, the shown cost is 50. An empty list would fail here.
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tBase1.ConsumMoneyList[tBase1.ConsumMoneyList.Count - 1])
                m_ExpWishCostLabel.text = "[FF0A0AFF]" + tBase1.ConsumMoneyList[tBase1.ConsumMoneyList.Count - 1].ToString();
            else
                m_ExpWishCostLabel.text = "[1851A6FF]" + tBase1.ConsumMoneyList[tBase1.ConsumMoneyList.Count - 1].ToString();
        }

        if (nMoneyNum < tBase2.ConsumMoneyList.Count)
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tBase2.ConsumMoneyList[nMoneyNum])
                m_MoneyWishCostLabel.text = "[FF0A0AFF]" + tBase2.ConsumMoneyList[nMoneyNum].ToString();
            else
                m_MoneyWishCostLabel.text = "[1851A6FF]" + tBase2.ConsumMoneyList[nMoneyNum].ToString();
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tBase2.ConsumMoneyList[tBase2.ConsumMoneyList.Count - 1])
                m_MoneyWishCostLabel.text = "[FF0A0AFF]" + tBase2.ConsumMoneyList[tBase2.ConsumMoneyList.Count - 1].ToString();
            else
                m_MoneyWishCostLabel.text = "[1851A6FF]" + tBase2.ConsumMoneyList[tBase2.ConsumMoneyList.Count - 1].ToString();
        }

        if (nXHMoneyNum < tBase3.ConsumMoneyList.Count)
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tBase3.ConsumMoneyList[nXHMoneyNum])
                m_XHMoneyWishCostLabel.text = "[FF0A0AFF]" + tBase3.ConsumMoneyList[nXHMoneyNum].ToString();
            else
                m_XHMoneyWishCostLabel.text = "[1851A6FF]" + tBase3.ConsumMoneyList[nXHMoneyNum].ToString();
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < tBase3.ConsumMoneyList[tBase3.ConsumMoneyList.Count - 1])
                m_XHMoneyWishCostLabel.text = "[FF0A0AFF]" + tBase3.ConsumMoneyList[tBase3.ConsumMoneyList.Count - 1].ToString();
            else
                m_XHMoneyWishCostLabel.text = "[1851A6FF]" + tBase3.ConsumMoneyList[tBase3.ConsumMoneyList.Count - 1].ToString();
        }
    }

    /// <summary>
    /// Type 1, 2 and 3 select the exp, money and XH VIP limit rows and their tip labels. Any other
    /// value changes nothing. There is no null check, so callers must have checked the rows exist,
    /// as UpdateWish does.
    /// </summary>
    public void UpdateNextTips(int Type)
    {
        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;

        if (Type == 1) // 修为
        {
            Shark.Tab_VIPLimit tVip3 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.Face);
            bool isFind = false;
            // The scan goes upward from the current VIP level to the first level whose quota is
            // higher. With VIPList [1, 1, 2, 3] and level 0, it shows level 2 and an increase of
            // 1. If no higher quota exists, the fallback text is shown.
            for (int i = vipLevel; i < tVip3.VIPList.Count; ++i)
            {
                if (tVip3.VIPList[i] > tVip3.VIPList[vipLevel])
                {
                    m_NextVipTipsExp.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93114}", i, tVip3.VIPList[i] - tVip3.VIPList[vipLevel]);
                    isFind = true;
                    break;
                }
            }

            if (!isFind)
            {
                m_NextVipTipsExp.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93115}");
            }
        }
        else if(Type == 2) // 金钱
        {
            Shark.Tab_VIPLimit tVip4 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.Wish);
            bool isFind = false;
            for (int i = vipLevel; i < tVip4.VIPList.Count; ++i)
            {
                if (tVip4.VIPList[i] > tVip4.VIPList[vipLevel])
                {
                    m_NextVipTipsMoney.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93114}", i, tVip4.VIPList[i] - tVip4.VIPList[vipLevel]);
                    isFind = true;
                    break;
                }
            }

            if (!isFind)
            {
                m_NextVipTipsMoney.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93115}");
            }
        }
        else if (Type == 3)
        {
            Shark.Tab_VIPLimit tVip17 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.XHWish);
            bool isFind = false;
            for (int i = vipLevel; i < tVip17.VIPList.Count; ++i)
            {
                if (tVip17.VIPList[i] > tVip17.VIPList[vipLevel])
                {
                    m_NextVipTipsXHMoney.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93114}", i, tVip17.VIPList[i] - tVip17.VIPList[vipLevel]);
                    isFind = true;
                    break;
                } 
            }

            if (!isFind)
            {
                m_NextVipTipsXHMoney.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{93115}");
            }
        }
    }

    /// <summary>
    /// Money wish request flow: the count is unpacked as in UpdateWish, today's cost is chosen, and
    /// then either the request is sent or one tip explains why not.
    /// </summary>
    public void OnClickWishMoney()
    {
        // 播放按钮音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        Shark.Tab_VIPLimit tVip4 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.Wish);
        Shark.Tab_WishBase tBase2 = Shark.DataInstance<Shark.Tab_WishBase>.Instance.GetDataById((int)Shark.EWishBase.Money);
        if (tVip4 == null || tBase2 == null) { return; }

        int nMoney = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)MoneyMdId);
        int nRefreshDay = nMoney / 1000;
        int nTemp = Shark.TimeCheckHelp.CheckRefreshTime(nRefreshDay, Shark.ERefreshType.RefreshType_Day);
        int nMoneyNum;
        if (nTemp == nRefreshDay)     // 今日的数据
        {
            nMoneyNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)MoneyMdId) % 1000;
        }
        else
        {
            nMoneyNum = 0;
        }

        // This is the same quota minus today's uses as in UpdateWish, so the button and the
        // display agree on what remains.
        int nOperationTimes = tVip4.VIPList[vipLevel] - nMoneyNum;
        int nYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();

        // The cost index is clamped to the last list entry, so use counts past the table's length
        // keep paying the final cost.
        int nCount = nMoneyNum;
        if (nCount >= tBase2.ConsumMoneyList.Count)
        {
            nCount = tBase2.ConsumMoneyList.Count - 1;
        }
        // A free wish sends the request even with no paid uses left or too little money. Otherwise
        // both affordability and a positive remaining count are required. RetType 2 marks the
        // money wish.
        if ((nYuanBao >= tBase2.ConsumMoneyList[nCount] && nOperationTimes > 0) || IshasFreeTime())
        {
            SetLeftEffect();
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask();
            msg.RetType = 2;
            Shark.NetworkSystem.Instance.SendMessage(msg);
            return;
        }

        // When no uses remain, the quota tip takes priority, so the money tip below is only
        // reached when uses remain but the cost can't be paid.
        if (nOperationTimes <= 0)
        {
            MessageTipManager.ShowTips(90011);
            return;
        }
        // 银两不足
        if (nYuanBao < tBase2.ConsumMoneyList[nCount])
        {
            MessageTipManager.ShowTips(93118);         
        }
    }

    /// <summary>
    /// Same flow as OnClickWishMoney, but for the XH wish. It uses the XHWish VIP row, the XHMoney
    /// wish base row, XHMoneyMdId, IshasFreeXHTime and RetType 3.
    /// </summary>
    public void OnClickWishXHMoney()
    {
        // 播放按钮音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        Shark.Tab_VIPLimit tVip17 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.XHWish);
        Shark.Tab_WishBase tBase2 = Shark.DataInstance<Shark.Tab_WishBase>.Instance.GetDataById((int)Shark.EWishBase.XHMoney);
        if (tVip17 == null || tBase2 == null) { return; }

        int nMoney = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)XHMoneyMdId);
        int nRefreshDay = nMoney / 1000;
        int nTemp = Shark.TimeCheckHelp.CheckRefreshTime(nRefreshDay, Shark.ERefreshType.RefreshType_Day);
        int nMoneyNum;
        if (nTemp == nRefreshDay)     // 今日的数据
        {
            nMoneyNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)XHMoneyMdId) % 1000;
        }
        else
        {
            nMoneyNum = 0;
        }

        int nOperationTimes = tVip17.VIPList[vipLevel] - nMoneyNum;
        int nYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();

        int nCount = nMoneyNum;
        if (nCount >= tBase2.ConsumMoneyList.Count)
        {
            nCount = tBase2.ConsumMoneyList.Count - 1;
        }
        // A free XH wish bypasses both the cost check and the remaining-count check; the request
        // is sent with the XH effect played.
        if ((nYuanBao >= tBase2.ConsumMoneyList[nCount] && nOperationTimes > 0) || IshasFreeXHTime())
        {
            SetXHEffect();
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask();
            msg.RetType = 3;
            Shark.NetworkSystem.Instance.SendMessage(msg);
            return;
        }

        if (nOperationTimes <= 0)
        {
            MessageTipManager.ShowTips(90011);
            return;
        }
        // 银两不足
        if (nYuanBao < tBase2.ConsumMoneyList[nCount])
        {
            MessageTipManager.ShowTips(93118);
        }
    }

    /// <summary>
    /// Closes the UI registered under id 447 after playing the close sound.
    /// </summary>
    public void OnClickCloseBtn()
    {
        // 播放按钮音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);

        UIManager.CloseUI(447);
    }

    /// <summary>
    /// The exp wish has no free check, so a request goes out only when the cost is affordable and
    /// at least one use remains today.
    /// </summary>
    public void OnClickWishExp()
    {
        // 播放按钮音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        Shark.Tab_VIPLimit tVip3 = Shark.DataInstance<Shark.Tab_VIPLimit>.Instance.GetDataById((int)Shark.EVIPLimit.Face);
        Shark.Tab_WishBase tBase1 = Shark.DataInstance<Shark.Tab_WishBase>.Instance.GetDataById((int)Shark.EWishBase.Exp);
        if (tVip3 == null || tBase1 == null) { return; }

        int nExp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)ExpMdId);
        int nRefreshDay = nExp / 1000;
        int nTemp = Shark.TimeCheckHelp.CheckRefreshTime(nRefreshDay, Shark.ERefreshType.RefreshType_Day);
        int nExpNum;
        if (nTemp == nRefreshDay)     // 今日的数据
        {
            nExpNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)ExpMdId) % 1000;
        }
        else
        {
            nExpNum = 0;
        }

        int nOperationTimes = tVip3.VIPList[vipLevel] - nExpNum;    
        int nYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();         // 当前绿票

        int nCount = nExpNum;
        if (nCount >= tBase1.ConsumMoneyList.Count)
        {
            nCount = tBase1.ConsumMoneyList.Count - 1;
        }
        // RetType 1 marks the exp wish. The right-side effect plays before the message is sent, so
        // it does not wait for the reply.
        if (nYuanBao >= tBase1.ConsumMoneyList[nCount] && nOperationTimes > 0)
        {
            SetRightEffect();
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask();
            msg.RetType = 1; // 修为
            Shark.NetworkSystem.Instance.SendMessage(msg);
            return;
        }
        if (nOperationTimes <= 0)
        {
            MessageTipManager.ShowTips(90011);
            return;
        }
        // 银两不足
        if (nYuanBao < tBase1.ConsumMoneyList[nCount])
        {
            MessageTipManager.ShowTips(93118);         
        }
    }

    // 下面是特效
    public void SetLeftEffect()
    {
        // The three Set*Effect methods create the same effect under different parents:
        // m_LeftEffect for money, m_XHEffect for XH and m_RightEffect for exp.
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_qiyuan_01",
            m_LeftEffect, 0, "BG_UI_qiyuan_01", -1, null);
        // The group name is recorded so DeleteEffectByGroupName can remove this effect when the
        // panel is disabled or disposed.
        AddEffectByGroupName("BG_UI_qiyuan_01");
    }

    public void SetXHEffect()
    {
        // Same effect and group as SetLeftEffect, parented under the XH effect anchor.
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_qiyuan_01",
            m_XHEffect, 0, "BG_UI_qiyuan_01", -1, null);
        AddEffectByGroupName("BG_UI_qiyuan_01");
    }

    public void SetRightEffect()
    {
        // Same effect and group again, parented under the right-side anchor used by the exp wish.
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_qiyuan_01",
            m_RightEffect, 0, "BG_UI_qiyuan_01", -1, null);
        AddEffectByGroupName("BG_UI_qiyuan_01");
    }
}
