/*
 * Hosts a festival activity window with two content panels, a red-packet panel and a KaiMenLiShi
 * panel, each reached through a tab button. Awake binds inspector references, attaches the panel
 * components, runs the enable logic for itself, subscribes to component enable and disable
 * broadcasts, and then picks the opening tab. That tab comes from the UI cache or from whichever
 * activity is open. SetActiveContentTab hides the panels, resets the tab buttons, highlights the
 * chosen tab, shows its panel and records it. The Switch methods route clicks and events into it.
 * Update drives the red-packet countdown while that panel is visible.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;
using EXianYuPanelTag = Games.GlobeDefine.GameDefine_Globe.EXianYuPanelTag;

public class SpringFestivalMainPanel : ComponentBase
{
    #region define
    /// <summary>
    /// Grid holding the tab buttons, laid out again after tabs change. Several handlers return
    /// early while it is null, which is the case before InitInspector binds it.
    /// </summary>
    private UIGrid m_Grid;
    /// <summary>
    /// Parent of the tab buttons. Each child is named after an EXianYuPanelTag value and must
    /// contain ActivityBtn and InactiveBtn children, because the reset loops dereference both
    /// without checks.
    /// </summary>
    private GameObject RightTabBtns;
    private GameObject m_RechargePanel;
    
    private GameObject m_panelContainer;


    private GameObject m_RechargeGiftTag;
    private GameObject m_RechargeGiftRedPoint;

    private GameObject m_KaiMenLiShiPanel;
    private GameObject m_KaiMenLiShiTag;
    private GameObject m_KaiMenLiShiRedPoint;
    /// <summary>
    /// Tab last applied by SetActiveContentTab. EXYC_None means no tab has been applied yet.
    /// </summary>
    EXianYuPanelTag m_currentTabIndex = EXianYuPanelTag.EXYC_None;

    public const int YuanBaoInvestOpen = 100;
    public const int YuanBaoInvestEnd = 350;

    private GameObject m_CurTabObj;

    #endregion


    #region init

    private void InitInspector() 
    {
        // AttributeList slots are positional: objects 0 to 8 and buttons 0 to 2 must be assigned
        // in this order on the prefab.
        AttributeList comp = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstObj = comp.m_lstGameObj;

        m_Grid = lstObj[0].GetComponent<UIGrid>();
        RightTabBtns = lstObj[1];
        m_RechargePanel = lstObj[2];
        m_panelContainer = lstObj[3];

        m_RechargeGiftTag = lstObj[4]; ;
        m_RechargeGiftRedPoint = lstObj[5];

        m_KaiMenLiShiPanel= lstObj[6];
        m_KaiMenLiShiTag = lstObj[7];
        m_KaiMenLiShiRedPoint = lstObj[8];

        List<UISprite> lstSprite = comp.m_lstSprite;

        List<UILabel> lstLabel = comp.m_lstLabel;

        List<UIButton> lstButton = comp.m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(OnClickClose));
        // Button 1 opens the red-packet panel through EXYC_YueKa, and button 2 opens the
        // KaiMenLiShi panel through EXYC_Recharge.
        lstButton[1].onClick.Add(new EventDelegate(SwitchRechargeTag));
        lstButton[2].onClick.Add(new EventDelegate(SwitchAllPeopleTag));

    }
    private void Start()
    {
        // The cached value is reduced modulo 20. C# keeps the dividend's sign, so a negative cache
        // gives a negative result and takes the activity-based path. Example: a cache of 26 opens
        // tab 6, and a cache of -1 falls back.
        int nInitTab = (int)UIManager.GetCacheUIInfo() % 20;
        if (nInitTab >= 0)
        {
            SwitchTab((EXianYuPanelTag)nInitTab);
        }
        else
        {
            // GetActivity chooses a tab only when none has been applied yet. When neither activity
            // is open, no tab or panel is shown.
            if (m_currentTabIndex == EXianYuPanelTag.EXYC_None)
            {
                EXianYuPanelTag nType = GetActivity();
                if (nType != EXianYuPanelTag.EXYC_None)
                {
                    SetActiveContentTab(nType);
                }
            }
        }
    }

    /// <summary>
    /// Kept so Update can call CountDown on the red-packet panel.
    /// </summary>
    private SpringFestivalRedPacketPanel m_Re;

    public override void Awake()
    {
        InitInspector();
        // Panel components are attached before HandleOnEnable and Start, which use the bound
        // references.
        m_Re = CheckAndAddComp<SpringFestivalRedPacketPanel>(m_RechargePanel, true, null); 

         CheckAndAddComp<KaiMenLiShiPanel>(m_KaiMenLiShiPanel, true, null); 


        // The broadcast subscription is registered after this call, so the current activation is
        // handled here directly.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableComponent, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableComponent, HandleOnDisable);
        // Start is called explicitly as the last step of Awake, after tabs and red points are set
        // up.
        Start();
    }






    public override void Dispose()
    {

        // Mirrors Awake: it removes this root's per-activation handlers, then the broadcast
        // subscriptions.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableComponent, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableComponent, HandleOnDisable);
    }

    public override void Update()
    {
        if (m_RechargePanel == null)
        {
            return;
        }

        if (m_RechargePanel.activeSelf)
        {
            // The countdown advances each frame only while the red-packet panel is active.
            m_Re.CountDown();
        }
    }
    #endregion

    #region 活动时间


    /// <summary>
    /// The red-packet activity wins when both are open. It maps to EXYC_YueKa and KaiMenLiShi maps
    /// to EXYC_Recharge, matching the panels SetActiveContentTab shows for those tags.
    /// </summary>
    public EXianYuPanelTag GetActivity()
    {
        if (IsOpenActivityReCharge())
        {
            return EXianYuPanelTag.EXYC_YueKa;
        }
        if (IsOpenKaiMenLiShi())
        {
            return EXianYuPanelTag.EXYC_Recharge;
        }
        return EXianYuPanelTag.EXYC_None;
    }


    public bool IsOpenKaiMenLiShi()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        // Server milliseconds become DateTime ticks (10,000 per millisecond) counted from
        // DateTime's year-1 origin, so CurServerTime must use that origin. The window is
        // half-open: the start instant counts as open and the end instant as closed.
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if ((curTime >= serverCfg.KaiMenLiShiStartTime) && (curTime < serverCfg.KaiMenLiShiEndTime))
        {
            return true;
        }
        return false;
    }

    public bool IsOpenActivityReCharge()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        // Same half-open window test as IsOpenKaiMenLiShi, using the red-packet start and end
        // times.
        if ((curTime >= serverCfg.SpringFestivalRedPacketST) && (curTime < serverCfg.SpringFestivalRedPacketET))
        {
                return true;
        }
        return false;
    }
    #endregion

    #region function

    private void HandleOnEnable(string str)
    {
        // Broadcasts carry an object name, and only the one matching this root is handled.
        if (!IsEqualObjName(str))
            return;

        CheckRedPoint();

        // Red points are refreshed now and again on each player attribute change while the window
        // is active.
        CEventManager.Instance.RegisterEvent(EEventType.PlayerAttributeChanged, CheckRedPoint);

        // Closed activities have their tab hidden, so it can be shown again when the activity
        // opens later in this window's life.
        m_RechargeGiftTag.SetActive(IsOpenActivityReCharge());
        m_KaiMenLiShiTag.SetActive(IsOpenKaiMenLiShi());

        m_Grid.Reposition();
        CEventManager.Instance.RegisterEvent(EEventType.FestivalShopSwitch, SwitchShop);
        CEventManager.Instance.RegisterEvent(EEventType.FireWorksSwitch, SwitchFireWorks);
        // A SwitchDuanWuPanel event switches to the EXYC_SpringFestival tab while this window is
        // active.
        CEventManager.Instance.RegisterEvent(EEventType.SwitchDuanWuPanel, SwicthDuanWuPanel);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // Unregisters the four handlers that HandleOnEnable registered.
        CEventManager.Instance.UnRegisterEvent(EEventType.FestivalShopSwitch, SwitchShop);
        CEventManager.Instance.UnRegisterEvent(EEventType.PlayerAttributeChanged, CheckRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.FireWorksSwitch, SwitchFireWorks);
        CEventManager.Instance.UnRegisterEvent(EEventType.SwitchDuanWuPanel, SwicthDuanWuPanel);
    }

    private void CloseAllPanel()
    {
        m_RechargePanel.SetActive(false);
        m_KaiMenLiShiPanel.SetActive(false);
    }

    private void SetActiveContentTab(EXianYuPanelTag tabIndex)
    {
        
        // Both panels are hidden first, so at most the chosen tab's panel stays visible.
        CloseAllPanel();
        for (int i = 0; i < RightTabBtns.transform.childCount; i++)
        {
            RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }
        // A tag with no matching child under RightTabBtns closes the whole window instead of
        // switching.
        if (RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn") == null)
        {
            UIManager.CloseUI(EUIID.UI_SpringFestival);
            return;
        }
        RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
        RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
        // Only EXYC_YueKa and EXYC_Recharge show a panel. The four recharge and consume tags write
        // a fixed value, 101 to 104, into RechargeAndConsume. The remaining tags change only the
        // highlight.
        switch (tabIndex)
        {
            case EXianYuPanelTag.EXYC_100OneRecharge:
            GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 101;
            RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
            RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
            break;
            case EXianYuPanelTag.EXYC_100OneConsume:
            GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 102;
            break;
            case EXianYuPanelTag.EXYC_100TotalRecharge:
            GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 103;
            break;
            case EXianYuPanelTag.EXYC_100TotalConsume:
            GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 104;
            break;
            case EXianYuPanelTag.EXYC_YueKa:
            m_RechargePanel.SetActive(true);
            break;
            case EXianYuPanelTag.EXYC_Recharge:
            m_KaiMenLiShiPanel.SetActive(true);
            break;
            case EXianYuPanelTag.EXYC_SpringFestival:
            break;
            case EXianYuPanelTag.EXYC_VipInvest:
            break;
            case EXianYuPanelTag.EXYC_FestivalMonsterCoin:  
            
            break;
            case EXianYuPanelTag.EXYC_FestivalShop:

            break;
            case EXianYuPanelTag.EXYC_XianShiQiangGou:
                break;
            case EXianYuPanelTag.EXYC_TianXingBaoGe:
                break;
            case EXianYuPanelTag.EXYC_TreasurePlace:
                break;
            case EXianYuPanelTag.EXYC_FestivalDrop:

            break;
        }
        // The current tab is set only after its ActivityBtn was found, so RemakeBtn can find it
        // again. It is also stored through AddCacheUIInfo, and Start reads GetCacheUIInfo.
        m_currentTabIndex = tabIndex;
        UIManager.AddCacheUIInfo((int)m_currentTabIndex);

        
        m_Grid.Reposition();
    }

    private void SetTabBtn(Transform trans, bool nActive)
    {
        // Unlike the reset loops, this method tolerates a missing InactiveBtn or ActivityBtn
        // child.
        Transform transBtn = null;
        transBtn = trans.Find("InactiveBtn");
        if (transBtn != null)
        {
            transBtn.gameObject.SetActive(!nActive);
        }

        transBtn = trans.Find("ActivityBtn");
        if (transBtn != null)
        {
            transBtn.gameObject.SetActive(nActive);
        }
    }
     
    private void SwitchTab(EXianYuPanelTag type)
    {
        // Applies the tab even when it is already current, unlike the Switch*Tag methods.
        SetActiveContentTab(type);
    }
    #endregion
    public void SwitchShop()
    {
        if (m_Grid == null)
            return;
    }

    public void SwitchFireWorks()
    {
        if (m_Grid == null)
            return;
    }


    public void SwitchOneRechargeOnClick()
    {
        SwitchTab(EXianYuPanelTag.EXYC_100OneRecharge);
    }

    public void SwitchOneConsumeOnClick()
    {
        SwitchTab(EXianYuPanelTag.EXYC_100OneConsume);
    }

    public void SwitchTotalRechargeOnClick()
    {
        SwitchTab(EXianYuPanelTag.EXYC_100TotalRecharge);
    }

    public void SwitchTotalConsumeOnClick()
    {
        SwitchTab(EXianYuPanelTag.EXYC_100TotalConsume);
    }

    public void SwitchTianXingBaoGeOnClick()
    {
        SwitchTab(EXianYuPanelTag.EXYC_TianXingBaoGe);
    }

    public void SwitchXianShiQiangGouOnClick()
    {
        SwitchTab(EXianYuPanelTag.EXYC_XianShiQiangGou);
    }

    public void SwicthTreasurePlacePanel()
    {
        // Ignored until InitInspector has bound the grid.
        if (m_Grid == null)
            return;
        SwitchTab(EXianYuPanelTag.EXYC_TreasurePlace);
    }

    public void SwicthDuanWuPanel()
    {
        if (m_Grid == null)
            return;
        SwitchTab(EXianYuPanelTag.EXYC_SpringFestival);
    }

    #region on click btn event
    public void OnClickClose()
    {
        // Hides the content container before closing the window. The sound ID is played as given.
        m_panelContainer.SetActive(false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(EUIID.UI_SpringFestival);
    }
   
    public void SwitchJingCaiHuoDong()
    {

    }

    public void RemakeBtn()
    {
        // Sets every tab to inactive, then highlights the current one again. When no tab is
        // current, all stay inactive.
        for (int i = 0; i < RightTabBtns.transform.childCount; i++)
        {
            RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_None)
        {
            RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
            RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
        }
    }
    public void SwitchRechargeTag()
    {
        RemakeBtn();
        // Clicking the current tab only refreshes the highlights. SetActiveContentTab, which hides
        // and shows panels, runs only when the tab changes.
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_YueKa)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_YueKa);
        }
    }

    public void SwitchFireWorkTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_VipInvest)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_VipInvest);
        }
    }

    public void SwitchAllPeopleTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_Recharge)
        {
            
            SetActiveContentTab(EXianYuPanelTag.EXYC_Recharge);
        }
    }

    public void SwitchRankTag()
    {
        RemakeBtn();
        // EXYC_100YuanBaoInvest has no case in SetActiveContentTab, so this only changes the
        // highlight when its tab child exists.
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_100YuanBaoInvest)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_100YuanBaoInvest);
        }
    }
    public void SwitchFestivalMonsterTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_FestivalMonsterCoin)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_FestivalMonsterCoin);
        }
    }

    
    public void SwitchFestivalDropTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_FestivalDrop)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_FestivalDrop);
        }
    }

    public void SwitchFestivalShopTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_FestivalShop)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_FestivalShop);
        }
    }

    public void SwitchOneRecharge()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_100OneRecharge)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_100OneRecharge);
        }
    }

    public void SwitchOneConsume()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_100OneConsume)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_100OneConsume);
        }
    }
    
    public void SwitchTotalRecharge()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_100TotalRecharge)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_100TotalRecharge);
        }
    }
    public void SwitchTotalConsume()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_100TotalConsume)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_100TotalConsume);
        }
    }
    public void SwitchTianXingBaoGe()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_TianXingBaoGe)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_TianXingBaoGe);
        }
    }
    public void SwitchXianShiQiangGou()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_XianShiQiangGou)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_XianShiQiangGou);
        }
    }
    public void SwitchFestivalSignIn()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_SpringFestival)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_SpringFestival);
        }
    }
    public void SwitchTreasurePlace()
    {
        RemakeBtn();
        if (m_currentTabIndex != EXianYuPanelTag.EXYC_TreasurePlace)
        {
            SetActiveContentTab(EXianYuPanelTag.EXYC_TreasurePlace);
        }
    }

    private EXianYuPanelTag GetTabType(string tab_Name)
    {
        // Maps a tab object name to its tag. Any unknown name returns EXYC_YueKa, and the
        // KaiMenLiShi name is "Recharge", with no Tag suffix.
        switch (tab_Name)
        {
            case "YueKaTag":
                return EXianYuPanelTag.EXYC_YueKa;
            case "VIPInvestTag":
                return EXianYuPanelTag.EXYC_VipInvest;
            case "Recharge":
                return EXianYuPanelTag.EXYC_Recharge;
            case "YuanBaoInvestTag":
                return EXianYuPanelTag.EXYC_100YuanBaoInvest;
            case "OneRechargeTag":
                return EXianYuPanelTag.EXYC_100OneRecharge;
            case "OneConsumeTag":
                return EXianYuPanelTag.EXYC_100OneConsume;
            case "TotalRechargeTag":
                return EXianYuPanelTag.EXYC_100TotalRecharge;
            case "TotalConsumeTag":
                return EXianYuPanelTag.EXYC_100TotalConsume;
            case "TianXingBaoGeTag":
                return EXianYuPanelTag.EXYC_TianXingBaoGe;
            case "XianShiQiangGouTag":
                return EXianYuPanelTag.EXYC_XianShiQiangGou;
            case "FestivalSignInTag":
                return EXianYuPanelTag.EXYC_SpringFestival;
            case "TreasurePlaceTag":
                return EXianYuPanelTag.EXYC_TreasurePlace;
            case "FestivalMonsterTag":
                return EXianYuPanelTag.EXYC_FestivalMonsterCoin;
            case "FestivalDropTag":
                return EXianYuPanelTag.EXYC_FestivalDrop;
            case "FestivalShopTag":
                return EXianYuPanelTag.EXYC_FestivalShop;
            default:
                return EXianYuPanelTag.EXYC_YueKa;
        }
    }
    #endregion

   
    private void CheckRedPoint()
    {
        // Skipped until the grid is bound. Each red point object is optional and is toggled only
        // when present.
        if (m_Grid == null)
            return;

        // Each red point mirrors its manager check: true shows it and false hides it.
        bool re = GameManager.gameManager.UpAndRedPointManager.CheckSpringFestivalRedPacket();
        if (m_RechargeGiftRedPoint != null)
        { 
            m_RechargeGiftRedPoint.SetActive(re);
        }

        bool km = GameManager.gameManager.UpAndRedPointManager.CheckKaiMenLiShi();
        if (m_KaiMenLiShiRedPoint != null)
        { 
            m_KaiMenLiShiRedPoint.SetActive(km);
        }
    }
}
