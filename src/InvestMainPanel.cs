/*
 * Runs a tabbed activity window made of a column of tab buttons on the right, a recharge content
 * panel, and a gift tag that is kept only while the server clock is inside the configured recharge
 * window. Awake binds the prefab references, attaches the countdown logic to the recharge panel,
 * runs the enable handler once for its own object and subscribes to the broadcast enable and
 * disable events, then picks the first tab; Dispose undoes the subscriptions. Tab changes go
 * through SetActiveContentTab, which resets all tab buttons, highlights the chosen one, applies
 * that tab's side effects, stores it in m_currentTabIndex and passes it to the UI cache.
 * Separately, the investment checks read mission data and the investment tables to tell whether
 * any investment tier is still unclaimed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games;
using Games.GlobeDefine;
using Shark;

public class InvestMainPanel : ComponentBase
{
    /// <summary>
    /// Grid holding the tab buttons; it is repositioned after the gift tag is destroyed or a tab
    /// changes so the remaining buttons close up.
    /// </summary>
    private UIGrid m_Grid;
    /// <summary>
    /// Parent of the tab buttons. Each child is named after an EXianYuPanelTag value and holds an
    /// ActivityBtn and an InactiveBtn child, because tabs are looked up with the enum's ToString
    /// name.
    /// </summary>
    private GameObject RightTabBtns;
    private GameObject m_RechargePanel;
    // 游戏限时活动
    private GameObject m_panelContainer;
    private GameObject m_RechargeGiftTag;
    private GameObject m_RechargeGiftRedPoint;
    /// <summary>
    /// Tab currently shown; it is set only at the end of SetActiveContentTab, after the tab's
    /// button was found.
    /// </summary>
    private GameDefine_Globe.EXianYuPanelTag m_currentTabIndex;

    public const int YuanBaoInvestOpen = 100;
    public const int YuanBaoInvestEnd = 350;

    private GameObject m_CurTabObj = null;
    /// <summary>
    /// Countdown logic attached to the recharge panel; Update ticks it only while that panel is
    /// active.
    /// </summary>
    private FesInvestLogic m_Re;
    void InitInspector()
    {
        // References come from the AttributeList lists by position, so the order of the prefab's
        // lists must match these indexes.
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> objList = attrList.m_lstGameObj;
        m_Grid = objList[0].GetComponent<UIGrid>();
        RightTabBtns = objList[1];
        m_RechargePanel = objList[2];
        m_panelContainer = objList[3];
        m_RechargeGiftTag = objList[4];
        m_RechargeGiftRedPoint = objList[5];

        List<UISprite> spritList = attrList.m_lstSprite;
        List<UILabel> lblList = attrList.m_lstLabel;
        List<UIButton> btnList = attrList.m_lstUIButton;
        

        // Button 0 closes the window and button 1 selects the recharge tab.
        btnList[0].onClick.Add(new EventDelegate(OnClickClose));
        btnList[1].onClick.Add(new EventDelegate(SwitchRechargeTag));

    }

    void Start()
    {
        // The cached value is reduced modulo 20 before use, so a cached 23 selects tab 3. A
        // negative cached value stays negative in C# (for example -1 % 20 is -1), which leads to
        // the fallback branch.
        int tabIdx = UIManager.GetCacheUIInfo() % 20;
        if (tabIdx >= 0)
        {
            SwitchTab((GameDefine_Globe.EXianYuPanelTag)tabIdx);
        }
        else
        {
            // With no cached tab, the fallback opens the recharge tab only when nothing is
            // selected yet and the recharge window is open; otherwise no tab is chosen.
            if (m_currentTabIndex == GameDefine_Globe.EXianYuPanelTag.Error)
            {
                GameDefine_Globe.EXianYuPanelTag tabType = GetActivity();
                if (tabType != GameDefine_Globe.EXianYuPanelTag.Error)
                {
                    SetActiveContentTab(tabType);
                }
            }
        }
    }

    public override void Awake()
    {
        // Must run first, because HandleOnEnable and Start use the grid, tab buttons and gift tag
        // bound here.
        InitInspector();

        m_Re = CheckAndAddComp<FesInvestLogic>(m_RechargePanel);
        // Runs the enable handler directly with this object's own name so the same name check used
        // for the broadcast events lets it through.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ActivityHuodongOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ActivityHuodongOnDisable, HandleOnDisable);
        // Start is called explicitly at the end of Awake, after the references and event
        // subscriptions are in place.
        Start();
    }

    public override void Dispose()
    {
        // Mirrors Awake: the per-object handlers are removed first, then the broadcast
        // subscriptions.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ActivityHuodongOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ActivityHuodongOnDisable, HandleOnDisable);   
    }

    public override void Update()
    {
        if (m_RechargePanel == null)
            return;
        if (m_RechargePanel.activeSelf) 
        {
           m_Re.CountDown();
        }
    }

    public GameDefine_Globe.EXianYuPanelTag GetActivity()
    {
        if (IsOpenActivityReCharge())
        {
            return GameDefine_Globe.EXianYuPanelTag.Recharge;
        }
        return GameDefine_Globe.EXianYuPanelTag.Error;
    }


    public bool IsOpenActivityReCharge()
    {
        ServerConfig serverConfig = GameManager.gameManager.ServerCfg;
        // The server time is multiplied by 10000 to get DateTime ticks of 100 nanoseconds, which
        // treats CurServerTime as milliseconds.
        DateTime serverTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        // Half-open window: a time equal to FesInvestStartTime counts as open, a time equal to
        // FesInvestEndTime counts as closed.
        if (serverTime >= serverConfig.FesInvestStartTime && serverTime < serverConfig.FesInvestEndTime)
        {
            return true;
        }
        return false;
    }
    void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;

        // Red points are refreshed once now and then on every ActivityRedPoint event until
        // HandleOnDisable unregisters it.
        CheckRedPoint();
        CEventManager.Instance.RegisterEvent(EEventType.ActivityRedPoint, CheckRedPoint);

        if (!IsOpenActivityReCharge())
        {
            // When the recharge window is closed, the gift tag is destroyed outright rather than
            // hidden, and the grid reposition below then closes the gap it leaves.
            GameObject.DestroyImmediate(m_RechargeGiftTag);
        }
        else
        {
            m_RechargeGiftTag.SetActive(true);
        }

        m_Grid.Reposition();

        // 商店刷新事件
        CEventManager.Instance.RegisterEvent(EEventType.RefreshShop, SwitchShop);

        CEventManager.Instance.RegisterEvent(EEventType.ActivityFireWorks, SwitchFireWorks);


        CEventManager.Instance.RegisterEvent(EEventType.UpdateDuanWu, SwicthDuanWuPanel);
    }

    void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;
        // Each subscription made in HandleOnEnable is removed here under the same name check.
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshShop, SwitchShop);
        CEventManager.Instance.UnRegisterEvent(EEventType.ActivityRedPoint, CheckRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ActivityFireWorks, SwitchFireWorks);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateDuanWu, SwicthDuanWuPanel);
    }

    #region 元宝投资计划

    /// <summary>
    /// 判断元宝投资计划是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsCanYuanBaoInvest()
    {
        // The mission data gives the current investment activity ID; if the type table has no row
        // for it, the UI with ID 340 is closed and the check fails.
        int curactivityID = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YuanBaoInvestID);
        if (DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(curactivityID) == null)
        {
            UIManager.CloseUI(340);
            return false;
        }
        foreach (var item in DataInstance<Tab_YuanBaoInvest>.Instance.GetData())
        {
            // Investment IDs pack the activity and the tier: with YuanBaoInvestOpen = 100, ID 305
            // belongs to activity 3 and tier 5. The check succeeds as soon as one tier of the
            // current activity is still unclaimed.
            if (item.Value.ID / YuanBaoInvestOpen == curactivityID)
            {
                int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                int index = item.Value.ID % YuanBaoInvestOpen; //计算投资档次
                bool yuanbaoinvest = GetYuanBaoInvest(index);
                if (yuanbaoinvest)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取每日元宝投资状态
    /// </summary>
    /// <param name="Index"></param>
    /// <returns></returns>
    public bool GetYuanBaoInvest(int Index)
    {
        //获取领取状态
        int status = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YuanBaoInvestFlag);
        // Each tier owns one bit of the flag word, and a clear bit means not yet claimed. With
        // status 5 (binary 101), index 1 returns true and index 0 or 2 returns false.
        if ((status & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
 /// 关闭所有原来打开的界面
 /// </summary>
    private void CloseAllPanel()
    {
        m_RechargePanel.SetActive(false);

    }

    private void SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag tabIndex)
    {
        // Every tab change hides the recharge panel first; only the Recharge case below shows it
        // again.
        CloseAllPanel();
        // 菜单图标刷新
        for (int i = 0; i < RightTabBtns.transform.childCount; i++)
        {
            // The reset assumes every child of RightTabBtns has both an ActivityBtn and an
            // InactiveBtn child.
            RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }   
        // If the button for the requested tab is not present, the whole window is closed and
        // m_currentTabIndex and the cache are left unchanged.
        if (RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn") == null)
        {
            UIManager.CloseUI(UIInfo.ActivityHuodongTag);
            return;
        }
        RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
        RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
        //界面刷新
        switch (tabIndex)
        {
            case GameDefine_Globe.EXianYuPanelTag.OneRecharge:
                //app统计
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 101;
                RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
                RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);

                break;
            case GameDefine_Globe.EXianYuPanelTag.OneConsume:
                //app统计
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 102;
                break;
            case GameDefine_Globe.EXianYuPanelTag.TotalRecharge:
                //app统计
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 103;
                break;
            case GameDefine_Globe.EXianYuPanelTag.TotalConsume:
                //app统计
                GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 104;
                break;
            case GameDefine_Globe.EXianYuPanelTag.Recharge:
                // Recharge is the only tab that shows a content panel from this class; it also
                // sets IsOpenFesTouzi.
                GameManager.gameManager.PlayerDataPool.IsOpenFesTouzi = true;
                m_RechargePanel.SetActive(true);
                break;
            case GameDefine_Globe.EXianYuPanelTag.AllPeople:
                // Selecting the AllPeople tab fires ActivityRankFlush so listeners can reload the
                // ranking.
                CEventManager.Instance.FireEvent(EEventType.ActivityRankFlush);
                break;
            case GameDefine_Globe.EXianYuPanelTag.SignIn:
                break;
            case GameDefine_Globe.EXianYuPanelTag.Fireworks:
                break;
            case GameDefine_Globe.EXianYuPanelTag.FestivalMonster:
                break;
            case GameDefine_Globe.EXianYuPanelTag.FestivalShop:
                break;
            case GameDefine_Globe.EXianYuPanelTag.TianXingBaoGe:
                break;    
            case GameDefine_Globe.EXianYuPanelTag.XianShiQiangGou:
                break;
            case GameDefine_Globe.EXianYuPanelTag.TreasurePlace:
                break;
            case GameDefine_Globe.EXianYuPanelTag.TuanGou:
                break;
        }
        m_currentTabIndex = tabIndex;
        // The tab is handed to the UI cache that Start reads back through GetCacheUIInfo.
        UIManager.AddCacheUIInfo((int)m_currentTabIndex);

        m_Grid.Reposition();
    }

    /// <summary>
    /// 设置界面tabBtn显示
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="nActive"></param>
    private void SetTabBtn(Transform trans, bool nActive)
    {
        // Unlike the loops in SetActiveContentTab and RemakeBtn, missing InactiveBtn or
        // ActivityBtn children are tolerated here.
        Transform subTrans = null;

        subTrans = trans.Find("InactiveBtn");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(!nActive);
        }
        subTrans = trans.Find("ActivityBtn");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(nActive);
        }

    }

    void SwitchTab(GameDefine_Globe.EXianYuPanelTag type)
    {
        SetActiveContentTab(type);
    }

    public void SwitchShop()
    {
        if ((m_Grid == null))
        {
            return;
        }
    }

    public void SwitchFireWorks()
    {
        if ((m_Grid == null))
        {
            return;
        }
    }

    /// <summary>
    /// 开启活动
    /// </summary>
    public void SwitchOneRechargeOnClick()
    {
        // The OnClick variants call SwitchTab directly with no equality check, so the tab's side
        // effects run again even when it is already selected.
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.OneRecharge);
    }

    /// <summary>
    /// 开启活动
    /// </summary>
    public void SwitchOneConsumeOnClick()
    {
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.OneConsume);
    }

    /// <summary>
    /// 开启活动
    /// </summary>
    public void SwitchTotalRechargeOnClick()
    {
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.TotalRecharge);
    }
    /// <summary>
    /// 开启活动
    /// </summary>
    public void SwitchTotalConsumeOnClick()
    {
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.TotalConsume);
    }

    public void SwitchTianXingBaoGeOnClick()
    {
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.TianXingBaoGe);
    }

    public void SwitchXianShiQiangGouOnClick()
    {
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.XianShiQiangGou);
    }


    public void SwicthTreasurePlacePanel()
    {
        if ((m_Grid == null))
        {
            return;
        }
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.TreasurePlace);
    }

    /// <summary>
    /// Reached through the UpdateDuanWu event; a null grid means the references are not bound yet,
    /// so nothing changes.
    /// </summary>
    public void SwicthDuanWuPanel()
    {
        if ((m_Grid == null))
        {
            return;
        }
        // This event always opens the SignIn tab.
        SwitchTab(GameDefine_Globe.EXianYuPanelTag.SignIn);
    }

    public void OnClickClose()
    {
        // The container is hidden before the window is closed through UIManager.
        m_panelContainer.SetActive(false);

        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundConfig.Button_Close);
        UIManager.CloseUI(UIInfo.ActivityHuodongTag);
    }

    public void SwitchJingCaiHuoDong()
    {
        
    }

    public void RemakeBtn()
    {
        for (int i = 0; i < RightTabBtns.transform.childCount; i++)
        {
            RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }
        // Error means no tab is selected, so all buttons stay in their inactive state; so do they
        // when the current tab has been removed.
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.Error && RightTabBtns.transform.Find(m_currentTabIndex.ToString()) != null)
        {
            RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
            RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
        }
    }

    public void SwitchRechargeTag()
    {
        // The tag switchers first redraw the buttons from m_currentTabIndex and then switch only
        // when the tab differs, so clicking the current tab does not repeat its side effects.
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.Recharge)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.Recharge);
        }

    }

    public void SwitchFireWorkTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.Fireworks)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.Fireworks);
        }
    }

    public void SwitchAllPeopleTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.AllPeople)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.AllPeople);
        }
    }

    public void SwitchRankTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.Rank)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.Rank);
        }
    }

    public void SwitchFestivalMonsterTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.FestivalMonster)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.FestivalMonster);
        }
    }

    public void SwitchFestivalDropTag()
    {
        RemakeBtn();
        // The festival drop switcher opens the TuanGou tab.
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.TuanGou)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.TuanGou);
        }
    }

    public void SwitchFestivalShopTag()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.FestivalShop)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.FestivalShop);
        }
    }


    public void SwitchOneRecharge()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.OneRecharge)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.OneRecharge);
        }
    }

    public void SwitchOneConsume()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.OneConsume)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.OneConsume);
        }
    }

    public void SwitchTotalRecharge()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.TotalRecharge)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.TotalRecharge);
        }
    }

    public void SwitchTotalConsume()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.TotalConsume)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.TotalConsume);
        }
    }

    public void SwitchTianXingBaoGe()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.TianXingBaoGe)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.TianXingBaoGe);
        }
    }

    public void SwitchXianShiQiangGou()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.XianShiQiangGou)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.XianShiQiangGou);
        }
    }

    public void SwitchFestivalSignIn()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.SignIn)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.SignIn);
        }
    }

    public void SwitchTreasurePlace()
    {
        RemakeBtn();
        if (m_currentTabIndex != GameDefine_Globe.EXianYuPanelTag.TreasurePlace)
        {
            SetActiveContentTab(GameDefine_Globe.EXianYuPanelTag.TreasurePlace);
        }
    }


    /// <summary>
    /// Maps a button name to a tab. The names do not match the enum names (for example YueKaTag
    /// gives Recharge and Recharge gives AllPeople), and any name not listed also gives Recharge.
    /// </summary>
    private GameDefine_Globe.EXianYuPanelTag GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "YueKaTag":
                return GameDefine_Globe.EXianYuPanelTag.Recharge;
            case "VIPInvestTag":
                return GameDefine_Globe.EXianYuPanelTag.Fireworks;
            case "Recharge":
                return GameDefine_Globe.EXianYuPanelTag.AllPeople;
            case "YuanBaoInvestTag":
                return GameDefine_Globe.EXianYuPanelTag.Rank;
            case "OneRechargeTag":
                return GameDefine_Globe.EXianYuPanelTag.OneRecharge;
            case "OneConsumeTag":
                return GameDefine_Globe.EXianYuPanelTag.OneConsume;
            case "TotalRechargeTag":
                return GameDefine_Globe.EXianYuPanelTag.TotalRecharge;
            case "TotalConsumeTag":
                return GameDefine_Globe.EXianYuPanelTag.TotalConsume;
            case "TianXingBaoGeTag":
                return GameDefine_Globe.EXianYuPanelTag.TianXingBaoGe;
            case "XianShiQiangGouTag":
                return GameDefine_Globe.EXianYuPanelTag.XianShiQiangGou;
            case "FestivalSignInTag":
                return GameDefine_Globe.EXianYuPanelTag.SignIn;
            case "TreasurePlaceTag":    
                return GameDefine_Globe.EXianYuPanelTag.TreasurePlace;
            case "FestivalMonsterTag":
                return GameDefine_Globe.EXianYuPanelTag.FestivalMonster;
            case "FestivalDropTag":
                return GameDefine_Globe.EXianYuPanelTag.TuanGou;
            case "FestivalShopTag":
                return GameDefine_Globe.EXianYuPanelTag.FestivalShop;
            default:
                return GameDefine_Globe.EXianYuPanelTag.Recharge;
        }
    }

    private void CheckRedPoint()
    {
        // A null grid means the references are not bound yet; the red point checks run only after
        // InitInspector.
        if ((m_Grid == null))
        {
            return;
        }
        // Asks the red point manager to recheck each activity shown in this window, one call per
        // activity.
        GameManager.gameManager.UpAndRedPointManager.CheckFesInvest();
        if (m_RechargeGiftRedPoint != null)
        {}

        GameManager.gameManager.UpAndRedPointManager.CheckActivityAllPeople();
        GameManager.gameManager.UpAndRedPointManager.CheckOneRechargeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckOneConsumeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckTotalRechargeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckTotalConsumeRedPoint();
        GameManager.gameManager.UpAndRedPointManager.CheckMeFestivalSignIn();
        GameManager.gameManager.UpAndRedPointManager.CheckFestivalShop();
        GameManager.gameManager.UpAndRedPointManager.CheckTreasurePlace();
    }
} 
