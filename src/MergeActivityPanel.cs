/*
 * Runs a tabbed activity panel with three content panels: sign-in, recharge and drop. Each tab is
 * kept only while the server clock lies inside its time window from ServerCfg. Awake binds widgets
 * from the AttributeList by index, attaches a sub-component to each content panel and registers
 * show and close handlers. It then picks the first tab, either from the UI cache written by
 * SetActiveContentTab or from GetActivity. Every tab change ends in SetActiveContentTab, which
 * hides all panels, resets the tab buttons, shows the chosen one and records m_currentTabIndex.
 * Update forwards a per-frame countdown call to whichever content panels are visible.
 */
using Games.GlobeDefine;
using Shark;
using static Shark.GC_DispatchEventList;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MergeActivityPanel : ComponentBase
{
    private UIGrid m_Grid;
    private GameObject RightTabBtns;
    private GameObject m_RechargePanel;
    private GameObject m_panelContainer;

    private GameObject m_RechargeGiftTag;
    private GameObject m_RechargeGiftRedPoint;

    private GameObject m_FestivalSignInPanel;
    private GameObject m_FestivalSignInTag;
    private GameObject m_FestivalSignInRedPoint;

    private GameObject m_FestivalDropPanel;
    private GameObject m_FestivalDropTag;
    private GameObject m_FestivalDropRedPoint;

    /// <summary>
    /// The only record of the shown tab. The click handlers compare against it so that clicking the
    /// tab already open does not rebuild it, and SetActiveContentTab caches it for the next open.
    /// </summary>
    private GameDefine_Globe.EXianYuPanelTag m_currentTabIndex;
    public const int YuanBaoInvestOpen = 100;
    public const int YuanBaoInvestEnd = 350;

    private GameObject m_CurTabObj;

    private MergeExpAddAct m_Exp;

    private MergeRecharge m_Re;

    private MergeSignIn m_Sign;

    /// <summary>
    /// Binds fields by position in the root's AttributeList, so the list order on the object must
    /// match these indices exactly; a shorter list throws here. Buttons 0 to 3 get the close,
    /// sign-in, recharge and drop handlers.
    /// </summary>
    private void InitInspector()
    {
        AttributeList componentInChildren = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = componentInChildren.m_lstGameObj;
        this.m_Grid = lstGameObj[0].GetComponent<UIGrid>();
        this.RightTabBtns = lstGameObj[1];
        this.m_RechargePanel = lstGameObj[2];
        this.m_panelContainer = lstGameObj[3];
        this.m_RechargeGiftTag = lstGameObj[4];
        this.m_RechargeGiftRedPoint = lstGameObj[5];
        this.m_FestivalSignInPanel = lstGameObj[6];
        this.m_FestivalSignInTag = lstGameObj[7];
        this.m_FestivalSignInRedPoint = lstGameObj[8];
        this.m_FestivalDropPanel = lstGameObj[9];
        this.m_FestivalDropTag = lstGameObj[10];
        this.m_FestivalDropRedPoint = lstGameObj[11];
        List<UISprite> lstSprite = componentInChildren.m_lstSprite;
        List<UILabel> lstLabel = componentInChildren.m_lstLabel;
        List<UIButton> lstUIButton = componentInChildren.m_lstUIButton;
        lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickClose)));
        lstUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchFestivalSignIn)));
        lstUIButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchRechargeTag)));
        lstUIButton[3].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchFestivalDropTag)));
    }

    /// <summary>
    /// Chooses the initial tab. Awake calls it directly after all three sub-components are attached
    /// and the tags have been shown or destroyed.
    /// </summary>
    private void Start()
    {
        // The cached value is reduced modulo 20 and reused as a tab. For example, a cache of 45
        // gives tab 5. A negative cache such as -1 stays -1 under C# remainder rules and falls
        // through to GetActivity.
        int cachedTab = UIManager.GetCacheUIInfo() % 20;
        if (cachedTab >= 0)
        {
            this.SwitchTab((GameDefine_Globe.EXianYuPanelTag)cachedTab);
        }
        else
        {
            // Falls back to the first open activity only when no tab is set yet. If no window is
            // open, nothing is shown.
            if (this.m_currentTabIndex == GameDefine_Globe.EXianYuPanelTag.XianYuNull)
            {
                GameDefine_Globe.EXianYuPanelTag activity = this.GetActivity();
                if (activity != GameDefine_Globe.EXianYuPanelTag.XianYuNull)
                {
                    this.SetActiveContentTab(activity);
                }
            }
        }
    }

    /// <summary>
    /// Order matters. InitInspector must run before CheckAndAddComp reads the panel fields.
    /// HandleOnEnable is called directly with this object's own name, so the tags and event
    /// handlers are set up without waiting for an OnShowWeiJieKai event.
    /// </summary>
    public override void Awake()
    {
        this.InitInspector();
        this.m_Exp = base.CheckAndAddComp<MergeExpAddAct>(this.m_FestivalDropPanel, true, null);
        this.m_Re = base.CheckAndAddComp<MergeRecharge>(this.m_RechargePanel, true, null);
        this.HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnShowWeiJieKai, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnCloseWeiJieKai, new MyEventHandler<string>(this.HandleOnDisable));
        // m_Sign is attached after HandleOnEnable but before Start. It therefore exists by the
        // time SetActiveContentTab can show the sign-in panel and Update can call its CountDown.
        m_Sign = base.CheckAndAddComp<MergeSignIn>(this.m_FestivalSignInPanel, true, null);
        this.Start();
        // Sends the activity request once on open; CheckRedPoint sends it again on every red-point
        // refresh.
        this.GetActivityRankData();
    }

    /// <summary>
    /// Runs the same teardown as a close event for this object, then removes the show and close
    /// handlers registered in Awake. Each removal passes a new delegate bound to the same method.
    /// </summary>
    public override void Dispose()
    {
        this.HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnShowWeiJieKai, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnCloseWeiJieKai, new MyEventHandler<string>(this.HandleOnDisable));
    }
    public override void Update()
    {
        // Returns early when the sign-in panel reference is missing, before any panel's activeSelf
        // is read.
        if (m_FestivalSignInPanel == null)
        {
            return;
        }
        // Each visible content panel gets its countdown tick once per frame; hidden panels are not
        // ticked.
        if (this.m_FestivalSignInPanel.activeSelf)
        {
            this.m_Sign.CountDown();
        }

        if (this.m_RechargePanel.activeSelf)
        {
            this.m_Re.RechargeDown();
        }
        if (this.m_FestivalDropPanel.activeSelf)
        {
            this.m_Exp.CountDown();
        }
    }

    /// <summary>
    /// 活动信息
    /// </summary>
    public void GetActivityRankData()
    {
        // Asks the server about time-limited activity id 4. This method neither waits for nor
        // reads a reply.
        GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask cG_TimeLimitActivity_Ask = new GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        cG_TimeLimitActivity_Ask.TimeLimitActivityId = 4;
        NetworkSystem.Instance.SendMessage(cG_TimeLimitActivity_Ask);
    }

    /// <summary>
    /// Picks the tab to open by fixed priority: sign-in first, then recharge (XianYuYueKAGift),
    /// then drop. If the sign-in and drop windows both cover now, sign-in wins. XianYuNull means no
    /// window is open.
    /// </summary>
    public GameDefine_Globe.EXianYuPanelTag GetActivity()
    {
        if (this.IsOpenSignIn())
        {
            return GameDefine_Globe.EXianYuPanelTag.XianYuFestivalSignIn;
        }
        if (this.IsOpenActivityReCharge())
        {
            return GameDefine_Globe.EXianYuPanelTag.XianYuYueKAGift;
        }
        if (this.IsOpenFestivalDrop())
        {
            return GameDefine_Globe.EXianYuPanelTag.XianYuFestivalDrop;
        }

        return GameDefine_Globe.EXianYuPanelTag.XianYuNull;
    }

    public bool IsOpenSignIn()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        // CurServerTime times 10000 gives DateTime ticks of 100 ns each, so the value is read as
        // milliseconds: 1 ms becomes 10000 ticks. The window includes its start and excludes its
        // end, so at exactly MergeSignInEndTime this returns false.
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        if (now >= serverCfg.MergeSignInStartTime && now < serverCfg.MergeSignInEndTime)
        {
            return true;
        }

        return false;
    }

    public bool IsOpenFestivalMonster()
    {
        return false;
    }

    public bool IsOpenFestivalDrop()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        // Same millisecond-to-tick conversion and start-inclusive, end-exclusive window as
        // IsOpenSignIn, using the MergeExpAdd times.
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        if (now >= serverCfg.MergeExpAddStartTime && now < serverCfg.MergeExpAddEndTime)
        {
            return true;
        }

        return false;
    }

    public bool IsOpenFestivalShop()
    {
        return false;
    }

    /// <summary>
    /// 限时抢购
    /// </summary>
    /// <returns></returns>
    public bool IsOpenXianShiQiangGou()
    {
        return false;
    }

    public bool IsOpenActivityReCharge()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        // Same window rule again, using the MergeReCharge times.
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        if (now >= serverCfg.MergeReChargeStartTime && now < serverCfg.MergeReChargeEndTime)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 烟花宝箱
    /// </summary>
    /// <returns></returns>
    public bool IsOpenActivityFireWorks()
    {
        return false;
    }

    /// <summary>
    /// 全民嗨起来
    /// </summary>
    /// <returns></returns>
    public bool IsOpenActivityAllPeople()
    {
        return false;
    }

    public bool IsOpenActivityRank()
    {
        return false;
    }

    public bool IsOpenOneRecharge()
    {
        return false;
    }

    public bool IsOpenOneConsume()
    {
        return false;
    }

    public bool IsOpenTotalConsume()
    {
        return false;
    }

    public bool IsOpenTotalRecharge()
    {
        return false;
    }

    public bool IsTianXingBaoGe()
    {
        return false;
    }

    public bool IsOpenTreasurePlace()
    {
        return false;
    }

    /// <summary>
    /// Handles OnShowWeiJieKai for any panel and acts only when base.IsEqualObjName accepts the
    /// given name. Each of the three tags is shown if its window is open now and destroyed
    /// otherwise. The grid is then repositioned so the remaining tags lay out without gaps.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        this.CheckRedPoint();
        // Registered here and removed in HandleOnDisable, so these handlers are active only
        // between a matching show and close.
        CEventManager.Instance.RegisterEvent(EEventType.CheckActivityAllPeopleInfo, new MyEventHandler(this.CheckRedPoint));
        if (!IsOpenActivityReCharge())
        {
            UnityEngine.Object.DestroyImmediate(m_RechargeGiftTag);
        }
        else
        {
            m_RechargeGiftTag.SetActive(true);
        }
        if (!IsOpenSignIn())
        {
            UnityEngine.Object.DestroyImmediate(m_FestivalSignInTag);
        }
        else
        {
            m_FestivalSignInTag.SetActive(true);
        }
        if (!IsOpenFestivalDrop())
        {
            UnityEngine.Object.DestroyImmediate(m_FestivalDropTag);
        }
        else
        {
            m_FestivalDropTag.SetActive(true);
        }
        this.m_Grid.Reposition();
        CEventManager.Instance.RegisterEvent(EEventType.ActivityFestivalShopUpdate, new MyEventHandler(this.SwitchShop));
        CEventManager.Instance.RegisterEvent(EEventType.ActivityFireworksChange, new MyEventHandler(this.SwitchFireWorks));
        CEventManager.Instance.RegisterEvent(EEventType.OpenChongZhiActivity, new MyEventHandler(this.SwicthDuanWuPanel));
    }

    /// <summary>
    /// Undoes exactly the four registrations made in HandleOnEnable, behind the same name check.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ActivityFestivalShopUpdate, new MyEventHandler(this.SwitchShop));
        CEventManager.Instance.UnRegisterEvent(EEventType.CheckActivityAllPeopleInfo, new MyEventHandler(this.CheckRedPoint));
        CEventManager.Instance.UnRegisterEvent(EEventType.ActivityFireworksChange, new MyEventHandler(this.SwitchFireWorks));
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenChongZhiActivity, new MyEventHandler(this.SwicthDuanWuPanel));
    }
    /// <summary>
    /// Uses the player's EMDI_TotalChargeGold value as a group key. If Tab_YuanBaoInvestType has no
    /// row for it, UI 340 is closed and false is returned. Otherwise each Tab_YuanBaoInvest row
    /// whose ID divided by 100 equals the key is checked, with ID modulo 100 as the bit index; for
    /// key 12, row 1203 tests index 3. The first row whose bit is still clear returns true.
    /// </summary>
    public bool IsCanYuanBaoInvest()
    {
        int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_TotalChargeGold);
        if (DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(missionDataById) == null)
        {
            UIManager.CloseUI(340, true, false, null, new object[0]);
            return false;
        }
        foreach (KeyValuePair<int, Tab_YuanBaoInvest> current in DataInstance<Tab_YuanBaoInvest>.Instance.GetData())
        {
            if (current.Value.ID / 100 == missionDataById)
            {
                int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                int index = current.Value.ID % 100;
                if (this.GetYuanBaoInvest(index))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when bit (Index &amp; 31) of EMDI_MultiPurposeFlag2 is clear. The mask keeps the shift
    /// within 0 to 31, so Index 35 tests bit 3. With a flag value of 5 (bits 0 and 2 set), 5 &amp;
    /// 8 is 0 and the result is true.
    /// </summary>
    public bool GetYuanBaoInvest(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MultiPurposeFlag2) & 1 << (Index & 31)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the three content panels. SetActiveContentTab calls this first, so at most one of them
    /// is visible after a switch.
    /// </summary>
    private void CloseAllPanel()
    {
        this.m_FestivalSignInPanel.SetActive(false);
        this.m_RechargePanel.SetActive(false);
        this.m_FestivalDropPanel.SetActive(false);
    }

    /// <summary>
    /// Central tab switch. Every child of RightTabBtns must have ActivityBtn and InactiveBtn
    /// children, because they are looked up without a null check. The chosen tab is found by its
    /// enum name, so the tab XianYuFestivalDrop needs a child named XianYuFestivalDrop.
    /// </summary>
    private void SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag tabIndex)
    {
        this.CloseAllPanel();
        for (int i = 0; i < this.RightTabBtns.transform.childCount; i++)
        {
            this.RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            this.RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }
        // If no tab button carries this enum name, UI 340 is closed and the method returns before
        // m_currentTabIndex and the cache are updated. Every panel is then left hidden and every
        // button inactive.
        if (this.RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn") == null)
        {
            UIManager.CloseUI(340, true, false, null, new object[0]);
            return;
        }
        this.RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
        this.RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
        switch (tabIndex)
        {
            case GameDefine_Globe.EXianYuPanelTag.XianYuFestivalSignIn:
                {
                    this.m_FestivalSignInPanel.SetActive(true);
                    this.SetTabBtn(this.m_FestivalSignInTag.transform, true);
                    break;
                }
            case GameDefine_Globe.EXianYuPanelTag.XianYuRecharge:
                {
                    // Tabs without their own panel here only store a code (101 to 104) in
                    // PlayerDataPool.RechargeAndConsume or fire an event. None of the three
                    // content panels is shown for them.
                    GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 101;
                    this.RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
                    this.RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
                    break;
                }
            case GameDefine_Globe.EXianYuPanelTag.XianYuOneConsume:
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 102;
                break;
            case GameDefine_Globe.EXianYuPanelTag.XianYuTotalRecharge:
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 103;
                break;
            case GameDefine_Globe.EXianYuPanelTag.XianYuTotalConsume:
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 104;
                break;
            case GameDefine_Globe.EXianYuPanelTag.XianYuYueKAGift:
                this.m_RechargePanel.SetActive(true);
                break;
            case GameDefine_Globe.EXianYuPanelTag.XianYuAllPeople:
                CEventManager.Instance.FireEvent(EEventType.ActivityAllPeopleRefresh);
                break;
            case GameDefine_Globe.EXianYuPanelTag.XianYuFestivalDrop:
                this.SetTabBtn(this.m_FestivalDropTag.transform.transform, true);
                this.m_FestivalDropPanel.SetActive(true);
                break;
        }
        // The tab is recorded and cached only after a successful switch. Start reads this cache
        // back modulo 20 on the next open.
        this.m_currentTabIndex = tabIndex;
        UIManager.AddCacheUIInfo((int)this.m_currentTabIndex);
        this.m_Grid.Reposition();
    }
    /// <summary>
    /// Shows exactly one of the two button states under trans: ActivityBtn when nActive is true,
    /// InactiveBtn otherwise. Missing children are skipped, unlike in the loops of
    /// SetActiveContentTab and RemakeBtn.
    /// </summary>
    private void SetTabBtn(Transform trans, bool nActive)
    {
        Transform transform = null;
        transform = trans.Find("InactiveBtn");
        if (transform != null)
        {
            transform.gameObject.SetActive(!nActive);
        }
        transform = trans.Find("ActivityBtn");
        if (transform != null)
        {
            transform.gameObject.SetActive(nActive);
        }
    }

    private void SwitchTab(GameDefine_Globe.EXianYuPanelTag type)
    {
        this.SetActiveContentTab(type);
    }

    /// <summary>
    /// Event handler. The m_Grid check keeps it from acting before InitInspector has bound the
    /// widgets; the same guard recurs in the handlers below.
    /// </summary>
    public void SwitchShop()
    {
        if (this.m_Grid == null)
        {
            return;
        }
        if (this.IsOpenFestivalShop())
        {
            this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuFestivalShop);
        }
    }

    public void SwitchFireWorks()
    {
        if (this.m_Grid == null)
        {
            return;
        }
        if (this.IsOpenActivityFireWorks())
        {
            this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuFireWorksShop);
        }
    }

    public void SwitchOneRechargeOnClick()
    {
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuRecharge);
    }

    public void SwitchOneConsumeOnClick()
    {
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuOneConsume);
    }

    public void SwitchTotalRechargeOnClick()
    {
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuTotalRecharge);
    }

    public void SwitchTotalConsumeOnClick()
    {
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuTotalConsume);
    }

    public void SwitchTianXingBaoGeOnClick()
    {
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuTianXingBaoGe);
    }

    public void SwitchXianShiQiangGouOnClick()
    {
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuXianShiQiangGou);
    }

    public void SwicthTreasurePlacePanel()
    {
        if (this.m_Grid == null)
        {
            return;
        }
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuTreasurePlace);
    }

    /// <summary>
    /// Handler for OpenChongZhiActivity: opens the sign-in tab once the widgets are bound.
    /// </summary>
    public void SwicthDuanWuPanel()
    {
        if (this.m_Grid == null)
        {
            return;
        }
        this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuFestivalSignIn);
    }

    /// <summary>
    /// Hides the content container, then plays sound effect 22002 and closes UI 407.
    /// </summary>
    public void OnClickClose()
    {
        this.m_panelContainer.SetActive(false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        UIManager.CloseUI(407, true, false, null, new object[0]);
    }

    /// <summary>
    /// Opens the first of the four recharge and consume tabs whose check passes, in this order: one
    /// recharge, one consume, total recharge, total consume. If none passes, the current tab stays.
    /// </summary>
    public void SwitchJingCaiHuoDong()
    {
        if (this.IsOpenOneRecharge())
        {
            this.SwitchOneRechargeOnClick();
            return;
        }
        if (this.IsOpenOneConsume())
        {
            this.SwitchOneConsumeOnClick();
            return;
        }
        if (this.IsOpenTotalRecharge())
        {
            this.SwitchTotalRechargeOnClick();
            return;
        }
        if (this.IsOpenTotalConsume())
        {
            this.SwitchTotalConsumeOnClick();
            return;
        }
    }

    #region ButtonClick
    /// <summary>
    /// Resets every tab button to its inactive state, then re-highlights the current tab. Every
    /// child must have both button children, since the loop does not check for null.
    /// </summary>
    public void RemakeBtn()
    {
        for (int i = 0; i < this.RightTabBtns.transform.childCount; i++)
        {
            this.RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            this.RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuNull && this.RightTabBtns.transform.Find(m_currentTabIndex.ToString()) != null)
        {
            // The lookup uses the enum name; a current tab that has been removed is skipped.
            this.RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
            this.RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false); 
        }
    }

    /// <summary>
    /// The click handlers in this region share one pattern. They reset the buttons, then rebuild
    /// only when the clicked tab differs from m_currentTabIndex, so clicking the open tab leaves
    /// its panel as it is.
    /// </summary>
    public void SwitchRechargeTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuYueKAGift)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuYueKAGift);
        }
    }

    /// <summary>
    /// Goes through SwitchTab, which only forwards to SetActiveContentTab, so it behaves like its
    /// siblings.
    /// </summary>
    public void SwitchFireWorkTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuFireWorksShop)
        {
            this.SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianYuFireWorksShop);
        }
    }

    public void SwitchAllPeopleTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuAllPeople)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuAllPeople);
        }
    }

    public void SwitchRankTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuRank)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuRank);
        }
    }

    public void SwitchFestivalMonsterTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuFestivalMonster)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuFestivalMonster);
        }
    }

    public void SwitchFestivalDropTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuFestivalDrop)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuFestivalDrop);
        }
    }

    public void SwitchFestivalShopTag()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuFestivalShop)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuFestivalShop);
        }
    }

    public void SwitchOneRecharge()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuRecharge)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuRecharge);
        }
    }

    public void SwitchOneConsume()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuOneConsume)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuOneConsume);
        }
    }

    public void SwitchTotalRecharge()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuTotalRecharge)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuTotalRecharge);
        }
    }

    public void SwitchTotalConsume()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuTotalConsume)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuTotalConsume);
        }
    }

    public void SwitchTianXingBaoGe()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuTianXingBaoGe)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuTianXingBaoGe);
        }
    }

    public void SwitchXianShiQiangGou()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuXianShiQiangGou)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuXianShiQiangGou);
        }
    }

    public void SwitchFestivalSignIn()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuFestivalSignIn)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuFestivalSignIn);
        }
    }

    public void SwitchTreasurePlace()
    {
        RemakeBtn();
        if (this.m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianYuTreasurePlace)
        {
            this.SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianYuTreasurePlace);
        }
    }
    #endregion

    /// <summary>
    /// Maps a tag object name to its tab. Any name not listed, including null, falls back to
    /// XianYuYueKAGift.
    /// </summary>
    private GameDefine_Globe.EXianYuPanelTag GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "YueKaTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuYueKAGift;
            case "VIPInvestTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuFireWorksShop;
            case "Recharge":
                return GameDefine_Globe.EXianYuPanelTag.XianYuAllPeople;
            case "YuanBaoInvestTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuRank;
            case "OneRechargeTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuRecharge;
            case "OneConsumeTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuOneConsume;
            case "TotalRechargeTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuTotalRecharge;
            case "TotalConsumeTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuTotalConsume;
            case "TianXingBaoGeTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuTianXingBaoGe;
            case "XianShiQiangGouTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuXianShiQiangGou;
            case "FestivalSignInTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuFestivalSignIn;
            case "TreasurePlaceTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuTreasurePlace;
            case "FestivalMonsterTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuFestivalMonster;
            case "FestivalDropTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuFestivalDrop;
            case "FestivalShopTag":
                return GameDefine_Globe.EXianYuPanelTag.XianYuFestivalShop;
        }
        return GameDefine_Globe.EXianYuPanelTag.XianYuYueKAGift;
    }

    /// <summary>
    /// Runs once when the panel opens and again on each CheckActivityAllPeopleInfo event. It
    /// re-sends the activity request, then sets the two red points this panel owns from the
    /// manager's results. The other manager checks are called without using a result here. The null
    /// checks allow either red point to be absent.
    /// </summary>
    private void CheckRedPoint()
    {
        if (this.m_Grid == null)
        {
            return;
        }
        GetActivityRankData();
        bool showRechargeGiftRedPoint = GameManager.gameManager.UpAndRedPointManager.CheckMeActivityReCharge();
        if (this.m_RechargeGiftRedPoint != null)
        {
            this.m_RechargeGiftRedPoint.SetActive(showRechargeGiftRedPoint);
        }
        GameManager.gameManager.UpAndRedPointManager.CheckActivityAllPeople();
        GameManager.gameManager.UpAndRedPointManager.CheckOneRechargeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckOneConsumeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckTotalRechargeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckTotalConsumeRedPoint();
        bool showFestivalSignInRedPoint = GameManager.gameManager.UpAndRedPointManager.CheckMeFestivalSignIn();
        if (this.m_FestivalSignInRedPoint != null)
        {
            this.m_FestivalSignInRedPoint.SetActive(showFestivalSignInRedPoint);
        }
        GameManager.gameManager.UpAndRedPointManager.CheckFestivalShop();
        GameManager.gameManager.UpAndRedPointManager.CheckTreasurePlace();
    }
}
